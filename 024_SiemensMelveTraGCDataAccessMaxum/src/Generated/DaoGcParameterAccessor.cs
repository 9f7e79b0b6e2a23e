/*
 * Maps rows of the "parameter" table to DaoGcParameter objects and back, building select, insert,
 * update and delete statements through the Sql*Builder classes and running them on the inherited
 * connection. Reads can be static or "active". In active mode, ReadActiveObject or QueryActiveList
 * first sets _registerEvents and stores the excluded field names. The shared read path then
 * requests an active table, keeps it in _table and subscribes to its row events. Those events are
 * turned back into DaoGcParameter objects and raised through DaoUpdateEvent until Dispose
 * unsubscribes and disposes the table.
 */
#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using System.Data;
	using System.Collections.Generic;

	using GcBL = Siemens.MelveTra.GC.BusinessLogic.Interfaces;
	using Siemens.MelveTra.GC.CommonUtilities;

	internal class DaoGcParameterAccessor : DBAccessBase, ITableAccessorEx<DaoGcParameter,DaoGcParameterPrimaryKey>
	{

		/// <summary>
		/// Logger used next to the per-call trace, so that every failure is also written as an
		/// error event before it is rethrown.
		/// </summary>
		private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();

		private const string dbTable = "parameter";

		/// <summary>
		/// Static list shared by all instances, standing for "exclude nothing". It is the default
		/// for _excludedFieldnames and the argument the single-parameter overloads pass on.
		/// </summary>
		private static List<string> emptyList = new List<string>();
		/// <summary>
		/// Exclusion list remembered by the active-query methods, so that later row events are
		/// converted with the same columns the query selected.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;
		/// <summary>
		/// Active table kept only after an active read, so that Dispose can detach the handlers and
		/// release it.
		/// </summary>
		private DataTable _table;
		/// <summary>
		/// Switches the read methods between static and active tables. Only the two active entry
		/// points set it, and nothing in this class clears it again.
		/// </summary>
		private bool _registerEvents;

		/// <summary>
		/// Returns one element per row found for the key. A row that fails conversion still yields
		/// an element, flagged through RecordIsValid and RecordIsInvalidInfo. Any failure outside a
		/// single row is logged and rethrown as DaoGcCommonException carrying the current row index
		/// and SQL.
		/// </summary>
		public IList<DaoGcParameter> QueryList(DaoGcParameterPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug((msg) => { return logInfoBeg2; });

			IList<DaoGcParameter> list = new List<DaoGcParameter>() ;
			// Declared outside the try so the outer catch can report the row index the loop had
			// reached.
			int i		   = 0;	
			string sql     = string.Empty;
			try
			{
				SqlSelectBuilder s = new SqlSelectBuilder(dbTable);
				s.AddKeyBase(identifier);

				// Explicit select fields are added only when the exclusion list is non-empty. With
				// null or an empty list the builder gets just the key.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
					if (!excludedFieldnames.Contains("appcontext")) { s.AddSelectField("appcontext"); }
					if (!excludedFieldnames.Contains("streamcontext")) { s.AddSelectField("streamcontext"); }
					if (!excludedFieldnames.Contains("parameter_id")) { s.AddSelectField("parameter_id"); }
					if (!excludedFieldnames.Contains("parameter_name")) { s.AddSelectField("parameter_name"); }
					if (!excludedFieldnames.Contains("value")) { s.AddSelectField("value"); }
					if (!excludedFieldnames.Contains("qid")) { s.AddSelectField("qid"); }
					if (!excludedFieldnames.Contains("qtype")) { s.AddSelectField("qtype"); }
				}

				sql = s.ToString();
				
				trace.Debug((msg) => { return string.Format(logInfoSql, sql); });

				DataTable table = null;
				if (!_registerEvents) {
					table = connection.CreateStaticTable(s);
				} else {
					table = connection.CreateActiveTable(s);
				}


				trace.Info((msg) => { return string.Format(logInfoCnt, table.Rows.Count.ToString()); });
				// Counts rows whose conversion failed, not valid rows. A non-zero count produces
				// one summary error after the loop.
				int recordIsValidCounter = 0;


				for (i = 0; i < table.Rows.Count; i++)
				{
					DataRow row          = table.Rows[i];
					// Pre-created so that, if conversion throws before the assignment, the catch
					// still has a blank object to mark invalid and add. The list length therefore
					// always equals the row count.
					DaoGcParameter element = new DaoGcParameter();
					try {
						element = ConvertRecordToObject(row, excludedFieldnames);
						list.Add(element);

					} catch (Exception e) {
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = 
							string.Format(errCommonErrorLoop2,
						               	  	e.Message,
						                  	i.ToString(),
						                  	sql);						
						list.Add(element);
						recordIsValidCounter++;
						trace.Warn((msg) => { return element.RecordIsInvalidInfo; });
					}
				}

				if (recordIsValidCounter > 0) {
					trace.Error((msg) => { return string.Format(
						errCommonError2,
						string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()),
						sql); } );
				}

				// Handlers are attached only after every row has been converted, so the initial
				// load raises no DaoUpdateEvent.
				if (_registerEvents) {
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					_table = table;
				}
			}
			catch (System.Exception e)
			{
				string error = string.Format(
					errCommonErrorLoop2,
					e.Message,
					i.ToString(),
					sql);
				
				trace.Error((msgRetrieveError) => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trace.Debug((msg) => { return logInfoEnd2; });
			return list;
		}


		/// <summary>
		/// Reads exactly one record for the key. A result of zero or several rows throws inside the
		/// try. That exception is caught by the handler below and wrapped again with the common
		/// error text and SQL, so callers only see DaoGcCommonException. Field selection and
		/// static/active handling match QueryList.
		/// </summary>
		public DaoGcParameter ReadObject(DaoGcParameterPrimaryKey identifier, IList<string> excludedFieldnames)
		{			
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug((msg) => { return logInfoBeg2; });

			string sql              = string.Empty;
			DaoGcParameter element    = null; 
			try
			{
				SqlSelectBuilder s = new SqlSelectBuilder(dbTable);
				s.AddKeyBase(identifier);

				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
					if (!excludedFieldnames.Contains("appcontext")) { s.AddSelectField("appcontext"); }
					if (!excludedFieldnames.Contains("streamcontext")) { s.AddSelectField("streamcontext"); }
					if (!excludedFieldnames.Contains("parameter_id")) { s.AddSelectField("parameter_id"); }
					if (!excludedFieldnames.Contains("parameter_name")) { s.AddSelectField("parameter_name"); }
					if (!excludedFieldnames.Contains("value")) { s.AddSelectField("value"); }
					if (!excludedFieldnames.Contains("qid")) { s.AddSelectField("qid"); }
					if (!excludedFieldnames.Contains("qtype")) { s.AddSelectField("qtype"); }
				}
				sql = s.ToString();

				DataTable table = null;
				if (!_registerEvents) {
					table = connection.CreateStaticTable(s);
				} else {
					table = connection.CreateActiveTable(s);
				}

				trace.Info((msg) => { return string.Format(logInfoCnt, table.Rows.Count.ToString()); });


				// Example: a key matching two rows gives Rows.Count 2, so errNoUnicRecord2 is
				// formatted with "2" and thrown. No handlers are attached in that case.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					DaoGcParameter ao = ConvertRecordToObject(row, excludedFieldnames);
					element = ao;

					if (_registerEvents) {
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
					}
				}
				else
				{
					string error = string.Format(errNoUnicRecord2,
					                                    table.Rows.Count.ToString());
					trace.Error((msgRetrieveError) => { return error; });
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (System.Exception e)
			{
				{
					string error = string.Format(
						errCommonError2,
						e.Message,
						sql);
					
					trace.Error((msgRetrieveError) => { return error; });
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, e);
				}
			}
			trace.Debug((msg) => { return logInfoEnd2; });
			return element;
		}
		

		/// <summary>
		/// Builds a DaoGcParameter from one row, reading only the columns not named in the
		/// exclusion list. A null list is replaced by the empty list, so all seven columns are
		/// read. It is used both for query results and for rows reported by the active table's
		/// change events.
		/// </summary>
		private DaoGcParameter ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug((msg) => { return logInfoBeg2; });	
			if (excludedFieldnames == null) { excludedFieldnames = emptyList; }
			
			DaoGcParameter objectToFill = null;

			try {
				objectToFill = new DaoGcParameter();

				// The three key columns and both q columns are read as integers, the name and
				// value as strings. Defaults of 0 or null are passed for the first five. The q
				// columns use the overload without a default.
				if (!excludedFieldnames.Contains("appcontext"))
					objectToFill.Appcontext = GetInt32FromDbField("appcontext", row, 0);

				if (!excludedFieldnames.Contains("streamcontext"))
					objectToFill.Streamcontext = GetInt32FromDbField("streamcontext", row, 0);

				if (!excludedFieldnames.Contains("parameter_id"))
					objectToFill.Parameter_id = GetInt32FromDbField("parameter_id", row, 0);

				if (!excludedFieldnames.Contains("parameter_name"))
					objectToFill.Parameter_name = GetStringFromDbField("parameter_name", row, null);

				if (!excludedFieldnames.Contains("value"))
					objectToFill.Value = GetStringFromDbField("value", row, null);

				if (!excludedFieldnames.Contains("qid"))
					objectToFill.Qid = GetInt32FromDbField("qid", row);

				if (!excludedFieldnames.Contains("qtype"))
					objectToFill.Qtype = GetInt32FromDbField("qtype", row);

			} catch (Exception e) {
				// No SQL is available at this level, so "n.a." fills the SQL slot of the message.
				string error = string.Format(
					errCommonError2,
					e.Message,
					"n.a.");
				trace.Error((msg) => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trace.Debug((msg) => { return logInfoEnd2; });				
			return objectToFill;
		}


		/// <summary>
		/// Writes only the columns the object reports as used. True is returned after the statement
		/// runs. Any failure is rethrown, so false never reaches the caller.
		/// </summary>
		public bool UpdateObject(DaoGcParameter obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug((msg) => { return logInfoBeg2; });
			trace.Debug((input) => { return obj.ToString(); });

			bool executedWithoutErrors = false ;
			string         sql         = string.Empty ;

			try
			{
				SqlUpdateBuilder s = new SqlUpdateBuilder(dbTable);
				// The three columns that DeleteObject also uses as its arguments are passed with
				// true, and the other four with false.
				if (obj.IsFieldUsed("appcontext")) s.AddValueField("appcontext", obj.Appcontext, true);
				if (obj.IsFieldUsed("streamcontext")) s.AddValueField("streamcontext", obj.Streamcontext, true);
				if (obj.IsFieldUsed("parameter_id")) s.AddValueField("parameter_id", obj.Parameter_id, true);
				if (obj.IsFieldUsed("parameter_name")) s.AddValueField("parameter_name", obj.Parameter_name, false);
				if (obj.IsFieldUsed("value")) s.AddValueField("value", obj.Value, false);
				if (obj.IsFieldUsed("qid")) s.AddValueField("qid", obj.Qid, false);
				if (obj.IsFieldUsed("qtype")) s.AddValueField("qtype", obj.Qtype, false);

				sql = s.ToString();

				trace.Debug((msg) => { return string.Format(logInfoSql, sql); });

				connection.ExecuteNonQuery(s);
				executedWithoutErrors = true;
			}
			catch (System.Exception e)
			{
				executedWithoutErrors = false;
				string error = string.Format(
					errCommonError2,
					e.Message,
					sql);
				
				trace.Error((msgRetrieveError) => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug((msg) => { return logInfoEnd2; });
			return executedWithoutErrors;
		}


		/// <summary>
		/// Inserts one row from the used fields of obj. Unused fields are left out of the statement
		/// entirely. Success returns true and failures throw, as in UpdateObject.
		/// </summary>
		public bool InsertObject(DaoGcParameter obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug((msg) => { return logInfoBeg2; });
			trace.Debug((input) => { return obj.ToString(); });

			bool executedWithoutErrors = false;
			string         sql         = string.Empty ;

			try
			{
				SqlInsertBuilder s = new SqlInsertBuilder(dbTable);
				 if (obj.IsFieldUsed("appcontext")) s.AddValueField("appcontext", obj.Appcontext);
				 if (obj.IsFieldUsed("streamcontext")) s.AddValueField("streamcontext", obj.Streamcontext);
				 if (obj.IsFieldUsed("parameter_id")) s.AddValueField("parameter_id", obj.Parameter_id);
				 if (obj.IsFieldUsed("parameter_name")) s.AddValueField("parameter_name", obj.Parameter_name);
				 if (obj.IsFieldUsed("value")) s.AddValueField("value", obj.Value);
				 if (obj.IsFieldUsed("qid")) s.AddValueField("qid", obj.Qid);
				 if (obj.IsFieldUsed("qtype")) s.AddValueField("qtype", obj.Qtype);

				sql = s.ToString();

				trace.Debug((msg) => { return string.Format(logInfoSql, sql); });

				connection.ExecuteNonQuery(s);
				executedWithoutErrors = true;
			}
			catch (System.Exception e)
			{
				executedWithoutErrors = false;
				string error = string.Format(
					errCommonError2,
					e.Message,
					sql);
				
				trace.Error((msgRetrieveError) => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug((msg) => { return logInfoEnd2; });
			return executedWithoutErrors;
		}


		/// <summary>
		/// Deletes by appcontext, streamcontext and parameter_id taken straight from obj. Unlike
		/// insert and update, these three are always added, whatever IsFieldUsed says.
		/// </summary>
		public bool DeleteObject(DaoGcParameter obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug((msg) => { return logInfoBeg2; });
			trace.Debug((input) => { return obj.ToString(); });

			bool executedWithoutErrors = false;
			string         sql         = "";

			try
			{
				SqlDeleteBuilder s = new SqlDeleteBuilder(dbTable);
				s.AddValueArgument("appcontext", obj.Appcontext);
				s.AddValueArgument("streamcontext", obj.Streamcontext);
				s.AddValueArgument("parameter_id", obj.Parameter_id);

				sql = s.ToString();

				trace.Debug((msg) => { return string.Format(logInfoSql, sql); });

				connection.ExecuteNonQuery(s);
				executedWithoutErrors = true;
			}
			catch (System.Exception e)
			{
				executedWithoutErrors = false;
				string error = string.Format(
					errCommonError2,
					e.Message,
					sql);
				
				trace.Error((msgRetrieveError) => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			trace.Debug((msg) => { return logInfoEnd2; });
			return executedWithoutErrors;
		}

		public DaoGcParameter CreateObject()
		{
			return new DaoGcParameter();
		}

		/// <summary>
		/// Allows one active query per accessor: a second call to either active method throws. The
		/// flag and exclusion list are set before the read, so ReadObject takes the active branch
		/// and later events use the same columns.
		/// </summary>
		public DaoGcParameter ReadActiveObject(DaoGcParameterPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents) {
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;

			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Same guard and setup as ReadActiveObject, but loads every matching row through QueryList
		/// into the watched table.
		/// </summary>
		public IList<DaoGcParameter> QueryActiveList(DaoGcParameterPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents) {
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;

			return QueryList(identifier, excludedFieldnames);
		}


		/// <summary>
		/// Raised by the active table. Modified rows are reported as Update and newly added rows as
		/// Insert. Any other row state is ignored, and nothing is raised when no subscriber is
		/// attached.
		/// </summary>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e) {
			DataRow row =  e.Row;
			if (row != null) {
				if (row.RowState == DataRowState.Modified) {
					DaoGcParameter dao = ConvertRecordToObject(row, _excludedFieldnames);
					if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GcBL.GenericEventArgs<DaoGcParameter>(dao, GcBL.ActiveDataNotificationType.Update)); }
				} else if (row.RowState == DataRowState.Added) {
					DaoGcParameter dao = ConvertRecordToObject(row, _excludedFieldnames);
					if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GcBL.GenericEventArgs<DaoGcParameter>(dao, GcBL.ActiveDataNotificationType.Insert)); }
				}
			}
		}

		/// <summary>
		/// By the time this handler runs the row is in the Deleted state. Its current values can no
		/// longer be read, so the key is rebuilt from the original version of the row.
		/// </summary>
		private void table_RowDeleted(object sender, DataRowChangeEventArgs e) {
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Deleted) {
				DaoGcParameter dao = mapOriginalPrimaryKeyToDao(row);
				if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GcBL.GenericEventArgs<DaoGcParameter>(dao, GcBL.ActiveDataNotificationType.Delete)); }
			}
		}

		/// <summary>
		/// Fills only the three key columns, so subscribers receiving a Delete notification get an
		/// object whose other fields keep their defaults.
		/// </summary>
		private static DaoGcParameter mapOriginalPrimaryKeyToDao(DataRow row) {

			DaoGcParameter value = new DaoGcParameter {
				Appcontext = DataConversionHelper.GetInt32FromOriginalDbField("appcontext", row),
				Streamcontext = DataConversionHelper.GetInt32FromOriginalDbField("streamcontext", row),
				Parameter_id = DataConversionHelper.GetInt32FromOriginalDbField("parameter_id", row),

			};
			return value;
		}
		/// <summary>
		/// Subscribe to receive change events for your active data set.
		/// The event arguments tell you what was changed: kDeleted, kChanged or kAdded.
		/// </summary>
		public event EventHandler<GcBL.GenericEventArgs<DaoGcParameter>> DaoUpdateEvent;

		/// <summary>
		/// The convenience overloads pass the shared empty list, meaning no column is excluded.
		/// </summary>
		public IList<DaoGcParameter> QueryActiveList(DaoGcParameterPrimaryKey identifier){
			return QueryActiveList(identifier, emptyList);
		}
		public DaoGcParameter ReadActiveObject(DaoGcParameterPrimaryKey identifier){
			return ReadActiveObject(identifier, emptyList);
		}
		public IList<DaoGcParameter> QueryList(DaoGcParameterPrimaryKey identifier){
			return QueryList(identifier, emptyList);
		}
		public DaoGcParameter ReadObject(DaoGcParameterPrimaryKey identifier){
			return ReadObject(identifier, emptyList);
		}



		/// <summary>
		/// Clean up resources like events.
		/// </summary>
		public override void Dispose() {
			// A new delegate for the same instance method compares equal to the one added, so
			// these lines remove the handlers attached during the active read. Nulling _table
			// makes a second Dispose do nothing.
			if (_table != null) {
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
				_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
				_table.Dispose();
				_table = null;
			}
		}

	}
}



#pragma warning restore 1591
