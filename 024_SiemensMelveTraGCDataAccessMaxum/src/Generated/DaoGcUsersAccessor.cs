/*
 * Maps rows of the users table to DaoGcUsers objects and writes objects back. Reads build a
 * SqlSelectBuilder from a DaoGcUsersPrimaryKey and an optional list of excluded column names, run
 * it through the inherited connection, and turn each DataRow into an object with
 * ConvertRecordToObject. Writes build update, insert or delete builders from the fields the object
 * reports as used. The active variants set _registerEvents before reading, so the read creates an
 * active table whose row events are forwarded as DaoUpdateEvent notifications; Dispose later
 * detaches those handlers. Every failure is logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
internal class DaoGcUsersAccessor : DBAccessBase, ITableAccessorEx<DaoGcUsers, DaoGcUsersPrimaryKey>
{
    private Logging log = Logging.GetInstance();
    private const string dbTable = "users";
    /// <summary>
    /// Table from the last active read, kept so Dispose can detach the row event handlers and
    /// dispose it.
    /// </summary>
    private DataTable _table;
    /// <summary>
    /// Shared by all instances as the default "nothing excluded" list; code in this class only
    /// reads it and never adds to it.
    /// </summary>
    private static List<string> emptyList = new List<string>();
    /// <summary>
    /// Exclusion list remembered from the active call, so the row event handlers convert changed
    /// rows with the same columns as the initial read.
    /// </summary>
    private IList<string> _excludedFieldnames = emptyList;
    /// <summary>
    /// Set by ReadActiveObject or QueryActiveList and never cleared in this class, so every later
    /// read on this instance also takes the active path and replaces _table.
    /// </summary>
    private bool _registerEvents = false;
    #region Query
    /// <summary>
    /// Returns one object per row matched by identifier; rows that fail to convert are still
    /// returned, marked invalid.
    /// </summary>
    public IList<DaoGcUsers> QueryList(DaoGcUsersPrimaryKey identifier, IList<string> excludedFieldnames)
    {
        var log2 = this.CS3Trace();
        log2.Debug(error => logInfoBeg2);
        IList<DaoGcUsers> results = new List<DaoGcUsers>();
        // Declared outside the try so the outer catch can report how far the loop got; it is still
        // 0 if the failure happens before the loop.
        int record = 0;
        string sql = string.Empty;
        try {
            SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
            sb.AddKeyBase(identifier);
            // With a null or empty list no select field is added. Fields are listed explicitly
            // only when something is excluded, e.g. excluding "password" selects name, activities,
            // level and default_user.
            if (excludedFieldnames != null && excludedFieldnames.Count > 0)
            {
                if (!excludedFieldnames.Contains("name")) { sb.AddSelectField("name"); } 
                if (!excludedFieldnames.Contains("password")) { sb.AddSelectField("password"); } 
                if (!excludedFieldnames.Contains("activities")) { sb.AddSelectField("activities"); } 
                if (!excludedFieldnames.Contains("level")) { sb.AddSelectField("level"); } 
                if (!excludedFieldnames.Contains("default_user")) { sb.AddSelectField("default_user"); } 
            }
            sql = sb.ToString();
            log2.Debug(msg => string.Format(logInfoSql, sql));
            DataTable table = null;
            // ReadObject reads this same flag, which is why the active entry points set it before
            // delegating here.
            if (!_registerEvents)
            {
                table = this.connection.CreateStaticTable(sb);
            }
            else
            {
                // This call registers an event at the connection object.
                table = this.connection.CreateActiveTable(sb);
            }
            log2.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
            // Despite its name, this counts the rows that failed to convert.
            var recordIsValidCounter = 0; 
            record = 0;
            for (record = 0; record < table.Rows.Count; record++)
            {
                DataRow row = table.Rows[record];
                /// <summary>
                /// Created before the conversion so that a placeholder object is still available
                /// when conversion throws; it is marked invalid and added to the results.
                /// </summary>
                DaoGcUsers element = new DaoGcUsers();
                try
                {
                    element = this.ConvertRecordToObject(row, excludedFieldnames);
                    results.Add(element);
                }
                catch(Exception e)
                {
                    // Failed rows stay in the results, flagged with the error, row index and SQL,
                    // so the list length matches the row count. For example, 5 rows with one bad
                    // row return 5 objects, one of them invalid.
                    element.RecordIsValid = false;
                    element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, record.ToString(), sql);
                    results.Add(element);
                    recordIsValidCounter = recordIsValidCounter + 1;
                    log2.Warn(msg => element.RecordIsInvalidInfo);
                }
            } 
            // A single error entry summarizes the invalid rows after the loop, in addition to the
            // per-row warnings.
            if (recordIsValidCounter > 0)
            {
                log2.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
            }
            // Subscribing here and storing the table in _table is what Dispose later undoes;
            // without _table, the handlers could not be detached.
            if (_registerEvents)
            {
                table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted); 
                _table = table;
            }
        }catch (Exception ex) {
            // Uses the loop index reached, so a failure mid-loop names the row at which it
            // stopped.
            string error = string.Format(errCommonErrorLoop2, ex.Message, record.ToString(), sql);
            log2.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, ex);
        }
        log2.Debug(msg => logInfoEnd2);
        return results;
    }
    /// <summary>
    /// Expects the key to identify exactly one row and returns it converted.
    /// </summary>
    public DaoGcUsers ReadObject(DaoGcUsersPrimaryKey identifier, IList<string> excludedFieldnames)
    {
        var log2 = this.CS3Trace();
        log2.Debug(msg => logInfoBeg2);
        string sql = string.Empty;
        DaoGcUsers result = null; 
        try {
            SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
            sb.AddKeyBase(identifier);
            if (excludedFieldnames != null && excludedFieldnames.Count > 0)
            {
                if (!excludedFieldnames.Contains("name")) { sb.AddSelectField("name"); } 
                if (!excludedFieldnames.Contains("password")) { sb.AddSelectField("password"); } 
                if (!excludedFieldnames.Contains("activities")) { sb.AddSelectField("activities"); } 
                if (!excludedFieldnames.Contains("level")) { sb.AddSelectField("level"); } 
                if (!excludedFieldnames.Contains("default_user")) { sb.AddSelectField("default_user"); } 
            }
            sql = sb.ToString();
            DataTable table = null;
            if (!_registerEvents)
            {
                table = this.connection.CreateStaticTable(sb);
            }
            else
            {
                // This call registers an event at the connection object.
                table = this.connection.CreateActiveTable(sb);
            }
            log2.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
            // Exactly one row is required. With 0 or 2 or more rows the exception thrown below is
            // caught by this method's own catch and wrapped once more together with the SQL text.
            if (table.Rows.Count == 1)
            {
                DataRow row = table.Rows[0];
                DaoGcUsers rc = this.ConvertRecordToObject(row, excludedFieldnames);
                result = rc;
                // Events are attached only for a unique result. If an active read fails,
                // _registerEvents stays true and no table is kept.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted); 
                    _table = table;
                }
            } else {
                string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                log2.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error);
            }
        } catch (Exception e) { 
            string error = string.Format(errCommonError2, e.Message, sql);
            log2.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
        }
        log2.Debug(msg => logInfoEnd2);
        return result;
    }
    DaoGcUsers ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
    {
        var log2 = this.CS3Trace();
        log2.Debug(msg => logInfoBeg2);
        // A null list, whether from a caller or from the stored active exclusions, is treated as
        // nothing excluded.
        if (excludedFieldnames == null)
        {
            excludedFieldnames = emptyList;
        }
        DaoGcUsers obj = null;
        try
        {
            obj = new DaoGcUsers();
            // An excluded column leaves its property at the default of a new DaoGcUsers.
            if (!excludedFieldnames.Contains("name")) { obj.Name = GetStringFromDbField("name", row, null); } 
            if (!excludedFieldnames.Contains("password")) { obj.Password = GetStringFromDbField("password", row, null); } 
            if (!excludedFieldnames.Contains("activities")) { obj.Activities = GetStringFromDbField("activities", row, null); } 
            // level is read as Int32; the other columns are read as strings with a null default
            // argument.
            if (!excludedFieldnames.Contains("level")) { obj.Level = GetInt32FromDbField("level", row); } 
            if (!excludedFieldnames.Contains("default_user")) { obj.Default_user = GetStringFromDbField("default_user", row, null); } 
        }
        catch (Exception e)
        {
            // No SQL is available at this level, so "n.a." fills the SQL slot of the message.
            string error = string.Format(errCommonError2, e.Message, "n.a.");
            log2.Error(msg => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
        }
        log2.Debug(msg => logInfoEnd2);
        return obj;
    }
    #endregion

    #region Update/Insert/Delete
    public bool UpdateObject(DaoGcUsers obj)
    {
        var log2 = this.CS3Trace();
        log2.Debug(msg => logInfoBeg2);
        log2.Debug(input => obj.ToString());
        bool success = false;
        string sql = string.Empty;
        try
        {
            SqlUpdateBuilder sb = new SqlUpdateBuilder(dbTable);
            // Only fields the object marks as used are written, so a partly filled object updates
            // just those columns. name is the only field added with the flag set to true.
            if (obj.IsFieldUsed("name")) { sb.AddValueField("name", obj.Name, true); } 
            if (obj.IsFieldUsed("password")) { sb.AddValueField("password", obj.Password, false); } 
            if (obj.IsFieldUsed("activities")) { sb.AddValueField("activities", obj.Activities, false); } 
            if (obj.IsFieldUsed("level")) { sb.AddValueField("level", obj.Level, false); } 
            if (obj.IsFieldUsed("default_user")) { sb.AddValueField("default_user", obj.Default_user, false); } 
            sql = sb.ToString();
            log2.Debug(msg => string.Format(logInfoSql, sql));
            this.connection.ExecuteNonQuery(sb);
            success = true;
        }
        catch (Exception e)
        {
            success = false;
            string error = string.Format(errCommonError2, e.Message, sql);
            log2.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
        }
        log2.Debug(msg => logInfoEnd2);
        return success;
    }
    public bool InsertObject(DaoGcUsers obj)
    {
        var log2 = this.CS3Trace();
        log2.Debug(msg => logInfoBeg2);
        log2.Debug(input => obj.ToString());
        bool success = false;
        string sql = string.Empty;
        try {
            SqlInsertBuilder sb = new SqlInsertBuilder(dbTable);
            // The same used-field filter as in UpdateObject applies; columns not marked as used
            // are left out of the insert.
            if (obj.IsFieldUsed("name")) { sb.AddValueField("name", obj.Name); } 
            if (obj.IsFieldUsed("password")) { sb.AddValueField("password", obj.Password); } 
            if (obj.IsFieldUsed("activities")) { sb.AddValueField("activities", obj.Activities); } 
            if (obj.IsFieldUsed("level")) { sb.AddValueField("level", obj.Level); } 
            if (obj.IsFieldUsed("default_user")) { sb.AddValueField("default_user", obj.Default_user); } 
            sql = sb.ToString();
            log2.Debug(msg => string.Format(logInfoSql, sql));
            this.connection.ExecuteNonQuery(sb);
            success = true;
        }        
        catch (Exception e)
        {
            success = false;
            string error = string.Format(errCommonError2, e.Message, sql);
            log2.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
        }
        log2.Debug(msg => logInfoEnd2);
        return success;
    }
    public bool DeleteObject(DaoGcUsers obj)
    {
        var log2 = this.CS3Trace();
        log2.Debug(msg => logInfoBeg2);
        log2.Debug(input => obj.ToString());
        bool success = false;
        string sql = "";
        try {
            SqlDeleteBuilder sb = new SqlDeleteBuilder(dbTable);
            // Rows are matched on name alone; the other fields of obj have no effect on which rows
            // are deleted.
            sb.AddValueArgument("name", obj.Name);
            sql = sb.ToString();
            log2.Debug(msg => string.Format(logInfoSql, sql));
            this.connection.ExecuteNonQuery(sb);
            success = true;
        }        
        catch (Exception e)
        {
            success = false;
            string error = string.Format(errCommonError2, e.Message, sql);
            log2.Error(msgRetrieveError => error);
            log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
        }
        log2.Debug(msg => logInfoEnd2);
        return success;
    }
    public DaoGcUsers CreateObject()
    {
        return new DaoGcUsers();
    }
    #endregion

    #region Events for ActiveData
    /// <summary>
    /// Sets the ActiveData flag and calls ReadObject 
    /// Initial call needed to get initial values and activate the event. 
    /// Should be called before any other operation on dao is used. 
    /// </summary>
    /// <param name="identifier"></param>
    /// <returns></returns>
    public DaoGcUsers ReadActiveObject(DaoGcUsersPrimaryKey identifier, IList<string> excludedFieldnames)
    {
        // A second active call on the same instance throws, since one accessor tracks only one
        // table and one handler pair.
        if (_registerEvents)
        {
            throw new Exception("Events already registered! One Accessor is only capable of one active query.");
        }
        // The flag must be set before ReadObject runs, because ReadObject checks it to choose
        // CreateActiveTable and to attach handlers.
        _registerEvents = true;
        _excludedFieldnames = excludedFieldnames;
        return ReadObject( identifier, excludedFieldnames);
    }
    public IList<DaoGcUsers> QueryActiveList(DaoGcUsersPrimaryKey identifier, IList<string> excludedFieldnames)
    {
        if (_registerEvents)
        {
            throw new Exception("Events already registered! One Accessor is only capable of one active query.");
        }
        // Same ordering as ReadActiveObject: the flag and the exclusions are set before QueryList
        // reads them.
        _registerEvents = true;
        _excludedFieldnames = excludedFieldnames;
        return QueryList(identifier, excludedFieldnames);
    }

    private void table_RowChanged(object sender, DataRowChangeEventArgs e)
    {
        // Only the Modified and Added states produce a notification; a null row or any other state
        // is ignored.
        DataRow row = e.Row;
        // Modifed
        if (row != null  &&  row.RowState == DataRowState.Modified)
        {
            DaoGcUsers changedDao = ConvertRecordToObject(row, _excludedFieldnames);
            // The row is converted even when no one subscribes; the event is raised only if a
            // handler exists.
            if (DaoUpdateEvent != null)
            {
                GenericEventArgs<DaoGcUsers> genericEventArgs = new GenericEventArgs<DaoGcUsers>(changedDao, ActiveDataNotificationType.RecordModified);
                DaoUpdateEvent(this, genericEventArgs);
            }
        }
        // Added
        else if (row != null && row.RowState == DataRowState.Added)
        {
            DaoGcUsers addedDao = ConvertRecordToObject(row, _excludedFieldnames);
            if (DaoUpdateEvent != null)
            {
                GenericEventArgs<DaoGcUsers> genericEventArgs = new GenericEventArgs<DaoGcUsers>(addedDao, ActiveDataNotificationType.RecordAdded);
                DaoUpdateEvent(this, genericEventArgs);
            }
        }
    }
    private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
    {
        DataRow row = e.Row;
        if (row != null  &&  row.RowState == DataRowState.Deleted)
        {
            // The current values of a deleted DataRow cannot be read, so the key is taken from the
            // row's original version.
            DaoGcUsers changedDao =  mapOriginalPrimaryKeyToDao(row); 
            if (DaoUpdateEvent != null)
            {
                DaoUpdateEvent(this, new GenericEventArgs<DaoGcUsers>(changedDao, ActiveDataNotificationType.RecordDeleted));
            }
        }
    }
    /// <summary>
    /// Fills only Name, the column DeleteObject also matches on; all other properties keep their
    /// defaults.
    /// </summary>
    static DaoGcUsers mapOriginalPrimaryKeyToDao(DataRow row)
    {
        DaoGcUsers obj = new DaoGcUsers();
        obj.Name = DataConversionHelper.GetStringFromOriginalDbField("name", row);
        return obj;
    }
    // Implement ITableAccessorEx
    public event EventHandler<GenericEventArgs<DaoGcUsers>> DaoUpdateEvent;
    #endregion

    #region Simplified access
    /// <summary>
    /// The convenience overloads pass the shared empty list, meaning no column is excluded.
    /// </summary>
    public IList<DaoGcUsers> QueryActiveList(DaoGcUsersPrimaryKey identifier)
    {
        return QueryActiveList( identifier, emptyList);
    }
    public DaoGcUsers ReadActiveObject(DaoGcUsersPrimaryKey identifier)
    {
        return ReadActiveObject( identifier, emptyList);
    }
    public IList<DaoGcUsers> QueryList(DaoGcUsersPrimaryKey identifier)
    {
        return QueryList( identifier, emptyList);
    }
    public DaoGcUsers ReadObject(DaoGcUsersPrimaryKey identifier)
    {
        return ReadObject( identifier, emptyList);
    }
    /// <summary>
    /// Removal works with new delegate instances because delegates compare equal by target and
    /// method. Only the active table is released here.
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
    #endregion
}
}
