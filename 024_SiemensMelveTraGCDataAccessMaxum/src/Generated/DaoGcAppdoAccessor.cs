/*
 * Maps rows of the "appdo" table to DaoGcAppdo objects and back. Reads build a select from a
 * primary key and an optional list of excluded column names, fetch a DataTable through the
 * inherited connection, and convert each row field by field. Writes build update, insert or delete
 * statements from the fields the object reports as used. QueryList, ReadObject and the three write
 * methods turn any failure into DaoGcCommonException, logging the message together with the SQL
 * text built so far. ReadActiveObject and QueryActiveList set a flag, never cleared, so that the
 * following read fetches an active table and subscribes to its row events; later row changes are
 * raised as DaoUpdateEvent notifications of type Update, Insert or Delete, and Dispose unhooks
 * those handlers and disposes the retained table.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

using System.Data;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// The same instance serves plain reads and writes, and at most one active query; the event
    /// state lives in _table, _registerEvents and _excludedFieldnames.
    /// </summary>
    internal class DaoGcAppdoAccessor : DBAccessBase, ITableAccessorEx<DaoGcAppdo, DaoGcAppdoPrimaryKey>, IActiveTableAccessor<DaoGcAppdo, DaoGcAppdoPrimaryKey>, ITableAccessor<DaoGcAppdo, DaoGcAppdoPrimaryKey>, IDisposable
    {
        /// <summary>
        /// Instance logger used for LogEvent on every error path, in addition to the per-method
        /// trace logger each method creates.
        /// </summary>
        private Logging log = Logging.GetInstance();

        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "appdo";
        /// <summary>
        /// Holds the table of the single active query so that Dispose can detach the row handlers
        /// and dispose it; it stays null for non-active reads.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Set only by ReadActiveObject and QueryActiveList and never reset. While true, every read
        /// on this instance requests an active table and subscribes to its row events.
        /// </summary>
        private bool _registerEvents;

        /// <summary>
        /// Static and shared by all instances; nothing in this class adds to it, and it stands for
        /// "exclude nothing" in the overloads and in ConvertRecordToObject.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// Column exclusions remembered from the active call so that the event handlers convert
        /// changed rows with the same columns as the initial read.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Returns a list of DaoGcAppdo which fulfil the filter condition. Column names in the excludedFieldNames list will be excluded
        /// (other columns will be returned).<br></br>
        /// If no records are returned an empty list will be returned. <br></br>
        /// </summary>
        public IList<DaoGcAppdo> QueryList(DaoGcAppdoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);

            // On success the list holds exactly one element per returned row, including rows that
            // failed to convert.
            IList<DaoGcAppdo> returnList = new List<DaoGcAppdo>();
            // Declared outside the try so the outer catch can report the index of the row being
            // processed: 0 if the failure happens before the loop, and Rows.Count if it happens
            // after the loop.
            int i = 0;
            // Kept outside the try so that the outer error message can include whatever SQL text
            // was built before the failure; it is empty if building failed.
            var sql = string.Empty;
            try
            {

                var selectBuilder = new SqlSelectBuilder(dbTable);
                // The primary key object supplies the filter condition of the select.
                selectBuilder.AddKeyBase(identifier);

                // With a null or empty exclusion list no explicit field list is added to the
                // builder. Otherwise each of the 20 known columns that is not excluded is added;
                // for example, excluding "text0" and "text1" adds the remaining 18 columns.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {

                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        selectBuilder.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        selectBuilder.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("ezid"))
                    {
                        selectBuilder.AddSelectField("ezid");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        selectBuilder.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("io_status"))
                    {
                        selectBuilder.AddSelectField("io_status");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        selectBuilder.AddSelectField("enable");
                    }
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        selectBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("value"))
                    {
                        selectBuilder.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("readback"))
                    {
                        selectBuilder.AddSelectField("readback");
                    }
                    if (!excludedFieldnames.Contains("text0"))
                    {
                        selectBuilder.AddSelectField("text0");
                    }
                    if (!excludedFieldnames.Contains("text1"))
                    {
                        selectBuilder.AddSelectField("text1");
                    }
                    if (!excludedFieldnames.Contains("limitapp"))
                    {
                        selectBuilder.AddSelectField("limitapp");
                    }
                    if (!excludedFieldnames.Contains("limitref"))
                    {
                        selectBuilder.AddSelectField("limitref");
                    }
                    if (!excludedFieldnames.Contains("hrdwrapp"))
                    {
                        selectBuilder.AddSelectField("hrdwrapp");
                    }
                    if (!excludedFieldnames.Contains("hrdwrref"))
                    {
                        selectBuilder.AddSelectField("hrdwrref");
                    }
                    if (!excludedFieldnames.Contains("auto_offtime"))
                    {
                        selectBuilder.AddSelectField("auto_offtime");
                    }
                    if (!excludedFieldnames.Contains("timerref"))
                    {
                        selectBuilder.AddSelectField("timerref");
                    }
                    if (!excludedFieldnames.Contains("startupvalue"))
                    {
                        selectBuilder.AddSelectField("startupvalue");
                    }
                    if (!excludedFieldnames.Contains("use_startupvalue"))
                    {
                        selectBuilder.AddSelectField("use_startupvalue");
                    }
                    if (!excludedFieldnames.Contains("injection"))
                    {
                        selectBuilder.AddSelectField("injection");
                    }

                }

                // Rendered once here, both for the debug log and for any later error message.
                sql = selectBuilder.ToString();

                logger.Debug(msg => string.Format(logInfoSql, sql));

                // The active variant is requested only when an active call has set
                // _registerEvents; only such a table gets the row handlers below.
                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                logger.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Despite its name, this counts rows whose conversion failed.
                int recordIsValidCounter = 0;

                // iterate through datatable
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];

                    // Created before the try so that a failed conversion still leaves an object to
                    // mark invalid. The assignment in the try never happens if
                    // ConvertRecordToObject throws.
                    var element = new DaoGcAppdo();
                    try
                    {
                        // The same exclusion list is applied here, so excluded properties keep
                        // their default values.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        returnList.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // A row that fails to convert does not abort the query; a placeholder
                        // carrying the error text is added in its place. For example, 5 rows with
                        // one bad row still give 5 elements, one marked invalid, and the counter
                        // ends at 1.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        returnList.Add(element);
                        recordIsValidCounter++;                        
                        logger.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                // One summary error entry is written for all failed rows, in addition to the
                // per-row warnings.
                if (recordIsValidCounter > 0)
                {
                    logger.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // EventRegistration
                if (_registerEvents)
                {
                    // The handlers are attached only after all rows are converted, so the initial
                    // load raises no notifications through this accessor.
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                    // Kept so that Dispose can detach these handlers later.
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the builder or the connection, reaches the
                // caller as DaoGcCommonException with the original exception as inner exception.
                string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            logger.Debug(msg => logInfoEnd2);
            return returnList;
        }



        /// <summary>
        /// Returns a DaoGcAppdo.<br></br>
        /// </summary>
        public DaoGcAppdo ReadObject(DaoGcAppdoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);

            var sqlSelect = string.Empty;
            DaoGcAppdo returnObject = null;
            try
            {
                var selectBuilder = new SqlSelectBuilder(dbTable);
                // The key is expected to identify a single record; the row count is checked below.
                selectBuilder.AddKeyBase(identifier);

                // Same column selection rule as in QueryList: a null or empty list adds no
                // explicit field list.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        selectBuilder.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        selectBuilder.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("ezid"))
                    {
                        selectBuilder.AddSelectField("ezid");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        selectBuilder.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("io_status"))
                    {
                        selectBuilder.AddSelectField("io_status");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        selectBuilder.AddSelectField("enable");
                    }
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        selectBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("value"))
                    {
                        selectBuilder.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("readback"))
                    {
                        selectBuilder.AddSelectField("readback");
                    }
                    if (!excludedFieldnames.Contains("text0"))
                    {
                        selectBuilder.AddSelectField("text0");
                    }
                    if (!excludedFieldnames.Contains("text1"))
                    {
                        selectBuilder.AddSelectField("text1");
                    }
                    if (!excludedFieldnames.Contains("limitapp"))
                    {
                        selectBuilder.AddSelectField("limitapp");
                    }
                    if (!excludedFieldnames.Contains("limitref"))
                    {
                        selectBuilder.AddSelectField("limitref");
                    }
                    if (!excludedFieldnames.Contains("hrdwrapp"))
                    {
                        selectBuilder.AddSelectField("hrdwrapp");
                    }
                    if (!excludedFieldnames.Contains("hrdwrref"))
                    {
                        selectBuilder.AddSelectField("hrdwrref");
                    }
                    if (!excludedFieldnames.Contains("auto_offtime"))
                    {
                        selectBuilder.AddSelectField("auto_offtime");
                    }
                    if (!excludedFieldnames.Contains("timerref"))
                    {
                        selectBuilder.AddSelectField("timerref");
                    }
                    if (!excludedFieldnames.Contains("startupvalue"))
                    {
                        selectBuilder.AddSelectField("startupvalue");
                    }
                    if (!excludedFieldnames.Contains("use_startupvalue"))
                    {
                        selectBuilder.AddSelectField("use_startupvalue");
                    }
                    if (!excludedFieldnames.Contains("injection"))
                    {
                        selectBuilder.AddSelectField("injection");
                    }

                }

                // Captured for the error message in the outer catch.
                sqlSelect = selectBuilder.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                logger.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row is required. With 0 rows or 2 or more rows an error is thrown
                // and no events are registered, even for an active read.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];

                    // Unlike QueryList, a conversion failure here is not turned into an invalid
                    // placeholder; it propagates to the outer catch and fails the whole read.
                    returnObject = ConvertRecordToObject(row, excludedFieldnames);

                    // EventRegistration
                    if (_registerEvents)
                    {
                        // Registered only after the single row has been converted successfully,
                        // and the table is kept for Dispose.
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }

                }
                else
                {
                    // The message carries the actual row count. For example, a key that matches
                    // nothing produces a message with "0".
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    logger.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // This exception is caught by the catch below and wrapped again, so the caller
                    // receives a DaoGcCommonException whose inner exception carries the row-count
                    // message.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // The SQL text is included in the message; it stays empty if the failure occurred
                // before rendering.
                string error = string.Format(errCommonError2, ex.Message, sqlSelect);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            logger.Debug(msg => logInfoEnd2);
            return returnObject;
        }

        /// <summary>
        /// Converts a record to a DaoGcAppdo-Object.
        /// </summary>
        private DaoGcAppdo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            var logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);

            // A null list is treated like an empty one, so every column is read. Callers such as
            // the event handlers can pass a null _excludedFieldnames safely.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcAppdo returnItem = null;
            try
            {
                // Properties for excluded columns are not assigned and keep whatever the
                // DaoGcAppdo constructor sets.
                returnItem = new DaoGcAppdo();

                if (!excludedFieldnames.Contains("application_id"))
                {
                    // The two key columns, application_id and id, pass an extra argument 0 that
                    // the other integer columns do not.
                    returnItem.Application_id = GetInt32FromDbField("application_id", row, 0);
                }
                if (!excludedFieldnames.Contains("id"))
                {
                    returnItem.Id = GetInt32FromDbField("id", row, 0);
                }
                if (!excludedFieldnames.Contains("ezid"))
                {
                    // Column types map as follows: integers via GetInt32FromDbField, text via
                    // GetStringFromDbField, flags via GetBooleanFromDbField. The getter must match
                    // the column type expected by the DaoGcAppdo property.
                    returnItem.Ezid = GetInt32FromDbField("ezid", row);
                }
                if (!excludedFieldnames.Contains("name"))
                {
                    returnItem.Name = GetStringFromDbField("name", row);
                }
                if (!excludedFieldnames.Contains("io_status"))
                {
                    returnItem.Io_status = GetInt32FromDbField("io_status", row);
                }
                if (!excludedFieldnames.Contains("enable"))
                {
                    returnItem.Enable = GetBooleanFromDbField("enable", row);
                }
                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    returnItem.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                }
                if (!excludedFieldnames.Contains("value"))
                {
                    returnItem.Value = GetBooleanFromDbField("value", row);
                }
                if (!excludedFieldnames.Contains("readback"))
                {
                    returnItem.Readback = GetBooleanFromDbField("readback", row);
                }
                if (!excludedFieldnames.Contains("text0"))
                {
                    returnItem.Text0 = GetStringFromDbField("text0", row);
                }
                if (!excludedFieldnames.Contains("text1"))
                {
                    returnItem.Text1 = GetStringFromDbField("text1", row);
                }
                if (!excludedFieldnames.Contains("limitapp"))
                {
                    returnItem.Limitapp = GetInt32FromDbField("limitapp", row);
                }
                if (!excludedFieldnames.Contains("limitref"))
                {
                    returnItem.Limitref = GetInt32FromDbField("limitref", row);
                }
                if (!excludedFieldnames.Contains("hrdwrapp"))
                {
                    returnItem.Hrdwrapp = GetInt32FromDbField("hrdwrapp", row);
                }
                if (!excludedFieldnames.Contains("hrdwrref"))
                {
                    returnItem.Hrdwrref = GetInt32FromDbField("hrdwrref", row);
                }
                if (!excludedFieldnames.Contains("auto_offtime"))
                {
                    returnItem.Auto_offtime = GetInt32FromDbField("auto_offtime", row);
                }
                if (!excludedFieldnames.Contains("timerref"))
                {
                    returnItem.Timerref = GetInt32FromDbField("timerref", row);
                }
                if (!excludedFieldnames.Contains("startupvalue"))
                {
                    returnItem.Startupvalue = GetBooleanFromDbField("startupvalue", row);
                }
                if (!excludedFieldnames.Contains("use_startupvalue"))
                {
                    returnItem.Use_startupvalue = GetBooleanFromDbField("use_startupvalue", row);
                }
                if (!excludedFieldnames.Contains("injection"))
                {
                    returnItem.Injection = GetBooleanFromDbField("injection", row);
                }            


            }
            catch (Exception ex)
            {
                // No SQL text is available at this level, so "n.a." fills the placeholder. Callers
                // usually wrap this exception again with their own message.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                logger.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            logger.Debug(msg => logInfoEnd2);

            return returnItem;
        }


        /// <summary>
        /// Writes only the properties that obj reports as used, so a partially filled object leaves
        /// the other columns untouched.
        /// </summary>
        public bool UpdateObject(DaoGcAppdo obj)
        {
            var logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);

            logger.Debug(input => obj.ToString());

            // The method either returns true or throws, because the catch rethrows.
            bool success = false;

            var sql = string.Empty;
            try
            {
                var updateBuiler = new SqlUpdateBuilder(dbTable);
                // Each column is included only when IsFieldUsed returns true for it; an object
                // with no used fields passes an empty value list to the builder.
                if (obj.IsFieldUsed("application_id"))
                {
                    // The key columns application_id and id are passed with true as the third
                    // argument; every other column below is passed with false.
                    updateBuiler.AddValueField("application_id", obj.Application_id, true);
                }
                if (obj.IsFieldUsed("id"))
                {
                    updateBuiler.AddValueField("id", obj.Id, true);
                }
                if (obj.IsFieldUsed("ezid"))
                {
                    updateBuiler.AddValueField("ezid", obj.Ezid, false);
                }
                if (obj.IsFieldUsed("name"))
                {
                    updateBuiler.AddValueField("name", obj.Name, false);
                }
                if (obj.IsFieldUsed("io_status"))
                {
                    updateBuiler.AddValueField("io_status", obj.Io_status, false);
                }
                if (obj.IsFieldUsed("enable"))
                {
                    updateBuiler.AddValueField("enable", obj.Enable, false);
                }
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    updateBuiler.AddValueField("hrdwr_id", obj.Hrdwr_id, false);
                }
                if (obj.IsFieldUsed("value"))
                {
                    updateBuiler.AddValueField("value", obj.Value, false);
                }
                if (obj.IsFieldUsed("readback"))
                {
                    updateBuiler.AddValueField("readback", obj.Readback, false);
                }
                if (obj.IsFieldUsed("text0"))
                {
                    updateBuiler.AddValueField("text0", obj.Text0, false);
                }
                if (obj.IsFieldUsed("text1"))
                {
                    updateBuiler.AddValueField("text1", obj.Text1, false);
                }
                if (obj.IsFieldUsed("limitapp"))
                {
                    updateBuiler.AddValueField("limitapp", obj.Limitapp, false);
                }
                if (obj.IsFieldUsed("limitref"))
                {
                    updateBuiler.AddValueField("limitref", obj.Limitref, false);
                }
                if (obj.IsFieldUsed("hrdwrapp"))
                {
                    updateBuiler.AddValueField("hrdwrapp", obj.Hrdwrapp, false);
                }
                if (obj.IsFieldUsed("hrdwrref"))
                {
                    updateBuiler.AddValueField("hrdwrref", obj.Hrdwrref, false);
                }
                if (obj.IsFieldUsed("auto_offtime"))
                {
                    updateBuiler.AddValueField("auto_offtime", obj.Auto_offtime, false);
                }
                if (obj.IsFieldUsed("timerref"))
                {
                    updateBuiler.AddValueField("timerref", obj.Timerref, false);
                }
                if (obj.IsFieldUsed("startupvalue"))
                {
                    updateBuiler.AddValueField("startupvalue", obj.Startupvalue, false);
                }
                if (obj.IsFieldUsed("use_startupvalue"))
                {
                    updateBuiler.AddValueField("use_startupvalue", obj.Use_startupvalue, false);
                }
                if (obj.IsFieldUsed("injection"))
                {
                    updateBuiler.AddValueField("injection", obj.Injection, false);
                }


                // Rendered before execution so that the error message can show the statement that
                // failed.
                sql = updateBuiler.ToString();
                logger.Debug(msg => string.Format(logInfoSql, sql));

                // The builder itself is executed, not the rendered string held in sql.
                connection.ExecuteNonQuery(updateBuiler);
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                // Failures reach the caller only as DaoGcCommonException; the false assignment
                // above is never returned.
                throw new DaoGcCommonException(error, ex);
            }

            logger.Debug(msg => logInfoEnd2);

            return success;
        }

        /// <summary>
        /// Inserts only the columns whose fields are marked as used; the column list comes from the
        /// same IsFieldUsed checks as UpdateObject, but without the third argument.
        /// </summary>
        public bool InsertObject(DaoGcAppdo obj)
        {
            var logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);

            logger.Debug(input => obj.ToString());

            bool success = false;

            var sql = string.Empty;
            try
            {
                var insertBuiler = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("application_id"))
                {
                    insertBuiler.AddValueField("application_id", obj.Application_id);
                }
                if (obj.IsFieldUsed("id"))
                {
                    insertBuiler.AddValueField("id", obj.Id);
                }
                if (obj.IsFieldUsed("ezid"))
                {
                    insertBuiler.AddValueField("ezid", obj.Ezid);
                }
                if (obj.IsFieldUsed("name"))
                {
                    insertBuiler.AddValueField("name", obj.Name);
                }
                if (obj.IsFieldUsed("io_status"))
                {
                    insertBuiler.AddValueField("io_status", obj.Io_status);
                }
                if (obj.IsFieldUsed("enable"))
                {
                    insertBuiler.AddValueField("enable", obj.Enable);
                }
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    insertBuiler.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("value"))
                {
                    insertBuiler.AddValueField("value", obj.Value);
                }
                if (obj.IsFieldUsed("readback"))
                {
                    insertBuiler.AddValueField("readback", obj.Readback);
                }
                if (obj.IsFieldUsed("text0"))
                {
                    insertBuiler.AddValueField("text0", obj.Text0);
                }
                if (obj.IsFieldUsed("text1"))
                {
                    insertBuiler.AddValueField("text1", obj.Text1);
                }
                if (obj.IsFieldUsed("limitapp"))
                {
                    insertBuiler.AddValueField("limitapp", obj.Limitapp);
                }
                if (obj.IsFieldUsed("limitref"))
                {
                    insertBuiler.AddValueField("limitref", obj.Limitref);
                }
                if (obj.IsFieldUsed("hrdwrapp"))
                {
                    insertBuiler.AddValueField("hrdwrapp", obj.Hrdwrapp);
                }
                if (obj.IsFieldUsed("hrdwrref"))
                {
                    insertBuiler.AddValueField("hrdwrref", obj.Hrdwrref);
                }
                if (obj.IsFieldUsed("auto_offtime"))
                {
                    insertBuiler.AddValueField("auto_offtime", obj.Auto_offtime);
                }
                if (obj.IsFieldUsed("timerref"))
                {
                    insertBuiler.AddValueField("timerref", obj.Timerref);
                }
                if (obj.IsFieldUsed("startupvalue"))
                {
                    insertBuiler.AddValueField("startupvalue", obj.Startupvalue);
                }
                if (obj.IsFieldUsed("use_startupvalue"))
                {
                    insertBuiler.AddValueField("use_startupvalue", obj.Use_startupvalue);
                }
                if (obj.IsFieldUsed("injection"))
                {
                    insertBuiler.AddValueField("injection", obj.Injection);
                }


                sql = insertBuiler.ToString();
                logger.Debug(msg => string.Format(logInfoSql, sql));

                // As with update, the builder object is executed and the rendered text is used
                // only for logging.
                connection.ExecuteNonQuery(insertBuiler);
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }


            logger.Debug(msg => logInfoEnd2);

            return success;
        }

        /// <summary>
        /// Deletes by the two key columns only; every other property of obj is ignored.
        /// </summary>
        public bool DeleteObject(DaoGcAppdo obj)
        {
            var logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);

            logger.Debug(input => obj.ToString());

            bool success = false;

            var sql = "";
            try
            {
                var deleteBuiler = new SqlDeleteBuilder(dbTable);
                // Both key values are always added, whether or not the fields are marked as used.
                deleteBuiler.AddValueArgument("application_id", obj.Application_id);
                deleteBuiler.AddValueArgument("id", obj.Id);

                sql = deleteBuiler.ToString();
                logger.Debug(msg => string.Format(logInfoSql, sql));

                // Returns true after execution whatever the number of affected rows; only an
                // exception signals failure.
                connection.ExecuteNonQuery(deleteBuiler);
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            logger.Debug(msg => logInfoEnd2);

            return success;
        }

        /// <summary>
        /// Factory for DaoGcAppdo. Result can used for method parameters etc.
        /// </summary>
        public DaoGcAppdo CreateObject()
        {
            // Returns a new, unfilled object; it is not stored by the accessor and causes no
            // database access.
            return new DaoGcAppdo();
        }

        /// <summary>
        /// An instance allows one active query in its lifetime, because _registerEvents is never
        /// reset, even by Dispose.
        /// </summary>
        public DaoGcAppdo ReadActiveObject(DaoGcAppdoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // throw error if already registered
            if (_registerEvents)
            {
                // A plain Exception is thrown here, not DaoGcCommonException.
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag is set before the read, so it stays set even if ReadObject throws. Any
            // later active call on this instance then fails at the check above.
            _registerEvents = true;
            // Stored before the read so that later row notifications use the same column
            // selection.
            _excludedFieldnames = excludedFieldnames;
            // ReadObject sees the flag, fetches an active table and registers the row handlers
            // only if exactly one row is found.
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Same one-shot rule as ReadActiveObject, but the handlers are registered for a table of
        /// any size, including an empty one.
        /// </summary>
        public IList<DaoGcAppdo> QueryActiveList(DaoGcAppdoPrimaryKey identifier, IList<string> excludedFieldnames)
        {

            // throw error if already registered
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Setting the flag first is what makes QueryList fetch an active table and attach the
            // handlers.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);

        }

        /// <summary>
        /// Handles rows of the retained active table. Only the Modified and Added states produce a
        /// notification; other states are ignored.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            var row = e.Row;

            //
            // attention !
            // in case a primary key has been modified (e.g. an a record has been updated),
            // the returned record row-state is added , since the row to be modified has been removed before !!


            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Conversion errors are not caught here, so a failing row propagates out of the
                // event handler as DaoGcCommonException.
                DaoGcAppdo dao = ConvertRecordToObject(row, _excludedFieldnames);
                // Nothing is raised when DaoUpdateEvent has no subscribers.
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppdo>(dao, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                // Besides genuinely new rows, this branch also receives rows whose primary key
                // changed, as the warning above explains; subscribers see those changes as Insert.
                DaoGcAppdo dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppdo>(dao, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Reports deletions of rows in the retained active table as Delete notifications.
        /// </summary>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            var row = e.Row;

            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // return not the actual DataRow! Orginal-Version
                DaoGcAppdo dao = mapOriginalPrimaryKeyToDao(row);

                if (DaoUpdateEvent != null)
                {
                    // The object passed carries only Application_id and Id; all other properties
                    // keep their defaults.
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppdo>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Primary-Key-Mapping-Helper for ROWSTATE=DELETE, which means that the record already has been deleted and
        /// and only the Orginal-Versions of the record data are available.
        /// </summary>
        private static DaoGcAppdo mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only the two key columns are read from the original row version, which is enough for
            // subscribers to identify the removed record.
            DaoGcAppdo dao = new DaoGcAppdo
            {
                Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
                Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row),
            };

            return dao;
        }

        /// <summary>
        /// Event for active queries.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcAppdo>> DaoUpdateEvent;


        /// <summary>
        /// Returns a list of DaoGcAppdo which fulfil the filter condition.<br></br>
        /// If no records are returned an empty list will be returned. <br></br>
        /// </summary>
        public IList<DaoGcAppdo> QueryActiveList(DaoGcAppdoPrimaryKey identifier)
        {
            // Delegates with the shared empty list, so every column is read and every column is
            // used in later notifications.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Returns a DaoGcAppdo.<br></br>
        /// </summary>
        public DaoGcAppdo ReadActiveObject(DaoGcAppdoPrimaryKey identifier)
        {
            // Same as the full overload with no columns excluded; the active-query limit still
            // applies.
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Returns a list of DaoGcAppdo which fulfil the filter condition.<br></br>
        /// If no records are returned an empty list will be returned. <br></br>
        /// </summary>
        public IList<DaoGcAppdo> QueryList(DaoGcAppdoPrimaryKey identifier)
        {
            // An empty exclusion list adds no explicit field list to the select, and the
            // conversion reads all 20 columns.
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Returns a DaoGcAppdo.<br></br>
        /// </summary>
        public DaoGcAppdo ReadObject(DaoGcAppdoPrimaryKey identifier)
        {
            // Fails unless the key matches exactly one row.
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Cleans up only the active-query state; plain reads retain no table.
        /// </summary>
        public override void Dispose()
        {
            // Null when no active read succeeded in registering handlers, for example when
            // ReadObject found no unique row.
            if (_table != null)
            {
                // Handlers are detached before disposing, so no notifications reach subscribers
                // after this point.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                // Cleared so that a second Dispose call does nothing; _registerEvents keeps its
                // value, so this instance still cannot start another active query.
                _table = null;
            }
        }

    }

}
