/*
 * Holds the digital outputs of one application as a child collection. A static factory fetches
 * them through the data portal into Child_Fetch, which queries DTOs from an accessor chosen by the
 * analyzer's implementation and wraps each one as an output. NewDigitalOutput builds an output
 * from a system output, gives it an id not yet used in the list, adds it and records the
 * application on that system output. RemoveItem reverses this: it drops the item, refreshes the
 * matching system output and unassigns the item from trains. Updates through the data portal do
 * nothing here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Gc digital output list
    /// </summary>
    [Serializable]
    public class GcDigitalOutputList : GcBusinessListBase<GcDigitalOutputList, GcDigitalOutput>
    {

        /// <summary>
        /// This method returns the digital outputs of the given application as a child list of type <see cref="GcDigitalOutputList"/>.
        /// </summary>
        public static GcDigitalOutputList GetGcAppdoListbyApplication(GcAnalyzer analyzer, int applicationId)
        {
            DtoGcDigitalOutputCriteria criteria = new DtoGcDigitalOutputCriteria();
            criteria.ApplicationId = applicationId;
            // FetchChild runs the private Child_Fetch below, passing the criteria and the analyzer
            // in that order.
            return DataPortal.FetchChild<GcDigitalOutputList>(criteria, analyzer);
        }

        #region List per app

        internal GcApplicationHardware ApplicationHardware
        {
            // Null when the list has no parent or when its parent is of another type.
            get { return Parent as GcApplicationHardware; }
        }

        #endregion



        public GcDigitalOutput NewDigitalOutput(GcSystemDigitalOutput element)
        {
            GcAnalyzer analyzer = ParentAnalyzer;
            GcApplication app = ParentApplication;
            GcDigitalOutput item = GcDigitalOutput.NewGcDigitalOutput(analyzer, element, app);

            // check current keys
            if (item.Id <= 0) 
            {
                item.Id = 1;
            }
            List<int> existingIDs = new List<int>();
            bool idExists = false;
            {
                // check exists
                foreach (GcDigitalOutput io in this)
                {
                    existingIDs.Add(io.Id);
                    if (item.Id == io.Id)
                    {
                        idExists = true;
                    }
                }
            }
            if (idExists)
            {
                // find next free id
                item.Id = NumericHelper.GetNextLowestIdOutsideExcludedRange(
                    existingIDs, 1, 101, 499);
            }

            Add(item);

            // Records this application on the system output after the item has been added to the
            // list.
            element.AddApplicationIdToList(app.Id);

            return item;
        }

        public void RemoveItem(GcDigitalOutput item)
        {
            Remove(item);

            // Finds the system output by hardware id; if none matches, the refresh and the train
            // unassignment are both skipped.
            GcSystemDigitalOutput outputToResolve = ParentAnalyzer.SystemHardware.SystemDigitalOutputList.FirstOrDefault(p => p.HardwareId == item.HardwareId);

            if (outputToResolve != null)
            {
                outputToResolve.RefreshApplicationContainment();
                item.UnassignFromAllTrains();
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private GcDigitalOutputList()
        { }

        /// <summary>
        /// Loads a <see cref="GcDigitalOutputList"/> collection from the database.
        /// </summary>
        private void Child_Fetch(DtoGcDigitalOutputCriteria criteria, GcAnalyzer analyzer)
        {
            var log = Logging.GetInstance();
            var eH = new EH(log);

            // Marks the list as a child so CSLA handles it as part of its parent rather than as a
            // root object.
            MarkAsChild();

            IDtoGcDigitalOutputAccessor accessor = (IDtoGcDigitalOutputAccessor)Lookup.CreateObject(typeof(IDtoGcDigitalOutputAccessor), analyzer.Implementation);

            accessor.SetConnection(analyzer.GetConnection());

            IList<IDtoGcDigitalOutput> dtos = accessor.QueryList(criteria);

            // Change events stay off during the load so bound views are not notified once per
            // item; they are turned back on after the loop.
            RaiseListChangedEvents = false;

            foreach (IDtoGcDigitalOutput dto in dtos)
            {
                GcDigitalOutput digitalOutput = GcDigitalOutput.BuildDigitalOutput(analyzer, this, dto);
                Add(digitalOutput);
            }
            RaiseListChangedEvents = true;

            eH.Exit();
        }

        // Disable Update
        protected override void DataPortal_Update()
        {
        }

        internal GcDigitalOutput GetById(int id)
        {
            // Linear search that returns the first item with the id, or null if none has it.
            foreach (GcDigitalOutput item in this)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }



    }
}
