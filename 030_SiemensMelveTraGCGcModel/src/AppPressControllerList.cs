/*
 * Keeps the pressure controllers of one application as a CSLA child list synchronised with the
 * connection's app_pressctl table. The loading constructor fills the list from the table and then
 * subscribes to RowChanged and RowDeleting. An added row of the same application becomes a new
 * AppPressController child unless its id is already present, and a deleted row removes and
 * disposes the matching child. Dispose detaches both handlers from the stored table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Csla;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Application Pressure Controller List Class
    /// </summary>
    [Serializable]
    public class AppPressControllerList : GcBusinessListBase<AppPressControllerList, AppPressController>
    {
        internal static AppPressControllerList GetApplicationPressureControllers(int appId)
        {
            return new AppPressControllerList(appId);
        }

        /// <summary>
        /// Requires AnalyzerContext.Analyzer and its Connection to be non-null, because both are
        /// dereferenced before any check. When not connected, the list stays empty but still
        /// subscribes.
        /// </summary>
        private AppPressControllerList(int appId)
        {
            // show the object as child in UI, so can disable some action in UI
            MarkAsChild();

            RtrdbConnection conn = AnalyzerContext.Analyzer.Connection;


            if (conn.IsConnected)
            {
                // turn off list changed events on large batch creates
                RaiseListChangedEvents = false;

                // Filters the shared DefaultView: appId 2 gives "application_id = 2", rows come in
                // ascending id, and each row becomes one child.
                DataView dv = conn.app_pressctl.DefaultView;
                dv.RowFilter = "application_id = " + appId.ToString();
                dv.Sort = "id ASC";

                foreach (DataRowView drv in dv)
                {
                    AppPressController press =
                        AppPressController.GetApplicationPressureController(drv.Row);
                    this.Add(press);
                }

                // reset list changed events
                RaiseListChangedEvents = true;
            }

            // Subscribe change event when initialize created object first
            SubscribeActiveQueryEvent();
        }
        
        internal static AppPressControllerList NewApplicationPressureControllers()
        {
            return new AppPressControllerList();
        }

        /// <summary>
        /// Empty list for a new application. It subscribes immediately so later table additions
        /// still reach it.
        /// </summary>
        private AppPressControllerList()
        {
            MarkAsChild();

            // Subscribe change event when create new object first
            SubscribeActiveQueryEvent();
        }

        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();

            base.Dispose(disposing);
        }


        private DataTable _app_pressctl;

        /// <summary>
        /// Keeps the subscribed table so that Dispose detaches both handlers from that same
        /// instance.
        /// </summary>
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _app_pressctl = AnalyzerContext.Analyzer.Connection.app_pressctl;
                _app_pressctl.RowChanged += new DataRowChangeEventHandler(app_pressctl_RowChanged);
                _app_pressctl.RowDeleting += new DataRowChangeEventHandler(app_pressctl_RowDeleting);
            }
        }
        private void UnsubscribeActiveQueryEvent()
        {
            if (_app_pressctl != null)
            {
                _app_pressctl.RowChanged -= new DataRowChangeEventHandler(app_pressctl_RowChanged);
                _app_pressctl.RowDeleting -= new DataRowChangeEventHandler(app_pressctl_RowDeleting);
                _app_pressctl = null;
            }
        }


        /// <summary>
        /// Handles only Add actions. A row of another application, as reported by
        /// GetParentApplication, is skipped. An id already in the list is not added twice, so a
        /// repeated Add for id 3 leaves one child.
        /// </summary>
        private void app_pressctl_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                case DataRowAction.Add:
                    {
                        DataRow newRow = e.Row;

                        // only for current application
                        GcApplication currApp = AnalyzerContext.GetParentApplication(this);
                        if ((int)newRow["application_id"] != currApp.Id)
                            return;

                        int pressId = (int)newRow["id"];

                        // only not exist, insert it to list
                        if (this.FirstOrDefault(p => p.Id == pressId) == null)
                        {
                            AppPressController newPress =
                                AppPressController.GetApplicationPressureController(newRow);
                            this.Add(newPress);
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Called while the deleted row is still readable. The child with the same Id is removed
        /// with RemoveWithoutUndo and then disposed to release its own table handler. If there is
        /// no match, nothing happens.
        /// </summary>
        private void app_pressctl_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                case DataRowAction.Delete:
                    {
                        DataRow delRow = e.Row;

                        // only for current application
                        GcApplication currApp = AnalyzerContext.GetParentApplication(this);
                        if ((int)delRow["application_id"] != currApp.Id)
                            return;

                        int pressId = (int)delRow["id"];

                        // remove pressure controller by id
                        AppPressController existingPress =
                            this.FirstOrDefault(p => p.Id == pressId);

                        if (existingPress != null)
                        {
                            this.RemoveWithoutUndo(existingPress);
                            existingPress.Dispose();
                        }
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
