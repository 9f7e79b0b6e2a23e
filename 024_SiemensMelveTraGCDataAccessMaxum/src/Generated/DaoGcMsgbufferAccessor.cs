using Siemens.MelveTra.GC.DbAccess;
//---------------------------------------------------------------------------- -
// Generated CS0 file for entity  'DaoGcMsgbuffer '
//---------------------------------------------------------------------------- -
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.Data;

    /// <summary>
    /// Data Accessor for the entity -,-
    /// 
    /// </summary>
    /// 
    /// 
    internal class DaoGcMsgbufferAccessor : DBAccessBase, ITableAccessorEx<DaoGcMsgbuffer, DaoGcMsgbufferPrimaryKey>
    {
        #region Private Data

        /// <summary>
        /// Static variable to hold the DataBase Table Name
        /// </summary>
        private const string dbTable = "msgbuffer";

        /// <summary>
        /// The DataTable of the last TableQuery with Events
        /// </summary>
        private DataTable _table = null;

        /// <summary>
        /// is the Query with Events
        /// </summary>
        private bool _registerEvents = false;

        /// <summary>
        /// List of excluded Fieldnames of a Query with Events
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// A list to niclhelper
        /// </summary>
        private static readonly List<string> emptyList = new List<string>();

        /// <summary>
        /// Logger instance, to provide comprehensive log messages.
        /// </summary>
        private readonly Logging log = Logging.GetInstance();

        #endregion

        #region Private Operations

        /// <summary>
        /// Returns all Objects that match the given Filter Criteria
        /// </summary>
        /// <param name="identifier">Filter Criteria</param>
        /// <returns>List of result Objects</returns>
        public IList<DaoGcMsgbuffer> QueryList(DaoGcMsgbufferPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Failures inside this method are never returned as a partial list; they are logged
            // and rethrown as DaoGcCommonException, except per-row conversion failures, which are
            // kept in the result.
            CS3Trace logger = OBJECT.CS3Trace(this);

            logger.Debug(delegate(object msg) { return logInfoBeg2; });

            IList<DaoGcMsgbuffer> retValue = new List<DaoGcMsgbuffer>();

            int errorIndex = 0;

            string sql = string.Empty;

            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);

                sqlSelect.AddKeyBase(identifier);

                // With a null or empty exclusion list no select field is added, so the builder's
                // own column list is used; otherwise every column not excluded is named here.
                if (null != excludedFieldnames && 0 < excludedFieldnames.Count)
                {
                    if (!excludedFieldnames.Contains("id")) sqlSelect.AddSelectField("id");

                    if (!excludedFieldnames.Contains("anlz")) sqlSelect.AddSelectField("anlz");

                    if (!excludedFieldnames.Contains("application")) sqlSelect.AddSelectField("application");

                    if (!excludedFieldnames.Contains("stream")) sqlSelect.AddSelectField("stream");

                    if (!excludedFieldnames.Contains("action")) sqlSelect.AddSelectField("action");

                    if (!excludedFieldnames.Contains("value")) sqlSelect.AddSelectField("value");
                }

                // Debug: show SQL command
                sql = sqlSelect.ToString();
                // sql is kept outside the try so the catch below and the per-row messages can
                // quote it; it stays empty if building the statement fails.
                logger.Debug(delegate { return String.Format(logInfoSql, sql); });

                DataTable dt;

                // _registerEvents is only set by QueryActiveList or ReadActiveObject before they
                // delegate here; it selects a table that keeps receiving changes instead of a
                // one-time snapshot.
                if (!_registerEvents)
                {
                    dt = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    dt = connection.CreateActiveTable(sqlSelect);
                }

                logger.Info(delegate(object msg) { return String.Format(logInfoCnt, dt.Rows.Count.ToString()); });

                // Counts rows whose conversion failed, not valid ones.
                int recordIsValidCounter = 0;

                // iterate rows of a result
                for (errorIndex = 0; errorIndex < dt.Rows.Count; errorIndex++)
                {
                    // get the record at index i
                    DataRow row = dt.Rows[errorIndex];

                    // new Object
                    DaoGcMsgbuffer element = new DaoGcMsgbuffer();

                    // A row that fails conversion does not abort the query: the fresh element
                    // created above is flagged invalid and still added, so the result keeps one
                    // entry per row in row order.
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        retValue.Add(element);
                    }
                    catch (Exception commanException)
                    {
                        // flag that the Record is invalid
                        element.RecordIsValid = false;
                        // errorIndex is the zero-based row position, e.g. the third row reports
                        // "2".
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, commanException.Message, errorIndex.ToString(), sql);

                        retValue.Add(element);

                        recordIsValidCounter++;

                        logger.Warn(delegate { return element.RecordIsInvalidInfo; });
                    }
                }

                // Invalid rows are logged as one error with their count but nothing is thrown;
                // callers must check RecordIsValid on each element.
                if (recordIsValidCounter > 0)
                {
                    // Error Message
                    logger.Error(delegate { return string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql); });

                    // no exception, because this can be an expected Query State
                }

                // Handlers are attached only after all rows are converted, so subscribers hear
                // only about changes that arrive after the initial load; an active query with zero
                // rows still keeps its table.
                if (_registerEvents)
                {
                    dt.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    dt.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                    // reference to the selected table
                    _table = dt;
                }
            }
            catch (Exception commanException)
            {
                // Error Message
                string error = string.Format(errCommonErrorLoop2, commanException.Message, errorIndex.ToString(), sql);

                logger.Error(delegate { return error; });

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, commanException);
            }

            logger.Debug(delegate(object msg) { return logInfoEnd2; });

            return retValue;
        }

        /// <summary>
        /// Get a single Object from the Database
        /// </summary>
        /// <param name="identifier">Primary key</param>
        /// <returns>Object</returns>
        public DaoGcMsgbuffer ReadObject(DaoGcMsgbufferPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace logger = OBJECT.CS3Trace(this);

            logger.Debug(delegate(object msg) { return logInfoBeg2; });

            string sql = string.Empty;
            DaoGcMsgbuffer retValue = null;

            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);

                sqlSelect.AddKeyBase(identifier);

                if (null != excludedFieldnames && 0 < excludedFieldnames.Count)
                {
                    if (!excludedFieldnames.Contains("id")) sqlSelect.AddSelectField("id");

                    if (!excludedFieldnames.Contains("anlz")) sqlSelect.AddSelectField("anlz");

                    if (!excludedFieldnames.Contains("application")) sqlSelect.AddSelectField("application");

                    if (!excludedFieldnames.Contains("stream")) sqlSelect.AddSelectField("stream");

                    if (!excludedFieldnames.Contains("action")) sqlSelect.AddSelectField("action");

                    if (!excludedFieldnames.Contains("value")) sqlSelect.AddSelectField("value");
                }

                // Debug: show SQL command
                sql = sqlSelect.ToString();

                DataTable dt;

                if (!_registerEvents)
                {
                    dt = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    dt = connection.CreateActiveTable(sqlSelect);
                }

                logger.Info(delegate(object msg) { return String.Format(logInfoCnt, dt.Rows.Count); });

                // Exactly one row is required; zero rows or several rows both fail.
                if (1 == dt.Rows.Count)
                {
                    // get the record at index 0
                    DataRow row = dt.Rows[0];

                    retValue = ConvertRecordToObject(row, excludedFieldnames);

                    // Handlers and _table are set only after a successful single-row read; on
                    // failure no table is kept.
                    if (_registerEvents)
                    {
                        dt.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        dt.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                        // reference to the selected table
                        _table = dt;
                    }
                }
                else
                {
                    // Error Message
                    string error = String.Format(errNoUnicRecord2, dt.Rows.Count.ToString());

                    logger.Error(delegate(object msgRetrieveError) { return error; });

                    log.LogEvent(LoggingSeverity.Error, error);

                    // This exception is caught by the catch below, so it is logged a second time
                    // and wrapped in another DaoGcCommonException.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception commanException)
            {
                // Error Message
                string error = String.Format(errCommonError2, commanException.Message, sql);

                logger.Error(delegate(object msgRetrieveError) { return error; });

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, commanException);
            }

            logger.Debug(delegate(object msg) { return logInfoEnd2; });

            return retValue;
        }

        /// <summary>
        /// Converts the result record to result Object
        /// </summary>
        /// <param name="row">DataTable row of the result Record</param>
        /// <returns>result Object</returns>
        private DaoGcMsgbuffer ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace logger = OBJECT.CS3Trace(this);

            logger.Debug(delegate(object msg) { return logInfoBeg2; });

            // Null is treated as "exclude nothing" so the Contains checks below can run; event
            // handlers rely on this because the stored exclusion list may be null.
            if (null == excludedFieldnames)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcMsgbuffer rObject = null;

            try
            {
                rObject = new DaoGcMsgbuffer();

                // Excluded columns are not read at all, so they keep the defaults of a new
                // DaoGcMsgbuffer; only id passes an explicit 0 as the third argument.
                if (!excludedFieldnames.Contains("id")) rObject.Id = GetInt32FromDbField("id", row, 0);

                if (!excludedFieldnames.Contains("anlz")) rObject.Anlz = GetInt32FromDbField("anlz", row);

                if (!excludedFieldnames.Contains("application")) rObject.Application = GetInt32FromDbField("application", row);

                if (!excludedFieldnames.Contains("stream")) rObject.Stream = GetInt32FromDbField("stream", row);

                if (!excludedFieldnames.Contains("action")) rObject.Action = GetInt32FromDbField("action", row);

                if (!excludedFieldnames.Contains("value")) rObject.Value = GetStringFromDbField("value", row);
            }
            catch (Exception commanException)
            {
                // Error Message
                string error = String.Format(errCommonError2, commanException.Message, "n.a.");

                logger.Error(delegate(object msg) { return error; });

                log.LogEvent(LoggingSeverity.Error, error);

                // When called from QueryList this is caught per row and turned into an invalid
                // element; from ReadObject and the event handlers it propagates.
                throw new DaoGcCommonException(error, commanException);
            }

            logger.Debug(delegate(object msg) { return logInfoEnd2; });

            return rObject;
        }

        #endregion

        #region Public Operations

        /// <summary>
        /// Update DataBase entity with infos from Object
        /// </summary>
        /// <param name="obj">An Object data container </param>
        /// <returns>Successful Operation Indicator</returns>
        public bool UpdateObject(DaoGcMsgbuffer obj)
        {
            // Debug
            CS3Trace logger = OBJECT.CS3Trace(this);

            // The method returns true on success; every failure is rethrown as
            // DaoGcCommonException, so false is never returned to the caller.
            logger.Debug(delegate (object msg) { return logInfoBeg2; });

            logger.Debug(delegate (object input) { return obj.ToString(); });

            // Operation success variable
            bool retValue = false;

            string sql = string.Empty;

            try
            {
                // Create update builder
                SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);

                // Add fields
                if (obj.IsFieldUsed("id")) sqlUpdate.AddValueField("id", obj.Id, true);
                // Only fields for which IsFieldUsed holds go into the statement; id above is added
                // with the extra argument true, unlike the value fields.
                if (obj.IsFieldUsed("anlz")) sqlUpdate.AddValueField("anlz", obj.Anlz);
                if (obj.IsFieldUsed("application")) sqlUpdate.AddValueField("application", obj.Application);
                if (obj.IsFieldUsed("stream")) sqlUpdate.AddValueField("stream", obj.Stream);
                if (obj.IsFieldUsed("action")) sqlUpdate.AddValueField("action", obj.Action);
                if (obj.IsFieldUsed("value")) sqlUpdate.AddValueField("value", obj.Value);

                // Debug: show SQL command
                sql = sqlUpdate.ToString();
                logger.Debug(delegate (object msg) { return string.Format(logInfoSql, sql); });

                // execute SQL command
                connection.ExecuteNonQuery(sqlUpdate);

                // inform about success
                retValue = true;
            }
            catch (Exception commanException)
            {
                // error discovered
                retValue = false;

                // Error Message
                string error = String.Format(errCommonError2, commanException.Message, sql);

                logger.Error(delegate (object msgRetrieveError) { return error; });

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, commanException);
            }

            logger.Debug(delegate (object msg) { return logInfoEnd2; });

            return retValue;
        }

        /// <summary>
        /// Insert Object into DataBase entity
        /// </summary>
        /// <param name="obj">An Object data container</param>
        /// <returns>Successful Operation Indicator</returns>
        public bool InsertObject(DaoGcMsgbuffer obj)
        {
            // Debug
            CS3Trace logger = OBJECT.CS3Trace(this);

            // Returns true on success; all failures are rethrown as DaoGcCommonException, so false
            // is never returned.
            logger.Debug(delegate (object msg) { return logInfoBeg2; });

            logger.Debug(delegate (object input) { return obj.ToString(); });

            // Operation success variable
            bool retValue = false;

            string sql = string.Empty;

            try
            {
                // Create insert builder
                SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);

                // Add fields
                if (obj.IsFieldUsed("id")) sqlInsert.AddValueField("id", obj.Id);
                // Only fields marked as used are inserted; id goes in as a plain value when used,
                // with no extra flag as in UpdateObject.
                if (obj.IsFieldUsed("anlz")) sqlInsert.AddValueField("anlz", obj.Anlz);
                if (obj.IsFieldUsed("application")) sqlInsert.AddValueField("application", obj.Application);
                if (obj.IsFieldUsed("stream")) sqlInsert.AddValueField("stream", obj.Stream);
                if (obj.IsFieldUsed("action")) sqlInsert.AddValueField("action", obj.Action);
                if (obj.IsFieldUsed("value")) sqlInsert.AddValueField("value", obj.Value);

                // Debug: show SQL command
                sql = sqlInsert.ToString();
                logger.Debug(delegate (object msg) { return string.Format(logInfoSql, sql); });

                // execute SQL command
                connection.ExecuteNonQuery(sqlInsert);

                // inform about success
                retValue = true;
            }
            catch (Exception commanException)
            {
                // error discovered
                retValue = false;

                // Error Message
                string error = String.Format(errCommonError2, commanException.Message, sql);

                logger.Error(delegate (object msg) { return error; });

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, commanException);
            }

            logger.Debug(delegate (object msg) { return logInfoEnd2; });

            return retValue;
        }

        /// <summary>
        /// Delete a Record of DataBase entity with Infomation of Object
        /// </summary>
        /// <param name="obj">An Object data container</param>
        /// <returns>Successful Operation Indicator</returns>
        public bool DeleteObject(DaoGcMsgbuffer obj)
        {
            // Debug
            CS3Trace logger = OBJECT.CS3Trace(this);

            // Returns true on success; all failures are rethrown as DaoGcCommonException, so false
            // is never returned.
            logger.Debug(delegate (object msg) { return logInfoBeg2; });

            logger.Debug(delegate (object input) { return obj.ToString(); });

            // Operation success variable
            bool retValue = false;

            // The row is chosen by obj.Id alone; the other fields of obj are ignored.
            string sql = "";
            try
            {
                // Create delete builder
                SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable);

                // Add fields required to identify entry
                // id
                sqlDelete.AddValueArgument("id", obj.Id);

                // Debug: show SQL command
                sql = sqlDelete.ToString();
                logger.Debug(delegate (object msg) { return string.Format(logInfoSql, sql); });

                // execute SQL command
                connection.ExecuteNonQuery(sqlDelete);

                // inform about success
                retValue = true;
            }
            catch (Exception commanException)
            {
                // error discovered
                retValue = false;

                // Error Message
                string error = String.Format(errCommonError2, commanException.Message, sql);

                logger.Error(delegate (object msg) { return error; });

                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, commanException);
            }

            logger.Debug(delegate (object msg) { return logInfoEnd2; });

            return retValue;
        }

        /// <summary>
        /// Creates a new, initial Object for the accessed DataBase entity
        /// </summary>
        /// <returns>A new, empty Object</returns>
        public DaoGcMsgbuffer CreateObject()
        {
            return new DaoGcMsgbuffer();
        }

        /// <summary>
        /// Read a resulting Object with active notification
        /// </summary>
        /// <param name="identifier">Selection Criteria</param>
        /// <returns>Resulting Object implementing IActiveData</returns>
        public DaoGcMsgbuffer ReadActiveObject(DaoGcMsgbufferPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One accessor serves at most one active query; a second active call on the same
            // instance throws a plain Exception.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag is set before the read and never cleared, not even by Dispose or a failed
            // read, so this instance can start no further active query and its later plain reads
            // also use active tables.
            _registerEvents = true;
            // Kept so the change handlers convert rows with the same column set as the original
            // query.
            _excludedFieldnames = excludedFieldnames;

            // simply delegate the operation to ReadObject()
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Query a List of resulting Objects with active notification
        /// </summary>
        /// <param name="identifier">Selection Criteria</param>
        /// <returns>Resulting Objects implementing IActiveData</returns>
        public IList<DaoGcMsgbuffer> QueryActiveList(DaoGcMsgbufferPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same single-active-query rule as ReadActiveObject.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Set before the query and never cleared; see ReadActiveObject.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            // simply delegate the operation to QueryList()
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Handler for DataTable changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">The event data - specifically including changed row</param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Get the next record 
            DataRow row = e.Row;

            // If record is updated - generate an new DaoGcMsgbuffer
            if (row != null && DataRowState.Modified == row.RowState)
            {
                // map new element from result record
                DaoGcMsgbuffer newDao = ConvertRecordToObject(row, _excludedFieldnames);

                // now fire the Event
                if (DaoUpdateEvent != null)
                {
                    // Only Modified and Added rows raise events; other states, such as Unchanged
                    // after a commit, are ignored.
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcMsgbuffer>(newDao, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && DataRowState.Added == row.RowState)
            {
                // map new element from result record
                DaoGcMsgbuffer newDao = ConvertRecordToObject(row, _excludedFieldnames);

                // now fire the Event
                if (DaoUpdateEvent != null)
                {
                    // An added row is converted with the same exclusions as the original query and
                    // reported as NewItem.
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcMsgbuffer>(newDao, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Handler for DataTable changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">The event data - specifically including deleted row</param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // Get the next record 
            DataRow row = e.Row;

            // If record is deleted - generate an new DaoGcMsgbuffer
            if (row != null && DataRowState.Deleted == row.RowState)
            {
                // map new element from result record
                DaoGcMsgbuffer newDao = mapOriginalPrimaryKeyToDao(row);

                // now fire the Event
                if (DaoUpdateEvent != null)
                {
                    // The deleted-item event carries only the original Id; the other properties
                    // keep their defaults.
                    DaoUpdateEvent.Invoke(this, new GenericEventArgs<DaoGcMsgbuffer>(newDao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Map the original query Columns of a deleted row to a Dao
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static DaoGcMsgbuffer mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcMsgbuffer newDao = new DaoGcMsgbuffer();

            // A Deleted row's current values cannot be read in ADO.NET, so the id is taken from
            // the original row version.
            newDao.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);

            return newDao;
        }

        /// <summary>
        /// Update Event - defined in IDaoUpdateEvent
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcMsgbuffer>> DaoUpdateEvent;

        public IList<DaoGcMsgbuffer> QueryActiveList(DaoGcMsgbufferPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcMsgbuffer ReadActiveObject(DaoGcMsgbufferPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// The overloads without an exclusion list pass the shared empty list, meaning no column is
        /// excluded.
        /// </summary>
        public IList<DaoGcMsgbuffer> QueryList(DaoGcMsgbufferPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcMsgbuffer ReadObject(DaoGcMsgbufferPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        public override void Dispose()
        {
            // _table is set only by an active query, so for a plain accessor this does nothing.
            if (null != _table)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method; handlers are removed before the table is disposed.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);

                _table.Dispose();
                // Clearing the reference makes a second Dispose a no-op.
                _table = null;
            }
        }

        #endregion
    }
}
