// Replacement for the CSLA .NET 3.x framework (not served here): Csla.Core.BusinessBase, the
// editable business object. It keeps its managed property values in a field manager, tracks
// new/dirty/deleted state, runs the validation rules when a property is set, links its child
// objects to itself (Parent, ChildChanged) and supports n-level undo over values and children.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using Csla.Core.FieldManager;
using Csla.Validation;

namespace Csla.Core
{
    [Serializable]
    public abstract class BusinessBase : UndoableBase, IEditableBusinessObject, IParent, IEditableObject, IDataErrorInfo, ICloneable, INotifyChildChanged, IPortalChild
    {
        private bool _isNew = true;
        private bool _isDeleted;
        private bool _isDirty = true;
        private bool _isChild;

        [NonSerialized]
        [NotUndoable]
        private IParent _parent;

        [NonSerialized]
        [NotUndoable]
        private EventHandler<ChildChangedEventArgs> _childChanged;

        [NotUndoable]
        private readonly ValidationRules _validationRules;

        [NotUndoable]
        private FieldDataManager _fieldManager;

        [NotUndoable]
        private bool _disableIEditableObject;

        [NotUndoable]
        private int _bindingEditLevel;

        private static readonly HashSet<Type> _authorizationInitialized = new HashSet<Type>();

        protected BusinessBase()
        {
            _validationRules = CreateValidationRules();
            ValidationRules.InitializeTypeRules(GetType(), AddBusinessRules);
            lock (_authorizationInitialized)
            {
                if (_authorizationInitialized.Add(GetType()))
                {
                    AddAuthorizationRules();
                }
            }
        }

        #region Rules

        /// <summary>Adds the rules of the type; runs once per type, on its first object.</summary>
        protected virtual void AddBusinessRules()
        {
        }

        /// <summary>Adds the property authorization rules of the type; runs once per type.</summary>
        protected virtual void AddAuthorizationRules()
        {
        }

        protected ValidationRules ValidationRules
        {
            get { return _validationRules; }
        }

        internal virtual ValidationRules CreateValidationRules()
        {
            return new ValidationRules(this);
        }

        public virtual BrokenRulesCollection BrokenRulesCollection
        {
            get { return _validationRules.BrokenRules; }
        }

        public virtual bool CanReadProperty(string propertyName)
        {
            return true;
        }

        public virtual bool CanWriteProperty(string propertyName)
        {
            return true;
        }

        public virtual bool CanExecuteMethod(string methodName)
        {
            return true;
        }

        #endregion

        #region State

        public virtual bool IsNew
        {
            get { return _isNew; }
        }

        public virtual bool IsDeleted
        {
            get { return _isDeleted; }
        }

        /// <summary>True when this object or one of its children changed since the last save.</summary>
        public virtual bool IsDirty
        {
            get { return IsSelfDirty || (_fieldManager != null && _fieldManager.IsDirty()); }
        }

        public virtual bool IsSelfDirty
        {
            get { return _isDirty; }
        }

        /// <summary>True when neither this object nor one of its children breaks a rule of error severity.</summary>
        public virtual bool IsValid
        {
            get { return IsSelfValid && (_fieldManager == null || _fieldManager.IsValid()); }
        }

        public virtual bool IsSelfValid
        {
            get { return _validationRules.IsValid; }
        }

        public virtual bool IsSavable
        {
            get { return IsDirty && IsValid && !IsBusy; }
        }

        /// <summary>Always false: this framework runs no asynchronous operations.</summary>
        public virtual bool IsBusy
        {
            get { return false; }
        }

        protected bool IsChild
        {
            get { return _isChild; }
        }

        /// <summary>The object or list that holds this object as a child.</summary>
        protected IParent Parent
        {
            get { return _parent; }
        }

        protected void MarkAsChild()
        {
            _isChild = true;
        }

        protected virtual void MarkNew()
        {
            _isNew = true;
            _isDeleted = false;
            MarkDirty();
        }

        protected virtual void MarkOld()
        {
            _isNew = false;
            MarkClean();
        }

        protected void MarkDeleted()
        {
            _isDeleted = true;
            MarkDirty();
        }

        protected void MarkDirty()
        {
            MarkDirty(false);
        }

        protected void MarkDirty(bool suppressEvent)
        {
            _isDirty = true;
            if (!suppressEvent)
            {
                OnUnknownPropertyChanged();
            }
        }

        protected void MarkClean()
        {
            _isDirty = false;
            OnUnknownPropertyChanged();
        }

        /// <summary>Marks a root object for deletion at its next save.</summary>
        public virtual void Delete()
        {
            if (_isChild)
            {
                throw new NotSupportedException("A child object is deleted through its parent.");
            }
            MarkDeleted();
        }

        /// <summary>Marks the object deleted when its list removes it.</summary>
        void IEditableBusinessObject.DeleteChild()
        {
            MarkDeleted();
        }

        void IEditableBusinessObject.SetParent(IParent parent)
        {
            _parent = parent;
        }

