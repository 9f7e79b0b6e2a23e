/*
 * Maps rows of the sys_adh_di table to DaoGcSysAdhDi objects and writes those objects back with
 * insert, update and delete statements built by SQL builder classes. Reads go through QueryList or
 * ReadObject, which build a keyed SELECT and turn each returned DataRow into an object via
 * ConvertRecordToObject. The "active" variants set a flag so the connection returns a live table
 * whose row events are re-raised as DaoUpdateEvent notifications. The flag, the live table and its
 * connection are instance state shared by the query methods, the row handlers and Dispose, and an
 * accessor accepts only one active query. Every failure is logged to the trace and event log and
 * rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// One instance serves one table; it holds at most one live table subscription, which Dispose
    /// releases.
    /// </summary>
    internal class DaoGcSysAdhDiAccessor : DBAccessBase , ITableAccessorEx<DaoGcSysAdhDi, DaoGcSysAdhDiPrimaryKey>
    {
        // Specific fields
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "sys_adh_di";
        /// <summary>
        /// Live table whose row events are subscribed; set only by an active read, cleared by
        /// Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Connection that produced _table, kept so Dispose can call RemoveActiveTable on the same
        /// one.
        /// </summary>
        private RtrdbConnection _con;
        /// <summary>
        /// Columns left out when row events are converted; it must start as a non-null list because
        /// the handlers pass it to ConvertRecordToObject.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Shared by all instances and passed as "exclude nothing", so it must never be added to.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// Chooses between static and active tables in QueryList and ReadObject; once set it stays
        /// set for the accessor's lifetime, since Dispose does not reset it.
        /// </summary>
        private bool _registerEvents;

        #region IActiveTableAccessor<DaoGcSysAdhDi, DaoGcSysAdhDiPrimaryKey> Members

        

        /// <summary>
        /// Returns every row matching the key, one object per row; rows that fail conversion still
        /// appear in the list, flagged with RecordIsValid false, so the result count always equals
        /// the row count.
        /// </summary>
        public IList<DaoGcSysAdhDi> QueryList(DaoGcSysAdhDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            IList<DaoGcSysAdhDi> result = new List<DaoGcSysAdhDi>();

            // Declared outside the try so the outer catch can report the row index reached and the
            // SQL text; if the builder fails, sql is still empty.
            int i = 0;
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);
                // Select fields are named only when the exclusion list has entries; with a null or
                // empty list no AddSelectField call is made.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                        builder.AddSelectField("hrdwr_id");
                    if (!excludedFieldnames.Contains("adhref"))
                        builder.AddSelectField("adhref");
                    if (!excludedFieldnames.Contains("status"))
                        builder.AddSelectField("status");
                    if (!excludedFieldnames.Contains("exclusive"))
                        builder.AddSelectField("exclusive");
                    if (!excludedFieldnames.Contains("type"))
                        builder.AddSelectField("type");
                    if (!excludedFieldnames.Contains("chanformat"))
                        builder.AddSelectField("chanformat");
                    if (!excludedFieldnames.Contains("value"))
                        builder.AddSelectField("value");
                    if (!excludedFieldnames.Contains("scanenable"))
                        builder.AddSelectField("scanenable");
                    if (!excludedFieldnames.Contains("scanrate"))
                        builder.AddSelectField("scanrate");
                    if (!excludedFieldnames.Contains("loop"))
                        builder.AddSelectField("loop");
                    if (!excludedFieldnames.Contains("unit"))
                        builder.AddSelectField("unit");
                    if (!excludedFieldnames.Contains("slot"))
                        builder.AddSelectField("slot");
                    if (!excludedFieldnames.Contains("channel"))
                        builder.AddSelectField("channel");
                    if (!excludedFieldnames.Contains("polltimer"))
                        builder.AddSelectField("polltimer");
                }

                sql = builder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // Once the active flag is set, plain QueryList and ReadObject calls also get
                // active tables.
                if (!_registerEvents)
                    table = connection.CreateStaticTable(builder);
                else
                    table = connection.CreateActiveTable(builder);

                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Counts rows whose conversion failed, despite its name; any count above zero
                // produces one summary error after the loop.
                int recordIsValidCounter = 0;

                for (i = 0 ; i < table.Rows.Count ; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before the conversion so the catch has an object to flag: on failure
                    // this empty instance, not a partially filled one, is what gets added.
                    DaoGcSysAdhDi element = new DaoGcSysAdhDi();
                    try
                    {
                        // ConvertRecordToObject wraps its own failures in DaoGcCommonException,
                        // which the catch below turns into a per-row warning instead of aborting
                        // the query.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        result.Add(element);
                    }
                    catch (Exception e)
                    {
                        element.RecordIsValid = false;
                        // The message carries the failing row index and the SQL; for example, a
                        // bad row at index 3 is reported with "3".
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                        result.Add(element);
                        recordIsValidCounter++;
                        trc.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                if (recordIsValidCounter > 0)
                {
                    trc.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after all rows are converted, and _table and _con are
                // kept so Dispose can detach them; a second active table would replace the stored
                // references.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception e1)
            {
                // Reached for failures outside the per-row catch, such as building the SQL or
                // fetching the table.
                string error = string.Format(errCommonErrorLoop2, e1.Message, i.ToString(), sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e1);
            }

            trc.Debug(msg => logInfoEnd2);
            return result;
        }

        

        /// <summary>
        /// Returns the single object for the key, or throws when the query does not yield exactly
        /// one row.
        /// </summary>
        public DaoGcSysAdhDi ReadObject(DaoGcSysAdhDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcSysAdhDi result = null;
            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                        builder.AddSelectField("hrdwr_id");
                    if (!excludedFieldnames.Contains("adhref"))
                        builder.AddSelectField("adhref");
                    if (!excludedFieldnames.Contains("status"))
                        builder.AddSelectField("status");
                    if (!excludedFieldnames.Contains("exclusive"))
                        builder.AddSelectField("exclusive");
                    if (!excludedFieldnames.Contains("type"))
                        builder.AddSelectField("type");
                    if (!excludedFieldnames.Contains("chanformat"))
                        builder.AddSelectField("chanformat");
                    if (!excludedFieldnames.Contains("value"))
                        builder.AddSelectField("value");
                    if (!excludedFieldnames.Contains("scanenable"))
                        builder.AddSelectField("scanenable");
                    if (!excludedFieldnames.Contains("scanrate"))
                        builder.AddSelectField("scanrate");
                    if (!excludedFieldnames.Contains("loop"))
                        builder.AddSelectField("loop");
                    if (!excludedFieldnames.Contains("unit"))
                        builder.AddSelectField("unit");
                    if (!excludedFieldnames.Contains("slot"))
                        builder.AddSelectField("slot");
                    if (!excludedFieldnames.Contains("channel"))
                        builder.AddSelectField("channel");
                    if (!excludedFieldnames.Contains("polltimer"))
                        builder.AddSelectField("polltimer");
                }
                sql = builder.ToString();
                DataTable table = null;
                if (!_registerEvents)
                    table = connection.CreateStaticTable(builder);
                else
                    table = connection.CreateActiveTable(builder);

                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Zero rows and two or more rows are both treated as errors, so a missing record
                // cannot be told from a duplicate by return value.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    result = ConvertRecordToObject(row, excludedFieldnames);

                    if (_registerEvents)
                    {
                        // Handlers are attached only when exactly one row came back; otherwise the
                        // exception below is thrown first.
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    // The message holds the actual row count, for example "0" for a missing key or
                    // "2" for a duplicate.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // This exception is caught by the catch just below, so callers receive an
                    // outer DaoGcCommonException whose inner exception is this one, and the error
                    // is logged twice.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                // sql is set before the table is fetched, so connection failures are reported with
                // the statement text.
                string error = string.Format(errCommonError2, e.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trc.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Converts a DataRow, retrieved from a DataTable into a proper Object.
        /// If a field is contained in the excludedFieldnames list the value remains null.
        /// </summary>
        private DaoGcSysAdhDi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            // Used both for query results and for rows delivered by table events, so it must work
            // on a row of an active table.
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            // A null list means "exclude nothing" and is swapped for the shared empty list so the
            // Contains checks below are safe.
            if (excludedFieldnames == null)
                excludedFieldnames = emptyList;

            DaoGcSysAdhDi element = null;
            try
            {
                // Each column is read only when not excluded; excluded properties keep the
                // defaults of a new object.
                element = new DaoGcSysAdhDi();
                if (!excludedFieldnames.Contains("hrdwr_id"))
                    element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);

                if (!excludedFieldnames.Contains("adhref"))
                    element.Adhref = GetInt32FromDbField("adhref", row);

                if (!excludedFieldnames.Contains("status"))
                    element.Status = GetInt32FromDbField("status", row);

                if (!excludedFieldnames.Contains("exclusive"))
                    element.Exclusive = GetBooleanFromDbField("exclusive", row);

                if (!excludedFieldnames.Contains("type"))
                    element.Type = GetInt32FromDbField("type", row);

                if (!excludedFieldnames.Contains("chanformat"))
                    element.Chanformat = GetInt32FromDbField("chanformat", row);

                if (!excludedFieldnames.Contains("value"))
                    element.Value = GetBooleanFromDbField("value", row);

                if (!excludedFieldnames.Contains("scanenable"))
                    element.Scanenable = GetBooleanFromDbField("scanenable", row);

                if (!excludedFieldnames.Contains("scanrate"))
                    element.Scanrate = GetInt32FromDbField("scanrate", row);

                if (!excludedFieldnames.Contains("loop"))
                    element.Loop = GetInt32FromDbField("loop", row);

                if (!excludedFieldnames.Contains("unit"))
                    element.Unit = GetInt32FromDbField("unit", row);

                if (!excludedFieldnames.Contains("slot"))
                    element.Slot = GetInt32FromDbField("slot", row);

                if (!excludedFieldnames.Contains("channel"))
                    element.Channel = GetInt32FromDbField("channel", row);

                if (!excludedFieldnames.Contains("polltimer"))
                    element.Polltimer = GetInt32FromDbField("polltimer", row);

            }
            catch (Exception e)
            {
                // No SQL is available here, so a placeholder fills the statement slot of the
                // shared error format.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trc.Debug(msg => logInfoEnd2);
            return element;
        }

        /// <summary>
        /// Writes the object's used fields to the table and returns true, or throws
        /// DaoGcCommonException; the false assignment in the catch is never returned.
        /// </summary>
        public bool UpdateObject(DaoGcSysAdhDi obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool result = false;

            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);


                // The true flag is passed only for hrdwr_id, the same column DeleteObject and
                // mapOriginalPrimaryKeyToDao treat as the key.
                if (obj.IsFieldUsed("hrdwr_id"))
                    builder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);


                // Columns the object does not report as used are left out of the statement.
                if (obj.IsFieldUsed("adhref"))
                    builder.AddValueField("adhref", obj.Adhref, false);


                if (obj.IsFieldUsed("status"))
                    builder.AddValueField("status", obj.Status, false);


                if (obj.IsFieldUsed("exclusive"))
                    builder.AddValueField("exclusive", obj.Exclusive, false);


                if (obj.IsFieldUsed("type"))
                    builder.AddValueField("type", obj.Type, false);


                if (obj.IsFieldUsed("chanformat"))
                    builder.AddValueField("chanformat", obj.Chanformat, false);


                if (obj.IsFieldUsed("value"))
                    builder.AddValueField("value", obj.Value, false);


                if (obj.IsFieldUsed("scanenable"))
                    builder.AddValueField("scanenable", obj.Scanenable, false);


                if (obj.IsFieldUsed("scanrate"))
                    builder.AddValueField("scanrate", obj.Scanrate, false);


                if (obj.IsFieldUsed("loop"))
                    builder.AddValueField("loop", obj.Loop, false);


                if (obj.IsFieldUsed("unit"))
                    builder.AddValueField("unit", obj.Unit, false);


                if (obj.IsFieldUsed("slot"))
                    builder.AddValueField("slot", obj.Slot, false);


                if (obj.IsFieldUsed("channel"))
                    builder.AddValueField("channel", obj.Channel, false);


                if (obj.IsFieldUsed("polltimer"))
                    builder.AddValueField("polltimer", obj.Polltimer, false);

                sql = builder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                // The statement's outcome is not checked, so success is reported once the call
                // returns without throwing.
                connection.ExecuteNonQuery(builder);

                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trc.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Inserts a row from the object's used fields only, returning true or throwing
        /// DaoGcCommonException.
        /// </summary>
        public bool InsertObject(DaoGcSysAdhDi obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool result = false;

            string sql = string.Empty;
            try
            {
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);


                // Unlike the update builder, the insert builder gets no extra flag, so hrdwr_id is
                // added like any other column.
                if (obj.IsFieldUsed("hrdwr_id"))
                    builder.AddValueField("hrdwr_id", obj.Hrdwr_id);


                if (obj.IsFieldUsed("adhref"))
                    builder.AddValueField("adhref", obj.Adhref);


                if (obj.IsFieldUsed("status"))
                    builder.AddValueField("status", obj.Status);


                if (obj.IsFieldUsed("exclusive"))
                    builder.AddValueField("exclusive", obj.Exclusive);


                if (obj.IsFieldUsed("type"))
                    builder.AddValueField("type", obj.Type);


                if (obj.IsFieldUsed("chanformat"))
                    builder.AddValueField("chanformat", obj.Chanformat);


                if (obj.IsFieldUsed("value"))
                    builder.AddValueField("value", obj.Value);


                if (obj.IsFieldUsed("scanenable"))
                    builder.AddValueField("scanenable", obj.Scanenable);


                if (obj.IsFieldUsed("scanrate"))
                    builder.AddValueField("scanrate", obj.Scanrate);


                if (obj.IsFieldUsed("loop"))
                    builder.AddValueField("loop", obj.Loop);


                if (obj.IsFieldUsed("unit"))
                    builder.AddValueField("unit", obj.Unit);


                if (obj.IsFieldUsed("slot"))
                    builder.AddValueField("slot", obj.Slot);


                if (obj.IsFieldUsed("channel"))
                    builder.AddValueField("channel", obj.Channel);


                if (obj.IsFieldUsed("polltimer"))
                    builder.AddValueField("polltimer", obj.Polltimer);

                sql = builder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(builder);

                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trc.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Deletes by hrdwr_id alone; other properties of the object are ignored, so an object
        /// holding only that value is enough.
        /// </summary>
        public bool DeleteObject(DaoGcSysAdhDi obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool result = false;

            string sql = "";
            try
            {
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);

                // No IsFieldUsed check here, so hrdwr_id is always sent, even when the object
                // never set it.
                builder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = builder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(builder);

                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trc.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Returns a blank object for callers to fill before InsertObject or UpdateObject.
        /// </summary>
        public DaoGcSysAdhDi CreateObject()
        {
            return new DaoGcSysAdhDi();
        }

        /// <summary>
        /// Starts the accessor's only active query; a second call on the same instance throws.
        /// </summary>
        public DaoGcSysAdhDi ReadActiveObject(DaoGcSysAdhDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            // Set before the read so ReadObject picks the active table, and left set if the read
            // fails, so a retry on this instance also throws.
            _registerEvents = true;
            // Stored for the row event handlers, which convert later changes with the same
            // exclusions as the initial read.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Same one-active-query rule as ReadActiveObject, applied to a list result.
        /// </summary>
        public IList<DaoGcSysAdhDi> QueryActiveList(DaoGcSysAdhDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;
            // A null list stored here is still handled, because ConvertRecordToObject replaces
            // null with the shared empty list.
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Turns live-table row changes into DaoUpdateEvent notifications, using the row state to
        /// choose between update and insert.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Rows in any other state raise no event.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcSysAdhDi element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDi>(element, ActiveDataNotificationType.Update));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                // An added row is converted with the stored exclusions, like a modified one, so
                // subscribers see the same fields as in the initial read.
                DaoGcSysAdhDi element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDi>(element, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Reports deletions; only the key is available, so the event carries an object with just
        /// hrdwr_id set.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Current values of a deleted DataRow cannot be read, which is why the key comes from
            // the row's original version.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcSysAdhDi element = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDi>(element, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Builds a key-only object from the row's original version, the one version a deleted row
        /// still has.
        /// </summary>
        private static DaoGcSysAdhDi mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcSysAdhDi()
                {
                    Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row)
                };
        }

        /// <summary>
        /// Raised only for active queries; handlers run on whatever thread raises the table's row
        /// events.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysAdhDi>> DaoUpdateEvent;

        #endregion

        #region ITableAccessor<DaoGcSysAdhDi, DaoGcSysAdhDiPrimaryKey> Members

        /// <summary>
        /// The shared empty list means every column is read and every column appears in later
        /// events.
        /// </summary>
        public IList<DaoGcSysAdhDi> QueryActiveList(DaoGcSysAdhDiPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        

        /// <summary>
        /// Same as the overload with an exclusion list, with no columns excluded.
        /// </summary>
        public DaoGcSysAdhDi ReadActiveObject(DaoGcSysAdhDiPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        

        /// <summary>
        /// Non-active read of all columns; events are still wired if an active query already set
        /// the flag.
        /// </summary>
        public IList<DaoGcSysAdhDi> QueryList(DaoGcSysAdhDiPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        

        /// <summary>
        /// Non-active single read of all columns, with the same exactly-one-row rule.
        /// </summary>
        public DaoGcSysAdhDi ReadObject(DaoGcSysAdhDiPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        #endregion

        /// <summary>
        /// Does nothing unless an active read stored a table; a second call finds _table null and
        /// returns.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // A fresh delegate for the same method on this instance compares equal, so this
                // detaches the handler added in the query methods.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // Uses the stored connection because the active table was registered with that
                // one, then drops both references.
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
    }
}
