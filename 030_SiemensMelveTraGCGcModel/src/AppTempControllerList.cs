namespace Siemens.MelveTra.GC.GcModel
{
    using Csla;
    using Csla.Core;
    using System;
    using System.Data;
    using System.Linq;
#if (!SILVERLIGHT)
	using System.Data.SqlClient;
#else
#endif
    using Siemens.MelveTra.GC.DbAccess;

    /// <summary>
    /// Represents a list of temperature controllers for an application
    /// </summary>
    [Serializable()]
    public class AppTempControllerList : ObjectBase.GcBusinessListBase<AppTempControllerList, AppTempController>
    {
        #region Factory 

        private DataTable _app_tempctl;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppTempControllerList"/> class.
        /// </summary>
        internal static AppTempControllerList GetApplicationTemperatureControllers(int appId)
        {
            return new AppTempControllerList(appId);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppTempControllerList"/> class.
        /// </summary>
        /// <param name="appId">Application Id</param>
        private AppTempControllerList(int appId)
        {
            MarkAsChild();
            RtrdbConnection rdb = AnalyzerContext.Analyzer.Connection;
            if (rdb.IsConnected)
            {
                RaiseListChangedEvents = false;

                DataView view = rdb.app_tempctl.DefaultView;
                view.RowFilter = ("application_id = " + appId.ToString());
                view.Sort = "id ASC";
                foreach (DataRowView rowView in view)
                {
                    AppTempController section = AppTempController.GetApplicationTemperatureController(rowView.Row);
                    this.Add(section);
                }

                RaiseListChangedEvents = true;
            }
            SubscribeActiveQueryEvent();
        }


        internal static AppTempControllerList NewApplicationTemperatureControllers()
        {
            return new AppTempControllerList();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AppTempControllerList"/> class.
        /// </summary>
        private AppTempControllerList()
        {
            MarkAsChild();

            SubscribeActiveQueryEvent();
        }

        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }

        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _app_tempctl = AnalyzerContext.Analyzer.Connection.app_tempctl;
                _app_tempctl.RowChanged += new DataRowChangeEventHandler(app_tempctl_RowChanged);
                _app_tempctl.RowDeleting += new DataRowChangeEventHandler(app_tempctl_RowDeleting);
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_app_tempctl != null)
            {
                _app_tempctl.RowChanged -= new DataRowChangeEventHandler(app_tempctl_RowChanged);
                _app_tempctl.RowDeleting -= new DataRowChangeEventHandler(app_tempctl_RowDeleting);
                _app_tempctl = null;
            }
        }

        private void app_tempctl_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch(e.Action)
            {
                case DataRowAction.Add:
                    {
                        DataRow dr = e.Row;
                        GcApplication app = AnalyzerContext.GetParentApplication(this);
                        if ((int)dr["application_id"] != app.Id) return;
                        int id = (int)dr["id"];
                        var c = this.FirstOrDefault<AppTempController>(p => p.Id == id);
                        if (c != null) return;
                        AppTempController open = AppTempController.GetApplicationTemperatureController(dr);
                        this.Add(open);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void app_tempctl_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            DataRow dr = e.Row;
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            if ((int)dr["application_id"] != app.Id) return;
            int id = (int)dr["id"];

            var c = this.FirstOrDefault<AppTempController>(p => p.Id == id);
            if (c != null)
            {
                RemoveWithoutUndo(c);
                c.Dispose();
            }
        }

        #endregion
    }
}
