/*
 * Maps rows of the sys_rem_do table to DaoGcSysRemDo objects and writes such objects back. Reads
 * build a select keyed on the given primary key, optionally narrowed to the columns not excluded,
 * and fetch a DataTable from the connection. Each row then goes through ConvertRecordToObject.
 * Writes build an update, insert or delete statement from the fields the object reports as used.
 * The active read variants set _registerEvents before delegating to the plain reads, so the
 * fetched table is kept in _table and its row events become DaoUpdateEvent notifications until
 * Dispose detaches them.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using System;
using System.Collections.Generic;
using System.Data;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Accessor for IDataAccessObject DaoGcSysRemDo.
	/// </summary>
	internal class DaoGcSysRemDoAccessor: DBAccessBase, ITableAccessorEx<DaoGcSysRemDo,DaoGcSysRemDoPrimaryKey>
	{
		// ****  Query & create objects ****
		#region methods ITable<DoGcSysRemDo, DaoGcSysRemDoPrimaryKey> Members
		/// <summary>
		/// Executes a query and returns the result as a list of data objects.
		/// </summary>
		/// <param name="identifier">primary key</param>
		/// <param name="excludedFieldnames">use a defined <see cref="List{T}"/> for excluding fields</param>
		/// <returns>list of data objects</returns>
		public IList<DaoGcSysRemDo> QueryList(DaoGcSysRemDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{


			CS3Trace t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);

			IList<DaoGcSysRemDo> results = new List<DaoGcSysRemDo>();
		
	        // Declared outside the try so the outer catch can report how far the row loop got; it
	        // stays 0 if the failure happens before the loop.
	        int i = 0;
            // Kept outside the try so error messages can include the statement; it is still empty
            // if the builder fails before ToString runs.
            string sql = string.Empty;

			try
			{
				SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
				builder.AddKeyBase(identifier);
				
				// Select fields are named only for a non-empty exclusion list; with null or an
				// empty list no AddSelectField call is made and column choice is left to the
				// builder. Example: excluding "value" and "timestamp" adds the other 13 of the 15
				// columns.
				if (excludedFieldnames != null && excludedFieldnames.Count>0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id")) builder.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref")) builder.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status")) builder.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive")) builder.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type")) builder.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat")) builder.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("timestamp")) builder.AddSelectField("timestamp");
					if (!excludedFieldnames.Contains("value")) builder.AddSelectField("value");
					if (!excludedFieldnames.Contains("pulse_duration")) builder.AddSelectField("pulse_duration");
					if (!excludedFieldnames.Contains("pulse_polarity_neg")) builder.AddSelectField("pulse_polarity_neg");
					if (!excludedFieldnames.Contains("dotimerref")) builder.AddSelectField("dotimerref");
					if (!excludedFieldnames.Contains("scanrate")) builder.AddSelectField("scanrate");
					if (!excludedFieldnames.Contains("rem_hrdwr_id")) builder.AddSelectField("rem_hrdwr_id");
					if (!excludedFieldnames.Contains("rem_name")) builder.AddSelectField("rem_name");
					if (!excludedFieldnames.Contains("linkref")) builder.AddSelectField("linkref");
				}
				sql = builder.ToString();
				t.Debug(msg => string.Format(logInfoSql, sql));

				DataTable table = null;
				// _registerEvents is set only by QueryActiveList and ReadActiveObject. Once set,
				// every later read on this instance takes the active branch.
				if (! _registerEvents)
				{
  					table = this.connection.CreateStaticTable(builder);
				}
				else
				{
  					table = this.connection.CreateActiveTable(builder);
				}

				t.Info(msg=> string.Format(logInfoCnt, table.Rows.Count.ToString()));

				// Despite its name, this counts rows whose conversion failed.
				int recordIsValidCounter = 0;

				for (i = 0; i < table.Rows.Count; i++)
				{
					DataRow row = table.Rows[i];
					// Created before the try so the catch still has an object to flag when
					// conversion throws. The list therefore always gets one entry per row, valid
					// or not.
					DaoGcSysRemDo element = new DaoGcSysRemDo();
					try
					{
						element = ConvertRecordToObject(row,excludedFieldnames);
						results.Add(element);
					}
					catch (Exception e)
					{
					   // ConvertRecordToObject wraps its failures in DaoGcCommonException, which
					   // is caught here. The row is kept as a flagged default object rather than
					   // aborting the whole list.
					   element.RecordIsValid=false;
					   element.RecordIsInvalidInfo=string.Format(errCommonErrorLoop2, e.Message ,i.ToString(), sql);
					   results.Add(element);
					   recordIsValidCounter++;
					   t.Warn(msg=> element.RecordIsInvalidInfo);
					}
				}

				// One summary error for the whole query, in addition to the per-row warnings
				// above.
				if (recordIsValidCounter>0)
				{
					t.Error(msg=> string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()),sql));
				}

				// The table is stored in _table so Dispose can later unsubscribe these handlers
				// and release it.
				if (_registerEvents)
				{
					table.RowChanged+=new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted+=new DataRowChangeEventHandler(table_RowDeleted);
					_table = table;
				}
			}
			catch (Exception e)
			{
				// Catches failures from the builder, the connection or the event wiring. The
				// message carries the loop index reached and the SQL text built so far.
				string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(),sql);
				t.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error,e);
			}

		    t.Debug(msg => logInfoEnd2);
		    return results;
		
		}

		/// <summary>
		/// Executes a query for one element and returns the result as a data object.
		/// </summary>
		/// <param name="identifier">primary key</param>
		/// <param name="excludedFieldnames">use a defined <see cref="List{T}"/> for excluding fields</param>
		/// <returns>data object</returns>
		public DaoGcSysRemDo ReadObject(DaoGcSysRemDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);

	        string sql= string.Empty;

			DaoGcSysRemDo element = null;

			try
			{
				SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
				builder.AddKeyBase(identifier);
				
				if (excludedFieldnames != null && excludedFieldnames.Count>0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id")) builder.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref")) builder.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status")) builder.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive")) builder.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type")) builder.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat")) builder.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("timestamp")) builder.AddSelectField("timestamp");
					if (!excludedFieldnames.Contains("value")) builder.AddSelectField("value");
					if (!excludedFieldnames.Contains("pulse_duration")) builder.AddSelectField("pulse_duration");
					if (!excludedFieldnames.Contains("pulse_polarity_neg")) builder.AddSelectField("pulse_polarity_neg");
					if (!excludedFieldnames.Contains("dotimerref")) builder.AddSelectField("dotimerref");
					if (!excludedFieldnames.Contains("scanrate")) builder.AddSelectField("scanrate");
					if (!excludedFieldnames.Contains("rem_hrdwr_id")) builder.AddSelectField("rem_hrdwr_id");
					if (!excludedFieldnames.Contains("rem_name")) builder.AddSelectField("rem_name");
					if (!excludedFieldnames.Contains("linkref")) builder.AddSelectField("linkref");
				}
				sql = builder.ToString();
				DataTable table = null;
				if (! _registerEvents)
				{
					table = this.connection.CreateStaticTable(builder);
				}
				else
				{
					table = this.connection.CreateActiveTable(builder);
				}

				// Unlike QueryList, the statement itself is not traced here, only the row count.
				t.Info(msg=>string.Format(logInfoCnt, table.Rows.Count));

				// Exactly one row is required. Zero rows, or two or more, raise an error carrying
				// the count.
				if (table.Rows.Count==1)
				{
					DataRow row = table.Rows[0];
					element =ConvertRecordToObject(row,excludedFieldnames); ;

					// Handlers are attached only when a row was found; otherwise the active table
					// is neither subscribed nor stored.
					if (_registerEvents)
					{
						table.RowChanged+=new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted+=new DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
					}
				}
				else
				{
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					t.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					// This exception is caught by the outer handler below, which logs again and
					// wraps it. The caller receives a DaoGcCommonException whose inner exception
					// is this one.
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception e)
			{
				// Built from the message and the SQL text. No row index applies because at most
				// one row is read.
				string error = string.Format(errCommonError2, e.Message, sql);
				t.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error,e);
			}

		     t.Debug(msg => logInfoEnd2);
		    return element;
		}

		/// <summary>
		/// Builds one object from a row, skipping every excluded column so its property is never
		/// assigned. It is used by both read methods and by the Modified and Added paths of
		/// table_RowChanged.
		/// </summary>
		private DaoGcSysRemDo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace t=this.CS3Trace();
			t.Debug(msg => logInfoBeg2);

			// ExcludedFieldnames prüfen. Objekt muss erzeugt werden. Excluded Fields werden danach kennzeichnet. Der GetMethoden liefern null
			if (excludedFieldnames == null)  
				excludedFieldnames=emptyList;

			DaoGcSysRemDo element  = null;
			try
			{
				// The object is created before any field is read, so a row with every column
				// excluded still yields an object.
				element= new DaoGcSysRemDo();
				if (!excludedFieldnames.Contains("hrdwr_id"))
				{
					element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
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
				if (!excludedFieldnames.Contains("pulse_duration"))
				{
					element.Pulse_duration = GetInt32FromDbField("pulse_duration", row);
				}
				if (!excludedFieldnames.Contains("pulse_polarity_neg"))
				{
					element.Pulse_polarity_neg = GetInt32FromDbField("pulse_polarity_neg", row);
				}
				if (!excludedFieldnames.Contains("dotimerref"))
				{
					element.Dotimerref = GetInt32FromDbField("dotimerref", row);
				}
				if (!excludedFieldnames.Contains("scanrate"))
				{
					element.Scanrate = GetInt32FromDbField("scanrate", row);
				}
				if (!excludedFieldnames.Contains("rem_hrdwr_id"))
				{
					element.Rem_hrdwr_id = GetStringFromDbField("rem_hrdwr_id", row);
				}
				if (!excludedFieldnames.Contains("rem_name"))
				{
					element.Rem_name = GetInt32FromDbField("rem_name", row);
				}
				if (!excludedFieldnames.Contains("linkref"))
				{
					element.Linkref = GetStringFromDbField("linkref", row);
				}
			}
			catch (Exception e)
			{
				// No statement is known at this level, so "n.a." stands in the place the callers
				// fill with SQL.
				string error = string.Format(errCommonError2, e.Message, "n.a.");

				t.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			t.Debug(msg => logInfoEnd2);
		    return element;
		}
		#endregion

		// ****  Write objects ****
		#region methods ITable<DaoGcSysRemDo, DaoGcSysRemDoPrimaryKey> Members

		/// <summary>
		/// Update an existing <see cref="DaoGcSysRemDo"/> object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>true if successful</returns>
		public bool UpdateObject(DaoGcSysRemDo obj)
		{
			CS3Trace t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			t.Debug(input => obj.ToString());

			bool ret = false;

			string sql=string.Empty;

			try
			{
				// Only fields the object marks as used via IsFieldUsed are written, so unset
				// properties leave their columns untouched.
				SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);
				
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					// The third argument is true only for hrdwr_id, the same column DeleteObject
					// and mapOriginalPrimaryKeyToDao use to identify a record.
					builder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					builder.AddValueField("adhref", obj.Adhref, false);
				}
				if (obj.IsFieldUsed("status"))
				{
					builder.AddValueField("status", obj.Status, false);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					builder.AddValueField("exclusive", obj.Exclusive, false);
				}
				if (obj.IsFieldUsed("type"))
				{
					builder.AddValueField("type", obj.Type, false);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					builder.AddValueField("chanformat", obj.Chanformat, false);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					builder.AddValueField("timestamp", obj.Timestamp, false);
				}
				if (obj.IsFieldUsed("value"))
				{
					builder.AddValueField("value", obj.Value, false);
				}
				if (obj.IsFieldUsed("pulse_duration"))
				{
					builder.AddValueField("pulse_duration", obj.Pulse_duration, false);
				}
				if (obj.IsFieldUsed("pulse_polarity_neg"))
				{
					builder.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg, false);
				}
				if (obj.IsFieldUsed("dotimerref"))
				{
					builder.AddValueField("dotimerref", obj.Dotimerref, false);
				}
				if (obj.IsFieldUsed("scanrate"))
				{
					builder.AddValueField("scanrate", obj.Scanrate, false);
				}
				if (obj.IsFieldUsed("rem_hrdwr_id"))
				{
					builder.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id, false);
				}
				if (obj.IsFieldUsed("rem_name"))
				{
					builder.AddValueField("rem_name", obj.Rem_name, false);
				}
				if (obj.IsFieldUsed("linkref"))
				{
					builder.AddValueField("linkref", obj.Linkref, false);
				}

				sql = builder.ToString();
				t.Debug(msg => string.Format(logInfoSql, sql));

				this.connection.ExecuteNonQuery(builder);
				// ret becomes true only after ExecuteNonQuery returns. Every failure leaves
				// through the catch as a DaoGcCommonException, so false is never returned.
				ret=true;
			}
			catch (Exception e)
			{
				ret = false;
				string error = string.Format(errCommonError2, e.Message, sql);

				t.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			t.Debug(msg => logInfoEnd2);
			return ret;
		}
		/// <summary>
		/// Insert a new <see cref="DaoGcSysRemDo"/> object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>true if successful</returns>
		public bool InsertObject(DaoGcSysRemDo obj)
		{
			CS3Trace t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			t.Debug(input => obj.ToString());

			bool ret = false;

			string sql= string.Empty;

			try
			{
				// Same field selection as UpdateObject but without the per-field flag. A column
				// not marked used is simply absent from the insert.
				SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
				
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					builder.AddValueField("hrdwr_id", obj.Hrdwr_id);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					builder.AddValueField("adhref", obj.Adhref);
				}
				if (obj.IsFieldUsed("status"))
				{
					builder.AddValueField("status", obj.Status);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					builder.AddValueField("exclusive", obj.Exclusive);
				}
				if (obj.IsFieldUsed("type"))
				{
					builder.AddValueField("type", obj.Type);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					builder.AddValueField("chanformat", obj.Chanformat);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					builder.AddValueField("timestamp", obj.Timestamp);
				}
				if (obj.IsFieldUsed("value"))
				{
					builder.AddValueField("value", obj.Value);
				}
				if (obj.IsFieldUsed("pulse_duration"))
				{
					builder.AddValueField("pulse_duration", obj.Pulse_duration);
				}
				if (obj.IsFieldUsed("pulse_polarity_neg"))
				{
					builder.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg);
				}
				if (obj.IsFieldUsed("dotimerref"))
				{
					builder.AddValueField("dotimerref", obj.Dotimerref);
				}
				if (obj.IsFieldUsed("scanrate"))
				{
					builder.AddValueField("scanrate", obj.Scanrate);
				}
				if (obj.IsFieldUsed("rem_hrdwr_id"))
				{
					builder.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id);
				}
				if (obj.IsFieldUsed("rem_name"))
				{
					builder.AddValueField("rem_name", obj.Rem_name);
				}
				if (obj.IsFieldUsed("linkref"))
				{
					builder.AddValueField("linkref", obj.Linkref);
				}

				sql = builder.ToString();
				t.Debug(msg => string.Format(logInfoSql, sql));

				this.connection.ExecuteNonQuery(builder);
				ret=true;
			}
			catch (Exception e)
			{
				ret = false;
				string error = string.Format(errCommonError2, e.Message, sql);

				t.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			t.Debug(msg => logInfoEnd2);
		
			return ret;
		}
		/// <summary>
		/// Delete an existing <see cref="DaoGcSysRemDo"/> object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>true if successful</returns>
		public bool DeleteObject(DaoGcSysRemDo obj)
		{
			CS3Trace t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			t.Debug(input => obj.ToString());

			bool ret = false;

			string sql="";

			try
			{
				SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
				// The delete is keyed only on hrdwr_id; every other property of obj is ignored.
				builder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

				sql = builder.ToString();
				t.Debug(msg => string.Format(logInfoSql, sql));

				this.connection.ExecuteNonQuery(builder);
				ret = true;
			}
			catch (Exception e)
			{
				ret = false;
				string error = string.Format(errCommonError2, e.Message, sql);

				t.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			t.Debug(msg => logInfoEnd2);

			return ret;
		}
		/// <summary>
		/// Create a new <see cref="DaoGcSysRemDo"/> object.
		/// <returns>new data access object</returns>
		/// </summary>
		public DaoGcSysRemDo CreateObject()
		{
			// Makes no database call; the object is only sent to the table through InsertObject or
			// UpdateObject.
			return new DaoGcSysRemDo();
		}

		public DaoGcSysRemDo ReadActiveObject(DaoGcSysRemDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// The flag is never cleared, not even by Dispose, so a second active call on the same
			// instance always throws. It is set before the read, so it stays set even if that read
			// fails.
			if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			_registerEvents = true;
			// Stored so the event handlers convert changed rows with the same exclusions. A null
			// list is allowed because ConvertRecordToObject treats null as empty.
			_excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}

		public IList<DaoGcSysRemDo> QueryActiveList(DaoGcSysRemDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
			return QueryList(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Raises DaoUpdateEvent for rows in the Modified state (Update) and the Added state
		/// (Insert). Rows in any other state are ignored. A conversion failure propagates to
		/// whatever raised the DataTable event.
		/// </summary>
		void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Modified)
			{
				var element = ConvertRecordToObject(row,_excludedFieldnames);
				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDo>(element, ActiveDataNotificationType.Update));
			}
			else if (row != null && row.RowState == DataRowState.Added)
			{
				var element = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDo>(element, ActiveDataNotificationType.Insert));
			}
		}

		/// <summary>
		/// Raises DaoUpdateEvent with Delete for rows already in the Deleted state. The payload
		/// carries only the key.
		/// </summary>
		void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Deleted)
			{
				// A deleted DataRow no longer exposes its current values in ADO.NET, so the key is
				// read from the original row version instead.
				var element = mapOriginalPrimaryKeyToDao(row);
				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDo>(element, ActiveDataNotificationType.Delete));
			}
		}


		/// <summary>
		/// Only Hrdwr_id is filled in, enough for a subscriber to identify which record was
		/// removed.
		/// </summary>
		private static DaoGcSysRemDo mapOriginalPrimaryKeyToDao(DataRow row)
		{
			return new DaoGcSysRemDo() {
				Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
};
		}



		/// <summary>
		/// Raised only from table_RowChanged and table_RowDeleted, so subscribers are notified only
		/// after an active query has wired up a table.
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSysRemDo>> DaoUpdateEvent;

		#endregion
		#region implicit interface sugar
		public IList<DaoGcSysRemDo> QueryActiveList(DaoGcSysRemDoPrimaryKey identifier)
		{
		    // emptyList means no exclusions, so no select fields are named for the query.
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
		#endregion


		/// <summary>
		/// Table name passed to every SQL builder in this accessor.
		/// </summary>
		private const string dbTable = "sys_rem_do";
		/// <summary>
		/// Holds the table from the last active read so Dispose can detach its handlers. A later
		/// active-mode read replaces it without unsubscribing the earlier one.
		/// </summary>
		private DataTable _table;
		/// <summary>
		/// Switches reads from static to active tables and enables event wiring; see
		/// ReadActiveObject for its lifetime.
		/// </summary>
		private bool _registerEvents = false;
		// ****  Logger ****
		private Logging log = Logging.GetInstance();
		// List for excluded fields
		private IList<string> _excludedFieldnames = emptyList;
		/// <summary>
		/// Static, so one instance is shared by all accessors of this type and passed as the
		/// exclusion list in many calls; adding to it would exclude columns everywhere.
		/// </summary>
		private static List<string> emptyList = new List<string>();	
		// This createss the dispose mechanism that prevents memory leak caused by event subcriptions for long living tables and active data
		public override void Dispose()
		{
			// The null check and the reset below make a repeated Dispose a no-op.
			if (_table != null)
			{
				// Removing a freshly created delegate works because delegates compare equal when
				// target and method match, so this detaches the handlers added by the read
				// methods.
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
				_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
			    _table.Dispose();
			    _table = null;
			}
		}
	}
}
