/*
 * Reads and writes rows of the table named in dbTable, mapping each row to a DaoGcSysDviAo and
 * back. The read methods build a select from the key and an optional exclusion list, get a table
 * from the inherited connection, and turn each row into an object through ConvertRecordToObject.
 * Insert and update write only the fields the object reports as used, and delete matches on the
 * hardware id field alone. The active entry points set _registerEvents before calling the same
 * read path, which then creates an active table and subscribes row handlers. Those handlers raise
 * DaoUpdateEvent, and Dispose unsubscribes them and gives the table back to the connection that
 * created it.
 */
#region using

using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DataAccess.Maxum.ConventionHelper;

#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{

    internal class DaoGcSysDviAoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDviAo, DaoGcSysDviAoPrimaryKey>
    {
        #region internal data

        /// <summary>
        /// Every select, insert, update and delete builder in this class is created with this table
        /// name.
        /// </summary>
        private const string dbTable = "sys_dvi_ao"; //TABLENAME

        /// <summary>
        /// Shared event log. Each failure is written here as well as to the per-call trace before
        /// it is rethrown.
        /// </summary>
        private Logging log = Logging.GetInstance();

        /// <summary>
        ///   Only used holding the original active Datatable to
        ///   deregister its event handler
        /// </summary>
        private DataTable _table = null;

        /// <summary>
        /// The connection that created _table is kept with it, so that Dispose can hand the table
        /// back to that same connection.
        /// </summary>
        private DbAccess.RtrdbConnection _con = null;

        /// <summary>
        /// The read methods check this flag to choose between a static and an active table. The
        /// active entry points check it to refuse a second active query on the same instance.
        /// </summary>
        private bool _registerEvents = false;

        /// <summary>
        /// One static list shared by all instances and passed as the default "nothing excluded"
        /// argument. Adding to it would change the default for every accessor.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Keeps the exclusions of the active query so that the row handlers convert changed rows
        /// with the same columns the query selected.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        #endregion

        /// <summary>
        /// Returns one element per row that matches the key. A row that fails to convert is still
        /// added, as a blank object flagged invalid, so the result count always equals the row
        /// count. Example: with 5 rows where row 2 fails, the result has 5 elements, element 2 has
        /// RecordIsValid false, and one summary error is logged.
        /// </summary>
        public IList<DaoGcSysDviAo> QueryList(DaoGcSysDviAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // A per-call trace logger. The messages are passed as lambdas, so text is built only
            // when that level is written.
            CS3Trace loggerLocal = OBJECT.CS3Trace(this);

            //log output, e.g.  DaoGcSysDviAoAccessor   QueryList _fieldnames db_ver
            loggerLocal.Debug(msg => logInfoBeg2);

            IList<DaoGcSysDviAo> result = new List<DaoGcSysDviAo>();

            // Declared outside the try so that the outer catch can report the row index reached.
            // It is 0 if the failure happens before the loop.
            int i = 0;
            // Kept outside the try so that every error message can include the statement. It stays
            // empty if building the select fails.
            string sql = string.Empty;
            try
            {
                //retrieve from Db
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(dbTable); //TABLENAME
                sqlSelectBuilder.AddKeyBase(identifier);
                // With a null or empty exclusion list no field is added here, so the builder's own
                // column default applies. Otherwise each field that is not excluded is named
                // explicitly, and ConvertRecordToObject must skip the same fields, because they
                // are absent from the row.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_HRDWR_ID))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_HRDWR_ID);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_ADHREF))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_ADHREF);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_STATUS))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_STATUS);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_EXCLUSIVE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_EXCLUSIVE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_TYPE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_TYPE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_CHANFORMAT))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_CHANFORMAT);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_FRACFS_VALUE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_FRACFS_VALUE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_RAWVALUE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_RAWVALUE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_RAMPABLE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_RAMPABLE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_DATATYPE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_DATATYPE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_USE_FAILSAFE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_USE_FAILSAFE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_DVI_ID))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_DVI_ID);
                    }
                }

                sql = sqlSelectBuilder.ToString();
                loggerLocal.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // In active mode (set by ReadActiveObject or QueryActiveList) the connection
                // supplies a table whose later row changes fire the handlers subscribed below.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelectBuilder);
                }
                // Logs the number of rows returned before conversion. This is also the number of
                // elements the result will hold.
                loggerLocal.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Despite its name, this counts the rows whose conversion threw.
                int recordIsValidCounter = 0;

                //
                // 2) iterate retrieved records and convert each of them to a DAO Object
                //
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // The object is created before the try so that the catch has something to
                    // flag. On success it is replaced by the converted object.
                    DaoGcSysDviAo element = new DaoGcSysDviAo();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        result.Add(element);
                    }
                    catch (System.Exception e)
                    {
                        element.RecordIsValid = false;
                        // Records the exception message, the row index and the select text on the
                        // element itself, so callers can see why that row is invalid.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                        result.Add(element);
                        recordIsValidCounter++;
                        loggerLocal.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                // Logs one error summarising the number of invalid rows, in addition to the
                // warning logged for each row.
                if (recordIsValidCounter > 0)
                {
                    loggerLocal.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row has been converted. The table and its
                // connection are stored so that Dispose can detach them.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = connection;
                }
            }
            catch (System.Exception e)
            {
                // Any failure outside the per-row conversion, including from the connection, is
                // logged to the trace and the event log and rethrown wrapped with the original as
                // inner exception.
                string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                loggerLocal.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            //log output, e.g.  DaoGcSysDviAoAccessor   QueryList _result db_ver
            loggerLocal.Debug(msg => logInfoEnd2);

            return result;
        }

        /// <summary>
        /// Returns the single row that matches the key. Unlike QueryList, a conversion failure is
        /// not tolerated and ends the call with an exception.
        /// </summary>
        public DaoGcSysDviAo ReadObject(DaoGcSysDviAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            //log output, e.g.  DaoGcSysDviAoAccessor   Read db_ver
            CS3Trace loggerLocal = OBJECT.CS3Trace(this);

            loggerLocal.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcSysDviAo result = null;
            try
            {
                //
                // 1) Query records... i. e. retrieve from Db
                //
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(dbTable); //TABLENAME
                sqlSelectBuilder.AddKeyBase(identifier);
                // Same column selection as QueryList. The exclusion list given here must also
                // reach ConvertRecordToObject below, so that skipped columns are not read.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_HRDWR_ID))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_HRDWR_ID);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_ADHREF))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_ADHREF);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_STATUS))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_STATUS);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_EXCLUSIVE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_EXCLUSIVE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_TYPE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_TYPE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_CHANFORMAT))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_CHANFORMAT);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_FRACFS_VALUE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_FRACFS_VALUE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_RAWVALUE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_RAWVALUE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_RAMPABLE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_RAMPABLE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_DATATYPE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_DATATYPE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_USE_FAILSAFE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_USE_FAILSAFE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE);
                    }
                    if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_DVI_ID))
                    {
                        sqlSelectBuilder.AddSelectField(DaoGcSysDviAo.FIELD_DVI_ID);
                    }
                }
                // Unlike QueryList, the built statement is not traced here, but it is still kept
                // for the error message.
                sql = sqlSelectBuilder.ToString();
                DataTable table = null;
                // Table choice depends on _registerEvents, exactly as in QueryList.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelectBuilder);
                }
                loggerLocal.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                //
                // 2) convert retrieved row Ti a DAO Object
                //
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcSysDviAo element = ConvertRecordToObject(row, excludedFieldnames);
                    result = element;
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    // Example: 3 matching rows produce errNoUnicRecord2 formatted with "3".
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    loggerLocal.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // This throw is inside the try, so the catch below logs it again and wraps it
                    // once more. Callers receive a DaoGcCommonException whose message is built
                    // from errCommonError2 and whose inner exception carries the row count.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (System.Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, sql);
                loggerLocal.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            loggerLocal.Debug(msg => logInfoEnd2);

            return result;
        }

        /// <summary>
        /// Builds a new object and fills every field not in the exclusion list from the row, using
        /// the inherited typed readers. Excluded fields keep the defaults of a new DaoGcSysDviAo.
        /// </summary>
        private DaoGcSysDviAo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            //log output, e.g.  DaoGcSysDviAo   ConvertRecordToObject db_ver
            CS3Trace loggerLocal = OBJECT.CS3Trace(this);

            loggerLocal.Debug(msg => logInfoBeg2);
            // A null list is treated the same as an empty one, so every field is read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcSysDviAo result = null;
            try
            {
                //
                // define result
                //
                result = new DaoGcSysDviAo();

                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_HRDWR_ID))
                {
                    // The hardware id is read as a string. It is also the one value the delete and
                    // row-deleted paths rely on.
                    result.Hrdwr_id = GetStringFromDbField(DaoGcSysDviAo.FIELD_HRDWR_ID, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_ADHREF))
                {
                    result.Adhref = GetInt32FromDbField(DaoGcSysDviAo.FIELD_ADHREF, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_STATUS))
                {
                    result.Status = GetInt32FromDbField(DaoGcSysDviAo.FIELD_STATUS, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_EXCLUSIVE))
                {
                    // Exclusive, Rampable and Use_failsafe are read as booleans. Fracfs_value and
                    // Failsafe_value are read as doubles, and the remaining fields as Int32.
                    result.Exclusive = GetBooleanFromDbField(DaoGcSysDviAo.FIELD_EXCLUSIVE, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_TYPE))
                {
                    result.Type = GetInt32FromDbField(DaoGcSysDviAo.FIELD_TYPE, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_CHANFORMAT))
                {
                    result.Chanformat = GetInt32FromDbField(DaoGcSysDviAo.FIELD_CHANFORMAT, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_FRACFS_VALUE))
                {
                    result.Fracfs_value = GetDoubleFromDbField(DaoGcSysDviAo.FIELD_FRACFS_VALUE, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_RAWVALUE))
                {
                    result.Rawvalue = GetInt32FromDbField(DaoGcSysDviAo.FIELD_RAWVALUE, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_RAMPABLE))
                {
                    result.Rampable = GetBooleanFromDbField(DaoGcSysDviAo.FIELD_RAMPABLE, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_DATATYPE))
                {
                    result.Datatype = GetInt32FromDbField(DaoGcSysDviAo.FIELD_DATATYPE, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_USE_FAILSAFE))
                {
                    result.Use_failsafe = GetBooleanFromDbField(DaoGcSysDviAo.FIELD_USE_FAILSAFE, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE))
                {
                    result.Failsafe_value = GetDoubleFromDbField(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE, row);
                }
                if (!excludedFieldnames.Contains(DaoGcSysDviAo.FIELD_DVI_ID))
                {
                    result.Dvi_id = GetInt32FromDbField(DaoGcSysDviAo.FIELD_DVI_ID, row);
                }
            }
            catch (System.Exception e)
            {
                // "n.a." stands in the statement position because conversion works on an already
                // fetched row and has no SQL of its own.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                loggerLocal.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            loggerLocal.Debug(msg => logInfoEnd2);

            return result;
        }



        /// <summary>
        /// Writes only the fields the object reports through IsFieldUsed, so an object with just a
        /// few used fields updates just those columns. It returns true or throws, because the catch
        /// always rethrows.
        /// </summary>
        public bool UpdateObject(DaoGcSysDviAo obj)
        {
            CS3Trace loggerLocal = OBJECT.CS3Trace(this);

            loggerLocal.Debug(msg => logInfoBeg2);
            loggerLocal.Debug(input => obj.ToString());

            bool success = false;
            string sql = string.Empty;
            try
            {
                //
                // 1) generate SQL
                //
                SqlUpdateBuilder sqlUpdateBuilder = new SqlUpdateBuilder(dbTable); //TABLENAME
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_HRDWR_ID))
                {
                    // The hardware id is the only field passed with the third argument true. Every
                    // other field passes false, so keep this distinction when adding fields.
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_HRDWR_ID, obj.Hrdwr_id, true);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_ADHREF))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_ADHREF, obj.Adhref, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_STATUS))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_STATUS, obj.Status, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_EXCLUSIVE))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_EXCLUSIVE, obj.Exclusive, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_TYPE))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_TYPE, obj.Type, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_CHANFORMAT))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_CHANFORMAT, obj.Chanformat, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_FRACFS_VALUE))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_FRACFS_VALUE, obj.Fracfs_value, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_RAWVALUE))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_RAWVALUE, obj.Rawvalue, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_RAMPABLE))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_RAMPABLE, obj.Rampable, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_DATATYPE))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_DATATYPE, obj.Datatype, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_USE_FAILSAFE))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_USE_FAILSAFE, obj.Use_failsafe, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE, obj.Failsafe_value, false);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_DVI_ID))
                {
                    sqlUpdateBuilder.AddValueField(DaoGcSysDviAo.FIELD_DVI_ID, obj.Dvi_id, false);
                }
                sql = sqlUpdateBuilder.ToString();
                loggerLocal.Debug(msg => string.Format(logInfoSql, sql));

                //
                // 2) execute query
                //
                connection.ExecuteNonQuery(sqlUpdateBuilder);
                // Reached only if ExecuteNonQuery returned without throwing. The affected row
                // count is not checked.
                success = true;
            }
            catch (System.Exception e)
            {
                success = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                loggerLocal.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            loggerLocal.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// Inserts a row containing only the fields the object reports as used. The other columns
        /// are left to the table. Like update, it returns true or throws.
        /// </summary>
        public bool InsertObject(DaoGcSysDviAo obj)
        {
            CS3Trace loggerLocal = OBJECT.CS3Trace(this);

            loggerLocal.Debug(msg => logInfoBeg2);
            loggerLocal.Debug(input => obj.ToString());

            bool success = false;
            string sql = string.Empty;
            try
            {
                //
                // 1) generate SQL
                //
                SqlInsertBuilder sqlInsertBuilder = new SqlInsertBuilder(dbTable); //TABLENAME
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_HRDWR_ID))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_HRDWR_ID, obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_ADHREF))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_ADHREF, obj.Adhref);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_STATUS))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_STATUS, obj.Status);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_EXCLUSIVE))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_EXCLUSIVE, obj.Exclusive);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_TYPE))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_TYPE, obj.Type);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_CHANFORMAT))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_CHANFORMAT, obj.Chanformat);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_FRACFS_VALUE))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_FRACFS_VALUE, obj.Fracfs_value);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_RAWVALUE))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_RAWVALUE, obj.Rawvalue);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_RAMPABLE))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_RAMPABLE, obj.Rampable);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_DATATYPE))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_DATATYPE, obj.Datatype);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_USE_FAILSAFE))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_USE_FAILSAFE, obj.Use_failsafe);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_FAILSAFE_VALUE, obj.Failsafe_value);
                }
                if (obj.IsFieldUsed(DaoGcSysDviAo.FIELD_DVI_ID))
                {
                    sqlInsertBuilder.AddValueField(DaoGcSysDviAo.FIELD_DVI_ID, obj.Dvi_id);
                }
                sql = sqlInsertBuilder.ToString();
                loggerLocal.Debug(msg => string.Format(logInfoSql, sql));

                //
                // 2) execute query
                //
                connection.ExecuteNonQuery(sqlInsertBuilder);
                success = true;
            }
            catch (System.Exception e)
            {
                success = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                loggerLocal.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            loggerLocal.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// Deletes by the hardware id value alone. Every other field of obj is ignored, so all rows
        /// with that value are targeted.
        /// </summary>
        public bool DeleteObject(DaoGcSysDviAo obj)
        {
            CS3Trace loggerLocal = OBJECT.CS3Trace(this);

            loggerLocal.Debug(msg => logInfoBeg2);
            loggerLocal.Debug(input => obj.ToString());
            bool success = false;

            string sql = "";
            try
            {
                //
                // 1) Generate sql
                //
                SqlDeleteBuilder sqlDeleteBuilder = new SqlDeleteBuilder(dbTable); //TABLENAME
                sqlDeleteBuilder.AddValueArgument(DaoGcSysDviAo.FIELD_HRDWR_ID, obj.Hrdwr_id);
                sql = sqlDeleteBuilder.ToString();
                loggerLocal.Debug(msg => string.Format(logInfoSql, sql));

                //
                // 2) execute query
                //
                connection.ExecuteNonQuery(sqlDeleteBuilder);
                success = true;
            }
            catch (System.Exception e)
            {
                success = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                loggerLocal.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            loggerLocal.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// Returns a new empty object with no database access.
        /// </summary>
        public DaoGcSysDviAo CreateObject()
        {
            DaoGcSysDviAo result = new DaoGcSysDviAo();
            return result;
        }

        /// <summary>
        /// Switches this accessor into active mode and then runs the normal single-row read. The
        /// flag and exclusions must be set first, because ReadObject reads the flag and the row
        /// handlers read the exclusions. A second active call throws a plain System.Exception, not
        /// DaoGcCommonException.
        /// </summary>
        public DaoGcSysDviAo ReadActiveObject(DaoGcSysDviAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// List counterpart of ReadActiveObject, with the same single-active-query guard and the
        /// same order of setting state before delegating to QueryList.
        /// </summary>
        public IList<DaoGcSysDviAo> QueryActiveList(DaoGcSysDviAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
            }


            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }


        /// <summary>
        /// Turns row events from the active table into DaoUpdateEvent notifications. A Modified row
        /// is sent as Changed and an Added row as New, and any other row state raises nothing. The
        /// row is converted with the exclusions stored by the active entry point.
        /// </summary>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row;
            if (((row = e.Row) != null) && row.RowState == DataRowState.Modified)
            {
                DaoGcSysDviAo obj = ConvertRecordToObject(row, _excludedFieldnames);

                // The null check is needed because the event has no subscribers until someone
                // attaches one.
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAo>(obj, ActiveDataNotificationType.Changed));
                }
            }
            else if ((row = e.Row) != null && row.RowState == DataRowState.Added)
            {
                DaoGcSysDviAo obj = ConvertRecordToObject(row, _excludedFieldnames);

                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAo>(obj, ActiveDataNotificationType.New));
                }
            }
        }

        /// <summary>
        /// Deleted rows are reported as Delete notifications. The object is built from original
        /// values, because ADO.NET refuses to read the current values of a row that is in the
        /// Deleted state.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row;
            if (((row = e.Row) != null) && row.RowState == DataRowState.Deleted)
            {
                DaoGcSysDviAo obj = mapOriginalPrimaryKeyToDao(row);

                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAo>(obj, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// The returned object has only Hrdwr_id set, taken from the row's original version. This
        /// is enough for subscribers to identify what was removed.
        /// </summary>
        private static DaoGcSysDviAo mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcSysDviAo obj = new DaoGcSysDviAo();
            obj.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField(DaoGcSysDviAo.FIELD_HRDWR_ID, row);
            return obj;
        }

        /// <summary>
        /// Raised by the row handlers of the active table with the converted object and a
        /// notification type of Changed, New or Delete.
        /// </summary>
        public event System.EventHandler<GenericEventArgs<DaoGcSysDviAo>> DaoUpdateEvent;

        /// <summary>
        /// Passing emptyList means no field is excluded. Because its count is 0, the select adds no
        /// explicit fields.
        /// </summary>
        public IList<DaoGcSysDviAo> QueryActiveList(DaoGcSysDviAoPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSysDviAo ReadActiveObject(DaoGcSysDviAoPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSysDviAo> QueryList(DaoGcSysDviAoPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcSysDviAo ReadObject(DaoGcSysDviAoPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        ///   Deregister Active Data Event Handler (which is registered upon call of the <see cref="ReadActiveObject(DaoGcSysDviAoPrimaryKey identifier)">ReadActiveObject(...)</see> method),
        ///   Release the table (which is hold alive as part of the event handler)
        /// </summary>
        public override void Dispose()
        {
            // Only an accessor whose active read attached handlers has a table to release.
            // Removing with fresh delegate instances works because delegate equality compares the
            // target and the method. The fields are cleared so that a second Dispose does nothing.
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
    }
}
