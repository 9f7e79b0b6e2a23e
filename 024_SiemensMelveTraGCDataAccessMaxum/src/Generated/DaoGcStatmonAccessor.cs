/*
 * Maps rows of the "statmon" table to DaoGcStatmon objects and back, building SELECT, UPDATE,
 * INSERT and DELETE statements through the SQL builder classes and running them on the inherited
 * connection. QueryList and ReadObject restrict the selected columns with an optional exclusion
 * list, then turn each row into an object through ConvertRecordToObject. The active variants set
 * _registerEvents first, which makes the same query methods request an active table, hook its
 * RowChanged and RowDeleted events and keep it in _table. Those handlers convert changed rows
 * again and raise DaoUpdateEvent, and Dispose unhooks and releases the kept table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Accessor class that provides methods for the table statmon.
	/// This class provides the data for the objects DaoGcStatmon of type ITableAccessorEx and IActiveTableAccessor
	/// Generated code:
	/// </summary>
	internal class DaoGcStatmonAccessor : DBAccessBase,
		ITableAccessorEx<DaoGcStatmon, DaoGcStatmonPrimaryKey>,
		IActiveTableAccessor<DaoGcStatmon, DaoGcStatmonPrimaryKey>
	{
		/// <summary>
		/// Shared logger used alongside the per-call trace to record every error before it is
		/// rethrown.
		/// </summary>
		Logging log = Logging.GetInstance();
		/// <summary>
		/// Table name handed to every SQL builder, so all statements here target the same table.
		/// </summary>
		const string dbTable = "statmon";

		/// <summary>
		/// Table whose row events are hooked; set only when _registerEvents is true, released and
		/// cleared in Dispose.
		/// </summary>
		DataTable _table = null;
		/// <summary>
		/// Switches both query methods from static to active tables and makes them hook row events;
		/// set once by the active query methods and not reset by any code here.
		/// </summary>
		bool _registerEvents = false;
		/// <summary>
		/// Exclusion list kept from the active query so the event handlers convert changed rows
		/// with the same columns left out; it may be null if the caller passed null.
		/// </summary>
		IList<string> _excludedFieldnames = emptyList;

		/// <summary>
		/// Static, so it is initialized before the instance field above reads it; the same instance
		/// is shared by every accessor and stands for "exclude nothing".
		/// </summary>
		private static List<string> emptyList = new List<string>();

		/// <summary>
		/// Creates the accessor object 
		/// </summary>
		public DaoGcStatmonAccessor()
		{ }

		/// <summary>
		/// Create a list with data access object from type DaoGcStatmon
		/// </summary>
		/// <param name="identifier">Object which identifies the records</param>
		/// <returns>Result list of DaoGcStatmon</returns>
		public IList<DaoGcStatmon> QueryList(DaoGcStatmonPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Per-call trace; all messages are passed as lambdas, so they are only formatted when
			// that trace level is on.
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			//
			IList<DaoGcStatmon> list = new List<DaoGcStatmon>();
			// Declared outside the try so the outer catch can report how far the row loop got; it
			// stays 0 when the failure happens before the loop.
			int rowIndex = 0;
			string sql = string.Empty;

			try
			{
				// The builder receives the key first and then, optionally, an explicit column
				// list.
				SqlSelectBuilder where = new SqlSelectBuilder(dbTable);
				where.AddKeyBase(identifier);
				// With a null or empty list no select field is added at all and the column list is
				// left to the builder. With a list such as ["binvalues"], the other 23 columns are
				// added one by one in table order.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("id"))
						where.AddSelectField("id");
					if (!excludedFieldnames.Contains("status_option"))
						where.AddSelectField("status_option");
					if (!excludedFieldnames.Contains("streamapp"))
						where.AddSelectField("streamapp");
					if (!excludedFieldnames.Contains("streamref"))
						where.AddSelectField("streamref");
					if (!excludedFieldnames.Contains("sourcekey"))
						where.AddSelectField("sourcekey");
					if (!excludedFieldnames.Contains("sourceattribute"))
						where.AddSelectField("sourceattribute");
					if (!excludedFieldnames.Contains("name"))
						where.AddSelectField("name");
					if (!excludedFieldnames.Contains("current_value"))
						where.AddSelectField("current_value");
					if (!excludedFieldnames.Contains("current_time"))
						where.AddSelectField("current_time");
					if (!excludedFieldnames.Contains("current_status"))
						where.AddSelectField("current_status");
					if (!excludedFieldnames.Contains("scan_option"))
						where.AddSelectField("scan_option");
					if (!excludedFieldnames.Contains("action"))
						where.AddSelectField("action");
					if (!excludedFieldnames.Contains("max_values"))
						where.AddSelectField("max_values");
					if (!excludedFieldnames.Contains("binvalues"))
						where.AddSelectField("binvalues");
					if (!excludedFieldnames.Contains("bintimes"))
						where.AddSelectField("bintimes");
					if (!excludedFieldnames.Contains("binstatus"))
						where.AddSelectField("binstatus");
					if (!excludedFieldnames.Contains("counter"))
						where.AddSelectField("counter");
					if (!excludedFieldnames.Contains("num_values"))
						where.AddSelectField("num_values");
					if (!excludedFieldnames.Contains("mean"))
						where.AddSelectField("mean");
					if (!excludedFieldnames.Contains("stdev"))
						where.AddSelectField("stdev");
					if (!excludedFieldnames.Contains("rangehi"))
						where.AddSelectField("rangehi");
					if (!excludedFieldnames.Contains("rangelo"))
						where.AddSelectField("rangelo");
					if (!excludedFieldnames.Contains("report"))
						where.AddSelectField("report");
					if (!excludedFieldnames.Contains("paramoffset"))
						where.AddSelectField("paramoffset");
				}

				// The rendered SQL text is kept for tracing and for the error messages in both
				// catch blocks.
				sql = where.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));

				DataTable table = null;
				// After an active query has been started on this accessor, every later query on it
				// also gets an active table and rehooks events.
				if (!_registerEvents)
					table = connection.CreateStaticTable(where);
				else
					table = connection.CreateActiveTable(where);

				//
				trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

				// Counts rows that failed to convert, not valid ones.
				int recordIsValidCounter = 0;
				for (rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
				{
					DataRow row = table.Rows[rowIndex];
					// Created before the try so the catch still has an object to mark when the
					// conversion throws.
					DaoGcStatmon element = new DaoGcStatmon();     //empty object
					try
					{
						// A failing row does not abort the query. For example, with three rows
						// where the second one throws, the list still holds three entries, the
						// second being a blank object marked invalid, and the count of invalid
						// rows ends at 1.
						element = ConvertRecordToObject(row, excludedFieldnames);
						list.Add(element);
					}
					catch (Exception excRow)
					{
						// The blank object carries only the validity flag and the message with the
						// row index and SQL, so callers must check RecordIsValid before using the
						// other values.
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, excRow.Message, rowIndex.ToString(), sql);
						list.Add(element);
						recordIsValidCounter++;
						trc.Warn(msg => element.RecordIsInvalidInfo);
					}
				}
				// A single error summarizes all invalid rows, in addition to the warning already
				// written for each of them.
				if (recordIsValidCounter > 0)
				{
					trc.Error(msg => string.Format(this.errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()),
						sql));
				}

				// Hooking happens only after all rows are converted, and the table is kept so
				// Dispose can unhook it; an earlier kept table is replaced without being unhooked.
				if (_registerEvents)
				{
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					_table = table;
				}
			}
			catch (Exception exc)
			{
				// Errors outside the per-row handling end up here; the original exception is kept
				// as inner exception of the DaoGcCommonException.
				string error = string.Format(errCommonErrorLoop2, exc.Message, rowIndex.ToString(),
					sql);
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trc.Debug(msg => logInfoEnd2);
			return list;
		}


		/// <summary>
		/// Create a data access object from type DaoGcStatmon
		/// </summary>
		/// <param name="identifier">Object which identifies the record</param>
		/// <returns>DaoGcStatmon data access object filled with the record data</returns>
		public DaoGcStatmon ReadObject(DaoGcStatmonPrimaryKey identifier, IList<string> excludedFieldnames)
		{

			// Same column selection and static-or-active choice as QueryList, but exactly one row
			// is required.
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			//
			string sql = string.Empty;
			DaoGcStatmon retVal = null;

			try
			{
				// The key is expected to identify a single record; any other row count is treated
				// as an error below.
				SqlSelectBuilder where = new SqlSelectBuilder(dbTable);
				where.AddKeyBase(identifier);
				// Null or empty exclusion list adds no select fields; otherwise every column not
				// listed is added.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("id"))
						where.AddSelectField("id");
					if (!excludedFieldnames.Contains("status_option"))
						where.AddSelectField("status_option");
					if (!excludedFieldnames.Contains("streamapp"))
						where.AddSelectField("streamapp");
					if (!excludedFieldnames.Contains("streamref"))
						where.AddSelectField("streamref");
					if (!excludedFieldnames.Contains("sourcekey"))
						where.AddSelectField("sourcekey");
					if (!excludedFieldnames.Contains("sourceattribute"))
						where.AddSelectField("sourceattribute");
					if (!excludedFieldnames.Contains("name"))
						where.AddSelectField("name");
					if (!excludedFieldnames.Contains("current_value"))
						where.AddSelectField("current_value");
					if (!excludedFieldnames.Contains("current_time"))
						where.AddSelectField("current_time");
					if (!excludedFieldnames.Contains("current_status"))
						where.AddSelectField("current_status");
					if (!excludedFieldnames.Contains("scan_option"))
						where.AddSelectField("scan_option");
					if (!excludedFieldnames.Contains("action"))
						where.AddSelectField("action");
					if (!excludedFieldnames.Contains("max_values"))
						where.AddSelectField("max_values");
					if (!excludedFieldnames.Contains("binvalues"))
						where.AddSelectField("binvalues");
					if (!excludedFieldnames.Contains("bintimes"))
						where.AddSelectField("bintimes");
					if (!excludedFieldnames.Contains("binstatus"))
						where.AddSelectField("binstatus");
					if (!excludedFieldnames.Contains("counter"))
						where.AddSelectField("counter");
					if (!excludedFieldnames.Contains("num_values"))
						where.AddSelectField("num_values");
					if (!excludedFieldnames.Contains("mean"))
						where.AddSelectField("mean");
					if (!excludedFieldnames.Contains("stdev"))
						where.AddSelectField("stdev");
					if (!excludedFieldnames.Contains("rangehi"))
						where.AddSelectField("rangehi");
					if (!excludedFieldnames.Contains("rangelo"))
						where.AddSelectField("rangelo");
					if (!excludedFieldnames.Contains("report"))
						where.AddSelectField("report");
					if (!excludedFieldnames.Contains("paramoffset"))
						where.AddSelectField("paramoffset");
				}

				sql = where.ToString();
				DataTable table = null;
				// Whether the table is active depends on the flag set by ReadActiveObject before
				// it calls this method.
				if (!_registerEvents)
					table = connection.CreateStaticTable(where);
				else
					table = connection.CreateActiveTable(where);

				//
				trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
				//
				if (table.Rows.Count == 1)
				{
					// Unlike QueryList, a conversion error here is not absorbed: it goes to the
					// outer catch and the caller gets no object.
					DataRow row = table.Rows[0];
					DaoGcStatmon element = ConvertRecordToObject(row, excludedFieldnames);

					retVal = element;

					// Events are hooked only when exactly one row was found; on any other count
					// the active table is not kept.
					if (_registerEvents)
					{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
					}
				}
				else
				{
					// Zero rows or several rows both land here, for example two matching rows put
					// the count 2 into the message. The exception is caught by the outer catch
					// below, which logs again and wraps it in a second DaoGcCommonException.
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trc.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception exc)
			{
				// Message combines the exception text with the SQL; sql is still empty when the
				// builder itself failed.
				string error = string.Format(errCommonError2, exc.Message, sql);
				trc.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trc.Debug(msg => logInfoEnd2);
			return retVal;
		}

		/// <summary>
		/// Convert the row object in a DaoGcStatmon
		/// </summary>
		private DaoGcStatmon ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			//
			if (excludedFieldnames == null)
			{
				// The event handlers may pass a null list kept from the caller, so null is mapped
				// to the shared empty list, meaning every column is read.
				excludedFieldnames = emptyList;
			}

			DaoGcStatmon element = null;
			try
			{
				// Excluded columns are skipped entirely, so their properties keep whatever value a
				// new DaoGcStatmon has.
				element = new DaoGcStatmon();     //empty object

				// Only Id passes a third argument to the typed getter; the other getters are
				// called with name and row only. Each getter is chosen to match the column type:
				// Int32, String, Double, DateTime or Byte.
				if (!excludedFieldnames.Contains("id")) element.Id =
					GetInt32FromDbField("id", row, 0);
				if (!excludedFieldnames.Contains("status_option")) element.Status_option =
					GetInt32FromDbField("status_option", row);
				if (!excludedFieldnames.Contains("streamapp")) element.Streamapp =
					GetInt32FromDbField("streamapp", row);
				if (!excludedFieldnames.Contains("streamref")) element.Streamref =
					GetInt32FromDbField("streamref", row);
				if (!excludedFieldnames.Contains("sourcekey")) element.Sourcekey =
					GetStringFromDbField("sourcekey", row);
				if (!excludedFieldnames.Contains("sourceattribute")) element.Sourceattribute =
					GetInt32FromDbField("sourceattribute", row);
				if (!excludedFieldnames.Contains("name")) element.Name =
					GetStringFromDbField("name", row);
				if (!excludedFieldnames.Contains("current_value")) element.Current_value =
					GetDoubleFromDbField("current_value", row);
				if (!excludedFieldnames.Contains("current_time")) element.Current_time =
					GetDateTimeFromDbField("current_time", row);
				if (!excludedFieldnames.Contains("current_status")) element.Current_status =
					GetInt32FromDbField("current_status", row);
				if (!excludedFieldnames.Contains("scan_option")) element.Scan_option =
					GetInt32FromDbField("scan_option", row);
				if (!excludedFieldnames.Contains("action")) element.Action =
					GetInt32FromDbField("action", row);
				if (!excludedFieldnames.Contains("max_values")) element.Max_values =
					GetInt32FromDbField("max_values", row);
				if (!excludedFieldnames.Contains("binvalues")) element.Binvalues =
					GetByteFromDbField("binvalues", row);
				if (!excludedFieldnames.Contains("bintimes")) element.Bintimes =
					GetByteFromDbField("bintimes", row);
				if (!excludedFieldnames.Contains("binstatus")) element.Binstatus =
					GetByteFromDbField("binstatus", row);
				if (!excludedFieldnames.Contains("counter")) element.Counter =
					GetInt32FromDbField("counter", row);
				if (!excludedFieldnames.Contains("num_values")) element.Num_values =
					GetInt32FromDbField("num_values", row);
				if (!excludedFieldnames.Contains("mean")) element.Mean =
					GetDoubleFromDbField("mean", row);
				if (!excludedFieldnames.Contains("stdev")) element.Stdev =
					GetDoubleFromDbField("stdev", row);
				if (!excludedFieldnames.Contains("rangehi")) element.Rangehi =
					GetDoubleFromDbField("rangehi", row);
				if (!excludedFieldnames.Contains("rangelo")) element.Rangelo =
					GetDoubleFromDbField("rangelo", row);
				if (!excludedFieldnames.Contains("report")) element.Report =
					GetStringFromDbField("report", row);
				if (!excludedFieldnames.Contains("paramoffset")) element.Paramoffset =
					GetInt32FromDbField("paramoffset", row);
			}
			catch (Exception exc)
			{
				// No SQL exists at this level, so "n.a." fills the statement slot of the message.
				string error = string.Format(errCommonError2, exc.Message, "n.a.");
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trc.Debug(msg => logInfoEnd2);
			return element;
		}

		/// <summary>
		/// store data in db to update object
		/// </summary>
		public bool UpdateObject(DaoGcStatmon obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			trc.Debug(input => obj.ToString());
			//
			bool retVal = false;
			string sql = string.Empty;

			try
			{

				// Only fields that the object reports as used go into the statement, so an object
				// with just a few fields set updates just those columns.
				SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);
				// id is the only field passed with a third argument true; all others are added as
				// plain values.
				if (obj.IsFieldUsed("id"))
					update.AddValueField("id", obj.Id, true);
				if (obj.IsFieldUsed("status_option"))
					update.AddValueField("status_option", obj.Status_option);
				if (obj.IsFieldUsed("streamapp"))
					update.AddValueField("streamapp", obj.Streamapp);
				if (obj.IsFieldUsed("streamref"))
					update.AddValueField("streamref", obj.Streamref);
				if (obj.IsFieldUsed("sourcekey"))
					update.AddValueField("sourcekey", obj.Sourcekey);
				if (obj.IsFieldUsed("sourceattribute"))
					update.AddValueField("sourceattribute", obj.Sourceattribute);
				if (obj.IsFieldUsed("name"))
					update.AddValueField("name", obj.Name);
				if (obj.IsFieldUsed("current_value"))
					update.AddValueField("current_value", obj.Current_value);
				if (obj.IsFieldUsed("current_time"))
					update.AddValueField("current_time", obj.Current_time);
				if (obj.IsFieldUsed("current_status"))
					update.AddValueField("current_status", obj.Current_status);
				if (obj.IsFieldUsed("scan_option"))
					update.AddValueField("scan_option", obj.Scan_option);
				if (obj.IsFieldUsed("action"))
					update.AddValueField("action", obj.Action);
				if (obj.IsFieldUsed("max_values"))
					update.AddValueField("max_values", obj.Max_values);
				if (obj.IsFieldUsed("binvalues"))
					update.AddValueField("binvalues", obj.Binvalues);
				if (obj.IsFieldUsed("bintimes"))
					update.AddValueField("bintimes", obj.Bintimes);
				if (obj.IsFieldUsed("binstatus"))
					update.AddValueField("binstatus", obj.Binstatus);
				if (obj.IsFieldUsed("counter"))
					update.AddValueField("counter", obj.Counter);
				if (obj.IsFieldUsed("num_values"))
					update.AddValueField("num_values", obj.Num_values);
				if (obj.IsFieldUsed("mean"))
					update.AddValueField("mean", obj.Mean);
				if (obj.IsFieldUsed("stdev"))
					update.AddValueField("stdev", obj.Stdev);
				if (obj.IsFieldUsed("rangehi"))
					update.AddValueField("rangehi", obj.Rangehi);
				if (obj.IsFieldUsed("rangelo"))
					update.AddValueField("rangelo", obj.Rangelo);
				if (obj.IsFieldUsed("report"))
					update.AddValueField("report", obj.Report);
				if (obj.IsFieldUsed("paramoffset"))
					update.AddValueField("paramoffset", obj.Paramoffset);

				// Rendered once for the trace and error text; the builder object itself is what
				// gets executed.
				sql = update.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));
				// Any failure is logged and rethrown as DaoGcCommonException, so the false value
				// set in the catch is never returned and a normal return is always true.
				connection.ExecuteNonQuery(update);
				retVal = true;
			}
			catch (Exception exc)
			{
				retVal = false;
				string error = string.Format(errCommonError2, exc.Message, sql);
				trc.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trc.Debug(msg => logInfoEnd2);
			return retVal;
		}

		/// <summary>
		/// Store data in db to insert object
		/// </summary>
		public bool InsertObject(DaoGcStatmon obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			trc.Debug(input => obj.ToString());
			//
			bool retVal = false;
			string sql = string.Empty;

			try
			{
				// Columns not marked as used are left out of the INSERT, so the database decides
				// their values.
				SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);

				// Unlike UpdateObject, id is added here as a plain value without the extra
				// argument.
				if (obj.IsFieldUsed("id"))
					insert.AddValueField("id", obj.Id);
				if (obj.IsFieldUsed("status_option"))
					insert.AddValueField("status_option", obj.Status_option);
				if (obj.IsFieldUsed("streamapp"))
					insert.AddValueField("streamapp", obj.Streamapp);
				if (obj.IsFieldUsed("streamref"))
					insert.AddValueField("streamref", obj.Streamref);
				if (obj.IsFieldUsed("sourcekey"))
					insert.AddValueField("sourcekey", obj.Sourcekey);
				if (obj.IsFieldUsed("sourceattribute"))
					insert.AddValueField("sourceattribute", obj.Sourceattribute);
				if (obj.IsFieldUsed("name"))
					insert.AddValueField("name", obj.Name);
				if (obj.IsFieldUsed("current_value"))
					insert.AddValueField("current_value", obj.Current_value);
				if (obj.IsFieldUsed("current_time"))
					insert.AddValueField("current_time", obj.Current_time);
				if (obj.IsFieldUsed("current_status"))
					insert.AddValueField("current_status", obj.Current_status);
				if (obj.IsFieldUsed("scan_option"))
					insert.AddValueField("scan_option", obj.Scan_option);
				if (obj.IsFieldUsed("action"))
					insert.AddValueField("action", obj.Action);
				if (obj.IsFieldUsed("max_values"))
					insert.AddValueField("max_values", obj.Max_values);
				if (obj.IsFieldUsed("binvalues"))
					insert.AddValueField("binvalues", obj.Binvalues);
				if (obj.IsFieldUsed("bintimes"))
					insert.AddValueField("bintimes", obj.Bintimes);
				if (obj.IsFieldUsed("binstatus"))
					insert.AddValueField("binstatus", obj.Binstatus);
				if (obj.IsFieldUsed("counter"))
					insert.AddValueField("counter", obj.Counter);
				if (obj.IsFieldUsed("num_values"))
					insert.AddValueField("num_values", obj.Num_values);
				if (obj.IsFieldUsed("mean"))
					insert.AddValueField("mean", obj.Mean);
				if (obj.IsFieldUsed("stdev"))
					insert.AddValueField("stdev", obj.Stdev);
				if (obj.IsFieldUsed("rangehi"))
					insert.AddValueField("rangehi", obj.Rangehi);
				if (obj.IsFieldUsed("rangelo"))
					insert.AddValueField("rangelo", obj.Rangelo);
				if (obj.IsFieldUsed("report"))
					insert.AddValueField("report", obj.Report);
				if (obj.IsFieldUsed("paramoffset"))
					insert.AddValueField("paramoffset", obj.Paramoffset);

				sql = insert.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));
				// As in UpdateObject, success returns true and every failure surfaces as an
				// exception instead of false.
				connection.ExecuteNonQuery(insert);
				retVal = true;
			}
			catch (Exception exc)
			{
				retVal = false;
				string error = string.Format(errCommonError2, exc.Message, sql);
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trc.Debug(msg => logInfoEnd2);
			return retVal;
		}

		/// <summary>
		/// Delete Data in Db 
		/// </summary>
		public bool DeleteObject(DaoGcStatmon obj)
		{
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			trc.Debug(input => obj.ToString());
			//
			bool retVal = false;
			string sql = "";

			try
			{
				// The row to delete is identified by id alone; no other field of the object
				// affects the statement.
				SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);
				delete.AddValueArgument("id", obj.Id);
				sql = delete.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(delete);
				retVal = true;
			}
			catch (Exception exc)
			{
				retVal = false;
				string error = string.Format(errCommonError2, exc.Message, sql);
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trc.Debug(msg => logInfoEnd2);
			return retVal;
		}

		/// <summary>
		/// Create a DaoGcStatmon object
		/// </summary>
		public DaoGcStatmon CreateObject()
		{
			// Returns a blank object that is neither read from nor written to the database.
			return new DaoGcStatmon();
		}

		/// <summary>
		/// Can be called once per accessor: the flag makes ReadObject use an active table and keep
		/// it for change notifications.
		/// </summary>
		public DaoGcStatmon ReadActiveObject(DaoGcStatmonPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// The flag covers both active methods, so a ReadActiveObject after a QueryActiveList
			// also throws.
			if (_registerEvents)
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");

			// Set before the query runs and not cleared when it fails, so a failed active query
			// still blocks a second one on this accessor.
			_registerEvents = true;
			// Stored so later row events are converted with the same columns left out as the
			// initial read.
			_excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// List counterpart of ReadActiveObject, sharing the same one-active-query limit.
		/// </summary>
		public IList<DaoGcStatmon> QueryActiveList(DaoGcStatmonPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents)
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");

			// Must be set before QueryList runs, since QueryList reads the flag to pick an active
			// table and to hook the events.
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;

			return QueryList(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Raised by the active table kept in _table. Modified rows are reported as Update and
		/// newly added rows as Insert; all other row states are ignored.
		/// </summary>
		void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow dataRow = e.Row;
			// The whole row is converted again, so subscribers receive a fresh object instead of a
			// diff.
			if (dataRow != null && dataRow.RowState == DataRowState.Modified)
			{
				DaoGcStatmon obj = ConvertRecordToObject(dataRow, _excludedFieldnames);

				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcStatmon>(obj, ActiveDataNotificationType.Update));
			}
			else if (dataRow != null && dataRow.RowState == DataRowState.Added)
			{
				DaoGcStatmon obj = ConvertRecordToObject(dataRow, _excludedFieldnames);

				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcStatmon>(obj, ActiveDataNotificationType.Insert));
			}
		}

		/// <summary>
		/// Reports a removed row as a Delete notification holding only its key.
		/// </summary>
		void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow dataRow = e.Row;
			// Only rows already in the Deleted state are reported; other states passed to this
			// handler are ignored.
			if (dataRow != null && dataRow.RowState == DataRowState.Deleted)
			{
				DaoGcStatmon obj = mapOriginalPrimaryKeyToDao(dataRow);
				if (DaoUpdateEvent != null)
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcStatmon>(obj, ActiveDataNotificationType.Delete));
			}
		}

		/// <summary>
		/// A deleted DataRow throws when its current values are read, so only the id is taken
		/// through the helper for original field values. The object returned has no other field
		/// filled.
		/// </summary>
		private static DaoGcStatmon mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcStatmon result = new DaoGcStatmon
			{
				Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row),
			};

			return result;
		}

		/// <summary>
		/// Callback method for Updated Data
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcStatmon>> DaoUpdateEvent;


		/// <summary>
		/// Overloads without an exclusion list pass the shared empty list, so every column is
		/// selected and converted.
		/// </summary>
		public IList<DaoGcStatmon> QueryActiveList(DaoGcStatmonPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}

		public DaoGcStatmon ReadActiveObject(DaoGcStatmonPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}

		public IList<DaoGcStatmon> QueryList(DaoGcStatmonPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}

		public DaoGcStatmon ReadObject(DaoGcStatmonPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}

		/// <summary>
		/// Does nothing unless a table was kept by an active query.
		/// </summary>
		public override void Dispose()
		{

			if (_table != null)
			{
				// Removing a newly created delegate works because delegates compare equal by
				// target and method, so these lines undo the subscriptions added in the query
				// methods.
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
				_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
				_table.Dispose();
				_table = null;
			}
		}
	}
}
