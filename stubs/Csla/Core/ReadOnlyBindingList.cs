// Replacement for the CSLA .NET 3.x framework (not served here): a binding list that refuses changes
// while IsReadOnly is set; the read-only lists clear it only while they load.
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Csla.Core
{
    [Serializable]
    public abstract class ReadOnlyBindingList<C> : BindingList<C>, IBusinessObject, ICloneable
    {
        private bool _isReadOnly = true;

        protected ReadOnlyBindingList()
        {
            AllowEdit = false;
            AllowNew = false;
            AllowRemove = false;
        }

        /// <summary>While true, adding, replacing and removing items throws NotSupportedException.</summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            protected set { _isReadOnly = value; }
        }

        protected override void InsertItem(int index, C item)
        {
            CheckWritable();
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            CheckWritable();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, C item)
        {
            CheckWritable();
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            CheckWritable();
            base.ClearItems();
        }

        private void CheckWritable()
        {
            if (_isReadOnly)
            {
                throw new NotSupportedException("The list is read only.");
            }
        }

        object ICloneable.Clone()
        {
            return ObjectCloner.Clone(this);
        }

        [OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            OnDeserialized();
        }

        /// <summary>Called after the list was deserialized.</summary>
        protected virtual void OnDeserialized()
        {
        }
    }
}
