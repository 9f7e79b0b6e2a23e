/*
 * Wraps an ICycleEvent model for WPF binding, showing its start and stop times in the display time
 * unit while the model keeps seconds. The constructor subscribes to the model's PropertyChanged
 * and re-raises time changes under the same names, so bound controls refresh. Dispose removes that
 * subscription. Validation errors come from the model through IDataErrorInfo, limited to the two
 * time properties.
 */
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Common;

namespace Siemens.MelveTra.GC.CycleEventsModule.ViewModels
{
    public class CycleEventVm : Csla.Wpf.ViewModel<ICycleEvent>, IDataErrorInfo 
    {
        #region Fields
        /// <summary>
        /// Set once Dispose has run its cleanup, so a later call does not try to unsubscribe a
        /// second time.
        /// </summary>
        protected bool _isDisposed;
        #endregion

        #region Constructors and Destructors
        public CycleEventVm(ICycleEvent e)
        {
            // Turned off so this view model does not manage the model's edit lifetime through
            // CSLA's BeginEdit, CancelEdit and ApplyEdit calls; the owner of the model keeps that
            // role.
            ManageObjectLifetime = false;

            Model = e;
            // A null model fails on this subscription, so the Model != null checks below only
            // matter if Model is cleared later.
            Model.PropertyChanged += this.OnModelPropertyChanged;
        }
        #endregion

        #region Properties
        public double StartTime
        {
            get
            {
                double time = 0d;
                if (Model != null)
                {
                    time = DisplayValueConversion.SecondsToDisplayTime(Model.StartTime);
                }

                return time;
            }
            set
            {
                if (Model != null)
                {
                    Model.StartTime = DisplayValueConversion.DisplayTimeToSeconds(value);
                }
            }
        }

        public double StopTime
        {
            get
            {
                double time = 0d;
                if (Model != null)
                {
                    time = DisplayValueConversion.SecondsToDisplayTime(Model.StopTime);
                }

                return time;
            }
            set
            {
                if (Model != null)
                {
                    Model.StopTime = DisplayValueConversion.DisplayTimeToSeconds(value);
                }
            }
        }
        #endregion

        #region Event Handlers
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The view model's time properties have the same names as the model's, so the incoming
            // name is raised unchanged; other model changes are ignored.
            if (e.PropertyName == "StartTime" || e.PropertyName == "StopTime")
            {
                this.OnPropertyChanged(e.PropertyName);
            }
        }
        #endregion

        #region IDataErrorInfo Implementation

        string IDataErrorInfo.Error
        {
            get
            {
                return (Model as IDataErrorInfo).Error;
            }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string error = null;
                // Any other property returns null, which bindings read as no error.
                if (propertyName == "StartTime" || propertyName == "StopTime")
                {
                    error = (Model as IDataErrorInfo)[propertyName];
                }

                return error;
            }
        }

        #endregion
        #region IDisposable Implementation

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        System.GC.SuppressFinalize(this);
                    }

                    if (Model != null)
                    {
                        // Removing the handler stops the model's event list from holding a
                        // reference to this view model once it is discarded.
                        Model.PropertyChanged -= this.OnModelPropertyChanged;
                    }
                }
                catch (Exception)
                {
                    // The flag is cleared before rethrowing so that a later Dispose call runs the
                    // cleanup again.
                    _isDisposed = false;
                    throw;
                }
            }

            _isDisposed = true;
        }

        #endregion        
    }
}
