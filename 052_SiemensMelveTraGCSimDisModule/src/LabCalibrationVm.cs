/*
 * Wraps one lab calibration entry for grid binding and writes Enabled, PercentOff and BoilingPoint
 * to the model only when the value differs. The model stores the boiling point in Celsius and the
 * view model converts to and from the display unit, while the RT_NONE marker is passed through
 * without conversion. Validation errors come from the model for PercentOff and BoilingPoint only.
 */
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;
using System;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class LabCalibrationVm : SimDisViewModelBase<LabCalib>, IDataErrorInfo
    {
        public LabCalibrationVm(LabCalib labCalib)
        {
            Model = labCalib;
        }

        #region Properties
        public bool Enabled
        {
            get
            {
                return Model.Enabled;
            }
            set
            {
                if (Model.Enabled != value)
                {
                    Model.Enabled = value;
                }
            }
        }
        public double PercentOff
        {
            get
            {
                return Model.PercentOff;
            }
            set
            {
                if (MathEx.DoubleCompare(Model.PercentOff, value) != 0)
                {
                    Model.PercentOff = value;
                }
            }
        }
        public double BoilingPoint
        {
            get
            {
                // Converts whatever the model holds, including RT_NONE; the grid checks the model
                // value, not this one, for the marker.
                return SimDisView.CelsiusToSimDisDisplayTemperature(Model.BoilingPoint);
            }
            set
            {
                if (MathEx.DoubleCompare(Model.BoilingPoint, value) != 0)
                {
                    // RT_NONE is stored without conversion, because converting it would give a
                    // different number that the grid's checks on Model.BoilingPoint would not
                    // recognise.
                    if (MathEx.DoubleCompare(Constants.RT_NONE, value) == 0)
                    {
                        Model.BoilingPoint = value;
                    }
                    else
                    {
                        double celsiusValue = SimDisView.SimDisDisplayTemperatureToCelsius(value);

                        // This second comparison is in Celsius, so a typed value that converts to
                        // the stored one causes no write.
                        if (MathEx.DoubleCompare(Model.BoilingPoint, celsiusValue) != 0)
                        {
                            Model.BoilingPoint = celsiusValue;
                        }
                    }
                }
            }
        }
        #endregion Properties


        #region IDataErrorInfo Members
        string IDataErrorInfo.Error
        {
            get
            {
                return ((IDataErrorInfo)Model).Error;
            }
        }
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string result = null;

                // Only these two names are forwarded to the model's validation; every other name
                // gets null, meaning no error.
                if ((propertyName == "PercentOff") || propertyName == "BoilingPoint")
                {
                    result = ((IDataErrorInfo)Model)[propertyName];
                }

                return result;
            }
        }
        #endregion
    }
}
