/*
 * Maps rows of the dvi_serial_network table to DaoGcDviSerialNetwork objects and writes such
 * objects back through the inherited connection. Reads key a SqlSelectBuilder by the given
 * identifier and optionally restrict its columns. They run it as a static or active table and
 * convert each row with ConvertRecordToObject. Writes build insert, update or delete statements
 * from the object's used fields and run them as non-queries. The active variants set
 * _registerEvents before delegating to the plain reads, which then keep the DataTable and raise
 * DaoUpdateEvent for its row changes until Dispose detaches and disposes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

/// <summary>
/// Generated DAO accessor for table 'dvi_serial_network'.
/// DAO Accessors are used for all database queries.
/// 
/// Generated file, do not modify.
/// </summary>

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// -------------------------------------------------------------
    /// <summary>
    /// Insert, Update and Delete records in the DB table.
    /// One instance of this class will do a single insert, update or delete.
    /// 
    /// </summary>
    internal class DaoGcDviSerialNetworkAccessor : DBAccessBase, ITableAccessorEx<DaoGcDviSerialNetwork, DaoGcDviSerialNetworkPrimaryKey>, IActiveTableAccessor<DaoGcDviSerialNetwork, DaoGcDviSerialNetworkPrimaryKey>, ITableAccessor<DaoGcDviSerialNetwork, DaoGcDviSerialNetworkPrimaryKey>, IDisposable
    {
        /// <summary>
        /// Shared logger instance; every failure path writes its formatted error here as well as to
        /// the per-call trace.
        /// </summary>
        private Logging log = Logging.GetInstance();

        /// <summary>
        /// Static list shared by all instances and used wherever no exclusions are wanted. Nothing
        /// in this class adds to it, so Contains on it is always false and every column is kept.
        /// </summary>
        private static List<String> emptyList = new List<String>();

        /// <summary>
        /// Exclusion list remembered from the active query, so that row events later convert rows
        /// with the same columns as the original read. Until an active call replaces it, it is the
        /// shared empty list.
        /// </summary>
        private IList<String> _excludedFieldnames = emptyList;

        /// <summary>
        /// Table name handed to every SQL builder in this class, so all statements target the same
        /// table.
        /// </summary>
        private const string dbTable = "dvi_serial_network";

        // specific variables for the active accessor are required because we hook into the database events which are useful but a bit unconvenient because they occur and are created independent from the query. (data changes can occure even before query thread finished with its return data).
        private DataTable _table;

        // if set the accessor will occupy the 'active' query slot.
        private bool _registerEvents;



        /// <summary>
        /// Returns every row matching the identifier as a list of objects. A row that fails to
        /// convert still appears in the list, flagged invalid, instead of aborting the whole query.
        /// </summary>
        public IList<DaoGcDviSerialNetwork> QueryList(DaoGcDviSerialNetworkPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // Trace object for this call; begin and end markers bracket the work so a trace shows
            // whether the method completed.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(delegate(Object msg) { return logInfoBeg2; });
            IList<DaoGcDviSerialNetwork> result = new List<DaoGcDviSerialNetwork>();
            // Declared outside the try so the outer catch can report which row was being
            // converted. A failure before the loop reports 0.
            int index = 0;
            String sql = String.Empty;
            try
            {
                // build sql
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                // The identifier's key values become the WHERE condition of the select.
                sb.AddKeyBase(identifier);
                // '_' add fields to be excluded in the above file gen'd dao. Delete fields are excluded. 

                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    // Columns are only listed when there is a non-empty exclusion list; with null
                    // or an empty list no select field is added and the column list is left to the
                    // builder. For example, excluding "status" and "baud" adds the other eight
                    // columns, and ConvertRecordToObject then skips those two properties.
                    if (!excludedFieldnames.Contains("networkname")) sb.AddSelectField("networkname");
                    if (!excludedFieldnames.Contains("drivername")) sb.AddSelectField("drivername");
                    if (!excludedFieldnames.Contains("networkaddress")) sb.AddSelectField("networkaddress");
                    if (!excludedFieldnames.Contains("status")) sb.AddSelectField("status");
                    if (!excludedFieldnames.Contains("statsfrequency")) sb.AddSelectField("statsfrequency");
                    if (!excludedFieldnames.Contains("disable")) sb.AddSelectField("disable");
                    if (!excludedFieldnames.Contains("baud")) sb.AddSelectField("baud");
                    if (!excludedFieldnames.Contains("parity")) sb.AddSelectField("parity");
                    if (!excludedFieldnames.Contains("databits")) sb.AddSelectField("databits");
                    if (!excludedFieldnames.Contains("stopbits")) sb.AddSelectField("stopbits");
                }


                // The SQL text is kept only for tracing and error messages; execution below uses
                // the builder itself.
                sql = sb.ToString();
                trace.Debug(delegate(Object msg) { return string.Format(logInfoSql, sql); });

                DataTable t = null;
                // An active table is requested only while an active query is in progress;
                // otherwise a static snapshot is read.
                if (!_registerEvents)
                    t = connection.CreateStaticTable(sb);
                else
                    t = connection.CreateActiveTable(sb);

                trace.Info(delegate(Object msg) { return String.Format(logInfoCnt, t.Rows.Count.ToString()); });

                // convert data table into result obj (iterate over rows)
                int recordIsValidCounter = 0;
                // On leaving the loop index equals the row count, so an exception thrown
                // afterwards reports that count as its index.
                for (index = 0; index < t.Rows.Count; index++)
                {
                    DataRow record = t.Rows[index];
                    // Created before the try so the catch still has an object to flag. If
                    // conversion throws, this empty object is the one added, not a partially
                    // filled one.
                    DaoGcDviSerialNetwork element = new DaoGcDviSerialNetwork();

                    try // catch each element so we keep track of which is causing the error
                    {
                        // On success the freshly converted object replaces the placeholder created
                        // above.
                        element = ConvertRecordToObject(record, excludedFieldnames);
                        result.Add(element);
                    }
                    catch (Exception ex1)
                    {
                        // The invalid element keeps its position in the result, so callers can
                        // match list entries to rows and see which row failed and why.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, ex1.Message, index.ToString(), sql);
                        result.Add(element);
                        // Despite its name, this counts rows that failed conversion; it drives the
                        // summary error below.
                        recordIsValidCounter++;
                        trace.Warn(delegate(Object msg) { return element.RecordIsInvalidInfo; });
                    }
                }

                // One summary error per query when any row failed, in addition to the per-row
                // warnings.
                if (recordIsValidCounter > 0)
                    trace.Error(delegate(Object msg) { return String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql); });
                

                // Register event handlers for active objects
                if (_registerEvents)
                {
                    // Handlers are attached only after all rows are converted, and the table is
                    // kept so Dispose can detach them later.
                    t.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    t.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = t;
                }
            }
            catch (Exception e)
            {
                // Any failure not handled per row, such as building the SQL or reading the table,
                // is traced, logged and rethrown wrapped with the row index and SQL text.
                String error = String.Format(errCommonErrorLoop2, e.Message, index.ToString(), sql);
                trace.Error(delegate(Object msg) { return error; }); // on exceptions we also need tracing
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(delegate(Object msg) { return logInfoEnd2; });
            return result;
        }


        // read an object from the db (single obj is returned)
        public DaoGcDviSerialNetwork ReadObject(DaoGcDviSerialNetworkPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // Reads exactly one object for the identifier. Zero or several matching rows are
            // treated as an error, never as null or as the first match.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(delegate(Object msg) { return logInfoBeg2; });
            String sql = String.Empty;
            DaoGcDviSerialNetwork result = null;
            try
            {
                // build sql
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                // As in QueryList, the identifier's key fields form the selection criteria.
                sb.AddKeyBase(identifier);

                // '_' add fields to be excluded in the above file gen'd dao. Delete fields are excluded. Needed for "SELECT * FROM"-ess unknown number of columns
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Same column restriction as QueryList: with a null or empty exclusion list no
                    // explicit select field is added.
                    if (!excludedFieldnames.Contains("networkname")) sb.AddSelectField("networkname");
                    if (!excludedFieldnames.Contains("drivername")) sb.AddSelectField("drivername");
                    if (!excludedFieldnames.Contains("networkaddress")) sb.AddSelectField("networkaddress");
                    if (!excludedFieldnames.Contains("status")) sb.AddSelectField("status");
                    if (!excludedFieldnames.Contains("statsfrequency")) sb.AddSelectField("statsfrequency");
                    if (!excludedFieldnames.Contains("disable")) sb.AddSelectField("disable");
                    if (!excludedFieldnames.Contains("baud")) sb.AddSelectField("baud");
                    if (!excludedFieldnames.Contains("parity")) sb.AddSelectField("parity");
                    if (!excludedFieldnames.Contains("databits")) sb.AddSelectField("databits");
                    if (!excludedFieldnames.Contains("stopbits")) sb.AddSelectField("stopbits");
                }

                sql = sb.ToString();
                // exec sql (might throw exception)

                // read data
                DataTable t = null;
                // Static or active table chosen by the same flag that the active read sets before
                // calling this method.
                if (!_registerEvents)
                    t = connection.CreateStaticTable(sb);
                else
                    t = connection.CreateActiveTable(sb);

                trace.Info(delegate(Object msg) { return string.Format(logInfoCnt, t.Rows.Count); });

                // For example, a key that matches 2 rows skips conversion and raises the
                // not-unique error with count 2.
                if (t.Rows.Count == 1) // only values which isunique are accepted
                {
                    // With the count checked above, index 0 is the single matching row.
                    DataRow record = t.Rows[0]; // conver the first record (which is the only one anyway)
                    DaoGcDviSerialNetwork o = ConvertRecordToObject(record, excludedFieldnames);
                    result = o;

                    // Register event handlers for active objects
                    if (_registerEvents)
                    {
                        // Events are registered only when a unique row was found; on the error
                        // path the table is not kept.
                        t.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        t.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = t;
                    }
                }
                else
                {
                    // This exception is thrown inside the try, so the catch below wraps it again.
                    // The caller receives a DaoGcCommonException whose inner exception carries
                    // this message.
                    String error = String.Format(errNoUnicRecord2, t.Rows.Count.ToString());
                    trace.Error(delegate(Object msgRetrieveError) { return error; });
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                // Wraps every read or conversion failure with the SQL text so the failing
                // statement shows in the log.
                String error = String.Format(errCommonError2, e.Message, sql);
                trace.Error(delegate(Object msgRetrieveError) { return error; }); // on exceptions we also need tracing
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(delegate(Object msg) { return logInfoEnd2; });
            return result;
        }

        // convert the given row into an object
        private DaoGcDviSerialNetwork ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            // Copies each non-excluded column of the row into a new object using the base class
            // typed getters. It is used both for query results and for rows reported by table
            // events.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(delegate(Object msg) { return logInfoBeg2; });
            // Null is accepted and treated as "exclude nothing", so event handlers and direct
            // callers need not supply a list.
            if (excludedFieldnames == null) excludedFieldnames = emptyList;
            DaoGcDviSerialNetwork result = null;
            try
            {
                // Excluded properties are never assigned, so they keep whatever the new object's
                // defaults are.
                result = new DaoGcDviSerialNetwork();
                if (!excludedFieldnames.Contains("networkname")) result.Networkname = GetStringFromDbField("networkname", row);
                if (!excludedFieldnames.Contains("drivername")) result.Drivername = GetStringFromDbField("drivername", row);
                if (!excludedFieldnames.Contains("networkaddress")) result.Networkaddress = GetStringFromDbField("networkaddress", row);
                // Column types are fixed per field: status, baud, databits and stopbits as Int32;
                // statsfrequency as DateTime; disable as Boolean; the rest as strings.
                if (!excludedFieldnames.Contains("status")) result.Status = GetInt32FromDbField("status", row);
                if (!excludedFieldnames.Contains("statsfrequency")) result.Statsfrequency = GetDateTimeFromDbField("statsfrequency", row);
                if (!excludedFieldnames.Contains("disable")) result.Disable = GetBooleanFromDbField("disable", row);
                if (!excludedFieldnames.Contains("baud")) result.Baud = GetInt32FromDbField("baud", row);
                if (!excludedFieldnames.Contains("parity")) result.Parity = GetStringFromDbField("parity", row);
                if (!excludedFieldnames.Contains("databits")) result.Databits = GetInt32FromDbField("databits", row);
                if (!excludedFieldnames.Contains("stopbits")) result.Stopbits = GetInt32FromDbField("stopbits", row);

            }
            catch (Exception e)
            {
                // No SQL exists at this level, so "n.a." fills the SQL slot of the error message.
                String error = String.Format(errCommonError2, e.Message, "n.a.");
                trace.Error(delegate(Object msg) { return error; }); // on exceptions we also need tracing
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(delegate(Object msg) { return logInfoEnd2; });
            return result;
        }



        // Update an existing object in the database (double entry status is checked)
        public Boolean UpdateObject(DaoGcDviSerialNetwork obj)
        {
            // no become here
            {
                // Writes the object's used fields back as an UPDATE. It returns true on success;
                // on failure it throws rather than returning false.
                CS3Trace trace = OBJECT.CS3Trace(this);
                trace.Debug(delegate(Object msg) { return logInfoBeg2; });
                trace.Debug(delegate(Object input) { return obj.ToString(); });
                Boolean result = false;
                String sql = String.Empty;
                try
                {
                    // build sql
                    SqlUpdateBuilder sb = new SqlUpdateBuilder(dbTable);
                    // Only fields the object reports as used are written. networkname is passed
                    // with the key flag set, so it identifies the row rather than being changed;
                    // the other nine are passed as plain values.
                    if (obj.IsFieldUsed("networkname")) sb.AddValueField("networkname", obj.Networkname, true /* is key field */);
                    if (obj.IsFieldUsed("drivername")) sb.AddValueField("drivername", obj.Drivername, false /* is key field */);
                    if (obj.IsFieldUsed("networkaddress")) sb.AddValueField("networkaddress", obj.Networkaddress, false /* is key field */);
                    if (obj.IsFieldUsed("status")) sb.AddValueField("status", obj.Status, false /* is key field */);
                    if (obj.IsFieldUsed("statsfrequency")) sb.AddValueField("statsfrequency", obj.Statsfrequency, false /* is key field */);
                    if (obj.IsFieldUsed("disable")) sb.AddValueField("disable", obj.Disable, false /* is key field */);
                    if (obj.IsFieldUsed("baud")) sb.AddValueField("baud", obj.Baud, false /* is key field */);
                    if (obj.IsFieldUsed("parity")) sb.AddValueField("parity", obj.Parity, false /* is key field */);
                    if (obj.IsFieldUsed("databits")) sb.AddValueField("databits", obj.Databits, false /* is key field */);
                    if (obj.IsFieldUsed("stopbits")) sb.AddValueField("stopbits", obj.Stopbits, false /* is key field */);

                    // Text kept for the trace and the error message; the builder itself is
                    // executed.
                    sql = sb.ToString();
                    // exec sql (might throw exception)
                    trace.Debug(delegate(Object msg) { return String.Format(logInfoSql, sql); });
                    // Success means only that the statement ran without an exception; the number
                    // of affected rows is not checked.
                    connection.ExecuteNonQuery(sb);
                    result = true;
                }
                catch (Exception e)
                {
                    // The false assignment is never returned, because the exception below ends the
                    // method.
                    result = false;
                    String error = String.Format(errCommonError2, e.Message, sql);
                    trace.Error(delegate(Object msgRetrieveError) { return error; });
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, e);
                }
                trace.Debug(delegate(Object msg) { return logInfoEnd2; });
                return result;
            }
        }


        // Write a new object into the db. The object must not exist in the db (double entry status is checked)
        public Boolean InsertObject(DaoGcDviSerialNetwork obj)
        {
            // no become here
            {
                // Inserts a new row built from the object's used fields and returns true once the
                // statement has executed. Any failure is thrown, not returned.
                CS3Trace trace = OBJECT.CS3Trace(this);
                trace.Debug(delegate(Object msg) { return logInfoBeg2; });
                trace.Debug(delegate(Object input) { return obj.ToString(); });
                Boolean result = false;
                String sql = String.Empty;
                try
                {
                    // build sql
                    SqlInsertBuilder sb = new SqlInsertBuilder(dbTable);
                    // Unused fields are left out entirely. For example, an object with only
                    // networkname and baud marked used passes just those two values to the
                    // builder.
                    if (obj.IsFieldUsed("networkname")) sb.AddValueField("networkname", obj.Networkname);
                    if (obj.IsFieldUsed("drivername")) sb.AddValueField("drivername", obj.Drivername);
                    if (obj.IsFieldUsed("networkaddress")) sb.AddValueField("networkaddress", obj.Networkaddress);
                    if (obj.IsFieldUsed("status")) sb.AddValueField("status", obj.Status);
                    if (obj.IsFieldUsed("statsfrequency")) sb.AddValueField("statsfrequency", obj.Statsfrequency);
                    if (obj.IsFieldUsed("disable")) sb.AddValueField("disable", obj.Disable);
                    if (obj.IsFieldUsed("baud")) sb.AddValueField("baud", obj.Baud);
                    if (obj.IsFieldUsed("parity")) sb.AddValueField("parity", obj.Parity);
                    if (obj.IsFieldUsed("databits")) sb.AddValueField("databits", obj.Databits);
                    if (obj.IsFieldUsed("stopbits")) sb.AddValueField("stopbits", obj.Stopbits);

                    sql = sb.ToString();
                    // exec sql (might throw exception)
                    trace.Debug(delegate(Object msg) { return string.Format(logInfoSql, sql); });
                    // Errors from the database, such as a duplicate key, surface as exceptions and
                    // are wrapped by the catch below.
                    connection.ExecuteNonQuery(sb);
                    result = true;
                }
                catch (Exception e)
                {
                    result = false;
                    String error = String.Format(errCommonError2, e.Message, sql);
                    trace.Error(delegate(Object msgRetrieveError) { return error; });
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, e);
                }
                trace.Debug(delegate(Object msg) { return logInfoEnd2; });
                return result;
            }
        }

    
        // Delete an existing object from the db
        public Boolean DeleteObject(DaoGcDviSerialNetwork obj)
        {
            // no become here
            {
                // Deletes the row identified by the object's networkname. Other field values of
                // the object play no part.
                CS3Trace trace = OBJECT.CS3Trace(this);
                trace.Debug(delegate(Object msg) { return logInfoBeg2; });
                trace.Debug(delegate(Object input) { return obj.ToString(); });
                Boolean result = false;
                String sql = "";
                try
                {
                    // build sql
                    SqlDeleteBuilder sb = new SqlDeleteBuilder(dbTable);
                    // The delete condition uses networkname alone, the same field flagged as key
                    // in UpdateObject.
                    sb.AddValueArgument("networkname", obj.Networkname);

                    sql = sb.ToString();
                    // exec sql (might throw exception)
                    trace.Debug(delegate(Object msg) { return String.Format(logInfoSql, sql); });
                    // True means the statement executed; whether a row actually matched is not
                    // checked.
                    connection.ExecuteNonQuery(sb);
                    result = true;
                }
                catch (Exception e)
                {
                    result = false;
                    String error = String.Format(errCommonError2, e.Message, sql);
                    trace.Error(delegate(Object msgRetrieveError) { return error; });
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, e);
                }
                trace.Debug(delegate(Object msg) { return logInfoEnd2; });
                return result;
            }
        }



        // create object
        public DaoGcDviSerialNetwork CreateObject()
        {
            // Returns a fresh, empty object without touching the database.
            return new DaoGcDviSerialNetwork();
        }


        // active (in eq to Active Record) accessors/queries. Events are done through here. Only for one active query at a time
        #region IActiveTableAccessor

        public DaoGcDviSerialNetwork ReadActiveObject(DaoGcDviSerialNetworkPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // An instance holds at most one active table, because _table and the event wiring are
            // single fields. Once the flag is set, a second active read or query on the same
            // instance throws here.
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            // The flag must be set before delegating, because ReadObject decides between an active
            // and a static table and whether to wire events by checking it.
            _registerEvents = true;
            // Stored so later row events convert rows with the same column set as this read.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// List counterpart of ReadActiveObject: same single-active-query guard, then QueryList
        /// with the flag already set.
        /// </summary>
        public IList<DaoGcDviSerialNetwork> QueryActiveList(DaoGcDviSerialNetworkPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Turns changes on the active table into DaoUpdateEvent notifications. Modified rows are
        /// reported as Update and added rows as Insert; any other row state is ignored.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow changedRow = e.Row;

            // The row state tells apart an edit of an existing row from a newly added one.
            if ((changedRow != null) && (changedRow.RowState == DataRowState.Modified))
            {
                // Conversion uses the exclusions remembered at query time, so notified objects
                // match the originally read ones.
                DaoGcDviSerialNetwork item = ConvertRecordToObject(changedRow, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcDviSerialNetwork>(item, ActiveDataNotificationType.Update));
            }
            else if ((changedRow != null) && (changedRow.RowState == DataRowState.Added))
            {
                // Added rows are converted the same way but reported with the Insert notification
                // type.
                DaoGcDviSerialNetwork item = ConvertRecordToObject(changedRow, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcDviSerialNetwork>(item, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Reports deleted rows as Delete notifications that carry only the key value.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow changedRow = e.Row;

            // Rows in any other state are ignored.
            if ((changedRow != null) && (changedRow.RowState == DataRowState.Deleted))
            {
                // copy public members only (and key)
                DaoGcDviSerialNetwork change = mapOriginalPrimaryKeyToDao(changedRow);
                // The event is raised only when a subscriber is attached.
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcDviSerialNetwork>(change, ActiveDataNotificationType.Delete));
            }
        }
        // for row deleted
        static private DaoGcDviSerialNetwork mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // A deleted row's current values can no longer be read through DataRow, so only the
            // key is taken, from the row's original version.
            DaoGcDviSerialNetwork result = new DaoGcDviSerialNetwork();
            // for deleted external fields are not avilible
            result.Networkname = DataConversionHelper.GetStringFromOriginalDbField("networkname", row);
            // All fields other than Networkname keep the new object's defaults.
            return result;
        }

        /// Event which pertains to changes of data in the db within the active query
        public event EventHandler<GenericEventArgs<DaoGcDviSerialNetwork>> DaoUpdateEvent;

        #endregion // IActiveTableAccessor


        #region ITableAccessorEx

        /// <summary>
        /// Overloads without an exclusion list pass the shared empty list, so every column is
        /// selected and converted.
        /// </summary>
        public IList<DaoGcDviSerialNetwork> QueryActiveList(DaoGcDviSerialNetworkPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Active single read with all columns; it shares the same one-active-query limit.
        /// </summary>
        public DaoGcDviSerialNetwork ReadActiveObject(DaoGcDviSerialNetworkPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Plain, non-active list query over all columns.
        /// </summary>
        public IList<DaoGcDviSerialNetwork> QueryList(DaoGcDviSerialNetworkPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Plain single-row read over all columns; zero or several matches still throw.
        /// </summary>
        public DaoGcDviSerialNetwork ReadObject(DaoGcDviSerialNetworkPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        #endregion // ITableAccessorEx


        #region DBAccessBase
       
        // to close the active tables
        public override void Dispose()
        {
            // _table is set only by a successful active read or query, so for purely static use
            // Dispose does nothing.
            if (_table != null)
            {
                // Removing a new delegate works because delegate equality compares target and
                // method, so the handlers added during the query are detached.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // The table is disposed after the handlers are removed, so it stops notifying this
                // accessor.
                _table.Dispose();
                // Cleared so a repeated Dispose call finds nothing left to release.
                _table = null;
            }
        }

        #endregion // DBAccessBase

    }
}
