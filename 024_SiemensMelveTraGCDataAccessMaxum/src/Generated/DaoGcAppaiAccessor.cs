/*
 * Maps rows of the appai table to DaoGcAppai objects and writes those objects back. The read
 * methods build a SqlSelectBuilder from a primary key and an optional list of excluded column
 * names, load a DataTable through the inherited connection, and turn each row into an object with
 * ConvertRecordToObject. UpdateObject, InsertObject and DeleteObject build the matching statement
 * builders and run them with ExecuteNonQuery. The active variants set _registerEvents before
 * delegating to the plain reads. The loaded table is then kept in _table and its row events are
 * raised again as DaoUpdateEvent until Dispose unhooks them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{

    /// <summary>
    /// Accessor class for the appai table
    /// </summary>
    internal class DaoGcAppaiAccessor : DBAccessBase, ITableAccessorEx<DaoGcAppai, DaoGcAppaiPrimaryKey>, IActiveTableAccessor<DaoGcAppai, DaoGcAppaiPrimaryKey>
    {

        /// <summary>
        /// Logger shared by every method for error events; the per-call CS3Trace carries the debug
        /// and info output.
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "appai";
        /// <summary>
        /// Exclusion list kept from the last active query so that table_RowChanged converts changed
        /// rows with the same columns left out as the first read. Until an active query stores one,
        /// it refers to the shared empty list.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// One shared empty list used as the "exclude nothing" value by the short overloads and by
        /// ConvertRecordToObject when it receives null. It is declared after _excludedFieldnames,
        /// but static fields are set before any instance exists, so that initializer never sees
        /// null.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// Table loaded by the active query, held so Dispose can detach the handlers and release
        /// it; null while no active query has run or after Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Once true, every later read takes the active-table branch and wires row events;
        /// ReadActiveObject and QueryActiveList use it to allow only one active query per accessor.
        /// </summary>
        private bool _registerEvents;

        /// <summary>
        /// Raised from the row event handlers with an Update, Insert or Delete notification; Delete
        /// events carry only the two key fields.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcAppai>> DaoUpdateEvent;


        /// <summary>
        /// Returns one object per row matching the key, including rows that failed to convert,
        /// which come back flagged invalid rather than dropped. Excluded columns are left out of
        /// both the SELECT and the mapping. With a null or empty list no select field is added at
        /// all and every property is mapped.
        /// </summary>
        public IList<DaoGcAppai> QueryList(DaoGcAppaiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            // The message is passed as a lambda so that it is only built when the trace level asks
            // for it.
            trace.Debug(msg => logInfoBeg2);
            IList<DaoGcAppai> list = new List<DaoGcAppai>();
            // Declared outside the try so the outer catch can report the row index, and sql is
            // kept there for the same reason.
            int i = 0;
            string sql = String.Empty;
            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                // The primary key object supplies the WHERE restriction; how many key parts it
                // sets decides whether one row or many come back.
                sqlSelect.AddKeyBase(identifier);
                // Columns are listed explicitly only when something is excluded. For example,
                // excluding just "avgresref" adds the other twenty-one column names, in table
                // order.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sqlSelect.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sqlSelect.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        sqlSelect.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("io_status"))
                    {
                        sqlSelect.AddSelectField("io_status");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sqlSelect.AddSelectField("enable");
                    }
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sqlSelect.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("unittext"))
                    {
                        sqlSelect.AddSelectField("unittext");
                    }
                    if (!excludedFieldnames.Contains("value"))
                    {
                        sqlSelect.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("zero"))
                    {
                        sqlSelect.AddSelectField("zero");
                    }
                    if (!excludedFieldnames.Contains("fullscale"))
                    {
                        sqlSelect.AddSelectField("fullscale");
                    }
                    if (!excludedFieldnames.Contains("limitapp"))
                    {
                        sqlSelect.AddSelectField("limitapp");
                    }
                    if (!excludedFieldnames.Contains("limitref"))
                    {
                        sqlSelect.AddSelectField("limitref");
                    }
                    if (!excludedFieldnames.Contains("hrdwrapp"))
                    {
                        sqlSelect.AddSelectField("hrdwrapp");
                    }
                    if (!excludedFieldnames.Contains("hrdwrref"))
                    {
                        sqlSelect.AddSelectField("hrdwrref");
                    }
                    if (!excludedFieldnames.Contains("avg_value"))
                    {
                        sqlSelect.AddSelectField("avg_value");
                    }
                    if (!excludedFieldnames.Contains("numpoints"))
                    {
                        sqlSelect.AddSelectField("numpoints");
                    }
                    if (!excludedFieldnames.Contains("average"))
                    {
                        sqlSelect.AddSelectField("average");
                    }
                    if (!excludedFieldnames.Contains("avg_option"))
                    {
                        sqlSelect.AddSelectField("avg_option");
                    }
                    if (!excludedFieldnames.Contains("avg_rate"))
                    {
                        sqlSelect.AddSelectField("avg_rate");
                    }
                    if (!excludedFieldnames.Contains("avgresapp"))
                    {
                        sqlSelect.AddSelectField("avgresapp");
                    }
                    if (!excludedFieldnames.Contains("avgresstr"))
                    {
                        sqlSelect.AddSelectField("avgresstr");
                    }
                    if (!excludedFieldnames.Contains("avgresref"))
                    {
                        sqlSelect.AddSelectField("avgresref");
                    }
                }
                sql = sqlSelect.ToString();
                trace.Debug(msg =>  string.Format(logInfoSql, sql));
                DataTable table = null;
                // Plain queries get a static table, while active ones get a table from
                // CreateActiveTable whose row events are hooked up further below.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelect);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Counts rows whose conversion threw; despite the name it counts invalid records,
                // not valid ones.
                int recordIsValidCounter = 0;
                // Uses the outer i rather than a loop-local variable so the outer catch can still
                // name the row index.
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    DaoGcAppai element = new DaoGcAppai();
                    // A failing row does not abort the query. For example, with 5 rows of which
                    // the third throws, the list still holds 5 entries, the third is an empty
                    // object with RecordIsValid false and its message names index 2, and a single
                    // error reports 1 invalid record.
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // element is still the blank object created above, because
                        // ConvertRecordToObject threw before its result could be assigned.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        list.Add(element);
                        recordIsValidCounter++;
                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                if (recordIsValidCounter > 0) trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                // Handlers are attached only after every row is converted, so building the list
                // raises no notifications. The table is stored so Dispose can detach the handlers
                // later.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }

            }
            catch (Exception ex)
            {
                // Row conversion errors are caught inside the loop, so this path covers builder,
                // connection and event-wiring failures, where i is 0 or the row count. The
                // original exception is wrapped in DaoGcCommonException.
                string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return list;
        }

        /// <summary>
        /// Returns the single row matching the key; zero or several matches throw
        /// DaoGcCommonException. Column exclusion and active-table handling work as in QueryList,
        /// except that the events are wired only when exactly one row was found.
        /// </summary>
        public DaoGcAppai ReadObject(DaoGcAppaiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            string sql = String.Empty;
            DaoGcAppai dao = null;
            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                sqlSelect.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sqlSelect.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sqlSelect.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        sqlSelect.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("io_status"))
                    {
                        sqlSelect.AddSelectField("io_status");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sqlSelect.AddSelectField("enable");
                    }
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sqlSelect.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("unittext"))
                    {
                        sqlSelect.AddSelectField("unittext");
                    }
                    if (!excludedFieldnames.Contains("value"))
                    {
                        sqlSelect.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("zero"))
                    {
                        sqlSelect.AddSelectField("zero");
                    }
                    if (!excludedFieldnames.Contains("fullscale"))
                    {
                        sqlSelect.AddSelectField("fullscale");
                    }
                    if (!excludedFieldnames.Contains("limitapp"))
                    {
                        sqlSelect.AddSelectField("limitapp");
                    }
                    if (!excludedFieldnames.Contains("limitref"))
                    {
                        sqlSelect.AddSelectField("limitref");
                    }
                    if (!excludedFieldnames.Contains("hrdwrapp"))
                    {
                        sqlSelect.AddSelectField("hrdwrapp");
                    }
                    if (!excludedFieldnames.Contains("hrdwrref"))
                    {
                        sqlSelect.AddSelectField("hrdwrref");
                    }
                    if (!excludedFieldnames.Contains("avg_value"))
                    {
                        sqlSelect.AddSelectField("avg_value");
                    }
                    if (!excludedFieldnames.Contains("numpoints"))
                    {
                        sqlSelect.AddSelectField("numpoints");
                    }
                    if (!excludedFieldnames.Contains("average"))
                    {
                        sqlSelect.AddSelectField("average");
                    }
                    if (!excludedFieldnames.Contains("avg_option"))
                    {
                        sqlSelect.AddSelectField("avg_option");
                    }
                    if (!excludedFieldnames.Contains("avg_rate"))
                    {
                        sqlSelect.AddSelectField("avg_rate");
                    }
                    if (!excludedFieldnames.Contains("avgresapp"))
                    {
                        sqlSelect.AddSelectField("avgresapp");
                    }
                    if (!excludedFieldnames.Contains("avgresstr"))
                    {
                        sqlSelect.AddSelectField("avgresstr");
                    }
                    if (!excludedFieldnames.Contains("avgresref"))
                    {
                        sqlSelect.AddSelectField("avgresref");
                    }
                }
                sql = sqlSelect.ToString();
                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelect);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
                // Exactly one row is required. For example, a key that matches 3 rows produces an
                // error message carrying the count 3.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcAppai dao2 = ConvertRecordToObject(row, excludedFieldnames);
                    dao = dao2;
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                }
                else
                {
                    // This throw is inside the try, so the catch below logs it a second time and
                    // wraps it in a further DaoGcCommonException whose inner exception is this
                    // one.
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // Also catches conversion errors: unlike QueryList, a row that fails to convert
                // here makes the whole read fail.
                string error = string.Format(errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return dao;
        }

        /// <summary>
        /// Copies each non-excluded column into the matching property through the typed
        /// GetXFromDbField helpers. Excluded columns keep the new object's initial values. Any
        /// failure is logged and rethrown wrapped, with "n.a." in place of the SQL text, since no
        /// statement is known at this level.
        /// </summary>
        private DaoGcAppai ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);

            // A null list means nothing is excluded; it is replaced so the Contains calls below
            // cannot hit a null reference.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }
            DaoGcAppai dao = null;
			try
			{
				dao = new DaoGcAppai();
					
				// The names checked here must match the ones added to the SELECT in QueryList and
				// ReadObject. A column that was not selected but is also not excluded would make
				// its helper read a missing field.
				if (!excludedFieldnames.Contains("application_id"))
				{
					// The key columns and the string columns pass an extra argument (0 or null) to
					// their helpers; the numeric, boolean and double columns use the two-argument
					// form.
					dao.Application_id = GetInt32FromDbField("application_id", row, 0);
				}
				if (!excludedFieldnames.Contains("id"))
				{
					dao.Id = GetInt32FromDbField("id", row, 0);
				}
				if (!excludedFieldnames.Contains("name"))
				{
					dao.Name = GetStringFromDbField("name", row, null);
				}
				if (!excludedFieldnames.Contains("io_status"))
				{
					dao.Io_status = GetInt32FromDbField("io_status", row);
				}
				if (!excludedFieldnames.Contains("enable"))
				{
					dao.Enable = GetBooleanFromDbField("enable", row);
				}
				if (!excludedFieldnames.Contains("hrdwr_id"))
				{
					dao.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
				}
				if (!excludedFieldnames.Contains("unittext"))
				{
					dao.Unittext = GetStringFromDbField("unittext", row, null);
				}
				if (!excludedFieldnames.Contains("value"))
				{
					dao.Value = GetDoubleFromDbField("value", row);
				}
				if (!excludedFieldnames.Contains("zero"))
				{
					dao.Zero = GetDoubleFromDbField("zero", row);
				}
				if (!excludedFieldnames.Contains("fullscale"))
				{
					dao.Fullscale = GetDoubleFromDbField("fullscale", row);
				}
				if (!excludedFieldnames.Contains("limitapp"))
				{
					dao.Limitapp = GetInt32FromDbField("limitapp", row);
				}
				if (!excludedFieldnames.Contains("limitref"))
				{
					dao.Limitref = GetInt32FromDbField("limitref", row);
				}
				if (!excludedFieldnames.Contains("hrdwrapp"))
				{
					dao.Hrdwrapp = GetInt32FromDbField("hrdwrapp", row);
				}
				if (!excludedFieldnames.Contains("hrdwrref"))
				{
					dao.Hrdwrref = GetInt32FromDbField("hrdwrref", row);
				}
				if (!excludedFieldnames.Contains("avg_value"))
				{
					dao.Avg_value = GetDoubleFromDbField("avg_value", row);
				}
				if (!excludedFieldnames.Contains("numpoints"))
				{
					dao.Numpoints = GetInt32FromDbField("numpoints", row);
				}
				if (!excludedFieldnames.Contains("average"))
				{
					dao.Average = GetBooleanFromDbField("average", row);
				}
				if (!excludedFieldnames.Contains("avg_option"))
				{
					dao.Avg_option = GetInt32FromDbField("avg_option", row);
				}
				if (!excludedFieldnames.Contains("avg_rate"))
				{
					dao.Avg_rate = GetInt32FromDbField("avg_rate", row);
				}
				if (!excludedFieldnames.Contains("avgresapp"))
				{
					dao.Avgresapp = GetInt32FromDbField("avgresapp", row);
				}
				if (!excludedFieldnames.Contains("avgresstr"))
				{
					dao.Avgresstr = GetInt32FromDbField("avgresstr", row);
				}
				if (!excludedFieldnames.Contains("avgresref"))
				{
					dao.Avgresref = GetInt32FromDbField("avgresref", row);
				}
			}
            catch (Exception ex)
            {
                // The message template is shared with the SQL-level errors, so "n.a." fills the
                // slot that normally holds the statement.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            trace.Debug(msg => logInfoEnd2);
            return dao;
        }

        /// <summary>
        /// Writes only the properties that obj reports as used through IsFieldUsed, so an object
        /// with only "value" set produces an update touching that one column. Returns true on
        /// success and throws DaoGcCommonException on any failure, so it never returns false.
        /// </summary>
        public bool UpdateObject(DaoGcAppai obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);
                // application_id and id are the only columns added with the extra true argument;
                // they are the same two columns DeleteObject uses to identify a row.
                if (obj.IsFieldUsed("application_id"))
                {
                    sqlUpdate.AddValueField("application_id", obj.Application_id, true);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sqlUpdate.AddValueField("id", obj.Id, true);
                }
                if (obj.IsFieldUsed("name"))
                {
                    sqlUpdate.AddValueField("name", obj.Name);
                }
                if (obj.IsFieldUsed("io_status"))
                {
                    sqlUpdate.AddValueField("io_status", obj.Io_status);
                }
                if (obj.IsFieldUsed("enable"))
                {
                    sqlUpdate.AddValueField("enable", obj.Enable);
                }
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sqlUpdate.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("unittext"))
                {
                    sqlUpdate.AddValueField("unittext", obj.Unittext);
                }
                if (obj.IsFieldUsed("value"))
                {
                    sqlUpdate.AddValueField("value", obj.Value);
                }
                if (obj.IsFieldUsed("zero"))
                {
                    sqlUpdate.AddValueField("zero", obj.Zero);
                }
                if (obj.IsFieldUsed("fullscale"))
                {
                    sqlUpdate.AddValueField("fullscale", obj.Fullscale);
                }
                if (obj.IsFieldUsed("limitapp"))
                {
                    sqlUpdate.AddValueField("limitapp", obj.Limitapp);
                }
                if (obj.IsFieldUsed("limitref"))
                {
                    sqlUpdate.AddValueField("limitref", obj.Limitref);
                }
                if (obj.IsFieldUsed("hrdwrapp"))
                {
                    sqlUpdate.AddValueField("hrdwrapp", obj.Hrdwrapp);
                }
                if (obj.IsFieldUsed("hrdwrref"))
                {
                    sqlUpdate.AddValueField("hrdwrref", obj.Hrdwrref);
                }
                if (obj.IsFieldUsed("avg_value"))
                {
                    sqlUpdate.AddValueField("avg_value", obj.Avg_value);
                }
                if (obj.IsFieldUsed("numpoints"))
                {
                    sqlUpdate.AddValueField("numpoints", obj.Numpoints);
                }
                if (obj.IsFieldUsed("average"))
                {
                    sqlUpdate.AddValueField("average", obj.Average);
                }
                if (obj.IsFieldUsed("avg_option"))
                {
                    sqlUpdate.AddValueField("avg_option", obj.Avg_option);
                }
                if (obj.IsFieldUsed("avg_rate"))
                {
                    sqlUpdate.AddValueField("avg_rate", obj.Avg_rate);
                }
                if (obj.IsFieldUsed("avgresapp"))
                {
                    sqlUpdate.AddValueField("avgresapp", obj.Avgresapp);
                }
                if (obj.IsFieldUsed("avgresstr"))
                {
                    sqlUpdate.AddValueField("avgresstr", obj.Avgresstr);
                }
                if (obj.IsFieldUsed("avgresref"))
                {
                    sqlUpdate.AddValueField("avgresref", obj.Avgresref);
                }
                // The SQL text is captured before running so that a failing statement can be
                // included in the error message.
                sql = sqlUpdate.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlUpdate);
                result = true;
            }
            catch (Exception ex)
            {
                // Has no effect on the caller because the next lines always throw.
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Inserts only the columns marked used on obj, key columns included and without any
        /// special flag. Success returns true, while any failure is logged and rethrown as
        /// DaoGcCommonException, so false is never returned.
        /// </summary>
        public bool InsertObject(DaoGcAppai obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = string.Empty;
            try
            {
                SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);
                // Unused properties are left out of the INSERT entirely rather than sent as their
                // default values.
                if (obj.IsFieldUsed("application_id"))
                {
                    sqlInsert.AddValueField("application_id", obj.Application_id);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sqlInsert.AddValueField("id", obj.Id);
                }
                if (obj.IsFieldUsed("name"))
                {
                    sqlInsert.AddValueField("name", obj.Name);
                }
                if (obj.IsFieldUsed("io_status"))
                {
                    sqlInsert.AddValueField("io_status", obj.Io_status);
                }
                if (obj.IsFieldUsed("enable"))
                {
                    sqlInsert.AddValueField("enable", obj.Enable);
                }
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sqlInsert.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("unittext"))
                {
                    sqlInsert.AddValueField("unittext", obj.Unittext);
                }
                if (obj.IsFieldUsed("value"))
                {
                    sqlInsert.AddValueField("value", obj.Value);
                }
                if (obj.IsFieldUsed("zero"))
                {
                    sqlInsert.AddValueField("zero", obj.Zero);
                }
                if (obj.IsFieldUsed("fullscale"))
                {
                    sqlInsert.AddValueField("fullscale", obj.Fullscale);
                }
                if (obj.IsFieldUsed("limitapp"))
                {
                    sqlInsert.AddValueField("limitapp", obj.Limitapp);
                }
                if (obj.IsFieldUsed("limitref"))
                {
                    sqlInsert.AddValueField("limitref", obj.Limitref);
                }
                if (obj.IsFieldUsed("hrdwrapp"))
                {
                    sqlInsert.AddValueField("hrdwrapp", obj.Hrdwrapp);
                }
                if (obj.IsFieldUsed("hrdwrref"))
                {
                    sqlInsert.AddValueField("hrdwrref", obj.Hrdwrref);
                }
                if (obj.IsFieldUsed("avg_value"))
                {
                    sqlInsert.AddValueField("avg_value", obj.Avg_value);
                }
                if (obj.IsFieldUsed("numpoints"))
                {
                    sqlInsert.AddValueField("numpoints", obj.Numpoints);
                }
                if (obj.IsFieldUsed("average"))
                {
                    sqlInsert.AddValueField("average", obj.Average);
                }
                if (obj.IsFieldUsed("avg_option"))
                {
                    sqlInsert.AddValueField("avg_option", obj.Avg_option);
                }
                if (obj.IsFieldUsed("avg_rate"))
                {
                    sqlInsert.AddValueField("avg_rate", obj.Avg_rate);
                }
                if (obj.IsFieldUsed("avgresapp"))
                {
                    sqlInsert.AddValueField("avgresapp", obj.Avgresapp);
                }
                if (obj.IsFieldUsed("avgresstr"))
                {
                    sqlInsert.AddValueField("avgresstr", obj.Avgresstr);
                }
                if (obj.IsFieldUsed("avgresref"))
                {
                    sqlInsert.AddValueField("avgresref", obj.Avgresref);
                }
                sql = sqlInsert.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlInsert);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Deletes by the two key columns only; no other property of obj is read, so an object
        /// holding just Application_id and Id is enough. Success returns true, and failures throw.
        /// </summary>
        public bool DeleteObject(DaoGcAppai obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = "";
            try
            {
                SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable);
                // Both key parts are always added, so a key value of 0 is matched literally rather
                // than being skipped.
                sqlDelete.AddValueArgument("application_id", obj.Application_id);
                sqlDelete.AddValueArgument("id", obj.Id);
                sql = sqlDelete.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlDelete);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Returns an empty object without touching the database; nothing is inserted until
        /// InsertObject is called.
        /// </summary>
        public DaoGcAppai CreateObject()
        {
            return new DaoGcAppai();
        }

        /// <summary>
        /// Runs ReadObject in active mode, so the loaded table keeps reporting row changes through
        /// DaoUpdateEvent.
        /// </summary>
        public DaoGcAppai ReadActiveObject(DaoGcAppaiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // An accessor holds only one active table; a second active call throws before anything
            // is changed.
            if (_registerEvents) {throw new Exception("Events already registered! One Accessor is only capable of one active query.");}
            _registerEvents = true;
            // The flag and exclusion list are set before the read. If the read throws, the flag
            // stays true, so this accessor cannot start another active query.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }
        /// <summary>
        /// List version of ReadActiveObject with the same single-use rule; later changes to any of
        /// the loaded rows arrive through DaoUpdateEvent.
        /// </summary>
        public IList<DaoGcAppai> QueryActiveList(DaoGcAppaiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents) {throw new Exception("Events already registered! One Accessor is only capable of one active query.");}
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Turns changes on the active table into DaoUpdateEvent notifications: modified rows
        /// become Update and newly added rows become Insert, while other row states are ignored.
        /// The row is converted with the exclusion list stored by the active call, so the event
        /// object has the same shape as the objects first returned.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // A null row or any state other than Modified or Added, such as Unchanged after
            // AcceptChanges, raises nothing.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcAppai daoObject = ConvertRecordToObject(row, _excludedFieldnames);
                // The delegate is copied to a local first so that a subscriber removing itself
                // between the null check and the call cannot cause a null invocation.
                EventHandler<GenericEventArgs<DaoGcAppai>> handler = DaoUpdateEvent;
                if (handler != null) handler(this, new GenericEventArgs<DaoGcAppai>(daoObject, ActiveDataNotificationType.Update));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcAppai daoObject = ConvertRecordToObject(row, _excludedFieldnames);
                EventHandler<GenericEventArgs<DaoGcAppai>> handler = DaoUpdateEvent;
                if (handler != null) handler(this, new GenericEventArgs<DaoGcAppai>(daoObject, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Raises a Delete notification for rows removed from the active table, carrying only their
        /// key values.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // A row in the Deleted state no longer exposes its current values, which is why the
            // key is read from the original version below.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcAppai daoObject = mapOriginalPrimaryKeyToDao(row);
                EventHandler<GenericEventArgs<DaoGcAppai>> handler = DaoUpdateEvent;
                if (handler != null) handler(this, new GenericEventArgs<DaoGcAppai>(daoObject, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Builds an object holding only Application_id and Id taken from the row's original
        /// version; all other properties keep their defaults.
        /// </summary>
        private static DaoGcAppai mapOriginalPrimaryKeyToDao(DataRow row)
        {
            var dao = new DaoGcAppai();
            dao.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
            dao.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);
            return dao;
        }


		/// <summary>
		/// Convenience overload that excludes nothing, passing the shared empty list, which then
		/// also becomes the stored exclusion list.
		/// </summary>
		public IList<DaoGcAppai> QueryActiveList(DaoGcAppaiPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}

		public DaoGcAppai ReadActiveObject(DaoGcAppaiPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}

		/// <summary>
		/// Exclude-nothing overload; with the empty list no select fields are added and every
		/// column is mapped.
		/// </summary>
		public IList<DaoGcAppai> QueryList(DaoGcAppaiPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}

		public DaoGcAppai ReadObject(DaoGcAppaiPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}

        /// <summary>
        /// Releases the active table if one was loaded. The handlers are detached before disposing
        /// so no further DaoUpdateEvent can be raised from it. _registerEvents is not reset, so a
        /// disposed accessor still refuses a new active query.
        /// </summary>
        public override void Dispose()
        {
            // Nothing to release when no active query ran or Dispose was already called, so
            // calling Dispose twice is harmless.
            if (_table != null)
            {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;
                _table.Dispose();
                // Cleared so that a second Dispose call skips this block.
                _table = null;
            }
        }
    }
}
