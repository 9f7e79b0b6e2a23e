/*
 * Provides a CSLA read-only base for model objects that still raise property change notifications
 * and count edit levels for undo, and that find their analyzer and application through a parent
 * object. SetProperty writes through LoadProperty only on a real change. Every property change
 * also announces IsObjectModified, so bound views re-read it. ParentObject is not serialized, so a
 * deserialized copy has no parent until one is assigned.
 */
using Csla;
using Csla.Core;
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public abstract class GcBindableReadOnlyBase<T> : ReadOnlyBase<T>, IUndoableObject, IAnalyzerAware, IReleaseableObject
        where T : GcBindableReadOnlyBase<T>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected int _EditLevel;
        [NonSerialized]
        [NotUndoable]
        private IAnalyzerAware _parentObject;

        /// <summary>
        /// A change counts as real when the new value is non-null and not Equals the old one, or
        /// when null replaces a non-null value. Equal values and null over null raise no events.
        /// </summary>
        protected void SetProperty<P>(PropertyInfo<P> propertyInfo, P newValue)
        {
            P oldValue = ReadProperty(propertyInfo);
            if ((newValue != null && !newValue.Equals(oldValue)) || (newValue == null && oldValue != null))
            {
                this.OnPropertyChanging(propertyInfo.Name);
                LoadProperty(propertyInfo, newValue);
                this.OnPropertyChanged(propertyInfo.Name);
            }
        }

        public virtual bool IsObjectModified
        {
            get
            {
                return false;
            }
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            // The guard stops the IsObjectModified notification from raising itself again without
            // end.
            if (propertyName != "IsObjectModified")
            {
                this.OnPropertyChanged("IsObjectModified");
            }
        }

        /// <summary>
        /// These IUndoableObject members only move the edit level counter: CopyState adds one,
        /// AcceptChanges and UndoChanges subtract one, and no property values are saved or
        /// restored.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void AcceptChanges(int parentEditLevel, bool parentBindingEdit)
        {
            _EditLevel -= 1;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void CopyState(int parentEditLevel, bool parentBindingEdit)
        {
            _EditLevel += 1;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public int EditLevel
        {
            get
            {
                return _EditLevel;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UndoChanges(int parentEditLevel, bool parentBindingEdit)
        {
            _EditLevel -= 1;
        }

        public virtual void Release()
        {
        }

        public IAnalyzerAware ParentObject
        {
            get
            {
                return this._parentObject;
            }
            set
            {
                this._parentObject = value;
            }
        }

        protected void CheckParentAnalyzer()
        {
            if (ParentAnalyzer == null)
                throw new Exception("ParentAnalyzer always expected to be not null.");
        }

        /// <summary>
        /// Asks the parent object, which may in turn ask its own parent. Returns null when no
        /// parent is set.
        /// </summary>
        public virtual GcAnalyzer ParentAnalyzer
        {
            get
            {
                if (ParentObject != null)
                {
                    return ParentObject.ParentAnalyzer;
                } 

                return null;
            }
        }

        public GcApplication ParentApplication
        {
            get
            {
                if (ParentObject != null)
                {
                    return ParentObject.ParentApplication;
                } 

                return null;
            }
        }

        public string ReportDirty
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
