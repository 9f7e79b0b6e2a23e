/*
 * Holds an analyzer's program parameters as a CSLA child collection: the items are loaded in one
 * pass through the data portal, and AddItem adds a new item with the next free id.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Linq.Expressions;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// A child collection implementation of the GcProgramParameter objects
    /// </summary>
    [Serializable()]
    public class GcProgramParameterList : GcBusinessListBase<GcProgramParameterList, GcProgramParameter>
    {
        #region Factory Methods
        private GcProgramParameterList()
        { /* Prevent direct creation */ }

        /// <summary>
        /// Returns a GcProgramParameterList collection containing all ProgramParameter
        /// </summary>
        internal static GcProgramParameterList GetProgramParameter(GcAnalyzer gcAnalyzer)
        {
            // FetchChild calls the private Child_Fetch below with this analyzer.
            return Csla.DataPortal.FetchChild<GcProgramParameterList>(gcAnalyzer);
        }
        #endregion

        public GcProgramParameter AddItem()
        {
            // incrementing Id
            int nextId = 1;
            // The next id is one above the highest Id present, or 1 when the list is empty; ids 2,
            // 5 and 9 give 10, and gaps are not refilled.
            if (this.Count > 0)
                nextId = (from p in this select p).Max(p => p.Id) + 1;

            var childReference = GcProgramParameter.CreateProgramParameter(ParentAnalyzer, nextId);
            this.Add(childReference);
            return childReference;
        }

        #region Data Access

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            IDtoGcProgramParameterAccessor da = (IDtoGcProgramParameterAccessor) Lookup.CreateObject(typeof(IDtoGcProgramParameterAccessor), analyzer.Implementation);
            da.SetConnection(analyzer.GetConnection());
            // An empty criteria object is passed, and each returned DTO becomes one child.
            var dtoList = da.QueryList(new DtoGcProgramParameterCriteria());
            // List change events stay off during the bulk load and are turned back on once every
            // child has been added.
            RaiseListChangedEvents = false;
            foreach (var dto in dtoList)
            {
                var newChildObj = GcProgramParameter.BuildProgramParameter(analyzer, dto);
                this.Add(newChildObj);
            }
            RaiseListChangedEvents = true;
        }
        #endregion
    }
}
