//
// This file is part of the Generated Data Access Code (V5.20.15.407)
//

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Reads and writes rows of the serial_settings table through the Sql*Builder classes and maps
    /// each DataRow to a DaoGcSerialSettings. In active mode, switched on by ReadActiveObject or
    /// QueryActiveList, the loaded DataTable is kept in _table, and its RowChanged and RowDeleted
    /// events become DaoUpdateEvent notifications until Dispose unhooks them.
    /// </summary>
    internal class DaoGcSerialSettingsAccessor : DBAccessBase, ITableAccessorEx<DaoGcSerialSettings, DaoGcSerialSettingsPrimaryKey>
    {
        private Logging log = Logging.GetInstance();
        private const string dbTable = "serial_settings";
        /// <summary>
        /// Shared by every instance as the exclude-nothing list for the convenience overloads and
        /// as the null replacement in ConvertRecordToObject, so nothing may add to it.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Returns one DaoGcSerialSettings per returned row. A row that fails to convert is not
        /// dropped: it is added as an object flagged RecordIsValid = false with the error text, so
        /// callers must check that flag. Only failures outside the row loop throw.
        /// </summary>
        public IList<DaoGcSerialSettings> QueryList(DaoGcSerialSettingsPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace tracer = OBJECT.CS3Trace(this);
            tracer.Debug(msg => logInfoBeg2);

            IList<DaoGcSerialSettings> list = new List<DaoGcSerialSettings>();
            // Declared outside the try so that the outer catch can report the row index reached
            // when the failure happened.
            int i = 0;

            // Kept outside the try so that error messages can include the statement; it is still
            // empty if the builder fails before ToString.
            string sql = string.Empty;

            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                // Select fields are added only when there is something to exclude; with a null or
                // empty list no AddSelectField call is made, and the column list is whatever
                // SqlSelectBuilder uses by default.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("portnum"))
                        builder.AddSelectField("portnum");
                    if (!excludedFieldnames.Contains("default_use"))
                        builder.AddSelectField("default_use");
                    if (!excludedFieldnames.Contains("configuration"))
                        builder.AddSelectField("configuration");
                }

                sql = builder.ToString();

                tracer.Debug(msg => string.Format(logInfoSql, sql));
                DataTable table = null;
                // The active methods set _registerEvents before they delegate here, which picks
                // CreateActiveTable over CreateStaticTable; only that path hooks the table's row
                // events later.
                if (!_registerEvents)
                    table = connection.CreateStaticTable(builder);
                else
                    table = connection.CreateActiveTable(builder);
                tracer.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts rows that failed conversion, despite the name; a non-zero count produces
                // one summary error after the loop.
                int recordIsValidCounter = 0;

                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];

                    // Created before the try so that the catch can still fill in and add this
                    // placeholder when conversion throws; on success it is replaced by the
                    // converted object.
                    DaoGcSerialSettings _tmpObj = new DaoGcSerialSettings();
                    try
                    {
                        _tmpObj = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(_tmpObj);
                    }
                    catch (Exception exx)
                    {
                        _tmpObj.RecordIsValid = false;
                        // The message normally comes from the DaoGcCommonException that
                        // ConvertRecordToObject throws, joined with the row index and the SQL; a
                        // failure on the third row reports index 2.
                        _tmpObj.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, exx.Message, i.ToString() ,sql );
                        list.Add(_tmpObj);
                        recordIsValidCounter++;
                        tracer.Warn(msg => _tmpObj.RecordIsInvalidInfo);
                    }
                }

                if (recordIsValidCounter > 0)
                {
                    tracer.Error(msg => string.Format(errCommonError2, " '" + recordIsValidCounter.ToString() + "' records found invalid", sql));
                }

                // The table is kept in _table so that Dispose can unhook these handlers and
                // dispose it later.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }
            }
            catch (Exception retrieveException)
            {
                string error = string.Format(errCommonErrorLoop2, retrieveException.Message, i.ToString(), sql);
                tracer.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, retrieveException);
            }

            tracer.Debug(msg => logInfoEnd2);
            return list;
        }

        /// <summary>
        /// Expects exactly one row. With 0 rows, or for example 2, it throws with errNoUnicRecord2
        /// and the count; the method's own catch below catches that exception, so callers receive a
        /// DaoGcCommonException wrapping another DaoGcCommonException.
        /// </summary>
        public DaoGcSerialSettings ReadObject(DaoGcSerialSettingsPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace tracer = OBJECT.CS3Trace(this);
            tracer.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcSerialSettings obj = null;
            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("portnum"))
                        builder.AddSelectField("portnum");
                    if (!excludedFieldnames.Contains("default_use"))
                        builder.AddSelectField("default_use");
                    if (!excludedFieldnames.Contains("configuration"))
                        builder.AddSelectField("configuration");
                }

                sql = builder.ToString();
                DataTable table = null;
                if( !_registerEvents )
                    table = connection.CreateStaticTable(builder);
                else
                    table = connection.CreateActiveTable(builder);
                tracer.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    obj = ConvertRecordToObject(row, excludedFieldnames);

                    // Row events are hooked only when the single row was found; on the error path
                    // nothing is stored in _table.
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
                    tracer.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception retrieveException)
            {
                string error = string.Format(errCommonError2, retrieveException.Message, sql);
                tracer.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, retrieveException);
            }

            tracer.Debug(msg => logInfoEnd2);
            return obj;
        }

        /// <summary>
        /// Builds a fresh object and assigns only the columns not excluded, so its used-field marks
        /// match the columns that were read. Excluded properties stay at 0 or null and unmarked,
        /// and passing such an object to UpdateObject writes only the columns that were read.
        /// </summary>
        private DaoGcSerialSettings ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace tracer = OBJECT.CS3Trace(this);
            tracer.Debug(msg => logInfoBeg2);

            // Null is accepted here because the event handlers pass _excludedFieldnames, which
            // holds whatever the caller gave to the active methods.
            if (excludedFieldnames == null)
                excludedFieldnames = emptyList;
            
            DaoGcSerialSettings obj = null;
            try
            {
                obj = new DaoGcSerialSettings();
                if (!excludedFieldnames.Contains("portnum"))
                    obj.Portnum = base.GetInt32FromDbField("portnum", row, 0);
                if (!excludedFieldnames.Contains("default_use"))
                    obj.Default_use = base.GetStringFromDbField("default_use", row);
                if (!excludedFieldnames.Contains("configuration"))
                    obj.Configuration = base.GetStringFromDbField("configuration", row); 
            }
            catch (Exception e)
            {
                // No SQL is known at this level, so "n.a." fills the statement slot of the
                // message.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                tracer.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            tracer.Debug(msg => logInfoEnd2);
            return obj;
        }

        /// <summary>
        /// Writes only fields whose setters have run since the object was created; portnum is added
        /// with an extra true argument that the other columns do not get. Returns true or throws;
        /// false is never returned because the catch rethrows.
        /// </summary>
        public bool UpdateObject(DaoGcSerialSettings obj)
        {
            CS3Trace tracer = OBJECT.CS3Trace(this);
            tracer.Debug(msg => logInfoBeg2);
            tracer.Debug(input => obj.ToString());
            bool success = false;

            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);
                if (obj.IsFieldUsed("portnum"))
                    builder.AddValueField("portnum", obj.Portnum, true);
                if (obj.IsFieldUsed("default_use"))
                    builder.AddValueField("default_use", obj.Default_use);
                if (obj.IsFieldUsed("configuration"))
                    builder.AddValueField("configuration", obj.Configuration);
                sql = builder.ToString();
                tracer.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(builder);
                success = true;
            }
            catch (Exception updateException)
            {
                success = false;
                string error = string.Format(errCommonError2, updateException.Message, sql);
                tracer.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, updateException);
            }

            tracer.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// Inserts only the used fields, so an object from CreateObject with no properties assigned
        /// gives the builder no values at all. Like UpdateObject, it returns true or throws.
        /// </summary>
        public bool InsertObject(DaoGcSerialSettings obj)
        {
            CS3Trace tracer = OBJECT.CS3Trace(this);
            tracer.Debug(msg => logInfoBeg2);
            tracer.Debug(input => obj.ToString());
            bool success = false;

            string sql = string.Empty;
            try
            {
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("portnum"))
                    builder.AddValueField("portnum", obj.Portnum);
                if (obj.IsFieldUsed("default_use"))
                    builder.AddValueField("default_use", obj.Default_use);
                if (obj.IsFieldUsed("configuration"))
                    builder.AddValueField("configuration", obj.Configuration);
                sql = builder.ToString();
                tracer.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(builder);
                success = true;
            }
            catch (Exception insertException)
            {
                success = false;
                string error = string.Format(errCommonError2, insertException.Message, sql);
                tracer.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, insertException);
            }

            tracer.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// Deletes by portnum alone and reads Portnum whether or not it was assigned, so an object
        /// whose Portnum was never set deletes with portnum 0.
        /// </summary>
        public bool DeleteObject(DaoGcSerialSettings obj)
        {
            CS3Trace tracer = OBJECT.CS3Trace(this);
            tracer.Debug(msg => logInfoBeg2);
            tracer.Debug(input => obj.ToString());
            bool success = false;

            string sql = "";
            try
            { 
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
                builder.AddValueArgument("portnum", obj.Portnum);
                sql = builder.ToString();
                tracer.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(builder);
                success = true;
            }
            catch (Exception deleteException)
            {
                success = false;
                string error = string.Format(errCommonError2, deleteException.Message, sql);
                tracer.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, deleteException);
            }

            tracer.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// No field is marked used on the new object, so InsertObject and UpdateObject carry
        /// nothing for any property left unset.
        /// </summary>
        public DaoGcSerialSettings CreateObject()
        {
            return new DaoGcSerialSettings();
        }

        /// <summary>
        /// The exclusion list from the active query, reused when row events convert rows, so event
        /// objects carry the same columns as the first result.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Switches this instance to active mode and delegates to ReadObject. No code in this class
        /// clears the flag, not Dispose and not a failed read, so an instance serves at most one
        /// active query, and later plain ReadObject or QueryList calls also take the active-table
        /// path.
        /// </summary>
        public DaoGcSerialSettings ReadActiveObject(DaoGcSerialSettingsPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Set only by the two active methods; QueryList and ReadObject read it to choose the table
        /// kind and whether to hook row events.
        /// </summary>
        private bool _registerEvents = false;

        public IList<DaoGcSerialSettings> QueryActiveList(DaoGcSerialSettingsPrimaryKey identifier, IList<string> excludedFieldnames) 
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// The active table whose events are hooked; each later active load overwrites it, and
        /// Dispose releases it.
        /// </summary>
        private DataTable _table = null;

        /// <summary>
        /// Modified rows are reported as Update and Added rows as Insert, each converted with
        /// _excludedFieldnames; rows in any other state, such as Unchanged after AcceptChanges,
        /// raise nothing. With no subscribers the row is still converted and then discarded.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            var row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcSerialSettings obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSerialSettings>(obj, ActiveDataNotificationType.Update));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSerialSettings obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSerialSettings>(obj, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// A row in the Deleted state has no current values to read, so instead of
        /// ConvertRecordToObject it maps only portnum through mapOriginalPrimaryKeyToDao;
        /// subscribers get a Delete event whose object holds just Portnum.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            var row = e.Row;

            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcSerialSettings obj = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSerialSettings>(obj, ActiveDataNotificationType.Delete));
            }
        }

        private static DaoGcSerialSettings mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Assigning Portnum in the initializer also marks portnum as used; Default_use and
            // Configuration stay null.
            return new DaoGcSerialSettings { Portnum = DataConversionHelper.GetInt32FromOriginalDbField("portnum", row) };
        }

        /// <summary>
        /// Raised only from the row event handlers, so only active queries produce notifications.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSerialSettings>> DaoUpdateEvent;

        /// <summary>
        /// The single-argument overloads pass the shared emptyList, so no column is excluded.
        /// </summary>
        public IList<DaoGcSerialSettings> QueryActiveList(DaoGcSerialSettingsPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSerialSettings ReadActiveObject(DaoGcSerialSettingsPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSerialSettings> QueryList(DaoGcSerialSettingsPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcSerialSettings ReadObject(DaoGcSerialSettingsPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Unhooks the handlers before disposing the table so that no notifications follow, and
        /// clears _table so that a second Dispose does nothing; _registerEvents stays set.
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
