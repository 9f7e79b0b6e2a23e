namespace Siemens.MelveTra.GC.GcModel
{
    using Csla;
    using Csla.Core;
    using Siemens.MelveTra.GC.DbAccess;
    using System;
    using System.Data;
    using System.Linq;

#if (!SILVERLIGHT)
	using System.Data.SqlClient;
#else
#endif

    /// <summary>
    /// Represents a list of programs for a valve application
    /// </summary>
    [Serializable()]
    public class AppProgramList : ObjectBase.GcBusinessListBase<AppProgramList, AppProgram>
    {
        #region Factory 

        private DataTable _program;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppProgramList"/> class.
        /// </summary>
        internal static AppProgramList GetApplicationPrograms(int appId)
        {
            return new AppProgramList(appId);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppProgramList"/> class.
        /// </summary>
        /// <param name="appId">Application Id</param>
        private AppProgramList(int appId)
        {
            MarkAsChild();
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                RtrdbConnection rdb = AnalyzerContext.Analyzer.Connection;
                if (rdb.IsConnected)
                {
                    RaiseListChangedEvents = false;

                    DataView view = rdb.program.DefaultView;
                    view.RowFilter = ("appcontext = " + appId.ToString());
                    view.Sort = "id ASC";
                    foreach (DataRowView rowView in view)
                    {
                        AppProgram section = AppProgram.GetApplicationProgram(rowView.Row);
                        this.Add(section);
                    }

                    RaiseListChangedEvents = true;
                }
                SubscribeActiveQueryEvent();
            }
        }

        internal static AppProgramList NewApplicationPrograms()
        {
            return new AppProgramList();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AppProgramList"/> class.
        /// </summary>
        private AppProgramList()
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
                _program = AnalyzerContext.Analyzer.Connection.program;
                _program.RowChanged += new DataRowChangeEventHandler(program_RowChanged);
                _program.RowDeleting += new DataRowChangeEventHandler(program_RowDeleting);
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_program != null)
            {
                _program.RowChanged -= new DataRowChangeEventHandler(program_RowChanged);
                _program.RowDeleting -= new DataRowChangeEventHandler(program_RowDeleting);
                _program = null;
            }
        }

        private void program_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch(e.Action)
            {
                case DataRowAction.Add:
                    {
                        DataRow dr = e.Row;
                        GcApplication app = AnalyzerContext.GetParentApplication(this);
                        if ((int)dr["appcontext"] != app.Id) return;
                        int id = (int)dr["id"];

                        var existing = this.FirstOrDefault<AppProgram>(p => p.Id == id);
                        if (existing != null) return;
                        AppProgram section = AppProgram.GetApplicationProgram(dr);
                        this.Add(section);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void program_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            DataRow dr = e.Row;
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            if ((int)dr["appcontext"] != app.Id) return;
            int id = (int)dr["id"];

            var program = this.FirstOrDefault<AppProgram>(p => p.Id == id);
            if (program != null)
            {
                RemoveWithoutUndo(program);
                program.Dispose();
            }
        }

        #endregion
    }
}
