/*
 * Reads, writes and deletes rows of the systemfonts table as DaoGcSystemfonts objects, building
 * each statement with the Sql*Builder classes and running it on the inherited connection.
 * QueryList and ReadObject share one path: build a select from the key and the column filter,
 * fetch a DataTable, then turn each row into an object through ConvertRecordToObject. The active
 * variants check and set _registerEvents and remember the column filter before delegating to those
 * same methods, so the fetch goes through CreateActiveTable and the table's row events are then
 * forwarded through DaoUpdateEvent. Failures are traced, logged and rethrown as
 * DaoGcCommonException, except per-row conversion errors in QueryList, which become invalid
 * entries in the result.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using Siemens.MelveTra.GC.DbAccess;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    /// <summary>
    ///
    /// This is the Data Access class for the system font info. Depending on the method invoked, it will either
    /// call the QueryList (for generating lists) or ReadObject (single object).
    /// 
    /// There is an attempt to code without change to the method if active queries are requested. This is achieved by performing
    /// all the actions before deciding if the list is static or active, then setting up specific ivars and protected functions that will
    /// handle the calls only.
    /// 
    /// Warning: is changed by generator.
    /// </summary>
    internal class DaoGcSystemfontsAccessor : DBAccessBase, ITableAccessorEx<DaoGcSystemfonts, DaoGcSystemfontsPrimaryKey>
    {
        // Common data elements...

        static List<string> emptyList = new List<string>();
        /// <summary>
        /// Table name handed to every builder; the column names used in the methods below are
        /// literal strings and must match this table's columns.
        /// </summary>
        const string dbTable = "systemfonts";

        /// <summary>
        /// Returns one object per row matching the key; an empty result gives an empty list, not
        /// null. A row whose conversion throws still yields an entry marked invalid, so on success
        /// the list count equals the row count.
        /// </summary>
        public IList<DaoGcSystemfonts> QueryList(DaoGcSystemfontsPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace traceHandle = this.CS3Trace();
            traceHandle.Debug( msg => this.logInfoBeg2 );
            IList<DaoGcSystemfonts> t = new List<DaoGcSystemfonts>();
            int i = 0;
            string sql = String.Empty;

            try
            {
                var builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                // A null or empty exclusion list adds no select fields, leaving the column choice
                // to the builder; otherwise each of the four columns not excluded is named.
                // Example: excluding "height" selects system, name and typeface, and
                // ConvertRecordToObject then skips Height, so it keeps its default.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("system")) builder.AddSelectField("system");
                    if (!excludedFieldnames.Contains("name")) builder.AddSelectField("name");
                    if (!excludedFieldnames.Contains("typeface")) builder.AddSelectField("typeface");
                    if (!excludedFieldnames.Contains("height")) builder.AddSelectField("height");
                }

                // sql is declared before the try so both catch blocks can put the statement text
                // into the error; a failure before this line reports an empty statement.
                sql = builder.ToString();
                traceHandle.Debug(msg => string.Format(logInfoSql, sql));

                System.Data.DataTable table = null;
                // _registerEvents is true only after QueryActiveList or ReadActiveObject has run
                // on this accessor; since nothing resets it, later plain calls on the same
                // accessor also take the active branch.
                if (!_registerEvents)
                {
                    // Does not use the active query...
                    table = connection.CreateStaticTable(builder);
                }
                else
                {
                    // Uses the active creation, records are typed like complete changeset...
                    table = connection.CreateActiveTable(builder);
                }

                traceHandle.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts the rows whose conversion failed, for the summary error after the loop.
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    var row = table.Rows[i];
                    // Created before the conversion so that, if ConvertRecordToObject throws, an
                    // empty object is still there to carry the invalid flag and message.
                    DaoGcSystemfonts newItem = new DaoGcSystemfonts();
                    try
                    {
                        newItem = ConvertRecordToObject(row, excludedFieldnames);
                        t.Add(newItem);
                    }
                    catch (Exception err)
                    {
                        // The failed row is kept in the list rather than dropped, with
                        // RecordIsInvalidInfo holding the message, the row index and the select
                        // statement.
                        newItem.RecordIsValid = false;
                        newItem.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, err.Message, i.ToString(), sql);
                        t.Add(newItem);

                        recordIsValidCounter++;

                        traceHandle.Warn(msg => newItem.RecordIsInvalidInfo);
                    }
                }
                
                // One summary error for the whole query; for example two bad rows out of five logs
                // " '2' records found invalid" with the statement, while all five entries are
                // still returned.
                if (recordIsValidCounter > 0)
                {
                    traceHandle.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Register events to collect changes for updates...
                // Each object will obtain its own event...
                if (_registerEvents)
                {
                    // Handlers are attached only after all rows are converted, so filling the
                    // table raises no DaoUpdateEvent; the table is kept in _table so Dispose can
                    // detach them.
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception err)
            {
                // i holds the row index reached when the failure happened, or 0 if it happened
                // before the loop.
                string error = String.Format(errCommonErrorLoop2, err.Message, i.ToString(), sql);

                traceHandle.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, err);
            }

            traceHandle.Debug(msg => logInfoEnd2);

            return t;
        }

        // Common data elements...
        Logging log = Logging.GetInstance();

        /// <summary>
        /// Returns the single row matching the key; zero or several rows are an error, so the key
        /// must identify exactly one record.
        /// </summary>
        public DaoGcSystemfonts ReadObject(DaoGcSystemfontsPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace traceHandle = this.CS3Trace();
            traceHandle.Debug(msg => logInfoBeg2);
            string sql = String.Empty;
            DaoGcSystemfonts item = null;

            try
            {
                var builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("system")) builder.AddSelectField("system");
                    if (!excludedFieldnames.Contains("name")) builder.AddSelectField("name");
                    if (!excludedFieldnames.Contains("typeface")) builder.AddSelectField("typeface");
                    if (!excludedFieldnames.Contains("height")) builder.AddSelectField("height");
                }

                sql = builder.ToString();
                System.Data.DataTable table = null;
                if (!_registerEvents)
                {
                    // Does not use the active query...
                    table = connection.CreateStaticTable(builder);
                }
                else
                {
                    // Uses the active creation, records are typed like complete changeset...
                    table = connection.CreateActiveTable(builder);
                }

                traceHandle.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Example: a key that matches two rows goes to the else branch and reports a count
                // of 2.
                if (table.Rows.Count == 1)
                {
                    var row = table.Rows[0];
                    item = ConvertRecordToObject(row, excludedFieldnames);

                    // Register events to collect changes for updates...
                    // Each objects obtains its own event...
                    if (_registerEvents)
                    {
                        // Unlike QueryList, the handlers are attached only when exactly one row
                        // was found.
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());

                    traceHandle.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);

                    // This exception is caught by the catch block below, which traces and logs
                    // once more and wraps it in a further DaoGcCommonException whose message
                    // includes this one.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception err)
            {
                {
                    string error = String.Format(errCommonError2, err.Message, sql);

                    traceHandle.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error, err);
                }
            }

            traceHandle.Debug(msg => logInfoEnd2);

            return item;
        }

        /// <summary>
        /// Copies the non-excluded columns of a row into a new object; excluded columns keep the
        /// object's defaults. Used both for fetched rows and for rows reported by the table events.
        /// </summary>
        private DaoGcSystemfonts ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace traceHandle = this.CS3Trace();
            traceHandle.Debug(msg => logInfoBeg2);
            // A null list becomes the shared empty list so the Contains checks below need no null
            // test; the list is only read here.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcSystemfonts newItem = null;

            try
            {
                newItem = new DaoGcSystemfonts();

                if (!excludedFieldnames.Contains("system"))
                {
                    newItem.System = GetStringFromDbField("system", row);
                }
                if (!excludedFieldnames.Contains("name"))
                {
                    newItem.Name = GetStringFromDbField("name", row);
                }
                if (!excludedFieldnames.Contains("typeface"))
                {
                    newItem.Typeface = GetStringFromDbField("typeface", row);
                }
                if (!excludedFieldnames.Contains("height"))
                {
                    // height goes through the double helper and the other three through the string
                    // helper, matching the double? and string types the key class uses for them.
                    newItem.Height = GetDoubleFromDbField("height", row);
                }
            }
            catch (Exception err)
            {
                {
                    // No statement exists at this level, so "n.a." fills its place in the message.
                    string error = String.Format(errCommonError2, err.Message, "n.a.");

                    traceHandle.Error(msg => error);
                    log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error, err);
                }
            }

            traceHandle.Debug(msg => logInfoEnd2);

            return newItem;
        }

        /// <summary>
        /// Writes only the fields the object reports as used; returns true on success and throws on
        /// failure, so false is never returned.
        /// </summary>
        public bool UpdateObject(DaoGcSystemfonts obj)
        {
            CS3Trace traceHandle = this.CS3Trace();
            traceHandle.Debug(msg => logInfoBeg2);
            traceHandle.Debug(input => obj.ToString());
            bool isValid = false;
            string sql = string.Empty;

            try
            {
                var builder = new SqlUpdateBuilder(dbTable);

                // system and name are passed with true and the other two with false; these are the
                // same two columns DeleteObject uses as its arguments and the delete handler reads
                // back.
                if (obj.IsFieldUsed("system")) builder.AddValueField("system", obj.System, true);
                if (obj.IsFieldUsed("name")) builder.AddValueField("name", obj.Name, true);
                if (obj.IsFieldUsed("typeface")) builder.AddValueField("typeface", obj.Typeface, false);
                if (obj.IsFieldUsed("height")) builder.AddValueField("height", obj.Height, false);

                sql = builder.ToString();
                traceHandle.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(builder);
                isValid = true;
            }
            catch (Exception err)
            {
                {
                    isValid = false;
                    string error = String.Format(errCommonError2, err.Message, sql);

                    traceHandle.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error, err);
                }
            }

            traceHandle.Debug(msg => logInfoEnd2);

            return isValid;
        }

        /// <summary>
        /// Like UpdateObject, only fields marked used go into the statement, so unused columns are
        /// left out of the insert.
        /// </summary>
        public bool InsertObject(DaoGcSystemfonts obj)
        {
            CS3Trace traceHandle = this.CS3Trace();
            traceHandle.Debug(msg => logInfoBeg2);
            traceHandle.Debug(input => obj.ToString());
            bool isValid = false;
            string sql = string.Empty;

            try
            {
                var builder = new SqlInsertBuilder(dbTable);

                if (obj.IsFieldUsed("system")) builder.AddValueField("system", obj.System);
                if (obj.IsFieldUsed("name")) builder.AddValueField("name", obj.Name);
                if (obj.IsFieldUsed("typeface")) builder.AddValueField("typeface", obj.Typeface);
                if (obj.IsFieldUsed("height")) builder.AddValueField("height", obj.Height);

                sql = builder.ToString();
                traceHandle.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(builder);
                isValid = true;
            }
            catch (Exception err)
            {
                {
                    isValid = false;
                    string error = String.Format(errCommonError2, err.Message, sql);

                    traceHandle.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error, err);
                }
            }

            traceHandle.Debug(msg => logInfoEnd2);

            return isValid;
        }

        /// <summary>
        /// Deletes by system and name only, whatever else the object holds; both are added whether
        /// marked used or not.
        /// </summary>
        public bool DeleteObject(DaoGcSystemfonts obj)
        {
            CS3Trace traceHandle = this.CS3Trace();
            traceHandle.Debug(msg => logInfoBeg2);
            traceHandle.Debug(input => obj.ToString());
            bool isValid = false;
            string sql = "";

            try
            {
                var builder = new SqlDeleteBuilder(dbTable);
                builder.AddValueArgument("system", obj.System);
                builder.AddValueArgument("name", obj.Name);

                sql = builder.ToString();
                traceHandle.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(builder);
                isValid = true;
            }
            catch (Exception err)
            {
                {
                    isValid = false;
                    string error = String.Format(errCommonError2, err.Message, sql);

                    traceHandle.Error(msg => error);
                    log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error, err);
                }
            }

            traceHandle.Debug(msg => logInfoEnd2);

            return isValid;
        }

        /// <summary>
        /// Returns a fresh object without touching the database.
        /// </summary>
        public DaoGcSystemfonts CreateObject()
        {            
            return new DaoGcSystemfonts();
        }

        // The second part of the code base is dealing with the active list. It registers the event handler and is called
        // on occasion, not to read the db, but to create the active row...

        IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Turns this accessor into an active one before the read, so ReadObject fetches through
        /// CreateActiveTable and hooks the row events. The flag is set before the read and stays
        /// set even if the read throws.
        /// </summary>
        public DaoGcSystemfonts ReadActiveObject(DaoGcSystemfontsPrimaryKey identifier, IList<string> excludedFieldnames)
        { 
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Activate the active query...
            _registerEvents = true;
            // Stored for the event handlers, which convert changed rows with the same filter as
            // the initial read.
            _excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Same as ReadActiveObject but for a list; the two share the flag, so a list and a single
        /// object cannot both be active on one accessor.
        /// </summary>
        public IList<DaoGcSystemfonts> QueryActiveList(DaoGcSystemfontsPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Activate the active query...
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        // Copy of the table...
        private DataTable _table;
        // Static objects can only read once...
        bool _registerEvents = false;

        /// <summary>
        /// Raised by the active table; only Modified and Added rows are forwarded, as Update and
        /// Insert notifications, and other row states are ignored. Nothing is raised when
        /// DaoUpdateEvent has no subscriber.
        /// </summary>
        void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            if (row != null && row.RowState == DataRowState.Modified)
            {
                var dao = ConvertRecordToObject(row, _excludedFieldnames);

                if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemfonts>(dao, ActiveDataNotificationType.Update));
            }

            else if (row != null && row.RowState == DataRowState.Added)
            {
                var dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemfonts>(dao, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Deleted rows do have only access to the original data because the new data will not
        /// be set anymore...( The RowState needs to be Deleted )...
        /// </summary>
        void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            // Only the original row version still holds the key here, so the object sent with the
            // Delete notification carries System and Name and nothing else.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // Map interal record to idendifier to have it passed to the BL, it also can be used to delete
                // the related also active data record...

                DaoGcSystemfonts dao = mapOriginalPrimaryKeyToDao(row);

                if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcSystemfonts>(dao, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Builds a key-only object from the row's original values, the version still readable
        /// after a row is deleted.
        /// </summary>
        private static DaoGcSystemfonts mapOriginalPrimaryKeyToDao(DataRow row)
        {
            var dao = new DaoGcSystemfonts()
            {
                System = DataConversionHelper.GetStringFromOriginalDbField("system", row),
                Name = DataConversionHelper.GetStringFromOriginalDbField("name", row),
            };

            return dao;
        }

        /// <summary>
        /// Carries Insert, Update and Delete notifications from the active table; subscribers
        /// receive this accessor as sender.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSystemfonts>> DaoUpdateEvent;

        /// <summary>
        /// The overloads without an exclusion list pass the shared empty list, which names no
        /// select fields and converts all four columns.
        /// </summary>
        public IList<DaoGcSystemfonts> QueryActiveList(DaoGcSystemfontsPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSystemfonts ReadActiveObject(DaoGcSystemfontsPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }
        public IList<DaoGcSystemfonts> QueryList(DaoGcSystemfontsPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }
        public DaoGcSystemfonts ReadObject(DaoGcSystemfontsPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Only the active table is released, since a static table is never stored; clearing _table
        /// makes a second Dispose do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // Removing through a new delegate works because delegates for the same method and
                // target compare equal.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }
    }
}
