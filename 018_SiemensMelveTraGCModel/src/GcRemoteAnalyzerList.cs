/*
 * Holds the remote analyzers of one GcAnalyzer as a CSLA child list, loaded through an accessor
 * bound to the analyzer's connection. AddItem appends new children with the next free Id.
 */
using System;
using Csla;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;


namespace Siemens.MelveTra.GC.Model
{
  [Serializable]
  public class GcRemoteAnalyzerList : GcBusinessListBase<GcRemoteAnalyzerList, GcRemoteAnalyzer>
    {
        #region Factory Methods

        private GcRemoteAnalyzerList()
        {/* require use of factory methods */
        }

        internal static GcRemoteAnalyzerList GetGcRemoteAnalyzerList(GcAnalyzer analyzer)
        {
            return DataPortal.FetchChild<GcRemoteAnalyzerList>(analyzer);
        }

        /// <summary>
        /// The next Id is the highest current Id plus one, or 1 when the list is empty; with Ids 1
        /// and 4 it gives 5, so gaps are not reused.
        /// </summary>
        public GcRemoteAnalyzer AddItem()
        {
            int nextId = 1;
            if (this.Count > 0)
                nextId = this.Max(p => p.Id) + 1;

            GcRemoteAnalyzer retval = GcRemoteAnalyzer.CreateRemoteAnalyzer(this.ParentAnalyzer, nextId);

            Add(retval);

            return retval;
        }

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            IDtoGcRemoteAnalyzerAccessor dao = (IDtoGcRemoteAnalyzerAccessor)Siemens.MelveTra.GC.CommonUtilities.Lookup.CreateObject(typeof(IDtoGcRemoteAnalyzerAccessor), analyzer.Implementation);
            dao.SetConnection(analyzer.GetConnection());

            // An empty criteria object is passed, and each returned DTO becomes one child.
            IList<IDtoGcRemoteAnalyzer> rawlist = dao.QueryList(new DtoGcRemoteAnalyzerCriteria());

            // List-changed events are switched off during the bulk load so that no notification
            // fires per added child, then switched back on.
            RaiseListChangedEvents = false;
            foreach (IDtoGcRemoteAnalyzer elem in rawlist)
            {
                GcRemoteAnalyzer child = GcRemoteAnalyzer.BuildRemoteAnalyzer(analyzer, elem);
                Add(child);
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
