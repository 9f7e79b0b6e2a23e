/*
 * Reads and writes rows of the printer table as DaoGcPrinter objects, and can keep a loaded table
 * live so that later row changes are reported as events. Each query builds a SqlSelectBuilder
 * keyed by a DaoGcPrinterPrimaryKey, which an optional list of excluded column names can narrow.
 * It gets a DataTable from the inherited connection and maps each row through
 * ConvertRecordToObject. Update, insert and delete build the matching statement from the fields
 * the object marks as used and run it as a non-query. The active methods set a one-shot flag,
 * remember the exclusions and delegate to the plain query, which then fetches an active table,
 * subscribes to its row events and keeps it until Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// The one-argument query and read overloads pass the shared empty list, so they exclude no
    /// column. The active and plain variants share one body and differ only through
    /// _registerEvents.
    /// </summary>
    internal class DaoGcPrinterAccessor : DBAccessBase, ITableAccessorEx<DaoGcPrinter, DaoGcPrinterPrimaryKey>, IActiveTableAccessor<DaoGcPrinter, DaoGcPrinterPrimaryKey>, ITableAccessor<DaoGcPrinter, DaoGcPrinterPrimaryKey>
    {
        /// <summary>
        /// Table name given to every statement builder in this class.
        /// </summary>
        private const string dbTable = "printer";
        /// <summary>
        /// Single static instance used wherever no exclusions apply; the code here only calls
        /// Contains on it.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Holds the active table after an active query so Dispose can detach its row handlers; it
        /// stays null for static queries.
        /// </summary>
        private System.Data.DataTable _table = null;
        /// <summary>
        /// Set once by ReadActiveObject or QueryActiveList and never cleared here. While it is
        /// true, every ReadObject and QueryList call on this instance also fetches an active table
        /// and subscribes to it.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Exclusions remembered from the active call, so the event handlers convert changed rows
        /// with the same columns skipped as the initial load.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        #region ITableAccessorEx Members

        /// <summary>
        /// Loads every printer row matching identifier and converts each one, keeping rows that
        /// fail conversion as flagged placeholders instead of aborting the whole query.
        /// </summary>
        public IList<DaoGcPrinter> QueryList(DaoGcPrinterPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var logHelper = this.CS3Trace();
            logHelper.Debug(msg => logInfoBeg2);

            IList<DaoGcPrinter> result = new List<DaoGcPrinter>();
            // Declared outside the try so the outer catch can report the index of the row being
            // processed when a failure escapes the loop.
            int idx = 0;

            // Held outside the try so error messages include the statement text; it is still empty
            // if building the statement fails.
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder selstatement = new SqlSelectBuilder(dbTable);
                selstatement.AddKeyBase(identifier);
                // With a null or empty exclusion list no select field is added and the column
                // choice is left to the builder. Otherwise each of the twelve columns that is not
                // excluded is added explicitly.
                if(excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if(!excludedFieldnames.Contains("printer_id"))
                        selstatement.AddSelectField("printer_id");

                    if(!excludedFieldnames.Contains("printer_name"))
                        selstatement.AddSelectField("printer_name");

                    if(!excludedFieldnames.Contains("loop"))
                        selstatement.AddSelectField("loop");

                    if(!excludedFieldnames.Contains("unit"))
                        selstatement.AddSelectField("unit");

                    if(!excludedFieldnames.Contains("address"))
                        selstatement.AddSelectField("address");

                    if(!excludedFieldnames.Contains("status"))
                        selstatement.AddSelectField("status");

                    if(!excludedFieldnames.Contains("lastused"))
                        selstatement.AddSelectField("lastused");

                    if(!excludedFieldnames.Contains("adhref"))
                        selstatement.AddSelectField("adhref");

                    if(!excludedFieldnames.Contains("type"))
                        selstatement.AddSelectField("type");

                    if(!excludedFieldnames.Contains("alarms_def"))
                        selstatement.AddSelectField("alarms_def");

                    if(!excludedFieldnames.Contains("results_def"))
                        selstatement.AddSelectField("results_def");

                    if(!excludedFieldnames.Contains("calibration_def"))
                        selstatement.AddSelectField("calibration_def");

                }
                sql = selstatement.ToString();
                logHelper.Debug(msg => string.Format(logInfoSql, sql));

                System.Data.DataTable table = null;
                // Static tables are plain snapshots; an active table is requested only after an
                // active entry point has set the flag.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selstatement);
                }
                else
                {
                    table = connection.CreateActiveTable(selstatement);
                }
                logHelper.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Despite its name, this counts the rows that failed conversion.
                int recordIsValidCounter = 0;
                for (idx = 0; idx < table.Rows.Count; idx++)
                {
                    DataRow row = table.Rows[idx];
                    // Created before the try, so a row that fails conversion still yields an
                    // object: the empty instance, flagged invalid and given the error text. This
                    // keeps result.Count equal to the row count. Example: 5 rows with 2 bad ones
                    // give 5 entries, 2 of them with RecordIsValid false, and one summary error
                    // reporting '2' records found invalid.
                    DaoGcPrinter element = new DaoGcPrinter();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        result.Add(element);
                    }
                    catch (Exception x)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, x.Message, idx.ToString(), sql);
                        result.Add(element);
                        recordIsValidCounter++;
                        logHelper.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                if (recordIsValidCounter > 0)
                {
                    logHelper.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row has been converted. The table is
                // stored so that Dispose can detach them.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception x)
            {
                // Failures outside per-row conversion, such as building the statement or fetching
                // the table, are logged to both the trace and the event log. They are rethrown
                // wrapped with the message, the row index and the SQL.
                string error = string.Format(errCommonErrorLoop2, x.Message, idx.ToString(), sql);
                logHelper.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, x);
            }

           	logHelper.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Loads the single printer row matching identifier, narrowing columns the same way as
        /// QueryList, and subscribes to the table when an active read is in progress.
        /// </summary>
        public DaoGcPrinter ReadObject(DaoGcPrinterPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var logHelper = this.CS3Trace();
            logHelper.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcPrinter result = null;
            try
            {
                SqlSelectBuilder selstatement = new SqlSelectBuilder(dbTable);
                selstatement.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("printer_id"))
                        selstatement.AddSelectField("printer_id");

                    if (!excludedFieldnames.Contains("printer_name"))
                        selstatement.AddSelectField("printer_name");

                    if (!excludedFieldnames.Contains("loop"))
                        selstatement.AddSelectField("loop");

                    if (!excludedFieldnames.Contains("unit"))
                        selstatement.AddSelectField("unit");

                    if (!excludedFieldnames.Contains("address"))
                        selstatement.AddSelectField("address");

                    if (!excludedFieldnames.Contains("status"))
                        selstatement.AddSelectField("status");

                    if (!excludedFieldnames.Contains("lastused"))
                        selstatement.AddSelectField("lastused");

                    if (!excludedFieldnames.Contains("adhref"))
                        selstatement.AddSelectField("adhref");

                    if (!excludedFieldnames.Contains("type"))
                        selstatement.AddSelectField("type");

                    if (!excludedFieldnames.Contains("alarms_def"))
                        selstatement.AddSelectField("alarms_def");

                    if (!excludedFieldnames.Contains("results_def"))
                        selstatement.AddSelectField("results_def");

                    if (!excludedFieldnames.Contains("calibration_def"))
                        selstatement.AddSelectField("calibration_def");

                }
                sql = selstatement.ToString();

                System.Data.DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selstatement);
                }
                else
                {
                    table = connection.CreateActiveTable(selstatement);
                }
                logHelper.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row is required, and zero or several rows throw. That exception is
                // caught by the outer catch below and wrapped again, so the caller sees a
                // DaoGcCommonException whose inner exception carries the row count. The error is
                // also logged twice.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcPrinter element = ConvertRecordToObject(row, excludedFieldnames);
                    result = element;

                    // Subscription happens only on the success path, so a failed active read
                    // leaves _table unset.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    logHelper.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception x)
            {
                string error = String.Format(errCommonError2, x.Message, sql);
                logHelper.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, x);
            }

            logHelper.Debug(msg => logInfoEnd2);
            return result;
        }


        /// <summary>
        /// Copies each column of row that is not excluded into a new DaoGcPrinter; excluded
        /// properties keep the defaults of a fresh instance. Used both for query results and for
        /// rows reported by the table events.
        /// </summary>
        private DaoGcPrinter ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            var logHelper = this.CS3Trace();
            logHelper.Debug(msg => logInfoBeg2);

            // A null list means nothing is excluded; replacing it lets every check below call
            // Contains without a null test.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcPrinter element = null;
            try
            {
                element = new DaoGcPrinter();
                if (!excludedFieldnames.Contains("printer_id"))
                {
                    // Only the key read passes an explicit default of 0; the other reads use the
                    // helper overloads without one.
                    element.Printer_id = GetInt32FromDbField("printer_id", row,(Int32)0);
                }
                if (!excludedFieldnames.Contains("printer_name"))
                {
                    element.Printer_name = GetStringFromDbField("printer_name", row);
                }
                if (!excludedFieldnames.Contains("loop"))
                {
                    element.Loop = GetInt32FromDbField("loop", row);
                }
                if (!excludedFieldnames.Contains("unit"))
                {
                    element.Unit = GetInt32FromDbField("unit", row);
                }
                if (!excludedFieldnames.Contains("address"))
                {
                    element.Address = GetStringFromDbField("address", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    element.Status = GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("lastused"))
                {
                    element.Lastused = GetDateTimeFromDbField("lastused", row);
                }
                if (!excludedFieldnames.Contains("adhref"))
                {
                    element.Adhref = GetInt32FromDbField("adhref", row);
                }
                if (!excludedFieldnames.Contains("type"))
                {
                    element.Type = GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("alarms_def"))
                {
                    element.Alarms_def = GetBooleanFromDbField("alarms_def", row);
                }
                if (!excludedFieldnames.Contains("results_def"))
                {
                    element.Results_def = GetBooleanFromDbField("results_def", row);
                }
                if (!excludedFieldnames.Contains("calibration_def"))
                {
                    element.Calibration_def = GetBooleanFromDbField("calibration_def", row);
                }
            }
            catch (Exception x)
            {
                // No SQL is known here, so the message records 'n.a.' in its place. QueryList
                // catches this per row and marks the element invalid instead of failing the whole
                // query.
                string error = String.Format(errCommonError2, x.Message, "n.a.");
                logHelper.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, x);
            }

            logHelper.Debug(msg => logInfoEnd2);
            return element;
        }

        /// <summary>
        /// Writes the fields the object reports as used to the printer table. It returns true on
        /// success and otherwise throws, so callers never receive false.
        /// </summary>
        public bool UpdateObject(DaoGcPrinter obj)
        {
            var logHelper = this.CS3Trace();
            {
                logHelper.Debug(msg => logInfoBeg2);
                logHelper.Debug(input => obj.ToString());

                bool result = false;
                string sql = string.Empty;
                try
                {
                    SqlUpdateBuilder upstatement = new SqlUpdateBuilder(dbTable);

                    // printer_id is the only field added with the third argument true, and it is
                    // the same column DeleteObject uses to identify a row. Every other column is
                    // added with false.
                    if (obj.IsFieldUsed("printer_id"))
                        upstatement.AddValueField("printer_id", obj.Printer_id, true);

                    if (obj.IsFieldUsed("printer_name"))
                        upstatement.AddValueField("printer_name", obj.Printer_name, false);

                    if (obj.IsFieldUsed("loop"))
                        upstatement.AddValueField("loop", obj.Loop, false);

                    if (obj.IsFieldUsed("unit"))
                        upstatement.AddValueField("unit", obj.Unit, false);

                    if (obj.IsFieldUsed("address"))
                        upstatement.AddValueField("address", obj.Address, false);

                    if (obj.IsFieldUsed("status"))
                        upstatement.AddValueField("status", obj.Status, false);

                    if (obj.IsFieldUsed("lastused"))
                        upstatement.AddValueField("lastused", obj.Lastused, false);

                    if (obj.IsFieldUsed("adhref"))
                        upstatement.AddValueField("adhref", obj.Adhref, false);

                    if (obj.IsFieldUsed("type"))
                        upstatement.AddValueField("type", obj.Type, false);

                    if (obj.IsFieldUsed("alarms_def"))
                        upstatement.AddValueField("alarms_def", obj.Alarms_def, false);

                    if (obj.IsFieldUsed("results_def"))
                        upstatement.AddValueField("results_def", obj.Results_def, false);

                    if (obj.IsFieldUsed("calibration_def"))
                        upstatement.AddValueField("calibration_def", obj.Calibration_def, false);

                    sql = upstatement.ToString();
                    logHelper.Debug(msg => string.Format(logInfoSql, sql));

                    connection.ExecuteNonQuery(upstatement);
                    result = true;
                }
                catch (Exception x)
                {
                    result = false;
                    string error = String.Format(errCommonError2, x.Message, sql);
                    logHelper.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, x);
                }
                logHelper.Debug(msg => logInfoEnd2);
                return result;
            }
        }

        /// <summary>
        /// Inserts a row built only from the fields the object reports as used, so unused columns
        /// are left to the database. Like UpdateObject, it returns true or throws.
        /// </summary>
        public bool InsertObject(DaoGcPrinter obj)
        {
            var logHelper = this.CS3Trace();
            {
                logHelper.Debug(msg => logInfoBeg2);
                logHelper.Debug(input => obj.ToString());

                bool result = false;
                string sql = string.Empty;
                try
                {
                    SqlInsertBuilder insstatement = new SqlInsertBuilder(dbTable);

                    if (obj.IsFieldUsed("printer_id"))
                        insstatement.AddValueField("printer_id", obj.Printer_id);

                    if (obj.IsFieldUsed("printer_name"))
                        insstatement.AddValueField("printer_name", obj.Printer_name);

                    if (obj.IsFieldUsed("loop"))
                        insstatement.AddValueField("loop", obj.Loop);

                    if (obj.IsFieldUsed("unit"))
                        insstatement.AddValueField("unit", obj.Unit);

                    if (obj.IsFieldUsed("address"))
                        insstatement.AddValueField("address", obj.Address);

                    if (obj.IsFieldUsed("status"))
                        insstatement.AddValueField("status", obj.Status);

                    if (obj.IsFieldUsed("lastused"))
                        insstatement.AddValueField("lastused", obj.Lastused);

                    if (obj.IsFieldUsed("adhref"))
                        insstatement.AddValueField("adhref", obj.Adhref);

                    if (obj.IsFieldUsed("type"))
                        insstatement.AddValueField("type", obj.Type);

                    if (obj.IsFieldUsed("alarms_def"))
                        insstatement.AddValueField("alarms_def", obj.Alarms_def);

                    if (obj.IsFieldUsed("results_def"))
                        insstatement.AddValueField("results_def", obj.Results_def);

                    if (obj.IsFieldUsed("calibration_def"))
                        insstatement.AddValueField("calibration_def", obj.Calibration_def);

                    sql = insstatement.ToString();
                    logHelper.Debug(msg => string.Format(logInfoSql, sql));

                    connection.ExecuteNonQuery(insstatement);
                    result = true;
                }
                catch (Exception x)
                {
                    result = false;
                    string error = String.Format(errCommonError2, x.Message, sql);
                    logHelper.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, x);
                }
                logHelper.Debug(msg => logInfoEnd2);
                return result;
            }
        }

        /// <summary>
        /// Deletes by printer_id alone, ignoring every other property of obj. Returns true or
        /// throws.
        /// </summary>
        public bool DeleteObject(DaoGcPrinter obj)
        {
            var logHelper = this.CS3Trace();
            {
                logHelper.Debug(msg => logInfoBeg2);
                logHelper.Debug(input => obj.ToString());

                bool result = false;
                string sql = "";
                try
                {
                    SqlDeleteBuilder delstatement = new SqlDeleteBuilder(dbTable);
                    delstatement.AddValueArgument("printer_id", obj.Printer_id);

                    sql = delstatement.ToString();
                    logHelper.Debug(msg => string.Format(logInfoSql, sql));

                    connection.ExecuteNonQuery(delstatement);
                    result = true;
                }
                catch (Exception x)
                {
                    result = false;
                    string error = String.Format(errCommonError2, x.Message, sql);
                    logHelper.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, x);
                }
                logHelper.Debug(msg => logInfoEnd2);
                return result;
            }
        }


        /// <summary>
        /// Returns a fresh DaoGcPrinter without touching the database.
        /// </summary>
        public DaoGcPrinter CreateObject()
        {
            return new DaoGcPrinter();
        }

        #endregion ITableAccessorEx Members

        #region ITableAccessorEx Members

        /// <summary>
        /// Starts the single live read allowed per accessor, so a second active call on the same
        /// instance throws. The flag is set before the read and not cleared if the read fails, so
        /// that instance then refuses further active calls as well.
        /// </summary>
        public DaoGcPrinter ReadActiveObject(DaoGcPrinterPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            // Stored before delegating so the row handlers later convert with the same exclusions.
            // A null list is accepted because ConvertRecordToObject replaces null with the empty
            // list.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// List counterpart of ReadActiveObject with the same one-shot guard. Every loaded row
        /// stays in the subscribed table, so a change to any of them raises DaoUpdateEvent.
        /// </summary>
        public IList<DaoGcPrinter> QueryActiveList(DaoGcPrinterPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames );
        }

        /// <summary>
        /// Turns row changes in the active table into DaoUpdateEvent notifications. Modified rows
        /// are reported as UpdatedData and Added rows as NewData. Any other state, such as a row
        /// made Unchanged by accepting changes, raises nothing. The row is converted before the
        /// subscriber check, so a conversion failure throws from the event even with no listeners.
        /// </summary>
        void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcPrinter element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcPrinter>(element, ActiveDataNotificationType.UpdatedData));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcPrinter element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcPrinter>(element, ActiveDataNotificationType.NewData));
                }
            }
        }

        /// <summary>
        /// Reports deleted rows as DeletedData. The event object carries only the key, because a
        /// deleted DataRow no longer exposes its current values.
        /// </summary>
        void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcPrinter element = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcPrinter>(element, ActiveDataNotificationType.DeletedData));
                }
            }
        }

        private static DaoGcPrinter mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcPrinter element = new DaoGcPrinter();
            // Read through the original-value helper, since the current version of a deleted row
            // cannot be accessed. All other properties stay at their defaults.
            element.Printer_id = DataConversionHelper.GetInt32FromOriginalDbField("printer_id", row);
            return element;
        }

        /// <summary>
        /// Raised only from the table handlers, so it fires only for an accessor that has completed
        /// an active query.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcPrinter>> DaoUpdateEvent;

        #endregion ITableAccessorEx Members

        #region IActiveTableAccessor Member

        /// <summary>
        /// Forwards with the shared empty list, so no column is excluded, either now or in later
        /// event conversions.
        /// </summary>
        public IList<DaoGcPrinter> QueryActiveList(DaoGcPrinterPrimaryKey identifier)
        {
            return this.QueryActiveList(identifier, emptyList);
        }

        public DaoGcPrinter ReadActiveObject(DaoGcPrinterPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        #endregion IActiveTableAccessor Member

        #region ITableAccessor Member

        /// <summary>
        /// Plain query with no exclusions. It still takes the active path if an active call has
        /// already set the flag on this instance.
        /// </summary>
        public IList<DaoGcPrinter> QueryList(DaoGcPrinterPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }

        public DaoGcPrinter ReadObject(DaoGcPrinterPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }

        #endregion ITableAccessor Member

        /// <summary>
        /// Detaches both handlers and disposes the active table. Removing new delegate instances
        /// works because delegates compare equal by target and method. Setting _table to null makes
        /// a repeated call do nothing. _registerEvents stays set, so the instance still cannot
        /// start another active query.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }
    }
}
