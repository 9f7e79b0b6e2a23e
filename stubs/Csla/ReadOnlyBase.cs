// Replacement for the CSLA .NET 3.x framework (not served here): ReadOnlyBase<T>, an object whose
// managed properties are only loaded by its own code, never set by the user.
using System;
using System.Linq.Expressions;
using System.Security;
using Csla.Core;
using Csla.Core.FieldManager;

namespace Csla
{
    [Serializable]
    public abstract class ReadOnlyBase<T> : BindableBase, IBusinessObject, ICloneable
        where T : ReadOnlyBase<T>
    {
        [NotUndoable]
        private FieldDataManager _fieldManager;

        protected ReadOnlyBase()
        {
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

        #region Managed properties

        protected FieldDataManager FieldManager
        {
            get
            {
                if (_fieldManager == null)
                {
                    _fieldManager = new FieldDataManager(GetType());
                }
                return _fieldManager;
            }
        }

        public virtual bool CanReadProperty(string propertyName)
        {
            // Always true in this stub. In CSLA, the read roles given to the property through the
            // object's authorization rules decide.
            return true;
        }

        protected P GetProperty<P>(PropertyInfo<P> propertyInfo)
        {
            if (!CanReadProperty(propertyInfo.Name))
            {
                throw new SecurityException("Property get not allowed: " + propertyInfo.Name);
            }
            return ReadProperty(propertyInfo);
        }

        protected P ReadProperty<P>(PropertyInfo<P> propertyInfo)
        {
            object value = FieldManager.GetValue(propertyInfo);
            return value == null ? default(P) : (P)value;
        }

        protected void LoadProperty<P>(PropertyInfo<P> propertyInfo, P value)
        {
            FieldManager.SetValue(propertyInfo, value);
        }

        #endregion

        /// <summary>A deep copy of the object.</summary>
        public T Clone()
        {
            return (T)ObjectCloner.Clone(this);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
