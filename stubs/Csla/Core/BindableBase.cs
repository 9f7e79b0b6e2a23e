// Replacement for the CSLA .NET 3.x framework (not served here): Csla.Core.BindableBase, the
// change notification under every business object. Handlers are not serialized, so a clone or a
// deserialized object starts without subscribers.
using System;
using System.ComponentModel;

namespace Csla.Core
{
    [Serializable]
    public abstract class BindableBase : INotifyPropertyChanged, INotifyPropertyChanging
    {
        [NonSerialized]
        [NotUndoable]
        private PropertyChangedEventHandler _propertyChanged;

        [NonSerialized]
        [NotUndoable]
        private PropertyChangingEventHandler _propertyChanging;

        protected BindableBase()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value); }
            remove { _propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_propertyChanged, value); }
        }

        public event PropertyChangingEventHandler PropertyChanging
        {
            add { _propertyChanging = (PropertyChangingEventHandler)Delegate.Combine(_propertyChanging, value); }
            remove { _propertyChanging = (PropertyChangingEventHandler)Delegate.Remove(_propertyChanging, value); }
        }

        /// <summary>Raises PropertyChanged for one property.</summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>Raises PropertyChanging for one property.</summary>
        protected virtual void OnPropertyChanging(string propertyName)
        {
            var handler = _propertyChanging;
            if (handler != null)
            {
                handler(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>Tells bound controls that any property may have changed (an empty name).</summary>
        protected virtual void OnUnknownPropertyChanged()
        {
            OnPropertyChanged(string.Empty);
        }
    }
}
