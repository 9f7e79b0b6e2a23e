// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite.Presentation),
// written from its callers in this code base: a value holder that reports changes of its Value.
using System.ComponentModel;

namespace Microsoft.Practices.Composite.Presentation
{
    public class ObservableObject<T> : INotifyPropertyChanged
    {
        private T _value;

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("Value"));
            }
        }
    }
}
