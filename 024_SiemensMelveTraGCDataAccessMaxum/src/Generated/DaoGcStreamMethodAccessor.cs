using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Data;
using System.Data.OleDb;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor Class for database table
    /// <li> - stream_method </li>
    /// <p>
    /// <h3>Description of the table to access in the data base</h3><br>
    /// <h3>Stream method combination table</h3>
    /// This table associates the methods defined in the METHOD table to a logging stream.<br>
    /// </p>
    /// </summary>
    /// <remarks>
    /// <table width="100%" border=2>
    /// <tr>
    /// <th>Field Name</th><th>Domain Name</th><th>Data Type</th><th>Allow Nulls</th><th>Primary Key</th><th>Remarks</th>
    /// </tr>
    /// <tr>
    /// <td>application_id</td><td>ApplicationID</td><td>INTEGER</td><td></td><td>X</td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>stream_id</td><td>StreamID</td><td>INTEGER</td><td></td><td>X</td><td>Streamid</td>
    /// </tr>
    /// <tr>
    /// <td>method_id</td><td>MethodID</td><td>INTEGER</td><td></td><td>X</td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>enable</td><td>LOGICAL</td><td>LOGICAL</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>automvr</td><td>LOGICAL</td><td>LOGICAL</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>autolog</td><td>LOGICAL</td><td>LOGICAL</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>mvrpgm</td><td>INTEGER</td><td>INTEGER</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>status</td><td>STRING</td><td>STRING</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>autotrt</td><td>LOGICAL</td><td>LOGICAL</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>lognow</td><td>LOGICAL</td><td>LOGICAL</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>mvrnow</td><td>INTEGER</td><td>INTEGER</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>trtnow</td><td>LOGICAL</td><td>LOGICAL</td><td></td><td></td><td> </td>
    /// </tr>
    /// <tr>
    /// <td>hostref</td><td>ReferenceToHost</td><td>INTEGER</td><td></td><td></td><td> </td>
    /// </tr>
    /// </table>
    /// </remarks>
    internal class DaoGcStreamMethodAccessor : DBAccessBase, ITableAccessorEx<DaoGcStreamMethod,DaoGcStreamMethodPrimaryKey>
    {
        private Logging log = Logging.GetInstance();
        private const string dbTable = "stream_method";
        /// <summary>
        /// Starts as the shared static empty list, so no field is excluded until an active query
        /// stores its own list.
        /// </summary>
        private IList<String> _excludedFieldnames = emptyList;
        private DataTable _table;
        private bool _registerEvents;

        /// <summary>
        /// Static list used for default initialization empty list for arguments
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Creates a select statement for all records
        /// </summary>
        /// <param name="identifier">Restriction on a primary key</param>
        /// <param name="excludedFieldnames">List of fields not be included (optional)</param>
        /// <returns>List of all records</returns>
        public IList<DaoGcStreamMethod> QueryList(DaoGcStreamMethodPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => logInfoBeg2);

            // create empty result list
            IList<DaoGcStreamMethod> resultList = new List<DaoGcStreamMethod>();
            // Declared outside the try so the outer catch can report the row index reached; it is
            // 0 when the failure happens before the loop.
            int counter = 0;
            // Kept outside the try so error messages include the statement; it is still empty if
            // building the statement failed.
            string sql = string.Empty;

            try
            {
                DataTable table = null;

                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(dbTable);

                // Build a sql string
                sqlSelectBuilder.AddKeyBase(identifier);

                // exclude fields of list
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                   // Fields are added one by one only when an exclusion list is given; with a null
                   // or empty list no select field is added and the builder's default column list
                   // applies. Names are matched with Contains, so for a List<string> they must
                   // equal these column names exactly, including case.
                   if (!excludedFieldnames.Contains("application_id")) sqlSelectBuilder.AddSelectField("application_id");
                   if (!excludedFieldnames.Contains("stream_id")) sqlSelectBuilder.AddSelectField("stream_id");
                   if (!excludedFieldnames.Contains("method_id")) sqlSelectBuilder.AddSelectField("method_id");
                   if (!excludedFieldnames.Contains("enable")) sqlSelectBuilder.AddSelectField("enable");
                   if (!excludedFieldnames.Contains("automvr")) sqlSelectBuilder.AddSelectField("automvr");
                   if (!excludedFieldnames.Contains("autolog")) sqlSelectBuilder.AddSelectField("autolog");
                   if (!excludedFieldnames.Contains("mvrpgm")) sqlSelectBuilder.AddSelectField("mvrpgm");
                   if (!excludedFieldnames.Contains("status")) sqlSelectBuilder.AddSelectField("status");
                   if (!excludedFieldnames.Contains("autotrt")) sqlSelectBuilder.AddSelectField("autotrt");
                   if (!excludedFieldnames.Contains("lognow")) sqlSelectBuilder.AddSelectField("lognow");
                   if (!excludedFieldnames.Contains("mvrnow")) sqlSelectBuilder.AddSelectField("mvrnow");
                   if (!excludedFieldnames.Contains("trtnow")) sqlSelectBuilder.AddSelectField("trtnow");
                   if (!excludedFieldnames.Contains("hostref")) sqlSelectBuilder.AddSelectField("hostref");
                }
                
                // Save the sql string
                sql = sqlSelectBuilder.ToString();
                trace.Debug((msg) => string.Format(logInfoSql, sql));

                // After an active query has been started, the table is created live so later
                // changes raise RowChanged and RowDeleted; otherwise a static snapshot is read.
                // The handlers are attached only after the whole initial result is built, and the
                // table is kept in _table so Dispose can detach them.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelectBuilder);
                }
                trace.Info((msg) => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // check each element for conversion validity
                int recordIsValidCounter = 0;
                counter = 0;
                // Get everything
                for (; counter < table.Rows.Count; counter++)
                {
                  DataRow row = table.Rows[counter];
                  // The element is created before the try so that, when conversion throws, a
                  // default object flagged invalid still takes this row's place; the result list
                  // therefore always holds exactly one entry per row, in row order.
                  DaoGcStreamMethod element = new DaoGcStreamMethod();
                  try
                  {
                      element = ConvertRecordToObject(row, excludedFieldnames);
                      resultList.Add(element);
                  }
                  catch (Exception exp)
                  {
                      // mark this invalid record into the list
                      element.RecordIsValid = false;
                      element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, exp.Message, counter.ToString(), sql);
                      resultList.Add(element);
                      // Counts the rows that failed conversion. A count above zero is logged once
                      // after the loop but does not throw, so callers must check RecordIsValid on
                      // each element.
                      recordIsValidCounter++;
                      trace.Warn((msg) => element.RecordIsInvalidInfo);

                      continue;
                  }
                }
                if (recordIsValidCounter > 0)
                {
                    trace.Error((msg) => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // register events 
                if (_registerEvents)
                {
                    // Register on the on changed events
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    // Register on the on changed events
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    // save the table
                    _table = table;
                }
            }
            catch (Exception exp)
            {
                // Per-row conversion errors are handled inside the loop, so this catch sees
                // failures in building the statement, reading the table or registering events.
                string error = string.Format(errCommonErrorLoop2, exp.Message, counter.ToString(), sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            trace.Debug((msg) => logInfoEnd2);
            return resultList;
        }

        /// <summary>
        /// Creates a select statement for one record
        /// </summary>
        /// <param name="identifier">Key for selection</param>
        /// <param name="excludedFieldnames">List of fields not be included (optional)</param>
        /// <returns>A concrete object of this type</returns>
        public DaoGcStreamMethod ReadObject(DaoGcStreamMethodPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => logInfoBeg2);

            string sql = string.Empty;
            DaoGcStreamMethod resultElement = null;

            try
            {
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(dbTable);

                // Find with this primary key only
                sqlSelectBuilder.AddKeyBase(identifier);

                // exclude fields of list
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                  // The same list goes to ConvertRecordToObject, which skips exactly these
                  // columns, so the selected and the read columns stay in step.
                  if (!excludedFieldnames.Contains("application_id")) sqlSelectBuilder.AddSelectField("application_id");
                  if (!excludedFieldnames.Contains("stream_id")) sqlSelectBuilder.AddSelectField("stream_id");
                  if (!excludedFieldnames.Contains("method_id")) sqlSelectBuilder.AddSelectField("method_id");
                  if (!excludedFieldnames.Contains("enable")) sqlSelectBuilder.AddSelectField("enable");
                  if (!excludedFieldnames.Contains("automvr")) sqlSelectBuilder.AddSelectField("automvr");
                  if (!excludedFieldnames.Contains("autolog")) sqlSelectBuilder.AddSelectField("autolog");
                  if (!excludedFieldnames.Contains("mvrpgm")) sqlSelectBuilder.AddSelectField("mvrpgm");
                  if (!excludedFieldnames.Contains("status")) sqlSelectBuilder.AddSelectField("status");
                  if (!excludedFieldnames.Contains("autotrt")) sqlSelectBuilder.AddSelectField("autotrt");
                  if (!excludedFieldnames.Contains("lognow")) sqlSelectBuilder.AddSelectField("lognow");
                  if (!excludedFieldnames.Contains("mvrnow")) sqlSelectBuilder.AddSelectField("mvrnow");
                  if (!excludedFieldnames.Contains("trtnow")) sqlSelectBuilder.AddSelectField("trtnow");
                  if (!excludedFieldnames.Contains("hostref")) sqlSelectBuilder.AddSelectField("hostref");
                }

                sql = sqlSelectBuilder.ToString();

                DataTable table = null;

                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelectBuilder);
                }
                trace.Info((msg) => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row must match, and only then are events attached. Zero or several
                // rows throw, and the catch below wraps that exception once more, so the row-count
                // message becomes the InnerException of what the caller receives.
                if (table.Rows.Count == 1)
                {
                    // there has to be one element only
                    DataRow row = table.Rows[0];
                    // convert the data row to an object
                    resultElement = ConvertRecordToObject(row, excludedFieldnames);

                    // register events 
                    if (_registerEvents)
                    {
                        // Register on the on changed events
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        // Register on the on changed events
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        // save the table
                        _table = table;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error((msgRetrieveError) => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }

            }
            catch (Exception exp)
            {
                string error = string.Format(errCommonError2, exp.Message, sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            trace.Debug((msg) => logInfoEnd2);
            return resultElement;
        }

        /// <summary>
        /// Readonly method to transfer datarow to container element
        /// </summary>
        /// <param name="row">Record from database being converted into instance</param>
        /// <returns>A new instance with the datarow data filled in</returns>
        private DaoGcStreamMethod ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => logInfoBeg2);

            // A null list means nothing is excluded. The shared static emptyList is used instead,
            // and it must never be modified, because every accessor instance refers to it.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcStreamMethod resultElement = null;
            try
            {
                resultElement = new DaoGcStreamMethod();
                // Excluded fields are not assigned and keep the values a new DaoGcStreamMethod
                // starts with. Any read failure is rethrown as DaoGcCommonException, which
                // QueryList catches per row.
                if (!excludedFieldnames.Contains("application_id")) resultElement.Application_id = GetInt32FromDbField("application_id", row, 0);
                if (!excludedFieldnames.Contains("stream_id")) resultElement.Stream_id = GetInt32FromDbField("stream_id", row, 0);
                if (!excludedFieldnames.Contains("method_id")) resultElement.Method_id = GetInt32FromDbField("method_id", row, 0);
                if (!excludedFieldnames.Contains("enable")) resultElement.Enable = GetBooleanFromDbField("enable", row);
                if (!excludedFieldnames.Contains("automvr")) resultElement.Automvr = GetBooleanFromDbField("automvr", row);
                if (!excludedFieldnames.Contains("autolog")) resultElement.Autolog = GetBooleanFromDbField("autolog", row);
                if (!excludedFieldnames.Contains("mvrpgm")) resultElement.Mvrpgm = GetInt32FromDbField("mvrpgm", row);
                if (!excludedFieldnames.Contains("status")) resultElement.Status = GetStringFromDbField("status", row, null);
                if (!excludedFieldnames.Contains("autotrt")) resultElement.Autotrt = GetBooleanFromDbField("autotrt", row);
                if (!excludedFieldnames.Contains("lognow")) resultElement.Lognow = GetBooleanFromDbField("lognow", row);
                if (!excludedFieldnames.Contains("mvrnow")) resultElement.Mvrnow = GetInt32FromDbField("mvrnow", row);
                if (!excludedFieldnames.Contains("trtnow")) resultElement.Trtnow = GetBooleanFromDbField("trtnow", row);
                if (!excludedFieldnames.Contains("hostref")) resultElement.Hostref = GetInt32FromDbField("hostref", row);
            }
            catch (Exception exp)
            {
                // No statement text is available here, so "n.a." fills the SQL slot of the
                // message.
                string error = string.Format(errCommonError2, exp.Message, "n.a.");
                trace.Error((msg) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            trace.Debug((msg) => logInfoEnd2);
            return resultElement;
        }

        /// <summary>
        /// Updates a record through the corresponding record data object
        /// </summary>
        /// <param name="obj">Record Data Object including data to update</param>
        /// <returns>true or fail whether succedded or not</returns>
        public bool UpdateObject(DaoGcStreamMethod obj)
        {
            CS3Trace trace = this.CS3Trace(); trace.Debug((msg) => logInfoBeg2); trace.Debug((input) => obj.ToString());
            bool result = false;
            string sql = string.Empty;

            try
            {
                // Only fields that IsFieldUsed reports go into the statement; key columns are
                // passed with true and value columns with false.
                SqlUpdateBuilder sqlUpdateBuilder = new SqlUpdateBuilder(dbTable);

                // use any non null values as primary key in where clause
                if(obj.IsFieldUsed("application_id")) sqlUpdateBuilder.AddValueField("application_id", obj.Application_id, true);
                if(obj.IsFieldUsed("stream_id")) sqlUpdateBuilder.AddValueField("stream_id", obj.Stream_id, true);
                if(obj.IsFieldUsed("method_id")) sqlUpdateBuilder.AddValueField("method_id", obj.Method_id, true);

                // Use any valid values for the update
                if(obj.IsFieldUsed("enable")) sqlUpdateBuilder.AddValueField("enable", obj.Enable, false);
                if(obj.IsFieldUsed("automvr")) sqlUpdateBuilder.AddValueField("automvr", obj.Automvr, false);
                if(obj.IsFieldUsed("autolog")) sqlUpdateBuilder.AddValueField("autolog", obj.Autolog, false);
                if(obj.IsFieldUsed("mvrpgm")) sqlUpdateBuilder.AddValueField("mvrpgm", obj.Mvrpgm, false);
                if(obj.IsFieldUsed("status")) sqlUpdateBuilder.AddValueField("status", obj.Status, false);
                if(obj.IsFieldUsed("autotrt")) sqlUpdateBuilder.AddValueField("autotrt", obj.Autotrt, false);
                if(obj.IsFieldUsed("lognow")) sqlUpdateBuilder.AddValueField("lognow", obj.Lognow, false);
                if(obj.IsFieldUsed("mvrnow")) sqlUpdateBuilder.AddValueField("mvrnow", obj.Mvrnow, false);
                if(obj.IsFieldUsed("trtnow")) sqlUpdateBuilder.AddValueField("trtnow", obj.Trtnow, false);
                if(obj.IsFieldUsed("hostref")) sqlUpdateBuilder.AddValueField("hostref", obj.Hostref, false);

                sql = sqlUpdateBuilder.ToString();
                trace.Debug((msg) => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlUpdateBuilder);
                // The method returns true whenever it returns; every failure is thrown as
                // DaoGcCommonException, so the false assigned in the catch is never returned.
                result = true;
            }
            catch (Exception exp)
            {
                result = false;
                string error = string.Format(errCommonError2, exp.Message, sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            trace.Debug((msg) => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Inserts a new record through the given record data object
        /// </summary>
        /// <param name="obj">Record Data Object for given record</param>
        /// <returns>true or fail whether succedded or not</returns>
        public bool InsertObject(DaoGcStreamMethod obj)
        {
            CS3Trace trace = this.CS3Trace(); trace.Debug((msg) => logInfoBeg2); trace.Debug((input) => obj.ToString());
            bool result = false;
            string sql = string.Empty;

            try
            {
                SqlInsertBuilder sqlInsertBuilder = new SqlInsertBuilder(dbTable);

                // Key and value columns are treated alike here, each added only when IsFieldUsed
                // reports it.
                if(obj.IsFieldUsed("application_id")) sqlInsertBuilder.AddValueField("application_id", obj.Application_id);
                if(obj.IsFieldUsed("stream_id")) sqlInsertBuilder.AddValueField("stream_id", obj.Stream_id);
                if(obj.IsFieldUsed("method_id")) sqlInsertBuilder.AddValueField("method_id", obj.Method_id);
                if(obj.IsFieldUsed("enable")) sqlInsertBuilder.AddValueField("enable", obj.Enable);
                if(obj.IsFieldUsed("automvr")) sqlInsertBuilder.AddValueField("automvr", obj.Automvr);
                if(obj.IsFieldUsed("autolog")) sqlInsertBuilder.AddValueField("autolog", obj.Autolog);
                if(obj.IsFieldUsed("mvrpgm")) sqlInsertBuilder.AddValueField("mvrpgm", obj.Mvrpgm);
                if(obj.IsFieldUsed("status")) sqlInsertBuilder.AddValueField("status", obj.Status);
                if(obj.IsFieldUsed("autotrt")) sqlInsertBuilder.AddValueField("autotrt", obj.Autotrt);
                if(obj.IsFieldUsed("lognow")) sqlInsertBuilder.AddValueField("lognow", obj.Lognow);
                if(obj.IsFieldUsed("mvrnow")) sqlInsertBuilder.AddValueField("mvrnow", obj.Mvrnow);
                if(obj.IsFieldUsed("trtnow")) sqlInsertBuilder.AddValueField("trtnow", obj.Trtnow);
                if(obj.IsFieldUsed("hostref")) sqlInsertBuilder.AddValueField("hostref", obj.Hostref);

                sql = sqlInsertBuilder.ToString();
                trace.Debug((msg) => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlInsertBuilder);
                // As in UpdateObject, true is the only value ever returned; failures surface as
                // DaoGcCommonException.
                result = true;
            }
            catch (Exception exp)
            {
                result = false;
                string error = string.Format(errCommonError2, exp.Message, sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            trace.Debug((msg) => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Deletes a record containing same primary key as given object
        /// </summary>
        /// <param name="obj">Record Data Object to be used as primary key delete (only)</param>
        /// <returns>true or fail whether succedded or not</returns>
        public bool DeleteObject(DaoGcStreamMethod obj)
        {
            CS3Trace trace = this.CS3Trace(); trace.Debug((msg) => logInfoBeg2); trace.Debug((input) => obj.ToString());
            bool result = false;
            string sql = "";

            try
            {
                SqlDeleteBuilder sqlDeleteBuilder = new SqlDeleteBuilder(dbTable);

                // All three key columns are always used, whether or not IsFieldUsed reports them,
                // so the object's current key values decide which record is deleted.
                sqlDeleteBuilder.AddValueArgument("application_id", obj.Application_id);
                sqlDeleteBuilder.AddValueArgument("stream_id", obj.Stream_id);
                sqlDeleteBuilder.AddValueArgument("method_id", obj.Method_id);

                sql = sqlDeleteBuilder.ToString();
                trace.Debug((msg) => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlDeleteBuilder);
                // As with update and insert, true is the only value ever returned; failures
                // surface as DaoGcCommonException.
                result = true;
            }
            catch (Exception exp)
            {
                result = false;
                string error = string.Format(errCommonError2, exp.Message, sql);
                trace.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            trace.Debug((msg) => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Initializes a new instance of the object
        /// </summary>
        /// <returns>Created Object instance</returns>
        public DaoGcStreamMethod CreateObject()
        {
            return new DaoGcStreamMethod();
        }

        /// <summary>
        /// Creates a new object asynchronously with bound event for all object update events
        /// The containing data object for one object.
        /// </summary>
        /// <param name="identifier">Primary key to identify the record in the database</param>
        /// <param name="excludedFieldnames">Field names to exclude from the result object</param>
        /// <returns>Created Object instance</returns>
        public DaoGcStreamMethod ReadActiveObject(DaoGcStreamMethodPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // check for prior event initalization
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            // The flag is set before the query runs and is never cleared, not even by Dispose or a
            // read that throws, so each accessor can start at most one active query in its
            // lifetime.
            _registerEvents = true;
            // Kept so the row event handlers convert later changes with the same exclusions; it
            // may be null, which ConvertRecordToObject treats as empty.
            this._excludedFieldnames = excludedFieldnames;

            return this.ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Creates a new list asynchronously with bound events for all object update events
        /// in the list.
        /// The containing data object for lists of objects.
        /// </summary>
        /// <param name="identifier">Primary key to identify the records in the database</param>
        /// <param name="excludedFieldnames">Field names to exclude from the result objects</param>
        /// <returns>Created Object list instance</returns>
        public IList<DaoGcStreamMethod> QueryActiveList(DaoGcStreamMethodPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // check for prior event initalization
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            // Same one-shot rule as ReadActiveObject; both methods share this flag, so one
            // accessor cannot hold an active object and an active list.
            _registerEvents = true;
            this._excludedFieldnames = excludedFieldnames;

            return this.QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Row changed event handler to convert active db updates into data object updates
        /// and propagate it to the data layer
        /// </summary>
        /// <param name="sender">Ignored - a placeholder</param>
        /// <param name="e">Contains the event information for the database record updates</param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // RowChanged also fires for other actions, such as a commit that leaves the row
            // Unchanged; only Modified and Added rows produce an Updated or Created notification,
            // and any other state is ignored.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Converts with the exclusion list saved by the active query, so notified objects
                // carry the same fields as the objects first returned.
                DaoGcStreamMethod dao = ConvertRecordToObject(row, _excludedFieldnames);
                // Listeners are optional; without any, the row is still converted and the result
                // is discarded.
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcStreamMethod>(dao, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcStreamMethod dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcStreamMethod>(dao, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Row deleted event handler to convert active db deletions into data object deletions
        /// and propagate it to the data layer
        /// </summary>
        /// <param name="sender">Ignored - a placeholder</param>
        /// <param name="e">Contains the event information for the database record deletion</param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // A deleted row no longer exposes its current values in ADO.NET, so only the three
                // key columns are read, and from the row's original version; every other field of
                // the reported object keeps its default.
                DaoGcStreamMethod dao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcStreamMethod>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Map primary key data to a new DAO
        /// </summary>
        /// <param name="row">The datarow containing the original primary key</param>
        /// <returns>A DAO containing the original primary key</returns>
        private static DaoGcStreamMethod mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only the primary key is filled, since that is what identifies the deleted record for
            // a listener; the remaining fields stay as a new DaoGcStreamMethod leaves them.
            DaoGcStreamMethod dao = new DaoGcStreamMethod();
            dao.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
            dao.Stream_id = DataConversionHelper.GetInt32FromOriginalDbField("stream_id", row);
            dao.Method_id = DataConversionHelper.GetInt32FromOriginalDbField("method_id", row);
            return dao;
        }

        /// <summary>
        /// The table accessor event used to switch on/off registration listening for database
        /// modifications.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcStreamMethod>> DaoUpdateEvent;

		
        /// <summary>
        /// Creates a select statement for all records
        /// </summary>
        /// <param name="identifier">Restriction on a primary key</param>
        /// <returns>List of all records</returns>
        public IList<DaoGcStreamMethod> QueryActiveList(DaoGcStreamMethodPrimaryKey identifier)
        {
          // Passing emptyList rather than null excludes nothing and stores the shared list as the
          // active exclusion list.
          return this.QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Creates a new object asynchronously with bound event for all object update events
        /// The containing data object for one object.
        /// </summary>
        /// <param name="identifier">Primary key to identify the record in the database</param>
        /// <returns>Created Object instance</returns>
        public DaoGcStreamMethod ReadActiveObject(DaoGcStreamMethodPrimaryKey identifier)
        {
          return this.ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Creates a select statement for all records
        /// </summary>
        /// <param name="identifier">Restriction on a primary key</param>
        /// <returns>List of all records</returns>
        public IList<DaoGcStreamMethod> QueryList(DaoGcStreamMethodPrimaryKey identifier)
        {
          return this.QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Creates a select statement for one record
        /// </summary>
        /// <param name="identifier">Key for selection</param>
        /// <returns>A concrete object of this type</returns>
        public DaoGcStreamMethod ReadObject(DaoGcStreamMethodPrimaryKey identifier)
        {
          return this.ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Dispose Method for allowing releasing events
        /// </summary>
        public override void Dispose()
        {
          if (_table != null)
          {
            // Removing through new delegate instances works because delegates compare equal by
            // target and method.
            _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
            _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
            _table.Dispose();
            // Cleared so a second Dispose does nothing; _registerEvents is not reset, so this
            // accessor still cannot start another active query.
            _table = null;
          }
        }
    }
}
