/*
 * Reads, writes and watches rows of the sys_ai table and maps each one to a DaoGcSysAi with eleven
 * columns, from hrdwr_id to scanrate. Every read goes through SqlSelectBuilder and
 * ConvertRecordToObject, and every write goes through an insert, update or delete builder run by
 * ExecuteNonQuery. Any failure is traced, logged and rethrown as DaoGcCommonException. An accessor
 * holds at most one active query: the Active methods set _registerEvents before reading, and the
 * read then keeps the live table and its connection. Row changes in that table are raised through
 * DaoUpdateEvent until Dispose detaches the handlers and releases the table.
 */
using Siemens.MelveTra.GC.BusinessLogic.DeviceBrowser.Types;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using ASG = Siemens.MelveTra.GC.CommonUtilities.AssertUtils;
using CTS = Siemens.MelveTra.GC.CommonUtilities.CS3Trace;
using OBJ = Siemens.MelveTra.GC.CommonUtilities.OBJECT;
using SDT = Siemens.MelveTra.GC.CommonUtilities.TimeFormatter;
using STH = Siemens.MelveTra.GC.BusinessLogic.Interfaces.StringConstants;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Holds per-instance state for one active query, so a separate instance is needed for each
    /// table that must be watched.
    /// </summary>
    internal class DaoGcSysAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAi, DaoGcSysAiPrimaryKey>
    {
        #region fields
        /// <summary>
        /// Event log target; each failure is written here as well as to the trace.
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Name of the table that every builder in this class targets.
        /// </summary>
        private const string dbTable = "sys_ai";
        /// <summary>
        /// Static, so all instances share this one list; it is the default "exclude nothing"
        /// argument and replaces a null list in ConvertRecordToObject.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Exclusion list kept from the active query so that later row-change events convert rows
        /// with the same columns the first read selected.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Live table of the active query, set only after a read with _registerEvents true; Dispose
        /// checks it for null to decide whether there is anything to release.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Connection that created _table, kept so that Dispose can remove the active table from
        /// the same connection.
        /// </summary>
        private RtrdbConnection _con;
        /// <summary>
        /// Chooses CreateActiveTable over CreateStaticTable and turns on event wiring; once set, it
        /// is never cleared, so a second active query on this instance throws.
        /// </summary>
        private bool _registerEvents;
        #endregion fields

        #region accessorMethods
        public DaoGcSysAiAccessor() : base() { }
        /// <summary>
        /// Returns one DaoGcSysAi per matching row, with no minimum or maximum count. A row that
        /// fails conversion is still returned, as an element marked invalid, so the list length
        /// always equals the row count. Any other failure throws DaoGcCommonException.
        /// </summary>
        public IList<DaoGcSysAi> QueryList(DaoGcSysAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var tr = OBJ.CS3Trace(this);
            tr.Debug(msg => logInfoBeg2);

            // prepare result variable
            IList<DaoGcSysAi> result = new List<DaoGcSysAi>();

            // Declared outside the try so the outer catch can report the index of the row that was
            // being processed; it stays 0 if the failure happens before the loop.
            var i = 0;

            string sql = string.Empty;
            try
            {
                // build sql
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                // Adds the key of the identifier as the filter of the query.
                sb.AddKeyBase(identifier);

                // With no exclusions, no select field is added and the column list is left to the
                // builder's default. Otherwise every column not excluded is listed: excluding
                // "rawvalue" and "status" selects the other 9 of the 11 columns.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sb.AddSelectField("hrdwr_id");
                    }

                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        sb.AddSelectField("adhref");
                    }

                    if (!excludedFieldnames.Contains("status"))
                    {
                        sb.AddSelectField("status");
                    }

                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        sb.AddSelectField("exclusive");
                    }

                    if (!excludedFieldnames.Contains("type"))
                    {
                        sb.AddSelectField("type");
                    }

                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        sb.AddSelectField("chanformat");
                    }

                    if (!excludedFieldnames.Contains("fracfs_value"))
                    {
                        sb.AddSelectField("fracfs_value");
                    }

                    if (!excludedFieldnames.Contains("rawvalue"))
                    {
                        sb.AddSelectField("rawvalue");
                    }

                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        sb.AddSelectField("datatype");
                    }

                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        sb.AddSelectField("scanenable");
                    }

                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        sb.AddSelectField("scanrate");
                    }
                }

                // Kept in sql so that both the trace and any error message show the statement
                // text.
                sql = sb.ToString();


                tr.Debug(msg => string.Format(logInfoSql, sql));

                // execute query
                DataTable table = null;
                // An active table stays linked to the connection and can fire row events later; a
                // static table is a one-off snapshot.
                if (!_registerEvents)
                {
                    table = this.connection.CreateStaticTable(sb);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sb);
                }

                tr.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // transform table to object list
                int recordIsValidCounter = 0; // The counter is checked after processing the loop.
                // Example: with 5 rows where rows 1 and 3 fail to convert, the result still has 5
                // elements, 2 of them marked invalid, and the counter ends at 2.
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before the try so that, when conversion throws, this empty object is
                    // the one marked invalid and added in place of the row.
                    DaoGcSysAi element = new DaoGcSysAi();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        result.Add(element);
                    }
                    catch (Exception e)
                    {
                        // The error text holds the message, the row index and the SQL, so the
                        // caller can see which row failed without another query.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);

                        result.Add(element);

                        tr.Warn(msg => element.RecordIsInvalidInfo);
                        recordIsValidCounter++;
                    }
                }

                // A single summary error is traced after the loop, on top of the per-row warnings,
                // and the method still returns normally.
                if (recordIsValidCounter > 0)
                {
                    tr.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row has been converted, so loading the
                // rows does not raise DaoUpdateEvent.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = connection;
                }

            }
            catch (Exception e)
            {
                // Reached for query failures and for errors outside the per-row catch; the index i
                // tells how far the loop got.
                var error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                tr.Error(msgRetrieveError => error);

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            tr.Debug(msg => logInfoEnd2);

            // return object list
            return result;
        }

        /// <summary>
        /// Expects exactly one matching row. Zero or several rows are an error, so this never
        /// returns null on success even though result starts as null.
        /// </summary>
        public DaoGcSysAi ReadObject(DaoGcSysAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var tr = OBJ.CS3Trace(this);
            tr.Debug(msg => logInfoBeg2);

            var sql = string.Empty;

            // prepare result variable
            DaoGcSysAi result = null;
            try
            {
                // build sql
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                sb.AddKeyBase(identifier);
                // Uses the same column selection as QueryList, so both reads build the same
                // statement for the same arguments.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sb.AddSelectField("hrdwr_id");
                    }

                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        sb.AddSelectField("adhref");
                    }

                    if (!excludedFieldnames.Contains("status"))
                    {
                        sb.AddSelectField("status");
                    }

                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        sb.AddSelectField("exclusive");
                    }

                    if (!excludedFieldnames.Contains("type"))
                    {
                        sb.AddSelectField("type");
                    }

                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        sb.AddSelectField("chanformat");
                    }

                    if (!excludedFieldnames.Contains("fracfs_value"))
                    {
                        sb.AddSelectField("fracfs_value");
                    }

                    if (!excludedFieldnames.Contains("rawvalue"))
                    {
                        sb.AddSelectField("rawvalue");
                    }

                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        sb.AddSelectField("datatype");
                    }

                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        sb.AddSelectField("scanenable");
                    }

                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        sb.AddSelectField("scanrate");
                    }
                }

                sql = sb.ToString();


                // execute query
                DataTable table = null;
                // Same static-or-active choice as QueryList, driven by _registerEvents set in
                // ReadActiveObject.
                if (!_registerEvents)
                {
                    table = this.connection.CreateStaticTable(sb);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sb);
                }

                tr.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // transform table to object
                if (table.Rows.Count == 1)
                {
                    // Unlike QueryList, a conversion failure here is not caught per row; it falls
                    // to the outer catch and fails the whole call.
                    var row = table.Rows[0];
                    var element = ConvertRecordToObject(row, excludedFieldnames);
                    result = element;

                    // Events are wired only when exactly one row was found; on the error path the
                    // table is neither kept nor subscribed.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    // For example, 0 or 2 rows give this error with that count; the exception
                    // thrown here is caught by the catch below and wrapped in a second
                    // DaoGcCommonException that adds the SQL text.
                    var error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());

                    tr.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }

            }
            catch (Exception e)
            {
                // The inner exception is kept as the cause, so the original message and stack
                // remain available.
                var error = string.Format(errCommonError2, e.Message, sql);

                tr.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            tr.Debug(msg => logInfoEnd2);

            // return object
            return result;
        }

        /// <summary>
        /// Same as the two-argument overload with nothing excluded.
        /// </summary>
        public IList<DaoGcSysAi> QueryList(DaoGcSysAiPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Same as the two-argument overload with nothing excluded, so all columns are read.
        /// </summary>
        public DaoGcSysAi ReadObject(DaoGcSysAiPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        #endregion accessorMethods

        #region helpers

        /// <summary>
        /// Fills only the properties whose column is not excluded; excluded ones keep the defaults
        /// of a new DaoGcSysAi. Reading a column that is not excluded but missing from the row
        /// throws, which is why the exclusion list must match the one used to build the query.
        /// </summary>
        private DaoGcSysAi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            var tr = OBJ.CS3Trace(this);
            tr.Debug(msg => logInfoBeg2);


            // Null is treated as "exclude nothing" so that the Contains checks below cannot fail
            // on a null list.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            // Initialize object
            DaoGcSysAi element = null;
            try
            {
                element = new DaoGcSysAi();

                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    // hrdwr_id is read as a string with null as the third argument; the other
                    // columns use typed readers without that argument.
                    element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
                }


                if (!excludedFieldnames.Contains("adhref"))
                {
                    element.Adhref = GetInt32FromDbField("adhref", row);
                }


                if (!excludedFieldnames.Contains("status"))
                {
                    element.Status = GetInt32FromDbField("status", row);
                }


                if (!excludedFieldnames.Contains("exclusive"))
                {
                    element.Exclusive = GetBooleanFromDbField("exclusive", row);
                }


                if (!excludedFieldnames.Contains("type"))
                {
                    element.Type = GetInt32FromDbField("type", row);
                }


                if (!excludedFieldnames.Contains("chanformat"))
                {
                    element.Chanformat = GetInt32FromDbField("chanformat", row);
                }


                if (!excludedFieldnames.Contains("fracfs_value"))
                {
                    // fracfs_value is the only column read as a double; exclusive and scanenable
                    // are read as booleans and the rest as Int32.
                    element.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
                }


                if (!excludedFieldnames.Contains("rawvalue"))
                {
                    element.Rawvalue = GetInt32FromDbField("rawvalue", row);
                }


                if (!excludedFieldnames.Contains("datatype"))
                {
                    element.Datatype = GetInt32FromDbField("datatype", row);
                }


                if (!excludedFieldnames.Contains("scanenable"))
                {
                    element.Scanenable = GetBooleanFromDbField("scanenable", row);
                }


                if (!excludedFieldnames.Contains("scanrate"))
                {
                    element.Scanrate = GetInt32FromDbField("scanrate", row);
                }

            }
            catch (Exception e)
            {
                // No SQL exists at this stage, so "n.a." fills the SQL slot of the shared error
                // format.
                var error = string.Format(errCommonError2, e.Message, "n.a.");

                tr.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            tr.Debug(msg => logInfoEnd2);

            return element;
        }

        #endregion helpers

        #region buildersMethods
        /// <summary>
        /// Writes only the fields the object reports as used, so untouched properties are left
        /// unchanged in the table. Returns true on success; every failure throws, so false is never
        /// returned to the caller.
        /// </summary>
        public bool UpdateObject(DaoGcSysAi obj)
        {
            var tr = OBJ.CS3Trace(this);
            tr.Debug(msg => logInfoBeg2);

            tr.Debug((input) => obj.ToString());


            bool result = false;
            string sql = string.Empty;
            try
            {
                // build sql
                SqlUpdateBuilder ub = new SqlUpdateBuilder(dbTable);
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    // hrdwr_id is the only field passed with true as the third argument; it is
                    // also the only column that DeleteObject and the delete mapping use to
                    // identify a row.
                    ub.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                }

                if (obj.IsFieldUsed("adhref"))
                {
                    ub.AddValueField("adhref", obj.Adhref, false);
                }

                if (obj.IsFieldUsed("status"))
                {
                    ub.AddValueField("status", obj.Status, false);
                }

                if (obj.IsFieldUsed("exclusive"))
                {
                    ub.AddValueField("exclusive", obj.Exclusive, false);
                }

                if (obj.IsFieldUsed("type"))
                {
                    ub.AddValueField("type", obj.Type, false);
                }

                if (obj.IsFieldUsed("chanformat"))
                {
                    ub.AddValueField("chanformat", obj.Chanformat, false);
                }

                if (obj.IsFieldUsed("fracfs_value"))
                {
                    ub.AddValueField("fracfs_value", obj.Fracfs_value, false);
                }

                if (obj.IsFieldUsed("rawvalue"))
                {
                    ub.AddValueField("rawvalue", obj.Rawvalue, false);
                }

                if (obj.IsFieldUsed("datatype"))
                {
                    ub.AddValueField("datatype", obj.Datatype, false);
                }

                if (obj.IsFieldUsed("scanenable"))
                {
                    ub.AddValueField("scanenable", obj.Scanenable, false);
                }

                if (obj.IsFieldUsed("scanrate"))
                {
                    ub.AddValueField("scanrate", obj.Scanrate, false);
                }

                sql = ub.ToString();

                tr.Debug(msg => string.Format(logInfoSql, sql));

                // execute command
                connection.ExecuteNonQuery(ub);

                // Set only after ExecuteNonQuery returns without an exception; the affected row
                // count is not checked.
                result = true;
            }
            catch (Exception e)
            {
                result = false;

                var error = string.Format(errCommonError2, e.Message, sql);

                tr.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            tr.Debug(msg => logInfoEnd2);


            return result;
        }

        /// <summary>
        /// Inserts one row with only the fields marked as used. For example, an object with only
        /// hrdwr_id and status set gives an insert with those two columns. Like UpdateObject, it
        /// returns true or throws.
        /// </summary>
        public bool InsertObject(DaoGcSysAi obj)
        {
            var tr = OBJ.CS3Trace(this);
            tr.Debug(msg => logInfoBeg2);

            tr.Debug((input) => obj.ToString());


            bool result = false;
            string sql = string.Empty;
            try
            {
                // build sql
                SqlInsertBuilder ib = new SqlInsertBuilder(dbTable);
                // Unlike the update builder, the insert builder gets no third argument, so no
                // column is treated specially.
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    ib.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }

                if (obj.IsFieldUsed("adhref"))
                {
                    ib.AddValueField("adhref", obj.Adhref);
                }

                if (obj.IsFieldUsed("status"))
                {
                    ib.AddValueField("status", obj.Status);
                }

                if (obj.IsFieldUsed("exclusive"))
                {
                    ib.AddValueField("exclusive", obj.Exclusive);
                }

                if (obj.IsFieldUsed("type"))
                {
                    ib.AddValueField("type", obj.Type);
                }

                if (obj.IsFieldUsed("chanformat"))
                {
                    ib.AddValueField("chanformat", obj.Chanformat);
                }

                if (obj.IsFieldUsed("fracfs_value"))
                {
                    ib.AddValueField("fracfs_value", obj.Fracfs_value);
                }

                if (obj.IsFieldUsed("rawvalue"))
                {
                    ib.AddValueField("rawvalue", obj.Rawvalue);
                }

                if (obj.IsFieldUsed("datatype"))
                {
                    ib.AddValueField("datatype", obj.Datatype);
                }

                if (obj.IsFieldUsed("scanenable"))
                {
                    ib.AddValueField("scanenable", obj.Scanenable);
                }

                if (obj.IsFieldUsed("scanrate"))
                {
                    ib.AddValueField("scanrate", obj.Scanrate);
                }

                sql = ib.ToString();

                tr.Debug(msg => string.Format(logInfoSql, sql));


                // execute command
                connection.ExecuteNonQuery(ib);

                result = true;
            }
            catch (Exception e)
            {
                result = false;

                var error = string.Format(errCommonError2, e.Message, sql);

                tr.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            tr.Debug(msg => logInfoEnd2);

            return result;
        }

        /// <summary>
        /// Deletes by hrdwr_id alone, whatever other fields obj holds or marks as used.
        /// </summary>
        public bool DeleteObject(DaoGcSysAi obj)
        {
            var tr = OBJ.CS3Trace(this);
            tr.Debug(msg => logInfoBeg2);

            tr.Debug((input) => obj.ToString());


            bool result = false;
            string sql = "";
            try
            {
                // build sql
                SqlDeleteBuilder db = new SqlDeleteBuilder(dbTable);
                // A null Hrdwr_id is passed on to the builder unchanged.
                db.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = db.ToString();

                tr.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(db);

                result = true;
            }
            catch (Exception e)
            {
                result = false;

                var error = string.Format(errCommonError2, e.Message, sql);

                tr.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            tr.Debug(msg => logInfoEnd2);

            return result;
        }
        /// <summary>
        /// Returns a new object with nothing set, ready to be filled and passed to InsertObject.
        /// </summary>
        public DaoGcSysAi CreateObject()
        {
            return new DaoGcSysAi();
        }
        #endregion builderMethods

        #region Events
        /// <summary>
        /// Raised from the active table handlers with UPDATE_RECORD, ADD_RECORD or REMOVE_RECORD;
        /// it has no subscribers until a caller attaches one, and raising it is skipped while it is
        /// null.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysAi>> DaoUpdateEvent;

        /// <summary>
        /// Marks this accessor as active before the read, so ReadObject creates an active table and
        /// subscribes to it. The check makes a second active query on the same instance throw at
        /// once.
        /// </summary>
        public DaoGcSysAi ReadActiveObject(DaoGcSysAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            { // Only one active query per accessor allowed!
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Both fields must be set before the read: the flag decides the table type, and the
            // exclusion list is reused later by the row-change handler.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// List form of the active query; every row returned by the query is watched by the same
        /// table handlers.
        /// </summary>
        public IList<DaoGcSysAi> QueryActiveList(DaoGcSysAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            { // Only one active query per accessor allowed!
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Watches all columns, because the shared empty list excludes nothing.
        /// </summary>
        public IList<DaoGcSysAi> QueryActiveList(DaoGcSysAiPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Active single-row read with all columns.
        /// </summary>
        public DaoGcSysAi ReadActiveObject(DaoGcSysAiPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Turns a changed or added row of the active table into an event, using the exclusion list
        /// stored by the active query.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow changedRow = e.Row;
            // Only Modified and Added rows raise events; rows in any other state reaching this
            // handler are ignored.
            if (changedRow != null && changedRow.RowState == DataRowState.Modified)
            {
                DaoGcSysAi mofified = ConvertRecordToObject(changedRow, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAi>(mofified, ActiveDataNotificationType.UPDATE_RECORD));
                }
            }
            else if (changedRow != null && changedRow.RowState == DataRowState.Added)
            {
                // Added rows are converted the same way as modified rows and differ only in the
                // notification type.
                DaoGcSysAi mofified = ConvertRecordToObject(changedRow, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAi>(mofified, ActiveDataNotificationType.ADD_RECORD));
                }
            }
        }

        /// <summary>
        /// Reports removed rows with an object that holds only the key value.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow changedRow = e.Row;
            if (changedRow != null && changedRow.RowState == DataRowState.Deleted)
            {
                // The current values of a deleted DataRow cannot be read, so the key comes from
                // the row's original version.
                DaoGcSysAi deleted = mapOriginalPrimaryKeyToDao(changedRow);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAi>(deleted, ActiveDataNotificationType.REMOVE_RECORD));
                }
            }
        }

        /// <summary>
        /// Only Hrdwr_id is set; every other property keeps its default, so event subscribers must
        /// not rely on them for REMOVE_RECORD.
        /// </summary>
        private static DaoGcSysAi mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcSysAi
            {
                Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
            };
        }
        /// <summary>
        /// Does nothing unless an active query stored a table. Removing the handlers first stops
        /// further events before the table is released from its connection.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // A new delegate of the same method and target compares equal to the attached one,
                // so this removes the handler added during the read.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // Fields are cleared afterwards so a second Dispose call does nothing;
                // _registerEvents stays set, so this instance cannot start another active query.
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
        #endregion Events

    }
}
