/*
 * Keeps an analyzer's applications as GcApplicationInfo entries sorted by id, loaded from the
 * analyzer's application accessor. Child_Fetch queries every application through the accessor for
 * the analyzer's implementation and adds the entries with list-change events off. Lookups by id
 * return the first match or null. FindNextId and AddNewApplication let callers create an
 * application under an unused id with a default name.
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
    /// The applications of an analyzer, in ascending id order. Adding an entry creates a new
    /// application, removing one deletes it when the analyzer saves.
    /// </summary>
    [Serializable]
    public class GcApplicationInfoList : GcBusinessListBase<GcApplicationInfoList, GcApplicationInfo>
    {
        public GcApplicationInfo GetApplicationInfoById(int applicationId)
        {
            return this.FirstOrDefault(p => p.Id == applicationId);
        }

        /// <summary>
        /// One above the highest id in use, 1 for an empty list.
        /// </summary>
        public int FindNextId()
        {
            // Example: ids 1, 2 and 5 give 6, so gaps left by deleted applications are not reused.
            return this.Count == 0 ? 1 : this.Max(p => p.Id) + 1;
        }

        public GcApplicationInfo AddNewApplication(int applicationId)
        {
            GcApplicationInfo info = GcApplicationInfo.NewGcApplicationInfo(ParentAnalyzer, applicationId, string.Format("Application {0}", applicationId));
            this.Add(info);
            return info;
        }

        #region Factory Methods

        public static GcApplication GetApplicationById(GcAnalyzer analyzer, int applicationId)
        {
            GcApplicationInfo info = analyzer.ApplicationInfoList.GetApplicationInfoById(applicationId);
            // An unknown id gives null; a known one loads the full application on first access.
            return info == null ? null : info.Application;
        }

        internal static GcApplicationInfoList BuildFromAnalyzer(GcAnalyzer analyzer)
        {
            return DataPortal.FetchChild<GcApplicationInfoList>(analyzer);
        }

        private GcApplicationInfoList()
        { /* require use of factory methods */ }

        #endregion

        #region Data Access

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            IDtoGcApplicationAccessor dtoAccessor = (IDtoGcApplicationAccessor)Lookup.CreateObject(typeof(IDtoGcApplicationAccessor), analyzer.Implementation);
            dtoAccessor.SetConnection(analyzer.GetConnection());
            IList<IDtoGcApplication> list = dtoAccessor.QueryList(new DtoGcApplicationCriteria() { QueryAll = true });
            // Events are switched off while filling so listeners see no change for each added
            // entry, and they are switched back on afterwards.
            RaiseListChangedEvents = false;
            foreach (IDtoGcApplication dto in list.OrderBy(p => p.Id))
            {
                Add(GcApplicationInfo.GetGcApplicationInfo(analyzer, dto));
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
