/*
 * Maps rows of the modbus_addmap_result table to DaoGcModbusAddmapResult objects and back, using
 * select, insert, update and delete statements built with the Sql*Builder types and run on the
 * inherited connection. Reads may build a column list from the excluded field names, fetch a
 * DataTable and pass each row through ConvertRecordToObject. The active read methods set
 * _registerEvents first, so the same read fetches an active table, keeps it in _table and
 * re-raises its row changes and deletions as DaoUpdateEvent notifications; one accessor allows one
 * active query. Each failure is traced, logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor for table modbus_addmap_result
    /// </summary>
    internal class DaoGcModbusAddmapResultAccessor: DBAccessBase,
        ITableAccessorEx<DaoGcModbusAddmapResult, DaoGcModbusAddmapResultPrimaryKey>,
        IActiveTableAccessor<DaoGcModbusAddmapResult, DaoGcModbusAddmapResultPrimaryKey>
    {
        /// <summary>
        /// Instance of global Logger 
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Table name passed to every select, insert, update and delete builder in this class.
        /// </summary>
        private const string dbTable = "modbus_addmap_result";
        /// <summary>
        /// Static empty list shared by all instances and used as the default exclusion list:
        /// passing it means no column is excluded, and ConvertRecordToObject reads every field.
        /// Nothing in this class adds to it, and because it is shared, any entry added to it would
        /// exclude that field for every accessor.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// Active table from the one active query, kept so Dispose can detach the row handlers and
        /// dispose it; it stays null after static reads.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Set by ReadActiveObject or QueryActiveList before they delegate to the normal read;
        /// while true, reads request an active table and subscribe to its row events, and another
        /// active call throws.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Null is allowed here because ConvertRecordToObject substitutes emptyList for a null
        /// list.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList; // remember the excludedFieldnames for the event handling to keep the queried values

        #region IAccessor request saves

        /// <summary>
        /// Execute SQL, loop result, convert to class
        /// </summary>
        public IList<DaoGcModbusAddmapResult> QueryList(DaoGcModbusAddmapResultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            // The list is returned even when some rows fail to convert; only failures outside the
            // per-row loop make the method throw.
            IList<DaoGcModbusAddmapResult> list = new List<DaoGcModbusAddmapResult>();
            // Declared outside the loop so the outer catch can report the row index reached; it is
            // still 0 when the failure happens before any row is processed.
            int i = 0;
            // Stays empty if the failure happens before the query text is built, so the error
            // message then carries no SQL.
            string sql =  String.Empty;
            try
            {
                SqlSelectBuilder query = new SqlSelectBuilder(dbTable);
                // The key restricts the select to rows matching identifier; the column list is
                // handled separately below.
                query.AddKeyBase(identifier);
                // With a null or empty exclusion list no select field is added, which leaves the
                // column list to SqlSelectBuilder's default. Otherwise each column that is not
                // excluded is listed explicitly; for example, excluding only description lists the
                // other twenty-three columns.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // These column names are kept in step with those read in ConvertRecordToObject
                    // and written in UpdateObject and InsertObject, so a new column needs an entry
                    // in each of those lists and in ReadObject.
                    if (!excludedFieldnames.Contains("modbus_address")) {
                        query.AddSelectField("modbus_address");
                    }
                    if (!excludedFieldnames.Contains("slave_address")) {
                        query.AddSelectField("slave_address");
                    }
                    if (!excludedFieldnames.Contains("slave_address2")) {
                        query.AddSelectField("slave_address2");
                    }
                    if (!excludedFieldnames.Contains("deviceref")) {
                        query.AddSelectField("deviceref");
                    }
                    if (!excludedFieldnames.Contains("ref_index")) {
                        query.AddSelectField("ref_index");
                    }
                    if (!excludedFieldnames.Contains("host_tagname")) {
                        query.AddSelectField("host_tagname");
                    }
                    if (!excludedFieldnames.Contains("description")) {
                        query.AddSelectField("description");
                    }
                    if (!excludedFieldnames.Contains("data_type")) {
                        query.AddSelectField("data_type");
                    }
                    if (!excludedFieldnames.Contains("anlz")) {
                        query.AddSelectField("anlz");
                    }
                    if (!excludedFieldnames.Contains("application")) {
                        query.AddSelectField("application");
                    }
                    if (!excludedFieldnames.Contains("stream")) {
                        query.AddSelectField("stream");
                    }
                    if (!excludedFieldnames.Contains("result")) {
                        query.AddSelectField("result");
                    }
                    if (!excludedFieldnames.Contains("scale_factor")) {
                        query.AddSelectField("scale_factor");
                    }
                    if (!excludedFieldnames.Contains("bad_value")) {
                        query.AddSelectField("bad_value");
                    }
                    if (!excludedFieldnames.Contains("value")) {
                        query.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("lastreceived")) {
                        query.AddSelectField("lastreceived");
                    }
                    if (!excludedFieldnames.Contains("value_type")) {
                        query.AddSelectField("value_type");
                    }
                    if (!excludedFieldnames.Contains("initvalue")) {
                        query.AddSelectField("initvalue");
                    }
                    if (!excludedFieldnames.Contains("configure")) {
                        query.AddSelectField("configure");
                    }
                    if (!excludedFieldnames.Contains("write_offset")) {
                        query.AddSelectField("write_offset");
                    }
                    if (!excludedFieldnames.Contains("binref")) {
                        query.AddSelectField("binref");
                    }
                    if (!excludedFieldnames.Contains("binref2")) {
                        query.AddSelectField("binref2");
                    }
                    if (!excludedFieldnames.Contains("euhiref")) {
                        query.AddSelectField("euhiref");
                    }
                    if (!excludedFieldnames.Contains("euhi_address")) {
                        query.AddSelectField("euhi_address");
                    }
                }

                // The text is kept in sql for the debug trace and for the error messages in both
                // catch blocks.
                sql = query.ToString();
                trc.Debug(msg => String.Format(logInfoSql, sql));
                DataTable table = null;
                // Non-active reads get a static table; an active table is requested only after
                // QueryActiveList has set _registerEvents.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(query);
                }
                else
                {
                    table = connection.CreateActiveTable(query);
                }

                trc.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Counts rows whose conversion threw, and feeds the single summary error logged
                // after the loop.
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before the try so a failing row still produces an object: the catch
                    // fills this empty instance with the invalid flag instead of dropping the row.
                    DaoGcModbusAddmapResult element = new DaoGcModbusAddmapResult();
                    try
                    {
                        // On success, the converted object replaces the empty instance created
                        // above.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (Exception exRow)
                    {
                        // The failed row stays in the list as an empty object marked invalid, so
                        // the result has one entry per table row. For example, with 10 rows where
                        // the third fails, the list holds 10 entries, the one at index 2 is
                        // invalid, and its info text carries index 2 and the SQL.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, exRow.Message, i.ToString(), sql);
                        list.Add(element);
                        recordIsValidCounter++;
                        trc.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                // Logged once after the loop. For example, two failed rows produce one error
                // saying that '2' records were found invalid, together with the SQL.
                if (recordIsValidCounter > 0)
                {
                    trc.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Handlers are attached only after every row has been converted, and the table is
                // stored so Dispose can detach them later.
                if (_registerEvents)
                {
                    table.RowChanged +=table_RowChanged;
                    table.RowDeleted +=table_RowDeleted;
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the per-row catch, such as building or running the
                // query. The message includes the row index and SQL known at that point, and the
                // original exception is kept as the inner exception.
                string error = String.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                trc.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trc.Debug(msg => logInfoEnd2);
            return list;
        }
        #endregion

        #region IAccessor request save result

        /// <summary>
        /// Query de sql, check if item count '0' or '1', then build a new Dao Object and set the values of the DB fields.
        /// </summary>
        /// <returns>instance of result</returns>
        public DaoGcModbusAddmapResult ReadObject(DaoGcModbusAddmapResultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            string sql = String.Empty;
            // Stays null only on paths that throw; a normal return always carries the single
            // converted row.
            DaoGcModbusAddmapResult result = null;
            try
            {
                SqlSelectBuilder query = new SqlSelectBuilder(dbTable);
                query.AddKeyBase(identifier);
                // Key and column selection are the same as in QueryList, and the two field lists
                // are kept identical.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("modbus_address")) {
                        query.AddSelectField("modbus_address");
                    }
                    if (!excludedFieldnames.Contains("slave_address")) {
                        query.AddSelectField("slave_address");
                    }
                    if (!excludedFieldnames.Contains("slave_address2")) {
                        query.AddSelectField("slave_address2");
                    }
                    if (!excludedFieldnames.Contains("deviceref")) {
                        query.AddSelectField("deviceref");
                    }
                    if (!excludedFieldnames.Contains("ref_index")) {
                        query.AddSelectField("ref_index");
                    }
                    if (!excludedFieldnames.Contains("host_tagname")) {
                        query.AddSelectField("host_tagname");
                    }
                    if (!excludedFieldnames.Contains("description")) {
                        query.AddSelectField("description");
                    }
                    if (!excludedFieldnames.Contains("data_type")) {
                        query.AddSelectField("data_type");
                    }
                    if (!excludedFieldnames.Contains("anlz")) {
                        query.AddSelectField("anlz");
                    }
                    if (!excludedFieldnames.Contains("application")) {
                        query.AddSelectField("application");
                    }
                    if (!excludedFieldnames.Contains("stream")) {
                        query.AddSelectField("stream");
                    }
                    if (!excludedFieldnames.Contains("result")) {
                        query.AddSelectField("result");
                    }
                    if (!excludedFieldnames.Contains("scale_factor")) {
                        query.AddSelectField("scale_factor");
                    }
                    if (!excludedFieldnames.Contains("bad_value")) {
                        query.AddSelectField("bad_value");
                    }
                    if (!excludedFieldnames.Contains("value")) {
                        query.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("lastreceived")) {
                        query.AddSelectField("lastreceived");
                    }
                    if (!excludedFieldnames.Contains("value_type")) {
                        query.AddSelectField("value_type");
                    }
                    if (!excludedFieldnames.Contains("initvalue")) {
                        query.AddSelectField("initvalue");
                    }
                    if (!excludedFieldnames.Contains("configure")) {
                        query.AddSelectField("configure");
                    }
                    if (!excludedFieldnames.Contains("write_offset")) {
                        query.AddSelectField("write_offset");
                    }
                    if (!excludedFieldnames.Contains("binref")) {
                        query.AddSelectField("binref");
                    }
                    if (!excludedFieldnames.Contains("binref2")) {
                        query.AddSelectField("binref2");
                    }
                    if (!excludedFieldnames.Contains("euhiref")) {
                        query.AddSelectField("euhiref");
                    }
                    if (!excludedFieldnames.Contains("euhi_address")) {
                        query.AddSelectField("euhi_address");
                    }
                }

                sql = query.ToString();
                // Unlike QueryList, this method does not trace the query text; the text is used
                // only in the error message.
                DataTable table = null;

                // ReadActiveObject sets _registerEvents before calling this method, so that call
                // gets an active table and other calls get a static one.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(query);
                }
                else
                {
                    table = connection.CreateActiveTable(query);
                }

                trc.Info(msg => String.Format(logInfoCnt, table.Rows.Count));
                // Exactly one row is required. Both 0 rows and 2 rows throw, with the row count
                // formatted into errNoUnicRecord2.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    // Unlike QueryList, a conversion failure is not caught per row here; it
                    // reaches the outer catch and the whole read fails.
                    DaoGcModbusAddmapResult element = ConvertRecordToObject(row, excludedFieldnames);
                    result = element;

                    // Events are wired only after a successful single-row read, so an active read
                    // that throws leaves _table null.
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                }
                else
                {
                    // This exception is thrown inside the try, so the outer catch logs the failure
                    // again and wraps it in a second DaoGcCommonException; callers find the
                    // row-count message as the inner exception's message.
                    string error = String.Format(errNoUnicRecord2, (table.Rows.Count).ToString());
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                {
                    // Wraps every failure with the SQL text, which is empty if the failure came
                    // before query.ToString().
                    string error = String.Format(errCommonError2, ex.Message, sql);
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, ex);
                }
            }
            trc.Debug(msg => logInfoEnd2);
            return result;
        }


        /// <summary>
        /// Convert DataRow to DaoGcModbusAddmapResult
        /// </summary>
        private DaoGcModbusAddmapResult ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            // Null means nothing is excluded; substituting emptyList lets the Contains checks
            // below run without null checks, so every field is read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }
            DaoGcModbusAddmapResult result = null;
            try
            {
                // Excluded fields are never assigned and keep the state of a freshly constructed
                // object.
                result = new DaoGcModbusAddmapResult();
                if (!excludedFieldnames.Contains("modbus_address"))
                {
                    // modbus_address is the only field read with an explicit default argument of
                    // 0. It is also the column that the update flags, that the delete filters on,
                    // and that the delete notification carries.
                    result.Modbus_address = GetInt32FromDbField("modbus_address", row, 0);
                }
                if (!excludedFieldnames.Contains("slave_address"))
                {
                    result.Slave_address = GetInt32FromDbField("slave_address", row);
                }
                if (!excludedFieldnames.Contains("slave_address2"))
                {
                    result.Slave_address2 = GetInt32FromDbField("slave_address2", row);
                }
                if (!excludedFieldnames.Contains("deviceref"))
                {
                    // String fields pass null as their default, while the other fields use the
                    // helper's own default. The helper for each field follows its column type:
                    // Int32, string, DateTime for lastreceived, or Boolean for configure.
                    result.Deviceref = GetStringFromDbField("deviceref", row, null);
                }
                if (!excludedFieldnames.Contains("ref_index"))
                {
                    result.Ref_index = GetInt32FromDbField("ref_index", row);
                }
                if (!excludedFieldnames.Contains("host_tagname"))
                {
                    result.Host_tagname = GetStringFromDbField("host_tagname", row, null);
                }
                if (!excludedFieldnames.Contains("description"))
                {
                    result.Description = GetStringFromDbField("description", row, null);
                }
                if (!excludedFieldnames.Contains("data_type"))
                {
                    result.Data_type = GetStringFromDbField("data_type", row, null);
                }
                if (!excludedFieldnames.Contains("anlz"))
                {
                    result.Anlz = GetInt32FromDbField("anlz", row);
                }
                if (!excludedFieldnames.Contains("application"))
                {
                    result.Application = GetInt32FromDbField("application", row);
                }
                if (!excludedFieldnames.Contains("stream"))
                {
                    result.Stream = GetInt32FromDbField("stream", row);
                }
                if (!excludedFieldnames.Contains("result"))
                {
                    result.Result = GetInt32FromDbField("result", row);
                }
                if (!excludedFieldnames.Contains("scale_factor"))
                {
                    result.Scale_factor = GetInt32FromDbField("scale_factor", row);
                }
                if (!excludedFieldnames.Contains("bad_value"))
                {
                    result.Bad_value = GetInt32FromDbField("bad_value", row);
                }
                if (!excludedFieldnames.Contains("value"))
                {
                    result.Value = GetStringFromDbField("value", row, null);
                }
                if (!excludedFieldnames.Contains("lastreceived"))
                {
                    // lastreceived is the only DateTime column.
                    result.Lastreceived = GetDateTimeFromDbField("lastreceived", row);
                }
                if (!excludedFieldnames.Contains("value_type"))
                {
                    result.Value_type = GetStringFromDbField("value_type", row, null);
                }
                if (!excludedFieldnames.Contains("initvalue"))
                {
                    result.Initvalue = GetStringFromDbField("initvalue", row, null);
                }
                if (!excludedFieldnames.Contains("configure"))
                {
                    // configure is the only Boolean column.
                    result.Configure = GetBooleanFromDbField("configure", row);
                }
                if (!excludedFieldnames.Contains("write_offset"))
                {
                    result.Write_offset = GetInt32FromDbField("write_offset", row);
                }
                if (!excludedFieldnames.Contains("binref"))
                {
                    result.Binref = GetInt32FromDbField("binref", row);
                }
                if (!excludedFieldnames.Contains("binref2"))
                {
                    result.Binref2 = GetInt32FromDbField("binref2", row);
                }
                if (!excludedFieldnames.Contains("euhiref"))
                {
                    result.Euhiref = GetInt32FromDbField("euhiref", row);
                }
                if (!excludedFieldnames.Contains("euhi_address"))
                {
                    result.Euhi_address = GetInt32FromDbField("euhi_address", row);
                }
            }
            catch (Exception ex)
            {
                {
                    // The query text is not available in this method, so "n.a." takes its place in
                    // the message.
                    string error = String.Format(errCommonError2, ex.Message, "n.a.");
                    trc.Error(msg => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // QueryList catches this exception per row; in ReadObject and in the row event
                    // handlers it propagates to the caller.
                    throw new DaoGcCommonException(error, ex);
                }
            }
            trc.Debug(msg => logInfoEnd2);
            return result;
        }
        #endregion


        #region IAccessor insert / update / delete

        /// <summary>
        /// Update (single or list of) objects using this Dao Interface
        /// </summary>
        public bool UpdateObject(DaoGcModbusAddmapResult obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            // Traces the object's ToString at debug level before the statement is built.
            trc.Debug(input => obj.ToString());
            bool result = false;
            string sql =  String.Empty;
            try
            {
                SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);
                // Only fields that the object reports through IsFieldUsed are written; unused
                // fields are left out of the statement entirely.
                if (obj.IsFieldUsed("modbus_address")) {
                    // modbus_address is the only field added with true as the third argument, and
                    // it is the same column DeleteObject uses to identify the row.
                    update.AddValueField("modbus_address", obj.Modbus_address, true);
                }
                if (obj.IsFieldUsed("slave_address")) {
                    update.AddValueField("slave_address", obj.Slave_address, false);
                }
                if (obj.IsFieldUsed("slave_address2")) {
                    update.AddValueField("slave_address2", obj.Slave_address2, false);
                }
                if (obj.IsFieldUsed("deviceref")) {
                    update.AddValueField("deviceref", obj.Deviceref, false);
                }
                if (obj.IsFieldUsed("ref_index")) {
                    update.AddValueField("ref_index", obj.Ref_index, false);
                }
                if (obj.IsFieldUsed("host_tagname")) {
                    update.AddValueField("host_tagname", obj.Host_tagname, false);
                }
                if (obj.IsFieldUsed("description")) {
                    update.AddValueField("description", obj.Description, false);
                }
                if (obj.IsFieldUsed("data_type")) {
                    update.AddValueField("data_type", obj.Data_type, false);
                }
                if (obj.IsFieldUsed("anlz")) {
                    update.AddValueField("anlz", obj.Anlz, false);
                }
                if (obj.IsFieldUsed("application")) {
                    update.AddValueField("application", obj.Application, false);
                }
                if (obj.IsFieldUsed("stream")) {
                    update.AddValueField("stream", obj.Stream, false);
                }
                if (obj.IsFieldUsed("result")) {
                    update.AddValueField("result", obj.Result, false);
                }
                if (obj.IsFieldUsed("scale_factor")) {
                    update.AddValueField("scale_factor", obj.Scale_factor, false);
                }
                if (obj.IsFieldUsed("bad_value")) {
                    update.AddValueField("bad_value", obj.Bad_value, false);
                }
                if (obj.IsFieldUsed("value")) {
                    update.AddValueField("value", obj.Value, false);
                }
                if (obj.IsFieldUsed("lastreceived")) {
                    update.AddValueField("lastreceived", obj.Lastreceived, false);
                }
                if (obj.IsFieldUsed("value_type")) {
                    update.AddValueField("value_type", obj.Value_type, false);
                }
                if (obj.IsFieldUsed("initvalue")) {
                    update.AddValueField("initvalue", obj.Initvalue, false);
                }
                if (obj.IsFieldUsed("configure")) {
                    update.AddValueField("configure", obj.Configure, false);
                }
                if (obj.IsFieldUsed("write_offset")) {
                    update.AddValueField("write_offset", obj.Write_offset, false);
                }
                if (obj.IsFieldUsed("binref")) {
                    update.AddValueField("binref", obj.Binref, false);
                }
                if (obj.IsFieldUsed("binref2")) {
                    update.AddValueField("binref2", obj.Binref2, false);
                }
                if (obj.IsFieldUsed("euhiref")) {
                    update.AddValueField("euhiref", obj.Euhiref, false);
                }
                if (obj.IsFieldUsed("euhi_address")) {
                    update.AddValueField("euhi_address", obj.Euhi_address, false);
                }

                // The statement text is kept for the trace and for the error message.
                sql = update.ToString();
                trc.Debug(msg => String.Format(logInfoSql, sql));
                // result becomes true only after ExecuteNonQuery returns; any failure goes to the
                // catch instead.
                this.connection.ExecuteNonQuery(update);
                result = true;
            }
            catch (Exception ex)
            {
                {
                    // The method throws right after this assignment, so callers never receive
                    // false: it either returns true or throws.
                    result = false;
                    string error = String.Format(errCommonError2, ex.Message, sql);
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, ex);
                }
            }
            trc.Debug(msg => logInfoEnd2);
            return result;
        }


        /// <summary>
        /// Create item in database
        /// </summary>
        public bool InsertObject(DaoGcModbusAddmapResult obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool result = false;
            string sql =  String.Empty;
            try
            {
                SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);
                // Unlike the update, no field is flagged here: every used field, modbus_address
                // included, goes into the insert with its value.
                if (obj.IsFieldUsed("modbus_address")) {
                    insert.AddValueField("modbus_address", obj.Modbus_address);
                }
                if (obj.IsFieldUsed("slave_address")) {
                    insert.AddValueField("slave_address", obj.Slave_address);
                }
                if (obj.IsFieldUsed("slave_address2")) {
                    insert.AddValueField("slave_address2", obj.Slave_address2);
                }
                if (obj.IsFieldUsed("deviceref")) {
                    insert.AddValueField("deviceref", obj.Deviceref);
                }
                if (obj.IsFieldUsed("ref_index")) {
                    insert.AddValueField("ref_index", obj.Ref_index);
                }
                if (obj.IsFieldUsed("host_tagname")) {
                    insert.AddValueField("host_tagname", obj.Host_tagname);
                }
                if (obj.IsFieldUsed("description")) {
                    insert.AddValueField("description", obj.Description);
                }
                if (obj.IsFieldUsed("data_type")) {
                    insert.AddValueField("data_type", obj.Data_type);
                }
                if (obj.IsFieldUsed("anlz")) {
                    insert.AddValueField("anlz", obj.Anlz);
                }
                if (obj.IsFieldUsed("application")) {
                    insert.AddValueField("application", obj.Application);
                }
                if (obj.IsFieldUsed("stream")) {
                    insert.AddValueField("stream", obj.Stream);
                }
                if (obj.IsFieldUsed("result")) {
                    insert.AddValueField("result", obj.Result);
                }
                if (obj.IsFieldUsed("scale_factor")) {
                    insert.AddValueField("scale_factor", obj.Scale_factor);
                }
                if (obj.IsFieldUsed("bad_value")) {
                    insert.AddValueField("bad_value", obj.Bad_value);
                }
                if (obj.IsFieldUsed("value")) {
                    insert.AddValueField("value", obj.Value);
                }
                if (obj.IsFieldUsed("lastreceived")) {
                    insert.AddValueField("lastreceived", obj.Lastreceived);
                }
                if (obj.IsFieldUsed("value_type")) {
                    insert.AddValueField("value_type", obj.Value_type);
                }
                if (obj.IsFieldUsed("initvalue")) {
                    insert.AddValueField("initvalue", obj.Initvalue);
                }
                if (obj.IsFieldUsed("configure")) {
                    insert.AddValueField("configure", obj.Configure);
                }
                if (obj.IsFieldUsed("write_offset")) {
                    insert.AddValueField("write_offset", obj.Write_offset);
                }
                if (obj.IsFieldUsed("binref")) {
                    insert.AddValueField("binref", obj.Binref);
                }
                if (obj.IsFieldUsed("binref2")) {
                    insert.AddValueField("binref2", obj.Binref2);
                }
                if (obj.IsFieldUsed("euhiref")) {
                    insert.AddValueField("euhiref", obj.Euhiref);
                }
                if (obj.IsFieldUsed("euhi_address")) {
                    insert.AddValueField("euhi_address", obj.Euhi_address);
                }

                sql = insert.ToString();
                trc.Debug(msg => String.Format(logInfoSql, sql));
                this.connection.ExecuteNonQuery(insert);
                // As in UpdateObject, the method either returns true or throws a
                // DaoGcCommonException.
                result = true;
            }
            catch (Exception ex)
            {
                {
                    result = false;
                    string error = String.Format(errCommonError2, ex.Message, sql);
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, ex);
                }
            }
            trc.Debug(msg => logInfoEnd2);
            return result;
        }


        /// <summary>
        /// Delete object in database
        /// </summary>
        public bool DeleteObject(DaoGcModbusAddmapResult obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool result = false;
            string sql = "";
            try
            {
                SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);
                // The row is identified by modbus_address alone; IsFieldUsed and the other fields
                // are not consulted.
                delete.AddValueArgument("modbus_address", obj.Modbus_address);
                sql = delete.ToString();
                trc.Debug(msg => String.Format(logInfoSql, sql));
                this.connection.ExecuteNonQuery(delete);
                result = true;
            }
            catch (Exception ex)
            {
                {
                    result = false;
                    // sql is empty here only if building the delete statement failed before
                    // ToString.
                    string error = String.Format(errCommonError2, ex.Message, sql);
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, ex);
                }
            }
            trc.Debug(msg => logInfoEnd2);
            return result;
        }
        /// <summary>
        /// create new, empty Dao object
        /// </summary>
        public DaoGcModbusAddmapResult CreateObject()
        {
            // Returns a new, unpopulated object and does not touch the database.
            return new DaoGcModbusAddmapResult();
        }

        /// <summary>
        /// Query de sql, check if item count '0' or '1', then build a new Dao Object and set the values of the DB fields.
        /// If the item is update in the database, the object is updated automatically. if the DB row is deleted, a delete event is fired.
        /// </summary>
        /// <returns>instance of result</returns>
        public DaoGcModbusAddmapResult ReadActiveObject(DaoGcModbusAddmapResultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One active query per accessor: nothing in this class sets _registerEvents back to
            // false, so any later active read on the same instance throws.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // The flag must be set before ReadObject runs, because ReadObject checks it to choose
            // an active table and to attach the row handlers.
            _registerEvents = true;
            // Stored so the row event handlers convert later changes with the same exclusions as
            // the original read.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Execute SQL, loop result, convert to class 
        /// </summary>
        public IList<DaoGcModbusAddmapResult> QueryActiveList(DaoGcModbusAddmapResultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same guard as ReadActiveObject; the flag is shared, so an accessor can hold either
            // one active list or one active object, not both.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // The flag is set before QueryList runs, because QueryList checks it to request an
            // active table and to subscribe to its events.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Datatable Event for cc changes 
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only Modified rows raise Update and only Added rows raise Insert; rows in any other
            // state, such as Unchanged after AcceptChanges, raise nothing.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Converted with the exclusions stored by the active call, so notified objects
                // carry the same fields as the first result. A conversion failure throws out of
                // this handler.
                DaoGcModbusAddmapResult newElement = ConvertRecordToObject(row, _excludedFieldnames);
                // Without subscribers the change is dropped and no notification is sent.
                if (DaoUpdateEvent != null)
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcModbusAddmapResult>(newElement, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcModbusAddmapResult newElement = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcModbusAddmapResult>(newElement, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Datatable Event for cc changes 
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // A deleted DataRow's current values cannot be read in ADO.NET, so only the key is
            // recovered, from the row's original version.
            if (row != null && row.RowState == System.Data.DataRowState.Deleted)
            {
                // The deleted object carries only the key, which subscribers can use to find the
                // entry they hold.
                DaoGcModbusAddmapResult deletedElement = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcModbusAddmapResult>(deletedElement, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// map original primary key of DataRow object to new DaoObject 
        /// </summary>
        private static DaoGcModbusAddmapResult mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // All fields except modbus_address keep their defaults, so Delete subscribers can rely
            // only on the key.
            DaoGcModbusAddmapResult daoObject = new DaoGcModbusAddmapResult();
            // Reads the original version of the row, which is still available after deletion.
            daoObject.Modbus_address = DataConversionHelper.GetInt32FromOriginalDbField("modbus_address", row);
            return daoObject;
        }
        #endregion
        #region IAccessorInterface Members
        /// <summary>
        /// Raised from the active table's handlers with Update, Insert or Delete. It can fire only
        /// after an active read has attached those handlers.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcModbusAddmapResult>> DaoUpdateEvent;

        /// <summary>
        /// Execute SQL, loop result, convert to class
        /// </summary>
        public IList<DaoGcModbusAddmapResult> QueryActiveList(DaoGcModbusAddmapResultPrimaryKey identifier)
        {
            // Passing emptyList means no exclusions, so every column is read and later changes are
            // converted in full.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Query the sql, check if item count '0' or '1', then build a new Dao Object and set the values of the DB fields.
        /// </summary>
        /// <returns>instance of result</returns>
        public DaoGcModbusAddmapResult ReadActiveObject(DaoGcModbusAddmapResultPrimaryKey identifier)
        {
            // Reads every field and requires exactly one matching row, as ReadObject does.
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Execute SQL, loop result, convert to class
        /// </summary>
        public IList<DaoGcModbusAddmapResult> QueryList(DaoGcModbusAddmapResultPrimaryKey identifier)
        {
            // Static read of every field; it does not touch _registerEvents.
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Query de sql, check if item count '0' or '1', then build a new Dao Object and set the values of the DB fields.
        /// </summary>
        /// <returns>instance of result</returns>
        public DaoGcModbusAddmapResult ReadObject(DaoGcModbusAddmapResultPrimaryKey identifier)
        {
            // Static read of every field; zero or several matching rows throw.
            return ReadObject(identifier, emptyList);
        }
        #endregion

        #region IDisposable Members
        public override void Dispose()
        {
            // Only an active read sets _table, so for an accessor used only for static reads or
            // writes this method does nothing.
            if (_table != null)
            {
               // Handlers are detached before the table is disposed, so the table raises no
               // further DaoUpdateEvent.
               _table.RowChanged -= table_RowChanged;
               _table.RowDeleted -= table_RowDeleted;
               _table.Dispose();
                // Clearing the field keeps a repeated Dispose call from detaching and disposing
                // the table a second time.
                _table = null;
            }
        }
        #endregion
    }
}
