/*
 * Maps rows of the sys_rem_ao table to DaoGcSysRemAo objects and back, using SQL builder objects
 * run on the inherited connection. Reads go through QueryList or ReadObject: they build a select
 * narrowed by an exclusion list and convert each row with ConvertRecordToObject. Writes build
 * insert, update or delete statements from only the fields the object reports as used. An active
 * read sets _registerEvents before delegating to the plain read, which then asks for an active
 * table, subscribes to its row events and keeps it in _table, so later row changes come back as
 * objects through DaoUpdateEvent. An accessor allows one active query; Dispose unsubscribes and
 * releases the held table.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using BusDaoGcSysRemAo = Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysRemAo>;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Holds per-instance state for at most one active table, so an instance should serve one
    /// active query and be disposed afterwards.
    /// </summary>
    internal class DaoGcSysRemAoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysRemAo, DaoGcSysRemAoPrimaryKey>, IActiveTableAccessor<DaoGcSysRemAo, DaoGcSysRemAoPrimaryKey>, ITableAccessor<DaoGcSysRemAo, DaoGcSysRemAoPrimaryKey>, IDisposable
    {
        /// <summary>
        /// Table name passed to every SQL builder in this accessor.
        /// </summary>
        private const string dbTable = "sys_rem_ao";

        /// <summary>
        /// Shared default for "exclude nothing". It is static and handed out by the single-argument
        /// overloads and by ConvertRecordToObject, so it must never be modified.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Table kept alive by an active query so its RowChanged and RowDeleted handlers keep
        /// firing; it stays null for plain queries and is released in Dispose.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Set only by ReadActiveObject or QueryActiveList before they delegate. It decides whether
        /// reads request an active or a static table and whether row events are wired up.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Exclusion list remembered from the active query, so the row-event handlers convert rows
        /// with the same columns the original select returned.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Raised from the row-event handlers of the active table; it never fires for plain,
        /// non-active queries.
        /// </summary>
        public event EventHandler<BusDaoGcSysRemAo> DaoUpdateEvent;

        /// <summary>
        /// Returns every row matching identifier as an object. A row that fails conversion is still
        /// returned, marked invalid, so the result count always equals the row count.
        /// </summary>
        public IList<DaoGcSysRemAo> QueryList(DaoGcSysRemAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);

            IList<DaoGcSysRemAo> result = new List<DaoGcSysRemAo>(); // initialized to handle empty result sample
            int i = 0; // initialized to handle empty result sample
            string sql = string.Empty; // initialized to handle exception sample

            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);

                builder.AddKeyBase(identifier);
                // A null or empty exclusion list adds no select field, leaving the column list to
                // the builder's default. A non-empty list adds each of the fourteen known columns
                // that it does not name.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        builder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        builder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        builder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        builder.AddSelectField("exclusive");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        builder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        builder.AddSelectField("chanformat");
                    }
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        builder.AddSelectField("timestamp");
                    }
                    if (!excludedFieldnames.Contains("fracfs_value"))
                    {
                        builder.AddSelectField("fracfs_value");
                    }
                    if (!excludedFieldnames.Contains("rawvalue"))
                    {
                        builder.AddSelectField("rawvalue");
                    }
                    if (!excludedFieldnames.Contains("rampable"))
                    {
                        builder.AddSelectField("rampable");
                    }
                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        builder.AddSelectField("datatype");
                    }
                    if (!excludedFieldnames.Contains("rem_hrdwr_id"))
                    {
                        builder.AddSelectField("rem_hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("rem_name"))
                    {
                        builder.AddSelectField("rem_name");
                    }
                    if (!excludedFieldnames.Contains("linkref"))
                    {
                        builder.AddSelectField("linkref");
                    }
                }

                sql = builder.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));

                DataTable table = null;
                // The flag is read here rather than passed in, so active callers must set it
                // before calling this method.
                if (!this._registerEvents)
                {
                    table = this.connection.CreateStaticTable(builder);
                }
                else
                {
                    table = this.connection.CreateActiveTable(builder);
                }

                trace.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count.ToString()));

                int recordIsValidCounter = 0;
                // i is the loop variable declared outside the try, so the outer catch can report
                // which row was reached when the failure occurred.
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];

                    // Created before the try, so if conversion throws this blank instance is the
                    // one marked invalid and added to the result.
                    DaoGcSysRemAo tmpElement = new DaoGcSysRemAo();
                    try
                    {
                        // ConvertRecordToObject wraps its own failures in DaoGcCommonException,
                        // which is caught just below and recorded on the element instead of ending
                        // the query.
                        tmpElement = ConvertRecordToObject(row, excludedFieldnames);
                        result.Add(tmpElement);
                    }
                    catch (Exception ex)
                    {
                        tmpElement.RecordIsValid = false;
                        tmpElement.RecordIsInvalidInfo = string.Format(this.errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        result.Add(tmpElement);
                        // Counts rows whose conversion failed. For example, two bad rows out of
                        // ten return ten elements and log one error that reports two records.
                        recordIsValidCounter++;
                        trace.Warn(msg => tmpElement.RecordIsInvalidInfo);
                    }
                }

                if (recordIsValidCounter > 0)
                {
                    // Only logs; invalid rows do not make the query throw, so callers must check
                    // RecordIsValid themselves.
                    trace.Error(msgRetrieveError => string.Format(this.errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Subscriptions are added after the conversion loop, so the events fire only for
                // later changes to the table, not for the initial read.
                if (this._registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                    // Keeps a reference so the table and its handlers stay alive until Dispose.
                    _table = table;
                }
            }
            catch (Exception msgInfo)
            {
                string error = string.Format(this.errCommonErrorLoop2, msgInfo.Message, i.ToString(), sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, msgInfo);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Like QueryList but requires exactly one matching row. It converts that row without
        /// catching per-row errors, so a bad row makes the whole call throw.
        /// </summary>
        public DaoGcSysRemAo ReadObject(DaoGcSysRemAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
            string sql = string.Empty; // initialized to handle exception sample
            DaoGcSysRemAo result = null;

            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);

                builder.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        builder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        builder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        builder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        builder.AddSelectField("exclusive");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        builder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        builder.AddSelectField("chanformat");
                    }
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        builder.AddSelectField("timestamp");
                    }
                    if (!excludedFieldnames.Contains("fracfs_value"))
                    {
                        builder.AddSelectField("fracfs_value");
                    }
                    if (!excludedFieldnames.Contains("rawvalue"))
                    {
                        builder.AddSelectField("rawvalue");
                    }
                    if (!excludedFieldnames.Contains("rampable"))
                    {
                        builder.AddSelectField("rampable");
                    }
                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        builder.AddSelectField("datatype");
                    }
                    if (!excludedFieldnames.Contains("rem_hrdwr_id"))
                    {
                        builder.AddSelectField("rem_hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("rem_name"))
                    {
                        builder.AddSelectField("rem_name");
                    }
                    if (!excludedFieldnames.Contains("linkref"))
                    {
                        builder.AddSelectField("linkref");
                    }
                }

                sql = builder.ToString();

                DataTable table = null;
                if (!this._registerEvents)
                {
                    table = this.connection.CreateStaticTable(builder);
                }
                else
                {
                    table = this.connection.CreateActiveTable(builder);
                }

                trace.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count));

                // Zero rows and several rows are both errors. For example, a key that matches
                // three rows throws with a count of 3 instead of picking one.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcSysRemAo tmpResult = ConvertRecordToObject(row, excludedFieldnames);

                    result = tmpResult;

                    // Events are wired up only when a single row was found; otherwise _table stays
                    // null even though _registerEvents was set.
                    if (this._registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                        _table = table;
                    }
                }
                else
                {
                    string error = string.Format(this.errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // This exception is thrown inside the try, so the catch below wraps it a
                    // second time with the errCommonError2 message and the SQL text.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception msgInfo)
            {
                string error = string.Format(this.errCommonError2, msgInfo.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, msgInfo);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Copies each non-excluded column into a new object using typed getters. Excluded columns
        /// keep the object's default values, which matters because the select left those columns
        /// out and reading them would fail.
        /// </summary>
        private DaoGcSysRemAo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);

            // Lets callers pass null to mean that every column is read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcSysRemAo tmpResult = null;
            try
            {
                tmpResult = new DaoGcSysRemAo();

                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    tmpResult.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                }

                if (!excludedFieldnames.Contains("adhref"))
                {
                    tmpResult.Adhref = GetInt32FromDbField("adhref", row);
                }

                if (!excludedFieldnames.Contains("status"))
                {
                    tmpResult.Status = GetInt32FromDbField("status", row);
                }

                if (!excludedFieldnames.Contains("exclusive"))
                {
                    tmpResult.Exclusive = GetBooleanFromDbField("exclusive", row);
                }

                if (!excludedFieldnames.Contains("type"))
                {
                    tmpResult.Type = GetInt32FromDbField("type", row);
                }

                if (!excludedFieldnames.Contains("chanformat"))
                {
                    tmpResult.Chanformat = GetInt32FromDbField("chanformat", row);
                }

                if (!excludedFieldnames.Contains("timestamp"))
                {
                    tmpResult.Timestamp = GetDateTimeFromDbField("timestamp", row);
                }

                if (!excludedFieldnames.Contains("fracfs_value"))
                {
                    tmpResult.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
                }

                if (!excludedFieldnames.Contains("rawvalue"))
                {
                    tmpResult.Rawvalue = GetInt32FromDbField("rawvalue", row);
                }

                if (!excludedFieldnames.Contains("rampable"))
                {
                    tmpResult.Rampable = GetBooleanFromDbField("rampable", row);
                }

                if (!excludedFieldnames.Contains("datatype"))
                {
                    tmpResult.Datatype = GetInt32FromDbField("datatype", row);
                }

                if (!excludedFieldnames.Contains("rem_hrdwr_id"))
                {
                    tmpResult.Rem_hrdwr_id = GetStringFromDbField("rem_hrdwr_id", row);
                }

                if (!excludedFieldnames.Contains("rem_name"))
                {
                    // rem_name is read as an Int32, matching the type of the property it fills.
                    tmpResult.Rem_name = GetInt32FromDbField("rem_name", row);
                }

                if (!excludedFieldnames.Contains("linkref"))
                {
                    tmpResult.Linkref = GetStringFromDbField("linkref", row);
                }
            }
            catch (Exception msgInfo)
            {
                string error = string.Format(this.errCommonError2, msgInfo.Message, "n.a.");
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, msgInfo);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return tmpResult;
        }

        /// <summary>
        /// Builds an update from the fields the object reports as used, so fields left unset are
        /// not written. It returns true on success and reports failures by throwing
        /// DaoGcCommonException, not by returning false.
        /// </summary>
        public bool UpdateObject(DaoGcSysRemAo obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool result = false; // initialized to handle exception sample
            string sql = string.Empty; // initialized to handle exception sample

            try
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);

                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    // hrdwr_id is the only field passed with true. It is also the single column
                    // DeleteObject and mapOriginalPrimaryKeyToDao use to identify a row.
                    builder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                }

                if (obj.IsFieldUsed("adhref"))
                {
                    builder.AddValueField("adhref", obj.Adhref, false);
                }

                if (obj.IsFieldUsed("status"))
                {
                    builder.AddValueField("status", obj.Status, false);
                }

                if (obj.IsFieldUsed("exclusive"))
                {
                    builder.AddValueField("exclusive", obj.Exclusive, false);
                }

                if (obj.IsFieldUsed("type"))
                {
                    builder.AddValueField("type", obj.Type, false);
                }

                if (obj.IsFieldUsed("chanformat"))
                {
                    builder.AddValueField("chanformat", obj.Chanformat, false);
                }

                if (obj.IsFieldUsed("timestamp"))
                {
                    builder.AddValueField("timestamp", obj.Timestamp, false);
                }

                if (obj.IsFieldUsed("fracfs_value"))
                {
                    builder.AddValueField("fracfs_value", obj.Fracfs_value, false);
                }

                if (obj.IsFieldUsed("rawvalue"))
                {
                    builder.AddValueField("rawvalue", obj.Rawvalue, false);
                }

                if (obj.IsFieldUsed("rampable"))
                {
                    builder.AddValueField("rampable", obj.Rampable, false);
                }

                if (obj.IsFieldUsed("datatype"))
                {
                    builder.AddValueField("datatype", obj.Datatype, false);
                }

                if (obj.IsFieldUsed("rem_hrdwr_id"))
                {
                    builder.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id, false);
                }

                if (obj.IsFieldUsed("rem_name"))
                {
                    builder.AddValueField("rem_name", obj.Rem_name, false);
                }

                if (obj.IsFieldUsed("linkref"))
                {
                    builder.AddValueField("linkref", obj.Linkref, false);
                }

                sql = builder.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));

                this.connection.ExecuteNonQuery(builder);
                result = true;
            }
            catch (Exception msgInfo)
            {
                result = false;
                string error = string.Format(this.errCommonError2, msgInfo.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, msgInfo);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Inserts only the fields the object reports as used, so columns left unset are not
        /// written by this statement. Like UpdateObject it returns true or throws.
        /// </summary>
        public bool InsertObject(DaoGcSysRemAo obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool result = false; // initialized to handle exception sample
            string sql = string.Empty; // initialized to handle exception sample

            try
            {
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);

                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    builder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }

                if (obj.IsFieldUsed("adhref"))
                {
                    builder.AddValueField("adhref", obj.Adhref);
                }

                if (obj.IsFieldUsed("status"))
                {
                    builder.AddValueField("status", obj.Status);
                }

                if (obj.IsFieldUsed("exclusive"))
                {
                    builder.AddValueField("exclusive", obj.Exclusive);
                }

                if (obj.IsFieldUsed("type"))
                {
                    builder.AddValueField("type", obj.Type);
                }

                if (obj.IsFieldUsed("chanformat"))
                {
                    builder.AddValueField("chanformat", obj.Chanformat);
                }

                if (obj.IsFieldUsed("timestamp"))
                {
                    builder.AddValueField("timestamp", obj.Timestamp);
                }

                if (obj.IsFieldUsed("fracfs_value"))
                {
                    builder.AddValueField("fracfs_value", obj.Fracfs_value);
                }

                if (obj.IsFieldUsed("rawvalue"))
                {
                    builder.AddValueField("rawvalue", obj.Rawvalue);
                }

                if (obj.IsFieldUsed("rampable"))
                {
                    builder.AddValueField("rampable", obj.Rampable);
                }

                if (obj.IsFieldUsed("datatype"))
                {
                    builder.AddValueField("datatype", obj.Datatype);
                }

                if (obj.IsFieldUsed("rem_hrdwr_id"))
                {
                    builder.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id);
                }

                if (obj.IsFieldUsed("rem_name"))
                {
                    builder.AddValueField("rem_name", obj.Rem_name);
                }

                if (obj.IsFieldUsed("linkref"))
                {
                    builder.AddValueField("linkref", obj.Linkref);
                }

                sql = builder.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));

                this.connection.ExecuteNonQuery(builder);
                result = true;
            }
            catch (Exception msgInfo)
            {
                result = false;
                string error = string.Format(this.errCommonError2, msgInfo.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, msgInfo);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Deletes by hrdwr_id alone; every other field of obj is ignored, so any row with that
        /// hrdwr_id is removed.
        /// </summary>
        public bool DeleteObject(DaoGcSysRemAo obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => this.logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool result = false; // initialized to handle exception sample
            string sql = ""; // initialized to handle exception sample

            try
            {
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
                // Only hrdwr_id is used to select rows, matching the key that
                // mapOriginalPrimaryKeyToDao recovers when the active table reports a deletion.
                builder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = builder.ToString();
                trace.Debug(msg => string.Format(this.logInfoSql, sql));

                this.connection.ExecuteNonQuery(builder);
                result = true;
            }
            catch (Exception msgInfo)
            {
                result = false;
                string error = string.Format(this.errCommonError2, msgInfo.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, msgInfo);
            }
            trace.Debug(msg => this.logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Hands out a blank instance so callers can fill in fields before calling InsertObject or
        /// UpdateObject.
        /// </summary>
        public DaoGcSysRemAo CreateObject()
        {
            return new DaoGcSysRemAo();
        }

        /// <summary>
        /// Turns on event mode and delegates to ReadObject, which then opens an active table. A
        /// second active call on the same instance throws, and Dispose does not reset the flag, so
        /// the limit holds for the instance's whole lifetime.
        /// </summary>
        public DaoGcSysRemAo ReadActiveObject(DaoGcSysRemAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (this._registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Must be set before delegating, because ReadObject checks the flag to choose
            // CreateActiveTable and to subscribe to row events.
            this._registerEvents = true;
            // Stored even if null; ConvertRecordToObject treats null as excluding nothing when the
            // handlers use it later.
            this._excludedFieldnames = excludedFieldnames;
            DaoGcSysRemAo result = ReadObject(identifier, excludedFieldnames);

            return result;
        }

        /// <summary>
        /// Active form of QueryList, with the same one-query-per-instance guard and the same order
        /// of steps as ReadActiveObject.
        /// </summary>
        public IList<DaoGcSysRemAo> QueryActiveList(DaoGcSysRemAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (this._registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            this._registerEvents = true;
            this._excludedFieldnames = excludedFieldnames;
            IList<DaoGcSysRemAo> result = QueryList(identifier, excludedFieldnames);

            return result;
        }

        /// <summary>
        /// The remaining overloads pass the shared empty list, which means every column is selected
        /// and read.
        /// </summary>
        public IList<DaoGcSysRemAo> QueryActiveList(DaoGcSysRemAoPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSysRemAo ReadActiveObject(DaoGcSysRemAoPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSysRemAo> QueryList(DaoGcSysRemAoPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcSysRemAo ReadObject(DaoGcSysRemAoPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Removes the handlers added by the read methods. Removing a newly created delegate for
        /// the same method and target unsubscribes the existing one. Then it disposes and drops the
        /// table, so a second call does nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);

                _table.Dispose();
                _table = null;
            }
        }

        /// <summary>
        /// Turns a changed row of the active table into an object and raises it as an Update for a
        /// modification or an Insert for an added row. Other row states are ignored.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            // For example, a committed change to rawvalue in an existing row arrives as Modified
            // and is raised as an Update carrying the whole converted row.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // A conversion failure here is not caught in this handler; it is thrown from
                // ConvertRecordToObject as DaoGcCommonException inside the DataTable event.
                DaoGcSysRemAo obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (this.DaoUpdateEvent != null)
                    this.DaoUpdateEvent(this, new BusDaoGcSysRemAo(obj, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Update));

            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSysRemAo obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (this.DaoUpdateEvent != null)
                    this.DaoUpdateEvent(this, new BusDaoGcSysRemAo(obj, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Raises a Delete notification for a deleted row. Only the key is sent, because a deleted
        /// DataRow no longer exposes its current values.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcSysRemAo obj = mapOriginalPrimaryKeyToDao(row);
                if (this.DaoUpdateEvent != null)
                    this.DaoUpdateEvent(this, new BusDaoGcSysRemAo(obj, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Builds an object holding only hrdwr_id, read through the helper's original-field
        /// accessor, since a deleted row's current version cannot be read. All other properties
        /// keep their defaults.
        /// </summary>
        private static DaoGcSysRemAo mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcSysRemAo
            {
                Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row)
            };
        }
    }
}
