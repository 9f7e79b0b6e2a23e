/*
 * Presents one CalibrationPeak as a grid row and converts units at the boundary. Retention time
 * goes from seconds to display time. Boiling point goes between stored Celsius and the display
 * temperature. Known concentration is rounded and shown as liquid volume. Enabled and BoilingPoint
 * are the only writable properties. The class does not listen to model events, so it raises change
 * notification itself for the boiling point.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.GcModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Common;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Controls;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class RegCalibrationVm : SimDisViewModelBase<CalibrationPeak>
    {
        public RegCalibrationVm(CalibrationPeak calPeak)
        {
            this.Model = calPeak;
        }

        /// <summary>
        /// See GcModel.SimDisObjectBase
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.Model.Enabled;
            }
            set
            {
                if (this.Model.Enabled != value)
                {
                    this.Model.Enabled = value;
                }
            }
        }

        public int Id
        {
            get
            {
                return Model.ID;
            }
        }

        /// <summary>
        /// See GcModel.SimDisPeakBase
        /// </summary>
        public string Name
        {
            get
            {
                return Model.Name;
            }
        }

        /// <summary>
        /// get unit-converted retention time value from base class 
        /// </summary>
        public double RetentionTime
        {
            get
            {
                // The model stores seconds. This value is read-only and is converted on every
                // read.
                return DisplayValueConversion.SecondsToDisplayTime(Model.RetentionTime);
            }
        }

        public double BoilingPoint
        {
            get
            {
                return SimDisView.CelsiusToSimDisDisplayTemperature(Model.BoilingPoint);
            }
            set
            {
                // The input is converted back to Celsius first, so the comparison and the stored
                // value are both in model units.
                double cBoilingPoint = SimDisView.SimDisDisplayTemperatureToCelsius(value);
                if (MathEx.DoubleCompare(Model.BoilingPoint, cBoilingPoint) != 0)
                {
                    Model.BoilingPoint = cBoilingPoint;
                    // Raised here explicitly because this class has no subscription to model
                    // changes.
                    OnPropertyChanged("BoilingPoint");
                }
            }
        }

        public double LiquidVolume
        {
            get
            {
                // Rounded to two decimals for display only, for example 12.3456 becomes 12.35. The
                // model keeps full precision.
                return Math.Round(Model.KnownConc, 2);
            }
        }

        public double Area
        {
            get
            {
                return Model.MeasuredValue;
            }
        }

        public double ResponseFactor
        {
            get
            {
                return Model.ResponseFactor;
            }
        }

    }

}
