// Replacement for the CSLA .NET 3.x framework (not served here): BusinessListBase<T, C>, the
// editable list of child objects. A removed child is marked deleted and kept in DeletedList until
// the list is saved; items become children of the list, their changes are raised as ChildChanged,
// and BeginEdit/CancelEdit/ApplyEdit undo the list's membership and its items together.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Csla.Core;
using Csla.Validation;

namespace Csla
{
    /// <summary>
    /// Keeps an editable list of child objects: removing or replacing a child marks it deleted and
    /// parks it in the deleted list until Child_Update sends those deletions, then the dirty
    /// children, through the data portal, and each item's change events are passed on as the list's
    /// ChildChanged. BeginEdit pushes a snapshot of the members, the deleted list and each child's
    /// captured values onto a stack; CancelEdit pops it and rebuilds the list from it, and
    /// ApplyEdit pops it and accepts the children's values.
    /// </summary>
    [Serializable]
    public abstract class BusinessListBase<T, C> : BindingList<C>, IEditableCollection, IParent, ICloneable, INotifyChildChanged, IPortalChild
        where T : BusinessListBase<T, C>
        where C : IEditableBusinessObject
    {
        private readonly List<C> _deletedList = new List<C>();

        private readonly Stack<object> _stateStack = new Stack<object>();

        private bool _isChild;

        [NonSerialized]
        private bool _restoring;

        [NonSerialized]
        private IParent _parent;

        [NonSerialized]
        private EventHandler<ChildChangedEventArgs> _childChanged;

        [NonSerialized]
        private EventHandler<SavedEventArgs> _saved;

        protected BusinessListBase()
        {
        }

        #region State

        /// <summary>The removed children waiting for the next save to be deleted.</summary>
        protected List<C> DeletedList
        {
            get { return _deletedList; }
        }

        /// <summary>True when a child was removed or one of the children changed.</summary>
        public virtual bool IsDirty
        {
            get
            {
                if (_deletedList.Count > 0)
                {
                    return true;
                }
                foreach (C child in this)
                {
                    if (child.IsDirty)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public virtual bool IsValid
        {
            get
            {
                foreach (C child in this)
                {
                    if (!child.IsValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public virtual bool IsSavable
        {
            get { return IsDirty && IsValid; }
        }

        protected bool IsChild
        {
            get { return _isChild; }
        }

        protected IParent Parent
        {
            get { return _parent; }
        }

        protected void MarkAsChild()
        {
            _isChild = true;
        }

        void IPortalChild.MarkAsChildFromPortal()
        {
            _isChild = true;
        }

        void IEditableCollection.SetParent(IParent parent)
        {
            _parent = parent;
        }

        #endregion

        #region List changes

        /// <summary>
        /// Items are not checked for being children here; CSLA's list throws an
        /// InvalidOperationException when an object not marked as a child is added.
        /// </summary>
        protected override void InsertItem(int index, C item)
        {
            item.SetParent(this);
            if (!_restoring)
            {
                // A child added inside an open edit level joins that level, so undo removes it.
                while (item.EditLevel < _stateStack.Count)
                {
                    item.CopyState(item.EditLevel + 1, false);
                }
            }
            base.InsertItem(index, item);
            Hook(item);
        }

        /// <summary>Marks the child deleted and moves it to DeletedList.</summary>
        protected override void RemoveItem(int index)
        {
            C child = this[index];
            Unhook(child);
            base.RemoveItem(index);
            if (!_restoring)
            {
                child.DeleteChild();
                _deletedList.Add(child);
            }
        }

        protected override void SetItem(int index, C item)
        {
            C old = this[index];
            Unhook(old);
            old.DeleteChild();
            _deletedList.Add(old);
            item.SetParent(this);
            base.SetItem(index, item);
            Hook(item);
        }

        /// <summary>Removes every child, each as RemoveItem does.</summary>
        protected override void ClearItems()
        {
            while (Count > 0)
            {
                RemoveItem(Count - 1);
            }
            base.ClearItems();
        }

        private void Hook(C item)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged += Child_PropertyChanged;
            }
            var childNotifying = item as INotifyChildChanged;
            if (childNotifying != null)
            {
                childNotifying.ChildChanged += Child_Changed;
            }
        }

        private void Unhook(C item)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged -= Child_PropertyChanged;
            }
            var childNotifying = item as INotifyChildChanged;
            if (childNotifying != null)
            {
                childNotifying.ChildChanged -= Child_Changed;
            }
        }

        private void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChildChanged(new ChildChangedEventArgs(sender, e, null));
        }

        private void Child_Changed(object sender, ChildChangedEventArgs e)
        {
            OnChildChanged(e);
        }

        public event EventHandler<ChildChangedEventArgs> ChildChanged
        {
            add { _childChanged = (EventHandler<ChildChangedEventArgs>)Delegate.Combine(_childChanged, value); }
            remove { _childChanged = (EventHandler<ChildChangedEventArgs>)Delegate.Remove(_childChanged, value); }
        }

        /// <summary>Raises ChildChanged for a change inside one of the children.</summary>
        protected virtual void OnChildChanged(ChildChangedEventArgs e)
        {
            var handler = _childChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Adds each item of the range, as Add does.</summary>
        public void AddRange(IEnumerable<C> range)
        {
            foreach (C item in range)
            {
                Add(item);
            }
        }

        /// <summary>The children the predicate accepts, as a list of its own.</summary>
        public LinqBindingList<C> Where(Func<C, bool> predicate)
        {
            return new LinqBindingList<C>(this, predicate);
        }

        /// <summary>A query of the children projected by the selector.</summary>
        public IQueryable<R> Select<R>(Func<C, R> selector)
        {
            return Enumerable.Select(this, selector).AsQueryable();
        }

        #endregion

        #region Undo

        public void BeginEdit()
        {
            CopyState();
        }

        public void CancelEdit()
        {
            UndoChanges();
        }

        public void ApplyEdit()
        {
            AcceptChanges();
        }

        protected int EditLevel
        {
            get { return _stateStack.Count; }
        }

        int IUndoableObject.EditLevel
        {
            get { return EditLevel; }
        }

        /// <summary>
        /// Both arguments are ignored, so each call from a parent opens one more level; CSLA
        /// compares parentEditLevel with the list's own level and throws an UndoException on a
        /// mismatch.
        /// </summary>
        void IUndoableObject.CopyState(int parentEditLevel, bool parentBindingEdit)
        {
            CopyState();
        }

        void IUndoableObject.UndoChanges(int parentEditLevel, bool parentBindingEdit)
        {
            UndoChanges();
        }

        void IUndoableObject.AcceptChanges(int parentEditLevel, bool parentBindingEdit)
        {
            AcceptChanges();
        }

        [Serializable]
        private class State
        {
            public List<C> Items;
            public List<C> Deleted;
            public object[] Fields;
        }

        private void CopyState()
        {
            int level = _stateStack.Count + 1;
            var state = new State { Items = new List<C>(this), Deleted = new List<C>(_deletedList) };
            foreach (C child in state.Items.Concat(state.Deleted))
            {
                UndoableBase.CaptureValue(child, level);
            }
            state.Fields = UndoableBase.CaptureFields(this, level);
            _stateStack.Push(state);
        }

        private void UndoChanges()
        {
            if (_stateStack.Count == 0)
            {
                return;
            }
            var state = (State)_stateStack.Pop();
            int level = _stateStack.Count;
            var all = new List<C>(this);
            all.AddRange(_deletedList);
            foreach (C child in all)
            {
                UndoableBase.RestoreValue(child, level);
            }
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            _restoring = true;
            try
            {
                while (Count > 0)
                {
                    RemoveItem(Count - 1);
                }
                foreach (C child in state.Items)
                {
                    Add(child);
                }
            }
            finally
            {
                _restoring = false;
                RaiseListChangedEvents = raise;
            }
            _deletedList.Clear();
            _deletedList.AddRange(state.Deleted);
            UndoableBase.RestoreFields(this, state.Fields, level);
            ResetBindings();
        }

        private void AcceptChanges()
        {
            if (_stateStack.Count == 0)
            {
                return;
            }
            var state = (State)_stateStack.Pop();
            int level = _stateStack.Count;
            var all = new List<C>(this);
            all.AddRange(_deletedList);
            foreach (C child in all)
            {
                UndoableBase.AcceptValue(child, level);
            }
            UndoableBase.AcceptFields(this, state.Fields, level);
        }

        #endregion

        #region Data portal, save and clone

        /// <summary>Saves a root list through the data portal and returns the saved list.</summary>
        public virtual T Save()
        {
            if (_isChild)
            {
                throw new NotSupportedException("A child list is saved through its parent.");
            }
            if (EditLevel > 0)
            {
                throw new InvalidOperationException("The list is still being edited and can not be saved.");
            }
            if (!IsValid)
            {
                throw new ValidationException("The list is not valid and can not be saved.");
            }
            T result = IsDirty ? DataPortal.Update<T>((T)this) : (T)this;
            var handler = _saved;
            if (handler != null)
            {
                handler(this, new SavedEventArgs(result, null, null));
            }
            return result;
        }

        public event EventHandler<SavedEventArgs> Saved
        {
            add { _saved = (EventHandler<SavedEventArgs>)Delegate.Combine(_saved, value); }
            remove { _saved = (EventHandler<SavedEventArgs>)Delegate.Remove(_saved, value); }
        }

        protected virtual void DataPortal_Update()
        {
            throw new NotSupportedException("DataPortal_Update is not implemented by " + GetType().Name);
        }

        /// <summary>Saves the children: first deletes the removed ones, then saves the changed ones.</summary>
        protected virtual void Child_Update(params object[] parameters)
        {
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                foreach (C child in _deletedList)
                {
                    DataPortal.UpdateChild(child, parameters);
                }
                _deletedList.Clear();
                foreach (C child in this)
                {
                    if (child.IsDirty)
                    {
                        DataPortal.UpdateChild(child, parameters);
                    }
                }
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
        }

        public virtual T Clone()
        {
            return (T)ObjectCloner.Clone(this);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        [OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            foreach (C child in this)
            {
                child.SetParent(this);
                Hook(child);
            }
            foreach (C child in _deletedList)
            {
                child.SetParent(this);
            }
        }

        #endregion
    }
}
