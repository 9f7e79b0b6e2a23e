/*
 * Wraps one ReidVaporCut for grid display, converting temperatures between the model's Celsius
 * values and the SimDis display unit. It relays the model's PropertyChanged events under the same
 * names. Setting FromTemp also moves the previous cut's ToTemp, so neighboring cuts stay
 * contiguous, and recomputes averages when IsCalcAvgTemp is set. CutVolume and RvpFactor read
 * analysis results from the chromatogram matching the parent setup's detector, matching entries by
 * cut ID. The constructor subscribes to the model and Dispose unsubscribes, so each instance needs
 * disposing to release that handler.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class ReidVaporVm : SimDisViewModelBase<ReidVaporCut>, IDataErrorInfo
    {
        public ReidVaporVm(ReidVaporCut reidVaporCut)
            : base()
        {
            this.Model = reidVaporCut;
            // The subscription is removed in Dispose.
            this.Model.PropertyChanged += new PropertyChangedEventHandler(ReidVaporCut_PropertyChanged);
        }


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


        public double FromTemp
        {
            get
            {
                return SimDisView.CelsiusToSimDisDisplayTemperature(this.Model.FromTemp);
            }
            set
            {
                // The display value is converted to Celsius before comparing. DoubleCompare
                // returning 0 means equal, and in that case nothing is written.
                var fromTemp = SimDisView.SimDisDisplayTemperatureToCelsius(value);
                if (MathEx.DoubleCompare(this.Model.FromTemp, fromTemp) != 0)
                {
                    this.Model.FromTemp = fromTemp;

                    // The first cut has no predecessor, so only a cut at index 0 or higher than 0
                    // with a neighbor updates it. For example, with cuts 30–60 and 60–90, setting
                    // the second cut's FromTemp to 70 gives 30–70 and 70–90.
                    var list = Model.GetAncestor(typeof(ReidVaporCutArray)) as ReidVaporCutArray;
                    if (list != null && list.Count > 1)
                    {
                        var index = list.IndexOf(this.Model);
                        if (index > 0)
                        {
                            list[index - 1].ToTemp = fromTemp;
                        }
                    }

                    // Both averages are recomputed under this cut's IsCalcAvgTemp flag, in
                    // Celsius. In the example above, this cut's average becomes (70+90)*0.5 = 80
                    // and the previous cut's becomes (30+70)*0.5 = 50.
                    if (this.IsCalcAvgTemp)
                    {
                        this.Model.AvgTemp = (this.Model.FromTemp + this.Model.ToTemp) * 0.5;

                        if (list != null && list.Count > 1)
                        {
                            var index = list.IndexOf(this.Model);
                            if (index > 0)
                            {
                                list[index - 1].AvgTemp = (list[index - 1].FromTemp + list[index - 1].ToTemp) * 0.5;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only text. A ToTemp equal to RT_MAX shows "End of Cycle"; any other value is
        /// converted for display.
        /// </summary>
        public String ToTemp
        {
            get
            {
                String toTemp = String.Empty;
                if (MathEx.DoubleCompare(this.Model.ToTemp, Constants.RT_MAX) == 0)
                {
                    toTemp = "End of Cycle";
                }
                else
                {
                    toTemp = SimDisView.CelsiusToSimDisDisplayTemperature(this.Model.ToTemp).ToString();
                }

                return toTemp;
            }
        }


        public bool IsCalcAvgTemp
        {
            get
            {
                return this.Model.IsCalcAvgTemp;
            }
            set
            {
                if (this.Model.IsCalcAvgTemp != value)
                {
                    this.Model.IsCalcAvgTemp = value;
                }
            }
        }


        public double AvgTemp
        {
            get
            {
                // Stored in Celsius and shown in the display unit. The setter converts back before
                // comparing.
                return SimDisView.CelsiusToSimDisDisplayTemperature(this.Model.AvgTemp);
            }
            set
            {
                var avgTemp = SimDisView.SimDisDisplayTemperatureToCelsius(value);
                if (MathEx.DoubleCompare(this.Model.AvgTemp, avgTemp) != 0)
                {
                    this.Model.AvgTemp = avgTemp;
                }
            }
        }


        /// <summary>
        /// Returns an empty string when there is no application, no matching chromatogram or
        /// MogasResult, or no result entry with this cut's ID. It shows "0" for RT_NONE; otherwise
        /// the volume is rounded to 4 decimals.
        /// </summary>
        public String CutVolume
        {
            get
            {
                String cutVolume = String.Empty;
                var sds = SimDisView.GetParentSimDisSetup(this.Model);
                var app = AnalyzerContext.GetParentApplication(sds);
                if (app != null)
                {
                    var chro = app.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == sds.SetupMethod.DetID);
                    if (chro != null && chro.SimDisResult != null && chro.SimDisResult.MogasResult != null)
                    {
                        var reidVaporFac = chro.SimDisResult.MogasResult.ReidVaporArray.FirstOrDefault(p => p.ID == this.Model.ID);
                        if (reidVaporFac != null)
                        {
                            if (MathEx.DoubleCompare(reidVaporFac.Volume, Constants.RT_NONE) == 0)
                            {
                                cutVolume = "0";
                            }
                            else
                            {
                                cutVolume = Math.Round(reidVaporFac.Volume, 4).ToString();
                            }
                        }
                    }
                }

                return cutVolume;
            }
        }


        /// <summary>
        /// Uses the same lookup as CutVolume. It shows "0" when the entry's Volume is RT_NONE;
        /// otherwise it shows the entry's Pressure converted from kPa, unrounded.
        /// </summary>
        public String RvpFactor
        {
            get
            {
                String rvpFac = String.Empty;
                var sds = SimDisView.GetParentSimDisSetup(this.Model);
                var app = AnalyzerContext.GetParentApplication(sds);
                if (app != null)
                {
                    var chro = app.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == sds.SetupMethod.DetID);
                    if (chro != null && chro.SimDisResult != null && chro.SimDisResult.MogasResult != null)
                    {
                        var reidVaporFac = chro.SimDisResult.MogasResult.ReidVaporArray.FirstOrDefault(p => p.ID == this.Model.ID);
                        if (reidVaporFac != null)
                        {
                            if (MathEx.DoubleCompare(reidVaporFac.Volume, Constants.RT_NONE) == 0)
                            {
                                rvpFac = "0";
                            }
                            else
                            {
                                var rvPressUnit = PressureUnits.ePsig;
                                var appSettings = ServiceManager.GetApplicationSettingsService();
                                if (appSettings != null)
                                {
                                    rvPressUnit = appSettings.PressureUnit;
                                }
                                rvpFac = DisplayValueConversion.kPaToDisplayPressure(reidVaporFac.Pressure).ToString();
                            }
                        }
                    }
                }

                return rvpFac;
            }
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.Model.PropertyChanged -= new PropertyChangedEventHandler(ReidVaporCut_PropertyChanged);
        }


        /// <summary>
        /// Names are relayed unchanged, so a model property refreshes only the view-model property
        /// with the same name, e.g. FromTemp.
        /// </summary>
        private void ReidVaporCut_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }


        #region IDataErrorInfo Members

        /// <summary>
        /// The row-level error comes straight from the model.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)this.Model).Error; }
        }

        /// <summary>
        /// Only FromTemp is validated, using the model's message. Every other column returns null,
        /// so the grid shows no error for it.
        /// </summary>
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string result = null;

                if (propertyName == "FromTemp")
                {
                    result = ((IDataErrorInfo)this.Model)[propertyName];
                }

                return result;
            }
        }

        #endregion
    }
}
