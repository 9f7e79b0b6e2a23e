/*
 * Maps rows of the Maxum table sys_adh_di to DaoGcSysAdhDi objects and back, building SELECT,
 * UPDATE, INSERT and DELETE statements with the Sql*Builder classes and running them on
 * connection. Reads pass through ConvertRecordToObject, which fills only the fields not named in
 * the exclusion list. An accessor can run one active read (ReadActiveObject or QueryActiveList).
 * That read sets _registerEvents, fetches an active table and keeps it in _table with row handlers
 * attached. Later row changes are then turned into DaoUpdateEvent notifications until Dispose
 * detaches the handlers. Every failure is traced, logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


using Siemens.MelveTra.GC.DbAccess;

using Siemens.MelveTra.GC.CommonUtilities;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
    /// <summary>
    /// TableAccessor class for the table: sys_adh_di
    /// 
    /// </summary>

    internal class DaoGcSysAdhDiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAdhDi, DaoGcSysAdhDiPrimaryKey> {

        #region Definition

        /// <summary>
        /// Table name handed to every SQL builder in this class, so all statements target the same
        /// table.
        /// </summary>
        private const string dbTable = "sys_adh_di";   // Maxum db table name for source table


        /// <summary>
        /// One empty list shared by all instances, used as the "exclude nothing" default by the
        /// short overloads and by ConvertRecordToObject when given null.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// Event logger that receives each error alongside the trace output, just before the error
        /// is rethrown.
        /// </summary>
        Logging log = Logging.GetInstance();

        /// <summary>
        /// Holds the table from the single active query so its RowChanged and RowDeleted handlers
        /// stay attached; it stays null for static reads and is released in Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Exclusion list from the active query, kept so the row handlers convert changed rows with
        /// the same field set as the original read.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Set to true by the active methods before they delegate to the plain read. It selects
        /// CreateActiveTable over CreateStaticTable and makes a second active call on the same
        /// accessor throw.
        /// </summary>
        private bool _registerEvents = false;

        /// <summary>
        /// Raised from the row handlers of the active table with Insert, Update or Delete, carrying
        /// the converted object (only the key for Delete).
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysAdhDi>> DaoUpdateEvent;

        #endregion


        #region constructors/destructors


        public DaoGcSysAdhDiAccessor() {
            // nothing todo here...
        }

        #endregion


        #region Public Interface ITableAccessor<DaoSysAdhDio>   

      
        /// <summary>
        /// Active overloads without exclusions: they pass the shared empty list, so every column is
        /// read and mapped.
        /// </summary>
        public IList<DaoGcSysAdhDi> QueryActiveList(DaoGcSysAdhDiPrimaryKey identifier) {
            return this.QueryActiveList(identifier, emptyList);
        }

   
        public DaoGcSysAdhDi ReadActiveObject(DaoGcSysAdhDiPrimaryKey identifier) {
            return this.ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Static overloads without exclusions; these also start an active read if an active method
        /// has already set _registerEvents.
        /// </summary>
        public IList<DaoGcSysAdhDi> QueryList(DaoGcSysAdhDiPrimaryKey identifier) {
            return this.QueryList(identifier, emptyList);
        }

        public DaoGcSysAdhDi ReadObject(DaoGcSysAdhDiPrimaryKey identifier) {
            return this.ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Detaches both handlers before disposing the active table, so no DaoUpdateEvent fires
        /// from it afterwards. Calling it again, or when only static reads were made, does nothing
        /// because _table is null.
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

        #region Implementation of ITableAccessor<DaoSysAdhDi>

        /// <summary>
        /// Selects every row matching the key fields of identifier and converts each to a
        /// DaoGcSysAdhDi. A row that fails conversion does not abort the query. It is added as a
        /// blank object marked invalid, so the result has one entry per table row. Any other
        /// failure (building, fetching) is logged and rethrown as DaoGcCommonException.
        /// </summary>
        public IList<DaoGcSysAdhDi> QueryList(DaoGcSysAdhDiPrimaryKey identifier, IList<string> excludedFieldnames) {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(
                   msg => logInfoBeg2
                );


            IList<DaoGcSysAdhDi> listOfObject = new List<DaoGcSysAdhDi>();
            // Counts rows that failed conversion, despite its name; a non-zero value triggers one
            // summary error after the loop.
            int recordIsValidCounter = 0;
            // Declared outside the loop so the outer catch can report how far the loop got when an
            // error escapes it.
            int i = 0;
            string sql = string.Empty;

            try {

                SqlSelectBuilder sqlBuilder = new SqlSelectBuilder(dbTable);

                // Restricts the SELECT to the key values carried by identifier.
                sqlBuilder.AddKeyBase(identifier);
          
                // With a null or empty list no select field is added, leaving the column list to
                // SqlSelectBuilder. Otherwise each of the 14 columns is added unless it is
                // excluded, e.g. excluding "value" and "timestamp" selects the other 12.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0) {

                    // warning structure is addtional reversed ;-)
                    if ((!excludedFieldnames.Contains("hrdwr_id"))) { sqlBuilder.AddSelectField("hrdwr_id" ); }
                    if ((!excludedFieldnames.Contains("adhref"))) { sqlBuilder.AddSelectField("adhref" ); }
                    if ((!excludedFieldnames.Contains("status"))) { sqlBuilder.AddSelectField("status" ); }
                    if ((!excludedFieldnames.Contains("exclusive"))) { sqlBuilder.AddSelectField("exclusive" ); }
                    if ((!excludedFieldnames.Contains("type"))) { sqlBuilder.AddSelectField("type" ); }
                    if ((!excludedFieldnames.Contains("chanformat"))) { sqlBuilder.AddSelectField("chanformat" ); }
                    if ((!excludedFieldnames.Contains("timestamp"))) { sqlBuilder.AddSelectField("timestamp" ); }
                    if ((!excludedFieldnames.Contains("value"))) { sqlBuilder.AddSelectField("value" ); }
                    if ((!excludedFieldnames.Contains("scanenable"))) { sqlBuilder.AddSelectField("scanenable" ); }
                    if ((!excludedFieldnames.Contains("scanrate"))) { sqlBuilder.AddSelectField("scanrate" ); }
                    if ((!excludedFieldnames.Contains("loop"))) { sqlBuilder.AddSelectField("loop" ); }
                    if ((!excludedFieldnames.Contains("unit"))) { sqlBuilder.AddSelectField("unit" ); }
                    if ((!excludedFieldnames.Contains("slot"))) { sqlBuilder.AddSelectField("slot" ); }
                    if ((!excludedFieldnames.Contains("channel"))) { sqlBuilder.AddSelectField("channel" ); }
                }

                // Text kept only for trace output and error messages; the builder itself is what
                // gets executed.
                sql = sqlBuilder.ToString();

                trace.Debug(
                    msg => string.Format(logInfoSql, sql)
                );

                DataTable table = null;

                // Active tables are fetched only while an active query is in progress; the choice
                // decides whether the table is kept and watched below.
                if (!_registerEvents) {
                    table = connection.CreateStaticTable(sqlBuilder);
                } else {
                    table = connection.CreateActiveTable(sqlBuilder);
                }

                trace.Info(
                     msg => string.Format(logInfoCnt, table.Rows.Count.ToString())
                );

                for (i = 0; i < table.Rows.Count; i++) {

                    DataRow row = table.Rows[i];
                    // Created before the conversion so that, if ConvertRecordToObject throws, this
                    // blank object is what gets flagged invalid and added.
                    DaoGcSysAdhDi element = new DaoGcSysAdhDi();
                    try {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        listOfObject.Add(element);
                    } catch (Exception e1) {
                        // The invalid info records the exception message, the row index and the
                        // SQL, e.g. row 3 of 10 failing yields one invalid entry at index 3 and a
                        // counter of 1.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e1.Message, i.ToString(), sql);
                        listOfObject.Add(element);
                        recordIsValidCounter = recordIsValidCounter + 1;
                        trace.Warn(
                            msg => element.RecordIsInvalidInfo
                        );
                    } //try

                } //for

                // One error summarizing all invalid rows, in addition to the per-row warnings.
                if (recordIsValidCounter > 0) {
                    trace.Error(
                        msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql)
                    );

                } //if

                // The handlers are attached only after all rows have been converted. Keeping the
                // table in _table lets Dispose detach them later.
                if (_registerEvents) {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }

            } catch (Exception e) {

                // Reports the loop index reached (0 if the failure came before the loop) together
                // with the SQL, then logs and rethrows wrapped.
                string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                trace.Error(
                    msg => error
                );

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);

            } //try catch

            trace.Debug(
                   msg => logInfoEnd2
                );

            return listOfObject;
        } //method

        /// <summary>
        /// Reads the single row matching identifier. Exactly one row is required; zero or several
        /// rows raise DaoGcCommonException. On an active read the table is watched only when a row
        /// was found.
        /// </summary>
        public DaoGcSysAdhDi ReadObject(DaoGcSysAdhDiPrimaryKey identifier, IList<string> excludedFieldnames) {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(
                   msg => logInfoBeg2
                );

            string sql = string.Empty;
            DaoGcSysAdhDi result = null;

            try {

                SqlSelectBuilder sqlBuilder = new SqlSelectBuilder(dbTable);

                sqlBuilder.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0) {

                    // warning structure is addtional reversed ;-)
                    if ((!excludedFieldnames.Contains("hrdwr_id"))) { sqlBuilder.AddSelectField("hrdwr_id" ); }
                    if ((!excludedFieldnames.Contains("adhref"))) { sqlBuilder.AddSelectField("adhref" ); }
                    if ((!excludedFieldnames.Contains("status"))) { sqlBuilder.AddSelectField("status" ); }
                    if ((!excludedFieldnames.Contains("exclusive"))) { sqlBuilder.AddSelectField("exclusive" ); }
                    if ((!excludedFieldnames.Contains("type"))) { sqlBuilder.AddSelectField("type" ); }
                    if ((!excludedFieldnames.Contains("chanformat"))) { sqlBuilder.AddSelectField("chanformat" ); }
                    if ((!excludedFieldnames.Contains("timestamp"))) { sqlBuilder.AddSelectField("timestamp" ); }
                    if ((!excludedFieldnames.Contains("value"))) { sqlBuilder.AddSelectField("value" ); }
                    if ((!excludedFieldnames.Contains("scanenable"))) { sqlBuilder.AddSelectField("scanenable" ); }
                    if ((!excludedFieldnames.Contains("scanrate"))) { sqlBuilder.AddSelectField("scanrate" ); }
                    if ((!excludedFieldnames.Contains("loop"))) { sqlBuilder.AddSelectField("loop" ); }
                    if ((!excludedFieldnames.Contains("unit"))) { sqlBuilder.AddSelectField("unit" ); }
                    if ((!excludedFieldnames.Contains("slot"))) { sqlBuilder.AddSelectField("slot" ); }
                    if ((!excludedFieldnames.Contains("channel"))) { sqlBuilder.AddSelectField("channel" ); }
                }

                sql = sqlBuilder.ToString();


                DataTable table = null;

                if (!_registerEvents) {
                    table = connection.CreateStaticTable(sqlBuilder);
                } else {
                    table = connection.CreateActiveTable(sqlBuilder);
                }

                trace.Info(
                     msg => string.Format(logInfoCnt, table.Rows.Count)
                );


                // With 0 rows (no match) or 2 rows (the key did not identify a single record) the
                // else branch raises an error instead of returning null or the first row.
                if (table.Rows.Count == 1) {
                    DataRow getRow = table.Rows[0];
                    result = this.ConvertRecordToObject(getRow, excludedFieldnames);
                    
                    if (_registerEvents) {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                } else {
                    // This exception is thrown inside the try, so the catch below logs it a second
                    // time and wraps it again with the SQL text.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(
                        msg => error
                    );

                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);

                } //if

            } catch (Exception e) {

                // Wraps every failure in this method, including the row-count error above, with
                // its message and the SQL.
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(
                    msg => error
                );

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);

            } //try catch

            trace.Debug(
                   msg => logInfoEnd2
                );

            return result;
        } //method

        /// <summary>
        /// Builds a DaoGcSysAdhDi from one DataRow, reading each column with the typed
        /// GetXFromDbField helper unless the column is excluded. Excluded properties keep the
        /// defaults of a new object. Any read failure is logged and rethrown wrapped, which
        /// QueryList catches per row.
        /// </summary>
        private DaoGcSysAdhDi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames) {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(
                   msg => logInfoBeg2
                );

            // A null list means "exclude nothing", so the Contains checks below never run on null.
            if (excludedFieldnames == null) {
                excludedFieldnames = emptyList;
            }

            DaoGcSysAdhDi element = null;

            try {
                element = new DaoGcSysAdhDi();

                // Column types set here: hrdwr_id is read as string; exclusive, value and
                // scanenable as boolean; timestamp as DateTime; the rest as Int32.
                if ((!excludedFieldnames.Contains("hrdwr_id"))) { element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row); }
                if ((!excludedFieldnames.Contains("adhref"))) { element.Adhref = GetInt32FromDbField("adhref", row); }
                if ((!excludedFieldnames.Contains("status"))) { element.Status = GetInt32FromDbField("status", row); }
                if ((!excludedFieldnames.Contains("exclusive"))) { element.Exclusive = GetBooleanFromDbField("exclusive", row); }
                if ((!excludedFieldnames.Contains("type"))) { element.Type = GetInt32FromDbField("type", row); }
                if ((!excludedFieldnames.Contains("chanformat"))) { element.Chanformat = GetInt32FromDbField("chanformat", row); }
                if ((!excludedFieldnames.Contains("timestamp"))) { element.Timestamp = GetDateTimeFromDbField("timestamp", row); }
                if ((!excludedFieldnames.Contains("value"))) { element.Value = GetBooleanFromDbField("value", row); }
                if ((!excludedFieldnames.Contains("scanenable"))) { element.Scanenable = GetBooleanFromDbField("scanenable", row); }
                if ((!excludedFieldnames.Contains("scanrate"))) { element.Scanrate = GetInt32FromDbField("scanrate", row); }
                if ((!excludedFieldnames.Contains("loop"))) { element.Loop = GetInt32FromDbField("loop", row); }
                if ((!excludedFieldnames.Contains("unit"))) { element.Unit = GetInt32FromDbField("unit", row); }
                if ((!excludedFieldnames.Contains("slot"))) { element.Slot = GetInt32FromDbField("slot", row); }
                if ((!excludedFieldnames.Contains("channel"))) { element.Channel = GetInt32FromDbField("channel", row); }
            } catch (Exception e1) {
                // No SQL is available at this level, so "n.a." fills the statement slot of the
                // message.
                string error = string.Format(errCommonError2, e1.Message, "n.a.");
                trace.Error(
                    msg => error
                );

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e1);

            } //try

            trace.Debug(
                    msg => logInfoEnd2
                );

            return element;
        }

        /// <summary>
        /// Writes the fields the object reports as used into an UPDATE on sys_adh_di. It returns
        /// true once ExecuteNonQuery completes. On failure it throws DaoGcCommonException rather
        /// than returning false.
        /// </summary>
        public bool UpdateObject(DaoGcSysAdhDi obj) {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(
                   msg => logInfoBeg2
                );

            trace.Debug(
                    input => obj.ToString()
               );

            bool result = false;
            string sql = string.Empty;

            try {

                SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder(dbTable);

                // Only fields for which IsFieldUsed is true enter the statement. hrdwr_id is the
                // only one passed with true as the third argument.
                if (obj.IsFieldUsed("hrdwr_id")) { sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true); }
                if (obj.IsFieldUsed("adhref")) { sqlBuilder.AddValueField("adhref", obj.Adhref, false); }
                if (obj.IsFieldUsed("status")) { sqlBuilder.AddValueField("status", obj.Status, false); }
                if (obj.IsFieldUsed("exclusive")) { sqlBuilder.AddValueField("exclusive", obj.Exclusive, false); }
                if (obj.IsFieldUsed("type")) { sqlBuilder.AddValueField("type", obj.Type, false); }
                if (obj.IsFieldUsed("chanformat")) { sqlBuilder.AddValueField("chanformat", obj.Chanformat, false); }
                if (obj.IsFieldUsed("timestamp")) { sqlBuilder.AddValueField("timestamp", obj.Timestamp, false); }
                if (obj.IsFieldUsed("value")) { sqlBuilder.AddValueField("value", obj.Value, false); }
                if (obj.IsFieldUsed("scanenable")) { sqlBuilder.AddValueField("scanenable", obj.Scanenable, false); }
                if (obj.IsFieldUsed("scanrate")) { sqlBuilder.AddValueField("scanrate", obj.Scanrate, false); }
                if (obj.IsFieldUsed("loop")) { sqlBuilder.AddValueField("loop", obj.Loop, false); }
                if (obj.IsFieldUsed("unit")) { sqlBuilder.AddValueField("unit", obj.Unit, false); }
                if (obj.IsFieldUsed("slot")) { sqlBuilder.AddValueField("slot", obj.Slot, false); }
                if (obj.IsFieldUsed("channel")) { sqlBuilder.AddValueField("channel", obj.Channel, false); }

                sql = sqlBuilder.ToString();

                trace.Debug(
                    msg => string.Format(logInfoSql, sql)
                );

                // result becomes true only if this call returns without throwing.
                connection.ExecuteNonQuery(sqlBuilder);
                result = true;

            } catch (Exception e1) {
                result = false;

                string error = string.Format(errCommonError2, e1.Message, sql);
                trace.Error(
                    msg => error
                );

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e1);

            } //try

            trace.Debug(
               msg => logInfoEnd2
            );

            return result;
        }

        /// <summary>
        /// Inserts a row built from the fields the object reports as used; unused fields are left
        /// out of the INSERT entirely. Returns true on success and throws DaoGcCommonException on
        /// failure.
        /// </summary>
        public bool InsertObject(DaoGcSysAdhDi obj) {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(
                   msg => logInfoBeg2
                );

            trace.Debug(
                    input => obj.ToString()
               );


            bool result = false;
            string sql = string.Empty;

            try {
                // fill optional fields

                SqlInsertBuilder sqlBuilder = new SqlInsertBuilder(dbTable);


                // Same column order and IsFieldUsed filter as UpdateObject, but with no third
                // argument to AddValueField.
                if (obj.IsFieldUsed("hrdwr_id")) { sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id); }
                if (obj.IsFieldUsed("adhref")) { sqlBuilder.AddValueField("adhref", obj.Adhref); }
                if (obj.IsFieldUsed("status")) { sqlBuilder.AddValueField("status", obj.Status); }
                if (obj.IsFieldUsed("exclusive")) { sqlBuilder.AddValueField("exclusive", obj.Exclusive); }
                if (obj.IsFieldUsed("type")) { sqlBuilder.AddValueField("type", obj.Type); }
                if (obj.IsFieldUsed("chanformat")) { sqlBuilder.AddValueField("chanformat", obj.Chanformat); }
                if (obj.IsFieldUsed("timestamp")) { sqlBuilder.AddValueField("timestamp", obj.Timestamp); }
                if (obj.IsFieldUsed("value")) { sqlBuilder.AddValueField("value", obj.Value); }
                if (obj.IsFieldUsed("scanenable")) { sqlBuilder.AddValueField("scanenable", obj.Scanenable); }
                if (obj.IsFieldUsed("scanrate")) { sqlBuilder.AddValueField("scanrate", obj.Scanrate); }
                if (obj.IsFieldUsed("loop")) { sqlBuilder.AddValueField("loop", obj.Loop); }
                if (obj.IsFieldUsed("unit")) { sqlBuilder.AddValueField("unit", obj.Unit); }
                if (obj.IsFieldUsed("slot")) { sqlBuilder.AddValueField("slot", obj.Slot); }
                if (obj.IsFieldUsed("channel")) { sqlBuilder.AddValueField("channel", obj.Channel); }

                sql = sqlBuilder.ToString();

                trace.Debug(
                    msg => string.Format(logInfoSql, sql)
                );

                connection.ExecuteNonQuery(sqlBuilder);
                result = true;

            } catch (Exception e1) {
                result = false;

                string error = string.Format(errCommonError2, e1.Message, sql);
                trace.Error(
                    msg => error
                );

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e1);

            } //try

            trace.Debug(
                   msg => logInfoEnd2
                );

            return result;
        }

        /// <summary>
        /// Deletes by hrdwr_id alone, so all other properties of obj are ignored. Returns true on
        /// success and throws DaoGcCommonException on failure.
        /// </summary>
        public bool DeleteObject(DaoGcSysAdhDi obj) {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(
                   msg => logInfoBeg2
                );

            trace.Debug(
                   input => obj.ToString()
               );

            bool result = false;
            string sql = "";

            try {

                SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder(dbTable);

                // hrdwr_id is the only condition of the DELETE, so every row carrying this value
                // is removed.
                sqlBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = sqlBuilder.ToString();

                trace.Debug(
                    msg => string.Format(logInfoSql, sql)
                );

                connection.ExecuteNonQuery(sqlBuilder);
                result = true;

            } catch (Exception e1) {
                result = false;

                string error = string.Format(errCommonError2, e1.Message, sql);
                trace.Error(
                    msg => error
                );

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e1);

            } //try

            trace.Debug(
                   msg => logInfoEnd2
                );

            return result;
        }

        /// <summary>
        /// Returns a fresh object with no database access, e.g. to fill before InsertObject.
        /// </summary>
        public DaoGcSysAdhDi CreateObject() {
            return new DaoGcSysAdhDi();
        }

        /// <summary>
        /// Starts the one allowed active read of this accessor, then delegates to ReadObject, which
        /// fetches an active table and keeps it for notifications.
        /// </summary>
        public DaoGcSysAdhDi ReadActiveObject(DaoGcSysAdhDiPrimaryKey identifier, IList<string> excludedFieldnames) {

            if (_registerEvents) {
                // The guard also fires after a failed active read, because _registerEvents stays
                // set when the read throws.
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag and exclusion list must be set before delegating, since ReadObject and the
            // handlers read them.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// List form of ReadActiveObject with the same single-use guard. It delegates to QueryList,
        /// which keeps the fetched table and watches it.
        /// </summary>
        public IList<DaoGcSysAdhDi> QueryActiveList(DaoGcSysAdhDiPrimaryKey identifier, IList<string> excludedFieldnames) {

            if (_registerEvents) {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Handles RowChanged on the active table: modified rows become Update notifications and
        /// added rows become Insert notifications. Both are converted with the exclusion list of
        /// the active query. Other row states are ignored.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e) {
            DataRow row = e.Row;
            // RowState tells an edited existing row apart from a newly added one, which chooses
            // the notification type.
            if ((row != null) && (row.RowState == DataRowState.Modified)) {
                DaoGcSysAdhDi obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDi>(obj, ActiveDataNotificationType.Update));
                }
            } else if ((row != null) && (row.RowState == DataRowState.Added)) {
                DaoGcSysAdhDi obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDi>(obj, ActiveDataNotificationType.Insert));
                }
            } // else ignore
        }

        /// <summary>
        /// Handles RowDeleted on the active table by sending a Delete notification that carries
        /// only the key of the removed row.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e) {
            DataRow row = e.Row;
            if ((row != null) && (row.RowState == DataRowState.Deleted)) {
                // A deleted DataRow no longer exposes its current values, so the object is built
                // from the key in the row's original version.
                DaoGcSysAdhDi obj = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDi>(obj, ActiveDataNotificationType.Delete));
                }
            } // else ignore
        }

        /// <summary>
        /// Assumption: For table based on table-views nothing special required, i.e. that all key fields are present.
        /// </summary>
        private static DaoGcSysAdhDi mapOriginalPrimaryKeyToDao(DataRow row) {
            // Fills only Hrdwr_id, read through GetStringFromOriginalDbField; all other properties
            // keep the defaults of a new object.
            return new DaoGcSysAdhDi {
                Hrdwr_id =  DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id",row) };
        }

        #endregion


    } //class
} //namespace
