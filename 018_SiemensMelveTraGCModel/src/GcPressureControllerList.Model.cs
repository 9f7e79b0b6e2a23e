/*
 * CSLA child list that holds the pressure controllers of an analyzer. The static factories fill it
 * either for one application or, with QueryAll, for the whole analyzer; each reaches Child_Fetch,
 * which queries an accessor and wraps every returned DTO in a child. AddGcPressureController
 * creates a controller for a hardware element, renumbers it inside 30 to 39 when its id is already
 * taken, and records the application on the element. RemoveItem reverses this for the hardware
 * element and the controller's trains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcPressureControllerList : GcBusinessListBase<GcPressureControllerList, GcPressureController>
    {
        #region Overrides public methods
        public GcPressureController AddGcPressureController(GcSystemHardwareElement element)
        {
            GcAnalyzer analyzer = ParentAnalyzer;
            GcApplication application = ParentApplication;
            if (analyzer == null || application == null)
            {
                // Without both a parent analyzer and a parent application no controller is created
                // and null is returned.
                return null;
            }
            GcPressureController item = DataPortal.CreateChild<GcPressureController>(analyzer, element);
            item.ApplicationId = application.Id;            
            bool keyClash = false;
            List<int> alreadyUsedIds = new List<int>();
            // Collects every id already in the list and flags a clash when the new controller's id
            // equals any of them.
            foreach (GcPressureController pressurecontroller in this)
            {
                alreadyUsedIds.Add(pressurecontroller.Id);
                if (item.Id == pressurecontroller.Id)
                {
                    keyClash = true;
                }
            }

            if (keyClash == true)
            {
                // With ids 30 and 31 in use and a new controller that also got 30, the helper
                // picks a replacement from the range 30 to 39; without a clash the id from
                // creation is kept.
                item.Id = NumericHelper.GetNextLowestIdInsideRange(alreadyUsedIds, 30, 39);
            }
            this.Add(item);

            // Done after Add so the element records the application only once the controller is in
            // the list.
            element.AddApplicationIdToList(application.Id);

            return item;
        }

        public void RemoveItem(GcPressureController item)
        {
            this.Remove(item);
            // The hardware element is matched by HardwareId; if none is found, the controller
            // leaves the list but is not unassigned from its trains.
            IInternalSystemHardwareElement element = this.ParentAnalyzer.SystemHardware.SystemHardwarePressureControllerList.FirstOrDefault(p => p.HardwareId == item.HardwareId);

            if (element != null)
            {
                element.RefreshApplicationContainment();
                item.UnassignFromAllTrains();
            }
        }

        public GcPressureController GetPressureControllerById(int Id)
        {
            // Linear search that returns the first controller with a matching id, or null.
            foreach (GcPressureController pressureController in this)
            {
                if (pressureController.Id == Id)
                {
                    return pressureController;
                }
            }
            return null;
        }

        public static GcPressureControllerList GcPressureControllerListbyApplication(GcAnalyzer analyzer, int applicationId)
        {
            var criteria = new DtoGcPressureControllerCriteria();
            criteria.ApplicationId = applicationId;
            return DataPortal.FetchChild<GcPressureControllerList>(criteria, analyzer);
        }

        public static GcPressureControllerList GcPressureControlList(GcAnalyzer analyzer, int applicationId)
        {
            var criteria = new DtoGcPressureControllerCriteria();
            // Builds the same criteria as GcPressureControllerListbyApplication, so both return
            // the same result.
            criteria.ApplicationId = applicationId;
            return DataPortal.FetchChild<GcPressureControllerList>(criteria, analyzer);
        }

        public static GcPressureControllerList GetGcAppPressureControllerByAnalyzer(GcAnalyzer analyzer)
        {
            var criteria = new DtoGcPressureControllerCriteria();
            // QueryAll is set and no application id is given, so the accessor is asked for every
            // controller of the analyzer.
            criteria.QueryAll = true;
            return DataPortal.FetchChild<GcPressureControllerList>(criteria, analyzer);
        }

        #endregion  //Overrides public methods

        #region Constructors
        private GcPressureControllerList() { }
        #endregion  //Constructors

        #region Data Access

        // called when retrieving an existing object
        private void Child_Fetch(DtoGcPressureControllerCriteria criteria, GcAnalyzer analyzer)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            MarkAsChild();


            // The accessor is chosen by the analyzer's Implementation and must get its connection
            // before QueryList.
            IDtoGcPressureControllerAccessor accessor = (IDtoGcPressureControllerAccessor)Lookup.CreateObject(typeof(IDtoGcPressureControllerAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());
            IList<IDtoGcPressureController> dataObjects = accessor.QueryList(criteria);

            // List-changed events stay off while the children are added, so no event fires for
            // each item; they are turned back on afterwards.
            RaiseListChangedEvents = false;
            foreach (IDtoGcPressureController dataObject in dataObjects)
            {
                // The list itself is passed as the parent of each built child.
                GcPressureController child = GcPressureController.BuildGcPressureController(analyzer, this, dataObject);
                Add(child);
            }
            RaiseListChangedEvents = true;
            eh.Exit();
        }
                   
        #endregion  //Data Access

        /// <summary>
        /// Overridden with an empty body, so a DataPortal update of this list writes nothing
        /// itself.
        /// </summary>
        protected override void DataPortal_Update()
        {
        }
    }
}
