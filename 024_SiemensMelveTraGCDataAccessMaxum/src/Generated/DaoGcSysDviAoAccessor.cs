using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// DaoAccessor Class for DVI Analogues Output (sys_dvi_ao)
	/// </summary>
	internal class DaoGcSysDviAoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDviAo, DaoGcSysDviAoPrimaryKey>, IActiveTableAccessor<DaoGcSysDviAo, DaoGcSysDviAoPrimaryKey>
	{
		private Logging log = Logging.GetInstance();

		private const string dbTable = "sys_dvi_ao";


		/// <summary>
		/// Event handlers convert changed rows with this list, so it must match the exclusions of
		/// the active query; it stays the shared empty list until an active query stores its own.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;

		/// <summary>
		/// Internal memember to work with OLEDB
		/// </summary>
		private DataTable _table = null;

		/// <summary>
		/// A internal indicator for an Active query registered
		/// </summary>
		private bool _registerEvents = false;

		/// <summary>
		/// Shared by every instance and passed as "exclude nothing", so no caller may add names to
		/// it. As a static field it is initialised before any instance field that reads it.
		/// </summary>
		private static List<string> emptyList = new List<string>();

		/// <summary>
		/// Default constructor
		/// </summary>
		public DaoGcSysDviAoAccessor()
			: base()
		{
		}

		/// <summary>
		/// Query list of Dao DVI Analogues Output depends on identifier
		/// </summary>
		/// <param name="identifier">Identifier (condition) how to search the recordset</param>
		/// <param name="excludedFieldnames">Parameter to specify which fields should be ignored during query</param>
		/// <returns>IList of objects from type Dao DVI Analogues Output</returns>
		public IList<DaoGcSysDviAo> QueryList(DaoGcSysDviAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// A trace is obtained per call; its messages are built lazily through the lambdas.
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => { return logInfoBeg2; });

			DataTable table;
			IList<DaoGcSysDviAo> objs = new List<DaoGcSysDviAo>();
			int recordIndex = 0;
			string sql = string.Empty;
			try
			{
				DaoGcSysDviAo element;
				SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
				sb.AddKeyBase(identifier);

				// Exclude unwanted fields from SQL-Query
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
					if (!excludedFieldnames.Contains("dvi_id"))
					{
						sb.AddSelectField("dvi_id");
					}
				}

				// Kept outside the builder so the catch can include the statement text in its
				// error.
				sql = sb.ToString();
				trc.Debug(msg => { return string.Format(logInfoSql, sql); });

				// Create the table
				if (_registerEvents == false)
				{
					table = connection.CreateStaticTable(sb);
				}
				else
				{
					table = connection.CreateActiveTable(sb);
				}
				trc.Info(msg => { return string.Format(logInfoCnt, table.Rows.Count.ToString()); });

				// Despite its name, this counts rows that failed to convert.
				System.Int32 recordIsValidCounter = 0;
				for (recordIndex = 0; recordIndex < table.Rows.Count; recordIndex++)
				{
					DataRow row = table.Rows[recordIndex];
					// Created before the try so the catch has an object to mark. When the
					// conversion throws, this empty instance is the one added, so the list always
					// has one entry per row.
					element = new DaoGcSysDviAo();
					try
					{
						element = ConvertRecordToObject(row, excludedFieldnames);
						objs.Add(element);
					}
					catch (Exception ex)
					{
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, recordIndex.ToString(CultureInfo.CurrentCulture), sql);
						objs.Add(element);
						recordIsValidCounter++;
						trc.Warn(msg => { return element.RecordIsInvalidInfo; });
					}
				}
				// Failed rows are already logged one by one as warnings; one error sums them up,
				// and the list is still returned rather than thrown.
				if (recordIsValidCounter > 0)
				{
					trc.Error(msg => { return string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString(CultureInfo.CurrentCulture)), sql); });
				}
				// Handlers are attached only after all rows are converted. The table is kept so
				// Dispose can detach them.
				if (_registerEvents == true)
				{
					table.RowChanged += this.table_RowChanged;
					table.RowDeleted += this.table_RowDeleted;
					_table = table;
				}
			}
			catch (Exception ex)
			{
				// recordIndex is the row reached when the failure happened, and 0 if it happened
				// before the loop.
				string error = string.Format(errCommonErrorLoop2, ex.Message, recordIndex.ToString(CultureInfo.CurrentCulture), sql);
				trc.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			trc.Debug(msg => { return logInfoEnd2; });
			return objs;
		}

		/// <summary>
		/// Read single instance of Dao DVI Analogues Output depends on identifier
		/// </summary>
		/// <param name="identifier">Identifier (condition) how to search the recordset</param>
		/// <param name="excludedFieldnames">Parameter to specify which fields should be ignored during query</param>
		/// <returns>Single instance from type Dao DVI Analogues Output</returns>
		/// <exception cref="DaoGcCommonException">Exception when record isn't unique or when a DAL internal exception occurs.</exception>
		public DaoGcSysDviAo ReadObject(DaoGcSysDviAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => { return logInfoBeg2; });

			string sql = string.Empty;
			DaoGcSysDviAo element = null;
			try
			{
				SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
				sb.AddKeyBase(identifier);

				// Exclude unwanted fields from SQL-Query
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
					if (!excludedFieldnames.Contains("dvi_id"))
					{
						sb.AddSelectField("dvi_id");
					}
				}

				// Kept so the error message in the catch can show the statement.
				sql = sb.ToString();

				DataTable table = null;
				if (_registerEvents == false)
				{
					table = connection.CreateStaticTable(sb);
				}
				else
				{
					table = connection.CreateActiveTable(sb);
				}
				trc.Info(msg => { return string.Format(logInfoCnt, table.Rows.Count); });

				// Exactly one row is required; zero or several rows are an error.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					element = ConvertRecordToObject(row, excludedFieldnames);
					// On an active read, events are bound only when the single row was found.
					if (_registerEvents == true)
					{
						table.RowChanged += this.table_RowChanged;
						table.RowDeleted += this.table_RowDeleted;
						_table = table;
					}
				}
				else
				{
					// Thrown inside the try, so the catch below logs it again and wraps it with
					// the SQL text. Callers get a DaoGcCommonException whose inner exception
					// carries the row count.
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trc.Error(msgRetrieveError => { return error; });
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception ex)
			{
				string error = string.Format(errCommonError2, ex.Message, sql);
				trc.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			trc.Debug(msg => { return logInfoEnd2; });
			return element;
		}

		/// <summary>
		/// Convert table row to Dao instance
		/// </summary>
		/// <param name="row">Reference to the actual row</param>
		/// <param name="excludedFieldnames">Parameter to specify which fields should be ignored during conversion</param>
		/// <returns>Dao DVI Analogues Output instance</returns>
		private DaoGcSysDviAo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => { return logInfoBeg2; });

			// Null is treated as "exclude nothing".
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}

			DaoGcSysDviAo element = null;
			try
			{
				// Excluded fields are not read and keep the defaults of a new instance.
				element = new DaoGcSysDviAo();
				if (!excludedFieldnames.Contains("hrdwr_id"))
				{
					element.Hrdwr_id = this.GetStringFromDbField("hrdwr_id", row);
				}
				if (!excludedFieldnames.Contains("adhref"))
				{
					element.Adhref = this.GetInt32FromDbField("adhref", row);
				}
				if (!excludedFieldnames.Contains("status"))
				{
					element.Status = this.GetInt32FromDbField("status", row);
				}
				if (!excludedFieldnames.Contains("exclusive"))
				{
					element.Exclusive = this.GetBooleanFromDbField("exclusive", row);
				}
				if (!excludedFieldnames.Contains("type"))
				{
					element.Type = this.GetInt32FromDbField("type", row);
				}
				if (!excludedFieldnames.Contains("chanformat"))
				{
					element.Chanformat = this.GetInt32FromDbField("chanformat", row);
				}
				if (!excludedFieldnames.Contains("timestamp"))
				{
					element.Timestamp = this.GetDateTimeFromDbField("timestamp", row);
				}
				if (!excludedFieldnames.Contains("fracfs_value"))
				{
					element.Fracfs_value = this.GetDoubleFromDbField("fracfs_value", row);
				}
				if (!excludedFieldnames.Contains("rawvalue"))
				{
					element.Rawvalue = this.GetInt32FromDbField("rawvalue", row);
				}
				if (!excludedFieldnames.Contains("rampable"))
				{
					element.Rampable = this.GetBooleanFromDbField("rampable", row);
				}
				if (!excludedFieldnames.Contains("datatype"))
				{
					element.Datatype = this.GetInt32FromDbField("datatype", row);
				}
				if (!excludedFieldnames.Contains("dvi_id"))
				{
					element.Dvi_id = this.GetInt32FromDbField("dvi_id", row);
				}
			}
			catch (Exception ex)
			{
				// No SQL is known at this level, so "n.a." fills its place in the message.
				string error = string.Format(errCommonError2, ex.Message, "n.a.");
				trc.Error(msg => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			trc.Debug(msg => { return logInfoEnd2; });
			return element;
		}


		/// <summary>
		/// Update database with content of the Dao DVI Analogues Output
		/// </summary>
		/// <param name="obj">Dao object which should be updated to persistence layer</param>
		/// <returns>true = successfull, false = unsuccessfull</returns>
		public bool UpdateObject(DaoGcSysDviAo obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => { return logInfoBeg2; });
			trc.Debug(input => { return obj.ToString(); });
			bool ret = false;

			string sql = string.Empty;
			try
			{
				SqlUpdateBuilder ub = new SqlUpdateBuilder(dbTable);
				// Only fields marked as used on the object are written; the other columns are left
				// as they are.
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					// hrdwr_id is the only field passed with true. This matches its use as the row
					// key in DeleteObject and in delete notifications.
					ub.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					ub.AddValueField("adhref", obj.Adhref, false);
				}
				if (obj.IsFieldUsed("status"))
				{
					ub.AddValueField("status", obj.Status, false);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					ub.AddValueField("exclusive", obj.Exclusive, false);
				}
				if (obj.IsFieldUsed("type"))
				{
					ub.AddValueField("type", obj.Type, false);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					ub.AddValueField("chanformat", obj.Chanformat, false);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					ub.AddValueField("timestamp", obj.Timestamp, false);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					ub.AddValueField("fracfs_value", obj.Fracfs_value, false);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					ub.AddValueField("rawvalue", obj.Rawvalue, false);
				}
				if (obj.IsFieldUsed("rampable"))
				{
					ub.AddValueField("rampable", obj.Rampable, false);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					ub.AddValueField("datatype", obj.Datatype, false);
				}
				if (obj.IsFieldUsed("dvi_id"))
				{
					ub.AddValueField("dvi_id", obj.Dvi_id, false);
				}

				sql = ub.ToString();
				trc.Debug(msg => { return string.Format(logInfoSql, sql); });
				// Every failure reaches the catch and is rethrown, so this method returns true or
				// throws.
				this.connection.ExecuteNonQuery(ub);
				ret = true;
			}
			catch (Exception ex)
			{
				ret = false;
				string error = string.Format(errCommonError2, ex.Message, sql);
				trc.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			trc.Debug(msg => { return logInfoEnd2; });
			return ret;
		}

		/// <summary>
		/// Insert content of the Dao DVI Analogues Output to database
		/// </summary>
		/// <param name="obj">Dao object which should be inserted to persistence layer</param>
		/// <returns>true = successfull, false = unsuccessfull</returns>
		public bool InsertObject(DaoGcSysDviAo obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => { return logInfoBeg2; });
			trc.Debug(input => { return obj.ToString(); });
			bool ret = false;

			string sql = string.Empty;
			try
			{
				SqlInsertBuilder ib = new SqlInsertBuilder(dbTable);
				// As in UpdateObject, only fields marked as used go into the INSERT.
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					ib.AddValueField("hrdwr_id", obj.Hrdwr_id);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					ib.AddValueField("adhref", obj.Adhref);
				}
				if (obj.IsFieldUsed("status"))
				{
					ib.AddValueField("status", obj.Status);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					ib.AddValueField("exclusive", obj.Exclusive);
				}
				if (obj.IsFieldUsed("type"))
				{
					ib.AddValueField("type", obj.Type);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					ib.AddValueField("chanformat", obj.Chanformat);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					ib.AddValueField("timestamp", obj.Timestamp);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					ib.AddValueField("fracfs_value", obj.Fracfs_value);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					ib.AddValueField("rawvalue", obj.Rawvalue);
				}
				if (obj.IsFieldUsed("rampable"))
				{
					ib.AddValueField("rampable", obj.Rampable);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					ib.AddValueField("datatype", obj.Datatype);
				}
				if (obj.IsFieldUsed("dvi_id"))
				{
					ib.AddValueField("dvi_id", obj.Dvi_id);
				}

				sql = ib.ToString();
				trc.Debug(msg => { return string.Format(logInfoSql, sql); });
				// Returns true or throws, never false.
				this.connection.ExecuteNonQuery(ib);
				ret = true;
			}
			catch (Exception ex)
			{
				ret = false;
				string error = string.Format(errCommonError2, ex.Message, sql);
				trc.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			trc.Debug(msg => { return logInfoEnd2; });
			return ret;
		}

		/// <summary>
		/// Delete object from database
		/// </summary>
		/// <param name="obj">Dao object which should be deleted in persistence layer</param>
		/// <returns>true = successfull, false = unsuccessfull</returns>
		public bool DeleteObject(DaoGcSysDviAo obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => { return logInfoBeg2; });
			trc.Debug(input => { return obj.ToString(); });
			bool ret = false;

			string sql = "";
			try
			{
				SqlDeleteBuilder db = new SqlDeleteBuilder(dbTable);
				// Rows are matched by hrdwr_id alone; all other properties of obj are ignored.
				db.AddValueArgument("hrdwr_id", obj.Hrdwr_id);


				sql = db.ToString();
				trc.Debug(msg => { return string.Format(logInfoSql, sql); });
				this.connection.ExecuteNonQuery(db);
				ret = true;
			}
			catch (Exception ex)
			{
				ret = false;
				string error = string.Format(errCommonError2, ex.Message, sql);
				trc.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			trc.Debug(msg => { return logInfoEnd2; });
			return ret;
		}

		/// <summary>
		/// Create instance of the Dao DVI Analogues Output
		/// </summary>
		/// <returns>Create instance of Dao DVI Analogues Output</returns>
		public DaoGcSysDviAo CreateObject()
		{
			return new DaoGcSysDviAo();
		}

		/// <summary>
		/// Read single instance of Dao DVI Analogues Output and bind the corresponding instance to active events
		/// </summary>
		/// <remarks>This function is not thread-safe!</remarks>
		/// <param name="identifier">Identifier (condition) how to search the recordset</param>
		/// <param name="excludedFieldnames">Parameter to specify which fields should be excluded during query</param>
		/// <returns>Single instance from type Dao DVI Analogues Output</returns>
		/// <exception cref="DaoGcCommonException">Exception when record isn't unique.</exception>
		/// <exception cref="DaoGcCommonException">Exception when a DAL internal exception occurs.</exception>
		public DaoGcSysDviAo ReadActiveObject(DaoGcSysDviAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Check if events are already registered
			if (_registerEvents == true)
			{
				// One accessor holds at most one active table. The flag is set before the query
				// runs, and nothing in this class clears it.
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}

			// Register events for this query
			_registerEvents = true;

			// Kept so that rows reported later by the table events are converted with the same
			// columns as the original query.
			_excludedFieldnames = excludedFieldnames;
			// SELECT entity...		

			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Query list of Dao DVI Analogues Output depends on identifier and bind the result to active events
		/// </summary>
		/// <remarks>
		/// The consumer is responsible for removing the event handler (DaoUpdateEvent).
		/// Otherwise there is a risk of a memory-leak.
		/// </remarks>
		/// <param name="identifier">Identifier (condition) how to search the recordset</param>
		/// <param name="excludedFieldnames">Parameter to specify which fields should be ignored during query</param>
		/// <returns>IList of objects from type Dao DVI Analogues Output</returns>
		public IList<DaoGcSysDviAo> QueryActiveList(DaoGcSysDviAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Check if events are already registered
			if (_registerEvents == true)
			{
				// Same single-active-query rule as in ReadActiveObject.
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}

			// Register events for this query
			_registerEvents = true;
			// Kept for the event handlers, as in ReadActiveObject.
			_excludedFieldnames = excludedFieldnames;

			// SELECT entity...
			return QueryList(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Event handler which uses the native OLEDB event mechanismn to react on RowChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			System.Data.DataRow changedRow = e.Row;

			// Event.GoodBad.Update
			if (changedRow != null && changedRow.RowState == DataRowState.Modified)
			{
				// The row is converted even when nobody has subscribed.
				DaoGcSysDviAo daoElement = this.ConvertRecordToObject(changedRow, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAo>(daoElement, ActiveDataNotificationType.Update));
				}
			}
			// Event.GoodBad.Insert
			else if (changedRow != null && changedRow.RowState == DataRowState.Added)
			{
				DaoGcSysDviAo daoElement = this.ConvertRecordToObject(changedRow, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAo>(daoElement, ActiveDataNotificationType.Insert));
				}
			}
		}

		/// <summary>
		/// Event handler which uses the native OLEDB event mechanismn to react on RowDeleted
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			System.Data.DataRow changedRow = e.Row;

			// Event.GoodBad.Deleted
			if (changedRow != null && changedRow.RowState == DataRowState.Deleted)
			{
				// A deleted row's current values can no longer be read, only its original version,
				// so the notification carries just the key field hrdwr_id.
				DaoGcSysDviAo otpObject = mapOriginalPrimaryKeyToDao(changedRow);

				if (DaoUpdateEvent != null)
				{
					this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAo>(otpObject, ActiveDataNotificationType.Delete));
				}
			}
		}

		/// <summary>
		/// Map DAO-based changes for Event handler
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		private static DaoGcSysDviAo mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcSysDviAo element = new DaoGcSysDviAo();
			// Only the key is filled; every other property keeps the default of a new instance.
			element.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
			return element;
		}

		/// <summary>
		/// The event to register
		/// </summary>
		public event System.EventHandler<GenericEventArgs<DaoGcSysDviAo>> DaoUpdateEvent;

		/// <summary>
		/// Redirects to QueryActiveList(identifier, excludedFieldnames) with an empty argument list.
		/// </summary>
		public IList<DaoGcSysDviAo> QueryActiveList(DaoGcSysDviAoPrimaryKey identifier)
		{
			// The shared empty list means no column is excluded.
			return QueryActiveList(identifier, emptyList);
		}
		/// <summary>
		/// Redirects to ReadActiveObject(identifier, excludedFieldnames) with an empty argument list.
		/// </summary>
		public DaoGcSysDviAo ReadActiveObject(DaoGcSysDviAoPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}
		/// <summary>
		/// Redirects to QueryList(identifier, excludedFieldnames) with an empty argument list.
		/// </summary>
		public IList<DaoGcSysDviAo> QueryList(DaoGcSysDviAoPrimaryKey identifier)
		{
			// The shared empty list means no column is excluded.
			return QueryList(identifier, emptyList);
		}
		/// <summary>
		/// Redirects to ReadObject(identifier, excludedFieldnames) with an empty argument list.
		/// </summary>
		public DaoGcSysDviAo ReadObject(DaoGcSysDviAoPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}


		/// <summary>
		/// Disposes the underlying OLEDB table and detaches event handler
		/// </summary>
		public override void Dispose()
		{
			// Only active queries store a table here, so static queries leave nothing to release.
			// Handlers are removed before the table is disposed so it cannot call back into this
			// accessor.
			if (_table != null)
			{
				_table.RowChanged -= this.table_RowChanged;
				_table.RowDeleted -= this.table_RowDeleted;
				_table.Dispose();
				_table = null;
			}
		}
	}
}