        /// <summary>Called after a property was set: marks the object dirty, checks the property's rules
        /// and raises PropertyChanged for it and for each dependent property checked.</summary>
        protected virtual void PropertyHasChanged(string propertyName)
        {
            MarkDirty(true);
            foreach (string name in _validationRules.CheckRules(propertyName))
            {
                OnPropertyChanged(name);
            }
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

        /// <summary>The value of a property for a caller allowed to read it.</summary>
        protected P GetProperty<P>(PropertyInfo<P> propertyInfo)
        {
            if (!CanReadProperty(propertyInfo.Name))
            {
                throw new SecurityException("Property get not allowed: " + propertyInfo.Name);
            }
            return ReadProperty(propertyInfo);
        }

        /// <summary>The stored value of a property, or its default when none was stored.</summary>
        protected P ReadProperty<P>(PropertyInfo<P> propertyInfo)
        {
            object value = FieldManager.GetValue(propertyInfo);
            return value == null ? default(P) : (P)value;
        }

        protected object ReadProperty(IPropertyInfo propertyInfo)
        {
            return FieldManager.GetValue(propertyInfo);
        }

        protected object GetProperty(IPropertyInfo propertyInfo)
        {
            if (!CanReadProperty(propertyInfo.Name))
            {
                throw new SecurityException("Property get not allowed: " + propertyInfo.Name);
            }
            return ReadProperty(propertyInfo);
        }

        /// <summary>Sets a property as the user does: a changed value marks the object dirty, runs the
        /// rules and raises the change events; an equal value changes nothing.</summary>
        protected void SetProperty<P>(PropertyInfo<P> propertyInfo, P value)
        {
            if (!CanWriteProperty(propertyInfo.Name))
            {
                throw new SecurityException("Property set not allowed: " + propertyInfo.Name);
            }
            P oldValue = ReadProperty(propertyInfo);
            if (!Equals(oldValue, value))
            {
                OnPropertyChanging(propertyInfo.Name);
                StoreValue(propertyInfo, value);
                PropertyHasChanged(propertyInfo.Name);
            }
        }

        /// <summary>Sets a property from a value of another type, converted to the property's type
        /// (a number to its text, text to a number or enum, null to null).</summary>
        protected void SetProperty(IPropertyInfo propertyInfo, object value)
        {
            if (!CanWriteProperty(propertyInfo.Name))
            {
                throw new SecurityException("Property set not allowed: " + propertyInfo.Name);
            }
            object newValue = Utilities.CoerceValue(propertyInfo.Type, value);
            if (!Equals(ReadProperty(propertyInfo), newValue))
            {
                OnPropertyChanging(propertyInfo.Name);
                StoreValue(propertyInfo, newValue);
                PropertyHasChanged(propertyInfo.Name);
            }
        }

        /// <summary>Stores a value as loading does: no dirty mark, no rules, no events.</summary>
        protected void LoadProperty<P>(PropertyInfo<P> propertyInfo, P value)
        {
            StoreValue(propertyInfo, value);
        }

        protected void LoadProperty(IPropertyInfo propertyInfo, object value)
        {
            StoreValue(propertyInfo, value);
        }

        private void StoreValue(IPropertyInfo propertyInfo, object value)
        {
            object oldValue = FieldManager.SetValue(propertyInfo, value);
            if (!ReferenceEquals(oldValue, value))
            {
                Unhook(oldValue);
                Hook(value);
            }
        }

        #endregion

        #region Children

        public event EventHandler<ChildChangedEventArgs> ChildChanged
        {
            add { _childChanged = (EventHandler<ChildChangedEventArgs>)Delegate.Combine(_childChanged, value); }
            remove { _childChanged = (EventHandler<ChildChangedEventArgs>)Delegate.Remove(_childChanged, value); }
        }

        /// <summary>Raises ChildChanged; called for changes of children and of their children.</summary>
        protected virtual void OnChildChanged(ChildChangedEventArgs e)
        {
            var handler = _childChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void Hook(object child)
        {
            if (!(child is IBusinessObject))
            {
                return;
            }
            var editable = child as IEditableBusinessObject;
            if (editable != null)
            {
                editable.SetParent(this);
            }
            var collection = child as IEditableCollection;
            if (collection != null)
            {
                collection.SetParent(this);
            }
            var list = child as IBindingList;
            var notifying = child as INotifyPropertyChanged;
            if (list != null)
            {
                list.ListChanged += Child_ListChanged;
            }
            else if (notifying != null)
            {
                notifying.PropertyChanged += Child_PropertyChanged;
            }
            var childNotifying = child as INotifyChildChanged;
            if (childNotifying != null)
            {
                childNotifying.ChildChanged += Child_Changed;
            }
        }

        private void Unhook(object child)
        {
            if (!(child is IBusinessObject))
            {
                return;
            }
            var list = child as IBindingList;
            var notifying = child as INotifyPropertyChanged;
            if (list != null)
            {
                list.ListChanged -= Child_ListChanged;
            }
            else if (notifying != null)
            {
                notifying.PropertyChanged -= Child_PropertyChanged;
            }
            var childNotifying = child as INotifyChildChanged;
            if (childNotifying != null)
            {
                childNotifying.ChildChanged -= Child_Changed;
            }
        }

        private void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChildChanged(new ChildChangedEventArgs(sender, e, null));
        }

        private void Child_ListChanged(object sender, ListChangedEventArgs e)
        {
            // A change inside an item reaches this object through the list's ChildChanged.
            if (e.ListChangedType != ListChangedType.ItemChanged)
            {
                OnChildChanged(new ChildChangedEventArgs(sender, null, e));
            }
        }

        private void Child_Changed(object sender, ChildChangedEventArgs e)
        {
            OnChildChanged(e);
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

        /// <summary>When set, the edits data binding opens (IEditableObject) do nothing.</summary>
        protected bool DisableIEditableObject
        {
            get { return _disableIEditableObject; }
            set { _disableIEditableObject = value; }
        }

        // A grid opens one edit level when the user starts editing a row and closes it when the
        // row is committed (EndEdit) or cancelled (CancelEdit).
        void IEditableObject.BeginEdit()
        {
            if (!_disableIEditableObject && _bindingEditLevel == 0)
            {
                CopyState();
                _bindingEditLevel = EditLevel;
            }
        }

        void IEditableObject.CancelEdit()
        {
            if (_bindingEditLevel > 0 && _bindingEditLevel == EditLevel)
            {
                UndoChanges();
            }
            _bindingEditLevel = 0;
        }

        void IEditableObject.EndEdit()
        {
            if (_bindingEditLevel > 0 && _bindingEditLevel == EditLevel)
            {
                AcceptChanges();
            }
            _bindingEditLevel = 0;
        }

        [Serializable]
        private class State
        {
            public bool IsNew;
            public bool IsDeleted;
            public bool IsDirty;
            public object[] Fields;
            public Dictionary<string, object> Values;
        }

        internal override object CaptureState(int newLevel)
        {
            var state = new State { IsNew = _isNew, IsDeleted = _isDeleted, IsDirty = _isDirty, Values = new Dictionary<string, object>() };
            foreach (FieldData field in FieldManager.Fields)
            {
                state.Values.Add(field.Name, CaptureValue(field.Value, newLevel));
            }
            state.Fields = CaptureFields(this, newLevel);
            return state;
        }

        internal override void RestoreState(object stateObject, int level)
        {
            var state = (State)stateObject;
            foreach (FieldData field in FieldManager.Fields)
            {
                Unhook(field.Value);
            }
            FieldManager.Clear();
            foreach (var pair in state.Values)
            {
                object value = RestoreValue(pair.Value, level);
                FieldManager.Restore(pair.Key, value);
                Hook(value);
            }
            RestoreFields(this, state.Fields, level);
            _isNew = state.IsNew;
            _isDeleted = state.IsDeleted;
            _isDirty = state.IsDirty;
            _validationRules.CheckRules();
            OnUnknownPropertyChanged();
        }

        internal override void AcceptState(object stateObject, int level)
        {
            var state = (State)stateObject;
            foreach (object value in state.Values.Values)
            {
                AcceptValue(value, level);
            }
            AcceptFields(this, state.Fields, level);
        }

        #endregion

        #region IDataErrorInfo

        string IDataErrorInfo.Error
        {
            get
            {
                var text = new StringBuilder();
                foreach (BrokenRule rule in BrokenRulesCollection)
                {
                    if (rule.Severity == RuleSeverity.Error)
                    {
                        if (text.Length > 0)
                        {
                            text.Append(Environment.NewLine);
                        }
                        text.Append(rule.Description);
                    }
                }
                return text.ToString();
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                BrokenRule rule = _validationRules.BrokenRules.GetFirst(columnName, RuleSeverity.Error);
                return rule == null ? string.Empty : rule.Description;
            }
        }

        #endregion

        #region Data portal and cloning

        /// <summary>Saves a root object; the data portal calls it for an object that is neither new nor deleted.</summary>
        protected virtual void DataPortal_Update()
        {
            throw new NotSupportedException("DataPortal_Update is not implemented by " + GetType().Name);
        }

        /// <summary>Prepares a new child; by default checks its rules.</summary>
        protected virtual void Child_Create()
        {
            _validationRules.CheckRules();
        }

        internal void MarkOldFromPortal()
        {
            MarkOld();
        }

        internal void MarkNewFromPortal()
        {
            MarkNew();
        }

        internal void CheckRulesFromPortal()
        {
            _validationRules.CheckRules();
        }

        void IPortalChild.MarkAsChildFromPortal()
        {
            MarkAsChild();
        }

        object ICloneable.Clone()
        {
            return ObjectCloner.Clone(this);
        }

        [OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            _validationRules.SetTarget(this);
            if (_fieldManager != null)
            {
                foreach (FieldData field in _fieldManager.Fields)
                {
                    Hook(field.Value);
                }
            }
            OnDeserialized(context);
        }

        /// <summary>Called after the object was deserialized and its children were linked to it again.</summary>
        protected virtual void OnDeserialized(StreamingContext context)
        {
        }

        #endregion
    }
}
