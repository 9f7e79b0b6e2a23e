/*
 * Maps rows of the sys_adh_ai table to DaoGcSysAdhAi objects and back. It builds SELECT, UPDATE,
 * INSERT and DELETE statements with the SQL builder classes and runs them on the inherited
 * connection. Reads go through QueryList or ReadObject, which turn each returned DataRow into an
 * object via ConvertRecordToObject and leave out any column named in the exclusion list. The
 * active variants set _registerEvents before delegating to those same reads, so the read asks the
 * connection for an active table, subscribes to its row events and keeps it in _table and _con.
 * Later row changes are republished through DaoUpdateEvent as UPDATE, INSERT or DELETE
 * notifications until Dispose unsubscribes and returns the table to the connection.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
    using DaoBase;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.DbAccess;
    using System;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Accessor for one table that serves both one-shot reads and at most one live query per
    /// instance. The live table and the connection it came from are held in fields, so callers must
    /// Dispose the instance to detach the row handlers and give the table back.
    /// </summary>
    internal class DaoGcSysAdhAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAdhAi, DaoGcSysAdhAiPrimaryKey>, IActiveTableAccessor<DaoGcSysAdhAi, DaoGcSysAdhAiPrimaryKey>, ITableAccessor<DaoGcSysAdhAi, DaoGcSysAdhAiPrimaryKey>, IDisposable {
        
        /// <summary>
        /// Table name handed to every builder, so all statements in this class target the same
        /// table.
        /// </summary>
        private const string dbTable = "sys_adh_ai";
        
        /// <summary>
        /// Table returned by the single active query. It is set only after a successful active
        /// read, and Dispose uses it to unsubscribe the handlers.
        /// </summary>
        private System.Data.DataTable _table;
        
        /// <summary>
        /// Connection that produced _table. Dispose calls RemoveActiveTable on it, so it must stay
        /// paired with _table.
        /// </summary>
        private RtrdbConnection _con;
        
        /// <summary>
        /// Chooses CreateActiveTable over CreateStaticTable in both read methods, and also decides
        /// whether row handlers are attached. Only ReadActiveObject and QueryActiveList set it, and
        /// nothing here clears it, so a second active call on the same instance throws.
        /// </summary>
        private bool _registerEvents;
        
        /// <summary>
        /// Raised from the row handlers with an object built from the changed row and a
        /// notification type of UPDATE, INSERT or DELETE. It is never raised by the plain CRUD
        /// methods.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysAdhAi>> DaoUpdateEvent;
        
        /// <summary>
        /// Returns one DaoGcSysAdhAi per row matching the key. Rows that fail conversion are still
        /// returned, flagged as invalid, so the list length always equals the table's row count.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcSysAdhAi> QueryList(DaoGcSysAdhAiPrimaryKey identifier, IList<string> excludedFieldnames) {
            CS3Trace dbg = OBJECT.CS3Trace(this);
            dbg.Debug((msg) => {
                return logInfoBeg2;
            });
            // Read objects from database table
            List<DaoGcSysAdhAi> objects = new List<DaoGcSysAdhAi>();
            // Declared outside the try so the outer catch can report which row was being processed
            // when the failure happened.
            int index = 0;
            #region Database access
            // Kept outside the try so error messages can include the statement. It stays empty if
            // building fails before ToString.
            string sql = string.Empty;
            try 
            {
                // Build SELECT statement
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                // The key object supplies the WHERE part of the query through AddKeyBase.
                builder.AddKeyBase(identifier);
                // Append select list for single fields if configured in the dao.xml
                if ((excludedFieldnames != null)
                            && (excludedFieldnames.Count > 0)) {
                    // Hrdwr_id field
                    if (!excludedFieldnames.Contains("hrdwr_id")) {
                        // Add field to the query
                        builder.AddSelectField("hrdwr_id");
                    }
                    // Adhref field
                    if (!excludedFieldnames.Contains("adhref")) {
                        // Add field to the query
                        builder.AddSelectField("adhref");
                    }
                    // Status field
                    if (!excludedFieldnames.Contains("status")) {
                        // Add field to the query
                        builder.AddSelectField("status");
                    }
                    // Exclusive field
                    if (!excludedFieldnames.Contains("exclusive")) {
                        // Add field to the query
                        builder.AddSelectField("exclusive");
                    }
                    // Type field
                    if (!excludedFieldnames.Contains("type")) {
                        // Add field to the query
                        builder.AddSelectField("type");
                    }
                    // Chanformat field
                    if (!excludedFieldnames.Contains("chanformat")) {
                        // Add field to the query
                        builder.AddSelectField("chanformat");
                    }
                    // Fracfs_value field
                    if (!excludedFieldnames.Contains("fracfs_value")) {
                        // Add field to the query
                        builder.AddSelectField("fracfs_value");
                    }
                    // Rawvalue field
                    if (!excludedFieldnames.Contains("rawvalue")) {
                        // Add field to the query
                        builder.AddSelectField("rawvalue");
                    }
                    // Datatype field
                    if (!excludedFieldnames.Contains("datatype")) {
                        // Add field to the query
                        builder.AddSelectField("datatype");
                    }
                    // Scanenable field
                    if (!excludedFieldnames.Contains("scanenable")) {
                        // Add field to the query
                        builder.AddSelectField("scanenable");
                    }
                    // Scanrate field
                    if (!excludedFieldnames.Contains("scanrate")) {
                        // Add field to the query
                        builder.AddSelectField("scanrate");
                    }
                    // Ouns_flag field
                    if (!excludedFieldnames.Contains("ouns_flag")) {
                        // Add field to the query
                        builder.AddSelectField("ouns_flag");
                    }
                    // Loop field
                    if (!excludedFieldnames.Contains("loop")) {
                        // Add field to the query
                        builder.AddSelectField("loop");
                    }
                    // Unit field
                    if (!excludedFieldnames.Contains("unit")) {
                        // Add field to the query
                        builder.AddSelectField("unit");
                    }
                    // Slot field
                    if (!excludedFieldnames.Contains("slot")) {
                        // Add field to the query
                        builder.AddSelectField("slot");
                    }
                    // Channel field
                    if (!excludedFieldnames.Contains("channel")) {
                        // Add field to the query
                        builder.AddSelectField("channel");
                    }
                    // Polltimer field
                    if (!excludedFieldnames.Contains("polltimer")) {
                        // Add field to the query
                        builder.AddSelectField("polltimer");
                    }
                }
                sql = builder.ToString();
                dbg.Debug(
                new Func<object, object>[] {
                            (msg) => {
                                return string.Format(logInfoSql, sql);
                            }});
                // Check wether events are required for this object type
                System.Data.DataTable table = null;
                // A static table is a plain snapshot. The active table is requested only on the
                // active path, where row events are later attached to it.
                if (_registerEvents == false) {
                    table = connection.CreateStaticTable(builder);
                }
                else {
                    // Create the result table
                    table = connection.CreateActiveTable(builder);
                }
                dbg.Info(
                new Func<object, object>[] {
                            (msg) => {
                                return string.Format(logInfoCnt, table.Rows.Count.ToString());
                            }});
                // Despite its name, this counts rows whose conversion failed. It is incremented
                // once per failed row.
                int recordIsValidCounter = 0;
                // Loop through result table
                for (index = 0; (index < table.Rows.Count); index = (index + 1)) {
                    // Each row is converted on its own, so a bad value in one row does not stop
                    // the others from being read.
                    System.Data.DataRow row = table.Rows[index];
                    DaoGcSysAdhAi element = new DaoGcSysAdhAi();
                    try {
                        // Read table values and create a DAO class from given datarow
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        objects.Add(element);
                    }
                    catch (Exception ex) {
                        // Mark as invalid
                        element.RecordIsValid = false;
                        // The element is still the fresh instance created above, because the
                        // assignment from ConvertRecordToObject never happened. Its info holds the
                        // error message, the zero-based row index and the SQL text. Example: 5
                        // rows with the third failing gives 5 list entries, and the entry at index
                        // 2 is marked invalid with index "2".
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, new string[] {
                                    ex.Message,
                                    index.ToString(),
                                    sql});
                        // Provide invalid DAO element
                        objects.Add(element);
                        recordIsValidCounter = (recordIsValidCounter + 1);
                        dbg.Warn(
                        new Func<object, object>[] {
                                    (msg) => {
                                        return element.RecordIsInvalidInfo;
                                    }});
                    }
                }
                // One summary error follows the per-row warnings. In the example above it reports
                // '1' records found invalid.
                if (recordIsValidCounter > 0) {
                    dbg.Error(
                    new Func<object, object>[] {
                                (msg) => {
                                    return string.Format(errCommonError2, string.Format(" \'{0}\' records found invalid", recordIsValidCounter.ToString()), sql);
                                }});
                }
                // Handlers are attached only after all rows were converted, so the loop itself
                // raises no DaoUpdateEvent. On the active path this happens even when the query
                // returned zero rows.
                if (_registerEvents) {
                    // Register for datatable events
                    table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception e) {
                // Any failure outside the per-row catch, whether building, executing or logging,
                // lands here. It is logged both to the trace and to the event log, then rethrown
                // wrapped with the original as inner exception.
                string error = string.Format(errCommonErrorLoop2, new string[] {
                            e.Message,
                            index.ToString(),
                            sql});
                dbg.Error(
                new Func<object, object>[] {
                            (msgRetrieveError) => {
                                return error;
                            }});
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            #endregion Database access
            dbg.Debug((msg) => {
                return logInfoEnd2;
            });
            return objects;
        }
        
        /// <summary>
        /// Reads exactly one object for the key. Zero rows or more than one row are treated as an
        /// error rather than returning null or the first match.
        /// </summary>
        public DaoGcSysAdhAi ReadObject(DaoGcSysAdhAiPrimaryKey identifier, IList<string> excludedFieldnames) {
            CS3Trace dbg = OBJECT.CS3Trace(this);
            dbg.Debug((msg) => {
                return logInfoBeg2;
            });
            // Read objects from database table
            string sql = string.Empty;
            // Starts as null and is only replaced when exactly one row comes back. Every other
            // path throws, so null is never returned.
            DaoGcSysAdhAi obj = default(DaoGcSysAdhAi);
            #region Database access
            try 
            {
                // Build SELECT statement
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                // Same key and column selection logic as QueryList, so both reads see the same set
                // of columns for a given exclusion list.
                builder.AddKeyBase(identifier);
                // Append select list for single fields if configured in the dao.xml
                if ((excludedFieldnames != null)
                            && (excludedFieldnames.Count > 0)) {
                    // Hrdwr_id field
                    if (!excludedFieldnames.Contains("hrdwr_id")) {
                        // Add field to the query
                        builder.AddSelectField("hrdwr_id");
                    }
                    // Adhref field
                    if (!excludedFieldnames.Contains("adhref")) {
                        // Add field to the query
                        builder.AddSelectField("adhref");
                    }
                    // Status field
                    if (!excludedFieldnames.Contains("status")) {
                        // Add field to the query
                        builder.AddSelectField("status");
                    }
                    // Exclusive field
                    if (!excludedFieldnames.Contains("exclusive")) {
                        // Add field to the query
                        builder.AddSelectField("exclusive");
                    }
                    // Type field
                    if (!excludedFieldnames.Contains("type")) {
                        // Add field to the query
                        builder.AddSelectField("type");
                    }
                    // Chanformat field
                    if (!excludedFieldnames.Contains("chanformat")) {
                        // Add field to the query
                        builder.AddSelectField("chanformat");
                    }
                    // Fracfs_value field
                    if (!excludedFieldnames.Contains("fracfs_value")) {
                        // Add field to the query
                        builder.AddSelectField("fracfs_value");
                    }
                    // Rawvalue field
                    if (!excludedFieldnames.Contains("rawvalue")) {
                        // Add field to the query
                        builder.AddSelectField("rawvalue");
                    }
                    // Datatype field
                    if (!excludedFieldnames.Contains("datatype")) {
                        // Add field to the query
                        builder.AddSelectField("datatype");
                    }
                    // Scanenable field
                    if (!excludedFieldnames.Contains("scanenable")) {
                        // Add field to the query
                        builder.AddSelectField("scanenable");
                    }
                    // Scanrate field
                    if (!excludedFieldnames.Contains("scanrate")) {
                        // Add field to the query
                        builder.AddSelectField("scanrate");
                    }
                    // Ouns_flag field
                    if (!excludedFieldnames.Contains("ouns_flag")) {
                        // Add field to the query
                        builder.AddSelectField("ouns_flag");
                    }
                    // Loop field
                    if (!excludedFieldnames.Contains("loop")) {
                        // Add field to the query
                        builder.AddSelectField("loop");
                    }
                    // Unit field
                    if (!excludedFieldnames.Contains("unit")) {
                        // Add field to the query
                        builder.AddSelectField("unit");
                    }
                    // Slot field
                    if (!excludedFieldnames.Contains("slot")) {
                        // Add field to the query
                        builder.AddSelectField("slot");
                    }
                    // Channel field
                    if (!excludedFieldnames.Contains("channel")) {
                        // Add field to the query
                        builder.AddSelectField("channel");
                    }
                    // Polltimer field
                    if (!excludedFieldnames.Contains("polltimer")) {
                        // Add field to the query
                        builder.AddSelectField("polltimer");
                    }
                }
                sql = builder.ToString();
                System.Data.DataTable table = null;
                if (_registerEvents == false) {
                    table = connection.CreateStaticTable(builder);
                }
                else {
                    // Create the result table
                    table = connection.CreateActiveTable(builder);
                }
                dbg.Info(
                new Func<object, object>[] {
                            (msg) => {
                                return string.Format(logInfoCnt, table.Rows.Count);
                            }});
                // Unlike QueryList there is no per-row catch here. A conversion failure of the
                // single row aborts the whole read.
                if ((table.Rows.Count == 1)) {
                    // There should be exactly one row in the table result
                    System.Data.DataRow row = table.Rows[0];
                    DaoGcSysAdhAi element = ConvertRecordToObject(row, excludedFieldnames);
                    obj = element;
                    // Handlers are attached only when the single-row read succeeded, so a failed
                    // active read leaves _table and _con unset.
                    if (_registerEvents) {
                        // Register for datatable events
                        table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = connection;
                    }
                }
                else {
                    // The exception thrown below is caught by the outer catch of this method,
                    // which logs it again and wraps it a second time with the SQL text.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    dbg.Error(
                    new Func<object, object>[] {
                                (msgRetrieveError) => {
                                    return error;
                                }});
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e) {
                // Uses errCommonError2 with the message and SQL, unlike QueryList, which formats
                // errCommonErrorLoop2 with a row index.
                string error = string.Format(errCommonError2, e.Message, sql);
                dbg.Error(
                new Func<object, object>[] {
                            (msgRetrieveError) => {
                                return error;
                            }});
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            #endregion Database access
            dbg.Debug((msg) => {
                return logInfoEnd2;
            });
            return obj;
        }
        
        /// <summary>
        /// Builds a DaoGcSysAdhAi from one row, reading each column that is not excluded with a
        /// typed getter. hrdwr_id is read as a string, exclusive and scanenable as booleans,
        /// fracfs_value as a double, and the remaining 13 columns as Int32.
        /// </summary>
        private DaoGcSysAdhAi ConvertRecordToObject(System.Data.DataRow row, IList<string> excludedFieldnames) {
            CS3Trace dbg = OBJECT.CS3Trace(this);
            dbg.Debug((msg) => {
                return logInfoBeg2;
            });
            // A null list is replaced with the shared empty list, so all 17 columns are read and
            // the Contains calls below cannot hit a null reference.
            if ((excludedFieldnames == null)) {
                excludedFieldnames = emptyList;
            }
            // Convert one table row to a DAO object
            DaoGcSysAdhAi element = null;
            // Excluded properties are simply not assigned and keep whatever a new DaoGcSysAdhAi
            // holds. Callers that excluded columns must not treat those properties as database
            // values.
            try {
                element = new DaoGcSysAdhAi();
                // Property / Database field sys_adh_ai_hrdwr_id
                if (!excludedFieldnames.Contains("hrdwr_id")) {
                    element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                }
                // Property / Database field sys_adh_ai_adhref
                if (!excludedFieldnames.Contains("adhref")) {
                    element.Adhref = GetInt32FromDbField("adhref", row);
                }
                // Property / Database field sys_adh_ai_status
                if (!excludedFieldnames.Contains("status")) {
                    element.Status = GetInt32FromDbField("status", row);
                }
                // Property / Database field sys_adh_ai_exclusive
                if (!excludedFieldnames.Contains("exclusive")) {
                    element.Exclusive = GetBooleanFromDbField("exclusive", row);
                }
                // Property / Database field sys_adh_ai_type
                if (!excludedFieldnames.Contains("type")) {
                    element.Type = GetInt32FromDbField("type", row);
                }
                // Property / Database field sys_adh_ai_chanformat
                if (!excludedFieldnames.Contains("chanformat")) {
                    element.Chanformat = GetInt32FromDbField("chanformat", row);
                }
                // Property / Database field sys_adh_ai_fracfs_value
                if (!excludedFieldnames.Contains("fracfs_value")) {
                    element.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
                }
                // Property / Database field sys_adh_ai_rawvalue
                if (!excludedFieldnames.Contains("rawvalue")) {
                    element.Rawvalue = GetInt32FromDbField("rawvalue", row);
                }
                // Property / Database field sys_adh_ai_datatype
                if (!excludedFieldnames.Contains("datatype")) {
                    element.Datatype = GetInt32FromDbField("datatype", row);
                }
                // Property / Database field sys_adh_ai_scanenable
                if (!excludedFieldnames.Contains("scanenable")) {
                    element.Scanenable = GetBooleanFromDbField("scanenable", row);
                }
                // Property / Database field sys_adh_ai_scanrate
                if (!excludedFieldnames.Contains("scanrate")) {
                    element.Scanrate = GetInt32FromDbField("scanrate", row);
                }
                // Property / Database field sys_adh_ai_ouns_flag
                if (!excludedFieldnames.Contains("ouns_flag")) {
                    element.Ouns_flag = GetInt32FromDbField("ouns_flag", row);
                }
                // Property / Database field sys_adh_ai_loop
                if (!excludedFieldnames.Contains("loop")) {
                    element.Loop = GetInt32FromDbField("loop", row);
                }
                // Property / Database field sys_adh_ai_unit
                if (!excludedFieldnames.Contains("unit")) {
                    element.Unit = GetInt32FromDbField("unit", row);
                }
                // Property / Database field sys_adh_ai_slot
                if (!excludedFieldnames.Contains("slot")) {
                    element.Slot = GetInt32FromDbField("slot", row);
                }
                // Property / Database field sys_adh_ai_channel
                if (!excludedFieldnames.Contains("channel")) {
                    element.Channel = GetInt32FromDbField("channel", row);
                }
                // Property / Database field sys_adh_ai_polltimer
                if (!excludedFieldnames.Contains("polltimer")) {
                    element.Polltimer = GetInt32FromDbField("polltimer", row);
                }
            }
            catch (Exception e) {
                // No SQL is available at row level, so "n.a." fills its slot in the message.
                // QueryList catches this exception per row, while ReadObject and the row handlers
                // let it propagate.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                dbg.Error(
                new Func<object, object>[] {
                            (msg) => {
                                return error;
                            }});
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            dbg.Debug((msg) => {
                return logInfoEnd2;
            });
            return element;
        }
        
        /// <summary>
        /// Writes the properties the object reports as used through IsFieldUsed. It returns true
        /// after the statement ran; any failure is rethrown, so a caller never actually receives
        /// false.
        /// </summary>
        public bool UpdateObject(DaoGcSysAdhAi obj) {
            CS3Trace dbg = OBJECT.CS3Trace(this);
            dbg.Debug((msg) => {
                return logInfoBeg2;
            });
            dbg.Debug(
            new Func<object, object>[] {
                        (input) => {
                            return obj.ToString();
                        }});
            bool returnValue = false;
            string sql = string.Empty;
            #region Database access
            try 
            {
                // The third argument of AddValueField is true only for hrdwr_id, the same column
                // that DeleteObject and mapOriginalPrimaryKeyToDao use to identify a row. All
                // other columns pass false.
                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);
                if (obj.IsFieldUsed("hrdwr_id")) {
                    builder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                }
                if (obj.IsFieldUsed("adhref")) {
                    builder.AddValueField("adhref", obj.Adhref, false);
                }
                if (obj.IsFieldUsed("status")) {
                    builder.AddValueField("status", obj.Status, false);
                }
                if (obj.IsFieldUsed("exclusive")) {
                    builder.AddValueField("exclusive", obj.Exclusive, false);
                }
                if (obj.IsFieldUsed("type")) {
                    builder.AddValueField("type", obj.Type, false);
                }
                if (obj.IsFieldUsed("chanformat")) {
                    builder.AddValueField("chanformat", obj.Chanformat, false);
                }
                if (obj.IsFieldUsed("fracfs_value")) {
                    builder.AddValueField("fracfs_value", obj.Fracfs_value, false);
                }
                if (obj.IsFieldUsed("rawvalue")) {
                    builder.AddValueField("rawvalue", obj.Rawvalue, false);
                }
                if (obj.IsFieldUsed("datatype")) {
                    builder.AddValueField("datatype", obj.Datatype, false);
                }
                if (obj.IsFieldUsed("scanenable")) {
                    builder.AddValueField("scanenable", obj.Scanenable, false);
                }
                if (obj.IsFieldUsed("scanrate")) {
                    builder.AddValueField("scanrate", obj.Scanrate, false);
                }
                if (obj.IsFieldUsed("ouns_flag")) {
                    builder.AddValueField("ouns_flag", obj.Ouns_flag, false);
                }
                if (obj.IsFieldUsed("loop")) {
                    builder.AddValueField("loop", obj.Loop, false);
                }
                if (obj.IsFieldUsed("unit")) {
                    builder.AddValueField("unit", obj.Unit, false);
                }
                if (obj.IsFieldUsed("slot")) {
                    builder.AddValueField("slot", obj.Slot, false);
                }
                if (obj.IsFieldUsed("channel")) {
                    builder.AddValueField("channel", obj.Channel, false);
                }
                if (obj.IsFieldUsed("polltimer")) {
                    builder.AddValueField("polltimer", obj.Polltimer, false);
                }
                sql = builder.ToString();
                dbg.Debug(
                new Func<object, object>[] {
                            (msg) => {
                                return string.Format(logInfoSql, sql);
                            }});
                // The statement is executed from the builder, not from the sql string, which is
                // used only for tracing and error text.
                connection.ExecuteNonQuery(builder);
                returnValue = true;
            }
            catch (Exception e) {
                returnValue = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                dbg.Error(
                new Func<object, object>[] {
                            (msgRetrieveError) => {
                                return error;
                            }});
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            #endregion Database access
            dbg.Debug((msg) => {
                return logInfoEnd2;
            });
            return returnValue;
        }
        
        /// <summary>
        /// Inserts one row with only the columns the object reports as used. It returns true on
        /// success and otherwise throws DaoGcCommonException.
        /// </summary>
        public bool InsertObject(DaoGcSysAdhAi obj) {
            CS3Trace dbg = OBJECT.CS3Trace(this);
            dbg.Debug((msg) => {
                return logInfoBeg2;
            });
            dbg.Debug(
            new Func<object, object>[] {
                        (input) => {
                            return obj.ToString();
                        }});
            bool returnValue = false;
            string sql = string.Empty;
            #region Database access
            try 
            {
                // Insert fields are added without the flag used by UpdateObject, because no row
                // has to be located first.
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("hrdwr_id")) {
                    builder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("adhref")) {
                    builder.AddValueField("adhref", obj.Adhref);
                }
                if (obj.IsFieldUsed("status")) {
                    builder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("exclusive")) {
                    builder.AddValueField("exclusive", obj.Exclusive);
                }
                if (obj.IsFieldUsed("type")) {
                    builder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("chanformat")) {
                    builder.AddValueField("chanformat", obj.Chanformat);
                }
                if (obj.IsFieldUsed("fracfs_value")) {
                    builder.AddValueField("fracfs_value", obj.Fracfs_value);
                }
                if (obj.IsFieldUsed("rawvalue")) {
                    builder.AddValueField("rawvalue", obj.Rawvalue);
                }
                if (obj.IsFieldUsed("datatype")) {
                    builder.AddValueField("datatype", obj.Datatype);
                }
                if (obj.IsFieldUsed("scanenable")) {
                    builder.AddValueField("scanenable", obj.Scanenable);
                }
                if (obj.IsFieldUsed("scanrate")) {
                    builder.AddValueField("scanrate", obj.Scanrate);
                }
                if (obj.IsFieldUsed("ouns_flag")) {
                    builder.AddValueField("ouns_flag", obj.Ouns_flag);
                }
                if (obj.IsFieldUsed("loop")) {
                    builder.AddValueField("loop", obj.Loop);
                }
                if (obj.IsFieldUsed("unit")) {
                    builder.AddValueField("unit", obj.Unit);
                }
                if (obj.IsFieldUsed("slot")) {
                    builder.AddValueField("slot", obj.Slot);
                }
                if (obj.IsFieldUsed("channel")) {
                    builder.AddValueField("channel", obj.Channel);
                }
                if (obj.IsFieldUsed("polltimer")) {
                    builder.AddValueField("polltimer", obj.Polltimer);
                }
                sql = builder.ToString();
                dbg.Debug(
                new Func<object, object>[] {
                            (msg) => {
                                return string.Format(logInfoSql, sql);
                            }});
                connection.ExecuteNonQuery(builder);
                returnValue = true;
            }
            catch (Exception e) {
                returnValue = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                dbg.Error(
                new Func<object, object>[] {
                            (msgRetrieveError) => {
                                return error;
                            }});
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            #endregion Database access
            dbg.Debug((msg) => {
                return logInfoEnd2;
            });
            return returnValue;
        }
        
        /// <summary>
        /// Deletes by hrdwr_id alone. No other property of the object affects which rows are
        /// removed.
        /// </summary>
        public bool DeleteObject(DaoGcSysAdhAi obj) {
            CS3Trace dbg = OBJECT.CS3Trace(this);
            dbg.Debug((msg) => {
                return logInfoBeg2;
            });
            dbg.Debug(
            new Func<object, object>[] {
                        (input) => {
                            return obj.ToString();
                        }});
            bool returnValue = false;
            string sql = "";
            #region Database access
            try 
            {
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
                // Hrdwr_id is passed as read from the object, so the delete matches whatever value
                // the caller set there.
                builder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                sql = builder.ToString();
                dbg.Debug(
                new Func<object, object>[] {
                            (msg) => {
                                return string.Format(logInfoSql, sql);
                            }});
                connection.ExecuteNonQuery(builder);
                returnValue = true;
            }
            catch (Exception e) {
                returnValue = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                dbg.Error(
                new Func<object, object>[] {
                            (msgRetrieveError) => {
                                return error;
                            }});
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            #endregion Database access
            dbg.Debug((msg) => {
                return logInfoEnd2;
            });
            return returnValue;
        }
        
        /// <summary>
        /// Returns a new, unsaved instance with no database access. Persisting it requires
        /// InsertObject.
        /// </summary>
        public DaoGcSysAdhAi CreateObject() {
            DaoGcSysAdhAi obj = new DaoGcSysAdhAi();
            return obj;
        }
        
        /// <summary>
        /// Turns this accessor into a live reader of one row. The flag must be set before
        /// ReadObject runs, because ReadObject checks it to choose an active table and attach the
        /// handlers.
        /// </summary>
        public DaoGcSysAdhAi ReadActiveObject(DaoGcSysAdhAiPrimaryKey identifier, IList<string> excludedFieldnames) {
            if (_registerEvents) {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored so the row handlers convert later changes with the same exclusions as the
            // initial read.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }
        
        /// <summary>
        /// Live counterpart of QueryList, under the same one-active-query rule as ReadActiveObject.
        /// </summary>
        public IList<DaoGcSysAdhAi> QueryActiveList(DaoGcSysAdhAiPrimaryKey identifier, IList<string> excludedFieldnames) {
            if (_registerEvents) {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }
        
        /// <summary>
        /// Runs when a row of the active table changes. Only rows in Modified state produce an
        /// UPDATE event and rows in Added state an INSERT event; rows in any other state, such as
        /// Unchanged, raise nothing.
        /// </summary>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e) {
            System.Data.DataRow row = e.Row;
            // Check modified rows
            if (((row != null) 
                        && (row.RowState == System.Data.DataRowState.Modified))) {
                // A conversion failure here throws DaoGcCommonException out of the DataTable
                // event, back to whatever code changed the table.
                DaoGcSysAdhAi obj = ConvertRecordToObject(row, _excludedFieldnames);
                if ((DaoUpdateEvent != null)) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhAi>(obj, ActiveDataNotificationType.UPDATE));
                }
            }
            else {
                // Check added rows
                if (((row != null) 
                            && (row.RowState == System.Data.DataRowState.Added))) {
                    DaoGcSysAdhAi obj = ConvertRecordToObject(row, _excludedFieldnames);
                    // Fire "new" event
                    if ((DaoUpdateEvent != null)) {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhAi>(obj, ActiveDataNotificationType.INSERT));
                    }
                }
            }
        }
        
        /// <summary>
        /// RowDeleted is raised after the row is marked Deleted, when its current values can no
        /// longer be read, so only the original key is used to build the event payload.
        /// </summary>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e) {
            System.Data.DataRow row = e.Row;
            if (((row != null) 
                        && (row.RowState == System.Data.DataRowState.Deleted))) {
                DaoGcSysAdhAi obj = mapOriginalPrimaryKeyToDao(row);
                if ((DaoUpdateEvent != null)) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhAi>(obj, ActiveDataNotificationType.DELETE));
                }
            }
        }
        
        /// <summary>
        /// Reads hrdwr_id from the row's original version, since the current version of a deleted
        /// DataRow throws when accessed. Every other property stays at its default, so DELETE
        /// listeners get only the key.
        /// </summary>
        private static DaoGcSysAdhAi mapOriginalPrimaryKeyToDao(System.Data.DataRow row) {
            // Record primary key columns are still available and return a delete event
            DaoGcSysAdhAi result = new DaoGcSysAdhAi();
            result.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            return result;
        }
        
        /// <summary>
        /// Passes the shared empty list, so every column is selected and converted.
        /// </summary>
        public IList<DaoGcSysAdhAi> QueryActiveList(DaoGcSysAdhAiPrimaryKey identifier) {
            return QueryActiveList(identifier, emptyList);
        }
        
        /// <summary>
        /// Passes the shared empty list, so the live object carries all 17 columns.
        /// </summary>
        public DaoGcSysAdhAi ReadActiveObject(DaoGcSysAdhAiPrimaryKey identifier) {
            return ReadActiveObject(identifier, emptyList);
        }
        
        /// <summary>
        /// Equivalent to calling QueryList with no exclusions.
        /// </summary>
        public IList<DaoGcSysAdhAi> QueryList(DaoGcSysAdhAiPrimaryKey identifier) {
            return QueryList(identifier, emptyList);
        }
        
        /// <summary>
        /// Equivalent to calling ReadObject with no exclusions.
        /// </summary>
        public DaoGcSysAdhAi ReadObject(DaoGcSysAdhAiPrimaryKey identifier) {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Event log target used by every catch block, alongside the trace output.
        /// </summary>
        private Logging log = Logging.GetInstance();

        /// <summary>
        /// Does work only after an active query stored a table. Removing a newly created delegate
        /// works because delegate equality compares target and method. The table is then handed
        /// back to the connection, and both references are cleared so a second Dispose does
        /// nothing.
        /// </summary>
        public override void Dispose() {
            if ((_table != null)) {
                _table.RowChanged -= new System.Data.DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }

        /// <summary>
        /// Defaults to the shared empty list so handlers read all columns if no active call has set
        /// it.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        
        /// <summary>
        /// Static and shared by every instance as the "no exclusions" value; adding entries to it
        /// would change column selection for all accessors.
        /// </summary>
        private static List<string> emptyList = new List<string>();
    }
}
