using System;
using System.Linq;

using Csla;
using Csla.Validation;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcSystemAnalogOutputList : GcBusinessListBase<GcSystemAnalogOutputList, GcSystemAnalogOutput>
    {
        #region Factory Methods

        public static GcSystemAnalogOutputList BuildSystemAnalogOutputList(GcAnalyzer analyzer)
        {
            var criteria = new DtoGcSysAoCriteria();
            return DataPortal.FetchChild<GcSystemAnalogOutputList>(criteria, analyzer);
        }

        private GcSystemAnalogOutputList() { /* require use of factory methods */ }
        #endregion

        #region Data Access

        /// <summary>
        /// Called by the server-side DataPortal to create a new Child object with existing data.
        /// </summary>
        private void Child_Fetch(DtoGcSysAoCriteria criteria, GcAnalyzer analyzer)
        {
            OBJECT.CS3Trace(this);
            // obtain trace object if you want path through methods displayed
            var trace = Logging.GetInstance();
            var eh = new EH(trace);    // starts trace by entering method

                var factory = (IDtoGcSysAoAccessor)Lookup.CreateObject(typeof(IDtoGcSysAoAccessor), analyzer.Implementation);
                // The connection belongs to the analyzer and stays open after loading.
                factory.SetConnection(analyzer.GetConnection()); // connection not disposed
                var criteriaAll = new DtoGcSysAoCriteria();
                // The criteria argument is not used; every row the accessor returns is loaded for
                // this analyzer.
                criteriaAll.QueryAll = true;
                var dtoList = factory.QueryList(criteriaAll);

                // Change notifications are off while the list fills, so bindings see no per-item
                // events. They resume after the last Add, and with no rows the list stays empty.
                RaiseListChangedEvents = false;
                GcSystemAnalogOutput child;
                foreach (var dto in dtoList)
                {
                    // Each child runs its validation rules during fetch, before it is added here.
                    // At that point ParentObject is not yet this list, so the duplicate-id check
                    // passes then.
                    child = GcSystemAnalogOutput.BuildSystemAnalogOutput(analyzer, this, dto);
                    Add(child);
                }
                RaiseListChangedEvents = true;
            // leave method, stop trace
            eh.Exit();
        }

        #endregion
    }
}
