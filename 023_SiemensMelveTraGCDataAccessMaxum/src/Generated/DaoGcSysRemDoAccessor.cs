/*
 * Reads, inserts, updates and deletes rows of the sys_rem_do table and maps each row to and from a
 * DaoGcSysRemDo, keyed on hrdwr_id. Reads build a SqlSelectBuilder from the primary key and an
 * optional list of excluded column names, then hand each row to ConvertRecordToObject.
 * ReadActiveObject and QueryActiveList set _registerEvents before calling the plain read methods,
 * so the connection creates an active table whose RowChanged and RowDeleted events are turned into
 * DaoUpdateEvent notifications. The active table and its connection are kept in _table and _con so
 * that Dispose can unhook the handlers and hand the table back to the connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>	
	/// This class implements all methods to read/manipulate data from DB 
	/// </summary>	
	internal class DaoGcSysRemDoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysRemDo, DaoGcSysRemDoPrimaryKey>, IActiveTableAccessor<DaoGcSysRemDo, DaoGcSysRemDoPrimaryKey>
	{
		private const string dbTable = "sys_rem_do";
		/// <summary>
		/// One static empty list shared by every instance, used as the "exclude nothing" value
		/// wherever a caller gives no list.
		/// </summary>
		private static List<string> emptyList = new List<string>();
		/// <summary>
		/// Writes to the event log on every failure path, in addition to the per-call trace.
		/// </summary>
		private Logging log = Logging.GetInstance();
				
		// Table to watch for changes
		private DataTable _table;
		// Connection object which manages changes
		private RtrdbConnection _con;
		/// <summary>
		/// Set only by ReadActiveObject or QueryActiveList and never cleared in this class, so once
		/// true, every later read on this instance also builds an active table and hooks events.
		/// </summary>
		private bool _registerEvents;
		/// <summary>
		/// Starts as the shared empty list so that the row event handlers always have a list to
		/// pass to ConvertRecordToObject.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;
		
		/// <summary>	
		/// This method returns the specified records based on the given identifier. 
		/// </summary>
		public IList<DaoGcSysRemDo> QueryList(DaoGcSysRemDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			var trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			IList<DaoGcSysRemDo> restultList = new List<DaoGcSysRemDo>();
			// Declared outside the try so the outer catch can report the row index that was
			// reached when the failure happened.
			int i = 0;
			// Kept outside the try so the error message can include the SQL text, or an empty
			// string if the failure came before it was built.
			string sql = string.Empty;
			try
			{
				DataTable table = null;
				// Counts rows whose conversion failed, despite the name.
				var recordIsValidCounter = 0;
				SqlSelectBuilder build = new SqlSelectBuilder(dbTable);
				build.AddKeyBase(identifier);

				// A null or empty list adds no select fields at all. Otherwise every column not in
				// the list is named explicitly. For example, excluding "value" and "linkref" adds
				// the other 14 of the 16 columns, and ConvertRecordToObject then leaves Value and
				// Linkref at their defaults.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
            if (!excludedFieldnames.Contains("hrdwr_id")) { build.AddSelectField("hrdwr_id"); }
            if (!excludedFieldnames.Contains("adhref")) { build.AddSelectField("adhref"); }
            if (!excludedFieldnames.Contains("status")) { build.AddSelectField("status"); }
            if (!excludedFieldnames.Contains("exclusive")) { build.AddSelectField("exclusive"); }
            if (!excludedFieldnames.Contains("type")) { build.AddSelectField("type"); }
            if (!excludedFieldnames.Contains("chanformat")) { build.AddSelectField("chanformat"); }
            if (!excludedFieldnames.Contains("value")) { build.AddSelectField("value"); }
            if (!excludedFieldnames.Contains("pulse_duration")) { build.AddSelectField("pulse_duration"); }
            if (!excludedFieldnames.Contains("pulse_polarity_neg")) { build.AddSelectField("pulse_polarity_neg"); }
            if (!excludedFieldnames.Contains("dotimerref")) { build.AddSelectField("dotimerref"); }
            if (!excludedFieldnames.Contains("use_failsafe")) { build.AddSelectField("use_failsafe"); }
            if (!excludedFieldnames.Contains("failsafe_value")) { build.AddSelectField("failsafe_value"); }
            if (!excludedFieldnames.Contains("scanrate")) { build.AddSelectField("scanrate"); }
            if (!excludedFieldnames.Contains("rem_hrdwr_id")) { build.AddSelectField("rem_hrdwr_id"); }
            if (!excludedFieldnames.Contains("rem_name")) { build.AddSelectField("rem_name"); }
            if (!excludedFieldnames.Contains("linkref")) { build.AddSelectField("linkref"); }
				}

				sql = build.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));

				table = null;
				// _registerEvents picks the table kind; only an active table is tracked by the
				// connection for later changes.
				if (!_registerEvents)
					table = connection.CreateStaticTable(build);
				else
					table = connection.CreateActiveTable(build);
				
        trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
				// With zero rows the loop is skipped and an empty list is returned, not an error.
				if (table.Rows.Count >= 1)
				{
					for (i = 0; i < table.Rows.Count; i++)
					{
						DataRow row = table.Rows[i];
						var element = new DaoGcSysRemDo();
						// Each row gets its own try, so one bad row does not abort the whole
						// query.
						try
						{
							element = ConvertRecordToObject(row, excludedFieldnames);
							restultList.Add(element);
						}
						catch (Exception exc)
						{
							// The assignment on the line above never happened, so this is still
							// the blank object created for this row. It is flagged invalid and
							// added anyway, so the result keeps one entry per row. For example,
							// with 5 rows where row 3 fails, the list holds 5 entries, one marked
							// invalid, and the counter ends at 1.
							element.RecordIsValid = false;
							element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, exc.Message, i.ToString(), sql);
							restultList.Add(element);
							recordIsValidCounter++;
	            trace.Warn(msg => element.RecordIsInvalidInfo);
						}
					}
					// One summary error is traced after the loop, on top of the per-row warnings.
					if (recordIsValidCounter > 0)
						trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}

				
				// Handlers are attached after the rows are read, so the initial load itself raises
				// no DaoUpdateEvent.
				if (_registerEvents)
				{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						
						// Register Events for global clean up
						_table = table;
						_con = connection;
				}
			}
			catch (Exception exc)
			{
				// Wraps any failure, including one from building the SQL or creating the table, in
				// a DaoGcCommonException that carries the message, the row index and the SQL text.
				var error = string.Format(errCommonErrorLoop2, exc.Message, i.ToString(), sql);
				trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return restultList;
		} 
		
		/// <summary>	
		/// This method returns the specified records based on the given identifier. 
		/// </summary>
		public DaoGcSysRemDo ReadObject(DaoGcSysRemDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			var trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			string sql = string.Empty;
			DaoGcSysRemDo element = null;
			try
			{
				SqlSelectBuilder build = new SqlSelectBuilder(dbTable);
				build.AddKeyBase(identifier);

				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
            if (!excludedFieldnames.Contains("hrdwr_id")) { build.AddSelectField("hrdwr_id"); }
            if (!excludedFieldnames.Contains("adhref")) { build.AddSelectField("adhref"); }
            if (!excludedFieldnames.Contains("status")) { build.AddSelectField("status"); }
            if (!excludedFieldnames.Contains("exclusive")) { build.AddSelectField("exclusive"); }
            if (!excludedFieldnames.Contains("type")) { build.AddSelectField("type"); }
            if (!excludedFieldnames.Contains("chanformat")) { build.AddSelectField("chanformat"); }
            if (!excludedFieldnames.Contains("value")) { build.AddSelectField("value"); }
            if (!excludedFieldnames.Contains("pulse_duration")) { build.AddSelectField("pulse_duration"); }
            if (!excludedFieldnames.Contains("pulse_polarity_neg")) { build.AddSelectField("pulse_polarity_neg"); }
            if (!excludedFieldnames.Contains("dotimerref")) { build.AddSelectField("dotimerref"); }
            if (!excludedFieldnames.Contains("use_failsafe")) { build.AddSelectField("use_failsafe"); }
            if (!excludedFieldnames.Contains("failsafe_value")) { build.AddSelectField("failsafe_value"); }
            if (!excludedFieldnames.Contains("scanrate")) { build.AddSelectField("scanrate"); }
            if (!excludedFieldnames.Contains("rem_hrdwr_id")) { build.AddSelectField("rem_hrdwr_id"); }
            if (!excludedFieldnames.Contains("rem_name")) { build.AddSelectField("rem_name"); }
            if (!excludedFieldnames.Contains("linkref")) { build.AddSelectField("linkref"); }
				}

				sql = build.ToString();
				DataTable table = null;
				if (!_registerEvents)
					table = connection.CreateStaticTable(build);
				else
					table = connection.CreateActiveTable(build);

        trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
				// Exactly one row is required. With 0 or 2 rows the else branch throws with that
				// count in the message.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					element = ConvertRecordToObject(row, excludedFieldnames);

					// Events are hooked only when a single row was found; in every other case the
					// method throws before this point.
					if (_registerEvents)
					{
							table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
							table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
							// Register Events for global clean up
							_table = table;
							_con = connection;
					}
				}
				else
				{
          // This exception is raised inside the try, so the catch below logs it a second time and
          // wraps it in another DaoGcCommonException.
          var error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
          trace.Error(msgRetrieveError => error);
          log.LogEvent(LoggingSeverity.Error, error);
          throw new DaoGcCommonException(error);
				}
			}
			catch (Exception exc)
			{
        var error = string.Format(errCommonError2, exc.Message, sql);
        trace.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return element;
		} 
		
		/// <summary>	
		/// This method converts a DateRow 1:1 into the Dao. 
		/// </summary>
		private DaoGcSysRemDo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			var trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			
			// Normalises null so that the Contains checks below work. Excluded columns keep the
			// DaoGcSysRemDo default values.
			if (excludedFieldnames == null) excludedFieldnames = emptyList;  
			
			DaoGcSysRemDo element = null;
			try
			{
				element = new DaoGcSysRemDo();
        			
        			if (!excludedFieldnames.Contains("hrdwr_id")) { element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null); }				
        			// Each column is read with a getter that matches its property type: string for
        			// the identifier columns, Int32 for references and numeric settings, Boolean
        			// for flags.
        			if (!excludedFieldnames.Contains("adhref")) { element.Adhref = GetInt32FromDbField("adhref", row); }
        			if (!excludedFieldnames.Contains("status")) { element.Status = GetInt32FromDbField("status", row); }
        			if (!excludedFieldnames.Contains("exclusive")) { element.Exclusive = GetBooleanFromDbField("exclusive", row); }
        			if (!excludedFieldnames.Contains("type")) { element.Type = GetInt32FromDbField("type", row); }
        			if (!excludedFieldnames.Contains("chanformat")) { element.Chanformat = GetInt32FromDbField("chanformat", row); }
        			if (!excludedFieldnames.Contains("value")) { element.Value = GetBooleanFromDbField("value", row); }
        			if (!excludedFieldnames.Contains("pulse_duration")) { element.Pulse_duration = GetInt32FromDbField("pulse_duration", row); }
        			if (!excludedFieldnames.Contains("pulse_polarity_neg")) { element.Pulse_polarity_neg = GetInt32FromDbField("pulse_polarity_neg", row); }
        			if (!excludedFieldnames.Contains("dotimerref")) { element.Dotimerref = GetInt32FromDbField("dotimerref", row); }
        			if (!excludedFieldnames.Contains("use_failsafe")) { element.Use_failsafe = GetBooleanFromDbField("use_failsafe", row); }
        			if (!excludedFieldnames.Contains("failsafe_value")) { element.Failsafe_value = GetBooleanFromDbField("failsafe_value", row); }
        			if (!excludedFieldnames.Contains("scanrate")) { element.Scanrate = GetInt32FromDbField("scanrate", row); }
        			if (!excludedFieldnames.Contains("rem_hrdwr_id")) { element.Rem_hrdwr_id = GetStringFromDbField("rem_hrdwr_id", row, null); }
        			if (!excludedFieldnames.Contains("rem_name")) { element.Rem_name = GetInt32FromDbField("rem_name", row); }
        			if (!excludedFieldnames.Contains("linkref")) { element.Linkref = GetStringFromDbField("linkref", row, null); }			
				}
				catch (Exception exc)
				{
          // No SQL exists at this level, so "n.a." fills that slot. QueryList catches this per
          // row, while ReadObject and the event handlers let it pass on to their callers.
          var error = string.Format(errCommonError2, exc.Message, "n.a.");
          trace.Error(msg => error);
          log.LogEvent(LoggingSeverity.Error, error);
          throw new DaoGcCommonException(error, exc);
				}
			trace.Debug(msg => logInfoEnd2);
			return element;
		} 
		
		/// <summary>	
		/// This method updates the passed object in the database. 
		/// </summary>
		public Boolean UpdateObject(DaoGcSysRemDo obj)
		{
			var trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			// The object's text is written only to the debug trace.
			trace.Debug(input => obj.ToString());
			Boolean result = false;
			string sql = string.Empty;
			try
			{
				SqlUpdateBuilder build = new SqlUpdateBuilder(dbTable);
        			// Only fields for which obj.IsFieldUsed returns true go into the statement.
        			// hrdwr_id is the only one passed with true as the third argument; all the
        			// others pass false.
        			if (obj.IsFieldUsed("hrdwr_id")) { build.AddValueField("hrdwr_id", obj.Hrdwr_id, true); }
        			if (obj.IsFieldUsed("adhref")) { build.AddValueField("adhref", obj.Adhref, false); }
        			if (obj.IsFieldUsed("status")) { build.AddValueField("status", obj.Status, false); }
        			if (obj.IsFieldUsed("exclusive")) { build.AddValueField("exclusive", obj.Exclusive, false); }
        			if (obj.IsFieldUsed("type")) { build.AddValueField("type", obj.Type, false); }
        			if (obj.IsFieldUsed("chanformat")) { build.AddValueField("chanformat", obj.Chanformat, false); }
        			if (obj.IsFieldUsed("value")) { build.AddValueField("value", obj.Value, false); }
        			if (obj.IsFieldUsed("pulse_duration")) { build.AddValueField("pulse_duration", obj.Pulse_duration, false); }
        			if (obj.IsFieldUsed("pulse_polarity_neg")) { build.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg, false); }
        			if (obj.IsFieldUsed("dotimerref")) { build.AddValueField("dotimerref", obj.Dotimerref, false); }
        			if (obj.IsFieldUsed("use_failsafe")) { build.AddValueField("use_failsafe", obj.Use_failsafe, false); }
        			if (obj.IsFieldUsed("failsafe_value")) { build.AddValueField("failsafe_value", obj.Failsafe_value, false); }
        			if (obj.IsFieldUsed("scanrate")) { build.AddValueField("scanrate", obj.Scanrate, false); }
        			if (obj.IsFieldUsed("rem_hrdwr_id")) { build.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id, false); }
        			if (obj.IsFieldUsed("rem_name")) { build.AddValueField("rem_name", obj.Rem_name, false); }
        			if (obj.IsFieldUsed("linkref")) { build.AddValueField("linkref", obj.Linkref, false); }

				sql = build.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				
				// The method returns true only after this call succeeds; any failure throws, so
				// false is never returned to the caller.
				connection.ExecuteNonQuery(build);
				result = true;
			}
			catch (Exception exc)
			{
				result = false;
        var error = string.Format(errCommonError2, exc.Message, sql);
        trace.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return result;
		} 
		
		/// <summary>	
		/// This method inserts the passed object in the database. 
		/// </summary>
		public Boolean InsertObject(DaoGcSysRemDo obj)
		{
			var trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			Boolean result = false;
			string sql = string.Empty;
			try
			{
				SqlInsertBuilder build = new SqlInsertBuilder(dbTable);
        			// Unlike the update, the insert builder takes just the name and value for each
        			// used field.
        			if (obj.IsFieldUsed("hrdwr_id")) { build.AddValueField("hrdwr_id", obj.Hrdwr_id); }
        			if (obj.IsFieldUsed("adhref")) { build.AddValueField("adhref", obj.Adhref); }
        			if (obj.IsFieldUsed("status")) { build.AddValueField("status", obj.Status); }
        			if (obj.IsFieldUsed("exclusive")) { build.AddValueField("exclusive", obj.Exclusive); }
        			if (obj.IsFieldUsed("type")) { build.AddValueField("type", obj.Type); }
        			if (obj.IsFieldUsed("chanformat")) { build.AddValueField("chanformat", obj.Chanformat); }
        			if (obj.IsFieldUsed("value")) { build.AddValueField("value", obj.Value); }
        			if (obj.IsFieldUsed("pulse_duration")) { build.AddValueField("pulse_duration", obj.Pulse_duration); }
        			if (obj.IsFieldUsed("pulse_polarity_neg")) { build.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg); }
        			if (obj.IsFieldUsed("dotimerref")) { build.AddValueField("dotimerref", obj.Dotimerref); }
        			if (obj.IsFieldUsed("use_failsafe")) { build.AddValueField("use_failsafe", obj.Use_failsafe); }
        			if (obj.IsFieldUsed("failsafe_value")) { build.AddValueField("failsafe_value", obj.Failsafe_value); }
        			if (obj.IsFieldUsed("scanrate")) { build.AddValueField("scanrate", obj.Scanrate); }
        			if (obj.IsFieldUsed("rem_hrdwr_id")) { build.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id); }
        			if (obj.IsFieldUsed("rem_name")) { build.AddValueField("rem_name", obj.Rem_name); }
        			if (obj.IsFieldUsed("linkref")) { build.AddValueField("linkref", obj.Linkref); }

				sql = build.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				
				// Returns true on success; errors are wrapped and rethrown, never reported through
				// the return value.
				connection.ExecuteNonQuery(build);
				result = true;
			}
			catch (Exception exc)
			{
				result = false;
        var error = string.Format(errCommonError2, exc.Message, sql);
        trace.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return result;
		} 
		
		/// <summary>	
		/// This method deletes the passed object in the database. 
		/// </summary>
		public Boolean DeleteObject(DaoGcSysRemDo obj)
		{
			var trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			Boolean result = false;
			var sql = "";
			try
			{
				SqlDeleteBuilder build = new SqlDeleteBuilder(dbTable);
				
				// Only hrdwr_id is used to match the row to delete; every other field of obj is
				// ignored.
				build.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

				sql = build.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				
				connection.ExecuteNonQuery(build);
				result = true;
			}
			catch (Exception exc)
			{
				result = false;
        var error = string.Format(errCommonError2, exc.Message, sql);
        trace.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return result;
		} 
		
		/// <summary>	
		/// This method create an empty object
		/// </summary>
		public DaoGcSysRemDo CreateObject()
		{
			// Builds the object in memory only, with no database access.
			return new DaoGcSysRemDo();
		}
		
		/// <summary>
		/// Gets an active record. This means if the record is changed, changes are notified to the caller through table_RowChanged
		/// as well as when the connection closes the table gets cleared and unregistered	
    /// This method returns the specified records based on the given identifier. 
		/// </summary>
		public DaoGcSysRemDo ReadActiveObject(DaoGcSysRemDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// An accessor can hold only one active table, because _table and _con have room for
			// just one.
			if (_registerEvents)
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			// The flag is set before the read, so it stays set even if the read throws, and later
			// active calls on this instance then fail here.
			_registerEvents = true;
			// Saved so that rows reported later by the event handlers are converted with the same
			// exclusions as the first read.
			_excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}
		
		/// <summary>
		/// Gets an active record. This means if the record is changed, changes are notified to the caller through table_RowChanged
		/// as well as when the connection closes the table gets cleared and unregistered
    /// This method returns the specified records based on the given identifier. 		
		/// </summary>
		public IList<DaoGcSysRemDo> QueryActiveList(DaoGcSysRemDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Same one-query-per-accessor rule as ReadActiveObject.
			if (_registerEvents)
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
			return QueryList(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Raised by the active table. Rows in the Modified state become Update notifications,
		/// Added rows become Insert notifications, and any other state raises nothing.
		/// </summary>
		private void table_RowChanged(Object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;

			if (row != null && row.RowState == DataRowState.Modified)
			{
				// The whole row is converted again, so subscribers receive all non-excluded fields
				// and not just the changed ones.
				DaoGcSysRemDo element = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDo>(element, ActiveDataNotificationType.Update));
				}
			}
			else if (row != null && row.RowState == DataRowState.Added)
			{
				DaoGcSysRemDo element = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDo>(element, ActiveDataNotificationType.Insert));
				}
			}
		}
		
		/// <summary>
		/// Only rows in the Deleted state raise a Delete notification.
		/// </summary>
		private void table_RowDeleted(Object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;

			if (row != null && row.RowState == DataRowState.Deleted)
			{
				// A deleted DataRow no longer exposes its current values, so only the key is taken
				// from the row's original values.
				DaoGcSysRemDo element = mapOriginalPrimaryKeyToDao(row);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDo>(element, ActiveDataNotificationType.Delete));
				}
			}
		}
		/// <summary>
		/// The returned object has only Hrdwr_id set, which is enough for subscribers to tell which
		/// record was deleted.
		/// </summary>
		private static DaoGcSysRemDo mapOriginalPrimaryKeyToDao(DataRow row)
		{
			return new DaoGcSysRemDo()
			{
				Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
			};
		}
		
		/// <summary>
		/// Raised only from the two row handlers, and only when at least one subscriber is
		/// attached.
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSysRemDo>> DaoUpdateEvent;

		/// <summary>
		/// The empty list means no exclusions, which skips the select-field block in the read
		/// methods.
		/// </summary>
		public IList<DaoGcSysRemDo> QueryActiveList(DaoGcSysRemDoPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}
		public DaoGcSysRemDo ReadActiveObject(DaoGcSysRemDoPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}
		public IList<DaoGcSysRemDo> QueryList(DaoGcSysRemDoPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}
		public DaoGcSysRemDo ReadObject(DaoGcSysRemDoPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}
		
		/// <summary>	
		/// Remove the registered events here and set the dataset to null
		/// </summary>
    public override void Dispose()
    {
    	// _table is non-null only after an active read succeeded, so Dispose does nothing for an
    	// accessor used only for plain reads or writes.
    	if (_table != null)
    	{
    		// Removing a handler with a new delegate works because delegate equality compares the
    		// target and the method, so the same instance handlers added earlier are detached.
    		_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
    		_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
    		
    		// Hands the table back to the connection that created it. _con was stored together
    		// with _table, so it is non-null here.
    		_con.RemoveActiveTable(_table);
    		_table = null;
    		_con = null;
    	}
    }		
	}
}
