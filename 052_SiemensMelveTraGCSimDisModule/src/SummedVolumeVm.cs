/*
 * Exposes one summed-volume range to the view, converting its start temperature between stored
 * Celsius and display units and showing its end temperature read-only. The summed volume is found
 * by walking from the setup to the chromatogram for the method's detector and then to the volume
 * result with the matching ID. Setting the start also sets the end of the previous range, so the
 * ranges stay contiguous. Model change notifications are forwarded, and only ID and FromTemp
 * validation errors are passed on.
 */
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Linq;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class SummedVolumeVm : SimDisViewModelBase<ResultSetupVol>, IDataErrorInfo
    {
        #region Constructor
        public SummedVolumeVm(ResultSetupVol rsv)
        {
            this.Model = rsv;
            // Relays model changes to the view; Dispose detaches the same handler, which works
            // because delegates compare by target and method.
            Model.PropertyChanged += new PropertyChangedEventHandler(Model_PropertyChanged);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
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
                // The entered display value is turned back into Celsius, so the comparison and the
                // stored value use the same unit.
                double dbl = SimDisView.SimDisDisplayTemperatureToCelsius(value);
                if (MathEx.DoubleCompare(Model.FromTemp, dbl) != 0)
                {
                    Model.FromTemp = dbl;
                    // Keeps ranges joined: with more than one range, the range before this one
                    // gets ToTemp equal to the new Celsius start, e.g. a new 200 °C start on index
                    // 3 sets index 2's end to 200 °C. Index 0 and a not-found -1 are skipped.
                    ResultSetupVolArray andVolArray = ((IChild)Model).GetAncestor(typeof(ResultSetupVolArray)) as ResultSetupVolArray;
                    if (andVolArray != null && andVolArray.Count > 1)
                    {
                        int idx = andVolArray.IndexOf(Model);
                        if (idx > 0)
                        {
                            andVolArray[idx - 1].ToTemp = dbl;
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
                // RT_MAX marks a range that runs to the end of the cycle, so it is shown as text
                // and not passed to the temperature conversion.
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

        public string SummedVolume
        {
            get
            {
                string s = string.Empty;
                // Each link (application, matching-detector chromatogram, its SimDis result, the
                // ResultVol entry with this ID) must exist; otherwise the cell stays empty.
                SimDisSetup sds = SimDisView.GetParentSimDisSetup(Model);
                GcApplication gca = AnalyzerContext.GetParentApplication(sds);
                if (gca != null)
                {
                    Chromatogram cram = gca.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == sds.SetupMethod.DetID);
                    if (cram != null && cram.SimDisResult != null)
                    {
                        SimdisResCut sdrc = cram.SimDisResult.ResultVol.FirstOrDefault(p => p.ID == Model.ID);
                        if (sdrc != null)
                        {
                            // An RT_NONE volume shows as "0", and others are rounded to four
                            // places, e.g. 3.14159265 gives "3.1416".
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
                // Only these two columns surface model errors; every other name returns null,
                // meaning no error.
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
