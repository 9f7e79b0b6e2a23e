/*
 * Child list of the analog inputs that belong to one application, loaded through the analyzer's
 * own data-access implementation. GetGcAppaiListbyApplication turns an application id into
 * criteria and fetches the list as a child through DataPortal, which ends in Child_Fetch building
 * one item per stored row. NewAnalogInput creates an input from a system hardware element,
 * resolves its Id against the Ids already in the list and tells the element that the application
 * now uses it. RemoveItem takes an input out and has the matching hardware element refresh its
 * application containment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcAnalogInputList : GcBusinessListBase<GcAnalogInputList, GcAnalogInput>
    {
        # region Parents

        /// <summary>
        /// Yields null when the list has no parent or its parent is not a GcApplicationHardware.
        /// </summary>
        internal GcApplicationHardware ApplicationHardware
        {
            get { return this.Parent as GcApplicationHardware; }
        }

        #endregion Parents

        #region Object Factories

        public static GcAnalogInputList GetGcAppaiListbyApplication(GcAnalyzer analyzer, int applicationId)
        {
            DtoGcAppaiCriteria criteria = new DtoGcAppaiCriteria() { ApplicationId = applicationId };
            return DataPortal.FetchChild<GcAnalogInputList>(criteria, analyzer);
        }

        #endregion Object Factories

        /// <summary>
        /// Needs ParentAnalyzer and ParentApplication to be set, because both go into the new input
        /// and the application's Id is registered on the element.
        /// </summary>
        public GcAnalogInput NewAnalogInput(GcSystemAnalogInput element)
        {
            GcAnalyzer analyzer = this.ParentAnalyzer;
            GcApplication application = this.ParentApplication;

            GcAnalogInput anaInput = GcAnalogInput.NewGcAnalogInput(analyzer, element, application);
            // An Id of zero or below is raised to 1 before the duplicate check, so the check
            // always compares a positive Id.
            if (anaInput.Id <= 0)
            {
                anaInput.Id = 1;
            }

            #region check for duplicates Id

            List<int> idList = new List<int>();

            bool duplicateId = false;
            // The loop runs through the whole list even after a match, because idList must hold
            // every existing Id for the replacement search.
            foreach (GcAnalogInput analogInput in this)
            {
                idList.Add(analogInput.Id);
                if (anaInput.Id == analogInput.Id)
                {
                    duplicateId = true;
                }
            }

            if (duplicateId)
            {
                // A new Id is chosen only on a clash, from all Ids already in the list and the
                // bounds passed here; without a clash the Id from the factory is kept.
                anaInput.Id = NumericHelper.GetNextLowestIdOutsideExcludedRange(idList, 1, 101, 499);
            }
            #endregion check for duplicates Id

            // The input is added before the hardware element is updated.
            this.Add(anaInput);

            // Update the hardware element, so it knows the application is in there
            element.AddApplicationIdToList(application.Id);

            return anaInput;
        }

        /// <summary>
        /// Removes the item, and refreshes the application containment of its hardware element
        /// </summary>
        public void RemoveItem(GcAnalogInput item)
        {
            // The item leaves the list even when no hardware element matches it below.
            this.Remove(item);

            // Update the hardware element, so it knows the application is not in there
            IInternalSystemHardwareElement element = ParentAnalyzer.SystemHardware.SystemAnalogInputList.FirstOrDefault(p => p.HardwareId == item.HardwareId);
            // With no system analog input of the same HardwareId, neither the refresh nor the
            // train unassignment happens.
            if (element != null)
            {
                element.RefreshApplicationContainment();

                item.UnassignFromAllTrains();
            }
        }

        #region DataAccess

        private GcAnalogInputList()
        {
            // must use factory methods
        }

        /// <summary>
        /// Reached through DataPortal.FetchChild from GetGcAppaiListbyApplication; the accessor is
        /// picked by the analyzer's Implementation and runs the query with the caller's criteria.
        /// </summary>
        private void Child_Fetch(DtoGcAppaiCriteria criteria, GcAnalyzer analyzer)
        {
            // Exception-handling design pattern following...:
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            // Marks the list as a child, so it is saved only through its parent and not on its
            // own.
            this.MarkAsChild();

            // Invoke the Dto-storage provider
            IDtoGcAppaiAccessor da = (IDtoGcAppaiAccessor)Lookup.CreateObject(typeof(IDtoGcAppaiAccessor), analyzer.Implementation);
            da.SetConnection(analyzer.GetConnection());
            IList<IDtoGcAppai> dBAppaiList = da.QueryList(criteria);

            // List-changed events are switched off while the stored rows are added in bulk, so no
            // event fires for each row, and are switched back on once the loop ends.
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcAppai dBAppai in dBAppaiList)
            {
                // Each input is built with this list passed in alongside its stored row.
                GcAnalogInput analogInput = GcAnalogInput.BuildAnalogInput(analyzer, this, dBAppai);
                this.Add(analogInput);
            }
            this.RaiseListChangedEvents = true;

            // Exception-handling design pattern, following . . .
            eh.Exit();
        }

        protected override void DataPortal_Update()
        {
        }

        #endregion DataAccess
    }
}
