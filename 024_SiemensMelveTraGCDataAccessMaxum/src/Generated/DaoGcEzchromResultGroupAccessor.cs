/*
 * Reads and writes rows of the ezchrom_result_group table, turning each DataRow into a
 * DaoGcEzchromResultGroup and each object back into a select, insert, update or delete statement
 * built by builder classes. QueryList and ReadObject build a select from a key and an optional
 * list of excluded columns, fill a DataTable through the shared connection and convert rows with
 * ConvertRecordToObject. InsertObject and UpdateObject write only the fields the object reports as
 * used, and DeleteObject matches on five key columns. The Active variants set _registerEvents
 * before delegating, so the same query fills an active table whose row events become
 * DaoUpdateEvent notifications until Dispose detaches that table.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    // Beware!!! File generated !!! Do not manually edit.

    /// <summary>
    /// DAO accessor for the GC result tables (ezchrom_result_group).
    /// This file is generated. 
    /// DAO classes are used for plain data objects.
    /// </summary>
    internal class DaoGcEzchromResultGroupAccessor : DBAccessBase, ITableAccessorEx<DaoGcEzchromResultGroup, DaoGcEzchromResultGroupPrimaryKey>
    {
        /// <summary>
        /// this is a fixed value determined by the database schema
        /// </summary>
        private const string dbTable = "ezchrom_result_group"; 
    
		/// <summary>
		/// Shared, never-filled list that stands in for "exclude nothing"; the one-argument
		/// overloads and ConvertRecordToObject pass it where no list is given, so nothing should
		/// ever add to it.
		/// </summary>
		private static List<string> emptyList = new List<string>();

		/// <summary>
		/// Exclusion list remembered by the Active methods so that later row events convert rows
		/// with the same column set the original query returned.
		/// </summary>
		private IList <string> _excludedFieldnames = emptyList;

		private Logging log = Logging.GetInstance();

		/// <summary>
		/// The table filled by the single active query; it is kept only while events are
		/// registered, so that Dispose can unsubscribe from it and dispose it.
		/// </summary>
		private DataTable _table;
		/// <summary>
		/// Set once by ReadActiveObject or QueryActiveList and never cleared here; it both chooses
		/// the active table in the query methods and blocks a second active query on the same
		/// accessor.
		/// </summary>
		private bool _registerEvents = false;


		/// <summary>
		/// executes a database query. returns all records in a list.
		/// </summary>
		/// <param name="identifier">identifier</param>
		/// <param name="excludedFieldnames">excludedFieldnames</param>
		/// <returns>read element</returns>
		public IList<DaoGcEzchromResultGroup> QueryList(DaoGcEzchromResultGroupPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			var trace = this.CS3Trace();

            trace.Debug(msg => logInfoBeg2);
			
			// Built up row by row, so rows that fail conversion still appear in the result, marked
			// invalid, instead of being dropped.
			IList<DaoGcEzchromResultGroup> elements = new List<DaoGcEzchromResultGroup>();
			
			// Despite its name this counts the rows that failed conversion; it only drives the
			// summary error logged after the loop.
			var recordIsValidCounter = 0;
			// Declared outside the try so the outer catch can report which row was being processed
			// when the failure happened.
			var recordNumber = 0;
			var sql = string.Empty;
			try
			{
				var selectSql = new SqlSelectBuilder(dbTable);

				// The key restricts the query; which of its parts end up in the WHERE clause is
				// decided by the builder.
				selectSql.AddKeyBase(identifier);
		
				// With a null or empty exclusion list no columns are added here, leaving the
				// column list to the builder's default; a non-empty list selects every listed
				// table column it does not name. Example: excluding "group_name" adds 20 of the 21
				// columns, while excluding only an unknown name such as "foo" adds all 21
				// explicitly.
				if ( excludedFieldnames != null && excludedFieldnames.Count > 0)
				{

					if (!excludedFieldnames.Contains("application_id"))
					{
						selectSql.AddSelectField("application_id");
					}

					if (!excludedFieldnames.Contains("stream_id"))
					{
						selectSql.AddSelectField("stream_id");
					}

					if (!excludedFieldnames.Contains("method_id"))
					{
						selectSql.AddSelectField("method_id");
					}

					if (!excludedFieldnames.Contains("channel"))
					{
						selectSql.AddSelectField("channel");
					}

					if (!excludedFieldnames.Contains("group_id"))
					{
						selectSql.AddSelectField("group_id");
					}

					if (!excludedFieldnames.Contains("cycle_runtime"))
					{
						selectSql.AddSelectField("cycle_runtime");
					}

					if (!excludedFieldnames.Contains("group_name"))
					{
						selectSql.AddSelectField("group_name");
					}

					if (!excludedFieldnames.Contains("group_type"))
					{
						selectSql.AddSelectField("group_type");
					}

					if (!excludedFieldnames.Contains("conc_units"))
					{
						selectSql.AddSelectField("conc_units");
					}

					if (!excludedFieldnames.Contains("quantize"))
					{
						selectSql.AddSelectField("quantize");
					}

					if (!excludedFieldnames.Contains("conc_flags"))
					{
						selectSql.AddSelectField("conc_flags");
					}

					if (!excludedFieldnames.Contains("concentration"))
					{
						selectSql.AddSelectField("concentration");
					}

					if (!excludedFieldnames.Contains("norm_conc"))
					{
						selectSql.AddSelectField("norm_conc");
					}

					if (!excludedFieldnames.Contains("group_qvalue"))
					{
						selectSql.AddSelectField("group_qvalue");
					}

					if (!excludedFieldnames.Contains("fit_error"))
					{
						selectSql.AddSelectField("fit_error");
					}

					if (!excludedFieldnames.Contains("conc_error"))
					{
						selectSql.AddSelectField("conc_error");
					}

					if (!excludedFieldnames.Contains("area_percent"))
					{
						selectSql.AddSelectField("area_percent");
					}

					if (!excludedFieldnames.Contains("height_percent"))
					{
						selectSql.AddSelectField("height_percent");
					}

					if (!excludedFieldnames.Contains("corrected_area"))
					{
						selectSql.AddSelectField("corrected_area");
					}

					if (!excludedFieldnames.Contains("group_height"))
					{
						selectSql.AddSelectField("group_height");
					}

					if (!excludedFieldnames.Contains("current_rf"))
					{
						selectSql.AddSelectField("current_rf");
					}

					
				}
				// The SQL text is kept in sql so that both the per-row and the outer error
				// messages can include the statement that was run.
				sql = selectSql.ToString();
				trace.Debug((msg)=> String.Format(logInfoSql, sql)); 
				DataTable table = null;
				// An active table is used only after an Active method has set _registerEvents;
				// plain queries get a static table and no event wiring.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectSql);
				}
				else
				{
					table = connection.CreateActiveTable(selectSql);
				}
				
				trace.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));
				
				// The loop variable is the outer recordNumber, so a failure outside the inner try
				// is reported with the row index reached so far.
				for (recordNumber = 0; recordNumber < table.Rows.Count; recordNumber++)
				{
					var row = table.Rows[recordNumber];
					// Created before the conversion so that, if ConvertRecordToObject throws, this
					// empty object is what gets flagged invalid and added in its place.
					var element = new DaoGcEzchromResultGroup();
					try
					{
						// The same exclusion list must drive both the select and the conversion;
						// otherwise conversion would look for a column the query did not return.
						element = ConvertRecordToObject(row, excludedFieldnames);

						elements.Add(element);
						
					}
 					catch (Exception ex)
					{
						// A failed row does not abort the query: the caller gets an object whose
						// RecordIsValid is false and whose info text holds the exception message,
						// the row index and the SQL.
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, ex.Message, recordNumber.ToString(), sql);
						elements.Add(element);

						recordIsValidCounter += 1;
						
						trace.Warn(msg => element.RecordIsInvalidInfo);
						
					}
					
				}

				// One summary error is logged for the whole query when at least one row failed, in
				// addition to the per-row warnings.
				if (recordIsValidCounter > 0)
				{
					trace.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}
				
				// Handlers are attached only after all rows are converted, so the initial fill
				// raises no notifications through this accessor.
				if (_registerEvents)
				{
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					// Keeping the table lets Dispose detach the handlers; a second active query is
					// refused earlier, so this is set at most once per accessor.
					_table = table;
				}
			}
			catch (Exception ex)
			{
				var error = String.Format(errCommonErrorLoop2, ex.Message, recordNumber.ToString(), sql);
				trace.Error(msg=> error);
				log.LogEvent(LoggingSeverity.Error, error);
				// Any failure in building, executing or looping is logged to both the trace and
				// the event log and surfaces to the caller as DaoGcCommonException with the
				// original as inner exception.
				throw new DaoGcCommonException(error, ex);
			}

			trace.Debug(msg => logInfoEnd2);

			return elements;
		}
		

		/// <summary>
		/// executes a database query. returns one(!) record in an object.
		/// </summary>
		/// <param name="identifier">identifier</param>
		/// <param name="excludedFieldnames">excludedFieldnames</param>
		/// <returns>read element</returns>
		public DaoGcEzchromResultGroup ReadObject(DaoGcEzchromResultGroupPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			var trace = this.CS3Trace();
			
			trace.Debug(msg => logInfoBeg2);
			
			var sql = String.Empty;
			// Stays null unless exactly one row comes back; every other outcome ends in an
			// exception.
			DaoGcEzchromResultGroup element = null;
			
			try
			{
				var selectSql = new SqlSelectBuilder(dbTable);

				selectSql.AddKeyBase(identifier);
		
				// Same column selection as in QueryList: an empty or null list leaves the column
				// list to the builder, a non-empty list adds each table column it does not name.
				if ( excludedFieldnames != null && excludedFieldnames.Count > 0)
				{

					if (!excludedFieldnames.Contains("application_id"))
					{
						selectSql.AddSelectField("application_id");
					}

					if (!excludedFieldnames.Contains("stream_id"))
					{
						selectSql.AddSelectField("stream_id");
					}

					if (!excludedFieldnames.Contains("method_id"))
					{
						selectSql.AddSelectField("method_id");
					}

					if (!excludedFieldnames.Contains("channel"))
					{
						selectSql.AddSelectField("channel");
					}

					if (!excludedFieldnames.Contains("group_id"))
					{
						selectSql.AddSelectField("group_id");
					}

					if (!excludedFieldnames.Contains("cycle_runtime"))
					{
						selectSql.AddSelectField("cycle_runtime");
					}

					if (!excludedFieldnames.Contains("group_name"))
					{
						selectSql.AddSelectField("group_name");
					}

					if (!excludedFieldnames.Contains("group_type"))
					{
						selectSql.AddSelectField("group_type");
					}

					if (!excludedFieldnames.Contains("conc_units"))
					{
						selectSql.AddSelectField("conc_units");
					}

					if (!excludedFieldnames.Contains("quantize"))
					{
						selectSql.AddSelectField("quantize");
					}

					if (!excludedFieldnames.Contains("conc_flags"))
					{
						selectSql.AddSelectField("conc_flags");
					}

					if (!excludedFieldnames.Contains("concentration"))
					{
						selectSql.AddSelectField("concentration");
					}

					if (!excludedFieldnames.Contains("norm_conc"))
					{
						selectSql.AddSelectField("norm_conc");
					}

					if (!excludedFieldnames.Contains("group_qvalue"))
					{
						selectSql.AddSelectField("group_qvalue");
					}

					if (!excludedFieldnames.Contains("fit_error"))
					{
						selectSql.AddSelectField("fit_error");
					}

					if (!excludedFieldnames.Contains("conc_error"))
					{
						selectSql.AddSelectField("conc_error");
					}

					if (!excludedFieldnames.Contains("area_percent"))
					{
						selectSql.AddSelectField("area_percent");
					}

					if (!excludedFieldnames.Contains("height_percent"))
					{
						selectSql.AddSelectField("height_percent");
					}

					if (!excludedFieldnames.Contains("corrected_area"))
					{
						selectSql.AddSelectField("corrected_area");
					}

					if (!excludedFieldnames.Contains("group_height"))
					{
						selectSql.AddSelectField("group_height");
					}

					if (!excludedFieldnames.Contains("current_rf"))
					{
						selectSql.AddSelectField("current_rf");
					}

					
				}
				
				sql = selectSql.ToString();
				DataTable table = null;
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectSql);
				}
				else
				{
					table = connection.CreateActiveTable(selectSql);
				}
				
				trace.Info(msg => String.Format(logInfoCnt, table.Rows.Count)); 
				// Exactly one row is required; zero rows or two or more rows, for example a key
				// that leaves out some key columns and so matches several groups, are treated as
				// errors.
				if (table.Rows.Count == 1)
				{
					var row = table.Rows[0];
					element = ConvertRecordToObject(row, excludedFieldnames);

					// Events are wired only for a successful single-row read, so a failed active
					// read leaves no table stored for Dispose.
					if (_registerEvents)
					{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
					}
				}
				else 
				{
					// The row count is put into the message so the caller can tell a missing
					// record from an ambiguous key.
					var error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trace.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					// This exception is thrown inside the try, so the catch below logs it a second
					// time and wraps it again with the SQL text.
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception ex)
			{
				// Unlike QueryList, the message here carries the SQL but no row index, since at
				// most one row is converted.
				var error = String.Format(errCommonError2, ex.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			trace.Debug(msg => logInfoEnd2);

			return element;
		}
		
		/// <summary>
		/// converts a database row into an Dao object
		/// </summary>
		/// <param name="row">row</param>
		/// <param name="excludedFieldnames">excludedFieldnames</param>
		/// <returns>DaoGcEzchromResultGroup</returns>
		private DaoGcEzchromResultGroup ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			
			// Called for each queried row and also from the row event handlers, so it runs on
			// whatever row the active table reports.
			var trace = this.CS3Trace();

			trace.Debug(msg => logInfoBeg2);

			var element = new DaoGcEzchromResultGroup();
			
			// A null list is replaced so the Contains checks below need no null guard; callers
			// such as the event handlers may pass a stored null.
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}
			
			try
			{
								// Each excluded column is skipped and its property keeps the
								// default of a new object. The five key columns are read with an
								// extra argument 0 that the other columns do not pass.
								if (!excludedFieldnames.Contains("application_id")) 
				{
					element.Application_id = GetInt32FromDbField("application_id", row, 0);
				}
								if (!excludedFieldnames.Contains("stream_id")) 
				{
					element.Stream_id = GetInt32FromDbField("stream_id", row, 0);
				}
								if (!excludedFieldnames.Contains("method_id")) 
				{
					element.Method_id = GetInt32FromDbField("method_id", row, 0);
				}
								if (!excludedFieldnames.Contains("channel")) 
				{
					element.Channel = GetInt32FromDbField("channel", row, 0);
				}
								if (!excludedFieldnames.Contains("group_id")) 
				{
					element.Group_id = GetInt32FromDbField("group_id", row, 0);
				}
								if (!excludedFieldnames.Contains("cycle_runtime")) 
				{
					element.Cycle_runtime = GetDateTimeFromDbField("cycle_runtime", row);
				}
								if (!excludedFieldnames.Contains("group_name")) 
				{
					element.Group_name = GetStringFromDbField("group_name", row);
				}
								if (!excludedFieldnames.Contains("group_type")) 
				{
					element.Group_type = GetInt32FromDbField("group_type", row);
				}
								if (!excludedFieldnames.Contains("conc_units")) 
				{
					element.Conc_units = GetStringFromDbField("conc_units", row);
				}
								if (!excludedFieldnames.Contains("quantize")) 
				{
					element.Quantize = GetInt32FromDbField("quantize", row);
				}
								if (!excludedFieldnames.Contains("conc_flags")) 
				{
					element.Conc_flags = GetInt32FromDbField("conc_flags", row);
				}
								if (!excludedFieldnames.Contains("concentration")) 
				{
					element.Concentration = GetDoubleFromDbField("concentration", row);
				}
								if (!excludedFieldnames.Contains("norm_conc")) 
				{
					element.Norm_conc = GetDoubleFromDbField("norm_conc", row);
				}
								if (!excludedFieldnames.Contains("group_qvalue")) 
				{
					element.Group_qvalue = GetDoubleFromDbField("group_qvalue", row);
				}
								if (!excludedFieldnames.Contains("fit_error")) 
				{
					element.Fit_error = GetInt32FromDbField("fit_error", row);
				}
								if (!excludedFieldnames.Contains("conc_error")) 
				{
					element.Conc_error = GetInt32FromDbField("conc_error", row);
				}
								if (!excludedFieldnames.Contains("area_percent")) 
				{
					element.Area_percent = GetDoubleFromDbField("area_percent", row);
				}
								if (!excludedFieldnames.Contains("height_percent")) 
				{
					element.Height_percent = GetDoubleFromDbField("height_percent", row);
				}
								if (!excludedFieldnames.Contains("corrected_area")) 
				{
					element.Corrected_area = GetDoubleFromDbField("corrected_area", row);
				}
								if (!excludedFieldnames.Contains("group_height")) 
				{
					element.Group_height = GetDoubleFromDbField("group_height", row);
				}
								if (!excludedFieldnames.Contains("current_rf")) 
				{
					element.Current_rf = GetDoubleFromDbField("current_rf", row);
				}
							}
			catch (Exception ex)
			{
				// No SQL is available at this level, so the placeholder "n.a." is put where the
				// statement would appear; the caller's own catch then adds its context.
				var error = String.Format(errCommonError2, ex.Message, "n.a.");
				trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			trace.Debug(msg => logInfoEnd2);

			return element;
		}
		


		/// <summary>
		/// executes a database statement. the database statement is generated by the passed DAO object
		/// </summary>
		/// <param name="obj">Dao object which contains the values</param>
		/// <returns>status</returns>
		public Boolean UpdateObject(DaoGcEzchromResultGroup obj)
		{
			var trace = this.CS3Trace();
			
			trace.Debug(msg => logInfoBeg2);
			
			trace.Debug(input => obj.ToString());
			// Set to true only after the statement runs; on failure the method throws, so false is
			// never actually returned.
			Boolean status = false;
			var sql = String.Empty;
			try
			{
				var sqlUpdate = new SqlUpdateBuilder(dbTable);
		
				// Only fields the object reports as used are written, so an object with a few
				// fields set changes only those columns.
				if (obj.IsFieldUsed("application_id")) 
				{
					// The five columns passed true here are the same five that DeleteObject
					// matches on and that mapOriginalPrimaryKeyToDao restores; every other column
					// is passed false.
					sqlUpdate.AddValueField("application_id", obj.Application_id, true);
				}
				if (obj.IsFieldUsed("stream_id")) 
				{
					sqlUpdate.AddValueField("stream_id", obj.Stream_id, true);
				}
				if (obj.IsFieldUsed("method_id")) 
				{
					sqlUpdate.AddValueField("method_id", obj.Method_id, true);
				}
				if (obj.IsFieldUsed("channel")) 
				{
					sqlUpdate.AddValueField("channel", obj.Channel, true);
				}
				if (obj.IsFieldUsed("group_id")) 
				{
					sqlUpdate.AddValueField("group_id", obj.Group_id, true);
				}
				if (obj.IsFieldUsed("cycle_runtime")) 
				{
					sqlUpdate.AddValueField("cycle_runtime", obj.Cycle_runtime, false);
				}
				if (obj.IsFieldUsed("group_name")) 
				{
					sqlUpdate.AddValueField("group_name", obj.Group_name, false);
				}
				if (obj.IsFieldUsed("group_type")) 
				{
					sqlUpdate.AddValueField("group_type", obj.Group_type, false);
				}
				if (obj.IsFieldUsed("conc_units")) 
				{
					sqlUpdate.AddValueField("conc_units", obj.Conc_units, false);
				}
				if (obj.IsFieldUsed("quantize")) 
				{
					sqlUpdate.AddValueField("quantize", obj.Quantize, false);
				}
				if (obj.IsFieldUsed("conc_flags")) 
				{
					sqlUpdate.AddValueField("conc_flags", obj.Conc_flags, false);
				}
				if (obj.IsFieldUsed("concentration")) 
				{
					sqlUpdate.AddValueField("concentration", obj.Concentration, false);
				}
				if (obj.IsFieldUsed("norm_conc")) 
				{
					sqlUpdate.AddValueField("norm_conc", obj.Norm_conc, false);
				}
				if (obj.IsFieldUsed("group_qvalue")) 
				{
					sqlUpdate.AddValueField("group_qvalue", obj.Group_qvalue, false);
				}
				if (obj.IsFieldUsed("fit_error")) 
				{
					sqlUpdate.AddValueField("fit_error", obj.Fit_error, false);
				}
				if (obj.IsFieldUsed("conc_error")) 
				{
					sqlUpdate.AddValueField("conc_error", obj.Conc_error, false);
				}
				if (obj.IsFieldUsed("area_percent")) 
				{
					sqlUpdate.AddValueField("area_percent", obj.Area_percent, false);
				}
				if (obj.IsFieldUsed("height_percent")) 
				{
					sqlUpdate.AddValueField("height_percent", obj.Height_percent, false);
				}
				if (obj.IsFieldUsed("corrected_area")) 
				{
					sqlUpdate.AddValueField("corrected_area", obj.Corrected_area, false);
				}
				if (obj.IsFieldUsed("group_height")) 
				{
					sqlUpdate.AddValueField("group_height", obj.Group_height, false);
				}
				if (obj.IsFieldUsed("current_rf")) 
				{
					sqlUpdate.AddValueField("current_rf", obj.Current_rf, false);
				}
				
		
				sql = sqlUpdate.ToString();
				trace.Debug((msg) => String.Format(logInfoSql, sql));

				// The statement runs through the shared connection held by the base class; the
				// number of affected rows is not checked, so an update that matches no row still
				// reports true.
				connection.ExecuteNonQuery(sqlUpdate);
				status = true;
				}
			catch (Exception ex)
			{
				status = false;
				var error = String.Format(errCommonError2, ex.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				// The sql variable may still be empty if the failure happened while the builder
				// was being filled, so the message then has no statement text.
				throw new DaoGcCommonException(error, ex);
			}

			trace.Debug(msg => logInfoEnd2);
			
			
			return status;
		}

		
		/// <summary>
		/// executes a database statement. the database statement is generated by the passed DAO object
		/// </summary>
		/// <param name="obj">Dao object which contains the values</param>
		/// <returns>status</returns>
		public Boolean InsertObject(DaoGcEzchromResultGroup obj)
		{
			var trace = this.CS3Trace();
			
			trace.Debug(msg => logInfoBeg2);
			
			trace.Debug(input => obj.ToString());
			Boolean status = false;
			var sql = String.Empty;
			try
			{
	                 
				// Unlike the update builder, insert fields carry no key flag; key columns are
				// written only if the object marks them as used.
				var sqlInsert = new SqlInsertBuilder(dbTable);
		
				if (obj.IsFieldUsed("application_id")) 
				{
					sqlInsert.AddValueField("application_id", obj.Application_id);
				}
				if (obj.IsFieldUsed("stream_id")) 
				{
					sqlInsert.AddValueField("stream_id", obj.Stream_id);
				}
				if (obj.IsFieldUsed("method_id")) 
				{
					sqlInsert.AddValueField("method_id", obj.Method_id);
				}
				if (obj.IsFieldUsed("channel")) 
				{
					sqlInsert.AddValueField("channel", obj.Channel);
				}
				if (obj.IsFieldUsed("group_id")) 
				{
					sqlInsert.AddValueField("group_id", obj.Group_id);
				}
				if (obj.IsFieldUsed("cycle_runtime")) 
				{
					sqlInsert.AddValueField("cycle_runtime", obj.Cycle_runtime);
				}
				if (obj.IsFieldUsed("group_name")) 
				{
					sqlInsert.AddValueField("group_name", obj.Group_name);
				}
				if (obj.IsFieldUsed("group_type")) 
				{
					sqlInsert.AddValueField("group_type", obj.Group_type);
				}
				if (obj.IsFieldUsed("conc_units")) 
				{
					sqlInsert.AddValueField("conc_units", obj.Conc_units);
				}
				if (obj.IsFieldUsed("quantize")) 
				{
					sqlInsert.AddValueField("quantize", obj.Quantize);
				}
				if (obj.IsFieldUsed("conc_flags")) 
				{
					sqlInsert.AddValueField("conc_flags", obj.Conc_flags);
				}
				if (obj.IsFieldUsed("concentration")) 
				{
					sqlInsert.AddValueField("concentration", obj.Concentration);
				}
				if (obj.IsFieldUsed("norm_conc")) 
				{
					sqlInsert.AddValueField("norm_conc", obj.Norm_conc);
				}
				if (obj.IsFieldUsed("group_qvalue")) 
				{
					sqlInsert.AddValueField("group_qvalue", obj.Group_qvalue);
				}
				if (obj.IsFieldUsed("fit_error")) 
				{
					sqlInsert.AddValueField("fit_error", obj.Fit_error);
				}
				if (obj.IsFieldUsed("conc_error")) 
				{
					sqlInsert.AddValueField("conc_error", obj.Conc_error);
				}
				if (obj.IsFieldUsed("area_percent")) 
				{
					sqlInsert.AddValueField("area_percent", obj.Area_percent);
				}
				if (obj.IsFieldUsed("height_percent")) 
				{
					sqlInsert.AddValueField("height_percent", obj.Height_percent);
				}
				if (obj.IsFieldUsed("corrected_area")) 
				{
					sqlInsert.AddValueField("corrected_area", obj.Corrected_area);
				}
				if (obj.IsFieldUsed("group_height")) 
				{
					sqlInsert.AddValueField("group_height", obj.Group_height);
				}
				if (obj.IsFieldUsed("current_rf")) 
				{
					sqlInsert.AddValueField("current_rf", obj.Current_rf);
				}
				
		
				sql = sqlInsert.ToString();
				trace.Debug((msg) => String.Format(logInfoSql, sql));

				// No generated value is read back after the insert; the object passed in is not
				// changed by this method.
				connection.ExecuteNonQuery(sqlInsert);
				status = true;
				}
			catch (Exception ex)
			{
				status = false;
				var error = String.Format(errCommonError2, ex.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			trace.Debug(msg => logInfoEnd2);

			return status;
		}
		
		/// <summary>
		/// executes a database statement. the database statement is generated by the passed DAO object
		/// </summary>
		/// <param name="obj">Dao object which contains the values</param>
		/// <returns>status</returns>
		public Boolean DeleteObject(DaoGcEzchromResultGroup obj)
		{
			var trace = this.CS3Trace();
			
			trace.Debug(msg => logInfoBeg2);
			
			trace.Debug(input => obj.ToString());
			Boolean status = false;
			var sql = "";
			try
			{
	                 
				// Delete always uses the five key columns, ignoring IsFieldUsed, so the object
				// must have all five key values set to hit the intended row.
				var sqlDelete = new SqlDeleteBuilder(dbTable);
		
				sqlDelete.AddValueArgument("application_id", obj.Application_id);
				sqlDelete.AddValueArgument("stream_id", obj.Stream_id);
				sqlDelete.AddValueArgument("method_id", obj.Method_id);
				sqlDelete.AddValueArgument("channel", obj.Channel);
				sqlDelete.AddValueArgument("group_id", obj.Group_id);
				
		
				sql = sqlDelete.ToString();
				trace.Debug((msg) => String.Format(logInfoSql, sql));

				// As with update, the affected row count is not checked, so deleting a row that
				// does not exist still returns true.
				connection.ExecuteNonQuery(sqlDelete);
				status = true;
			}
			catch (Exception ex)
			{
				status = false;
				var error = String.Format(errCommonError2, ex.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			trace.Debug(msg => logInfoEnd2);
			
			return status;
		}
		
		/// <summary>
		/// Returns a new blank object, giving callers a way to obtain objects without naming the
		/// type's constructor.
		/// </summary>
		public DaoGcEzchromResultGroup CreateObject()
		{
			return new DaoGcEzchromResultGroup();
		}

		/// <summary>
		/// Turns the accessor into a one-shot listener: the single-row read is made on an active
		/// table and later changes to that row arrive through DaoUpdateEvent.
		/// </summary>
		public DaoGcEzchromResultGroup ReadActiveObject(DaoGcEzchromResultGroupPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Only one active table can be tracked in _table, so a second active call on the same
			// accessor throws instead of replacing it.
			if (_registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			else
			{
				// Must be set before ReadObject runs, because ReadObject checks it to pick the
				// active table and attach handlers.
				_registerEvents = true;

				// Stored before the query so the event handlers convert later rows with the same
				// exclusions the initial read used.
				_excludedFieldnames = excludedFieldnames;

				return ReadObject(identifier, excludedFieldnames);
			}
		}

		/// <summary>
		/// Same as ReadActiveObject but for the whole result set; every row of the active table
		/// then feeds DaoUpdateEvent.
		/// </summary>
		public IList<DaoGcEzchromResultGroup> QueryActiveList(DaoGcEzchromResultGroupPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			else
			{
				_registerEvents = true;

				_excludedFieldnames = excludedFieldnames;
				
				return QueryList(identifier, excludedFieldnames);
			}
		}

		/// <summary>
		/// Raised by the active table for any row change; only rows now in the Modified or Added
		/// state are reported, other states such as Unchanged are ignored.
		/// </summary>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			var row = e.Row;
			// A modified row is converted again from its current values and sent as an Update
			// notification carrying the whole object.
			if (row != null && row.RowState == DataRowState.Modified)
			{
				DaoGcEzchromResultGroup dao = ConvertRecordToObject(row, _excludedFieldnames);
				
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this,
					               new GenericEventArgs<DaoGcEzchromResultGroup>(dao,
					                                                             ActiveDataNotificationType.Update));
				}
			}
			else if (row != null && row.RowState == DataRowState.Added)
			{
				// A newly added row is reported as Insert using the same conversion and exclusion
				// list as the initial query.
				DaoGcEzchromResultGroup dao = ConvertRecordToObject(row, _excludedFieldnames);

				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this,
					               new GenericEventArgs<DaoGcEzchromResultGroup>(dao,
					                                                             ActiveDataNotificationType.Insert));
				}
			}
		}

		/// <summary>
		/// Turns row deletions in the active table into Delete notifications that carry only the
		/// key of the removed row.
		/// </summary>
		private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			var Row = e.Row;
			if (Row != null && Row.RowState == DataRowState.Deleted)
			{
				// A deleted DataRow can no longer be read through its current values in ADO.NET,
				// so the key is rebuilt from the row's original values instead of using
				// ConvertRecordToObject.
				DaoGcEzchromResultGroup dao = mapOriginalPrimaryKeyToDao(Row);

				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this,
                                   new GenericEventArgs<DaoGcEzchromResultGroup>(dao,
                                                                                 ActiveDataNotificationType.Delete));
				}
			}
		}

		/// <summary>
		/// Fills only the five key columns; all other properties keep the defaults of a new object,
		/// so Delete receivers should rely on the key alone.
		/// </summary>
		private static DaoGcEzchromResultGroup mapOriginalPrimaryKeyToDao(DataRow row)
		{
			var dao = new DaoGcEzchromResultGroup
				          {
										Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row), 
										Stream_id = DataConversionHelper.GetInt32FromOriginalDbField("stream_id", row), 
										Method_id = DataConversionHelper.GetInt32FromOriginalDbField("method_id", row), 
										Channel = DataConversionHelper.GetInt32FromOriginalDbField("channel", row), 
										Group_id = DataConversionHelper.GetInt32FromOriginalDbField("group_id", row)
				                      };
		
			return dao;
		}

		/// <summary>
		/// Raised only for tables filled by an Active method; subscribers get the converted object
		/// and the kind of change.
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcEzchromResultGroup>> DaoUpdateEvent;
	
		/// <summary>
		/// The overloads without an exclusion list pass the shared empty list, which selects no
		/// explicit columns and converts every column.
		/// </summary>
		public IList<DaoGcEzchromResultGroup> QueryActiveList(DaoGcEzchromResultGroupPrimaryKey identifier)
		{
			return this.QueryActiveList(identifier, emptyList);
		}

		public DaoGcEzchromResultGroup ReadActiveObject(DaoGcEzchromResultGroupPrimaryKey identifier)
		{
			return this.ReadActiveObject(identifier, emptyList);
		}
		public IList<DaoGcEzchromResultGroup> QueryList(DaoGcEzchromResultGroupPrimaryKey identifier)
		{
			return this.QueryList(identifier, emptyList);
		}

		public DaoGcEzchromResultGroup ReadObject(DaoGcEzchromResultGroupPrimaryKey identifier)
		{
			return this.ReadObject(identifier, emptyList);
		}
	
		/// <summary>
		/// Only an active query leaves a table to clean up; plain queries store nothing, so Dispose
		/// does nothing for them.
		/// </summary>
		public override void Dispose()
		{
			if (_table != null)
			{
				// Removing with a new delegate works because delegates built from the same method
				// on the same instance compare equal, so the handlers attached earlier are
				// detached.
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // The table is disposed and the reference cleared, so a second Dispose call finds
                // nothing to do.
                _table.Dispose();
				_table = null;
			}
		}
	}	
}
