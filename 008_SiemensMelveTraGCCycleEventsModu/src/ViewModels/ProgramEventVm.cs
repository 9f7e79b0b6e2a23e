/*
 * Adapts a ProgramEvent for WPF binding by turning its ids into names that a view can show and
 * pick from. Start time is converted between model seconds and the display time unit. The program
 * and the target detector are mapped between names and ids, using fixed names for reserved
 * negative ids. Other names are looked up in the lists of the GcApplication found among the
 * model's ancestors. The activation mode flags are shown as text. A handler on the model's
 * PropertyChanged re-raises start time and activation mode changes, and Dispose removes it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Csla.Core;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;

namespace Siemens.MelveTra.GC.CycleEventsModule.ViewModels
{
    /// <summary>
    /// Represent program events inside the view models.
    /// </summary>
    public class ProgramEventVm : Csla.Wpf.ViewModel<ProgramEvent>, IDataErrorInfo 
    {
        #region Fields
        /// <summary>
        /// True after cleanup has run, so repeated Dispose calls skip the unsubscribe.
        /// </summary>
        protected bool _isDisposed;
        #endregion

        #region Constructors and Destructors
        public ProgramEventVm(ProgramEvent e)
        {
            // Keeps CSLA from calling BeginEdit, CancelEdit or ApplyEdit on the model through this
            // view model.
            ManageObjectLifetime = false;

            // The BindableBase cast gives access to PropertyChanged; a null model or one not
            // derived from BindableBase fails at the subscription.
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
        /// Get or set the method program name
        /// </summary>
        public string MethodProgramName 
        {
            get 
            { 
                string programName = string.Empty; 
                if (Model != null)
                {
                    // Ids -1 and -2 are reserved for the two fixed entries and are never looked up
                    // in the program list.
                    if (Model.Id == -1)
                    {
                        programName = "Stream Step"; 
                    }
                    else if (Model.Id == -2)
                    {
                        programName = "Balance Detector"; 
                    }
                    else
                    {
                        // The program list belongs to the owning GcApplication, which is reached
                        // by walking the model's parent chain through IChild.
                        GcApplication gcApplication = (Model as IChild).GetAncestor(typeof(GcApplication)) as GcApplication;
                        var programList = gcApplication.ProgramList;
                        if (programList != null)
                        {
                            // An id with no matching program leaves the name empty; if several
                            // programs share the id, the first in list order is used.
                            if (programList.Any(p => p.Id == Model.Id))
                            {
                                programName = programList.First(p => p.Id == Model.Id).Name;
                            }
                        }
                    }
                }
                return programName; 
            }
            set 
            {
                if (Model != null)
                {
                    // The setter reverses the getter: the two fixed names map back to -1 and -2,
                    // and any other name is looked up in the program list.
                    if (value == "Stream Step") 
                    {                     
                        Model.Id = -1;
                    }
                    else if (value == "Balance Detector")
                    {
                        Model.Id = -2;
                    }
                    else
                    {
                        GcApplication gcApplication = (Model as IChild).GetAncestor(typeof(GcApplication)) as GcApplication;
                        var programList = gcApplication.ProgramList;
                        if (programList != null)
                        {
                            // A name that is not in the list leaves Model.Id unchanged; if several
                            // programs share a name, the first one's id is taken.
                            if (programList.Any(p => p.Name == value))
                            {
                                Model.Id = programList.First(p => p.Name == value).Id;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get or set the detector to be activated
        /// </summary>
        public string TargetDetector
        {
            get 
            { 
                string detectorName = string.Empty; 
                if (Model != null)
                {
                    // The getter returns the name the model reports, while the setter turns a
                    // chosen name into an id.
                    detectorName = Model.TargetDetetcorName;
                }
                return detectorName; 
            }
            set 
            {
                if (Model != null)
                {
                    // "(All)" maps to -1 and "(None)" to -2. These values are detector ids and are
                    // separate from the program ids, where -2 stands for "Balance Detector".
                    if (value == "(All)")
                    {
                        Model.TargetDetetcorId = -1;
                    }
                    else if(value == "(None)")
                    {
                        Model.TargetDetetcorId = -2;
                    }
                    else
                    {
                        GcApplication gcApplication = (Model as IChild).GetAncestor(typeof(GcApplication)) as GcApplication;
                        var detectorList = gcApplication.DetectorList;
                        if (detectorList != null)
                        {
                            // An unknown detector name leaves TargetDetetcorId unchanged; if names
                            // are duplicated, the first detector's id is taken.
                            if (detectorList.Any(p => p.Name == value))
                            {
                                Model.TargetDetetcorId = detectorList.First(p => p.Name == value).Id;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only text built the same way as in DoEventVm: "(None)", "(All)", or names in the
        /// order Run, Cal, Ver, Bln, Sav joined by spaces. For example, Cal with Sav set gives "Cal
        /// Sav". Assignments through the empty setter have no effect.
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
                    // Whole values are matched first, so flags equal to All show "(All)" and not a
                    // list of names.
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
                        if ((flags & ActivationModeFlags.Run) != 0)
                        {
                            mode = "Run";
                        }
                        if ((flags & ActivationModeFlags.Cal) != 0)
                        {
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
                        // Each later name gets a leading space only when text already exists; Sav
                        // alone therefore gives "Sav".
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
        /// Property change handler for the model
        /// </summary>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only StartTime and ActivationMode are re-raised; changes to the model's program or
            // detector ids are not passed on by this handler.
            if (e.PropertyName == "StartTime" || e.PropertyName == "ActivationMode")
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
                // Only StartTime forwards the model's error; the name-based properties report
                // none.
                if (propertyName == "StartTime")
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

                    // Detaching means the model's event list no longer keeps this view model
                    // reachable.
                    if (Model != null)
                    {
                        (Model as BindableBase).PropertyChanged -= this.OnModelPropertyChanged;
                    }
                }
                catch (Exception)
                {
                    // The flag is cleared before rethrowing so that a later Dispose call can retry
                    // the cleanup.
                    _isDisposed = false;
                    throw;
                }
            }

            _isDisposed = true;
        }

        #endregion
    }
}
