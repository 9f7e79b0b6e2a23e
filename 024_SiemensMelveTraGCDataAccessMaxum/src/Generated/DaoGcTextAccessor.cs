/*
 * Reads, inserts, updates and deletes rows of the "text" table, mapping each row to a DaoGcText.
 * Queries build a SqlSelectBuilder from the primary-key selection and an optional list of excluded
 * columns, fetch a DataTable from the connection and convert its rows through
 * ConvertRecordToObject. The ReadActive and QueryActive variants set _registerEvents before
 * delegating, so the query creates an active table whose RowChanged and RowDeleted events become
 * DaoUpdateEvent notifications; that table is kept in _table until Dispose. Most failures are
 * logged and rethrown as DaoGcCommonException, while QueryList keeps rows it cannot convert,
 * marked invalid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcTextAccessor : DBAccessBase, ITableAccessorEx<DaoGcText, DaoGcTextPrimaryKey>
    {
        /// <summary>
        /// Table name passed to every SQL builder in this accessor.
        /// </summary>
        private const string dbTable = "text";
        /// <summary>
        /// Shared default meaning no excluded columns; the overloads without an exclusion list pass
        /// it, and ConvertRecordToObject substitutes it for null.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        private Logging log = Logging.GetInstance();

        /// <summary>
        /// Returns one DaoGcText per matching row, including rows whose conversion failed. Excluded
        /// names must be the lowercase column names checked below.
        /// </summary>
        public IList<DaoGcText> QueryList(DaoGcTextPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);

            IList<DaoGcText> entityList = new List<DaoGcText>();
            int counter = 0;
            string sql = string.Empty;

            try
            {
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
                selectBuilder.AddKeyBase(identifier);
                // A select list is only built when something is excluded; with a null or empty
                // list no AddSelectField call is made at all.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("screenid")) selectBuilder.AddSelectField("screenid");
                    if (!excludedFieldnames.Contains("countrycode")) selectBuilder.AddSelectField("countrycode");
                }
                sql = selectBuilder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // _registerEvents is only set by QueryActiveList or ReadActiveObject; it selects
                // an active table, which the row event handlers below are attached to, instead of
                // a static one.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                int recordIsValidCounter = 0;

                for (counter = 0; counter < table.Rows.Count; counter++)
                {
                    DataRow row = table.Rows[counter];
                    DaoGcText element = new DaoGcText();

                    // A row that fails to convert is not dropped: the blank DaoGcText created
                    // above is added instead, with RecordIsValid false and the error, loop index
                    // and SQL in RecordIsInvalidInfo. For example, 5 rows with 2 failures give a
                    // list of 5 with two flagged invalid.
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        entityList.Add(element);
                    }
                    catch (Exception ex)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, counter.ToString(), sql);
                        entityList.Add(element);
                        // Counts invalid rows; the summary error below is logged only when this is
                        // above zero.
                        recordIsValidCounter = recordIsValidCounter + 1;
                        trc.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                if (recordIsValidCounter > 0)
                {
                    trc.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row is converted, and the table is kept
                // so Dispose can detach and release it.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // counter is the loop position reached, 0 when the failure occurred before the
                // loop started.
                string error1 = string.Format(errCommonErrorLoop2, ex.Message, counter.ToString(), sql);
                trc.Error(msg => error1);
                log.LogEvent(LoggingSeverity.Error, error1);
                throw new DaoGcCommonException(error1, ex);
            }

            trc.Debug(msg => logInfoEnd2);

            return entityList;
        }

        /// <summary>
        /// Passes the shared empty list, so no column is excluded.
        /// </summary>
        public IList<DaoGcText> QueryList(DaoGcTextPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Returns the single row matching identifier; zero or several matches raise an exception
        /// rather than giving null.
        /// </summary>
        public DaoGcText ReadObject(DaoGcTextPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcText dbObject = null;

            try
            {
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
                selectBuilder.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("screenid")) selectBuilder.AddSelectField("screenid");
                    if (!excludedFieldnames.Contains("countrycode")) selectBuilder.AddSelectField("countrycode");
                }
                sql = selectBuilder.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // A key matching two rows, for example, goes to the else branch with a count of 2.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcText result = ConvertRecordToObject(row, excludedFieldnames);
                    dbObject = result;
                    // Events are attached only when exactly one row was found; otherwise the
                    // active table is neither subscribed nor kept.
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                }
                else
                {
                    // This exception is thrown inside the try, so the catch below logs it a second
                    // time and wraps it again together with the SQL text.
                    string error1 = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trc.Error(msgRetrieveError => error1);
                    log.LogEvent(LoggingSeverity.Error, error1);
                    throw new DaoGcCommonException(error1);
                }
            }
            catch (Exception ex)
            {
                string error1 = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error1);
                log.LogEvent(LoggingSeverity.Error, error1);
                throw new DaoGcCommonException(error1, ex);
            }

            trc.Debug(msg => logInfoEnd2);

            return dbObject;
        }

        public DaoGcText ReadObject(DaoGcTextPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Builds a DaoGcText from a row, setting only the columns not excluded. Since only the
        /// setters mark a field used, excluded columns stay 0 and unmarked, so a later UpdateObject
        /// or InsertObject leaves them out.
        /// </summary>
        private DaoGcText ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);

            // Null has to be handled here because the active-query methods store whatever list
            // they are given in _excludedFieldnames.
            if (excludedFieldnames == null) excludedFieldnames = emptyList;

            DaoGcText convData = null;

            try
            {
                convData = new DaoGcText();
                if (!excludedFieldnames.Contains("screenid")) convData.Screenid = GetInt32FromDbField("screenid", row, 0);
                if (!excludedFieldnames.Contains("countrycode")) convData.Countrycode = GetInt32FromDbField("countrycode", row, 0);
            }
            catch (Exception ex)
            {
                string error1 = string.Format(errCommonError2, ex.Message, "n.a.");
                trc.Error(msg => error1);
                log.LogEvent(LoggingSeverity.Error, error1);
                throw new DaoGcCommonException(error1, ex);
            }

            trc.Debug(msg => logInfoEnd2);

            return convData;
        }

        /// <summary>
        /// Turns changes on the active table into notifications: Modified rows become Update events
        /// and Added rows become Insert events, converted with the exclusion list stored at
        /// activation. Any other row state raises nothing, and nothing is raised while
        /// DaoUpdateEvent has no subscriber.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcText eventData = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new BusinessLogic.Interfaces.GenericEventArgs<DaoGcText>(eventData, BusinessLogic.Interfaces.ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcText eventData = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new BusinessLogic.Interfaces.GenericEventArgs<DaoGcText>(eventData, BusinessLogic.Interfaces.ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Raises a Delete notification for a deleted row of the active table. Its key is read
        /// through mapOriginalPrimaryKeyToDao because a deleted DataRow no longer exposes current
        /// values.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcText delData = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new BusinessLogic.Interfaces.GenericEventArgs<DaoGcText>(delData, BusinessLogic.Interfaces.ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Rebuilds only the two key columns from the row's original values; the object initializer
        /// goes through the setters, so both fields are marked used.
        /// </summary>
        private static DaoGcText mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcText
            {
                Screenid = DataConversionHelper.GetInt32FromOriginalDbField("screenid", row),
                Countrycode = DataConversionHelper.GetInt32FromOriginalDbField("countrycode", row)
            };
        }

        /// <summary>
        /// Writes only the fields assigned since the object was created, as tracked by IsFieldUsed.
        /// Returns true or throws; it never returns false, because the catch rethrows.
        /// </summary>
        public bool UpdateObject(DaoGcText obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool success = false;
            string sql = string.Empty;

            try
            {
                SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder(dbTable);
                if (obj.IsFieldUsed("screenid")) updateBuilder.AddValueField("screenid", obj.Screenid, true);
                if (obj.IsFieldUsed("countrycode")) updateBuilder.AddValueField("countrycode", obj.Countrycode, true);
                sql = updateBuilder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(updateBuilder);

                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error1 = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msgRetrieveError => error1);
                log.LogEvent(LoggingSeverity.Error, error1);
                throw new DaoGcCommonException(error1, ex);
            }

            trc.Debug(msg => logInfoEnd2);

            return success;
        }

        /// <summary>
        /// As in UpdateObject, a field that was never assigned is left out of the INSERT statement.
        /// Returns true or throws.
        /// </summary>
        public bool InsertObject(DaoGcText obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool success = false;
            string sql = string.Empty;

            try
            {
                SqlInsertBuilder insertBuilder = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("screenid")) insertBuilder.AddValueField("screenid", obj.Screenid);
                if (obj.IsFieldUsed("countrycode")) insertBuilder.AddValueField("countrycode", obj.Countrycode);
                sql = insertBuilder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(insertBuilder);

                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error1 = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msg => error1);
                log.LogEvent(LoggingSeverity.Error, error1);
                throw new DaoGcCommonException(error1, ex);
            }

            trc.Debug(msg => logInfoEnd2);

            return success;
        }

        /// <summary>
        /// Unlike insert and update, both key values are always passed as delete arguments whether
        /// assigned or not, so an unassigned field contributes its default 0.
        /// </summary>
        public bool DeleteObject(DaoGcText obj)
        {
            CS3Trace trc = this.CS3Trace();
            trc.Debug(msg => logInfoBeg2);
            trc.Debug(input => obj.ToString());
            bool success = false;
            string sql = "";

            try
            {
                SqlDeleteBuilder deleteBuilder = new SqlDeleteBuilder(dbTable);
                deleteBuilder.AddValueArgument("screenid", obj.Screenid);
                deleteBuilder.AddValueArgument("countrycode", obj.Countrycode);
                sql = deleteBuilder.ToString();
                trc.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(deleteBuilder);

                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error1 = string.Format(errCommonError2, ex.Message, sql);
                trc.Error(msg => error1);
                log.LogEvent(LoggingSeverity.Error, error1);
                throw new DaoGcCommonException(error1, ex);
            }

            trc.Debug(msg => logInfoEnd2);

            return success;
        }

        /// <summary>
        /// The returned object has no field marked used yet.
        /// </summary>
        public DaoGcText CreateObject()
        {
            return new DaoGcText();
        }

        /// <summary>
        /// Exclusion list used by the row event handlers; it is replaced by the list given to an
        /// active query.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// The active table kept for Dispose; it is only set when an active query found its rows.
        /// </summary>
        private DataTable _table;

        /// <summary>
        /// Set by an active query and never reset, even when that query throws, so any later
        /// QueryList or ReadObject call on the same accessor also creates an active table.
        /// </summary>
        private bool _registerEvents;
        public event EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcText>> DaoUpdateEvent;

        /// <summary>
        /// Marks the accessor active and then reads one object; a second active call on the same
        /// accessor throws a plain Exception before any query runs.
        /// </summary>
        public DaoGcText ReadActiveObject(DaoGcTextPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;

            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        public DaoGcText ReadActiveObject(DaoGcTextPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Same rule as ReadActiveObject: one active query per accessor, with the exclusion list
        /// stored for the event handlers.
        /// </summary>
        public IList<DaoGcText> QueryActiveList(DaoGcTextPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;

            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        public IList<DaoGcText> QueryActiveList(DaoGcTextPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Detaches both handlers before disposing the kept table, so it raises no further
        /// notifications. Static tables are never kept, so there is nothing of theirs to release
        /// here.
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
    }
}
