/*
 * A window base class that adds a PropertyChanged helper and the dispose pattern, where disposing
 * only suppresses finalization and marks the window disposed. Derived windows override
 * Dispose(bool) to add their own cleanup.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace UiCommon.Views
{
    public class WindowBase : Window, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Disposable Pattern

        /// <summary>
        /// This is protected so that overrides can test it.
        /// </summary>
        protected bool _isDisposed;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing once disposal has succeeded.
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                        GC.SuppressFinalize(this);
                }
                catch (Exception)
                {
                    // Rethrowing skips the later assignment, so a failed dispose stays undisposed
                    // and can be retried.
                    _isDisposed = false;
                    throw;
                }
            }
            _isDisposed = true;
        }
        #endregion Disposable Pattern
    }
}
