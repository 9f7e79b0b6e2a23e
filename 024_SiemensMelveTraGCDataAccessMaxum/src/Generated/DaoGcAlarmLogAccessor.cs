/*
 * Reads and writes rows of the alarm_log table and maps each row to and from a DaoGcAlarmLog
 * object one column at a time. A read builds a select keyed by the given primary key and, when an
 * exclusion list is given, restricted to the columns not in it. It then runs the select through
 * the inherited connection as either a static or an active table. ReadActiveObject and
 * QueryActiveList set _registerEvents, keep the resulting DataTable in _table and hook its
 * RowChanged and RowDeleted events, so later changes to that table reach DaoUpdateEvent
 * subscribers as insert, update or delete notifications. Inserts and updates send only the fields
 * the object reports as used. Every failure is traced, logged and rethrown wrapped in
 * DaoGcCommonException, and Dispose unhooks and releases the held table.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// One instance supports at most one active query. Once _registerEvents is set, nothing in this
	/// class clears it again, so every later QueryList or ReadObject call on the same instance also
	/// creates an active table and hooks its events.
	/// </summary>
	internal class DaoGcAlarmLogAccessor : DBAccessBase, ITableAccessorEx<DaoGcAlarmLog, DaoGcAlarmLogPrimaryKey>, IActiveTableAccessor<DaoGcAlarmLog, DaoGcAlarmLogPrimaryKey>, ITableAccessor<DaoGcAlarmLog, DaoGcAlarmLogPrimaryKey>, IDisposable
	{
		/// <summary>
		/// Table name passed to every SQL builder this class creates.
		/// </summary>
		private const string dbTable = "alarm_log";

		/// <summary>
		/// Shared empty list meaning "exclude nothing". It is the default exclusion list for all
		/// instances, so it must never be modified.
		/// </summary>
		private static List<string> emptyList = new List<string>();

		/// <summary>
		/// The active DataTable whose events are hooked. It is set only when _registerEvents is
		/// true and a read succeeds, and Dispose unhooks and releases it.
		/// </summary>
		private DataTable _table;

		/// <summary>
		/// When true, reads use CreateActiveTable instead of CreateStaticTable and subscribe to the
		/// result's row events.
		/// </summary>
		private bool _registerEvents;

		private Logging log = Logging.GetInstance();

		/// <summary>
		/// Exclusion list remembered from the active query, so the event handlers convert changed
		/// rows with the same column set as the first read. It holds null if the caller passed
		/// null; ConvertRecordToObject treats null as empty.
		/// </summary>
		private IList<string> _excludedFieldnames = DaoGcAlarmLogAccessor.emptyList;

		/// <summary>
		/// Returns one object per row matching the key. A row that fails conversion is still added,
		/// as a blank object with RecordIsValid false and an explanatory message, so the list
		/// length always equals the row count. Only failures while building or running the query
		/// throw.
		/// </summary>
		public IList<DaoGcAlarmLog> QueryList(DaoGcAlarmLogPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace cS3Trace = new CS3Trace(this);
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoBeg2
			});
			IList<DaoGcAlarmLog> list = new List<DaoGcAlarmLog>();
			int num = 0;
			string sql = string.Empty;
			try
			{
				SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(DaoGcAlarmLogAccessor.dbTable);
				sqlSelectBuilder.AddKeyBase(identifier);
				// With a null or empty exclusion list no AddSelectField call is made, and the
				// column list is left to the builder's default. Conversion then reads all 22
				// columns.
				bool flag = excludedFieldnames != null && excludedFieldnames.Count > 0;
				if (flag)
				{
					// Each of the 22 columns is added in a fixed order unless it is excluded. For
					// example, excluding {"user_id","param9"} selects 20 columns. This list must
					// stay in step with ReadObject, ConvertRecordToObject, UpdateObject and
					// InsertObject whenever a column is added or removed.
					bool flag2 = !excludedFieldnames.Contains("appcontext");
					if (flag2)
					{
						sqlSelectBuilder.AddSelectField("appcontext");
					}
					bool flag3 = !excludedFieldnames.Contains("streamcontext");
					if (flag3)
					{
						sqlSelectBuilder.AddSelectField("streamcontext");
					}
					bool flag4 = !excludedFieldnames.Contains("alarm_code");
					if (flag4)
					{
						sqlSelectBuilder.AddSelectField("alarm_code");
					}
					bool flag5 = !excludedFieldnames.Contains("post_time");
					if (flag5)
					{
						sqlSelectBuilder.AddSelectField("post_time");
					}
					bool flag6 = !excludedFieldnames.Contains("latest_post_time");
					if (flag6)
					{
						sqlSelectBuilder.AddSelectField("latest_post_time");
					}
					bool flag7 = !excludedFieldnames.Contains("alarm_type");
					if (flag7)
					{
						sqlSelectBuilder.AddSelectField("alarm_type");
					}
					bool flag8 = !excludedFieldnames.Contains("user_id");
					if (flag8)
					{
						sqlSelectBuilder.AddSelectField("user_id");
					}
					bool flag9 = !excludedFieldnames.Contains("cycle_time");
					if (flag9)
					{
						sqlSelectBuilder.AddSelectField("cycle_time");
					}
					bool flag10 = !excludedFieldnames.Contains("maint_type");
					if (flag10)
					{
						sqlSelectBuilder.AddSelectField("maint_type");
					}
					bool flag11 = !excludedFieldnames.Contains("status");
					if (flag11)
					{
						sqlSelectBuilder.AddSelectField("status");
					}
					bool flag12 = !excludedFieldnames.Contains("alarmcount");
					if (flag12)
					{
						sqlSelectBuilder.AddSelectField("alarmcount");
					}
					bool flag13 = !excludedFieldnames.Contains("appref");
					if (flag13)
					{
						sqlSelectBuilder.AddSelectField("appref");
					}
					bool flag14 = !excludedFieldnames.Contains("streamapp");
					if (flag14)
					{
						sqlSelectBuilder.AddSelectField("streamapp");
					}
					bool flag15 = !excludedFieldnames.Contains("streamref");
					if (flag15)
					{
						sqlSelectBuilder.AddSelectField("streamref");
					}
					bool flag16 = !excludedFieldnames.Contains("check_time");
					if (flag16)
					{
						sqlSelectBuilder.AddSelectField("check_time");
					}
					bool flag17 = !excludedFieldnames.Contains("param3");
					if (flag17)
					{
						sqlSelectBuilder.AddSelectField("param3");
					}
					bool flag18 = !excludedFieldnames.Contains("param4");
					if (flag18)
					{
						sqlSelectBuilder.AddSelectField("param4");
					}
					bool flag19 = !excludedFieldnames.Contains("param5");
					if (flag19)
					{
						sqlSelectBuilder.AddSelectField("param5");
					}
					bool flag20 = !excludedFieldnames.Contains("param6");
					if (flag20)
					{
						sqlSelectBuilder.AddSelectField("param6");
					}
					bool flag21 = !excludedFieldnames.Contains("param7");
					if (flag21)
					{
						sqlSelectBuilder.AddSelectField("param7");
					}
					bool flag22 = !excludedFieldnames.Contains("param8");
					if (flag22)
					{
						sqlSelectBuilder.AddSelectField("param8");
					}
					bool flag23 = !excludedFieldnames.Contains("param9");
					if (flag23)
					{
						sqlSelectBuilder.AddSelectField("param9");
					}
				}
				// The SQL text is captured before execution so the catch block can quote it. If
				// the failure happens earlier, the message contains an empty string instead.
				sql = sqlSelectBuilder.ToString();
				cS3Trace.Debug(new Func<object, object>[]
				{
					(object msg) => string.Format(this.logInfoSql, sql)
				});
				DataTable dataTable = null;
				// The same builder yields either a one-off snapshot or an active table, depending
				// on whether this call came through QueryActiveList.
				bool flag24 = !this._registerEvents;
				if (flag24)
				{
					dataTable = this.connection.CreateStaticTable(sqlSelectBuilder);
				}
				else
				{
					dataTable = this.connection.CreateActiveTable(sqlSelectBuilder);
				}
				cS3Trace.Info(new Func<object, object>[]
				{
					(object msg) => string.Format(this.logInfoCnt, dataTable.Rows.Count)
				});
				// Counts rows that failed conversion, despite its name.
				int recordIsValidCounter = 0;
				num = 0;
				while (num < dataTable.Rows.Count)
				{
					DataRow dataRow = dataTable.Rows[num];
					// A blank object is created before the try so that, when ConvertRecordToObject
					// throws, the assignment below never happens and this blank object is the one
					// flagged and added.
					DaoGcAlarmLog daoGcAlarmLog = new DaoGcAlarmLog();
					try
					{
						daoGcAlarmLog = this.ConvertRecordToObject(dataRow, excludedFieldnames);
						list.Add(daoGcAlarmLog);
					}
					catch (Exception cS3Exception)
					{
						daoGcAlarmLog.RecordIsValid = false;
						// The message records the failing row index and the SQL. The inner
						// exception message is already the formatted error from
						// ConvertRecordToObject, which has also logged it.
						daoGcAlarmLog.RecordIsInvalidInfo = string.Format(this.errCommonErrorLoop2, cS3Exception.Message, num.ToString(), sql);
						list.Add(daoGcAlarmLog);
						recordIsValidCounter++;
						cS3Trace.Warn(new Func<object, object>[]
						{
							(object msg) => daoGcAlarmLog.RecordIsInvalidInfo
						});
					}
					num++;
				}
				// A single summary error follows the loop. For example, 3 failing rows out of 10
				// give a list of 10 entries, 3 of them flagged, and a summary containing " '3'
				// records found invalid".
				bool flag25 = recordIsValidCounter > 0;
				if (flag25)
				{
					cS3Trace.Error(new Func<object, object>[]
					{
						(object msg) => string.Format(this.errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql)
					});
				}
				// The handlers are hooked only after every row is converted, so they react to
				// changes made to the table afterwards, not to the initial fill.
				bool registerEvents = this._registerEvents;
				if (registerEvents)
				{
					dataTable.RowChanged += new DataRowChangeEventHandler(this.table_RowChanged);
					dataTable.RowDeleted += new DataRowChangeEventHandler(this.table_RowDeleted);
					this._table = dataTable;
				}
			}
			catch (Exception cS3Exception)
			{
				// num is the row index reached when the failure happened. For errors before the
				// loop it is still 0.
				string error = string.Format(this.errCommonErrorLoop2, cS3Exception.Message, num.ToString(), sql);
				cS3Trace.Error(new Func<object, object>[]
				{
					(object msgRetrieveError) => error
				});
				this.log.LogEvent(LoggingSeverity.Error, error, new object[0]);
				// The original exception is kept as the inner exception, so callers can reach the
				// connection's own error.
				throw new DaoGcCommonException(error, cS3Exception);
			}
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoEnd2
			});
			return list;
		}

		/// <summary>
		/// Returns the single row matching the key. Zero or several matching rows is an error, and
		/// a conversion failure is not absorbed as it is in QueryList; either case fails the whole
		/// read.
		/// </summary>
		public DaoGcAlarmLog ReadObject(DaoGcAlarmLogPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace cS3Trace = new CS3Trace(this);
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoBeg2
			});
			string sql = string.Empty;
			DaoGcAlarmLog daoGcAlarmLog = null;
			try
			{
				SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(DaoGcAlarmLogAccessor.dbTable);
				sqlSelectBuilder.AddKeyBase(identifier);
				// Same column selection as QueryList. The two copies must be kept identical.
				bool flag = excludedFieldnames != null && excludedFieldnames.Count > 0;
				if (flag)
				{
					bool flag2 = !excludedFieldnames.Contains("appcontext");
					if (flag2)
					{
						sqlSelectBuilder.AddSelectField("appcontext");
					}
					bool flag3 = !excludedFieldnames.Contains("streamcontext");
					if (flag3)
					{
						sqlSelectBuilder.AddSelectField("streamcontext");
					}
					bool flag4 = !excludedFieldnames.Contains("alarm_code");
					if (flag4)
					{
						sqlSelectBuilder.AddSelectField("alarm_code");
					}
					bool flag5 = !excludedFieldnames.Contains("post_time");
					if (flag5)
					{
						sqlSelectBuilder.AddSelectField("post_time");
					}
					bool flag6 = !excludedFieldnames.Contains("latest_post_time");
					if (flag6)
					{
						sqlSelectBuilder.AddSelectField("latest_post_time");
					}
					bool flag7 = !excludedFieldnames.Contains("alarm_type");
					if (flag7)
					{
						sqlSelectBuilder.AddSelectField("alarm_type");
					}
					bool flag8 = !excludedFieldnames.Contains("user_id");
					if (flag8)
					{
						sqlSelectBuilder.AddSelectField("user_id");
					}
					bool flag9 = !excludedFieldnames.Contains("cycle_time");
					if (flag9)
					{
						sqlSelectBuilder.AddSelectField("cycle_time");
					}
					bool flag10 = !excludedFieldnames.Contains("maint_type");
					if (flag10)
					{
						sqlSelectBuilder.AddSelectField("maint_type");
					}
					bool flag11 = !excludedFieldnames.Contains("status");
					if (flag11)
					{
						sqlSelectBuilder.AddSelectField("status");
					}
					bool flag12 = !excludedFieldnames.Contains("alarmcount");
					if (flag12)
					{
						sqlSelectBuilder.AddSelectField("alarmcount");
					}
					bool flag13 = !excludedFieldnames.Contains("appref");
					if (flag13)
					{
						sqlSelectBuilder.AddSelectField("appref");
					}
					bool flag14 = !excludedFieldnames.Contains("streamapp");
					if (flag14)
					{
						sqlSelectBuilder.AddSelectField("streamapp");
					}
					bool flag15 = !excludedFieldnames.Contains("streamref");
					if (flag15)
					{
						sqlSelectBuilder.AddSelectField("streamref");
					}
					bool flag16 = !excludedFieldnames.Contains("check_time");
					if (flag16)
					{
						sqlSelectBuilder.AddSelectField("check_time");
					}
					bool flag17 = !excludedFieldnames.Contains("param3");
					if (flag17)
					{
						sqlSelectBuilder.AddSelectField("param3");
					}
					bool flag18 = !excludedFieldnames.Contains("param4");
					if (flag18)
					{
						sqlSelectBuilder.AddSelectField("param4");
					}
					bool flag19 = !excludedFieldnames.Contains("param5");
					if (flag19)
					{
						sqlSelectBuilder.AddSelectField("param5");
					}
					bool flag20 = !excludedFieldnames.Contains("param6");
					if (flag20)
					{
						sqlSelectBuilder.AddSelectField("param6");
					}
					bool flag21 = !excludedFieldnames.Contains("param7");
					if (flag21)
					{
						sqlSelectBuilder.AddSelectField("param7");
					}
					bool flag22 = !excludedFieldnames.Contains("param8");
					if (flag22)
					{
						sqlSelectBuilder.AddSelectField("param8");
					}
					bool flag23 = !excludedFieldnames.Contains("param9");
					if (flag23)
					{
						sqlSelectBuilder.AddSelectField("param9");
					}
				}
				sql = sqlSelectBuilder.ToString();
				DataTable dataTable = null;
				bool flag24 = !this._registerEvents;
				if (flag24)
				{
					dataTable = this.connection.CreateStaticTable(sqlSelectBuilder);
				}
				else
				{
					dataTable = this.connection.CreateActiveTable(sqlSelectBuilder);
				}
				cS3Trace.Info(new Func<object, object>[]
				{
					(object msg) => string.Format(this.logInfoCnt, dataTable.Rows.Count)
				});
				// Exactly one row is accepted. For example, a key that matches 0 or 2 rows reaches
				// the else branch with that count in the message.
				bool flag25 = dataTable.Rows.Count == 1;
				if (flag25)
				{
					DataRow row = dataTable.Rows[0];
					// Any conversion exception propagates to the catch below instead of producing
					// a flagged object.
					DaoGcAlarmLog daoGcAlarmLog2 = this.ConvertRecordToObject(row, excludedFieldnames);
					daoGcAlarmLog = daoGcAlarmLog2;
					// Events are hooked only when the read returned its single row. A failed
					// active read leaves _table unset.
					bool registerEvents = this._registerEvents;
					if (registerEvents)
					{
						dataTable.RowChanged += new DataRowChangeEventHandler(this.table_RowChanged);
						dataTable.RowDeleted += new DataRowChangeEventHandler(this.table_RowDeleted);
						this._table = dataTable;
					}
				}
				else
				{
					// This exception is raised inside the try, so the catch below wraps it again.
					// It is traced and logged a second time, and callers receive it as the inner
					// exception of a DaoGcCommonException.
					string error = string.Format(this.errNoUnicRecord2, dataTable.Rows.Count.ToString());
					cS3Trace.Error(new Func<object, object>[]
					{
						(object msgRetrieveError) => error
					});
					this.log.LogEvent(LoggingSeverity.Error, error, new object[0]);
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception cS3Exception)
			{
				string error = string.Format(this.errCommonError2, cS3Exception.Message, sql);
				cS3Trace.Error(new Func<object, object>[]
				{
					(object msgRetrieveError) => error
				});
				this.log.LogEvent(LoggingSeverity.Error, error, new object[0]);
				throw new DaoGcCommonException(error, cS3Exception);
			}
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoEnd2
			});
			return daoGcAlarmLog;
		}

		/// <summary>
		/// Builds an object from one row, reading every column that is not excluded through the
		/// base class helpers. Columns that are excluded are left at whatever the DaoGcAlarmLog
		/// constructor sets. Any read failure is logged and rethrown as DaoGcCommonException.
		/// </summary>
		private DaoGcAlarmLog ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace cS3Trace = new CS3Trace(this);
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoBeg2
			});
			// A null list falls back to the shared empty list, so null means "read every column",
			// not "read none".
			bool flag = excludedFieldnames == null;
			if (flag)
			{
				excludedFieldnames = DaoGcAlarmLogAccessor.emptyList;
			}
			DaoGcAlarmLog daoGcAlarmLog = null;
			try
			{
				daoGcAlarmLog = new DaoGcAlarmLog();
				bool flag2 = !excludedFieldnames.Contains("appcontext");
				if (flag2)
				{
					// The four key columns pass explicit defaults: 0 for the integers and
					// default(DateTime) for post_time. Text columns pass null. The other columns
					// use overloads without a default argument.
					daoGcAlarmLog.Appcontext = base.GetInt32FromDbField("appcontext", row, 0);
				}
				bool flag3 = !excludedFieldnames.Contains("streamcontext");
				if (flag3)
				{
					daoGcAlarmLog.Streamcontext = base.GetInt32FromDbField("streamcontext", row, 0);
				}
				bool flag4 = !excludedFieldnames.Contains("alarm_code");
				if (flag4)
				{
					daoGcAlarmLog.Alarm_code = base.GetInt32FromDbField("alarm_code", row, 0);
				}
				bool flag5 = !excludedFieldnames.Contains("post_time");
				if (flag5)
				{
					daoGcAlarmLog.Post_time = base.GetDateTimeFromDbField("post_time", row, default(DateTime));
				}
				bool flag6 = !excludedFieldnames.Contains("latest_post_time");
				if (flag6)
				{
					// Unlike post_time, this and the other non-key columns use the overload that
					// takes no default value.
					daoGcAlarmLog.Latest_post_time = base.GetDateTimeFromDbField("latest_post_time", row);
				}
				bool flag7 = !excludedFieldnames.Contains("alarm_type");
				if (flag7)
				{
					daoGcAlarmLog.Alarm_type = base.GetStringFromDbField("alarm_type", row, null);
				}
				bool flag8 = !excludedFieldnames.Contains("user_id");
				if (flag8)
				{
					daoGcAlarmLog.User_id = base.GetStringFromDbField("user_id", row, null);
				}
				bool flag9 = !excludedFieldnames.Contains("cycle_time");
				if (flag9)
				{
					daoGcAlarmLog.Cycle_time = base.GetDoubleFromDbField("cycle_time", row);
				}
				bool flag10 = !excludedFieldnames.Contains("maint_type");
				if (flag10)
				{
					daoGcAlarmLog.Maint_type = base.GetInt32FromDbField("maint_type", row);
				}
				bool flag11 = !excludedFieldnames.Contains("status");
				if (flag11)
				{
					daoGcAlarmLog.Status = base.GetInt32FromDbField("status", row);
				}
				bool flag12 = !excludedFieldnames.Contains("alarmcount");
				if (flag12)
				{
					daoGcAlarmLog.Alarmcount = base.GetInt32FromDbField("alarmcount", row);
				}
				bool flag13 = !excludedFieldnames.Contains("appref");
				if (flag13)
				{
					daoGcAlarmLog.Appref = base.GetInt32FromDbField("appref", row);
				}
				bool flag14 = !excludedFieldnames.Contains("streamapp");
				if (flag14)
				{
					daoGcAlarmLog.Streamapp = base.GetInt32FromDbField("streamapp", row);
				}
				bool flag15 = !excludedFieldnames.Contains("streamref");
				if (flag15)
				{
					daoGcAlarmLog.Streamref = base.GetInt32FromDbField("streamref", row);
				}
				bool flag16 = !excludedFieldnames.Contains("check_time");
				if (flag16)
				{
					daoGcAlarmLog.Check_time = base.GetDateTimeFromDbField("check_time", row);
				}
				bool flag17 = !excludedFieldnames.Contains("param3");
				if (flag17)
				{
					daoGcAlarmLog.Param3 = base.GetStringFromDbField("param3", row, null);
				}
				bool flag18 = !excludedFieldnames.Contains("param4");
				if (flag18)
				{
					daoGcAlarmLog.Param4 = base.GetStringFromDbField("param4", row, null);
				}
				bool flag19 = !excludedFieldnames.Contains("param5");
				if (flag19)
				{
					daoGcAlarmLog.Param5 = base.GetStringFromDbField("param5", row, null);
				}
				bool flag20 = !excludedFieldnames.Contains("param6");
				if (flag20)
				{
					daoGcAlarmLog.Param6 = base.GetStringFromDbField("param6", row, null);
				}
				bool flag21 = !excludedFieldnames.Contains("param7");
				if (flag21)
				{
					daoGcAlarmLog.Param7 = base.GetStringFromDbField("param7", row, null);
				}
				bool flag22 = !excludedFieldnames.Contains("param8");
				if (flag22)
				{
					daoGcAlarmLog.Param8 = base.GetStringFromDbField("param8", row, null);
				}
				bool flag23 = !excludedFieldnames.Contains("param9");
				if (flag23)
				{
					daoGcAlarmLog.Param9 = base.GetStringFromDbField("param9", row, null);
				}
			}
			catch (Exception cS3Exception)
			{
				// No SQL exists at this level, so "n.a." fills the statement slot of the message.
				string error = string.Format(this.errCommonError2, cS3Exception.Message, "n.a.");
				cS3Trace.Error(new Func<object, object>[]
				{
					(object msg) => error
				});
				this.log.LogEvent(LoggingSeverity.Error, error, new object[0]);
				throw new DaoGcCommonException(error, cS3Exception);
			}
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoEnd2
			});
			return daoGcAlarmLog;
		}

		/// <summary>
		/// Sends an update built from the fields the object marks as used and returns true on
		/// success. A failure throws instead of returning a value.
		/// </summary>
		public bool UpdateObject(DaoGcAlarmLog obj)
		{
			CS3Trace cS3Trace = new CS3Trace(this);
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoBeg2
			});
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object input) => obj.ToString()
			});
			bool result = false;
			string sql = string.Empty;
			try
			{
				SqlUpdateBuilder sqlUpdateBuilder = new SqlUpdateBuilder(DaoGcAlarmLogAccessor.dbTable);
				// Only fields reported by IsFieldUsed are sent. The third argument is true exactly
				// for appcontext, streamcontext, alarm_code and post_time, the same four columns
				// DeleteObject matches on and mapOriginalPrimaryKeyToDao restores. It is false for
				// all other columns.
				bool flag = obj.IsFieldUsed("appcontext");
				if (flag)
				{
					sqlUpdateBuilder.AddValueField("appcontext", obj.Appcontext, true);
				}
				bool flag2 = obj.IsFieldUsed("streamcontext");
				if (flag2)
				{
					sqlUpdateBuilder.AddValueField("streamcontext", obj.Streamcontext, true);
				}
				bool flag3 = obj.IsFieldUsed("alarm_code");
				if (flag3)
				{
					sqlUpdateBuilder.AddValueField("alarm_code", obj.Alarm_code, true);
				}
				bool flag4 = obj.IsFieldUsed("post_time");
				if (flag4)
				{
					sqlUpdateBuilder.AddValueField("post_time", obj.Post_time, true);
				}
				bool flag5 = obj.IsFieldUsed("latest_post_time");
				if (flag5)
				{
					sqlUpdateBuilder.AddValueField("latest_post_time", obj.Latest_post_time, false);
				}
				bool flag6 = obj.IsFieldUsed("alarm_type");
				if (flag6)
				{
					sqlUpdateBuilder.AddValueField("alarm_type", obj.Alarm_type, false);
				}
				bool flag7 = obj.IsFieldUsed("user_id");
				if (flag7)
				{
					sqlUpdateBuilder.AddValueField("user_id", obj.User_id, false);
				}
				bool flag8 = obj.IsFieldUsed("cycle_time");
				if (flag8)
				{
					sqlUpdateBuilder.AddValueField("cycle_time", obj.Cycle_time, false);
				}
				bool flag9 = obj.IsFieldUsed("maint_type");
				if (flag9)
				{
					sqlUpdateBuilder.AddValueField("maint_type", obj.Maint_type, false);
				}
				bool flag10 = obj.IsFieldUsed("status");
				if (flag10)
				{
					sqlUpdateBuilder.AddValueField("status", obj.Status, false);
				}
				bool flag11 = obj.IsFieldUsed("alarmcount");
				if (flag11)
				{
					sqlUpdateBuilder.AddValueField("alarmcount", obj.Alarmcount, false);
				}
				bool flag12 = obj.IsFieldUsed("appref");
				if (flag12)
				{
					sqlUpdateBuilder.AddValueField("appref", obj.Appref, false);
				}
				bool flag13 = obj.IsFieldUsed("streamapp");
				if (flag13)
				{
					sqlUpdateBuilder.AddValueField("streamapp", obj.Streamapp, false);
				}
				bool flag14 = obj.IsFieldUsed("streamref");
				if (flag14)
				{
					sqlUpdateBuilder.AddValueField("streamref", obj.Streamref, false);
				}
				bool flag15 = obj.IsFieldUsed("check_time");
				if (flag15)
				{
					sqlUpdateBuilder.AddValueField("check_time", obj.Check_time, false);
				}
				bool flag16 = obj.IsFieldUsed("param3");
				if (flag16)
				{
					sqlUpdateBuilder.AddValueField("param3", obj.Param3, false);
				}
				bool flag17 = obj.IsFieldUsed("param4");
				if (flag17)
				{
					sqlUpdateBuilder.AddValueField("param4", obj.Param4, false);
				}
				bool flag18 = obj.IsFieldUsed("param5");
				if (flag18)
				{
					sqlUpdateBuilder.AddValueField("param5", obj.Param5, false);
				}
				bool flag19 = obj.IsFieldUsed("param6");
				if (flag19)
				{
					sqlUpdateBuilder.AddValueField("param6", obj.Param6, false);
				}
				bool flag20 = obj.IsFieldUsed("param7");
				if (flag20)
				{
					sqlUpdateBuilder.AddValueField("param7", obj.Param7, false);
				}
				bool flag21 = obj.IsFieldUsed("param8");
				if (flag21)
				{
					sqlUpdateBuilder.AddValueField("param8", obj.Param8, false);
				}
				bool flag22 = obj.IsFieldUsed("param9");
				if (flag22)
				{
					sqlUpdateBuilder.AddValueField("param9", obj.Param9, false);
				}
				// The text is captured before execution so the catch can quote it.
				sql = sqlUpdateBuilder.ToString();
				cS3Trace.Debug(new Func<object, object>[]
				{
					(object msg) => string.Format(this.logInfoSql, sql)
				});
				// Returns true only when ExecuteNonQuery completes without throwing. The number of
				// affected rows is not checked.
				this.connection.ExecuteNonQuery(sqlUpdateBuilder);
				result = true;
			}
			catch (Exception cS3Exception)
			{
				result = false;
				string error = string.Format(this.errCommonError2, cS3Exception.Message, sql);
				cS3Trace.Error(new Func<object, object>[]
				{
					(object msgRetrieveError) => error
				});
				this.log.LogEvent(LoggingSeverity.Error, error, new object[0]);
				throw new DaoGcCommonException(error, cS3Exception);
			}
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoEnd2
			});
			return result;
		}

		/// <summary>
		/// Inserts one row containing only the used fields, with no key flag. Returns true on
		/// success and throws on any failure.
		/// </summary>
		public bool InsertObject(DaoGcAlarmLog obj)
		{
			CS3Trace cS3Trace = new CS3Trace(this);
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoBeg2
			});
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object input) => obj.ToString()
			});
			bool result = false;
			string sql = string.Empty;
			try
			{
				SqlInsertBuilder sqlInsertBuilder = new SqlInsertBuilder(DaoGcAlarmLogAccessor.dbTable);
				// Fields not marked as used are left out of the insert entirely, so the database
				// decides their values.
				bool flag = obj.IsFieldUsed("appcontext");
				if (flag)
				{
					sqlInsertBuilder.AddValueField("appcontext", obj.Appcontext);
				}
				bool flag2 = obj.IsFieldUsed("streamcontext");
				if (flag2)
				{
					sqlInsertBuilder.AddValueField("streamcontext", obj.Streamcontext);
				}
				bool flag3 = obj.IsFieldUsed("alarm_code");
				if (flag3)
				{
					sqlInsertBuilder.AddValueField("alarm_code", obj.Alarm_code);
				}
				bool flag4 = obj.IsFieldUsed("post_time");
				if (flag4)
				{
					sqlInsertBuilder.AddValueField("post_time", obj.Post_time);
				}
				bool flag5 = obj.IsFieldUsed("latest_post_time");
				if (flag5)
				{
					sqlInsertBuilder.AddValueField("latest_post_time", obj.Latest_post_time);
				}
				bool flag6 = obj.IsFieldUsed("alarm_type");
				if (flag6)
				{
					sqlInsertBuilder.AddValueField("alarm_type", obj.Alarm_type);
				}
				bool flag7 = obj.IsFieldUsed("user_id");
				if (flag7)
				{
					sqlInsertBuilder.AddValueField("user_id", obj.User_id);
				}
				bool flag8 = obj.IsFieldUsed("cycle_time");
				if (flag8)
				{
					sqlInsertBuilder.AddValueField("cycle_time", obj.Cycle_time);
				}
				bool flag9 = obj.IsFieldUsed("maint_type");
				if (flag9)
				{
					sqlInsertBuilder.AddValueField("maint_type", obj.Maint_type);
				}
				bool flag10 = obj.IsFieldUsed("status");
				if (flag10)
				{
					sqlInsertBuilder.AddValueField("status", obj.Status);
				}
				bool flag11 = obj.IsFieldUsed("alarmcount");
				if (flag11)
				{
					sqlInsertBuilder.AddValueField("alarmcount", obj.Alarmcount);
				}
				bool flag12 = obj.IsFieldUsed("appref");
				if (flag12)
				{
					sqlInsertBuilder.AddValueField("appref", obj.Appref);
				}
				bool flag13 = obj.IsFieldUsed("streamapp");
				if (flag13)
				{
					sqlInsertBuilder.AddValueField("streamapp", obj.Streamapp);
				}
				bool flag14 = obj.IsFieldUsed("streamref");
				if (flag14)
				{
					sqlInsertBuilder.AddValueField("streamref", obj.Streamref);
				}
				bool flag15 = obj.IsFieldUsed("check_time");
				if (flag15)
				{
					sqlInsertBuilder.AddValueField("check_time", obj.Check_time);
				}
				bool flag16 = obj.IsFieldUsed("param3");
				if (flag16)
				{
					sqlInsertBuilder.AddValueField("param3", obj.Param3);
				}
				bool flag17 = obj.IsFieldUsed("param4");
				if (flag17)
				{
					sqlInsertBuilder.AddValueField("param4", obj.Param4);
				}
				bool flag18 = obj.IsFieldUsed("param5");
				if (flag18)
				{
					sqlInsertBuilder.AddValueField("param5", obj.Param5);
				}
				bool flag19 = obj.IsFieldUsed("param6");
				if (flag19)
				{
					sqlInsertBuilder.AddValueField("param6", obj.Param6);
				}
				bool flag20 = obj.IsFieldUsed("param7");
				if (flag20)
				{
					sqlInsertBuilder.AddValueField("param7", obj.Param7);
				}
				bool flag21 = obj.IsFieldUsed("param8");
				if (flag21)
				{
					sqlInsertBuilder.AddValueField("param8", obj.Param8);
				}
				bool flag22 = obj.IsFieldUsed("param9");
				if (flag22)
				{
					sqlInsertBuilder.AddValueField("param9", obj.Param9);
				}
				// Captured before execution so the catch can quote the statement.
				sql = sqlInsertBuilder.ToString();
				cS3Trace.Debug(new Func<object, object>[]
				{
					(object msg) => string.Format(this.logInfoSql, sql)
				});
				this.connection.ExecuteNonQuery(sqlInsertBuilder);
				result = true;
			}
			catch (Exception cS3Exception)
			{
				result = false;
				string error = string.Format(this.errCommonError2, cS3Exception.Message, sql);
				cS3Trace.Error(new Func<object, object>[]
				{
					(object msg) => error
				});
				this.log.LogEvent(LoggingSeverity.Error, error, new object[0]);
				throw new DaoGcCommonException(error, cS3Exception);
			}
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoEnd2
			});
			return result;
		}

		/// <summary>
		/// Deletes by the four key columns and ignores IsFieldUsed, so all four key properties must
		/// hold the values of the target row. For example, an object with only alarm_code set still
		/// matches on appcontext 0, streamcontext 0 and whatever post_time it holds.
		/// </summary>
		public bool DeleteObject(DaoGcAlarmLog obj)
		{
			CS3Trace cS3Trace = new CS3Trace(this);
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoBeg2
			});
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object input) => obj.ToString()
			});
			bool result = false;
			string sql = string.Empty;
			try
			{
				SqlDeleteBuilder sqlDeleteBuilder = new SqlDeleteBuilder(DaoGcAlarmLogAccessor.dbTable);
				sqlDeleteBuilder.AddValueArgument("appcontext", obj.Appcontext);
				sqlDeleteBuilder.AddValueArgument("streamcontext", obj.Streamcontext);
				sqlDeleteBuilder.AddValueArgument("alarm_code", obj.Alarm_code);
				sqlDeleteBuilder.AddValueArgument("post_time", obj.Post_time);
				sql = sqlDeleteBuilder.ToString();
				cS3Trace.Debug(new Func<object, object>[]
				{
					(object msg) => string.Format(this.logInfoSql, sql)
				});
				// As with the other writes, success only means no exception was thrown; the number
				// of deleted rows is not checked.
				this.connection.ExecuteNonQuery(sqlDeleteBuilder);
				result = true;
			}
			catch (Exception cS3Exception)
			{
				result = false;
				string error = string.Format(this.errCommonError2, cS3Exception.Message, sql);
				cS3Trace.Error(new Func<object, object>[]
				{
					(object msg) => error
				});
				this.log.LogEvent(LoggingSeverity.Error, error, new object[0]);
				throw new DaoGcCommonException(error, cS3Exception);
			}
			cS3Trace.Debug(new Func<object, object>[]
			{
				(object msg) => this.logInfoEnd2
			});
			return result;
		}

		public DaoGcAlarmLog CreateObject()
		{
			return new DaoGcAlarmLog();
		}

		/// <summary>
		/// Starts this instance's one active single-row read.
		/// </summary>
		public DaoGcAlarmLog ReadActiveObject(DaoGcAlarmLogPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// A second active query on the same instance is rejected, whether it is a list or a
			// single read.
			bool registerEvents = this._registerEvents;
			if (registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			// The flag is set before the read runs, so it stays set even if ReadObject throws. The
			// instance then cannot start another active query.
			this._registerEvents = true;
			// Stored so that later row events convert rows with the same columns as this read.
			this._excludedFieldnames = excludedFieldnames;
			return this.ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Starts this instance's one active list query.
		/// </summary>
		public IList<DaoGcAlarmLog> QueryActiveList(DaoGcAlarmLogPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Same one-active-query guard as ReadActiveObject.
			bool registerEvents = this._registerEvents;
			if (registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			// As in ReadActiveObject, the flag stays set even if QueryList throws.
			this._registerEvents = true;
			this._excludedFieldnames = excludedFieldnames;
			return this.QueryList(identifier, excludedFieldnames);
		}

		/// <summary>
		/// RowChanged fires for several actions, so the row state decides what to report. Modified
		/// is reported as Update and Added as Insert. Any other state, such as Unchanged after
		/// AcceptChanges, raises nothing.
		/// </summary>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			bool flag = row != null && row.RowState == DataRowState.Modified;
			if (flag)
			{
				// Converted with the remembered exclusion list. A conversion exception leaves this
				// handler and reaches whoever changed the table.
				DaoGcAlarmLog daoGcAlarmLog = this.ConvertRecordToObject(row, this._excludedFieldnames);
				// Checked because the event has no subscribers until a caller attaches one.
				bool flag2 = this.DaoUpdateEvent != null;
				if (flag2)
				{
					this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmLog>(daoGcAlarmLog, ActiveDataNotificationType.Update));
				}
			}
			else
			{
				bool flag3 = row != null && row.RowState == DataRowState.Added;
				if (flag3)
				{
					DaoGcAlarmLog daoGcAlarmLog2 = this.ConvertRecordToObject(row, this._excludedFieldnames);
					bool flag4 = this.DaoUpdateEvent != null;
					if (flag4)
					{
						this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmLog>(daoGcAlarmLog2, ActiveDataNotificationType.Insert));
					}
				}
			}
		}

		/// <summary>
		/// Reports a deleted row as a Delete notification. Only the row's key is available at this
		/// point.
		/// </summary>
		private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			// Only rows already in the Deleted state are reported.
			bool flag = row != null && row.RowState == DataRowState.Deleted;
			if (flag)
			{
				// A deleted row's current values can no longer be read, so the key is rebuilt from
				// the row's original version.
				DaoGcAlarmLog daoGcAlarmLog = DaoGcAlarmLogAccessor.mapOriginalPrimaryKeyToDao(row);
				bool flag2 = this.DaoUpdateEvent != null;
				if (flag2)
				{
					this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmLog>(daoGcAlarmLog, ActiveDataNotificationType.Delete));
				}
			}
		}

		/// <summary>
		/// Builds an object holding only the four key columns, read from the row's original values.
		/// All other properties stay at their constructor values.
		/// </summary>
		private static DaoGcAlarmLog mapOriginalPrimaryKeyToDao(DataRow row)
		{
			return new DaoGcAlarmLog
			{
				Appcontext = DataConversionHelper.GetInt32FromOriginalDbField("appcontext", row),
				Streamcontext = DataConversionHelper.GetInt32FromOriginalDbField("streamcontext", row),
				Alarm_code = DataConversionHelper.GetInt32FromOriginalDbField("alarm_code", row),
				Post_time = DataConversionHelper.GetDateTimeFromOriginalDbField("post_time", row)
			};
		}

		/// <summary>
		/// Raised by the row event handlers of the active table, with the affected object and an
		/// Insert, Update or Delete notification type.
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcAlarmLog>> DaoUpdateEvent;

		/// <summary>
		/// Convenience overload that excludes nothing. The shared empty list is also stored as the
		/// remembered exclusion list.
		/// </summary>
		public IList<DaoGcAlarmLog> QueryActiveList(DaoGcAlarmLogPrimaryKey identifier)
		{
			return this.QueryActiveList(identifier, DaoGcAlarmLogAccessor.emptyList);
		}

		/// <summary>
		/// Convenience overload that excludes nothing for the active single-row read.
		/// </summary>
		public DaoGcAlarmLog ReadActiveObject(DaoGcAlarmLogPrimaryKey identifier)
		{
			return this.ReadActiveObject(identifier, DaoGcAlarmLogAccessor.emptyList);
		}

		/// <summary>
		/// Convenience overload that selects and converts every column.
		/// </summary>
		public IList<DaoGcAlarmLog> QueryList(DaoGcAlarmLogPrimaryKey identifier)
		{
			return this.QueryList(identifier, DaoGcAlarmLogAccessor.emptyList);
		}

		/// <summary>
		/// Convenience overload that selects and converts every column of the single matching row.
		/// </summary>
		public DaoGcAlarmLog ReadObject(DaoGcAlarmLogPrimaryKey identifier)
		{
			return this.ReadObject(identifier, DaoGcAlarmLogAccessor.emptyList);
		}

		/// <summary>
		/// Handlers are unhooked before the table is disposed, so the table can no longer call back
		/// into this instance. Setting _table to null makes repeated calls do nothing.
		/// _registerEvents is left set.
		/// </summary>
		public override void Dispose()
		{
			bool flag = this._table != null;
			if (flag)
			{
				this._table.RowChanged -= new DataRowChangeEventHandler(this.table_RowChanged);
				this._table.RowDeleted -= new DataRowChangeEventHandler(this.table_RowDeleted);
				this._table.Dispose();
				this._table = null;
			}
		}
	}
}
