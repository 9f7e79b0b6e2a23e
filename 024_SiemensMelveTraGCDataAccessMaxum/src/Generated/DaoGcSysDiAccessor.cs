using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Implentation of the Data-Access-Object for the table "sys_di" 
    /// Generated from TemplateLib V1.0.0
    /// </summary>
    ///
    /// *****************************************************************
    /// *   DO NOT MODIFY THIS FILE, THIS FILE GETS OVERWRITTEN !!!!    *
    /// *****************************************************************

    internal class DaoGcSysDiAccessor: DBAccessBase, ITableAccessorEx<DaoGcSysDi,DaoGcSysDiPrimaryKey>
    {
       #region constants
       private const string dbTable = "sys_di";
        #endregion
        #region attributes

        private DataTable _table;
        private bool _registerEvents;

        private Logging log = Logging.GetInstance();
        /// <summary>
        /// The default is the shared empty list, so handlers on an accessor that was never made
        /// active convert all columns.
        /// </summary>
        private IList <string> _excludedFieldnames = emptyList;
        #endregion

        #region query/read

        // default empty list for method calls
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Query a list from the database. 
        /// </summary>
        /// <param name="identifier">The key (values) leads to Where Conditions</param>
        /// <param name="excludedFieldnames">The list holds the all excluded field names of the overloaded class.</param>
        /// <returns>A list of objects may empty.</returns>
        public IList<DaoGcSysDi> QueryList(DaoGcSysDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace LogGlb = OBJECT.CS3Trace(this);

            LogGlb.Debug(msg => logInfoBeg2);  // method begins

            // create the resulting list
            IList<DaoGcSysDi> resultList = new List<DaoGcSysDi>();
            // n is declared outside the try so that the outer catch can report the row index. It
            // is still 0 when the failure happens before the loop.
            int n = 0;

            // catch the error messages in advance
            string sql = string.Empty;

            try
            {
                // build select statement
                SqlSelectBuilder selectStatement = new SqlSelectBuilder(dbTable);

                selectStatement.AddKeyBase(identifier);

                // With a null or empty list, no select field is added and the column list is left
                // to the builder's default. Once any field is excluded, every other column must be
                // listed here explicitly.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (! excludedFieldnames.Contains("hrdwr_id"))
                    {
                        selectStatement.AddSelectField("hrdwr_id");
                    }
                    if (! excludedFieldnames.Contains("adhref"))
                    {
                        selectStatement.AddSelectField("adhref");
                    }
                    if (! excludedFieldnames.Contains("status"))
                    {
                        selectStatement.AddSelectField("status");
                    }
                    if (! excludedFieldnames.Contains("exclusive"))
                    {
                        selectStatement.AddSelectField("exclusive");
                    }
                    if (! excludedFieldnames.Contains("type"))
                    {
                        selectStatement.AddSelectField("type");
                    }
                    if (! excludedFieldnames.Contains("chanformat"))
                    {
                        selectStatement.AddSelectField("chanformat");
                    }
                    if (! excludedFieldnames.Contains("timestamp"))
                    {
                        selectStatement.AddSelectField("timestamp");
                    }
                    if (! excludedFieldnames.Contains("value"))
                    {
                        selectStatement.AddSelectField("value");
                    }
                    if (! excludedFieldnames.Contains("scanenable"))
                    {
                        selectStatement.AddSelectField("scanenable");
                    }
                    if (! excludedFieldnames.Contains("scanrate"))
                    {
                        selectStatement.AddSelectField("scanrate");
                    }
                }

                sql = selectStatement.ToString();
                LogGlb.Debug(msg => string.Format(logInfoSql, sql) );

                DataTable table = null;
                // A static table is a snapshot; an active table is the only kind that raises the
                // row events attached further down.
                if (!_registerEvents)
                {
                    // get the data                
                    table = connection.CreateStaticTable(selectStatement);
                }
                else
                {
                    table = connection.CreateActiveTable(selectStatement);
                }

                LogGlb.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()) );

                int recordIsValidCounter = 0;
                for (n = 0; n < table.Rows.Count; n++)
                {
                    DataRow row = table.Rows[n];
                    DaoGcSysDi element = new DaoGcSysDi();
                    // we cubble arround with the obj element and the retured record to get close to the failed entry.
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        resultList.Add(element);
                    }
                    catch (Exception error)    // wrong but s.th. has gone wrong
                    {
                        // When the conversion throws, the assignment above never happens, so
                        // element is still the empty object created for this row. It is added
                        // anyway, which keeps one entry per row in row order, and callers must
                        // check RecordIsValid.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, error.Message, n.ToString(), sql);
                        resultList.Add(element);                    // that's enough to build a message later on
                        // Despite its name, this counts the rows that failed conversion. The list
                        // is still returned with those rows in it, and the error below is logged
                        // only when the count is above zero.
                        recordIsValidCounter++;     // count the errors for a final error report

                        LogGlb.Warn(msg => element.RecordIsInvalidInfo); // name-dot functions
                    }
                    // end of for each
                }
                // summary error message
                if (recordIsValidCounter > 0)
                {
                    LogGlb.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql) );
                }
                // The handlers are attached after the loop, so conversions done during the query
                // raise no events.
                if (_registerEvents)
                {
                    // register to events in the query-method, otherwise all queue handling crashes !!!
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                    // The table is kept so that Dispose can detach the handlers and dispose it.
                    // Without this reference the active table would keep raising events into this
                    // accessor.
                    _table = table;
                }
            }
            catch (Exception exp)
            {
                // sql is still empty if building the statement failed, and n shows the last row
                // reached.
                string error = string.Format(errCommonErrorLoop2, exp.Message, n.ToString(), sql);
                LogGlb.Error(msg => error);                       // name-dot functions

                // Every failure is written to both the trace and the event log before being
                // wrapped, so callers should not log it a third time.
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            LogGlb.Debug(msg => logInfoEnd2);

            return resultList;
        }
        /// <summary>
        /// Read a single object from the database. 
        /// </summary>
        /// <param name="identifier">The key (values) leads to Where Conditions</param>
        /// <param name="excludedFieldnames">The list holds the all excluded field names of the overloaded class.</param>
        /// <returns>A single object data representation; throws if not exactly one record was found.</returns>
        public DaoGcSysDi ReadObject(DaoGcSysDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace LogGlb = OBJECT.CS3Trace(this);
            LogGlb.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcSysDi dao = null;

            try
            {
                // build select statement
                SqlSelectBuilder selectStatement = new SqlSelectBuilder(dbTable);

                selectStatement.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (! excludedFieldnames.Contains("hrdwr_id"))
                    {
                        selectStatement.AddSelectField("hrdwr_id");
                    }
                    if (! excludedFieldnames.Contains("adhref"))
                    {
                        selectStatement.AddSelectField("adhref");
                    }
                    if (! excludedFieldnames.Contains("status"))
                    {
                        selectStatement.AddSelectField("status");
                    }
                    if (! excludedFieldnames.Contains("exclusive"))
                    {
                        selectStatement.AddSelectField("exclusive");
                    }
                    if (! excludedFieldnames.Contains("type"))
                    {
                        selectStatement.AddSelectField("type");
                    }
                    if (! excludedFieldnames.Contains("chanformat"))
                    {
                        selectStatement.AddSelectField("chanformat");
                    }
                    if (! excludedFieldnames.Contains("timestamp"))
                    {
                        selectStatement.AddSelectField("timestamp");
                    }
                    if (! excludedFieldnames.Contains("value"))
                    {
                        selectStatement.AddSelectField("value");
                    }
                    if (! excludedFieldnames.Contains("scanenable"))
                    {
                        selectStatement.AddSelectField("scanenable");
                    }
                    if (! excludedFieldnames.Contains("scanrate"))
                    {
                        selectStatement.AddSelectField("scanrate");
                    }
                }

                sql = selectStatement.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    // get the data
                    table = connection.CreateStaticTable(selectStatement);
                }
                else
                {
                    table = connection.CreateActiveTable(selectStatement);
                }

                LogGlb.Info(msg => string.Format(logInfoCnt, table.Rows.Count) );

                // Only a unique match keeps the table and attaches events. With zero or several
                // rows, _table is left unchanged even when _registerEvents is set.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcSysDi dao_local = ConvertRecordToObject(row, excludedFieldnames);
                    dao = dao_local;

                    if (_registerEvents)
                    {
                        // register to events in the query-method, otherwise all queue handling crashes !!!
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                        _table = table;
                    }
                }
                else
                {
                    // This covers zero rows and more than one row alike. The exception thrown here
                    // is caught by the outer catch below and wrapped again, so callers receive
                    // errCommonError2 with this message as the inner exception.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    LogGlb.Error(msgRetrieveError => error);    // name-dot functions

                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception exp)
            {
                string error = string.Format(errCommonError2, exp.Message, sql);
                LogGlb.Error(msgRetrieveError => error);    // name-dot functions

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            LogGlb.Debug(msg => logInfoEnd2);
            return dao;
        }

        // Convert a database row to a object
        private DaoGcSysDi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace LogGlb = OBJECT.CS3Trace(this);

            LogGlb.Debug(msg => logInfoBeg2);

            // initialize
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            // initialize with the default null
            DaoGcSysDi dao = null;

            try
            {
                // now create the empty container
                dao = new DaoGcSysDi();

                // Each getter is given the column name; an excluded column keeps the property's
                // default in the returned object.
                if (! excludedFieldnames.Contains("hrdwr_id"))
                {
                    dao.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                }
                if (! excludedFieldnames.Contains("adhref"))
                {
                    dao.Adhref = GetInt32FromDbField("adhref", row);
                }
                if (! excludedFieldnames.Contains("status"))
                {
                    dao.Status = GetInt32FromDbField("status", row);
                }
                if (! excludedFieldnames.Contains("exclusive"))
                {
                    dao.Exclusive = GetBooleanFromDbField("exclusive", row);
                }
                if (! excludedFieldnames.Contains("type"))
                {
                    dao.Type = GetInt32FromDbField("type", row);
                }
                if (! excludedFieldnames.Contains("chanformat"))
                {
                    dao.Chanformat = GetInt32FromDbField("chanformat", row);
                }
                if (! excludedFieldnames.Contains("timestamp"))
                {
                    dao.Timestamp = GetDateTimeFromDbField("timestamp", row);
                }
                if (! excludedFieldnames.Contains("value"))
                {
                    dao.Value = GetBooleanFromDbField("value", row);
                }
                if (! excludedFieldnames.Contains("scanenable"))
                {
                    dao.Scanenable = GetBooleanFromDbField("scanenable", row);
                }
                if (! excludedFieldnames.Contains("scanrate"))
                {
                    dao.Scanrate = GetInt32FromDbField("scanrate", row);
                }
            }
            catch (Exception exp)
            {
                // No SQL exists at this level, so "n.a." takes its place in the message.
                string error = string.Format(errCommonError2, exp.Message, "n.a.");
                LogGlb.Error(msg => error);    // name-dot functions

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            LogGlb.Debug(msg => logInfoEnd2);
            return dao;
        }

        #endregion

        #region Update/Create/Insert/Delete
        /// <summary>
        /// Update the object to the database. 
        /// </summary>
        /// <param name="obj">The container contains the update object values.</param>
        /// <returns>True on successful update; throws on error.</returns>
        public bool UpdateObject(DaoGcSysDi obj)
        {
            CS3Trace LogGlb = OBJECT.CS3Trace(this);

            LogGlb.Debug(msg => logInfoBeg2);

            LogGlb.Debug(input => obj.ToString());

            bool result = false;

            // catch the error messages in advance
            string sql = string.Empty;

            try
            {
                // build update statement
                SqlUpdateBuilder updateStatement = new SqlUpdateBuilder(dbTable);

                // add fields to update
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    // hrdwr_id is the only field added with true. It is the same column
                    // DeleteObject and mapOriginalPrimaryKeyToDao use to identify a record.
                    updateStatement.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                }
                if (obj.IsFieldUsed("adhref"))
                {
                    updateStatement.AddValueField("adhref", obj.Adhref, false);
                }
                if (obj.IsFieldUsed("status"))
                {
                    updateStatement.AddValueField("status", obj.Status, false);
                }
                if (obj.IsFieldUsed("exclusive"))
                {
                    updateStatement.AddValueField("exclusive", obj.Exclusive, false);
                }
                if (obj.IsFieldUsed("type"))
                {
                    updateStatement.AddValueField("type", obj.Type, false);
                }
                if (obj.IsFieldUsed("chanformat"))
                {
                    updateStatement.AddValueField("chanformat", obj.Chanformat, false);
                }
                if (obj.IsFieldUsed("timestamp"))
                {
                    updateStatement.AddValueField("timestamp", obj.Timestamp, false);
                }
                if (obj.IsFieldUsed("value"))
                {
                    updateStatement.AddValueField("value", obj.Value, false);
                }
                if (obj.IsFieldUsed("scanenable"))
                {
                    updateStatement.AddValueField("scanenable", obj.Scanenable, false);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    updateStatement.AddValueField("scanrate", obj.Scanrate, false);
                }

                sql = updateStatement.ToString();
                LogGlb.Debug(msg => string.Format(logInfoSql, sql) );

                // execute the update statement
                connection.ExecuteNonQuery(updateStatement);
                // The method returns only true; the false assigned in the catch is never returned,
                // because the catch always throws.
                result = true;
            }
            catch (Exception exp)
            {
                result = false;
                string error = string.Format(errCommonError2, exp.Message, sql);
                LogGlb.Error(msgRetrieveError => error);    // name-dot functions

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            LogGlb.Debug(msg => logInfoEnd2);
            return result;
        }
        /// <summary>
        /// Insert the object to the database. 
        /// </summary>
        /// <param name="obj">The container contains the data to be inserted.</param>
        /// <returns>True on successful insert; throws on error.</returns>
        public bool InsertObject(DaoGcSysDi obj)
        {
            CS3Trace LogGlb = OBJECT.CS3Trace(this);

            LogGlb.Debug(msg => logInfoBeg2);

            LogGlb.Debug(input => obj.ToString());

            bool result = false;

            // catch the error messages in advance
            string sql = string.Empty;

            try
            {
                // build insert statement
                SqlInsertBuilder insertStatement= new SqlInsertBuilder(dbTable);

                // Columns the object does not mark as used are left out of the insert and get
                // whatever the table gives them.
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    insertStatement.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("adhref"))
                {
                    insertStatement.AddValueField("adhref", obj.Adhref);
                }
                if (obj.IsFieldUsed("status"))
                {
                    insertStatement.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("exclusive"))
                {
                    insertStatement.AddValueField("exclusive", obj.Exclusive);
                }
                if (obj.IsFieldUsed("type"))
                {
                    insertStatement.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("chanformat"))
                {
                    insertStatement.AddValueField("chanformat", obj.Chanformat);
                }
                if (obj.IsFieldUsed("timestamp"))
                {
                    insertStatement.AddValueField("timestamp", obj.Timestamp);
                }
                if (obj.IsFieldUsed("value"))
                {
                    insertStatement.AddValueField("value", obj.Value);
                }
                if (obj.IsFieldUsed("scanenable"))
                {
                    insertStatement.AddValueField("scanenable", obj.Scanenable);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    insertStatement.AddValueField("scanrate", obj.Scanrate);
                }

                sql = insertStatement.ToString();
                LogGlb.Debug(msg => string.Format(logInfoSql, sql) );

                // execute the insert statement
                connection.ExecuteNonQuery(insertStatement);
                result = true;
            }
            catch (Exception exp)
            {
                result = false;
                string error = string.Format(errCommonError2, exp.Message, sql);
                LogGlb.Error(msg => error);    // name-dot functions

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            LogGlb.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Delete the object to the database. 
        /// </summary>
        /// <param name="obj">The container contains the data values.</param>
        /// <returns>True on successful deletion; throws on error.</returns>
        public bool DeleteObject(DaoGcSysDi obj)
        {
            CS3Trace LogGlb = OBJECT.CS3Trace(this);

            LogGlb.Debug(msg => logInfoBeg2);

            LogGlb.Debug(input => obj.ToString());

            bool result = false;

            // catch the error messages in advance
            string sql = "";

            try
            {
                SqlDeleteBuilder deleteStatement = new SqlDeleteBuilder(dbTable);

                // The row is identified by hrdwr_id alone; every other property of obj is ignored.
                deleteStatement.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = deleteStatement.ToString();
                LogGlb.Debug(msg => string.Format(logInfoSql, sql) );

                // execute the delete statement
                connection.ExecuteNonQuery(deleteStatement);
                // The method returns only true; every failure leaves through the throw below.
                result = true;
            }
            catch (Exception exp)
            {
                result = false;
                string error = string.Format(errCommonError2, exp.Message, sql);
                LogGlb.Error(msg => error);    // name-dot functions

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exp);
            }

            LogGlb.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Create a empty object of DaoGcSysDi.
        /// </summary>
        /// <returns>A empty but initialized object.</returns>
        public DaoGcSysDi CreateObject()
        {
            // Returns a new object and touches nothing in the database.
            return new DaoGcSysDi();
        }
        #endregion

        #region active data handling support

        /// <summary>
        /// Handle one single DAO-object at any active data change event.
        /// Register to receive any change events to the entry. 
        /// </summary>
        /// <param name="identifier">The key (values) leads to Where Conditions</param>
        /// <param name="excludedFieldnames">A list of fields to be ignored.</param>
        /// <returns>A single object data representation as well
        /// as the data change events.</returns>
        public DaoGcSysDi ReadActiveObject(DaoGcSysDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                // _table holds one table and _excludedFieldnames holds one list, so a second
                // active query would replace both. For that reason only one active query is
                // allowed per accessor.
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // save the exclude list
            _excludedFieldnames = excludedFieldnames;
            // The flag must be set before ReadObject runs, because ReadObject checks it to choose
            // an active table and attach the row events. If the read throws, the flag stays set
            // and every later active call on this accessor throws.
            _registerEvents = true;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Query a list from the database. 
        /// Register to receive any change events to the entries. 
        /// </summary>
        /// <param name="identifier">The key (values) leads to Where Conditions</param>
        /// <param name="excludedFieldnames">A list of fields to be ignored.</param>
        /// <returns>A list of objects or an empty list as well
        /// as the data change events.</returns>
        public IList<DaoGcSysDi> QueryActiveList(DaoGcSysDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // save the exclude list
            _excludedFieldnames = excludedFieldnames;
            // Same order as in ReadActiveObject: set the flag first so QueryList builds an active
            // table and keeps it in _table. A failed query leaves the flag set.
            _registerEvents = true;

            return QueryList(identifier, excludedFieldnames);
        }


        #endregion

        #region data change event handling
        // the event to raise
        event EventHandler<GenericEventArgs<DaoGcSysDi>> _daoUpdateEvent;
        /// <summary>
        /// Event definition, this accessor implements and raised any 
        /// registered DAO modification event.
        /// This event will be set up in the queue component.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysDi>> DaoUpdateEvent
        {
            // Subscribers are called from inside the DataTable's row events, not at query time.
            add { _daoUpdateEvent += value; }
            remove { _daoUpdateEvent -= value; }
        }

        /// <summary>
        /// the necessary event handler
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            // RowChanged is raised for several kinds of change; only Modified and Added rows are
            // passed on. Deletions are reported through table_RowDeleted instead.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcSysDi dao = ConvertRecordToObject(row, _excludedFieldnames);
                // Raise the event
                if (_daoUpdateEvent != null)
                {
                    _daoUpdateEvent(this, new GenericEventArgs<DaoGcSysDi>(dao,ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSysDi dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (_daoUpdateEvent != null)
                {
                    _daoUpdateEvent(this, new GenericEventArgs<DaoGcSysDi>(dao,ActiveDataNotificationType.Insert));
                }
            }
        }
        /// <summary>
        /// the necessary event handler
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            DaoGcSysDi dao;

            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // A deleted DataRow's current values can no longer be read, so only the key is
                // rebuilt, taken from the row's original version. The receiver gets a DaoGcSysDi
                // holding nothing but Hrdwr_id.
                dao = mapOriginalPrimaryKeyToDao(row);
                // Raise the event
                if (_daoUpdateEvent != null)
                {
                    _daoUpdateEvent(this, new GenericEventArgs<DaoGcSysDi>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// this method maps the primary keys (taken from the original data)
        /// </summary>
        /// <param name="row">a deleted datatable row</param>
        /// <returns>A dao object with the original primary keys</returns>
        private static DaoGcSysDi mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcSysDi dao = new DaoGcSysDi();
                dao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            return dao;
        }
        #endregion

        #region release resources

        /// <summary>
        /// Only the active table is released; a static table is never stored, so there is nothing
        /// to release for it. Calling this twice is harmless because _table is set to null.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // remove the event delegates
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // dispose the table
                _table.Dispose();
                _table = null;
            }
        }
        #endregion


        #region method call interface
        /// <summary>
        /// Query a list from the database. 
        /// </summary>
        /// <param name="identifier">The key (values) leads to Where Conditions</param>
        /// <returns>A list of objects may empty.</returns>
        public IList<DaoGcSysDi> QueryActiveList(DaoGcSysDiPrimaryKey identifier)
        {
            // Passing emptyList means every column is selected and converted.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Handle one single DAO-object at any active data change event.
        /// Register to receive any change events to the entry. 
        /// </summary>
        /// <param name="identifier">The key (values) leads to Where Conditions</param>
        /// <returns>A single object data representation as well
        /// as the data change events.</returns>
        public DaoGcSysDi ReadActiveObject(DaoGcSysDiPrimaryKey identifier)
        {
            // Passing emptyList means every column is selected and converted.
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Query a list from the database. 
        /// </summary>
        /// <param name="identifier">The key (values) leads to Where Conditions</param>
        /// <returns>A list of objects may empty.</returns>
        public IList<DaoGcSysDi> QueryList(DaoGcSysDiPrimaryKey identifier)
        {
            // Passing emptyList means every column is selected and converted.
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Read a single object from the database. 
        /// </summary>
        /// <param name="identifier">The key (values) leads to Where Conditions</param>
        /// <returns>A single object data representation; throws if not exactly one record was found.</returns>
        public DaoGcSysDi ReadObject(DaoGcSysDiPrimaryKey identifier)
        {
            // Passing emptyList means every column is selected and converted.
            return ReadObject(identifier, emptyList);
        }
        #endregion
    }
} // end of namespace
