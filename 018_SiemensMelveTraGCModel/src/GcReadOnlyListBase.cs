/*
 * Extends the CSLA read-only list so that the list and its items share the analyzer parent chain,
 * release, property-change notification and the undo protocol. Each inserted or deserialized item
 * gets this list as its ParentObject. ParentAnalyzer and ParentApplication are read through
 * whatever parent object was assigned to the list. The IUndoableObject members only move an
 * edit-level counter and keep no snapshot. SetProperty lets derived lists raise PropertyChanged
 * for their own fields and refuses real changes while the list is read-only.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Csla;
    using Csla.Core;

    /// <summary>
    /// GcReadOnlyListBase class.
    /// </summary>
    [Serializable]
    public class GcReadOnlyListBase<T, C> : ReadOnlyListBase<T, C>, IReleaseableObject, IUndoableObject, INotifyPropertyChanged, IAnalyzerAware
        where T : GcReadOnlyListBase<T, C>
        where C : IAnalyzerAware, IReleaseableObject
    {   
        /// <summary>
        /// _propertyChanged.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Contains the current edit level.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected int _EditLevel;

        /// <summary>
        /// _parentObject.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private IAnalyzerAware _parentObject;

        /// <summary>
        /// InsertItem method.
        /// </summary>
        protected override void InsertItem(int index, C item)
        {
            // The parent is set after the base insert, so items added through Add or at load time
            // link back to this list.
            base.InsertItem(index, item);
            item.ParentObject = this;
        }

        /// <summary>
        /// Release method.
        /// </summary>
        public virtual void Release()
        {
            // The cast always holds because C is constrained to IReleaseableObject.
            foreach (IReleaseableObject item in this)
            {
                item.Release();
            }
        }

        /// <summary>
        /// PropertyChanged event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                // The handler field is not serialized, so subscribers are not carried across
                // serialization.
                this._propertyChanged += value;
            }

            remove
            {
                this._propertyChanged -= value;
            }
        }

        /// <summary>
        /// OnPropertyChanged method.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Without subscribers nothing is raised.
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// SetProperty method.
        /// </summary>
        internal void SetProperty<P>(string propertyName, ref P field, P value)
        {
            // An unchanged value returns before the read-only check, so setting the same value on
            // a read-only list does not throw and raises no event.
            if (EqualityComparer<P>.Default.Equals(field, value))
            {
                return;
            }

            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }

            field = value;
            this.OnPropertyChanged(propertyName);
        }       

        /// <summary>
        /// AcceptChanges.
        /// </summary>
        /// <param name="parentEditLevel">Parent edit level.</param>
        /// <param name="parentBindingEdit">Binding edit parameter</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void AcceptChanges(int parentEditLevel, bool parentBindingEdit)
        {
            // The parameters are ignored. Example: CopyState twice followed by AcceptChanges
            // leaves the level at 1.
            this._EditLevel -= 1;
        }

        /// <summary>
        /// CopyState method.
        /// </summary>
        /// <param name="parentEditLevel">Parent edit level.</param>
        /// <param name="parentBindingEdit">Binding edit parameter.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void CopyState(int parentEditLevel, bool parentBindingEdit)
        {
            // Only raises the counter; no item state is copied.
            this._EditLevel += 1;
        }

        /// <summary>
        /// Edit level.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int EditLevel
        {
            get
            {
                return this._EditLevel;
            }
        }

        /// <summary>
        /// UndoChanges method.
        /// </summary>
        /// <param name="parentEditLevel">Parent edit level.</param>
        /// <param name="parentBindingEdit">Binding edit parameter.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UndoChanges(int parentEditLevel, bool parentBindingEdit)
        {
            // Lowers the counter only; no item state is restored.
            this._EditLevel -= 1;
        }

        /// <summary>
        /// Deserialized method.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void OnDeserialized()
        {
            base.OnDeserialized();
            
            // Set parents for the added items.
            foreach (IAnalyzerAware item in this)
            {
                // Item parent links are not serialized, so they are restored here.
                item.ParentObject = this;
            }
        }
        
        /// <summary>
        /// ParentAnalyzer.
        /// </summary>
        public virtual GcAnalyzer ParentAnalyzer
        {
            get
            {
                // Null until an owner assigns a parent object; the same holds for
                // ParentApplication.
                if (this.ParentObject != null)
                {
                    return this.ParentObject.ParentAnalyzer;
                }

                return null;
            }
        }

        /// <summary>
        /// ParentApplication.
        /// </summary>
        public GcApplication ParentApplication
        {
            get
            {
                if (this.ParentObject != null)
                {
                    return this.ParentObject.ParentApplication;
                }

                return null;
            }
        }

        /// <summary>
        /// ReportDirty.
        /// </summary>
        public string ReportDirty
        {
            get
            {
                // Always empty, so a read-only list adds nothing to a parent's dirty report.
                return string.Empty;
            }
        }     

        /// <summary>
        /// ParentObject.
        /// </summary>
        public virtual IAnalyzerAware ParentObject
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
    }
}
