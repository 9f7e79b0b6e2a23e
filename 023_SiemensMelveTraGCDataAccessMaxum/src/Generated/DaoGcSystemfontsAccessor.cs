using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{

// ----- Implementation of DaoGcSystemfontsAccessor -----

    /// <summary>
    /// This class implements active data access methods to Table systemfonts. (Binds Dao with Database)
    /// </summary>
    /// <remarks>The object supports active querying using QueryActiveList and ReadActiveObject. This is an alternative to using [Before|After][Insert|Remove|Update] callbacks.</remarks>
    /// 
    /// Quick guide:
    /// ------------
    /// 1. Call ReadActiveObject(...) or QueryActiveList(...) to retrieve Dao that should be kept up-to-date.
    /// 
    ///    Please take care, that you pass the same parameters for primary-key and excludeFieldnames through
    ///    all active queries you are going to perform with ReadActiveObject and QueryActiveList.
    /// 
    /// 2. If changed in database, you'll be informed through the "update" events (registered DaoUpdateEvent)
    /// about
    /// 2.1 update of a record
    /// 2.2 insert of a new record (new Dao)
    /// 2.3 deletion of a record (empty Dao, except for key fields)
    /// 
    /// 3. Depending on the current state/sceneario you have two possibilities
    /// 3.1 If an event is handled you may want to
    /// - ignore it
    /// - rebind part of it in your application (e.g. if a view displays the affected object.)
    /// - or rebind everything (less efficient, but quick and easy programming)
    /// 

    internal class DaoGcSystemfontsAccessor : DBAccessBase, ITableAccessorEx<DaoGcSystemfonts, DaoGcSystemfontsPrimaryKey>
    {

// Preambel
        private const string dbTable = "systemfonts";
        /// <summary>
        /// Holds the single active table once an active query has succeeded; Dispose detaches its
        /// handlers and returns it to the connection. Null means there is nothing to release.
        /// </summary>
        private DataTable _table;
        private RtrdbConnection _con;
        /// <summary>
        /// Set by ReadActiveObject or QueryActiveList before the read runs. It decides whether a
        /// read builds an active or a static table, and it is never reset, so one accessor allows
        /// only one active query.
        /// </summary>
        private bool _registerEvents;

  	    /// <summary>
	    /// Reference to the logging facility.
	    /// </summary>
	    Logging log = Logging.GetInstance();
        /// <summary>
        /// Called by QueryList to query a list of Dao of type DaoGcSystemfonts.
        /// </summary>
        /// <param name="identifier">Specifies all key attributes that should form the WHERE clause of the query.</param>
        /// <param name="excludedFieldnames">List of fieldnames that are not to retrieved as part of the query (list of fieldnames corresponds to attribute names).</param>
        /// <returns>List of Dao of type DaoGcSystemfonts</returns>
        
        public IList<DaoGcSystemfonts> QueryList(DaoGcSystemfontsPrimaryKey @identifier, IList<string> @excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
     	    IList<DaoGcSystemfonts> result = new List<DaoGcSystemfonts>();
            // Declared outside the try so the outer catch can report the row index that was being
            // processed when the failure happened.
            int ID_counter = 0;
            string sql = String.Empty;
            try
            {
                // build the SQL command
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                // The key goes into the WHERE clause. Which properties it holds depends on the
                // setters called on the key object.
                sqlSelect.AddKeyBase(identifier);
                // add the columns to retrieve
                if ( excludedFieldnames != null && excludedFieldnames.Count > 0 )
                {
                    // Columns are named only when something is excluded. With a null or empty list
                    // no select field is added, so the builder's default column set is used.
                    if ( ! excludedFieldnames.Contains("system") ) { sqlSelect.AddSelectField("system"); }
                    if ( ! excludedFieldnames.Contains("name") ) { sqlSelect.AddSelectField("name"); }
                    if ( ! excludedFieldnames.Contains("typeface") ) { sqlSelect.AddSelectField("typeface"); }
                    if ( ! excludedFieldnames.Contains("height") ) { sqlSelect.AddSelectField("height"); }
                }
				sql = sqlSelect.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));
                // Query the records
                DataTable table = null;
                // An active table stays tied to the connection and raises row events when the
                // database changes. A static table is a one-off snapshot.
                if ( _registerEvents == false )
                {
                   table = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelect);
                }
                // Parse the results and convert to the result
                trace.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count.ToString() ));
                // Despite its name, this counts rows that failed to convert.
                int recordIsValidCounter = 0;
                for (ID_counter = 0; ID_counter < table.Rows.Count; ID_counter++)
                {
                    DataRow row = table.Rows[ID_counter];
                    // Created before the conversion so that, if conversion throws, there is still
                    // an object to flag as invalid and add to the result.
                    DaoGcSystemfonts element = new DaoGcSystemfonts();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        result.Add(element);
                    }
                    catch (Exception e1)
                    {
                        // A row that cannot be converted is not skipped. An empty Dao marked
                        // invalid is added, so the result always has one entry per row and callers
                        // must check RecordIsValid.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo =
                            string.Format(errCommonErrorLoop2, e1.Message, ID_counter.ToString(), sql);
                        result.Add(element);
                        recordIsValidCounter++;
                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                if ( recordIsValidCounter > 0 )
                {
                    trace.Error(msg => string.Format(this.errCommonError2,
                        string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                
                // Handlers are attached only after every row has been converted, so the initial
                // load raises no notifications. If the query throws, no handlers are attached and
                // _table stays null, but _registerEvents is already true.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted+= table_RowDeleted;
                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception e)
            {
                // Every failure, including one from the builder or the connection, is logged and
                // rethrown as DaoGcCommonException with the SQL and the last row index.
                string error = string.Format(errCommonErrorLoop2, e.Message, ID_counter.ToString(), sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Calls to this method read the database and put the results as instance of a DaoGcSystemfonts.
        /// </summary>
        /// <param name="identifier">Specifies all key attributes that should form the WHERE clause of the query.</param>
        /// <param name="excludedFieldnames">List of fieldnames that are not to be retrieved as part of the query (list of fieldnames corresponds to attribute names).</param>
        /// <returns>Dao of type DaoGcSystemfonts</returns>
		public DaoGcSystemfonts ReadObject(DaoGcSystemfontsPrimaryKey @identifier,
                                           IList<string> @excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
            string  sql = String.Empty;
            DaoGcSystemfonts result = null;
            try
            {
                // build the SQL command
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                sqlSelect.AddKeyBase(identifier);
                // add the columns to retrieve
                if ( excludedFieldnames != null && excludedFieldnames.Count > 0 )
                {
                    if ( ! excludedFieldnames.Contains("system") ) { sqlSelect.AddSelectField("system"); }
                    if ( ! excludedFieldnames.Contains("name") ) { sqlSelect.AddSelectField("name"); }
                    if ( ! excludedFieldnames.Contains("typeface") ) { sqlSelect.AddSelectField("typeface"); }
                    if ( ! excludedFieldnames.Contains("height") ) { sqlSelect.AddSelectField("height"); }
                }
				sql = sqlSelect.ToString();
                // Query 
                DataTable table = null;
                if ( _registerEvents == false )
                {
                   table = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelect);
                }
                trace.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count));
                // Exactly one row is required. Zero or several matches are an error rather than a
                // null result or the first match.
                if ( table.Rows.Count == 1 )
                {
                    DataRow row = table.Rows[0];
                    result = ConvertRecordToObject(row, excludedFieldnames);
                    // Events are wired only when exactly one row came back. On any other count the
                    // active table is not kept and cannot be released by Dispose.
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted+= table_RowDeleted;
                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // This is caught by the outer catch below and wrapped a second time, so
                    // callers get a DaoGcCommonException whose inner exception is also a
                    // DaoGcCommonException.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Create a DaoGcSystemfonts Dao from a database record.
        /// </summary>
        /// <param name="row">Specifies the current row from which to read.</param>
        /// <param name="excludedFieldnames">List of fieldnames that are not to retrieved as part of the query (list of fieldnames corresponds to attribute names).</param>
        /// <returns>Dao of type DaoGcSystemfonts</returns>
		private DaoGcSystemfonts ConvertRecordToObject(DataRow row, IList<string> @excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
            // A null exclusion list is treated as "exclude nothing", so every column is read.
            if (excludedFieldnames == null) { excludedFieldnames = emptyList; }
            DaoGcSystemfonts result = null;
            try
            {
                result = new DaoGcSystemfonts();
                        // Excluded fields are left at their default values. The column-name
                        // strings must match the ones used in the select and update builders.
                        if ( ! excludedFieldnames.Contains("system") )
                        { result.System = this.GetStringFromDbField("system", row); }
                        if ( ! excludedFieldnames.Contains("name") )
                        { result.Name = this.GetStringFromDbField("name", row); }
                        if ( ! excludedFieldnames.Contains("typeface") )
                        { result.Typeface = this.GetStringFromDbField("typeface", row); }
                        if ( ! excludedFieldnames.Contains("height") )
                        { result.Height = this.GetDoubleFromDbField("height", row); }
            }
            catch (Exception e)
            {
                // The row carries no SQL text, so a placeholder fills the SQL slot of the message.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Only fields marked as used are written. The flag on system and name appears to mark them
        /// as the key, in line with DeleteObject keying on the same two fields.
        /// </summary>
        public Boolean UpdateObject(DaoGcSystemfonts @obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
		    // obj is dereferenced before the try, so a null argument raises a plain
		    // NullReferenceException instead of DaoGcCommonException.
		    trace.Debug(input => obj.ToString());
            bool retval = false;
            string sql = string.Empty;
            try
    	    {
                SqlUpdateBuilder sqlupd = new SqlUpdateBuilder(dbTable);
                        if (obj.IsFieldUsed("system")) { sqlupd.AddValueField("system", obj.System, true); }
                        if (obj.IsFieldUsed("name")) { sqlupd.AddValueField("name", obj.Name, true); }
                        if (obj.IsFieldUsed("typeface")) { sqlupd.AddValueField("typeface", obj.Typeface, false); }
                        if (obj.IsFieldUsed("height")) { sqlupd.AddValueField("height", obj.Height, false); }
                sql = sqlupd.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));
                connection.ExecuteNonQuery(sqlupd);
                // The method returns true on success and throws on failure. It never returns
                // false, and it does not check how many rows were affected.
                retval = true;
            }
            catch (Exception e)
            {
                retval = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
		    return retval;
        }
        
        /// <summary>
        /// Fields not marked as used are left out of the INSERT, so the database fills them with
        /// its column defaults.
        /// </summary>
        public Boolean InsertObject(DaoGcSystemfonts @obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
		    trace.Debug(input => obj.ToString());
            bool retval = false;
            string sql = string.Empty;
            try
    	    {
                SqlInsertBuilder sqlins = new SqlInsertBuilder(dbTable);
                  if (obj.IsFieldUsed("system")) { sqlins.AddValueField("system", obj.System); }
				  if (obj.IsFieldUsed("name")) { sqlins.AddValueField("name", obj.Name); }
                  if (obj.IsFieldUsed("typeface")) { sqlins.AddValueField("typeface", obj.Typeface); }
                  if (obj.IsFieldUsed("height")) { sqlins.AddValueField("height", obj.Height); }
                sql = sqlins.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));
                connection.ExecuteNonQuery(sqlins);
                retval = true;
            }
            catch (Exception e)
            {
                retval = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
		    return retval;
        }
        
        /// <summary>
        /// The record is matched only on system and name. Other field values in obj are ignored.
        /// </summary>
        public Boolean DeleteObject(DaoGcSystemfonts @obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
		    trace.Debug(input => obj.ToString());
            bool retval = false;
            string sql = String.Empty;
            try
    	  {
                  SqlDeleteBuilder sqlDel = new SqlDeleteBuilder(dbTable);
                  
                        sqlDel.AddValueArgument("system", obj.System);
                        sqlDel.AddValueArgument("name", obj.Name);
                sql = sqlDel.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));
                connection.ExecuteNonQuery(sqlDel);
                retval = true;
            }
            catch (Exception e)
            {
                retval = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return retval;
        }
        
        /// <summary>
        /// Create an empty instance of DaoGcSystemfonts.
        /// </summary>
        /// <returns>Empty instance of DaoGcSystemfonts</returns>
        public DaoGcSystemfonts CreateObject()
        {
            return new DaoGcSystemfonts();
        }


        /// <summary>
        /// Calls to this method read the database and put the results as instance of a DaoGcSystemfonts (active objects).
        /// </summary>
        /// <param name="identifier">Specifies all key attributes that should form the WHERE clause of the query.</param>
        /// <param name="excludedFieldnames">List of fieldnames that are not to retrieved as part of the query (list of fieldnames corresponds to attribute names).</param>
        /// <returns>Dao of type DaoGcSystemfonts</returns>
        /// <remarks>Active objects support automatic notification of changes.</remarks>
        public DaoGcSystemfonts ReadActiveObject(DaoGcSystemfontsPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // This guard allows one active query per accessor for its whole lifetime. Dispose does
            // not reset the flag, so a second active query needs a new accessor.
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored so that later row events convert rows with the same column exclusions the
            // initial query used.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Called by QueryList to query a list of Dao of type DaoGcSystemfonts (active objects).
        /// </summary>
        /// <param name="identifier">Specifies all key attributes that should form the WHERE clause of the query.</param>
        /// <param name="excludedFieldnames">List of fieldnames that are not to retrieved as part of the query (list of fieldnames corresponds to attribute names).</param>
        /// <returns>List of Dao of type DaoGcSystemfonts</returns>
        /// <remarks>Active objects support automatic notification of changes.</remarks>
        public IList<DaoGcSystemfonts> QueryActiveList(DaoGcSystemfontsPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Called when one record of the active results has been changed or inserted.
        /// </summary>
        ///
        /// <remarks>
        /// The event is forwarded to the subscribers of DaoUpdateEvent.
        ///
        /// You are advised in getting the dynamic type of the Data access object and cast it to the type of the current
        /// data access object. 
        /// </remarks>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Modified and Added are handled here. Other states, such as Unchanged after an
            // accept, raise no notification.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // This runs on the thread that raised the table event. A conversion failure throws
                // inside the event handler.
                DaoGcSystemfonts dao = ConvertRecordToObject(row, _excludedFieldnames);
                // Checked for null because the event has no subscribers until DaoUpdateEvent is
                // subscribed.
                if (daoUpdateEvent != null)
                {
                    daoUpdateEvent(this, new GenericEventArgs<DaoGcSystemfonts>(dao, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSystemfonts dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (daoUpdateEvent != null)
                {
                    daoUpdateEvent(this, new GenericEventArgs<DaoGcSystemfonts>(dao, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Called when one record of the active results has been deleted.
        /// </summary>
        ///
        /// <remarks>
        /// The event is forwarded to the subscribers of DaoUpdateEvent.
        /// 
        /// The data object contains all key attributes. If you want to access other attributes of a deleted data object you have to retieve the last value of a data
        /// object before the delete has been performed.
        ///
        /// You are advised in getting the dynamic type of the Data access object and cast it to the type of the current
        /// data access object. 
        /// </remarks>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // A deleted row's current values cannot be read, so only the original key values are
            // mapped.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcSystemfonts dao = mapOriginalPrimaryKeyToDao(row);
                if (daoUpdateEvent != null)
                {
                    daoUpdateEvent(this, new GenericEventArgs<DaoGcSystemfonts>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }


        /// <summary>
        /// Maps the original primary key values of a record to a Dao.
        /// </summary>
        /// <param name="row">row of this record</param>
        /// <returns>instance of DaoGcSystemfonts</returns>
        /// <remarks>
        /// Please note: this method does not return a full valued instance. This also means that not all properties
        /// will be filled. Even all key properties are original values before the update. When mapping back with the
        /// current PropertyMap this will lead to wrong primary keys until you get rid of the original values.
        /// 
        /// We need original values because we need to point to the right primary key of an existing record in order to be able to update any value.
        /// 
        /// For deleted records we see also empty records which could hinder special handling on the business layer.
        /// </remarks>
        private static DaoGcSystemfonts mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only the key fields system and name are set. All other properties stay at their
            // defaults.
            DaoGcSystemfonts obj = new DaoGcSystemfonts();
                obj.System = DataConversionHelper.GetStringFromOriginalDbField("system", row);
                obj.Name = DataConversionHelper.GetStringFromOriginalDbField("name", row);
            return obj;
        }

        /// <summary>
        /// Defaults to the shared empty list, so conversions that run before any active query
        /// exclude nothing.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// This one instance is shared by all accessors and must never be modified, or every
        /// default query would start excluding fields.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        #region events
        /// <summary>
        /// An event that client applications can use to be notified after dao updates.
        /// </summary>
        public event System.EventHandler<GenericEventArgs<DaoGcSystemfonts>> DaoUpdateEvent
        {
            add { daoUpdateEvent += value; }
            remove { daoUpdateEvent -= value; }
        }
        /// <summary>
        /// Backing delegate for DaoUpdateEvent. The row handlers invoke it directly.
        /// </summary>
        private EventHandler<GenericEventArgs<DaoGcSystemfonts>> daoUpdateEvent;
        #endregion

        public IList<DaoGcSystemfonts> QueryActiveList(DaoGcSystemfontsPrimaryKey @identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSystemfonts ReadActiveObject(DaoGcSystemfontsPrimaryKey @identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSystemfonts> QueryList(DaoGcSystemfontsPrimaryKey @identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcSystemfonts ReadObject(DaoGcSystemfontsPrimaryKey @identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Releases the active table only if one was registered. It does not clear _registerEvents
        /// or the subscribers.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
    }
}
