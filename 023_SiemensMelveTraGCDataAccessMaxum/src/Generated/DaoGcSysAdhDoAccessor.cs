using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated{
	/// <summary>
	/// Data access for the sys_adh_do table. One instance runs at most one active query. The active
	/// table it creates stays registered with the connection until Dispose.
	/// </summary>
	internal class DaoGcSysAdhDoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAdhDo, DaoGcSysAdhDoPrimaryKey>{

		#region Constants
	    /// <summary>
	    /// Database table every statement in this accessor targets.
	    /// </summary>
	    private const string dbTable = "sys_adh_do";
		
	    #endregion
		
		#region Attributes
		
		/// <summary>
        /// empty list of excluded field names
        /// </summary>
	    private static List<string> emptyList = new List<string>();
		/// <summary>
        /// logging instance
        /// </summary>
	    private Logging log = Logging.GetInstance();
		/// <summary>
        /// cached table for active access
        /// </summary>
	    private DataTable _table;
        /// <summary>
        /// cached connection for active access
        /// </summary>
	    private RtrdbConnection _con;
        /// <summary>
        /// flag indicating whether events are registered
        /// </summary>
	    private bool _registerEvents = false;
        /// <summary>
        /// primary key query is only allowed on active table
        /// </summary>
	    private IList<string> _excludedFieldnames = emptyList;
	    #endregion
	    
	    #region Methods
		
		/// <summary>
		/// Queries a list of Objects defined by a complete or partial primary key. If a partial
		/// primary key is passed in, the returned list of Objects will contain all Objects with an
		/// identical partial primary key
		/// </summary>
		/// <remarks>
		/// 
		///     Event behaviour: There is no automatic cleanup by this accessor Dispose called
		///                      by BLL. Listener management is not performed by BLL. Instead,
		///                      access is destroyed and must be recreated in order to call this
		///                      method a second time.
		///                      The return access must be freed manually.
        ///
		///     The function allows to register one Table Listener simultaneously. If a second
		///     Listener wants to register to this active accessor too, recreation/new connection
		///     must be initiated or it will fail with exception.
		///     
		///     Wild cards ? and * are supported and will be automatically converted to the
		///     DBMS specific wildcard.
		///     
		///     To stop an active listener, dispose the accessor. Since Maxum 3.11 accessor
		///     dispose automatically removes all registered event listeners. User SW does not 
		///     need to remove them by calling RemoveListener(), but it is still supported.
		/// </remarks>
		/// <param name="identifier">
		/// The primary key as provided by <see cref="T:PrimaryKey"/>
		/// </param>
		/// <param name="excludedFieldnames">
		/// The data base column names as list which should be excluded from the provided table view
		/// </param>
		/// <returns>
        /// List of complete objects
        /// </returns>
		public IList<DaoGcSysAdhDo> QueryList(DaoGcSysAdhDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// The trace messages are lambdas and are evaluated only when that trace level is
			// enabled.
			var debug = this.CS3Trace();
			debug.Debug(msg => this.logInfoBeg2);
		
			IList<DaoGcSysAdhDo> retList = new List<DaoGcSysAdhDo>();
			int i = 0;
		    int recordCounter = 0;
			var sql = string.Empty;
			
			try 	
		    {
				SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
				sqlSelect.AddKeyBase(identifier);
				
				// With a null or empty exclusion list no select field is added at all, and the
				// column list is left to SqlSelectBuilder. Otherwise every column not excluded is
				// named explicitly, in a fixed order.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
					
					if (!excludedFieldnames.Contains("hrdwr_id")) {
						sqlSelect.AddSelectField("hrdwr_id");
					}
					if (!excludedFieldnames.Contains("adhref")) {
						sqlSelect.AddSelectField("adhref");
					}
					if (!excludedFieldnames.Contains("status")) {
						sqlSelect.AddSelectField("status");
					}
					if (!excludedFieldnames.Contains("exclusive")) {
						sqlSelect.AddSelectField("exclusive");
					}
					if (!excludedFieldnames.Contains("type")) {
						sqlSelect.AddSelectField("type");
					}
					if (!excludedFieldnames.Contains("chanformat")) {
						sqlSelect.AddSelectField("chanformat");
					}
					if (!excludedFieldnames.Contains("value")) {
						sqlSelect.AddSelectField("value");
					}
					if (!excludedFieldnames.Contains("pulse_duration")) {
						sqlSelect.AddSelectField("pulse_duration");
					}
					if (!excludedFieldnames.Contains("pulse_polarity_neg")) {
						sqlSelect.AddSelectField("pulse_polarity_neg");
					}
					if (!excludedFieldnames.Contains("dotimerref")) {
						sqlSelect.AddSelectField("dotimerref");
					}
					if (!excludedFieldnames.Contains("use_failsafe")) {
						sqlSelect.AddSelectField("use_failsafe");
					}
					if (!excludedFieldnames.Contains("failsafe_value")) {
						sqlSelect.AddSelectField("failsafe_value");
					}
					if (!excludedFieldnames.Contains("scanrate")) {
						sqlSelect.AddSelectField("scanrate");
					}
					if (!excludedFieldnames.Contains("unit")) {
						sqlSelect.AddSelectField("unit");
					}
					if (!excludedFieldnames.Contains("loop")) {
						sqlSelect.AddSelectField("loop");
					}
					if (!excludedFieldnames.Contains("slot")) {
						sqlSelect.AddSelectField("slot");
					}
					if (!excludedFieldnames.Contains("channel")) {
						sqlSelect.AddSelectField("channel");
					}
				}
				
				sql = sqlSelect.ToString();
				debug.Debug(msg => string.Format(this.logInfoSql, sql));
				
				DataTable tmpTable = null;
				// _registerEvents is set only by ReadActiveObject and QueryActiveList before they
				// delegate here. Plain QueryList and ReadObject calls therefore get a static
				// snapshot, while the active paths get a table the connection keeps feeding with
				// row events.
				if (!_registerEvents) {
					tmpTable = connection.CreateStaticTable(sqlSelect);
				} else {
					tmpTable = connection.CreateActiveTable(sqlSelect);
				}
				
				debug.Info(msg => string.Format(this.logInfoCnt, tmpTable.Rows.Count.ToString()));			 

				recordCounter = 0;
		
				//add records found to result list
				for (i = 0; i < tmpTable.Rows.Count; i++)
				{
					DataRow row = tmpTable.Rows[i];
					
		
					var element = new DaoGcSysAdhDo();
					
					// A row that fails to convert does not abort the query. The fresh empty
					// element created above is added with RecordIsValid false, so the list always
					// has one entry per row. For example, 10 rows with 2 failures give 10 entries,
					// recordCounter 2 and one summary error log.
					try
					{
						element = ConvertRecordToObject(row, excludedFieldnames);
						retList.Add(element);
					}
					catch (Exception ex)
				 	{
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = string.Format(this.errCommonErrorLoop2, ex.Message, i.ToString(), sql);
						retList.Add(element);
						recordCounter++;
						debug.Warn(msg => element.RecordIsInvalidInfo);
					}
				}
				if (recordCounter > 0)
				{
					debug.Error(msg => string.Format(this.errCommonError2, string.Format(" '{0}' records found invalid", recordCounter.ToString()), sql));
				}
				
				// The handlers are hooked only after the conversion loop, so only later changes to
				// the table reach DaoUpdateEvent. _table and _con are kept so Dispose can unhook
				// the handlers and hand the table back to the connection.
				if (_registerEvents) {
					tmpTable.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					tmpTable.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					
					_table = tmpTable;
					_con = connection; 
				}
			} 
		    catch (Exception ex){
				// i is the row index reached when the failure happened. It stays 0 if the failure
				// came before the loop started.
				var error = string.Format(this.errCommonErrorLoop2, ex.Message, i.ToString(), sql);
				debug.Error(msg => error);
				log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			
			debug.Debug(msg => this.logInfoEnd2);
			return retList;
		}
		
		/// <summary>
		/// Reads exactly one Object defined by a primary key.
		/// If no Object with given key was found then exception is thrown!
		/// </summary>
		/// <param name="identifier">
		/// The primary key as provided by <see cref="T:PrimaryKey"/>
		/// </param>
		/// <param name="excludedFieldnames">
		/// The data base column names as list which should be excluded from the provided table view
		/// </param>
		/// <returns>
		/// One complete Object with given Primary Key
		/// </returns>
		public DaoGcSysAdhDo ReadObject(DaoGcSysAdhDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			var debug = this.CS3Trace();
			debug.Debug(msg => this.logInfoBeg2);
		
			var sql = string.Empty;
			DaoGcSysAdhDo retElement = null;
			
			try 	
		    {
				SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
				sqlSelect.AddKeyBase(identifier);
				
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
					
					if (!excludedFieldnames.Contains("hrdwr_id")) {
						sqlSelect.AddSelectField("hrdwr_id");
					}
					if (!excludedFieldnames.Contains("adhref")) {
						sqlSelect.AddSelectField("adhref");
					}
					if (!excludedFieldnames.Contains("status")) {
						sqlSelect.AddSelectField("status");
					}
					if (!excludedFieldnames.Contains("exclusive")) {
						sqlSelect.AddSelectField("exclusive");
					}
					if (!excludedFieldnames.Contains("type")) {
						sqlSelect.AddSelectField("type");
					}
					if (!excludedFieldnames.Contains("chanformat")) {
						sqlSelect.AddSelectField("chanformat");
					}
					if (!excludedFieldnames.Contains("value")) {
						sqlSelect.AddSelectField("value");
					}
					if (!excludedFieldnames.Contains("pulse_duration")) {
						sqlSelect.AddSelectField("pulse_duration");
					}
					if (!excludedFieldnames.Contains("pulse_polarity_neg")) {
						sqlSelect.AddSelectField("pulse_polarity_neg");
					}
					if (!excludedFieldnames.Contains("dotimerref")) {
						sqlSelect.AddSelectField("dotimerref");
					}
					if (!excludedFieldnames.Contains("use_failsafe")) {
						sqlSelect.AddSelectField("use_failsafe");
					}
					if (!excludedFieldnames.Contains("failsafe_value")) {
						sqlSelect.AddSelectField("failsafe_value");
					}
					if (!excludedFieldnames.Contains("scanrate")) {
						sqlSelect.AddSelectField("scanrate");
					}
					if (!excludedFieldnames.Contains("unit")) {
						sqlSelect.AddSelectField("unit");
					}
					if (!excludedFieldnames.Contains("loop")) {
						sqlSelect.AddSelectField("loop");
					}
					if (!excludedFieldnames.Contains("slot")) {
						sqlSelect.AddSelectField("slot");
					}
					if (!excludedFieldnames.Contains("channel")) {
						sqlSelect.AddSelectField("channel");
					}
				}
				
				sql = sqlSelect.ToString();
				DataTable tmpTable = null;
				if (!_registerEvents) {
					tmpTable = connection.CreateStaticTable(sqlSelect);
				} else {
					tmpTable = connection.CreateActiveTable(sqlSelect);
				}
				
				debug.Info(msg => string.Format(this.logInfoCnt, tmpTable.Rows.Count));			
					
				// Exactly one row must match. Zero or several matches throw. That exception is
				// caught by the outer catch below and wrapped in a second DaoGcCommonException.
				if (tmpTable.Rows.Count == 1)
				{
					DataRow row = tmpTable.Rows[0];
		
					retElement = ConvertRecordToObject(row, excludedFieldnames);
					
					// On the active path, events are hooked only when exactly one row matched.
					// Otherwise the table is neither watched nor stored for Dispose.
					if (_registerEvents) {
						tmpTable.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						tmpTable.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						
						_table = tmpTable;
						_con = connection; 
					}
				}
				else
				{
					var error = string.Format(this.errNoUnicRecord2, tmpTable.Rows.Count.ToString());
					debug.Error(msgRetrieveError => error);
					
					log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			} 
		    catch (Exception ex){
				var error = string.Format(this.errCommonError2, ex.Message, sql);
				debug.Error(msgRetrieveError => error);
				log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			debug.Debug(msg => this.logInfoEnd2);
			return retElement;
		}
		
		/// <summary>
		/// Converts a row to the corresponding object
		/// </summary>
		/// <param name="row">
		/// The data row
		/// </param>
		/// <param name="excludedFieldnames">
		/// The field names to exclude DB column names as list.
		/// </param>
		/// <returns>
		/// A complete Object
		/// </returns>
		private DaoGcSysAdhDo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			var debug = this.CS3Trace();
			debug.Debug(msg => this.logInfoBeg2);
		
			// A null list is treated as empty, so every column is converted. This also covers
			// _excludedFieldnames when an active query was started with null.
			if (excludedFieldnames == null)	{
				excludedFieldnames = emptyList;
			}
			
			DaoGcSysAdhDo retObject = null;
			try 	
		    {
				retObject = new DaoGcSysAdhDo();
				if (!excludedFieldnames.Contains("hrdwr_id")) {
					// hrdwr_id is the only string column and the one DeleteObject and the delete
					// notification use to identify a row.
					retObject.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
				}
				if (!excludedFieldnames.Contains("adhref")) {
					retObject.Adhref = GetInt32FromDbField("adhref", row);
				}
				if (!excludedFieldnames.Contains("status")) {
					retObject.Status = GetInt32FromDbField("status", row);
				}
				if (!excludedFieldnames.Contains("exclusive")) {
					retObject.Exclusive = GetBooleanFromDbField("exclusive", row);
				}
				if (!excludedFieldnames.Contains("type")) {
					retObject.Type = GetInt32FromDbField("type", row);
				}
				if (!excludedFieldnames.Contains("chanformat")) {
					retObject.Chanformat = GetInt32FromDbField("chanformat", row);
				}
				if (!excludedFieldnames.Contains("value")) {
					retObject.Value = GetBooleanFromDbField("value", row);
				}
				if (!excludedFieldnames.Contains("pulse_duration")) {
					retObject.Pulse_duration = GetInt32FromDbField("pulse_duration", row);
				}
				if (!excludedFieldnames.Contains("pulse_polarity_neg")) {
					retObject.Pulse_polarity_neg = GetInt32FromDbField("pulse_polarity_neg", row);
				}
				if (!excludedFieldnames.Contains("dotimerref")) {
					retObject.Dotimerref = GetInt32FromDbField("dotimerref", row);
				}
				if (!excludedFieldnames.Contains("use_failsafe")) {
					retObject.Use_failsafe = GetBooleanFromDbField("use_failsafe", row);
				}
				if (!excludedFieldnames.Contains("failsafe_value")) {
					retObject.Failsafe_value = GetBooleanFromDbField("failsafe_value", row);
				}
				if (!excludedFieldnames.Contains("scanrate")) {
					retObject.Scanrate = GetInt32FromDbField("scanrate", row);
				}
				if (!excludedFieldnames.Contains("unit")) {
					retObject.Unit = GetInt32FromDbField("unit", row);
				}
				if (!excludedFieldnames.Contains("loop")) {
					retObject.Loop = GetInt32FromDbField("loop", row);
				}
				if (!excludedFieldnames.Contains("slot")) {
					retObject.Slot = GetInt32FromDbField("slot", row);
				}
				if (!excludedFieldnames.Contains("channel")) {
					retObject.Channel = GetInt32FromDbField("channel", row);
				}
			} 
		    catch (Exception ex){
				// No SQL exists at this level, so "n.a." fills the SQL slot of the shared error
				// format.
				var error = string.Format(this.errCommonError2, ex.Message, "n.a.");
				debug.Error(msg => error);
				log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			debug.Debug(msg => this.logInfoEnd2);
			return retObject;
		}
		
		/// <summary>
		/// Update an object in the data base using the primary key.
		/// Updates all fields expect for the blob field (if any).
		/// </summary>
		/// <param name="obj">
		/// The object to be updated.
		/// </param>
		/// <returns>
		/// 'True' if update operation was successfull, 
		/// 'False' if there as an error
		/// </returns>
		public bool UpdateObject(DaoGcSysAdhDo obj)
		{
		   	var debug = this.CS3Trace();
			
			debug.Debug(msg => this.logInfoBeg2);
			debug.Debug(input => obj.ToString());
			
			bool retVal = false;
			string sql = string.Empty;
			
			try
			{
				SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);
				// Only fields the object reports as used are written, so fields it does not report
				// keep their stored values. hrdwr_id is the only field passed with true as the
				// third argument.
				if (obj.IsFieldUsed("hrdwr_id")) {
					sqlUpdate.AddValueField("hrdwr_id", obj.Hrdwr_id, true );
				}
				if (obj.IsFieldUsed("adhref")) {
					sqlUpdate.AddValueField("adhref", obj.Adhref, false );
				}
				if (obj.IsFieldUsed("status")) {
					sqlUpdate.AddValueField("status", obj.Status, false );
				}
				if (obj.IsFieldUsed("exclusive")) {
					sqlUpdate.AddValueField("exclusive", obj.Exclusive, false );
				}
				if (obj.IsFieldUsed("type")) {
					sqlUpdate.AddValueField("type", obj.Type, false );
				}
				if (obj.IsFieldUsed("chanformat")) {
					sqlUpdate.AddValueField("chanformat", obj.Chanformat, false );
				}
				if (obj.IsFieldUsed("value")) {
					sqlUpdate.AddValueField("value", obj.Value, false );
				}
				if (obj.IsFieldUsed("pulse_duration")) {
					sqlUpdate.AddValueField("pulse_duration", obj.Pulse_duration, false );
				}
				if (obj.IsFieldUsed("pulse_polarity_neg")) {
					sqlUpdate.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg, false );
				}
				if (obj.IsFieldUsed("dotimerref")) {
					sqlUpdate.AddValueField("dotimerref", obj.Dotimerref, false );
				}
				if (obj.IsFieldUsed("use_failsafe")) {
					sqlUpdate.AddValueField("use_failsafe", obj.Use_failsafe, false );
				}
				if (obj.IsFieldUsed("failsafe_value")) {
					sqlUpdate.AddValueField("failsafe_value", obj.Failsafe_value, false );
				}
				if (obj.IsFieldUsed("scanrate")) {
					sqlUpdate.AddValueField("scanrate", obj.Scanrate, false );
				}
				if (obj.IsFieldUsed("unit")) {
					sqlUpdate.AddValueField("unit", obj.Unit, false );
				}
				if (obj.IsFieldUsed("loop")) {
					sqlUpdate.AddValueField("loop", obj.Loop, false );
				}
				if (obj.IsFieldUsed("slot")) {
					sqlUpdate.AddValueField("slot", obj.Slot, false );
				}
				if (obj.IsFieldUsed("channel")) {
					sqlUpdate.AddValueField("channel", obj.Channel, false );
				}
	
				sql = sqlUpdate.ToString();
		
				debug.Debug(msg => string.Format(this.logInfoSql, sql));
				
				connection.ExecuteNonQuery(sqlUpdate);
				
				// retVal becomes false only inside the catch, which always rethrows. A normal
				// return is therefore always true, and callers see failures as
				// DaoGcCommonException.
				retVal = true;
			}
			catch (Exception ex)
			{
				retVal = false;
				var error = string.Format(this.errCommonError2, ex.Message, sql);
				debug.Error(msgRetrieveError => error);
				log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			
			debug.Debug(msg => this.logInfoEnd2);
			
			return retVal;
		}
		
		/// <summary>
		/// Insert an object into the data base.
		/// Ignores all fields expect for the blob field (if any).
		/// </summary>
		/// <param name="obj">
		/// The object to be inserted.
		/// </param>
		/// <returns>
		/// 'True' if insert operation was successfull, 
		/// 'False' if there as an error
		/// </returns>
		public bool InsertObject(DaoGcSysAdhDo obj)
		{
		   	var debug = this.CS3Trace();
			
			debug.Debug(msg => this.logInfoBeg2);
			debug.Debug(input => obj.ToString());
			
			bool retVal = false;
			string sql = string.Empty;
			
			try
			{
				SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);

				// As in UpdateObject, only used fields are placed in the INSERT. Any other column
				// gets whatever the database supplies for it.
				if (obj.IsFieldUsed("hrdwr_id")) {
					sqlInsert.AddValueField("hrdwr_id", obj.Hrdwr_id );
				}
				if (obj.IsFieldUsed("adhref")) {
					sqlInsert.AddValueField("adhref", obj.Adhref );
				}
				if (obj.IsFieldUsed("status")) {
					sqlInsert.AddValueField("status", obj.Status );
				}
				if (obj.IsFieldUsed("exclusive")) {
					sqlInsert.AddValueField("exclusive", obj.Exclusive );
				}
				if (obj.IsFieldUsed("type")) {
					sqlInsert.AddValueField("type", obj.Type );
				}
				if (obj.IsFieldUsed("chanformat")) {
					sqlInsert.AddValueField("chanformat", obj.Chanformat );
				}
				if (obj.IsFieldUsed("value")) {
					sqlInsert.AddValueField("value", obj.Value );
				}
				if (obj.IsFieldUsed("pulse_duration")) {
					sqlInsert.AddValueField("pulse_duration", obj.Pulse_duration );
				}
				if (obj.IsFieldUsed("pulse_polarity_neg")) {
					sqlInsert.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg );
				}
				if (obj.IsFieldUsed("dotimerref")) {
					sqlInsert.AddValueField("dotimerref", obj.Dotimerref );
				}
				if (obj.IsFieldUsed("use_failsafe")) {
					sqlInsert.AddValueField("use_failsafe", obj.Use_failsafe );
				}
				if (obj.IsFieldUsed("failsafe_value")) {
					sqlInsert.AddValueField("failsafe_value", obj.Failsafe_value );
				}
				if (obj.IsFieldUsed("scanrate")) {
					sqlInsert.AddValueField("scanrate", obj.Scanrate );
				}
				if (obj.IsFieldUsed("unit")) {
					sqlInsert.AddValueField("unit", obj.Unit );
				}
				if (obj.IsFieldUsed("loop")) {
					sqlInsert.AddValueField("loop", obj.Loop );
				}
				if (obj.IsFieldUsed("slot")) {
					sqlInsert.AddValueField("slot", obj.Slot );
				}
				if (obj.IsFieldUsed("channel")) {
					sqlInsert.AddValueField("channel", obj.Channel );
				}
	
				sql = sqlInsert.ToString();
				debug.Debug(msg => string.Format(this.logInfoSql, sql));
				
				connection.ExecuteNonQuery(sqlInsert);
				retVal = true;
			}
			catch (Exception ex)
			{
				retVal = false;
				var error = string.Format(this.errCommonError2, ex.Message, sql);
				debug.Error(msgRetrieveError => error);
				log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			
			debug.Debug(msg => this.logInfoEnd2);
			
			return retVal;
		}
		
		/// <summary>
		/// Delete an object in the data base using the primary key.
		/// </summary>
		/// <param name="obj">
		/// The object to be deleted.
		/// </param>
		/// <returns>
		/// 'True' if delete operation was successfull, 
		/// 'False' if there as an error
		/// </returns>
		public bool DeleteObject(DaoGcSysAdhDo obj)
		{
		   	var debug = this.CS3Trace();
			
			debug.Debug(msg => this.logInfoBeg2);
			debug.Debug(input => obj.ToString());
		
			bool retVal = false;
			string sql = "";
			
			try
			{
				SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable); 
				// The row is matched on hrdwr_id alone. All other values in obj are ignored.
				sqlDelete.AddValueArgument("hrdwr_id", obj.Hrdwr_id );
	
				sql = sqlDelete.ToString();
				
				debug.Debug(msg => string.Format(this.logInfoSql, sql));
				
				connection.ExecuteNonQuery(sqlDelete);
				
				retVal = true;
			}
			catch (Exception ex)
			{
				retVal = false;
				var error = string.Format(this.errCommonError2, ex.Message, sql);
				debug.Error(msgRetrieveError => error);
				log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			debug.Debug(msg => this.logInfoEnd2);
			
			return retVal;
		}
		
		/// <summary>
		/// Create (new) instance of the object.
		/// After this operation the object has not id.
		/// </summary>
		/// <returns>
		/// A new instance of the object.
		/// </returns>
		public DaoGcSysAdhDo CreateObject()
		{
			return new DaoGcSysAdhDo();
		}
		
		
		/// <summary>
		/// The event that notifies the BLL to read the affected row again
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSysAdhDo>> DaoUpdateEvent;

		/// <summary>
		/// Registers callback methods to Required Notifications when a row is changed or an Object is updated and reads only one Object
		/// </summary>
		/// <param name="identifier">
		/// The primary key as provided by <see cref="T:PrimaryKey"/>
		/// </param>
		/// <param name="excludedFieldnames">
		/// The data base column names as list which should be excluded from the provided table view
		/// </param>
		///<returns>
		/// An object as <see cref="T:DaoGcSysAdhDo"/>
		///</returns>
		public DaoGcSysAdhDo ReadActiveObject(DaoGcSysAdhDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// One accessor supports one active query. No shown code resets this flag, Dispose
			// included, so a second active call on the same instance always throws. Use a new
			// accessor instead.
			if (this._registerEvents) {
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			// Kept for the row event handlers, which convert changed rows with the same exclusions
			// as the initial read.
			_excludedFieldnames = excludedFieldnames;
			
			return ReadObject(identifier, excludedFieldnames);
		}
		
		/// <summary>
		/// Registers callback methods to Required Notifications when a row is changed or a List of Objects is updated
		/// </summary>
		///
		/// <remarks>
		/// 
		///     Event behaviour: There is no automatic cleanup by this accessor Dispose called
		///                      by BLL. Listener management is not performed by BLL. Instead,
		///                      access is destroyed and must be recreated in order to call this
		///                      method a second time.
		///                      The return access must be freed manually.
        ///
		///     The function allows to register one Table Listener simultaneously. If a second
		///     Listener wants to register to this active accessor too, recreation/new connection
		///     must be initiated or it will fail with exception.
		///     
		///     Wild cards ? and * are supported and will be automatically converted to the
		///     DBMS specific wildcard.
		///     
		///     To stop an active listener, dispose the accessor. Since Maxum 3.11 accessor
		///     dispose automatically removes all registered event listeners. User SW does not 
		///     need to remove them by calling RemoveListener(), but it is still supported.
		/// </remarks>
		/// <param name="identifier">
		/// The primary key as provided by <see cref="T:PrimaryKey"/>
		/// </param>
		/// <param name="excludedFieldnames">
		/// The data base column names as list which should be excluded from the provided table view
		/// </param>
        /// <returns>List of objects as <see cref="T:DaoGcSysAdhDo"/>.
        /// </returns>
		public IList<DaoGcSysAdhDo> QueryActiveList(DaoGcSysAdhDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (this._registerEvents) {
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
			
			return QueryList(identifier, excludedFieldnames);
		}
		
		/// <summary>
		/// An empty exclusion list means every column is read.
		/// </summary>
		public IList<DaoGcSysAdhDo> QueryActiveList(DaoGcSysAdhDoPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}
		
		/// <summary>
		/// An empty exclusion list means every column is read.
		/// </summary>
		public DaoGcSysAdhDo ReadActiveObject(DaoGcSysAdhDoPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}
		
		/// <summary>
		/// An empty exclusion list means every column is read.
		/// </summary>
		public IList<DaoGcSysAdhDo> QueryList(DaoGcSysAdhDoPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}
		
		/// <summary>
		/// An empty exclusion list means every column is read.
		/// </summary>
		public DaoGcSysAdhDo ReadObject(DaoGcSysAdhDoPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}
		
		/// <summary>
		/// Table Event listener that is fired when a row is changed or added
		/// </summary>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			// Modified rows raise ModifyItem and Added rows raise NewItem. Any other state, such
			// as Unchanged, is ignored without notification.
			if (row != null && row.RowState == DataRowState.Modified) {
				var element = ConvertRecordToObject(row, _excludedFieldnames);
				
				// With no subscriber the event field is null, so the row is converted but nothing
				// is raised.
				if (this.DaoUpdateEvent != null) {
					this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDo>(element, ActiveDataNotificationType.ModifyItem));
				}
			} else if ( row != null && row.RowState == DataRowState.Added) {
				var element = ConvertRecordToObject(row, _excludedFieldnames);
				
				if (this.DaoUpdateEvent != null) {
					this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDo>(element, ActiveDataNotificationType.NewItem));
				}
			}
		}
		
		/// <summary>
		/// Table Event listener that is fired when a row was deleted
		/// </summary>
		private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			// Current values of a deleted DataRow cannot be read, so the key comes from the
			// original row version. Subscribers receive an element carrying only hrdwr_id.
			if (row != null && row.RowState == DataRowState.Deleted) {
				DaoGcSysAdhDo element = mapOriginalPrimaryKeyToDao(row);
				
				if (this.DaoUpdateEvent != null) {
					this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAdhDo>(element, ActiveDataNotificationType.DeleteItem));
				}
			}
		}
		/// <summary>
		/// Builds a key-only object from the original version of the row, for delete notifications.
		/// </summary>
		private static DaoGcSysAdhDo mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcSysAdhDo element = new DaoGcSysAdhDo();
			// map DB key to Dao
			element.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
			
			return element;
		}
		
		#endregion

        /// <summary>
        /// Acts only if an active query stored a table. Removing with new delegate instances works
        /// because delegate removal matches on target and method. The table is released from the
        /// connection before the references are cleared.
        /// </summary>
        public override void Dispose(){
			if (_table != null) {
				// Handlers are detached first so no notification runs while the table is being
				// released.
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
				_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
				
				_con.RemoveActiveTable(_table);
				_table = null;
				_con = null;
			}
        }
	}
}
