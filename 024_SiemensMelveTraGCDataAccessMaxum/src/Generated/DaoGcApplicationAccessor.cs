/*
 * Maps rows of the "application" table to DaoGcApplication objects and back. QueryList and
 * ReadObject build a select filtered by the primary key, run it through the inherited connection
 * and pass each row to ConvertRecordToObject. UpdateObject, InsertObject and DeleteObject each
 * turn one object into a single write statement. An exclusion list of column names trims both the
 * select and the conversion, while the write methods send only the columns the object reports
 * through IsFieldUsed. ReadActiveObject or QueryActiveList switch the instance, once, into an
 * active mode: the fetched DataTable is kept in _table and its row events become DaoUpdateEvent
 * notifications, until Dispose detaches them.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using SqlDeleteBuilder = Siemens.MelveTra.GC.DbAccess.SqlDeleteBuilder;

#endregion

#pragma warning disable 

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    // This table has one primary key and is therefore active [datasync]
    internal class DaoGcApplicationAccessor : DBAccessBase, ITableAccessorEx<DaoGcApplication, DaoGcApplicationPrimaryKey>
    {
	    /// <summary>
	    /// Logger used by every catch block in addition to the per-call trace. Each caught failure
	    /// is written here with LoggingSeverity.Error before it is rethrown, so it appears in both
	    /// outputs.
	    /// </summary>
	    private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();

        #region Variables

        /// <summary>
        /// Table name given to every SQL builder in this class. The select, convert, update and
        /// insert methods each name the same 58 columns of this table, in the same order. Adding or
        /// removing a column means editing all of them together.
        /// </summary>
        private const string dbTable = "application";
        /// <summary>
        /// Static, so one instance of this list serves every accessor. It stands for "exclude
        /// nothing": the one-argument overloads pass it, and ConvertRecordToObject substitutes it
        /// for null. No method here adds to it, and it has to stay empty because every instance
        /// reads the same object.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// Exclusion list remembered for the row-change handlers, which convert rows long after the
        /// active query has returned. ReadActiveObject and QueryActiveList overwrite it. Until then
        /// it is the shared empty list, so every column would be read. A null stored here is
        /// harmless because ConvertRecordToObject maps null to the empty list.
        /// </summary>
        IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// DataTable from the latest active query, kept so that Dispose can detach the two row
        /// handlers and dispose it. It stays null while the accessor only runs static queries.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Selects a static or an active table in QueryList and ReadObject, and decides whether row
        /// handlers are attached. Only the two active entry points set it, and nothing clears it,
        /// not even Dispose. A second active call on the same instance therefore throws. Every
        /// later plain QueryList or ReadObject call on that instance also takes the active path and
        /// replaces _table.
        /// </summary>
        private bool _registerEvents;

        #endregion

        #region Query Methods

        /// <summary>
        /// Returns every application row matching the key as DaoGcApplication objects, in table row
        /// order. The list holds one entry per fetched row. A row whose conversion throws is still
        /// added, as a blank object flagged RecordIsValid false: 5 rows with the third failing give
        /// 5 elements, with index 2 invalid. No matching rows gives an empty list rather than an
        /// exception. Any failure outside the per-row conversion is rethrown as
        /// DaoGcCommonException.
        /// </summary>
        public IList<DaoGcApplication> QueryList(DaoGcApplicationPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // A trace bound to this instance is created on each call. Its debug entries mark
            // method entry and exit with the inherited logInfoBeg2 and logInfoEnd2 texts.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug((msg) => logInfoBeg2);

            IList<DaoGcApplication> obj = new List<DaoGcApplication>();
            // Declared outside the try so the outer catch can report how far the conversion loop
            // got. It stays 0 when the failure happens while the query is being built or run.
            int obj_pos = 0;
			var sql = string.Empty;

            try
            {
				sql = string.Empty;

                // The builder collects the table name, the key filter and, optionally, an explicit
                // column list. The connection executes the builder object itself. Its ToString
                // text is used only for tracing and inside error messages.
                var sqlElem = new SqlSelectBuilder(dbTable);

                // create a query filter by the items of a table´s primary key
                sqlElem.AddKeyBase(identifier);

                // With a null or empty exclusion list no column is named, so the column list is
                // left to the builder's default. Only a non-empty list produces an explicit select
                // of the remaining columns; excluding just "app_status_msg", for example, names
                // the other 57 of the 58. Excluding all 58 names adds no field at all: the builder
                // ends in the same state as with no list, and ConvertRecordToObject then fills
                // nothing.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {

                    // Each check here mirrors one branch in ConvertRecordToObject. A column
                    // skipped here but read there would be requested from a row that does not
                    // contain it. Contains uses the list's own equality, which for a List<string>
                    // is exact and case-sensitive. Names that are not columns of this table are
                    // ignored.
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sqlElem.AddSelectField("application_id");
                    }

                    if (!excludedFieldnames.Contains("application_name"))
                    {
                        sqlElem.AddSelectField("application_name");
                    }

                    if (!excludedFieldnames.Contains("mode"))
                    {
                        sqlElem.AddSelectField("mode");
                    }

                    if (!excludedFieldnames.Contains("sne_mode"))
                    {
                        sqlElem.AddSelectField("sne_mode");
                    }

                    if (!excludedFieldnames.Contains("active_app"))
                    {
                        sqlElem.AddSelectField("active_app");
                    }

                    if (!excludedFieldnames.Contains("active_sequence"))
                    {
                        sqlElem.AddSelectField("active_sequence");
                    }

                    if (!excludedFieldnames.Contains("paused_app"))
                    {
                        sqlElem.AddSelectField("paused_app");
                    }

                    if (!excludedFieldnames.Contains("paused_sequence"))
                    {
                        sqlElem.AddSelectField("paused_sequence");
                    }

                    if (!excludedFieldnames.Contains("ezchrom_reload"))
                    {
                        sqlElem.AddSelectField("ezchrom_reload");
                    }

                    if (!excludedFieldnames.Contains("curr_app"))
                    {
                        sqlElem.AddSelectField("curr_app");
                    }

                    if (!excludedFieldnames.Contains("curr_seq"))
                    {
                        sqlElem.AddSelectField("curr_seq");
                    }

                    if (!excludedFieldnames.Contains("curr_seq_pos"))
                    {
                        sqlElem.AddSelectField("curr_seq_pos");
                    }

                    if (!excludedFieldnames.Contains("next_app"))
                    {
                        sqlElem.AddSelectField("next_app");
                    }

                    if (!excludedFieldnames.Contains("next_seq"))
                    {
                        sqlElem.AddSelectField("next_seq");
                    }

                    if (!excludedFieldnames.Contains("next_seq_pos"))
                    {
                        sqlElem.AddSelectField("next_seq_pos");
                    }

                    if (!excludedFieldnames.Contains("int_app"))
                    {
                        sqlElem.AddSelectField("int_app");
                    }

                    if (!excludedFieldnames.Contains("int_seq"))
                    {
                        sqlElem.AddSelectField("int_seq");
                    }

                    if (!excludedFieldnames.Contains("int_seq_pos"))
                    {
                        sqlElem.AddSelectField("int_seq_pos");
                    }

                    if (!excludedFieldnames.Contains("curr_stream_id"))
                    {
                        sqlElem.AddSelectField("curr_stream_id");
                    }

                    if (!excludedFieldnames.Contains("cm_app"))
                    {
                        sqlElem.AddSelectField("cm_app");
                    }

                    if (!excludedFieldnames.Contains("curr_method_id"))
                    {
                        sqlElem.AddSelectField("curr_method_id");
                    }

                    if (!excludedFieldnames.Contains("stream_purge_clock"))
                    {
                        sqlElem.AddSelectField("stream_purge_clock");
                    }

                    if (!excludedFieldnames.Contains("waitclock"))
                    {
                        sqlElem.AddSelectField("waitclock");
                    }

                    if (!excludedFieldnames.Contains("total_cycle"))
                    {
                        sqlElem.AddSelectField("total_cycle");
                    }

                    if (!excludedFieldnames.Contains("injection_lag"))
                    {
                        sqlElem.AddSelectField("injection_lag");
                    }

                    if (!excludedFieldnames.Contains("clock_time"))
                    {
                        sqlElem.AddSelectField("clock_time");
                    }

                    if (!excludedFieldnames.Contains("curr_error"))
                    {
                        sqlElem.AddSelectField("curr_error");
                    }

                    if (!excludedFieldnames.Contains("curr_warning"))
                    {
                        sqlElem.AddSelectField("curr_warning");
                    }

                    if (!excludedFieldnames.Contains("curr_error_type"))
                    {
                        sqlElem.AddSelectField("curr_error_type");
                    }

                    if (!excludedFieldnames.Contains("manualcalrun"))
                    {
                        sqlElem.AddSelectField("manualcalrun");
                    }

                    if (!excludedFieldnames.Contains("autocal"))
                    {
                        sqlElem.AddSelectField("autocal");
                    }

                    if (!excludedFieldnames.Contains("autocal_app"))
                    {
                        sqlElem.AddSelectField("autocal_app");
                    }

                    if (!excludedFieldnames.Contains("autocal_seq"))
                    {
                        sqlElem.AddSelectField("autocal_seq");
                    }

                    if (!excludedFieldnames.Contains("max_cal_reps"))
                    {
                        sqlElem.AddSelectField("max_cal_reps");
                    }

                    if (!excludedFieldnames.Contains("autoclear"))
                    {
                        sqlElem.AddSelectField("autoclear");
                    }

                    if (!excludedFieldnames.Contains("inservice"))
                    {
                        sqlElem.AddSelectField("inservice");
                    }

                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sqlElem.AddSelectField("enable");
                    }

                    if (!excludedFieldnames.Contains("master"))
                    {
                        sqlElem.AddSelectField("master");
                    }

                    if (!excludedFieldnames.Contains("sim_clock"))
                    {
                        sqlElem.AddSelectField("sim_clock");
                    }

                    if (!excludedFieldnames.Contains("synch_sec"))
                    {
                        sqlElem.AddSelectField("synch_sec");
                    }

                    if (!excludedFieldnames.Contains("continuouscycle"))
                    {
                        sqlElem.AddSelectField("continuouscycle");
                    }

                    if (!excludedFieldnames.Contains("app_status"))
                    {
                        sqlElem.AddSelectField("app_status");
                    }

                    if (!excludedFieldnames.Contains("app_status_msg"))
                    {
                        sqlElem.AddSelectField("app_status_msg");
                    }

                    if (!excludedFieldnames.Contains("next_stream_id"))
                    {
                        sqlElem.AddSelectField("next_stream_id");
                    }

                    if (!excludedFieldnames.Contains("cal_status"))
                    {
                        sqlElem.AddSelectField("cal_status");
                    }

                    if (!excludedFieldnames.Contains("fault_do"))
                    {
                        sqlElem.AddSelectField("fault_do");
                    }

                    if (!excludedFieldnames.Contains("warning_do"))
                    {
                        sqlElem.AddSelectField("warning_do");
                    }

                    if (!excludedFieldnames.Contains("application_type"))
                    {
                        sqlElem.AddSelectField("application_type");
                    }

                    if (!excludedFieldnames.Contains("streamstep_flag"))
                    {
                        sqlElem.AddSelectField("streamstep_flag");
                    }

                    if (!excludedFieldnames.Contains("autoval_app"))
                    {
                        sqlElem.AddSelectField("autoval_app");
                    }

                    if (!excludedFieldnames.Contains("autoval_seq"))
                    {
                        sqlElem.AddSelectField("autoval_seq");
                    }

                    if (!excludedFieldnames.Contains("val_status"))
                    {
                        sqlElem.AddSelectField("val_status");
                    }

                    if (!excludedFieldnames.Contains("rem_anlzref"))
                    {
                        sqlElem.AddSelectField("rem_anlzref");
                    }

                    if (!excludedFieldnames.Contains("rem_master"))
                    {
                        sqlElem.AddSelectField("rem_master");
                    }

                    if (!excludedFieldnames.Contains("masterslave_delay"))
                    {
                        sqlElem.AddSelectField("masterslave_delay");
                    }

                    if (!excludedFieldnames.Contains("ms_waitclock"))
                    {
                        sqlElem.AddSelectField("ms_waitclock");
                    }

                    if (!excludedFieldnames.Contains("ms_calval_wait"))
                    {
                        sqlElem.AddSelectField("ms_calval_wait");
                    }

                    if (!excludedFieldnames.Contains("enabletrt"))
                    {
                        sqlElem.AddSelectField("enabletrt");
                    }

                }
                
                // The SQL text is captured before execution, so the outer catch can quote it even
                // when creating the table fails.
                sql = sqlElem.ToString();

                trace.Debug((msg) => string.Format(logInfoSql, sql));

                // 1. suchen / searching
                DataTable table = null;

                // A static table is a plain fetch. The active variant is requested only after
                // ReadActiveObject or QueryActiveList has set _registerEvents, and only such a
                // table is later subscribed to for row events.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlElem);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlElem);
                }
                // The row count is traced at Info level. With 0 rows the loop below does not run
                // and an empty list is returned.
                trace.Info((msg) => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // 2. rows überprüfen / check the result rows
                int recordIsValidCounter = 0;

                // 3. objecte convertieren  /  transform all records to objects
                obj_pos = 0;
                // The loop uses the outer obj_pos rather than a local counter, so its last value
                // is still available to the outer catch message.
                for (; obj_pos < table.Rows.Count; obj_pos++)
                {
                    // due to the possibility of the acceptance of a null row
                    DataRow row = table.Rows[obj_pos];

                    // create a property object
                    DaoGcApplication element = new DaoGcApplication(); // instance

                    // ConvertRecordToObject wraps its own failures in DaoGcCommonException, so the
                    // e.Message seen below is that wrapped text. When it throws, the assignment
                    // never completes, so element is still the blank instance created above.
                    try
                    {
                        // transfor the row into the object
                        element = ConvertRecordToObject(row, excludedFieldnames); // transform / convert record row into the PL object

                        // add to business object to collection
                        obj.Add(element);
                    }
                    catch (Exception e)
                    {
                        // The invalid row still goes into the result, so list positions keep
                        // matching row positions. Its info text combines the exception message,
                        // the row index and the SQL. A warning is traced for each such row, and a
                        // single summary error follows after the loop.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, obj_pos.ToString(),
                                                                    sql);
                        obj.Add(element);
                        recordIsValidCounter += 1;
                        trace.Warn((msg) => element.RecordIsInvalidInfo);
                    }
                }

                // recordIsValidCounter holds the number of rows that failed conversion. One
                // summary error is traced when it is above zero, and the method still returns the
                // full list normally.
                if (recordIsValidCounter > 0)
                {
                    trace.Error(
                        (msg) =>
                        string.Format(errCommonError2,
                                      string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()),
                                      sql));
                }


                // Handlers are attached only in active mode, and only once the whole result has
                // been converted without an outer failure. If the query throws, the new table is
                // neither subscribed nor kept.
                if (_registerEvents)
                {
                    table.RowChanged += this.table_RowChanged;
                    table.RowDeleted += this.table_RowDeleted;

                    // The table is kept so that Dispose can unsubscribe and release it. Each
                    // successful active-path query overwrites this reference.
                    this._table = table;
                }
            }
            catch (Exception e)
            {
                // Uses errCommonErrorLoop2 with obj_pos. A failure during query execution
                // therefore reports position 0 and the SQL built so far, which is still empty if
                // the builder itself threw. The original exception is kept as the inner exception.
                string error = string.Format(errCommonErrorLoop2, e.Message, obj_pos.ToString(), sql);
                trace.Error((msg) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug((msg) => logInfoEnd2);
            return obj;            
        }

        /// <summary>
        /// Loads the single application row matching the key. It succeeds only when the query
        /// yields exactly one row; zero or several rows raise DaoGcCommonException, so testing for
        /// existence requires catching it. Column selection and conversion follow the same
        /// exclusion rules as QueryList. In active mode the handlers are attached only when exactly
        /// one row was found.
        /// </summary>
        public DaoGcApplication ReadObject(DaoGcApplicationPrimaryKey identifier, IList<string> excludedFieldnames)
        {
			CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug((msg) => logInfoBeg2);

			string sql = string.Empty;

            DaoGcApplication obj = null;

            try
            {
                sql = string.Empty;

                var sqlElem = new SqlSelectBuilder(dbTable);

                // create a query filter by the items of a table´s primary key
                sqlElem.AddKeyBase(identifier);

                // Same column selection as in QueryList. Both lists and ConvertRecordToObject must
                // name identical columns for the row to convert.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {

                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sqlElem.AddSelectField("application_id");
                    }

                    if (!excludedFieldnames.Contains("application_name"))
                    {
                        sqlElem.AddSelectField("application_name");
                    }

                    if (!excludedFieldnames.Contains("mode"))
                    {
                        sqlElem.AddSelectField("mode");
                    }

                    if (!excludedFieldnames.Contains("sne_mode"))
                    {
                        sqlElem.AddSelectField("sne_mode");
                    }

                    if (!excludedFieldnames.Contains("active_app"))
                    {
                        sqlElem.AddSelectField("active_app");
                    }

                    if (!excludedFieldnames.Contains("active_sequence"))
                    {
                        sqlElem.AddSelectField("active_sequence");
                    }

                    if (!excludedFieldnames.Contains("paused_app"))
                    {
                        sqlElem.AddSelectField("paused_app");
                    }

                    if (!excludedFieldnames.Contains("paused_sequence"))
                    {
                        sqlElem.AddSelectField("paused_sequence");
                    }

                    if (!excludedFieldnames.Contains("ezchrom_reload"))
                    {
                        sqlElem.AddSelectField("ezchrom_reload");
                    }

                    if (!excludedFieldnames.Contains("curr_app"))
                    {
                        sqlElem.AddSelectField("curr_app");
                    }

                    if (!excludedFieldnames.Contains("curr_seq"))
                    {
                        sqlElem.AddSelectField("curr_seq");
                    }

                    if (!excludedFieldnames.Contains("curr_seq_pos"))
                    {
                        sqlElem.AddSelectField("curr_seq_pos");
                    }

                    if (!excludedFieldnames.Contains("next_app"))
                    {
                        sqlElem.AddSelectField("next_app");
                    }

                    if (!excludedFieldnames.Contains("next_seq"))
                    {
                        sqlElem.AddSelectField("next_seq");
                    }

                    if (!excludedFieldnames.Contains("next_seq_pos"))
                    {
                        sqlElem.AddSelectField("next_seq_pos");
                    }

                    if (!excludedFieldnames.Contains("int_app"))
                    {
                        sqlElem.AddSelectField("int_app");
                    }

                    if (!excludedFieldnames.Contains("int_seq"))
                    {
                        sqlElem.AddSelectField("int_seq");
                    }

                    if (!excludedFieldnames.Contains("int_seq_pos"))
                    {
                        sqlElem.AddSelectField("int_seq_pos");
                    }

                    if (!excludedFieldnames.Contains("curr_stream_id"))
                    {
                        sqlElem.AddSelectField("curr_stream_id");
                    }

                    if (!excludedFieldnames.Contains("cm_app"))
                    {
                        sqlElem.AddSelectField("cm_app");
                    }

                    if (!excludedFieldnames.Contains("curr_method_id"))
                    {
                        sqlElem.AddSelectField("curr_method_id");
                    }

                    if (!excludedFieldnames.Contains("stream_purge_clock"))
                    {
                        sqlElem.AddSelectField("stream_purge_clock");
                    }

                    if (!excludedFieldnames.Contains("waitclock"))
                    {
                        sqlElem.AddSelectField("waitclock");
                    }

                    if (!excludedFieldnames.Contains("total_cycle"))
                    {
                        sqlElem.AddSelectField("total_cycle");
                    }

                    if (!excludedFieldnames.Contains("injection_lag"))
                    {
                        sqlElem.AddSelectField("injection_lag");
                    }

                    if (!excludedFieldnames.Contains("clock_time"))
                    {
                        sqlElem.AddSelectField("clock_time");
                    }

                    if (!excludedFieldnames.Contains("curr_error"))
                    {
                        sqlElem.AddSelectField("curr_error");
                    }

                    if (!excludedFieldnames.Contains("curr_warning"))
                    {
                        sqlElem.AddSelectField("curr_warning");
                    }

                    if (!excludedFieldnames.Contains("curr_error_type"))
                    {
                        sqlElem.AddSelectField("curr_error_type");
                    }

                    if (!excludedFieldnames.Contains("manualcalrun"))
                    {
                        sqlElem.AddSelectField("manualcalrun");
                    }

                    if (!excludedFieldnames.Contains("autocal"))
                    {
                        sqlElem.AddSelectField("autocal");
                    }

                    if (!excludedFieldnames.Contains("autocal_app"))
                    {
                        sqlElem.AddSelectField("autocal_app");
                    }

                    if (!excludedFieldnames.Contains("autocal_seq"))
                    {
                        sqlElem.AddSelectField("autocal_seq");
                    }

                    if (!excludedFieldnames.Contains("max_cal_reps"))
                    {
                        sqlElem.AddSelectField("max_cal_reps");
                    }

                    if (!excludedFieldnames.Contains("autoclear"))
                    {
                        sqlElem.AddSelectField("autoclear");
                    }

                    if (!excludedFieldnames.Contains("inservice"))
                    {
                        sqlElem.AddSelectField("inservice");
                    }

                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sqlElem.AddSelectField("enable");
                    }

                    if (!excludedFieldnames.Contains("master"))
                    {
                        sqlElem.AddSelectField("master");
                    }

                    if (!excludedFieldnames.Contains("sim_clock"))
                    {
                        sqlElem.AddSelectField("sim_clock");
                    }

                    if (!excludedFieldnames.Contains("synch_sec"))
                    {
                        sqlElem.AddSelectField("synch_sec");
                    }

                    if (!excludedFieldnames.Contains("continuouscycle"))
                    {
                        sqlElem.AddSelectField("continuouscycle");
                    }

                    if (!excludedFieldnames.Contains("app_status"))
                    {
                        sqlElem.AddSelectField("app_status");
                    }

                    if (!excludedFieldnames.Contains("app_status_msg"))
                    {
                        sqlElem.AddSelectField("app_status_msg");
                    }

                    if (!excludedFieldnames.Contains("next_stream_id"))
                    {
                        sqlElem.AddSelectField("next_stream_id");
                    }

                    if (!excludedFieldnames.Contains("cal_status"))
                    {
                        sqlElem.AddSelectField("cal_status");
                    }

                    if (!excludedFieldnames.Contains("fault_do"))
                    {
                        sqlElem.AddSelectField("fault_do");
                    }

                    if (!excludedFieldnames.Contains("warning_do"))
                    {
                        sqlElem.AddSelectField("warning_do");
                    }

                    if (!excludedFieldnames.Contains("application_type"))
                    {
                        sqlElem.AddSelectField("application_type");
                    }

                    if (!excludedFieldnames.Contains("streamstep_flag"))
                    {
                        sqlElem.AddSelectField("streamstep_flag");
                    }

                    if (!excludedFieldnames.Contains("autoval_app"))
                    {
                        sqlElem.AddSelectField("autoval_app");
                    }

                    if (!excludedFieldnames.Contains("autoval_seq"))
                    {
                        sqlElem.AddSelectField("autoval_seq");
                    }

                    if (!excludedFieldnames.Contains("val_status"))
                    {
                        sqlElem.AddSelectField("val_status");
                    }

                    if (!excludedFieldnames.Contains("rem_anlzref"))
                    {
                        sqlElem.AddSelectField("rem_anlzref");
                    }

                    if (!excludedFieldnames.Contains("rem_master"))
                    {
                        sqlElem.AddSelectField("rem_master");
                    }

                    if (!excludedFieldnames.Contains("masterslave_delay"))
                    {
                        sqlElem.AddSelectField("masterslave_delay");
                    }

                    if (!excludedFieldnames.Contains("ms_waitclock"))
                    {
                        sqlElem.AddSelectField("ms_waitclock");
                    }

                    if (!excludedFieldnames.Contains("ms_calval_wait"))
                    {
                        sqlElem.AddSelectField("ms_calval_wait");
                    }

                    if (!excludedFieldnames.Contains("enabletrt"))
                    {
                        sqlElem.AddSelectField("enabletrt");
                    }

                }

                // Unlike QueryList, this method does not trace the SQL text before execution. The
                // text appears only in the error message if something fails.
                sql = sqlElem.ToString();

                // 1. suchen / searching
                DataTable table = null;

                // Same static-or-active choice as in QueryList, driven by the flag that
                // ReadActiveObject sets before delegating here.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlElem);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlElem);
                }


                // The count is traced first; the check below then requires exactly one row. With 0
                // rows, such as for an unknown key, or with 2 rows, the else branch formats
                // errNoUnicRecord2 with that count and throws.
                trace.Info((msg) => string.Format(logInfoCnt, table.Rows.Count));

                // 2. exist
                if (table.Rows.Count == 1)
                {
                    // due to the possibility of the acceptance of a null row
                    DataRow row = table.Rows[0];

                    // 3. convert / transform
                    obj = ConvertRecordToObject(row, excludedFieldnames); // transform / convert record row into the PL object


                    // Subscription happens only on a successful single-row read. On the not-found
                    // path no handlers are attached and _table keeps its previous value, even
                    // though ReadActiveObject has already set _registerEvents.
                    if (_registerEvents)
                    {
                        table.RowChanged += this.table_RowChanged;
                        table.RowDeleted += this.table_RowDeleted;

                        this._table = table;
                    }
                }
                else
                {
                    // not found
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    // This exception is raised inside the try, so the catch below catches it, logs
                    // a second error and wraps it in another DaoGcCommonException. Callers
                    // therefore see the errCommonError2 text, with this not-found error as the
                    // inner exception.
                    trace.Error((msgRetrieveError) => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                // Every read failure ends here and is rethrown. ReadObject therefore never returns
                // null: obj is returned only after a successful conversion, which always creates
                // an object.
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug((msg) => logInfoEnd2);

            // return the business object
            return obj;
        }
     
        #endregion

        #region Helper Methods


        /// <summary>
        /// Builds a DaoGcApplication from one DataRow, setting only the properties whose column is
        /// not in the exclusion list; excluded properties keep the new object's initial values. An
        /// exception from any single column read fails the whole row. It serves query results and,
        /// in active mode, the rows passed to table_RowChanged, where the stored
        /// _excludedFieldnames apply.
        /// </summary>
        DaoGcApplication ConvertRecordToObject(System.Data.DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug((msg) => logInfoBeg2);

            // Null means nothing is excluded, so all 58 columns are read. QueryList and ReadObject
            // pass their list through unchanged, and with null they have also named no column in
            // the select.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            // obj is assigned first thing inside the try, so it is non-null whenever this method
            // returns rather than throws.
            DaoGcApplication obj = null;

            try
            {
                // instance based on the po class
                obj = new DaoGcApplication();

                // The key column is the only non-string column given an explicit fallback value,
                // 0. The five string columns pass null as theirs, and all other columns call the
                // helper overloads without a fallback argument.
                if (!excludedFieldnames.Contains("application_id"))
                {
                    {
                        obj.Application_id = GetInt32FromDbField("application_id", row, (Int32)0);
                    }
                }

                if (!excludedFieldnames.Contains("application_name"))
                {
                    {
                        obj.Application_name = GetStringFromDbField("application_name", row, null);
                    }
                }

                if (!excludedFieldnames.Contains("mode"))
                {
                    {
                        // Most columns, starting with mode, are read as Int32 through the same
                        // helper.
                        obj.Mode = GetInt32FromDbField("mode", row);
                    }
                }

                if (!excludedFieldnames.Contains("sne_mode"))
                {
                    {
                        obj.Sne_mode = GetInt32FromDbField("sne_mode", row);
                    }
                }

                if (!excludedFieldnames.Contains("active_app"))
                {
                    {
                        obj.Active_app = GetInt32FromDbField("active_app", row);
                    }
                }

                if (!excludedFieldnames.Contains("active_sequence"))
                {
                    {
                        obj.Active_sequence = GetInt32FromDbField("active_sequence", row);
                    }
                }

                if (!excludedFieldnames.Contains("paused_app"))
                {
                    {
                        obj.Paused_app = GetInt32FromDbField("paused_app", row);
                    }
                }

                if (!excludedFieldnames.Contains("paused_sequence"))
                {
                    {
                        obj.Paused_sequence = GetInt32FromDbField("paused_sequence", row);
                    }
                }

                if (!excludedFieldnames.Contains("ezchrom_reload"))
                {
                    {
                        // ezchrom_reload is the only column read as DateTime.
                        obj.Ezchrom_reload = GetDateTimeFromDbField("ezchrom_reload", row);
                    }
                }

                if (!excludedFieldnames.Contains("curr_app"))
                {
                    {
                        obj.Curr_app = GetInt32FromDbField("curr_app", row);
                    }
                }

                if (!excludedFieldnames.Contains("curr_seq"))
                {
                    {
                        obj.Curr_seq = GetInt32FromDbField("curr_seq", row);
                    }
                }

                if (!excludedFieldnames.Contains("curr_seq_pos"))
                {
                    {
                        obj.Curr_seq_pos = GetInt32FromDbField("curr_seq_pos", row);
                    }
                }

                if (!excludedFieldnames.Contains("next_app"))
                {
                    {
                        obj.Next_app = GetInt32FromDbField("next_app", row);
                    }
                }

                if (!excludedFieldnames.Contains("next_seq"))
                {
                    {
                        obj.Next_seq = GetInt32FromDbField("next_seq", row);
                    }
                }

                if (!excludedFieldnames.Contains("next_seq_pos"))
                {
                    {
                        obj.Next_seq_pos = GetInt32FromDbField("next_seq_pos", row);
                    }
                }

                if (!excludedFieldnames.Contains("int_app"))
                {
                    {
                        obj.Int_app = GetInt32FromDbField("int_app", row);
                    }
                }

                if (!excludedFieldnames.Contains("int_seq"))
                {
                    {
                        obj.Int_seq = GetInt32FromDbField("int_seq", row);
                    }
                }

                if (!excludedFieldnames.Contains("int_seq_pos"))
                {
                    {
                        obj.Int_seq_pos = GetInt32FromDbField("int_seq_pos", row);
                    }
                }

                if (!excludedFieldnames.Contains("curr_stream_id"))
                {
                    {
                        obj.Curr_stream_id = GetInt32FromDbField("curr_stream_id", row);
                    }
                }

                if (!excludedFieldnames.Contains("cm_app"))
                {
                    {
                        obj.Cm_app = GetInt32FromDbField("cm_app", row);
                    }
                }

                if (!excludedFieldnames.Contains("curr_method_id"))
                {
                    {
                        obj.Curr_method_id = GetInt32FromDbField("curr_method_id", row);
                    }
                }

                if (!excludedFieldnames.Contains("stream_purge_clock"))
                {
                    {
                        // stream_purge_clock, waitclock, total_cycle, injection_lag and clock_time
                        // are the five columns read as Double.
                        obj.Stream_purge_clock = GetDoubleFromDbField("stream_purge_clock", row);
                    }
                }

                if (!excludedFieldnames.Contains("waitclock"))
                {
                    {
                        obj.Waitclock = GetDoubleFromDbField("waitclock", row);
                    }
                }

                if (!excludedFieldnames.Contains("total_cycle"))
                {
                    {
                        obj.Total_cycle = GetDoubleFromDbField("total_cycle", row);
                    }
                }

                if (!excludedFieldnames.Contains("injection_lag"))
                {
                    {
                        obj.Injection_lag = GetDoubleFromDbField("injection_lag", row);
                    }
                }

                if (!excludedFieldnames.Contains("clock_time"))
                {
                    {
                        obj.Clock_time = GetDoubleFromDbField("clock_time", row);
                    }
                }

                if (!excludedFieldnames.Contains("curr_error"))
                {
                    {
                        obj.Curr_error = GetInt32FromDbField("curr_error", row);
                    }
                }

                if (!excludedFieldnames.Contains("curr_warning"))
                {
                    {
                        obj.Curr_warning = GetInt32FromDbField("curr_warning", row);
                    }
                }

                if (!excludedFieldnames.Contains("curr_error_type"))
                {
                    {
                        obj.Curr_error_type = GetStringFromDbField("curr_error_type", row, null);
                    }
                }

                if (!excludedFieldnames.Contains("manualcalrun"))
                {
                    {
                        // Nine columns go through GetBooleanFromDbField: manualcalrun, autocal,
                        // autoclear, inservice, enable, sim_clock, continuouscycle,
                        // streamstep_flag and enabletrt.
                        obj.Manualcalrun = GetBooleanFromDbField("manualcalrun", row);
                    }
                }

                if (!excludedFieldnames.Contains("autocal"))
                {
                    {
                        obj.Autocal = GetBooleanFromDbField("autocal", row);
                    }
                }

                if (!excludedFieldnames.Contains("autocal_app"))
                {
                    {
                        obj.Autocal_app = GetInt32FromDbField("autocal_app", row);
                    }
                }

                if (!excludedFieldnames.Contains("autocal_seq"))
                {
                    {
                        obj.Autocal_seq = GetInt32FromDbField("autocal_seq", row);
                    }
                }

                if (!excludedFieldnames.Contains("max_cal_reps"))
                {
                    {
                        obj.Max_cal_reps = GetInt32FromDbField("max_cal_reps", row);
                    }
                }

                if (!excludedFieldnames.Contains("autoclear"))
                {
                    {
                        obj.Autoclear = GetBooleanFromDbField("autoclear", row);
                    }
                }

                if (!excludedFieldnames.Contains("inservice"))
                {
                    {
                        obj.Inservice = GetBooleanFromDbField("inservice", row);
                    }
                }

                if (!excludedFieldnames.Contains("enable"))
                {
                    {
                        obj.Enable = GetBooleanFromDbField("enable", row);
                    }
                }

                if (!excludedFieldnames.Contains("master"))
                {
                    {
                        // master is read as Int32, not Boolean, unlike the flag columns around it.
                        // The update and insert builders receive it as that same integer property.
                        obj.Master = GetInt32FromDbField("master", row);
                    }
                }

                if (!excludedFieldnames.Contains("sim_clock"))
                {
                    {
                        obj.Sim_clock = GetBooleanFromDbField("sim_clock", row);
                    }
                }

                if (!excludedFieldnames.Contains("synch_sec"))
                {
                    {
                        obj.Synch_sec = GetInt32FromDbField("synch_sec", row);
                    }
                }

                if (!excludedFieldnames.Contains("continuouscycle"))
                {
                    {
                        obj.Continuouscycle = GetBooleanFromDbField("continuouscycle", row);
                    }
                }

                if (!excludedFieldnames.Contains("app_status"))
                {
                    {
                        obj.App_status = GetInt32FromDbField("app_status", row);
                    }
                }

                if (!excludedFieldnames.Contains("app_status_msg"))
                {
                    {
                        obj.App_status_msg = GetStringFromDbField("app_status_msg", row, null);
                    }
                }

                if (!excludedFieldnames.Contains("next_stream_id"))
                {
                    {
                        obj.Next_stream_id = GetInt32FromDbField("next_stream_id", row);
                    }
                }

                if (!excludedFieldnames.Contains("cal_status"))
                {
                    {
                        obj.Cal_status = GetInt32FromDbField("cal_status", row);
                    }
                }

                if (!excludedFieldnames.Contains("fault_do"))
                {
                    {
                        obj.Fault_do = GetStringFromDbField("fault_do", row, null);
                    }
                }

                if (!excludedFieldnames.Contains("warning_do"))
                {
                    {
                        obj.Warning_do = GetStringFromDbField("warning_do", row, null);
                    }
                }

                if (!excludedFieldnames.Contains("application_type"))
                {
                    {
                        obj.Application_type = GetInt32FromDbField("application_type", row);
                    }
                }

                if (!excludedFieldnames.Contains("streamstep_flag"))
                {
                    {
                        obj.Streamstep_flag = GetBooleanFromDbField("streamstep_flag", row);
                    }
                }

                if (!excludedFieldnames.Contains("autoval_app"))
                {
                    {
                        obj.Autoval_app = GetInt32FromDbField("autoval_app", row);
                    }
                }

                if (!excludedFieldnames.Contains("autoval_seq"))
                {
                    {
                        obj.Autoval_seq = GetInt32FromDbField("autoval_seq", row);
                    }
                }

                if (!excludedFieldnames.Contains("val_status"))
                {
                    {
                        obj.Val_status = GetInt32FromDbField("val_status", row);
                    }
                }

                if (!excludedFieldnames.Contains("rem_anlzref"))
                {
                    {
                        obj.Rem_anlzref = GetInt32FromDbField("rem_anlzref", row);
                    }
                }

                if (!excludedFieldnames.Contains("rem_master"))
                {
                    {
                        obj.Rem_master = GetInt32FromDbField("rem_master", row);
                    }
                }

                if (!excludedFieldnames.Contains("masterslave_delay"))
                {
                    {
                        obj.Masterslave_delay = GetInt32FromDbField("masterslave_delay", row);
                    }
                }

                if (!excludedFieldnames.Contains("ms_waitclock"))
                {
                    {
                        obj.Ms_waitclock = GetInt32FromDbField("ms_waitclock", row);
                    }
                }

                if (!excludedFieldnames.Contains("ms_calval_wait"))
                {
                    {
                        obj.Ms_calval_wait = GetInt32FromDbField("ms_calval_wait", row);
                    }
                }

                if (!excludedFieldnames.Contains("enabletrt"))
                {
                    {
                        obj.Enabletrt = GetBooleanFromDbField("enabletrt", row);
                    }
                }

            }
            catch (Exception e)
            {
                // No SQL exists at this level, so "n.a." fills the SQL slot of the message. The
                // error is logged here and then wrapped. QueryList catches the wrapped exception
                // per row and warns again, while ReadObject wraps it once more.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                trace.Error((msg) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug((msg) => logInfoEnd2);
            return obj;
        }

        #endregion

        #region Addition Methods
        /// <summary>
        /// Writes the object's used fields to its row in one statement built by SqlUpdateBuilder.
        /// Only columns for which obj.IsFieldUsed is true are sent, so an unmarked property keeps
        /// its stored value even if the object holds a different one. Returns true once
        /// ExecuteNonQuery returns, and otherwise throws DaoGcCommonException. The affected-row
        /// count is not checked, so an update matching no row still returns true.
        /// </summary>
        public bool UpdateObject(DaoGcApplication obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug((msg) => logInfoBeg2);
            // The object's ToString output is traced as the input of this write.
            trace.Debug(input => obj.ToString());

            bool updated = false;

			string sql = string.Empty;

            try
            {

                // A fresh builder is created on every call; the accessor keeps no statement state
                // between writes.
                var sqlElem = new SqlUpdateBuilder(dbTable);

                // application_id is the only column added with the extra true argument. It is also
                // the column DeleteObject filters on and the row-delete handler restores.
                // InsertObject passes it without that flag.
                if (obj.IsFieldUsed("application_id"))
                {
                    sqlElem.AddValueField("application_id", obj.Application_id, true);
                }

                if (obj.IsFieldUsed("application_name"))
                {
                    sqlElem.AddValueField("application_name", obj.Application_name);
                }

                if (obj.IsFieldUsed("mode"))
                {
                    sqlElem.AddValueField("mode", obj.Mode);
                }

                if (obj.IsFieldUsed("sne_mode"))
                {
                    sqlElem.AddValueField("sne_mode", obj.Sne_mode);
                }

                if (obj.IsFieldUsed("active_app"))
                {
                    sqlElem.AddValueField("active_app", obj.Active_app);
                }

                if (obj.IsFieldUsed("active_sequence"))
                {
                    sqlElem.AddValueField("active_sequence", obj.Active_sequence);
                }

                if (obj.IsFieldUsed("paused_app"))
                {
                    sqlElem.AddValueField("paused_app", obj.Paused_app);
                }

                if (obj.IsFieldUsed("paused_sequence"))
                {
                    sqlElem.AddValueField("paused_sequence", obj.Paused_sequence);
                }

                if (obj.IsFieldUsed("ezchrom_reload"))
                {
                    sqlElem.AddValueField("ezchrom_reload", obj.Ezchrom_reload);
                }

                if (obj.IsFieldUsed("curr_app"))
                {
                    sqlElem.AddValueField("curr_app", obj.Curr_app);
                }

                if (obj.IsFieldUsed("curr_seq"))
                {
                    sqlElem.AddValueField("curr_seq", obj.Curr_seq);
                }

                if (obj.IsFieldUsed("curr_seq_pos"))
                {
                    sqlElem.AddValueField("curr_seq_pos", obj.Curr_seq_pos);
                }

                if (obj.IsFieldUsed("next_app"))
                {
                    sqlElem.AddValueField("next_app", obj.Next_app);
                }

                if (obj.IsFieldUsed("next_seq"))
                {
                    sqlElem.AddValueField("next_seq", obj.Next_seq);
                }

                if (obj.IsFieldUsed("next_seq_pos"))
                {
                    sqlElem.AddValueField("next_seq_pos", obj.Next_seq_pos);
                }

                if (obj.IsFieldUsed("int_app"))
                {
                    sqlElem.AddValueField("int_app", obj.Int_app);
                }

                if (obj.IsFieldUsed("int_seq"))
                {
                    sqlElem.AddValueField("int_seq", obj.Int_seq);
                }

                if (obj.IsFieldUsed("int_seq_pos"))
                {
                    sqlElem.AddValueField("int_seq_pos", obj.Int_seq_pos);
                }

                if (obj.IsFieldUsed("curr_stream_id"))
                {
                    sqlElem.AddValueField("curr_stream_id", obj.Curr_stream_id);
                }

                if (obj.IsFieldUsed("cm_app"))
                {
                    sqlElem.AddValueField("cm_app", obj.Cm_app);
                }

                if (obj.IsFieldUsed("curr_method_id"))
                {
                    sqlElem.AddValueField("curr_method_id", obj.Curr_method_id);
                }

                if (obj.IsFieldUsed("stream_purge_clock"))
                {
                    sqlElem.AddValueField("stream_purge_clock", obj.Stream_purge_clock);
                }

                if (obj.IsFieldUsed("waitclock"))
                {
                    sqlElem.AddValueField("waitclock", obj.Waitclock);
                }

                if (obj.IsFieldUsed("total_cycle"))
                {
                    sqlElem.AddValueField("total_cycle", obj.Total_cycle);
                }

                if (obj.IsFieldUsed("injection_lag"))
                {
                    sqlElem.AddValueField("injection_lag", obj.Injection_lag);
                }

                if (obj.IsFieldUsed("clock_time"))
                {
                    sqlElem.AddValueField("clock_time", obj.Clock_time);
                }

                if (obj.IsFieldUsed("curr_error"))
                {
                    sqlElem.AddValueField("curr_error", obj.Curr_error);
                }

                if (obj.IsFieldUsed("curr_warning"))
                {
                    sqlElem.AddValueField("curr_warning", obj.Curr_warning);
                }

                if (obj.IsFieldUsed("curr_error_type"))
                {
                    sqlElem.AddValueField("curr_error_type", obj.Curr_error_type);
                }

                if (obj.IsFieldUsed("manualcalrun"))
                {
                    sqlElem.AddValueField("manualcalrun", obj.Manualcalrun);
                }

                if (obj.IsFieldUsed("autocal"))
                {
                    sqlElem.AddValueField("autocal", obj.Autocal);
                }

                if (obj.IsFieldUsed("autocal_app"))
                {
                    sqlElem.AddValueField("autocal_app", obj.Autocal_app);
                }

                if (obj.IsFieldUsed("autocal_seq"))
                {
                    sqlElem.AddValueField("autocal_seq", obj.Autocal_seq);
                }

                if (obj.IsFieldUsed("max_cal_reps"))
                {
                    sqlElem.AddValueField("max_cal_reps", obj.Max_cal_reps);
                }

                if (obj.IsFieldUsed("autoclear"))
                {
                    sqlElem.AddValueField("autoclear", obj.Autoclear);
                }

                if (obj.IsFieldUsed("inservice"))
                {
                    sqlElem.AddValueField("inservice", obj.Inservice);
                }

                if (obj.IsFieldUsed("enable"))
                {
                    sqlElem.AddValueField("enable", obj.Enable);
                }

                if (obj.IsFieldUsed("master"))
                {
                    sqlElem.AddValueField("master", obj.Master);
                }

                if (obj.IsFieldUsed("sim_clock"))
                {
                    sqlElem.AddValueField("sim_clock", obj.Sim_clock);
                }

                if (obj.IsFieldUsed("synch_sec"))
                {
                    sqlElem.AddValueField("synch_sec", obj.Synch_sec);
                }

                if (obj.IsFieldUsed("continuouscycle"))
                {
                    sqlElem.AddValueField("continuouscycle", obj.Continuouscycle);
                }

                if (obj.IsFieldUsed("app_status"))
                {
                    sqlElem.AddValueField("app_status", obj.App_status);
                }

                if (obj.IsFieldUsed("app_status_msg"))
                {
                    sqlElem.AddValueField("app_status_msg", obj.App_status_msg);
                }

                if (obj.IsFieldUsed("next_stream_id"))
                {
                    sqlElem.AddValueField("next_stream_id", obj.Next_stream_id);
                }

                if (obj.IsFieldUsed("cal_status"))
                {
                    sqlElem.AddValueField("cal_status", obj.Cal_status);
                }

                if (obj.IsFieldUsed("fault_do"))
                {
                    sqlElem.AddValueField("fault_do", obj.Fault_do);
                }

                if (obj.IsFieldUsed("warning_do"))
                {
                    sqlElem.AddValueField("warning_do", obj.Warning_do);
                }

                if (obj.IsFieldUsed("application_type"))
                {
                    sqlElem.AddValueField("application_type", obj.Application_type);
                }

                if (obj.IsFieldUsed("streamstep_flag"))
                {
                    sqlElem.AddValueField("streamstep_flag", obj.Streamstep_flag);
                }

                if (obj.IsFieldUsed("autoval_app"))
                {
                    sqlElem.AddValueField("autoval_app", obj.Autoval_app);
                }

                if (obj.IsFieldUsed("autoval_seq"))
                {
                    sqlElem.AddValueField("autoval_seq", obj.Autoval_seq);
                }

                if (obj.IsFieldUsed("val_status"))
                {
                    sqlElem.AddValueField("val_status", obj.Val_status);
                }

                if (obj.IsFieldUsed("rem_anlzref"))
                {
                    sqlElem.AddValueField("rem_anlzref", obj.Rem_anlzref);
                }

                if (obj.IsFieldUsed("rem_master"))
                {
                    sqlElem.AddValueField("rem_master", obj.Rem_master);
                }

                if (obj.IsFieldUsed("masterslave_delay"))
                {
                    sqlElem.AddValueField("masterslave_delay", obj.Masterslave_delay);
                }

                if (obj.IsFieldUsed("ms_waitclock"))
                {
                    sqlElem.AddValueField("ms_waitclock", obj.Ms_waitclock);
                }

                if (obj.IsFieldUsed("ms_calval_wait"))
                {
                    sqlElem.AddValueField("ms_calval_wait", obj.Ms_calval_wait);
                }

                if (obj.IsFieldUsed("enabletrt"))
                {
                    sqlElem.AddValueField("enabletrt", obj.Enabletrt);
                }

                // The text is taken before execution, so the catch can report the exact statement
                // that failed.
                sql = sqlElem.ToString();

                trace.Debug((msg) => string.Format(logInfoSql, sql));

                // The return value of ExecuteNonQuery is discarded; success here only means the
                // call did not throw.
                connection.ExecuteNonQuery(sqlElem);

                updated = true;
            }
            catch (Exception e)
            {
                // The throw below follows immediately, so a failure reaches the caller only as an
                // exception, never as a false result.
                updated = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug((msg) => logInfoEnd2);
            return updated;
        }


        /// <summary>
        /// Builds one insert statement with SqlInsertBuilder from the columns obj.IsFieldUsed
        /// reports. application_id is included only when it is marked used, so whether the key is
        /// supplied depends on how the object was filled. Returns true once ExecuteNonQuery
        /// returns. Any exception from building or executing the statement is logged and wrapped in
        /// DaoGcCommonException.
        /// </summary>
        public bool InsertObject(DaoGcApplication obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug((msg) => logInfoBeg2);
            // The object's ToString output is traced as the input of this insert.
            trace.Debug(input => obj.ToString());

            bool inserted = false;

			string sql = string.Empty;

            try
            {

                var sqlElem = new SqlInsertBuilder(dbTable);

                if (obj.IsFieldUsed("application_id"))
                {
                    // Here the key is added like any other value column, without the extra flag
                    // UpdateObject passes.
                    sqlElem.AddValueField("application_id", obj.Application_id);
                }

                if (obj.IsFieldUsed("application_name"))
                {
                    sqlElem.AddValueField("application_name", obj.Application_name);
                }

                if (obj.IsFieldUsed("mode"))
                {
                    sqlElem.AddValueField("mode", obj.Mode);
                }

                if (obj.IsFieldUsed("sne_mode"))
                {
                    sqlElem.AddValueField("sne_mode", obj.Sne_mode);
                }

                if (obj.IsFieldUsed("active_app"))
                {
                    sqlElem.AddValueField("active_app", obj.Active_app);
                }

                if (obj.IsFieldUsed("active_sequence"))
                {
                    sqlElem.AddValueField("active_sequence", obj.Active_sequence);
                }

                if (obj.IsFieldUsed("paused_app"))
                {
                    sqlElem.AddValueField("paused_app", obj.Paused_app);
                }

                if (obj.IsFieldUsed("paused_sequence"))
                {
                    sqlElem.AddValueField("paused_sequence", obj.Paused_sequence);
                }

                if (obj.IsFieldUsed("ezchrom_reload"))
                {
                    sqlElem.AddValueField("ezchrom_reload", obj.Ezchrom_reload);
                }

                if (obj.IsFieldUsed("curr_app"))
                {
                    sqlElem.AddValueField("curr_app", obj.Curr_app);
                }

                if (obj.IsFieldUsed("curr_seq"))
                {
                    sqlElem.AddValueField("curr_seq", obj.Curr_seq);
                }

                if (obj.IsFieldUsed("curr_seq_pos"))
                {
                    sqlElem.AddValueField("curr_seq_pos", obj.Curr_seq_pos);
                }

                if (obj.IsFieldUsed("next_app"))
                {
                    sqlElem.AddValueField("next_app", obj.Next_app);
                }

                if (obj.IsFieldUsed("next_seq"))
                {
                    sqlElem.AddValueField("next_seq", obj.Next_seq);
                }

                if (obj.IsFieldUsed("next_seq_pos"))
                {
                    sqlElem.AddValueField("next_seq_pos", obj.Next_seq_pos);
                }

                if (obj.IsFieldUsed("int_app"))
                {
                    sqlElem.AddValueField("int_app", obj.Int_app);
                }

                if (obj.IsFieldUsed("int_seq"))
                {
                    sqlElem.AddValueField("int_seq", obj.Int_seq);
                }

                if (obj.IsFieldUsed("int_seq_pos"))
                {
                    sqlElem.AddValueField("int_seq_pos", obj.Int_seq_pos);
                }

                if (obj.IsFieldUsed("curr_stream_id"))
                {
                    sqlElem.AddValueField("curr_stream_id", obj.Curr_stream_id);
                }

                if (obj.IsFieldUsed("cm_app"))
                {
                    sqlElem.AddValueField("cm_app", obj.Cm_app);
                }

                if (obj.IsFieldUsed("curr_method_id"))
                {
                    sqlElem.AddValueField("curr_method_id", obj.Curr_method_id);
                }

                if (obj.IsFieldUsed("stream_purge_clock"))
                {
                    sqlElem.AddValueField("stream_purge_clock", obj.Stream_purge_clock);
                }

                if (obj.IsFieldUsed("waitclock"))
                {
                    sqlElem.AddValueField("waitclock", obj.Waitclock);
                }

                if (obj.IsFieldUsed("total_cycle"))
                {
                    sqlElem.AddValueField("total_cycle", obj.Total_cycle);
                }

                if (obj.IsFieldUsed("injection_lag"))
                {
                    sqlElem.AddValueField("injection_lag", obj.Injection_lag);
                }

                if (obj.IsFieldUsed("clock_time"))
                {
                    sqlElem.AddValueField("clock_time", obj.Clock_time);
                }

                if (obj.IsFieldUsed("curr_error"))
                {
                    sqlElem.AddValueField("curr_error", obj.Curr_error);
                }

                if (obj.IsFieldUsed("curr_warning"))
                {
                    sqlElem.AddValueField("curr_warning", obj.Curr_warning);
                }

                if (obj.IsFieldUsed("curr_error_type"))
                {
                    sqlElem.AddValueField("curr_error_type", obj.Curr_error_type);
                }

                if (obj.IsFieldUsed("manualcalrun"))
                {
                    sqlElem.AddValueField("manualcalrun", obj.Manualcalrun);
                }

                if (obj.IsFieldUsed("autocal"))
                {
                    sqlElem.AddValueField("autocal", obj.Autocal);
                }

                if (obj.IsFieldUsed("autocal_app"))
                {
                    sqlElem.AddValueField("autocal_app", obj.Autocal_app);
                }

                if (obj.IsFieldUsed("autocal_seq"))
                {
                    sqlElem.AddValueField("autocal_seq", obj.Autocal_seq);
                }

                if (obj.IsFieldUsed("max_cal_reps"))
                {
                    sqlElem.AddValueField("max_cal_reps", obj.Max_cal_reps);
                }

                if (obj.IsFieldUsed("autoclear"))
                {
                    sqlElem.AddValueField("autoclear", obj.Autoclear);
                }

                if (obj.IsFieldUsed("inservice"))
                {
                    sqlElem.AddValueField("inservice", obj.Inservice);
                }

                if (obj.IsFieldUsed("enable"))
                {
                    sqlElem.AddValueField("enable", obj.Enable);
                }

                if (obj.IsFieldUsed("master"))
                {
                    sqlElem.AddValueField("master", obj.Master);
                }

                if (obj.IsFieldUsed("sim_clock"))
                {
                    sqlElem.AddValueField("sim_clock", obj.Sim_clock);
                }

                if (obj.IsFieldUsed("synch_sec"))
                {
                    sqlElem.AddValueField("synch_sec", obj.Synch_sec);
                }

                if (obj.IsFieldUsed("continuouscycle"))
                {
                    sqlElem.AddValueField("continuouscycle", obj.Continuouscycle);
                }

                if (obj.IsFieldUsed("app_status"))
                {
                    sqlElem.AddValueField("app_status", obj.App_status);
                }

                if (obj.IsFieldUsed("app_status_msg"))
                {
                    sqlElem.AddValueField("app_status_msg", obj.App_status_msg);
                }

                if (obj.IsFieldUsed("next_stream_id"))
                {
                    sqlElem.AddValueField("next_stream_id", obj.Next_stream_id);
                }

                if (obj.IsFieldUsed("cal_status"))
                {
                    sqlElem.AddValueField("cal_status", obj.Cal_status);
                }

                if (obj.IsFieldUsed("fault_do"))
                {
                    sqlElem.AddValueField("fault_do", obj.Fault_do);
                }

                if (obj.IsFieldUsed("warning_do"))
                {
                    sqlElem.AddValueField("warning_do", obj.Warning_do);
                }

                if (obj.IsFieldUsed("application_type"))
                {
                    sqlElem.AddValueField("application_type", obj.Application_type);
                }

                if (obj.IsFieldUsed("streamstep_flag"))
                {
                    sqlElem.AddValueField("streamstep_flag", obj.Streamstep_flag);
                }

                if (obj.IsFieldUsed("autoval_app"))
                {
                    sqlElem.AddValueField("autoval_app", obj.Autoval_app);
                }

                if (obj.IsFieldUsed("autoval_seq"))
                {
                    sqlElem.AddValueField("autoval_seq", obj.Autoval_seq);
                }

                if (obj.IsFieldUsed("val_status"))
                {
                    sqlElem.AddValueField("val_status", obj.Val_status);
                }

                if (obj.IsFieldUsed("rem_anlzref"))
                {
                    sqlElem.AddValueField("rem_anlzref", obj.Rem_anlzref);
                }

                if (obj.IsFieldUsed("rem_master"))
                {
                    sqlElem.AddValueField("rem_master", obj.Rem_master);
                }

                if (obj.IsFieldUsed("masterslave_delay"))
                {
                    sqlElem.AddValueField("masterslave_delay", obj.Masterslave_delay);
                }

                if (obj.IsFieldUsed("ms_waitclock"))
                {
                    sqlElem.AddValueField("ms_waitclock", obj.Ms_waitclock);
                }

                if (obj.IsFieldUsed("ms_calval_wait"))
                {
                    sqlElem.AddValueField("ms_calval_wait", obj.Ms_calval_wait);
                }

                if (obj.IsFieldUsed("enabletrt"))
                {
                    sqlElem.AddValueField("enabletrt", obj.Enabletrt);
                }

                sql = sqlElem.ToString();

                trace.Debug((msg) => string.Format(logInfoSql, sql));

                // As in UpdateObject, only the absence of an exception is checked.
                connection.ExecuteNonQuery(sqlElem);

                inserted = true;
            }
            catch (Exception e)
            {
                inserted = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug((msg) => logInfoEnd2);
            return inserted;
        }

        /// <summary>
        /// Deletes the rows whose application_id equals obj.Application_id. Every other property is
        /// ignored and IsFieldUsed is not consulted, so an object from CreateObject with only the
        /// key set is enough. A key matching no row still returns true, because the affected-row
        /// count is not checked. Failures are wrapped in DaoGcCommonException like the other
        /// writes.
        /// </summary>
        public bool DeleteObject(DaoGcApplication obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug((msg) => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool deleted = false;

            var sql = "";

            try
            {

                // SqlDeleteBuilder resolves through the using alias at the top to the DbAccess
                // type of that name.
                var sqlElem = new SqlDeleteBuilder(dbTable);
                // The key is the only argument added, so the statement targets just the rows with
                // that id.
                sqlElem.AddValueArgument("application_id", obj.Application_id);
                sql = sqlElem.ToString();


                trace.Debug((msg) => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlElem);

                deleted = true;
            }
            catch (Exception e)
            {
                deleted = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug((msg) => logInfoEnd2);

            return deleted;
        }

        /// <summary>
        /// Returns a new, unfilled DaoGcApplication without touching the database. Nothing is
        /// stored until it is passed to InsertObject or UpdateObject.
        /// </summary>
        public DaoGcApplication CreateObject()
        {
            // create an empty object
            var obj = new DaoGcApplication();

            return obj;
        }        

        #endregion

        #region Active Dao

        /// <summary>
        /// Runs ReadObject once in active mode: the fetched table is kept and its later row changes
        /// are reported through DaoUpdateEvent. An instance supports only one active query,
        /// enforced by the exception below. ReadActiveObject and QueryActiveList share the same
        /// flag, so calling either one after the other also throws.
        /// </summary>
        public DaoGcApplication ReadActiveObject(DaoGcApplicationPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // The flag is set before the read and never reset. If ReadObject then throws, for
            // example because the key matches no row, this instance can no longer start an active
            // query.
            _registerEvents = true;            
            // The exclusion list is kept so that rows converted later in table_RowChanged carry
            // the same columns as the initial result.
            _excludedFieldnames = excludedFieldnames;

            return this.ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Active counterpart of QueryList: after this call the kept table reports row updates,
        /// inserts and deletions through DaoUpdateEvent. It follows the same one-active-query rule
        /// as ReadActiveObject, and the flag stays set even if the query fails.
        /// </summary>
        public IList<DaoGcApplication> QueryActiveList(DaoGcApplicationPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // The exclusion list is stored before the query runs, so handlers fired afterwards
            // convert with it.
            _excludedFieldnames = excludedFieldnames;

            return this.QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Handles RowChanged on the kept table. Modified rows are converted and announced as
        /// Update, and Added rows as Insert. Any other state, such as an Unchanged row after
        /// AcceptChanges, raises nothing. The conversion has no catch of its own here, so a
        /// DaoGcCommonException from ConvertRecordToObject propagates to the code that changed the
        /// table.
        /// </summary>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // The row state alone separates update from insert notifications. Both branches
            // convert with the list stored by the active call, not with the list of any later
            // query.
            if ((row != null) && (row.RowState == DataRowState.Modified))
            {
                var element = ConvertRecordToObject(row, _excludedFieldnames);
                // The backing delegate is invoked directly after a null check. With no subscriber,
                // the converted object is simply dropped.
                if (_daoUpdateEvent != null)
                {
                    _daoUpdateEvent(this, new GenericEventArgs<DaoGcApplication>(element, ActiveDataNotificationType.Update));            
                }                
            }
            else if ((row != null) && (row.RowState == DataRowState.Added))
            {
                var element = ConvertRecordToObject(row, _excludedFieldnames);

                if (_daoUpdateEvent != null)
                {                    
                    _daoUpdateEvent(this, new GenericEventArgs<DaoGcApplication>(element, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Handles RowDeleted and reports a Delete notification that carries only the key of the
        /// removed row. ADO.NET no longer exposes the current values of a deleted DataRow, so the
        /// full conversion used for updates cannot be applied here.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if ((row != null) && (row.RowState == DataRowState.Deleted))
            {
                // The helper reads the row's original version, which still holds application_id
                // after the deletion.
                var element = DaoGcApplicationAccessor.mapOriginalPrimaryKeyToDao(row);

                if (_daoUpdateEvent != null)
                {
                    _daoUpdateEvent(this, new GenericEventArgs<DaoGcApplication>(element, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Returns a DaoGcApplication whose only property set is Application_id, read through
        /// DataConversionHelper from the row's original version. All other properties keep their
        /// defaults, so Delete subscribers must identify the row by the id alone.
        /// </summary>
        static DaoGcApplication mapOriginalPrimaryKeyToDao(System.Data.DataRow row)
        {
            var daoObj = new DaoGcApplication
			{
			    Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row)
		    };

            return daoObj;
        }


        /// <summary>
        /// Backing delegate for DaoUpdateEvent. It is null until a handler is added, which is why
        /// both row handlers test it before invoking.
        /// </summary>
        EventHandler<GenericEventArgs<DaoGcApplication>> _daoUpdateEvent;
        /// <summary>
        /// The explicit add and remove accessors only combine handlers into, or remove them from,
        /// _daoUpdateEvent. A handler added after the active query still receives every
        /// notification raised from then on.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcApplication>> DaoUpdateEvent
        {
            add {  _daoUpdateEvent += value; }
            remove { _daoUpdateEvent -= value; }
        }
        #endregion


        #region Argument Removal
        /// <summary>
        /// The one-argument overloads below each pass the shared empty list, meaning no column is
        /// excluded and no explicit select list is built.
        /// </summary>
        public IList<DaoGcApplication> QueryActiveList(DaoGcApplicationPrimaryKey identifier)
        {
            return this.QueryActiveList(identifier, emptyList);
        }

        public DaoGcApplication ReadActiveObject(DaoGcApplicationPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Like the two-argument forms, these use a static or an active table depending on
        /// _registerEvents. After an active call on this instance they also attach handlers and
        /// replace _table.
        /// </summary>
        public IList<DaoGcApplication> QueryList(DaoGcApplicationPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }

        public DaoGcApplication ReadObject(DaoGcApplicationPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }
        #endregion

        /// <summary>
        /// Detaches both row handlers before disposing the kept table, so the accessor stops
        /// receiving its events, then clears _table so that a second Dispose does nothing.
        /// _registerEvents stays set, so the instance still refuses a new active query afterwards.
        /// With only static queries run, _table is null and the method has no effect.
        /// </summary>
        public override void Dispose()
        {
            if (this._table != null)
            {
                this._table.RowChanged -= this.table_RowChanged;
                this._table.RowDeleted -= this.table_RowDeleted;
                this._table.Dispose();
                this._table = null;
            }
        }
    }
}

#pragma warning restore
