// Replacement for the CSLA .NET 3.x framework (not served here): the field manager that holds the
// values of a business object's managed properties, and tells which of them are child objects.
using System;
using System.Collections.Generic;

namespace Csla.Core.FieldManager
{
    /// <summary>The stored value of one managed property.</summary>
    public interface IFieldData
    {
        string Name { get; }
        object Value { get; set; }
    }

    [Serializable]
    public class FieldData : IFieldData
    {
        public FieldData(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// Values of the managed properties of one object, by property name. A field exists once a
    /// value was loaded or set; until then reads give the property's default value.
    /// </summary>
    [Serializable]
    public class FieldDataManager
    {
        private readonly Type _ownerType;

        // The fields are serialized as a list; the index by name is rebuilt when first needed, as
        // a dictionary is not filled yet when the owner's deserialized callback runs.
        private readonly List<FieldData> _list = new List<FieldData>();

        [NonSerialized]
        private Dictionary<string, FieldData> _index;

        private Dictionary<string, FieldData> Index
        {
            get
            {
                if (_index == null)
                {
                    _index = new Dictionary<string, FieldData>();
                    foreach (FieldData data in _list)
                    {
                        _index[data.Name] = data;
                    }
                }
                return _index;
            }
        }

        internal FieldDataManager(Type ownerType)
        {
            _ownerType = ownerType;
        }

        public List<IPropertyInfo> GetRegisteredProperties()
        {
            return PropertyInfoManager.GetRegisteredProperties(_ownerType);
        }

        public bool FieldExists(IPropertyInfo propertyInfo)
        {
            return Index.ContainsKey(propertyInfo.Name);
        }

        /// <summary>The field of the property, or null when it was never loaded or set.</summary>
        public IFieldData GetFieldData(IPropertyInfo propertyInfo)
        {
            FieldData data;
            Index.TryGetValue(propertyInfo.Name, out data);
            return data;
        }

        /// <summary>The values that are business objects or business lists.</summary>
        public List<object> GetChildren()
        {
            var result = new List<object>();
            foreach (FieldData data in _list)
            {
                if (data.Value is IBusinessObject)
                {
                    result.Add(data.Value);
                }
            }
            return result;
        }

        /// <summary>Saves every editable child through the data portal's child methods.</summary>
        public void UpdateChildren(params object[] parameters)
        {
            foreach (object child in GetChildren())
            {
                if (child is IEditableBusinessObject || child is IEditableCollection)
                {
                    DataPortal.UpdateChild(child, parameters);
                }
            }
        }

        internal object GetValue(IPropertyInfo propertyInfo)
        {
            FieldData data;
            return Index.TryGetValue(propertyInfo.Name, out data) ? data.Value : propertyInfo.DefaultValue;
        }

        /// <summary>Stores a value and returns the one it replaced (null when there was none).</summary>
        internal object SetValue(IPropertyInfo propertyInfo, object value)
        {
            FieldData data;
            if (!Index.TryGetValue(propertyInfo.Name, out data))
            {
                data = new FieldData(propertyInfo.Name);
                Index.Add(propertyInfo.Name, data);
                _list.Add(data);
            }
            object old = data.Value;
            data.Value = value;
            return old;
        }

        internal List<FieldData> Fields
        {
            get { return new List<FieldData>(_list); }
        }

        internal void Clear()
        {
            _list.Clear();
            _index = null;
        }

        internal void Restore(string name, object value)
        {
            _list.Add(new FieldData(name) { Value = value });
            _index = null;
        }

        internal bool IsDirty()
        {
            foreach (object child in GetChildren())
            {
                var editable = child as IEditableBusinessObject;
                var collection = child as IEditableCollection;
                if ((editable != null && editable.IsDirty) || (collection != null && collection.IsDirty))
                {
                    return true;
                }
            }
            return false;
        }

        internal bool IsValid()
        {
            foreach (object child in GetChildren())
            {
                var editable = child as IEditableBusinessObject;
                var collection = child as IEditableCollection;
                if ((editable != null && !editable.IsValid) || (collection != null && !collection.IsValid))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
