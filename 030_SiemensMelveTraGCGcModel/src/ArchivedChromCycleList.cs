/*
 * Keeps a list of archived chromatogram cycles for one application, built from the analyzer
 * connection's chromatogram_storage table rather than from chromatogram data. The list holds one
 * entry per distinct cycle time and stream. The private constructor fills the list from the rows
 * already in the table and then hooks the table's RowChanged and RowDeleting events. After that,
 * new rows add entries, and a deleted row removes its entry once no other row for that cycle and
 * stream remains. The table captured when the events are hooked is the one Dispose unhooks.
 */
using System;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.Linq;
using Csla;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class ArchivedChromCycleList
        : GcBusinessListBase<ArchivedChromCycleList, ArchivedChromCycle>
    {
        /// <summary>
        /// The exact DataTable whose events were hooked, kept so unsubscription targets the same
        /// instance; null when nothing is subscribed.
        /// </summary>
        private DataTable _chromatogram_storage;
        #region factory methods
        internal static ArchivedChromCycleList GetArchivedChromCycleList(GcApplication app)
        {
            return new ArchivedChromCycleList(app);
        }
        #endregion
        
        #region constructor
        private ArchivedChromCycleList(GcApplication app)
        {
            MarkAsChild();
            // Without an analyzer or a connection the list stays empty and no events are hooked.
            if (AnalyzerContext.Analyzer!=null && AnalyzerContext.Analyzer.Connection != null)
            {
                RtrdbConnection conn = AnalyzerContext.Analyzer.Connection;
                //Fetch from chromatogram_storage table directly because we don't have to fetch chrom data
                this.RaiseListChangedEvents = false;
                foreach (DataRow dr in conn.chromatogram_storage.Rows)
                {
                    if ((int)dr["application_id"] == app.Id)
                    {
                        DateTime cycleTime = (DateTime)dr["cycle_runtime"];
                        int streamId = (int)dr["stream_id"];
                        // Several storage rows can share one cycle time and stream, and this
                        // lookup collapses them into a single entry.
                        ArchivedChromCycle aCycle = this.FirstOrDefault(p => p.CycleTimeUtc == cycleTime && p.StreamId == streamId);
                        if (aCycle == null)
                        {
                            var stream = app.StreamList.FirstOrDefault(p => p.Id == streamId);
                            // A stream id missing from the application's StreamList is labelled
                            // "Workstation"; otherwise name and id are combined, e.g. stream "A"
                            // with id 3 gives "A(3)".
                            var streamName = stream == null ? "Workstation" : string.Format("{0}({1})", stream.Name, streamId);
                            aCycle = ArchivedChromCycle.NewArchivedChromCycle(cycleTime, streamId, streamName);
                            Add(aCycle);
                        }
                    }
                }
                // ListChanged notifications were off while the loop added items, and they are
                // switched back on before table events can add more.
                this.RaiseListChangedEvents = true;

                //Subscribe RowChanged event
                SubscribeActiveQueryEvent();
            }
        }
        private ArchivedChromCycleList()
        {

        }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before the base disposes and clears the children, so the shared
            // table no longer calls into or references this list.
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }
        #endregion
        #region Row changed event 
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _chromatogram_storage = AnalyzerContext.Analyzer.Connection.chromatogram_storage;
                _chromatogram_storage.RowChanged += new System.Data.DataRowChangeEventHandler(chromatogram_storage_RowChanged);
                _chromatogram_storage.RowDeleting += new System.Data.DataRowChangeEventHandler(chromatogram_storage_RowDeleting);
            }
        }
        private void UnsubscribeActiveQueryEvent()
        {
            if (_chromatogram_storage != null)
            {
                // A new delegate built from the same instance method compares equal to the one
                // that was added, so -= removes the original handler.
                _chromatogram_storage.RowChanged -= new System.Data.DataRowChangeEventHandler(chromatogram_storage_RowChanged);
                _chromatogram_storage.RowDeleting -= new System.Data.DataRowChangeEventHandler(chromatogram_storage_RowDeleting);
                _chromatogram_storage = null;
            }
        }
        void chromatogram_storage_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Only inserted rows are handled; modified rows and other actions leave the list
            // unchanged.
            switch (e.Action)
            {
                case DataRowAction.Add:
                    DataRow dr = e.Row;
                    // The owning application is found by walking up the parent chain, and rows
                    // belonging to other applications are ignored.
                    GcApplication app = ((IChild)this).GetAncestor(typeof(GcApplication)) as GcApplication;
                    if ((int)dr["application_id"] != app.Id)
                        return;
                    DateTime cycleTime = (DateTime)dr["cycle_runtime"];
                    int streamId = (int)dr["stream_id"];
                    // As in the constructor, an existing entry for this cycle time and stream
                    // means the row is another chromatogram of a cycle already listed.
                    ArchivedChromCycle aCycle = this.FirstOrDefault(p => p.CycleTimeUtc == cycleTime && p.StreamId == streamId);
                    if (aCycle == null)
                    {
                        var stream = app.StreamList.FirstOrDefault(p => p.Id == streamId);
                        var streamName = stream == null ? "Workstation" : string.Format("{0}({1})", stream.Name, streamId);
                        aCycle = ArchivedChromCycle.NewArchivedChromCycle(cycleTime, streamId, streamName);
                        Add(aCycle);
                    }
                    break;
            }
        }
        void chromatogram_storage_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            DataRow dr = e.Row;
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            if ((int)dr["application_id"] != app.Id)
                return;
            DateTime cycleTime = (DateTime)dr["cycle_runtime"];
            int streamId = (int)dr["stream_id"];
            //Check if exists more than 1 chromatogram which belong to the same cyle
            DataView dv = dr.Table.AsDataView();
            DateTime from = cycleTime.AddSeconds(-1);
            DateTime to = cycleTime.AddSeconds(1);
            // The filter matches rows of the same application and stream whose cycle_runtime lies
            // strictly within one second either side, with both bounds formatted to whole seconds.
            // For a cycle at 10:00:00, it matches rows after 09:59:59 and before 10:00:01.
            dv.RowFilter = string.Format("application_id = '{0}' and cycle_runtime > '{1}' and cycle_runtime < '{2}' and stream_id = '{3}'", app.Id, from.ToString("dd-MMM-yyyy HH:mm:ss"), to.ToString("dd-MMM-yyyy HH:mm:ss"), streamId);
            // A count below 2 means the deleted row is the last one for this cycle and the entry
            // is dropped; with two or more matching rows the entry stays.
            if (dv.Count < 2)
            {
                // RemoveWithoutUndo keeps the entry out of the deleted list, so it is not treated
                // as a pending delete.
                ArchivedChromCycle aCycle = this.FirstOrDefault(p => p.CycleTimeUtc == cycleTime && p.StreamId == streamId);
                if (aCycle != null)
                    RemoveWithoutUndo(aCycle);
            }
        }
        #endregion
    }
}
