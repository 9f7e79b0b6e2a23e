/*
 * Reads, inserts, updates and deletes rows of the system_control table as DaoGcSystemControl
 * objects. Each statement is built with an Sql*Builder and run through the connection inherited
 * from the base class. Reads filter by a primary-key object and can leave out columns named in an
 * exclusion list; the same list then drives ConvertRecordToObject, so the mapper skips exactly the
 * columns left out of the SELECT. Writes include only the columns the object reports through
 * IsFieldUsed, while delete keys on Id alone. The Active variants set _registerEvents, which makes
 * the reads keep the loaded DataTable in _table and forward its row changes as DaoUpdateEvent
 * notifications until Dispose unhooks and releases it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Each instance can carry at most one active query, described jointly by _registerEvents,
	/// _table and _excludedFieldnames; connection and the message templates such as logInfoBeg2 and
	/// errCommonError2 are not declared here and come from the base class.
	/// </summary>
	internal class DaoGcSystemControlAccessor : DBAccessBase, ITableAccessorEx<DaoGcSystemControl, DaoGcSystemControlPrimaryKey>
	{
		/// <summary>
		/// Logger used alongside the per-call trace, so that every failure is also written as an
		/// error event before the exception is rethrown to the caller.
		/// </summary>
		private Logging log = Logging.GetInstance();
		
        /// <summary>
        /// Table name handed to every builder, so all statements issued by this class target this
        /// one table.
        /// </summary>
        private const string DB_TABLE = "system_control";

		
		/// <summary>
		/// Exclusion list remembered by the active read methods, so the row-change handlers convert
		/// later changes with the same columns as the original query; it starts as the shared empty
		/// list, meaning every column is mapped.
		/// </summary>
		private IList<String> _excludedFieldnames = emptyList;
		/// <summary>
		/// Shared static empty list used wherever nothing is excluded: the convenience overloads
		/// pass it and ConvertRecordToObject substitutes it for null, so the many Contains calls
		/// never run on a null list.
		/// </summary>
		private static List<String> emptyList= new List<String>();

		/// <summary>
		/// Table kept by the last active read so its RowChanged and RowDeleted events keep reaching
		/// the handlers below; null until such a read stores one, and set back to null by Dispose.
		/// </summary>
		private DataTable _table;
		/// <summary>
		/// Switches reads from static to active tables and turns on event wiring; only
		/// ReadActiveObject and QueryActiveList set it and nothing in this class clears it, so
		/// every later read on the same instance is active too.
		/// </summary>
		private Boolean _registerEvents = false;

		#region read-methods

		/// <summary>
		/// Returns every row matching the key, one object per fetched row. A row that fails to
		/// convert does not abort the call: it is added as an element flagged invalid, so the list
		/// length always equals the number of rows the table returned. Failures outside the row
		/// loop, such as building or running the query, end in DaoGcCommonException instead of a
		/// list.
		/// </summary>
		public IList<DaoGcSystemControl> QueryList(DaoGcSystemControlPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// A trace object is taken per call, so each method logs its own begin and end markers.
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(o=> logInfoBeg2);
			IList<DaoGcSystemControl> resultList = new List<DaoGcSystemControl>();
			// Declared outside the try so the outer catch can report how far the row loop got; it
			// stays 0 when the failure happens before the loop starts.
			Int32 i = 0;
            // Kept outside the try for the same reason: error messages carry the statement text,
            // or an empty string when the failure came before ToString ran.
            string sql =string.Empty;
			try
			{
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder(DB_TABLE);
				// Restricts the SELECT by the key values held in the identifier.
				selectBuilder.AddKeyBase(identifier);

				// Columns are added explicitly only when something is excluded; a null or empty
				// list adds none and leaves the column list to the builder. Example: excluding
				// just "notes" adds the other 47 of the 48 columns, while a name not in the table,
				// such as "foo", is ignored and all 48 are added. Names are matched exactly as
				// written by the list's Contains.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
        			if (!excludedFieldnames.Contains("id"))  {
        				selectBuilder.AddSelectField("id");
                    }
        			if (!excludedFieldnames.Contains("interval"))  {
        				selectBuilder.AddSelectField("interval");
                    }
        			if (!excludedFieldnames.Contains("ticktime"))  {
        				selectBuilder.AddSelectField("ticktime");
                    }
        			if (!excludedFieldnames.Contains("counter"))  {
        				selectBuilder.AddSelectField("counter");
                    }
        			if (!excludedFieldnames.Contains("active"))  {
        				selectBuilder.AddSelectField("active");
                    }
        			if (!excludedFieldnames.Contains("continuous"))  {
        				selectBuilder.AddSelectField("continuous");
                    }
        			if (!excludedFieldnames.Contains("version"))  {
        				selectBuilder.AddSelectField("version");
                    }
        			if (!excludedFieldnames.Contains("revision"))  {
        				selectBuilder.AddSelectField("revision");
                    }
        			if (!excludedFieldnames.Contains("boot_date"))  {
        				selectBuilder.AddSelectField("boot_date");
                    }
        			if (!excludedFieldnames.Contains("down_date"))  {
        				selectBuilder.AddSelectField("down_date");
                    }
        			if (!excludedFieldnames.Contains("boot_count"))  {
        				selectBuilder.AddSelectField("boot_count");
                    }
        			if (!excludedFieldnames.Contains("status_type"))  {
        				selectBuilder.AddSelectField("status_type");
                    }
        			if (!excludedFieldnames.Contains("errors"))  {
        				selectBuilder.AddSelectField("errors");
                    }
        			if (!excludedFieldnames.Contains("warnings"))  {
        				selectBuilder.AddSelectField("warnings");
                    }
        			if (!excludedFieldnames.Contains("notes"))  {
        				selectBuilder.AddSelectField("notes");
                    }
        			if (!excludedFieldnames.Contains("db_ready"))  {
        				selectBuilder.AddSelectField("db_ready");
                    }
        			if (!excludedFieldnames.Contains("mask_dm"))  {
        				selectBuilder.AddSelectField("mask_dm");
                    }
        			if (!excludedFieldnames.Contains("dm_ready"))  {
        				selectBuilder.AddSelectField("dm_ready");
                    }
        			if (!excludedFieldnames.Contains("db_needs_save"))  {
        				selectBuilder.AddSelectField("db_needs_save");
                    }
        			if (!excludedFieldnames.Contains("db_last_save"))  {
        				selectBuilder.AddSelectField("db_last_save");
                    }
        			if (!excludedFieldnames.Contains("db_save_int"))  {
        				selectBuilder.AddSelectField("db_save_int");
                    }
        			if (!excludedFieldnames.Contains("external_control"))  {
        				selectBuilder.AddSelectField("external_control");
                    }
        			if (!excludedFieldnames.Contains("in_message"))  {
        				selectBuilder.AddSelectField("in_message");
                    }
        			if (!excludedFieldnames.Contains("loop"))  {
        				selectBuilder.AddSelectField("loop");
                    }
        			if (!excludedFieldnames.Contains("unit"))  {
        				selectBuilder.AddSelectField("unit");
                    }
        			if (!excludedFieldnames.Contains("name"))  {
        				selectBuilder.AddSelectField("name");
                    }
        			if (!excludedFieldnames.Contains("lid"))  {
        				selectBuilder.AddSelectField("lid");
                    }
        			if (!excludedFieldnames.Contains("language_cc"))  {
        				selectBuilder.AddSelectField("language_cc");
                    }
        			if (!excludedFieldnames.Contains("adh_application"))  {
        				selectBuilder.AddSelectField("adh_application");
                    }
        			if (!excludedFieldnames.Contains("anlzref"))  {
        				selectBuilder.AddSelectField("anlzref");
                    }
        			if (!excludedFieldnames.Contains("device_type"))  {
        				selectBuilder.AddSelectField("device_type");
                    }
        			if (!excludedFieldnames.Contains("sne_file_ip"))  {
        				selectBuilder.AddSelectField("sne_file_ip");
                    }
        			if (!excludedFieldnames.Contains("sne_app_file"))  {
        				selectBuilder.AddSelectField("sne_app_file");
                    }
        			if (!excludedFieldnames.Contains("sne_os_file"))  {
        				selectBuilder.AddSelectField("sne_os_file");
                    }
        			if (!excludedFieldnames.Contains("sne_simulation"))  {
        				selectBuilder.AddSelectField("sne_simulation");
                    }
        			if (!excludedFieldnames.Contains("modbus_setting"))  {
        				selectBuilder.AddSelectField("modbus_setting");
                    }
        			if (!excludedFieldnames.Contains("serial_number"))  {
        				selectBuilder.AddSelectField("serial_number");
                    }
        			if (!excludedFieldnames.Contains("dm_version"))  {
        				selectBuilder.AddSelectField("dm_version");
                    }
        			if (!excludedFieldnames.Contains("language_version"))  {
        				selectBuilder.AddSelectField("language_version");
                    }
        			if (!excludedFieldnames.Contains("opcflag"))  {
        				selectBuilder.AddSelectField("opcflag");
                    }
        			if (!excludedFieldnames.Contains("adh_trtformat"))  {
        				selectBuilder.AddSelectField("adh_trtformat");
                    }
        			if (!excludedFieldnames.Contains("system_status"))  {
        				selectBuilder.AddSelectField("system_status");
                    }
        			if (!excludedFieldnames.Contains("system_status_msg"))  {
        				selectBuilder.AddSelectField("system_status_msg");
                    }
        			if (!excludedFieldnames.Contains("fault_do"))  {
        				selectBuilder.AddSelectField("fault_do");
                    }
        			if (!excludedFieldnames.Contains("warning_do"))  {
        				selectBuilder.AddSelectField("warning_do");
                    }
        			if (!excludedFieldnames.Contains("db_load_file"))  {
        				selectBuilder.AddSelectField("db_load_file");
                    }
        			if (!excludedFieldnames.Contains("startup_delay"))  {
        				selectBuilder.AddSelectField("startup_delay");
                    }
        			if (!excludedFieldnames.Contains("ezchrom_binver"))  {
        				selectBuilder.AddSelectField("ezchrom_binver");
                    }
				}
				
                // The text form serves only the trace and the error messages; the builder object
                // itself is what gets executed.
                sql = selectBuilder.ToString();
				trace.Debug(  o => string.Format(logInfoSql, sql));
				DataTable table = null;
				// The active branch is taken only after an Active method has set the flag;
				// otherwise a static table is created.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectBuilder);
				}
				else
				{
					table = connection.CreateActiveTable(selectBuilder);
				}
				// Row count is logged at Info level, unlike the Debug begin and end markers.
				trace.Info(o => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts rows whose conversion threw; a value above zero produces one summary
                // error trace after the loop.
                int recordIsValidCounter = 0;

				for (i = 0; i < table.Rows.Count; i++)
				{
					DataRow row = table.Rows[i];
					// Created before the conversion so the catch block has an object to mark: when
					// ConvertRecordToObject throws, the assignment below never happens and this
					// empty object is what gets added.
					DaoGcSystemControl element = new DaoGcSystemControl();
					try
					{
						// The caller's list is passed as is, even when null; ConvertRecordToObject
						// maps null to the empty list.
						element = ConvertRecordToObject(row, excludedFieldnames);
						resultList.Add(element);
					}
					catch (Exception e)
					{
						// Example: with five rows where the third fails, the list still holds five
						// entries, the third flagged RecordIsValid false with a message naming the
						// error, row index 2 and the SQL, and the counter ends at 1.
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
						resultList.Add(element);
                        recordIsValidCounter++;
                        trace.Warn(o => element.RecordIsInvalidInfo);
					}
				}

                // One summary error per call, on top of the per-row warnings, so a partly invalid
                // result shows up at error level.
                if (recordIsValidCounter > 0)
                {
                    trace.Error(o => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

				// Handlers are attached only after all rows have been converted, so filling the
				// table raises nothing through them; this happens even when the table has no rows
				// or some rows were invalid.
				if (_registerEvents)
				{
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					
					// Kept in the field so Dispose can later detach the handlers and dispose the
					// table.
					_table = table;
				}
			}
			catch (Exception e)
			{
				// The row index i tells how far the loop got; the template is the same one the
				// per-row failures use.
				string error = String.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
				trace.Error(o => error);
				this.log.LogEvent(LoggingSeverity.Error, error);

				// The original exception travels on as the inner exception.
				throw new DaoGcCommonException(error, e);
            }
			trace.Debug(o=> logInfoEnd2);

			return resultList;
		}

		/// <summary>
		/// Reads exactly one row for the key. Column selection follows the same rule as QueryList,
		/// but there is no per-row recovery: a conversion failure, or any row count other than one,
		/// ends in DaoGcCommonException.
		/// </summary>
		public DaoGcSystemControl ReadObject(DaoGcSystemControlPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(o=> logInfoBeg2);
    		string sql = string.Empty;
			DaoGcSystemControl resultObject = null;
			try
			{
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder(DB_TABLE);
				selectBuilder.AddKeyBase(identifier);

				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
        			if (!excludedFieldnames.Contains("id"))  {
        				selectBuilder.AddSelectField("id");
                    }
        			if (!excludedFieldnames.Contains("interval"))  {
        				selectBuilder.AddSelectField("interval");
                    }
        			if (!excludedFieldnames.Contains("ticktime"))  {
        				selectBuilder.AddSelectField("ticktime");
                    }
        			if (!excludedFieldnames.Contains("counter"))  {
        				selectBuilder.AddSelectField("counter");
                    }
        			if (!excludedFieldnames.Contains("active"))  {
        				selectBuilder.AddSelectField("active");
                    }
        			if (!excludedFieldnames.Contains("continuous"))  {
        				selectBuilder.AddSelectField("continuous");
                    }
        			if (!excludedFieldnames.Contains("version"))  {
        				selectBuilder.AddSelectField("version");
                    }
        			if (!excludedFieldnames.Contains("revision"))  {
        				selectBuilder.AddSelectField("revision");
                    }
        			if (!excludedFieldnames.Contains("boot_date"))  {
        				selectBuilder.AddSelectField("boot_date");
                    }
        			if (!excludedFieldnames.Contains("down_date"))  {
        				selectBuilder.AddSelectField("down_date");
                    }
        			if (!excludedFieldnames.Contains("boot_count"))  {
        				selectBuilder.AddSelectField("boot_count");
                    }
        			if (!excludedFieldnames.Contains("status_type"))  {
        				selectBuilder.AddSelectField("status_type");
                    }
        			if (!excludedFieldnames.Contains("errors"))  {
        				selectBuilder.AddSelectField("errors");
                    }
        			if (!excludedFieldnames.Contains("warnings"))  {
        				selectBuilder.AddSelectField("warnings");
                    }
        			if (!excludedFieldnames.Contains("notes"))  {
        				selectBuilder.AddSelectField("notes");
                    }
        			if (!excludedFieldnames.Contains("db_ready"))  {
        				selectBuilder.AddSelectField("db_ready");
                    }
        			if (!excludedFieldnames.Contains("mask_dm"))  {
        				selectBuilder.AddSelectField("mask_dm");
                    }
        			if (!excludedFieldnames.Contains("dm_ready"))  {
        				selectBuilder.AddSelectField("dm_ready");
                    }
        			if (!excludedFieldnames.Contains("db_needs_save"))  {
        				selectBuilder.AddSelectField("db_needs_save");
                    }
        			if (!excludedFieldnames.Contains("db_last_save"))  {
        				selectBuilder.AddSelectField("db_last_save");
                    }
        			if (!excludedFieldnames.Contains("db_save_int"))  {
        				selectBuilder.AddSelectField("db_save_int");
                    }
        			if (!excludedFieldnames.Contains("external_control"))  {
        				selectBuilder.AddSelectField("external_control");
                    }
        			if (!excludedFieldnames.Contains("in_message"))  {
        				selectBuilder.AddSelectField("in_message");
                    }
        			if (!excludedFieldnames.Contains("loop"))  {
        				selectBuilder.AddSelectField("loop");
                    }
        			if (!excludedFieldnames.Contains("unit"))  {
        				selectBuilder.AddSelectField("unit");
                    }
        			if (!excludedFieldnames.Contains("name"))  {
        				selectBuilder.AddSelectField("name");
                    }
        			if (!excludedFieldnames.Contains("lid"))  {
        				selectBuilder.AddSelectField("lid");
                    }
        			if (!excludedFieldnames.Contains("language_cc"))  {
        				selectBuilder.AddSelectField("language_cc");
                    }
        			if (!excludedFieldnames.Contains("adh_application"))  {
        				selectBuilder.AddSelectField("adh_application");
                    }
        			if (!excludedFieldnames.Contains("anlzref"))  {
        				selectBuilder.AddSelectField("anlzref");
                    }
        			if (!excludedFieldnames.Contains("device_type"))  {
        				selectBuilder.AddSelectField("device_type");
                    }
        			if (!excludedFieldnames.Contains("sne_file_ip"))  {
        				selectBuilder.AddSelectField("sne_file_ip");
                    }
        			if (!excludedFieldnames.Contains("sne_app_file"))  {
        				selectBuilder.AddSelectField("sne_app_file");
                    }
        			if (!excludedFieldnames.Contains("sne_os_file"))  {
        				selectBuilder.AddSelectField("sne_os_file");
                    }
        			if (!excludedFieldnames.Contains("sne_simulation"))  {
        				selectBuilder.AddSelectField("sne_simulation");
                    }
        			if (!excludedFieldnames.Contains("modbus_setting"))  {
        				selectBuilder.AddSelectField("modbus_setting");
                    }
        			if (!excludedFieldnames.Contains("serial_number"))  {
        				selectBuilder.AddSelectField("serial_number");
                    }
        			if (!excludedFieldnames.Contains("dm_version"))  {
        				selectBuilder.AddSelectField("dm_version");
                    }
        			if (!excludedFieldnames.Contains("language_version"))  {
        				selectBuilder.AddSelectField("language_version");
                    }
        			if (!excludedFieldnames.Contains("opcflag"))  {
        				selectBuilder.AddSelectField("opcflag");
                    }
        			if (!excludedFieldnames.Contains("adh_trtformat"))  {
        				selectBuilder.AddSelectField("adh_trtformat");
                    }
        			if (!excludedFieldnames.Contains("system_status"))  {
        				selectBuilder.AddSelectField("system_status");
                    }
        			if (!excludedFieldnames.Contains("system_status_msg"))  {
        				selectBuilder.AddSelectField("system_status_msg");
                    }
        			if (!excludedFieldnames.Contains("fault_do"))  {
        				selectBuilder.AddSelectField("fault_do");
                    }
        			if (!excludedFieldnames.Contains("warning_do"))  {
        				selectBuilder.AddSelectField("warning_do");
                    }
        			if (!excludedFieldnames.Contains("db_load_file"))  {
        				selectBuilder.AddSelectField("db_load_file");
                    }
        			if (!excludedFieldnames.Contains("startup_delay"))  {
        				selectBuilder.AddSelectField("startup_delay");
                    }
        			if (!excludedFieldnames.Contains("ezchrom_binver"))  {
        				selectBuilder.AddSelectField("ezchrom_binver");
                    }
				}
				
                // Unlike QueryList, the statement text is not traced here; it is kept only for the
                // error message.
                sql = selectBuilder.ToString();
				DataTable table = null;
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectBuilder);
				}
				else
				{
					table = connection.CreateActiveTable(selectBuilder);
				}

				trace.Info(o => string.Format(logInfoCnt, table.Rows.Count));
				// Example: 0 rows and 2 rows both go to the else branch; only a count of exactly 1
				// yields an object.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					resultObject = ConvertRecordToObject(row, excludedFieldnames);

					// Handlers are wired only in the one-row case, so an active read that finds no
					// unique row keeps no table and leaves _table as it was.
					if (_registerEvents)
					{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						
						_table = table;
					}
				}
				else
				{
					// The template receives the number of rows actually found.
					string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trace.Error(o => error);
					this.log.LogEvent(LoggingSeverity.Error, error);

					// Thrown inside the try, so the catch below takes it again and wraps it in a
					// second DaoGcCommonException built from errCommonError2 and the SQL; the
					// caller sees the row-count error as the inner exception, and the error is
					// logged twice.
					throw new DaoGcCommonException(error);
				}	
			}
			catch (Exception e)
			{
				string error = String.Format(errCommonError2, e.Message, sql);
				trace.Error(o => error);
				this.log.LogEvent(LoggingSeverity.Error, error);

				throw new DaoGcCommonException(error, e); 
            }
            trace.Debug(o => logInfoEnd2);

			// Reached only after a successful one-row conversion, so the returned object is never
			// null.
			return resultObject;
		}

		/// <summary>
		/// Copies one DataRow into a new object column by column, skipping every excluded name. The
		/// list has to match the one used to build the SELECT, since an excluded column is then
		/// absent from the row; skipped properties keep whatever the DaoGcSystemControl constructor
		/// gives them. Both read methods and the row-change handlers use it.
		/// </summary>
		private DaoGcSystemControl ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(o=> logInfoBeg2);
			// Null means nothing is excluded; replacing it keeps the Contains calls below from
			// throwing.
			if (excludedFieldnames == null) {
				excludedFieldnames = emptyList;
			}
			DaoGcSystemControl resultObject = null;
			try
			{
				resultObject = new DaoGcSystemControl();
					
    			if (!excludedFieldnames.Contains("id")) {
        			// id is the only column read through the overload with a third argument, here
        			// 0; every other integer column uses the two-argument form.
        			resultObject.Id = GetInt32FromDbField("id", row, 0);
        		}

    			if (!excludedFieldnames.Contains("interval")) {
        			// The helper chosen for each column decides the conversion: Int32, Boolean,
        			// String or DateTime, matching the property being set.
        			resultObject.Interval = GetInt32FromDbField("interval", row);
        		}

    			if (!excludedFieldnames.Contains("ticktime")) {
        			resultObject.Ticktime = GetInt32FromDbField("ticktime", row);
        		}

    			if (!excludedFieldnames.Contains("counter")) {
        			resultObject.Counter = GetInt32FromDbField("counter", row);
        		}

    			if (!excludedFieldnames.Contains("active")) {
        			resultObject.Active = GetBooleanFromDbField("active", row);
        		}

    			if (!excludedFieldnames.Contains("continuous")) {
        			resultObject.Continuous = GetBooleanFromDbField("continuous", row);
        		}

    			if (!excludedFieldnames.Contains("version")) {
        			resultObject.Version = GetStringFromDbField("version", row);
        		}

    			if (!excludedFieldnames.Contains("revision")) {
        			resultObject.Revision = GetStringFromDbField("revision", row);
        		}

    			if (!excludedFieldnames.Contains("boot_date")) {
        			resultObject.Boot_date = GetDateTimeFromDbField("boot_date", row);
        		}

    			if (!excludedFieldnames.Contains("down_date")) {
        			resultObject.Down_date = GetDateTimeFromDbField("down_date", row);
        		}

    			if (!excludedFieldnames.Contains("boot_count")) {
        			resultObject.Boot_count = GetInt32FromDbField("boot_count", row);
        		}

    			if (!excludedFieldnames.Contains("status_type")) {
        			resultObject.Status_type = GetInt32FromDbField("status_type", row);
        		}

    			if (!excludedFieldnames.Contains("errors")) {
        			resultObject.Errors = GetInt32FromDbField("errors", row);
        		}

    			if (!excludedFieldnames.Contains("warnings")) {
        			resultObject.Warnings = GetInt32FromDbField("warnings", row);
        		}

    			if (!excludedFieldnames.Contains("notes")) {
        			resultObject.Notes = GetInt32FromDbField("notes", row);
        		}

    			if (!excludedFieldnames.Contains("db_ready")) {
        			resultObject.Db_ready = GetBooleanFromDbField("db_ready", row);
        		}

    			if (!excludedFieldnames.Contains("mask_dm")) {
        			resultObject.Mask_dm = GetBooleanFromDbField("mask_dm", row);
        		}

    			if (!excludedFieldnames.Contains("dm_ready")) {
        			resultObject.Dm_ready = GetBooleanFromDbField("dm_ready", row);
        		}

    			if (!excludedFieldnames.Contains("db_needs_save")) {
        			resultObject.Db_needs_save = GetBooleanFromDbField("db_needs_save", row);
        		}

    			if (!excludedFieldnames.Contains("db_last_save")) {
        			resultObject.Db_last_save = GetDateTimeFromDbField("db_last_save", row);
        		}

    			if (!excludedFieldnames.Contains("db_save_int")) {
        			resultObject.Db_save_int = GetDateTimeFromDbField("db_save_int", row);
        		}

    			if (!excludedFieldnames.Contains("external_control")) {
        			resultObject.External_control = GetBooleanFromDbField("external_control", row);
        		}

    			if (!excludedFieldnames.Contains("in_message")) {
        			resultObject.In_message = GetStringFromDbField("in_message", row);
        		}

    			if (!excludedFieldnames.Contains("loop")) {
        			resultObject.Loop = GetInt32FromDbField("loop", row);
        		}

    			if (!excludedFieldnames.Contains("unit")) {
        			resultObject.Unit = GetInt32FromDbField("unit", row);
        		}

    			if (!excludedFieldnames.Contains("name")) {
        			resultObject.Name = GetStringFromDbField("name", row);
        		}

    			if (!excludedFieldnames.Contains("lid")) {
        			resultObject.Lid = GetInt32FromDbField("lid", row);
        		}

    			if (!excludedFieldnames.Contains("language_cc")) {
        			resultObject.Language_cc = GetInt32FromDbField("language_cc", row);
        		}

    			if (!excludedFieldnames.Contains("adh_application")) {
        			resultObject.Adh_application = GetInt32FromDbField("adh_application", row);
        		}

    			if (!excludedFieldnames.Contains("anlzref")) {
        			resultObject.Anlzref = GetInt32FromDbField("anlzref", row);
        		}

    			if (!excludedFieldnames.Contains("device_type")) {
        			resultObject.Device_type = GetInt32FromDbField("device_type", row);
        		}

    			if (!excludedFieldnames.Contains("sne_file_ip")) {
        			resultObject.Sne_file_ip = GetStringFromDbField("sne_file_ip", row);
        		}

    			if (!excludedFieldnames.Contains("sne_app_file")) {
        			resultObject.Sne_app_file = GetStringFromDbField("sne_app_file", row);
        		}

    			if (!excludedFieldnames.Contains("sne_os_file")) {
        			resultObject.Sne_os_file = GetStringFromDbField("sne_os_file", row);
        		}

    			if (!excludedFieldnames.Contains("sne_simulation")) {
        			resultObject.Sne_simulation = GetInt32FromDbField("sne_simulation", row);
        		}

    			if (!excludedFieldnames.Contains("modbus_setting")) {
        			resultObject.Modbus_setting = GetStringFromDbField("modbus_setting", row);
        		}

    			if (!excludedFieldnames.Contains("serial_number")) {
        			resultObject.Serial_number = GetStringFromDbField("serial_number", row);
        		}

    			if (!excludedFieldnames.Contains("dm_version")) {
        			resultObject.Dm_version = GetStringFromDbField("dm_version", row);
        		}

    			if (!excludedFieldnames.Contains("language_version")) {
        			resultObject.Language_version = GetStringFromDbField("language_version", row);
        		}

    			if (!excludedFieldnames.Contains("opcflag")) {
        			resultObject.Opcflag = GetBooleanFromDbField("opcflag", row);
        		}

    			if (!excludedFieldnames.Contains("adh_trtformat")) {
        			resultObject.Adh_trtformat = GetInt32FromDbField("adh_trtformat", row);
        		}

    			if (!excludedFieldnames.Contains("system_status")) {
        			resultObject.System_status = GetInt32FromDbField("system_status", row);
        		}

    			if (!excludedFieldnames.Contains("system_status_msg")) {
        			resultObject.System_status_msg = GetStringFromDbField("system_status_msg", row);
        		}

    			if (!excludedFieldnames.Contains("fault_do")) {
        			resultObject.Fault_do = GetStringFromDbField("fault_do", row);
        		}

    			if (!excludedFieldnames.Contains("warning_do")) {
        			resultObject.Warning_do = GetStringFromDbField("warning_do", row);
        		}

    			if (!excludedFieldnames.Contains("db_load_file")) {
        			resultObject.Db_load_file = GetStringFromDbField("db_load_file", row);
        		}

    			if (!excludedFieldnames.Contains("startup_delay")) {
        			resultObject.Startup_delay = GetInt32FromDbField("startup_delay", row);
        		}

    			if (!excludedFieldnames.Contains("ezchrom_binver")) {
        			resultObject.Ezchrom_binver = GetInt32FromDbField("ezchrom_binver", row);
        		}

            }
			catch (Exception e)
			{
				// No statement text exists at this level, so the message uses "n.a." in its place;
				// the calling read method adds its own SQL when it catches this.
				string error = String.Format(errCommonError2, e.Message, "n.a.");
				trace.Error(o => error);
				this.log.LogEvent(LoggingSeverity.Error, error);

				throw new DaoGcCommonException(error, e);
			}
			trace.Debug(o=> logInfoEnd2);

			return resultObject;
		}

		#endregion

		#region write-objects methods

		
		/// <summary>
		/// Writes the columns the object marks through IsFieldUsed and executes one UPDATE.
		/// Whenever it returns, it returns true; a failure while building or executing comes back
		/// as DaoGcCommonException, not as false.
		/// </summary>
		public bool UpdateObject(DaoGcSystemControl obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(o=> logInfoBeg2);
			trace.Debug(input=> obj.ToString());
			Boolean resultBoolean = false;

    		String sql = string.Empty;
			try
			{
				SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder(DB_TABLE);

				if (obj.IsFieldUsed("id"))
				{
					// id is the only column added with an extra true argument; every other column
					// is passed as a plain value.
					updateBuilder.AddValueField("id", obj.Id, true);
				}

				// Each block follows one pattern: a column is written only when IsFieldUsed
				// reports it. Example: an object with only counter and id used yields an update
				// naming just those two columns.
				if (obj.IsFieldUsed("interval"))
				{
					updateBuilder.AddValueField("interval", obj.Interval);
				}

				if (obj.IsFieldUsed("ticktime"))
				{
					updateBuilder.AddValueField("ticktime", obj.Ticktime);
				}

				if (obj.IsFieldUsed("counter"))
				{
					updateBuilder.AddValueField("counter", obj.Counter);
				}

				if (obj.IsFieldUsed("active"))
				{
					updateBuilder.AddValueField("active", obj.Active);
				}

				if (obj.IsFieldUsed("continuous"))
				{
					updateBuilder.AddValueField("continuous", obj.Continuous);
				}

				if (obj.IsFieldUsed("version"))
				{
					updateBuilder.AddValueField("version", obj.Version);
				}

				if (obj.IsFieldUsed("revision"))
				{
					updateBuilder.AddValueField("revision", obj.Revision);
				}

				if (obj.IsFieldUsed("boot_date"))
				{
					updateBuilder.AddValueField("boot_date", obj.Boot_date);
				}

				if (obj.IsFieldUsed("down_date"))
				{
					updateBuilder.AddValueField("down_date", obj.Down_date);
				}

				if (obj.IsFieldUsed("boot_count"))
				{
					updateBuilder.AddValueField("boot_count", obj.Boot_count);
				}

				if (obj.IsFieldUsed("status_type"))
				{
					updateBuilder.AddValueField("status_type", obj.Status_type);
				}

				if (obj.IsFieldUsed("errors"))
				{
					updateBuilder.AddValueField("errors", obj.Errors);
				}

				if (obj.IsFieldUsed("warnings"))
				{
					updateBuilder.AddValueField("warnings", obj.Warnings);
				}

				if (obj.IsFieldUsed("notes"))
				{
					updateBuilder.AddValueField("notes", obj.Notes);
				}

				if (obj.IsFieldUsed("db_ready"))
				{
					updateBuilder.AddValueField("db_ready", obj.Db_ready);
				}

				if (obj.IsFieldUsed("mask_dm"))
				{
					updateBuilder.AddValueField("mask_dm", obj.Mask_dm);
				}

				if (obj.IsFieldUsed("dm_ready"))
				{
					updateBuilder.AddValueField("dm_ready", obj.Dm_ready);
				}

				if (obj.IsFieldUsed("db_needs_save"))
				{
					updateBuilder.AddValueField("db_needs_save", obj.Db_needs_save);
				}

				if (obj.IsFieldUsed("db_last_save"))
				{
					updateBuilder.AddValueField("db_last_save", obj.Db_last_save);
				}

				if (obj.IsFieldUsed("db_save_int"))
				{
					updateBuilder.AddValueField("db_save_int", obj.Db_save_int);
				}

				if (obj.IsFieldUsed("external_control"))
				{
					updateBuilder.AddValueField("external_control", obj.External_control);
				}

				if (obj.IsFieldUsed("in_message"))
				{
					updateBuilder.AddValueField("in_message", obj.In_message);
				}

				if (obj.IsFieldUsed("loop"))
				{
					updateBuilder.AddValueField("loop", obj.Loop);
				}

				if (obj.IsFieldUsed("unit"))
				{
					updateBuilder.AddValueField("unit", obj.Unit);
				}

				if (obj.IsFieldUsed("name"))
				{
					updateBuilder.AddValueField("name", obj.Name);
				}

				if (obj.IsFieldUsed("lid"))
				{
					updateBuilder.AddValueField("lid", obj.Lid);
				}

				if (obj.IsFieldUsed("language_cc"))
				{
					updateBuilder.AddValueField("language_cc", obj.Language_cc);
				}

				if (obj.IsFieldUsed("adh_application"))
				{
					updateBuilder.AddValueField("adh_application", obj.Adh_application);
				}

				if (obj.IsFieldUsed("anlzref"))
				{
					updateBuilder.AddValueField("anlzref", obj.Anlzref);
				}

				if (obj.IsFieldUsed("device_type"))
				{
					updateBuilder.AddValueField("device_type", obj.Device_type);
				}

				if (obj.IsFieldUsed("sne_file_ip"))
				{
					updateBuilder.AddValueField("sne_file_ip", obj.Sne_file_ip);
				}

				if (obj.IsFieldUsed("sne_app_file"))
				{
					updateBuilder.AddValueField("sne_app_file", obj.Sne_app_file);
				}

				if (obj.IsFieldUsed("sne_os_file"))
				{
					updateBuilder.AddValueField("sne_os_file", obj.Sne_os_file);
				}

				if (obj.IsFieldUsed("sne_simulation"))
				{
					updateBuilder.AddValueField("sne_simulation", obj.Sne_simulation);
				}

				if (obj.IsFieldUsed("modbus_setting"))
				{
					updateBuilder.AddValueField("modbus_setting", obj.Modbus_setting);
				}

				if (obj.IsFieldUsed("serial_number"))
				{
					updateBuilder.AddValueField("serial_number", obj.Serial_number);
				}

				if (obj.IsFieldUsed("dm_version"))
				{
					updateBuilder.AddValueField("dm_version", obj.Dm_version);
				}

				if (obj.IsFieldUsed("language_version"))
				{
					updateBuilder.AddValueField("language_version", obj.Language_version);
				}

				if (obj.IsFieldUsed("opcflag"))
				{
					updateBuilder.AddValueField("opcflag", obj.Opcflag);
				}

				if (obj.IsFieldUsed("adh_trtformat"))
				{
					updateBuilder.AddValueField("adh_trtformat", obj.Adh_trtformat);
				}

				if (obj.IsFieldUsed("system_status"))
				{
					updateBuilder.AddValueField("system_status", obj.System_status);
				}

				if (obj.IsFieldUsed("system_status_msg"))
				{
					updateBuilder.AddValueField("system_status_msg", obj.System_status_msg);
				}

				if (obj.IsFieldUsed("fault_do"))
				{
					updateBuilder.AddValueField("fault_do", obj.Fault_do);
				}

				if (obj.IsFieldUsed("warning_do"))
				{
					updateBuilder.AddValueField("warning_do", obj.Warning_do);
				}

				if (obj.IsFieldUsed("db_load_file"))
				{
					updateBuilder.AddValueField("db_load_file", obj.Db_load_file);
				}

				if (obj.IsFieldUsed("startup_delay"))
				{
					updateBuilder.AddValueField("startup_delay", obj.Startup_delay);
				}

				if (obj.IsFieldUsed("ezchrom_binver"))
				{
					updateBuilder.AddValueField("ezchrom_binver", obj.Ezchrom_binver);
				}

                // Statement text is captured for the trace and the error message; execution uses
                // the builder.
                sql = updateBuilder.ToString();
		        trace.Debug(  o => string.Format(logInfoSql, sql));
				// Success is judged only by this call not throwing; any value it returns is not
				// used.
				connection.ExecuteNonQuery(updateBuilder);
				resultBoolean = true;
			}
			catch (Exception e)
			{
				resultBoolean = false;
				string error = String.Format(errCommonError2, e.Message, sql);
				trace.Error(o => error);
				this.log.LogEvent(LoggingSeverity.Error, error);

				throw new DaoGcCommonException(error, e); 
            }
			trace.Debug(o=> logInfoEnd2);

		    return resultBoolean;
		}

		/// <summary>
		/// Builds one INSERT from the used fields only, id included when it is marked used; columns
		/// whose IsFieldUsed is false are left out of the statement. Like UpdateObject it returns
		/// true or throws DaoGcCommonException.
		/// </summary>
		public bool InsertObject(DaoGcSystemControl obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(o=> logInfoBeg2);
			trace.Debug(input=> obj.ToString());
			Boolean resultBoolean = false;

    		String sql = string.Empty;
			try
			{
				SqlInsertBuilder insertBuilder = new SqlInsertBuilder(DB_TABLE);

				if (obj.IsFieldUsed("id"))
				{
					// Here id is added as an ordinary value, without the extra flag the update
					// passes.
					insertBuilder.AddValueField("id", obj.Id);
				}

				if (obj.IsFieldUsed("interval"))
				{
					insertBuilder.AddValueField("interval", obj.Interval);
				}

				if (obj.IsFieldUsed("ticktime"))
				{
					insertBuilder.AddValueField("ticktime", obj.Ticktime);
				}

				if (obj.IsFieldUsed("counter"))
				{
					insertBuilder.AddValueField("counter", obj.Counter);
				}

				if (obj.IsFieldUsed("active"))
				{
					insertBuilder.AddValueField("active", obj.Active);
				}

				if (obj.IsFieldUsed("continuous"))
				{
					insertBuilder.AddValueField("continuous", obj.Continuous);
				}

				if (obj.IsFieldUsed("version"))
				{
					insertBuilder.AddValueField("version", obj.Version);
				}

				if (obj.IsFieldUsed("revision"))
				{
					insertBuilder.AddValueField("revision", obj.Revision);
				}

				if (obj.IsFieldUsed("boot_date"))
				{
					insertBuilder.AddValueField("boot_date", obj.Boot_date);
				}

				if (obj.IsFieldUsed("down_date"))
				{
					insertBuilder.AddValueField("down_date", obj.Down_date);
				}

				if (obj.IsFieldUsed("boot_count"))
				{
					insertBuilder.AddValueField("boot_count", obj.Boot_count);
				}

				if (obj.IsFieldUsed("status_type"))
				{
					insertBuilder.AddValueField("status_type", obj.Status_type);
				}

				if (obj.IsFieldUsed("errors"))
				{
					insertBuilder.AddValueField("errors", obj.Errors);
				}

				if (obj.IsFieldUsed("warnings"))
				{
					insertBuilder.AddValueField("warnings", obj.Warnings);
				}

				if (obj.IsFieldUsed("notes"))
				{
					insertBuilder.AddValueField("notes", obj.Notes);
				}

				if (obj.IsFieldUsed("db_ready"))
				{
					insertBuilder.AddValueField("db_ready", obj.Db_ready);
				}

				if (obj.IsFieldUsed("mask_dm"))
				{
					insertBuilder.AddValueField("mask_dm", obj.Mask_dm);
				}

				if (obj.IsFieldUsed("dm_ready"))
				{
					insertBuilder.AddValueField("dm_ready", obj.Dm_ready);
				}

				if (obj.IsFieldUsed("db_needs_save"))
				{
					insertBuilder.AddValueField("db_needs_save", obj.Db_needs_save);
				}

				if (obj.IsFieldUsed("db_last_save"))
				{
					insertBuilder.AddValueField("db_last_save", obj.Db_last_save);
				}

				if (obj.IsFieldUsed("db_save_int"))
				{
					insertBuilder.AddValueField("db_save_int", obj.Db_save_int);
				}

				if (obj.IsFieldUsed("external_control"))
				{
					insertBuilder.AddValueField("external_control", obj.External_control);
				}

				if (obj.IsFieldUsed("in_message"))
				{
					insertBuilder.AddValueField("in_message", obj.In_message);
				}

				if (obj.IsFieldUsed("loop"))
				{
					insertBuilder.AddValueField("loop", obj.Loop);
				}

				if (obj.IsFieldUsed("unit"))
				{
					insertBuilder.AddValueField("unit", obj.Unit);
				}

				if (obj.IsFieldUsed("name"))
				{
					insertBuilder.AddValueField("name", obj.Name);
				}

				if (obj.IsFieldUsed("lid"))
				{
					insertBuilder.AddValueField("lid", obj.Lid);
				}

				if (obj.IsFieldUsed("language_cc"))
				{
					insertBuilder.AddValueField("language_cc", obj.Language_cc);
				}

				if (obj.IsFieldUsed("adh_application"))
				{
					insertBuilder.AddValueField("adh_application", obj.Adh_application);
				}

				if (obj.IsFieldUsed("anlzref"))
				{
					insertBuilder.AddValueField("anlzref", obj.Anlzref);
				}

				if (obj.IsFieldUsed("device_type"))
				{
					insertBuilder.AddValueField("device_type", obj.Device_type);
				}

				if (obj.IsFieldUsed("sne_file_ip"))
				{
					insertBuilder.AddValueField("sne_file_ip", obj.Sne_file_ip);
				}

				if (obj.IsFieldUsed("sne_app_file"))
				{
					insertBuilder.AddValueField("sne_app_file", obj.Sne_app_file);
				}

				if (obj.IsFieldUsed("sne_os_file"))
				{
					insertBuilder.AddValueField("sne_os_file", obj.Sne_os_file);
				}

				if (obj.IsFieldUsed("sne_simulation"))
				{
					insertBuilder.AddValueField("sne_simulation", obj.Sne_simulation);
				}

				if (obj.IsFieldUsed("modbus_setting"))
				{
					insertBuilder.AddValueField("modbus_setting", obj.Modbus_setting);
				}

				if (obj.IsFieldUsed("serial_number"))
				{
					insertBuilder.AddValueField("serial_number", obj.Serial_number);
				}

				if (obj.IsFieldUsed("dm_version"))
				{
					insertBuilder.AddValueField("dm_version", obj.Dm_version);
				}

				if (obj.IsFieldUsed("language_version"))
				{
					insertBuilder.AddValueField("language_version", obj.Language_version);
				}

				if (obj.IsFieldUsed("opcflag"))
				{
					insertBuilder.AddValueField("opcflag", obj.Opcflag);
				}

				if (obj.IsFieldUsed("adh_trtformat"))
				{
					insertBuilder.AddValueField("adh_trtformat", obj.Adh_trtformat);
				}

				if (obj.IsFieldUsed("system_status"))
				{
					insertBuilder.AddValueField("system_status", obj.System_status);
				}

				if (obj.IsFieldUsed("system_status_msg"))
				{
					insertBuilder.AddValueField("system_status_msg", obj.System_status_msg);
				}

				if (obj.IsFieldUsed("fault_do"))
				{
					insertBuilder.AddValueField("fault_do", obj.Fault_do);
				}

				if (obj.IsFieldUsed("warning_do"))
				{
					insertBuilder.AddValueField("warning_do", obj.Warning_do);
				}

				if (obj.IsFieldUsed("db_load_file"))
				{
					insertBuilder.AddValueField("db_load_file", obj.Db_load_file);
				}

				if (obj.IsFieldUsed("startup_delay"))
				{
					insertBuilder.AddValueField("startup_delay", obj.Startup_delay);
				}

				if (obj.IsFieldUsed("ezchrom_binver"))
				{
					insertBuilder.AddValueField("ezchrom_binver", obj.Ezchrom_binver);
				}

                sql = insertBuilder.ToString();
		        trace.Debug(  o => string.Format(logInfoSql, sql));
				// Nothing is read back after execution, so the object is not refreshed from the
				// database.
				connection.ExecuteNonQuery(insertBuilder);
				resultBoolean = true;
			}
			catch (Exception e)
			{
				resultBoolean = false;
				string error = String.Format(errCommonError2, e.Message, sql);
				trace.Error(o => error);
				this.log.LogEvent(LoggingSeverity.Error, error);

				throw new DaoGcCommonException(error, e); 
            }
			trace.Debug(o=> logInfoEnd2);

		    return resultBoolean;
		}

		/// <summary>
		/// Deletes by Id alone: obj.Id is read whatever IsFieldUsed says, and every other property
		/// is ignored. Example: an object with Id 7 produces a delete restricted to id 7, even if
		/// its other fields differ from the stored row.
		/// </summary>
		public bool DeleteObject(DaoGcSystemControl obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(o=> logInfoBeg2);
			trace.Debug(input=> obj.ToString());
			Boolean resultBoolean = false;

    		String sql = "";
			try
			{
				SqlDeleteBuilder deleteBuilder = new SqlDeleteBuilder(DB_TABLE);
				// The value argument becomes the condition of the delete; no other column is
				// added.
				deleteBuilder.AddValueArgument("id", obj.Id);
                sql = deleteBuilder.ToString();
		        trace.Debug(  o => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(deleteBuilder);
				resultBoolean = true;
			}
			catch (Exception e)
			{
				resultBoolean = false;
				string error = String.Format(errCommonError2, e.Message, sql);
				trace.Error(o => error);
				this.log.LogEvent(LoggingSeverity.Error, error);

				throw new DaoGcCommonException(error, e); 
            }
			trace.Debug(o=> logInfoEnd2);

			return resultBoolean;

		}
		#endregion

		#region factory methods

		/// <summary>
		/// Hands out a new, empty object without touching the database; nothing is stored until
		/// InsertObject is called with it.
		/// </summary>
		public DaoGcSystemControl CreateObject()
		{
			return new DaoGcSystemControl();
		}
		#endregion

		#region IActiveTableAccessor implementation

		/// <summary>
		/// Turns this accessor into an active one and then reads through ReadObject, which keeps
		/// the table and wires the row handlers. A second active call on the same instance throws,
		/// whether or not the first read succeeded, because the flag is set before the read and not
		/// reset here.
		/// </summary>
		public DaoGcSystemControl ReadActiveObject(DaoGcSystemControlPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}

			_registerEvents = true;
			// Stored so later row changes are converted with the same exclusions as this read;
			// null is allowed and treated as empty by ConvertRecordToObject.
			_excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// List form of ReadActiveObject with the same one-active-query guard; after the flag is
		/// set, QueryList keeps its table whatever row count it got, none included.
		/// </summary>
		public IList<DaoGcSystemControl> QueryActiveList(DaoGcSystemControlPrimaryKey identifier, IList<string> excludedFieldnames)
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
		/// Raised from the DataTable handlers for rows added, modified or deleted in the kept
		/// table; the arguments carry the converted object and whether the change was an Insert,
		/// Update or Delete.
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSystemControl>> DaoUpdateEvent;

		/// <summary>
		/// Only rows in state Modified or Added are reported; other states, such as Unchanged after
		/// AcceptChanges, produce no event. A conversion failure propagates as DaoGcCommonException
		/// to the code that changed the table, because this handler runs inside that change and
		/// does not catch it.
		/// </summary>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Modified)
			{
				DaoGcSystemControl obj = ConvertRecordToObject(row, _excludedFieldnames);

				// Without subscribers nothing is raised, although the conversion above has already
				// run.
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemControl>(obj, ActiveDataNotificationType.Update));
				}
			}
			else if (row != null && row.RowState == DataRowState.Added)
			{
				// Added rows are converted the same way, so an Insert notification carries a full
				// object limited only by the stored exclusions.
				DaoGcSystemControl obj = ConvertRecordToObject(row, _excludedFieldnames);

				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemControl>(obj, ActiveDataNotificationType.Insert));
				}
			}
		}

		/// <summary>
		/// RowDeleted fires once the row is marked Deleted, when its current values can no longer
		/// be read, so only the key is recovered, from the row's original version.
		/// </summary>
		private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Deleted)
			{
				DaoGcSystemControl obj = mapOriginalPrimaryKeyToDao(row);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemControl>(obj, ActiveDataNotificationType.Delete));
				}
			}
		}

		/// <summary>
		/// Builds a key-only object: Id comes from the Original version of the row and every other
		/// property stays at its constructor default, which is why Delete notifications carry
		/// nothing but the id.
		/// </summary>
		private static DaoGcSystemControl mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcSystemControl obj = new DaoGcSystemControl();

			obj.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);

			return obj;
		}
		#endregion

		#region convenience methods

		/// <summary>
		/// Convenience overloads pass the shared empty list, which skips explicit column selection
		/// in the read and lets ConvertRecordToObject map all 48 columns.
		/// </summary>
		public IList<DaoGcSystemControl> QueryActiveList(DaoGcSystemControlPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}
		 
		public DaoGcSystemControl ReadActiveObject(DaoGcSystemControlPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}

		/// <summary>
		/// Non-active read of every column; it still becomes active if an Active method was called
		/// on this instance earlier.
		/// </summary>
		public IList<DaoGcSystemControl> QueryList(DaoGcSystemControlPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}

		public DaoGcSystemControl ReadObject(DaoGcSystemControlPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}
		#endregion

		/// <summary>
		/// Detaches the handlers and disposes the kept table, then clears _table, so a second
		/// Dispose does nothing. Removing with new delegate instances works because delegates
		/// compare equal by target and method. _registerEvents is not reset, so the accessor still
		/// refuses another active query.
		/// </summary>
		public override void Dispose()
		{
			if (_table != null)
			{
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
				_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
		
				_table.Dispose();
				_table = null;
			}
		}
	} // end class
} // end namespace
