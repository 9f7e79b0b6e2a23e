/*
 * Reads and writes rows of the sys_do table and maps each row to a DaoGcSysDo. Reads build a
 * SqlSelectBuilder for the given primary key, optionally limited to the columns not excluded, and
 * run it on the connection. The result is a static table or, once an active query has been
 * requested, an active table, and each row goes through ConvertRecordToObject. ReadActiveObject or
 * QueryActiveList switches the instance into active mode; the resulting table is kept in _table,
 * and its RowChanged and RowDeleted events are turned into DaoUpdateEvent notifications until
 * Dispose unhooks and releases it. Writes send only the fields the object reports as used, and
 * every failure is logged and rethrown as DaoGcCommonException.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
	
	
	/// <summary>
	/// Represents the DAO accessor class for table 'sys_do'.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ormapperbasic", "4.7.1.1")]
	internal class DaoGcSysDoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDo, DaoGcSysDoPrimaryKey>
	{
		/// <summary>
		/// Holds the definition of the database table.
		/// </summary>
		private const string dbTable = "sys_do";
  
  		/// <summary>
  		/// Holds the logger for this class.
  		/// </summary>
  		private Logging log = Logging.GetInstance();
  
  		/// <summary>
  		/// Holds the cached data table instance.
  		/// </summary>
  		private global::System.Data.DataTable _table;
		
		/// <summary>
		/// Set to true by ReadActiveObject or QueryActiveList before the read runs, and nothing in
		/// this class sets it back, so a second active call on the same instance throws even after
		/// Dispose or after the first active read failed. While true, QueryList and ReadObject also
		/// build active tables.
		/// </summary>
		private bool _registerEvents;
		
		/// <summary>
		/// Excluded column names remembered from the active call, so the event handlers convert
		/// changed rows with the same columns as the initial read. It may become null if the active
		/// call passed null; ConvertRecordToObject then treats it as empty.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;
		/// <summary>
		/// One empty list shared by every instance, used as the default exclusion list and by the
		/// one-argument overloads. With Count 0 the select builders add no explicit fields, and
		/// ConvertRecordToObject reads every column.
		/// </summary>
		private static List<string> emptyList = new List<string>();

		/// <summary>
		/// Queries all records matching the given key.
		/// </summary>
		/// <param name="identifier">The respective primary key.</param>
		/// <param name="excludedFieldnames">name of fields that will be ignored for analysis</param>
		/// <returns>List of <see cref="DaoGcSysDo"/> instances representing the matching records.</returns>
		/// <exception cref="DaoGcCommonException">Whenever the database request fails.</exception>
		public global::System.Collections.Generic.IList<DaoGcSysDo> QueryList(DaoGcSysDoPrimaryKey identifier, IList<string> excludedFieldnames) 
		{
			// i and sql are declared outside the try so the outer catch can report the row index
			// and statement reached when a failure occurred; both keep their initial 0 and empty
			// string if the failure happens before the loop or before the statement is built.
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
			IList<DaoGcSysDo> listToReturn = new List<DaoGcSysDo>();
			int i = 0;
			string sql = string.Empty;
			try 
			{
			
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
				// Restricts the select to the rows matching the given primary key.
				selectBuilder.AddKeyBase(identifier);
				
				// Add selected fields only if not excluded
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					// Reached only when the exclusion list is non-empty; otherwise no select field
					// is added and the column list is left to SqlSelectBuilder. For example,
					// excluding {"value"} adds the other eleven of the twelve columns.
					if (!excludedFieldnames.Contains("hrdwr_id"))
						selectBuilder.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref"))
						selectBuilder.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status"))
						selectBuilder.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive"))
						selectBuilder.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type"))
						selectBuilder.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat"))
						selectBuilder.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("timestamp"))
						selectBuilder.AddSelectField("timestamp");
					if (!excludedFieldnames.Contains("value"))
						selectBuilder.AddSelectField("value");
					if (!excludedFieldnames.Contains("pulse_duration"))
						selectBuilder.AddSelectField("pulse_duration");
					if (!excludedFieldnames.Contains("pulse_polarity_neg"))
						selectBuilder.AddSelectField("pulse_polarity_neg");
					if (!excludedFieldnames.Contains("dotimerref"))
						selectBuilder.AddSelectField("dotimerref");
					if (!excludedFieldnames.Contains("scanrate"))
						selectBuilder.AddSelectField("scanrate");
				}
				
				// Entry sql for error handling
				sql = selectBuilder.ToString();
				// The lambda builds the message only if debug output is requested, and sql is
				// copied first so the same text appears in later errors.
				logger.Debug(msg => string.Format(this.logInfoSql, sql));
				
				global::System.Data.DataTable table = null;
			
				// An active table is requested only in active mode, since only such a table is
				// kept and watched for changes afterwards.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectBuilder);
				}
				else
				{
					table = connection.CreateActiveTable(selectBuilder);
				}
				
				logger.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count.ToString()));
				int recordIsValidCounter = 0;
				// The loop uses the method-level i, so an exception outside the inner try reports
				// the index of the row being processed.
				for (i = 0; i < table.Rows.Count; i++)
				{
					// Get the data row
					global::System.Data.DataRow row = table.Rows[i];
		
					// Create a DAO object to be filled with data
					var generic = new DaoGcSysDo();
					// A row that fails conversion does not abort the query: the freshly created,
					// unfilled DaoGcSysDo is still added, marked invalid, with the message, row
					// index and SQL in RecordIsInvalidInfo. The returned list therefore always has
					// one entry per row.
					try
					{
						// Convert a record to business object
						generic = ConvertRecordToObject(row, excludedFieldnames);
						listToReturn.Add(generic);
					}
					catch (global::System.Exception xe)
					{
						generic.RecordIsValid = false;
						generic.RecordIsInvalidInfo = string.Format(this.errCommonErrorLoop2, xe.Message, i.ToString(), sql);
						listToReturn.Add(generic);
						// Despite its name, this counter counts rows that failed conversion. For
						// example, 5 rows with 2 failures give a list of 5 entries, 2 of them
						// invalid, and one error log reporting 2 invalid records.
						recordIsValidCounter += 1;
						logger.Warn(msg => generic.RecordIsInvalidInfo);
					}
				}
				
				if (recordIsValidCounter > 0)
				{
					logger.Error(msg => string.Format(this.errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}
				
				// Handlers are attached only after every row has been read and converted. The
				// table is stored in _table so that Dispose can detach them and release it later.
				if (_registerEvents)
				{
					table.RowChanged += table_RowChanged;
					table.RowDeleted += table_RowDeleted;
					_table = table;
				}
			} 
				catch (global::System.Exception x)
				{
					// Reached for failures outside the per-row try, such as building the statement
					// or creating the table. The error is logged to both loggers and the original
					// exception is kept as the inner exception.
					string error = string.Format(this.errCommonErrorLoop2, x.Message, i.ToString(), sql);
					logger.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, x);
				}
			
			logger.Debug(msg => logInfoEnd2);
			return listToReturn;
		}
		
		/// <summary>
		/// Reads the single record matching the given key.
		/// </summary>
		/// <param name="identifier">The respective primary key.</param>
		/// <param name="excludedFieldnames">name of fields that will be ignored for analysis</param>
		/// <returns><see cref="DaoGcSysDo"/> instance representing the respective record.</returns>
		/// <exception cref="DaoGcCommonException">Whenever the database request fails.</exception>
		public DaoGcSysDo ReadObject(DaoGcSysDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
			string sql = string.Empty;
			
			DaoGcSysDo obj = null;
			
			try {
				// Create select statement with the given parameters.
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
				// Unlike QueryList, a conversion failure here is not caught per row; it propagates
				// to the outer catch.
				selectBuilder.AddKeyBase(identifier);
				
				// Add selected fields only if not excluded
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					// Same column selection as in QueryList: no explicit field is added unless the
					// exclusion list has at least one entry.
					if (!excludedFieldnames.Contains("hrdwr_id"))
						selectBuilder.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref"))
						selectBuilder.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status"))
						selectBuilder.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive"))
						selectBuilder.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type"))
						selectBuilder.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat"))
						selectBuilder.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("timestamp"))
						selectBuilder.AddSelectField("timestamp");
					if (!excludedFieldnames.Contains("value"))
						selectBuilder.AddSelectField("value");
					if (!excludedFieldnames.Contains("pulse_duration"))
						selectBuilder.AddSelectField("pulse_duration");
					if (!excludedFieldnames.Contains("pulse_polarity_neg"))
						selectBuilder.AddSelectField("pulse_polarity_neg");
					if (!excludedFieldnames.Contains("dotimerref"))
						selectBuilder.AddSelectField("dotimerref");
					if (!excludedFieldnames.Contains("scanrate"))
						selectBuilder.AddSelectField("scanrate");
				}
				
				// Entry sql for error handling
				sql = selectBuilder.ToString();
				
				global::System.Data.DataTable table = null;
			
				// Chooses a static or an active table on the same rule as QueryList.
				if (!this._registerEvents)
				{
					table = connection.CreateStaticTable(selectBuilder);
				}
				else
				{
					table = connection.CreateActiveTable(selectBuilder);
				}
				
				logger.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count));
				// Exactly one row is required. Zero or several rows throw a DaoGcCommonException
				// inside the try, which the catch below wraps again, so the caller receives a
				// DaoGcCommonException whose inner exception carries the row count.
				if (table.Rows.Count == 1)
				{
					global::System.Data.DataRow row = table.Rows[0];
					
					DaoGcSysDo generic = null;
					generic = ConvertRecordToObject(row, excludedFieldnames);
					obj = generic;
					
					// Events are attached and the table kept only when exactly one row was found;
					// in every other case the active table is not kept in _table.
					if (_registerEvents)
					{
						table.RowChanged += table_RowChanged;
						table.RowDeleted += table_RowDeleted;
						_table = table;
					}
				}
				else 
				{
					string error = string.Format(this.errNoUnicRecord2, table.Rows.Count.ToString());
					logger.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (global::System.Exception x)
			{
				{
					// Also catches the DaoGcCommonException thrown for a non-unique result and
					// wraps it with the SQL text.
					string error = string.Format(this.errCommonError2, x.Message, sql);
					logger.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, x);
				}
			}
			logger.Debug(msg => logInfoEnd2);
			return obj;
		}
		
		/// <summary>
		/// Maps the information found in the record to an instance of <see cref="DaoGcSysDo"/>.
		/// </summary>
		/// <param name="row">The data row to retrieve the information from.</param>
		/// <returns>The resulting <see cref="DaoGcSysDo"/> business object.</returns>
		private DaoGcSysDo ConvertRecordToObject(global::System.Data.DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
			// A null list is treated as no exclusions, so every column is read.
			if (excludedFieldnames == null) {
				excludedFieldnames = emptyList;
			}
			// Create business object.
			DaoGcSysDo obj = null;
			try {
				// Read the object.
				obj = new DaoGcSysDo();
				// Each column that is not excluded is read with the typed helper matching its
				// property; excluded properties keep the default value of a new DaoGcSysDo.
				if (!excludedFieldnames.Contains("hrdwr_id"))
					obj.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
				if (!excludedFieldnames.Contains("adhref"))
					obj.Adhref = GetInt32FromDbField("adhref", row);
				if (!excludedFieldnames.Contains("status"))
					obj.Status = GetInt32FromDbField("status", row);
				if (!excludedFieldnames.Contains("exclusive"))
					obj.Exclusive = GetBooleanFromDbField("exclusive", row);
				if (!excludedFieldnames.Contains("type"))
					obj.Type = GetInt32FromDbField("type", row);
				if (!excludedFieldnames.Contains("chanformat"))
					obj.Chanformat = GetInt32FromDbField("chanformat", row);
				if (!excludedFieldnames.Contains("timestamp"))
					obj.Timestamp = GetDateTimeFromDbField("timestamp", row);
				if (!excludedFieldnames.Contains("value"))
					obj.Value = GetBooleanFromDbField("value", row);
				if (!excludedFieldnames.Contains("pulse_duration"))
					obj.Pulse_duration = GetInt32FromDbField("pulse_duration", row);
				if (!excludedFieldnames.Contains("pulse_polarity_neg"))
					obj.Pulse_polarity_neg = GetInt32FromDbField("pulse_polarity_neg", row);
				if (!excludedFieldnames.Contains("dotimerref"))
					obj.Dotimerref = GetInt32FromDbField("dotimerref", row);
				if (!excludedFieldnames.Contains("scanrate"))
					obj.Scanrate = GetInt32FromDbField("scanrate", row);
			}
			catch (global::System.Exception x) {
				{
					// "n.a." takes the place of the SQL text, since converting a row involves no
					// statement.
					string error = string.Format(this.errCommonError2, x.Message, "n.a.");
					logger.Error(msg => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, x);
				}
			}
			logger.Debug(msg => logInfoEnd2);
			return obj;
		}
			
		/// <summary>
		/// Describes a method to update a business object within it's database table.
		/// </summary>
		/// <param name="obj">The business object instance.</param>
		/// <returns>True when the statement was executed.</returns>
		public bool UpdateObject(DaoGcSysDo obj)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
			logger.Debug(input => obj.ToString());
			bool returnValue = false;
			string sql = string.Empty;
			try 
			{
				// Create the update statement.
				SqlUpdateBuilder updateBuilder;
				// Only fields the object marks as used through IsFieldUsed are written, so unused
				// properties leave their database columns unchanged.
				updateBuilder = new SqlUpdateBuilder(dbTable);
				
				// Updateable attributes (only fields in use are updated)
				if (obj.IsFieldUsed("hrdwr_id"))
					updateBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				if (obj.IsFieldUsed("adhref"))
					updateBuilder.AddValueField("adhref", obj.Adhref, false);
				if (obj.IsFieldUsed("status"))
					updateBuilder.AddValueField("status", obj.Status, false);
				if (obj.IsFieldUsed("exclusive"))
					updateBuilder.AddValueField("exclusive", obj.Exclusive, false);
				if (obj.IsFieldUsed("type"))
					updateBuilder.AddValueField("type", obj.Type, false);
				if (obj.IsFieldUsed("chanformat"))
					updateBuilder.AddValueField("chanformat", obj.Chanformat, false);
				if (obj.IsFieldUsed("timestamp"))
					updateBuilder.AddValueField("timestamp", obj.Timestamp, false);
				if (obj.IsFieldUsed("value"))
					updateBuilder.AddValueField("value", obj.Value, false);
				if (obj.IsFieldUsed("pulse_duration"))
					updateBuilder.AddValueField("pulse_duration", obj.Pulse_duration, false);
				if (obj.IsFieldUsed("pulse_polarity_neg"))
					updateBuilder.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg, false);
				if (obj.IsFieldUsed("dotimerref"))
					updateBuilder.AddValueField("dotimerref", obj.Dotimerref, false);
				if (obj.IsFieldUsed("scanrate"))
					updateBuilder.AddValueField("scanrate", obj.Scanrate, false);
				sql = updateBuilder.ToString();
				logger.Debug(msg => string.Format(this.logInfoSql, sql));
				// The result of ExecuteNonQuery is not inspected, so true means only that no
				// exception was thrown, not that a row was changed.
				connection.ExecuteNonQuery(updateBuilder);
				returnValue = true;
			}
			catch(global::System.Exception  x) {
				{
					// The false assignment is followed by a throw, so the method either returns
					// true or throws a DaoGcCommonException.
					returnValue = false;
					string error = string.Format(this.errCommonError2, x.Message, sql);
					logger.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, x);
				}
			}
			logger.Debug(msg => logInfoEnd2);
			return returnValue;
		}
		
		/// <summary>
		/// Describes a method to insert a business object into its database table.
		/// </summary>
		/// <param name="obj">The business object instance.</param>
		/// <returns>True when the statement was executed.</returns>
		public bool InsertObject(DaoGcSysDo obj)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
			logger.Debug(input => obj.ToString());
			bool returnValue = false;
			string sql = string.Empty;
			try 
			{
				// Create the insert statement.
				SqlInsertBuilder insertBuilder;
				// As in UpdateObject, only fields reported by IsFieldUsed become columns of the
				// insert statement.
				insertBuilder = new SqlInsertBuilder(dbTable);
				
				// Add fields to the insert statement along with the respective value
				if (obj.IsFieldUsed("hrdwr_id"))
					insertBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
				if (obj.IsFieldUsed("adhref"))
					insertBuilder.AddValueField("adhref", obj.Adhref);
				if (obj.IsFieldUsed("status"))
					insertBuilder.AddValueField("status", obj.Status);
				if (obj.IsFieldUsed("exclusive"))
					insertBuilder.AddValueField("exclusive", obj.Exclusive);
				if (obj.IsFieldUsed("type"))
					insertBuilder.AddValueField("type", obj.Type);
				if (obj.IsFieldUsed("chanformat"))
					insertBuilder.AddValueField("chanformat", obj.Chanformat);
				if (obj.IsFieldUsed("timestamp"))
					insertBuilder.AddValueField("timestamp", obj.Timestamp);
				if (obj.IsFieldUsed("value"))
					insertBuilder.AddValueField("value", obj.Value);
				if (obj.IsFieldUsed("pulse_duration"))
					insertBuilder.AddValueField("pulse_duration", obj.Pulse_duration);
				if (obj.IsFieldUsed("pulse_polarity_neg"))
					insertBuilder.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg);
				if (obj.IsFieldUsed("dotimerref"))
					insertBuilder.AddValueField("dotimerref", obj.Dotimerref);
				if (obj.IsFieldUsed("scanrate"))
					insertBuilder.AddValueField("scanrate", obj.Scanrate);
				sql = insertBuilder.ToString();
				logger.Debug(msg => string.Format(this.logInfoSql, sql));
				// true is returned once execution completes without an exception; any failure is
				// wrapped and rethrown below.
				connection.ExecuteNonQuery(insertBuilder);
				returnValue = true;
			}
			catch(global::System.Exception  x) {
				{
					returnValue = false;
					string error = string.Format(this.errCommonError2, x.Message, sql);
					logger.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, x);
				}
			}
			logger.Debug(msg => logInfoEnd2);
			return returnValue;
		}
		
		/// <summary>
		/// Describes a method to delete a business object from its database table.
		/// </summary>
		/// <param name="obj">The business object instance.</param>
		/// <returns>True when the statement was executed.</returns>
		public bool DeleteObject(DaoGcSysDo obj)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
			logger.Debug(input => obj.ToString());
			bool returnValue = false;
			string sql = "";
			try 
			{
				// Create the delete statement.
				SqlDeleteBuilder deleteBuilder;
				deleteBuilder = new SqlDeleteBuilder(dbTable);
				
				// Key fields (only keys are processed)
				deleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
				sql = deleteBuilder.ToString();
				logger.Debug(msg => string.Format(this.logInfoSql, sql));
				connection.ExecuteNonQuery(deleteBuilder);
				returnValue = true;
			}
			catch(global::System.Exception  x) {
				{
					returnValue = false;
					string error = string.Format(this.errCommonError2, x.Message, sql);
					logger.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, x);
				}
			}
			logger.Debug(msg => logInfoEnd2);
			return returnValue;
		}

		/// <summary>
		/// Returns a new empty DaoGcSysDo without touching the database.
		/// </summary>
		public DaoGcSysDo CreateObject()
		{
			return new DaoGcSysDo();
		}

		/// <summary>
		/// Allows one active query per accessor. The flag and exclusion list are set before
		/// ReadObject runs, so they stay set even if the read throws.
		/// </summary>
		public DaoGcSysDo ReadActiveObject(DaoGcSysDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents)
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Same single-active-query rule as ReadActiveObject, but any number of rows is accepted
		/// and the table is kept as long as the query itself succeeds.
		/// </summary>
		public IList<DaoGcSysDo> QueryActiveList(DaoGcSysDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents)
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
			return QueryList(identifier, excludedFieldnames);
		}
		
		/// <summary>
		/// Modified rows raise Update and added rows raise Insert, each converted with the
		/// exclusions of the active call; other row states raise nothing. A conversion failure
		/// throws DaoGcCommonException out of the handler into whatever changed the table.
		/// </summary>
		void table_RowChanged(object sender, global::System.Data.DataRowChangeEventArgs e)
		{
			global::System.Data.DataRow dataRow = e.Row;
			if (dataRow != null && dataRow.RowState == global::System.Data.DataRowState.Modified)
			{
				DaoGcSysDo businessObject = ConvertRecordToObject(dataRow, _excludedFieldnames);
				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDo>(businessObject, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Update));
			}
			else if (dataRow != null && dataRow.RowState == global::System.Data.DataRowState.Added)
			{
				DaoGcSysDo businessObject = ConvertRecordToObject(dataRow, _excludedFieldnames);
				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDo>(businessObject, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Insert));
			}
		}
		
		/// <summary>
		/// For a deleted DataRow, ADO.NET throws when current values are read, so only the key is
		/// taken from the original row version and sent with a Delete notification.
		/// </summary>
		void table_RowDeleted(object sender, global::System.Data.DataRowChangeEventArgs e)
		{
			global::System.Data.DataRow dataRow = e.Row;

			if (dataRow != null && dataRow.RowState == global::System.Data.DataRowState.Deleted)
			{
				DaoGcSysDo businessObject = mapOriginalPrimaryKeyToDao(dataRow);
				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDo>(businessObject, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Delete));
			}
		}
		
		/// <summary>
		/// Only Hrdwr_id is filled, from the row's original version; every other property keeps its
		/// default.
		/// </summary>
		private static DaoGcSysDo mapOriginalPrimaryKeyToDao(global::System.Data.DataRow row)
		{
			DaoGcSysDo obj = new DaoGcSysDo();
			obj.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
			return obj;
		}

		#region IActiveTableAccessor<DaoGcSysDo,DaoGcSysDoPrimaryKey> Members
		/// <summary>
		/// Raised by the two table handlers with this accessor as the sender; a null check before
		/// each raise means nothing happens without subscribers.
		/// </summary>
		public event EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDo>> DaoUpdateEvent;
		#endregion
	
		/// <summary>
		/// Acts only on the table kept by a successful active query: it detaches both handlers
		/// before disposing it, so no notification is raised afterwards, and it does nothing when
		/// _table is null.
		/// </summary>
		public override void Dispose()
		{
			if (_table != null)
			{
				_table.RowChanged -= table_RowChanged;
				_table.RowDeleted -= table_RowDeleted;
				_table.Dispose();
				_table = null;
			}
		}
		
		#region ITableAccessor<DaoGcSysDo,DaoGcSysDoPrimaryKey> Members

		/// <summary>
		/// Passes the shared empty list, so all columns are selected and converted.
		/// </summary>
		public IList<DaoGcSysDo> QueryActiveList(DaoGcSysDoPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}
	
		/// <summary>
		/// Passes the shared empty list, so the single active record has every property filled.
		/// </summary>
		public DaoGcSysDo ReadActiveObject(DaoGcSysDoPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}
	
		/// <summary>
		/// Passes the shared empty list; if an active query has already run on this instance, this
		/// call also builds an active table.
		/// </summary>
		public IList<DaoGcSysDo> QueryList(DaoGcSysDoPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}
	
		/// <summary>
		/// Passes the shared empty list, so the one matching record is read with all of its
		/// columns.
		/// </summary>
		public DaoGcSysDo ReadObject(DaoGcSysDoPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}
		
		#endregion
	}
}

#pragma warning restore 1591
