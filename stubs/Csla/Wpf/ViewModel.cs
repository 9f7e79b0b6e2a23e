// Replacement for the CSLA .NET 3.x framework (not served here): Csla.Wpf.ViewModel<T>, a view model
// that wraps one business object (Model). With ManageObjectLifetime on, a model that supports undo
// gets an edit level opened when it is assigned.
using System.ComponentModel;
using System.Windows;
using Csla.Core;

namespace Csla.Wpf
{
    public class ViewModel<T> : DependencyObject, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(object), typeof(ViewModel<T>), new PropertyMetadata(null, OnModelChanged));

        public static readonly DependencyProperty ManageObjectLifetimeProperty =
            DependencyProperty.Register("ManageObjectLifetime", typeof(bool), typeof(ViewModel<T>), new PropertyMetadata(true));

        public event PropertyChangedEventHandler PropertyChanged;

        public T Model
        {
            get { return (T)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public bool ManageObjectLifetime
        {
            get { return (bool)GetValue(ManageObjectLifetimeProperty); }
            set { SetValue(ManageObjectLifetimeProperty, value); }
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = (ViewModel<T>)d;
            if (viewModel.ManageObjectLifetime)
            {
                var business = e.NewValue as Core.BusinessBase;
                if (business != null)
                {
                    business.BeginEdit();
                }
            }
            viewModel.OnPropertyChanged("Model");
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
