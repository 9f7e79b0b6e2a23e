/*
 * Holds the digital outputs of one application as a CSLA child list and keeps it in step with the
 * connection's shared appdo table. The loading constructor builds one AppDo per table row of the
 * given application, ordered by id. It then subscribes to RowChanged and RowDeleting, so rows
 * added or deleted later are added to or removed from the list. Children are created through
 * AppDo.GetApplicationDigitalOutput, and removed children are disposed so their own table handlers
 * are released.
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
    /// Application Digital Out List Class
    /// </summary>
    [Serializable]
    public class AppDoList : GcBusinessListBase<AppDoList, AppDo>
    {
        internal static AppDoList GetApplicationDigitalOutputs(int appId)
        {
            return new AppDoList(appId);
        }

        /// <summary>
        /// With no analyzer or no connection, the list neither loads nor subscribes. When a
        /// connection exists but is not connected, the list stays empty but still subscribes.
        /// </summary>
        private AppDoList(int appId)
        {
            // show the object as child in UI, so can disable some action in UI
            MarkAsChild();

            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                RtrdbConnection conn = AnalyzerContext.Analyzer.Connection;


                if (conn.IsConnected)
                {
                    // turn off list changed events on large batch creates
                    RaiseListChangedEvents = false;

                    DataView dv = conn.appdo.DefaultView;
                    // Filters the table's DefaultView: for appId 4 the filter is "application_id =
                    // 4", and rows arrive in ascending id.
                    dv.RowFilter = "application_id = " + appId.ToString();
                    dv.Sort = "id ASC";

                    foreach (DataRowView drv in dv)
                    {
                        AppDo ado = AppDo.GetApplicationDigitalOutput(drv.Row);
                        this.Add(ado);
                    }

                    // reset list changed events
                    RaiseListChangedEvents = true;
                }

                // Subscribe change event when initialize created object first
                SubscribeActiveQueryEvent();
            }
        }
        
        internal static AppDoList NewApplicationDigitalOutputs()
        {
            return new AppDoList();
        }

        /// <summary>
        /// Empty list for a new application. It subscribes right away so rows added to the table
        /// later are still picked up.
        /// </summary>
        private AppDoList()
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


        private DataTable _appdo;

        /// <summary>
        /// Stores the table so that UnsubscribeActiveQueryEvent detaches from the same instance.
        /// Both handlers must be removed there, or the table keeps this list alive.
        /// </summary>
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _appdo = AnalyzerContext.Analyzer.Connection.appdo;
                _appdo.RowChanged += new DataRowChangeEventHandler(appdo_RowChanged);
                _appdo.RowDeleting += new DataRowChangeEventHandler(appdo_RowDeleting);
            }
        }
        private void UnsubscribeActiveQueryEvent()
        {
            if (_appdo != null)
            {
                _appdo.RowChanged -= new DataRowChangeEventHandler(appdo_RowChanged);
                _appdo.RowDeleting -= new DataRowChangeEventHandler(appdo_RowDeleting);
                _appdo = null;
            }
        }


        /// <summary>
        /// Only row additions are handled. The owning application comes from
        /// AnalyzerContext.GetParentApplication, and the row is skipped if its application_id
        /// differs. A row whose id is already in the list is not added again, so a repeated Add
        /// event for id 5 leaves a single child with Id 5.
        /// </summary>
        private void appdo_RowChanged(object sender, DataRowChangeEventArgs e)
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

                        int dogId = (int)newRow["id"];

                        // only not exist, insert it to list
                        if (this.FirstOrDefault(p => p.Id == dogId) == null)
                        {
                            AppDo newDig_Out = AppDo.GetApplicationDigitalOutput(newRow);
                            this.Add(newDig_Out);
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// RowDeleting fires before the row is removed, so its application_id and id can still be
        /// read here. The matching child is taken out with RemoveWithoutUndo and then disposed so
        /// it stops listening to the table. If no child matches, nothing happens.
        /// </summary>
        private void appdo_RowDeleting(object sender, DataRowChangeEventArgs e)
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

                        int dogId = (int)delRow["id"];

                        // remove digital output by id
                        AppDo existingDo = this.FirstOrDefault(p => p.Id == dogId);

                        if (existingDo != null)
                        {
                            this.RemoveWithoutUndo(existingDo);
                            existingDo.Dispose();
                        }
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
