/*
 * Maps rows of the sys_adh_ao table to DaoGcSysAdhAo objects and back: reads build a
 * SqlSelectBuilder from a primary key plus an optional list of excluded columns, and
 * ConvertRecordToObject turns each returned DataRow into an object. Inserts and updates send only
 * the fields the object reports as used, and deletes match on hrdwr_id. The active variants set
 * _registerEvents before reading, so the read loads an active table whose RowChanged and
 * RowDeleted events are later raised to subscribers as DaoUpdateEvent notifications. Dispose
 * detaches those handlers from the stored table and releases it.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using System;
using System.Collections.Generic;
using System.Data;


//<generated>

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// DaoGcSysAdhAoAccessor - using only the data fields without any logic
	/// ------------------------------------------
	/// Datasource      : Maxum
	/// </summary>
	internal class DaoGcSysAdhAoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAdhAo, DaoGcSysAdhAoPrimaryKey>
	{
		/// <summary>
		/// Table name shared by every builder in this accessor, so all reads, writes and deletes
		/// target the same table.
		/// </summary>
		private const string dbTable = "sys_adh_ao";
		private Logging log = Logging.GetInstance();
		/// <summary>
		/// Holds the table from the most recent active read so Dispose can detach the row handlers
		/// from it; it stays null until an active read succeeds.
		/// </summary>
		private DataTable _table = null;
		/// <summary>
		/// Column exclusions remembered from the active call, so rows converted later in the event
		/// handlers leave out the same columns as the initial read.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;
		/// <summary>
		/// Once set by ReadActiveObject or QueryActiveList it is never cleared, so any later read
		/// through this instance also takes the active-table path and attaches handlers.
		/// </summary>
		private bool _registerEvents = false;
		/// <summary>
		/// Static field initializers run before any instance is built, so the instance field above
		/// already receives this list even though it is declared earlier.
		/// </summary>
		private static List<string> emptyList = new List<string>();

		/// <summary>
		/// Returns one element per row matched by the key; a row that fails conversion still yields
		/// an element, marked invalid, instead of aborting the whole query.
		/// </summary>
		public IList<DaoGcSysAdhAo> QueryList(DaoGcSysAdhAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();

			trace.Debug(msg =>
{
return this.logInfoBeg2;
});
			IList<DaoGcSysAdhAo> ret = new List<DaoGcSysAdhAo>();
			int counter = 0;
			string sql = string.Empty;
			try
			{
				SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
				sb.AddKeyBase(identifier);
				// When the list is null or empty, no select fields are added and the column list
				// is left to SqlSelectBuilder; otherwise each of the 15 columns not excluded is
				// named.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id"))
					{
						sb.AddSelectField("hrdwr_id");
					}
					if (!excludedFieldnames.Contains("adhref"))
					{
						sb.AddSelectField("adhref");
					}
					if (!excludedFieldnames.Contains("status"))
					{
						sb.AddSelectField("status");
					}
					if (!excludedFieldnames.Contains("exclusive"))
					{
						sb.AddSelectField("exclusive");
					}
					if (!excludedFieldnames.Contains("type"))
					{
						sb.AddSelectField("type");
					}
					if (!excludedFieldnames.Contains("chanformat"))
					{
						sb.AddSelectField("chanformat");
					}
					if (!excludedFieldnames.Contains("timestamp"))
					{
						sb.AddSelectField("timestamp");
					}
					if (!excludedFieldnames.Contains("fracfs_value"))
					{
						sb.AddSelectField("fracfs_value");
					}
					if (!excludedFieldnames.Contains("rawvalue"))
					{
						sb.AddSelectField("rawvalue");
					}
					if (!excludedFieldnames.Contains("rampable"))
					{
						sb.AddSelectField("rampable");
					}
					if (!excludedFieldnames.Contains("datatype"))
					{
						sb.AddSelectField("datatype");
					}
					if (!excludedFieldnames.Contains("loop"))
					{
						sb.AddSelectField("loop");
					}
					if (!excludedFieldnames.Contains("unit"))
					{
						sb.AddSelectField("unit");
					}
					if (!excludedFieldnames.Contains("slot"))
					{
						sb.AddSelectField("slot");
					}
					if (!excludedFieldnames.Contains("channel"))
					{
						sb.AddSelectField("channel");
					}
				}
				sql = sb.ToString();
				trace.Debug(msg =>
				{
					return string.Format(logInfoSql, sql);
				});
				DataTable table = null;
				// A static table is a one-off snapshot, while an active table is requested only
				// when an active query has set _registerEvents.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(sb);
				}
				else
				{
					table = connection.CreateActiveTable(sb);
				}
				trace.Info(msg =>
				{
					return string.Format(logInfoCnt, table.Rows.Count.ToString());
				});
				// Counts rows whose conversion threw, reported once after the loop; for example 2
				// failures in 10 rows still returns 10 elements and logs one error mentioning '2'.
				int recordIsValidCounter = 0;
				for (counter = 0; counter < table.Rows.Count; counter++)
				{
					DataRow row = table.Rows[counter];
					DaoGcSysAdhAo element = new DaoGcSysAdhAo();
					try
					{
						element = ConvertRecordToObject(row, excludedFieldnames);
						ret.Add(element);
					}
					catch (Exception applicationException)
					{
						// Because ConvertRecordToObject threw before assigning, element is still
						// the blank object created above, so only the validity flag and the
						// message describe this row.
						element.RecordIsValid = false;
						// The row index goes into the message, so an invalid record can be traced
						// to its position in the result table.
						element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, applicationException.Message, counter, sql);
						ret.Add(element);
						recordIsValidCounter++;
						trace.Warn(msg =>
						{
							return element.RecordIsInvalidInfo;
						});
					}
				}
				if (recordIsValidCounter > 0)
				{
					trace.Error(msg =>
					{
						return string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql);
					});
				}
				// Handlers are attached only after all initial rows are converted, so the first
				// load raises no change notifications.
				if (_registerEvents)
				{
					table.RowChanged += table_RowChanged;
					table.RowDeleted += table_RowDeleted;
					_table = table;
				}
			}
			catch (Exception e)
			{
				// counter holds the row index reached, or 0 if the failure came before the loop,
				// such as while building or running the query.
				string error = string.Format(errCommonErrorLoop2, e.Message, counter, sql);
				trace.Error(msg =>
				{
					return error;
				});
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug(msg =>
{
return this.logInfoEnd2;
});
			return ret;
		}

		/// <summary>
		/// Retrieve one row
		/// </summary>
		public DaoGcSysAdhAo ReadObject(DaoGcSysAdhAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();

			trace.Debug(msg =>
{
return this.logInfoBeg2;
});

			// Stays null only on paths that throw, so callers either get one object or a
			// DaoGcCommonException.
			DaoGcSysAdhAo ret = null;
			string sql = string.Empty;
			try
			{
				SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
				sb.AddKeyBase(identifier);
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id"))
					{
						sb.AddSelectField("hrdwr_id");
					}
					if (!excludedFieldnames.Contains("adhref"))
					{
						sb.AddSelectField("adhref");
					}
					if (!excludedFieldnames.Contains("status"))
					{
						sb.AddSelectField("status");
					}
					if (!excludedFieldnames.Contains("exclusive"))
					{
						sb.AddSelectField("exclusive");
					}
					if (!excludedFieldnames.Contains("type"))
					{
						sb.AddSelectField("type");
					}
					if (!excludedFieldnames.Contains("chanformat"))
					{
						sb.AddSelectField("chanformat");
					}
					if (!excludedFieldnames.Contains("timestamp"))
					{
						sb.AddSelectField("timestamp");
					}
					if (!excludedFieldnames.Contains("fracfs_value"))
					{
						sb.AddSelectField("fracfs_value");
					}
					if (!excludedFieldnames.Contains("rawvalue"))
					{
						sb.AddSelectField("rawvalue");
					}
					if (!excludedFieldnames.Contains("rampable"))
					{
						sb.AddSelectField("rampable");
					}
					if (!excludedFieldnames.Contains("datatype"))
					{
						sb.AddSelectField("datatype");
					}
					if (!excludedFieldnames.Contains("loop"))
					{
						sb.AddSelectField("loop");
					}
					if (!excludedFieldnames.Contains("unit"))
					{
						sb.AddSelectField("unit");
					}
					if (!excludedFieldnames.Contains("slot"))
					{
						sb.AddSelectField("slot");
					}
					if (!excludedFieldnames.Contains("channel"))
					{
						sb.AddSelectField("channel");
					}
				}
				sql = sb.ToString();

				DataTable table = null;
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(sb);
				}
				else
				{
					table = connection.CreateActiveTable(sb);
				}

				trace.Info(msg =>
				{
					return string.Format(logInfoCnt, table.Rows.Count);
				});
				// Exactly one row is required; for 0 or 3 rows the message is built from that
				// count and an exception is thrown.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					DaoGcSysAdhAo element = ConvertRecordToObject(row, excludedFieldnames);
					ret = element;
					if (_registerEvents)
					{
						table.RowChanged += table_RowChanged;
						table.RowDeleted += table_RowDeleted;
						_table = table;
					}
				}
				else
				{
					var error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trace.Error(msgRetrieveError =>
					{
						return error;
					});
					log.LogEvent(LoggingSeverity.Error, error);
					// This throw is caught by the catch below, which logs again and wraps it in a
					// second DaoGcCommonException carrying the SQL text.
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception e)
			{
				var error = string.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError =>
				{
					return error;
				});
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug(msg =>
{
return this.logInfoEnd2;
});
			return ret;
		}

		/// <summary>
		/// Convert one db record (row) to object
		/// </summary>
		private DaoGcSysAdhAo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();

			trace.Debug(msg =>
{
return this.logInfoBeg2;
});

			// A null list is treated like an empty one, so every column is read; this also covers
			// the event handlers when the active call passed null.
			if (excludedFieldnames == null)
			{
				// Fall back to the shared empty list:
				excludedFieldnames = emptyList;
			}
			DaoGcSysAdhAo dao = null;
			try
			{
				dao = new DaoGcSysAdhAo();
				if (!excludedFieldnames.Contains("hrdwr_id"))
				{
					// hrdwr_id is the only string column and the only one given an extra argument;
					// all other columns are read as Int32, Boolean, DateTime or Double.
					dao.Hrdwr_id = this.GetStringFromDbField("hrdwr_id", row, null);
				}
				if (!excludedFieldnames.Contains("adhref"))
				{
					dao.Adhref = this.GetInt32FromDbField("adhref", row);
				}
				if (!excludedFieldnames.Contains("status"))
				{
					dao.Status = this.GetInt32FromDbField("status", row);
				}
				if (!excludedFieldnames.Contains("exclusive"))
				{
					dao.Exclusive = this.GetBooleanFromDbField("exclusive", row);
				}
				if (!excludedFieldnames.Contains("type"))
				{
					dao.Type = this.GetInt32FromDbField("type", row);
				}
				if (!excludedFieldnames.Contains("chanformat"))
				{
					dao.Chanformat = this.GetInt32FromDbField("chanformat", row);
				}
				if (!excludedFieldnames.Contains("timestamp"))
				{
					dao.Timestamp = this.GetDateTimeFromDbField("timestamp", row);
				}
				if (!excludedFieldnames.Contains("fracfs_value"))
				{
					dao.Fracfs_value = this.GetDoubleFromDbField("fracfs_value", row);
				}
				if (!excludedFieldnames.Contains("rawvalue"))
				{
					dao.Rawvalue = this.GetInt32FromDbField("rawvalue", row);
				}
				if (!excludedFieldnames.Contains("rampable"))
				{
					dao.Rampable = this.GetBooleanFromDbField("rampable", row);
				}
				if (!excludedFieldnames.Contains("datatype"))
				{
					dao.Datatype = this.GetInt32FromDbField("datatype", row);
				}
				if (!excludedFieldnames.Contains("loop"))
				{
					dao.Loop = this.GetInt32FromDbField("loop", row);
				}
				if (!excludedFieldnames.Contains("unit"))
				{
					dao.Unit = this.GetInt32FromDbField("unit", row);
				}
				if (!excludedFieldnames.Contains("slot"))
				{
					dao.Slot = this.GetInt32FromDbField("slot", row);
				}
				if (!excludedFieldnames.Contains("channel"))
				{
					dao.Channel = this.GetInt32FromDbField("channel", row);
				}
			}
			catch (Exception excep)
			{
				// No SQL is available at this level, so "n.a." fills the SQL slot; callers then
				// wrap this exception again with their own context.
				var error = string.Format(errCommonError2, excep.Message, "n.a.");
				trace.Error(msg =>
				{
					return error;
				});
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, excep);
			}

			trace.Debug(msg =>
{
return this.logInfoEnd2;
});
			return dao;
		}

		/// <summary>
		/// Builds an UPDATE from only the fields the object reports as used, so untouched columns
		/// keep their stored values; the method returns true or throws, and never returns false.
		/// </summary>
		public bool UpdateObject(DaoGcSysAdhAo obj)
		{
			CS3Trace trace = this.CS3Trace();

			trace.Debug(msg =>
{
return this.logInfoBeg2;
});
			trace.Debug(input =>
			{
				return obj.ToString();
			});
			bool ret = false;
			string sql = string.Empty;
			try
			{
				SqlUpdateBuilder sb = new SqlUpdateBuilder(dbTable);
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					// hrdwr_id is the only field passed with true as the third argument; it is
					// also the column DeleteObject and the delete notification use to identify a
					// row.
					sb.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					sb.AddValueField("adhref", obj.Adhref, false);
				}
				if (obj.IsFieldUsed("status"))
				{
					sb.AddValueField("status", obj.Status, false);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					sb.AddValueField("exclusive", obj.Exclusive, false);
				}
				if (obj.IsFieldUsed("type"))
				{
					sb.AddValueField("type", obj.Type, false);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					sb.AddValueField("chanformat", obj.Chanformat, false);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					sb.AddValueField("timestamp", obj.Timestamp, false);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					sb.AddValueField("fracfs_value", obj.Fracfs_value, false);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					sb.AddValueField("rawvalue", obj.Rawvalue, false);
				}
				if (obj.IsFieldUsed("rampable"))
				{
					sb.AddValueField("rampable", obj.Rampable, false);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					sb.AddValueField("datatype", obj.Datatype, false);
				}
				if (obj.IsFieldUsed("loop"))
				{
					sb.AddValueField("loop", obj.Loop, false);
				}
				if (obj.IsFieldUsed("unit"))
				{
					sb.AddValueField("unit", obj.Unit, false);
				}
				if (obj.IsFieldUsed("slot"))
				{
					sb.AddValueField("slot", obj.Slot, false);
				}
				if (obj.IsFieldUsed("channel"))
				{
					sb.AddValueField("channel", obj.Channel, false);
				}
				sql = sb.ToString();
				trace.Debug(msg =>
				{
					return string.Format(logInfoSql, sql);
				});
				connection.ExecuteNonQuery(sb);
				// Reached only if ExecuteNonQuery did not throw; the affected row count is not
				// checked, so an update matching no row still returns true.
				ret = true;
			}
			catch (Exception e)
			{
				ret = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError =>
				{
					return error;
				});
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug(msg =>
{
return this.logInfoEnd2;
});
			return ret;
		}

		/// <summary>
		/// Inserts only the fields the object reports as used; as with UpdateObject, the result is
		/// true or an exception.
		/// </summary>
		public bool InsertObject(DaoGcSysAdhAo obj)
		{
			CS3Trace trace = this.CS3Trace();

			trace.Debug(msg =>
{
return this.logInfoBeg2;
});
			trace.Debug(input =>
			{
				return obj.ToString();
			});
			bool ret = false;
			string sql = string.Empty;
			try
			{
				SqlInsertBuilder sb = new SqlInsertBuilder(dbTable);
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					sb.AddValueField("hrdwr_id", obj.Hrdwr_id);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					sb.AddValueField("adhref", obj.Adhref);
				}
				if (obj.IsFieldUsed("status"))
				{
					sb.AddValueField("status", obj.Status);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					sb.AddValueField("exclusive", obj.Exclusive);
				}
				if (obj.IsFieldUsed("type"))
				{
					sb.AddValueField("type", obj.Type);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					sb.AddValueField("chanformat", obj.Chanformat);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					sb.AddValueField("timestamp", obj.Timestamp);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					sb.AddValueField("fracfs_value", obj.Fracfs_value);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					sb.AddValueField("rawvalue", obj.Rawvalue);
				}
				if (obj.IsFieldUsed("rampable"))
				{
					sb.AddValueField("rampable", obj.Rampable);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					sb.AddValueField("datatype", obj.Datatype);
				}
				if (obj.IsFieldUsed("loop"))
				{
					sb.AddValueField("loop", obj.Loop);
				}
				if (obj.IsFieldUsed("unit"))
				{
					sb.AddValueField("unit", obj.Unit);
				}
				if (obj.IsFieldUsed("slot"))
				{
					sb.AddValueField("slot", obj.Slot);
				}
				if (obj.IsFieldUsed("channel"))
				{
					sb.AddValueField("channel", obj.Channel);
				}
				sql = sb.ToString();
				trace.Debug(msg =>
				{
					return string.Format(logInfoSql, sql);
				});
				connection.ExecuteNonQuery(sb);
				ret = true;
			}
			catch (Exception e)
			{
				ret = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError =>
				{
					return error;
				});
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug(msg => logInfoEnd2);
			return ret;
		}

		/// <summary>
		/// Deletes by hrdwr_id alone, so every other field of obj is ignored; true is returned
		/// whenever the command runs without throwing.
		/// </summary>
		public bool DeleteObject(DaoGcSysAdhAo obj)
		{
			CS3Trace trace = this.CS3Trace();

			trace.Debug(msg =>
{
return this.logInfoBeg2;
});
			trace.Debug(input =>
			{
				return obj.ToString();
			});
			bool ret = false;
			string sql = "";
			try
			{
				SqlDeleteBuilder sb = new SqlDeleteBuilder(dbTable);
				sb.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
				sql = sb.ToString();
				trace.Debug(msg =>
				{
					return string.Format(logInfoSql, sql);
				});
				connection.ExecuteNonQuery(sb);
				ret = true;
			}
			catch (Exception e)
			{
				ret = false;
				var error = string.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError =>
				{
					return error;
				});
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug(msg =>
{
return this.logInfoEnd2;
});
			return ret;
		}

		/// <summary>
		/// Gives callers a blank object to fill before InsertObject or UpdateObject.
		/// </summary>
		public DaoGcSysAdhAo CreateObject()
		{
			return new DaoGcSysAdhAo();
		}

		/// <summary>
		/// Allows one active query per instance: the flag is set before reading, so even a failed
		/// read leaves it set and a second active call throws.
		/// </summary>
		public DaoGcSysAdhAo ReadActiveObject(DaoGcSysAdhAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			// Saved for the event handlers, which convert changed rows long after this call
			// returns.
			_excludedFieldnames = excludedFieldnames;

			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Same guard and state setup as ReadActiveObject, but loads every matching row into the
		/// active table.
		/// </summary>
		public IList<DaoGcSysAdhAo> QueryActiveList(DaoGcSysAdhAoPrimaryKey identifier, IList<string> excludedFieldnames)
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
		/// Maps the row state to a notification: Modified raises Update and Added raises Insert,
		/// each with a freshly converted object; other states raise nothing.
		/// </summary>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Modified)
			{
				DaoGcSysAdhAo dao = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysAdhAo>(dao, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Update));
				}
			}
			else if (row != null && row.RowState == DataRowState.Added)
			{
				DaoGcSysAdhAo dao = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysAdhAo>(dao, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Insert));
				}
			}
		}
		/// <summary>
		/// A deleted DataRow no longer exposes its current values, so the object is rebuilt from
		/// the row's original version.
		/// </summary>
		private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Deleted)
			{
				DaoGcSysAdhAo dao = mapOriginalPrimaryKeyToDao(row);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysAdhAo>(dao, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Delete));
				}
			}
		}

		/// <summary>
		/// Only hrdwr_id is filled, so subscribers of a Delete notification receive the key and no
		/// other field values.
		/// </summary>
		static private DaoGcSysAdhAo mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcSysAdhAo dao = new DaoGcSysAdhAo();
			dao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
			return dao;
		}

		/// <summary>
		/// Raised only for rows of the table loaded by an active read, and only while that table's
		/// handlers are attached.
		/// </summary>
		public event EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysAdhAo>> DaoUpdateEvent;
		#region convenient methods
		/// <summary>
		/// Overloads that pass the shared empty list, so all 15 columns are selected and converted.
		/// </summary>
		public IList<DaoGcSysAdhAo> QueryActiveList(DaoGcSysAdhAoPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}
		public DaoGcSysAdhAo ReadActiveObject(DaoGcSysAdhAoPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}
		public IList<DaoGcSysAdhAo> QueryList(DaoGcSysAdhAoPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}
		public DaoGcSysAdhAo ReadObject(DaoGcSysAdhAoPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Detaches both handlers before disposing the table, so no further notifications come from
		/// it; _registerEvents stays set, so this instance still cannot start another active query.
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
		#endregion
	}
}
