using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using System.Collections.Generic;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System.Data;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    
    
    /// <summary>
    /// Accessor for the result_storage table. Besides plain reads and writes, it can run one active
    /// query whose loaded table raises DaoUpdateEvent when rows change from outside. Dispose
    /// detaches the handlers from that table.
    /// </summary>
    internal class DaoGcResultStorageAccessor : DBAccessBase, ITableAccessorEx<DaoGcResultStorage, DaoGcResultStoragePrimaryKey>, IActiveTableAccessor<DaoGcResultStorage, DaoGcResultStoragePrimaryKey>, ITableAccessor<DaoGcResultStorage, DaoGcResultStoragePrimaryKey>, IDisposable
    {
        /// <summary>Name of the DB Table to use</summary>
        private const string dbTable = "result_storage";
        private Logging log = Logging.GetInstance();

        /// <summary>Empty field list used when no fields are excluded</summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>Preloaded table field list for event handling</summary>        
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>Table registered for event notifications</summary>
        private DataTable _table;

        /// <summary>True if the accessor runs an active query</summary>
        private bool _registerEvents;

        /// <summary>Raised when a registered record is changed, added or deleted from outside</summary>
        public event EventHandler<GenericEventArgs<DaoGcResultStorage>> DaoUpdateEvent;

        #region Read from DB
    	
        /// <summary>Method to get multiple records from Database</summary>
        /// <param name="identifier"> Primary key to identify the correct table entry to read from database</param>
        /// <returns>All objects which matching the primary key</returns>
        public IList<DaoGcResultStorage> QueryList(DaoGcResultStoragePrimaryKey identifier)
        {
            // An empty exclusion list converts every field.
            return QueryList(identifier, emptyList);
        }

        /// <summary>Method to get multiple records from Database</summary>
        /// <param name="identifier"> Primary key to identify the correct table entry to read from database</param>
        /// <param name="excludedFieldnames">List of db field names which should be excluded from query</param> 
        /// <returns>All objects which matching the primary key</returns>
        public IList<DaoGcResultStorage> QueryList(DaoGcResultStoragePrimaryKey identifier, IList<string> excludedFieldnames)
        {
			CS3Trace dao = OBJECT.CS3Trace(this);
			dao.Debug(msg=>logInfoBeg2);
            IList<DaoGcResultStorage> return_array = new List<DaoGcResultStorage>();
            int rowIndex = 0;
            int recordIsValidCounter = 0;
			string sql = String.Empty;
        
            try
            {
	            SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
	            sb.AddKeyBase(identifier);
	    	    // Select fields are listed one by one only when some fields are excluded. With a
	    	    // null or empty list no select field is added, and the column choice is left to
	    	    // the builder.
	    	    if (excludedFieldnames != null && excludedFieldnames.Count > 0)
	    	    {
						if (!excludedFieldnames.Contains("application_id"))
		                {
		                    sb.AddSelectField("application_id");
		                }

						if (!excludedFieldnames.Contains("cycle_runtime"))
		                {
		                    sb.AddSelectField("cycle_runtime");
		                }

						if (!excludedFieldnames.Contains("result_index"))
		                {
		                    sb.AddSelectField("result_index");
		                }

						if (!excludedFieldnames.Contains("channel"))
		                {
		                    sb.AddSelectField("channel");
		                }

						if (!excludedFieldnames.Contains("result_type"))
		                {
		                    sb.AddSelectField("result_type");
		                }

						if (!excludedFieldnames.Contains("stream_id"))
		                {
		                    sb.AddSelectField("stream_id");
		                }

						if (!excludedFieldnames.Contains("method_id"))
		                {
		                    sb.AddSelectField("method_id");
		                }

						if (!excludedFieldnames.Contains("program_id"))
		                {
		                    sb.AddSelectField("program_id");
		                }

						if (!excludedFieldnames.Contains("result_name"))
		                {
		                    sb.AddSelectField("result_name");
		                }

						if (!excludedFieldnames.Contains("value_units"))
		                {
		                    sb.AddSelectField("value_units");
		                }

						if (!excludedFieldnames.Contains("saved_value"))
		                {
		                    sb.AddSelectField("saved_value");
		                }

						if (!excludedFieldnames.Contains("buffered_value"))
		                {
		                    sb.AddSelectField("buffered_value");
		                }
					}
	            
	            sql = sb.ToString();
				dao.Debug(msg=>String.Format(logInfoSql,sql));
	
                DataTable table = null;
    		    
        		// The table kind depends on _registerEvents, which the active read methods set
        		// before delegating here. Only an active table is registered for change events.
        		if (_registerEvents == false)
    	        {
	            	table = connection.CreateStaticTable(sb);
				}
				else
				{
	            	table = connection.CreateActiveTable(sb);
				}
				
				dao.Info(msg=>String.Format(logInfoCnt, table.Rows.Count.ToString()));
				
                for (rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
                {
                    DataRow row = table.Rows[rowIndex];
                    // The element is created before the try so the catch still has an object to
                    // flag. A failing row is not dropped: it is added with RecordIsValid set to
                    // false.
                    DaoGcResultStorage element = new DaoGcResultStorage();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        return_array.Add(element);
                    }
                    catch (Exception ex)
                    {
                        element.RecordIsValid = false;
                        // The message records the exception text, the row index and the SQL so the
                        // failing row can be traced.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, rowIndex.ToString(), sql);
                        return_array.Add(element);	                        
                        // This counts the rows that failed conversion. With 10 rows of which 3
                        // fail, the list holds 10 elements, 3 are flagged invalid, and one summary
                        // error is logged after the loop.
                        recordIsValidCounter++;
	                    dao.Warn(msg=>element.RecordIsInvalidInfo);
                    }
                }
                if (recordIsValidCounter > 0)
                {
                    // One summary error is logged for all invalid rows after the loop, in addition
                    // to one warning per row.
                    dao.Error(msg=>String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                
				// The handlers are attached only after every row has been converted. The table is
				// kept so Dispose can detach them.
				if (this._registerEvents == true)
				{
	                table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
	                table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
	            
	                // Register this table to clear it at Dispose
	                _table = table;
                }
            }
            catch (Exception e)
            {
	            // rowIndex is the row the loop had reached when the failure happened. It stays 0
	            // if the failure came before the loop.
	            string error = String.Format(errCommonErrorLoop2, e.Message, rowIndex.ToString(), sql);
				dao.Error(msg=>error);
	            log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            dao.Debug(msg=>logInfoEnd2);
            
            return return_array;
        }

        /// <summary>Method to get one record from Database</summary>
        /// <param name="identifier"> Primary key to identify the correct table entry to read from database</param>
        /// <returns>The one object of a single record matching the primary key</returns>
        public DaoGcResultStorage ReadObject(DaoGcResultStoragePrimaryKey identifier)
        {
            // An empty exclusion list converts every field.
            return ReadObject(identifier, emptyList);
        }

        /// <summary>Method to get one record from Database</summary>
        /// <param name="identifier"> Primary key to identify the correct table entry to read from database</param>
        /// <param name="excludedFieldnames">List of db field names which should be excluded from query</param>
        /// <returns>The one object of a single record matching the primary key</returns>
        public DaoGcResultStorage ReadObject(DaoGcResultStoragePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace dao = OBJECT.CS3Trace(this);
			dao.Debug(msg=>logInfoBeg2);
           
			string sql = string.Empty;
            DaoGcResultStorage return_object = null;
            try
            {
	            SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
	
	            sb.AddKeyBase(identifier);
	    	    if (excludedFieldnames != null && excludedFieldnames.Count > 0)
	    	    {
						if (!excludedFieldnames.Contains("application_id"))
		                {
		                    sb.AddSelectField("application_id");
		                }

						if (!excludedFieldnames.Contains("cycle_runtime"))
		                {
		                    sb.AddSelectField("cycle_runtime");
		                }

						if (!excludedFieldnames.Contains("result_index"))
		                {
		                    sb.AddSelectField("result_index");
		                }

						if (!excludedFieldnames.Contains("channel"))
		                {
		                    sb.AddSelectField("channel");
		                }

						if (!excludedFieldnames.Contains("result_type"))
		                {
		                    sb.AddSelectField("result_type");
		                }

						if (!excludedFieldnames.Contains("stream_id"))
		                {
		                    sb.AddSelectField("stream_id");
		                }

						if (!excludedFieldnames.Contains("method_id"))
		                {
		                    sb.AddSelectField("method_id");
		                }

						if (!excludedFieldnames.Contains("program_id"))
		                {
		                    sb.AddSelectField("program_id");
		                }

						if (!excludedFieldnames.Contains("result_name"))
		                {
		                    sb.AddSelectField("result_name");
		                }

						if (!excludedFieldnames.Contains("value_units"))
		                {
		                    sb.AddSelectField("value_units");
		                }

						if (!excludedFieldnames.Contains("saved_value"))
		                {
		                    sb.AddSelectField("saved_value");
		                }

						if (!excludedFieldnames.Contains("buffered_value"))
		                {
		                    sb.AddSelectField("buffered_value");
		                }
		        	}
    	        sql = sb.ToString();
    		
                DataTable table = null;

        		if (_registerEvents == false)
    	        {
	            	table = connection.CreateStaticTable(sb);
				}
				else
				{
	            	table = connection.CreateActiveTable(sb);
				}
				
				dao.Info(msg=>String.Format(logInfoCnt, table.Rows.Count));
				
                // Exactly one row is required. Zero rows or several rows both end in an exception,
                // and no handlers are attached in that case.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcResultStorage buffer = ConvertRecordToObject(row, excludedFieldnames); 
                    return_object = buffer;
	                
	                // In active mode the table is registered only when the single-row check
	                // passed.
	                if (_registerEvents == true)
	                {
	                    // Register for database update events
	                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
	                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
	                    
	                    // Register this table as representant for Model to clear it at Dispose
	                    _table = table;
	                }
                }
                else
                {
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					dao.Error(msgRetrieveError=>error);
		            log.LogEvent(LoggingSeverity.Error, error);
                    // This exception is caught by the catch below, logged a second time and
                    // wrapped in another DaoGcCommonException.
                    throw new DaoGcCommonException(error);         
                }
            }
            catch(Exception e)
            {
            	string error = String.Format(errCommonError2, e.Message, sql);
				dao.Error(msgRetrieveError=>error);
		        log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);   
            }
            dao.Debug(msg=>logInfoEnd2);
            return return_object;
        }
        
        
        /// <summary>Method to convert a DataRow into ORM object</summary>
        /// <param name="row"> The row of the resultset</param> 
        /// <param name="excludedFieldnames">List of db field names which should be excluded from query</param>
        /// <returns>The record converted to DAO ORM</returns>
        private DaoGcResultStorage ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace dao = OBJECT.CS3Trace(this);
			dao.Debug(msg=>logInfoBeg2);
			// A null exclusion list means that every field is converted.
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}
            DaoGcResultStorage return_object = null;
            
            try
            {
                return_object = new DaoGcResultStorage();
                
				// Excluded fields keep whatever values a new DaoGcResultStorage starts with, so
				// callers cannot tell an excluded field from one read as that value.
				if (!excludedFieldnames.Contains("application_id"))
        		{
	                // The three key fields get explicit fallbacks (0 and DateTime.MinValue). The
	                // remaining fields use the overloads without a fallback.
	                return_object.Application_id = GetInt32FromDbField("application_id", row, 0);
            	}

				if (!excludedFieldnames.Contains("cycle_runtime"))
        		{
	                return_object.Cycle_runtime = GetDateTimeFromDbField("cycle_runtime", row, DateTime.MinValue);
            	}

				if (!excludedFieldnames.Contains("result_index"))
        		{
	                return_object.Result_index = GetInt32FromDbField("result_index", row, 0);
            	}

				if (!excludedFieldnames.Contains("channel"))
        		{
	                return_object.Channel = GetInt32FromDbField("channel", row);
            	}

				if (!excludedFieldnames.Contains("result_type"))
        		{
	                return_object.Result_type = GetInt32FromDbField("result_type", row);
            	}

				if (!excludedFieldnames.Contains("stream_id"))
        		{
	                return_object.Stream_id = GetInt32FromDbField("stream_id", row);
            	}

				if (!excludedFieldnames.Contains("method_id"))
        		{
	                return_object.Method_id = GetInt32FromDbField("method_id", row);
            	}

				if (!excludedFieldnames.Contains("program_id"))
        		{
	                return_object.Program_id = GetInt32FromDbField("program_id", row);
            	}

				if (!excludedFieldnames.Contains("result_name"))
        		{
	                return_object.Result_name = GetStringFromDbField("result_name", row);
            	}

				if (!excludedFieldnames.Contains("value_units"))
        		{
	                return_object.Value_units = GetStringFromDbField("value_units", row);
            	}

				if (!excludedFieldnames.Contains("saved_value"))
        		{
	                return_object.Saved_value = GetDoubleFromDbField("saved_value", row);
            	}

				if (!excludedFieldnames.Contains("buffered_value"))
        		{
	                return_object.Buffered_value = GetDoubleFromDbField("buffered_value", row);
            	}
            }
            catch(Exception e)
            {
				// A single row is converted here without any SQL text, so "n.a." takes the place
				// of the query in the message.
				string error = String.Format(errCommonError2, e.Message, "n.a.");
				dao.Error(msg=>error);
	            log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e); 
            }
            dao.Debug(msg=>logInfoEnd2);
            
            return return_object;            
        }        
        #endregion

        #region Update DB
        /// <summary>Method for update of a DB entry</summary>
        /// <param name="obj"> The Dao Object with updated informations</param>
        /// <returns>true if method was successfull, otherwise false</returns>
        public bool UpdateObject(DaoGcResultStorage obj)
        {
            CS3Trace dao = OBJECT.CS3Trace(this);
			dao.Debug(msg=>logInfoBeg2);
			dao.Debug(input=>obj.ToString());
            bool return_value = false;
			string sql = string.Empty;
            try
            {
                SqlUpdateBuilder query = new SqlUpdateBuilder(dbTable);
                
				// Only fields reported by IsFieldUsed are written. The third argument is true
				// exactly for application_id, cycle_runtime and result_index, the same three
				// fields DeleteObject uses as arguments.
				if (obj.IsFieldUsed("application_id"))
        		{
	                query.AddValueField("application_id", obj.Application_id, true);
            	}

				if (obj.IsFieldUsed("cycle_runtime"))
        		{
	                query.AddValueField("cycle_runtime", obj.Cycle_runtime, true);
            	}

				if (obj.IsFieldUsed("result_index"))
        		{
	                query.AddValueField("result_index", obj.Result_index, true);
            	}

				if (obj.IsFieldUsed("channel"))
        		{
	                query.AddValueField("channel", obj.Channel, false);
            	}

				if (obj.IsFieldUsed("result_type"))
        		{
	                query.AddValueField("result_type", obj.Result_type, false);
            	}

				if (obj.IsFieldUsed("stream_id"))
        		{
	                query.AddValueField("stream_id", obj.Stream_id, false);
            	}

				if (obj.IsFieldUsed("method_id"))
        		{
	                query.AddValueField("method_id", obj.Method_id, false);
            	}

				if (obj.IsFieldUsed("program_id"))
        		{
	                query.AddValueField("program_id", obj.Program_id, false);
            	}

				if (obj.IsFieldUsed("result_name"))
        		{
	                query.AddValueField("result_name", obj.Result_name, false);
            	}

				if (obj.IsFieldUsed("value_units"))
        		{
	                query.AddValueField("value_units", obj.Value_units, false);
            	}

				if (obj.IsFieldUsed("saved_value"))
        		{
	                query.AddValueField("saved_value", obj.Saved_value, false);
            	}

				if (obj.IsFieldUsed("buffered_value"))
        		{
	                query.AddValueField("buffered_value", obj.Buffered_value, false);
            	}

				sql = query.ToString();
				dao.Debug(msg=>String.Format(logInfoSql, sql));

                this.connection.ExecuteNonQuery(query);            

                // Every failure is rethrown as DaoGcCommonException, so a value that is returned
                // is always true.
                return_value = true;
            }
            catch (Exception e)
            {
                return_value = false;                
                string error = String.Format(errCommonError2, e.Message, sql);
				dao.Error(msgRetrieveError=>error);
		        log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);   
            }
            dao.Debug(msg=>logInfoEnd2);
            
            return return_value;
        }
		#endregion

        #region Insert new data in DB
        /// <summary>Method to insert a new record into DB</summary>
        /// <param name="obj"> The object to add</param>
        /// <returns>true if method was successfull, otherwise false</returns>
        public bool InsertObject(DaoGcResultStorage obj)
        {
            CS3Trace dao = OBJECT.CS3Trace(this);
			dao.Debug(msg=>logInfoBeg2);
			dao.Debug(input=>obj.ToString());
        	bool return_value = false;
			string sql = string.Empty;
            try
            {
                SqlInsertBuilder query = new SqlInsertBuilder(dbTable);
                
				// Only fields marked by IsFieldUsed go into the insert. Unmarked columns get
				// whatever the database supplies for them.
				if (obj.IsFieldUsed("application_id"))
        		{
	                query.AddValueField("application_id", obj.Application_id);
            	}

				if (obj.IsFieldUsed("cycle_runtime"))
        		{
	                query.AddValueField("cycle_runtime", obj.Cycle_runtime);
            	}

				if (obj.IsFieldUsed("result_index"))
        		{
	                query.AddValueField("result_index", obj.Result_index);
            	}

				if (obj.IsFieldUsed("channel"))
        		{
	                query.AddValueField("channel", obj.Channel);
            	}

				if (obj.IsFieldUsed("result_type"))
        		{
	                query.AddValueField("result_type", obj.Result_type);
            	}

				if (obj.IsFieldUsed("stream_id"))
        		{
	                query.AddValueField("stream_id", obj.Stream_id);
            	}

				if (obj.IsFieldUsed("method_id"))
        		{
	                query.AddValueField("method_id", obj.Method_id);
            	}

				if (obj.IsFieldUsed("program_id"))
        		{
	                query.AddValueField("program_id", obj.Program_id);
            	}

				if (obj.IsFieldUsed("result_name"))
        		{
	                query.AddValueField("result_name", obj.Result_name);
            	}

				if (obj.IsFieldUsed("value_units"))
        		{
	                query.AddValueField("value_units", obj.Value_units);
            	}

				if (obj.IsFieldUsed("saved_value"))
        		{
	                query.AddValueField("saved_value", obj.Saved_value);
            	}

				if (obj.IsFieldUsed("buffered_value"))
        		{
	                query.AddValueField("buffered_value", obj.Buffered_value);
            	}

				sql = query.ToString();
				dao.Debug(msg=>String.Format(logInfoSql, sql));

                // Any failure is rethrown, so a value that is returned is always true.
                this.connection.ExecuteNonQuery(query);
                return_value = true;
            }
            catch (Exception e)
            {
                return_value = false;
                string error = String.Format(errCommonError2, e.Message, sql);
				dao.Error(msgRetrieveError=>error);
		        log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            dao.Debug(msg=>logInfoEnd2);
                
            return return_value;
        }
        #endregion         

        #region Delete DB entry
        /// <summary>Method for deleting of a DB entry</summary>
        /// <param name="obj"> The Dao Object which shoud be deleted</param>
        /// <returns>true if method was successfull, otherwise false</returns>
        public bool DeleteObject(DaoGcResultStorage obj)
        {
            CS3Trace dao = OBJECT.CS3Trace(this);
			dao.Debug(msg=>logInfoBeg2);
			dao.Debug(input=>obj.ToString());
			bool return_value = false;
			string sql = "";
            try
            {
                SqlDeleteBuilder query = new SqlDeleteBuilder(dbTable);
                
                // Rows are matched on the three key fields only. The other properties of obj do
                // not affect which rows are deleted.
                query.AddValueArgument("application_id", obj.Application_id);
                query.AddValueArgument("cycle_runtime", obj.Cycle_runtime);
                query.AddValueArgument("result_index", obj.Result_index);

				sql = query.ToString();
				dao.Debug(msg=>String.Format(logInfoSql, sql));

               // Any failure is rethrown, so a value that is returned is always true.
               this.connection.ExecuteNonQuery(query);           
               return_value = true;
            }
            catch (Exception e)
            {
                return_value = false;
                string error = String.Format(errCommonError2, e.Message, sql);
				dao.Error(msgRetrieveError=>error);
		        log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);  
            }
            dao.Debug(msg=>logInfoEnd2); 
            
            return return_value;
        }
		#endregion

        #region Create Dao entry
        /// <summary>Method to create an Dao Object</summary>
        /// <returns>The DaoGcResultStorage object initalized with default values</returns>
        public DaoGcResultStorage CreateObject()
        {
            // No database access takes place here. The caller sets values on the returned object
            // and then passes it to InsertObject or UpdateObject.
            return new DaoGcResultStorage();
        }
        #endregion    
        
        #region Events implementation        
        #region Interface methods for Model
        /// <summary>Method to get one record from Database and register this record for event driven notifications</summary>
        /// <param name="identifier"> Primary key to identify the correct table entry to read from database</param>
        /// <returns>The one object of a single record from the database and according events setup</returns>
        public DaoGcResultStorage ReadActiveObject(DaoGcResultStoragePrimaryKey identifier)
        {
            // An empty exclusion list converts every field.
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>Method to get one record from Database and register this record for event driven notifications</summary>
        /// <param name="identifier"> Primary key to identify the correct table entry to read from database</param>
        /// <param name="excludedFieldnames">List of db field names which should be excluded from query</param>
        /// <returns>The one object of a single record from the database and according events setup</returns>
        public DaoGcResultStorage ReadActiveObject(DaoGcResultStoragePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One accessor allows one active query. The flag is set before the read and is not
            // cleared here, so a second active call throws even if the first read failed.
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // While this flag is set, the plain QueryList and ReadObject calls on this accessor
            // also build active tables and attach the row handlers.
            _registerEvents = true;
            // These exclusions are kept so the row handlers convert changed rows the same way the
            // initial read did. A null list is accepted because ConvertRecordToObject treats null
            // as empty.
            this._excludedFieldnames = excludedFieldnames;

            return this.ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>Method to get multiple records from Database and register these records for event driven notifications</summary>
        /// <param name="identifier"> Primary key to identify the correct table entry to read from database</param>
        /// <returns>All objects which matching the primary key from the database and according events setup</returns>
        public IList<DaoGcResultStorage> QueryActiveList(DaoGcResultStoragePrimaryKey identifier)
        {
            // An empty exclusion list converts every field.
            return QueryActiveList(identifier, emptyList);
        }
            
        /// <summary>Method to get multiple records from Database and register these records for event driven notifications</summary>
        /// <param name="identifier"> Primary key to identify the correct table entry to read from database</param>
        /// <param name="excludedFieldnames">List of db field names which should be excluded from query</param> 
        /// <returns>All objects which matching the primary key from the database and according events setup</returns>
        public IList<DaoGcResultStorage> QueryActiveList(DaoGcResultStoragePrimaryKey identifier, IList<string> excludedFieldnames)
        { 
            // Same single-active-query rule as ReadActiveObject. The flag stays set if the query
            // below throws.
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
			this._registerEvents = true;
			this._excludedFieldnames = excludedFieldnames;
            return this.QueryList(identifier, excludedFieldnames);
        }
        #endregion
        
        #region Active query methods for DB event notification
        /// <summary>Method to handle DataRowChangedEvents</summary>
        /// <param name="sender">The sender</param> 
        /// <param name="e">Event arguments</param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow localRow = e.Row;
            // Only Modified and Added rows are reported. Other states, such as Unchanged after
            // AcceptChanges, raise no notification.
            if ((localRow != null) && (localRow.RowState == System.Data.DataRowState.Modified))
            {
                // Get external record informations
                DaoGcResultStorage newElement = ConvertRecordToObject(localRow, _excludedFieldnames);
                
                // With no subscribers the converted row is discarded.
                if (DaoUpdateEvent != null)
				{
                    DaoUpdateEvent(this,new GenericEventArgs<DaoGcResultStorage>(newElement, ActiveDataNotificationType.Update)); 
                }
            }
            else if ((localRow != null) && localRow.RowState == System.Data.DataRowState.Added)
            {
                DaoGcResultStorage newElement = ConvertRecordToObject(localRow, _excludedFieldnames);
                
                if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this,new GenericEventArgs<DaoGcResultStorage>(newElement, ActiveDataNotificationType.Insert)); 
                }
            }
        }

        /// <summary>Method to handle db update events</summary>
        /// <param name="sender">The sender</param> 
        /// <param name="e">Event arguments</param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow localRow = e.Row;
            // RowDeleted fires after the row is already in the Deleted state, when its current
            // values can no longer be read. Only the original version is readable, so the key is
            // taken from there rather than through ConvertRecordToObject.
            if ((localRow != null) && (localRow.RowState == DataRowState.Deleted))
            {
                // Get external record informations
                DaoGcResultStorage newElement = mapOriginalPrimaryKeyToDao(localRow);
                
                // With no subscribers the key of the deleted row is discarded.
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this,new GenericEventArgs<DaoGcResultStorage>(newElement, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>Method to convert a deleted DataRow into ORM primary key object</summary>
        /// <param name="row"> The row of the resultset</param> 
        /// <returns>The deleted record converted to DAO.</returns>
        private static DaoGcResultStorage mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only the three key fields are filled in, so a DeleteFromExternal listener gets the
            // key of the removed record and nothing else.
            return new DaoGcResultStorage{
				Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
				Cycle_runtime = DataConversionHelper.GetDateTimeFromOriginalDbField("cycle_runtime", row),
				Result_index = DataConversionHelper.GetInt32FromOriginalDbField("result_index", row)};
        }
        #endregion  			
		#endregion

        #region Dispose
        /// <summary>Unregisters the event handlers and releases the registered table</summary>
        public override void Dispose()
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method. Setting _table to null makes a second Dispose call do nothing.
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
