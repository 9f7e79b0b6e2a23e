/*
 * A common CSLA base that adds parent-chain navigation, rule-check helpers, a disposal flag and a
 * connection lookup. GetAncestor and Root climb through GetParent as long as each step is an
 * IChild with a non-null parent. DbConnection uses Root to reach the owning Analyzer's connection.
 * NewClone yields a copy flagged as new.
 */
using System;
using Csla;
using Csla.Core;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.GcModel.ObjectBase
{
    [Serializable]
    public abstract class GcBusinessBase<T>
          : BusinessBase<T>, IDisposable, IChild
          where T : GcBusinessBase<T>
    {
        #region Dispose
        protected bool _isDisposed = false;
        #endregion
        /// <summary>
        /// Checks that the field exists first, so GetFieldData is reached only for a field that has
        /// been created.
        /// </summary>
        public bool FieldExistsAndIsNotNull(IPropertyInfo propertyInfo)
        {
            return FieldManager.FieldExists(propertyInfo) && FieldManager.GetFieldData(propertyInfo).Value != null;
        }

        public virtual void MarkAllClean()
        {
            MarkOld();
        }

        /// <summary>
        /// Creates a deep clone of the business
        /// object and marks the clone as new.
        /// This allows the application to modify
        /// properties on the clone and
        /// save them instead of modifying
        /// the original.
        /// </summary>
        /// <returns>
        /// The cloned business object
        /// </returns>
        public T NewClone()
        {
            // MarkNew makes a later save treat the clone as an insert, not as an update of the
            // original.
            T obj = base.Clone();
            obj.MarkNew();
            return obj;
        }

        public virtual bool SuppressRuleChecking
        {
            get
            {
                return ValidationRules.SuppressRuleChecking;
            }
            set
            {
                ValidationRules.SuppressRuleChecking = value;
            }
        }

        public virtual void CheckRules()
        {
            ValidationRules.CheckRules();
            // An empty property name tells bound controls that any property may have changed.
            OnPropertyChanged("");
        }

        public virtual void CheckRules(string propertyName)
        {
            // Raises one notification for each property name that the rules report as affected.
            string[] affectingPropertyNames = ValidationRules.CheckRules(propertyName);
            foreach (string s in affectingPropertyNames)
            {
                OnPropertyChanged(s);
            }
        }

        public object GetParent()
        {
            return base.Parent;
        }

        /// <summary>
        /// Starts from the parent, never this object, and matches the exact runtime type, so a
        /// subclass of type is passed over. For a child under a Method under a GcApplication,
        /// asking for GcApplication checks the Method and then returns the GcApplication. Returns
        /// null once the chain ends.
        /// </summary>
        public object GetAncestor(Type type)
        {
            object ancestor = null;
            object p = this;
            while (p is IChild && ((IChild)p).GetParent() != null)
            {
                p = ((IChild)p).GetParent();
                if (p.GetType() == type)
                {
                    ancestor = p;
                    break;
                }
            }
            return ancestor;
        }

        /// <summary>
        /// Returns this object itself when it has no parent.
        /// </summary>
        object IChild.Root
        {
            get
            {
                object p = this;
                while (p is IChild && ((IChild)p).GetParent() != null)
                {
                    p = ((IChild)p).GetParent();
                }
                return p;
            }
        }

        #region Dispose
        public RtrdbConnection DbConnection
        {
            get
            {
                RtrdbConnection connection = null;
                // Null when the topmost object is not an Analyzer, for example when this object
                // has no parent.
                var analyzer = ((IChild)this).Root as Analyzer;
                if(analyzer != null)
                {
                    connection = analyzer.Connection;
                }
                return connection;
            }
        }

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Protected implementation of Dispose pattern.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call skips the body. If the body throws, the flag is reset and the
            // exception rethrown, so a later call can try again.
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        System.GC.SuppressFinalize(this);
                    }
                }
                catch (Exception)
                {
                    _isDisposed = false;
                    throw;
                }

            }
            _isDisposed = true;
        }
        #endregion
        #region Constructor and von DataPortal Methods

        protected GcBusinessBase()
        {
        }
        #endregion

    }
}
