using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Generated accessor for table can_module
	/// </summary>
	internal class DaoGcCanModuleAccessor : DBAccessBase, ITableAccessorEx<DaoGcCanModule,DaoGcCanModulePrimaryKey>
	{
		#region Private Memberfields
		
		Logging log = Logging.GetInstance ();
		const string dbTable = "can_module";
		DataTable _table = null;
		bool _registerEvents = false;
		/// <summary>
		/// Stays the shared static empty list until an active query replaces it with the caller's
		/// list, which may then be null.
		/// </summary>
		IList<string> _excludedFieldnames = emptyList;
		#endregion
		
		#region Public Interface
				
		/// <summary>
		/// Query List of can_module records
		/// </summary>
		/// <param name="identifier">Primary Key Identifier</param>
		/// <param name="excludedFieldnames">Not necessary to retrieve properties, null or empty list retrieves all</param>
		/// <returns>List of DaoGcCanModule objects or empty list if no data exists</returns>
		public IList<DaoGcCanModule> QueryList (DaoGcCanModulePrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace tracing = new CS3Trace (this);
            tracing.Debug (msg => logInfoBeg2);
			
			List<DaoGcCanModule> columns = new List<DaoGcCanModule> ();
			int actual = 0;
			string sql = string.Empty;
			
			try {
				SqlSelectBuilder stmt = new SqlSelectBuilder (dbTable);
				stmt.AddKeyBase (identifier);
				// Fields are named explicitly only when something is excluded; with a null or
				// empty list no select field is added.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
					if (!excludedFieldnames.Contains ("node")) {
						stmt.AddSelectField ("node");
					}
					if (!excludedFieldnames.Contains ("serial_number")) {
						stmt.AddSelectField ("serial_number");
					}
					if (!excludedFieldnames.Contains ("status")) {
						stmt.AddSelectField ("status");
					}
					if (!excludedFieldnames.Contains ("status_di")) {
						stmt.AddSelectField ("status_di");
					}
					if (!excludedFieldnames.Contains ("moduleref")) {
						stmt.AddSelectField ("moduleref");
					}
				}
				sql = stmt.ToString ();
				tracing.Debug (msg => string.Format (logInfoSql, sql));
				
				DataTable table = null;
				// An active table is requested only after ReadActiveObject or QueryActiveList has
				// set _registerEvents; plain reads get a static table.
				if (!_registerEvents) {
					table = connection.CreateStaticTable (stmt);
				} else {
					table = connection.CreateActiveTable (stmt);
				}
				
				tracing.Info (msg => string.Format (logInfoCnt, table.Rows.Count.ToString ()));
				int recordIsValidCounter = 0;
				for (actual = 0; actual < table.Rows.Count; actual++) {
					DataRow row = table.Rows [actual];
					DaoGcCanModule element = new DaoGcCanModule ();
					// A row that fails to convert is still added, marked invalid, so the list
					// keeps one entry per row.
					try {
						element = ConvertRecordToObject (row, excludedFieldnames);
						columns.Add (element);
					} catch (Exception e) {
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = string.Format (errCommonErrorLoop2, e.Message, actual.ToString (), sql);
						columns.Add (element);
						// Despite its name, this counts the invalid records, and one error is
						// traced after the loop when it is above zero.
						recordIsValidCounter ++;
						tracing.Warn (msg => element.RecordIsInvalidInfo);
					}
				}
				
				if (recordIsValidCounter > 0) {
					tracing.Error (msg => string.Format (errCommonError2, string.Format (" '{0}' records found invalid",  recordIsValidCounter.ToString ()), sql));
				}
				
				// Handlers are attached only after every row is converted, so filling the table
				// raises no change notifications.
				if (_registerEvents) {
					table.RowChanged += table_RowChanged;
					table.RowDeleted += table_RowDeleted;
					_table = table;
				}

			} catch (Exception ex) {
				// The row index is in the message, so a failure inside the loop shows where it
				// stopped.
				String error = string.Format (errCommonErrorLoop2, ex.Message, actual.ToString (), sql);
				tracing.Error (msg => error);
				log.LogEvent (LoggingSeverity.Error, error);
				throw new DaoGcCommonException (error, ex);
			}
			
			tracing.Debug (msg => logInfoEnd2);
			
			return columns;
		}
		
		/// <summary>
		/// Reads one record from the can_module db table 
		/// </summary>
		/// <param name="identifier">Primary Key Identifier</param>
		/// <param name="excludedFieldnames">Not necessary to retrieve properties, null or empty list retrieves all</param>
		/// <returns>1 DaoGcCanModule record</returns>
		public DaoGcCanModule ReadObject (DaoGcCanModulePrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace tracing = new CS3Trace (this);
			tracing.Debug (msg => logInfoBeg2);
			
			string sql = string.Empty;
			DaoGcCanModule ret = null;
			try {
				SqlSelectBuilder stmt = new SqlSelectBuilder (dbTable);
				stmt.AddKeyBase (identifier);
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
					if (!excludedFieldnames.Contains ("node")) {
						stmt.AddSelectField ("node");
					}
					if (!excludedFieldnames.Contains ("serial_number")) {
						stmt.AddSelectField ("serial_number");
					}
					if (!excludedFieldnames.Contains ("status")) {
						stmt.AddSelectField ("status");
					}
					if (!excludedFieldnames.Contains ("status_di")) {
						stmt.AddSelectField ("status_di");
					}
					if (!excludedFieldnames.Contains ("moduleref")) {
						stmt.AddSelectField ("moduleref");
					}
				}
				sql = stmt.ToString ();
				DataTable table = null;
				if (!_registerEvents) {
					table = connection.CreateStaticTable (stmt);
				} else {
					table = connection.CreateActiveTable (stmt);
				}
				tracing.Info (msg => string.Format (logInfoCnt, table.Rows.Count));
				// Zero rows and several rows both fail here; the throw below is caught by the
				// outer handler and wrapped again.
				if (table.Rows.Count == 1) {
					DataRow row = table.Rows [0];
					DaoGcCanModule item = ConvertRecordToObject (row, excludedFieldnames);
					ret = item;
					if (_registerEvents) {
						table.RowChanged += table_RowChanged;
						table.RowDeleted += table_RowDeleted;
						// Only a successful single-row read keeps the table, which Dispose then
						// unhooks and releases.
						_table = table;
					}
				} else {
					string error = string.Format (errNoUnicRecord2, table.Rows.Count.ToString ());
					tracing.Error (msgRetrieveError => error);
					log.LogEvent (LoggingSeverity.Error, error);
					throw new DaoGcCommonException (error);
				}
				
			} catch (Exception e) {
				{
					string error = string.Format (errCommonError2, e.Message, sql);
					tracing.Error (msgRetrieveError => error);
					log.LogEvent (LoggingSeverity.Error, error);
					throw new DaoGcCommonException (error, e);
				}
			}
			
			tracing.Debug (msg => logInfoEnd2);
			return ret;
		}
		
		/// <summary>
		/// Converts a db table row to DaoGcCanModule
		/// </summary>
		/// <param name="row">Typed DataRow</param>
		/// <param name="excludedFieldnames">A list of excluded fieldnames used to optimize the number of selected fields</param>
		/// <returns>A DaoGcCanModule record</returns>
		private DaoGcCanModule ConvertRecordToObject (DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace tracing = new CS3Trace (this);
			tracing.Debug (msg => logInfoBeg2);
			// A null list is read as "exclude nothing", so every column is mapped.
			if (excludedFieldnames == null) {
				excludedFieldnames = emptyList;
			}
			DaoGcCanModule ret = null;
			try {
				ret = new DaoGcCanModule ();
				if (!excludedFieldnames.Contains ("node")) {
					// A null node falls back to 0, while status is read with no default.
					ret.Node = GetInt32FromDbField ("node", row, 0);
				}
				if (!excludedFieldnames.Contains ("serial_number")) {
					ret.Serial_number = GetStringFromDbField ("serial_number", row, null);
				}
				if (!excludedFieldnames.Contains ("status")) {
					ret.Status = GetInt32FromDbField ("status", row);
				}
				if (!excludedFieldnames.Contains ("status_di")) {
					ret.Status_di = GetStringFromDbField ("status_di", row, null);
				}
				if (!excludedFieldnames.Contains ("moduleref")) {
					ret.Moduleref = GetStringFromDbField ("moduleref", row, null);
				}
				
			} catch (Exception e) {
				{
					string error = string.Format (errCommonError2, e.Message, "n.a.");
					tracing.Error (msgRetrieveError => error);
					log.LogEvent (LoggingSeverity.Error, error);
					throw new DaoGcCommonException (error, e);
				}
			}
			
			tracing.Debug (msg => logInfoEnd2);
			
			return ret;
		}
			
		public bool UpdateObject (DaoGcCanModule obj)
		{
			CS3Trace tracing = new CS3Trace (this);
			tracing.Debug (msg => logInfoBeg2);
			
			tracing.Debug (input => obj.ToString ());
			bool success = false;
			string sql = string.Empty;
			
			try {
				SqlUpdateBuilder stmt = new SqlUpdateBuilder (dbTable);

				if (obj.IsFieldUsed("node")) {
					// Only node is passed with true, the one difference among the update fields,
					// which matches node being the only column the delete filters on.
					stmt.AddValueField ("node",  obj.Node, true);
				}
				if (obj.IsFieldUsed("serial_number")) {
					stmt.AddValueField ("serial_number",  obj.Serial_number, false);
				}
				if (obj.IsFieldUsed("status")) {
					stmt.AddValueField ("status",  obj.Status, false);
				}
				if (obj.IsFieldUsed("status_di")) {
					stmt.AddValueField ("status_di",  obj.Status_di, false);
				}
				if (obj.IsFieldUsed("moduleref")) {
					stmt.AddValueField ("moduleref",  obj.Moduleref, false);
				}
				sql = stmt.ToString ();
				tracing.Debug (msg => string.Format (logInfoSql, sql));
				
				// Failures are rethrown as DaoGcCommonException, so success is never returned
				// false.
				connection.ExecuteNonQuery (stmt);
	
				success = true;
			} catch (Exception e) {
				{
					success = false;
					string error = string.Format (errCommonError2, e.Message, sql);
					tracing.Error (msgRetrieveError => error);
					log.LogEvent (LoggingSeverity.Error, error);
					throw new DaoGcCommonException (error, e);
				}
			}
			
			tracing.Debug (msg => logInfoEnd2);
			
			return success;
		}
		
		public bool InsertObject (DaoGcCanModule obj)
		{
			CS3Trace tracing = new CS3Trace (this);
			tracing.Debug (msg => logInfoBeg2);
			
			tracing.Debug (input => obj.ToString ());
			bool success = false;
			string sql = string.Empty;
			
			try {
				SqlInsertBuilder stmt = new SqlInsertBuilder (dbTable);

				if (obj.IsFieldUsed("node")) {
					stmt.AddValueField ("node",  obj.Node);
				}
				if (obj.IsFieldUsed("serial_number")) {
					stmt.AddValueField ("serial_number",  obj.Serial_number);
				}
				if (obj.IsFieldUsed("status")) {
					stmt.AddValueField ("status",  obj.Status);
				}
				if (obj.IsFieldUsed("status_di")) {
					stmt.AddValueField ("status_di",  obj.Status_di);
				}
				if (obj.IsFieldUsed("moduleref")) {
					stmt.AddValueField ("moduleref",  obj.Moduleref);
				}
				sql = stmt.ToString ();
				tracing.Debug (msg => string.Format (logInfoSql, sql));
				
				// Only the fields marked as used are inserted; the rest are left out of the
				// statement.
				connection.ExecuteNonQuery (stmt);
				
				success = true;
			} catch (Exception e) {
				{
					success = false;
					string error = string.Format (errCommonError2, e.Message, sql);
					tracing.Error (msgRetrieveError => error);
					log.LogEvent (LoggingSeverity.Error, error);
					throw new DaoGcCommonException (error, e);
				}
			}
			
			tracing.Debug (msg => logInfoEnd2);
			
			return success;
		}
		
		/// <summary>
		/// Delete one row
		/// </summary>
		/// <param name="obj">DataObject holding the primary key of the row to delete</param>
		/// <returns>true: data successfully deleted</returns>
		public bool DeleteObject (DaoGcCanModule obj)
		{
			CS3Trace tracing = new CS3Trace (this);
			tracing.Debug (msg => logInfoBeg2);
			
			tracing.Debug (input => obj.ToString ());
			bool success = false;
			string sql = "";
			
			try {
				SqlDeleteBuilder stmt = new SqlDeleteBuilder (dbTable);
								
				// The row is matched by node alone; other fields of obj are ignored.
				stmt.AddValueArgument("node",  obj.Node);
				sql = stmt.ToString ();
				tracing.Debug (msg => string.Format (logInfoSql, sql));
				
				connection.ExecuteNonQuery (stmt);
				
				success = true;
			} catch (Exception e) {
				{
					success = false;
					string error = string.Format (errCommonError2, e.Message, sql);
					tracing.Error (msgRetrieveError => error);
					log.LogEvent (LoggingSeverity.Error, error);
					throw new DaoGcCommonException (error, e);
				}
			}
			
			tracing.Debug (msg => logInfoEnd2);
			
			return success;
		}
		
		/// <summary>
		/// Creates a typesafe new DaoGcCanModule instance
		/// </summary>
		/// <returns>New instance of DaoGcCanModule</returns>
		public DaoGcCanModule CreateObject ()
		{
			return new DaoGcCanModule ();
		}
		
		/// <summary>
		/// Reads one DaoGcCanModule record and registers for notify events
		/// </summary>
		/// <param name="identifier">Primary Key Identifier</param>
		/// <param name="excludedFieldnames">Not necessary to retrieve properties, null or empty list retrieves all</param>
		/// <returns>1 DaoGcCanModule record</returns>
		public DaoGcCanModule ReadActiveObject (DaoGcCanModulePrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// One accessor can hold only one active query, because _table and the excluded list
			// are single fields.
			if (_registerEvents) {
				throw new Exception ("Events already registered! One Accessor is only capable of one active query.");
			}
			// The flag is set before the read and is not reset if the read throws, so a retry on
			// this accessor throws here.
			_registerEvents = true;
			// These exclusions are reused for every later row-change notification.
			_excludedFieldnames = excludedFieldnames;
			return ReadObject (identifier, excludedFieldnames);
		}

		/// <summary>
		/// Query List of can_module records and registers for notify events
		/// </summary>
		/// <param name="identifier">Primary Key Identifier</param>
		/// <param name="excludedFieldnames">Not necessary to retrieve properties, null or empty list retrieves all</param>
		/// <returns>List of DaoGcCanModule objects or empty list if no data exists</returns>
		public IList<DaoGcCanModule> QueryActiveList (DaoGcCanModulePrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents) {
				throw new Exception ("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
			return QueryList (identifier, excludedFieldnames);
		}
		#endregion
		
		#region Event Handling
        
		/// <summary>
		/// This method is called if one DataRow is changed, refer 'DataRowState'
		/// </summary>
		/// <param name="sender">The DataTable holding the row</param>
		/// <param name="e">Event arguments holding the changed DataRow</param>
		private void table_RowChanged (object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			// Only Modified and Added states are reported; other states raised through RowChanged
			// are ignored.
			if (row != null && row.RowState == DataRowState.Modified) {
				// Conversion runs with the exclusions of the active query, so notified objects
				// carry the same fields as the first read.
				DaoGcCanModule daoObject = ConvertRecordToObject (row, _excludedFieldnames);
				if (DaoUpdateEvent != null) {
					DaoUpdateEvent (this, new GenericEventArgs<DaoGcCanModule> (daoObject, ActiveDataNotificationType.Update));
				}
			} else if (row != null && row.RowState == DataRowState.Added) {
				DaoGcCanModule daoObject = ConvertRecordToObject (row, _excludedFieldnames);
				if (DaoUpdateEvent != null) {
					DaoUpdateEvent (this, new GenericEventArgs<DaoGcCanModule> (daoObject, ActiveDataNotificationType.Insert));
				}
			}
		}
		
		/// <summary>
		/// This method is called if one DataRow is deleted, refer 'DataRowState'
		/// </summary>
		/// <param name="sender">The DataTable holding the row</param>
		/// <param name="e">Event arguments holding the deleted DataRow</param>
		private void table_RowDeleted (object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Deleted) {
				// A deleted row's current values cannot be read, so only the original node key is
				// mapped.
				DaoGcCanModule daoObject = mapOriginalPrimaryKeyToDao (row);
				if (DaoUpdateEvent != null) {
					DaoUpdateEvent (this, new GenericEventArgs<DaoGcCanModule> (daoObject, ActiveDataNotificationType.Delete));
				}
			}
		}
		
		/// <summary>
		/// Helper to map original DataRow content to internal DaoGcCanModule object
		/// </summary>
		/// <param name="row">Datarow containing original content</param>
		/// <returns>DaoGcCanModule holding the original primary key</returns>
		private static DaoGcCanModule mapOriginalPrimaryKeyToDao (DataRow row)
		{
			DaoGcCanModule result = new DaoGcCanModule();
			result.Node =  DataConversionHelper.GetInt32FromOriginalDbField ("node", row);
			return result;
		}
		
		public event EventHandler<GenericEventArgs<DaoGcCanModule>> DaoUpdateEvent;
		#endregion
		#region ITableAccessor implementation
		/// <summary>
		/// Query List of can_module records and registers for notify events
		/// </summary>
		/// <param name="identifier">Primary Key Identifier</param>
		/// <returns>List of DaoGcCanModule objects or empty list if no data exists</returns>
		public IList<DaoGcCanModule> QueryActiveList (DaoGcCanModulePrimaryKey identifier)
		{
			return QueryActiveList (identifier, emptyList);
		}
		/// <summary>
		/// Reads one DaoGcCanModule record and registers for notify events
		/// </summary>
		/// <param name="identifier">Primary Key Identifier</param>
		/// <returns>1 DaoGcCanModule record</returns>
		public DaoGcCanModule ReadActiveObject (DaoGcCanModulePrimaryKey identifier)
		{
			return ReadActiveObject (identifier, emptyList);
		}
		/// <summary>
		/// Query List of can_module records
		/// </summary>
		/// <param name="identifier">Primary Key Identifier</param>
		/// <returns>List of DaoGcCanModule objects or empty list if no data exists</returns>
		public IList<DaoGcCanModule> QueryList (DaoGcCanModulePrimaryKey identifier)
		{
			return QueryList (identifier, emptyList);
		}
		/// <summary>
		/// Reads one record from the can_module db table 
		/// </summary>
		/// <param name="identifier">Primary Key Identifier</param>
		/// <returns>1 DaoGcCanModule record</returns>
		public DaoGcCanModule ReadObject (DaoGcCanModulePrimaryKey identifier)
		{
			return ReadObject (identifier, emptyList);
		}
		#endregion
		#region IDisposable
		/// <summary>
		/// Detaching the handlers before disposing the table stops notifications reaching a
		/// disposed accessor.
		/// </summary>
		public override void Dispose ()
		{
			// unregister and dispose datatable used for queries with events
			if (_table != null) {
				// deregister events
				_table.RowChanged -= table_RowChanged;
				_table.RowDeleted -= table_RowDeleted;
				_table.Dispose ();
				_table = null;
			}
		}
		#endregion
		#region private static
		/// <summary>
		/// Shared by all instances, so it must not be modified.
		/// </summary>
		static List<string> emptyList = new List<string> ();
		#endregion
	}
}
