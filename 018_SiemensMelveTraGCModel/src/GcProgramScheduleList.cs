/*
 * Holds a collection of schedule children: it loads every stored schedule through the accessor
 * when built, and it creates new ones with the next free Id.
 */
using System;
using Csla;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcProgramScheduleList : GcBusinessListBase<GcProgramScheduleList, GcProgramSchedule>
    {
        private GcProgramScheduleList()
        { }

        #region Factory Methods

        /// <summary>
        /// Routes through the data portal to Child_Fetch with the analyzer as its only argument.
        /// </summary>
        internal static GcProgramScheduleList GetProgramSchedule(GcAnalyzer gcAnalyzer)
        {
            return DataPortal.FetchChild<GcProgramScheduleList>(new object[] { gcAnalyzer});
        }

        /// <summary>
        /// Ids are only ever increased from the current maximum, so gaps left by removed items are
        /// never reused.
        /// </summary>
        public GcProgramSchedule AddItem(GcApplication application = null)
        {
            int nextId = 1;

            if (Count > 0)
            {
                // Existing Ids 1 and 4 give a new Id of 5, and an empty list gives 1.
                nextId = this.Max(p => p.Id) + 1;
            }

            var item = GcProgramSchedule.CreateProgramSchedule(ParentAnalyzer, application, nextId);
            Add(item);

            return item;
        }

        #endregion

        #region Data Access

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            //  get the Accessor for the data object
            var accessor = (IDtoGcProgramScheduleAccessor)Lookup.CreateObject(typeof(IDtoGcProgramScheduleAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());
            // The criteria object is passed as newly constructed, with no fields set.
            var criteria = new DtoGcProgramScheduleCriteria();

            //  get the schedule list
            IList<IDtoGcProgramSchedule> elementList = accessor.QueryList(criteria);

            //  load each one (with no list changed events being raised)
            RaiseListChangedEvents = false;
            // Each DTO becomes a child through BuildProgramSchedule, so every item is validated as
            // it is loaded.
            foreach (IDtoGcProgramSchedule elem in elementList)
            {
                GcProgramSchedule item = GcProgramSchedule.BuildProgramSchedule(analyzer, elem);
                Add(item);
            }
            RaiseListChangedEvents = true;
        }

        #endregion



    } // class
} // namespace
