/*
 * Maps rows of the host table to DaoGcHost objects and writes them back through SQL builders run
 * on the connection member. Reads go through QueryList or ReadObject, which build a SELECT from
 * the key and optional excluded field names, fetch a DataTable and turn each row into an object
 * with ConvertRecordToObject. Writes copy only the fields that IsFieldUsed reports into update or
 * insert builders, while deletes filter on host_id alone. Calling ReadActiveObject or
 * QueryActiveList sets the shared _registerEvents flag, so later reads fetch active tables whose
 * row changes are raised as DaoUpdateEvent notifications until Dispose detaches them. Read and
 * write failures are traced, logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Host definition for a Host connected to a Region [FC177-18627;28]
    /// </summary>
    class DaoGcHostAccessor : DBAccessBase, ITableAccessorEx<DaoGcHost, DaoGcHostPrimaryKey>, IActiveTableAccessor<DaoGcHost, DaoGcHostPrimaryKey>, ITableAccessor<DaoGcHost, DaoGcHostPrimaryKey>, IDisposable
    {
        /// <summary>
        /// Table name passed to every select, update, insert and delete builder in this class, so
        /// all operations target the same table.
        /// </summary>
        const string dbTable = "host";

        #region Logging
            /// <summary>
            /// Event log sink; each failure path writes its message here as well as to the per-call
            /// trace before throwing.
            /// </summary>
            private Logging log = Logging.GetInstance();
        #endregion

        /// <summary>
        /// Table associated with an Active LDR
        /// </summary>
        DataTable _table;

        /// <summary>
        /// Connection associated with an Active LDR
        /// </summary>
        RtrdbConnection _con;

        /// <summary>
        /// Flag to mark if an active query has already been executed
        /// </summary>
        bool _registerEvents = false;

        /// <summary>
        /// DaoUpdateEvent is fired every time the data table has been changed by the framework
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcHost>> DaoUpdateEvent;
        
        /// <summary>
        /// Exclusions remembered from the active query so the row event handlers convert later
        /// changes with the same fields left out; it starts as the shared empty list, meaning
        /// nothing is excluded.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// One empty list shared by all instances and used everywhere to mean "no exclusions";
        /// nothing here adds to it, and it has to stay empty because the parameterless overloads
        /// and ConvertRecordToObject pass it on.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        #region IDataAccessReadMany<DaoGcHost,DaoGcHostPrimaryKey> members

        /// <summary>
        /// Query a list of objects from the database
        /// </summary>
        /// <inheritdoc cref="IDataAccessReadMany{DaoGcHost,DaoGcHostPrimaryKey}"/>
        /// <param name="identifier">[IN] defines what to query</param>
        /// <param name="excludedFieldnames">[IN] Excludes the field names of the specified list from the query</param>
        /// <returns>list of queried objects</returns>
        /// <exception cref="DaoGcCommonException">Catches an error while reading the data from the database</exception>
        public IList<DaoGcHost> QueryList(DaoGcHostPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // A trace object is created per call, and every message is passed as a lambda.
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg => logInfoBeg2);

            // Result list; on success it gets one entry per returned row, including rows that
            // failed to convert, and it is empty when no row matches.
            IList<DaoGcHost> dl = new List<DaoGcHost>();
            // Despite its name, this counts rows whose conversion threw, which is only used for
            // the summary error trace after the loop.
            int recordIsValidCounter = 0;
            // Declared outside the try so the outer catch can report how far the loop got.
            int recNum = 0;

            // Kept outside the try so the catch can include the statement in its message; it stays
            // empty if the failure happens before the builder is rendered.
            string sql = string.Empty;
            SqlSelectBuilder ssq;
            try
            {
                // The select builder carries the table name and the key condition taken from the
                // identifier below.
                ssq = new SqlSelectBuilder(dbTable);

                // add all KEY fields from the object passed in
                ssq.AddKeyBase(identifier);

                // check for excluded fields
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Columns are added to the select list only when the caller passes a non-empty
                    // exclusion list. With a null or empty list no explicit column is added, and
                    // the column list is left to the builder's default.
                    if (!excludedFieldnames.Contains("host_id"))
                    {
                        ssq.AddSelectField( "host_id");
                    }
                    if (!excludedFieldnames.Contains("host_name"))
                    {
                        ssq.AddSelectField( "host_name");
                    }
                    if (!excludedFieldnames.Contains("loop"))
                    {
                        ssq.AddSelectField( "loop");
                    }
                    if (!excludedFieldnames.Contains("unit"))
                    {
                        ssq.AddSelectField( "unit");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        ssq.AddSelectField( "status");
                    }
                    if (!excludedFieldnames.Contains("address"))
                    {
                        ssq.AddSelectField( "address");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        ssq.AddSelectField( "adhref");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        ssq.AddSelectField( "type");
                    }
                    if (!excludedFieldnames.Contains("host_def"))
                    {
                        ssq.AddSelectField( "host_def");
                    }
                    if (!excludedFieldnames.Contains("print_def"))
                    {
                        ssq.AddSelectField( "print_def");
                    }
                    if (!excludedFieldnames.Contains("scale_factor"))
                    {
                        ssq.AddSelectField( "scale_factor");
                    }
                    if (!excludedFieldnames.Contains("anlzref"))
                    {
                        ssq.AddSelectField( "anlzref");
                    }
                }

                // The rendered text is used only for tracing and error messages; the builder
                // object itself is what the connection executes.
                sql = ssq.ToString();
                trc.Debug( msg => string.Format(logInfoSql, sql));

                DataTable table = null;

                // The mode is chosen by the shared flag. Outside active mode a static snapshot
                // table is fetched; once ReadActiveObject or QueryActiveList has set the flag, the
                // connection returns an active table that can raise row events later.
                if (!_registerEvents) table = connection.CreateStaticTable(ssq );
                else table = connection.CreateActiveTable(ssq);

                // The row count is logged at info level even when it is zero, which makes empty
                // results visible in the trace.
                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                
                // recNum is the field declared before the try, so after the loop it equals the row
                // count. For example, with 3 rows a failure after the loop reports 3 in the outer
                // catch.
                for (recNum = 0; recNum < table.Rows.Count; recNum++)
                {
                    DataRow row = table.Rows[recNum];

                    // invalidate object if exception on converting data
                    DaoGcHost newList = new DaoGcHost();
                    // Each conversion is guarded on its own, so one bad row does not abort the
                    // whole query; ConvertRecordToObject wraps its failures in
                    // DaoGcCommonException, which lands here.
                    try
                    {
                        newList = ConvertRecordToObject(row, excludedFieldnames);
                        dl.Add(newList);
                    }
                    catch (Exception ex)
                    {
                        // newList is still the blank object created above because the assignment
                        // only happens on success, so callers get a placeholder with RecordIsValid
                        // false and the reason, row index and SQL in RecordIsInvalidInfo instead
                        // of a missing entry.
                        newList.RecordIsValid = false;
                        newList.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, recNum.ToString(), sql);
                        dl.Add(newList);
                        recordIsValidCounter++;
                        trc.Warn(msg => newList.RecordIsInvalidInfo);
                    }
                }

                // Invalid rows are only reported as one aggregated error trace; the method still
                // returns normally with the invalid placeholders in the list.
                if (recordIsValidCounter > 0)
                {
                    trc.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // The handlers are attached after the rows are read, so loading the table does not
                // fire change notifications. Table and connection are stored for Dispose, which
                // needs the same table to detach the handlers and remove it from the connection.
                if (_registerEvents)
                {
                    /// register on event of table changed 
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                    //// save table and connection to be able delete the events 
                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the per-row guard, such as building the query or
                // fetching the table; recNum is then 0, or the row count if the failure came after
                // the loop.
                string error = string.Format(errCommonErrorLoop2, ex.Message, recNum.ToString(), sql);
                trc.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                // The original exception is kept as the inner exception so callers can inspect the
                // database or conversion error.
                throw new DaoGcCommonException(error, ex);
            }
            
            trc.Debug(msg => logInfoEnd2);
            return dl;
        }

        #endregion

        #region IDataAccessRead<DaoGcHost,DaoGcHostPrimaryKey> members

        /// <summary>
        /// Read a Host object from database
        /// </summary>
        /// <inheritdoc cref="IDataAccessRead{DaoGcHost,DaoGcHostPrimaryKey}"/>
        /// <param name="identifier">[IN] defines what to read</param>
        /// <param name="excludedFieldnames">[IN] Excludes the field names of the specified list from the query</param>
        /// <returns>object read from database</returns>
        /// <exception cref="DaoGcCommonException">Catches an error while reading the data from the database</exception>
        public DaoGcHost ReadObject(DaoGcHostPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same query construction as QueryList, but the result must be exactly one row.
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcHost obj = null;
            SqlSelectBuilder ssq;

            // The try covers the uniqueness check below, so its DaoGcCommonException is caught
            // again by this method's own catch and rewrapped with errCommonError2.
            try
            {
                // The identifier's key fields form the WHERE part; the selection is expected to
                // narrow the result to a single host.
                ssq = new SqlSelectBuilder(dbTable);

                // add all KEY fields from the object passed in
                ssq.AddKeyBase(identifier);

                // check for excluded fields
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // As in QueryList, columns are only listed when the exclusion list is
                    // non-empty; otherwise the builder's default column list applies.
                    if (!excludedFieldnames.Contains("host_id"))
                    {
                        ssq.AddSelectField( "host_id");
                    }
                    if (!excludedFieldnames.Contains("host_name"))
                    {
                        ssq.AddSelectField( "host_name");
                    }
                    if (!excludedFieldnames.Contains("loop"))
                    {
                        ssq.AddSelectField( "loop");
                    }
                    if (!excludedFieldnames.Contains("unit"))
                    {
                        ssq.AddSelectField( "unit");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        ssq.AddSelectField( "status");
                    }
                    if (!excludedFieldnames.Contains("address"))
                    {
                        ssq.AddSelectField( "address");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        ssq.AddSelectField( "adhref");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        ssq.AddSelectField( "type");
                    }
                    if (!excludedFieldnames.Contains("host_def"))
                    {
                        ssq.AddSelectField( "host_def");
                    }
                    if (!excludedFieldnames.Contains("print_def"))
                    {
                        ssq.AddSelectField( "print_def");
                    }
                    if (!excludedFieldnames.Contains("scale_factor"))
                    {
                        ssq.AddSelectField( "scale_factor");
                    }
                    if (!excludedFieldnames.Contains("anlzref"))
                    {
                        ssq.AddSelectField( "anlzref");
                    }
                }

                sql = ssq.ToString();

                // The same static versus active choice as in QueryList, driven by _registerEvents.
                DataTable table = null;

                if (!_registerEvents) table = connection.CreateStaticTable(ssq );
                else table = connection.CreateActiveTable(ssq);

                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Zero rows and multiple rows are both treated as errors. For example, a key that
                // matches nothing yields a count of 0 and an exception rather than a null result.
                if (table.Rows.Count == 1) // MUST only be one object
                {
                    DataRow row = table.Rows[0];
                    // No per-row guard here: a conversion failure propagates to the catch below
                    // instead of producing an invalid placeholder as QueryList does.
                    obj = ConvertRecordToObject(row, excludedFieldnames);

                    // Handlers and the stored table are only set up after a successful single-row
                    // read. _registerEvents was already set by ReadActiveObject, so a failed
                    // active read still blocks further active queries on this instance.
                    if (_registerEvents)
                    {
                        /// register on event of table changed 
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                        //// save table and connection to be able delete the events 
                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    // The message carries the actual row count so the log shows whether nothing or
                    // too much matched.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // Wraps every failure in this method, including the uniqueness error thrown above,
                // together with the SQL text if it was already rendered.
                string error = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);

            }
            trc.Debug(msg => logInfoEnd2);
            return obj;
        }

        #endregion

        #region private members

        /// <summary>
        /// Converts a DataRow of database into a DAO object
        /// </summary>
        /// <param name="row">[IN] input row</param>
        /// <param name="excludedFieldnames">[IN] Excludes the field names of the specified list from the query</param>
        /// <returns>object created from the database</returns>
        /// <exception cref="DaoGcCommonException">Catches an error while reading the data from the database</exception>
        private DaoGcHost ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            // Shared by both read methods and both row event handlers, so any change to the field
            // mapping affects initial reads and change notifications alike.
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg => logInfoBeg2);

            // The event handlers pass _excludedFieldnames, which is null if the active query was
            // started with null; mapping null to the shared empty list means every field is read
            // in that case.
            if (excludedFieldnames == null) excludedFieldnames = emptyList;
            DaoGcHost obj = null;

            try
            {
                // The object is created before any field is read, and each excluded field keeps
                // whatever default DaoGcHost gives it.
                obj = new DaoGcHost();
                
                // check for NULL values -> solved by mask

                // fill out all non null values
                if (!excludedFieldnames.Contains("host_id"))
                {
                    // Only host_id and host_name pass an explicit fallback (0 and null); the other
                    // columns use helper overloads without one, and that behaviour comes from the
                    // base class.
                    obj.Host_id = GetInt32FromDbField("host_id", row, 0);
                }

                if (!excludedFieldnames.Contains("host_name"))
                {
                    obj.Host_name = GetStringFromDbField("host_name", row, null);
                }

                if (!excludedFieldnames.Contains("loop"))
                {
                    obj.Loop = GetInt32FromDbField("loop", row);
                }

                if (!excludedFieldnames.Contains("unit"))
                {
                    obj.Unit = GetInt32FromDbField("unit", row);
                }

                if (!excludedFieldnames.Contains("status"))
                {
                    obj.Status = GetInt32FromDbField("status", row);
                }

                if (!excludedFieldnames.Contains("address"))
                {
                    obj.Address = GetStringFromDbField("address", row, null);
                }

                if (!excludedFieldnames.Contains("adhref"))
                {
                    obj.Adhref = GetInt32FromDbField("adhref", row);
                }

                if (!excludedFieldnames.Contains("type"))
                {
                    obj.Type = GetInt32FromDbField("type", row);
                }

                if (!excludedFieldnames.Contains("host_def"))
                {
                    // Boolean and double columns use their own typed helpers; a mismatch between
                    // column type and helper surfaces as an exception and goes to the catch below.
                    obj.Host_def = GetBooleanFromDbField("host_def", row);
                }

                if (!excludedFieldnames.Contains("print_def"))
                {
                    obj.Print_def = GetBooleanFromDbField("print_def", row);
                }

                if (!excludedFieldnames.Contains("scale_factor"))
                {
                    obj.Scale_factor = GetDoubleFromDbField("scale_factor", row);
                }

                if (!excludedFieldnames.Contains("anlzref"))
                {
                    obj.Anlzref = GetInt32FromDbField("anlzref", row);
                }

            }
            catch (Exception ex)
            {
                // No SQL is known at this level, so "n.a." fills the SQL slot of the message.
                // Callers see this as the inner exception of their own error or, in QueryList, as
                // an invalid row.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                trc.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);

            }
            trc.Debug(msg => logInfoEnd2);

            return obj;
        }

        #endregion

        #region IDataUpdateAccessWrite<DaoGcHost> members

        /// <summary>
        /// Updates an object in DB
        /// </summary>
        /// <inheritdoc cref="IDataUpdateAccessWrite{DaoGcHost}"/>
        /// <param name="obj">[IN] data which should be updated</param>
        /// <returns>true if data could be written otherwise false</returns>
        /// <exception cref="DaoGcCommonException">Catches an error while reading the data from the database</exception>
        public bool UpdateObject(DaoGcHost obj)
        {
            // Logs the incoming object at debug level before building the statement.
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());

            bool returnValue = false;
            string sql = string.Empty;

            try
            {
                // Only columns that the object marks as used via IsFieldUsed go into the
                // statement, so unset properties leave the stored values untouched.
                SqlUpdateBuilder sqb = new SqlUpdateBuilder(dbTable);

                // host_id is the only field added with true as the third argument, so it is
                // handled differently from the value columns; it is the same field DeleteObject
                // filters on.
                if (obj.IsFieldUsed("host_id")) sqb.AddValueField("host_id", obj.Host_id, true);
                if (obj.IsFieldUsed("host_name")) sqb.AddValueField("host_name", obj.Host_name, false);
                if (obj.IsFieldUsed("loop")) sqb.AddValueField("loop", obj.Loop, false);
                if (obj.IsFieldUsed("unit")) sqb.AddValueField("unit", obj.Unit, false);
                if (obj.IsFieldUsed("status")) sqb.AddValueField("status", obj.Status, false);
                if (obj.IsFieldUsed("address")) sqb.AddValueField("address", obj.Address, false);
                if (obj.IsFieldUsed("adhref")) sqb.AddValueField("adhref", obj.Adhref, false);
                if (obj.IsFieldUsed("type")) sqb.AddValueField("type", obj.Type, false);
                if (obj.IsFieldUsed("host_def")) sqb.AddValueField("host_def", obj.Host_def, false);
                if (obj.IsFieldUsed("print_def")) sqb.AddValueField("print_def", obj.Print_def, false);
                if (obj.IsFieldUsed("scale_factor")) sqb.AddValueField("scale_factor", obj.Scale_factor, false);
                if (obj.IsFieldUsed("anlzref")) sqb.AddValueField("anlzref", obj.Anlzref, false);


                // Rendered before execution so a failing statement appears in the error message.
                sql = sqb.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqb);
                // Success is only set after ExecuteNonQuery returns without an exception; the
                // number of affected rows is not checked, so an update that matches nothing still
                // returns true.
                returnValue = true;
            }
            catch (Exception ex)
            {
                // false is assigned but the method throws right after, so callers never receive
                // false and get either true or a DaoGcCommonException.
                returnValue = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            trc.Debug(msg => logInfoEnd2);

            return returnValue;
        }

        #endregion

        #region IDataInsertAccessWrite<DaoGcHost> members

        /// <summary>
        /// Inserts data into the DB
        /// </summary>
        /// <inheritdoc cref="IDataInsertAccessWrite{DaoGcHost}"/>
        /// <param name="obj">[IN] data which should be updated</param>
        /// <returns>true if data could be written otherwise false</returns>
        /// <exception cref="DaoGcCommonException">Catches an error while reading the data from the database</exception>
        public bool InsertObject(DaoGcHost obj)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());

            bool returnValue = false;
            string sql = string.Empty;

            try
            {
                // Like the update, the insert only lists the fields the object marks as used, so
                // omitted columns are left to the database.
                SqlInsertBuilder sqb = new SqlInsertBuilder(dbTable);

                // Unlike the update builder, no key flag is passed; every used field, host_id
                // included, is added the same way.
                if (obj.IsFieldUsed("host_id")) sqb.AddValueField("host_id", obj.Host_id);
                if (obj.IsFieldUsed("host_name")) sqb.AddValueField("host_name", obj.Host_name);
                if (obj.IsFieldUsed("loop")) sqb.AddValueField("loop", obj.Loop);
                if (obj.IsFieldUsed("unit")) sqb.AddValueField("unit", obj.Unit);
                if (obj.IsFieldUsed("status")) sqb.AddValueField("status", obj.Status);
                if (obj.IsFieldUsed("address")) sqb.AddValueField("address", obj.Address);
                if (obj.IsFieldUsed("adhref")) sqb.AddValueField("adhref", obj.Adhref);
                if (obj.IsFieldUsed("type")) sqb.AddValueField("type", obj.Type);
                if (obj.IsFieldUsed("host_def")) sqb.AddValueField("host_def", obj.Host_def);
                if (obj.IsFieldUsed("print_def")) sqb.AddValueField("print_def", obj.Print_def);
                if (obj.IsFieldUsed("scale_factor")) sqb.AddValueField("scale_factor", obj.Scale_factor);
                if (obj.IsFieldUsed("anlzref")) sqb.AddValueField("anlzref", obj.Anlzref);


                sql = sqb.ToString();

                trc.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqb);
                // As with the update, the method returns true or throws, and the catch's false
                // value never reaches a caller.
                returnValue = true;
            }
            catch (Exception ex)
            {
                returnValue = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);

            }
            trc.Debug(msg => logInfoEnd2);

            return returnValue;
        }

        #endregion

        #region IDataDeleteAccessWrite<DaoGcHost> members

        /// <summary>
        /// Deletes data from the DB
        /// </summary>
        /// <remarks>It is a prerequisite that the corresponding key field value is set in the data object</remarks>
        /// <inheritdoc cref="IDataDeleteAccessWrite{DaoGcHost}"/>
        /// <param name="obj">[IN] DAO-object which should be deleted</param>
        /// <returns>true if data could be deleted otherwise false</returns>
        /// <exception cref="DaoGcCommonException">Catches an error while reading the data from the database</exception>
        public bool DeleteObject(DaoGcHost obj)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());

            bool returnValue = false;
            string sql = "";

            try
            {
                // The delete ignores IsFieldUsed and every field except host_id. An object whose
                // Host_id was never set deletes by that property's default value.
                SqlDeleteBuilder sqb = new SqlDeleteBuilder(dbTable);
                sqb.AddValueArgument("host_id", obj.Host_id);

                sql = sqb.ToString();

                trc.Debug(msg => string.Format(logInfoSql, sql));
                // Any number of deleted rows, including none, counts as success; only an exception
                // leads to the error path.
                connection.ExecuteNonQuery(sqb);
                returnValue = true;
            }
            catch (Exception ex)
            {
                returnValue = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);

            }
            trc.Debug(msg => logInfoEnd2);

            return returnValue;
        }

        #endregion

        #region IDataAccessCommon<DaoGcHost,DaoGcHostPrimaryKey> members

        /// <summary>
        /// Create a DAO object (similar to a factory)
        /// </summary>
        /// <inheritdoc cref="IDataAccessCommon{DaoGcHost,DaoGcHostPrimaryKey}"/>
        /// <returns>instance of the DAO object</returns>
        public DaoGcHost CreateObject()
        {
            // Returns a fresh object with no database access; it is not tracked by this accessor.
            return new DaoGcHost();
        }

        #endregion

        #region IActiveDataAccessRead<DaoGcHost,DaoGcHostPrimaryKey> members

        /// <summary>
        /// Returns an active instance of an object either from database or from cache
        /// </summary>
        /// <inheritdoc cref="IActiveDataAccessRead{DaoGcHost,DaoGcHostPrimaryKey}"/>
        /// <exception cref="DaoGcCommonException">Catches an error while reading the data from the database</exception>
        public DaoGcHost ReadActiveObject(DaoGcHostPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Each instance supports only one active query. The flag is checked and set before
            // reading, and a second active call fails with a plain Exception rather than
            // DaoGcCommonException.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Saved so the row event handlers later convert changes with the same exclusions as
            // the initial read.
            _excludedFieldnames = excludedFieldnames;

            // With the flag now set, ReadObject fetches an active table and attaches the event
            // handlers if exactly one row matches.
            return ReadObject(identifier, excludedFieldnames);
        }

        #endregion

        #region IActiveDataAccessReadMany<DaoGcHost,DaoGcHostPrimaryKey> members

        /// <summary>
        /// Returns a list of active instances of an object either from database or from cache
        /// </summary>
        /// <inheritdoc cref="IActiveDataAccessReadMany{DaoGcHost,DaoGcHostPrimaryKey}"/>
        /// <exception cref="DaoGcCommonException">Catches an error while reading the data from the database</exception>
        public IList<DaoGcHost> QueryActiveList(DaoGcHostPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // The same one-shot guard as ReadActiveObject; a list query and a single read cannot
            // both be active on one instance.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            // Delegates to QueryList, which now fetches an active table and stores it for later
            // events and Dispose.
            return QueryList(identifier, excludedFieldnames);
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// Raised by the active table when the connection changes a row. Modified rows become
        /// Update notifications and Added rows become Create notifications; every other row state
        /// is ignored.
        /// </summary>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            // The current row values are readable in this state, so the full conversion with the
            // stored exclusions is used; a conversion failure throws out of the handler to
            // whatever raised the table event.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcHost obj = ConvertRecordToObject(row, _excludedFieldnames);

                if (DaoUpdateEvent != null) 
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcHost>(obj, ActiveDataNotificationType.Update));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                // New rows get the same full conversion as modified rows, differing only in the
                // notification type.
                DaoGcHost obj = ConvertRecordToObject(row, _excludedFieldnames);

                if (DaoUpdateEvent != null) 
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcHost>(obj, ActiveDataNotificationType.Create));
            }
        }

        /// <summary>
        /// Raised after a row is deleted from the active table; only rows that are still in the
        /// Deleted state are reported.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // A deleted DataRow no longer allows reading its current values in ADO.NET, so
                // only the key is rebuilt from the original row version instead of calling
                // ConvertRecordToObject.
                DaoGcHost obj = mapOriginalPrimaryKeyToDao(row);

                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcHost>(obj, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Builds a key-only DaoGcHost for delete notifications: Host_id is read from the row's
        /// original version and every other property keeps its default.
        /// </summary>
        static private DaoGcHost mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcHost dao = new DaoGcHost
                        {
                            Host_id = 
                                                            DataConversionHelper.GetInt32FromOriginalDbField("host_id", row),
                        };

            return dao;
        }
        #endregion

        #region IActiveDataAccessReadMany<DaoGcHost,DaoGcHostPrimaryKey> members
            /// <summary>
            /// Convenience overload with no exclusions; the shared empty list means every column is
            /// read, and it switches the instance into active mode just like the two-argument form.
            /// </summary>
            public IList<DaoGcHost> QueryActiveList(DaoGcHostPrimaryKey identifier)
            {
                return QueryActiveList(identifier, emptyList);
            }
        #endregion


        #region IActiveDataAccessRead<DaoGcHost,DaoGcHostPrimaryKey> members

        /// <summary>
        /// Active single read with no exclusions; it is subject to the same one-active-query limit.
        /// </summary>
        public DaoGcHost ReadActiveObject(DaoGcHostPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }
        #endregion

        #region IDataAccessReadMany<DaoGcHost,DaoGcHostPrimaryKey> members
            /// <summary>
            /// Plain query with no exclusions. It stays static only while no active query has been
            /// started on this instance.
            /// </summary>
            public IList<DaoGcHost> QueryList(DaoGcHostPrimaryKey identifier)
            {
                return QueryList(identifier, emptyList);
            }
        #endregion

        #region IDataAccessRead<DaoGcHost,DaoGcHostPrimaryKey> members
            /// <summary>
            /// Single-row read with no exclusions; it still throws unless exactly one row matches.
            /// </summary>
            public DaoGcHost ReadObject(DaoGcHostPrimaryKey identifier)
            {
                return ReadObject(identifier, emptyList);
            }
        #endregion
        #region DBAccessBase members

        /// <summary>
        /// clean up of database accessor and all reated EventHandler
        /// </summary>
        public override void Dispose()
        {
            // _table is only set after a successful active read, so Dispose does nothing for
            // instances that stayed static or whose active read failed before the table was
            // stored.
            if (_table != null)
            {
                // Removing a freshly created delegate works because delegate equality compares
                // target and method, so these lines detach the handlers added during the query.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // The stored connection is the one that created the active table, so it removes
                // the table it is tracking.
                _con.RemoveActiveTable(_table);

                // Clearing both fields makes a second Dispose call a no-op. _registerEvents is not
                // reset, so this instance still refuses new active queries afterwards.
                _table = null;
                _con = null;
            }
        }

        #endregion
    }
}
