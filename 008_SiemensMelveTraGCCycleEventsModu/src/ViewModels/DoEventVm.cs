/*
 * Adapts a DoEvent for WPF binding. Start time is converted between model seconds and the display
 * time unit, duration is only rounded, and the model's activation mode flags are turned into
 * space-separated text. A handler on the model's PropertyChanged re-raises the bound changes. When
 * the valve switch is set to anything but Off, the same handler clears the model's duration to
 * zero. Dispose removes that handler, and validation errors are read from the model for the start
 * time only.
 */
using System;
using System.ComponentModel;
using Csla.Core;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;

namespace Siemens.MelveTra.GC.CycleEventsModule.ViewModels
{
    /// <summary>
    /// Represent a DO event inside the view models
    /// </summary>
    public class DoEventVm : Csla.Wpf.ViewModel<DoEvent>, IDataErrorInfo 
    {
        #region Fields
        /// <summary>
        /// True after cleanup has run, so repeated Dispose calls skip the unsubscribe.
        /// </summary>
        protected bool _isDisposed;
        #endregion

        #region Constructors and Destructors
        public DoEventVm(DoEvent e)
        {
            // Keeps CSLA from starting, cancelling or applying edits on the model through this
            // view model.
            ManageObjectLifetime = false;

            Model = e;
            (Model as BindableBase).PropertyChanged += this.OnModelPropertyChanged;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get or set the start time (time unit)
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
        /// Get or set the length of the valve state (time unit)
        /// </summary>
        public double Duration
        {
            get
            {
                double time = 0d;
                if (Model != null)
                {
                    // Unlike StartTime, no unit conversion is applied here: the model value is
                    // only rounded to the configured time decimals, and the setter stores the
                    // incoming value unchanged.
                    time = DisplayValueConversion.RoundToTimeDisplayDecimalPlace(Model.Duration);
                }

                return time;
            }
            set
            {
                if (Model != null)
                {
                    Model.Duration = value;
                }

            }
        }

        /// <summary>
        /// Read-only text form of the model's flags; the setter is empty, so assignments from
        /// bindings have no effect.
        /// </summary>
        public string ActivationMode
        {
            get
            {
                string mode = string.Empty;

                if (Model != null)
                {
                    // Retireve flags bit
                    ActivationModeFlags flags = Model.ActivationMode;
                    // None and All are matched as whole values before single flags are tested, so
                    // a set of flags equal to All shows "(All)" rather than a list of names.
                    if (flags == ActivationModeFlags.None)
                    {
                        mode = "(None)";
                    }
                    else if (flags == ActivationModeFlags.All)
                    {
                        mode = "(All)";
                    }
                    else
                    {
                        // Names are added in the fixed order Run, Cal, Ver, Bln, Sav: Run with Ver
                        // set gives "Run Ver", and Cal alone gives "Cal".
                        if ((flags & ActivationModeFlags.Run) != 0)
                        {
                            mode = "Run";
                        }
                        if ((flags & ActivationModeFlags.Cal) != 0)
                        {
                            // The IsNullOrEmpty test adds a separating space only when an earlier
                            // name is already in the text.
                            mode += string.IsNullOrEmpty(mode) ? "Cal" : " Cal";
                        }
                        if ((flags & ActivationModeFlags.Ver) != 0)
                        {
                            mode += string.IsNullOrEmpty(mode) ? "Ver" : " Ver";
                        }
                        if ((flags & ActivationModeFlags.Bln) != 0)
                        {
                            mode += string.IsNullOrEmpty(mode) ? "Bln" : " Bln";
                        }
                        if ((flags & ActivationModeFlags.Sav) != 0)
                        {
                            mode += string.IsNullOrEmpty(mode) ? "Sav" : " Sav";
                        }
                    }
                }
                return mode;
            }
            set
            {
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Property changed handler for the model
        /// </summary>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // StartTime, Duration and ActivationMode changes are re-raised under the same names. A
            // Switch change to any value other than Off instead sets the model's Duration to 0,
            // and that change comes back through this handler if the model reports it.
            if (e.PropertyName == "StartTime" || e.PropertyName == "Duration" || e.PropertyName == "ActivationMode")
            {
                this.OnPropertyChanged(e.PropertyName);
            }
            else if (e.PropertyName == "Switch" && (Model as DoEvent).Switch != ValveOperation.Off)
            {
                (Model as DoEvent).Duration = 0;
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
                // Only StartTime forwards the model's error; Duration, ActivationMode and all
                // other names report none.
                if (propertyName == "StartTime")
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

                    // Detaching means the model's event no longer references this view model.
                    if (Model != null)
                    {
                        (Model as BindableBase).PropertyChanged -= this.OnModelPropertyChanged;
                    }
                }
                catch (Exception)
                {
                    // The flag is reset before rethrowing so that a later Dispose call retries the
                    // cleanup.
                    _isDisposed = false;
                    throw;
                }
            }

            _isDisposed = true;
        }

        #endregion
    }
}
