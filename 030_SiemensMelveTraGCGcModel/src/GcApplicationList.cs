/*
 * Keeps a child list of application items in step with the application table of the analyzer's
 * connection. The private constructor loads one item per table row and then subscribes to the
 * table's RowChanged and RowDeleting events. Dispose removes the subscription. Added rows are
 * appended unless an item with the same application_id is already present. Deleted rows remove the
 * matching item and dispose it. The subscription reads the table from AnalyzerContext.Analyzer,
 * while the initial load reads it from the analyzer passed in.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

using Csla;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class GcApplicationList : GcBusinessListBase<GcApplicationList, GcApplication>
    {
        #region ADO table updating

        /// <summary>
        /// Table whose events are currently subscribed; it stays null when nothing was subscribed,
        /// which makes UnsubscribeActiveQueryEvent do nothing.
        /// </summary>
        private DataTable _application = null;

        #endregion

        #region Constructors

        internal static GcApplicationList GetGcApplications(Analyzer analyzer)
        {
            return new GcApplicationList(analyzer);
        }

        private GcApplicationList(Analyzer analyzer)
        {
            MarkAsChild();
            if (analyzer != null && analyzer.Connection != null)
            {
                // List-changed notifications are switched off during the bulk load so listeners
                // are not told about each row; they are switched back on once all rows are added.
                RaiseListChangedEvents = false;
                foreach (DataRow dr in analyzer.Connection.application.Rows)
                {
                    var item = GcApplication.GetApplication(dr);
                    Add(item);
                }
                RaiseListChangedEvents = true;
                // Subscription happens only when the passed analyzer had a connection, so a list
                // built without one never tracks table changes.
                SubscribeActiveQueryEvent();
            }
        }

        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }

        #endregion

        #region ADO sync with application table

        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _application = AnalyzerContext.Analyzer.Connection.application;
                _application.RowChanged += new DataRowChangeEventHandler(application_RowChanged);
                _application.RowDeleting += new DataRowChangeEventHandler(application_RowDeleting);
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_application != null)
            {
                // Removing with a new delegate instance works because delegates compare equal when
                // target and method match.
                _application.RowChanged -= new DataRowChangeEventHandler(application_RowChanged);
                _application.RowDeleting -= new DataRowChangeEventHandler(application_RowDeleting);
                _application = null;
            }
        }

        private void application_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Only DataRowAction.Add is handled; changes to existing rows leave their items as
            // they are.
            switch (e.Action)
            {
            	case DataRowAction.Add:
                    DataRow dr = e.Row;
                    int id = (int)dr["application_id"];
                    // Looking up the id first prevents a second item for a row that the
                    // constructor or an earlier event already added.
                    var item = this.FirstOrDefault(p => p.Id == id);
                    if (item == null)
                    {
                        item = GcApplication.GetApplication(dr);
                        this.Add(item);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// RowDeleting fires before the row is removed, so application_id can still be read here.
        /// </summary>
        private void application_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            DataRow dr = e.Row;
            int id = (int)dr["application_id"];
            var item = this.FirstOrDefault(p => p.Id == id);
            if (item != null)
            {
                RemoveWithoutUndo(item);
                item.Dispose();
            }
        }

        #endregion
    }
}
