/*
 * Maps rows of the sys_rem_di table to DaoGcSysRemDi objects and back, building each SELECT,
 * UPDATE, INSERT and DELETE with the SQL builder classes and running it on the inherited
 * connection. QueryList and ReadObject build a select keyed by the primary key identifier,
 * optionally narrowed by excluded field names, and turn each DataRow into an object through
 * ConvertRecordToObject. The active variants set _registerEvents and store the exclusions before
 * delegating, so the read uses an active table whose RowChanged and RowDeleted events are then
 * forwarded as DaoUpdateEvent notifications. One accessor allows one active query, and Dispose
 * detaches the handlers and releases the kept table. Failures are traced, logged and rethrown as
 * DaoGcCommonException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Data;
using System.Data.Odbc;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
    /// <summary>
    /// This Object Accessor implements the access to the DataBase Table sys_rem_di.
    /// All queries, inserts, updates and deletes are running synchronous.
    /// A static table is used unless an active query is requested.
    ///
    /// Generator Version: 5.20.15.407
    /// </summary>
    internal class DaoGcSysRemDiAccessor: DBAccessBase, ITableAccessorEx<DaoGcSysRemDi, DaoGcSysRemDiPrimaryKey> {

        Logging log = Logging.GetInstance();
        /// <summary>
        /// Exclusions used by the row event handlers; it is replaced only by the active query
        /// methods, so later events map rows with the same field set the active query used.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        private const string dbTable = "sys_rem_di";
        /// <summary>
        /// Holds the table of the active query so Dispose can detach its handlers; it stays null
        /// for static reads.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Once set by ReadActiveObject or QueryActiveList it stays true, which both makes reads
        /// use an active table and blocks a second active query on the same accessor.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Shared by every instance and used as the default exclusion list, so adding a name to it
        /// would exclude that field for all accessors; it is static, so it is already set when the
        /// instance field above copies it.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        #region QueryList (public)

        /// <summary>
        /// Returns every row matching the key as an object; a row that fails to convert is still
        /// returned, marked with RecordIsValid false, so the count of results equals the count of
        /// rows read.
        /// </summary>
        public IList<DaoGcSysRemDi> QueryList(DaoGcSysRemDiPrimaryKey	identifier, IList<string> excludedFieldnames) {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug((msg) => { return logInfoBeg2; });

            IList<DaoGcSysRemDi> rows = new List<DaoGcSysRemDi>();
            // Declared outside the try so the outer error message can report the index of the row
            // reached when a failure occurred.
            int rowCounter = 0;

            // Kept outside the try so the catch can include the generated statement, or an empty
            // string if the builder failed first.
            String sql = string.Empty;

            try {
                SqlSelectBuilder SelectBuilder = new SqlSelectBuilder(dbTable);
                SelectBuilder.AddKeyBase(identifier);

                // With a null or empty exclusion list no select field is added explicitly and the
                // column list is left to the builder; otherwise each of the 13 columns not
                // excluded is added in the same order ConvertRecordToObject reads them.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
                    if (!excludedFieldnames.Contains("hrdwr_id")) {
                        SelectBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("adhref")) {
                        SelectBuilder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("status")) {
                        SelectBuilder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("exclusive")) {
                        SelectBuilder.AddSelectField("exclusive");
                    }
                    if (!excludedFieldnames.Contains("type")) {
                        SelectBuilder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("chanformat")) {
                        SelectBuilder.AddSelectField("chanformat");
                    }
                    if (!excludedFieldnames.Contains("timestamp")) {
                        SelectBuilder.AddSelectField("timestamp");
                    }
                    if (!excludedFieldnames.Contains("value")) {
                        SelectBuilder.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("scanenable")) {
                        SelectBuilder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate")) {
                        SelectBuilder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("rem_hrdwr_id")) {
                        SelectBuilder.AddSelectField("rem_hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("rem_name")) {
                        SelectBuilder.AddSelectField("rem_name");
                    }
                    if (!excludedFieldnames.Contains("linkref")) {
                        SelectBuilder.AddSelectField("linkref");
                    }
                }
                sql = SelectBuilder.ToString();
                trc.Debug((msg) => { return string.Format(logInfoSql, sql); });

                DataTable table = null;
                // The static table is used unless an active query set _registerEvents before
                // calling in.
                if (!_registerEvents) {
                    table = connection.CreateStaticTable(SelectBuilder);
                } else {
                    table = connection.CreateActiveTable(SelectBuilder);
                }
                trc.Info((msg) => { return string.Format(logInfoCnt, table.Rows.Count.ToString()); });

                // Despite its name this counts invalid records, those whose conversion threw.
                int recordIsValidCounter = 0;

                for (rowCounter = 0; rowCounter < table.Rows.Count; rowCounter++){
                    DataRow row = table.Rows[rowCounter];
                    // The fresh object created here is what gets marked invalid and added if
                    // conversion throws, so an invalid entry carries no field values from the row.
                    DaoGcSysRemDi element = new DaoGcSysRemDi();
                    try{
                        // ConvertRecordToObject wraps its own failures in DaoGcCommonException,
                        // which this inner catch turns into an invalid entry instead of ending the
                        // loop.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        rows.Add(element);
                    }catch (Exception ex){
                        element.RecordIsValid = false;
                        // The info records the error message, the row index and the SQL, e.g. a
                        // failure on the third row reports index 2.
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, ex.Message, rowCounter.ToString(), sql);

                        rows.Add(element);
                        recordIsValidCounter++;
                        trc.Warn((msg) => { return element.RecordIsInvalidInfo; });
                    }
                }
                // A single error summarises the invalid rows after the loop, in addition to one
                // warning per row.
                if (recordIsValidCounter > 0) {
                    trc.Error((msg) => { return string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql); });
                }
                // Handlers are attached only after every row has been converted, and the table is
                // kept so Dispose can detach them later.
                if (_registerEvents) {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }
            }catch (Exception ex){
                // Reached for failures outside the per-row handling, such as building the
                // statement or creating the table; rowCounter shows how far the loop got.
                string error = String.Format(errCommonErrorLoop2, ex.Message, rowCounter.ToString(), sql);
                trc.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trc.Debug((msg) => { return logInfoEnd2; });
            return rows;
        }

        #endregion

        #region ReadObject (public)

        /// <summary>
        /// Reads exactly one record by key; zero or several matching rows are treated as an error,
        /// so callers get either one object or an exception.
        /// </summary>
        public DaoGcSysRemDi ReadObject(DaoGcSysRemDiPrimaryKey	identifier, IList<string> excludedFieldnames) {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug((msg) => { return logInfoBeg2; });

            string sql = String.Empty;
            DaoGcSysRemDi element = null;
            try {
                SqlSelectBuilder SelectBuilder = new SqlSelectBuilder(dbTable);
                SelectBuilder.AddKeyBase(identifier);

                // Same field selection as QueryList: no explicit fields when the exclusion list is
                // null or empty.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
                    if (!excludedFieldnames.Contains("hrdwr_id")) {
                        SelectBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("adhref")) {
                        SelectBuilder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("status")) {
                        SelectBuilder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("exclusive")) {
                        SelectBuilder.AddSelectField("exclusive");
                    }
                    if (!excludedFieldnames.Contains("type")) {
                        SelectBuilder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("chanformat")) {
                        SelectBuilder.AddSelectField("chanformat");
                    }
                    if (!excludedFieldnames.Contains("timestamp")) {
                        SelectBuilder.AddSelectField("timestamp");
                    }
                    if (!excludedFieldnames.Contains("value")) {
                        SelectBuilder.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("scanenable")) {
                        SelectBuilder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate")) {
                        SelectBuilder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("rem_hrdwr_id")) {
                        SelectBuilder.AddSelectField("rem_hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("rem_name")) {
                        SelectBuilder.AddSelectField("rem_name");
                    }
                    if (!excludedFieldnames.Contains("linkref")) {
                        SelectBuilder.AddSelectField("linkref");
                    }
                }
                sql = SelectBuilder.ToString();
                DataTable table = null;
                if (!_registerEvents) {
                    table = connection.CreateStaticTable(SelectBuilder);
                } else {
                    table = connection.CreateActiveTable(SelectBuilder);
                }

                trc.Info((msg) => { return string.Format(logInfoCnt, table.Rows.Count); });

                // Example: a key matching 2 rows formats errNoUnicRecord2 with "2" and throws.
                if (table.Rows.Count == 1){
                    DataRow row = table.Rows[0];
                    element = ConvertRecordToObject(row, excludedFieldnames);
                    // Handlers are attached only when exactly one row was found and converted; on
                    // the error path the table is not kept.
                    if (_registerEvents) {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                }else{
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trc.Error((msgRetrieveError) => { return error; });
                    log.LogEvent(LoggingSeverity.Error, error);
                    // This exception is caught by the handler below, which logs it a second time
                    // and wraps it as the inner exception of a new DaoGcCommonException.
                    throw new DaoGcCommonException(error);
                }
            }catch (Exception eax) {
                string error = String.Format(errCommonError2, eax.Message, sql);
                trc.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, eax);
            }
            trc.Debug((msg) => { return logInfoEnd2; });
            return element;
        }

        #endregion

        #region ConvertRecordToObject (private)

        /// <summary>
        /// Fills a new object from the row, setting each of the 13 properties unless its column
        /// name is excluded, so excluded properties keep the defaults of a new DaoGcSysRemDi.
        /// </summary>
        private DaoGcSysRemDi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames) {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug((msg) => { return logInfoBeg2; });

            // A null list is treated as no exclusions, so every column is read; the event handlers
            // rely on this because _excludedFieldnames can be null if an active query was called
            // with null.
            if (excludedFieldnames == null) {
                excludedFieldnames = emptyList;
            }
            DaoGcSysRemDi element = null;
            // A failure on any field aborts the whole record; the SQL is unknown here, so the
            // message uses "n.a." in its place.
            try{
                element = new DaoGcSysRemDi();
                if (!excludedFieldnames.Contains("hrdwr_id")) {
                    element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                }
                if (!excludedFieldnames.Contains("adhref")) {
                    element.Adhref = GetInt32FromDbField("adhref", row);
                }
                if (!excludedFieldnames.Contains("status")) {
                    element.Status = GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("exclusive")) {
                    element.Exclusive = GetBooleanFromDbField("exclusive", row);
                }
                if (!excludedFieldnames.Contains("type")) {
                    element.Type = GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("chanformat")) {
                    element.Chanformat = GetInt32FromDbField("chanformat", row);
                }
                if (!excludedFieldnames.Contains("timestamp")) {
                    element.Timestamp = GetDateTimeFromDbField("timestamp", row);
                }
                if (!excludedFieldnames.Contains("value")) {
                    element.Value = GetBooleanFromDbField("value", row);
                }
                if (!excludedFieldnames.Contains("scanenable")) {
                    element.Scanenable = GetBooleanFromDbField("scanenable", row);
                }
                if (!excludedFieldnames.Contains("scanrate")) {
                    element.Scanrate = GetInt32FromDbField("scanrate", row);
                }
                if (!excludedFieldnames.Contains("rem_hrdwr_id")) {
                    element.Rem_hrdwr_id = GetStringFromDbField("rem_hrdwr_id", row);
                }
                if (!excludedFieldnames.Contains("rem_name")) {
                    element.Rem_name = GetInt32FromDbField("rem_name", row);
                }
                if (!excludedFieldnames.Contains("linkref")) {
                    element.Linkref = GetStringFromDbField("linkref", row);
                }
            }catch (Exception ex) {
                string error = String.Format(errCommonError2, ex.Message, "n.a.");
                trc.Error((msg) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trc.Debug((msg) => { return logInfoEnd2; });
            return element;
        }

        #endregion

        #region UpdateObject (public)

        /// <summary>
        /// Writes only the properties for which IsFieldUsed returns true; callers see true or a
        /// DaoGcCommonException, since the catch always rethrows.
        /// </summary>
        public bool UpdateObject(DaoGcSysRemDi obj) {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug((msg) => { return logInfoBeg2; });
            trc.Debug((input) => { return obj.ToString(); });

            bool result = false;
            String sql = string.Empty;

            try{
                SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder(dbTable);
                if (obj.IsFieldUsed("hrdwr_id")){
                    // hrdwr_id is the only field passed with the extra true argument; the insert
                    // path passes it without it.
                    updateBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id,true);
                }
                if (obj.IsFieldUsed("adhref")){
                    updateBuilder.AddValueField("adhref", obj.Adhref);
                }
                if (obj.IsFieldUsed("status")){
                    updateBuilder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("exclusive")){
                    updateBuilder.AddValueField("exclusive", obj.Exclusive);
                }
                if (obj.IsFieldUsed("type")){
                    updateBuilder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("chanformat")){
                    updateBuilder.AddValueField("chanformat", obj.Chanformat);
                }
                if (obj.IsFieldUsed("timestamp")){
                    updateBuilder.AddValueField("timestamp", obj.Timestamp);
                }
                if (obj.IsFieldUsed("value")){
                    updateBuilder.AddValueField("value", obj.Value);
                }
                if (obj.IsFieldUsed("scanenable")){
                    updateBuilder.AddValueField("scanenable", obj.Scanenable);
                }
                if (obj.IsFieldUsed("scanrate")){
                    updateBuilder.AddValueField("scanrate", obj.Scanrate);
                }
                if (obj.IsFieldUsed("rem_hrdwr_id")){
                    updateBuilder.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id);
                }
                if (obj.IsFieldUsed("rem_name")){
                    updateBuilder.AddValueField("rem_name", obj.Rem_name);
                }
                if (obj.IsFieldUsed("linkref")){
                    updateBuilder.AddValueField("linkref", obj.Linkref);
                }
                sql = updateBuilder.ToString();
                trc.Debug((msg) => { return string.Format(logInfoSql, sql); });
                // The statement text in sql is produced before execution only for tracing and the
                // error message; the builder itself is what gets executed.
                connection.ExecuteNonQuery(updateBuilder);

                result = true;
            }catch (Exception ex){
                result = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                trc.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            trc.Debug((msg) => { return logInfoEnd2; });
            return result;
        }

        #endregion

        #region InsertObject (public)

        /// <summary>
        /// Like UpdateObject, only properties marked used by IsFieldUsed become columns of the
        /// insert; it returns true or throws DaoGcCommonException.
        /// </summary>
        public bool InsertObject(DaoGcSysRemDi obj) {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug((msg) => { return logInfoBeg2; });
            trc.Debug((input) => { return obj.ToString(); });

            bool result = false;
            String sql = string.Empty;

            try{
                SqlInsertBuilder insertBuilder = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("hrdwr_id")){
                    insertBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("adhref")){
                    insertBuilder.AddValueField("adhref", obj.Adhref);
                }
                if (obj.IsFieldUsed("status")){
                    insertBuilder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("exclusive")){
                    insertBuilder.AddValueField("exclusive", obj.Exclusive);
                }
                if (obj.IsFieldUsed("type")){
                    insertBuilder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("chanformat")){
                    insertBuilder.AddValueField("chanformat", obj.Chanformat);
                }
                if (obj.IsFieldUsed("timestamp")){
                    insertBuilder.AddValueField("timestamp", obj.Timestamp);
                }
                if (obj.IsFieldUsed("value")){
                    insertBuilder.AddValueField("value", obj.Value);
                }
                if (obj.IsFieldUsed("scanenable")){
                    insertBuilder.AddValueField("scanenable", obj.Scanenable);
                }
                if (obj.IsFieldUsed("scanrate")){
                    insertBuilder.AddValueField("scanrate", obj.Scanrate);
                }
                if (obj.IsFieldUsed("rem_hrdwr_id")){
                    insertBuilder.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id);
                }
                if (obj.IsFieldUsed("rem_name")){
                    insertBuilder.AddValueField("rem_name", obj.Rem_name);
                }
                if (obj.IsFieldUsed("linkref")){
                    insertBuilder.AddValueField("linkref", obj.Linkref);
                }
                sql = insertBuilder.ToString();
                trc.Debug((msg) => { return string.Format(logInfoSql, sql); });
                connection.ExecuteNonQuery(insertBuilder);

                result = true;
            }catch (Exception ex){
                result = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                trc.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trc.Debug((msg) => { return logInfoEnd2; });
            return result;
        }

        #endregion

        #region DeleteObject (public)

        /// <summary>
        /// Deletes by hrdwr_id alone, whatever IsFieldUsed reports, so only that property of obj
        /// has to be set.
        /// </summary>
        public bool DeleteObject(DaoGcSysRemDi obj) {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug((msg) => { return logInfoBeg2; });
            trc.Debug((input) => { return obj.ToString(); });

            bool result = false;
            String sql = "";

            try{
                SqlDeleteBuilder deleteBuilder = new SqlDeleteBuilder(dbTable);
                deleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                sql = deleteBuilder.ToString();
                trc.Debug((msg) => { return string.Format(logInfoSql, sql); });
                connection.ExecuteNonQuery(deleteBuilder);

                result = true;
            }catch (Exception ex){
                result = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                trc.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trc.Debug((msg) => { return logInfoEnd2; });
            return result;
        }

        #endregion

        #region general methods

        /// <summary>
        /// Returns an object with default property values; no database access takes place.
        /// </summary>
        public DaoGcSysRemDi CreateObject() {
            return new DaoGcSysRemDi();
        }

        #endregion

        #region Implementation of IActiveTableAccessor

        /// <summary>
        /// Marks this accessor as active before delegating, so ReadObject creates an active table
        /// and subscribes to its row events.
        /// </summary>
        public DaoGcSysRemDi ReadActiveObject(DaoGcSysRemDiPrimaryKey	identifier, IList<string> excludedFieldnames) {
            // A second active call on the same accessor throws, since only one table's handlers
            // are tracked in _table.
            if (_registerEvents) {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored before the read so the event handlers later convert changed rows with the
            // same exclusions as the initial read.
            _excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Same guard and setup as ReadActiveObject, but delegates to QueryList so all matching
        /// rows are returned and their table is watched.
        /// </summary>
        public IList<DaoGcSysRemDi> QueryActiveList(DaoGcSysRemDiPrimaryKey	identifier, IList<string> excludedFieldnames) {
            if (_registerEvents) {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        #endregion

        #region Events

        /// <summary>
        /// Only used for "active" ObjectAccessors...
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e) {
            // Modified rows are reported as Update and added rows as Insert; rows in any other
            // state raise no event.
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified) {
                // The row is converted with the exclusions stored by the active query, so notified
                // objects carry the same fields as the initial result.
                DaoGcSysRemDi element = ConvertRecordToObject(row, _excludedFieldnames);
                // The event is raised only when there is at least one subscriber; the null check
                // prevents invoking an empty delegate.
                if (DaoUpdateEvent != null) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDi>(element, ActiveDataNotificationType.Update));
                }
            } else if (row != null && row.RowState == DataRowState.Added) {
                DaoGcSysRemDi element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDi>(element, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Only used for "active" ObjectAccessors...
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e) {
            // Only rows in the Deleted state are reported, with an object carrying just the key.
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted) {
                // A deleted row's current values cannot be read in ADO.NET, so the key is taken
                // from the original row version.
                DaoGcSysRemDi element = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDi>(element, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Use the originalDbValue for teh PRIMARY KEY!!!
        /// </summary>
        private static DaoGcSysRemDi mapOriginalPrimaryKeyToDao(DataRow row) {
            // Only Hrdwr_id is set; every other property keeps the default of a new object.
            return new DaoGcSysRemDi() {
                Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
            };
        }

        /// <summary>
        /// Raised from the row event handlers with the converted object and a notification type of
        /// Insert, Update or Delete.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysRemDi>> DaoUpdateEvent;

        #endregion

        #region non-generated wrapper methods

        /// <summary>
        /// The empty shared list means no fields are excluded; in the select paths this also means
        /// no explicit field list is added.
        /// </summary>
        public IList<DaoGcSysRemDi> QueryActiveList(DaoGcSysRemDiPrimaryKey	identifier) {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Delegates with no exclusions, so the single active record is read with all 13 fields.
        /// </summary>
        public DaoGcSysRemDi ReadActiveObject(DaoGcSysRemDiPrimaryKey	identifier) {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Static read with no exclusions; it becomes active only if an active query was made
        /// earlier on this accessor.
        /// </summary>
        public IList<DaoGcSysRemDi> QueryList(DaoGcSysRemDiPrimaryKey	identifier) {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Delegates with no exclusions; the one-row rule of ReadObject still applies.
        /// </summary>
        public DaoGcSysRemDi ReadObject(DaoGcSysRemDiPrimaryKey	identifier) {
            return ReadObject(identifier, emptyList);
        }

        #endregion

        #region DBAccessBase

        /// <summary>
        /// Detaches the handlers before disposing so the table no longer calls into this accessor;
        /// setting _table to null makes a second call do nothing, while _registerEvents stays set.
        /// </summary>
        public override void Dispose() {
            if (_table != null) {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;
                _table.Dispose();
                _table = null;
            }
        }

        #endregion
    }
}
