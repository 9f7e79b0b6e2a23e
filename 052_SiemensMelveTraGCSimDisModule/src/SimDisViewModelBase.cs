/*
 * Serves as the base for the SimDis grid view models: it holds the wrapped model, raises
 * PropertyChanged for bound controls, and provides a dispose pattern that subclasses extend by
 * overriding Dispose(bool).
 */
using System;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public abstract class SimDisViewModelBase<T> : INotifyPropertyChanged, IDisposable
    {
        #region Fields
        protected bool _isDisposed = false;
        #endregion Fields


        #region Properties
        public T Model { get; protected set; }
        #endregion Properties


        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Events


        #region Event Raisers
        protected virtual void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copied to a local so that a subscriber removed between the null check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        #endregion Event


        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls skip the body, and SuppressFinalize runs only for an explicit
            // Dispose.
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        System.GC.SuppressFinalize(this);
                    }
                }
                catch (Exception)
                {
                    // On failure the flag stays false and the exception propagates, so a later
                    // Dispose can try again.
                    _isDisposed = false;
                    throw;
                }
            }

            _isDisposed = true;
        }
        #endregion IDisposable
    }
}
