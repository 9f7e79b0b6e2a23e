/*
 * Reads, writes and deletes rows of the "program" table and maps each row to a DaoGcProgram. It
 * builds SQL with the select, update, insert and delete builders and runs it on the inherited
 * connection. Reads go through QueryList or ReadObject: each builds a key-filtered select,
 * optionally leaves out columns named in an exclusion list, and converts each DataRow with
 * ConvertRecordToObject. The active variants set _registerEvents before delegating to those reads,
 * so the read loads an active table, keeps it in _table and attaches row handlers that later raise
 * DaoUpdateEvent with Insert, Update or Delete notifications. Failures in the query, read, update,
 * insert and delete methods are logged and rethrown as DaoGcCommonException, and Dispose detaches
 * the handlers and releases the kept table.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    
    
    
    /// <summary>
    /// Takes the connection, the log message templates and the typed field getters from
    /// DBAccessBase. Each instance holds state for at most one active query, so a second active
    /// read on the same instance throws.
    /// </summary>
    internal class DaoGcProgramAccessor : Siemens.MelveTra.GC.DataAccess.Maxum.DBAccessBase, Siemens.MelveTra.GC.DataAccess.Maxum.ITableAccessorEx<DaoGcProgram, DaoGcProgramPrimaryKey>, Siemens.MelveTra.GC.DataAccess.Maxum.IActiveTableAccessor<DaoGcProgram, DaoGcProgramPrimaryKey>
    {
        
        /// <summary>
        /// Shared logging instance; every error path writes its formatted message here with
        /// LoggingSeverity.Error, in addition to the per-call trace.
        /// </summary>
        private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
        
        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "program";
        
        /// <summary>
        /// Table loaded by the active query. It is set only while _registerEvents is true, so that
        /// Dispose can detach the row handlers from it and release it.
        /// </summary>
        private System.Data.DataTable _table;
        
        /// <summary>
        /// Set by ReadActiveObject or QueryActiveList before they delegate. While it is true, reads
        /// load an active table instead of a static one and attach row handlers, and any further
        /// active request is refused.
        /// </summary>
        private bool _registerEvents;
        
        /// <summary>
        /// Exclusion list remembered from the active query, so the row handlers convert later
        /// changes with the same columns left out as the initial read.
        /// </summary>
        private System.Collections.Generic.IList<string> _excludedFieldnames = emptyList;
        
        /// <summary>
        /// Shared empty list meaning "exclude nothing". The overloads without an exclusion list,
        /// the field initializer above and ConvertRecordToObject's null case all fall back to this
        /// one instance, so adding to it would change every accessor.
        /// </summary>
        private static System.Collections.Generic.List<string> emptyList = new System.Collections.Generic.List<string>();
        
        /// <summary>
        /// Returns one DaoGcProgram per row matching the key, and keeps rows that fail to convert
        /// as invalid placeholders instead of aborting the query. Example: if five rows come back
        /// and row 3 throws during conversion, the list still holds five elements. Element 3 has
        /// RecordIsValid false and a message containing index 3 and the SQL, and one error line
        /// reports '1' records found invalid.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcProgram> QueryList(DaoGcProgramPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace gl = OBJECT.CS3Trace(this);
            gl.Debug(msg => logInfoBeg2);
            System.Collections.Generic.IList<DaoGcProgram> listElements = new System.Collections.Generic.List<DaoGcProgram>();
            // Declared outside the try so the outer catch can report the row index reached; it
            // stays 0 if the failure happens before the loop starts.
            int i = 0;
            // Kept outside the try so error messages can include the statement. It is still empty
            // if the failure happens while the select is being built.
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                sb.AddKeyBase( identifier );
                // Columns are listed explicitly only when something is excluded. With a null or
                // empty list no select field is added, and the column list is left to
                // SqlSelectBuilder's default. Each check below adds one column unless its name is
                // in the list, matched by the list's Contains, so callers must spell names exactly
                // as they appear here.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains("appcontext"))
                    {
                        sb.AddSelectField( "appcontext");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sb.AddSelectField( "id");
                    }
                    if (!excludedFieldnames.Contains("instance"))
                    {
                        sb.AddSelectField( "instance");
                    }
                    if (!excludedFieldnames.Contains("streamcontext"))
                    {
                        sb.AddSelectField( "streamcontext");
                    }
                    if (!excludedFieldnames.Contains("runstream"))
                    {
                        sb.AddSelectField( "runstream");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        sb.AddSelectField( "name");
                    }
                    if (!excludedFieldnames.Contains("iargs"))
                    {
                        sb.AddSelectField( "iargs");
                    }
                    if (!excludedFieldnames.Contains("rargs"))
                    {
                        sb.AddSelectField( "rargs");
                    }
                    if (!excludedFieldnames.Contains("max_exec_time"))
                    {
                        sb.AddSelectField( "max_exec_time");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sb.AddSelectField( "enable");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        sb.AddSelectField( "status");
                    }
                    if (!excludedFieldnames.Contains("pgmfunction"))
                    {
                        sb.AddSelectField( "pgmfunction");
                    }
                    if (!excludedFieldnames.Contains("dbfunction"))
                    {
                        sb.AddSelectField( "dbfunction");
                    }
                    if (!excludedFieldnames.Contains("pcode"))
                    {
                        sb.AddSelectField( "pcode");
                    }
                    if (!excludedFieldnames.Contains("scode"))
                    {
                        sb.AddSelectField( "scode");
                    }
                    if (!excludedFieldnames.Contains("overrun_option"))
                    {
                        sb.AddSelectField( "overrun_option");
                    }
                    if (!excludedFieldnames.Contains("debug_option"))
                    {
                        sb.AddSelectField( "debug_option");
                    }
                    if (!excludedFieldnames.Contains("runmethod"))
                    {
                        sb.AddSelectField( "runmethod");
                    }
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        sb.AddSelectField( "timestamp");
                    }
                }
                // Captured before the table is loaded, so a failure during loading still reports
                // the statement that was sent.
                sql = sb.ToString();
                gl.Debug(msg => string.Format(logInfoSql, sql));
                DataTable table = null;
                // The flag chooses the table type: a static snapshot for plain reads, or an active
                // table when an active query set _registerEvents first.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sb);
                }
                else
                {
                    table = connection.CreateActiveTable(sb);
                }
                gl.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Counts rows that failed conversion, not valid ones; a nonzero total triggers one
                // summary error after the loop.
                int recordIsValidCounter = 0;
                for (i = 0; (i < table.Rows.Count); i = (i + 1))
                {
                    DataRow row = table.Rows[i];
                    // Created before the try so the catch still has an object to mark invalid when
                    // ConvertRecordToObject throws and the assignment below never happens.
                    DaoGcProgram element = new DaoGcProgram();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        listElements.Add( element);
                    }
                    catch (Exception ex)
                    {
                        // The placeholder carries only the invalid flag and the message; no column
                        // value from the failed row is copied into it.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        listElements.Add( element);
                        recordIsValidCounter = (recordIsValidCounter + 1);
                        gl.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                // One summary error for the whole query, on top of the per-row warnings; the query
                // still returns normally.
                if ((recordIsValidCounter > 0))
                {
                    gl.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Handlers are attached to the already loaded table, so only changes made after
                // this point raise DaoUpdateEvent. The table is kept so Dispose can detach them
                // later.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the per-row catch ends the query, including building the SQL
                // or loading the table. The message carries the loop index and the SQL, and the
                // original exception is kept as the inner exception.
                string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                gl.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            gl.Debug(msg => logInfoEnd2);
            return listElements;
        }
        
        /// <summary>
        /// Reads exactly one record by key. Zero or several matching rows are an error, not a null
        /// result, so on every path that returns normally the result is a converted element.
        /// </summary>
        public DaoGcProgram ReadObject(DaoGcProgramPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace gl = OBJECT.CS3Trace(this);
            gl.Debug(msg => logInfoBeg2);
            string sql = string.Empty;
            DaoGcProgram result = null;
            try
            {
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                sb.AddKeyBase( identifier);
                // Same column selection as QueryList: explicit columns only when the exclusion
                // list has entries.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains("appcontext"))
                    {
                        sb.AddSelectField( "appcontext");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sb.AddSelectField( "id");
                    }
                    if (!excludedFieldnames.Contains("instance"))
                    {
                        sb.AddSelectField( "instance");
                    }
                    if (!excludedFieldnames.Contains("streamcontext"))
                    {
                        sb.AddSelectField( "streamcontext");
                    }
                    if (!excludedFieldnames.Contains("runstream"))
                    {
                        sb.AddSelectField( "runstream");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        sb.AddSelectField( "name");
                    }
                    if (!excludedFieldnames.Contains("iargs"))
                    {
                        sb.AddSelectField( "iargs");
                    }
                    if (!excludedFieldnames.Contains("rargs"))
                    {
                        sb.AddSelectField( "rargs");
                    }
                    if (!excludedFieldnames.Contains("max_exec_time"))
                    {
                        sb.AddSelectField( "max_exec_time");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sb.AddSelectField( "enable");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        sb.AddSelectField( "status");
                    }
                    if (!excludedFieldnames.Contains("pgmfunction"))
                    {
                        sb.AddSelectField( "pgmfunction");
                    }
                    if (!excludedFieldnames.Contains("dbfunction"))
                    {
                        sb.AddSelectField( "dbfunction");
                    }
                    if (!excludedFieldnames.Contains("pcode"))
                    {
                        sb.AddSelectField( "pcode");
                    }
                    if (!excludedFieldnames.Contains("scode"))
                    {
                        sb.AddSelectField( "scode");
                    }
                    if (!excludedFieldnames.Contains("overrun_option"))
                    {
                        sb.AddSelectField( "overrun_option");
                    }
                    if (!excludedFieldnames.Contains("debug_option"))
                    {
                        sb.AddSelectField( "debug_option");
                    }
                    if (!excludedFieldnames.Contains("runmethod"))
                    {
                        sb.AddSelectField( "runmethod");
                    }
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        sb.AddSelectField( "timestamp");
                    }
                }
                sql = sb.ToString();
                DataTable table = null;
                // Same static or active choice as QueryList, driven by the flag that
                // ReadActiveObject sets before calling here.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sb);
                }
                else
                {
                    table = connection.CreateActiveTable(sb);
                }
                gl.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
                // Example: a key that matches no row gives a count of 0, and a key that matches
                // two rows gives 2. Both go to the else branch and throw, with the count in the
                // message.
                if ((table.Rows.Count == 1))
                {
                    DataRow row = table.Rows[0];
                    DaoGcProgram elem = ConvertRecordToObject(row, excludedFieldnames);
                    result = elem;
                    // Handlers are attached only when a single row was found; on the error path
                    // the table is not kept in _table.
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    gl.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // This exception is caught by the catch below and wrapped once more, so the
                    // caller receives a DaoGcCommonException whose inner exception holds the
                    // row-count message.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // Unlike QueryList, this message has no row index, only the exception text and the
                // SQL.
                string error = string.Format(errCommonError2, ex.Message, sql);
                gl.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            gl.Debug(msg => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Copies each non-excluded column into a new DaoGcProgram through the inherited typed
        /// getters; excluded columns keep the object's initial values. It is called by both read
        /// methods and by table_RowChanged, which passes the exclusion list saved from the active
        /// query.
        /// </summary>
        private DaoGcProgram ConvertRecordToObject(System.Data.DataRow row, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace gl = OBJECT.CS3Trace(this);
            gl.Debug(msg => logInfoBeg2);
            // A null list means nothing is excluded; replacing it with the shared empty list lets
            // every column check below run without a null test.
            if ((excludedFieldnames == null))
            {
                excludedFieldnames = emptyList;
            }
            DaoGcProgram result = null;
            try
            {
                result = new DaoGcProgram();
                // The three key columns and the string and byte columns pass an explicit default
                // as the last argument. The remaining columns use the getter overload without one.
                if (!excludedFieldnames.Contains("appcontext"))
                {
                    result.Appcontext = GetInt32FromDbField("appcontext", row, 0);
                }
                if (!excludedFieldnames.Contains("id"))
                {
                    result.Id = GetInt32FromDbField("id", row, 0);
                }
                if (!excludedFieldnames.Contains("instance"))
                {
                    result.Instance = GetInt32FromDbField("instance", row, 0);
                }
                if (!excludedFieldnames.Contains("streamcontext"))
                {
                    result.Streamcontext = GetStringFromDbField("streamcontext", row, null);
                }
                if (!excludedFieldnames.Contains("runstream"))
                {
                    result.Runstream = GetInt32FromDbField("runstream", row);
                }
                if (!excludedFieldnames.Contains("name"))
                {
                    result.Name = GetStringFromDbField("name", row, null);
                }
                if (!excludedFieldnames.Contains("iargs"))
                {
                    result.Iargs = GetStringFromDbField("iargs", row, null);
                }
                if (!excludedFieldnames.Contains("rargs"))
                {
                    result.Rargs = GetStringFromDbField("rargs", row, null);
                }
                if (!excludedFieldnames.Contains("max_exec_time"))
                {
                    result.Max_exec_time = GetInt32FromDbField("max_exec_time", row);
                }
                if (!excludedFieldnames.Contains("enable"))
                {
                    result.Enable = GetBooleanFromDbField("enable", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    result.Status = GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("pgmfunction"))
                {
                    result.Pgmfunction = GetInt32FromDbField("pgmfunction", row);
                }
                if (!excludedFieldnames.Contains("dbfunction"))
                {
                    result.Dbfunction = GetInt32FromDbField("dbfunction", row);
                }
                if (!excludedFieldnames.Contains("pcode"))
                {
                    result.Pcode = GetByteFromDbField("pcode", row, null);
                }
                if (!excludedFieldnames.Contains("scode"))
                {
                    result.Scode = GetByteFromDbField("scode", row, null);
                }
                if (!excludedFieldnames.Contains("overrun_option"))
                {
                    result.Overrun_option = GetInt32FromDbField("overrun_option", row);
                }
                if (!excludedFieldnames.Contains("debug_option"))
                {
                    result.Debug_option = GetInt32FromDbField("debug_option", row);
                }
                if (!excludedFieldnames.Contains("runmethod"))
                {
                    result.Runmethod = GetInt32FromDbField("runmethod", row);
                }
                if (!excludedFieldnames.Contains("timestamp"))
                {
                    result.Timestamp = GetDateTimeFromDbField("timestamp", row);
                }
            }
            catch (Exception ex)
            {
                // No SQL exists at this level, so the message uses n.a. in its place. QueryList
                // and ReadObject catch this exception and wrap it again with their own context.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                gl.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            gl.Debug(msg => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Writes only the fields the object reports as used, so an object with a few properties
        /// set updates just those columns. The method either returns true or throws; the false
        /// assigned in the catch is never returned.
        /// </summary>
        public bool UpdateObject(DaoGcProgram obj)
        {
            CS3Trace gl = OBJECT.CS3Trace(this);
            gl.Debug(msg => logInfoBeg2);
            gl.Debug(input => obj.ToString() );
            bool result = false;
            string sql = string.Empty;
            try
            {
                Siemens.MelveTra.GC.DbAccess.SqlUpdateBuilder sqlUpdate = new Siemens.MelveTra.GC.DbAccess.SqlUpdateBuilder(dbTable);
                // appcontext, id and instance get true as the third argument, and every other
                // column gets false. These are the same three columns that DeleteObject filters on
                // and mapOriginalPrimaryKeyToDao restores.
                if (obj.IsFieldUsed("appcontext"))
                {
                    sqlUpdate.AddValueField( "appcontext", obj.Appcontext, true);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sqlUpdate.AddValueField( "id", obj.Id, true);
                }
                if (obj.IsFieldUsed("instance"))
                {
                    sqlUpdate.AddValueField( "instance", obj.Instance, true);
                }
                if (obj.IsFieldUsed("streamcontext"))
                {
                    sqlUpdate.AddValueField( "streamcontext", obj.Streamcontext, false);
                }
                if (obj.IsFieldUsed("runstream"))
                {
                    sqlUpdate.AddValueField( "runstream", obj.Runstream, false);
                }
                if (obj.IsFieldUsed("name"))
                {
                    sqlUpdate.AddValueField( "name", obj.Name, false);
                }
                if (obj.IsFieldUsed("iargs"))
                {
                    sqlUpdate.AddValueField( "iargs", obj.Iargs, false);
                }
                if (obj.IsFieldUsed("rargs"))
                {
                    sqlUpdate.AddValueField( "rargs", obj.Rargs, false);
                }
                if (obj.IsFieldUsed("max_exec_time"))
                {
                    sqlUpdate.AddValueField( "max_exec_time", obj.Max_exec_time, false);
                }
                if (obj.IsFieldUsed("enable"))
                {
                    sqlUpdate.AddValueField( "enable", obj.Enable, false);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sqlUpdate.AddValueField( "status", obj.Status, false);
                }
                if (obj.IsFieldUsed("pgmfunction"))
                {
                    sqlUpdate.AddValueField( "pgmfunction", obj.Pgmfunction, false);
                }
                if (obj.IsFieldUsed("dbfunction"))
                {
                    sqlUpdate.AddValueField( "dbfunction", obj.Dbfunction, false);
                }
                if (obj.IsFieldUsed("pcode"))
                {
                    sqlUpdate.AddValueField( "pcode", obj.Pcode, false);
                }
                if (obj.IsFieldUsed("scode"))
                {
                    sqlUpdate.AddValueField( "scode", obj.Scode, false);
                }
                if (obj.IsFieldUsed("overrun_option"))
                {
                    sqlUpdate.AddValueField( "overrun_option", obj.Overrun_option, false);
                }
                if (obj.IsFieldUsed("debug_option"))
                {
                    sqlUpdate.AddValueField( "debug_option", obj.Debug_option, false);
                }
                if (obj.IsFieldUsed("runmethod"))
                {
                    sqlUpdate.AddValueField( "runmethod", obj.Runmethod, false);
                }
                if (obj.IsFieldUsed("timestamp"))
                {
                    sqlUpdate.AddValueField( "timestamp", obj.Timestamp, false);
                }
                // Captured before execution so the error message shows the statement if
                // ExecuteNonQuery fails.
                sql = sqlUpdate.ToString();
                gl.Debug(msg => string.Format(logInfoSql, sql));
                // The return value of ExecuteNonQuery is not read, so true here means no exception
                // was thrown, not that a row was changed.
                connection.ExecuteNonQuery(sqlUpdate);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                gl.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            gl.Debug(msg => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Builds an insert from the used fields only. Unlike UpdateObject, no key flag is passed:
        /// each used field is just a column value. Fields the object does not report as used are
        /// left out of the statement.
        /// </summary>
        public bool InsertObject(DaoGcProgram obj)
        {
            CS3Trace gl = OBJECT.CS3Trace(this);
            gl.Debug(msg => logInfoBeg2);
            gl.Debug(input => obj.ToString() );
            bool result = false;
            string sql = string.Empty;
            try
            {
                Siemens.MelveTra.GC.DbAccess.SqlInsertBuilder sqlInsert = new Siemens.MelveTra.GC.DbAccess.SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("appcontext"))
                {
                    sqlInsert.AddValueField( "appcontext", obj.Appcontext);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sqlInsert.AddValueField( "id", obj.Id);
                }
                if (obj.IsFieldUsed("instance"))
                {
                    sqlInsert.AddValueField( "instance", obj.Instance);
                }
                if (obj.IsFieldUsed("streamcontext"))
                {
                    sqlInsert.AddValueField( "streamcontext", obj.Streamcontext);
                }
                if (obj.IsFieldUsed("runstream"))
                {
                    sqlInsert.AddValueField( "runstream", obj.Runstream);
                }
                if (obj.IsFieldUsed("name"))
                {
                    sqlInsert.AddValueField( "name", obj.Name);
                }
                if (obj.IsFieldUsed("iargs"))
                {
                    sqlInsert.AddValueField( "iargs", obj.Iargs);
                }
                if (obj.IsFieldUsed("rargs"))
                {
                    sqlInsert.AddValueField( "rargs", obj.Rargs);
                }
                if (obj.IsFieldUsed("max_exec_time"))
                {
                    sqlInsert.AddValueField( "max_exec_time", obj.Max_exec_time);
                }
                if (obj.IsFieldUsed("enable"))
                {
                    sqlInsert.AddValueField( "enable", obj.Enable);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sqlInsert.AddValueField( "status", obj.Status);
                }
                if (obj.IsFieldUsed("pgmfunction"))
                {
                    sqlInsert.AddValueField( "pgmfunction", obj.Pgmfunction);
                }
                if (obj.IsFieldUsed("dbfunction"))
                {
                    sqlInsert.AddValueField( "dbfunction", obj.Dbfunction);
                }
                if (obj.IsFieldUsed("pcode"))
                {
                    sqlInsert.AddValueField( "pcode", obj.Pcode);
                }
                if (obj.IsFieldUsed("scode"))
                {
                    sqlInsert.AddValueField( "scode", obj.Scode);
                }
                if (obj.IsFieldUsed("overrun_option"))
                {
                    sqlInsert.AddValueField( "overrun_option", obj.Overrun_option);
                }
                if (obj.IsFieldUsed("debug_option"))
                {
                    sqlInsert.AddValueField( "debug_option", obj.Debug_option);
                }
                if (obj.IsFieldUsed("runmethod"))
                {
                    sqlInsert.AddValueField( "runmethod", obj.Runmethod);
                }
                if (obj.IsFieldUsed("timestamp"))
                {
                    sqlInsert.AddValueField( "timestamp", obj.Timestamp);
                }
                sql = sqlInsert.ToString();
                gl.Debug(msg => string.Format(logInfoSql, sql));
                // As in UpdateObject, success is the absence of an exception; the method returns
                // true or throws DaoGcCommonException.
                connection.ExecuteNonQuery(sqlInsert);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                gl.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            gl.Debug(msg => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Deletes by the three key fields alone. They are read from the object whether or not
        /// IsFieldUsed reports them, so the object's other properties do not affect which rows are
        /// deleted.
        /// </summary>
        public bool DeleteObject(DaoGcProgram obj)
        {
            CS3Trace gl = OBJECT.CS3Trace(this);
            gl.Debug(msg => logInfoBeg2);
            gl.Debug(input => obj.ToString() );
            bool result = false;
            string sql = "";
            try
            {
                Siemens.MelveTra.GC.DbAccess.SqlDeleteBuilder sqlDelete = new Siemens.MelveTra.GC.DbAccess.SqlDeleteBuilder(dbTable);
                sqlDelete.AddValueArgument( "appcontext", obj.Appcontext);
                sqlDelete.AddValueArgument( "id", obj.Id);
                sqlDelete.AddValueArgument( "instance", obj.Instance);
                sql = sqlDelete.ToString();
                gl.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlDelete);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                gl.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            gl.Debug(msg => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Returns a new, empty DaoGcProgram without touching the database.
        /// </summary>
        public DaoGcProgram CreateObject()
        {
            DaoGcProgram daoInstance = new DaoGcProgram();
            return daoInstance;
        }
        
        /// <summary>
        /// Starts the single active query this accessor allows. Setting _registerEvents before
        /// delegating makes ReadObject load an active table and attach the row handlers. A second
        /// active call, through either ReadActiveObject or QueryActiveList, throws a plain
        /// Exception rather than DaoGcCommonException.
        /// </summary>
        public DaoGcProgram ReadActiveObject(DaoGcProgramPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            else
            {
                _registerEvents = true;
                // Saved so that later row notifications leave out the same columns as this read.
                _excludedFieldnames = excludedFieldnames;
                return ReadObject(identifier, excludedFieldnames);
            }
        }
        
        /// <summary>
        /// List counterpart of ReadActiveObject, sharing the same single-active-query flag, so only
        /// one of the two can be used per accessor.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcProgram> QueryActiveList(DaoGcProgramPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            else
            {
                _registerEvents = true;
                _excludedFieldnames = excludedFieldnames;
                return QueryList(identifier, excludedFieldnames);
            }
        }
        
        /// <summary>
        /// Turns changes on the active table into notifications. A row in Modified state is
        /// reported as Update and one in Added state as Insert, both converted with the saved
        /// exclusion list. Other states, such as Unchanged after changes are accepted, raise
        /// nothing.
        /// </summary>
        private void table_RowChanged(System.Object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (((row != null) 
                        && (row.RowState == DataRowState.Modified)))
            {
                DaoGcProgram element = this.ConvertRecordToObject(row, _excludedFieldnames);
                // The event is raised only when at least one subscriber is attached; otherwise the
                // converted element is simply dropped.
                if ((this.DaoUpdateEvent != null))
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcProgram>(element, ActiveDataNotificationType.Update));
                }
            }
            else
            {
                if (((row != null) 
                            && (row.RowState == DataRowState.Added)))
                {
                    DaoGcProgram element = this.ConvertRecordToObject(row, _excludedFieldnames);
                    if ((this.DaoUpdateEvent != null))
                    {
                        this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcProgram>(element, ActiveDataNotificationType.Insert));
                    }
                }
            }
        }
        
        /// <summary>
        /// A deleted row's current values can't be read. So the element is rebuilt from the row's
        /// original key values instead of through ConvertRecordToObject, and subscribers receive
        /// only appcontext, id and instance.
        /// </summary>
        private void table_RowDeleted(System.Object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (((row != null) 
                        && (row.RowState == DataRowState.Deleted)))
            {
                DaoGcProgram element = mapOriginalPrimaryKeyToDao(row);
                if ((this.DaoUpdateEvent != null))
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcProgram>(element, ActiveDataNotificationType.Delete));
                }
            }
        }
        
        /// <summary>
        /// Reads the pre-deletion version of the three key columns through DataConversionHelper;
        /// every other property keeps DaoGcProgram's default value.
        /// </summary>
        private static DaoGcProgram mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcProgram() 
            {
                Appcontext = DataConversionHelper.GetInt32FromOriginalDbField("appcontext", row),
                Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row),
                Instance = DataConversionHelper.GetInt32FromOriginalDbField("instance", row)
            };
        }
        
        /// <summary>
        /// Raised only from the row handlers, so it fires only after an active query has attached
        /// them to a table, and stops after Dispose detaches them.
        /// </summary>
        public event System.EventHandler<GenericEventArgs<DaoGcProgram>> DaoUpdateEvent;
        
        /// <summary>
        /// The overloads without an exclusion list pass the shared emptyList, so nothing is
        /// excluded and the select gets no explicit column list.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcProgram> QueryActiveList(DaoGcProgramPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }
        
        public DaoGcProgram ReadActiveObject(DaoGcProgramPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }
        
        public System.Collections.Generic.IList<DaoGcProgram> QueryList(DaoGcProgramPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }
        
        public DaoGcProgram ReadObject(DaoGcProgramPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        
        /// <summary>
        /// Detaches both handlers before disposing the table, so no further notification reaches
        /// this accessor. Clearing _table makes a repeated Dispose do nothing.
        /// </summary>
        public override void Dispose()
        {
            if ((_table != null))
            {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;
                _table.Dispose();
                _table = null;
            }
        }
    }
}
