/*
 * Maps rows of the sys_rem_ai table to DaoGcSysRemAi objects and back. It builds SQL through
 * select, update, insert and delete builders and runs it on the inherited connection. QueryList
 * and ReadObject select by key plus the columns not excluded, and ConvertRecordToObject turns each
 * row into an object. When _registerEvents has been set by the active-query methods, they fetch an
 * active table and hook its row events. UpdateObject and InsertObject write only the fields the
 * object reports as used, and DeleteObject removes rows by hrdwr_id. Every failure is traced,
 * logged and rethrown as DaoGcCommonException carrying the message and the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess;
using Siemens.MelveTra.GC.DataAccess.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DbAccess.Maxum;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	// Generated class 'DaoGcSysRemAiAccessor' for database table 'sys_rem_ai'
    internal partial class DaoGcSysRemAiAccessor: DBAccessBase, ITableAccessorEx<DaoGcSysRemAi, DaoGcSysRemAiPrimaryKey>
	{

		#region fields of the accessor

		/// <summary>
		/// Table name passed to every SQL builder in this class.
		/// </summary>
		private const String dbTable = "sys_rem_ai";

		#endregion


		#region table accessor methods

		/// <summary>
		/// Returns one object per row matching the key. A row that fails to convert does not abort
		/// the query. Instead, an empty object flagged invalid, with the error, row index and SQL,
		/// takes its place, so the list count equals the row count. Failures outside the row loop
		/// throw DaoGcCommonException.
		/// </summary>
		public IList<DaoGcSysRemAi> QueryList(DaoGcSysRemAiPrimaryKey identifier, IList<String> excludedFieldnames)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);

			IList<DaoGcSysRemAi> daos = new List<DaoGcSysRemAi>();
			// Declared outside the try so the outer catch can report the index of the row being
			// processed. It stays 0 if the failure happens before the loop.
			int i = 0;
			// Kept outside the try so error messages can include the SQL. It is still empty if
			// building the select fails.
			string sql = string.Empty;

			try
			{
				// select builder
				SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
				// The key supplies the selection condition. Columns are named below only when the
				// exclusion list has entries; otherwise no select field is added.
				select.AddKeyBase(identifier);
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) 
				{
					// Each column is added unless its name is in the exclusion list. Contains
					// matches exact strings, so a differently spelled name excludes nothing.
					if (!excludedFieldnames.Contains("hrdwr_id"))
					{
						select.AddSelectField("hrdwr_id");
					}
					if (!excludedFieldnames.Contains("adhref"))
					{
						select.AddSelectField("adhref");
					}
					if (!excludedFieldnames.Contains("status"))
					{
						select.AddSelectField("status");
					}
					if (!excludedFieldnames.Contains("exclusive"))
					{
						select.AddSelectField("exclusive");
					}
					if (!excludedFieldnames.Contains("type"))
					{
						select.AddSelectField("type");
					}
					if (!excludedFieldnames.Contains("chanformat"))
					{
						select.AddSelectField("chanformat");
					}
					if (!excludedFieldnames.Contains("timestamp"))
					{
						select.AddSelectField("timestamp");
					}
					if (!excludedFieldnames.Contains("fracfs_value"))
					{
						select.AddSelectField("fracfs_value");
					}
					if (!excludedFieldnames.Contains("rawvalue"))
					{
						select.AddSelectField("rawvalue");
					}
					if (!excludedFieldnames.Contains("datatype"))
					{
						select.AddSelectField("datatype");
					}
					if (!excludedFieldnames.Contains("scanenable"))
					{
						select.AddSelectField("scanenable");
					}
					if (!excludedFieldnames.Contains("scanrate"))
					{
						select.AddSelectField("scanrate");
					}
					if (!excludedFieldnames.Contains("rem_hrdwr_id"))
					{
						select.AddSelectField("rem_hrdwr_id");
					}
					if (!excludedFieldnames.Contains("rem_name"))
					{
						select.AddSelectField("rem_name");
					}
					if (!excludedFieldnames.Contains("linkref"))
					{
						select.AddSelectField("linkref");
					}
				}

				// The SQL text is captured before the query runs so both the trace and any error
				// message can show it.
				sql = select.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

				// retreive data
				DataTable table = null;
				// _registerEvents is true only when the call comes through QueryActiveList or
				// ReadActiveObject. In that case the active table's events are hooked after the
				// loop.
				if (!_registerEvents)
					table = connection.CreateStaticTable(select);
				else
					table = connection.CreateActiveTable(select);
                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

				// Counts rows that failed to convert. If it ends above zero, one summary error is
				// traced after the loop, in addition to the warning for each row.
				int recordIsValidCounter = 0;
				for (i = 0; i < table.Rows.Count; i++)
				{
					DataRow row = table.Rows[i];
					// Created before the try so that, if conversion throws, this empty instance is
					// the one flagged invalid and added to the list.
					DaoGcSysRemAi element = new DaoGcSysRemAi();
					try
					{
						element = ConvertRecordToObject(row, excludedFieldnames);
						daos.Add(element);
					}
					catch (System.Exception ex)
					{
						element.RecordIsValid = false;
						// errCommonErrorLoop2 receives the exception message, the row index and
						// the SQL. For example, a failure on the third row reports index 2.
						element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
						daos.Add(element);
						recordIsValidCounter++;
						trc.Warn(msg => element.RecordIsInvalidInfo);
					}
				}
				if (recordIsValidCounter > 0)
                {
                    trc.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
				// Handlers are attached only after all rows are converted and the list is built,
				// and the table is kept in _table so Dispose can unhook and release it.
				if (_registerEvents)
				{
					// only valid for one reader
					table.RowChanged += table_RowChanged;
					table.RowDeleted += table_RowDeleted;
					_table = table;
				}
			}
			catch (System.Exception ex)
			{
				// The row index and SQL show how far the query got, and the original exception is
				// kept as the inner exception.
				string error  = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);

				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			trc.Debug(msg => logInfoEnd2);

			return daos;
		}

		/// <summary>
		/// Returns the single row matching the key. If zero rows or more than one row come back,
		/// the error with the row count is thrown inside the try. The catch below then catches it
		/// and rethrows it wrapped in another DaoGcCommonException together with the SQL.
		/// </summary>
		public DaoGcSysRemAi ReadObject(DaoGcSysRemAiPrimaryKey identifier, IList<String> excludedFieldnames)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);

			string sql = string.Empty;
			DaoGcSysRemAi dao = null;
			try
			{
				// select
				SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
				select.AddKeyBase(identifier);
				// Uses the same column selection as QueryList: columns are named only when there
				// are exclusions, and excluded ones are left out.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) 
				{
					if (!excludedFieldnames.Contains("hrdwr_id"))
					{
						select.AddSelectField("hrdwr_id");
					}
					if (!excludedFieldnames.Contains("adhref"))
					{
						select.AddSelectField("adhref");
					}
					if (!excludedFieldnames.Contains("status"))
					{
						select.AddSelectField("status");
					}
					if (!excludedFieldnames.Contains("exclusive"))
					{
						select.AddSelectField("exclusive");
					}
					if (!excludedFieldnames.Contains("type"))
					{
						select.AddSelectField("type");
					}
					if (!excludedFieldnames.Contains("chanformat"))
					{
						select.AddSelectField("chanformat");
					}
					if (!excludedFieldnames.Contains("timestamp"))
					{
						select.AddSelectField("timestamp");
					}
					if (!excludedFieldnames.Contains("fracfs_value"))
					{
						select.AddSelectField("fracfs_value");
					}
					if (!excludedFieldnames.Contains("rawvalue"))
					{
						select.AddSelectField("rawvalue");
					}
					if (!excludedFieldnames.Contains("datatype"))
					{
						select.AddSelectField("datatype");
					}
					if (!excludedFieldnames.Contains("scanenable"))
					{
						select.AddSelectField("scanenable");
					}
					if (!excludedFieldnames.Contains("scanrate"))
					{
						select.AddSelectField("scanrate");
					}
					if (!excludedFieldnames.Contains("rem_hrdwr_id"))
					{
						select.AddSelectField("rem_hrdwr_id");
					}
					if (!excludedFieldnames.Contains("rem_name"))
					{
						select.AddSelectField("rem_name");
					}
					if (!excludedFieldnames.Contains("linkref"))
					{
						select.AddSelectField("linkref");
					}
				}

				sql = select.ToString();
                
                // retreive data
				DataTable table = null;
				// With _registerEvents set, an active table is fetched. Its events are hooked only
				// when exactly one row comes back.
				if (!_registerEvents)
					table = connection.CreateStaticTable(select);
				else
					table = connection.CreateActiveTable(select);
                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

				// For example, a key matching 2 rows reaches the else branch with count 2, and no
				// object is returned.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];

					dao = ConvertRecordToObject(row, excludedFieldnames);

					if (_registerEvents)
					{
						// only valid for one reader
						table.RowChanged += table_RowChanged;
						table.RowDeleted += table_RowDeleted;
						_table = table;
					}
				}
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
			}
            catch (System.Exception ex)
            {
                string error = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

			trc.Debug(msg => logInfoEnd2);

			return dao;
		}
        /// <summary>
        /// Builds an object from one row, reading each non-excluded column with the typed helper
        /// for its property. Excluded properties keep the values of a new DaoGcSysRemAi. Callers
        /// pass the same exclusion list used for the select, so columns left out of the query are
        /// not read. It is used for query results and for rows handed to the row-event handlers.
        /// </summary>
        private DaoGcSysRemAi ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);

			// A null list means no exclusions, so every column is read.
			if (excludedFieldnames == null)
                excludedFieldnames = emptyList;
			
			DaoGcSysRemAi dao = null;
			try
			{
				dao = new DaoGcSysRemAi();
				 if (!excludedFieldnames.Contains("hrdwr_id"))
				dao.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
				 if (!excludedFieldnames.Contains("adhref"))
				dao.Adhref = GetInt32FromDbField("adhref", row);
				 if (!excludedFieldnames.Contains("status"))
				dao.Status = GetInt32FromDbField("status", row);
				 if (!excludedFieldnames.Contains("exclusive"))
				dao.Exclusive = GetBooleanFromDbField("exclusive", row);
				 if (!excludedFieldnames.Contains("type"))
				dao.Type = GetInt32FromDbField("type", row);
				 if (!excludedFieldnames.Contains("chanformat"))
				dao.Chanformat = GetInt32FromDbField("chanformat", row);
				 if (!excludedFieldnames.Contains("timestamp"))
				dao.Timestamp = GetDateTimeFromDbField("timestamp", row);
				 if (!excludedFieldnames.Contains("fracfs_value"))
				dao.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
				 if (!excludedFieldnames.Contains("rawvalue"))
				dao.Rawvalue = GetInt32FromDbField("rawvalue", row);
				 if (!excludedFieldnames.Contains("datatype"))
				dao.Datatype = GetInt32FromDbField("datatype", row);
				 if (!excludedFieldnames.Contains("scanenable"))
				dao.Scanenable = GetBooleanFromDbField("scanenable", row);
				 if (!excludedFieldnames.Contains("scanrate"))
				dao.Scanrate = GetInt32FromDbField("scanrate", row);
				 if (!excludedFieldnames.Contains("rem_hrdwr_id"))
				dao.Rem_hrdwr_id = GetStringFromDbField("rem_hrdwr_id", row, null);
				 if (!excludedFieldnames.Contains("rem_name"))
				dao.Rem_name = GetInt32FromDbField("rem_name", row);
				 if (!excludedFieldnames.Contains("linkref"))
				dao.Linkref = GetStringFromDbField("linkref", row, null);
			}
            catch (System.Exception ex)
            {
                // No SQL is available at this level, so "n.a." fills that slot of the message.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

			trc.Debug(msg => logInfoEnd2);

			return dao;
        }

        /// <summary>
        /// Adds only the fields for which IsFieldUsed is true; unused fields are not named in the
        /// statement. Returns true on success. Any failure throws DaoGcCommonException, so the
        /// caller never receives false.
        /// </summary>
        public bool UpdateObject(DaoGcSysRemAi obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());

			bool retVal = false;
			string sql = string.Empty;

			try
			{
				// update
				SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					// hrdwr_id is the only field added with true as the third argument; every
					// other field passes false.
					update.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					update.AddValueField("adhref", obj.Adhref, false);
				}
				if (obj.IsFieldUsed("status"))
				{
					update.AddValueField("status", obj.Status, false);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					update.AddValueField("exclusive", obj.Exclusive, false);
				}
				if (obj.IsFieldUsed("type"))
				{
					update.AddValueField("type", obj.Type, false);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					update.AddValueField("chanformat", obj.Chanformat, false);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					update.AddValueField("timestamp", obj.Timestamp, false);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					update.AddValueField("fracfs_value", obj.Fracfs_value, false);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					update.AddValueField("rawvalue", obj.Rawvalue, false);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					update.AddValueField("datatype", obj.Datatype, false);
				}
				if (obj.IsFieldUsed("scanenable"))
				{
					update.AddValueField("scanenable", obj.Scanenable, false);
				}
				if (obj.IsFieldUsed("scanrate"))
				{
					update.AddValueField("scanrate", obj.Scanrate, false);
				}
				if (obj.IsFieldUsed("rem_hrdwr_id"))
				{
					update.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id, false);
				}
				if (obj.IsFieldUsed("rem_name"))
				{
					update.AddValueField("rem_name", obj.Rem_name, false);
				}
				if (obj.IsFieldUsed("linkref"))
				{
					update.AddValueField("linkref", obj.Linkref, false);
				}

				// The SQL text is taken before execution so it appears in the error if
				// ExecuteNonQuery throws.
				sql = update.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

				connection.ExecuteNonQuery(update);

				retVal = true;
			}
            catch (System.Exception ex)
            {
                retVal = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			trc.Debug(msg => logInfoEnd2);

			return retVal;
		}

		/// <summary>
		/// Inserts a row naming only the fields marked used. As with UpdateObject, success returns
		/// true and any failure throws DaoGcCommonException.
		/// </summary>
		public bool InsertObject(DaoGcSysRemAi obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());

			bool retVal = false;
			string sql = string.Empty;

			try
			{
				// insert
				SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					insert.AddValueField("hrdwr_id", obj.Hrdwr_id);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					insert.AddValueField("adhref", obj.Adhref);
				}
				if (obj.IsFieldUsed("status"))
				{
					insert.AddValueField("status", obj.Status);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					insert.AddValueField("exclusive", obj.Exclusive);
				}
				if (obj.IsFieldUsed("type"))
				{
					insert.AddValueField("type", obj.Type);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					insert.AddValueField("chanformat", obj.Chanformat);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					insert.AddValueField("timestamp", obj.Timestamp);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					insert.AddValueField("fracfs_value", obj.Fracfs_value);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					insert.AddValueField("rawvalue", obj.Rawvalue);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					insert.AddValueField("datatype", obj.Datatype);
				}
				if (obj.IsFieldUsed("scanenable"))
				{
					insert.AddValueField("scanenable", obj.Scanenable);
				}
				if (obj.IsFieldUsed("scanrate"))
				{
					insert.AddValueField("scanrate", obj.Scanrate);
				}
				if (obj.IsFieldUsed("rem_hrdwr_id"))
				{
					insert.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id);
				}
				if (obj.IsFieldUsed("rem_name"))
				{
					insert.AddValueField("rem_name", obj.Rem_name);
				}
				if (obj.IsFieldUsed("linkref"))
				{
					insert.AddValueField("linkref", obj.Linkref);
				}

				sql = insert.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

				connection.ExecuteNonQuery(insert);

				retVal = true;
			}
            catch (System.Exception ex)
            {
                retVal = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			trc.Debug(msg => logInfoEnd2);

			return retVal;
		}

		/// <summary>
		/// Deletes by hrdwr_id alone. No other property of obj is used to build the statement, so
		/// an object with only Hrdwr_id set is enough. Success returns true and failure throws.
		/// </summary>
		public bool DeleteObject(DaoGcSysRemAi obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());

			bool retVal = false;
			string sql = "";
			try
			{
				//delete
				SqlDeleteBuilder del = new SqlDeleteBuilder(dbTable);
					del.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
				sql = del.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

				connection.ExecuteNonQuery(del);

				retVal = true;
			}
            catch (System.Exception ex)
            {
                retVal = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			trc.Debug(msg => logInfoEnd2);

			return retVal;
		}

		#endregion

	}
}
