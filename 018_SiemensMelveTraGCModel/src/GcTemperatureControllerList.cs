using System;
using System.Collections.Generic;

using System.Linq;


using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Editable CSLA child list of temperature controllers, loaded per application or for the whole
    /// analyzer through the DataPortal factory methods below.
    /// </summary>
    [Serializable()]
    public class GcTemperatureControllerList : GcBusinessListBase<GcTemperatureControllerList, GcTemperatureController>
    {
        #region Add item

        /// <summary>
        /// Adds a new GcTemperatureController which is compliant to the supplied SystemHwElement
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public GcTemperatureController AddGcTemperatureController(GcSystemHardwareElement element)
        {
            // Get the analyzer 
            GcAnalyzer analyzer = this.ParentAnalyzer;
            GcApplication application = this.ParentApplication;
            // Without both an owning analyzer and an owning application nothing is created and
            // null is returned.
            if (analyzer == null || application == null)
                return null;
            // The new controller is created with an Id of its own; it only changes below if that
            // Id is already taken in this list.
            GcTemperatureController gcTC = DataPortal.CreateChild<GcTemperatureController>(analyzer, element);
            gcTC.ApplicationId = application.Id;
            // take into account the Ids already in the list then find the lowest possible free id
            bool clashFounds = false;
            List<int> idList = new List<int>();

            foreach (GcTemperatureController a in this)
            {
                idList.Add(a.Id);
                if (gcTC.Id == a.Id)
                {
                    clashFounds = true; // oops - key clash!  need to handle - cannot just take the first in list
                }
            }

            if (clashFounds)
            {
                // The replacement Id is searched between 20 and 29, so this list can hold at most
                // ten reassigned controllers.
                gcTC.Id = NumericHelper.GetNextLowestIdInsideRange(idList, 20, 29);
            }
            // The controller is added before the hardware element records the application, so that
            // record only exists once the controller is in the list.
            this.Add(gcTC);
            element.AddApplicationIdToList(application.Id);
            return gcTC;
        }
        #endregion



        #region Remove item


        public void RemoveItem(GcTemperatureController item)
        {
            // The item leaves the list first so that the containment refresh below sees its new
            // state.
            Remove(item);

            // The matching hardware element is found by HardwareId; if none matches, the item is
            // removed but its train assignments are left as they are.
            GcSystemHardwareElement hwItem = ParentAnalyzer.SystemHardware.SystemHardwareTemperatureControllerList.FirstOrDefault(p => p.HardwareId == item.HardwareId);
            if (hwItem != null)
            {
                hwItem.RefreshApplicationContainment();
                item.UnassignFromAllTrains();
            }
        }


        #endregion Remove item


        /// <summary>
        /// Searches the TemperatureController list and returns (if found) the TemperatureController with the given Id
        /// </summary>
        /// <param name="Id">TemperatureController Id</param>
        /// <returns>GcTemperatureController</returns>
        public GcTemperatureController GetTemperatureControllerById(int Id)
        {
            foreach (GcTemperatureController tempControl in this)
            {
                if (tempControl.Id == Id)
                {
                    return tempControl;
                }
            }

            return null;
        }

        /// <summary>
        /// Used to limit temperature controller list based on the passed application Id and a hard-coded value of -1 for applicationId 
        /// which returns items that are not assigned to an application. This method is used for Analyzer, Application Setup.
        /// </summary>
        /// <param name="analyzer"></param>
        /// <param name="applicationId"></param>
        /// <returns>GcTemperatureControllerList</returns>
        public static GcTemperatureControllerList GetGcTemperatureControllerListbyApplication(GcAnalyzer analyzer, int applicationId)
        {
            // Same fetch as GetGcTemperatureControllerList; an applicationId of -1 selects
            // controllers not assigned to any application.
            DtoGcTemperatureControllerCriteria criteria = new DtoGcTemperatureControllerCriteria();
            criteria.ApplicationId = applicationId;
            return DataPortal.FetchChild<GcTemperatureControllerList>(criteria, analyzer);
        }

        /// <summary>
        /// Used to limit temperature controller list based on the passed application Id.  This method is used for Configuration/Application Setup.
        /// </summary>
        /// <param name="analyzer"></param>
        /// <param name="applicationId"></param>
        /// <returns>GcTemperatureControllerList</returns>
        public static GcTemperatureControllerList GetGcTemperatureControllerList(GcAnalyzer analyzer, int applicationId)
        {
            DtoGcTemperatureControllerCriteria criteria = new DtoGcTemperatureControllerCriteria();
            criteria.ApplicationId = applicationId;
            return DataPortal.FetchChild<GcTemperatureControllerList>(criteria, analyzer);
        }

        /// <summary>
        /// Fetch all the TemperatureControllers in the analyzer - this is normally reserved for GC Hardware specification displays
        /// </summary>
        /// <param name="analyzer">The current instance of the open GC Analyzer</param>
        /// <returns>GcTemperatureControllerList</returns>
        public static GcTemperatureControllerList GetGcAppTemperatureControllerListByAnalyzer(GcAnalyzer analyzer)
        {
            DtoGcTemperatureControllerCriteria criteria = new DtoGcTemperatureControllerCriteria();
            // QueryAll returns the controllers of every application in the analyzer.
            criteria.QueryAll = true;
            return DataPortal.FetchChild<GcTemperatureControllerList>(criteria, analyzer);
        }

        #region Constructors

        private GcTemperatureControllerList()
        { /* Require use of factory methods */ }


        #endregion


        private void Child_Fetch(DtoGcTemperatureControllerCriteria criteria, GcAnalyzer analyzer)
        {

            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            MarkAsChild();

            IDtoGcTemperatureControllerAccessor accessor = (IDtoGcTemperatureControllerAccessor)Lookup.CreateObject(
                            typeof(IDtoGcTemperatureControllerAccessor),
                            analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());
            IList<IDtoGcTemperatureController> groupList = accessor.QueryList(criteria);

            // Change events are off while loading so bound views are not notified once per added
            // row.
            this.RaiseListChangedEvents = false;

            foreach (IDtoGcTemperatureController groupInDb in groupList)
            {
                // Fetch the child through the factory method on GcTemperatureController
                GcTemperatureController group = GcTemperatureController.BuildGcTemperatureController(analyzer, this, groupInDb);
                Add(group);
            }

            this.RaiseListChangedEvents = true;
            eh.Exit();

        }

        /// <summary>
        /// Children are saved through their parent, so this override does nothing.
        /// </summary>
        protected override void DataPortal_Update()
        {
            // Children are not updated directly
        }
    }
}
