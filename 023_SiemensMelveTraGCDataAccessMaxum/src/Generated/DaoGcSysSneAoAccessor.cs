/*
 * Maps rows of the "sys_sne_ao" table to DaoGcSysSneAo objects and writes such objects back
 * through SQL builders run on the inherited connection. Reads build a select from a primary key
 * and an optional list of excluded columns, load a DataTable, and turn rows into objects through
 * ConvertRecordToObject. The active read variants set _registerEvents before calling the same read
 * path. That path then creates an active table, subscribes to its row events and keeps the table
 * and connection, so later row changes are converted and raised through DaoUpdateEvent until
 * Dispose detaches them. Insert and update send only the fields the object reports as used, delete
 * matches on hrdwr_id, and every failure is logged and rethrown as DaoGcCommonException.
 */
#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	
	using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
	using Siemens.MelveTra.GC.CommonUtilities;
	using Siemens.MelveTra.GC.DbAccess;

	/// <summary>
	/// An instance holds state for at most one active query (_registerEvents, _excludedFieldnames,
	/// _table, _con), so an active reader should get its own accessor and be disposed when change
	/// notifications are no longer wanted.
	/// </summary>
	internal class DaoGcSysSneAoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysSneAo, DaoGcSysSneAoPrimaryKey>
	{
		/// <summary>
		/// Table name handed to every select, update, insert and delete builder in this class.
		/// </summary>
		const string dbTable = "sys_sne_ao";

		public DaoGcSysSneAoAccessor()
			: base()
		{
		}

		/// <summary>
		/// Set only when an active read subscribes to row events; Dispose needs this exact instance
		/// to remove the same handlers, and it stays null for static reads.
		/// </summary>
		DataTable _table;
		/// <summary>
		/// Connection that created the active table, kept so Dispose can call RemoveActiveTable on
		/// that same connection.
		/// </summary>
		RtrdbConnection _con;

		/// <summary>
		/// Returns one element per row loaded for the key; a row that fails to convert is still
		/// returned, flagged invalid, instead of aborting the whole list.
		/// </summary>
		public IList<DaoGcSysSneAo> QueryList(DaoGcSysSneAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			
			IList<DaoGcSysSneAo> elements = new List<DaoGcSysSneAo>();

			// Declared outside the try so the outer catch can report the row position and the SQL
			// text; sql stays empty if the failure happens before the statement is rendered.
			int index = 0;
			string sql = string.Empty;

			try
			{
				// Build sql statement
				SqlSelectBuilder sqlStmt = new SqlSelectBuilder(dbTable);

				// The identifier's key becomes the row filter of the select.
				sqlStmt.AddKeyBase(identifier);

				// Add fields to select list
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if ( !excludedFieldnames.Contains("hrdwr_id") )
					{
						sqlStmt.AddSelectField("hrdwr_id");
					}
					if ( !excludedFieldnames.Contains("adhref") )
					{
						sqlStmt.AddSelectField("adhref");
					}
					if ( !excludedFieldnames.Contains("status") )
					{
						sqlStmt.AddSelectField("status");
					}
					if ( !excludedFieldnames.Contains("exclusive") )
					{
						sqlStmt.AddSelectField("exclusive");
					}
					if ( !excludedFieldnames.Contains("type") )
					{
						sqlStmt.AddSelectField("type");
					}
					if ( !excludedFieldnames.Contains("chanformat") )
					{
						sqlStmt.AddSelectField("chanformat");
					}
					if ( !excludedFieldnames.Contains("fracfs_value") )
					{
						sqlStmt.AddSelectField("fracfs_value");
					}
					if ( !excludedFieldnames.Contains("rawvalue") )
					{
						sqlStmt.AddSelectField("rawvalue");
					}
					if ( !excludedFieldnames.Contains("rampable") )
					{
						sqlStmt.AddSelectField("rampable");
					}
					if ( !excludedFieldnames.Contains("datatype") )
					{
						sqlStmt.AddSelectField("datatype");
					}
					if ( !excludedFieldnames.Contains("use_failsafe") )
					{
						sqlStmt.AddSelectField("use_failsafe");
					}
					if ( !excludedFieldnames.Contains("failsafe_value") )
					{
						sqlStmt.AddSelectField("failsafe_value");
					}
					if ( !excludedFieldnames.Contains("module_id") )
					{
						sqlStmt.AddSelectField("module_id");
					}
					if ( !excludedFieldnames.Contains("channel") )
					{
						sqlStmt.AddSelectField("channel");
					}
					if ( !excludedFieldnames.Contains("pic_id") )
					{
						sqlStmt.AddSelectField("pic_id");
					}
				}

				sql = sqlStmt.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				// The flag set by QueryActiveList or ReadActiveObject decides whether the table is
				// registered for change notifications (active) or loaded once (static).
				DataTable table = _registerEvents ?
				    connection.CreateActiveTable(sqlStmt) :
				    connection.CreateStaticTable(sqlStmt);

				// Process output
				trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
				
				// Counts rows whose conversion threw; for example, 5 rows with row 2 failing give
				// a list of 5 elements and a count of 1.
				int recordIsValidCounter = 0;
				for (index = 0; index < table.Rows.Count; index++)
				{
					DataRow currentRow = table.Rows[index];
					// This fresh instance is what gets flagged in the catch, because the
					// assignment on the next step never happens when conversion throws.
					DaoGcSysSneAo element = new DaoGcSysSneAo();
					try
					{
						element = ConvertRecordToObject(currentRow, excludedFieldnames);
						elements.Add(element);
					}
					catch (Exception error)
					{
						// The flagged element keeps default field values; the message carries the
						// error, the row index and the SQL so callers can tell which row failed.
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, error.Message, index.ToString(), sql);
						elements.Add(element);
						recordIsValidCounter++;
						
						trace.Warn(msg => element.RecordIsInvalidInfo);
					}
				}
				// One summary error covers all invalid rows, in addition to the per-row warnings.
				if (recordIsValidCounter > 0)
				{
					trace.Error(msg => string.Format(this.errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}

				// Handlers are attached only after every row has been converted, so the initial
				// load raises no DaoUpdateEvent notifications.
				if (_registerEvents)
				{
					table.RowChanged += table_RowChanged;
					table.RowDeleted += table_RowDeleted;

					// It is necessary to store a reference to the DataTable,
					// so we can remove the event-handlers later.
					_table = table;
					// Also need to reference the RtrdbConnection object to which the DataTable is
					// registered.
					_con = connection;
				}
			}
			catch (Exception error)
			{
				// Reached for failures outside the per-row catch (building, loading, event
				// hookup); index is 0 before the loop and equals the row count after it.
				string errorMessage = string.Format(errCommonErrorLoop2, error.Message, index.ToString(), sql);
				trace.Error(msg => errorMessage);

				log.LogEvent(LoggingSeverity.Error, errorMessage);
				throw new DaoGcCommonException(errorMessage, error);
			}

			trace.Debug(msg => logInfoEnd2);
			
			return elements;
		}
		
		/// <exception cref="DaoGcCommonException">If data retrieval is not possible.</exception>
		public DaoGcSysSneAo ReadObject(DaoGcSysSneAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);

			string sql = string.Empty;

			DaoGcSysSneAo theResult = null;
			
			try
			{
				// Build sql statement
				SqlSelectBuilder sqlStmt = new SqlSelectBuilder(dbTable);

				sqlStmt.AddKeyBase(identifier);

				// Add fields to select list
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if ( !excludedFieldnames.Contains("hrdwr_id") )
					{
						sqlStmt.AddSelectField("hrdwr_id");
					}
					if ( !excludedFieldnames.Contains("adhref") )
					{
						sqlStmt.AddSelectField("adhref");
					}
					if ( !excludedFieldnames.Contains("status") )
					{
						sqlStmt.AddSelectField("status");
					}
					if ( !excludedFieldnames.Contains("exclusive") )
					{
						sqlStmt.AddSelectField("exclusive");
					}
					if ( !excludedFieldnames.Contains("type") )
					{
						sqlStmt.AddSelectField("type");
					}
					if ( !excludedFieldnames.Contains("chanformat") )
					{
						sqlStmt.AddSelectField("chanformat");
					}
					if ( !excludedFieldnames.Contains("fracfs_value") )
					{
						sqlStmt.AddSelectField("fracfs_value");
					}
					if ( !excludedFieldnames.Contains("rawvalue") )
					{
						sqlStmt.AddSelectField("rawvalue");
					}
					if ( !excludedFieldnames.Contains("rampable") )
					{
						sqlStmt.AddSelectField("rampable");
					}
					if ( !excludedFieldnames.Contains("datatype") )
					{
						sqlStmt.AddSelectField("datatype");
					}
					if ( !excludedFieldnames.Contains("use_failsafe") )
					{
						sqlStmt.AddSelectField("use_failsafe");
					}
					if ( !excludedFieldnames.Contains("failsafe_value") )
					{
						sqlStmt.AddSelectField("failsafe_value");
					}
					if ( !excludedFieldnames.Contains("module_id") )
					{
						sqlStmt.AddSelectField("module_id");
					}
					if ( !excludedFieldnames.Contains("channel") )
					{
						sqlStmt.AddSelectField("channel");
					}
					if ( !excludedFieldnames.Contains("pic_id") )
					{
						sqlStmt.AddSelectField("pic_id");
					}
				}

				sql = sqlStmt.ToString();

				DataTable table = _registerEvents ?
				    connection.CreateActiveTable(sqlStmt) :
				    connection.CreateStaticTable(sqlStmt);

				trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

				// Zero rows or several rows both count as failure; event handlers are attached
				// only in this single-row path.
				if (table.Rows.Count == 1)
				{
					DataRow currentRow = table.Rows[0];
					DaoGcSysSneAo result = ConvertRecordToObject(currentRow, excludedFieldnames);

					theResult = result;

					if (_registerEvents)
					{
						table.RowChanged += table_RowChanged;
						table.RowDeleted += table_RowDeleted;

						// It is necessary to store a reference to the DataTable,
						// so we can remove the event-handlers later.
						_table = table;
						// Also need to reference the RtrdbConnection object to which the DataTable is
						// registered.
						_con = connection;
					}
				}
				else
				{
					// The exception thrown here is caught by the catch below and wrapped again, so
					// callers receive a DaoGcCommonException whose inner exception carries this
					// row-count message.
					string msgRetrieveError = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trace.Error(msg => msgRetrieveError);

					log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
					throw new DaoGcCommonException(msgRetrieveError);
				}
			}
			catch (Exception error)
			{
				// Every failure, including the row-count case above, is logged and rethrown with
				// the SQL text.
				string msgRetrieveError = string.Format(errCommonError2, error.Message, sql);
				trace.Error(msg => msgRetrieveError);
				
				log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
				throw new DaoGcCommonException(msgRetrieveError, error);
			}
			
			trace.Debug(msg => logInfoEnd2);

			return theResult;
		}

		/// <summary>
		/// Converts a data row to an object instance.
		/// </summary>
		/// <param name="row">The data row.</param>
		/// <param name="excludedFieldnames">Fields that are not mapped.</param>
		/// <returns>The retrieved object.</returns>
		DaoGcSysSneAo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			
			// A null list is replaced by the shared empty list, which means every column is
			// mapped.
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}
			
			DaoGcSysSneAo result = null;
			try
			{
			    // Each column is read only when not excluded, so excluded properties keep the
			    // values of a new DaoGcSysSneAo; a column left out of the select must also be
			    // excluded here or its read will fail.
			    result = new DaoGcSysSneAo();
				// Map all fields in case we have not received a list of fields to exclueded from mapping
				if ( !excludedFieldnames.Contains("hrdwr_id") )
				{
					result.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
				}
				if ( !excludedFieldnames.Contains("adhref") )
				{
					result.Adhref = GetInt32FromDbField("adhref", row);
				}
				if ( !excludedFieldnames.Contains("status") )
				{
					result.Status = GetInt32FromDbField("status", row);
				}
				if ( !excludedFieldnames.Contains("exclusive") )
				{
					result.Exclusive = GetBooleanFromDbField("exclusive", row);
				}
				if ( !excludedFieldnames.Contains("type") )
				{
					result.Type = GetInt32FromDbField("type", row);
				}
				if ( !excludedFieldnames.Contains("chanformat") )
				{
					result.Chanformat = GetInt32FromDbField("chanformat", row);
				}
				if ( !excludedFieldnames.Contains("fracfs_value") )
				{
					result.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
				}
				if ( !excludedFieldnames.Contains("rawvalue") )
				{
					result.Rawvalue = GetInt32FromDbField("rawvalue", row);
				}
				if ( !excludedFieldnames.Contains("rampable") )
				{
					result.Rampable = GetBooleanFromDbField("rampable", row);
				}
				if ( !excludedFieldnames.Contains("datatype") )
				{
					result.Datatype = GetInt32FromDbField("datatype", row);
				}
				if ( !excludedFieldnames.Contains("use_failsafe") )
				{
					result.Use_failsafe = GetBooleanFromDbField("use_failsafe", row);
				}
				if ( !excludedFieldnames.Contains("failsafe_value") )
				{
					result.Failsafe_value = GetDoubleFromDbField("failsafe_value", row);
				}
				if ( !excludedFieldnames.Contains("module_id") )
				{
					result.Module_id = GetStringFromDbField("module_id", row, null);
				}
				if ( !excludedFieldnames.Contains("channel") )
				{
					result.Channel = GetInt32FromDbField("channel", row);
				}
				if ( !excludedFieldnames.Contains("pic_id") )
				{
					result.Pic_id = GetInt32FromDbField("pic_id", row);
				}
			}
			catch (Exception error)
			{
				// No SQL is available at this level, so "n.a." takes its place in the message;
				// QueryList and ReadObject catch this and add their own context.
				string errorMessage = string.Format(errCommonError2, error.Message, "n.a.");
				trace.Error(msg => errorMessage);

				log.LogEvent(LoggingSeverity.Error, errorMessage);
				throw new DaoGcCommonException(errorMessage, error);
			}
			
			trace.Debug(msg => logInfoEnd2);

			return result;
		}


		/// <summary>
		/// Returns true whenever it returns normally; any failure is rethrown as
		/// DaoGcCommonException rather than reported as false.
		/// </summary>
		public bool UpdateObject(DaoGcSysSneAo obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());

			bool result = false;

			string sql = string.Empty;

			try
			{
				SqlUpdateBuilder sqlStmt = new SqlUpdateBuilder(dbTable);
				// Only fields the object reports as used are written, so untouched properties
				// leave their columns unchanged.
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					// hrdwr_id is the only field passed with true; all other fields pass false.
					sqlStmt.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					sqlStmt.AddValueField("adhref", obj.Adhref, false);
				}
				if (obj.IsFieldUsed("status"))
				{
					sqlStmt.AddValueField("status", obj.Status, false);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					sqlStmt.AddValueField("exclusive", obj.Exclusive, false);
				}
				if (obj.IsFieldUsed("type"))
				{
					sqlStmt.AddValueField("type", obj.Type, false);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					sqlStmt.AddValueField("chanformat", obj.Chanformat, false);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					sqlStmt.AddValueField("fracfs_value", obj.Fracfs_value, false);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					sqlStmt.AddValueField("rawvalue", obj.Rawvalue, false);
				}
				if (obj.IsFieldUsed("rampable"))
				{
					sqlStmt.AddValueField("rampable", obj.Rampable, false);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					sqlStmt.AddValueField("datatype", obj.Datatype, false);
				}
				if (obj.IsFieldUsed("use_failsafe"))
				{
					sqlStmt.AddValueField("use_failsafe", obj.Use_failsafe, false);
				}
				if (obj.IsFieldUsed("failsafe_value"))
				{
					sqlStmt.AddValueField("failsafe_value", obj.Failsafe_value, false);
				}
				if (obj.IsFieldUsed("module_id"))
				{
					sqlStmt.AddValueField("module_id", obj.Module_id, false);
				}
				if (obj.IsFieldUsed("channel"))
				{
					sqlStmt.AddValueField("channel", obj.Channel, false);
				}
				if (obj.IsFieldUsed("pic_id"))
				{
					sqlStmt.AddValueField("pic_id", obj.Pic_id, false);
				}

				sql = sqlStmt.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(sqlStmt);
				// Set only after ExecuteNonQuery completes without throwing.
				result = true;
			}
			catch (Exception error)
			{
				result = false;
				string msgRetrieveError = string.Format(errCommonError2, error.Message, sql);
				trace.Error(msg => msgRetrieveError);

				log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
				throw new DaoGcCommonException(msgRetrieveError, error);
			}
			
			trace.Debug(msg => logInfoEnd2);

			return result;
		}
		
		/// <summary>
		/// Writes only the fields the object reports as used and, like UpdateObject, either returns
		/// true or throws DaoGcCommonException.
		/// </summary>
		public bool InsertObject(DaoGcSysSneAo obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			
			bool result = false;

			string sql = string.Empty;

			try
			{
				SqlInsertBuilder sqlStmt = new SqlInsertBuilder(dbTable);
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					sqlStmt.AddValueField("hrdwr_id", obj.Hrdwr_id);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					sqlStmt.AddValueField("adhref", obj.Adhref);
				}
				if (obj.IsFieldUsed("status"))
				{
					sqlStmt.AddValueField("status", obj.Status);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					sqlStmt.AddValueField("exclusive", obj.Exclusive);
				}
				if (obj.IsFieldUsed("type"))
				{
					sqlStmt.AddValueField("type", obj.Type);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					sqlStmt.AddValueField("chanformat", obj.Chanformat);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					sqlStmt.AddValueField("fracfs_value", obj.Fracfs_value);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					sqlStmt.AddValueField("rawvalue", obj.Rawvalue);
				}
				if (obj.IsFieldUsed("rampable"))
				{
					sqlStmt.AddValueField("rampable", obj.Rampable);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					sqlStmt.AddValueField("datatype", obj.Datatype);
				}
				if (obj.IsFieldUsed("use_failsafe"))
				{
					sqlStmt.AddValueField("use_failsafe", obj.Use_failsafe);
				}
				if (obj.IsFieldUsed("failsafe_value"))
				{
					sqlStmt.AddValueField("failsafe_value", obj.Failsafe_value);
				}
				if (obj.IsFieldUsed("module_id"))
				{
					sqlStmt.AddValueField("module_id", obj.Module_id);
				}
				if (obj.IsFieldUsed("channel"))
				{
					sqlStmt.AddValueField("channel", obj.Channel);
				}
				if (obj.IsFieldUsed("pic_id"))
				{
					sqlStmt.AddValueField("pic_id", obj.Pic_id);
				}

				sql = sqlStmt.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(sqlStmt);
				result = true;
			}
			catch (Exception error)
			{
				result = false;
				string msgRetrieveError = string.Format(errCommonError2, error.Message, sql);
				trace.Error(msg => msgRetrieveError);

				log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
				throw new DaoGcCommonException(msgRetrieveError, error);
			}
			trace.Debug(msg => logInfoEnd2);
			return result;
		}

		/// <summary>
		/// Deletes by hrdwr_id alone; the other properties of obj play no part in the statement.
		/// </summary>
		public bool DeleteObject(DaoGcSysSneAo obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());

			bool result = false;

			string sql = "";

			try
			{
				SqlDeleteBuilder sqlStmt = new SqlDeleteBuilder(dbTable);
				sqlStmt.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

				sql = sqlStmt.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(sqlStmt);
				result = true;
			}
			catch (Exception error)
			{
				result = false;
				string msgRetrieveError = string.Format(errCommonError2, error.Message, sql);
				trace.Error(msg => msgRetrieveError);

				log.LogEvent(LoggingSeverity.Error, msgRetrieveError);
				throw new DaoGcCommonException(msgRetrieveError, error);
			}
			trace.Debug(msg => logInfoEnd2);
			return result;
		}
		
		/// <summary>
		/// Returns a new, unsaved instance; nothing is read from or written to the table.
		/// </summary>
		public DaoGcSysSneAo CreateObject()
		{
            return new DaoGcSysSneAo();
		}

		/// <exception cref="Exception">If events are already registered.</exception>
		public DaoGcSysSneAo ReadActiveObject(DaoGcSysSneAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Only one active query per accessor: the flag is checked first and set second.
			if ( _registerEvents )
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			// Set before the read so ReadObject takes the active-table path; no code in this class
			// resets it, not even Dispose, so a second active call on the same instance always
			// throws, including when the first read failed.
			_registerEvents = true;
			// Kept so later row events map the same columns as the initial read.
			_excludedFieldnames = excludedFieldnames;

			return ReadObject(identifier, excludedFieldnames);
		}
		
		/// <exception cref="Exception">If events are already registered.</exception>
		public IList<DaoGcSysSneAo> QueryActiveList(DaoGcSysSneAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Same one-active-query guard as ReadActiveObject.
			if ( _registerEvents )
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			// Must be set before QueryList runs, since QueryList reads it to choose the active
			// table and attach handlers.
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;

			return QueryList(identifier, excludedFieldnames);
		}
		
		private Logging log = Logging.GetInstance();
		private IList<string> _excludedFieldnames = emptyList;
		/// <summary>
		/// Shared by all instances and used in place of a missing exclusion list; it is never added
		/// to in the shown code.
		/// </summary>
		private static List<string> emptyList = new List<string>();
		
		/// <summary>
		/// Chooses between active and static tables in the read methods; set only by the active
		/// read variants.
		/// </summary>
		bool _registerEvents = false;
		
		/// <summary>
		/// Backing delegate for DaoUpdateEvent; the row-event handlers check it for null before
		/// raising, so changes with no subscriber are simply dropped.
		/// </summary>
		EventHandler<GenericEventArgs<DaoGcSysSneAo>> daoChangeEventHandler = null;
		
		/// <summary>
		/// Converts a changed row with the stored exclusion list and raises UPDATE for modified
		/// rows or INSERT for added rows; any other row state is ignored.
		/// </summary>
		void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			// update/create result
			DataRow row = e.Row;
			
			if(row != null && row.RowState == DataRowState.Modified)
			{
				DaoGcSysSneAo changedObject = ConvertRecordToObject(row, _excludedFieldnames);
				if (daoChangeEventHandler != null)
				{
					daoChangeEventHandler(this, new GenericEventArgs<DaoGcSysSneAo>(changedObject, ActiveDataNotificationType.UPDATE));
				}
			}
			else if(row != null && row.RowState == DataRowState.Added)
			{
				// An added row has current values, so the full conversion works here just as for
				// modified rows.
				DaoGcSysSneAo newOrDeletedObject = ConvertRecordToObject(row, _excludedFieldnames);
				if (daoChangeEventHandler != null)
				{
					daoChangeEventHandler(this, new GenericEventArgs<DaoGcSysSneAo>(newOrDeletedObject, ActiveDataNotificationType.INSERT));
				}
			}
		}
		
		/// <summary>
		/// Raises DELETE for rows in the Deleted state, carrying only the key of the removed row.
		/// </summary>
		void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			// delete result
			DataRow row = e.Row;
			
			// A deleted DataRow's current values cannot be read in ADO.NET, so the key is taken
			// from the original row version.
			if(row != null && row.RowState == DataRowState.Deleted)
			{
				// fully loaded DAO will produce a null-value error in generated Mapping code!!!
				DaoGcSysSneAo deletedObject = mapOriginalPrimaryKeyToDao(row);
				if (daoChangeEventHandler != null)
				{
					daoChangeEventHandler(this, new GenericEventArgs<DaoGcSysSneAo>(deletedObject, ActiveDataNotificationType.DELETE));
				}
			}
		}
		
		/// <summary>
		/// Builds a DAO with only Hrdwr_id set from the row's original version; every other
		/// property keeps its default.
		/// </summary>
		private static DaoGcSysSneAo mapOriginalPrimaryKeyToDao(DataRow row)
		{
            return new DaoGcSysSneAo()
			{
                   Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
			};
		}

		/// <summary>
		/// Explicit add and remove route subscriptions to daoChangeEventHandler, which the
		/// row-event handlers invoke with this accessor as sender.
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSysSneAo>> DaoUpdateEvent
		{
			add
			{
				daoChangeEventHandler += value;
			}
			remove
			{
				daoChangeEventHandler -= value;
			}
		}
		
		/// <summary>
		/// The empty list means all columns are selected and mapped; the single-active-query guard
		/// still applies.
		/// </summary>
		public IList<DaoGcSysSneAo> QueryActiveList(DaoGcSysSneAoPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}
		
		public DaoGcSysSneAo ReadActiveObject(DaoGcSysSneAoPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}
		
		/// <summary>
		/// Plain read with all columns mapped; no row events are attached unless an active variant
		/// set the flag earlier on this instance.
		/// </summary>
		public IList<DaoGcSysSneAo> QueryList(DaoGcSysSneAoPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}
		
		public DaoGcSysSneAo ReadObject(DaoGcSysSneAoPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}
		
		/// <summary>
		/// Does nothing when no active table was registered, and clearing both fields makes a
		/// second call a no-op.
		/// </summary>
		public override void Dispose()
		{
			if (_table != null)
			{
				_table.RowChanged -= table_RowChanged;
				_table.RowDeleted -= table_RowDeleted;
				// Uses the same connection that created the table, which is why _con was stored
				// next to _table.
				_con.RemoveActiveTable(_table);
				
				_table = null;
				_con = null;
			}
		}
	}
}
#pragma warning restore 1591
