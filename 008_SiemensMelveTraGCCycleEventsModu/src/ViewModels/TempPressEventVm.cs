/*
 * A WPF view model wraps one temperature or pressure cycle event and converts its stored values to
 * and from display units with DisplayValueConversion: times from seconds, setpoint and deviation
 * from Celsius or kPa, and ramp scaled by 60 before conversion. The constructor subscribes to the
 * model's PropertyChanged, OnModelPropertyChanged re-raises the bound names, and Dispose removes
 * that subscription. FunctionNameList is built from the event's ancestors, the owning Cycle and
 * GcApplication, by asking the matching controller whether it can wait or ramp. Validation is
 * delegated to the model through an explicit IDataErrorInfo implementation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;

using Common;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.CycleEventsModule.ViewModels
{
    /// <summary>
    /// IDataErrorInfo is implemented explicitly, so bindings reach these members only through the
    /// interface, and they see errors for the six numeric properties only.
    /// </summary>
    public class TempPressEventVm : Csla.Wpf.ViewModel<TempPressEvent>, IDataErrorInfo
    {
        /// <summary>
        /// Guards Dispose so the unsubscription runs once; it is reset to false when cleanup
        /// throws, so a later call can try again.
        /// </summary>
        protected bool _isDisposed;

        public TempPressEventVm(TempPressEvent e)
        {
            // Stops the CSLA view model from managing edit levels (undo) on the model, so edits go
            // straight to the event.
            ManageObjectLifetime = false;
            Model = e;
            // This subscription keeps the model pointing at the view model until Dispose removes
            // it, so every instance should be disposed.
            Model.PropertyChanged += new PropertyChangedEventHandler(OnModelPropertyChanged);
        }

        #region Properties

        // *** for initial nonselectable function
        public List<string> FunctionNameList
        {
            get
            {
                // The list is rebuilt on every read, so it reflects the controllers' current
                // CanWait and CanRamp flags.
                List<string> nlist = new List<string>();
                nlist.Add(EnumValueStringConversion.EnumValueToString(FunctionType.Hold));

                if (Model != null)
                {
                    // The event must sit under a Cycle and a GcApplication in the object tree,
                    // because both casts below depend on GetAncestor finding them.
                    TempPressEventList tpl = ((Cycle)((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(Cycle))).TempPressEventList;
                    
                    // *** Can wait
                    int idx = tpl.Where(p => p.Id == Model.Id).ToList().IndexOf(Model);  
                    // idx is the position of this event among the cycle's events with the same
                    // controller Id. It is 0 for the first one and -1 if the event is not found,
                    // so only that first event can offer Wait.
                    GcApplication ga = (GcApplication)(((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(GcApplication)));
                    // Wait also requires that the matching temperature or pressure controller
                    // reports CanWait. When no controller has this Id, Wait is not offered.
                    if (idx <= 0 && ((Model.EventType == MethodDataType.Temperature && ga.TemperatureControllerList.Any(p => p.Id == Model.Id) ? 
                        ((AppTempController)ga.TemperatureControllerList.First(p => p.Id == Model.Id)).CanWait : false) ||
                        (ga.PressureControllerList.Any(p => p.Id == Model.Id) ? ((AppPressController)ga.PressureControllerList.First(p => p.Id == Model.Id)).CanWait : false)))
                    {
                        nlist.Add(EnumValueStringConversion.EnumValueToString(FunctionType.Wait));
                    }

                    // The ternary binds looser than &&, so the temperature test reads "temperature
                    // event with a matching controller ? its CanRamp : false". The pressure test
                    // does not check EventType, so any event whose Id matches a ramp-capable
                    // pressure controller gets Ramp.
                    if ((Model.EventType == MethodDataType.Temperature && ga.TemperatureControllerList.Any(p => p.Id == Model.Id) ? 
                        ((AppTempController)ga.TemperatureControllerList.First(p => p.Id == Model.Id)).CanRamp : false) ||
                        (ga.PressureControllerList.Any(p => p.Id == Model.Id) && ((AppPressController)ga.PressureControllerList.First(p => p.Id == Model.Id)).CanRamp))
                    {
                        nlist.Add(EnumValueStringConversion.EnumValueToString(FunctionType.Ramp));                        
                    }

                }

                // Hold is always listed first, so the list is never empty, even when Model is
                // null.
                return nlist;
            }         
        }
        
        // *** Function
        public string Function
        {
            get
            {
                string retVal = string.Empty;
                if (Model != null)
                {
                    // The enum is shown as a string so it matches the entries of FunctionNameList.
                    retVal = EnumValueStringConversion.EnumValueToString(Model.Function);
                }
                return retVal;
            }
            set
            {
                if (Model != null)
                {
                    // Turns the chosen list string back into a FunctionType; it expects text in
                    // the form EnumValueToString produces.
                    Model.Function = (FunctionType)EnumValueStringConversion.StringToEnumValue(value, typeof(FunctionType));
                }
            }
        }

        // *** Hold time
        public double HoldWaitDuration
        {
            get
            {
                double retVal = 0;
                if (Model != null)
                {
                    // The model stores seconds; the setter below applies the inverse conversion.
                    retVal = DisplayValueConversion.SecondsToDisplayTime(Model.HoldWaitDuration);
                }

                return retVal;
            }

            set
            {
                if (Model != null)
                {
                    Model.HoldWaitDuration = DisplayValueConversion.DisplayTimeToSeconds(value);                                            
                }
            }
        }


        // *** Ramp
        public double Ramp
        {
            get
            {
                double retVal = 0;
                if (Model != null)
                {
                    // Scaling comes first, then unit conversion; for example, a stored 0.5 becomes
                    // 30 before conversion. Event types other than temperature and pressure get
                    // the scaled value with no unit conversion.
                    retVal = Model.Ramp * 60.0;                    
                    if (Model.EventType == MethodDataType.Temperature)
                    {
                        retVal = DisplayValueConversion.CelsiusToDisplayTemperature(retVal);
                    }
                    else if (Model.EventType == MethodDataType.Pressure)
                    {
                        retVal = DisplayValueConversion.kPaToDisplayPressure(retVal);
                    }
                }

                return retVal;
            }

            set
            {
                if (Model != null)
                {
                    // Reverses the getter: converts to base units first, then divides by 60. A
                    // converted 30 stores 0.5.
                    double tmpVal = value;
                    if (Model.EventType == MethodDataType.Temperature)
                    {
                        tmpVal = DisplayValueConversion.DisplayTemperatureToCelsius(tmpVal);
                    }
                    else if (Model.EventType == MethodDataType.Pressure)
                    {
                        tmpVal = DisplayValueConversion.DisplayPressureTokPa(tmpVal);
                    }

                    Model.Ramp = tmpVal / 60.0;
                }
            }
        }


        // *** Setpoint      
        public double Setpoint
        {
            get
            {
                double retVal = 0;
                if (Model != null)
                {                   
                    // Event types other than temperature and pressure show 0 here, yet the setter
                    // stores their value unconverted.
                    if (Model.EventType == MethodDataType.Temperature)
                    {
                        retVal = DisplayValueConversion.CelsiusToDisplayTemperature(Model.Setpoint);
                    }
                    else if (Model.EventType == MethodDataType.Pressure)
                    {
                        retVal = DisplayValueConversion.kPaToDisplayPressure(Model.Setpoint);
                    }
                }

                return retVal;
            }

            set
            {
                if (Model != null)
                {
                    double tmpVal = value;
                    if (Model.EventType == MethodDataType.Temperature)
                    {
                        tmpVal = DisplayValueConversion.DisplayTemperatureToCelsius(value);
                    }
                    else if (Model.EventType == MethodDataType.Pressure)
                    {
                        tmpVal = DisplayValueConversion.DisplayPressureTokPa(value);                        
                    }

                    // The model always holds Celsius or kPa, whichever display unit is in use.
                    Model.Setpoint = tmpVal;
                }
            }
        }

        // *** Start time
        public double StartTime
        {
            get
            {
                double retVal = 0;
                if (Model != null)
                {
                    // Converted the same way as HoldWaitDuration; StopTime below follows the same
                    // pattern.
                    retVal = DisplayValueConversion.SecondsToDisplayTime(Model.StartTime);
                }

                return retVal;
            }

            set
            {
                if (Model != null)
                {
                    Model.StartTime = DisplayValueConversion.DisplayTimeToSeconds(value);
                }
            }
        }

        // *** Stop time
        public double StopTime
        {
            get
            {
                double retVal = 0;
                if (Model != null)
                {
                    retVal = DisplayValueConversion.SecondsToDisplayTime(Model.StopTime);
                }

                return retVal;
            }

            set
            {
                if (Model != null)
                {
                    Model.StopTime = DisplayValueConversion.DisplayTimeToSeconds(value);                 
                }
            }
        }

        // *** Max deviation
        public double MaxDeviation
        {
            get
            {
                double retVal = 0;
                if (Model != null)
                {
                // Same unit handling as Setpoint: other event types read 0 and are written
                // unconverted.
                if (Model.EventType == MethodDataType.Temperature)
                {
                    retVal = DisplayValueConversion.CelsiusToDisplayTemperature(Model.MaxDeviation);
                }
                else if (Model.EventType == MethodDataType.Pressure)
                {
                    retVal = DisplayValueConversion.kPaToDisplayPressure(Model.MaxDeviation);
                }
                }

                return retVal;
            }

            set
            {
                if (Model != null)
                {
                    double tmpVal = value;
                    if (Model.EventType == MethodDataType.Temperature)
                    {
                        tmpVal = DisplayValueConversion.DisplayTemperatureToCelsius(value);                   
                    }
                    else if (Model.EventType == MethodDataType.Pressure)
                    {
                        tmpVal = DisplayValueConversion.DisplayPressureTokPa(value);                      
                    }

                    Model.MaxDeviation = tmpVal;
                }
            }
        }
        #endregion

        void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these seven names are forwarded; the view model's properties share the model's
            // names, so the name passes through unchanged. FunctionNameList is not refreshed when
            // Function changes.
            if ((e.PropertyName == "Function") ||
                (e.PropertyName == "HoldWaitDuration") ||
                (e.PropertyName == "Ramp") ||
                (e.PropertyName == "Setpoint") ||
                (e.PropertyName == "StartTime") ||
                (e.PropertyName == "StopTime") ||
                (e.PropertyName == "MaxDeviation"))
            {
                this.OnPropertyChanged(e.PropertyName);
            }
        }


        #region IDataErrorInfo
        string IDataErrorInfo.Error
        {
            get
            {
                // The object-level error text comes straight from the model's own validation.
                return ((IDataErrorInfo)this.Model).Error;
            }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string retVal = null;
                // Function and any other name return null, so the view flags errors only on these
                // six numeric fields.
                if ((propertyName == "HoldWaitDuration") ||
                    (propertyName == "Ramp") ||
                    (propertyName == "Setpoint") ||
                    (propertyName == "StartTime") ||
                    (propertyName == "StopTime") ||
                    (propertyName == "MaxDeviation"))
                {
                    retVal = ((IDataErrorInfo)this.Model)[propertyName];
                }
                return retVal;
            }
        }


        #endregion


        #region IDisposable Members

        /// <summary>
        /// Public method to Dispose the object. Calls an internal virtual method
        /// with a Boolean value indicating whether Dispose has been called to
        /// release the object (TRUE) or if the object has been destructed (FALSE).
        /// </summary>
        public void Dispose()
        {
            // Passing true also suppresses finalization.
            Dispose(true);
        }

        /// <summary>
        /// Dispose method that actually releases the object resources.
        /// </summary>
        /// <param name="disposing">Indicates if user called Dispose</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call skips the cleanup; the flag is still set at the end.
            if (!_isDisposed)
            {
                try
                {
                    // is user called this method?
                    if (disposing)
                    {
                        // user called this method so cancel
                        // the destructor
                        System.GC.SuppressFinalize(this);
                    }

                    // A new delegate over the same target and method compares equal, so this
                    // removes the handler added in the constructor.
                    if (this.Model != null)
                    {
                        // drop the event handler subscriptions
                        this.Model.PropertyChanged -= new PropertyChangedEventHandler(OnModelPropertyChanged);
                    }
                }
                catch (Exception)
                {
                    // Leaves the object marked not disposed so the failure can be retried, then
                    // rethrows the original exception.
                    _isDisposed = false;

                    throw;
                }
            }
            _isDisposed = true;
        }
        #endregion
    }
}
