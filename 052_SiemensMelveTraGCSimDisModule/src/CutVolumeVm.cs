/*
 * Presents one cut-range model as bindable rows: the start temperature is converted between stored
 * Celsius and display units, the end temperature is shown read-only, and the cut's computed volume
 * is looked up in the chromatogram result. Each model PropertyChanged is re-raised under the same
 * name, so the view refreshes whenever the model changes. Moving a cut's start also moves the
 * previous cut's end, which keeps adjacent ranges joined. Validation is delegated to the model but
 * reported only for ID and FromTemp.
 */
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Linq;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class CutVolumeVm : SimDisViewModelBase<ResultSetupCut>, IDataErrorInfo
    {
        #region Constructor
        /// <summary>
        /// Subscribes to the model so its changes reach the view; Dispose removes the same handler.
        /// </summary>
        public CutVolumeVm(ResultSetupCut rsc)
        {
            this.Model = rsc;
            Model.PropertyChanged += new PropertyChangedEventHandler(Model_PropertyChanged);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // A new delegate instance still detaches the handler, because delegate equality
            // compares target and method.
            Model.PropertyChanged -= new PropertyChangedEventHandler(Model_PropertyChanged);
        }
        #endregion
        #region Properties
        public bool Enabled
        {
            get { return Model.Enabled; }
            set 
            { 
                if(Model.Enabled != value)
                {
                    Model.Enabled = value;
                }
            }
        }
        public double FromTemp
        {
            get { return SimDisView.CelsiusToSimDisDisplayTemperature(Model.FromTemp); }
            set 
            {
                // The display value is converted to Celsius first, so the comparison and the
                // stored value are both in storage units.
                double dbl = SimDisView.SimDisDisplayTemperatureToCelsius(value);
                if (MathEx.DoubleCompare(Model.FromTemp, dbl) != 0)
                {
                    Model.FromTemp = dbl;
                    // Cuts form consecutive ranges, so the preceding cut's ToTemp follows this
                    // FromTemp, e.g. setting cut index 2 to 150 °C sets cut index 1's ToTemp to
                    // 150 °C. A missing ancestor or a one-element array skips this, and idx > 0
                    // excludes the first cut and a -1 not-found result.
                    ResultSetupCutArray cutArray = ((IChild)Model).GetAncestor(typeof(ResultSetupCutArray)) as ResultSetupCutArray;
                    if (cutArray != null && cutArray.Count > 1)
                    {
                        int idx = cutArray.IndexOf(Model);
                        if (idx > 0)
                        {
                            cutArray[idx - 1].ToTemp = dbl;
                        }
                    }
                }
            }
        }
        public string ToTemp
        {
            get 
            {
                string s = string.Empty;
                // RT_MAX as the end marks the last cut, which runs to the end of the cycle, so the
                // sentinel is shown as text instead of a converted number.
                if (MathEx.DoubleCompare(Model.ToTemp, Constants.RT_MAX) == 0)
                {
                    s = "End of Cycle";
                }
                else
                {
                    s = SimDisView.CelsiusToSimDisDisplayTemperature(Model.ToTemp).ToString();
                }
                return s;
            }
        }

        public int ID
        {
            get { return Model.ID; }
        }

        public string CutVolume
        {
            get
            {
                string s = string.Empty;
                // Follows setup to application, then to the chromatogram whose DetectorId matches
                // the setup method's detector, then to the result cut with this ID; any missing
                // link leaves an empty string.
                SimDisSetup sds = SimDisView.GetParentSimDisSetup(Model);
                GcApplication gca = AnalyzerContext.GetParentApplication(sds);
                if (gca != null)
                {
                    Chromatogram cram = gca.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == sds.SetupMethod.DetID);
                    if (cram != null && cram.SimDisResult != null)
                    {
                        SimdisResCut sdrc = cram.SimDisResult.ResultCut.FirstOrDefault(p => p.ID == Model.ID);
                        if (sdrc != null)
                        {
                            // A volume equal to RT_NONE is shown as "0"; other values are rounded
                            // to four places, e.g. 12.345678 gives "12.3457".
                            if (MathEx.DoubleCompare(sdrc.Volume, Constants.RT_NONE) == 0)
                            {
                                s = "0";
                            }
                            else
                            {
                                s = Math.Round(sdrc.Volume, 4).ToString();
                            }
                        }
                    }
                }
                return s;
            }
        }

        #endregion
        #region Event handlers
        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
        #region IDataErrorInfo
        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)Model).Error; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string error = null;
                // Only ID and FromTemp are editable here, so errors for any other column are
                // suppressed (null) even if the model reports them.
                if (propertyName == "ID" || propertyName == "FromTemp")
                {
                    error = ((IDataErrorInfo)Model)[propertyName];
                }
                return error;
            }
        }
        #endregion IDataErrorInfo
        #endregion
    }
}
