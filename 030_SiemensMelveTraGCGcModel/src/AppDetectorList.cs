/*
 * Holds the detectors of one application, filled from the connected database's app_detector table
 * and kept in step with it. The table's RowChanged and RowDeleting events add detectors for newly
 * added rows of the parent application and remove and dispose those whose rows are being deleted;
 * Dispose detaches both handlers. HasFpd asks each detector's IsFpd.
 */
using System;
using System.Data;
using System.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Represents the set of detector objects for an instrument control system.
    /// </summary>
    [Serializable()]
    public class AppDetectorList : GcBusinessListBase<AppDetectorList, AppDetector>
    {
        #region Public Properties

        /// <summary>
        /// Stops at the first detector that reports IsFpd; an empty list gives false.
        /// </summary>
        public bool HasFpd
        {
            get
            {
                bool returnFpd = false;
                foreach (AppDetector item in this)
                {
                    returnFpd = item.IsFpd;
                    if (returnFpd)
                    {
                        break;
                    }
                }
                return returnFpd;
            }
        }

        #endregion

        #region Factory Methods

        internal static AppDetectorList GetAppDetectorList(int appId)
        {
            return new AppDetectorList(appId);
        }

        /// <summary>
        /// Loads rows only when the connection is open, but subscribes whenever a connection
        /// exists, so a list built while disconnected still picks up rows added later.
        /// </summary>
        private AppDetectorList(int appId)
        {
            this.MarkAsChild();

            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                Siemens.MelveTra.GC.DbAccess.RtrdbConnection conn = AnalyzerContext.Analyzer.Connection;
                if (conn.IsConnected)
                {
                    // List-change events are off during the bulk load so listeners get no per-item
                    // notifications, and are switched back on after the loop.
                    this.RaiseListChangedEvents = false;
                    // The filter and sort are set on the table's shared DefaultView and stay there
                    // after the load. Sorting by id gives the list ascending id order, e.g. ids 3,
                    // 1, 2 load as 1, 2, 3.
                    var view = conn.app_detector.DefaultView;
                    view.RowFilter = "application_id = " + appId.ToString();
                    view.Sort = "id ASC";
                    foreach (DataRowView drv in view)
                    {
                        var newItem = AppDetector.GetApplicationDetector(drv.Row);
                        this.Add(newItem);
                    }
                    this.RaiseListChangedEvents = true;
                }
                SubscribeActiveQueryEvent();
            }
        }

        /// <summary>
        /// A list made this way loads nothing and never subscribes, so its Dispose has nothing to
        /// detach.
        /// </summary>
        public static AppDetectorList NewAppDetectorList()
        {
            return new AppDetectorList();
        }

        private AppDetectorList()
        {
            this.MarkAsChild();
        }

        #endregion

        #region event Subscription

        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }

        private DataTable _app_detector = null;

        /// <summary>
        /// Subscribe the change event.
        /// </summary>
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _app_detector = AnalyzerContext.Analyzer.Connection.app_detector;
                _app_detector.RowChanged += new DataRowChangeEventHandler(app_detector_RowChanged);
                _app_detector.RowDeleting += new DataRowChangeEventHandler(app_detector_RowDeleting);
            }
        }

        /// <summary>
        /// Unsubscribe the change event.
        /// </summary>
        private void UnsubscribeActiveQueryEvent()
        {
            if (_app_detector != null)
            {
                _app_detector.RowChanged -= new DataRowChangeEventHandler(app_detector_RowChanged);
                _app_detector.RowDeleting -= new DataRowChangeEventHandler(app_detector_RowDeleting);
                _app_detector = null;
            }
        }

        /// <summary>
        /// Only row additions are handled here; edits to existing rows reach each detector through
        /// its own ColumnChanged handler. A new row is added only when it belongs to the parent
        /// application and no detector with that id is already present, which keeps duplicates out.
        /// </summary>
        private void app_detector_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            var action = e.Action;

            switch (action)
            {
                case DataRowAction.Add:
                    var newRow = e.Row;
                    var parentApplication = AnalyzerContext.GetParentApplication(this);
                    if ((int)newRow["application_id"] == parentApplication.Id)
                    {
                        var id = (int)newRow["id"];
                        if (this.FirstOrDefault(p => p.Id == id) == null)
                        {
                            AppDetector newItem = AppDetector.GetApplicationDetector(newRow);
                            this.Add(newItem);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fires before the row is removed, while its values can still be read. The matched
        /// detector is removed without undo and then disposed, which detaches its own handler on
        /// the shared table.
        /// </summary>
        private void app_detector_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            var deletingRow = e.Row;
            var parentApplication = AnalyzerContext.GetParentApplication(this);
            if ((int)deletingRow["application_id"] == parentApplication.Id)
            {
                var id = (int)deletingRow["id"];
                AppDetector detector = this.FirstOrDefault(p => p.Id == id);
                if (detector != null)
                {
                    this.RemoveWithoutUndo(detector);
                    detector.Dispose();
                }
            }
        }
        #endregion
    }
}
