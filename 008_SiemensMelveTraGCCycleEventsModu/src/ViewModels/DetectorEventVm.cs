/*
 * Presents a DetectorEvent to WPF bindings. Start and stop times are converted between model
 * seconds and the display time unit, and the balance limit between microvolts and the display
 * voltage unit. A read-only minimum base peak width is derived from the model's sampling frequency
 * and the application settings. A handler on the model's PropertyChanged re-raises the changes
 * that affect bound values, and Dispose detaches it. Validation errors are read from the model for
 * the two time properties only.
 */
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;
using Csla.Core;

namespace Siemens.MelveTra.GC.CycleEventsModule.ViewModels
{
    /// <summary>
    /// Represent a Detector event inside the view models
    /// </summary>
    public class DetectorEventVm : Csla.Wpf.ViewModel<DetectorEvent>, IDataErrorInfo 
    {
        #region Fields
        /// <summary>
        /// True after cleanup has run, so later Dispose calls skip the unsubscribe.
        /// </summary>
        protected bool _isDisposed;
        #endregion

        #region Constructors and Destructors
        public DetectorEventVm(DetectorEvent e)
        {
            // Keeps CSLA from calling BeginEdit, CancelEdit or ApplyEdit on the model through this
            // view model.
            ManageObjectLifetime = false;

            // The model is cast to BindableBase to reach its PropertyChanged event, so a null
            // model or one not derived from BindableBase fails at the subscription.
            Model = e;
            (Model as BindableBase).PropertyChanged += this.OnModelPropertyChanged;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get the minimum base peak width (time unit)
        /// </summary>
        public double MinBasePeakWidth
        {
            get
            {
                double minWidth = 0d;
                if (Model != null)
                {
                    // The width in seconds is twenty samples at the sampling frequency: if
                    // SamplingFrequency casts to 50, the result is 20 / 50 = 0.4 s. The divisor is
                    // an int, but 20d keeps the division in double, so a cast of 0 gives infinity
                    // rather than an exception.
                    minWidth = 20d / (int)Model.SamplingFrequency;

                    // Without a settings service the value stays in seconds and is not rounded.
                    IBaseApplicationSettingsService appSettings = ServiceManager.GetApplicationSettingsService();
                    if (appSettings != null)
                    {
                        if (appSettings.TimeUnit == TimeUnits.Minutes)
                        {
                            // Continuing the example, minutes give 0.4 / 60 ≈ 0.00667.
                            minWidth /= 60d;
                        }

                        // The value is rounded to the configured number of time decimals; for
                        // example, 3 places turn 0.00667 into 0.007.
                        minWidth = Math.Round(minWidth, appSettings.TimeDisplayDecimalPlace);
                    }
                }

                return minWidth;
            }
        }

        /// <summary>
        /// Get or set start time (display time unit)
        /// </summary>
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

        /// <summary>
        /// Get or set stop time (display time unit)
        /// </summary>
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

        /// <summary>
        /// Get or set balance limit (display voltage unit)
        /// </summary>
        public double BalanceLimit
        {
            get
            {
                double displayVoltage = 0d;
                if (Model != null)
                {
                    // The model stores microvolts; DisplayValueConversion maps them to the display
                    // voltage unit here and back again in the setter.
                    displayVoltage = DisplayValueConversion.uVToDisplayVoltage(Model.BalanceLimit);
                }

                return displayVoltage;
            }
            set
            {
                if (Model != null)
                {
                    Model.BalanceLimit = DisplayValueConversion.DisplayVoltageTouV(value);
                }

            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Property changed handler for model
        /// </summary>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // MinBasePeakWidth depends only on the sampling frequency, so a frequency change
            // raises that property's name instead of its own.
            if (e.PropertyName == "SamplingFrequency")
            {
                this.OnPropertyChanged("MinBasePeakWidth");
            }
            else if (e.PropertyName == "SamplingFrequency" || e.PropertyName == "StartTime" || e.PropertyName == "StopTime")
            {
                // Start and stop time changes are re-raised under the same name; BalanceLimit and
                // other model changes are not passed on by this handler.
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
                // Only the two time properties forward the model's error; BalanceLimit and every
                // other name return null.
                if (propertyName == "StartTime" || propertyName == "StopTime")
                {
                    error = (Model as IDataErrorInfo)[propertyName];
                }

                return error;
            }
        }

        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Dispose pattern to clean up references
        /// </summary>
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

                    // Detaching lets this view model be collected while the model lives on. It
                    // needs the same BindableBase cast that the constructor uses.
                    if (Model != null)
                    {
                        (Model as BindableBase).PropertyChanged -= this.OnModelPropertyChanged;
                    }
                }
                catch (Exception)
                {
                    // The flag is cleared before rethrowing so that a failed cleanup can be
                    // retried by a later Dispose call.
                    _isDisposed = false;
                    throw;
                }
            }

            _isDisposed = true;
        }

        #endregion
    }
}
