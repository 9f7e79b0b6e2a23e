/*
 * Maps rows of the trusted_connection table to DaoGcTrustedConnection objects and back. Reads
 * build a SELECT from a key and an optional list of excluded columns, load a DataTable through the
 * inherited connection, and turn each row into an object with ConvertRecordToObject. Writes build
 * INSERT, UPDATE or DELETE statements from the fields the object reports as used. ReadActiveObject
 * or QueryActiveList switch an instance, once, into an active mode: the loaded table is kept and
 * its row changes reach DaoUpdateEvent subscribers as insert, update or delete notices. Dispose
 * detaches those handlers, and every failure is traced, logged and rethrown as
 * DaoGcCommonException.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{

using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;


/// <summary>
/// One instance serves any number of plain reads and writes but at most one active query, tracked
/// by _registerEvents and _table.
/// </summary>
internal class DaoGcTrustedConnectionAccessor : DBAccessBase,
                                             ITableAccessorEx<DaoGcTrustedConnection, DaoGcTrustedConnectionPrimaryKey>
{
    /// <summary>
    /// Logger used in every catch block to record the error event before the exception is wrapped
    /// and rethrown.
    /// </summary>
    Logging log = Logging.GetInstance();

    /// <summary>
    /// Every builder in this class (select, insert, update and delete) is created for this one
    /// table name.
    /// </summary>
    private const string dbTable = "trusted_connection";

    /// <summary>
    /// Holds the table of the active query so its handlers can be detached and the table disposed
    /// in Dispose; it stays null until an active read succeeds.
    /// </summary>
    private DataTable _table = null;
    /// <summary>
    /// Set by ReadActiveObject or QueryActiveList; while true, reads create an active table and
    /// hook its row events instead of creating a static one.
    /// </summary>
    private bool _registerEvents = false;
    
    /// <summary>
    /// One static list shared by all instances and used as the "nothing excluded" default, so any
    /// entry added to it would affect every accessor.
    /// </summary>
    private static List<string> emptyList = new List<string>();
    /// <summary>
    /// Remembered from the active query so the row event handlers convert changed rows with the
    /// same column exclusions as the first read.
    /// </summary>
    private IList<string> _excludedFieldnames = emptyList;
    
    /// <summary>
    /// read generic list of data business objects
    /// </summary>
    /// <returns></returns>
    public IList<DaoGcTrustedConnection> QueryList(DaoGcTrustedConnectionPrimaryKey identifier, IList<string> excludedFieldnames)
    {
        // Each public method brackets its work with begin and end debug traces; the end trace is
        // reached only on success because every catch rethrows.
        CS3Trace trace = this.CS3Trace();
        trace.Debug(msg => logInfoBeg2);

        IList<DaoGcTrustedConnection> list = new List<DaoGcTrustedConnection>();
        // Declared outside the try so the outer catch can report the index of the row reached when
        // the failure happened, 0 if it happened before the loop.
        int recordNo = 0;
        // Kept outside the try so error messages carry the statement text; it stays empty when the
        // failure comes before builder.ToString().
        string sql = String.Empty;
        try
        {
            // build sql statement
            SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
            // The key object restricts which rows are selected; its setters record only the
            // properties a caller assigned.
            builder.AddKeyBase(identifier);

            // add select fields if exclude list exist
            if (excludedFieldnames != null && excludedFieldnames.Count > 0)
            {
                // Columns are named only when the excluded list has entries; a null or empty list
                // adds none here. Example: excluded = ["users"] names machine, client_types and
                // description, and ConvertRecordToObject then leaves Users unset on every object.
                if (!excludedFieldnames.Contains("machine"))
                {
                    builder.AddSelectField("machine");
                }

                if (!excludedFieldnames.Contains("users"))
                {
                    builder.AddSelectField("users");
                }

                if (!excludedFieldnames.Contains("client_types"))
                {
                    builder.AddSelectField("client_types");
                }

                if (!excludedFieldnames.Contains("description"))
                {
                    builder.AddSelectField("description");
                }

            }                    

            sql = builder.ToString();

            trace.Debug(msg => String.Format(logInfoSql, sql));

            
            // process data
            DataTable table = null;
            // A static table is a one-off snapshot; an active table is requested only in active
            // mode, where the table is kept so its row changes can be reported.
            if (!_registerEvents)
            {
                table = connection.CreateStaticTable(builder);
            }
            else
            {
                table = connection.CreateActiveTable(builder);
            }

            trace.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));

            // Despite its name this counts the rows that failed to convert.
            int recordIsValidCounter = 0;
            for (recordNo = 0; recordNo < table.Rows.Count; recordNo++)
            {
                DataRow row = table.Rows[recordNo];
                // Created before the try so the catch has an object to mark invalid. A failing row
                // does not stop the loop and is still appended, so the list length always equals
                // the row count. Example: 5 rows with 1 bad one give 5 objects, one with
                // RecordIsValid false, and a counter of 1.
                DaoGcTrustedConnection element = new DaoGcTrustedConnection();
                // read data
                try
                {
                    // convert record to object
                    element = ConvertRecordToObject(row, excludedFieldnames);

                    // add to generic list
                    list.Add(element);                    
                }
                catch (Exception excp)
                {
                    // record is invalid cannot be used
                    element.RecordIsValid = false;
                    element.RecordIsInvalidInfo =
                      String.Format(errCommonErrorLoop2, excp.Message, recordNo.ToString(), sql);
                    list.Add(element);
                    // count all invalid record
                    recordIsValidCounter = recordIsValidCounter + 1;

                    trace.Warn(msg => element.RecordIsInvalidInfo);
                }
            }
            // check if invaliad records exist
            if (recordIsValidCounter > 0)
            {
                // Invalid rows produce one summary error trace, but the method still returns the
                // list instead of throwing; callers must check RecordIsValid on each element.
                trace.Error(msg => String.Format(errCommonError2, " '" + recordIsValidCounter.ToString() + "' records found invalid", sql));
            }

            // Handlers are attached and the table kept only after the loop finishes; if anything
            // earlier throws, nothing is hooked and _table stays null.
            if (_registerEvents)
            {
                table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                _table = table;
            }
        }
        catch (Exception excp)
        {
            // Any failure outside the per-row catch (building the SQL, loading the table) ends
            // here and is rethrown wrapped with the row index and the SQL text.
            string error = String.Format(errCommonErrorLoop2, excp.Message, recordNo.ToString(), sql);
            trace.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, excp);
        }
        
        trace.Debug(msg => logInfoEnd2);

        return list;
    }
    /// <summary>
    /// read specific object based on primary key
    /// </summary>
    /// <returns></returns>
    public DaoGcTrustedConnection ReadObject(DaoGcTrustedConnectionPrimaryKey identifier, IList<string> excludedFieldnames)
    {
        CS3Trace trace = this.CS3Trace();
        trace.Debug(msg => logInfoBeg2);

        string sql = String.Empty;
        DaoGcTrustedConnection element = null;
        try
        {
            // build sql statement
            SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
            // Same select building as QueryList, but the result must contain exactly one row.
            builder.AddKeyBase(identifier);

            // add select fields if exclude list exist
            if (excludedFieldnames != null && excludedFieldnames.Count > 0)
            {
                if (!excludedFieldnames.Contains("machine"))
                {
                    builder.AddSelectField("machine");
                }

                if (!excludedFieldnames.Contains("users"))
                {
                    builder.AddSelectField("users");
                }

                if (!excludedFieldnames.Contains("client_types"))
                {
                    builder.AddSelectField("client_types");
                }

                if (!excludedFieldnames.Contains("description"))
                {
                    builder.AddSelectField("description");
                }

            }                    

            sql = builder.ToString();

            DataTable table = null;
            if (!_registerEvents)
            {
                table = connection.CreateStaticTable(builder);
            }
            else
            {
                table = connection.CreateActiveTable(builder);
            }
            trace.Info(msg => String.Format(logInfoCnt, table.Rows.Count));
            
            // Zero or several rows count as an error. Example: a key matching 2 rows formats
            // errNoUnicRecord2 with "2" and throws; the outer catch then wraps that exception
            // again with the SQL text.
            if (table.Rows.Count == 1)
            {
                DataRow row = table.Rows[0];
                DaoGcTrustedConnection result = ConvertRecordToObject(row, excludedFieldnames);
                // return result
                element = result;

                // Events are hooked only when the single row was found and converted, so a failed
                // active read keeps no table.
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
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error);
            }
        }
        catch (Exception excp)
        {
            // report error and throw exception
            string error = String.Format(errCommonError2, excp.Message, sql);
            trace.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, excp);
        }

        trace.Debug(msg => logInfoEnd2);
        
        return element;
    }

    /// <summary>
    /// convert data row into data object
    /// </summary>
    /// <returns></returns>
    private DaoGcTrustedConnection ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
    {
        CS3Trace trace = this.CS3Trace();
        trace.Debug(msg => logInfoBeg2);

        // check if exclude list exist
        if (excludedFieldnames == null)
        {
            // A null list is treated as nothing excluded, so all four columns are read.
            excludedFieldnames = emptyList;
        }

        DaoGcTrustedConnection element = null;
        try
        {
            // create internal dao object
            element = new DaoGcTrustedConnection();
            // get fields from data table
            if (!excludedFieldnames.Contains("machine"))
            {
                // Each field is read only when not excluded; an excluded field keeps the value a
                // new object starts with.
                element.Machine = GetInt32FromDbField("machine", row);
            }

            if (!excludedFieldnames.Contains("users"))
            {
                element.Users = GetStringFromDbField("users", row);
            }

            if (!excludedFieldnames.Contains("client_types"))
            {
                element.Client_types = GetStringFromDbField("client_types", row);
            }

            if (!excludedFieldnames.Contains("description"))
            {
                element.Description = GetStringFromDbField("description", row);
            }


        }
        catch (Exception excp)
        {
            // No SQL statement exists at this level, so "n.a." takes its place in the message.
            string error = String.Format(errCommonError2, excp.Message, "n.a.");
            trace.Error(msg => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, excp);
        }

        trace.Debug(msg => logInfoEnd2);
        
        return element;
    }
    /// <summary>
    /// update data object into database
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public bool UpdateObject(DaoGcTrustedConnection obj)
    {
        CS3Trace trace = this.CS3Trace();
        trace.Debug(msg => logInfoBeg2);
        // The object is traced with ToString before any work; a null obj therefore fails here,
        // before the try, and is not wrapped.
        trace.Debug(input => obj.ToString());

        bool status = false;
        string sql = String.Empty;
        try
        {
            // build sql statement
            SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);
            
            // set fields if used
            if (obj.IsFieldUsed("machine"))
            {
                // Only machine gets the extra true argument, in UPDATE only; machine is also the
                // sole column DeleteObject keys on.
                builder.AddValueField("machine", obj.Machine, true);
            }

            if (obj.IsFieldUsed("users"))
            {
                // Only fields the object reports as used are written; a field never set is left
                // out of the statement rather than written as null.
                builder.AddValueField("users", obj.Users);
            }

            if (obj.IsFieldUsed("client_types"))
            {
                builder.AddValueField("client_types", obj.Client_types);
            }

            if (obj.IsFieldUsed("description"))
            {
                builder.AddValueField("description", obj.Description);
            }

            sql = builder.ToString();

            trace.Debug(msg => String.Format(logInfoSql, sql));
            
            // execute sql statement, rows affected count is returned
            connection.ExecuteNonQuery(builder);
            
            // True is the only value this method returns; every failure throws instead, so the
            // false assigned in the catch never reaches a caller.
            status = true;
        }
        catch (Exception excp)
        {
            status = false;
            // report error and throw exception
            string error = String.Format(errCommonError2, excp.Message, sql);
            trace.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, excp);
        }
        
        trace.Debug(msg => logInfoEnd2);
        
        return status;
    }
    
    /// <summary>
    /// inserts object into database
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public bool InsertObject(DaoGcTrustedConnection obj)
    {
        CS3Trace trace = this.CS3Trace();
        trace.Debug(msg => logInfoBeg2);
        trace.Debug(input => obj.ToString());

        bool status = false;
        string sql = String.Empty;
        try
        {
            // build sql statement
            SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
            
            // set fields if used
            if (obj.IsFieldUsed("machine"))
            {
                // Unlike UpdateObject, machine is added here without the extra argument; as in the
                // update, unused fields are left out, so an object with only Description set
                // inserts just that column.
                builder.AddValueField("machine", obj.Machine);
            }

            if (obj.IsFieldUsed("users"))
            {
                builder.AddValueField("users", obj.Users);
            }

            if (obj.IsFieldUsed("client_types"))
            {
                builder.AddValueField("client_types", obj.Client_types);
            }

            if (obj.IsFieldUsed("description"))
            {
                builder.AddValueField("description", obj.Description);
            }

            sql = builder.ToString();

            trace.Debug(msg => String.Format(logInfoSql, sql));
            
            // execute sql statement, rows affected count is returned
            connection.ExecuteNonQuery(builder);

            status = true;
        }
        catch (Exception excp)
        {
            status = false;
            // report error and throw exception
            string error = String.Format(errCommonError2, excp.Message, sql);
            trace.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, excp);
        }
        
        trace.Debug(msg => logInfoEnd2);
        
        return status;
    }
    /// <summary>
    /// delete object from database
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public bool DeleteObject(DaoGcTrustedConnection obj)
    {
        CS3Trace trace = this.CS3Trace();
        trace.Debug(msg => logInfoBeg2);
        trace.Debug(input => obj.ToString());

        bool status = false;
        string sql = "";
        try
        {
            // build sql statement
            SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
            // The row to delete is chosen by machine alone; the other fields of obj play no part.
            builder.AddValueArgument("machine", obj.Machine);
            sql = builder.ToString();

            trace.Debug(msg => String.Format(logInfoSql, sql));
            
            // execute sql statement, rows affected count is returned
            connection.ExecuteNonQuery(builder);

            // As in the other writes, success returns true and any failure throws.
            status = true;
        }
        catch (Exception excp)
        {
            status = false;
            // report error and throw exception
            string error = String.Format(errCommonError2, excp.Message, sql);
            trace.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, excp);
        }
        
        trace.Debug(msg => logInfoEnd2);
        
        return status;
    }

    #region "CreateObject Method"
    /// <summary>
    /// creates data object 
    /// </summary>
    /// <returns></returns>
    public DaoGcTrustedConnection CreateObject()
    {
        // Returns a new object built locally; nothing is read from the database.
        return (new DaoGcTrustedConnection());
    }
    #endregion
    #region "Event Registration"
    /// <summary>
    /// read specific instance witin synchronous event, accessor class can only
    /// handles ONE active retrieve query
    /// </summary>
    /// <returns></returns>
    public DaoGcTrustedConnection ReadActiveObject(DaoGcTrustedConnectionPrimaryKey identifier, IList<string> excludedFieldnames)
    {
        // A second active call on the same instance throws, whichever of the two active methods
        // made the first one.
        if (_registerEvents)
        {
            throw new Exception("Events already registered! One Accessor is only capable of one active query.");
        }

        // The flag is set before the read and nothing in this class clears it, so it stays set
        // even when the read throws, and later plain QueryList or ReadObject calls also use active
        // tables.
        this._registerEvents = true;
        this._excludedFieldnames = excludedFieldnames;
        // ReadObject sees the flag set above and therefore creates an active table and hooks the
        // row events.
        return this.ReadObject(identifier, excludedFieldnames);
    }

    /// <summary>
    /// read generic list of data business objects within synchronous event, accessor class can only
    /// handles ONE active retrieve query
    /// </summary>
    /// <returns></returns>
    public IList<DaoGcTrustedConnection> QueryActiveList(DaoGcTrustedConnectionPrimaryKey identifier, IList<string> excludedFieldnames)
    {
        if (_registerEvents)
        {
            throw new Exception("Events already registered! One Accessor is only capable of one active query.");
        }

        this._registerEvents = true;
        this._excludedFieldnames = excludedFieldnames;

        // QueryList sees the flag and hooks the events once, after all rows are converted.
        return this.QueryList(identifier, excludedFieldnames);
    }

    /// <summary>
    /// retrieve data object event driven within synchronous event posting all the alterations to listeners
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void table_RowChanged(object sender, DataRowChangeEventArgs e)
    {
        DataRow row = e.Row;

        // A Modified row is reported as Update and an Added row as Insert; rows in any other state
        // raise nothing.
        if (row != null && row.RowState == DataRowState.Modified)
        {
            // The current row values are converted with the exclusions saved by the active call.
            DaoGcTrustedConnection resultObject = ConvertRecordToObject(row, _excludedFieldnames);
            // With no subscribers the change is converted but not passed on.
            if (DaoUpdateEvent != null)
            {
                DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrustedConnection>(resultObject, ActiveDataNotificationType.Update));
            }
        }
        else if (row != null && row.RowState == DataRowState.Added)
        {
            DaoGcTrustedConnection resultObject = ConvertRecordToObject(row, _excludedFieldnames);
            if (DaoUpdateEvent != null)
            {
                DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrustedConnection>(resultObject, ActiveDataNotificationType.Insert));
            }
        }
    }

    /// <summary>
    /// retrieve data object event driven within synchronous event posting all the alterations to listeners
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
    {
        DataRow row = e.Row;

        // Only rows already in Deleted state are reported, as Delete notices.
        if (row != null && row.RowState == DataRowState.Deleted)
        {
            // A deleted row's current values can no longer be read, so the key is taken from the
            // original version of the row.
            DaoGcTrustedConnection resultObject = mapOriginalPrimaryKeyToDao(row);
            if (DaoUpdateEvent != null)
            {
                DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrustedConnection>(resultObject, ActiveDataNotificationType.Delete));
            }
        }
    }
    /// <summary>
    /// retrieve primary key for delete event
    /// </summary>
    /// <param name="row"></param>
    private static DaoGcTrustedConnection mapOriginalPrimaryKeyToDao(DataRow row)
    {
        DaoGcTrustedConnection resultObject = new DaoGcTrustedConnection();
        // Only machine is filled from the original values; listeners get the key of the deleted
        // row and nothing else.
        resultObject.Machine = DataConversionHelper.GetInt32FromOriginalDbField("machine", row);

        return resultObject;
    }

    /// <summary>
    /// Raised for insert, update and delete notices of the active table, with the sender set to
    /// this accessor.
    /// </summary>
    public event EventHandler<GenericEventArgs<DaoGcTrustedConnection>> DaoUpdateEvent;
    #endregion

    #region "Obsolete Members"
    /// <summary>
    /// The true argument makes any call to this overload a compile error; it passes emptyList,
    /// meaning no column is excluded.
    /// </summary>
    [Obsolete("This method will be removed in future versions. Please use QueryActiveList(identifier,excludedFieldnames) instead.", true)]
    public IList<DaoGcTrustedConnection> QueryActiveList(DaoGcTrustedConnectionPrimaryKey identifier)
    {
        return QueryActiveList(identifier, emptyList);
    }
    [Obsolete("This method will be removed in future versions. Please use ReadActiveObject(identifier,excludedFieldnames) instead.", true)]
    public DaoGcTrustedConnection ReadActiveObject(DaoGcTrustedConnectionPrimaryKey identifier)
    {
        return ReadActiveObject(identifier, emptyList);
    }
    [Obsolete("This method will be removed in future versions. Please use QueryList(identifier,excludedFieldnames) instead.", true)]
    public IList<DaoGcTrustedConnection> QueryList(DaoGcTrustedConnectionPrimaryKey identifier)
    {
        return QueryList(identifier, emptyList);
    }
    [Obsolete("This method will be removed in future versions. Please use ReadObject(identifier,excludedFieldnames) instead.", true)]
    public DaoGcTrustedConnection ReadObject(DaoGcTrustedConnectionPrimaryKey identifier)
    {
        return ReadObject(identifier, emptyList);
    }    
    #endregion

    #region "IDisposable Members"
    /// <summary>
    /// dispose current object instance an all children
    /// </summary>
    public override void Dispose()
    {
        // Handlers are detached before disposing so the table no longer calls into this instance;
        // resetting to null makes a second Dispose do nothing.
        if (_table != null)
        {
            _table.RowChanged -= table_RowChanged;
            _table.RowDeleted -= table_RowDeleted;
            _table.Dispose();
            _table = null;
        }
    }
    #endregion
}
}
