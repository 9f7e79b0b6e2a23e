/*
 * Maps rows of the sys_hardware table to DaoGcSysHardware objects and back. Reads build a
 * SqlSelectBuilder from a key object and an optional list of excluded column names. They fetch a
 * DataTable through the inherited connection and convert each row with ConvertRecordToObject.
 * Updates and inserts write only the fields the object reports as used, and deletes match on
 * hrdwr_id. An instance can be switched into active mode once, through ReadActiveObject or
 * QueryActiveList: the fetched table is kept with its connection, its row events become
 * DaoUpdateEvent notifications, and Dispose detaches them again; after that switch every later
 * read on the same instance also fetches active tables.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Data;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Implements the plain, extended and active accessor interfaces over the same key type;
    /// disposal only has work to do after an active query, when a table and its event handlers are
    /// held.
    /// </summary>
    internal class DaoGcSysHardwareAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysHardware, DaoGcSysHardwarePrimaryKey>, IActiveTableAccessor<DaoGcSysHardware, DaoGcSysHardwarePrimaryKey>, ITableAccessor<DaoGcSysHardware, DaoGcSysHardwarePrimaryKey>, IDisposable
    {
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "sys_hardware";
        /// <summary>
        /// Table returned by the active query; it is set only while _registerEvents is true, and a
        /// non-null value is what tells Dispose there is something to release.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Connection that produced _table, kept so Dispose can remove the table from that same
        /// connection.
        /// </summary>
        private RtrdbConnection _con;
        /// <summary>
        /// Set by ReadActiveObject or QueryActiveList and never cleared; it blocks a second active
        /// query and makes ReadObject and QueryList fetch active tables and attach event handlers.
        /// </summary>
        private bool _registerEvents;
        /// <summary>
        /// Exclusion list remembered from the active query, so the row event handlers convert
        /// changed rows with the same columns left out as the initial read; it starts as the shared
        /// empty list.
        /// </summary>
        private System.Collections.Generic.IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Shared empty list used wherever no exclusions are given; static initializers run before
        /// any instance is built, so _excludedFieldnames above gets this list and not null.
        /// </summary>
        private static System.Collections.Generic.List<string> emptyList = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Raised from the row event handlers of the active table with UPDATE, INSERT or DELETE
        /// notifications; nothing raises it until an active query has attached the handlers.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysHardware>> DaoUpdateEvent;

        /// <summary>
        /// This method queries a list of DaoGcSysHardware instances from the database using a list
        /// of primary keys.
        /// </summary>
        /// <param name="identifier">Contains the primary keys.</param>
        /// <returns>List of all affected DaoGcSysHardware instances</returns>
        public System.Collections.Generic.IList<DaoGcSysHardware> QueryList(DaoGcSysHardwarePrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            var methodTrace = this.CS3Trace();

            methodTrace.Debug(msg => logInfoBeg2);

            var buildUpList = new List<DaoGcSysHardware>();
            // Counts rows whose conversion failed; a non-zero value triggers one summary error
            // after the loop.
            var recordIsValidCounter = 0;
            // Declared outside the try so the outer catch can include the row reached and the
            // statement text in its message.
            var rowIndex = 0;
            var sql = string.Empty;

            try
            {
            
                // START: Build up SQL statement
            
                var sqlBuilder = new SqlSelectBuilder(dbTable);
                // The key object supplies the selection criteria; the select fields below only
                // narrow which columns come back.
                sqlBuilder.AddKeyBase(identifier);
                
                // With a null or empty exclusion list no select field is added explicitly, so the
                // choice of columns is left to the builder; otherwise every column not excluded is
                // listed. Example: excluding status and channel selects hrdwr_id, type, module_id
                // and pic_id.
                if(excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if(!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sqlBuilder.AddSelectField("hrdwr_id");
                    }
                    if(!excludedFieldnames.Contains("type"))
                    {
                        sqlBuilder.AddSelectField("type");
                    }
                    if(!excludedFieldnames.Contains("status"))
                    {
                        sqlBuilder.AddSelectField("status");
                    }
                    if(!excludedFieldnames.Contains("module_id"))
                    {
                        sqlBuilder.AddSelectField("module_id");
                    }
                    if(!excludedFieldnames.Contains("channel"))
                    {
                        sqlBuilder.AddSelectField("channel");
                    }
                    if(!excludedFieldnames.Contains("pic_id"))
                    {
                        sqlBuilder.AddSelectField("pic_id");
                    }
                }
                // The statement text is kept in sql only for log and error messages; the builder
                // itself is what gets executed.
                sql = sqlBuilder.ToString();
                methodTrace.Debug(msg => string.Format(logInfoSql, sql));
                
                // END: Build up SQL statement
                
                // Retrieve DataTable for given SQL statement
                
                DataTable table = null;
                // Static tables are a one-off fetch; active tables are requested only after an
                // active query has set _registerEvents, and only those get event handlers below.
                if(!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlBuilder);
                }
                
                // The row count is logged before conversion, so it includes rows that later turn
                // out invalid.
                methodTrace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                
                recordIsValidCounter = 0;
                for (rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
                {
                    DataRow row = table.Rows[rowIndex];
                    
                    // Created before the try so that, if conversion throws, there is still a fresh
                    // object to mark invalid and keep in the result.
                    var element = new DaoGcSysHardware();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        buildUpList.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // A failing row is not dropped: the list keeps an empty object flagged
                        // invalid, whose info names the error message, the row index and the SQL,
                        // so the result has one entry per row. Example: a three-row table where
                        // row 1 fails yields three objects, the middle one invalid, and the
                        // counter ends at 1.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, ex.Message, rowIndex.ToString(), sql);
                        buildUpList.Add(element);
                        recordIsValidCounter++;
                        methodTrace.Warn(msg => element.RecordIsInvalidInfo);
                        continue;
                    }
                }

                // One error summarising all bad rows is logged on top of the per-row warnings; the
                // call still returns normally.
                if (recordIsValidCounter > 0)
                {
                    methodTrace.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
            
                // In active mode the table is kept alive with its connection, so later row changes
                // reach table_RowChanged and table_RowDeleted and Dispose can detach them.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the per-row catch, such as building the statement or
                // fetching the table, is logged and rethrown wrapped in DaoGcCommonException;
                // rowIndex shows how far the loop got.
                var error = String.Format(errCommonErrorLoop2, ex.Message, rowIndex.ToString(), sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            methodTrace.Debug(msg => logInfoEnd2);
            
            return buildUpList;
        }

        /// <summary>
        /// This method retrieves a DaoGcSysHardware instance from the database using the
        /// primary key.
        /// </summary>
        /// <param name="identifier">represents the primary key encapsuled within a identifier.</param>
        /// <returns>DaoGcSysHardware instance containing all retrieved information</returns>
        public DaoGcSysHardware ReadObject(DaoGcSysHardwarePrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            var methodTrace = this.CS3Trace();

            methodTrace.Debug(msg => logInfoBeg2);

            var sql = string.Empty;

            DaoGcSysHardware DaoObject = null;
            
            try
            {
                
                // START: Build up SQL statement
                
                var sqlBuilder = new SqlSelectBuilder(dbTable);
                sqlBuilder.AddKeyBase(identifier);

                // Same column selection rules as QueryList: nothing is added for a null or empty
                // list, otherwise every column that is not excluded is listed.
                if(excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if(!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sqlBuilder.AddSelectField("hrdwr_id");
                    }
                    if(!excludedFieldnames.Contains("type"))
                    {
                        sqlBuilder.AddSelectField("type");
                    }
                    if(!excludedFieldnames.Contains("status"))
                    {
                        sqlBuilder.AddSelectField("status");
                    }
                    if(!excludedFieldnames.Contains("module_id"))
                    {
                        sqlBuilder.AddSelectField("module_id");
                    }
                    if(!excludedFieldnames.Contains("channel"))
                    {
                        sqlBuilder.AddSelectField("channel");
                    }
                    if(!excludedFieldnames.Contains("pic_id"))
                    {
                        sqlBuilder.AddSelectField("pic_id");
                    }
                }
                
                sql = sqlBuilder.ToString();

                // END: Build up SQL statement

                // Retrieve DataTable for given SQL statement
                DataTable table = null;
                if(!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlBuilder);
                }

                methodTrace.Info(msg => String.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row is required; zero or several rows are treated as an error, so a
                // key that does not identify a single record cannot be read this way.
                if (table.Rows.Count == 1)
                {
                    // Retrieve current row
                    DataRow row = table.Rows[0];
                    DaoGcSysHardware rDaoGcSysHardware = ConvertRecordToObject(row, excludedFieldnames);
                    DaoObject = rDaoGcSysHardware; // return value of the method.
                    // The kept table and event handlers are set up only when a single row was
                    // found; on the error path nothing is registered.
                    if(_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    // This exception is thrown inside the try, so the catch below logs it again
                    // and wraps it a second time, adding the statement text.
                    var error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());

                    methodTrace.Error(msgRetrieveError => error );
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // Unlike QueryList, any error here ends the call, including a failed conversion of
                // the single row; no invalid placeholder is returned.
                string error = String.Format(errCommonError2, ex.Message, sql);
                methodTrace.Error(msgRetrieveError => error );
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            methodTrace.Debug(msg => logInfoEnd2);
            
            return DaoObject;
        }

        /// <summary>
        /// This method converts the result set of one record retrieved from the database into
        /// a instance of type DaoGcSysHardware.
        /// </summary>
        /// <param name="row">DataRow represents subset of the result set from the database.</param>
        /// <returns>DaoGcSysHardware instance containing all retrieved information.</returns>
        private DaoGcSysHardware ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            var methodTrace = this.CS3Trace();

            methodTrace.Debug(msg => logInfoBeg2);

            // A null exclusion list behaves like an empty one, so every property is read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcSysHardware DaoObject = null;
            try
            {
                DaoObject = new DaoGcSysHardware();

                // Excluded columns are skipped, not read, which leaves the property at its default
                // and avoids reading a column that the narrowed select did not return.
                if(!excludedFieldnames.Contains("hrdwr_id"))
                {
                    DaoObject.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
                }
                if(!excludedFieldnames.Contains("type"))
                {
                    DaoObject.Type = GetInt32FromDbField("type", row);
                }
                if(!excludedFieldnames.Contains("status"))
                {
                    DaoObject.Status = GetInt32FromDbField("status", row);
                }
                if(!excludedFieldnames.Contains("module_id"))
                {
                    DaoObject.Module_id = GetStringFromDbField("module_id", row, null);
                }
                if(!excludedFieldnames.Contains("channel"))
                {
                    DaoObject.Channel = GetInt32FromDbField("channel", row);
                }
                if(!excludedFieldnames.Contains("pic_id"))
                {
                    DaoObject.Pic_id = GetInt32FromDbField("pic_id", row);
                }
            }
            catch (Exception ex)
            {
                // No statement text is available here, so the message uses a fixed placeholder;
                // QueryList turns this exception into an invalid entry, while ReadObject wraps it
                // again.
                string error = String.Format(errCommonError2, ex.Message, "n.a.");
                methodTrace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            methodTrace.Debug(msg => logInfoEnd2);
            
            return DaoObject;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// This method updates an existing DaoGcSysHardware instance in the database.
        /// </summary>
        /// <param name="obj">DaoGcSysHardware instance containing the information for the database.</param>
        /// <returns>true if successful, false otherwise.</returns>
        public bool UpdateObject(DaoGcSysHardware obj)
        {
            var methodTrace = this.CS3Trace();

            methodTrace.Debug(msg => logInfoBeg2);
            methodTrace.Debug(input => obj.ToString());

            bool success = false;
            var sql = string.Empty;

            try
            {
                SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder(dbTable);
                // Only fields the object reports as used become part of the statement, so
                // properties never set are not written by it; hrdwr_id is passed with an extra
                // true flag that no other field gets.
                if (obj.IsFieldUsed("hrdwr_id")) 
                { 
                    sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                }
                if (obj.IsFieldUsed("type")) 
                { 
                    sqlBuilder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("status")) 
                { 
                    sqlBuilder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("module_id")) 
                { 
                    sqlBuilder.AddValueField("module_id", obj.Module_id);
                }
                if (obj.IsFieldUsed("channel")) 
                { 
                    sqlBuilder.AddValueField("channel", obj.Channel);
                }
                if (obj.IsFieldUsed("pic_id")) 
                { 
                    sqlBuilder.AddValueField("pic_id", obj.Pic_id);
                }
                sql = sqlBuilder.ToString();
                methodTrace.Debug(msg => string.Format(logInfoSql, sql));
                // Success is reached only when execution returns without throwing; every failure
                // is rethrown, so callers only ever get true back and see errors as
                // DaoGcCommonException.
                connection.ExecuteNonQuery(sqlBuilder);
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            methodTrace.Debug(msg => logInfoEnd2);

            return success;
        }

        /// <summary>
        /// This method inserts a new DaoGcSysHardware instance into the database.
        /// </summary>
        /// <param name="obj">DaoGcSysHardware instance containing the information for the database.</param>
        /// <returns>true if successful, false otherwise.</returns>
        public bool InsertObject(DaoGcSysHardware obj)
        {
            var methodTrace = this.CS3Trace();

            methodTrace.Debug(msg => logInfoBeg2);
            methodTrace.Debug(input => obj.ToString());

            bool success = false;
            var sql = string.Empty;
            
            try
            {
                SqlInsertBuilder sqlBuilder = new SqlInsertBuilder(dbTable);
                // The insert lists only the used fields, so columns not set on the object are left
                // out of the statement; here hrdwr_id carries no extra flag.
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("type"))
                {
                    sqlBuilder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sqlBuilder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("module_id"))
                {
                    sqlBuilder.AddValueField("module_id", obj.Module_id);
                }
                if (obj.IsFieldUsed("channel"))
                {
                    sqlBuilder.AddValueField("channel", obj.Channel);
                }
                if (obj.IsFieldUsed("pic_id"))
                {
                    sqlBuilder.AddValueField("pic_id", obj.Pic_id);
                }
                sql = sqlBuilder.ToString();
                methodTrace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlBuilder);
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            methodTrace.Debug(msg => logInfoEnd2);

            return success;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// This method deletes an existing DaoGcSysHardware instance from the database.
        /// </summary>
        /// <param name="obj">DaoGcSysHardware instance containing the information for the database.</param>
        /// <returns>true if successful, false otherwise.</returns>
        public bool DeleteObject(DaoGcSysHardware obj)
        {
            var methodTrace = this.CS3Trace();

            methodTrace.Debug(msg => logInfoBeg2);
            methodTrace.Debug(input => obj.ToString());

            bool success = false;
            var sql = "";
            
            try
            {
                SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder(dbTable);
                // Rows are deleted by hrdwr_id alone, whatever else is set on the object.
                sqlBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                sql = sqlBuilder.ToString();
                methodTrace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlBuilder);
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            methodTrace.Debug(msg => logInfoEnd2);

            return success;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// This method creates a new instance of type DaoGcSysHardware.
        /// </summary>
        /// <returns>DaoGcSysHardware instance representing the new instance.</returns>
        public DaoGcSysHardware CreateObject()
        {
            return new DaoGcSysHardware();
        }

        /// <summary>
        /// This method retrieves a DaoGcSysHardware instance from the database using the
        /// primary key and registers for database changes.
        ///
        /// Attention: If this method is invoked, the Accessor will be marked as configured (registered)
        /// and you will not be capable to resuse the instance of one accessor to execute a query or change
        /// another record from the database. Instead of this, you have to create a new instance of this class.
        /// </summary>
        /// <param name="identifier">represents the primary key encapsuled within a identifier.</param>
        /// <returns>DaoGcSysHardware instance containing all retrieved information</returns>
        public DaoGcSysHardware ReadActiveObject(DaoGcSysHardwarePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Guards against a second active query on the same instance; the flag is set before
            // the read, so if the read throws the instance still counts as registered.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored so that change notifications convert rows with the same exclusions; a null
            // list here is later treated as empty by ConvertRecordToObject.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// This method retrieves a list of DaoGcSysHardware instances from the database using
        /// a list of primary keys and registers for database changes.
        ///
        /// Attention: If this method is invoked, the Accessor will be marked as configured (registered)
        /// and you will not be capable to resuse the instance of one accessor to execute a query or change
        /// another record from the database. Instead of this, you have to create a new instance of this class.
        /// </summary>
        /// <param name="identifier">Contains the primary keys.</param>
        /// <returns>List of all affected DaoGcSysHardware instances</returns>
        public IList<DaoGcSysHardware> QueryActiveList(DaoGcSysHardwarePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same one-shot guard and flag handling as ReadActiveObject.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Converts a modified or newly added row of the active table into a DAO and raises
        /// DaoUpdateEvent as UPDATE or INSERT; rows in other states are ignored. A conversion
        /// failure propagates as DaoGcCommonException to whatever raised the row event.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            var row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                var affectedDao = ConvertRecordToObject(row, _excludedFieldnames);
                // Checked for null because subscribers are optional; with none, the converted
                // object is discarded.
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysHardware>(affectedDao, ActiveDataNotificationType.UPDATE));
                }
            }
            else if(row != null && row.RowState == DataRowState.Added)
            {
                var affectedDao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysHardware>(affectedDao, ActiveDataNotificationType.INSERT));
                }
            }
        }
        /// <summary>
        /// Handles rows already removed from the active table; only the key is recovered, so
        /// subscribers get a DELETE notification with just Hrdwr_id set.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            var row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                var affectedDao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysHardware>(affectedDao, ActiveDataNotificationType.DELETE));
                }
            }
        }
        /// <summary>
        /// Reads the key from the row's original version, because a DataRow in the Deleted state
        /// has no current values to read.
        /// </summary>
        private static DaoGcSysHardware mapOriginalPrimaryKeyToDao(DataRow row)
        {
            var dao = new DaoGcSysHardware();
        
            dao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
                    
            return dao;
        }

        /// <summary>
        /// The overloads without an exclusion list pass the shared empty list, so every column is
        /// read.
        /// </summary>
        public IList<DaoGcSysHardware> QueryActiveList(DaoGcSysHardwarePrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSysHardware ReadActiveObject(DaoGcSysHardwarePrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSysHardware> QueryList(DaoGcSysHardwarePrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcSysHardware ReadObject(DaoGcSysHardwarePrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Does nothing unless an active query stored a table; otherwise it detaches both handlers,
        /// removes the table from its connection and clears the references, so a second call does
        /// nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // A new delegate over the same instance method compares equal to the one attached,
                // so this removes the earlier subscription.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
    }
}
