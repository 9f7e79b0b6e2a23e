/*
 * Wraps one ResultSetupTemp as an editable row and passes edits of Enabled and PercentOff to the
 * model only when the value actually changes. The model's PropertyChanged events are relayed under
 * the same property names. BoilingPoint is not stored on the model; it is looked up on each read
 * from the SimDis result of the chromatogram that belongs to the setup's detector. Validation goes
 * to the model's IDataErrorInfo. The constructor subscribes to the model and Dispose unsubscribes,
 * so every instance must be disposed to detach from its model.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.GcModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Common;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.ComponentModel;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class BoilingPointVm : SimDisViewModelBase<ResultSetupTemp>, IDataErrorInfo
    {
        public BoilingPointVm(ResultSetupTemp rst)
        {
            this.Model = rst;
            // The model holds a reference to this view model through this handler until Dispose
            // removes it. Removing a new delegate for the same instance and method detaches the
            // original one.
            Model.PropertyChanged += new PropertyChangedEventHandler(Model_PropertyChanged);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Model.PropertyChanged -= new PropertyChangedEventHandler(Model_PropertyChanged);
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
                // Writes only on change, so setting the current value again leaves the model
                // untouched.
                if (this.Model.Enabled != value)
                {
                    this.Model.Enabled = value;
                }
            }
        }

        /// <summary>
        /// See GcModel.SimDisObjectBase
        /// </summary>
        public int ID
        {
            get
            {
                return Model.ID;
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
                // A nonzero result from DoubleCompare means the values differ, and only then is
                // the model updated.
                if (MathEx.DoubleCompare(Model.PercentOff, value) != 0)
                {
                    Model.PercentOff = value;
                }
            }
        }

        public string BoilingPoint
        {
            get
            {
                // Stays empty if any step fails: no parent application, no chromatogram for the
                // detector, no SimDis result, or no result entry with this row's ID.
                string bp = string.Empty;

                //get bp from simdis result in current detector
                SimDisSetup sds = SimDisView.GetParentSimDisSetup(Model);
                GcApplication application = AnalyzerContext.GetParentApplication(sds);
                if (application != null)
                {
                    // Takes the first chromatogram whose DetectorId equals the setup method's
                    // DetID.
                    Chromatogram currChrom = application.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == sds.SetupMethod.DetID);
                    if (currChrom != null && currChrom.SimDisResult != null)
                    {
                        // Result entries are matched to setup rows by ID.
                        SimdisResCut rstResult = currChrom.SimDisResult.ResultTemp.FirstOrDefault(p => p.ID == Model.ID);
                        if (rstResult != null)
                        {
                            // The stored value is in Celsius and is converted to the display unit
                            // before it is formatted.
                            bp = SimDisView.CelsiusToSimDisDisplayTemperature(rstResult.BoilingPoint).ToString();
                        }
                    }
                }

                return bp;
            }
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the change under the model's property name, so bindings to properties here
            // with the same name refresh.
            OnPropertyChanged(e.PropertyName);
        }

        #region IDataErrorInfo implementation
        string IDataErrorInfo.Error
        {
            // executed for row error
            get
            {
                return ((IDataErrorInfo)Model).Error;
            }
        }
        string IDataErrorInfo.this[string propertyName]
        {
            // executed for individual properties
            get
            {
                string rtnStr = null;
                // Only ID and PercentOff are validated. Any other column returns null, which means
                // no error.
                if (propertyName == "ID" || propertyName == "PercentOff")
                {
                    rtnStr = ((IDataErrorInfo)Model)[propertyName];
                }
                return rtnStr;
            }
        }
        #endregion
    }
}
