/*
 * Reads, writes and watches rows of the sys_sne_do table, mapping each row to a DaoGcSysSneDo
 * object field by field. Reads build a select command from a key and an optional list of excluded
 * columns, fetch a DataTable through the shared connection, and turn rows into objects in
 * ConvertRecordToObject. Inserts, updates and deletes build matching commands and run them without
 * reading results back. The Active read variants set _registerEvents first, so the read that
 * follows fetches an active table, hooks its row events and keeps it in _table and _con. Row
 * changes then reach DaoUpdateEvent subscribers until Dispose unhooks and releases the table, and
 * one accessor accepts only one active query.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	
	using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
	using Siemens.MelveTra.GC.CommonUtilities;
	
	
	/// <summary> Database accessor for the 'sys_sne_do' table</summary>
    internal class DaoGcSysSneDoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysSneDo, DaoGcSysSneDoPrimaryKey>
    {
		#region logging 
		/// <summary>
		/// Logger used next to the trace for errors; each failing public method writes the same
		/// message to both before throwing.
		/// </summary>
		private Logging log = Logging.GetInstance();
		#endregion logging 
        
		/// <summary>
		/// Exclusion list applied when live row events are converted; the Active read methods set
		/// it, and it starts as the shared empty list, so conversion reads every column when none
		/// was given.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;
		
		/// <summary>
		/// Shared empty exclusion list used as the default by the overloads and in place of null;
		/// being static, it is initialized before the instance field above copies it, and anything
		/// added to it would change the default for every accessor.
		/// </summary>
		private static List<string> emptyList = new List<string>();
		
		/// <summary> Master Data of Hardware DO. </summary>
		private const string dbTable = "sys_sne_do";

		/// <summary>
		/// Reads the list of records for the identifier.
		/// </summary>
		/// <returns>objects from table</returns>
		public IList<DaoGcSysSneDo> QueryList(DaoGcSysSneDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => this.logInfoBeg2);
            IList<DaoGcSysSneDo> retval = new List<DaoGcSysSneDo>();
			// Declared outside the try so the outer catch can report the row position reached; it
			// stays 0 when the failure happens before the loop.
			int idx = 0;
			String sql = String.Empty;
            try
			{
	            SqlSelectBuilder cmd = new SqlSelectBuilder(dbTable);
				
				// The identifier is handed to the builder as the filter for the select.
				cmd.AddKeyBase(identifier);
				
				// Named select fields are added only for a non-empty exclusion list; with null or
				// an empty list no field is added and the column set is left to the builder, e.g.
				// excluding only status selects the other fifteen named columns.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id")) cmd.AddSelectField("hrdwr_id");
                    if (!excludedFieldnames.Contains("adhref")) cmd.AddSelectField("adhref");
                    if (!excludedFieldnames.Contains("status")) cmd.AddSelectField("status");
                    if (!excludedFieldnames.Contains("exclusive")) cmd.AddSelectField("exclusive");
                    if (!excludedFieldnames.Contains("type")) cmd.AddSelectField("type");
                    if (!excludedFieldnames.Contains("chanformat")) cmd.AddSelectField("chanformat");
                    if (!excludedFieldnames.Contains("value")) cmd.AddSelectField("value");
                    if (!excludedFieldnames.Contains("pulse_duration")) cmd.AddSelectField("pulse_duration");
                    if (!excludedFieldnames.Contains("pulse_polarity_neg")) cmd.AddSelectField("pulse_polarity_neg");
                    if (!excludedFieldnames.Contains("dotimerref")) cmd.AddSelectField("dotimerref");
                    if (!excludedFieldnames.Contains("use_failsafe")) cmd.AddSelectField("use_failsafe");
                    if (!excludedFieldnames.Contains("failsafe_value")) cmd.AddSelectField("failsafe_value");
                    if (!excludedFieldnames.Contains("scanrate")) cmd.AddSelectField("scanrate");
                    if (!excludedFieldnames.Contains("module_id")) cmd.AddSelectField("module_id");
                    if (!excludedFieldnames.Contains("channel")) cmd.AddSelectField("channel");
                    if (!excludedFieldnames.Contains("pic_id")) cmd.AddSelectField("pic_id");
                }
				
				// The SQL text is kept for the trace and for every error message below; a failure
				// before this point reports no SQL.
				sql = cmd.ToString();
				trace.Debug(msg => String.Format(this.logInfoSql, sql));
				DataTable table = null;
				// A static table is a plain fetch; an active table is requested only after an
				// Active method has set _registerEvents, and its row events are hooked after the
				// loop.
				if (!_registerEvents) {
					table = connection.CreateStaticTable(cmd);
				}
				else {
					table = connection.CreateActiveTable(cmd);
				}
				
				trace.Info(msg => String.Format(this.logInfoCnt, table.Rows.Count.ToString()));
				
				// Counts rows whose conversion failed, despite its name; it only decides whether
				// one summary error is traced after the loop.
				int recordIsValidCounter = 0;
				
                for (idx = 0; idx < table.Rows.Count; idx++)
				{
                    DataRow row = table.Rows[idx]; // simplify access
     
					// Created before conversion so that, if conversion throws, the catch still has
					// an object to mark invalid; such an entry holds only default field values.
					DaoGcSysSneDo element = new DaoGcSysSneDo();
                    
                    #region convert record
					// A failing row does not abort the read: it is added to the result marked
					// invalid with the error, row index and SQL, so each row yields exactly one
					// list entry.
					try
					{
						// On success the converted object replaces the placeholder created above.
						element = ConvertRecordToObject(row, excludedFieldnames);
						
						retval.Add(element);
					}
					catch (Exception e)
					{
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, e.Message, idx.ToString(), sql);
						
						retval.Add(element);
						
						recordIsValidCounter++;
						
						trace.Warn(msg => element.RecordIsInvalidInfo);
					}
                    #endregion convert record

				}
				
                // One summary error covers all failed rows, e.g. three failed conversions trace a
                // message reporting '3' records found invalid together with the SQL.
                if (recordIsValidCounter > 0)
				{
					trace.Error(msg => String.Format(this.errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}

				// Active path only: the handlers are attached after all rows were converted, so
				// the initial load raises no notifications through them, and the table and
				// connection are kept for Dispose to detach later.
				if (_registerEvents) {
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					
					_table = table;
					_con = connection;
				}
            }
            catch (Exception e)
            {
				// Reached for failures outside the per-row conversion, such as building or running
				// the query; the message carries the row index reached and the SQL, and the
				// original exception becomes the inner exception.
				var error = String.Format(this.errCommonErrorLoop2, e.Message, idx.ToString(), sql);
				trace.Error(msgRetrieveError => error);
				this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

			trace.Debug(msg => this.logInfoEnd2);
            return retval;
        }
		
		/// <summary>
		/// Reads one record for value. If more then one record exists a DaoGcCommonException will be thrown.
		/// </summary>
		/// <returns>object from table</returns>
		public DaoGcSysSneDo ReadObject(DaoGcSysSneDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => this.logInfoBeg2);
			String sql = String.Empty;
			
			DaoGcSysSneDo retval = null;
			
			try
			{
				SqlSelectBuilder cmd = new SqlSelectBuilder(dbTable);
				
				cmd.AddKeyBase(identifier);
				
				// Same column selection as QueryList: named fields only for a non-empty exclusion
				// list.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id")) cmd.AddSelectField("hrdwr_id");
                    if (!excludedFieldnames.Contains("adhref")) cmd.AddSelectField("adhref");
                    if (!excludedFieldnames.Contains("status")) cmd.AddSelectField("status");
                    if (!excludedFieldnames.Contains("exclusive")) cmd.AddSelectField("exclusive");
                    if (!excludedFieldnames.Contains("type")) cmd.AddSelectField("type");
                    if (!excludedFieldnames.Contains("chanformat")) cmd.AddSelectField("chanformat");
                    if (!excludedFieldnames.Contains("value")) cmd.AddSelectField("value");
                    if (!excludedFieldnames.Contains("pulse_duration")) cmd.AddSelectField("pulse_duration");
                    if (!excludedFieldnames.Contains("pulse_polarity_neg")) cmd.AddSelectField("pulse_polarity_neg");
                    if (!excludedFieldnames.Contains("dotimerref")) cmd.AddSelectField("dotimerref");
                    if (!excludedFieldnames.Contains("use_failsafe")) cmd.AddSelectField("use_failsafe");
                    if (!excludedFieldnames.Contains("failsafe_value")) cmd.AddSelectField("failsafe_value");
                    if (!excludedFieldnames.Contains("scanrate")) cmd.AddSelectField("scanrate");
                    if (!excludedFieldnames.Contains("module_id")) cmd.AddSelectField("module_id");
                    if (!excludedFieldnames.Contains("channel")) cmd.AddSelectField("channel");
                    if (!excludedFieldnames.Contains("pic_id")) cmd.AddSelectField("pic_id");
                }
				
				// Unlike QueryList, the SQL is not traced here; it is kept only for the error
				// message.
				sql = cmd.ToString();
					
				DataTable table = null;
				if (!_registerEvents) {
					table = connection.CreateStaticTable(cmd);
				}
				else {
					table = connection.CreateActiveTable(cmd);
				}
				
				trace.Info(msg => String.Format(this.logInfoCnt, table.Rows.Count));
				
				// Exactly one row is required; zero or several rows lead to an error carrying the
				// row count.
				if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0]; // simplify access
                    
                    retval = ConvertRecordToObject(row, excludedFieldnames);
					
					// Events are hooked only when the single row was found, so an active read that
					// finds no unique row stores no table.
					if (_registerEvents) {
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						
						_table = table;
						_con = connection;
					}
                }
                else
                {
					// This exception is thrown inside the try, so the catch below wraps it again;
					// the caller gets a DaoGcCommonException whose inner exception carries the row
					// count message.
					var error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					
					trace.Error(msgRetrieveError => error);
					this.log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
                }
			}
			catch (Exception e)
			{
				// Uses the plain error format with the SQL, since there is no row index in a
				// single-record read.
				var error = String.Format(this.errCommonError2, e.Message, sql);
				
				trace.Error(msgRetrieveError => error);
				this.log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug(msg => this.logInfoEnd2);
			return retval;
		}
		
        
        /// fills the object from table row
        private DaoGcSysSneDo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => this.logInfoBeg2);

			// Null means no exclusions, so every column is read; the caller's list itself is not
			// modified.
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}
			
			DaoGcSysSneDo retval = null;
			try
			{
				// Each non-excluded column is read from the row by name with a typed helper;
				// excluded ones keep the defaults of a new DaoGcSysSneDo, and on any failure the
				// catch rethrows, so no partly filled object is returned.
				retval = new DaoGcSysSneDo();
				
				// The two text columns, hrdwr_id and module_id, pass null as the helper's third
				// argument; the other fourteen are read as Int32 or Boolean.
				if (!excludedFieldnames.Contains("hrdwr_id"))  retval.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
				if (!excludedFieldnames.Contains("adhref"))  retval.Adhref = GetInt32FromDbField("adhref", row);
				if (!excludedFieldnames.Contains("status"))  retval.Status = GetInt32FromDbField("status", row);
				if (!excludedFieldnames.Contains("exclusive"))  retval.Exclusive = GetBooleanFromDbField("exclusive", row);
				if (!excludedFieldnames.Contains("type"))  retval.Type = GetInt32FromDbField("type", row);
				if (!excludedFieldnames.Contains("chanformat"))  retval.Chanformat = GetInt32FromDbField("chanformat", row);
				if (!excludedFieldnames.Contains("value"))  retval.Value = GetBooleanFromDbField("value", row);
				if (!excludedFieldnames.Contains("pulse_duration"))  retval.Pulse_duration = GetInt32FromDbField("pulse_duration", row);
				if (!excludedFieldnames.Contains("pulse_polarity_neg"))  retval.Pulse_polarity_neg = GetInt32FromDbField("pulse_polarity_neg", row);
				if (!excludedFieldnames.Contains("dotimerref"))  retval.Dotimerref = GetInt32FromDbField("dotimerref", row);
				if (!excludedFieldnames.Contains("use_failsafe"))  retval.Use_failsafe = GetBooleanFromDbField("use_failsafe", row);
				if (!excludedFieldnames.Contains("failsafe_value"))  retval.Failsafe_value = GetBooleanFromDbField("failsafe_value", row);
				if (!excludedFieldnames.Contains("scanrate"))  retval.Scanrate = GetInt32FromDbField("scanrate", row);
				if (!excludedFieldnames.Contains("module_id"))  retval.Module_id = GetStringFromDbField("module_id", row, null);
				if (!excludedFieldnames.Contains("channel"))  retval.Channel = GetInt32FromDbField("channel", row);
				if (!excludedFieldnames.Contains("pic_id"))  retval.Pic_id = GetInt32FromDbField("pic_id", row);
			}
			catch (Exception e)
			{
				// No SQL is known at row level, so a placeholder fills that slot; QueryList
				// catches this exception per row, while ReadObject and the row event handlers let
				// it propagate.
				var error = String.Format(this.errCommonError2, e.Message, "n.a.");
				
				trace.Error(msg => error);
				this.log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			
            trace.Debug(msg => this.logInfoEnd2);
			return retval;
		}

		# region insert_update_delete_object
		/// <summary>
		/// Updates the table with the given object. The update is done by a \"where PRIMARY_KEY = obj.PrimayKey\" statement.
		/// </summary>
		/// <param name="obj">Object to be updated in database</param>
		/// <returns>True if update succeded. False if no record was affected by the update.</returns>
		public bool UpdateObject(DaoGcSysSneDo obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());

			bool retval = false;
            
			SqlUpdateBuilder cmd;
			String sql = String.Empty;

			try
			{
				// Only fields the object reports as used become part of the statement, so
				// properties that were never set are not written.
				cmd = new SqlUpdateBuilder(dbTable);

                // hrdwr_id is the only field added with the flag set to true, matching its role as
                // the row key that DeleteObject filters on.
                if (obj.IsFieldUsed("hrdwr_id")) cmd.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                if (obj.IsFieldUsed("adhref")) cmd.AddValueField("adhref", obj.Adhref, false);
                if (obj.IsFieldUsed("status")) cmd.AddValueField("status", obj.Status, false);
                if (obj.IsFieldUsed("exclusive")) cmd.AddValueField("exclusive", obj.Exclusive, false);
                if (obj.IsFieldUsed("type")) cmd.AddValueField("type", obj.Type, false);
                if (obj.IsFieldUsed("chanformat")) cmd.AddValueField("chanformat", obj.Chanformat, false);
                if (obj.IsFieldUsed("value")) cmd.AddValueField("value", obj.Value, false);
                if (obj.IsFieldUsed("pulse_duration")) cmd.AddValueField("pulse_duration", obj.Pulse_duration, false);
                if (obj.IsFieldUsed("pulse_polarity_neg")) cmd.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg, false);
                if (obj.IsFieldUsed("dotimerref")) cmd.AddValueField("dotimerref", obj.Dotimerref, false);
                if (obj.IsFieldUsed("use_failsafe")) cmd.AddValueField("use_failsafe", obj.Use_failsafe, false);
                if (obj.IsFieldUsed("failsafe_value")) cmd.AddValueField("failsafe_value", obj.Failsafe_value, false);
                if (obj.IsFieldUsed("scanrate")) cmd.AddValueField("scanrate", obj.Scanrate, false);
                if (obj.IsFieldUsed("module_id")) cmd.AddValueField("module_id", obj.Module_id, false);
                if (obj.IsFieldUsed("channel")) cmd.AddValueField("channel", obj.Channel, false);
                if (obj.IsFieldUsed("pic_id")) cmd.AddValueField("pic_id", obj.Pic_id, false);
				
				sql = cmd.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				// The affected row count is not inspected; retval becomes true whenever execution
				// does not throw.
				connection.ExecuteNonQuery(cmd);
				
				retval = true;
			}
			catch (Exception e)
			{
				retval = false;
				// Any failure is logged with the SQL text and rethrown wrapped, so callers see an
				// exception rather than a false result.
				var error = String.Format(errCommonError2, e.Message, sql);
				
				trace.Error(msgRetrieveError => error);
				this.log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			
			trace.Debug(msg => logInfoEnd2);
			return retval;
		}
		
        /// <summary>
		/// Creates a new DaoGcSysSneDo Object in the database table using the Hrdwr_id key as insert key, this allows to reset Hrdwr_id value(s).
		/// </summary>
		/// <param name="obj">Object to be inserted into the database.</param>
		/// <returns>True if insert succeded.</returns>
		public bool InsertObject(DaoGcSysSneDo obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());

			bool retval = false;
            
			SqlInsertBuilder cmd;
			String sql = String.Empty;

			try
			{	
				// Unlike the update, fields are added without a key flag; hrdwr_id is written like
				// any other column when it is marked as used.
				cmd = new SqlInsertBuilder(dbTable);
				
                if (obj.IsFieldUsed("hrdwr_id")) cmd.AddValueField("hrdwr_id", obj.Hrdwr_id);
                if (obj.IsFieldUsed("adhref")) cmd.AddValueField("adhref", obj.Adhref);
                if (obj.IsFieldUsed("status")) cmd.AddValueField("status", obj.Status);
                if (obj.IsFieldUsed("exclusive")) cmd.AddValueField("exclusive", obj.Exclusive);
                if (obj.IsFieldUsed("type")) cmd.AddValueField("type", obj.Type);
                if (obj.IsFieldUsed("chanformat")) cmd.AddValueField("chanformat", obj.Chanformat);
                if (obj.IsFieldUsed("value")) cmd.AddValueField("value", obj.Value);
                if (obj.IsFieldUsed("pulse_duration")) cmd.AddValueField("pulse_duration", obj.Pulse_duration);
                if (obj.IsFieldUsed("pulse_polarity_neg")) cmd.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg);
                if (obj.IsFieldUsed("dotimerref")) cmd.AddValueField("dotimerref", obj.Dotimerref);
                if (obj.IsFieldUsed("use_failsafe")) cmd.AddValueField("use_failsafe", obj.Use_failsafe);
                if (obj.IsFieldUsed("failsafe_value")) cmd.AddValueField("failsafe_value", obj.Failsafe_value);
                if (obj.IsFieldUsed("scanrate")) cmd.AddValueField("scanrate", obj.Scanrate);
                if (obj.IsFieldUsed("module_id")) cmd.AddValueField("module_id", obj.Module_id);
                if (obj.IsFieldUsed("channel")) cmd.AddValueField("channel", obj.Channel);
                if (obj.IsFieldUsed("pic_id")) cmd.AddValueField("pic_id", obj.Pic_id);
				
				sql = cmd.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(cmd);
				
				retval = true;
			}
			catch (Exception e)
			{
				retval = false;
				var error = String.Format(errCommonError2, e.Message, sql);
				
				trace.Error(msgRetrieveError => error);
				this.log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			
			trace.Debug(msg => logInfoEnd2);
			return retval;
		}

		
        /// <summary>
		/// Deletes an objects from the database table.
		/// </summary>
		/// <param name="obj">Object to be deleted from the database.</param>
		/// <returns>True if delete succeded.</returns>
		public bool DeleteObject(DaoGcSysSneDo obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());

			bool retval = false;
			SqlDeleteBuilder cmd;
            
			String sql = "";

			try
			{
				cmd = new SqlDeleteBuilder(dbTable);
				// Only hrdwr_id identifies the row to delete; the object's other fields are
				// ignored, so only that property needs to be set.
				cmd.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
				
				sql = cmd.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				// As in the update, the result of the command is not inspected; success means it
				// ran without throwing.
				connection.ExecuteNonQuery(cmd);
				
				retval = true;
			}
			catch (Exception e)
			{
				retval = false;
				var error = String.Format(errCommonError2, e.Message, sql);
				
				trace.Error(msgRetrieveError => error);
				this.log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			
			trace.Debug(msg => logInfoEnd2);
			return retval;
		}
		#endregion insert_update_delete_object
		
        
        /// <summary>
		/// Creates a new object
		/// </summary>
		public DaoGcSysSneDo CreateObject()
		{
            // Returns an unsaved object with default values; nothing is read or written.
            return new DaoGcSysSneDo();
		}

        /// <summary>
        /// Reads one DaoGcSysSneDo active record by identifier and return with event support and excluded fields
        /// </summary>
        /// <param name="identifier">The key to query</param>
        /// <param name="excludedFieldnames">List with fields to exclude</param>
        /// <returns>The requested object</returns>
		public DaoGcSysSneDo ReadActiveObject(DaoGcSysSneDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
			// Guards the single active query per accessor: once _registerEvents is true, any
			// further Active call throws.
			if (_registerEvents) {
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			// Set before reading so ReadObject takes the active path and hooks the row events of
			// the table it fetches.
			_registerEvents = true;
			
			// Remembered so the row event handlers convert changed rows with the same exclusions
			// as the initial read.
			_excludedFieldnames = excludedFieldnames;
			
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Reads a list of DaoGcSysSneDo object by identifier and returns it with event support and excluded fields
        /// </summary>
        /// <param name="identifier">The key to query</param>
        /// <param name="excludedFieldnames">List with fields to exclude</param>
        /// <returns>List of requested objects</returns>
		public IList<DaoGcSysSneDo> QueryActiveList(DaoGcSysSneDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
			if (_registerEvents) {
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			
			_excludedFieldnames = excludedFieldnames;
			
            // QueryList sees the flag and hooks events on the whole result table.
            return QueryList(identifier, excludedFieldnames);
        }
		


#region RowChangedDeleted

		/// <summary>
		/// The live table whose events are hooked and the connection it came from; both are set by
		/// a successful active read and cleared by Dispose.
		/// </summary>
		private System.Data.DataTable _table;
		private RtrdbConnection _con;
		/// <summary>
		/// Chooses active over static tables in both read methods and blocks a second Active call;
		/// it is never reset in this class, so later plain reads through the same accessor also
		/// fetch active tables and hook their events.
		/// </summary>
		private bool _registerEvents;
		
		/// <summary>
		/// RowChanged is raised for several actions, so the RowState check limits notifications to
		/// rows that are Modified or Added at that moment; rows in other states, such as Unchanged
		/// after changes are accepted, are ignored.
		/// </summary>
		private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			
			if (row != null)
			{
				if (row.RowState == DataRowState.Modified)
				{
					// Conversion errors are not caught here and propagate to the code that changed
					// the table.
					DaoGcSysSneDo itemModified = ConvertRecordToObject(row, _excludedFieldnames);
					
					if (daoUpdateEventHandlers != null) {
						daoUpdateEventHandlers(this, new GenericEventArgs<DaoGcSysSneDo>(itemModified, ActiveDataNotificationType.Update));
					}
				}
				else if (row.RowState == DataRowState.Added)
				{
					DaoGcSysSneDo itemNew = ConvertRecordToObject(row, _excludedFieldnames);
					
					if (daoUpdateEventHandlers != null) {
						daoUpdateEventHandlers(this, new GenericEventArgs<DaoGcSysSneDo>(itemNew, ActiveDataNotificationType.Insert));
					}
				}
			}
		}

		/// <summary>
		/// Only rows in the Deleted state are reported, as a Delete notification.
		/// </summary>
		private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			
			if (row != null)
			{
				if (row.RowState == DataRowState.Deleted)
				{
					// A deleted row's current values cannot be read through DataRow, so only
					// hrdwr_id is recovered and the notified object carries nothing else.
					DaoGcSysSneDo itemModified = mapOriginalPrimaryKeyToDao(row);
					
					if (daoUpdateEventHandlers != null) {
						daoUpdateEventHandlers(this, new GenericEventArgs<DaoGcSysSneDo>(itemModified, ActiveDataNotificationType.Delete));
					}
				}
			}
		}
		
		/// <summary>
		/// Returns an object whose only assigned field is hrdwr_id, taken through the helper for
		/// the row's original field value.
		/// </summary>
		private static DaoGcSysSneDo mapOriginalPrimaryKeyToDao(DataRow row)
		{
			return new DaoGcSysSneDo() {
        		Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row)
                
			};
		}
		
		/// <summary>
		/// Backing delegate for DaoUpdateEvent; it is null while nobody subscribes, which both row
		/// handlers check before invoking it.
		/// </summary>
		private EventHandler<GenericEventArgs<DaoGcSysSneDo>> daoUpdateEventHandlers;
		
		/// <summary>
		/// Fired if the table DaoGcSysSneDo record changes. This event would only fire if 'ActiveObject'  or 'ActiveList' methods were used!
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSysSneDo>> DaoUpdateEvent
		{
			// Lock-free add: combine the current list with the new handler and publish it only if
			// the field still holds the value read; if another thread changed it meanwhile,
			// CompareExchange returns that other value and the loop retries with it.
			add
			{
				EventHandler<GenericEventArgs<DaoGcSysSneDo>> observersCaught;
				EventHandler<GenericEventArgs<DaoGcSysSneDo>> observersOriginal;
				
				do {
					observersOriginal = daoUpdateEventHandlers;
					
					EventHandler<GenericEventArgs<DaoGcSysSneDo>> observersTarget = 
						(EventHandler<GenericEventArgs<DaoGcSysSneDo>>)Delegate.Combine(observersOriginal, value);
						
					observersCaught = System.Threading.Interlocked.CompareExchange(ref daoUpdateEventHandlers, 
								observersTarget, observersOriginal);
				} while (observersCaught != observersOriginal);
			}
			// Same retry loop with Delegate.Remove; removing a handler that is not subscribed
			// leaves the list unchanged.
			remove
			{
				EventHandler<GenericEventArgs<DaoGcSysSneDo>> observersCaught;
				EventHandler<GenericEventArgs<DaoGcSysSneDo>> observersOriginal;
				
				do {
					observersOriginal = daoUpdateEventHandlers;
					
					EventHandler<GenericEventArgs<DaoGcSysSneDo>> observersTarget = 
						(EventHandler<GenericEventArgs<DaoGcSysSneDo>>)Delegate.Remove(observersOriginal, value);
						
					observersCaught = System.Threading.Interlocked.CompareExchange(ref daoUpdateEventHandlers,
								observersTarget, observersOriginal);
				} while (observersCaught != observersOriginal);
			}
		}
#endregion RowChangedDeleted

		#region Overloaded

        /// <summary>
        /// Reads a list of DaoGcSysSneDo object by identifier and returns it with event support
        /// </summary>
        /// <param name="identifier">The key to query</param>
        /// <returns>List of requested objects</returns>
		public IList<DaoGcSysSneDo> QueryActiveList(DaoGcSysSneDoPrimaryKey identifier) {
			// An empty exclusion list means every column is read, the same as passing null.
			return QueryActiveList(identifier, emptyList);
		}

        /// <summary>
        /// Reads one DaoGcSysSneDo active record by identifier and return with event support
        /// </summary>
        /// <param name="identifier">The key to query</param>
        /// <returns>The requested object</returns>
		public DaoGcSysSneDo ReadActiveObject(DaoGcSysSneDoPrimaryKey identifier) {
			return ReadActiveObject(identifier, emptyList);
		}

        /// <summary>
        /// Reads a list of DaoGcSysSneDo object by identifier 
        /// </summary>
        /// <param name="identifier">The key to query</param>
        /// <returns>List of requested objects</returns>
		public IList<DaoGcSysSneDo> QueryList(DaoGcSysSneDoPrimaryKey identifier) {
			// The plain overloads pass the shared empty list and, unless an Active call has
			// already set the flag, return static data without events.
			return QueryList(identifier, emptyList);
		}

        /// <summary>
        /// Reads one DaoGcSysSneDo record by identifier
        /// </summary>
        /// <param name="identifier">The key to query</param>
        /// <returns>The matching object</returns>
		public DaoGcSysSneDo ReadObject(DaoGcSysSneDoPrimaryKey identifier) {
			return ReadObject(identifier, emptyList);
		}
		#endregion Overloaded
              
		
		/// <summary>
		/// Disposed the active data related event handlers, if not disposed they would stay active after this class has been terminated and could lead to unwanted event calls.
		/// </summary>
		public override void Dispose() {
 			// Only an active read stores _table, so a plain accessor has nothing to detach; -=
 			// accepts newly created delegates because delegates for the same method and target
 			// compare equal.
 			if (_table != null) {
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
				_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
		
				// The connection is given the active table before both references are dropped;
				// _registerEvents is not cleared, so this accessor still rejects a new Active
				// call.
				_con.RemoveActiveTable(_table);
				
				_table = null;
				_con = null;
			}
		}
    }
}
