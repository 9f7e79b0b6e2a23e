/*
 * Reads and writes rows of the sys_rem_di table through connection, turning each row into a
 * DaoGcSysRemDi and back. Reads build a SqlSelectBuilder from a primary-key object and an optional
 * list of excluded column names, and ConvertRecordToObject then fills only the columns that are
 * not excluded. Inserts and updates send only the properties the object reports as used, while
 * deletes go by hrdwr_id alone. Calling ReadActiveObject or QueryActiveList once switches the
 * accessor into active mode, where the query returns a live table whose row change and delete
 * events become DaoUpdateEvent notifications, until Dispose detaches them and gives the table back
 * to the connection. Failures are traced, written to the event log and rethrown as
 * DaoGcCommonException.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using CommonUtilities;
    using DbAccess;
    using System;
    using System.Collections.Generic;
    using System.Data;

    #region REQUIREMENTS: IMPLEMENTED INTERFACES

    using BusinessLogic.Interfaces;

    #endregion REQUIREMENTS: IMPLEMENTED INTERFACES


    /// <summary>
    /// the Data Access Object Accessor for <code>SYS_REM_DI</code>
    /// </summary>
    internal class DaoGcSysRemDiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysRemDi, DaoGcSysRemDiPrimaryKey>, IActiveTableAccessor<DaoGcSysRemDi, DaoGcSysRemDiPrimaryKey>, System.IDisposable 
    {
        /// <summary>
        /// the IMPLEMENTATION 
        /// </summary>
        #region ITableAccessor Members

        /// <summary>
        /// the table to access
        /// </summary>
        private const string dbTable = "sys_rem_di";

        /// <summary>
        /// the log system
        /// </summary>
        private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();

        /// <summary>
        /// Queries the list.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="excludedFieldnames">The excluded fieldnames.</param>
        /// <returns></returns>
        public IList<DaoGcSysRemDi> QueryList(DaoGcSysRemDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Returns every row that matches identifier, one DaoGcSysRemDi per row. A row that
            // fails to convert is still returned, flagged with RecordIsValid false, so on success
            // the list has exactly one element per fetched row.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            IList<DaoGcSysRemDi> list = new List<DaoGcSysRemDi>();
            // i is declared outside the try so the outer catch can report which row index was
            // being processed; it is still 0 when the failure happens before the loop.
            int i = 0;
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
                select.AddKeyBase(identifier);
                // Explicit columns are added only when at least one name is excluded. With a null
                // or empty list no select field is added, and the column choice is left to
                // SqlSelectBuilder. For example, excluding only "value" adds the other twelve
                // columns.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id")) select.AddSelectField("hrdwr_id");
                    if (!excludedFieldnames.Contains("adhref")) select.AddSelectField("adhref");
                    if (!excludedFieldnames.Contains("status")) select.AddSelectField("status");
                    if (!excludedFieldnames.Contains("exclusive")) select.AddSelectField("exclusive");
                    if (!excludedFieldnames.Contains("type")) select.AddSelectField("type");
                    if (!excludedFieldnames.Contains("chanformat")) select.AddSelectField("chanformat");
                    if (!excludedFieldnames.Contains("value")) select.AddSelectField("value");
                    if (!excludedFieldnames.Contains("scanenable")) select.AddSelectField("scanenable");
                    if (!excludedFieldnames.Contains("scanrate")) select.AddSelectField("scanrate");
                    if (!excludedFieldnames.Contains("rem_hrdwr_id")) select.AddSelectField("rem_hrdwr_id");
                    if (!excludedFieldnames.Contains("rem_name")) select.AddSelectField("rem_name");
                    if (!excludedFieldnames.Contains("polltimer")) select.AddSelectField("polltimer");
                    if (!excludedFieldnames.Contains("linkref")) select.AddSelectField("linkref");
                }
                // The SQL text is kept in sql so the error message in the outer catch can include
                // the statement that failed.
                sql = select.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                DataTable table = null;
                // In active mode, set by QueryActiveList before it calls here, the connection
                // returns a table that stays live for change events; otherwise a static table is
                // used.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(select);
                }
                else
                {
                    table = connection.CreateActiveTable(select);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Despite its name, this counts the rows that failed to convert.
                int recordIsValidCounter = 0;
                i = 0;
                DaoGcSysRemDi element;
                for (; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // The element is created before the try so that, when conversion throws, the
                    // catch still has an object to mark invalid and add in place of the row.
                    element = new DaoGcSysRemDi();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // The placeholder carries only the validity flag and the message; its data
                        // properties keep the values of a freshly constructed object.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        list.Add(element);
                        recordIsValidCounter += 1;
                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                // When any row was invalid, one summary error is traced after the loop on top of
                // the per-row warnings, and the method still returns normally.
                if (recordIsValidCounter > 0)
                {
                    trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Handlers are attached only after all rows are converted. The table and
                // connection are kept so Dispose can later detach the handlers and release the
                // table.
                if (_registerEvents)
                {
                    table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception e)
            {
                // Any failure outside the per-row catch ends up here, including a failure of the
                // query itself, and is rethrown wrapped, so the caller gets no partial list.
                string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                trace.Error(msg => error);
                log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return list;
        }

        /// <summary>
        /// Reads the object.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="excludedFieldnames">The excluded fieldnames.</param>
        /// <returns></returns>
        public DaoGcSysRemDi ReadObject(DaoGcSysRemDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Returns the single row that matches identifier. Zero or several rows raise an error
            // instead of giving a null result, so the method either returns a converted object or
            // throws.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            string sql = string.Empty;
            DaoGcSysRemDi dao = null;
            try
            {
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
                select.AddKeyBase(identifier);
                // Uses the same column selection rule as QueryList: explicit columns only when the
                // excluded list is non-empty.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id")) select.AddSelectField("hrdwr_id");
                    if (!excludedFieldnames.Contains("adhref")) select.AddSelectField("adhref");
                    if (!excludedFieldnames.Contains("status")) select.AddSelectField("status");
                    if (!excludedFieldnames.Contains("exclusive")) select.AddSelectField("exclusive");
                    if (!excludedFieldnames.Contains("type")) select.AddSelectField("type");
                    if (!excludedFieldnames.Contains("chanformat")) select.AddSelectField("chanformat");
                    if (!excludedFieldnames.Contains("value")) select.AddSelectField("value");
                    if (!excludedFieldnames.Contains("scanenable")) select.AddSelectField("scanenable");
                    if (!excludedFieldnames.Contains("scanrate")) select.AddSelectField("scanrate");
                    if (!excludedFieldnames.Contains("rem_hrdwr_id")) select.AddSelectField("rem_hrdwr_id");
                    if (!excludedFieldnames.Contains("rem_name")) select.AddSelectField("rem_name");
                    if (!excludedFieldnames.Contains("polltimer")) select.AddSelectField("polltimer");
                    if (!excludedFieldnames.Contains("linkref")) select.AddSelectField("linkref");
                }
                sql = select.ToString();
                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(select);
                }
                else
                {
                    table = connection.CreateActiveTable(select);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
                // For example, a key that matches two rows formats errNoUnicRecord2 with "2" and
                // throws. The catch below catches that exception and wraps it once more, so
                // callers see it as the inner exception.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcSysRemDi converted = ConvertRecordToObject(row, excludedFieldnames);
                    dao = converted;
                    // Events are hooked only when exactly one row was found; with any other count
                    // the live table is neither stored nor watched.
                    if (_registerEvents)
                    {
                        table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msg => error);
                    log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                {
                    // The catch rewraps every failure raised in the try, including the row-count
                    // error above, and adds the SQL text to the message.
                    string error = string.Format(errCommonError2, e.Message, sql);
                    trace.Error(msg => error);
                    log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, e);
                }
            }
            trace.Debug(msg => logInfoEnd2);
            return dao;
        }

        /// <summary>
        /// Converts the record to object.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="excludedFieldnames">The excluded fieldnames.</param>
        /// <returns></returns>
        private DaoGcSysRemDi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            // Copies each non-excluded column of row into a new DaoGcSysRemDi, and excluded
            // columns keep the values of a freshly constructed object. Both query methods and the
            // RowChanged handler use it; the handler passes the excluded list saved when the
            // active query started.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            // Replacing null with the shared empty list lets every Contains call below run without
            // a null check, and it means all columns are read.
            if (excludedFieldnames == null) excludedFieldnames = emptyList;
            DaoGcSysRemDi dao = null;
            try
            {
                dao = new DaoGcSysRemDi();
                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    // hrdwr_id, rem_hrdwr_id and linkref are read with GetStringFromDbField and
                    // null as the third argument; the other columns are read as Int32 or Boolean.
                    dao.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
                }
                if (!excludedFieldnames.Contains("adhref"))
                {
                    dao.Adhref = GetInt32FromDbField("adhref", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    dao.Status = GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("exclusive"))
                {
                    dao.Exclusive = GetBooleanFromDbField("exclusive", row);
                }
                if (!excludedFieldnames.Contains("type"))
                {
                    dao.Type = GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("chanformat"))
                {
                    dao.Chanformat = GetInt32FromDbField("chanformat", row);
                }
                if (!excludedFieldnames.Contains("value"))
                {
                    dao.Value = GetBooleanFromDbField("value", row);
                }
                if (!excludedFieldnames.Contains("scanenable"))
                {
                    dao.Scanenable = GetBooleanFromDbField("scanenable", row);
                }
                if (!excludedFieldnames.Contains("scanrate"))
                {
                    dao.Scanrate = GetInt32FromDbField("scanrate", row);
                }
                if (!excludedFieldnames.Contains("rem_hrdwr_id"))
                {
                    dao.Rem_hrdwr_id = GetStringFromDbField("rem_hrdwr_id", row, null);
                }
                if (!excludedFieldnames.Contains("rem_name"))
                {
                    // rem_name is read as an integer, not as a string.
                    dao.Rem_name = GetInt32FromDbField("rem_name", row);
                }
                if (!excludedFieldnames.Contains("polltimer"))
                {
                    dao.Polltimer = GetInt32FromDbField("polltimer", row);
                }
                if (!excludedFieldnames.Contains("linkref"))
                {
                    dao.Linkref = GetStringFromDbField("linkref", row, null);
                }
            }
            catch (Exception e)
            {
                {
                    // There is no SQL text at this level, so "n.a." fills its slot in the message.
                    // The calling method's own catch then wraps this exception again.
                    string error = string.Format(errCommonError2, e.Message, "n.a.");
                    trace.Error(msg => error);
                    log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, e);
                }
            }
            trace.Debug(msg => logInfoEnd2);
            return dao;
        }

        /// <summary>
        /// Updates the object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public bool UpdateObject(DaoGcSysRemDi obj)
        {
            // Builds an UPDATE from only the fields that obj reports as used, so columns of unused
            // fields are not part of the statement. The method returns true after ExecuteNonQuery
            // completes and throws on any failure, so false is never returned to the caller.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool value = false;
            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);
                // hrdwr_id is the only field added with true as the third argument; all the others
                // pass false.
                if (obj.IsFieldUsed("hrdwr_id")) update.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                if (obj.IsFieldUsed("adhref")) update.AddValueField("adhref", obj.Adhref, false);
                if (obj.IsFieldUsed("status")) update.AddValueField("status", obj.Status, false);
                if (obj.IsFieldUsed("exclusive")) update.AddValueField("exclusive", obj.Exclusive, false);
                if (obj.IsFieldUsed("type")) update.AddValueField("type", obj.Type, false);
                if (obj.IsFieldUsed("chanformat")) update.AddValueField("chanformat", obj.Chanformat, false);
                if (obj.IsFieldUsed("value")) update.AddValueField("value", obj.Value, false);
                if (obj.IsFieldUsed("scanenable")) update.AddValueField("scanenable", obj.Scanenable, false);
                if (obj.IsFieldUsed("scanrate")) update.AddValueField("scanrate", obj.Scanrate, false);
                if (obj.IsFieldUsed("rem_hrdwr_id")) update.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id, false);
                if (obj.IsFieldUsed("rem_name")) update.AddValueField("rem_name", obj.Rem_name, false);
                if (obj.IsFieldUsed("polltimer")) update.AddValueField("polltimer", obj.Polltimer, false);
                if (obj.IsFieldUsed("linkref")) update.AddValueField("linkref", obj.Linkref, false);
                sql = update.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(update);
                value = true;
            }
            catch (Exception e)
            {
                {
                    value = false;
                    string error = string.Format(errCommonError2, e.Message, sql);
                    trace.Error(msg => error);
                    log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, e);
                }
            }
            trace.Debug(msg => logInfoEnd2);
            return value;
        }

        /// <summary>
        /// Inserts the object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public bool InsertObject(DaoGcSysRemDi obj)
        {
            // Inserts a row built from the used fields only, and columns of unused fields are left
            // out of the INSERT. Like UpdateObject, it either returns true or throws.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool value = false;
            string sql = string.Empty;
            try
            {
                SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("hrdwr_id")) insert.AddValueField("hrdwr_id", obj.Hrdwr_id);
                if (obj.IsFieldUsed("adhref")) insert.AddValueField("adhref", obj.Adhref);
                if (obj.IsFieldUsed("status")) insert.AddValueField("status", obj.Status);
                if (obj.IsFieldUsed("exclusive")) insert.AddValueField("exclusive", obj.Exclusive);
                if (obj.IsFieldUsed("type")) insert.AddValueField("type", obj.Type);
                if (obj.IsFieldUsed("chanformat")) insert.AddValueField("chanformat", obj.Chanformat);
                if (obj.IsFieldUsed("value")) insert.AddValueField("value", obj.Value);
                if (obj.IsFieldUsed("scanenable")) insert.AddValueField("scanenable", obj.Scanenable);
                if (obj.IsFieldUsed("scanrate")) insert.AddValueField("scanrate", obj.Scanrate);
                if (obj.IsFieldUsed("rem_hrdwr_id")) insert.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id);
                if (obj.IsFieldUsed("rem_name")) insert.AddValueField("rem_name", obj.Rem_name);
                if (obj.IsFieldUsed("polltimer")) insert.AddValueField("polltimer", obj.Polltimer);
                if (obj.IsFieldUsed("linkref")) insert.AddValueField("linkref", obj.Linkref);
                sql = insert.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(insert);
                value = true;
            }
            catch (Exception e)
            {
                {
                    value = false;
                    string error = string.Format(errCommonError2, e.Message, sql);
                    trace.Error(msg => error);
                    log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, e);
                }
            }
            trace.Debug(msg => logInfoEnd2);
            return value;
        }

        /// <summary>
        /// Deletes the object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public bool DeleteObject(DaoGcSysRemDi obj)
        {
            // Deletes by hrdwr_id alone and ignores every other property of obj, so obj needs only
            // that value set.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool value = false;
            // sql stays empty if building the statement fails, and the error message then shows
            // that empty text.
            string sql = "";
            try
            {
                SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);
                delete.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                sql = delete.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(delete);
                value = true;
            }
            catch (Exception e)
            {
                {
                    value = false;
                    string error = string.Format(errCommonError2, e.Message, sql);
                    trace.Error(msg => error);
                    log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, e);
                }
            }
            trace.Debug(msg => logInfoEnd2);
            return value;
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <returns></returns>
        public DaoGcSysRemDi CreateObject()
        {
            // Returns a new object that is not yet in the database; nothing is written until
            // InsertObject is called with it.
            return new DaoGcSysRemDi();
        }

        #endregion ITableAccessor Members
        /// <summary>
        /// the IMPLEMENTATION 
        /// </summary>
        #region IActiveTableAccessor Members

        /// <summary>
        /// Reads the active object.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="excludedFieldnames">The excluded fieldnames.</param>
        /// <returns></returns>
        public DaoGcSysRemDi ReadActiveObject(DaoGcSysRemDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Only one active query is allowed per accessor, because the handlers, _table and _con
            // hold a single live table. The flag is set before the query runs and is not reset
            // when the query throws, so any later active call on this instance is rejected.
            if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            // The excluded list is saved so the RowChanged handler converts later rows with the
            // same column set as the first read.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Queries the active list.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="excludedFieldnames">The excluded fieldnames.</param>
        /// <returns></returns>
        public IList<DaoGcSysRemDi> QueryActiveList(DaoGcSysRemDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Uses the same guard and setup as ReadActiveObject, but for a list query.
            if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }
        /// <summary>
        /// the registration state of the  event
        /// </summary>
        private bool _registerEvents;

        /// <summary>
        /// the excluded fields
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Handles the RowChanged event of the table control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Data.DataRowChangeEventArgs"/> instance containing the event data.</param>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            // Modified rows are reported as Update and Added rows as Create, and rows in any other
            // state raise nothing. DaoUpdateEvent is raised only when it has subscribers.
            System.Data.DataRow row = e.Row;
            if ((row != null) && row.RowState == System.Data.DataRowState.Modified)
            {
                // An exception from ConvertRecordToObject is not caught here and leaves the
                // handler.
                DaoGcSysRemDi p_daoProcessAlarm = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDi>(p_daoProcessAlarm, ActiveDataNotificationType.Update));
                }
            }
            else
            {
                if ((row != null) && row.RowState == System.Data.DataRowState.Added)
                {
                    DaoGcSysRemDi p_daoProcessAlarm = ConvertRecordToObject(row, _excludedFieldnames);
                    if (DaoUpdateEvent != null)
                    {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDi>(p_daoProcessAlarm, ActiveDataNotificationType.Create));
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Handles the RowDeleted event of the table control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Data.DataRowChangeEventArgs"/> instance containing the event data.</param>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            // ADO.NET does not allow reading a deleted DataRow's current values, so the
            // notification is built from the row's original version through
            // mapOriginalPrimaryKeyToDao.
            System.Data.DataRow row = e.Row;
            if ((row != null) && row.RowState == DataRowState.Deleted)
            {
                DaoGcSysRemDi p_daoProcessAlarm = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemDi>(p_daoProcessAlarm, ActiveDataNotificationType.Delete));
                }
            }
            return;
        }

        /// <summary>
        /// Maps the original primary key to dao.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        private static DaoGcSysRemDi mapOriginalPrimaryKeyToDao(System.Data.DataRow row)
        {
            // Only hrdwr_id is filled in, taken from the original row version. All other
            // properties keep the values of a freshly constructed object, so Delete subscribers
            // receive just the key.
            DaoGcSysRemDi p_daoProcessAlarm = new DaoGcSysRemDi();
            p_daoProcessAlarm.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            return p_daoProcessAlarm;
        }

        /// <summary>
        /// the active data update event
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysRemDi>> DaoUpdateEvent;

        /// <summary>
        /// Queries the active list.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public IList<DaoGcSysRemDi> QueryActiveList(DaoGcSysRemDiPrimaryKey identifier)
        {
            // Passing the shared empty list means no column is excluded.
            return this.QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Reads the active object.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public DaoGcSysRemDi ReadActiveObject(DaoGcSysRemDiPrimaryKey identifier)
        {
            // Passing the shared empty list means no column is excluded.
            return this.ReadActiveObject(identifier, emptyList);
        }

        #endregion IActiveTableAccessor Members
        /// <summary>
        /// the IMPLEMENTATION 
        /// </summary>
        #region IDAO-By-Key Members

        /// <summary>
        /// Queries the list.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public IList<DaoGcSysRemDi> QueryList(DaoGcSysRemDiPrimaryKey identifier)
        {
            // This key-only overload passes the shared empty list, so no explicit select fields
            // are added and all columns are converted.
            return this.QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Reads the object.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public DaoGcSysRemDi ReadObject(DaoGcSysRemDiPrimaryKey identifier)
        {
            // This key-only overload passes the shared empty list, so no explicit select fields
            // are added and all columns are converted.
            return this.ReadObject(identifier, emptyList);
        }

        #endregion IDAO-By-Key Members

        /// <summary>
        /// Dispose resources on quit application
        /// </summary>
        public override void Dispose()
        {
            // _table is set only after a successful active query, so after static use Dispose does
            // nothing. Removing a new delegate instance detaches the handler because delegates for
            // the same method and target compare equal. Clearing both fields makes a second
            // Dispose call do nothing.
            if (_table != null)
            {
                _table.RowChanged -= new System.Data.DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }

        /// <summary>
        /// DataTable Access for garbage collection
        /// </summary>
        private DataTable _table;

        /// <summary>
        /// Connection Access for garbage collection
        /// </summary>
        private RtrdbConnection _con;

        /// <summary>
        /// One empty list, shared by every instance, serves as the value for excluding nothing,
        /// including as the initial _excludedFieldnames. The code here only reads it, through
        /// Contains and Count.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Constructor
        /// </summary>
        public DaoGcSysRemDiAccessor()
        { }

    }

}
