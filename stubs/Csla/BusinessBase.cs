// Replacement for the CSLA .NET 3.x framework (not served here): BusinessBase<T>, the typed editable
// object: property registration, Save through the data portal and typed Clone.
using System;
using System.Linq.Expressions;
using Csla.Core;
using Csla.Validation;

namespace Csla
{
    [Serializable]
    public abstract class BusinessBase<T> : Core.BusinessBase
        where T : BusinessBase<T>
    {
        [NonSerialized]
        [NotUndoable]
        private EventHandler<SavedEventArgs> _saved;

        /// <summary>The object's rules; rules typed on T are added without naming T.</summary>
        protected new ValidationRules<T> ValidationRules
        {
            get { return (ValidationRules<T>)base.ValidationRules; }
        }

        internal override ValidationRules CreateValidationRules()
        {
            return new ValidationRules<T>(this);
        }

        #region Property registration

        protected static PropertyInfo<P> RegisterProperty<P>(PropertyInfo<P> info)
        {
            return PropertyInfoManager.Register(typeof(T), info);
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Type objectType, PropertyInfo<P> info)
        {
            return PropertyInfoManager.Register(objectType, info);
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, P>> propertyLambda)
        {
            return RegisterProperty(new PropertyInfo<P>(PropertyInfoManager.NameOf(propertyLambda)));
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, P>> propertyLambda, string friendlyName)
        {
            return RegisterProperty(new PropertyInfo<P>(PropertyInfoManager.NameOf(propertyLambda), friendlyName));
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, P>> propertyLambda, P defaultValue)
        {
            return RegisterProperty(new PropertyInfo<P>(PropertyInfoManager.NameOf(propertyLambda), null, defaultValue));
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, P>> propertyLambda, string friendlyName, P defaultValue)
        {
            return RegisterProperty(new PropertyInfo<P>(PropertyInfoManager.NameOf(propertyLambda), friendlyName, defaultValue));
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> propertyLambda)
        {
            return RegisterProperty(new PropertyInfo<P>(PropertyInfoManager.NameOf(propertyLambda)));
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> propertyLambda, string friendlyName)
        {
            return RegisterProperty(new PropertyInfo<P>(PropertyInfoManager.NameOf(propertyLambda), friendlyName));
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> propertyLambda, string friendlyName, P defaultValue)
        {
            return RegisterProperty(new PropertyInfo<P>(PropertyInfoManager.NameOf(propertyLambda), friendlyName, defaultValue));
        }

        #endregion

        #region Save and clone

        /// <summary>
        /// Saves a root object through the data portal and returns the saved object. A child, an
        /// object in an open edit level or an invalid object that is not deleted is refused; an
        /// unchanged object is returned as it is.
        /// </summary>
        public virtual T Save()
        {
            if (IsChild)
            {
                throw new NotSupportedException("A child object is saved through its parent.");
            }
            if (EditLevel > 0)
            {
                throw new InvalidOperationException("The object is still being edited and can not be saved.");
            }
            if (!IsValid && !IsDeleted)
            {
                throw new ValidationException("The object is not valid and can not be saved.");
            }
            T result = IsDirty ? DataPortal.Update<T>((T)this) : (T)this;
            OnSaved(result, null, null);
            return result;
        }

        public event EventHandler<SavedEventArgs> Saved
        {
            add { _saved = (EventHandler<SavedEventArgs>)Delegate.Combine(_saved, value); }
            remove { _saved = (EventHandler<SavedEventArgs>)Delegate.Remove(_saved, value); }
        }

        /// <summary>Raises Saved with the object the save returned.</summary>
        protected void OnSaved(T newObject, Exception error, object userState)
        {
            var handler = _saved;
            if (handler != null)
            {
                handler(this, new SavedEventArgs(newObject, error, userState));
            }
        }

        /// <summary>A deep copy of the object and its children.</summary>
        public virtual T Clone()
        {
            return (T)ObjectCloner.Clone(this);
        }

        #endregion
    }
}
