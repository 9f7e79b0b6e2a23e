/*
 * Wraps one response-correction peak for grid binding, passing most edits straight to the model
 * only when the value actually differs. Retention endpoints are converted between stored seconds
 * and display time, with the RT_NONE and RT_MAX sentinels passed through unchanged in both
 * directions. Changing molecular weight or relative density asks the owning peak array to
 * recalculate, tagged with which input changed. Model change notifications are re-raised unchanged
 * for the view.
 */
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Csla.Core;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class ResponseCorrPeakVm : SimDisViewModelBase<ResponseCorrPeak>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rcp"></param>
        public ResponseCorrPeakVm(ResponseCorrPeak rcp)
        {
            this.Model = rcp;
            // Forwards every model property change under the same name so bound cells refresh;
            // Dispose detaches it.
            Model.PropertyChanged += new PropertyChangedEventHandler(ResponseCorrPeak_PropertyChanged);
        }

        #region Properties
        public bool Enabled
        {
            get { return Model.Enabled; }
            set
            {
                if (Model.Enabled != value)
                {
                    Model.Enabled = value;
                }
            }
        }

        public string Name
        {
            get { return Model.Name; }
        }
        public bool CorrectionBase
        {
            get { return Model.CorrectionBase; }
            set
            {
                if (Model.CorrectionBase != value)
                {
                    Model.CorrectionBase = value;
                }
            }
        }
        public bool NParaffin
        {
            get { return Model.NParaffin; }
            set
            {
                if (Model.NParaffin != value)
                {
                    Model.NParaffin = value;
                }
            }
        }
        public int ID
        {
            get { return Model.ID; }
        }
        public double RTEndpoint
        {
            get
            {
                // Sentinels are returned raw so the grid and setter can still recognise them; only
                // real times are converted from seconds.
                double dbl = Model.RTEndpoint;
                if (MathEx.DoubleCompare(dbl, Constants.RT_NONE) != 0
                    && MathEx.DoubleCompare(dbl, Constants.RT_MAX) != 0)
                {
                    dbl = Common.DisplayValueConversion.SecondsToDisplayTime(dbl);
                }
                return dbl;
            }
            set
            {
                double dbl = value;

                // The same sentinel test is applied to the entered value, so typing the RT_NONE or
                // RT_MAX value stores it as is rather than treating it as a display time.
                if (MathEx.DoubleCompare(dbl, Constants.RT_NONE) != 0
                    && MathEx.DoubleCompare(dbl, Constants.RT_MAX) != 0)
                {
                    dbl = Common.DisplayValueConversion.DisplayTimeToSeconds(value);
                }

                // The model is written only when the converted seconds differ, so re-entering the
                // same time causes no change.
                if (MathEx.DoubleCompare(Model.RTEndpoint, dbl) != 0)
                {
                    Model.RTEndpoint = dbl;
                }
            }
        }
        public double ResponseFactor
        {
            get { return Model.ResponseFactor; }
        }
        public double CorrectionRF
        {
            // Rounding to six places affects display only; the setter compares the entered value
            // against the unrounded model value.
            get { return Math.Round(Model.CorrectionRF, 6); }
            set
            {
                if (MathEx.DoubleCompare(Model.CorrectionRF, value) != 0)
                {
                    Model.CorrectionRF = value;
                }
            }
        }
        public bool Alternate
        {
            get { return Model.Alternate; }
            set
            {
                if (Model.Alternate != value)
                {
                    Model.Alternate = value;
                }
            }
        }
        public string MolPercent
        {
            get 
            {
                // Zero is treated as no value, so the cell shows blank instead of "0"; other
                // values are rounded to four places.
                if (MathEx.DoubleCompare(Model.MolPercent, 0.0) != 0)
                {
                    return Math.Round(Model.MolPercent, 4).ToString();
                }

                return string.Empty;
            }
        }

        public double MolWeight
        {
            get { return Model.MolWeight; }
            set
            {
                if (MathEx.DoubleCompare(Model.MolWeight, value) != 0)
                {
                    Model.MolWeight = value;
                    // After the model changes, the owning peak array recomputes dependent values,
                    // told through eChgMolWeight which input moved; RelDensity below does the same
                    // with eChgRelDensity.
                    ResponseCorrPeakArray pkArray = ((IChild)Model).GetAncestor(typeof(ResponseCorrPeakArray)) as ResponseCorrPeakArray;
                    pkArray.AutoCalc(EChange.eChgMolWeight);
                }
            }
        }

        public double RelDensity
        {
            get { return Model.RelDensity; }
            set
            {
                if (MathEx.DoubleCompare(Model.RelDensity, value) != 0)
                {
                    Model.RelDensity = value;
                    ResponseCorrPeakArray pkArray = ((IChild)Model).GetAncestor(typeof(ResponseCorrPeakArray)) as ResponseCorrPeakArray;
                    pkArray.AutoCalc(EChange.eChgRelDensity);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Model.PropertyChanged -= new PropertyChangedEventHandler(ResponseCorrPeak_PropertyChanged);
        }

        #endregion
        #region Event handlers
        void ResponseCorrPeak_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
        #endregion
    }
}
