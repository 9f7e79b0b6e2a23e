/*
 * Wraps one D86 Arco correlation entry for grid binding and passes Enabled and PercentOff through
 * to the model, writing only when a value actually changes. The model's PropertyChanged events are
 * re-raised under the same property name so bound cells refresh, and Dispose removes that
 * subscription. BoilingPoint is read-only and is taken from the matching chromatogram result,
 * converted to the display temperature unit.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class ArcoCorrelationVm : SimDisViewModelBase<D86ArcoCorr>, IDataErrorInfo
    {
        public ArcoCorrelationVm(D86ArcoCorr d86ArcoCorr)
        {
            Model = d86ArcoCorr;
            // Through this handler the model keeps a reference to the view model until Dispose
            // detaches it.
            this.Model.PropertyChanged += new PropertyChangedEventHandler(_d86ArcoCorr_PropertyChanged);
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
        public int ID
        {
            get
            {
                return Model.ID;
            }
        }
        public string BoilingPoint
        {
            get
            {
                string result = string.Empty;
                // The lookup goes from the setup to its application, then to the first
                // chromatogram whose detector ID matches the setup's, then to the Mogas Arco cut
                // with this entry's ID; the result stays empty when any step finds nothing.
                SimDisSetup sds = SimDisView.GetParentSimDisSetup(Model);
                GcApplication gcApp = AnalyzerContext.GetParentApplication(sds);

                if (gcApp != null)
                {
                    Chromatogram dtaFile = gcApp.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == sds.SetupMethod.DetID);
                
                    if (dtaFile != null && dtaFile.SimDisResult != null && dtaFile.SimDisResult.MogasResult != null)
                    {
                        SimdisResCutArray _mogArcoSimdisResCuts = dtaFile.SimDisResult.MogasResult.Arco;
                        SimdisResCut _d86ArcoSimdisResCut = _mogArcoSimdisResCuts.FirstOrDefault(p => p.ID == Model.ID);

                        if (_d86ArcoSimdisResCut != null)
                        {
                            // The cut's boiling point is converted from Celsius to the current
                            // display unit.
                            result = SimDisView.CelsiusToSimDisDisplayTemperature(_d86ArcoSimdisResCut.BoilingPoint).ToString();
                        }
                    }
                }

                return result;
            }
        }
        #endregion Properties


        #region Event Handlers
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Detaching with a new delegate instance still removes the handler, because delegates
            // compare equal by target and method.
            this.Model.PropertyChanged -= new PropertyChangedEventHandler(_d86ArcoCorr_PropertyChanged);
        }
        void _d86ArcoCorr_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
        #endregion Event Handlers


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

                // Only ID and PercentOff are forwarded to the model's validation; every other name
                // gets null, which means no error.
                if ((propertyName == "ID") || (propertyName == "PercentOff"))
                {
                    result = ((IDataErrorInfo)Model)[propertyName];
                }

                return result;
            }
        }
        #endregion
    }
}
