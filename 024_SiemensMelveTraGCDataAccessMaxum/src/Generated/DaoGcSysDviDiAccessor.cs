/*
 * Maps rows of the sys_dvi_di table to DaoGcSysDviDi objects and back, building select, update,
 * insert and delete statements with the Sql*Builder classes and running them over the connection
 * inherited from DBAccessBase. Reads filter on the given primary key, can narrow the selected
 * columns through an exclusion list, and turn each row into an object with ConvertRecordToObject.
 * ReadActiveObject and QueryActiveList set _registerEvents before delegating to the plain reads.
 * The read then fetches an active table and keeps it, and that table's RowChanged and RowDeleted
 * events are forwarded to DaoUpdateEvent subscribers as Update, Insert or Delete notifications.
 * Dispose unhooks those handlers and releases the kept table, and every failure is traced, logged
 * and rethrown as DaoGcCommonException.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{   
   internal class DaoGcSysDviDiAccessor : 
       DBAccessBase
       , ITableAccessorEx<DaoGcSysDviDi,DaoGcSysDviDiPrimaryKey>
       {
     
       /// <summary>
       /// Returns every row that matches identifier, one object per row. A row that fails
       /// conversion still appears in the list as a default object marked invalid, so a finished
       /// loop always yields exactly table.Rows.Count elements.
       /// </summary>
       public IList<DaoGcSysDviDi> QueryList(DaoGcSysDviDiPrimaryKey identifier, IList<string> excludedFieldnames)
       {      
           
           CS3Trace trace = this.CS3Trace();
           trace.Debug(msg => logInfoBeg2);
           IList<DaoGcSysDviDi> objects = new List<DaoGcSysDviDi>();
          
           // Declared outside the try so the outer catch can report the index of the row being
           // processed when the failure happened.
           int i = 0;
           // Kept outside the try so error messages can include the statement text; it is still
           // empty if the failure occurs before select.ToString().
           string sql =string.Empty;
           try
           {
               
                                   
            SqlSelectBuilder select = new SqlSelectBuilder(dbTable);        
            select.AddKeyBase(identifier);
            // Columns are listed one by one only when exclusions are given. Excluding "value" and
            // "timestamp", for example, adds the other nine of the eleven columns. With a null or
            // empty list AddSelectField is never called, and the column set is left to
            // SqlSelectBuilder's default.
            if (excludedFieldnames != null && 
                excludedFieldnames.Count > 0)
            {            
            if (!excludedFieldnames.Contains("hrdwr_id")) 
                {     
                    select.AddSelectField("hrdwr_id");                
                }            
            if (!excludedFieldnames.Contains("adhref")) 
                {     
                    select.AddSelectField("adhref");                
                }            
            if (!excludedFieldnames.Contains("status")) 
                {     
                    select.AddSelectField("status");                
                }            
            if (!excludedFieldnames.Contains("exclusive")) 
                {     
                    select.AddSelectField("exclusive");                
                }            
            if (!excludedFieldnames.Contains("type")) 
                {     
                    select.AddSelectField("type");                
                }            
            if (!excludedFieldnames.Contains("chanformat")) 
                {     
                    select.AddSelectField("chanformat");                
                }            
            if (!excludedFieldnames.Contains("timestamp")) 
                {     
                    select.AddSelectField("timestamp");                
                }            
            if (!excludedFieldnames.Contains("value")) 
                {     
                    select.AddSelectField("value");                
                }            
            if (!excludedFieldnames.Contains("scanenable")) 
                {     
                    select.AddSelectField("scanenable");                
                }            
            if (!excludedFieldnames.Contains("scanrate")) 
                {     
                    select.AddSelectField("scanrate");                
                }            
            if (!excludedFieldnames.Contains("dvi_id")) 
                {     
                    select.AddSelectField("dvi_id");                
                }            
            }
            sql = select.ToString();
            
            trace.Debug(msg => String.Format(logInfoSql, sql));
            
            DataTable table = null;
            // _registerEvents is true only when called through QueryActiveList or
            // ReadActiveObject; only then is an active table requested, whose row events are wired
            // up further down.
            if (!_registerEvents)
            {                
               table = connection.CreateStaticTable(select);               
            }
            else
            {            
               table = connection.CreateActiveTable(select);              
            }
            
            trace.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));
            
            // Despite its name this counts rows whose conversion failed, and it drives the single
            // summary error after the loop.
            int recordIsValidCounter = 0;                        
            for (i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                // Created before the try so that, when ConvertRecordToObject throws, this default
                // instance is what gets flagged invalid and added in the catch.
                DaoGcSysDviDi element = new DaoGcSysDviDi() ;
                try
                {                
                    element = ConvertRecordToObject(row, excludedFieldnames);
                    objects.Add(element);       
                }
                catch(Exception ex)
                    {
                        element.RecordIsValid = false;
                        // The message records the exception text, the failing row index i and the
                        // SQL. The loop then moves on, so one bad row does not abort the whole
                        // query.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2,ex.Message,i.ToString(),sql);
                        objects.Add(element);
                        recordIsValidCounter++;
                        trace.Warn(msg=> element.RecordIsInvalidInfo);
                    }
                
                            
                
               
            }
            // One error trace summarises how many rows were invalid. With 3 failed rows out of 10,
            // it reports " '3' records found invalid" together with the SQL.
            if (recordIsValidCounter > 0)
            {
                 trace.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid",recordIsValidCounter.ToString()), sql));
            }
            // The handlers are attached only after all rows are converted, and the table is stored
            // in _table so Dispose can detach them later.
            if (_registerEvents)
            {
                table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                _table = table;
            }
            
           }
           catch (Exception ex)
           {
               // Any failure outside the per-row catch ends up here, for example building the
               // select or creating the table. It is logged with the row index reached and the
               // SQL, and the caller receives a DaoGcCommonException instead of a partial list.
               string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
               trace.Error(msg => error);
               log.LogEvent(LoggingSeverity.Error, error);
               throw new DaoGcCommonException(error,ex);
           }
           trace.Debug(msg => logInfoEnd2);
           return objects;
       }

       /// <summary>
       /// Reads the single row that matches identifier. Zero or several matching rows raise
       /// DaoGcCommonException, so a null return is never produced on the normal path.
       /// </summary>
       public DaoGcSysDviDi ReadObject(DaoGcSysDviDiPrimaryKey identifier,  IList<string> excludedFieldnames)
       {
           
           CS3Trace trace = this.CS3Trace();
           trace.Debug(msg => logInfoBeg2);
            
           string sql = string.Empty;
           DaoGcSysDviDi ret = null;
           try {
               
                                                           
            SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
            select.AddKeyBase(identifier);
            
            // Applies the same column narrowing as QueryList. A null or empty exclusion list adds
            // no explicit select fields.
            if (excludedFieldnames != null && 
                excludedFieldnames.Count > 0)
            {            
            if (!excludedFieldnames.Contains("hrdwr_id")){     
                    select.AddSelectField("hrdwr_id");                
                }            
            if (!excludedFieldnames.Contains("adhref")){     
                    select.AddSelectField("adhref");                
                }            
            if (!excludedFieldnames.Contains("status")){     
                    select.AddSelectField("status");                
                }            
            if (!excludedFieldnames.Contains("exclusive")){     
                    select.AddSelectField("exclusive");                
                }            
            if (!excludedFieldnames.Contains("type")){     
                    select.AddSelectField("type");                
                }            
            if (!excludedFieldnames.Contains("chanformat")){     
                    select.AddSelectField("chanformat");                
                }            
            if (!excludedFieldnames.Contains("timestamp")){     
                    select.AddSelectField("timestamp");                
                }            
            if (!excludedFieldnames.Contains("value")){     
                    select.AddSelectField("value");                
                }            
            if (!excludedFieldnames.Contains("scanenable")){     
                    select.AddSelectField("scanenable");                
                }            
            if (!excludedFieldnames.Contains("scanrate")){     
                    select.AddSelectField("scanrate");                
                }            
            if (!excludedFieldnames.Contains("dvi_id")){     
                    select.AddSelectField("dvi_id");                
                }            
            }
            // Unlike QueryList, the statement text is not written to the debug trace here; it is
            // only captured for the error messages.
            sql = select.ToString();
            
            
                            
            DataTable table = null;
            if (!_registerEvents)
            {                
               table = connection.CreateStaticTable(select);               
            }
            else
            {            
               table = connection.CreateActiveTable(select);              
            }
            
            trace.Info(msg => String.Format(logInfoCnt, table.Rows.Count));
            // Exactly one row is required. With 0 or 2 rows the else branch throws.
            if (table.Rows.Count == 1)
            {
                DataRow row = table.Rows[0];
                DaoGcSysDviDi element = ConvertRecordToObject(row, excludedFieldnames);
                ret = element;
                // The events are hooked only after a successful single-row read, so a failed
                // active read leaves _table unset.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            else
            {
                // This exception is raised inside the try and caught by the catch below. That
                // catch wraps its message again in errCommonError2 together with the SQL, so the
                // error is logged twice and the caller sees the outer wrapper.
                string error = String.Format(errNoUnicRecord2, (table.Rows.Count).ToString());
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error);
            }
            
           }
           catch(Exception ex )
           {
               string error = String.Format(errCommonError2, ex.Message, sql);
               trace.Error(msgRetrieveError => error );
               log.LogEvent(LoggingSeverity.Error, error );
               throw new DaoGcCommonException( error , ex );
           }

           trace.Debug(msg => logInfoEnd2);
           return ret;
       }       
       /// <summary>
       /// Builds one object from a row, reading each column that is not excluded through a typed
       /// getter. hrdwr_id is read as a string, adhref, status, type, chanformat, scanrate and
       /// dvi_id as Int32, exclusive, value and scanenable as Boolean, and timestamp as DateTime.
       /// </summary>
       private DaoGcSysDviDi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
       {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            // A null list is replaced by the shared empty list so that every Contains check below
            // is false and all eleven columns are read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }
            DaoGcSysDviDi element = null;
            // A failing getter aborts the whole conversion. QueryList turns that into an invalid
            // placeholder, while ReadObject and the row event handlers let the exception
            // propagate.
            try {
                element = new DaoGcSysDviDi();                                                    
            if (!excludedFieldnames.Contains("hrdwr_id")) 
                {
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
            if (!excludedFieldnames.Contains("timestamp")) 
                {
                    element.Timestamp = GetDateTimeFromDbField("timestamp", row);
                }
            if (!excludedFieldnames.Contains("value")) 
                {
                    element.Value = GetBooleanFromDbField("value", row);
                }
            if (!excludedFieldnames.Contains("scanenable")) 
                {
                    element.Scanenable = GetBooleanFromDbField("scanenable", row);
                }
            if (!excludedFieldnames.Contains("scanrate")) 
                {
                    element.Scanrate = GetInt32FromDbField("scanrate", row);
                }
            if (!excludedFieldnames.Contains("dvi_id")) 
                {
                    element.Dvi_id = GetInt32FromDbField("dvi_id", row);
                }
            }
            catch(Exception ex ) 
            {
               // No statement is involved at this level, so "n.a." fills the slot that other
               // methods use for the SQL text.
               string error = String.Format(errCommonError2, ex.Message, "n.a.");
               trace.Error(msg => error );
               log.LogEvent(LoggingSeverity.Error, error );
               throw new DaoGcCommonException( error , ex );
            }
            trace.Debug(msg => logInfoEnd2);
            return element;
       }
     
       /// <summary>
       /// Writes only the fields the object reports as used through IsFieldUsed, so untouched
       /// properties are left out of the statement. The method either returns true or throws,
       /// because the catch rethrows after setting ret.
       /// </summary>
       public bool UpdateObject(DaoGcSysDviDi obj)
       {           
           CS3Trace trace = this.CS3Trace();
           trace.Debug(msg => logInfoBeg2);
           trace.Debug(input => obj.ToString());
           
           bool ret = false;           
           string sql = string.Empty;
           try {
                               
            SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);
                                    
            if (obj.IsFieldUsed("hrdwr_id")) { 
                // hrdwr_id is the only field passed with true as the third argument. It is also
                // the column DeleteObject and mapOriginalPrimaryKeyToDao use as the row key.
                update.AddValueField("hrdwr_id", obj.Hrdwr_id, true);            
            }
            if (obj.IsFieldUsed("adhref")) { 
                update.AddValueField("adhref", obj.Adhref, false);            
            }
            if (obj.IsFieldUsed("status")) { 
                update.AddValueField("status", obj.Status, false);            
            }
            if (obj.IsFieldUsed("exclusive")) { 
                update.AddValueField("exclusive", obj.Exclusive, false);            
            }
            if (obj.IsFieldUsed("type")) { 
                update.AddValueField("type", obj.Type, false);            
            }
            if (obj.IsFieldUsed("chanformat")) { 
                update.AddValueField("chanformat", obj.Chanformat, false);            
            }
            if (obj.IsFieldUsed("timestamp")) { 
                update.AddValueField("timestamp", obj.Timestamp, false);            
            }
            if (obj.IsFieldUsed("value")) { 
                update.AddValueField("value", obj.Value, false);            
            }
            if (obj.IsFieldUsed("scanenable")) { 
                update.AddValueField("scanenable", obj.Scanenable, false);            
            }
            if (obj.IsFieldUsed("scanrate")) { 
                update.AddValueField("scanrate", obj.Scanrate, false);            
            }
            if (obj.IsFieldUsed("dvi_id")) { 
                update.AddValueField("dvi_id", obj.Dvi_id, false);            
            }
            sql = update.ToString();
            trace.Debug(msg => string.Format(logInfoSql, sql));
            
            connection.ExecuteNonQuery(update);
            ret = true;
           }
           catch(Exception ex ) 
           {
               ret = false;
               string error = String.Format(errCommonError2, ex.Message, sql);
               trace.Error(msgRetrieveError => error );
               log.LogEvent(LoggingSeverity.Error, error );
               throw new DaoGcCommonException( error , ex );
           }
           
           trace.Debug(msg => logInfoEnd2);
           return ret;
       }

       /// <summary>
       /// Inserts a row containing only the fields marked used. Columns not set on the object are
       /// omitted from the statement, and their values are left to the database.
       /// </summary>
       public bool InsertObject(DaoGcSysDviDi obj)
       {           
           CS3Trace trace = this.CS3Trace();
           trace.Debug(msg => logInfoBeg2);
           trace.Debug(input => obj.ToString());
           
           bool ret = false;
           string sql = string.Empty;
           try {
                             
            SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);
            
            if (obj.IsFieldUsed("hrdwr_id")) { 
                insert.AddValueField("hrdwr_id", obj.Hrdwr_id);            
            }
            if (obj.IsFieldUsed("adhref")) { 
                insert.AddValueField("adhref", obj.Adhref);            
            }
            if (obj.IsFieldUsed("status")) { 
                insert.AddValueField("status", obj.Status);            
            }
            if (obj.IsFieldUsed("exclusive")) { 
                insert.AddValueField("exclusive", obj.Exclusive);            
            }
            if (obj.IsFieldUsed("type")) { 
                insert.AddValueField("type", obj.Type);            
            }
            if (obj.IsFieldUsed("chanformat")) { 
                insert.AddValueField("chanformat", obj.Chanformat);            
            }
            if (obj.IsFieldUsed("timestamp")) { 
                insert.AddValueField("timestamp", obj.Timestamp);            
            }
            if (obj.IsFieldUsed("value")) { 
                insert.AddValueField("value", obj.Value);            
            }
            if (obj.IsFieldUsed("scanenable")) { 
                insert.AddValueField("scanenable", obj.Scanenable);            
            }
            if (obj.IsFieldUsed("scanrate")) { 
                insert.AddValueField("scanrate", obj.Scanrate);            
            }
            if (obj.IsFieldUsed("dvi_id")) { 
                insert.AddValueField("dvi_id", obj.Dvi_id);            
            }            
            sql = insert.ToString();
            trace.Debug(msg => string.Format(logInfoSql, sql));
            
            
            // Success is assumed once ExecuteNonQuery returns. Any exception is wrapped below, so
            // ret is never returned as false.
            connection.ExecuteNonQuery(insert);
            ret = true;
           }
           catch(Exception ex ) 
           {
               ret = false;
               string error = String.Format(errCommonError2, ex.Message, sql);
               trace.Error(msgRetrieveError => error );
               log.LogEvent(LoggingSeverity.Error, error );
               throw new DaoGcCommonException( error , ex );
           }
           
           trace.Debug(msg => logInfoEnd2);
           return ret;
       }       

       /// <summary>
       /// Deletes by hrdwr_id alone; every other property of obj is ignored.
       /// </summary>
       public bool DeleteObject(DaoGcSysDviDi obj)
       {           
           CS3Trace trace = this.CS3Trace();
           trace.Debug(msg => logInfoBeg2);
           trace.Debug(input => obj.ToString());
           
           bool ret = false;
           string sql = "";
           try {
                               
            SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);
            delete.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
            sql = delete.ToString();
            trace.Debug(msg => String.Format(logInfoSql, sql));
            
            connection.ExecuteNonQuery(delete);
            ret = true;
           }
           catch(Exception ex) 
           {
               ret = false;
               string error = String.Format(errCommonError2, ex.Message, sql);
               trace.Error(msgRetrieveError => error );
               log.LogEvent(LoggingSeverity.Error, error );
               throw new DaoGcCommonException( error , ex );
           }
           trace.Debug(msg => logInfoEnd2);
           return ret;
       }
       
       /// <summary>
       /// Returns a new, empty object without touching the database.
       /// </summary>
       public DaoGcSysDviDi CreateObject()
       {
           return new DaoGcSysDviDi();
       }
       
       public DaoGcSysDviDiAccessor()
       {

       }
       #region ITableAccessorEx<DaoGcSysDviDi,DaoGcSysDviDiPrimaryKey> Members

       /// <summary>
       /// Turns the next ReadObject call into an active read whose table changes are reported
       /// through DaoUpdateEvent.
       /// </summary>
       public DaoGcSysDviDi ReadActiveObject(DaoGcSysDviDiPrimaryKey identifier, IList<string> excludedFieldnames)
       {
           // Each instance supports one active query. The flag is set before the read and nothing
           // here clears it, so even after a failed read another active call on the same instance
           // throws.
           if(_registerEvents)
           {
               throw new Exception("Events already registered! One Accessor is only capable of one active query.");
           }
           _registerEvents = true;
           // Stored so the row event handlers convert changed rows with the same column set the
           // original read used.
           _excludedFieldnames = excludedFieldnames;
           return ReadObject(identifier, excludedFieldnames);
       }

       /// <summary>
       /// Active counterpart of QueryList, with the same single-use check as ReadActiveObject.
       /// </summary>
       public IList<DaoGcSysDviDi> QueryActiveList(DaoGcSysDviDiPrimaryKey identifier, IList<string> excludedFieldnames)
       {
           if (_registerEvents)
           {
               throw new Exception("Events already registered! One Accessor is only capable of one active query.");
           }
           _registerEvents = true;
           _excludedFieldnames = excludedFieldnames;
           return QueryList(identifier, excludedFieldnames);
       }

       /// <summary>
       /// Handles RowChanged on the active table. A Modified row is reported as an Update, an Added
       /// row as an Insert, and any other state is ignored. Each converted object is built with the
       /// exclusion list stored when the query started.
       /// </summary>
       private void table_RowChanged(
           object sender,
           System.Data.DataRowChangeEventArgs e)
       {
           System.Data.DataRow row = e.Row;
           if (row != null && row.RowState == DataRowState.Modified)
           {               
               DaoGcSysDviDi element = ConvertRecordToObject(row, _excludedFieldnames);
               if (_daoUpdateEvent != null)
               {
                   _daoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviDi>(element, ActiveDataNotificationType.Update));
               }
           }
           else if (row != null && row.RowState == DataRowState.Added)
           {               
               DaoGcSysDviDi element = ConvertRecordToObject(row, _excludedFieldnames);
               if (_daoUpdateEvent != null)
               {
                   _daoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviDi>(element, ActiveDataNotificationType.Insert));
               }
           }
       }

       /// <summary>
       /// Handles RowDeleted. A deleted row's current values cannot be read in ADO.NET, so the key
       /// is taken from the row's original version and sent as a Delete notification.
       /// </summary>
       private void table_RowDeleted(
          object sender,
          System.Data.DataRowChangeEventArgs e)
       {
           System.Data.DataRow row = e.Row;
           if (row != null && row.RowState == DataRowState.Deleted)
           {            
               DaoGcSysDviDi element = mapOriginalPrimaryKeyToDao(row);                               
               if (_daoUpdateEvent != null)
               {
                   _daoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviDi>(element, ActiveDataNotificationType.Delete));
               }
           }
       }
       /// <summary>
       /// Builds an object that holds only hrdwr_id, read from the original row version; every
       /// other property keeps its default.
       /// </summary>
       private static DaoGcSysDviDi mapOriginalPrimaryKeyToDao(
           DataRow row)
       {
           DaoGcSysDviDi dao = new DaoGcSysDviDi();            
            dao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row); 
            return dao;
       }
       /// <summary>
       /// Explicit accessors store subscribers in _daoUpdateEvent. The handlers above read that
       /// field and invoke it only when it is not null.
       /// </summary>
       public event EventHandler<GenericEventArgs<DaoGcSysDviDi>> DaoUpdateEvent
       {
           add
           {
               _daoUpdateEvent += value;
           }
           remove
           {
               _daoUpdateEvent -= value;
           }
       }
       #endregion
       #region ITableAccessor<DaoGcSysDviDi,DaoGcSysDviDiPrimaryKey> Members
       /// <summary>
       /// The overloads without an exclusion list pass the shared empty list, which means every
       /// column is selected and converted.
       /// </summary>
       public IList<DaoGcSysDviDi> QueryActiveList(DaoGcSysDviDiPrimaryKey identifier)
       {
           return this.QueryActiveList(identifier, emptyList);
       }       
       public DaoGcSysDviDi ReadActiveObject(DaoGcSysDviDiPrimaryKey identifier)
       {
           return this.ReadActiveObject(identifier, emptyList);
       }       
       public IList<DaoGcSysDviDi> QueryList(DaoGcSysDviDiPrimaryKey identifier)
       {
           return this.QueryList(identifier, emptyList);
       }      
       public DaoGcSysDviDi ReadObject(DaoGcSysDviDiPrimaryKey identifier)
       {
           return this.ReadObject(identifier, emptyList);
       }
       #endregion
       #region IDisposable Members

       /// <summary>
       /// Removing a freshly created delegate works because delegate equality compares target and
       /// method. Setting _table to null makes a second Dispose a no-op. Without an active query
       /// _table is null and nothing happens.
       /// </summary>
       public override void Dispose()
       {
           if(_table != null)
           {
               _table.RowChanged-= new System.Data.DataRowChangeEventHandler(this.table_RowChanged);               
               _table.RowDeleted-= new System.Data.DataRowChangeEventHandler(this.table_RowDeleted);               
               _table.Dispose(); 
               _table = null;     
           }
       }
       #endregion

       /// <summary>
       /// Used for the LogEvent error entries that accompany the trace output in every catch block.
       /// </summary>
       Logging log = Logging.GetInstance();
       /// <summary>
       /// The single table every builder in this class targets.
       /// </summary>
       private const string dbTable = "sys_dvi_di";

        /// <summary>
        /// Static and shared by all instances. It serves as the "no exclusions" value, and nothing
        /// shown here modifies it.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        
        #region Members
        /// <summary>
        /// Starts empty and is replaced when an active query begins; the row event handlers read
        /// it.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        
        #endregion
        /// <summary>
        /// Set only by an active read, and released in Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Set by ReadActiveObject and QueryActiveList, and never reset in the code shown. It
        /// selects active tables and event wiring in the read methods.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Backing delegate for DaoUpdateEvent; it is null until someone subscribes.
        /// </summary>
        private EventHandler<GenericEventArgs<DaoGcSysDviDi>> _daoUpdateEvent;
   
       }
}
