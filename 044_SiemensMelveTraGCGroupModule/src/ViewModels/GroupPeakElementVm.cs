/*
 * Wraps a Group for data binding and raises the model's Type and IncludeNPKFlag changes again on
 * itself. Validation for those two names comes from the model through IDataErrorInfo. Dispose
 * detaches the model handler, so the model no longer refers to this object.
 */
using System;
using System.ComponentModel;
using Csla.Wpf;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.GroupModule.ViewModels
{
    public class GroupPeakElementVm : ViewModel<Group>, IDataErrorInfo, IDisposable
    {
        protected bool _isDisposed;

        public GroupPeakElementVm(Group groupelement)
        {
            // Turns off the base class's edit-level handling. A null group fails when the handler
            // is attached through Model.
            ManageObjectLifetime = false;
            Model = groupelement;
            Model.PropertyChanged += OnModelPropertyChanged;
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "Type") || (e.PropertyName == "IncludeNPKFlag"))
            {
                OnPropertyChanged(e.PropertyName);
            }
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)Model).Error; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string validationMessage = null;

                // Only Type and IncludeNPKFlag are checked against the model. Any other name
                // returns null, meaning no error.
                if ((propertyName == "Type") || (propertyName == "IncludeNPKFlag"))
                {
                    validationMessage = ((IDataErrorInfo)Model)[propertyName];
                }

                return validationMessage;
            }
        }

        #endregion

        #region IDisposable

        //CA1063: Implement IDisposable correctly
        public void Dispose()
        {
            Dispose(true);
        }

        //CA1063: Implement IDisposable correctly
        protected virtual void Dispose(bool disposing)
        {
            // The flag guard means only the first completed call detaches the handler. If an
            // exception is thrown, the flag is cleared and the exception rethrown, so a later call
            // tries again.
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        // Dispose managed resources.
                        //CA1816: Call System.GC.SuppressFinalize correctly
                        System.GC.SuppressFinalize(this);
                    }

                    // Detaching happens on both the disposing and finalizer paths.
                    if (Model != null)
                    {
                        Model.PropertyChanged -= OnModelPropertyChanged;
                    }
                }
                catch (Exception)
                {
                    //Make sure finalize is called next time.
                    _isDisposed = false;
                    throw;
                }
            }

            _isDisposed = true;
        }

        #endregion
    }
}
