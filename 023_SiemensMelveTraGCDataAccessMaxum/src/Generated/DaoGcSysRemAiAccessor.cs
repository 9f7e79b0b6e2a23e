/*
 * Reads, writes and deletes rows of the sys_rem_ai table as DaoGcSysRemAi objects, and can keep
 * one query result live so that later row changes are raised as events. Queries build a
 * SqlSelectBuilder from a primary key and an optional list of excluded columns. They run it
 * through the connection as a static or active table, and each DataRow becomes an object through
 * ConvertRecordToObject, which skips the same excluded columns. Update and insert send only the
 * fields the object reports as used, while delete keys on hrdwr_id alone. ReadActiveObject or
 * QueryActiveList may be called once per accessor: they set the shared _registerEvents flag, so
 * the query attaches RowChanged and RowDeleted handlers and keeps the table and connection, and
 * those handlers raise DaoUpdateEvent until Dispose detaches them and hands the table back.
 * Failures in the query and write methods are logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// The Data Access Object Accessor implementation for DaoGcSysRemAi.
    /// This class is internal and only available for GcDA.Maxum.
    /// All data container are accessable with the DaoGcSysRemAiAccessorFactory.
    /// </summary>
    internal class DaoGcSysRemAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysRemAi, DaoGcSysRemAiPrimaryKey>, IActiveTableAccessor<DaoGcSysRemAi, DaoGcSysRemAiPrimaryKey>
    {
        /// <summary>
        /// Table name handed to every SQL builder in this class, so all reads, writes and deletes
        /// target the same table.
        /// </summary>
        private const string dbTable = "sys_rem_ai";
        /// <summary>
        /// Shared by all instances and never modified here. It stands in for a null or missing
        /// exclusion list, and because it is empty it makes the select methods add no explicit
        /// columns while ConvertRecordToObject reads every field.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// Event log that receives every error message before it is rethrown, in addition to the
        /// trace output.
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Exclusion list kept from the active call so the row-change callbacks convert changed
        /// rows with the same columns skipped as the original query; until an active call replaces
        /// it, it is the shared empty list.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Table returned by the active query, kept so Dispose can detach the row handlers and give
        /// it back through RemoveActiveTable; stays null while no query has attached handlers.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Connection that produced _table, stored alongside it so Dispose returns the table to
        /// that same connection.
        /// </summary>
        private RtrdbConnection _con = null;
        /// <summary>
        /// Set only by ReadActiveObject and QueryActiveList and never cleared in this class, so
        /// once true every later query on this accessor builds an active table and attaches the row
        /// handlers.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Backing delegate for DaoUpdateEvent; both row callbacks check it for null, so changes
        /// with no subscriber are dropped.
        /// </summary>
        private EventHandler<GenericEventArgs<DaoGcSysRemAi>> _eventDelegate;

        #region ITableAccessor

        /// <summary>
        /// Query a list of data objects with the specified PrimaryKey and excludes the specified fields's from the access.
        /// Throws a <c>DaoGcCommonException</c> if an error occurs.
        /// </summary>
        /// <param name="identifier">the primary key to specify the query constraints</param>
        /// <param name="excludedFieldnames">a list of string with DB-Fieldnames</param>
        /// <returns>a IList of data objects</returns>
        public IList<DaoGcSysRemAi> QueryList(DaoGcSysRemAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => { return logInfoBeg2; });

            IList<DaoGcSysRemAi> list = new List<DaoGcSysRemAi>();
            // Declared outside the loop so the outer catch can report a row index: 0 for failures
            // before the loop, and for a failure after it the row count, e.g. 3 for a three-row
            // result if attaching the handlers fails.
            int i = 0;
            // Starts empty so an error raised before the SQL text is built still formats a
            // message.
            string sql = string.Empty;
            try
            {
                #region query

                // prepare the SqlBuilder
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(DaoGcSysRemAiAccessor.dbTable);
                sqlSelectBuilder.AddKeyBase(identifier);
                // Columns are named only when something is excluded; with a null or empty list no
                // AddSelectField call is made and the select uses the builder's own column set.
                // Example: excluding just rawvalue adds the other 14 of the 15 columns, and names
                // not among these 15 have no effect.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id")) sqlSelectBuilder.AddSelectField("hrdwr_id");
                    if (!excludedFieldnames.Contains("adhref")) sqlSelectBuilder.AddSelectField("adhref");
                    if (!excludedFieldnames.Contains("status")) sqlSelectBuilder.AddSelectField("status");
                    if (!excludedFieldnames.Contains("exclusive")) sqlSelectBuilder.AddSelectField("exclusive");
                    if (!excludedFieldnames.Contains("type")) sqlSelectBuilder.AddSelectField("type");
                    if (!excludedFieldnames.Contains("chanformat")) sqlSelectBuilder.AddSelectField("chanformat");
                    if (!excludedFieldnames.Contains("fracfs_value")) sqlSelectBuilder.AddSelectField("fracfs_value");
                    if (!excludedFieldnames.Contains("rawvalue")) sqlSelectBuilder.AddSelectField("rawvalue");
                    if (!excludedFieldnames.Contains("datatype")) sqlSelectBuilder.AddSelectField("datatype");
                    if (!excludedFieldnames.Contains("scanenable")) sqlSelectBuilder.AddSelectField("scanenable");
                    if (!excludedFieldnames.Contains("scanrate")) sqlSelectBuilder.AddSelectField("scanrate");
                    if (!excludedFieldnames.Contains("rem_hrdwr_id")) sqlSelectBuilder.AddSelectField("rem_hrdwr_id");
                    if (!excludedFieldnames.Contains("rem_name")) sqlSelectBuilder.AddSelectField("rem_name");
                    if (!excludedFieldnames.Contains("polltimer")) sqlSelectBuilder.AddSelectField("polltimer");
                    if (!excludedFieldnames.Contains("linkref")) sqlSelectBuilder.AddSelectField("linkref");
                }
                sql = sqlSelectBuilder.ToString();

                // call the database
                trace.Debug((msg) => { return string.Format(logInfoSql, sql); });

                DataTable table = null;
                // An active table is requested only after ReadActiveObject or QueryActiveList has
                // set the flag; otherwise a static table is created.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelectBuilder);
                }


                trace.Info((msg) => { return string.Format(logInfoCnt, table.Rows.Count.ToString()); });

                // fetch the result
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before the inner try so that, if conversion throws, this empty
                    // object is still there to carry the error into the list.
                    DaoGcSysRemAi element = new DaoGcSysRemAi();
                    try
                    {
                        // ConvertRecordToObject logs and rethrows its own failures, which land in
                        // the inner catch below instead of aborting the whole query.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (Exception err)
                    {
                        // A failing row is not dropped: the placeholder, with default field
                        // values, is added and flagged invalid, so the list keeps one entry per
                        // row and callers must check RecordIsValid. recordIsValidCounter counts
                        // these invalid rows.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, err.Message, i.ToString(), sql);
                        list.Add(element);
                        recordIsValidCounter++;
                        trace.Warn((msg) => { return element.RecordIsInvalidInfo; });

                    }
                }

                // Error of record(s)
                if (recordIsValidCounter > 0)
                {
                    // One summary error after the loop: two failing rows out of five yield a
                    // message about '2' invalid records, and the list with all five entries is
                    // still returned.
                    trace.Error((msg) => { return String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql); });
                }

                // register events
                if (_registerEvents)
                {
                    // Handlers are attached only after every row has been converted, and the table
                    // and connection are kept so Dispose can detach and release them.
                    table.RowChanged += new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(this.table_RowDeleted);

                    this._table = table;
                    this._con = connection;
                }

                #endregion
            }
            catch (Exception err)
            {
                // Anything reaching here, such as a failure building the SQL or creating the
                // table, is logged with the row index and SQL text and rethrown wrapped, so
                // callers see only DaoGcCommonException.
                string error = string.Format(errCommonErrorLoop2, err.Message, i.ToString(), sql);
                trace.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, err);
            }

            trace.Debug((msg) => { return logInfoEnd2; });
            return list;
        }

        /// <summary>
        /// Read a single data object with the specified PrimaryKey and excludes the specified fields's from the access.
        /// Throws a <c>DaoGcCommonException</c> if an error occurs.
        /// </summary>
        /// <param name="identifier">the primary key to specify the query constraints</param>
        /// <param name="excludedFieldnames">a list of string with DB-Fieldnames</param>
        /// <returns>the data object</returns>
        public DaoGcSysRemAi ReadObject(DaoGcSysRemAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => { return logInfoBeg2; });

            string sql = string.Empty;
            DaoGcSysRemAi result = null;
            try
            {
                #region read

                // prepare the SqlBuilder
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(DaoGcSysRemAiAccessor.dbTable);
                sqlSelectBuilder.AddKeyBase(identifier);
                // Same column selection rule as QueryList: explicit columns only when the
                // exclusion list is non-empty.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id")) sqlSelectBuilder.AddSelectField("hrdwr_id");
                    if (!excludedFieldnames.Contains("adhref")) sqlSelectBuilder.AddSelectField("adhref");
                    if (!excludedFieldnames.Contains("status")) sqlSelectBuilder.AddSelectField("status");
                    if (!excludedFieldnames.Contains("exclusive")) sqlSelectBuilder.AddSelectField("exclusive");
                    if (!excludedFieldnames.Contains("type")) sqlSelectBuilder.AddSelectField("type");
                    if (!excludedFieldnames.Contains("chanformat")) sqlSelectBuilder.AddSelectField("chanformat");
                    if (!excludedFieldnames.Contains("fracfs_value")) sqlSelectBuilder.AddSelectField("fracfs_value");
                    if (!excludedFieldnames.Contains("rawvalue")) sqlSelectBuilder.AddSelectField("rawvalue");
                    if (!excludedFieldnames.Contains("datatype")) sqlSelectBuilder.AddSelectField("datatype");
                    if (!excludedFieldnames.Contains("scanenable")) sqlSelectBuilder.AddSelectField("scanenable");
                    if (!excludedFieldnames.Contains("scanrate")) sqlSelectBuilder.AddSelectField("scanrate");
                    if (!excludedFieldnames.Contains("rem_hrdwr_id")) sqlSelectBuilder.AddSelectField("rem_hrdwr_id");
                    if (!excludedFieldnames.Contains("rem_name")) sqlSelectBuilder.AddSelectField("rem_name");
                    if (!excludedFieldnames.Contains("polltimer")) sqlSelectBuilder.AddSelectField("polltimer");
                    if (!excludedFieldnames.Contains("linkref")) sqlSelectBuilder.AddSelectField("linkref");
                }
                sql = sqlSelectBuilder.ToString();


                // call the database 
                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelectBuilder);
                }

                // Exactly one row must match; zero or several rows are treated as an error instead
                // of returning null or the first row.
                trace.Info((msg) => { return string.Format(logInfoCnt, table.Rows.Count); });


                // fetch the result
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    result = ConvertRecordToObject(row, excludedFieldnames);

                    // register events
                    if (_registerEvents)
                    {
                        // Unlike QueryList, handlers are attached only when the single row was
                        // found; when the count check fails, no table is kept even though the
                        // active flag was set.
                        table.RowChanged += new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(this.table_RowDeleted);

                        this._table = table;
                        this._con = connection;
                    }
                }
                else
                {
                    // Example: a key matching 2 rows puts the count 2 into the message. The
                    // exception thrown here is caught by the outer catch, logged a second time and
                    // wrapped again.
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error((msgRetrieveError) => { return error; });
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
                #endregion
            }
            catch (Exception err)
            {
                // Every failure, including the row count error, leaves as a DaoGcCommonException
                // whose message carries the SQL text.
                string error = String.Format(errCommonError2, err.Message, sql);
                trace.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, err);
            }

            trace.Debug((msg) => { return logInfoEnd2; });
            return result;
        }

        /// <summary>
        /// Convert a DB-Record to the DaoGcSysRemAi.
        /// </summary>
        /// <param name="row">a DataRow as DB-record</param>
        /// <param name="excludedFieldnames">an enumerable of excluded fieldnames to handle empty values</param>
        /// <returns>a data object of type DaoGcSysRemAi</returns>
        private DaoGcSysRemAi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => { return logInfoBeg2; });
                        // A null list becomes the shared empty list so the Contains checks below
                        // work and every field is read.
                        if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }
            DaoGcSysRemAi result = null;
            try
            {
                // Each field is read only if it was not excluded, mirroring the select list, so
                // excluded properties keep whatever a new DaoGcSysRemAi holds. The base class
                // helpers choose the conversion per column: string for hrdwr_id, rem_hrdwr_id and
                // linkref, Boolean for exclusive and scanenable, Double for fracfs_value, and
                // Int32 for the rest.
                result = new DaoGcSysRemAi();
                if (!excludedFieldnames.Contains("hrdwr_id")) result.Hrdwr_id = base.GetStringFromDbField("hrdwr_id", row);
                if (!excludedFieldnames.Contains("adhref")) result.Adhref = base.GetInt32FromDbField("adhref", row);
                if (!excludedFieldnames.Contains("status")) result.Status = base.GetInt32FromDbField("status", row);
                if (!excludedFieldnames.Contains("exclusive")) result.Exclusive = base.GetBooleanFromDbField("exclusive", row);
                if (!excludedFieldnames.Contains("type")) result.Type = base.GetInt32FromDbField("type", row);
                if (!excludedFieldnames.Contains("chanformat")) result.Chanformat = base.GetInt32FromDbField("chanformat", row);
                if (!excludedFieldnames.Contains("fracfs_value")) result.Fracfs_value = base.GetDoubleFromDbField("fracfs_value", row);
                if (!excludedFieldnames.Contains("rawvalue")) result.Rawvalue = base.GetInt32FromDbField("rawvalue", row);
                if (!excludedFieldnames.Contains("datatype")) result.Datatype = base.GetInt32FromDbField("datatype", row);
                if (!excludedFieldnames.Contains("scanenable")) result.Scanenable = base.GetBooleanFromDbField("scanenable", row);
                if (!excludedFieldnames.Contains("scanrate")) result.Scanrate = base.GetInt32FromDbField("scanrate", row);
                if (!excludedFieldnames.Contains("rem_hrdwr_id")) result.Rem_hrdwr_id = base.GetStringFromDbField("rem_hrdwr_id", row);
                if (!excludedFieldnames.Contains("rem_name")) result.Rem_name = base.GetInt32FromDbField("rem_name", row);
                if (!excludedFieldnames.Contains("polltimer")) result.Polltimer = base.GetInt32FromDbField("polltimer", row);
                if (!excludedFieldnames.Contains("linkref")) result.Linkref = base.GetStringFromDbField("linkref", row);
            }
            catch (Exception err)
            {
                // No SQL is known at this level, so a fixed placeholder fills the SQL slot of the
                // message; callers such as QueryList catch this and add their own context.
                string error = String.Format(errCommonError2, err.Message, "n.a.");
                trace.Error((msg) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, err);
            }

            trace.Debug((msg) => { return logInfoEnd2; });
            return result;
        }

        /// <summary>
        /// Update a single data object identified by the primary key.
        /// Throws a <c>DaoGcCommonException</c> if an error occurs.
        /// </summary>
        /// <param name="obj">the data object to be updated in the database</param>
        /// <returns>true, if function succeeded</returns>
        public bool UpdateObject(DaoGcSysRemAi obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => { return logInfoBeg2; });
            trace.Debug((input) => { return obj.ToString(); });
            bool result = false;
            string sql = string.Empty;
            // Only fields the object reports as used are added to the builder, so a partly filled
            // object writes just those columns.
            try
            {
                #region update

                // prepare the SqlBuilder
                SqlUpdateBuilder sqlUpdateBuilder = new SqlUpdateBuilder(dbTable);
                // property value
                if(obj.IsFieldUsed("hrdwr_id")) sqlUpdateBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                if(obj.IsFieldUsed("adhref")) sqlUpdateBuilder.AddValueField("adhref", obj.Adhref, false);
                if(obj.IsFieldUsed("status")) sqlUpdateBuilder.AddValueField("status", obj.Status, false);
                if(obj.IsFieldUsed("exclusive")) sqlUpdateBuilder.AddValueField("exclusive", obj.Exclusive, false);
                if(obj.IsFieldUsed("type")) sqlUpdateBuilder.AddValueField("type", obj.Type, false);
                if(obj.IsFieldUsed("chanformat")) sqlUpdateBuilder.AddValueField("chanformat", obj.Chanformat, false);
                if(obj.IsFieldUsed("fracfs_value")) sqlUpdateBuilder.AddValueField("fracfs_value", obj.Fracfs_value, false);
                if(obj.IsFieldUsed("rawvalue")) sqlUpdateBuilder.AddValueField("rawvalue", obj.Rawvalue, false);
                if(obj.IsFieldUsed("datatype")) sqlUpdateBuilder.AddValueField("datatype", obj.Datatype, false);
                if(obj.IsFieldUsed("scanenable")) sqlUpdateBuilder.AddValueField("scanenable", obj.Scanenable, false);
                if(obj.IsFieldUsed("scanrate")) sqlUpdateBuilder.AddValueField("scanrate", obj.Scanrate, false);
                if(obj.IsFieldUsed("rem_hrdwr_id")) sqlUpdateBuilder.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id, false);
                if(obj.IsFieldUsed("rem_name")) sqlUpdateBuilder.AddValueField("rem_name", obj.Rem_name, false);
                if(obj.IsFieldUsed("polltimer")) sqlUpdateBuilder.AddValueField("polltimer", obj.Polltimer, false);
                if(obj.IsFieldUsed("linkref")) sqlUpdateBuilder.AddValueField("linkref", obj.Linkref, false);

                // hrdwr_id is the only field added with the third argument true; it is the same
                // column DeleteObject uses as its key.
                sql = sqlUpdateBuilder.ToString();

                trace.Debug((msg) => { return string.Format(logInfoSql, sql); });
                this.connection.ExecuteNonQuery(sqlUpdateBuilder);

                // The method returns true or throws; the false assigned in the catch is never
                // returned because the catch always rethrows.
                result = true;
                #endregion
            }
            catch (Exception err)
            {
                result = false;
                string error = String.Format(errCommonError2, err.Message, sql);
                trace.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, err);
            }

            trace.Debug((msg) => { return logInfoEnd2; });
            return result;
        }

        /// <summary>
        /// Insert a single data object identified by the primary key.
        /// Throws a <c>DaoGcCommonException</c> if an error occurs.
        /// </summary>
        /// <param name="obj">the data object to be inserted into the database</param>
        /// <returns>true, if function succeeded</returns>
        public bool InsertObject(DaoGcSysRemAi obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => { return logInfoBeg2; });
            trace.Debug((input) => { return obj.ToString(); });
            bool result = false;
            string sql = string.Empty;
            try
            {
                #region insert

                // Every field the object reports as used is added, hrdwr_id included and with no
                // key flag; unused fields are left out of the statement.
                SqlInsertBuilder sqlInsertBuilder = new SqlInsertBuilder(dbTable);
                if(obj.IsFieldUsed("hrdwr_id")) sqlInsertBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                if(obj.IsFieldUsed("adhref")) sqlInsertBuilder.AddValueField("adhref", obj.Adhref);
                if(obj.IsFieldUsed("status")) sqlInsertBuilder.AddValueField("status", obj.Status);
                if(obj.IsFieldUsed("exclusive")) sqlInsertBuilder.AddValueField("exclusive", obj.Exclusive);
                if(obj.IsFieldUsed("type")) sqlInsertBuilder.AddValueField("type", obj.Type);
                if(obj.IsFieldUsed("chanformat")) sqlInsertBuilder.AddValueField("chanformat", obj.Chanformat);
                if(obj.IsFieldUsed("fracfs_value")) sqlInsertBuilder.AddValueField("fracfs_value", obj.Fracfs_value);
                if(obj.IsFieldUsed("rawvalue")) sqlInsertBuilder.AddValueField("rawvalue", obj.Rawvalue);
                if(obj.IsFieldUsed("datatype")) sqlInsertBuilder.AddValueField("datatype", obj.Datatype);
                if(obj.IsFieldUsed("scanenable")) sqlInsertBuilder.AddValueField("scanenable", obj.Scanenable);
                if(obj.IsFieldUsed("scanrate")) sqlInsertBuilder.AddValueField("scanrate", obj.Scanrate);
                if(obj.IsFieldUsed("rem_hrdwr_id")) sqlInsertBuilder.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id);
                if(obj.IsFieldUsed("rem_name")) sqlInsertBuilder.AddValueField("rem_name", obj.Rem_name);
                if(obj.IsFieldUsed("polltimer")) sqlInsertBuilder.AddValueField("polltimer", obj.Polltimer);
                if(obj.IsFieldUsed("linkref")) sqlInsertBuilder.AddValueField("linkref", obj.Linkref);

                sql = sqlInsertBuilder.ToString();

                trace.Debug((msg) => { return string.Format(logInfoSql, sql); });
                this.connection.ExecuteNonQuery(sqlInsertBuilder);

                result = true;
                #endregion
            }
            catch (Exception err)
            {
                result = false;
                string error = String.Format(errCommonError2, err.Message, sql);
                trace.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, err);
            }

            trace.Debug((msg) => { return logInfoEnd2; });
            return result;
        }

        /// <summary>
        /// Delete a single data object identified by the primary key.
        /// Throws a <c>DaoGcCommonException</c> if an error occurs.
        /// </summary>
        /// <param name="obj">the data object to be deleted in the database</param>
        /// <returns>true, if function succeeded</returns>
        public bool DeleteObject(DaoGcSysRemAi obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug((msg) => { return logInfoBeg2; });
            trace.Debug((input) => { return obj.ToString(); });
            bool result = false;
            string sql = "";
            try
            {
                #region delete

                // prepare the SqlBuilder
                SqlDeleteBuilder sqlDeleteBuilder = new SqlDeleteBuilder(dbTable);
                // key
                sqlDeleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                // Only obj.Hrdwr_id selects the rows to delete; every other property of obj is
                // ignored, so an object holding just that value is enough.
                sql = sqlDeleteBuilder.ToString();

                trace.Debug((msg) => { return string.Format(logInfoSql, sql); });
                this.connection.ExecuteNonQuery(sqlDeleteBuilder);

                result = true;
                #endregion
            }
            catch (Exception err)
            {
                result = false;
                string error = String.Format(errCommonError2, err.Message, sql);
                trace.Error((msgRetrieveError) => { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, err);
            }

            trace.Debug((msg) => { return logInfoEnd2; });
            return result;
        }

        /// <summary>
        /// Convenience method to create a data object.
        /// </summary>
        /// <returns>a DaoGcSysRemAi object</returns>
        public DaoGcSysRemAi CreateObject()
        {
            return new DaoGcSysRemAi();
        }
        #endregion

        #region IActiveTableAccessor
        /// <summary>
        /// Read a single object and register for updates.
        /// </summary>
        /// <param name="identifier">the primary key</param>
        /// <param name="excludedFieldnames">a list of string for field DB-Fieldnames</param>
        public DaoGcSysRemAi ReadActiveObject(DaoGcSysRemAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Each accessor supports one active query: a second call throws a plain Exception, not
            // DaoGcCommonException. The flag is set before reading so ReadObject takes the
            // active-table branch, and it stays set even if the read then fails.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            else
            {
                this._registerEvents = true;
                this._excludedFieldnames = excludedFieldnames;
                return this.ReadObject(identifier, excludedFieldnames);
            }
        }

        /// <summary>
        /// Read a list of objects and register for updates.
        /// </summary>
        /// <param name="identifier">the primary key</param>
        /// <param name="excludedFieldnames">a list of string for field DB-Fieldnames</param>
        public IList<DaoGcSysRemAi> QueryActiveList(DaoGcSysRemAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same one-active-query guard as ReadActiveObject; the exclusion list is stored first
            // so later row callbacks convert rows with it.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            else
            {
                this._registerEvents = true;
                this._excludedFieldnames = excludedFieldnames;
                return this.QueryList(identifier, excludedFieldnames);
            }
        }

        /// <summary>
        /// Callback method for DB-Layer. Notifies the BL that there is a changed object.
        /// </summary>
        /// <param name="sender">sending object</param>
        /// <param name="e">event arguments</param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow dataRow = e.Row;

            // RowChanged also fires for actions that leave a row Unchanged, such as accepting
            // changes; only Modified rows become Update notifications and Added rows Insert
            // notifications, and other states are ignored.
            if (dataRow != null && dataRow.RowState == DataRowState.Modified)
            {
                // Converted with the exclusion list from the active call, so notified objects have
                // the same fields filled as the ones the query returned.
                DaoGcSysRemAi obj = ConvertRecordToObject(dataRow, _excludedFieldnames);
                if (_eventDelegate != null) _eventDelegate(this, new GenericEventArgs<DaoGcSysRemAi>(obj, ActiveDataNotificationType.Update));
            }
            else if (dataRow != null && dataRow.RowState == DataRowState.Added)
            {
                DaoGcSysRemAi obj = ConvertRecordToObject(dataRow, _excludedFieldnames);
                if (_eventDelegate != null) _eventDelegate(this, new GenericEventArgs<DaoGcSysRemAi>(obj, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Callback method for DB-Layer. Notifies the BL that a object got deleted.
        /// </summary>
        /// <param name="sender">sending object</param>
        /// <param name="e">event arguments</param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow dataRow = e.Row;

            // A deleted row's current values cannot be read in ADO.NET, so instead of
            // ConvertRecordToObject only hrdwr_id is mapped, through mapOriginalPrimaryKeyToDao.
            if (dataRow != null && dataRow.RowState == DataRowState.Deleted)
            {
                DaoGcSysRemAi obj = mapOriginalPrimaryKeyToDao(dataRow);
                if (_eventDelegate != null) _eventDelegate(this, new GenericEventArgs<DaoGcSysRemAi>(obj, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Builds an object carrying only hrdwr_id taken from the deleted row; all other fields
        /// stay at their defaults, so Delete subscribers can rely on that value alone.
        /// </summary>
        private static DaoGcSysRemAi mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcSysRemAi obj = new DaoGcSysRemAi();
            obj.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            return obj;
        }

        /// <summary>
        /// Registers for an event, notified of data is changing.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysRemAi>> DaoUpdateEvent
        {
            // Subscriptions go straight to the private delegate that both row callbacks invoke,
            // with this accessor as sender.
            add { _eventDelegate += value; }
            remove { _eventDelegate -= value; }
        }
        #endregion

        #region Convenience

        /// <summary>
        /// Query a list of data objects with the specified PrimaryKey.
        /// </summary>
        /// <param name="identifier">the primary key to specify the query constraints</param>
        /// <returns>a IList of data objects</returns>
        public IList<DaoGcSysRemAi> QueryActiveList(DaoGcSysRemAiPrimaryKey identifier)
        {
            // Passing the shared empty list means no explicit select columns and all 15 fields
            // converted; it also becomes the stored list for later row callbacks.
            return this.QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Read a single data object with the specified PrimaryKey.
        /// </summary>
        /// <param name="identifier">the primary key to specify the query constraints</param>
        /// <returns>the data object</returns>
        public DaoGcSysRemAi ReadActiveObject(DaoGcSysRemAiPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Query a list of data objects with the specified PrimaryKey.
        /// </summary>
        /// <param name="identifier">the primary key for this dataset</param>
        /// <returns>a IList of data objects</returns>
        public IList<DaoGcSysRemAi> QueryList(DaoGcSysRemAiPrimaryKey identifier)
        {
            // Reads with no exclusions; if an active call was already made on this accessor, these
            // still build an active table and attach handlers because the flag stays set.
            return this.QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Read a single data object with the specified PrimaryKey.
        /// </summary>
        /// <param name="identifier">the primary key for this dataset</param>
        /// <returns>the desired object</returns>
        public DaoGcSysRemAi ReadObject(DaoGcSysRemAiPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }
        #endregion

        /// <summary>
        /// Dispose managed Resources
        /// </summary>
        public override void Dispose()
        {
            // Only an accessor whose query attached handlers has anything to release. The -= works
            // with fresh delegate instances because delegates for the same method and target
            // compare equal.
            if (this._table != null)
            {
                this._table.RowChanged -= new DataRowChangeEventHandler(this.table_RowChanged);
                this._table.RowDeleted -= new DataRowChangeEventHandler(this.table_RowDeleted);

                // The stored connection is used so the table goes back to the connection that
                // created it; clearing both fields afterwards makes a second Dispose call do
                // nothing.
                _con.RemoveActiveTable(_table);

                this._table = null;
                this._con = null;
            }
        }
    }
}
