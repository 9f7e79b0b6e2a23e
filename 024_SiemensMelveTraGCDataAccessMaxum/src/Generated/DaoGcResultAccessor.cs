/*
 * Maps rows of the "result" database table to DaoGcResult objects and back, building SELECT,
 * UPDATE, INSERT and DELETE statements column by column through the Sql*Builder classes and
 * running them on the inherited connection. Reads come in a static form and an active form: the
 * active form sets _registerEvents before delegating to the same read method, which then asks for
 * an active table and subscribes RowChanged and RowDeleted handlers to it. Those handlers turn
 * later row changes into DaoUpdateEvent notifications, converting rows with the exclusion list
 * saved by the active call. Each accessor instance supports one active query, and Dispose detaches
 * the handlers from the table that query kept.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Covers 32 columns, three of which (application_id, stream_id, result_index) act as the row
    /// key: they get a 0 argument on read, are flagged true on update, and are the only columns
    /// used by DeleteObject and by the delete notification.
    /// </summary>
    class DaoGcResultAccessor : DBAccessBase, ITableAccessorEx<DaoGcResult, DaoGcResultPrimaryKey>
    {
        /// <summary>
        /// Table name given to every builder in this class.
        /// </summary>
        const string dbTable = "result";
        /// <summary>
        /// One shared, static list that stands for "nothing excluded"; it is passed by the
        /// overloads without an exclusion list and substituted for null in ConvertRecordToObject,
        /// and nothing in this class adds to it.
        /// </summary>
        static List<string> emptyList = new List<string>();
        Logging log = Logging.GetInstance();
        /// <summary>
        /// Exclusion list remembered by the last active query so the row event handlers convert
        /// rows with the same columns that query loaded; it may be null if the caller passed null.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Table kept from a successful active read; Dispose uses it to unhook the handlers and
        /// release it.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Set to true by the first active query and not set back to false anywhere in this class,
        /// so it both selects the active table path in the read methods and blocks a second active
        /// query.
        /// </summary>
        private bool _registerEvents;

        #region ITableAccessor implementation
        /// <summary>
        /// Returns one DaoGcResult per row matching the key, without failing the whole query when a
        /// single row cannot be converted: such rows are still added, marked invalid, so the list
        /// length always equals the row count on success.
        /// </summary>
        public IList<DaoGcResult> QueryList(DaoGcResultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            IList<DaoGcResult> resultList = new List<DaoGcResult>();
            int i = 0;
            string sql = string.Empty;
            try
            {
                // The builder is filtered by the key object and, when exclusions are given, by an
                // explicit column list.
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
                selectBuilder.AddKeyBase(identifier);
                // With a null or empty list no explicit select fields are added, leaving the
                // column choice to the builder's default; otherwise each of the 32 columns not in
                // the list is added, so excluding only "pgmval" selects the other 31.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id")) { selectBuilder.AddSelectField("application_id"); }
                    if (!excludedFieldnames.Contains("stream_id")) { selectBuilder.AddSelectField("stream_id"); }
                    if (!excludedFieldnames.Contains("result_index")) { selectBuilder.AddSelectField("result_index"); }
                    if (!excludedFieldnames.Contains("peakid")) { selectBuilder.AddSelectField("peakid"); }
                    if (!excludedFieldnames.Contains("result_type")) { selectBuilder.AddSelectField("result_type"); }
                    if (!excludedFieldnames.Contains("status")) { selectBuilder.AddSelectField("status"); }
                    if (!excludedFieldnames.Contains("method_id")) { selectBuilder.AddSelectField("method_id"); }
                    if (!excludedFieldnames.Contains("channel")) { selectBuilder.AddSelectField("channel"); }
                    if (!excludedFieldnames.Contains("program_id")) { selectBuilder.AddSelectField("program_id"); }
                    if (!excludedFieldnames.Contains("result_name")) { selectBuilder.AddSelectField("result_name"); }
                    if (!excludedFieldnames.Contains("value_units")) { selectBuilder.AddSelectField("value_units"); }
                    if (!excludedFieldnames.Contains("cycle_runtime")) { selectBuilder.AddSelectField("cycle_runtime"); }
                    if (!excludedFieldnames.Contains("buffered_value")) { selectBuilder.AddSelectField("buffered_value"); }
                    if (!excludedFieldnames.Contains("saved_time")) { selectBuilder.AddSelectField("saved_time"); }
                    if (!excludedFieldnames.Contains("saved_value")) { selectBuilder.AddSelectField("saved_value"); }
                    if (!excludedFieldnames.Contains("limitapp")) { selectBuilder.AddSelectField("limitapp"); }
                    if (!excludedFieldnames.Contains("limitref")) { selectBuilder.AddSelectField("limitref"); }
                    if (!excludedFieldnames.Contains("aoapp")) { selectBuilder.AddSelectField("aoapp"); }
                    if (!excludedFieldnames.Contains("aoref")) { selectBuilder.AddSelectField("aoref"); }
                    if (!excludedFieldnames.Contains("logval")) { selectBuilder.AddSelectField("logval"); }
                    if (!excludedFieldnames.Contains("trtval")) { selectBuilder.AddSelectField("trtval"); }
                    if (!excludedFieldnames.Contains("host_euhi")) { selectBuilder.AddSelectField("host_euhi"); }
                    if (!excludedFieldnames.Contains("decimal_places")) { selectBuilder.AddSelectField("decimal_places"); }
                    if (!excludedFieldnames.Contains("doapp")) { selectBuilder.AddSelectField("doapp"); }
                    if (!excludedFieldnames.Contains("doref")) { selectBuilder.AddSelectField("doref"); }
                    if (!excludedFieldnames.Contains("compare_value")) { selectBuilder.AddSelectField("compare_value"); }
                    if (!excludedFieldnames.Contains("compare_margin")) { selectBuilder.AddSelectField("compare_margin"); }
                    if (!excludedFieldnames.Contains("compare_dev_percent")) { selectBuilder.AddSelectField("compare_dev_percent"); }
                    if (!excludedFieldnames.Contains("compare_state")) { selectBuilder.AddSelectField("compare_state"); }
                    if (!excludedFieldnames.Contains("compare_max_drift")) { selectBuilder.AddSelectField("compare_max_drift"); }
                    if (!excludedFieldnames.Contains("compare_ref_comp_name")) { selectBuilder.AddSelectField("compare_ref_comp_name"); }
                    if (!excludedFieldnames.Contains("pgmval")) { selectBuilder.AddSelectField("pgmval"); }
                }
                 
                // The SQL text is kept in sql so the error messages below can include it.
                sql = selectBuilder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));
   
                DataTable table = null;
                // Static and active tables are built from the same builder; the static path needs
                // the connection cast to Connection, while the active path is only taken when
                // QueryActiveList set _registerEvents.
                if (!_registerEvents)
                {
                    table = ((Connection)connection).CreateStaticTable(selectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Counts rows that failed conversion despite its name; it only drives the summary
                // error after the loop.
                int recordIsValidCounter = 0;
               
                // i is declared outside the try so the outer catch can report the row index
                // reached when a failure occurred, or 0 if it happened before the loop.
                for (i = 0; i < table.Rows.Count; i++)
                
                {
                    DataRow row = table.Rows[i];
                    // Created up front so that, if conversion throws, there is still an object to
                    // mark invalid and add in its place.
                    DaoGcResult element = new DaoGcResult();
                    try {
                        // ConvertRecordToObject wraps any conversion failure in
                        // DaoGcCommonException, which the catch below turns into an invalid entry
                        // instead of ending the query.
                        element = ConvertRecordToObject(row, excludedFieldnames);                            
                        resultList.Add(element);
                    } catch (Exception ex) {
                        // The element here is the fresh, unfilled DaoGcResult, since the
                        // assignment above did not complete; its info text carries the message,
                        // row index and SQL. Example: with three rows where row 1 fails, the list
                        // holds three objects, the middle one with RecordIsValid false, and the
                        // counter ends at 1.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2,ex.Message,i.ToString(),sql);
                        resultList.Add(element);
                        recordIsValidCounter++;
                        trc.Warn(msg => element.RecordIsInvalidInfo);
                    }                        
                }
                // One summary error for all failed rows, in addition to the per-row warnings.
                if (recordIsValidCounter > 0)
                {
                   trc.Error(msg => string.Format(errCommonError2, " '" + recordIsValidCounter.ToString() + "' records found invalid",sql));
                }
                // Handlers are attached only after all rows have been read, and only in active
                // mode; the table is then kept in _table for Dispose.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception exMngr)
            {
                // Any other failure, including building the statement or the table, is logged to
                // both trace and event log and rethrown wrapped, so callers see
                // DaoGcCommonException rather than the raw exception.
                string error = string.Format(errCommonErrorLoop2,exMngr.Message,i.ToString(),sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exMngr);
            }
                // Reached only when no exception escaped, so a returned list always comes from a
                // completed query.
                trc.Debug(msg => logInfoEnd2);
            return resultList;
        }

        /// <summary>
        /// Reads exactly one row for the key; zero rows or more than one row is treated as an
        /// error, never as a null or partial result.
        /// </summary>
        public DaoGcResult ReadObject(DaoGcResultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcResult result = null;

            try
            {
                // Builds the same statement as QueryList, including the same column selection from
                // the exclusion list.
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
                selectBuilder.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id")) { selectBuilder.AddSelectField("application_id"); }
                    if (!excludedFieldnames.Contains("stream_id")) { selectBuilder.AddSelectField("stream_id"); }
                    if (!excludedFieldnames.Contains("result_index")) { selectBuilder.AddSelectField("result_index"); }
                    if (!excludedFieldnames.Contains("peakid")) { selectBuilder.AddSelectField("peakid"); }
                    if (!excludedFieldnames.Contains("result_type")) { selectBuilder.AddSelectField("result_type"); }
                    if (!excludedFieldnames.Contains("status")) { selectBuilder.AddSelectField("status"); }
                    if (!excludedFieldnames.Contains("method_id")) { selectBuilder.AddSelectField("method_id"); }
                    if (!excludedFieldnames.Contains("channel")) { selectBuilder.AddSelectField("channel"); }
                    if (!excludedFieldnames.Contains("program_id")) { selectBuilder.AddSelectField("program_id"); }
                    if (!excludedFieldnames.Contains("result_name")) { selectBuilder.AddSelectField("result_name"); }
                    if (!excludedFieldnames.Contains("value_units")) { selectBuilder.AddSelectField("value_units"); }
                    if (!excludedFieldnames.Contains("cycle_runtime")) { selectBuilder.AddSelectField("cycle_runtime"); }
                    if (!excludedFieldnames.Contains("buffered_value")) { selectBuilder.AddSelectField("buffered_value"); }
                    if (!excludedFieldnames.Contains("saved_time")) { selectBuilder.AddSelectField("saved_time"); }
                    if (!excludedFieldnames.Contains("saved_value")) { selectBuilder.AddSelectField("saved_value"); }
                    if (!excludedFieldnames.Contains("limitapp")) { selectBuilder.AddSelectField("limitapp"); }
                    if (!excludedFieldnames.Contains("limitref")) { selectBuilder.AddSelectField("limitref"); }
                    if (!excludedFieldnames.Contains("aoapp")) { selectBuilder.AddSelectField("aoapp"); }
                    if (!excludedFieldnames.Contains("aoref")) { selectBuilder.AddSelectField("aoref"); }
                    if (!excludedFieldnames.Contains("logval")) { selectBuilder.AddSelectField("logval"); }
                    if (!excludedFieldnames.Contains("trtval")) { selectBuilder.AddSelectField("trtval"); }
                    if (!excludedFieldnames.Contains("host_euhi")) { selectBuilder.AddSelectField("host_euhi"); }
                    if (!excludedFieldnames.Contains("decimal_places")) { selectBuilder.AddSelectField("decimal_places"); }
                    if (!excludedFieldnames.Contains("doapp")) { selectBuilder.AddSelectField("doapp"); }
                    if (!excludedFieldnames.Contains("doref")) { selectBuilder.AddSelectField("doref"); }
                    if (!excludedFieldnames.Contains("compare_value")) { selectBuilder.AddSelectField("compare_value"); }
                    if (!excludedFieldnames.Contains("compare_margin")) { selectBuilder.AddSelectField("compare_margin"); }
                    if (!excludedFieldnames.Contains("compare_dev_percent")) { selectBuilder.AddSelectField("compare_dev_percent"); }
                    if (!excludedFieldnames.Contains("compare_state")) { selectBuilder.AddSelectField("compare_state"); }
                    if (!excludedFieldnames.Contains("compare_max_drift")) { selectBuilder.AddSelectField("compare_max_drift"); }
                    if (!excludedFieldnames.Contains("compare_ref_comp_name")) { selectBuilder.AddSelectField("compare_ref_comp_name"); }
                    if (!excludedFieldnames.Contains("pgmval")) { selectBuilder.AddSelectField("pgmval"); }
                }
                 
                                
                // Unlike QueryList, the SQL is not traced here, but it is kept for the error
                // message in the catch.
                sql = selectBuilder.ToString();
                System.Data.DataTable table = null;
                // Active mode is chosen by ReadActiveObject through _registerEvents.
                if (!_registerEvents)
                {
                    table = ((Connection)connection).CreateStaticTable(selectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Conversion errors here are not tolerated as in QueryList: a failing
                // ConvertRecordToObject throws out of this method.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcResult element = ConvertRecordToObject(row, excludedFieldnames);
                    result = element;
                    // Handlers are hooked up only when the single row was found and converted, so
                    // a failed active read leaves _table unset.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    // Example: a key matching 0 or 2 rows produces this message with that count
                    // and throws.
                    string msgRetrieveError = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trc.Error(msg => msgRetrieveError);
                    log.LogEvent(LoggingSeverity.Error,msgRetrieveError);
                    throw new DaoGcCommonException(msgRetrieveError);
                }
            }
            catch (Exception ex)
            {
                    {
                        // Every failure, including the count error thrown just above, is caught
                        // here and rethrown as a new DaoGcCommonException whose message includes
                        // the inner message and the SQL.
                        string msgRetrieveError = string.Format(errCommonError2, ex.Message, sql);
                        trc.Error(msg => msgRetrieveError);
                        log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
                        throw new DaoGcCommonException(msgRetrieveError, ex);
                    }
            }
            // A result is returned only on the one-row path, so this method returns a filled
            // object or throws.
            trc.Debug(msg => logInfoEnd2);
            
            return result;
        }

        /// <summary>
        /// Fills a new DaoGcResult from the row's current values, skipping excluded columns, which
        /// keep the defaults of a new DaoGcResult; used by both read methods and by the RowChanged
        /// handler.
        /// </summary>
        private DaoGcResult ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            var trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            // A null list is replaced so the Contains checks below can run unguarded; callers may
            // pass null from the public methods or via _excludedFieldnames.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;  //set to empty list to avoid null exception
            }
            DaoGcResult dao = null;
            try
            {
                // Each column is read through the inherited typed helpers (Int32, String,
                // DateTime, Double) chosen to match the DaoGcResult property type.
                dao = new DaoGcResult();
                
                // The three key columns are the only ones read with an extra 0 argument; all other
                // columns use the two-argument helper.
                if (!excludedFieldnames.Contains("application_id")) { dao.Application_id = GetInt32FromDbField("application_id", row, 0); }
                if (!excludedFieldnames.Contains("stream_id")) { dao.Stream_id = GetInt32FromDbField("stream_id", row, 0); }
                if (!excludedFieldnames.Contains("result_index")) { dao.Result_index = GetInt32FromDbField("result_index", row, 0); }
                if (!excludedFieldnames.Contains("peakid")) { dao.Peakid = GetInt32FromDbField("peakid", row); }
                if (!excludedFieldnames.Contains("result_type")) { dao.Result_type = GetInt32FromDbField("result_type", row); }
                if (!excludedFieldnames.Contains("status")) { dao.Status = GetInt32FromDbField("status", row); }
                if (!excludedFieldnames.Contains("method_id")) { dao.Method_id = GetInt32FromDbField("method_id", row); }
                if (!excludedFieldnames.Contains("channel")) { dao.Channel = GetInt32FromDbField("channel", row); }
                if (!excludedFieldnames.Contains("program_id")) { dao.Program_id = GetInt32FromDbField("program_id", row); }
                if (!excludedFieldnames.Contains("result_name")) { dao.Result_name = GetStringFromDbField("result_name", row); }
                if (!excludedFieldnames.Contains("value_units")) { dao.Value_units = GetStringFromDbField("value_units", row); }
                // cycle_runtime and saved_time are the only DateTime columns in this mapping.
                if (!excludedFieldnames.Contains("cycle_runtime")) { dao.Cycle_runtime = GetDateTimeFromDbField("cycle_runtime", row); }
                if (!excludedFieldnames.Contains("buffered_value")) { dao.Buffered_value = GetDoubleFromDbField("buffered_value", row); }
                if (!excludedFieldnames.Contains("saved_time")) { dao.Saved_time = GetDateTimeFromDbField("saved_time", row); }
                if (!excludedFieldnames.Contains("saved_value")) { dao.Saved_value = GetDoubleFromDbField("saved_value", row); }
                if (!excludedFieldnames.Contains("limitapp")) { dao.Limitapp = GetInt32FromDbField("limitapp", row); }
                if (!excludedFieldnames.Contains("limitref")) { dao.Limitref = GetInt32FromDbField("limitref", row); }
                if (!excludedFieldnames.Contains("aoapp")) { dao.Aoapp = GetInt32FromDbField("aoapp", row); }
                if (!excludedFieldnames.Contains("aoref")) { dao.Aoref = GetInt32FromDbField("aoref", row); }
                if (!excludedFieldnames.Contains("logval")) { dao.Logval = GetInt32FromDbField("logval", row); }
                if (!excludedFieldnames.Contains("trtval")) { dao.Trtval = GetInt32FromDbField("trtval", row); }
                if (!excludedFieldnames.Contains("host_euhi")) { dao.Host_euhi = GetDoubleFromDbField("host_euhi", row); }
                if (!excludedFieldnames.Contains("decimal_places")) { dao.Decimal_places = GetInt32FromDbField("decimal_places", row); }
                if (!excludedFieldnames.Contains("doapp")) { dao.Doapp = GetInt32FromDbField("doapp", row); }
                if (!excludedFieldnames.Contains("doref")) { dao.Doref = GetInt32FromDbField("doref", row); }
                if (!excludedFieldnames.Contains("compare_value")) { dao.Compare_value = GetDoubleFromDbField("compare_value", row); }
                if (!excludedFieldnames.Contains("compare_margin")) { dao.Compare_margin = GetDoubleFromDbField("compare_margin", row); }
                if (!excludedFieldnames.Contains("compare_dev_percent")) { dao.Compare_dev_percent = GetDoubleFromDbField("compare_dev_percent", row); }
                if (!excludedFieldnames.Contains("compare_state")) { dao.Compare_state = GetInt32FromDbField("compare_state", row); }
                if (!excludedFieldnames.Contains("compare_max_drift")) { dao.Compare_max_drift = GetDoubleFromDbField("compare_max_drift", row); }
                if (!excludedFieldnames.Contains("compare_ref_comp_name")) { dao.Compare_ref_comp_name = GetStringFromDbField("compare_ref_comp_name", row); }
                if (!excludedFieldnames.Contains("pgmval")) { dao.Pgmval = GetInt32FromDbField("pgmval", row); }
            
            }
            catch (Exception ex)
            {
                {
                    // No SQL exists at this level, so "n.a." fills the message slot that the other
                    // methods use for the statement.
                    string msgConvertError = string.Format(errCommonError2, ex.Message, "n.a.");
                    trc.Error(msg => msgConvertError);
                    log.LogEvent(LoggingSeverity.Error, msgConvertError);
                    throw new DaoGcCommonException(msgConvertError, ex);
                }
            }
            trc.Debug(msg => logInfoEnd2);
            return dao;
        }

        /// <summary>
        /// Writes the fields the object reports as used, so a partly filled object only changes
        /// those columns; returns true or throws, since the false set in the catch is never
        /// returned.
        /// </summary>
        public bool UpdateObject(DaoGcResult obj)
        {
            var trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());

            bool result = false;
            
            string sql = string.Empty;

                        
            try
            {
                // Columns are added in the same fixed order as in the other methods, each guarded
                // by IsFieldUsed rather than by an exclusion list.
                SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder(dbTable);
                                // The third argument is true only for the three key columns
                                // (application_id, stream_id, result_index) and false for every
                                // other column.
                                if (obj.IsFieldUsed("application_id")) { updateBuilder.AddValueField("application_id", obj.Application_id, true); }
                if (obj.IsFieldUsed("stream_id")) { updateBuilder.AddValueField("stream_id", obj.Stream_id, true); }
                if (obj.IsFieldUsed("result_index")) { updateBuilder.AddValueField("result_index", obj.Result_index, true); }
                if (obj.IsFieldUsed("peakid")) { updateBuilder.AddValueField("peakid", obj.Peakid, false); }
                if (obj.IsFieldUsed("result_type")) { updateBuilder.AddValueField("result_type", obj.Result_type, false); }
                if (obj.IsFieldUsed("status")) { updateBuilder.AddValueField("status", obj.Status, false); }
                if (obj.IsFieldUsed("method_id")) { updateBuilder.AddValueField("method_id", obj.Method_id, false); }
                if (obj.IsFieldUsed("channel")) { updateBuilder.AddValueField("channel", obj.Channel, false); }
                if (obj.IsFieldUsed("program_id")) { updateBuilder.AddValueField("program_id", obj.Program_id, false); }
                if (obj.IsFieldUsed("result_name")) { updateBuilder.AddValueField("result_name", obj.Result_name, false); }
                if (obj.IsFieldUsed("value_units")) { updateBuilder.AddValueField("value_units", obj.Value_units, false); }
                if (obj.IsFieldUsed("cycle_runtime")) { updateBuilder.AddValueField("cycle_runtime", obj.Cycle_runtime, false); }
                if (obj.IsFieldUsed("buffered_value")) { updateBuilder.AddValueField("buffered_value", obj.Buffered_value, false); }
                if (obj.IsFieldUsed("saved_time")) { updateBuilder.AddValueField("saved_time", obj.Saved_time, false); }
                if (obj.IsFieldUsed("saved_value")) { updateBuilder.AddValueField("saved_value", obj.Saved_value, false); }
                if (obj.IsFieldUsed("limitapp")) { updateBuilder.AddValueField("limitapp", obj.Limitapp, false); }
                if (obj.IsFieldUsed("limitref")) { updateBuilder.AddValueField("limitref", obj.Limitref, false); }
                if (obj.IsFieldUsed("aoapp")) { updateBuilder.AddValueField("aoapp", obj.Aoapp, false); }
                if (obj.IsFieldUsed("aoref")) { updateBuilder.AddValueField("aoref", obj.Aoref, false); }
                if (obj.IsFieldUsed("logval")) { updateBuilder.AddValueField("logval", obj.Logval, false); }
                if (obj.IsFieldUsed("trtval")) { updateBuilder.AddValueField("trtval", obj.Trtval, false); }
                if (obj.IsFieldUsed("host_euhi")) { updateBuilder.AddValueField("host_euhi", obj.Host_euhi, false); }
                if (obj.IsFieldUsed("decimal_places")) { updateBuilder.AddValueField("decimal_places", obj.Decimal_places, false); }
                if (obj.IsFieldUsed("doapp")) { updateBuilder.AddValueField("doapp", obj.Doapp, false); }
                if (obj.IsFieldUsed("doref")) { updateBuilder.AddValueField("doref", obj.Doref, false); }
                if (obj.IsFieldUsed("compare_value")) { updateBuilder.AddValueField("compare_value", obj.Compare_value, false); }
                if (obj.IsFieldUsed("compare_margin")) { updateBuilder.AddValueField("compare_margin", obj.Compare_margin, false); }
                if (obj.IsFieldUsed("compare_dev_percent")) { updateBuilder.AddValueField("compare_dev_percent", obj.Compare_dev_percent, false); }
                if (obj.IsFieldUsed("compare_state")) { updateBuilder.AddValueField("compare_state", obj.Compare_state, false); }
                if (obj.IsFieldUsed("compare_max_drift")) { updateBuilder.AddValueField("compare_max_drift", obj.Compare_max_drift, false); }
                if (obj.IsFieldUsed("compare_ref_comp_name")) { updateBuilder.AddValueField("compare_ref_comp_name", obj.Compare_ref_comp_name, false); }
                if (obj.IsFieldUsed("pgmval")) { updateBuilder.AddValueField("pgmval", obj.Pgmval, false); }
             
                sql = updateBuilder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                // Success is taken to mean the statement ran without an exception; the number of
                // affected rows is not checked, so an update matching no row still returns true.
                connection.ExecuteNonQuery(updateBuilder);
                result = true;
            }
            catch (Exception ex)
            {
                    {
                        // Assigning false has no effect on the outcome because the block always
                        // ends by throwing.
                        result = false;
                        string msgRetrieveError = string.Format(errCommonError2, ex.Message, sql);
                        trc.Error(msg => msgRetrieveError);
                        log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
                        throw new DaoGcCommonException(msgRetrieveError, ex);
                    }
            }
            trc.Debug(msg =>logInfoEnd2);
            return result ;
        }

        /// <summary>
        /// Inserts a row containing only the fields the object reports as used; columns not used
        /// are left out of the statement entirely.
        /// </summary>
        public bool InsertObject(DaoGcResult obj)
        {
            var trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool result = false;

            string sql = string.Empty;

            try
            {
                // Unlike the update, no key flag is passed, so the key columns are added like any
                // other used field.
                SqlInsertBuilder insertBuilder = new SqlInsertBuilder(dbTable);
                
                if (obj.IsFieldUsed("application_id")) { insertBuilder.AddValueField("application_id", obj.Application_id); }
                if (obj.IsFieldUsed("stream_id")) { insertBuilder.AddValueField("stream_id", obj.Stream_id); }
                if (obj.IsFieldUsed("result_index")) { insertBuilder.AddValueField("result_index", obj.Result_index); }
                if (obj.IsFieldUsed("peakid")) { insertBuilder.AddValueField("peakid", obj.Peakid); }
                if (obj.IsFieldUsed("result_type")) { insertBuilder.AddValueField("result_type", obj.Result_type); }
                if (obj.IsFieldUsed("status")) { insertBuilder.AddValueField("status", obj.Status); }
                if (obj.IsFieldUsed("method_id")) { insertBuilder.AddValueField("method_id", obj.Method_id); }
                if (obj.IsFieldUsed("channel")) { insertBuilder.AddValueField("channel", obj.Channel); }
                if (obj.IsFieldUsed("program_id")) { insertBuilder.AddValueField("program_id", obj.Program_id); }
                if (obj.IsFieldUsed("result_name")) { insertBuilder.AddValueField("result_name", obj.Result_name); }
                if (obj.IsFieldUsed("value_units")) { insertBuilder.AddValueField("value_units", obj.Value_units); }
                if (obj.IsFieldUsed("cycle_runtime")) { insertBuilder.AddValueField("cycle_runtime", obj.Cycle_runtime); }
                if (obj.IsFieldUsed("buffered_value")) { insertBuilder.AddValueField("buffered_value", obj.Buffered_value); }
                if (obj.IsFieldUsed("saved_time")) { insertBuilder.AddValueField("saved_time", obj.Saved_time); }
                if (obj.IsFieldUsed("saved_value")) { insertBuilder.AddValueField("saved_value", obj.Saved_value); }
                if (obj.IsFieldUsed("limitapp")) { insertBuilder.AddValueField("limitapp", obj.Limitapp); }
                if (obj.IsFieldUsed("limitref")) { insertBuilder.AddValueField("limitref", obj.Limitref); }
                if (obj.IsFieldUsed("aoapp")) { insertBuilder.AddValueField("aoapp", obj.Aoapp); }
                if (obj.IsFieldUsed("aoref")) { insertBuilder.AddValueField("aoref", obj.Aoref); }
                if (obj.IsFieldUsed("logval")) { insertBuilder.AddValueField("logval", obj.Logval); }
                if (obj.IsFieldUsed("trtval")) { insertBuilder.AddValueField("trtval", obj.Trtval); }
                if (obj.IsFieldUsed("host_euhi")) { insertBuilder.AddValueField("host_euhi", obj.Host_euhi); }
                if (obj.IsFieldUsed("decimal_places")) { insertBuilder.AddValueField("decimal_places", obj.Decimal_places); }
                if (obj.IsFieldUsed("doapp")) { insertBuilder.AddValueField("doapp", obj.Doapp); }
                if (obj.IsFieldUsed("doref")) { insertBuilder.AddValueField("doref", obj.Doref); }
                if (obj.IsFieldUsed("compare_value")) { insertBuilder.AddValueField("compare_value", obj.Compare_value); }
                if (obj.IsFieldUsed("compare_margin")) { insertBuilder.AddValueField("compare_margin", obj.Compare_margin); }
                if (obj.IsFieldUsed("compare_dev_percent")) { insertBuilder.AddValueField("compare_dev_percent", obj.Compare_dev_percent); }
                if (obj.IsFieldUsed("compare_state")) { insertBuilder.AddValueField("compare_state", obj.Compare_state); }
                if (obj.IsFieldUsed("compare_max_drift")) { insertBuilder.AddValueField("compare_max_drift", obj.Compare_max_drift); }
                if (obj.IsFieldUsed("compare_ref_comp_name")) { insertBuilder.AddValueField("compare_ref_comp_name", obj.Compare_ref_comp_name); }
                if (obj.IsFieldUsed("pgmval")) { insertBuilder.AddValueField("pgmval", obj.Pgmval); }
             
                sql = insertBuilder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                // As with the update, true only means the statement executed without an exception.
                connection.ExecuteNonQuery(insertBuilder);
                result = true;
            }
            catch (Exception ex)
            {
                    {
                        result = false;
                        string msgRetrieveError = string.Format(errCommonError2, ex.Message, sql);
                        trc.Error(msg => msgRetrieveError);
                        log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
                        throw new DaoGcCommonException(msgRetrieveError, ex);
                    }
            }
            trc.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Deletes by the three key columns alone, whatever IsFieldUsed reports and whatever the
        /// other fields hold.
        /// </summary>
        public bool DeleteObject(DaoGcResult obj)
        {
            var trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool result = false;
            
            string sql = "";
            
            try
            {
                SqlDeleteBuilder deleteBuilder = new SqlDeleteBuilder(dbTable);
                // These three arguments are the full key; leaving one out would widen the delete
                // to every row matching the remaining ones.
                deleteBuilder.AddValueArgument("application_id", obj.Application_id);
                deleteBuilder.AddValueArgument("stream_id", obj.Stream_id);
                deleteBuilder.AddValueArgument("result_index", obj.Result_index);

                sql = deleteBuilder.ToString();
                trc.Debug(msg => string.Format(logInfoSql ,sql));

                // No check of affected rows is made, so deleting a missing key also returns true.
                connection.ExecuteNonQuery(deleteBuilder);
                result = true;
            }
            catch (Exception ex)
            {
                    {
                        result = false;
                        string msgRetrieveError = string.Format(errCommonError2, ex.Message, sql);
                        trc.Error(msg => msgRetrieveError);
                        log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
                        throw new DaoGcCommonException(msgRetrieveError, ex);
                    }
            }
            trc.Debug(msg => logInfoEnd2);
            return result; 
        }
        #endregion


        #region IActiveTableAccessor implementation

        /// <summary>
        /// Returns a new, empty object without touching the database.
        /// </summary>
        public DaoGcResult CreateObject()
        {
            return new DaoGcResult();
        }

        /// <summary>
        /// Same read as ReadObject, but marks this accessor active first so ReadObject builds an
        /// active table and subscribes the row handlers.
        /// </summary>
        public DaoGcResult ReadActiveObject(DaoGcResultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Only one active query per instance: _registerEvents stays set after the first call,
            // even if that read then failed.
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            // Saved before the read so the handlers convert later rows with the same exclusions.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier,excludedFieldnames);
        }

        /// <summary>
        /// List counterpart of ReadActiveObject, sharing the same one-active-query rule and flag.
        /// </summary>
        public IList<DaoGcResult> QueryActiveList(DaoGcResultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);   
        }
        /// <summary>
        /// Raised by the active table; a Modified row is reported as an Update and an Added row as
        /// an Insert, each converted with the saved exclusion list, while rows in any other state
        /// are ignored.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // If conversion throws here, the DaoGcCommonException propagates out of this
                // handler to whatever raised RowChanged.
                var obj = ConvertRecordToObject(row,_excludedFieldnames);
                // Without subscribers the row is still converted, but no event is sent.
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcResult>(obj, ActiveDataNotificationType.Update));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                var obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcResult>(obj, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Reports deleted rows as Delete notifications carrying only the key fields.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // A deleted row's current values cannot be read in ADO.NET, which is why the original
            // values are used below.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                var obj = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this,new GenericEventArgs<DaoGcResult>(obj, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Builds an object holding just the three key columns from the row's original values; all
        /// other properties keep the defaults of a new DaoGcResult.
        /// </summary>
        private static DaoGcResult mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcResult()
            {
				Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id",row),
				Stream_id = DataConversionHelper.GetInt32FromOriginalDbField("stream_id",row),
				Result_index = DataConversionHelper.GetInt32FromOriginalDbField("result_index",row)
			};
        }
        
        /// <summary>
        /// Raised from the row handlers with the converted object and an Update, Insert or Delete
        /// notification type; it only fires for tables created by an active query.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcResult>> DaoUpdateEvent;

        #endregion

        #region ITableAccessorEx implementation
        /// <summary>
        /// Overloads without an exclusion list pass the shared empty list, so every column is
        /// selected and converted.
        /// </summary>
        public IList<DaoGcResult> QueryActiveList(DaoGcResultPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcResult ReadActiveObject(DaoGcResultPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcResult> QueryList(DaoGcResultPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcResult ReadObject(DaoGcResultPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        #endregion

        #region IDisposable implementation
        
        /// <summary>
        /// Detaches both handlers from the active table and disposes it; with no successful active
        /// read, _table is null and nothing happens.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // Removing with a new delegate works because C# delegates compare equal by target
                // and method, so this matches the instance added in the read methods.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                // Cleared so a second Dispose call skips this block.
                _table = null;
            }
        }
        #endregion
    }
}
