/*
 * Maps rows of the sys_sne_ai table to DaoGcSysSneAi objects and back. Reads build a
 * SqlSelectBuilder keyed by DaoGcSysSneAiPrimaryKey, optionally limited to the columns not
 * excluded, and ConvertRecordToObject turns each DataRow into an object. Writes build update,
 * insert or delete statements from the fields the object reports as used. Every failure is logged
 * to the trace and the event log, then rethrown as DaoGcCommonException. The active variants set a
 * per-instance flag so that the read builds an active table and hooks row handlers that raise
 * DaoUpdateEvent; that table is kept until Dispose unhooks and disposes it, and only one active
 * query is allowed per instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// State is per instance: the active flag, the kept table and the exclusion list the handlers
    /// reuse. Nothing in this class clears _registerEvents, so after one active query every later
    /// QueryList or ReadObject on the same instance also builds an active table.
    /// </summary>
    internal class DaoGcSysSneAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysSneAi, DaoGcSysSneAiPrimaryKey>
    {
        /// <summary>
        /// Every builder in this class is created with this single table name, so all generated SQL
        /// targets one table.
        /// </summary>
        private const string dbTable = "sys_sne_ai";

        /// <summary>
        /// Event-log sink used next to the per-call trace whenever an error is rethrown.
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Holds the active table so its handlers stay attached and Dispose can find it. It is null
        /// until an active read hooks handlers, and Dispose sets it back to null.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Set by ReadActiveObject and QueryActiveList before they delegate. QueryList and
        /// ReadObject read it to choose CreateActiveTable over CreateStaticTable and to decide
        /// whether to hook handlers.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Keeps the exclusions of the active call so that later change notifications convert rows
        /// with the same columns as the first read. It may hold null if the caller passed null. Its
        /// initializer is safe despite declaration order because static initializers run before any
        /// instance initializer.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Shared by all instances as the meaning "exclude nothing": the overloads without an
        /// exclusion list pass it, and ConvertRecordToObject substitutes it for null.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        #region ITableAccessor<DaoGcSysSneAi,DaoGcSysSneAiPrimaryKey> Members
        /// <summary>
        /// Fills a list (IList) of DaoGcSysSneAi with the data of a database select which uses all the members of DaoGcSysSneAiPrimaryKey in the WHERE clause.
        /// </summary>
        /// <param name="identifier">Instance of DaoGcSysSneAiPrimaryKey</param>
        /// <param name="excludedFieldnames">List of the fields, that shouldn't be retrieved from the database. Usefull if you don't need all data, but want to increase performance. Set it to NULL or an empty list, to get all fields from the database.</param>
        /// <returns>Returns IList of DaoGcSysSneAi</returns>
        public IList<DaoGcSysSneAi> QueryList(DaoGcSysSneAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace dao_trace = OBJECT.CS3Trace(this);
            dao_trace.Debug(msg => logInfoBeg2);

            // The result gets one element per returned row, including rows that failed to convert.
            // counter is declared outside the loop so that the outer catch can report the row
            // index reached.
            IList<DaoGcSysSneAi> ret = new List<DaoGcSysSneAi>();
            int counter = 0;
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
                // The WHERE clause is built from every member of the key object.
                selectBuilder.AddKeyBase(identifier);
                // An explicit column list is built only when something is excluded; with null or
                // an empty list no select field is added, and the column list is left to the
                // builder. Each of the fifteen columns below is added unless it is named.
                // Excluding "timestamp" and "rawvalue", for example, selects the other thirteen.
                // The key column hrdwr_id can be excluded like any other, and names that match no
                // column are ignored.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        selectBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        selectBuilder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        selectBuilder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        selectBuilder.AddSelectField("exclusive");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        selectBuilder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        selectBuilder.AddSelectField("chanformat");
                    }
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        selectBuilder.AddSelectField("timestamp");
                    }
                    if (!excludedFieldnames.Contains("fracfs_value"))
                    {
                        selectBuilder.AddSelectField("fracfs_value");
                    }
                    if (!excludedFieldnames.Contains("rawvalue"))
                    {
                        selectBuilder.AddSelectField("rawvalue");
                    }
                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        selectBuilder.AddSelectField("datatype");
                    }
                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        selectBuilder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        selectBuilder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("module_id"))
                    {
                        selectBuilder.AddSelectField("module_id");
                    }
                    if (!excludedFieldnames.Contains("channel"))
                    {
                        selectBuilder.AddSelectField("channel");
                    }
                    if (!excludedFieldnames.Contains("pic_id"))
                    {
                        selectBuilder.AddSelectField("pic_id");
                    }
                }
                // The SQL text is captured before execution so that both error paths can quote it.
                // It stays empty if building failed.
                sql = selectBuilder.ToString();
                dao_trace.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // Static table for plain reads, active table once an active call has set the flag.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                dao_trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Despite its name, this counts the rows whose conversion failed.
                int recordIsValidCounter = 0;
                for (counter = 0; counter < table.Rows.Count; counter++)
                {
                    DataRow row = table.Rows[counter];
                    // Created before the try so that, if conversion throws, this blank instance
                    // rather than a partly filled one is flagged and added.
                    DaoGcSysSneAi element = new DaoGcSysSneAi();
                    try
                    {
                        // The same exclusions are passed on, so columns that were not selected are
                        // not read from the row.
                        element = this.ConvertRecordToObject(row, excludedFieldnames);
                        ret.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // A failing row does not abort the query. It is added as an invalid
                        // placeholder that carries the message, the row index and the SQL. With 10
                        // rows where rows 3 and 7 fail, the list holds 10 entries, two of them
                        // with RecordIsValid false, and one summary error below reports '2'.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, counter.ToString(), sql);
                        ret.Add(element);
                        recordIsValidCounter++;
                        dao_trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                // One summary error per call, in addition to the per-row warnings.
                if (recordIsValidCounter > 0)
                {
                    dao_trace.Error(msg => string.Format(errCommonError2, " '" + recordIsValidCounter.ToString() + "' records found invalid", sql));
                }

                // Handlers are attached only after all rows have been converted. The table is then
                // kept in _table, so that Dispose can detach them.
                if (_registerEvents)
                {
                    table.RowChanged += new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                    table.RowDeleted += new System.Data.DataRowChangeEventHandler(this.table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Reached when building, executing or tracing fails, or from errors outside the
                // per-row try. counter is the row index reached, and 0 if the failure came before
                // the loop. The original exception stays as the inner exception.
                string error = string.Format(errCommonErrorLoop2, ex.Message, counter.ToString(), sql);
                dao_trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            dao_trace.Debug(msg => logInfoEnd2);
            return ret;
        }

        /// <summary>
        /// Fills an instance of DaoGcSysSneAi via a database select which uses all the members of DaoGcSysSneAiPrimaryKey in the WHERE clause.
        /// </summary>
        /// <param name="identifier">Instance of DaoGcSysSneAiPrimaryKey</param>
        /// <param name="excludedFieldnames">List of the fields, that shouldn't be retrieved from the database. Usefull if you don't need all data, but want to increase performance. Set it to NULL or an empty list, to get all fields from the database.</param>
        /// <returns>Returns instance of DaoGcSysSneAi; throws if not exactly one record was retrieved</returns>
        public DaoGcSysSneAi ReadObject(DaoGcSysSneAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace dao_trace = OBJECT.CS3Trace(this);
            dao_trace.Debug(msg => logInfoBeg2);

            string sql = string.Empty;

            // The method either returns a converted object or throws; null is never returned.
            DaoGcSysSneAi ret = null;
            try
            {
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
                // Column selection follows the same rules as QueryList, including no select field
                // when nothing is excluded.
                selectBuilder.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        selectBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        selectBuilder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        selectBuilder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        selectBuilder.AddSelectField("exclusive");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        selectBuilder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        selectBuilder.AddSelectField("chanformat");
                    }
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        selectBuilder.AddSelectField("timestamp");
                    }
                    if (!excludedFieldnames.Contains("fracfs_value"))
                    {
                        selectBuilder.AddSelectField("fracfs_value");
                    }
                    if (!excludedFieldnames.Contains("rawvalue"))
                    {
                        selectBuilder.AddSelectField("rawvalue");
                    }
                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        selectBuilder.AddSelectField("datatype");
                    }
                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        selectBuilder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        selectBuilder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("module_id"))
                    {
                        selectBuilder.AddSelectField("module_id");
                    }
                    if (!excludedFieldnames.Contains("channel"))
                    {
                        selectBuilder.AddSelectField("channel");
                    }
                    if (!excludedFieldnames.Contains("pic_id"))
                    {
                        selectBuilder.AddSelectField("pic_id");
                    }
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
                // Unlike QueryList, the count is logged here as a number, not as a string.
                dao_trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
                // Exactly one row is required. With 0 or 2 or more rows the error is logged and
                // thrown here, then caught below, logged again and wrapped in a second
                // DaoGcCommonException. The caller therefore finds the row-count message on the
                // inner exception.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcSysSneAi element = this.ConvertRecordToObject(row, excludedFieldnames);
                    ret = element;
                    // Handlers are hooked only on success. If an active read returns 0 or 2 or
                    // more rows, no table is kept, yet _registerEvents stays set.
                    if (_registerEvents)
                    {
                        table.RowChanged += new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                        table.RowDeleted += new System.Data.DataRowChangeEventHandler(this.table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    dao_trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // Also catches conversion errors from ConvertRecordToObject, which arrive here
                // already wrapped once.
                string error = string.Format(errCommonError2, ex.Message, sql);
                dao_trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            dao_trace.Debug(msg => logInfoEnd2);
            return ret;
        }

        /// <summary>
        /// Converts a DataRow into an instance of DaoGcSysSneAi
        /// </summary>
        /// <param name="row">DataRow</param>
        /// <param name="excludedFieldnames">List of the fields, that shouldn't be retrieved from the database. Usefull if you don't need all data, but want to increase performance. Set it to NULL or an empty list, to get all fields from the database.</param>
        /// <returns>Returns instance of DaoGcSysSneAi</returns>
        private DaoGcSysSneAi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace dao_trace = OBJECT.CS3Trace(this);
            dao_trace.Debug(msg => logInfoBeg2);
            // Substituting the shared empty list lets every Contains check below run without a
            // null test, and null then means "convert all columns".
            if (excludedFieldnames == null) { excludedFieldnames = emptyList; }
            DaoGcSysSneAi ret = null;
            try
            {
                ret = new DaoGcSysSneAi();
                // Each column is read only if it is not excluded, so excluded properties keep the
                // values of a new DaoGcSysSneAi. hrdwr_id and module_id are read as strings,
                // exclusive and scanenable as booleans, timestamp as DateTime, fracfs_value as
                // double, and the rest as Int32.
                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    ret.Hrdwr_id = this.GetStringFromDbField("hrdwr_id", row);
                }
                if (!excludedFieldnames.Contains("adhref"))
                {
                    ret.Adhref = this.GetInt32FromDbField("adhref", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    ret.Status = this.GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("exclusive"))
                {
                    ret.Exclusive = this.GetBooleanFromDbField("exclusive", row);
                }
                if (!excludedFieldnames.Contains("type"))
                {
                    ret.Type = this.GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("chanformat"))
                {
                    ret.Chanformat = this.GetInt32FromDbField("chanformat", row);
                }
                if (!excludedFieldnames.Contains("timestamp"))
                {
                    ret.Timestamp = this.GetDateTimeFromDbField("timestamp", row);
                }
                if (!excludedFieldnames.Contains("fracfs_value"))
                {
                    ret.Fracfs_value = this.GetDoubleFromDbField("fracfs_value", row);
                }
                if (!excludedFieldnames.Contains("rawvalue"))
                {
                    ret.Rawvalue = this.GetInt32FromDbField("rawvalue", row);
                }
                if (!excludedFieldnames.Contains("datatype"))
                {
                    ret.Datatype = this.GetInt32FromDbField("datatype", row);
                }
                if (!excludedFieldnames.Contains("scanenable"))
                {
                    ret.Scanenable = this.GetBooleanFromDbField("scanenable", row);
                }
                if (!excludedFieldnames.Contains("scanrate"))
                {
                    ret.Scanrate = this.GetInt32FromDbField("scanrate", row);
                }
                if (!excludedFieldnames.Contains("module_id"))
                {
                    ret.Module_id = this.GetStringFromDbField("module_id", row);
                }
                if (!excludedFieldnames.Contains("channel"))
                {
                    ret.Channel = this.GetInt32FromDbField("channel", row);
                }
                if (!excludedFieldnames.Contains("pic_id"))
                {
                    ret.Pic_id = this.GetInt32FromDbField("pic_id", row);
                }
            }
            catch (Exception ex)
            {
                // "n.a." stands where the SQL would go, because only a row is at hand. QueryList
                // catches this per row, ReadObject wraps it again, and when a handler calls this
                // method the exception leaves the handler.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                dao_trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            dao_trace.Debug(msg => logInfoEnd2);
            return ret;
        }

        /// <summary>
        /// Updates data in the database with the information of a DaoGcSysSneAi.
        /// </summary>
        /// <param name="obj">Instance of DaoGcSysSneAi</param>
        /// <returns>Returns True, if successful</returns>
        public bool UpdateObject(DaoGcSysSneAi obj)
        {
            CS3Trace dao_trace = OBJECT.CS3Trace(this);
            dao_trace.Debug(msg => logInfoBeg2);
            // The incoming object is traced before any SQL is built, so a failing update still
            // shows its input.
            dao_trace.Debug(input => obj.ToString());
            bool ret = false;
            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder(dbTable);
                // Only fields the object reports as used become SET values, so a partly filled
                // object changes just those columns. hrdwr_id is the only field passed with the
                // extra true argument.
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    updateBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                }
                if (obj.IsFieldUsed("adhref"))
                {
                    updateBuilder.AddValueField("adhref", obj.Adhref);
                }
                if (obj.IsFieldUsed("status"))
                {
                    updateBuilder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("exclusive"))
                {
                    updateBuilder.AddValueField("exclusive", obj.Exclusive);
                }
                if (obj.IsFieldUsed("type"))
                {
                    updateBuilder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("chanformat"))
                {
                    updateBuilder.AddValueField("chanformat", obj.Chanformat);
                }
                if (obj.IsFieldUsed("timestamp"))
                {
                    updateBuilder.AddValueField("timestamp", obj.Timestamp);
                }
                if (obj.IsFieldUsed("fracfs_value"))
                {
                    updateBuilder.AddValueField("fracfs_value", obj.Fracfs_value);
                }
                if (obj.IsFieldUsed("rawvalue"))
                {
                    updateBuilder.AddValueField("rawvalue", obj.Rawvalue);
                }
                if (obj.IsFieldUsed("datatype"))
                {
                    updateBuilder.AddValueField("datatype", obj.Datatype);
                }
                if (obj.IsFieldUsed("scanenable"))
                {
                    updateBuilder.AddValueField("scanenable", obj.Scanenable);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    updateBuilder.AddValueField("scanrate", obj.Scanrate);
                }
                if (obj.IsFieldUsed("module_id"))
                {
                    updateBuilder.AddValueField("module_id", obj.Module_id);
                }
                if (obj.IsFieldUsed("channel"))
                {
                    updateBuilder.AddValueField("channel", obj.Channel);
                }
                if (obj.IsFieldUsed("pic_id"))
                {
                    updateBuilder.AddValueField("pic_id", obj.Pic_id);
                }

                // The text is kept for tracing and error messages; the builder itself is what gets
                // executed.
                sql = updateBuilder.ToString();
                dao_trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(updateBuilder);

                // The method only ever returns true, because every failure is rethrown as
                // DaoGcCommonException, so callers cannot receive false.
                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                dao_trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            dao_trace.Debug(msg => logInfoEnd2);
            return ret;
        }

        /// <summary>
        /// Inserts data into the database with the information of an instance of DaoGcSysSneAi.
        /// </summary>
        /// <param name="obj">Instance of DaoGcSysSneAi</param>
        /// <returns>Returns True, if successful</returns>
        public bool InsertObject(DaoGcSysSneAi obj)
        {
            CS3Trace dao_trace = OBJECT.CS3Trace(this);
            dao_trace.Debug(msg => logInfoBeg2);
            dao_trace.Debug(input => obj.ToString());

            bool ret = false;
            string sql = string.Empty;
            try
            {
                SqlInsertBuilder insertBuilder = new SqlInsertBuilder(dbTable);
                // Fields not marked as used are left out of the insert entirely, and omitted
                // columns get whatever the table defines for them. Unlike in UpdateObject,
                // hrdwr_id is added here without the extra flag.
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    insertBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("adhref"))
                {
                    insertBuilder.AddValueField("adhref", obj.Adhref);
                }
                if (obj.IsFieldUsed("status"))
                {
                    insertBuilder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("exclusive"))
                {
                    insertBuilder.AddValueField("exclusive", obj.Exclusive);
                }
                if (obj.IsFieldUsed("type"))
                {
                    insertBuilder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("chanformat"))
                {
                    insertBuilder.AddValueField("chanformat", obj.Chanformat);
                }
                if (obj.IsFieldUsed("timestamp"))
                {
                    insertBuilder.AddValueField("timestamp", obj.Timestamp);
                }
                if (obj.IsFieldUsed("fracfs_value"))
                {
                    insertBuilder.AddValueField("fracfs_value", obj.Fracfs_value);
                }
                if (obj.IsFieldUsed("rawvalue"))
                {
                    insertBuilder.AddValueField("rawvalue", obj.Rawvalue);
                }
                if (obj.IsFieldUsed("datatype"))
                {
                    insertBuilder.AddValueField("datatype", obj.Datatype);
                }
                if (obj.IsFieldUsed("scanenable"))
                {
                    insertBuilder.AddValueField("scanenable", obj.Scanenable);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    insertBuilder.AddValueField("scanrate", obj.Scanrate);
                }
                if (obj.IsFieldUsed("module_id"))
                {
                    insertBuilder.AddValueField("module_id", obj.Module_id);
                }
                if (obj.IsFieldUsed("channel"))
                {
                    insertBuilder.AddValueField("channel", obj.Channel);
                }
                if (obj.IsFieldUsed("pic_id"))
                {
                    insertBuilder.AddValueField("pic_id", obj.Pic_id);
                }

                // Captured before execution so that the catch can quote the statement that failed.
                sql = insertBuilder.ToString();
                dao_trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(insertBuilder);

                // As with UpdateObject, a normal return is always true and failures arrive as
                // exceptions.
                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                dao_trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            dao_trace.Debug(msg => logInfoEnd2);
            return ret;
        }

        /// <summary>
        /// Deletes data in the database with the information of an instance of DaoGcSysSneAi.
        /// </summary>
        /// <param name="obj">Instance of DaoGcSysSneAi</param>
        /// <returns>Returns True, if successful</returns>
        public bool DeleteObject(DaoGcSysSneAi obj)
        {
            CS3Trace dao_trace = OBJECT.CS3Trace(this);
            dao_trace.Debug(msg => logInfoBeg2);
            dao_trace.Debug(input => obj.ToString());
            bool ret = false;
            string sql = "";
            try
            {
                SqlDeleteBuilder deleteBuilder = new SqlDeleteBuilder(dbTable);
                // Only hrdwr_id selects what is deleted; every other property of obj is ignored,
                // so Hrdwr_id must hold the intended key.
                deleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = deleteBuilder.ToString();
                dao_trace.Debug(msg => string.Format(logInfoSql, sql));
                // Success means the statement ran without throwing; the number of affected rows is
                // not checked.
                connection.ExecuteNonQuery(deleteBuilder);

                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                dao_trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            dao_trace.Debug(msg => logInfoEnd2);
            return ret;
        }

        /// <summary>
        /// Create an instance of DaoGcSysSneAi.
        /// </summary>
        /// <returns>Returns the instance of DaoGcSysSneAi</returns>
        public DaoGcSysSneAi CreateObject()
        {
            // No database access: this returns a new, empty instance for the caller to fill before
            // InsertObject or UpdateObject.
            DaoGcSysSneAi ret = new DaoGcSysSneAi();
            return ret;
        }
        #endregion

        #region ITableAccessorEx<DaoGcSysSneAi, DaoGcSysSneAiPrimaryKey> Members
        /// <summary>
        /// Fills an instance of DaoGcSysSneAi via an active database select which uses all the members of DaoGcSysSneAiPrimaryKey in the WHERE clause.
        /// </summary>
        /// <param name="identifier">Instance of DaoGcSysSneAiPrimaryKey</param>
        /// <param name="excludedFieldnames">List of the fields, that shouldn't be retrieved from the database. Usefull if you don't need all data, but want to increase performance. Set it to NULL or an empty list, to get all fields from the database.</param>
        /// <returns>Returns instance of DaoGcSysSneAi</returns>
        public DaoGcSysSneAi ReadActiveObject(DaoGcSysSneAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // The flag is set before the read and is not cleared if the read throws, so even a
            // failed active read blocks any further active call on this instance.
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored before delegating because the handlers reuse it for every later conversion,
            // long after this call returns.
            _excludedFieldnames = excludedFieldnames;
            return this.ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Fills a list of DaoGcSysSneAi via an active database select which uses all the members of DaoGcSysSneAiPrimaryKey in the WHERE clause.
        /// Active means a DataTable is used as underlying structure for the database select and will be monitored via events. Everytime,
        /// there are changing values in the database, the DataTable will change and create an .NET Event.
        /// </summary>
        /// <param name="identifier">Instance of DaoGcSysSneAiPrimaryKey</param>
        /// <param name="excludedFieldnames">List of the fields, that shouldn't be retrieved from the database. Usefull if you don't need all data, but want to increase performance. Set it to NULL or an empty list, to get all fields from the database.</param>
        /// <returns>Returns IList of DaoGcSysSneAi</returns>
        public IList<DaoGcSysSneAi> QueryActiveList(DaoGcSysSneAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // This is the same guard as in ReadActiveObject and is shared with it, so an instance
            // allows either one active list or one active object, not both.
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            // QueryList sees the flag, builds an active table, hooks the handlers and keeps the
            // table. Rows that fail to convert are still returned as invalid placeholders.
            return this.QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Eventhandler to call, when the underlying DataTable changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Used to retrieve the DataRow which changed via DataRowChangeEventArgs.Row</param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only two states raise a notification: Modified becomes Update and Added becomes
            // Insert. Any other state the row is in when the event fires is ignored.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Converted with the exclusions of the active call, so properties of excluded
                // columns keep their default values in the notification.
                DaoGcSysSneAi obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (this.DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAi>(obj, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSysSneAi obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (this.DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAi>(obj, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Eventhandler to call, when a row of the underlying DataTable was deleted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Used to retrieve the DataRow which changed via DataRowChangeEventArgs.Row</param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only rows in the Deleted state are reported. A Delete notification carries an object
            // in which only the key is filled.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcSysSneAi obj = mapOriginalPrimaryKeyToDao(row);
                if (this.DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAi>(obj, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// This is used to get the value of the Primarykey columns from the original row, because it will automatically
        /// be set to null, when the row state is "deleted". So simply use this method to get the value before it gets
        /// ruined somewhere in the accessor.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static DaoGcSysSneAi mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only hrdwr_id is filled, which is the same column DeleteObject uses to identify a
            // row. All other properties stay at their defaults.
            DaoGcSysSneAi obj = new DaoGcSysSneAi();

            obj.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);

            return obj;
        }

        /// <summary>
        /// A single event serves all active notifications, and ActiveDataNotificationType in the
        /// arguments distinguishes Insert, Update and Delete. It is raised only from the two row
        /// handlers, so it fires only after an active read has hooked them.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysSneAi>> DaoUpdateEvent;

        #endregion

        #region IActiveTableAccessor<DaoGcSysSneAi, DaoGcSysSneAiPrimaryKey> Members

        /// <summary>
        /// Passes the shared empty list, so every column is selected and converted; the
        /// one-active-query guard still applies.
        /// </summary>
        public IList<DaoGcSysSneAi> QueryActiveList(DaoGcSysSneAiPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Same as the overload with exclusions, given an empty list: all columns, exactly one row,
        /// one active query per instance.
        /// </summary>
        public DaoGcSysSneAi ReadActiveObject(DaoGcSysSneAiPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// With the shared empty list no select field is added, so the read is neither restricted
        /// nor active unless the flag is already set.
        /// </summary>
        public IList<DaoGcSysSneAi> QueryList(DaoGcSysSneAiPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Throws unless exactly one row matches the key.
        /// </summary>
        public DaoGcSysSneAi ReadObject(DaoGcSysSneAiPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        #endregion

        /// <summary>
        /// Detaching with new delegate instances works because delegate removal matches target and
        /// method. The table is disposed and cleared, so a second Dispose does nothing.
        /// _registerEvents stays set, so the instance still refuses another active query.
        /// </summary>
        public override void Dispose()
        {
            if( _table != null )
            {
                _table.RowChanged -= new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                _table.RowDeleted -= new System.Data.DataRowChangeEventHandler(this.table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }
    }
}
