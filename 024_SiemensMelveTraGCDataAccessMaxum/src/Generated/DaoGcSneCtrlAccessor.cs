/*
 * Reads and writes sne_ctrl rows as DaoGcSneCtrl objects. A read builds a SELECT for a primary
 * key, limiting the columns when an exclusion list is given. It loads either a static table or,
 * when _registerEvents was set by the active entry points, an active table whose row events are
 * attached and kept in _table. Each row is mapped by ConvertRecordToObject, which fills only
 * properties whose column is not excluded. Update and insert write only the fields the object
 * reports as used, and delete matches on id alone. Every failure is traced, logged as an event and
 * rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal partial class DaoGcSneCtrlAccessor : DBAccessBase, ITableAccessorEx<DaoGcSneCtrl, DaoGcSneCtrlPrimaryKey>, IActiveTableAccessor<DaoGcSneCtrl, DaoGcSneCtrlPrimaryKey>, ITableAccessor<DaoGcSneCtrl, DaoGcSneCtrlPrimaryKey>, IDisposable
    {
        /// <summary>
        /// The table name given to every SQL builder in this accessor.
        /// </summary>
        private const string dbTable = "sne_ctrl";

        /// <summary>
        /// Event log that every catch block writes to before rethrowing, alongside the per-call
        /// trace.
        /// </summary>
        Logging log = Logging.GetInstance();

        /// <summary>
        /// Holds the active table once its row events are attached, so that Dispose can detach
        /// them. It stays null after static reads.
        /// </summary>
        private DataTable _table = null;

        /// <summary>
        /// True for HL (HighLevel) Accessor otherwise false for LL (Low) Accessor.
        /// </summary>
        private bool _registerEvents = false;

        /// <summary>
        /// List of excluded fields
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// A single instance is shared by every accessor and used as the default exclusion list.
        /// Adding names to it would exclude those columns everywhere it is used.
        /// </summary>
        private static List<string> emptyList = new List<string>();


         #region ITableAccessor methods
        /// <summary>
        /// Returns one object per matching row. A row that fails conversion is still returned, as a
        /// blank object flagged invalid and carrying the error text, so the result count always
        /// equals the table's row count. Only failures outside the row loop make the method throw.
        /// </summary>
        public IList<DaoGcSneCtrl> QueryList(DaoGcSneCtrlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);

#pragma warning disable 0219
            IList<DaoGcSneCtrl> foundElements = new List<DaoGcSneCtrl>();
            // Declared outside the try so that the outer catch can report the row index reached.
            // It is 0 if the failure happens before the loop.
            int i = 0;
            // Also declared outside the try so that errors can quote the statement. It stays empty
            // if building the query fails.
            string sql = string.Empty;

            try
            {

                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                // With a null or empty list, no select field is added and the column choice is
                // left to SqlSelectBuilder. Excluding only "sne_config" adds the other 17 of the
                // 18 columns. A list naming no known column, such as ["foo"], adds all 18
                // explicitly.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("id")) builder.AddSelectField("id");
                    if (!excludedFieldnames.Contains("sne_name")) builder.AddSelectField("sne_name");
                    if (!excludedFieldnames.Contains("sne_type")) builder.AddSelectField("sne_type");
                    if (!excludedFieldnames.Contains("serial_number")) builder.AddSelectField("serial_number");
                    if (!excludedFieldnames.Contains("sne_version")) builder.AddSelectField("sne_version");
                    if (!excludedFieldnames.Contains("os_version")) builder.AddSelectField("os_version");
                    if (!excludedFieldnames.Contains("enable")) builder.AddSelectField("enable");
                    if (!excludedFieldnames.Contains("status")) builder.AddSelectField("status");
                    if (!excludedFieldnames.Contains("bus_master")) builder.AddSelectField("bus_master");
                    if (!excludedFieldnames.Contains("sne_config")) builder.AddSelectField("sne_config");
                    if (!excludedFieldnames.Contains("simulation")) builder.AddSelectField("simulation");
                    if (!excludedFieldnames.Contains("load_option")) builder.AddSelectField("load_option");
                    if (!excludedFieldnames.Contains("load_status")) builder.AddSelectField("load_status");
                    if (!excludedFieldnames.Contains("boot_cnt")) builder.AddSelectField("boot_cnt");
                    if (!excludedFieldnames.Contains("boot_date")) builder.AddSelectField("boot_date");
                    if (!excludedFieldnames.Contains("down_date")) builder.AddSelectField("down_date");
                    if (!excludedFieldnames.Contains("sim_method")) builder.AddSelectField("sim_method");
                    if (!excludedFieldnames.Contains("sne_conn_ref")) builder.AddSelectField("sne_conn_ref");
                }
                sql = builder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // This depends on _registerEvents, which only QueryActiveList and ReadActiveObject
                // set before calling here.
                if (!_registerEvents)
                    table = connection.CreateStaticTable(builder);
                else
                    table = connection.CreateActiveTable(builder);

                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts rows whose conversion threw, not valid rows.
                int recordIsValidCounter = 0;

                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before conversion so that the catch has an object to flag. If
                    // ConvertRecordToObject throws, element is still this blank instance.
                    DaoGcSneCtrl element = new DaoGcSneCtrl();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        foundElements.Add(element);
                    }
                    catch (Exception ex2)
                    {
                        // log to db
                        element.RecordIsValid = false;
                        // The message records the failing row's index. A failure on the third row
                        // reports i = 2, together with the SQL that produced it.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex2.Message, i.ToString(), sql);
                        foundElements.Add(element);
                        recordIsValidCounter++;
                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                // Emits one summary error after the loop. For example, two failed rows give "'2'
                // records found invalid".
                if (recordIsValidCounter > 0)
                {
                    trace.Error(msg => string.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after the table is filled and mapped. The initial
                // rows therefore reach the caller through the return value, not through
                // DaoUpdateEvent.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    // Keeping the reference is what allows Dispose to detach the handlers later.
                    // Without it, the subscription could not be removed.
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // log to db
                string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                // log to debug file
                trace.Error(msg => error);
                // throw exception
                log.LogEvent(LoggingSeverity.Error, error);
                // Everything is rethrown as DaoGcCommonException with the original as the inner
                // exception, including exceptions from the builder, the connection and the trace
                // call.
                throw new DaoGcCommonException(error, ex);
            }
#pragma warning restore 0219
            trace.Debug(msg => logInfoEnd2);
            return foundElements;            
        }


        /// <summary>
        /// Requires exactly one matching row. Zero or several rows throw, and columns are selected
        /// by the same exclusion rules as QueryList.
        /// </summary>
        public DaoGcSneCtrl ReadObject(DaoGcSneCtrlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);

#pragma warning disable 0219            
            string sql = string.Empty;
            DaoGcSneCtrl element = null;

            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("id")) builder.AddSelectField("id");
                    if (!excludedFieldnames.Contains("sne_name")) builder.AddSelectField("sne_name");
                    if (!excludedFieldnames.Contains("sne_type")) builder.AddSelectField("sne_type");
                    if (!excludedFieldnames.Contains("serial_number")) builder.AddSelectField("serial_number");
                    if (!excludedFieldnames.Contains("sne_version")) builder.AddSelectField("sne_version");
                    if (!excludedFieldnames.Contains("os_version")) builder.AddSelectField("os_version");
                    if (!excludedFieldnames.Contains("enable")) builder.AddSelectField("enable");
                    if (!excludedFieldnames.Contains("status")) builder.AddSelectField("status");
                    if (!excludedFieldnames.Contains("bus_master")) builder.AddSelectField("bus_master");
                    if (!excludedFieldnames.Contains("sne_config")) builder.AddSelectField("sne_config");
                    if (!excludedFieldnames.Contains("simulation")) builder.AddSelectField("simulation");
                    if (!excludedFieldnames.Contains("load_option")) builder.AddSelectField("load_option");
                    if (!excludedFieldnames.Contains("load_status")) builder.AddSelectField("load_status");
                    if (!excludedFieldnames.Contains("boot_cnt")) builder.AddSelectField("boot_cnt");
                    if (!excludedFieldnames.Contains("boot_date")) builder.AddSelectField("boot_date");
                    if (!excludedFieldnames.Contains("down_date")) builder.AddSelectField("down_date");
                    if (!excludedFieldnames.Contains("sim_method")) builder.AddSelectField("sim_method");
                    if (!excludedFieldnames.Contains("sne_conn_ref")) builder.AddSelectField("sne_conn_ref");
                }
                sql = builder.ToString();

                DataTable table = null;
                if (!_registerEvents)
                    table = connection.CreateStaticTable(builder);
                else
                    table = connection.CreateActiveTable(builder);

                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // A key that matches no rows formats "0" into errNoUnicRecord2. Two matches format
                // "2". Either way the exception thrown below is caught by the outer catch and
                // wrapped again, so the caller sees it nested inside an errCommonError2 message.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    element = ConvertRecordToObject(row, excludedFieldnames);

                    // Handlers are attached only when the single row was found. On the error path
                    // the table is not kept, but the flag set by ReadActiveObject stays set, so a
                    // further active call on this instance still throws.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // log to db
                string error = string.Format(errCommonError2, ex.Message, sql);
                // log to debug file
                trace.Error(msgRetrieveError => error);
                // throw exception
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
#pragma warning restore 0219

            trace.Debug(msg => logInfoEnd2);
            return element;
        }

        /// <summary>
        /// Builds one object from a row, used by both read methods and by the row event handlers.
        /// Each property is filled only if its column is not excluded; excluded properties keep the
        /// values that new DaoGcSneCtrl() gives them.
        /// </summary>
        private DaoGcSneCtrl ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);

            // A null list is treated as "nothing excluded", so every one of the 18 columns is read
            // from the row.
            if (excludedFieldnames == null) excludedFieldnames = emptyList;
            DaoGcSneCtrl returnDto = null;

            try
            {
                returnDto = new DaoGcSneCtrl();
                #pragma warning disable 0219
                // Only id and the four string columns pass an explicit third argument to their
                // helper. The other columns use the helper overloads without it.
                if (!excludedFieldnames.Contains("id"))  returnDto.Id = GetInt32FromDbField("id", row, 0);
                if (!excludedFieldnames.Contains("sne_name"))  returnDto.Sne_name = GetStringFromDbField("sne_name", row, null);
                if (!excludedFieldnames.Contains("sne_type"))  returnDto.Sne_type = GetInt32FromDbField("sne_type", row);
                if (!excludedFieldnames.Contains("serial_number"))  returnDto.Serial_number = GetStringFromDbField("serial_number", row, null);
                if (!excludedFieldnames.Contains("sne_version"))  returnDto.Sne_version = GetStringFromDbField("sne_version", row, null);
                if (!excludedFieldnames.Contains("os_version"))  returnDto.Os_version = GetStringFromDbField("os_version", row, null);
                if (!excludedFieldnames.Contains("enable"))  returnDto.Enable = GetBooleanFromDbField("enable", row);
                if (!excludedFieldnames.Contains("status"))  returnDto.Status = GetInt32FromDbField("status", row);
                if (!excludedFieldnames.Contains("bus_master"))  returnDto.Bus_master = GetInt32FromDbField("bus_master", row);
                if (!excludedFieldnames.Contains("sne_config"))  returnDto.Sne_config = GetInt32FromDbField("sne_config", row);
                if (!excludedFieldnames.Contains("simulation"))  returnDto.Simulation = GetInt32FromDbField("simulation", row);
                if (!excludedFieldnames.Contains("load_option"))  returnDto.Load_option = GetInt32FromDbField("load_option", row);
                if (!excludedFieldnames.Contains("load_status"))  returnDto.Load_status = GetInt32FromDbField("load_status", row);
                if (!excludedFieldnames.Contains("boot_cnt"))  returnDto.Boot_cnt = GetInt32FromDbField("boot_cnt", row);
                if (!excludedFieldnames.Contains("boot_date"))  returnDto.Boot_date = GetDateTimeFromDbField("boot_date", row);
                if (!excludedFieldnames.Contains("down_date"))  returnDto.Down_date = GetDateTimeFromDbField("down_date", row);
                if (!excludedFieldnames.Contains("sim_method"))  returnDto.Sim_method = GetBooleanFromDbField("sim_method", row);
                if (!excludedFieldnames.Contains("sne_conn_ref"))  returnDto.Sne_conn_ref = GetInt32FromDbField("sne_conn_ref", row);
                #pragma warning restore 0219
            }
            catch (Exception ex)
            {
                // log to db
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                // log to debug file
                trace.Error(msg => error);
                // throw exception
                log.LogEvent(LoggingSeverity.Error, error);
                // Uses "n.a." in place of SQL because no statement exists at this level. When
                // called from QueryList's loop, this exception is caught there and becomes an
                // invalid-record entry instead of propagating.
                throw new DaoGcCommonException(error, ex);
            }   
            trace.Debug(msg => logInfoEnd2);
            return returnDto;
        }


        /// <summary>
        /// Lock and parameter free.
        /// </summary>
        public bool UpdateObject(DaoGcSneCtrl obj)
        {
            // Builds an UPDATE from the fields the object reports as used. Returns true once the
            // statement executes. Failures throw instead of returning false, so callers never
            // receive false.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool returnValue = false;
            string sql = string.Empty;

            try
            {
                SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder(dbTable);

                // id is the only field added with the third argument set to true. An object whose
                // only used fields are id and status yields a statement carrying just those two
                // values.
                if (obj.IsFieldUsed("id")) sqlBuilder.AddValueField("id", obj.Id, true);
                if (obj.IsFieldUsed("sne_name")) sqlBuilder.AddValueField("sne_name", obj.Sne_name, false);
                if (obj.IsFieldUsed("sne_type")) sqlBuilder.AddValueField("sne_type", obj.Sne_type, false);
                if (obj.IsFieldUsed("serial_number")) sqlBuilder.AddValueField("serial_number", obj.Serial_number, false);
                if (obj.IsFieldUsed("sne_version")) sqlBuilder.AddValueField("sne_version", obj.Sne_version, false);
                if (obj.IsFieldUsed("os_version")) sqlBuilder.AddValueField("os_version", obj.Os_version, false);
                if (obj.IsFieldUsed("enable")) sqlBuilder.AddValueField("enable", obj.Enable, false);
                if (obj.IsFieldUsed("status")) sqlBuilder.AddValueField("status", obj.Status, false);
                if (obj.IsFieldUsed("bus_master")) sqlBuilder.AddValueField("bus_master", obj.Bus_master, false);
                if (obj.IsFieldUsed("sne_config")) sqlBuilder.AddValueField("sne_config", obj.Sne_config, false);
                if (obj.IsFieldUsed("simulation")) sqlBuilder.AddValueField("simulation", obj.Simulation, false);
                if (obj.IsFieldUsed("load_option")) sqlBuilder.AddValueField("load_option", obj.Load_option, false);
                if (obj.IsFieldUsed("load_status")) sqlBuilder.AddValueField("load_status", obj.Load_status, false);
                if (obj.IsFieldUsed("boot_cnt")) sqlBuilder.AddValueField("boot_cnt", obj.Boot_cnt, false);
                if (obj.IsFieldUsed("boot_date")) sqlBuilder.AddValueField("boot_date", obj.Boot_date, false);
                if (obj.IsFieldUsed("down_date")) sqlBuilder.AddValueField("down_date", obj.Down_date, false);
                if (obj.IsFieldUsed("sim_method")) sqlBuilder.AddValueField("sim_method", obj.Sim_method, false);
                if (obj.IsFieldUsed("sne_conn_ref")) sqlBuilder.AddValueField("sne_conn_ref", obj.Sne_conn_ref, false);



                sql = sqlBuilder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                // The result of ExecuteNonQuery is not inspected. An id that matches no row still
                // yields true.
                connection.ExecuteNonQuery(sqlBuilder);
                returnValue = true;
            }
            catch (Exception ex)
            {
                returnValue = false;
                // log to db
                string error = string.Format(errCommonError2, ex.Message, sql);
                // log to debug file
                trace.Error(msgRetrieveError => error);
                // throw exception
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return returnValue;
        }


        /// <summary>
        /// Lock and parameter free.
        /// </summary>
        public bool InsertObject(DaoGcSneCtrl obj)
        {
            // Builds an INSERT containing only the used fields. Columns left out of the statement
            // get whatever the database supplies for them.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool returnValue = false;
            string sql = string.Empty;

            try
            {
                SqlInsertBuilder sqlBuilder = new SqlInsertBuilder(dbTable);

                if (obj.IsFieldUsed("id")) sqlBuilder.AddValueField("id", obj.Id);
                if (obj.IsFieldUsed("sne_name")) sqlBuilder.AddValueField("sne_name", obj.Sne_name);
                if (obj.IsFieldUsed("sne_type")) sqlBuilder.AddValueField("sne_type", obj.Sne_type);
                if (obj.IsFieldUsed("serial_number")) sqlBuilder.AddValueField("serial_number", obj.Serial_number);
                if (obj.IsFieldUsed("sne_version")) sqlBuilder.AddValueField("sne_version", obj.Sne_version);
                if (obj.IsFieldUsed("os_version")) sqlBuilder.AddValueField("os_version", obj.Os_version);
                if (obj.IsFieldUsed("enable")) sqlBuilder.AddValueField("enable", obj.Enable);
                if (obj.IsFieldUsed("status")) sqlBuilder.AddValueField("status", obj.Status);
                if (obj.IsFieldUsed("bus_master")) sqlBuilder.AddValueField("bus_master", obj.Bus_master);
                if (obj.IsFieldUsed("sne_config")) sqlBuilder.AddValueField("sne_config", obj.Sne_config);
                if (obj.IsFieldUsed("simulation")) sqlBuilder.AddValueField("simulation", obj.Simulation);
                if (obj.IsFieldUsed("load_option")) sqlBuilder.AddValueField("load_option", obj.Load_option);
                if (obj.IsFieldUsed("load_status")) sqlBuilder.AddValueField("load_status", obj.Load_status);
                if (obj.IsFieldUsed("boot_cnt")) sqlBuilder.AddValueField("boot_cnt", obj.Boot_cnt);
                if (obj.IsFieldUsed("boot_date")) sqlBuilder.AddValueField("boot_date", obj.Boot_date);
                if (obj.IsFieldUsed("down_date")) sqlBuilder.AddValueField("down_date", obj.Down_date);
                if (obj.IsFieldUsed("sim_method")) sqlBuilder.AddValueField("sim_method", obj.Sim_method);
                if (obj.IsFieldUsed("sne_conn_ref")) sqlBuilder.AddValueField("sne_conn_ref", obj.Sne_conn_ref);

                sql = sqlBuilder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                // As with update, the affected row count is ignored. Any completed execution
                // returns true, and any exception is wrapped and rethrown.
                connection.ExecuteNonQuery(sqlBuilder);
                returnValue = true;
            }
            catch (Exception ex)
            {
                returnValue = false;
                // log to db
                string error = string.Format(errCommonError2, ex.Message, sql);
                // log to debug file
                trace.Error(msgRetrieveError => error);
                // throw exception
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return returnValue;
        }


        /// <summary>
        /// Lock and parameter free.
        /// </summary>
        public bool DeleteObject(DaoGcSneCtrl obj)
        {
            // Deletes by obj.Id alone, without consulting IsFieldUsed, so every other value on obj
            // is ignored. An object with Id = 5 produces a DELETE whose only argument is id 5.
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool returnValue = false;
            string sql = "";

            try
            {
                SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder(dbTable);

                sqlBuilder.AddValueArgument("id", obj.Id);

                sql = sqlBuilder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                // True only means the statement ran. Deleting an id that does not exist still
                // returns true.
                connection.ExecuteNonQuery(sqlBuilder);
                returnValue = true;
            }
            catch (Exception ex)
            {
                returnValue = false;
                // log to db
                string error = string.Format(errCommonError2, ex.Message, sql);
                // log to debug file
                trace.Error(msgRetrieveError => error);
                // throw exception
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return returnValue;
        }

        /// <summary>
        /// Returns a new, unsaved object without touching the database. Its fields are written only
        /// if InsertObject or UpdateObject is called later.
        /// </summary>
        public DaoGcSneCtrl CreateObject()
        {
            return new DaoGcSneCtrl();
        }
        #endregion
    }
}
