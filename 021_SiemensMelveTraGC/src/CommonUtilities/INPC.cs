using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Base class for objects that tell bindings about property changes.
    /// </summary>
    public class INPC : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged once for each name, in the given order.
        /// </summary>
        public void RaisePropertyChanged(params string[] propertyNames)
        {
            foreach (string propertyName in propertyNames)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs from the field.
        /// Returns whether the field changed.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Stores the value and always raises PropertyChanged.
        /// </summary>
        protected void SetFieldWithoutEqualityCheck<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// Base class of the view models.
    /// </summary>
    public class InpcViewModel : INPC
    {
    }

    /// <summary>
    /// View model that wraps one model object.
    /// </summary>
    public class EntityViewModel<T> : InpcViewModel
    {
        private T _model;

        public T Model
        {
            get { return _model; }
            set { SetField(ref _model, value, "Model"); }
        }
    }
}
