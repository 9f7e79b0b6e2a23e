/*
 * Maps app_detector rows to DaoGcAppDetector objects and back. Queries build a SELECT from the
 * primary key and an optional exclusion list, load a DataTable through the connection and hand
 * each row to ConvertRecordToObject, which skips the same excluded columns. UpdateObject and
 * InsertObject send only the fields the object reports as used, and DeleteObject matches on
 * application_id and id. ReadActiveObject or QueryActiveList put the accessor into a one-time
 * active mode: the loaded table is kept in _table, and its row events become DaoUpdateEvent
 * notifications until Dispose detaches them. Query, conversion and write failures are traced,
 * logged and rethrown as DaoGcCommonException.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Data;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    /// <summary>
    /// Tabellenbeschreibung:
    /// Table: app_detector
    /// </summary>
    internal class DaoGcAppDetectorAccessor : DBAccessBase, ITableAccessorEx<DaoGcAppDetector, DaoGcAppDetectorPrimaryKey>, IActiveTableAccessor<DaoGcAppDetector, DaoGcAppDetectorPrimaryKey>, ITableAccessor<DaoGcAppDetector, DaoGcAppDetectorPrimaryKey>, IDisposable
    {
        /// <summary>
        /// Table name passed to every SQL builder in this class (select, update, insert and
        /// delete), so all statements built here target this single table.
        /// </summary>
        private const string dbTable = "app_detector";

        /// <summary>
        /// Holds the DataTable whose RowChanged and RowDeleted events are subscribed, which is the
        /// table loaded while the active flag is set. It stays null after plain QueryList or
        /// ReadObject calls on a fresh accessor. Dispose uses it to detach both handlers and
        /// dispose the table, then clears it, so a second Dispose finds null and does nothing.
        /// </summary>
        private DataTable _table;

        /// <summary>
        /// Set to true only by ReadActiveObject and QueryActiveList, before they delegate to
        /// ReadObject or QueryList. Those methods read it to choose CreateActiveTable over
        /// CreateStaticTable and to decide whether to subscribe to row events. Nothing in this
        /// class sets it back to false, not even Dispose, so an accessor runs at most one active
        /// query in its lifetime. A plain query issued afterwards is also loaded through
        /// CreateActiveTable, is subscribed, and replaces the table held in _table.
        /// </summary>
        private bool _registerEvents;

        /// <summary>
        /// Abfrage einer oder mehrerer Dateninstanzen, ausschließlich Primärschlüssel gefüllt
        /// </summary>
        public IList<DaoGcAppDetector> QueryList(DaoGcAppDetectorPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // Builds one SELECT for the key, loads all matching rows and converts them one by one.
            // A row that fails conversion does not abort the query: it is still added, as a blank
            // object flagged invalid. On success the returned list therefore has exactly one entry
            // per table row, in table order. Only failures outside the per-row conversion, such as
            // building the SQL or loading the table, end the call with a DaoGcCommonException.
            CS3Trace trace = this.CS3Trace();
            // Start and end markers bracket the method in the debug trace. The end marker is
            // written only on success, because every failure leaves through the rethrow in the
            // outer catch.
            trace.Debug(msg => this.logInfoBeg2);
            IList<DaoGcAppDetector> daoGcAppDetector1 = new List<DaoGcAppDetector>();
            // Declared outside the try so the outer catch can still report the row index that was
            // reached. If loading fails before the loop starts, the reported index is 0.
            int ii = 0;
            // Counts the rows whose conversion failed. It only drives the summary error trace
            // after the loop and is not returned to the caller.
            int recordIsValidCounter = 0;
            // Starts empty and receives the generated statement text only once the builder is
            // complete, so error messages issued before that point show an empty statement.
            String sql = String.Empty;
            try
            {
                // The key filter comes from the primary-key object through AddKeyBase. The
                // selected columns are decided separately by the block below and do not affect
                // that filter.
                SqlSelectBuilder sql1 = new SqlSelectBuilder(dbTable);
                sql1.AddKeyBase(identifier);
                // Explicit columns are added only when the exclusion list has at least one entry.
                // For a null or empty list no AddSelectField call is made, the column list is
                // whatever SqlSelectBuilder produces by default, and ConvertRecordToObject reads
                // all 79 columns. Any non-empty list switches to the explicit list, even one that
                // names no real column: with ["foo"], all 79 columns are added one by one.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Each of the 79 checks below follows the same pattern and mirrors the checks
                    // in ConvertRecordToObject column for column. Keep the two lists identical
                    // when adding or removing a column: a column left out of the SELECT but still
                    // read there would be missing from the DataRow. Example: excluding ["name",
                    // "status"] selects 77 columns, and Name and Status keep the values of a newly
                    // constructed DaoGcAppDetector.
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sql1.AddSelectField("application_id");
                    }
                    // Key columns can be excluded too. The key filter added through AddKeyBase
                    // does not depend on this list, but the returned objects then carry an unread
                    // Application_id or Id.
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sql1.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("ezid"))
                    {
                        sql1.AddSelectField("ezid");
                    }
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sql1.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        sql1.AddSelectField("name");
                    }
                    // When the caller passes a List<String>, Contains uses ordinal, case-sensitive
                    // equality. The exclusion list must therefore spell column names exactly as
                    // written here; "Type" would not exclude this column.
                    if (!excludedFieldnames.Contains("type"))
                    {
                        sql1.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("ezname"))
                    {
                        sql1.AddSelectField("ezname");
                    }
                    if (!excludedFieldnames.Contains("meas"))
                    {
                        sql1.AddSelectField("meas");
                    }
                    if (!excludedFieldnames.Contains("measapp"))
                    {
                        sql1.AddSelectField("measapp");
                    }
                    if (!excludedFieldnames.Contains("measref"))
                    {
                        sql1.AddSelectField("measref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        sql1.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("dettype"))
                    {
                        sql1.AddSelectField("dettype");
                    }
                    if (!excludedFieldnames.Contains("minsamp"))
                    {
                        sql1.AddSelectField("minsamp");
                    }
                    if (!excludedFieldnames.Contains("maxsamp"))
                    {
                        sql1.AddSelectField("maxsamp");
                    }
                    if (!excludedFieldnames.Contains("chrom_status"))
                    {
                        sql1.AddSelectField("chrom_status");
                    }
                    if (!excludedFieldnames.Contains("yunits"))
                    {
                        sql1.AddSelectField("yunits");
                    }
                    if (!excludedFieldnames.Contains("ymult"))
                    {
                        sql1.AddSelectField("ymult");
                    }
                    if (!excludedFieldnames.Contains("dobalance"))
                    {
                        sql1.AddSelectField("dobalance");
                    }
                    if (!excludedFieldnames.Contains("dobalancelimit"))
                    {
                        sql1.AddSelectField("dobalancelimit");
                    }
                    if (!excludedFieldnames.Contains("flame"))
                    {
                        sql1.AddSelectField("flame");
                    }
                    if (!excludedFieldnames.Contains("flamediapp"))
                    {
                        sql1.AddSelectField("flamediapp");
                    }
                    if (!excludedFieldnames.Contains("flamediref"))
                    {
                        sql1.AddSelectField("flamediref");
                    }
                    if (!excludedFieldnames.Contains("manigwrite"))
                    {
                        sql1.AddSelectField("manigwrite");
                    }
                    if (!excludedFieldnames.Contains("manigread"))
                    {
                        sql1.AddSelectField("manigread");
                    }
                    if (!excludedFieldnames.Contains("mandoapp"))
                    {
                        sql1.AddSelectField("mandoapp");
                    }
                    if (!excludedFieldnames.Contains("mandoref"))
                    {
                        sql1.AddSelectField("mandoref");
                    }
                    if (!excludedFieldnames.Contains("disablewrite"))
                    {
                        sql1.AddSelectField("disablewrite");
                    }
                    if (!excludedFieldnames.Contains("disableread"))
                    {
                        sql1.AddSelectField("disableread");
                    }
                    if (!excludedFieldnames.Contains("disdoapp"))
                    {
                        sql1.AddSelectField("disdoapp");
                    }
                    if (!excludedFieldnames.Contains("disdoref"))
                    {
                        sql1.AddSelectField("disdoref");
                    }
                    if (!excludedFieldnames.Contains("balance_sig"))
                    {
                        sql1.AddSelectField("balance_sig");
                    }
                    if (!excludedFieldnames.Contains("balaiapp"))
                    {
                        sql1.AddSelectField("balaiapp");
                    }
                    if (!excludedFieldnames.Contains("balairef"))
                    {
                        sql1.AddSelectField("balairef");
                    }
                    if (!excludedFieldnames.Contains("balanceread"))
                    {
                        sql1.AddSelectField("balanceread");
                    }
                    if (!excludedFieldnames.Contains("balancewrite"))
                    {
                        sql1.AddSelectField("balancewrite");
                    }
                    if (!excludedFieldnames.Contains("balaoapp"))
                    {
                        sql1.AddSelectField("balaoapp");
                    }
                    if (!excludedFieldnames.Contains("balaoref"))
                    {
                        sql1.AddSelectField("balaoref");
                    }
                    if (!excludedFieldnames.Contains("gainwrite"))
                    {
                        sql1.AddSelectField("gainwrite");
                    }
                    if (!excludedFieldnames.Contains("gainread"))
                    {
                        sql1.AddSelectField("gainread");
                    }
                    if (!excludedFieldnames.Contains("gaindoapp"))
                    {
                        sql1.AddSelectField("gaindoapp");
                    }
                    if (!excludedFieldnames.Contains("gaindoref"))
                    {
                        sql1.AddSelectField("gaindoref");
                    }
                    if (!excludedFieldnames.Contains("invertwrite"))
                    {
                        sql1.AddSelectField("invertwrite");
                    }
                    if (!excludedFieldnames.Contains("invertread"))
                    {
                        sql1.AddSelectField("invertread");
                    }
                    if (!excludedFieldnames.Contains("invertdoapp"))
                    {
                        sql1.AddSelectField("invertdoapp");
                    }
                    if (!excludedFieldnames.Contains("invertdoref"))
                    {
                        sql1.AddSelectField("invertdoref");
                    }
                    if (!excludedFieldnames.Contains("gain_di_app"))
                    {
                        sql1.AddSelectField("gain_di_app");
                    }
                    if (!excludedFieldnames.Contains("gain_di_ref"))
                    {
                        sql1.AddSelectField("gain_di_ref");
                    }
                    if (!excludedFieldnames.Contains("gain_en"))
                    {
                        sql1.AddSelectField("gain_en");
                    }
                    if (!excludedFieldnames.Contains("gain_en_di_app"))
                    {
                        sql1.AddSelectField("gain_en_di_app");
                    }
                    if (!excludedFieldnames.Contains("gain_en_di_ref"))
                    {
                        sql1.AddSelectField("gain_en_di_ref");
                    }
                    if (!excludedFieldnames.Contains("flame_en"))
                    {
                        sql1.AddSelectField("flame_en");
                    }
                    if (!excludedFieldnames.Contains("flame_en_di_app"))
                    {
                        sql1.AddSelectField("flame_en_di_app");
                    }
                    if (!excludedFieldnames.Contains("flame_en_di_ref"))
                    {
                        sql1.AddSelectField("flame_en_di_ref");
                    }
                    if (!excludedFieldnames.Contains("bias_en"))
                    {
                        sql1.AddSelectField("bias_en");
                    }
                    if (!excludedFieldnames.Contains("bias_en_di_app"))
                    {
                        sql1.AddSelectField("bias_en_di_app");
                    }
                    if (!excludedFieldnames.Contains("bias_en_di_ref"))
                    {
                        sql1.AddSelectField("bias_en_di_ref");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_read"))
                    {
                        sql1.AddSelectField("bridge_volt_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_write"))
                    {
                        sql1.AddSelectField("bridge_volt_write");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_aoapp"))
                    {
                        sql1.AddSelectField("bridge_volt_aoapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_aoref"))
                    {
                        sql1.AddSelectField("bridge_volt_aoref");
                    }
                    if (!excludedFieldnames.Contains("bridge_current_read"))
                    {
                        sql1.AddSelectField("bridge_current_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_current_aiapp"))
                    {
                        sql1.AddSelectField("bridge_current_aiapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_current_airef"))
                    {
                        sql1.AddSelectField("bridge_current_airef");
                    }
                    if (!excludedFieldnames.Contains("bridge_enable_write"))
                    {
                        sql1.AddSelectField("bridge_enable_write");
                    }
                    if (!excludedFieldnames.Contains("bridge_enable_read"))
                    {
                        sql1.AddSelectField("bridge_enable_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_enable_doapp"))
                    {
                        sql1.AddSelectField("bridge_enable_doapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_enable_doref"))
                    {
                        sql1.AddSelectField("bridge_enable_doref");
                    }
                    if (!excludedFieldnames.Contains("bridge_gain_write"))
                    {
                        sql1.AddSelectField("bridge_gain_write");
                    }
                    if (!excludedFieldnames.Contains("bridge_gain_read"))
                    {
                        sql1.AddSelectField("bridge_gain_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_gain_aoapp"))
                    {
                        sql1.AddSelectField("bridge_gain_aoapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_gain_aoref"))
                    {
                        sql1.AddSelectField("bridge_gain_aoref");
                    }
                    if (!excludedFieldnames.Contains("bridge_voltai_read"))
                    {
                        sql1.AddSelectField("bridge_voltai_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_aiapp"))
                    {
                        sql1.AddSelectField("bridge_volt_aiapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_airef"))
                    {
                        sql1.AddSelectField("bridge_volt_airef");
                    }
                    if (!excludedFieldnames.Contains("bridge_power_read"))
                    {
                        sql1.AddSelectField("bridge_power_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_power_aiapp"))
                    {
                        sql1.AddSelectField("bridge_power_aiapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_power_airef"))
                    {
                        sql1.AddSelectField("bridge_power_airef");
                    }
                    if (!excludedFieldnames.Contains("bridge_carrier"))
                    {
                        sql1.AddSelectField("bridge_carrier");
                    }
                    if (!excludedFieldnames.Contains("bridge_setcarrier"))
                    {
                        // Last of the 79 columns. Any new column must be added here, in
                        // ReadObject, in ConvertRecordToObject, in UpdateObject and in
                        // InsertObject; all five lists currently run in the same order and end
                        // with this column.
                        sql1.AddSelectField("bridge_setcarrier");
                    }
                }
                // The text is captured once here. It is used for the debug trace and for every
                // error message built later in this call, including the per-row invalid info.
                sql = sql1.ToString();
                // Messages are passed as lambdas, so the format call runs only if the tracer
                // invokes the delegate.
                trace.Debug(msg => string.Format(this.logInfoSql, sql));
                DataTable table = null;
                // The flag set by QueryActiveList decides which kind of table is loaded. Only a
                // table loaded while the flag is true is subscribed and kept below.
                if (!this._registerEvents)
                {
                    table = this.connection.CreateStaticTable(sql1);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sql1);
                }
                // The row count is written at Info level for every query, so result sizes are
                // visible without Debug tracing.
                trace.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count.ToString()));
                recordIsValidCounter = 0;
                // The loop index ii is also the index reported in error messages, both for a
                // failing row here and in the outer catch.
                for (ii = 0; ii < table.Rows.Count; ii++)
                {
                    DataRow row = table.Rows[ii];
                    // Created before the conversion so that, if ConvertRecordToObject throws, this
                    // blank instance is what gets flagged and added. The assignment on the next
                    // line replaces it only on success.
                    DaoGcAppDetector daoGcAppDetector = new DaoGcAppDetector();
                    try
                    {
                        // On failure, ConvertRecordToObject has already traced, logged and wrapped
                        // the exception in DaoGcCommonException before it lands in the catch
                        // below. One bad row therefore produces trace entries from both methods.
                        daoGcAppDetector = this.ConvertRecordToObject(row, excludedFieldnames);
                        daoGcAppDetector1.Add(daoGcAppDetector);
                    }
                    catch (Exception ex)
                    {
                        // Example: with five rows where row 2 fails, the list still gets five
                        // entries. Entry 2 is a default object with RecordIsValid false and
                        // RecordIsInvalidInfo holding the exception message, the index "2" and the
                        // SQL. The other entries are converted normally.
                        daoGcAppDetector.RecordIsValid = false;
                        daoGcAppDetector.RecordIsInvalidInfo = String.Format(this.errCommonErrorLoop2, ex.Message, ii.ToString(), sql);
                        daoGcAppDetector1.Add(daoGcAppDetector);
                        // Each failing row raises the counter by one; in the example above it ends
                        // at 1.
                        recordIsValidCounter++;
                        trace.Warn(msg => daoGcAppDetector.RecordIsInvalidInfo);
                    }
                }
                // A single summary Error trace is written after the loop when any row failed, for
                // example " '1' records found invalid" combined with the SQL. Callers learn which
                // rows failed only through RecordIsValid on each entry.
                if (recordIsValidCounter > 0)
                {
                    trace.Error(msg => String.Format(this.errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Handlers are attached only after every row is converted, so the initial load
                // raises no DaoUpdateEvent. The table is stored in _table so Dispose can detach
                // the same handlers and release it.
                if (this._registerEvents)
                {
                    table.RowChanged += new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                    table.RowDeleted += new System.Data.DataRowChangeEventHandler(this.table_RowDeleted);
                    this._table = table;
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the per-row catch, such as building the statement,
                // loading the table or subscribing. ii holds the loop index at the time of
                // failure: the row count if the loop had finished, or 0 if it never started. sql
                // may still be empty.
                String error = String.Format(this.errCommonErrorLoop2, ex.Message, ii.ToString(), sql);
                trace.Error(msg => error);
                // The failure is recorded twice before being rethrown: in the trace at Error level
                // and in the log at Warning level.
                this.log.LogEvent(LoggingSeverity.Warning, error);
                // The original exception is kept as the inner exception, so callers see one
                // DaoGcCommonException type for every failure that reaches this catch.
                throw new DaoGcCommonException(error, ex);
            }
            // Reached only when the whole method succeeded, because the outer catch ends with a
            // throw.
            trace.Debug(msg => this.logInfoEnd2);
            // Holds both converted entries and invalid-flagged blank entries. Check RecordIsValid
            // on each entry before using its values.
            return daoGcAppDetector1;
        }

        /// <summary>
        /// Abfrage einer einzelnen Dateninstanz
        /// </summary>
        public DaoGcAppDetector ReadObject(DaoGcAppDetectorPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // Returns the single row that matches the key. The SELECT is built exactly as in
            // QueryList, but conversion errors are not caught per row, and any row count other
            // than one is an error. A missing or duplicate key therefore throws instead of
            // returning null.
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => this.logInfoBeg2);
            String sql = String.Empty;
            DaoGcAppDetector daoGcAppDetector = null;
            try
            {
                // A new builder is created on every call, so no statement state carries over
                // between reads.
                SqlSelectBuilder sql1 = new SqlSelectBuilder(dbTable);
                sql1.AddKeyBase(identifier);
                // Same column gating as QueryList: no explicit columns for a null or empty list,
                // otherwise every column not named in it. A change to this list must also be made
                // in QueryList and ConvertRecordToObject.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sql1.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sql1.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("ezid"))
                    {
                        sql1.AddSelectField("ezid");
                    }
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sql1.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        sql1.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        sql1.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("ezname"))
                    {
                        sql1.AddSelectField("ezname");
                    }
                    if (!excludedFieldnames.Contains("meas"))
                    {
                        sql1.AddSelectField("meas");
                    }
                    if (!excludedFieldnames.Contains("measapp"))
                    {
                        sql1.AddSelectField("measapp");
                    }
                    if (!excludedFieldnames.Contains("measref"))
                    {
                        sql1.AddSelectField("measref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        sql1.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("dettype"))
                    {
                        sql1.AddSelectField("dettype");
                    }
                    if (!excludedFieldnames.Contains("minsamp"))
                    {
                        sql1.AddSelectField("minsamp");
                    }
                    if (!excludedFieldnames.Contains("maxsamp"))
                    {
                        sql1.AddSelectField("maxsamp");
                    }
                    if (!excludedFieldnames.Contains("chrom_status"))
                    {
                        sql1.AddSelectField("chrom_status");
                    }
                    if (!excludedFieldnames.Contains("yunits"))
                    {
                        sql1.AddSelectField("yunits");
                    }
                    if (!excludedFieldnames.Contains("ymult"))
                    {
                        sql1.AddSelectField("ymult");
                    }
                    if (!excludedFieldnames.Contains("dobalance"))
                    {
                        sql1.AddSelectField("dobalance");
                    }
                    if (!excludedFieldnames.Contains("dobalancelimit"))
                    {
                        sql1.AddSelectField("dobalancelimit");
                    }
                    if (!excludedFieldnames.Contains("flame"))
                    {
                        sql1.AddSelectField("flame");
                    }
                    if (!excludedFieldnames.Contains("flamediapp"))
                    {
                        sql1.AddSelectField("flamediapp");
                    }
                    if (!excludedFieldnames.Contains("flamediref"))
                    {
                        sql1.AddSelectField("flamediref");
                    }
                    if (!excludedFieldnames.Contains("manigwrite"))
                    {
                        sql1.AddSelectField("manigwrite");
                    }
                    if (!excludedFieldnames.Contains("manigread"))
                    {
                        sql1.AddSelectField("manigread");
                    }
                    if (!excludedFieldnames.Contains("mandoapp"))
                    {
                        sql1.AddSelectField("mandoapp");
                    }
                    if (!excludedFieldnames.Contains("mandoref"))
                    {
                        sql1.AddSelectField("mandoref");
                    }
                    if (!excludedFieldnames.Contains("disablewrite"))
                    {
                        sql1.AddSelectField("disablewrite");
                    }
                    if (!excludedFieldnames.Contains("disableread"))
                    {
                        sql1.AddSelectField("disableread");
                    }
                    if (!excludedFieldnames.Contains("disdoapp"))
                    {
                        sql1.AddSelectField("disdoapp");
                    }
                    if (!excludedFieldnames.Contains("disdoref"))
                    {
                        sql1.AddSelectField("disdoref");
                    }
                    if (!excludedFieldnames.Contains("balance_sig"))
                    {
                        sql1.AddSelectField("balance_sig");
                    }
                    if (!excludedFieldnames.Contains("balaiapp"))
                    {
                        sql1.AddSelectField("balaiapp");
                    }
                    if (!excludedFieldnames.Contains("balairef"))
                    {
                        sql1.AddSelectField("balairef");
                    }
                    if (!excludedFieldnames.Contains("balanceread"))
                    {
                        sql1.AddSelectField("balanceread");
                    }
                    if (!excludedFieldnames.Contains("balancewrite"))
                    {
                        sql1.AddSelectField("balancewrite");
                    }
                    if (!excludedFieldnames.Contains("balaoapp"))
                    {
                        sql1.AddSelectField("balaoapp");
                    }
                    if (!excludedFieldnames.Contains("balaoref"))
                    {
                        sql1.AddSelectField("balaoref");
                    }
                    if (!excludedFieldnames.Contains("gainwrite"))
                    {
                        sql1.AddSelectField("gainwrite");
                    }
                    if (!excludedFieldnames.Contains("gainread"))
                    {
                        sql1.AddSelectField("gainread");
                    }
                    if (!excludedFieldnames.Contains("gaindoapp"))
                    {
                        sql1.AddSelectField("gaindoapp");
                    }
                    if (!excludedFieldnames.Contains("gaindoref"))
                    {
                        sql1.AddSelectField("gaindoref");
                    }
                    if (!excludedFieldnames.Contains("invertwrite"))
                    {
                        sql1.AddSelectField("invertwrite");
                    }
                    if (!excludedFieldnames.Contains("invertread"))
                    {
                        sql1.AddSelectField("invertread");
                    }
                    if (!excludedFieldnames.Contains("invertdoapp"))
                    {
                        sql1.AddSelectField("invertdoapp");
                    }
                    if (!excludedFieldnames.Contains("invertdoref"))
                    {
                        sql1.AddSelectField("invertdoref");
                    }
                    if (!excludedFieldnames.Contains("gain_di_app"))
                    {
                        sql1.AddSelectField("gain_di_app");
                    }
                    if (!excludedFieldnames.Contains("gain_di_ref"))
                    {
                        sql1.AddSelectField("gain_di_ref");
                    }
                    if (!excludedFieldnames.Contains("gain_en"))
                    {
                        sql1.AddSelectField("gain_en");
                    }
                    if (!excludedFieldnames.Contains("gain_en_di_app"))
                    {
                        sql1.AddSelectField("gain_en_di_app");
                    }
                    if (!excludedFieldnames.Contains("gain_en_di_ref"))
                    {
                        sql1.AddSelectField("gain_en_di_ref");
                    }
                    if (!excludedFieldnames.Contains("flame_en"))
                    {
                        sql1.AddSelectField("flame_en");
                    }
                    if (!excludedFieldnames.Contains("flame_en_di_app"))
                    {
                        sql1.AddSelectField("flame_en_di_app");
                    }
                    if (!excludedFieldnames.Contains("flame_en_di_ref"))
                    {
                        sql1.AddSelectField("flame_en_di_ref");
                    }
                    if (!excludedFieldnames.Contains("bias_en"))
                    {
                        sql1.AddSelectField("bias_en");
                    }
                    if (!excludedFieldnames.Contains("bias_en_di_app"))
                    {
                        sql1.AddSelectField("bias_en_di_app");
                    }
                    if (!excludedFieldnames.Contains("bias_en_di_ref"))
                    {
                        sql1.AddSelectField("bias_en_di_ref");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_read"))
                    {
                        sql1.AddSelectField("bridge_volt_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_write"))
                    {
                        sql1.AddSelectField("bridge_volt_write");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_aoapp"))
                    {
                        sql1.AddSelectField("bridge_volt_aoapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_aoref"))
                    {
                        sql1.AddSelectField("bridge_volt_aoref");
                    }
                    if (!excludedFieldnames.Contains("bridge_current_read"))
                    {
                        sql1.AddSelectField("bridge_current_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_current_aiapp"))
                    {
                        sql1.AddSelectField("bridge_current_aiapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_current_airef"))
                    {
                        sql1.AddSelectField("bridge_current_airef");
                    }
                    if (!excludedFieldnames.Contains("bridge_enable_write"))
                    {
                        sql1.AddSelectField("bridge_enable_write");
                    }
                    if (!excludedFieldnames.Contains("bridge_enable_read"))
                    {
                        sql1.AddSelectField("bridge_enable_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_enable_doapp"))
                    {
                        sql1.AddSelectField("bridge_enable_doapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_enable_doref"))
                    {
                        sql1.AddSelectField("bridge_enable_doref");
                    }
                    if (!excludedFieldnames.Contains("bridge_gain_write"))
                    {
                        sql1.AddSelectField("bridge_gain_write");
                    }
                    if (!excludedFieldnames.Contains("bridge_gain_read"))
                    {
                        sql1.AddSelectField("bridge_gain_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_gain_aoapp"))
                    {
                        sql1.AddSelectField("bridge_gain_aoapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_gain_aoref"))
                    {
                        sql1.AddSelectField("bridge_gain_aoref");
                    }
                    if (!excludedFieldnames.Contains("bridge_voltai_read"))
                    {
                        sql1.AddSelectField("bridge_voltai_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_aiapp"))
                    {
                        sql1.AddSelectField("bridge_volt_aiapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_volt_airef"))
                    {
                        sql1.AddSelectField("bridge_volt_airef");
                    }
                    if (!excludedFieldnames.Contains("bridge_power_read"))
                    {
                        sql1.AddSelectField("bridge_power_read");
                    }
                    if (!excludedFieldnames.Contains("bridge_power_aiapp"))
                    {
                        sql1.AddSelectField("bridge_power_aiapp");
                    }
                    if (!excludedFieldnames.Contains("bridge_power_airef"))
                    {
                        sql1.AddSelectField("bridge_power_airef");
                    }
                    if (!excludedFieldnames.Contains("bridge_carrier"))
                    {
                        sql1.AddSelectField("bridge_carrier");
                    }
                    if (!excludedFieldnames.Contains("bridge_setcarrier"))
                    {
                        sql1.AddSelectField("bridge_setcarrier");
                    }
                }
                // Unlike QueryList, the statement is not written to the debug trace here; it is
                // only kept for error messages.
                sql = sql1.ToString();
                DataTable table = null;
                // Chosen by the flag that ReadActiveObject sets. Only a table loaded while the
                // flag is true is subscribed below.
                if (!this._registerEvents)
                {
                    table = this.connection.CreateStaticTable(sql1);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sql1);
                }
                trace.Info(msg => String.Format(this.logInfoCnt, table.Rows.Count));
                // Exactly one row is accepted. Example: a key matching 0 rows or 2 rows fails with
                // errNoUnicRecord2 formatted with "0" or "2".
                if (table.Rows.Count == 1)
                {
                    // Index 0 is the only row, guaranteed by the count check above.
                    DataRow row = table.Rows[0];
                    // Unlike QueryList, a conversion failure here is not turned into an
                    // invalid-flagged object. It reaches the outer catch and fails the whole read.
                    daoGcAppDetector = this.ConvertRecordToObject(row, excludedFieldnames);
                    // Subscription and storing of _table happen only on this success path. After a
                    // failed active read the flag is still true but no table is kept, so this
                    // accessor rejects further active queries while having no table to notify
                    // from.
                    if (this._registerEvents)
                    {
                        table.RowChanged += new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                        table.RowDeleted += new System.Data.DataRowChangeEventHandler(this.table_RowDeleted);
                        this._table = table;
                    }
                }
                else
                {
                    // This throw is inside the try, so the outer catch receives it. That catch
                    // traces and logs again and wraps it in a second DaoGcCommonException whose
                    // message embeds this one and the SQL.
                    String error = String.Format(this.errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msg => error);
                    this.log.LogEvent(LoggingSeverity.Warning, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                // errCommonError2 takes only the exception message and the statement. There is no
                // row index here because at most one row is converted.
                String error = String.Format(this.errCommonError2, ex.Message, sql);
                trace.Error(msg => error);
                this.log.LogEvent(LoggingSeverity.Warning, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => this.logInfoEnd2);
            // Non-null whenever the method returns normally, because every path that leaves the
            // value null throws.
            return daoGcAppDetector;
        }

        /// <summary>
        /// Copies one DataRow into a new DaoGcAppDetector, reading each of the 79 columns unless
        /// its name is in the exclusion list. It is shared by the query methods and by the
        /// row-event handlers. The handlers pass the exclusions saved by the active query, so
        /// notifications carry the same columns as the original result. Each column is read with a
        /// getter matching its property type: Int32, Double, Boolean or String.
        /// </summary>
        private DaoGcAppDetector ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => this.logInfoBeg2);
            // A null list is treated like an empty one, so the Contains calls below cannot fail
            // and every column is read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }
            // Declared outside the try only so the return below can see it; any exception leaves
            // the method through the rethrow instead.
            DaoGcAppDetector daoGcAppDetector = null;
            try
            {
                daoGcAppDetector = new DaoGcAppDetector();
                // Each check mirrors the SELECT gating in the query methods. A column excluded
                // there is also skipped here, and its property keeps the value it had on the newly
                // constructed object.
                if (!excludedFieldnames.Contains("application_id"))
                {
                    // The two key columns and the four string columns pass an explicit third
                    // argument to their getter: 0 for the keys and null for the strings. All other
                    // columns use the two-argument form.
                    daoGcAppDetector.Application_id = base.GetInt32FromDbField("application_id", row, 0);
                }
                if (!excludedFieldnames.Contains("id"))
                {
                    daoGcAppDetector.Id = base.GetInt32FromDbField("id", row, 0);
                }
                if (!excludedFieldnames.Contains("ezid"))
                {
                    daoGcAppDetector.Ezid = base.GetInt32FromDbField("ezid", row);
                }
                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    daoGcAppDetector.Hrdwr_id = base.GetStringFromDbField("hrdwr_id", row, null);
                }
                if (!excludedFieldnames.Contains("name"))
                {
                    daoGcAppDetector.Name = base.GetStringFromDbField("name", row, null);
                }
                if (!excludedFieldnames.Contains("type"))
                {
                    daoGcAppDetector.Type = base.GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("ezname"))
                {
                    daoGcAppDetector.Ezname = base.GetStringFromDbField("ezname", row, null);
                }
                if (!excludedFieldnames.Contains("meas"))
                {
                    // If a getter throws, the remaining columns are not read and the whole row
                    // fails, not just this property.
                    daoGcAppDetector.Meas = base.GetDoubleFromDbField("meas", row);
                }
                if (!excludedFieldnames.Contains("measapp"))
                {
                    daoGcAppDetector.Measapp = base.GetInt32FromDbField("measapp", row);
                }
                if (!excludedFieldnames.Contains("measref"))
                {
                    daoGcAppDetector.Measref = base.GetInt32FromDbField("measref", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    daoGcAppDetector.Status = base.GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("dettype"))
                {
                    daoGcAppDetector.Dettype = base.GetInt32FromDbField("dettype", row);
                }
                if (!excludedFieldnames.Contains("minsamp"))
                {
                    daoGcAppDetector.Minsamp = base.GetDoubleFromDbField("minsamp", row);
                }
                if (!excludedFieldnames.Contains("maxsamp"))
                {
                    daoGcAppDetector.Maxsamp = base.GetDoubleFromDbField("maxsamp", row);
                }
                if (!excludedFieldnames.Contains("chrom_status"))
                {
                    daoGcAppDetector.Chrom_status = base.GetInt32FromDbField("chrom_status", row);
                }
                if (!excludedFieldnames.Contains("yunits"))
                {
                    daoGcAppDetector.Yunits = base.GetStringFromDbField("yunits", row, null);
                }
                if (!excludedFieldnames.Contains("ymult"))
                {
                    daoGcAppDetector.Ymult = base.GetDoubleFromDbField("ymult", row);
                }
                if (!excludedFieldnames.Contains("dobalance"))
                {
                    daoGcAppDetector.Dobalance = base.GetBooleanFromDbField("dobalance", row);
                }
                if (!excludedFieldnames.Contains("dobalancelimit"))
                {
                    daoGcAppDetector.Dobalancelimit = base.GetDoubleFromDbField("dobalancelimit", row);
                }
                if (!excludedFieldnames.Contains("flame"))
                {
                    daoGcAppDetector.Flame = base.GetBooleanFromDbField("flame", row);
                }
                if (!excludedFieldnames.Contains("flamediapp"))
                {
                    daoGcAppDetector.Flamediapp = base.GetInt32FromDbField("flamediapp", row);
                }
                if (!excludedFieldnames.Contains("flamediref"))
                {
                    daoGcAppDetector.Flamediref = base.GetInt32FromDbField("flamediref", row);
                }
                if (!excludedFieldnames.Contains("manigwrite"))
                {
                    daoGcAppDetector.Manigwrite = base.GetBooleanFromDbField("manigwrite", row);
                }
                if (!excludedFieldnames.Contains("manigread"))
                {
                    daoGcAppDetector.Manigread = base.GetBooleanFromDbField("manigread", row);
                }
                if (!excludedFieldnames.Contains("mandoapp"))
                {
                    daoGcAppDetector.Mandoapp = base.GetInt32FromDbField("mandoapp", row);
                }
                if (!excludedFieldnames.Contains("mandoref"))
                {
                    daoGcAppDetector.Mandoref = base.GetInt32FromDbField("mandoref", row);
                }
                if (!excludedFieldnames.Contains("disablewrite"))
                {
                    daoGcAppDetector.Disablewrite = base.GetBooleanFromDbField("disablewrite", row);
                }
                if (!excludedFieldnames.Contains("disableread"))
                {
                    daoGcAppDetector.Disableread = base.GetBooleanFromDbField("disableread", row);
                }
                if (!excludedFieldnames.Contains("disdoapp"))
                {
                    daoGcAppDetector.Disdoapp = base.GetInt32FromDbField("disdoapp", row);
                }
                if (!excludedFieldnames.Contains("disdoref"))
                {
                    daoGcAppDetector.Disdoref = base.GetInt32FromDbField("disdoref", row);
                }
                if (!excludedFieldnames.Contains("balance_sig"))
                {
                    daoGcAppDetector.Balance_sig = base.GetDoubleFromDbField("balance_sig", row);
                }
                if (!excludedFieldnames.Contains("balaiapp"))
                {
                    daoGcAppDetector.Balaiapp = base.GetInt32FromDbField("balaiapp", row);
                }
                if (!excludedFieldnames.Contains("balairef"))
                {
                    daoGcAppDetector.Balairef = base.GetInt32FromDbField("balairef", row);
                }
                if (!excludedFieldnames.Contains("balanceread"))
                {
                    daoGcAppDetector.Balanceread = base.GetDoubleFromDbField("balanceread", row);
                }
                if (!excludedFieldnames.Contains("balancewrite"))
                {
                    daoGcAppDetector.Balancewrite = base.GetDoubleFromDbField("balancewrite", row);
                }
                if (!excludedFieldnames.Contains("balaoapp"))
                {
                    daoGcAppDetector.Balaoapp = base.GetInt32FromDbField("balaoapp", row);
                }
                if (!excludedFieldnames.Contains("balaoref"))
                {
                    daoGcAppDetector.Balaoref = base.GetInt32FromDbField("balaoref", row);
                }
                if (!excludedFieldnames.Contains("gainwrite"))
                {
                    daoGcAppDetector.Gainwrite = base.GetBooleanFromDbField("gainwrite", row);
                }
                if (!excludedFieldnames.Contains("gainread"))
                {
                    daoGcAppDetector.Gainread = base.GetBooleanFromDbField("gainread", row);
                }
                if (!excludedFieldnames.Contains("gaindoapp"))
                {
                    daoGcAppDetector.Gaindoapp = base.GetInt32FromDbField("gaindoapp", row);
                }
                if (!excludedFieldnames.Contains("gaindoref"))
                {
                    daoGcAppDetector.Gaindoref = base.GetInt32FromDbField("gaindoref", row);
                }
                if (!excludedFieldnames.Contains("invertwrite"))
                {
                    daoGcAppDetector.Invertwrite = base.GetBooleanFromDbField("invertwrite", row);
                }
                if (!excludedFieldnames.Contains("invertread"))
                {
                    daoGcAppDetector.Invertread = base.GetBooleanFromDbField("invertread", row);
                }
                if (!excludedFieldnames.Contains("invertdoapp"))
                {
                    daoGcAppDetector.Invertdoapp = base.GetInt32FromDbField("invertdoapp", row);
                }
                if (!excludedFieldnames.Contains("invertdoref"))
                {
                    daoGcAppDetector.Invertdoref = base.GetInt32FromDbField("invertdoref", row);
                }
                if (!excludedFieldnames.Contains("gain_di_app"))
                {
                    daoGcAppDetector.Gain_di_app = base.GetInt32FromDbField("gain_di_app", row);
                }
                if (!excludedFieldnames.Contains("gain_di_ref"))
                {
                    daoGcAppDetector.Gain_di_ref = base.GetInt32FromDbField("gain_di_ref", row);
                }
                if (!excludedFieldnames.Contains("gain_en"))
                {
                    daoGcAppDetector.Gain_en = base.GetBooleanFromDbField("gain_en", row);
                }
                if (!excludedFieldnames.Contains("gain_en_di_app"))
                {
                    daoGcAppDetector.Gain_en_di_app = base.GetInt32FromDbField("gain_en_di_app", row);
                }
                if (!excludedFieldnames.Contains("gain_en_di_ref"))
                {
                    daoGcAppDetector.Gain_en_di_ref = base.GetInt32FromDbField("gain_en_di_ref", row);
                }
                if (!excludedFieldnames.Contains("flame_en"))
                {
                    daoGcAppDetector.Flame_en = base.GetBooleanFromDbField("flame_en", row);
                }
                if (!excludedFieldnames.Contains("flame_en_di_app"))
                {
                    daoGcAppDetector.Flame_en_di_app = base.GetInt32FromDbField("flame_en_di_app", row);
                }
                if (!excludedFieldnames.Contains("flame_en_di_ref"))
                {
                    daoGcAppDetector.Flame_en_di_ref = base.GetInt32FromDbField("flame_en_di_ref", row);
                }
                if (!excludedFieldnames.Contains("bias_en"))
                {
                    daoGcAppDetector.Bias_en = base.GetBooleanFromDbField("bias_en", row);
                }
                if (!excludedFieldnames.Contains("bias_en_di_app"))
                {
                    daoGcAppDetector.Bias_en_di_app = base.GetInt32FromDbField("bias_en_di_app", row);
                }
                if (!excludedFieldnames.Contains("bias_en_di_ref"))
                {
                    daoGcAppDetector.Bias_en_di_ref = base.GetInt32FromDbField("bias_en_di_ref", row);
                }
                if (!excludedFieldnames.Contains("bridge_volt_read"))
                {
                    daoGcAppDetector.Bridge_volt_read = base.GetDoubleFromDbField("bridge_volt_read", row);
                }
                if (!excludedFieldnames.Contains("bridge_volt_write"))
                {
                    daoGcAppDetector.Bridge_volt_write = base.GetDoubleFromDbField("bridge_volt_write", row);
                }
                if (!excludedFieldnames.Contains("bridge_volt_aoapp"))
                {
                    daoGcAppDetector.Bridge_volt_aoapp = base.GetInt32FromDbField("bridge_volt_aoapp", row);
                }
                if (!excludedFieldnames.Contains("bridge_volt_aoref"))
                {
                    daoGcAppDetector.Bridge_volt_aoref = base.GetInt32FromDbField("bridge_volt_aoref", row);
                }
                if (!excludedFieldnames.Contains("bridge_current_read"))
                {
                    daoGcAppDetector.Bridge_current_read = base.GetDoubleFromDbField("bridge_current_read", row);
                }
                if (!excludedFieldnames.Contains("bridge_current_aiapp"))
                {
                    daoGcAppDetector.Bridge_current_aiapp = base.GetInt32FromDbField("bridge_current_aiapp", row);
                }
                if (!excludedFieldnames.Contains("bridge_current_airef"))
                {
                    daoGcAppDetector.Bridge_current_airef = base.GetInt32FromDbField("bridge_current_airef", row);
                }
                if (!excludedFieldnames.Contains("bridge_enable_write"))
                {
                    daoGcAppDetector.Bridge_enable_write = base.GetBooleanFromDbField("bridge_enable_write", row);
                }
                if (!excludedFieldnames.Contains("bridge_enable_read"))
                {
                    daoGcAppDetector.Bridge_enable_read = base.GetBooleanFromDbField("bridge_enable_read", row);
                }
                if (!excludedFieldnames.Contains("bridge_enable_doapp"))
                {
                    daoGcAppDetector.Bridge_enable_doapp = base.GetInt32FromDbField("bridge_enable_doapp", row);
                }
                if (!excludedFieldnames.Contains("bridge_enable_doref"))
                {
                    daoGcAppDetector.Bridge_enable_doref = base.GetInt32FromDbField("bridge_enable_doref", row);
                }
                if (!excludedFieldnames.Contains("bridge_gain_write"))
                {
                    daoGcAppDetector.Bridge_gain_write = base.GetDoubleFromDbField("bridge_gain_write", row);
                }
                if (!excludedFieldnames.Contains("bridge_gain_read"))
                {
                    daoGcAppDetector.Bridge_gain_read = base.GetDoubleFromDbField("bridge_gain_read", row);
                }
                if (!excludedFieldnames.Contains("bridge_gain_aoapp"))
                {
                    daoGcAppDetector.Bridge_gain_aoapp = base.GetInt32FromDbField("bridge_gain_aoapp", row);
                }
                if (!excludedFieldnames.Contains("bridge_gain_aoref"))
                {
                    daoGcAppDetector.Bridge_gain_aoref = base.GetInt32FromDbField("bridge_gain_aoref", row);
                }
                if (!excludedFieldnames.Contains("bridge_voltai_read"))
                {
                    daoGcAppDetector.Bridge_voltai_read = base.GetDoubleFromDbField("bridge_voltai_read", row);
                }
                if (!excludedFieldnames.Contains("bridge_volt_aiapp"))
                {
                    daoGcAppDetector.Bridge_volt_aiapp = base.GetInt32FromDbField("bridge_volt_aiapp", row);
                }
                if (!excludedFieldnames.Contains("bridge_volt_airef"))
                {
                    daoGcAppDetector.Bridge_volt_airef = base.GetInt32FromDbField("bridge_volt_airef", row);
                }
                if (!excludedFieldnames.Contains("bridge_power_read"))
                {
                    daoGcAppDetector.Bridge_power_read = base.GetDoubleFromDbField("bridge_power_read", row);
                }
                if (!excludedFieldnames.Contains("bridge_power_aiapp"))
                {
                    daoGcAppDetector.Bridge_power_aiapp = base.GetInt32FromDbField("bridge_power_aiapp", row);
                }
                if (!excludedFieldnames.Contains("bridge_power_airef"))
                {
                    daoGcAppDetector.Bridge_power_airef = base.GetInt32FromDbField("bridge_power_airef", row);
                }
                if (!excludedFieldnames.Contains("bridge_carrier"))
                {
                    daoGcAppDetector.Bridge_carrier = base.GetInt32FromDbField("bridge_carrier", row);
                }
                if (!excludedFieldnames.Contains("bridge_setcarrier"))
                {
                    daoGcAppDetector.Bridge_setcarrier = base.GetBooleanFromDbField("bridge_setcarrier", row);
                }
            }
            catch (Exception ex)
            {
                // A row has no statement of its own, so "n.a." fills the SQL slot of the message
                // format.
                String error = String.Format(this.errCommonError2, ex.Message, "n.a.");
                trace.Error(msg => error);
                this.log.LogEvent(LoggingSeverity.Warning, error);
                // What happens to this exception depends on the caller. QueryList catches it per
                // row and marks the row invalid. ReadObject lets it reach its outer catch and
                // wraps it again. In the row-event handlers it escapes to the code that changed
                // the DataTable row.
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return daoGcAppDetector;
        }

        /// <summary>
        /// Writes the fields the object marks as used. Only properties for which IsFieldUsed
        /// returns true become part of the statement, so a caller can update a subset: an object
        /// with only application_id, id and name marked used produces an update with exactly those
        /// three entries. Returns true once the statement executes without an exception. The number
        /// of affected rows is not checked, and failures are thrown rather than returned as false.
        /// </summary>
        public Boolean UpdateObject(DaoGcAppDetector obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => this.logInfoBeg2);
            trace.Debug(input => obj.ToString());
            Boolean result = false;
            String sql = string.Empty;
            try
            {
                // A new builder is created per call and collects only the used fields below.
                SqlUpdateBuilder sql1 = new SqlUpdateBuilder(dbTable);
                if (obj.IsFieldUsed("application_id"))
                {
                    // The third argument is true only for application_id and id, the same two
                    // columns that DeleteObject uses as arguments and mapOriginalPrimaryKeyToDao
                    // restores. Every other column passes false. If IsFieldUsed is false for a key
                    // column, that column is left out like any other field.
                    sql1.AddValueField("application_id", obj.Application_id, true);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sql1.AddValueField("id", obj.Id, true);
                }
                if (obj.IsFieldUsed("ezid"))
                {
                    sql1.AddValueField("ezid", obj.Ezid, false);
                }
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sql1.AddValueField("hrdwr_id", obj.Hrdwr_id, false);
                }
                if (obj.IsFieldUsed("name"))
                {
                    sql1.AddValueField("name", obj.Name, false);
                }
                if (obj.IsFieldUsed("type"))
                {
                    sql1.AddValueField("type", obj.Type, false);
                }
                if (obj.IsFieldUsed("ezname"))
                {
                    sql1.AddValueField("ezname", obj.Ezname, false);
                }
                if (obj.IsFieldUsed("meas"))
                {
                    sql1.AddValueField("meas", obj.Meas, false);
                }
                if (obj.IsFieldUsed("measapp"))
                {
                    sql1.AddValueField("measapp", obj.Measapp, false);
                }
                if (obj.IsFieldUsed("measref"))
                {
                    sql1.AddValueField("measref", obj.Measref, false);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sql1.AddValueField("status", obj.Status, false);
                }
                if (obj.IsFieldUsed("dettype"))
                {
                    sql1.AddValueField("dettype", obj.Dettype, false);
                }
                if (obj.IsFieldUsed("minsamp"))
                {
                    sql1.AddValueField("minsamp", obj.Minsamp, false);
                }
                if (obj.IsFieldUsed("maxsamp"))
                {
                    sql1.AddValueField("maxsamp", obj.Maxsamp, false);
                }
                if (obj.IsFieldUsed("chrom_status"))
                {
                    sql1.AddValueField("chrom_status", obj.Chrom_status, false);
                }
                if (obj.IsFieldUsed("yunits"))
                {
                    sql1.AddValueField("yunits", obj.Yunits, false);
                }
                if (obj.IsFieldUsed("ymult"))
                {
                    sql1.AddValueField("ymult", obj.Ymult, false);
                }
                if (obj.IsFieldUsed("dobalance"))
                {
                    sql1.AddValueField("dobalance", obj.Dobalance, false);
                }
                if (obj.IsFieldUsed("dobalancelimit"))
                {
                    sql1.AddValueField("dobalancelimit", obj.Dobalancelimit, false);
                }
                if (obj.IsFieldUsed("flame"))
                {
                    sql1.AddValueField("flame", obj.Flame, false);
                }
                if (obj.IsFieldUsed("flamediapp"))
                {
                    sql1.AddValueField("flamediapp", obj.Flamediapp, false);
                }
                if (obj.IsFieldUsed("flamediref"))
                {
                    sql1.AddValueField("flamediref", obj.Flamediref, false);
                }
                if (obj.IsFieldUsed("manigwrite"))
                {
                    sql1.AddValueField("manigwrite", obj.Manigwrite, false);
                }
                if (obj.IsFieldUsed("manigread"))
                {
                    sql1.AddValueField("manigread", obj.Manigread, false);
                }
                if (obj.IsFieldUsed("mandoapp"))
                {
                    sql1.AddValueField("mandoapp", obj.Mandoapp, false);
                }
                if (obj.IsFieldUsed("mandoref"))
                {
                    sql1.AddValueField("mandoref", obj.Mandoref, false);
                }
                if (obj.IsFieldUsed("disablewrite"))
                {
                    sql1.AddValueField("disablewrite", obj.Disablewrite, false);
                }
                if (obj.IsFieldUsed("disableread"))
                {
                    sql1.AddValueField("disableread", obj.Disableread, false);
                }
                if (obj.IsFieldUsed("disdoapp"))
                {
                    sql1.AddValueField("disdoapp", obj.Disdoapp, false);
                }
                if (obj.IsFieldUsed("disdoref"))
                {
                    sql1.AddValueField("disdoref", obj.Disdoref, false);
                }
                if (obj.IsFieldUsed("balance_sig"))
                {
                    sql1.AddValueField("balance_sig", obj.Balance_sig, false);
                }
                if (obj.IsFieldUsed("balaiapp"))
                {
                    sql1.AddValueField("balaiapp", obj.Balaiapp, false);
                }
                if (obj.IsFieldUsed("balairef"))
                {
                    sql1.AddValueField("balairef", obj.Balairef, false);
                }
                if (obj.IsFieldUsed("balanceread"))
                {
                    sql1.AddValueField("balanceread", obj.Balanceread, false);
                }
                if (obj.IsFieldUsed("balancewrite"))
                {
                    sql1.AddValueField("balancewrite", obj.Balancewrite, false);
                }
                if (obj.IsFieldUsed("balaoapp"))
                {
                    sql1.AddValueField("balaoapp", obj.Balaoapp, false);
                }
                if (obj.IsFieldUsed("balaoref"))
                {
                    sql1.AddValueField("balaoref", obj.Balaoref, false);
                }
                if (obj.IsFieldUsed("gainwrite"))
                {
                    sql1.AddValueField("gainwrite", obj.Gainwrite, false);
                }
                if (obj.IsFieldUsed("gainread"))
                {
                    sql1.AddValueField("gainread", obj.Gainread, false);
                }
                if (obj.IsFieldUsed("gaindoapp"))
                {
                    sql1.AddValueField("gaindoapp", obj.Gaindoapp, false);
                }
                if (obj.IsFieldUsed("gaindoref"))
                {
                    sql1.AddValueField("gaindoref", obj.Gaindoref, false);
                }
                if (obj.IsFieldUsed("invertwrite"))
                {
                    sql1.AddValueField("invertwrite", obj.Invertwrite, false);
                }
                if (obj.IsFieldUsed("invertread"))
                {
                    sql1.AddValueField("invertread", obj.Invertread, false);
                }
                if (obj.IsFieldUsed("invertdoapp"))
                {
                    sql1.AddValueField("invertdoapp", obj.Invertdoapp, false);
                }
                if (obj.IsFieldUsed("invertdoref"))
                {
                    sql1.AddValueField("invertdoref", obj.Invertdoref, false);
                }
                if (obj.IsFieldUsed("gain_di_app"))
                {
                    sql1.AddValueField("gain_di_app", obj.Gain_di_app, false);
                }
                if (obj.IsFieldUsed("gain_di_ref"))
                {
                    sql1.AddValueField("gain_di_ref", obj.Gain_di_ref, false);
                }
                if (obj.IsFieldUsed("gain_en"))
                {
                    sql1.AddValueField("gain_en", obj.Gain_en, false);
                }
                if (obj.IsFieldUsed("gain_en_di_app"))
                {
                    sql1.AddValueField("gain_en_di_app", obj.Gain_en_di_app, false);
                }
                if (obj.IsFieldUsed("gain_en_di_ref"))
                {
                    sql1.AddValueField("gain_en_di_ref", obj.Gain_en_di_ref, false);
                }
                if (obj.IsFieldUsed("flame_en"))
                {
                    sql1.AddValueField("flame_en", obj.Flame_en, false);
                }
                if (obj.IsFieldUsed("flame_en_di_app"))
                {
                    sql1.AddValueField("flame_en_di_app", obj.Flame_en_di_app, false);
                }
                if (obj.IsFieldUsed("flame_en_di_ref"))
                {
                    sql1.AddValueField("flame_en_di_ref", obj.Flame_en_di_ref, false);
                }
                if (obj.IsFieldUsed("bias_en"))
                {
                    sql1.AddValueField("bias_en", obj.Bias_en, false);
                }
                if (obj.IsFieldUsed("bias_en_di_app"))
                {
                    sql1.AddValueField("bias_en_di_app", obj.Bias_en_di_app, false);
                }
                if (obj.IsFieldUsed("bias_en_di_ref"))
                {
                    sql1.AddValueField("bias_en_di_ref", obj.Bias_en_di_ref, false);
                }
                if (obj.IsFieldUsed("bridge_volt_read"))
                {
                    sql1.AddValueField("bridge_volt_read", obj.Bridge_volt_read, false);
                }
                if (obj.IsFieldUsed("bridge_volt_write"))
                {
                    sql1.AddValueField("bridge_volt_write", obj.Bridge_volt_write, false);
                }
                if (obj.IsFieldUsed("bridge_volt_aoapp"))
                {
                    sql1.AddValueField("bridge_volt_aoapp", obj.Bridge_volt_aoapp, false);
                }
                if (obj.IsFieldUsed("bridge_volt_aoref"))
                {
                    sql1.AddValueField("bridge_volt_aoref", obj.Bridge_volt_aoref, false);
                }
                if (obj.IsFieldUsed("bridge_current_read"))
                {
                    sql1.AddValueField("bridge_current_read", obj.Bridge_current_read, false);
                }
                if (obj.IsFieldUsed("bridge_current_aiapp"))
                {
                    sql1.AddValueField("bridge_current_aiapp", obj.Bridge_current_aiapp, false);
                }
                if (obj.IsFieldUsed("bridge_current_airef"))
                {
                    sql1.AddValueField("bridge_current_airef", obj.Bridge_current_airef, false);
                }
                if (obj.IsFieldUsed("bridge_enable_write"))
                {
                    sql1.AddValueField("bridge_enable_write", obj.Bridge_enable_write, false);
                }
                if (obj.IsFieldUsed("bridge_enable_read"))
                {
                    sql1.AddValueField("bridge_enable_read", obj.Bridge_enable_read, false);
                }
                if (obj.IsFieldUsed("bridge_enable_doapp"))
                {
                    sql1.AddValueField("bridge_enable_doapp", obj.Bridge_enable_doapp, false);
                }
                if (obj.IsFieldUsed("bridge_enable_doref"))
                {
                    sql1.AddValueField("bridge_enable_doref", obj.Bridge_enable_doref, false);
                }
                if (obj.IsFieldUsed("bridge_gain_write"))
                {
                    sql1.AddValueField("bridge_gain_write", obj.Bridge_gain_write, false);
                }
                if (obj.IsFieldUsed("bridge_gain_read"))
                {
                    sql1.AddValueField("bridge_gain_read", obj.Bridge_gain_read, false);
                }
                if (obj.IsFieldUsed("bridge_gain_aoapp"))
                {
                    sql1.AddValueField("bridge_gain_aoapp", obj.Bridge_gain_aoapp, false);
                }
                if (obj.IsFieldUsed("bridge_gain_aoref"))
                {
                    sql1.AddValueField("bridge_gain_aoref", obj.Bridge_gain_aoref, false);
                }
                if (obj.IsFieldUsed("bridge_voltai_read"))
                {
                    sql1.AddValueField("bridge_voltai_read", obj.Bridge_voltai_read, false);
                }
                if (obj.IsFieldUsed("bridge_volt_aiapp"))
                {
                    sql1.AddValueField("bridge_volt_aiapp", obj.Bridge_volt_aiapp, false);
                }
                if (obj.IsFieldUsed("bridge_volt_airef"))
                {
                    sql1.AddValueField("bridge_volt_airef", obj.Bridge_volt_airef, false);
                }
                if (obj.IsFieldUsed("bridge_power_read"))
                {
                    sql1.AddValueField("bridge_power_read", obj.Bridge_power_read, false);
                }
                if (obj.IsFieldUsed("bridge_power_aiapp"))
                {
                    sql1.AddValueField("bridge_power_aiapp", obj.Bridge_power_aiapp, false);
                }
                if (obj.IsFieldUsed("bridge_power_airef"))
                {
                    sql1.AddValueField("bridge_power_airef", obj.Bridge_power_airef, false);
                }
                if (obj.IsFieldUsed("bridge_carrier"))
                {
                    sql1.AddValueField("bridge_carrier", obj.Bridge_carrier, false);
                }
                if (obj.IsFieldUsed("bridge_setcarrier"))
                {
                    sql1.AddValueField("bridge_setcarrier", obj.Bridge_setcarrier, false);
                }
                // The finished statement text is kept for the debug trace and for the error
                // message if execution fails.
                sql = sql1.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));
                // The builder object itself, not the captured text, is passed to the connection
                // for execution.
                this.connection.ExecuteNonQuery(sql1);
                // Reached only after ExecuteNonQuery returns, so true means the statement ran, not
                // that a row changed.
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                String error = String.Format(this.errCommonError2, ex.Message, sql);
                trace.Error(msg => error);
                this.log.LogEvent(LoggingSeverity.Warning, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Inserts a row built from the fields the object marks as used. Unlike UpdateObject, the
        /// builder takes no key flag, and the key columns are included only if they are marked used
        /// like any other property. Example: an object with Application_id 4, Id 9 and Name set and
        /// marked used gives an insert naming only those three columns; the remaining columns are
        /// left to the database's column defaults.
        /// </summary>
        public Boolean InsertObject(DaoGcAppDetector obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => this.logInfoBeg2);
            trace.Debug(input => obj.ToString());
            Boolean result = false;
            String sql = string.Empty;
            try
            {
                // The insert builder receives only name and value pairs; whether a column is a key
                // makes no difference here.
                SqlInsertBuilder sql1 = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("application_id"))
                {
                    sql1.AddValueField("application_id", obj.Application_id);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sql1.AddValueField("id", obj.Id);
                }
                if (obj.IsFieldUsed("ezid"))
                {
                    sql1.AddValueField("ezid", obj.Ezid);
                }
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sql1.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("name"))
                {
                    sql1.AddValueField("name", obj.Name);
                }
                if (obj.IsFieldUsed("type"))
                {
                    sql1.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("ezname"))
                {
                    sql1.AddValueField("ezname", obj.Ezname);
                }
                if (obj.IsFieldUsed("meas"))
                {
                    sql1.AddValueField("meas", obj.Meas);
                }
                if (obj.IsFieldUsed("measapp"))
                {
                    sql1.AddValueField("measapp", obj.Measapp);
                }
                if (obj.IsFieldUsed("measref"))
                {
                    sql1.AddValueField("measref", obj.Measref);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sql1.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("dettype"))
                {
                    sql1.AddValueField("dettype", obj.Dettype);
                }
                if (obj.IsFieldUsed("minsamp"))
                {
                    sql1.AddValueField("minsamp", obj.Minsamp);
                }
                if (obj.IsFieldUsed("maxsamp"))
                {
                    sql1.AddValueField("maxsamp", obj.Maxsamp);
                }
                if (obj.IsFieldUsed("chrom_status"))
                {
                    sql1.AddValueField("chrom_status", obj.Chrom_status);
                }
                if (obj.IsFieldUsed("yunits"))
                {
                    sql1.AddValueField("yunits", obj.Yunits);
                }
                if (obj.IsFieldUsed("ymult"))
                {
                    sql1.AddValueField("ymult", obj.Ymult);
                }
                if (obj.IsFieldUsed("dobalance"))
                {
                    sql1.AddValueField("dobalance", obj.Dobalance);
                }
                if (obj.IsFieldUsed("dobalancelimit"))
                {
                    sql1.AddValueField("dobalancelimit", obj.Dobalancelimit);
                }
                if (obj.IsFieldUsed("flame"))
                {
                    sql1.AddValueField("flame", obj.Flame);
                }
                if (obj.IsFieldUsed("flamediapp"))
                {
                    sql1.AddValueField("flamediapp", obj.Flamediapp);
                }
                if (obj.IsFieldUsed("flamediref"))
                {
                    sql1.AddValueField("flamediref", obj.Flamediref);
                }
                if (obj.IsFieldUsed("manigwrite"))
                {
                    sql1.AddValueField("manigwrite", obj.Manigwrite);
                }
                if (obj.IsFieldUsed("manigread"))
                {
                    sql1.AddValueField("manigread", obj.Manigread);
                }
                if (obj.IsFieldUsed("mandoapp"))
                {
                    sql1.AddValueField("mandoapp", obj.Mandoapp);
                }
                if (obj.IsFieldUsed("mandoref"))
                {
                    sql1.AddValueField("mandoref", obj.Mandoref);
                }
                if (obj.IsFieldUsed("disablewrite"))
                {
                    sql1.AddValueField("disablewrite", obj.Disablewrite);
                }
                if (obj.IsFieldUsed("disableread"))
                {
                    sql1.AddValueField("disableread", obj.Disableread);
                }
                if (obj.IsFieldUsed("disdoapp"))
                {
                    sql1.AddValueField("disdoapp", obj.Disdoapp);
                }
                if (obj.IsFieldUsed("disdoref"))
                {
                    sql1.AddValueField("disdoref", obj.Disdoref);
                }
                if (obj.IsFieldUsed("balance_sig"))
                {
                    sql1.AddValueField("balance_sig", obj.Balance_sig);
                }
                if (obj.IsFieldUsed("balaiapp"))
                {
                    sql1.AddValueField("balaiapp", obj.Balaiapp);
                }
                if (obj.IsFieldUsed("balairef"))
                {
                    sql1.AddValueField("balairef", obj.Balairef);
                }
                if (obj.IsFieldUsed("balanceread"))
                {
                    sql1.AddValueField("balanceread", obj.Balanceread);
                }
                if (obj.IsFieldUsed("balancewrite"))
                {
                    sql1.AddValueField("balancewrite", obj.Balancewrite);
                }
                if (obj.IsFieldUsed("balaoapp"))
                {
                    sql1.AddValueField("balaoapp", obj.Balaoapp);
                }
                if (obj.IsFieldUsed("balaoref"))
                {
                    sql1.AddValueField("balaoref", obj.Balaoref);
                }
                if (obj.IsFieldUsed("gainwrite"))
                {
                    sql1.AddValueField("gainwrite", obj.Gainwrite);
                }
                if (obj.IsFieldUsed("gainread"))
                {
                    sql1.AddValueField("gainread", obj.Gainread);
                }
                if (obj.IsFieldUsed("gaindoapp"))
                {
                    sql1.AddValueField("gaindoapp", obj.Gaindoapp);
                }
                if (obj.IsFieldUsed("gaindoref"))
                {
                    sql1.AddValueField("gaindoref", obj.Gaindoref);
                }
                if (obj.IsFieldUsed("invertwrite"))
                {
                    sql1.AddValueField("invertwrite", obj.Invertwrite);
                }
                if (obj.IsFieldUsed("invertread"))
                {
                    sql1.AddValueField("invertread", obj.Invertread);
                }
                if (obj.IsFieldUsed("invertdoapp"))
                {
                    sql1.AddValueField("invertdoapp", obj.Invertdoapp);
                }
                if (obj.IsFieldUsed("invertdoref"))
                {
                    sql1.AddValueField("invertdoref", obj.Invertdoref);
                }
                if (obj.IsFieldUsed("gain_di_app"))
                {
                    sql1.AddValueField("gain_di_app", obj.Gain_di_app);
                }
                if (obj.IsFieldUsed("gain_di_ref"))
                {
                    sql1.AddValueField("gain_di_ref", obj.Gain_di_ref);
                }
                if (obj.IsFieldUsed("gain_en"))
                {
                    sql1.AddValueField("gain_en", obj.Gain_en);
                }
                if (obj.IsFieldUsed("gain_en_di_app"))
                {
                    sql1.AddValueField("gain_en_di_app", obj.Gain_en_di_app);
                }
                if (obj.IsFieldUsed("gain_en_di_ref"))
                {
                    sql1.AddValueField("gain_en_di_ref", obj.Gain_en_di_ref);
                }
                if (obj.IsFieldUsed("flame_en"))
                {
                    sql1.AddValueField("flame_en", obj.Flame_en);
                }
                if (obj.IsFieldUsed("flame_en_di_app"))
                {
                    sql1.AddValueField("flame_en_di_app", obj.Flame_en_di_app);
                }
                if (obj.IsFieldUsed("flame_en_di_ref"))
                {
                    sql1.AddValueField("flame_en_di_ref", obj.Flame_en_di_ref);
                }
                if (obj.IsFieldUsed("bias_en"))
                {
                    sql1.AddValueField("bias_en", obj.Bias_en);
                }
                if (obj.IsFieldUsed("bias_en_di_app"))
                {
                    sql1.AddValueField("bias_en_di_app", obj.Bias_en_di_app);
                }
                if (obj.IsFieldUsed("bias_en_di_ref"))
                {
                    sql1.AddValueField("bias_en_di_ref", obj.Bias_en_di_ref);
                }
                if (obj.IsFieldUsed("bridge_volt_read"))
                {
                    sql1.AddValueField("bridge_volt_read", obj.Bridge_volt_read);
                }
                if (obj.IsFieldUsed("bridge_volt_write"))
                {
                    sql1.AddValueField("bridge_volt_write", obj.Bridge_volt_write);
                }
                if (obj.IsFieldUsed("bridge_volt_aoapp"))
                {
                    sql1.AddValueField("bridge_volt_aoapp", obj.Bridge_volt_aoapp);
                }
                if (obj.IsFieldUsed("bridge_volt_aoref"))
                {
                    sql1.AddValueField("bridge_volt_aoref", obj.Bridge_volt_aoref);
                }
                if (obj.IsFieldUsed("bridge_current_read"))
                {
                    sql1.AddValueField("bridge_current_read", obj.Bridge_current_read);
                }
                if (obj.IsFieldUsed("bridge_current_aiapp"))
                {
                    sql1.AddValueField("bridge_current_aiapp", obj.Bridge_current_aiapp);
                }
                if (obj.IsFieldUsed("bridge_current_airef"))
                {
                    sql1.AddValueField("bridge_current_airef", obj.Bridge_current_airef);
                }
                if (obj.IsFieldUsed("bridge_enable_write"))
                {
                    sql1.AddValueField("bridge_enable_write", obj.Bridge_enable_write);
                }
                if (obj.IsFieldUsed("bridge_enable_read"))
                {
                    sql1.AddValueField("bridge_enable_read", obj.Bridge_enable_read);
                }
                if (obj.IsFieldUsed("bridge_enable_doapp"))
                {
                    sql1.AddValueField("bridge_enable_doapp", obj.Bridge_enable_doapp);
                }
                if (obj.IsFieldUsed("bridge_enable_doref"))
                {
                    sql1.AddValueField("bridge_enable_doref", obj.Bridge_enable_doref);
                }
                if (obj.IsFieldUsed("bridge_gain_write"))
                {
                    sql1.AddValueField("bridge_gain_write", obj.Bridge_gain_write);
                }
                if (obj.IsFieldUsed("bridge_gain_read"))
                {
                    sql1.AddValueField("bridge_gain_read", obj.Bridge_gain_read);
                }
                if (obj.IsFieldUsed("bridge_gain_aoapp"))
                {
                    sql1.AddValueField("bridge_gain_aoapp", obj.Bridge_gain_aoapp);
                }
                if (obj.IsFieldUsed("bridge_gain_aoref"))
                {
                    sql1.AddValueField("bridge_gain_aoref", obj.Bridge_gain_aoref);
                }
                if (obj.IsFieldUsed("bridge_voltai_read"))
                {
                    sql1.AddValueField("bridge_voltai_read", obj.Bridge_voltai_read);
                }
                if (obj.IsFieldUsed("bridge_volt_aiapp"))
                {
                    sql1.AddValueField("bridge_volt_aiapp", obj.Bridge_volt_aiapp);
                }
                if (obj.IsFieldUsed("bridge_volt_airef"))
                {
                    sql1.AddValueField("bridge_volt_airef", obj.Bridge_volt_airef);
                }
                if (obj.IsFieldUsed("bridge_power_read"))
                {
                    sql1.AddValueField("bridge_power_read", obj.Bridge_power_read);
                }
                if (obj.IsFieldUsed("bridge_power_aiapp"))
                {
                    sql1.AddValueField("bridge_power_aiapp", obj.Bridge_power_aiapp);
                }
                if (obj.IsFieldUsed("bridge_power_airef"))
                {
                    sql1.AddValueField("bridge_power_airef", obj.Bridge_power_airef);
                }
                if (obj.IsFieldUsed("bridge_carrier"))
                {
                    sql1.AddValueField("bridge_carrier", obj.Bridge_carrier);
                }
                if (obj.IsFieldUsed("bridge_setcarrier"))
                {
                    sql1.AddValueField("bridge_setcarrier", obj.Bridge_setcarrier);
                }
                sql = sql1.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));
                // Same execution and return rules as UpdateObject: true after the call returns, an
                // exception otherwise.
                this.connection.ExecuteNonQuery(sql1);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                String error = String.Format(this.errCommonError2, ex.Message, sql);
                trace.Error(msg => error);
                this.log.LogEvent(LoggingSeverity.Warning, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Deletes by the two key columns only. Both values are taken from obj without an
        /// IsFieldUsed check, and all other properties are ignored. Example: Application_id 3 and
        /// Id 7 give the arguments application_id = 3 and id = 7. Returns true after the statement
        /// executes, whether or not a row matched.
        /// </summary>
        public Boolean DeleteObject(DaoGcAppDetector obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => this.logInfoBeg2);
            trace.Debug(input => obj.ToString());
            Boolean result = false;
            String sql = "";
            try
            {
                // The delete builder gets no value fields, only the two arguments below.
                SqlDeleteBuilder sql1 = new SqlDeleteBuilder(dbTable);
                sql1.AddValueArgument("application_id", obj.Application_id);
                sql1.AddValueArgument("id", obj.Id);
                sql = sql1.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));
                this.connection.ExecuteNonQuery(sql1);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                String error = String.Format(this.errCommonError2, ex.Message, sql);
                trace.Error(msg => error);
                this.log.LogEvent(LoggingSeverity.Warning, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Returns a fresh DaoGcAppDetector without touching the database. The object is not stored
        /// until it is passed to InsertObject.
        /// </summary>
        public DaoGcAppDetector CreateObject()
        {
            DaoGcAppDetector obj = new DaoGcAppDetector();
            return obj;
        }

        /// <summary>
        /// <see cref="DaoGcAppDetectorAccessor.ReadActiveObject"/>
        /// </summary>
        public DaoGcAppDetector ReadActiveObject(DaoGcAppDetectorPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // Rejects the call when this accessor has already run an active query, whether or not
            // that query succeeded.
            if (this._registerEvents)
            {
                // Thrown before any try block as a plain Exception, so it is not wrapped in
                // DaoGcCommonException and is neither traced nor logged.
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // The flag must be set before ReadObject runs, because ReadObject reads it to load an
            // active table and subscribe to its events.
            this._registerEvents = true;
            // Saved so the row-event handlers convert later changes with the same exclusions as
            // this initial read. The list is stored by reference, not copied.
            this._excludedFieldnames = excludedFieldnames;
            // Any failure from ReadObject propagates unchanged, and the flag stays set even then.
            return this.ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// <see cref="DaoGcAppDetectorAccessor.QueryActiveList"/>
        /// </summary>
        public IList<DaoGcAppDetector> QueryActiveList(DaoGcAppDetectorPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // Same guard as ReadActiveObject. The two methods share the flag, so an accessor can
            // run either one active read or one active list query, not both.
            if (this._registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // Set before QueryList runs, so that it loads an active table and attaches the row
            // handlers after converting the rows.
            this._registerEvents = true;
            this._excludedFieldnames = excludedFieldnames;
            return this.QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Turns a change on the active table into a notification. Rows in Modified state are
        /// reported as Update and rows in Added state as Insert, each converted with the exclusions
        /// saved by the active query. A null row or a row in any other state raises no event.
        /// </summary>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Conversion runs even when no handler is attached. A conversion failure throws
                // out of this handler into the code that changed the row.
                DaoGcAppDetector daoGcAppDetector = this.ConvertRecordToObject(row, this._excludedFieldnames);
                if (this.DaoUpdateEvent != null)
                {
                    // The accessor, not the DataTable, is passed as the sender.
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppDetector>(daoGcAppDetector, ActiveDataNotificationType.Update));
                    return;
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                // Added rows are converted the same way as modified ones and reported as Insert.
                DaoGcAppDetector daoGcAppDetector = this.ConvertRecordToObject(row, this._excludedFieldnames);
                if (this.DaoUpdateEvent != null)
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppDetector>(daoGcAppDetector, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Reports deleted rows. Only rows in Deleted state raise a Delete notification, and the
        /// object sent carries just the two key values, because the current values of a deleted
        /// DataRow can no longer be read.
        /// </summary>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // Uses the key-only helper instead of ConvertRecordToObject, which reads current
                // column values.
                DaoGcAppDetector daoGcAppDetector = mapOriginalPrimaryKeyToDao(row);
                if (this.DaoUpdateEvent != null)
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppDetector>(daoGcAppDetector, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Builds a key-only DaoGcAppDetector from the row through DataConversionHelper; all other
        /// properties keep the defaults of a new instance. Being static, it uses neither the
        /// exclusion list nor any accessor state.
        /// </summary>
        private static DaoGcAppDetector mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcAppDetector daoGcAppDetector = new DaoGcAppDetector();
            {
                // Only these two columns are set; they are the same pair that DeleteObject uses to
                // identify a row.
                daoGcAppDetector.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
                daoGcAppDetector.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);
            }
            return daoGcAppDetector;
        }

        /// <summary>
        /// A single event covers all three change kinds; subscribers tell them apart by the
        /// ActiveDataNotificationType in the event arguments. It is raised only for tables that
        /// were subscribed while the active flag was set.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcAppDetector>> DaoUpdateEvent;

        /// <summary>
        /// <see cref="DaoGcAppDetectorAccessor.QueryActiveList"/>
        /// </summary>
        public IList<DaoGcAppDetector> QueryActiveList(DaoGcAppDetectorPrimaryKey identifier)
        {
            // Overload without exclusions. The shared empty list makes the SELECT use the
            // builder's default columns and makes conversion read all 79 columns, now and in later
            // notifications.
            return this.QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// <see cref="DaoGcAppDetectorAccessor.ReadActiveObject"/>
        /// </summary>
        public DaoGcAppDetector ReadActiveObject(DaoGcAppDetectorPrimaryKey identifier)
        {
            // Same as the two-argument form with no exclusions; the empty list is also what the
            // row handlers use afterwards.
            return this.ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// <see cref="DaoGcAppDetectorAccessor.QueryList"/>
        /// </summary>
        public IList<DaoGcAppDetector> QueryList(DaoGcAppDetectorPrimaryKey identifier)
        {
            // Plain list query with no exclusions. Whether the table is active still depends on
            // the flag, not on this overload.
            return this.QueryList(identifier, emptyList);
        }

        /// <summary>
        /// <see cref="DaoGcAppDetectorAccessor.ReadObject"/>
        /// </summary>
        public DaoGcAppDetector ReadObject(DaoGcAppDetectorPrimaryKey identifier)
        {
            // Single-row read with no exclusions; it still throws unless exactly one row matches.
            return this.ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Releases the table in _table, if any. Handlers are removed before the table is disposed,
        /// so no notification fires during disposal. Removal with new delegate instances works
        /// because delegates compare equal by target and method. The active flag is left set, so
        /// the accessor still cannot start another active query.
        /// </summary>
        public override void Dispose()
        {
            if (this._table != null)
            {
                this._table.RowChanged -= new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                this._table.RowDeleted -= new System.Data.DataRowChangeEventHandler(this.table_RowDeleted);
                this._table.Dispose();
                // Cleared so that a repeated Dispose call skips this block.
                this._table = null;
            }
        }

        /// <summary>
        /// Logger obtained from Logging.GetInstance when the accessor is created. It receives the
        /// Warning-level entries written by every catch block in this class.
        /// </summary>
        private Logging log = Logging.GetInstance();

        /// <summary>
        /// Exclusions used by the row-event handlers. It starts as the shared empty list, so
        /// handlers read every column unless an active query stored another list. A stored list is
        /// held by reference, so later changes to it by the caller also change what notifications
        /// contain.
        /// </summary>
        private IList<String> _excludedFieldnames = emptyList;

        /// <summary>
        /// The accessor's own state comes entirely from field initializers, so a new instance
        /// starts with no table in _table and the active flag false.
        /// </summary>
        public DaoGcAppDetectorAccessor()
        {
        }

        /// <summary>
        /// Shared by all accessors of this type as the default exclusion list and as the
        /// replacement for null. It must stay empty: an entry added to it would drop that column
        /// from every one-argument query and from every conversion that received null.
        /// </summary>
        private static List<String> emptyList = new List<String>();
    }
}
