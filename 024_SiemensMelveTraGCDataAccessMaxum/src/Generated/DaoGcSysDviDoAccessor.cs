using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Data access component for table 'sys_dvi_do'
    /// </summary>
    internal class DaoGcSysDviDoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDviDo, DaoGcSysDviDoPrimaryKey>, IActiveTableAccessor<DaoGcSysDviDo, DaoGcSysDviDoPrimaryKey>
    {
		/// <summary>
		/// The datatable that stores the data.
		/// </summary>
		private System.Data.DataTable _table;

        /// <summary>
        /// used to decide whether we are going to register to the database events
        /// </summary>
        private bool _registerEvents = false;

        /// <summary>
        /// Empty list of excluded fieldnames.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Logging instance.
        /// </summary>
        private Logging log = Logging.GetInstance();

        /// <summary>
        /// this excluded fields configuration must match with the one for the counterpart insert/update/delete method
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// This member describes the table in the database.
        /// </summary>
        private const string dbTable = "sys_dvi_do";

		#region Query lists of objects

		/// <summary>
		/// This method reads a list of objects from the database.
		/// </summary>
		/// <param name="identifier">List of key values to identify the object rows in the database</param>
		/// <param name="excludedFieldnames">List of fieldnames to exclude from query</param>
		/// <returns>List of DaoGcSysDviDo objects</returns>
		public IList<DaoGcSysDviDo> QueryList(DaoGcSysDviDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Every call writes begin and end trace lines around its work; the end line is reached
			// only on success, because each failure path throws.
			CS3Trace tr = this.CS3Trace();

            tr.Debug((msg) => logInfoBeg2);

            // Define Default for return.
            IList<DaoGcSysDviDo> list = new List<DaoGcSysDviDo>();

            // Count nubmer of records in list.
            int iRecords = 0;

            string sql = string.Empty;

            try
			{

                // Generate SQL command.
                SqlSelectBuilder sqlStatement = new SqlSelectBuilder(dbTable);

                // Add key values.
                sqlStatement.AddKeyBase(identifier);

                // A null or empty list adds no select fields, which leaves the column list to
                // SqlSelectBuilder's default. Otherwise each column is named unless it is
                // excluded. This list must match the one passed to ConvertRecordToObject, or that
                // method reads columns that were never selected.
                if( excludedFieldnames != null && excludedFieldnames.Count > 0 )
                {
                    // Add selected fields from table.
				        if( !excludedFieldnames.Contains("hrdwr_id") )
                sqlStatement.AddSelectField("hrdwr_id");
if( !excludedFieldnames.Contains("adhref") )
                sqlStatement.AddSelectField("adhref");
if( !excludedFieldnames.Contains("status") )
                sqlStatement.AddSelectField("status");
if( !excludedFieldnames.Contains("exclusive") )
                sqlStatement.AddSelectField("exclusive");
if( !excludedFieldnames.Contains("type") )
                sqlStatement.AddSelectField("type");
if( !excludedFieldnames.Contains("chanformat") )
                sqlStatement.AddSelectField("chanformat");
if( !excludedFieldnames.Contains("timestamp") )
                sqlStatement.AddSelectField("timestamp");
if( !excludedFieldnames.Contains("value") )
                sqlStatement.AddSelectField("value");
if( !excludedFieldnames.Contains("pulse_duration") )
                sqlStatement.AddSelectField("pulse_duration");
if( !excludedFieldnames.Contains("pulse_polarity_neg") )
                sqlStatement.AddSelectField("pulse_polarity_neg");
if( !excludedFieldnames.Contains("dotimerref") )
                sqlStatement.AddSelectField("dotimerref");
if( !excludedFieldnames.Contains("scanrate") )
                sqlStatement.AddSelectField("scanrate");
if( !excludedFieldnames.Contains("dvi_id") )
                sqlStatement.AddSelectField("dvi_id");
                }

                // The SQL text is kept so that both the per-row warnings and the outer catch can
                // report it.
                sql = sqlStatement.ToString();

                tr.Debug((msg) => string.Format(logInfoSql, sql));

                // Used to count invalid records
                DataTable selectTable = null;

                int recordIsValidCounter = 0;

                // The flag is set only by QueryActiveList and ReadActiveObject, and it is never
                // cleared. After one active query, this plain form also builds an active table.
                if (!_registerEvents)
                {
                    selectTable = connection.CreateStaticTable(sqlStatement);
                }
                else
                {
                    selectTable = connection.CreateActiveTable(sqlStatement);
                }

                tr.Info((msg) => String.Format(logInfoCnt, selectTable.Rows.Count.ToString()));

                // Create list of objects.
                for (iRecords = 0; iRecords < selectTable.Rows.Count; iRecords++)
				{

                    // iRecords is a field of the method rather than a loop local, so the outer
                    // catch can report the row index at which it failed.
                    DataRow row = selectTable.Rows[iRecords];

                    // The element is created before the try so that the catch still has an object
                    // to flag and add. If the conversion throws, the assignment below never
                    // happens, so the list gets an empty object in place of that row.
                    DaoGcSysDviDo element = new DaoGcSysDviDo();

                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);

                        list.Add(element);
			        }
                    catch (Exception e)
                    {
                        element.RecordIsValid = false;
                        // Each row that fails to convert stays in the result as one entry. The
                        // list therefore always has one entry per selected row, and callers must
                        // check RecordIsValid.
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, e.Message, iRecords.ToString(), sql);

                        list.Add(element);

                        // Inc number of invalid records
                        recordIsValidCounter++;

                        tr.Warn((msg) => element.RecordIsInvalidInfo);
                    }
				}

                // Invalid rows never make the method throw; they raise a single summary error here
                // after the loop.
                if (recordIsValidCounter > 0)
                {
                    tr.Error((msg) => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // The handlers go on only after every row has been converted, and only in active
                // mode. _table keeps the reference so that Dispose can remove the same handlers
                // later.
                if (_registerEvents)
                {
                    // remember to set the accessor in EventMode as soon as the first query is done...
                    selectTable.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    selectTable.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                    _table = selectTable;
                }
			}
			catch( Exception e )
			{
                // iRecords is 0 if the failure came before the loop, and the failing row's index
                // if it came inside the loop.
                string error = String.Format(errCommonErrorLoop2, e.Message, iRecords.ToString(), sql);

                tr.Error((msgRetrieveError) => error);

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

			tr.Debug((msg) => logInfoEnd2);

			return list;
		}

		#endregion

		#region Read single object

		/// <summary>
		/// This method reads an individual object from the database.
		/// </summary>
		/// <param name="identifier">Object identifier</param>
		/// <param name="excludedFieldnames">List of fieldnames to excluded from query</param>
		/// <returns>Object of type DaoGcSysDviDo, null if not set</returns>
		public DaoGcSysDviDo ReadObject(DaoGcSysDviDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace tr = this.CS3Trace();

            tr.Debug((msg) => logInfoBeg2);

			// Define Default for return.
			string sql = string.Empty;
			// The method stays null only if it throws, so callers never receive null from it.
			DaoGcSysDviDo retValue = null;

			try
			{
                // Generate SQL command.
				SqlSelectBuilder sqlStatement = new SqlSelectBuilder(dbTable);

                // Add key values.
                sqlStatement.AddKeyBase(identifier);

                if( excludedFieldnames != null && excludedFieldnames.Count > 0 )
                {
                    // Add selected fields from table.
				        if( !excludedFieldnames.Contains("hrdwr_id") )
                sqlStatement.AddSelectField("hrdwr_id");
if( !excludedFieldnames.Contains("adhref") )
                sqlStatement.AddSelectField("adhref");
if( !excludedFieldnames.Contains("status") )
                sqlStatement.AddSelectField("status");
if( !excludedFieldnames.Contains("exclusive") )
                sqlStatement.AddSelectField("exclusive");
if( !excludedFieldnames.Contains("type") )
                sqlStatement.AddSelectField("type");
if( !excludedFieldnames.Contains("chanformat") )
                sqlStatement.AddSelectField("chanformat");
if( !excludedFieldnames.Contains("timestamp") )
                sqlStatement.AddSelectField("timestamp");
if( !excludedFieldnames.Contains("value") )
                sqlStatement.AddSelectField("value");
if( !excludedFieldnames.Contains("pulse_duration") )
                sqlStatement.AddSelectField("pulse_duration");
if( !excludedFieldnames.Contains("pulse_polarity_neg") )
                sqlStatement.AddSelectField("pulse_polarity_neg");
if( !excludedFieldnames.Contains("dotimerref") )
                sqlStatement.AddSelectField("dotimerref");
if( !excludedFieldnames.Contains("scanrate") )
                sqlStatement.AddSelectField("scanrate");
if( !excludedFieldnames.Contains("dvi_id") )
                sqlStatement.AddSelectField("dvi_id");
                }

                sql = sqlStatement.ToString();

                DataTable table = null;

                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlStatement);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlStatement);
                }

                // Exactly one row is accepted. Zero rows or several rows both end in the error
                // below.
                tr.Info((msg) => String.Format(logInfoCnt, table.Rows.Count));

                // Read one object from database.
                if (table.Rows.Count == 1)
				{
					// Get values.
					DataRow row = table.Rows[0];
                    DaoGcSysDviDo myRetValue = ConvertRecordToObject(row, excludedFieldnames);

					retValue = myRetValue;

                    // In active mode, the handlers and _table are set only when exactly one row
                    // was found. On any other count the accessor stays flagged active with no
                    // watched table.
                    if (_registerEvents)
                    {
                        // remember to set the accessor in EventMode in case the data was obtained in the previous query (QueryList() or ReadObject())
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                        _table = table;
                    }
				}
                else
				{
                    // This exception is thrown inside the try, so the catch below logs it a second
                    // time and wraps it again.
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());

                    tr.Error((msgRetrieveError) => error);

                    log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error);
				}
			}
			catch( Exception e )
			{
			    string error = String.Format(errCommonError2, e.Message, sql);

                tr.Error((msgRetrieveError) => error);

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            tr.Debug((msg) => logInfoEnd2);

			return retValue;
		}

		#endregion

		#region Convert record to object

		/// <summary>
		/// This method converts a record to an object.
		/// </summary>
		/// <param name="row">Record on the database</param>
		/// <param name="excludedFieldnames">List of fieldnames to excluded from query</param>
		/// <returns>DaoGcSysDviDo</returns>
		private DaoGcSysDviDo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace tr = this.CS3Trace();

            tr.Debug((msg) => logInfoBeg2);

			// A null list means no field is excluded, so every column is read from the row.
			if (excludedFieldnames == null)
				excludedFieldnames = emptyList;

			// Get values.
			DaoGcSysDviDo retValue = null; try {
				retValue = new DaoGcSysDviDo();

                if( !excludedFieldnames.Contains("hrdwr_id") )
                    retValue.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
if( !excludedFieldnames.Contains("adhref") )
                    retValue.Adhref = GetInt32FromDbField("adhref", row);
if( !excludedFieldnames.Contains("status") )
                    retValue.Status = GetInt32FromDbField("status", row);
if( !excludedFieldnames.Contains("exclusive") )
                    retValue.Exclusive = GetBooleanFromDbField("exclusive", row);
if( !excludedFieldnames.Contains("type") )
                    retValue.Type = GetInt32FromDbField("type", row);
if( !excludedFieldnames.Contains("chanformat") )
                    retValue.Chanformat = GetInt32FromDbField("chanformat", row);
if( !excludedFieldnames.Contains("timestamp") )
                    retValue.Timestamp = GetDateTimeFromDbField("timestamp", row);
if( !excludedFieldnames.Contains("value") )
                    retValue.Value = GetBooleanFromDbField("value", row);
if( !excludedFieldnames.Contains("pulse_duration") )
                    retValue.Pulse_duration = GetInt32FromDbField("pulse_duration", row);
if( !excludedFieldnames.Contains("pulse_polarity_neg") )
                    retValue.Pulse_polarity_neg = GetInt32FromDbField("pulse_polarity_neg", row);
if( !excludedFieldnames.Contains("dotimerref") )
                    retValue.Dotimerref = GetInt32FromDbField("dotimerref", row);
if( !excludedFieldnames.Contains("scanrate") )
                    retValue.Scanrate = GetInt32FromDbField("scanrate", row);
if( !excludedFieldnames.Contains("dvi_id") )
                    retValue.Dvi_id = GetInt32FromDbField("dvi_id", row);
}
			catch( Exception e ) {
				// No SQL is built here, so "n.a." stands in the slot where the other methods put
				// the statement.
				string error = String.Format(errCommonError2, e.Message, "n.a.");

                tr.Error((msg) => error);

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            tr.Debug((msg) => logInfoEnd2);
			return retValue;
		}

		#endregion

		#region Update one object in database

		/// <summary>
		/// This method updates an object in the database.
		/// </summary>
		/// <param name="obj">Object which will be updated in the database.</param>
		/// <returns>True if the update was successful otherwise a exception will be raised.</returns>
		public bool UpdateObject(DaoGcSysDviDo obj)
        {
            CS3Trace tr = this.CS3Trace();
            tr.Debug((msg) => logInfoBeg2);
            tr.Debug((input) => obj.ToString());

            // Define Default for return.
            bool retValue = false;

            // Define Default for sql in case of exception.
			string sql = string.Empty;

            try
			{
				// Init
				SqlUpdateBuilder sqlStatement = new SqlUpdateBuilder(dbTable);

				// Values
				if( obj.IsFieldUsed("hrdwr_id") )
                sqlStatement.AddValueField("hrdwr_id", obj.Hrdwr_id ,true);
if( obj.IsFieldUsed("adhref") )
                sqlStatement.AddValueField("adhref", obj.Adhref, false);
if( obj.IsFieldUsed("status") )
                sqlStatement.AddValueField("status", obj.Status, false);
if( obj.IsFieldUsed("exclusive") )
                sqlStatement.AddValueField("exclusive", obj.Exclusive, false);
if( obj.IsFieldUsed("type") )
                sqlStatement.AddValueField("type", obj.Type, false);
if( obj.IsFieldUsed("chanformat") )
                sqlStatement.AddValueField("chanformat", obj.Chanformat, false);
if( obj.IsFieldUsed("timestamp") )
                sqlStatement.AddValueField("timestamp", obj.Timestamp, false);
if( obj.IsFieldUsed("value") )
                sqlStatement.AddValueField("value", obj.Value, false);
if( obj.IsFieldUsed("pulse_duration") )
                sqlStatement.AddValueField("pulse_duration", obj.Pulse_duration, false);
if( obj.IsFieldUsed("pulse_polarity_neg") )
                sqlStatement.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg, false);
if( obj.IsFieldUsed("dotimerref") )
                sqlStatement.AddValueField("dotimerref", obj.Dotimerref, false);
if( obj.IsFieldUsed("scanrate") )
                sqlStatement.AddValueField("scanrate", obj.Scanrate, false);
if( obj.IsFieldUsed("dvi_id") )
                sqlStatement.AddValueField("dvi_id", obj.Dvi_id, false);

				sql = sqlStatement.ToString();

                tr.Debug((msg) => string.Format(logInfoSql, sql));

                // Success here means only that the statement ran without an exception. The number
                // of affected rows is not checked.
                connection.ExecuteNonQuery(sqlStatement);

                // Set return code.
				retValue = true;
			}
			catch( Exception e )
			{
                retValue = false;

                string error = String.Format(errCommonError2, e.Message, sql);

                tr.Error((msgRetrieveError) => error);

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            tr.Debug((msg) => logInfoEnd2);

            // This line is reached only after ExecuteNonQuery succeeds, so the result is always
            // true. Every failure leaves by the exception in the catch.
            return retValue;
		}

		#endregion

		#region Insert one new object into database

		/// <summary>
		/// This method inserts a new object into the database
		/// </summary>
		/// <param name="obj">Object which will be inserted in the database.</param>
		/// <returns>True if the insert was successful otherwise a exception will be raised.</returns>
		public bool InsertObject(DaoGcSysDviDo obj)
        {
            CS3Trace tr = this.CS3Trace();
            tr.Debug((msg) => logInfoBeg2);
            tr.Debug((input) => obj.ToString());

            // Define Default for return.
            bool retValue = false;

            // Define Default for sql in case of exception.
			string sql = string.Empty;

            try
			{
				// Init
				SqlInsertBuilder sqlStatement = new SqlInsertBuilder(dbTable);

				// Values
				if( obj.IsFieldUsed("hrdwr_id") )
                sqlStatement.AddValueField("hrdwr_id", obj.Hrdwr_id);
if( obj.IsFieldUsed("adhref") )
                sqlStatement.AddValueField("adhref", obj.Adhref);
if( obj.IsFieldUsed("status") )
                sqlStatement.AddValueField("status", obj.Status);
if( obj.IsFieldUsed("exclusive") )
                sqlStatement.AddValueField("exclusive", obj.Exclusive);
if( obj.IsFieldUsed("type") )
                sqlStatement.AddValueField("type", obj.Type);
if( obj.IsFieldUsed("chanformat") )
                sqlStatement.AddValueField("chanformat", obj.Chanformat);
if( obj.IsFieldUsed("timestamp") )
                sqlStatement.AddValueField("timestamp", obj.Timestamp);
if( obj.IsFieldUsed("value") )
                sqlStatement.AddValueField("value", obj.Value);
if( obj.IsFieldUsed("pulse_duration") )
                sqlStatement.AddValueField("pulse_duration", obj.Pulse_duration);
if( obj.IsFieldUsed("pulse_polarity_neg") )
                sqlStatement.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg);
if( obj.IsFieldUsed("dotimerref") )
                sqlStatement.AddValueField("dotimerref", obj.Dotimerref);
if( obj.IsFieldUsed("scanrate") )
                sqlStatement.AddValueField("scanrate", obj.Scanrate);
if( obj.IsFieldUsed("dvi_id") )
                sqlStatement.AddValueField("dvi_id", obj.Dvi_id);

				sql = sqlStatement.ToString();

                tr.Debug((msg) => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlStatement);

                // Set return code.
				retValue = true;
			}
			catch( Exception e )
			{
                retValue = false;

                string error = String.Format(errCommonError2, e.Message, sql);

                tr.Error((msgRetrieveError) => error);

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            tr.Debug((msg) => logInfoEnd2);

            // This line is reached only after success, so the result is always true.
            return retValue;
		}

		#endregion

		#region Delete one object in database

		/// <summary>
		/// This method deletes a object in the database.
		/// </summary>
		/// <param name="obj">Object which will be deleted in the database.</param>
		/// <returns>True if the deletion was successful otherwise a exception will be raised.</returns>
		public bool DeleteObject(DaoGcSysDviDo obj)
        {
            CS3Trace tr = this.CS3Trace();
            tr.Debug((msg) => logInfoBeg2);
            tr.Debug((input) => obj.ToString());

            // Define Default for return.
            bool retValue = false;

            // Define Default for sql in case of exception.
			string sql = "";

            try
			{
				// Init
				SqlDeleteBuilder sqlStatement = new SqlDeleteBuilder(dbTable);

				// Condition.
                sqlStatement.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

				sql = sqlStatement.ToString();

                tr.Debug((msg) => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlStatement);

                retValue = true;
			}
			catch( Exception e )
			{
                retValue = false;

                string error = String.Format(errCommonError2, e.Message, sql);

                tr.Error((msgRetrieveError) => error);

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            tr.Debug((msg) => logInfoEnd2);

            return retValue;
		}

		#endregion

		/// <summary>
		/// Create a object of type DaoGcSysDviDo
		/// </summary>
		/// <returns>Created DaoGcSysDviDo object</returns>
		public DaoGcSysDviDo CreateObject()
		{
			return new DaoGcSysDviDo();
		}
		/// <summary>
        /// event based version of read operation.
        /// </summary>
        public DaoGcSysDviDo ReadActiveObject(DaoGcSysDviDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // An accessor runs at most one active query in its lifetime, because _registerEvents
            // is never reset.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag is set before the query runs and stays set even if the query throws, so a
            // failed active read still blocks any later active query on this accessor.
            _registerEvents = true;
            // The exclusions are kept so that later row events convert the same columns that were
            // selected. A null list is handled by ConvertRecordToObject, which treats it as empty.
            _excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
		/// event based version of Query list operation.
		/// </summary>
		/// <param name="identifier">List of selected parameters</param>
		/// <returns>List of DaoGcSysDviDo objects</returns>
        public IList<DaoGcSysDviDo> QueryActiveList(DaoGcSysDviDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // This check is shared with ReadActiveObject: either active call locks out the other.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// reacts on changes of a dataset.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow selectedRow = e.Row;
            // A Modified row is reported as Modified and an Added row as Inserted. Every other row
            // state is ignored here; deletions go through table_RowDeleted.
            if ((selectedRow != null) && (selectedRow.RowState == DataRowState.Modified))
            {
                // The row is converted even when nothing is subscribed. A failed conversion throws
                // DaoGcCommonException out of the DataTable event, into the code that changed the
                // row.
                DaoGcSysDviDo modifiedData = ConvertRecordToObject(selectedRow, _excludedFieldnames);

                if (DaoUpdateEvent != null)
                {
                    // first remark: since all DBMS have event loops where DML operations to the same 
                    // rows are being accumulated in some sort of queue, we know for sure that the bus subscribers 
                    // when receiving the events will be operating on the same rows modified rather 
                    // than some in between states that would cause desyncs.

                    // second remark: notice that due to the accumulation of events in db queue please be aware that:
                    // 1) this business unit event wont be happening right away, 
                    // 2) there could be some notable delay between DML being detected and business event being notified unavoidable (no big deal since it is a guaranteed mechanism).
                    
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviDo>(modifiedData, ActiveDataNotificationType.Update));
                }
            }
            else if ((selectedRow != null) && (selectedRow.RowState == DataRowState.Added))
            {
                DaoGcSysDviDo addedData = ConvertRecordToObject(selectedRow, _excludedFieldnames);

                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviDo>(addedData, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// reacts on deletions of a dataset.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow selectedRow = e.Row;
            // RowDeleted can also fire for rows in other states, so only rows that are actually
            // Deleted are reported.
            if ((selectedRow != null) && (selectedRow.RowState == DataRowState.Deleted))
            {
                // remember that an exception will be thrown if trying to access the current data stored in a deleted record.
                DaoGcSysDviDo recordKeyAndForeignKeys = mapOriginalPrimaryKeyToDao(selectedRow);

                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviDo>(recordKeyAndForeignKeys, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Only hrdwr_id is taken from the row's original values. Every other property of the
        /// returned object keeps its default.
        /// </summary>
        private static DaoGcSysDviDo mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcSysDviDo mappingTargetData = new DaoGcSysDviDo()
            {
                Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
                };

            return mappingTargetData;
        }

        /// <summary>
        /// conforms to the event delegate signature.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysDviDo>> DaoUpdateEvent;

        /// <summary>
        /// the simpler query active list
        /// </summary>
        public IList<DaoGcSysDviDo> QueryActiveList(DaoGcSysDviDoPrimaryKey identifier)
        {
           // emptyList excludes nothing, so every column is selected and later converted.
           return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// simpler version of ReadActiveObject.
        /// </summary>
        public DaoGcSysDviDo ReadActiveObject(DaoGcSysDviDoPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSysDviDo> QueryList(DaoGcSysDviDoPrimaryKey identifier)
        {
           return QueryList(identifier, emptyList) ;
        }

        public DaoGcSysDviDo ReadObject(DaoGcSysDviDoPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        #region Dispose

        public override void Dispose()
        {
            // A null _table means that no active query attached handlers, or that Dispose has
            // already run.
            if (_table != null)
            {
                // unsubscribe from the events
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                // A newly built delegate still removes the handler added earlier, because
                // delegates compare equal when they have the same target and method.
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // dispose the table stored inside.
                _table.Dispose();
                // Clearing the field makes a second Dispose do nothing.
                _table = null;
            }
        }

        #endregion
    }
}
