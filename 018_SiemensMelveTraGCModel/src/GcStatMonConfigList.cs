/*
 * Holds an analyzer's statistics-monitoring configurations and fills them in two ways.
 * GetStatMonConfig loads each record the accessor returns and builds one item per DTO. AddItem
 * appends a new default item with the next id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStatMonConfigList : GcBusinessListBase<GcStatMonConfigList, GcStatMonConfig>
    {
        /// <summary>
        /// Don't allow create without parent
        /// </summary>
        private GcStatMonConfigList()
        { /* Require use of factory method */ }

        /// <summary>
        /// Build a statmon configuration list
        /// </summary>
        internal static GcStatMonConfigList GetStatMonConfig(GcAnalyzer gcAnalyzer)
        {
            return DataPortal.FetchChild<GcStatMonConfigList>(gcAnalyzer);
        }

        /// <summary>
        /// Add one more statmon config
        /// </summary>
        public GcStatMonConfig AddItem()
        {
            // The next id is one above the current maximum, or 1 for an empty list. For example,
            // ids 1, 4, 2 give 5, and gaps in the sequence are not reused.
            int nextId=1;
            if (this.Count>0)
            {
                nextId=this.Max(p=>p.Id)+1;
            }

            GcStatMonConfig statmon = GcStatMonConfig.CreateStatMonConfig(ParentAnalyzer, nextId);
            this.Add(statmon);
            return statmon;
        }

        /// <summary>
        /// Load object from DTO
        /// </summary>
        private void Child_Fetch(GcAnalyzer analyzer)
        {
            // Resolves the accessor the same way as GcStatMonConfig.GetAccessor, but from the
            // analyzer argument, and queries it with a new criteria object.
            IDtoGcStatMonConfigAccessor accessor = (IDtoGcStatMonConfigAccessor)Lookup.CreateObject(typeof(IDtoGcStatMonConfigAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());
            IList<IDtoGcStatMonConfig> dtoElemList = accessor.QueryList(new DtoGcStatMonConfigCriteria());
            // List-changed notifications are switched off while the items are added and turned
            // back on after the loop, so listeners get no event for each loaded item.
            RaiseListChangedEvents = false;
            foreach (var dtoElem in dtoElemList) 
            {
                GcStatMonConfig statmon = GcStatMonConfig.BuildStatMonConfig(analyzer, dtoElem);
                this.Add(statmon);
            }
            RaiseListChangedEvents = true;
        }
    }
}
