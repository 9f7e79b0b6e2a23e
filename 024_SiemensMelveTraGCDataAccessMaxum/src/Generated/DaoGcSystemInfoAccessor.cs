/*
 * Maps rows of the system_info table to DaoGcSystemInfo objects and back, using SQL builder
 * objects that are run on the connection this class inherits. Reads build a select keyed on a
 * primary key, optionally limited to the columns that are not in an exclusion list, load the
 * result as a DataTable and decode each row through ConvertRecordToObject; insert and update write
 * only the fields the object reports as used, and delete goes by id alone. One boolean switches
 * reads from static to active tables; the two Active entry points set it, remember the exclusion
 * list and may succeed once per instance. An active table is kept, and its row events become
 * DaoUpdateEvent notifications until Dispose detaches them. Errors are logged to the call trace
 * and the event log and rethrown as DaoGcCommonException, except that QueryList keeps a row that
 * fails to decode as an invalid entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region ------------------------------------- DaoGcSystemInfoAccessor ------------------------------------------

    ///<summary>Data Access Object for GcSystemInfoAccessor</summary>
    internal class DaoGcSystemInfoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSystemInfo, DaoGcSystemInfoPrimaryKey>

    {
        #region member definitions
        /// <summary>
        /// Shared by every instance as the "nothing excluded" list. This class only calls Contains
        /// on it and never adds to it, so passing it along means that all columns are read.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// Event log sink that receives every error message in addition to the per-call CS3Trace
        /// output.
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Table name handed to every select, insert, update and delete builder in this class.
        /// </summary>
        private const string dbTable = "system_info";
        /// <summary>
        /// Holds the table of the latest active read so Dispose can detach the row handlers and
        /// release it. It stays null while only static reads have run.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Chooses between static and active tables in both read paths and blocks a second active
        /// request. Only the two Active entry points set it, and nothing in this class clears it.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Exclusions remembered by the active entry points so the change handlers decode notified
        /// rows with the same columns left out as the original read.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        #endregion

        #region member functions - queries

        ///<summary>replacement routine for queries on this primary key</summary>
        public IList<DaoGcSystemInfo> QueryList(DaoGcSystemInfoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Per-call trace; its begin and end messages bracket the method, and the end message
            // is skipped when an exception leaves the method.
            CS3Trace LOG = OBJECT.CS3Trace(this);
            LOG.Debug (msg => logInfoBeg2);

            // empty list to be filled 
            IList<DaoGcSystemInfo> list = new List<DaoGcSystemInfo>();
            // Declared outside the loop so the outer catch can report how far decoding got. It is
            // 0 for a failure before the loop and equals the row count for a failure after it.
            int i = 0;
            // this variable is needed in the catch block
            string sql  = String.Empty;

            // Any exception from building the statement, loading the table or attaching handlers
            // ends up in the catch below. Decoding errors are handled per row inside the loop
            // instead.
            try
            {
                // select the requested range from database
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
                // The primary key becomes the filter of the select, so only rows matching the
                // identifier come back.
                select.AddKeyBase(identifier);

                // With a null or empty exclusion list no column is added here, and the statement
                // holds only what the builder produces for the key alone. Otherwise each of the 32
                // columns is added unless its exact name is listed. For example, excluding only
                // "hostname" selects the other 31. Names that match no column have no effect.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // This column list, the one in ReadObject, ConvertRecordToObject, UpdateObject
                    // and InsertObject all name the same columns in the same order, so a new or
                    // renamed column has to be changed in each of them.
                    if (!excludedFieldnames.Contains("id"))
                    {
                        select.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("os_version"))
                    {
                        select.AddSelectField("os_version");
                    }
                    if (!excludedFieldnames.Contains("bios_version"))
                    {
                        select.AddSelectField("bios_version");
                    }
                    if (!excludedFieldnames.Contains("os_date"))
                    {
                        select.AddSelectField("os_date");
                    }
                    if (!excludedFieldnames.Contains("daylighton"))
                    {
                        select.AddSelectField("daylighton");
                    }
                    if (!excludedFieldnames.Contains("daylightoff"))
                    {
                        select.AddSelectField("daylightoff");
                    }
                    if (!excludedFieldnames.Contains("tzminuteswest"))
                    {
                        select.AddSelectField("tzminuteswest");
                    }
                    if (!excludedFieldnames.Contains("hostname"))
                    {
                        select.AddSelectField("hostname");
                    }
                    if (!excludedFieldnames.Contains("ip_address"))
                    {
                        select.AddSelectField("ip_address");
                    }
                    if (!excludedFieldnames.Contains("ip_address_mask"))
                    {
                        select.AddSelectField("ip_address_mask");
                    }
                    if (!excludedFieldnames.Contains("ip_address_gateway"))
                    {
                        select.AddSelectField("ip_address_gateway");
                    }
                    if (!excludedFieldnames.Contains("ethernet_type"))
                    {
                        select.AddSelectField("ethernet_type");
                    }
                    if (!excludedFieldnames.Contains("ip_usedhcp"))
                    {
                        select.AddSelectField("ip_usedhcp");
                    }
                    if (!excludedFieldnames.Contains("syslog"))
                    {
                        select.AddSelectField("syslog");
                    }
                    if (!excludedFieldnames.Contains("syslog_usedhcp"))
                    {
                        select.AddSelectField("syslog_usedhcp");
                    }
                    if (!excludedFieldnames.Contains("timeserver"))
                    {
                        select.AddSelectField("timeserver");
                    }
                    if (!excludedFieldnames.Contains("timeserver_usedhcp"))
                    {
                        select.AddSelectField("timeserver_usedhcp");
                    }
                    if (!excludedFieldnames.Contains("ethernet_address"))
                    {
                        select.AddSelectField("ethernet_address");
                    }
                    if (!excludedFieldnames.Contains("flash_status"))
                    {
                        select.AddSelectField("flash_status");
                    }
                    if (!excludedFieldnames.Contains("date"))
                    {
                        select.AddSelectField("date");
                    }
                    if (!excludedFieldnames.Contains("time"))
                    {
                        select.AddSelectField("time");
                    }
                    if (!excludedFieldnames.Contains("ip_email"))
                    {
                        select.AddSelectField("ip_email");
                    }
                    if (!excludedFieldnames.Contains("ip_dns"))
                    {
                        select.AddSelectField("ip_dns");
                    }
                    if (!excludedFieldnames.Contains("dns_flag"))
                    {
                        select.AddSelectField("dns_flag");
                    }
                    if (!excludedFieldnames.Contains("ip_lan2"))
                    {
                        select.AddSelectField("ip_lan2");
                    }
                    if (!excludedFieldnames.Contains("ip_lan2_mask"))
                    {
                        select.AddSelectField("ip_lan2_mask");
                    }
                    if (!excludedFieldnames.Contains("cmd_file"))
                    {
                        select.AddSelectField("cmd_file");
                    }
                    if (!excludedFieldnames.Contains("host_ip"))
                    {
                        select.AddSelectField("host_ip");
                    }
                    if (!excludedFieldnames.Contains("start_mode"))
                    {
                        select.AddSelectField("start_mode");
                    }
                    if (!excludedFieldnames.Contains("options"))
                    {
                        select.AddSelectField("options");
                    }
                    if (!excludedFieldnames.Contains("local_change"))
                    {
                        select.AddSelectField("local_change");
                    }
                    if (!excludedFieldnames.Contains("db_save_options"))
                    {
                        select.AddSelectField("db_save_options");
                    }
                }

                // Kept in a variable declared before the try so every error message below can
                // include the statement. It stays empty if the builder fails first.
                sql = select.ToString();

                LOG.Debug (msg => string.Format (logInfoSql, sql));

                DataTable table = null;
                // Once an Active entry point has set the flag, every later read on this instance
                // uses an active table, including plain QueryList calls.
                if (!_registerEvents)
                {
                    //using static table (tables which is not able to notice data changes)
                    table = connection.CreateStaticTable(select);
                }
                else
                {
                    //using active table (tables which is able to notice data changes)
                    table = connection.CreateActiveTable(select);
                }

                // Logs how many rows the key matched before any of them is decoded.
                LOG.Info (msg => string.Format (logInfoCnt, table.Rows.Count.ToString ()));
                // Counts the rows that failed to decode. The loop keeps going after a failure so
                // that one bad row does not cost the caller the others.
                int recordIsValidCounter = 0;
                // decode each row
                for (i = 0; i < table.Rows.Count; i++)
                {
                    // decode each data record into business logic object
                    DataRow row = table.Rows[i];
                    // Created before the try so that, if decoding throws, there is still an object
                    // to mark as invalid and return.
                    DaoGcSystemInfo element = new DaoGcSystemInfo();

                    // ConvertRecordToObject logs and wraps its own failure, so a bad row is also
                    // reported once at error level from there before the warning below.
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // The assignment from ConvertRecordToObject never happened, so this entry
                        // keeps the values of a new DaoGcSystemInfo. Only the validity flag and
                        // the message, built from the exception text, the row index and the SQL,
                        // tell it apart.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);

                        // yield corrupt data records without exceptions
                        list.Add(element);

                        // The list therefore always holds one entry per row, valid or not, and
                        // callers have to check RecordIsValid themselves.
                        recordIsValidCounter++;
                        LOG.Warn (msg => element.RecordIsInvalidInfo);
                    }
                }

                // A single summary error covers all bad rows. For example, with 5 rows of which
                // rows 1 and 3 fail, the list holds 5 entries, 2 warnings are logged and this
                // message reports '2' records found invalid.
                if (recordIsValidCounter > 0)
                {
                    LOG.Error (msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString ()), sql));
                }

                // Handlers are attached only after all rows have been decoded, so only changes
                // made to this table from now on reach them. A later active read on the same
                // instance replaces the stored table.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Wraps the failure with its row index and SQL, writes it to both logs, and
                // rethrows it with the original exception kept as the inner one.
                string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                LOG.Error (msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            LOG.Debug (msg => logInfoEnd2);
            return list;
        }

        ///<summary>reads one requested data set</summary>
        public DaoGcSystemInfo ReadObject(DaoGcSystemInfoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same flow as QueryList, except that exactly one row must match and a row that fails
            // to decode is not tolerated.
            CS3Trace LOG = OBJECT.CS3Trace(this);
            LOG.Debug (msg => logInfoBeg2);

            // Declared before the try so the catch can include the statement. It stays empty if
            // the failure happens before the builder is rendered.
            string logSqlCmd = string.Empty;
            DaoGcSystemInfo ret = null;
            try
            {
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
                select.AddKeyBase(identifier);

                // Same column filter as in QueryList: a null or empty list adds nothing, and each
                // listed exact name drops only that column.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("id"))
                    {
                        select.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("os_version"))
                    {
                        select.AddSelectField("os_version");
                    }
                    if (!excludedFieldnames.Contains("bios_version"))
                    {
                        select.AddSelectField("bios_version");
                    }
                    if (!excludedFieldnames.Contains("os_date"))
                    {
                        select.AddSelectField("os_date");
                    }
                    if (!excludedFieldnames.Contains("daylighton"))
                    {
                        select.AddSelectField("daylighton");
                    }
                    if (!excludedFieldnames.Contains("daylightoff"))
                    {
                        select.AddSelectField("daylightoff");
                    }
                    if (!excludedFieldnames.Contains("tzminuteswest"))
                    {
                        select.AddSelectField("tzminuteswest");
                    }
                    if (!excludedFieldnames.Contains("hostname"))
                    {
                        select.AddSelectField("hostname");
                    }
                    if (!excludedFieldnames.Contains("ip_address"))
                    {
                        select.AddSelectField("ip_address");
                    }
                    if (!excludedFieldnames.Contains("ip_address_mask"))
                    {
                        select.AddSelectField("ip_address_mask");
                    }
                    if (!excludedFieldnames.Contains("ip_address_gateway"))
                    {
                        select.AddSelectField("ip_address_gateway");
                    }
                    if (!excludedFieldnames.Contains("ethernet_type"))
                    {
                        select.AddSelectField("ethernet_type");
                    }
                    if (!excludedFieldnames.Contains("ip_usedhcp"))
                    {
                        select.AddSelectField("ip_usedhcp");
                    }
                    if (!excludedFieldnames.Contains("syslog"))
                    {
                        select.AddSelectField("syslog");
                    }
                    if (!excludedFieldnames.Contains("syslog_usedhcp"))
                    {
                        select.AddSelectField("syslog_usedhcp");
                    }
                    if (!excludedFieldnames.Contains("timeserver"))
                    {
                        select.AddSelectField("timeserver");
                    }
                    if (!excludedFieldnames.Contains("timeserver_usedhcp"))
                    {
                        select.AddSelectField("timeserver_usedhcp");
                    }
                    if (!excludedFieldnames.Contains("ethernet_address"))
                    {
                        select.AddSelectField("ethernet_address");
                    }
                    if (!excludedFieldnames.Contains("flash_status"))
                    {
                        select.AddSelectField("flash_status");
                    }
                    if (!excludedFieldnames.Contains("date"))
                    {
                        select.AddSelectField("date");
                    }
                    if (!excludedFieldnames.Contains("time"))
                    {
                        select.AddSelectField("time");
                    }
                    if (!excludedFieldnames.Contains("ip_email"))
                    {
                        select.AddSelectField("ip_email");
                    }
                    if (!excludedFieldnames.Contains("ip_dns"))
                    {
                        select.AddSelectField("ip_dns");
                    }
                    if (!excludedFieldnames.Contains("dns_flag"))
                    {
                        select.AddSelectField("dns_flag");
                    }
                    if (!excludedFieldnames.Contains("ip_lan2"))
                    {
                        select.AddSelectField("ip_lan2");
                    }
                    if (!excludedFieldnames.Contains("ip_lan2_mask"))
                    {
                        select.AddSelectField("ip_lan2_mask");
                    }
                    if (!excludedFieldnames.Contains("cmd_file"))
                    {
                        select.AddSelectField("cmd_file");
                    }
                    if (!excludedFieldnames.Contains("host_ip"))
                    {
                        select.AddSelectField("host_ip");
                    }
                    if (!excludedFieldnames.Contains("start_mode"))
                    {
                        select.AddSelectField("start_mode");
                    }
                    if (!excludedFieldnames.Contains("options"))
                    {
                        select.AddSelectField("options");
                    }
                    if (!excludedFieldnames.Contains("local_change"))
                    {
                        select.AddSelectField("local_change");
                    }
                    if (!excludedFieldnames.Contains("db_save_options"))
                    {
                        select.AddSelectField("db_save_options");
                    }
                }

                // Unlike QueryList, the statement is only kept for error messages here and is not
                // written to the debug trace.
                logSqlCmd = select.ToString();
                DataTable table = null;
                // The flag set by ReadActiveObject is already true at this point, which is what
                // makes that call load an active table.
                if (!_registerEvents)
                {
                    //using static table (tables which is not able to notice data changes)
                    table = connection.CreateStaticTable(select);
                }
                else
                {
                    //using active table (tables which is able to notice data changes)
                    table = connection.CreateActiveTable(select);
                }

                LOG.Info (msg => string.Format (logInfoCnt, table.Rows.Count));

                // The key must identify a single record. An empty result is an error here just
                // like a duplicate.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    // A decoding failure propagates straight to the catch below, so the caller
                    // gets an exception instead of an invalid object.
                    ret = ConvertRecordToObject(row, excludedFieldnames);

                    // register events
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    // For example, no match reports a count of 0 and two matches a count of 2.
                    // Because this throw is inside the try, the catch below wraps it once more, so
                    // the message is logged twice and the caller's exception carries this one as
                    // its inner exception.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    LOG.Error (msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // The SQL text is included whenever the select was rendered before the failure.
                string error = string.Format(errCommonError2, ex.Message, logSqlCmd);
                LOG.Error (msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            LOG.Debug (msg => logInfoEnd2);
            return ret;
        }

        ///<summary>helper routine, copy from data row to business logic object</summary>
        private DaoGcSystemInfo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace LOG = OBJECT.CS3Trace(this);
            LOG.Debug (msg => logInfoBeg2);

            // Callers such as the change handlers may pass a null list. Replacing it with the
            // shared empty list keeps the Contains calls below working and means every column is
            // decoded.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }
            // Excluded columns are not read at all, so their properties keep the values a new
            // DaoGcSystemInfo has. This lets rows from a narrowed select be decoded without
            // touching missing columns.
            DaoGcSystemInfo result = null;
            try
            {
                result = new DaoGcSystemInfo();
                if (!excludedFieldnames.Contains("id"))
                {
                    // id is the only integer read that passes an explicit 0 as a third argument;
                    // the other integer columns use the two-argument overload.
                    result.Id = GetInt32FromDbField("id", row, 0);
                }
                if (!excludedFieldnames.Contains("os_version"))
                {
                    result.Os_version = GetStringFromDbField("os_version", row);
                }
                if (!excludedFieldnames.Contains("bios_version"))
                {
                    result.Bios_version = GetStringFromDbField("bios_version", row);
                }
                if (!excludedFieldnames.Contains("os_date"))
                {
                    result.Os_date = GetStringFromDbField("os_date", row);
                }
                if (!excludedFieldnames.Contains("daylighton"))
                {
                    result.Daylighton = GetStringFromDbField("daylighton", row);
                }
                if (!excludedFieldnames.Contains("daylightoff"))
                {
                    result.Daylightoff = GetStringFromDbField("daylightoff", row);
                }
                if (!excludedFieldnames.Contains("tzminuteswest"))
                {
                    // Integer columns are tzminuteswest, ip_usedhcp, syslog_usedhcp,
                    // timeserver_usedhcp, flash_status, dns_flag, start_mode and options;
                    // local_change is boolean and every other column is read as a string.
                    result.Tzminuteswest = GetInt32FromDbField("tzminuteswest", row);
                }
                if (!excludedFieldnames.Contains("hostname"))
                {
                    result.Hostname = GetStringFromDbField("hostname", row);
                }
                if (!excludedFieldnames.Contains("ip_address"))
                {
                    result.Ip_address = GetStringFromDbField("ip_address", row);
                }
                if (!excludedFieldnames.Contains("ip_address_mask"))
                {
                    result.Ip_address_mask = GetStringFromDbField("ip_address_mask", row);
                }
                if (!excludedFieldnames.Contains("ip_address_gateway"))
                {
                    result.Ip_address_gateway = GetStringFromDbField("ip_address_gateway", row);
                }
                if (!excludedFieldnames.Contains("ethernet_type"))
                {
                    result.Ethernet_type = GetStringFromDbField("ethernet_type", row);
                }
                if (!excludedFieldnames.Contains("ip_usedhcp"))
                {
                    result.Ip_usedhcp = GetInt32FromDbField("ip_usedhcp", row);
                }
                if (!excludedFieldnames.Contains("syslog"))
                {
                    result.Syslog = GetStringFromDbField("syslog", row);
                }
                if (!excludedFieldnames.Contains("syslog_usedhcp"))
                {
                    result.Syslog_usedhcp = GetInt32FromDbField("syslog_usedhcp", row);
                }
                if (!excludedFieldnames.Contains("timeserver"))
                {
                    result.Timeserver = GetStringFromDbField("timeserver", row);
                }
                if (!excludedFieldnames.Contains("timeserver_usedhcp"))
                {
                    result.Timeserver_usedhcp = GetInt32FromDbField("timeserver_usedhcp", row);
                }
                if (!excludedFieldnames.Contains("ethernet_address"))
                {
                    result.Ethernet_address = GetStringFromDbField("ethernet_address", row);
                }
                if (!excludedFieldnames.Contains("flash_status"))
                {
                    result.Flash_status = GetInt32FromDbField("flash_status", row);
                }
                if (!excludedFieldnames.Contains("date"))
                {
                    result.Date = GetStringFromDbField("date", row);
                }
                if (!excludedFieldnames.Contains("time"))
                {
                    result.Time = GetStringFromDbField("time", row);
                }
                if (!excludedFieldnames.Contains("ip_email"))
                {
                    result.Ip_email = GetStringFromDbField("ip_email", row);
                }
                if (!excludedFieldnames.Contains("ip_dns"))
                {
                    result.Ip_dns = GetStringFromDbField("ip_dns", row);
                }
                if (!excludedFieldnames.Contains("dns_flag"))
                {
                    result.Dns_flag = GetInt32FromDbField("dns_flag", row);
                }
                if (!excludedFieldnames.Contains("ip_lan2"))
                {
                    result.Ip_lan2 = GetStringFromDbField("ip_lan2", row);
                }
                if (!excludedFieldnames.Contains("ip_lan2_mask"))
                {
                    result.Ip_lan2_mask = GetStringFromDbField("ip_lan2_mask", row);
                }
                if (!excludedFieldnames.Contains("cmd_file"))
                {
                    result.Cmd_file = GetStringFromDbField("cmd_file", row);
                }
                if (!excludedFieldnames.Contains("host_ip"))
                {
                    result.Host_ip = GetStringFromDbField("host_ip", row);
                }
                if (!excludedFieldnames.Contains("start_mode"))
                {
                    result.Start_mode = GetInt32FromDbField("start_mode", row);
                }
                if (!excludedFieldnames.Contains("options"))
                {
                    result.Options = GetInt32FromDbField("options", row);
                }
                if (!excludedFieldnames.Contains("local_change"))
                {
                    // The only column decoded through the boolean helper.
                    result.Local_change = GetBooleanFromDbField("local_change", row);
                }
                if (!excludedFieldnames.Contains("db_save_options"))
                {
                    result.Db_save_options = GetStringFromDbField("db_save_options", row);
                }
            }
            catch (Exception ex)
            {
                // "n.a." takes the place of the SQL because only a row is at hand here. Callers
                // that catch this exception add their own statement when they wrap it again.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                LOG.Error (msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            LOG.Debug (msg => logInfoEnd2);
            return result;
        }
        #endregion

        #region member functions - modification

        ///<summary>Updates a value in database (replacement routine)</summary>
        ///<param name="obj">object which needs to be modified</param>
        ///<returns>True if operation is sucessful</returns>
        public bool UpdateObject(DaoGcSystemInfo obj)
        {
            CS3Trace LOG = OBJECT.CS3Trace(this);
            LOG.Debug (msg => logInfoBeg2);
            LOG.Debug (input => obj.ToString ()); // no json conversion, developer wants it sorted by fieldname!
            // The method either returns true or throws, so callers never receive false from it.
            bool ret = false;
            string sql = string.Empty;

            try
            {
                // create SQL statement
                SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);
                // Only fields whose IsFieldUsed check passes are written. For example, an object
                // with only id and hostname marked as used produces an update that sets just those
                // two values, and all other columns keep their stored values.
                if (obj.IsFieldUsed("id"))
                {
                    // id alone gets an extra true argument, which no other field gets here and
                    // which InsertObject does not pass.
                    update.AddValueField("id", obj.Id, true);
                }
                if (obj.IsFieldUsed("os_version"))
                {
                    update.AddValueField("os_version", obj.Os_version);
                }
                if (obj.IsFieldUsed("bios_version"))
                {
                    update.AddValueField("bios_version", obj.Bios_version);
                }
                if (obj.IsFieldUsed("os_date"))
                {
                    update.AddValueField("os_date", obj.Os_date);
                }
                if (obj.IsFieldUsed("daylighton"))
                {
                    update.AddValueField("daylighton", obj.Daylighton);
                }
                if (obj.IsFieldUsed("daylightoff"))
                {
                    update.AddValueField("daylightoff", obj.Daylightoff);
                }
                if (obj.IsFieldUsed("tzminuteswest"))
                {
                    update.AddValueField("tzminuteswest", obj.Tzminuteswest);
                }
                if (obj.IsFieldUsed("hostname"))
                {
                    update.AddValueField("hostname", obj.Hostname);
                }
                if (obj.IsFieldUsed("ip_address"))
                {
                    update.AddValueField("ip_address", obj.Ip_address);
                }
                if (obj.IsFieldUsed("ip_address_mask"))
                {
                    update.AddValueField("ip_address_mask", obj.Ip_address_mask);
                }
                if (obj.IsFieldUsed("ip_address_gateway"))
                {
                    update.AddValueField("ip_address_gateway", obj.Ip_address_gateway);
                }
                if (obj.IsFieldUsed("ethernet_type"))
                {
                    update.AddValueField("ethernet_type", obj.Ethernet_type);
                }
                if (obj.IsFieldUsed("ip_usedhcp"))
                {
                    update.AddValueField("ip_usedhcp", obj.Ip_usedhcp);
                }
                if (obj.IsFieldUsed("syslog"))
                {
                    update.AddValueField("syslog", obj.Syslog);
                }
                if (obj.IsFieldUsed("syslog_usedhcp"))
                {
                    update.AddValueField("syslog_usedhcp", obj.Syslog_usedhcp);
                }
                if (obj.IsFieldUsed("timeserver"))
                {
                    update.AddValueField("timeserver", obj.Timeserver);
                }
                if (obj.IsFieldUsed("timeserver_usedhcp"))
                {
                    update.AddValueField("timeserver_usedhcp", obj.Timeserver_usedhcp);
                }
                if (obj.IsFieldUsed("ethernet_address"))
                {
                    update.AddValueField("ethernet_address", obj.Ethernet_address);
                }
                if (obj.IsFieldUsed("flash_status"))
                {
                    update.AddValueField("flash_status", obj.Flash_status);
                }
                if (obj.IsFieldUsed("date"))
                {
                    update.AddValueField("date", obj.Date);
                }
                if (obj.IsFieldUsed("time"))
                {
                    update.AddValueField("time", obj.Time);
                }
                if (obj.IsFieldUsed("ip_email"))
                {
                    update.AddValueField("ip_email", obj.Ip_email);
                }
                if (obj.IsFieldUsed("ip_dns"))
                {
                    update.AddValueField("ip_dns", obj.Ip_dns);
                }
                if (obj.IsFieldUsed("dns_flag"))
                {
                    update.AddValueField("dns_flag", obj.Dns_flag);
                }
                if (obj.IsFieldUsed("ip_lan2"))
                {
                    update.AddValueField("ip_lan2", obj.Ip_lan2);
                }
                if (obj.IsFieldUsed("ip_lan2_mask"))
                {
                    update.AddValueField("ip_lan2_mask", obj.Ip_lan2_mask);
                }
                if (obj.IsFieldUsed("cmd_file"))
                {
                    update.AddValueField("cmd_file", obj.Cmd_file);
                }
                if (obj.IsFieldUsed("host_ip"))
                {
                    update.AddValueField("host_ip", obj.Host_ip);
                }
                if (obj.IsFieldUsed("start_mode"))
                {
                    update.AddValueField("start_mode", obj.Start_mode);
                }
                if (obj.IsFieldUsed("options"))
                {
                    update.AddValueField("options", obj.Options);
                }
                if (obj.IsFieldUsed("local_change"))
                {
                    update.AddValueField("local_change", obj.Local_change);
                }
                if (obj.IsFieldUsed("db_save_options"))
                {
                    update.AddValueField("db_save_options", obj.Db_save_options);
                }

                // debug record state
                sql = update.ToString();
                // The statement is logged before it is sent, so the trace still shows it when
                // execution fails.
                LOG.Debug (msg => string.Format (logInfoSql, sql));

                // send data to database
                connection.ExecuteNonQuery(update);
                // Reached only after ExecuteNonQuery returned without an exception; its result is
                // not inspected.
                ret = true;
            }
            catch (Exception ex)
            {
                // Assigning false has no visible effect because the throw below always follows it.
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                LOG.Error (msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            LOG.Debug (msg => logInfoEnd2);
            return ret;
        }

        ///<summary>Creates a value in database (replacement routine)</summary>
        ///<param name="obj">object which needs to be created</param>
        ///<returns>True if operation is sucessful</returns>
        public bool InsertObject(DaoGcSystemInfo obj)
        {
            CS3Trace LOG = OBJECT.CS3Trace(this);
            LOG.Debug (msg => logInfoBeg2);
            LOG.Debug (input => obj.ToString ()); // no json conversion, developer wants it sorted by fieldname!
            bool ret = false;
            string sql = string.Empty;

            try
            {
                // create SQL statement
                SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);
                // Same used-field rule as UpdateObject, so an insert writes only the columns the
                // object marks as used, and id is passed like any other value.
                if (obj.IsFieldUsed("id"))
                {
                    insert.AddValueField("id", obj.Id);
                }
                if (obj.IsFieldUsed("os_version"))
                {
                    insert.AddValueField("os_version", obj.Os_version);
                }
                if (obj.IsFieldUsed("bios_version"))
                {
                    insert.AddValueField("bios_version", obj.Bios_version);
                }
                if (obj.IsFieldUsed("os_date"))
                {
                    insert.AddValueField("os_date", obj.Os_date);
                }
                if (obj.IsFieldUsed("daylighton"))
                {
                    insert.AddValueField("daylighton", obj.Daylighton);
                }
                if (obj.IsFieldUsed("daylightoff"))
                {
                    insert.AddValueField("daylightoff", obj.Daylightoff);
                }
                if (obj.IsFieldUsed("tzminuteswest"))
                {
                    insert.AddValueField("tzminuteswest", obj.Tzminuteswest);
                }
                if (obj.IsFieldUsed("hostname"))
                {
                    insert.AddValueField("hostname", obj.Hostname);
                }
                if (obj.IsFieldUsed("ip_address"))
                {
                    insert.AddValueField("ip_address", obj.Ip_address);
                }
                if (obj.IsFieldUsed("ip_address_mask"))
                {
                    insert.AddValueField("ip_address_mask", obj.Ip_address_mask);
                }
                if (obj.IsFieldUsed("ip_address_gateway"))
                {
                    insert.AddValueField("ip_address_gateway", obj.Ip_address_gateway);
                }
                if (obj.IsFieldUsed("ethernet_type"))
                {
                    insert.AddValueField("ethernet_type", obj.Ethernet_type);
                }
                if (obj.IsFieldUsed("ip_usedhcp"))
                {
                    insert.AddValueField("ip_usedhcp", obj.Ip_usedhcp);
                }
                if (obj.IsFieldUsed("syslog"))
                {
                    insert.AddValueField("syslog", obj.Syslog);
                }
                if (obj.IsFieldUsed("syslog_usedhcp"))
                {
                    insert.AddValueField("syslog_usedhcp", obj.Syslog_usedhcp);
                }
                if (obj.IsFieldUsed("timeserver"))
                {
                    insert.AddValueField("timeserver", obj.Timeserver);
                }
                if (obj.IsFieldUsed("timeserver_usedhcp"))
                {
                    insert.AddValueField("timeserver_usedhcp", obj.Timeserver_usedhcp);
                }
                if (obj.IsFieldUsed("ethernet_address"))
                {
                    insert.AddValueField("ethernet_address", obj.Ethernet_address);
                }
                if (obj.IsFieldUsed("flash_status"))
                {
                    insert.AddValueField("flash_status", obj.Flash_status);
                }
                if (obj.IsFieldUsed("date"))
                {
                    insert.AddValueField("date", obj.Date);
                }
                if (obj.IsFieldUsed("time"))
                {
                    insert.AddValueField("time", obj.Time);
                }
                if (obj.IsFieldUsed("ip_email"))
                {
                    insert.AddValueField("ip_email", obj.Ip_email);
                }
                if (obj.IsFieldUsed("ip_dns"))
                {
                    insert.AddValueField("ip_dns", obj.Ip_dns);
                }
                if (obj.IsFieldUsed("dns_flag"))
                {
                    insert.AddValueField("dns_flag", obj.Dns_flag);
                }
                if (obj.IsFieldUsed("ip_lan2"))
                {
                    insert.AddValueField("ip_lan2", obj.Ip_lan2);
                }
                if (obj.IsFieldUsed("ip_lan2_mask"))
                {
                    insert.AddValueField("ip_lan2_mask", obj.Ip_lan2_mask);
                }
                if (obj.IsFieldUsed("cmd_file"))
                {
                    insert.AddValueField("cmd_file", obj.Cmd_file);
                }
                if (obj.IsFieldUsed("host_ip"))
                {
                    insert.AddValueField("host_ip", obj.Host_ip);
                }
                if (obj.IsFieldUsed("start_mode"))
                {
                    insert.AddValueField("start_mode", obj.Start_mode);
                }
                if (obj.IsFieldUsed("options"))
                {
                    insert.AddValueField("options", obj.Options);
                }
                if (obj.IsFieldUsed("local_change"))
                {
                    insert.AddValueField("local_change", obj.Local_change);
                }
                if (obj.IsFieldUsed("db_save_options"))
                {
                    insert.AddValueField("db_save_options", obj.Db_save_options);
                }


                // debug record state
                sql = insert.ToString();
                // Logged before execution so that a failing insert still leaves its statement in
                // the trace.
                LOG.Debug (msg => string.Format (logInfoSql, sql));

                // send data to database
                connection.ExecuteNonQuery(insert);
                // Set only when ExecuteNonQuery returns normally; any failure goes to the catch
                // and is rethrown.
                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                LOG.Error (msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            LOG.Debug (msg => logInfoEnd2);
            return ret;
        }

        ///<summary>Delete a value in database (replacement routine)</summary>
        ///<param name="obj">object which needs to be deleted</param>
        ///<returns>True if operation is sucessful</returns>
        public bool DeleteObject(DaoGcSystemInfo obj)
        {
            CS3Trace LOG = OBJECT.CS3Trace(this);
            LOG.Debug (msg => logInfoBeg2);
            LOG.Debug (input => obj.ToString ()); // no json conversion, developer wants it sorted by fieldname!
            bool ret = false;
            string sql = "";

            try
            {
                // create SQL statement
                SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);
                // Only obj.Id is used. Unlike insert and update, IsFieldUsed is not consulted and
                // every other property of obj is ignored.
                delete.AddValueArgument("id", obj.Id);

                // debug record state
                sql = delete.ToString();
                // Logs the delete statement before it is executed.
                LOG.Debug (msg => string.Format (logInfoSql, sql));

                // send data to database
                connection.ExecuteNonQuery(delete);
                // Reached only when the delete executed without throwing; the result of
                // ExecuteNonQuery is not inspected.
                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                LOG.Error (msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            LOG.Debug (msg => logInfoEnd2);
            return ret;

        }

        ///<summary>Creates a new empty data object (no database access)</summary>
        public DaoGcSystemInfo CreateObject()
        {
            // Returns a fresh object without touching the database, the flag or the stored table.
            return new DaoGcSystemInfo();
        }
        #endregion

        #region member functions - notifications

        ///<summary>reads one requested data set and registers for change notifications</summary>
        public DaoGcSystemInfo ReadActiveObject(DaoGcSystemInfoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // A second active request is rejected with a plain Exception, not a
            // DaoGcCommonException, and no database access is attempted.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            else
            {
                // The flag is set before the read so that ReadObject loads an active table and
                // attaches the handlers. Nothing in this class, Dispose included, clears it again,
                // so another Active call on this instance always throws, even after a failed read.
                _registerEvents = true;
                // Remembered so that table_RowChanged decodes changed rows without the same
                // columns. A null list is accepted because ConvertRecordToObject treats null as
                // nothing excluded.
                _excludedFieldnames = excludedFieldnames;
                // If no unique row is found, ReadObject throws but the flag stays set, so this
                // instance still counts as having its one active query.
                return ReadObject(identifier, excludedFieldnames);
            }
        }

        ///<summary>queries on this primary key and registers for change notifications</summary>
        public IList<DaoGcSystemInfo> QueryActiveList(DaoGcSystemInfoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            else
            {
                // Same rule as ReadActiveObject: the flag goes up before the query and is never
                // lowered, so later plain reads on this instance use active tables too.
                _registerEvents = true;
                _excludedFieldnames = excludedFieldnames;
                return QueryList(identifier, excludedFieldnames);
            }
        }

        ///<summary>notification information</summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // The handler is attached only to tables returned by an active read, and it runs
            // synchronously inside the DataTable operation that changed the row.
            DataRow row = e.Row;
            // A row in the Modified state is reported as an update. Rows in any other state, such
            // as Unchanged after AcceptChanges, raise nothing, and a decoding failure propagates
            // into the DataTable operation that raised the event.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcSystemInfo element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemInfo>(element, ActiveDataNotificationType.Update));
                }
            }

            // A separate check for rows in the Added state, reported as an insert. A row has only
            // one state, so at most one notification goes out per event.
            if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSystemInfo element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemInfo>(element, ActiveDataNotificationType.Insert));
                }
            }
        }

        ///<summary>notification deletion</summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // A deleted row's current values cannot be read in ADO.NET, so this handler cannot
            // decode it through ConvertRecordToObject.
            DataRow row = e.Row;
            // Only rows that are actually in the Deleted state produce a notification.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // The notification carries only the key of the deleted row, taken from its
                // original values.
                DaoGcSystemInfo element = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemInfo>(element, ActiveDataNotificationType.Delete));
                }
            }
        }

        ///<summary>maps the original primary key of a deleted row to a data object</summary>
        private static DaoGcSystemInfo mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only Id is filled in; every other property keeps the value of a new DaoGcSystemInfo,
            // so subscribers should not rely on more than the key in a delete notification.
            return new DaoGcSystemInfo()
            {
                Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row),
            };
        }

        #endregion

        #region ---------------------------------- member functions - dispose ----------------------------------

        /// <summary>
        /// Raised only by the two table handlers, and therefore only while an active table is
        /// attached. Each notification carries the decoded object and whether it is an update, an
        /// insert or a delete.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSystemInfo>> DaoUpdateEvent;

        /// <summary>
        /// Passing the shared empty list means every column is selected and decoded, and the same
        /// list is kept for the change handlers.
        /// </summary>
        public IList<DaoGcSystemInfo> QueryActiveList(DaoGcSystemInfoPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSystemInfo ReadActiveObject(DaoGcSystemInfoPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        ///<summary>replacement routine for queries on this primary key</summary>
        public IList<DaoGcSystemInfo> QueryList(DaoGcSystemInfoPrimaryKey identifier)
        {
            // Decodes every column of the matching rows, using a static or an active table
            // depending on whether an Active entry point was called earlier.
            return QueryList(identifier, emptyList);
        }

        ///<summary>reads one requested data set</summary>
        public DaoGcSystemInfo ReadObject(DaoGcSystemInfoPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        /// <summary>
        /// Dispose all memory allocated by ado.net
        /// </summary>
        public override void Dispose()
        {
            // Only an active read stores a table, so after static reads alone this method has
            // nothing to release.
            if (_table != null)
            {
                // Removing handlers through new delegate instances works because delegates compare
                // equal when they point to the same method on the same target.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // The reference is cleared after disposal so that a second Dispose call skips this
                // block.
                _table.Dispose();
                _table = null;
            }
        }
        #endregion
    }
    #endregion
}
