/*
 * Keeps the result configurations of one application as a child list and creates new entries with
 * ids numbered per stream. GetGcResultConfigList goes through DataPortal.FetchChild, which runs
 * Child_Fetch with the same application. Child_Fetch queries the analyzer's accessor by
 * application id and builds one item per row. The AddItem overloads share one rule: an id is
 * unique only within its stream. They differ in how the id is chosen: the lowest stream, the
 * highest id plus one, or a walk upward from a seed.
 */
using System;
using System.Data.Common;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcResultConfigList : GcBusinessListBase<GcResultConfigList, GcResultConfig>
    {
        #region Factory Methods

        public GcResultConfig GetById(int id)
        {
            return this.FirstOrDefault(p => p.Id == id);
        }

        private GcResultConfigList()
        {
        }

        internal static GcResultConfigList GetGcResultConfigList(GcApplication application)
        {
            return DataPortal.FetchChild<GcResultConfigList>(application);
        }

        #endregion

        public GcResultConfig AddItem()
        {
            var trace = this.CS3Trace();
            if (ParentApplication == null)
            {
                trace.Error(msg => "No parent application defined.");
                throw new InvalidOperationException();
            }
            if (ParentApplication.StreamList.Count == 0)
            {
                trace.Error(msg => "No streams defined.");
                throw new InvalidOperationException();
            }
            // Uses the stream with the smallest Id, so the parent application and at least one
            // stream must exist; otherwise the error is traced and InvalidOperationException is
            // thrown.
            return this.AddItem(ParentApplication.StreamList.Min(p => p.Id));
        }

        public GcResultConfig AddItem(int streamId)
        {
            int nextId = 1;
            // A stream with no items starts at 1; otherwise the id is its highest plus one, so
            // gaps are not reused (ids 1 and 4 give 5).
            if (Count > 0 && this.Any(r => r.StreamId == streamId))
            {
                nextId = this.Where(r => r.StreamId == streamId).Max(p => p.Id) + 1;
            }
            var result = GcResultConfig.CreateResultConfig(ParentApplication, streamId, nextId, null);
            Add(result);
            return result;
        }

        public GcResultConfig AddItem(int streamId, int nextIdSeed)
        {
            // Walks the stream's ids at or above the seed and stops after the first run of
            // consecutive ids. For seed 3 with ids 3, 4, 6: i=0 gives 4, i=1 gives 5, and since 5
            // < 6 the result is 5. With no such ids the result is seed + 1.
            int nextId = nextIdSeed + 1;
            if (Count > 0)
            {
                var list = this.Where(r => r.StreamId == streamId && r.Id >= nextIdSeed).OrderBy(r => r.Id)
                    .ToList();
                for (int i = 0; i < list.Count; i++)
                {
                    nextId = list[i].Id + 1;
                    if (i+1 == list.Count || list[i].Id+1 < list[i + 1].Id)
                        break;
                }
            }
            var result = GcResultConfig.CreateResultConfig(ParentApplication, streamId, nextId, null);
            Add(result);
            return result;
        }

        void Child_Fetch(GcApplication application)
        {
            var analyzer = application.ParentAnalyzer;
            var accessor = (IDtoGcResultConfigAccessor) Lookup.CreateObject(typeof (IDtoGcResultConfigAccessor),
                analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());
            var criteria = new DtoGcResultConfigCriteria();
            criteria.ApplicationId = application.Id;
            var list = accessor.QueryList(criteria);
            // Notifications are off while the fetched rows are added and are turned back on at the
            // end.
            RaiseListChangedEvents = false;
            foreach (var value in list)
            {
                var item = GcResultConfig.BuildResultConfig(application, value);
                Add(item);
            }
            RaiseListChangedEvents = true;
        }
    }
}
