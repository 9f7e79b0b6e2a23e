/*
 * Holds the programs of one analyzer as an editable child list. Child_Fetch creates the program
 * accessor for the analyzer's Implementation through Lookup and gives it the analyzer's
 * connection. It then queries with a default criteria and builds each program. AddItem appends a
 * new program whose id is one above the current highest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GcProgramList (editable child collection).
    /// </summary>
    [Serializable()]
    public class GcProgramList : GcBusinessListBase<GcProgramList, GcProgram>
    {
        #region Factory Methods

        private GcProgramList() { /* require use of factory method */ }

        internal static GcProgramList GetProgram(GcAnalyzer gcAnalyzer)
        {
            return DataPortal.FetchChild<GcProgramList>(gcAnalyzer);
        }
        public GcProgram AddItem(GcApplication application)
        {
            // An empty list starts at 1. Ids 1, 4 and 2 give 5, and gaps are never filled.
            int id = 1;
            if (this.Count > 0)
            {
                id = (from p in this select p.Id).Max() + 1;

            }
            // ParentAnalyzer supplies the owning analyzer; the caller passes only the application.
            GcProgram program = GcProgram.CreateProgram(ParentAnalyzer, application, id);
            this.Add(program);
            return program;
        }

        #endregion

        #region Data Access

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            IDtoGcProgramAccessor dgda = (IDtoGcProgramAccessor)Lookup.CreateObject(typeof(IDtoGcProgramAccessor), analyzer.Implementation);
            dgda.SetConnection(analyzer.GetConnection());
            IList<IDtoGcProgram> dgdal = dgda.QueryList(new DtoGcProgramCriteria());
            // List-changed events stay off during the bulk load and are switched on again
            // afterwards.
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcProgram dto in dgdal)
            {
                GcProgram gcProgram = GcProgram.BuildProgram(analyzer, dto);
                this.Add(gcProgram);
            }
            this.RaiseListChangedEvents = true;
        }

        #endregion
    }
}
