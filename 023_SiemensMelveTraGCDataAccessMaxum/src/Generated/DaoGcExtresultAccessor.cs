/*
 * Reads and writes rows of the "extresult" table as DaoGcExtresult objects, building SQL with
 * select, update, insert and delete builders and running it on the inherited connection. Reads go
 * through QueryList or ReadObject, and both turn each DataRow into an object with
 * ConvertRecordToObject, skipping any column named in the exclusion list. While _registerEvents is
 * set, a read asks the connection for an active table instead of a static one, hooks its row
 * events and keeps the table and connection, so later row changes are converted back into objects
 * and raised through DaoUpdateEvent. Only ReadActiveObject or QueryActiveList switch this mode on,
 * and Dispose detaches the handlers and hands the kept table back to the connection.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using System.Data;
    using System.Collections.Generic;

    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;


/// <summary>
/// Accessor for one table. One instance can hold at most one active query, guarded by
/// _registerEvents, so a caller that wants a second live view needs a second accessor.
/// </summary>
internal class DaoGcExtresultAccessor:DBAccessBase,ITableAccessorEx<DaoGcExtresult,DaoGcExtresultPrimaryKey>,IActiveTableAccessor<DaoGcExtresult,DaoGcExtresultPrimaryKey>
  {
            /// <summary>
            /// Logger used alongside the per-call trace; every wrapped failure below is written to
            /// both.
            /// </summary>
            Logging log = Logging.GetInstance();
            /// <summary>
            /// Exclusion list used by the row event handlers, which have no caller to pass one. It
            /// is set by the active-query entry points and is the shared empty list until then.
            /// </summary>
            IList<string> _excludedFieldnames = emptyList;
            /// <summary>
            /// Table name handed to every SQL builder in this class.
            /// </summary>
            private const string dbTable="extresult";
    /// <summary>
    /// Active table whose RowChanged and RowDeleted events are hooked. Non-null means Dispose has
    /// handlers to remove and a table to give back.
    /// </summary>
    private DataTable _table;
    /// <summary>
    /// Connection that produced _table, kept so Dispose can call RemoveActiveTable on that same
    /// connection.
    /// </summary>
    private RtrdbConnection _con;
    /// <summary>
    /// Set to true by ReadActiveObject or QueryActiveList before they delegate to the plain reads.
    /// It is only ever assigned true, so once set, every later read on this instance also builds an
    /// active table and hooks events again.
    /// </summary>
    private bool _registerEvents;
    
   

    #region ITableAccessor implementation
        #region QueryList
        /// <summary>
        /// Returns one object per row matching identifier. A row that fails conversion is not
        /// dropped: the list gets an empty object flagged invalid with the error text, so the list
        /// length always equals the row count. Any other failure, such as building the SQL or
        /// fetching the table, is wrapped in DaoGcCommonException with the message, the loop index
        /// and the SQL.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcExtresult> QueryList(DaoGcExtresultPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            System.Collections.Generic.IList<DaoGcExtresult> retVal = new List<DaoGcExtresult>();
            // Declared outside the loop so the outer catch can report how far the loop got.
            int i = 0;
            // Stays empty until the builder has produced its text, so an error before that point
            // reports empty SQL.
            string sql = string.Empty;
            try
            {
                DataTable table = null;

                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                sqlSelect.AddKeyBase(identifier);
                // Columns are added one by one only when some exclusions are given. With a null or
                // empty list no select field is added, and the column list is left to the
                // builder's default.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
if (!excludedFieldnames.Contains("application_id")) sqlSelect.AddSelectField("application_id");  
if (!excludedFieldnames.Contains("stream_id")) sqlSelect.AddSelectField("stream_id");  
if (!excludedFieldnames.Contains("result_index")) sqlSelect.AddSelectField("result_index");  
if (!excludedFieldnames.Contains("result_type")) sqlSelect.AddSelectField("result_type");  
if (!excludedFieldnames.Contains("status")) sqlSelect.AddSelectField("status");  
if (!excludedFieldnames.Contains("result_name")) sqlSelect.AddSelectField("result_name");  
if (!excludedFieldnames.Contains("anlz_id")) sqlSelect.AddSelectField("anlz_id");  
if (!excludedFieldnames.Contains("remapp")) sqlSelect.AddSelectField("remapp");  
if (!excludedFieldnames.Contains("remstr")) sqlSelect.AddSelectField("remstr");  
if (!excludedFieldnames.Contains("resnum")) sqlSelect.AddSelectField("resnum");  
if (!excludedFieldnames.Contains("optimaname")) sqlSelect.AddSelectField("optimaname");  
if (!excludedFieldnames.Contains("limitapp")) sqlSelect.AddSelectField("limitapp");  
if (!excludedFieldnames.Contains("limitref")) sqlSelect.AddSelectField("limitref");  
if (!excludedFieldnames.Contains("adhref")) sqlSelect.AddSelectField("adhref");  
if (!excludedFieldnames.Contains("polltimer")) sqlSelect.AddSelectField("polltimer");  
if (!excludedFieldnames.Contains("scanrate")) sqlSelect.AddSelectField("scanrate");  
if (!excludedFieldnames.Contains("saved_value")) sqlSelect.AddSelectField("saved_value");  
if (!excludedFieldnames.Contains("linkapp")) sqlSelect.AddSelectField("linkapp");  
if (!excludedFieldnames.Contains("linkstrm")) sqlSelect.AddSelectField("linkstrm");  
if (!excludedFieldnames.Contains("linkref")) sqlSelect.AddSelectField("linkref");  
if (!excludedFieldnames.Contains("resapp")) sqlSelect.AddSelectField("resapp");  
if (!excludedFieldnames.Contains("resstrm")) sqlSelect.AddSelectField("resstrm");  
if (!excludedFieldnames.Contains("resref")) sqlSelect.AddSelectField("resref");  
                }  
                sql = sqlSelect.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                // The flag set by the active-query entry points picks which kind of table the
                // connection builds.
                if (!this._registerEvents)
                {
                    table = this.connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sqlSelect);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before the try so the catch still has an object to flag when
                    // conversion throws. On success it is replaced by the converted object.
                    DaoGcExtresult element = new DaoGcExtresult();
                    try
                    {
                        element = this.ConvertRecordToObject(row, excludedFieldnames);

                        retVal.Add(element);
                    }
                    catch (Exception exRow)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, exRow.Message, i.ToString(), sql);
                        retVal.Add(element);
                        // Counts failed rows, whatever its name says. Example: 5 rows of which 2
                        // fail give a list of 5 with 2 entries having RecordIsValid false, and one
                        // error trace reporting '2' records found invalid.
                        recordIsValidCounter++;
                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                if (recordIsValidCounter > 0)
                {
                    trace.Error(msg => string.Format(this.errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Handlers are attached only after all rows are converted. The table and
                // connection are kept so Dispose can detach and return them. A later read on an
                // instance already in active mode replaces the kept table.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = this.connection;
                }
            }
            catch (Exception ex)
            {
                // i is 0 if the failure came before the loop, and equals the row count if it came
                // after the loop, for example while hooking events.
                string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return retVal;
        }
        #endregion
        
        #region ReadObject
        /// <summary>
        /// Same select as QueryList, but it requires exactly one matching row. That error is thrown
        /// inside the try, so the catch below wraps it again, and the caller gets a
        /// DaoGcCommonException whose inner exception holds the count message. Unlike QueryList, a
        /// conversion failure here is not turned into an invalid record; it aborts the read.
        /// </summary>
        public DaoGcExtresult ReadObject(DaoGcExtresultPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            string sql = string.Empty;
            DaoGcExtresult retVal = null;

            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                sqlSelect.AddKeyBase(identifier);
                // Same column rule as QueryList: only a non-empty exclusion list adds explicit
                // columns.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
if (!excludedFieldnames.Contains("application_id")) sqlSelect.AddSelectField("application_id");  
if (!excludedFieldnames.Contains("stream_id")) sqlSelect.AddSelectField("stream_id");  
if (!excludedFieldnames.Contains("result_index")) sqlSelect.AddSelectField("result_index");  
if (!excludedFieldnames.Contains("result_type")) sqlSelect.AddSelectField("result_type");  
if (!excludedFieldnames.Contains("status")) sqlSelect.AddSelectField("status");  
if (!excludedFieldnames.Contains("result_name")) sqlSelect.AddSelectField("result_name");  
if (!excludedFieldnames.Contains("anlz_id")) sqlSelect.AddSelectField("anlz_id");  
if (!excludedFieldnames.Contains("remapp")) sqlSelect.AddSelectField("remapp");  
if (!excludedFieldnames.Contains("remstr")) sqlSelect.AddSelectField("remstr");  
if (!excludedFieldnames.Contains("resnum")) sqlSelect.AddSelectField("resnum");  
if (!excludedFieldnames.Contains("optimaname")) sqlSelect.AddSelectField("optimaname");  
if (!excludedFieldnames.Contains("limitapp")) sqlSelect.AddSelectField("limitapp");  
if (!excludedFieldnames.Contains("limitref")) sqlSelect.AddSelectField("limitref");  
if (!excludedFieldnames.Contains("adhref")) sqlSelect.AddSelectField("adhref");  
if (!excludedFieldnames.Contains("polltimer")) sqlSelect.AddSelectField("polltimer");  
if (!excludedFieldnames.Contains("scanrate")) sqlSelect.AddSelectField("scanrate");  
if (!excludedFieldnames.Contains("saved_value")) sqlSelect.AddSelectField("saved_value");  
if (!excludedFieldnames.Contains("linkapp")) sqlSelect.AddSelectField("linkapp");  
if (!excludedFieldnames.Contains("linkstrm")) sqlSelect.AddSelectField("linkstrm");  
if (!excludedFieldnames.Contains("linkref")) sqlSelect.AddSelectField("linkref");  
if (!excludedFieldnames.Contains("resapp")) sqlSelect.AddSelectField("resapp");  
if (!excludedFieldnames.Contains("resstrm")) sqlSelect.AddSelectField("resstrm");  
if (!excludedFieldnames.Contains("resref")) sqlSelect.AddSelectField("resref");  
                }  
                sql = sqlSelect.ToString();
                DataTable table = null;
                if (!this._registerEvents)
                {
                    table = this.connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sqlSelect);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
                // Events are hooked only when the single row was found. For any other count the
                // active table is fetched but neither hooked nor kept.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcExtresult daoGcExtresult = this.ConvertRecordToObject(row, excludedFieldnames);
                    retVal = daoGcExtresult;
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = this.connection;
                    }
                }
                else
                {
                    // Example: a key that matches no row gives a count of 0 and this message,
                    // which the catch below wraps again together with the SQL text.
                    string error = string.Format(this.errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                string error = string.Format(this.errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return retVal;
        }
        #endregion
        
        #region ConvertRecordToObject
        /// <summary>
        /// Shared empty list used wherever no exclusions are passed. Contains on it is always
        /// false, so every column is converted and, in the select paths, no column is added
        /// explicitly.
        /// </summary>
        static System.Collections.Generic.List<string> emptyList=new System.Collections.Generic.List<string>();

        /// <summary>
        /// Copies each column that is not excluded from the row into a new object; an excluded
        /// column leaves the property at the new object's value. The three identity columns read
        /// with a default of 0 and the two text columns with a default of null. The rest use the
        /// overload without a default, whose handling of missing or null values belongs to the base
        /// class. A failure is wrapped with "n.a." in place of SQL, since no statement text is
        /// known here.
        /// </summary>
        private DaoGcExtresult ConvertRecordToObject(DataRow row, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            // Callers and the event handlers may pass null. Replacing it keeps the Contains checks
            // below from throwing.
            if (excludedFieldnames == null) excludedFieldnames = emptyList;
            DaoGcExtresult retVal = null;
            try
            {
                retVal = new DaoGcExtresult();
// Identity columns: DeleteObject and mapOriginalPrimaryKeyToDao use these same three to pick out a
// row.
if (!excludedFieldnames.Contains("application_id")) retVal.Application_id = this.GetInt32FromDbField("application_id", row, 0);
if (!excludedFieldnames.Contains("stream_id")) retVal.Stream_id = this.GetInt32FromDbField("stream_id", row, 0);
if (!excludedFieldnames.Contains("result_index")) retVal.Result_index = this.GetInt32FromDbField("result_index", row, 0);
if (!excludedFieldnames.Contains("result_type")) retVal.Result_type = this.GetInt32FromDbField("result_type", row);
if (!excludedFieldnames.Contains("status")) retVal.Status = this.GetInt32FromDbField("status", row);
if (!excludedFieldnames.Contains("result_name")) retVal.Result_name = this.GetStringFromDbField("result_name", row, null);
if (!excludedFieldnames.Contains("anlz_id")) retVal.Anlz_id = this.GetInt32FromDbField("anlz_id", row);
if (!excludedFieldnames.Contains("remapp")) retVal.Remapp = this.GetInt32FromDbField("remapp", row);
if (!excludedFieldnames.Contains("remstr")) retVal.Remstr = this.GetInt32FromDbField("remstr", row);
if (!excludedFieldnames.Contains("resnum")) retVal.Resnum = this.GetInt32FromDbField("resnum", row);
if (!excludedFieldnames.Contains("optimaname")) retVal.Optimaname = this.GetStringFromDbField("optimaname", row, null);
if (!excludedFieldnames.Contains("limitapp")) retVal.Limitapp = this.GetInt32FromDbField("limitapp", row);
if (!excludedFieldnames.Contains("limitref")) retVal.Limitref = this.GetInt32FromDbField("limitref", row);
if (!excludedFieldnames.Contains("adhref")) retVal.Adhref = this.GetInt32FromDbField("adhref", row);
if (!excludedFieldnames.Contains("polltimer")) retVal.Polltimer = this.GetInt32FromDbField("polltimer", row);
if (!excludedFieldnames.Contains("scanrate")) retVal.Scanrate = this.GetInt32FromDbField("scanrate", row);
// The only floating-point column; every other non-text column is read as Int32.
if (!excludedFieldnames.Contains("saved_value")) retVal.Saved_value = this.GetDoubleFromDbField("saved_value", row);
if (!excludedFieldnames.Contains("linkapp")) retVal.Linkapp = this.GetInt32FromDbField("linkapp", row);
if (!excludedFieldnames.Contains("linkstrm")) retVal.Linkstrm = this.GetInt32FromDbField("linkstrm", row);
if (!excludedFieldnames.Contains("linkref")) retVal.Linkref = this.GetInt32FromDbField("linkref", row);
if (!excludedFieldnames.Contains("resapp")) retVal.Resapp = this.GetInt32FromDbField("resapp", row);
if (!excludedFieldnames.Contains("resstrm")) retVal.Resstrm = this.GetInt32FromDbField("resstrm", row);
if (!excludedFieldnames.Contains("resref")) retVal.Resref = this.GetInt32FromDbField("resref", row);
            }
            catch (Exception ex)
            {
                string error = string.Format(this.errCommonError2, ex.Message, "n.a.");
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return retVal;
        }
        #endregion

        #region UpdateObject

        /// <summary>
        /// Builds an update from only the properties the object reports as used, so an object read
        /// with some columns excluded writes back only what it carries. It returns true or throws
        /// DaoGcCommonException; the false set in the catch is never returned.
        /// </summary>
        public bool UpdateObject(DaoGcExtresult obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
bool retVal = false;
string sql = string.Empty;
try
{
    SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);
// The third argument is true for exactly the three identity columns and false for all others.
if (obj.IsFieldUsed("application_id")) sqlUpdate.AddValueField("application_id", obj.Application_id, true);
if (obj.IsFieldUsed("stream_id")) sqlUpdate.AddValueField("stream_id", obj.Stream_id, true);
if (obj.IsFieldUsed("result_index")) sqlUpdate.AddValueField("result_index", obj.Result_index, true);
if (obj.IsFieldUsed("result_type")) sqlUpdate.AddValueField("result_type", obj.Result_type, false);
if (obj.IsFieldUsed("status")) sqlUpdate.AddValueField("status", obj.Status, false);
if (obj.IsFieldUsed("result_name")) sqlUpdate.AddValueField("result_name", obj.Result_name, false);
if (obj.IsFieldUsed("anlz_id")) sqlUpdate.AddValueField("anlz_id", obj.Anlz_id, false);
if (obj.IsFieldUsed("remapp")) sqlUpdate.AddValueField("remapp", obj.Remapp, false);
if (obj.IsFieldUsed("remstr")) sqlUpdate.AddValueField("remstr", obj.Remstr, false);
if (obj.IsFieldUsed("resnum")) sqlUpdate.AddValueField("resnum", obj.Resnum, false);
if (obj.IsFieldUsed("optimaname")) sqlUpdate.AddValueField("optimaname", obj.Optimaname, false);
if (obj.IsFieldUsed("limitapp")) sqlUpdate.AddValueField("limitapp", obj.Limitapp, false);
if (obj.IsFieldUsed("limitref")) sqlUpdate.AddValueField("limitref", obj.Limitref, false);
if (obj.IsFieldUsed("adhref")) sqlUpdate.AddValueField("adhref", obj.Adhref, false);
if (obj.IsFieldUsed("polltimer")) sqlUpdate.AddValueField("polltimer", obj.Polltimer, false);
if (obj.IsFieldUsed("scanrate")) sqlUpdate.AddValueField("scanrate", obj.Scanrate, false);
if (obj.IsFieldUsed("saved_value")) sqlUpdate.AddValueField("saved_value", obj.Saved_value, false);
if (obj.IsFieldUsed("linkapp")) sqlUpdate.AddValueField("linkapp", obj.Linkapp, false);
if (obj.IsFieldUsed("linkstrm")) sqlUpdate.AddValueField("linkstrm", obj.Linkstrm, false);
if (obj.IsFieldUsed("linkref")) sqlUpdate.AddValueField("linkref", obj.Linkref, false);
if (obj.IsFieldUsed("resapp")) sqlUpdate.AddValueField("resapp", obj.Resapp, false);
if (obj.IsFieldUsed("resstrm")) sqlUpdate.AddValueField("resstrm", obj.Resstrm, false);
if (obj.IsFieldUsed("resref")) sqlUpdate.AddValueField("resref", obj.Resref, false);  
    sql = sqlUpdate.ToString();
    trace.Debug(msg => string.Format(logInfoSql, sql));
    this.connection.ExecuteNonQuery(sqlUpdate);
    retVal = true;
}
catch (Exception ex)
{
    retVal = false;
    string error = string.Format(this.errCommonError2, ex.Message, sql);
    trace.Error(msgRetrieveError => error);
    log.LogEvent(LoggingSeverity.Error, error);
    throw new DaoGcCommonException(error, ex);
}
trace.Debug(msg => logInfoEnd2);
return retVal;}
        #endregion

        #region InsertObject

        /// <summary>
        /// Same field selection as UpdateObject, but without the per-column flag; columns not
        /// marked used are not named in the statement. It returns true or throws
        /// DaoGcCommonException.
        /// </summary>
        public bool InsertObject(DaoGcExtresult obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
bool retVal = false;
string sql = string.Empty;
try
{
    SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);
if (obj.IsFieldUsed("application_id")) sqlInsert.AddValueField("application_id", obj.Application_id);
if (obj.IsFieldUsed("stream_id")) sqlInsert.AddValueField("stream_id", obj.Stream_id);
if (obj.IsFieldUsed("result_index")) sqlInsert.AddValueField("result_index", obj.Result_index);
if (obj.IsFieldUsed("result_type")) sqlInsert.AddValueField("result_type", obj.Result_type);
if (obj.IsFieldUsed("status")) sqlInsert.AddValueField("status", obj.Status);
if (obj.IsFieldUsed("result_name")) sqlInsert.AddValueField("result_name", obj.Result_name);
if (obj.IsFieldUsed("anlz_id")) sqlInsert.AddValueField("anlz_id", obj.Anlz_id);
if (obj.IsFieldUsed("remapp")) sqlInsert.AddValueField("remapp", obj.Remapp);
if (obj.IsFieldUsed("remstr")) sqlInsert.AddValueField("remstr", obj.Remstr);
if (obj.IsFieldUsed("resnum")) sqlInsert.AddValueField("resnum", obj.Resnum);
if (obj.IsFieldUsed("optimaname")) sqlInsert.AddValueField("optimaname", obj.Optimaname);
if (obj.IsFieldUsed("limitapp")) sqlInsert.AddValueField("limitapp", obj.Limitapp);
if (obj.IsFieldUsed("limitref")) sqlInsert.AddValueField("limitref", obj.Limitref);
if (obj.IsFieldUsed("adhref")) sqlInsert.AddValueField("adhref", obj.Adhref);
if (obj.IsFieldUsed("polltimer")) sqlInsert.AddValueField("polltimer", obj.Polltimer);
if (obj.IsFieldUsed("scanrate")) sqlInsert.AddValueField("scanrate", obj.Scanrate);
if (obj.IsFieldUsed("saved_value")) sqlInsert.AddValueField("saved_value", obj.Saved_value);
if (obj.IsFieldUsed("linkapp")) sqlInsert.AddValueField("linkapp", obj.Linkapp);
if (obj.IsFieldUsed("linkstrm")) sqlInsert.AddValueField("linkstrm", obj.Linkstrm);
if (obj.IsFieldUsed("linkref")) sqlInsert.AddValueField("linkref", obj.Linkref);
if (obj.IsFieldUsed("resapp")) sqlInsert.AddValueField("resapp", obj.Resapp);
if (obj.IsFieldUsed("resstrm")) sqlInsert.AddValueField("resstrm", obj.Resstrm);
if (obj.IsFieldUsed("resref")) sqlInsert.AddValueField("resref", obj.Resref);    
    sql = sqlInsert.ToString();
    trace.Debug(msg => string.Format(logInfoSql, sql));
    this.connection.ExecuteNonQuery(sqlInsert);
    retVal = true;
}
catch (Exception ex)
{
    retVal = false;
    string error = string.Format(this.errCommonError2, ex.Message, sql);
    trace.Error(msgRetrieveError => error);
    log.LogEvent(LoggingSeverity.Error, error);
    throw new DaoGcCommonException(error, ex);
}
            trace.Debug(msg => logInfoEnd2);
            return retVal;
        }
        #endregion

        #region DeleteObject
        /// <summary>
        /// Always targets the row by the three identity columns, whatever IsFieldUsed reports, so
        /// only those properties of obj matter. It returns true or throws; the number of rows
        /// removed is not checked.
        /// </summary>
        public bool DeleteObject(DaoGcExtresult obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool retVal = false;
            string sql = "";
            try
            {
                SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable);
sqlDelete.AddValueArgument("application_id", obj.Application_id);
sqlDelete.AddValueArgument("stream_id", obj.Stream_id);
sqlDelete.AddValueArgument("result_index", obj.Result_index);
                sql = sqlDelete.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                this.connection.ExecuteNonQuery(sqlDelete);
                retVal = true;
            }
            catch (Exception ex)
            {
                retVal = false;
                string error = string.Format(this.errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return retVal;
        }
        #endregion

        #region CreateObject

        /// <summary>
        /// Returns a fresh empty object; nothing is read from or written to the database.
        /// </summary>
        public DaoGcExtresult CreateObject()
        {
            return new DaoGcExtresult();
        }
        #endregion
        #endregion
        #region IActiveTableAccessor implementation
        #region ReadActiveObject
        /// <summary>
        /// Switches this accessor into active mode and reads one row through ReadObject, which then
        /// fetches an active table and hooks its events. A second active call throws a plain
        /// Exception before any query runs. If ReadObject fails, the flag stays set, so this
        /// instance cannot start another active query.
        /// </summary>
        public DaoGcExtresult ReadActiveObject(DaoGcExtresultPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Must be set before delegating, because ReadObject reads this flag to choose an
            // active table and to hook events.
            _registerEvents = true;
            // Stored so the row handlers convert later changes with the same exclusions as this
            // query.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }
        #endregion

        #region QueryActiveList
        /// <summary>
        /// Same guard and mode switch as ReadActiveObject, but for a list. All rows of the result
        /// share one active table and one pair of handlers.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcExtresult> QueryActiveList(DaoGcExtresultPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }
        #endregion

        #region Events
        #region table_RowChanged
        /// <summary>
        /// Raises DaoUpdateEvent with the converted row: Modified rows as Update and Added rows as
        /// Insert. Rows in any other state raise nothing. A conversion failure throws out of the
        /// handler to the code that changed the table.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcExtresult rdao = ConvertRecordToObject(row, _excludedFieldnames);
                // Checked on each change because there may be no subscriber. Even then the row has
                // already been converted.
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcExtresult>(rdao, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcExtresult rdao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcExtresult>(rdao, ActiveDataNotificationType.Insert));
                }
            }
        }
        #endregion

        #region table_RowDeleted
        /// <summary>
        /// A deleted row's current values cannot be read in ADO.NET. So the handler rebuilds only
        /// the identity from the row's original version and raises a Delete event, and all other
        /// properties of the object sent stay at their defaults.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcExtresult rdao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcExtresult>(rdao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Reads the original version of the three identity columns through DataConversionHelper;
        /// no other field is set.
        /// </summary>
        private static DaoGcExtresult mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcExtresult
            {
                Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
                Stream_id = DataConversionHelper.GetInt32FromOriginalDbField("stream_id", row),
                Result_index = DataConversionHelper.GetInt32FromOriginalDbField("result_index", row),
            };
        }
        #endregion
        #endregion
        #endregion
        #region IActiveTableAccessor events
        /// <summary>
        /// Raised only from the row handlers, so nothing fires until an active query has hooked a
        /// table.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcExtresult>> DaoUpdateEvent;
        #endregion
        #region IDisposable implementation
        /// <summary>
        /// Does nothing unless an active read kept a table. Removing newly created delegates works
        /// because delegates with the same target and method compare equal. Both references are
        /// then cleared, so a second Dispose does nothing. _registerEvents is not cleared, so the
        /// instance still refuses a new active query.
        /// </summary>
        public override void Dispose()
        {
            if (this._table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                this._con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
        #endregion

        #region ITableAccessor implementation

        /// <summary>
        /// Convenience overloads pass the shared empty list, so no column is excluded and, in the
        /// select paths, no column is added explicitly. The active ones also store that list for
        /// the event handlers.
        /// </summary>
        public IList<DaoGcExtresult> QueryActiveList(DaoGcExtresultPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcExtresult ReadActiveObject(DaoGcExtresultPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Plain read with no exclusions. It still yields an active table and hooks events if this
        /// instance is already in active mode.
        /// </summary>
        public IList<DaoGcExtresult> QueryList(DaoGcExtresultPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcExtresult ReadObject(DaoGcExtresultPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
    #endregion
}
}
