/*
 * Reads, inserts, updates and deletes rows of the sys_adh_ai table, mapping each row to a
 * DaoGcSysAdhAi object with seventeen fields. Each operation builds its statement with a select,
 * update, insert or delete builder and runs it through the connection. Query results are converted
 * row by row in ConvertRecordToObject, and failures are logged and rethrown as
 * DaoGcCommonException. ReadActiveObject and QueryActiveList set _registerEvents first, so the
 * same read fetches an active table, keeps it in _table and forwards its row change and delete
 * events to DaoUpdateEvent subscribers. Dispose detaches those handlers and releases the table.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// <para>	sys_adh_ai</para>
    /// </summary>
    internal class DaoGcSysAdhAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAdhAi, DaoGcSysAdhAiPrimaryKey>, IActiveTableAccessor<DaoGcSysAdhAi, DaoGcSysAdhAiPrimaryKey>
    {
        /// <summary>
        /// Table name handed to every builder in this class, so all statements target the same
        /// table.
        /// </summary>
        const string                            dbTable = "sys_adh_ai";

        /// <summary>
        /// Fields left out when rows of the active table are converted in the event handlers. The
        /// active read methods set it, and until then it is the shared empty list, which means
        /// every field is mapped.
        /// </summary>
        private IList<string>                   _excludedFieldnames = emptyList;
        /// <summary>
        /// A single empty list shared by all instances and used as the default "exclude nothing"
        /// argument. Static fields are initialized before any instance field, so the initializer
        /// above already sees it built.
        /// </summary>
        private static List<string>             emptyList   = new List<string>();

        /// <summary>
        /// Error events go to this log in addition to the per-method trace.
        /// </summary>
        Logging                                 log = Logging.GetInstance();

        public DaoGcSysAdhAiAccessor() { }

        //-------------------------------------------------------------------------------
        //                      ITableAccessor Interface
        //-------------------------------------------------------------------------------
        public IList<DaoGcSysAdhAi> QueryList(DaoGcSysAdhAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Returns every row matching the key as objects. A row that fails conversion is still
            // returned, flagged invalid, instead of aborting the whole query.
            var trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);

            var                                 resultList = new List<DaoGcSysAdhAi>();
            // The row index and SQL text are declared outside the try so the outer catch can
            // report how far the loop got and which statement ran.
            int                                 i = 0;
            string                              sql = String.Empty;
            try
            {
                var builder = new SqlSelectBuilder(dbTable);
                // The key goes into the builder before any select field, so the row filter is the
                // same whichever columns are chosen.
                builder.AddKeyBase(identifier);

                // An explicit column list is built only when something is excluded. For a null or
                // empty list no select field is added and the builder's own column choice applies.
                // Each column not named in the list is added, in the same order the mapping reads
                // them.
                if ((excludedFieldnames != null)
                    && (excludedFieldnames.Count > 0))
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
                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        builder.AddSelectField("datatype");
                    }
                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        builder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        builder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("ouns_flag"))
                    {
                        builder.AddSelectField("ouns_flag");
                    }
                    if (!excludedFieldnames.Contains("loop"))
                    {
                        builder.AddSelectField("loop");
                    }
                    if (!excludedFieldnames.Contains("unit"))
                    {
                        builder.AddSelectField("unit");
                    }
                    if (!excludedFieldnames.Contains("slot"))
                    {
                        builder.AddSelectField("slot");
                    }
                    if (!excludedFieldnames.Contains("channel"))
                    {
                        builder.AddSelectField("channel");
                    }
                }

                // The text form is kept only for tracing and error messages. The builder object,
                // not this string, is what the connection executes.
                sql = builder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                System.Data.DataTable table = null;
                // A plain read gets a static table. After an active method has set
                // _registerEvents, an active table is fetched instead, so later changes to it can
                // raise row events.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(builder);
                }
                else
                {
                    table = connection.CreateActiveTable(builder);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Despite its name, this counts rows whose conversion failed.
                int recordIsValidCounter = 0;
                // Example: five rows where the third fails conversion yield five elements. The
                // third has RecordIsValid false and info naming index 2 and the SQL, and the
                // counter ends at 1, which gives one summary error after the loop.
                for (i = 0; i < table.Rows.Count; i++)
                {
                    System.Data.DataRow                 row = table.Rows[i];
                    // The object is created before the try, so a failed conversion still leaves a
                    // placeholder to flag and add to the list.
                    var                                 element = new DaoGcSysAdhAi();
                    try
                    {
                        // ConvertRecordToObject logs and wraps its own failures. Catching them
                        // here per row keeps one bad row from ending the query.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        resultList.Add(element);
                    }
                    catch (Exception exLoop)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, exLoop.Message, i.ToString(), sql);
                        resultList.Add(element);
                        recordIsValidCounter++;

                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                if (recordIsValidCounter > 0)
                {
                    // A single summary error is written for all failed rows, on top of the per-row
                    // warnings.
                    trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // The handlers are attached only after every row is converted. The table is stored
                // so Dispose can detach them and the table stays reachable while it raises events.
                if (_registerEvents)
                {
                    table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Here i is the index reached when the failure happened outside the per-row catch,
                // for example 0 when building or fetching the table failed.
                var error = String.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            trace.Debug(msg => logInfoEnd2);

            return resultList;
        }

        public DaoGcSysAdhAi ReadObject(DaoGcSysAdhAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Reads the one row that matches the key. Zero or several matches are an error, so the
            // result is never null when the method returns normally.
            var trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            
            string sql = string.Empty;
            DaoGcSysAdhAi result = null;
            try
            {
                var builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);
                // Column selection works exactly as in QueryList: a null or empty exclusion list
                // adds no explicit field.
                if ((excludedFieldnames != null)
                    && (excludedFieldnames.Count > 0))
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
                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        builder.AddSelectField("datatype");
                    }
                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        builder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        builder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("ouns_flag"))
                    {
                        builder.AddSelectField("ouns_flag");
                    }
                    if (!excludedFieldnames.Contains("loop"))
                    {
                        builder.AddSelectField("loop");
                    }
                    if (!excludedFieldnames.Contains("unit"))
                    {
                        builder.AddSelectField("unit");
                    }
                    if (!excludedFieldnames.Contains("slot"))
                    {
                        builder.AddSelectField("slot");
                    }
                    if (!excludedFieldnames.Contains("channel"))
                    {
                        builder.AddSelectField("channel");
                    }
                }
                sql = builder.ToString();

                System.Data.DataTable table = null;
                // Static or active table is chosen by the flag, as in QueryList.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(builder);
                }
                else
                {
                    table = connection.CreateActiveTable(builder);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Exactly one row is required. For example, a key matching two rows gives a count
                // of 2 in the error message.
                if (table.Rows.Count == 1)
                {
                    System.Data.DataRow row = table.Rows[0];
                    var element = ConvertRecordToObject(row, excludedFieldnames);
                    result = element;

                    // Events are wired only when the single row was found. Otherwise the exception
                    // below leaves _table unset.
                    if (_registerEvents)
                    {
                        table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    // This throw sits inside the try, so the catch below catches it, logs it again
                    // and wraps it a second time together with the SQL text.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                string error = string.Format(errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            trace.Debug(msg => logInfoEnd2);

            return result;
        }

        private DaoGcSysAdhAi ConvertRecordToObject(System.Data.DataRow row, IList<string> excludedFieldnames)
        {
            // Maps one DataRow to a new object, reading each field not excluded through the typed
            // helpers. It is used by both query methods and by the row-changed handler.
            var trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            
            // Null is treated as "exclude nothing", so every field is read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcSysAdhAi result = null;
            try
            {
                result = new DaoGcSysAdhAi();
                // Excluded fields are not read and stay as the new object has them. Each typed
                // helper reads one column, and hrdwr_id is the only field read as a string.
                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    result.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
                }
                if (!excludedFieldnames.Contains("adhref"))
                {
                    result.Adhref = GetInt32FromDbField("adhref", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    result.Status = GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("exclusive"))
                {
                    result.Exclusive = GetBooleanFromDbField("exclusive", row);
                }
                if (!excludedFieldnames.Contains("type"))
                {
                    result.Type = GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("chanformat"))
                {
                    result.Chanformat = GetInt32FromDbField("chanformat", row);
                }
                if (!excludedFieldnames.Contains("timestamp"))
                {
                    result.Timestamp = GetDateTimeFromDbField("timestamp", row);
                }
                if (!excludedFieldnames.Contains("fracfs_value"))
                {
                    result.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
                }
                if (!excludedFieldnames.Contains("rawvalue"))
                {
                    result.Rawvalue = GetInt32FromDbField("rawvalue", row);
                }
                if (!excludedFieldnames.Contains("datatype"))
                {
                    result.Datatype = GetInt32FromDbField("datatype", row);
                }
                if (!excludedFieldnames.Contains("scanenable"))
                {
                    result.Scanenable = GetBooleanFromDbField("scanenable", row);
                }
                if (!excludedFieldnames.Contains("scanrate"))
                {
                    result.Scanrate = GetInt32FromDbField("scanrate", row);
                }
                if (!excludedFieldnames.Contains("ouns_flag"))
                {
                    result.Ouns_flag = GetInt32FromDbField("ouns_flag", row);
                }
                if (!excludedFieldnames.Contains("loop"))
                {
                    result.Loop = GetInt32FromDbField("loop", row);
                }
                if (!excludedFieldnames.Contains("unit"))
                {
                    result.Unit = GetInt32FromDbField("unit", row);
                }
                if (!excludedFieldnames.Contains("slot"))
                {
                    result.Slot = GetInt32FromDbField("slot", row);
                }
                if (!excludedFieldnames.Contains("channel"))
                {
                    result.Channel = GetInt32FromDbField("channel", row);
                }
            }
            catch (Exception exObj)
            {
                // There is no SQL in this method, so "n.a." fills the statement slot of the common
                // error message.
                string error = String.Format(errCommonError2, exObj.Message, "n.a.");
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exObj);
            }

            trace.Debug(msg => logInfoEnd2);

            return result;
        }

        public bool UpdateObject(DaoGcSysAdhAi obj)
        {
            // Writes the object to the table, setting only the fields that IsFieldUsed reports.
            // Success returns true and any failure throws, so callers see either true or a
            // DaoGcCommonException.
            var trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = string.Empty;
            try
            {
                var builder = new SqlUpdateBuilder(dbTable);
                // Only hrdwr_id is passed with true as the third argument. It is also the column
                // that DeleteObject uses as its condition and that the deleted-row handler
                // rebuilds as the key.
                if (obj.IsFieldUsed("hrdwr_id"))
                {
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
                if (obj.IsFieldUsed("datatype"))
                {
                    builder.AddValueField("datatype", obj.Datatype, false);
                }
                if (obj.IsFieldUsed("scanenable"))
                {
                    builder.AddValueField("scanenable", obj.Scanenable, false);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    builder.AddValueField("scanrate", obj.Scanrate, false);
                }
                if (obj.IsFieldUsed("ouns_flag"))
                {
                    builder.AddValueField("ouns_flag", obj.Ouns_flag, false);
                }
                if (obj.IsFieldUsed("loop"))
                {
                    builder.AddValueField("loop", obj.Loop, false);
                }
                if (obj.IsFieldUsed("unit"))
                {
                    builder.AddValueField("unit", obj.Unit, false);
                }
                if (obj.IsFieldUsed("slot"))
                {
                    builder.AddValueField("slot", obj.Slot, false);
                }
                if (obj.IsFieldUsed("channel"))
                {
                    builder.AddValueField("channel", obj.Channel, false);
                }

                sql = builder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                // The builder is executed directly, and result is set only after it returns
                // without throwing.
                connection.ExecuteNonQuery(builder);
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

        public bool InsertObject(DaoGcSysAdhAi obj)
        {
            // Inserts a new row from the fields that IsFieldUsed reports, in the same column order
            // as the update. Like UpdateObject, it returns true or throws.
            var trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = string.Empty;
            try
            {
                var builder = new SqlInsertBuilder(dbTable);
                // Unlike the update builder, insert calls take no third argument, so hrdwr_id is
                // added like any other field.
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
                if (obj.IsFieldUsed("datatype"))
                {
                    builder.AddValueField("datatype", obj.Datatype);
                }
                if (obj.IsFieldUsed("scanenable"))
                {
                    builder.AddValueField("scanenable", obj.Scanenable);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    builder.AddValueField("scanrate", obj.Scanrate);
                }
                if (obj.IsFieldUsed("ouns_flag"))
                {
                    builder.AddValueField("ouns_flag", obj.Ouns_flag);
                }
                if (obj.IsFieldUsed("loop"))
                {
                    builder.AddValueField("loop", obj.Loop);
                }
                if (obj.IsFieldUsed("unit"))
                {
                    builder.AddValueField("unit", obj.Unit);
                }
                if (obj.IsFieldUsed("slot"))
                {
                    builder.AddValueField("slot", obj.Slot);
                }
                if (obj.IsFieldUsed("channel"))
                {
                    builder.AddValueField("channel", obj.Channel);
                }

                sql = builder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(builder);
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

        public bool DeleteObject(DaoGcSysAdhAi obj)
        {
            // Deletes by hrdwr_id alone, so only that property of the object matters and every
            // other field is ignored.
            var trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = "";
            try
            {
                var builder = new SqlDeleteBuilder(dbTable);
                // The key value becomes the delete condition. Rows sharing this hrdwr_id are all
                // affected by the one statement.
                builder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                sql = builder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(builder);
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

        public DaoGcSysAdhAi CreateObject()
        {
            // Creates an empty object without touching the database.
            return new DaoGcSysAdhAi();
        }

        //-------------------------------------------------------------------------------
        //                      IActiveTableAccessor Interface
        //-------------------------------------------------------------------------------

        public DaoGcSysAdhAi ReadActiveObject(DaoGcSysAdhAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Starts the single active read allowed per instance. Nothing in the class clears
            // _registerEvents, so a second active call on the same accessor throws here.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag is set before delegating so ReadObject fetches an active table and attaches
            // the row handlers.
            _registerEvents = true;
            // Stored so later change events convert rows with the same field selection as the
            // initial read.
            _excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        public IList<DaoGcSysAdhAi> QueryActiveList(DaoGcSysAdhAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same one-active-query rule as ReadActiveObject, but for a list read.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // From here on, the plain QueryList and ReadObject calls on this instance also fetch
            // active tables, because they check the same flag.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            // A Modified row raises an Update notification and an Added row raises an Insert.
            // Other states, such as Unchanged, raise nothing.
            System.Data.DataRow row = e.Row;
            if ((row != null)
                && (row.RowState == System.Data.DataRowState.Modified))
            {
                // A conversion failure throws out of this handler, back to whatever code changed
                // the table.
                DaoGcSysAdhAi dao = ConvertRecordToObject(row, _excludedFieldnames);
                // The handler is checked for null, so changes with no subscriber are simply
                // dropped after conversion.
                if (_daoUpdateHandler != null)
                {
                    _daoUpdateHandler(this, new GenericEventArgs<DaoGcSysAdhAi>(dao, ActiveDataNotificationType.Update));
                }
            }

            if ((row != null)
                && (row.RowState == System.Data.DataRowState.Added))
            {
                DaoGcSysAdhAi dao = ConvertRecordToObject(row, _excludedFieldnames);

                if (_daoUpdateHandler != null)
                {
                    _daoUpdateHandler(this, new GenericEventArgs<DaoGcSysAdhAi>(dao, ActiveDataNotificationType.Insert));
                }
            }
        }

        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            // Only rows in the Deleted state produce a Delete notification.
            System.Data.DataRow row = e.Row;
            if ((row != null)
                && (row.RowState == System.Data.DataRowState.Deleted))
            {
                // Current values of a deleted DataRow cannot be read, so only the key is rebuilt
                // from the original field. The object sent to subscribers carries just Hrdwr_id.
                DaoGcSysAdhAi dao = mapOriginalPrimaryKeyToDao(row);

                if (_daoUpdateHandler != null)
                {
                    _daoUpdateHandler(this, new GenericEventArgs<DaoGcSysAdhAi>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }

        private static DaoGcSysAdhAi mapOriginalPrimaryKeyToDao(System.Data.DataRow row)
        {
            // Builds an object holding only the key column, read through the helper for original
            // field values. All other fields keep their defaults.
            var result = new DaoGcSysAdhAi();

            result.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);

            return result;
        }

        /// <summary>
        /// The active table kept for event forwarding and disposal. Static tables from plain reads
        /// are not kept here.
        /// </summary>
        private System.Data.DataTable _table = null;
        /// <summary>
        /// True once an active query has been started. It selects active tables and handler wiring
        /// in both read methods.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Subscribers of DaoUpdateEvent, invoked by the row handlers with Update, Insert or Delete
        /// notifications.
        /// </summary>
        private EventHandler<GenericEventArgs<DaoGcSysAdhAi>> _daoUpdateHandler;

        /// <summary>
        /// Explicit accessors store subscribers in the private delegate field the row handlers
        /// invoke.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysAdhAi>> DaoUpdateEvent
        {
            add { _daoUpdateHandler += value; }
            remove { _daoUpdateHandler -= value; }
        }

        public IList<DaoGcSysAdhAi> QueryActiveList(DaoGcSysAdhAiPrimaryKey identifier)
        {
            // Passing the shared empty list means no field is excluded, so every column is mapped.
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSysAdhAi ReadActiveObject(DaoGcSysAdhAiPrimaryKey identifier)
        {
            // Same as above, with an empty exclusion list.
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSysAdhAi> QueryList(DaoGcSysAdhAiPrimaryKey identifier)
        {
            // A non-active query that excludes no field.
            return QueryList(identifier, emptyList);
        }

        public DaoGcSysAdhAi ReadObject(DaoGcSysAdhAiPrimaryKey identifier)
        {
            // A non-active single read that excludes no field.
            return ReadObject(identifier, emptyList);
        }

        public override void Dispose()
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method. Setting _table to null makes a second Dispose do nothing.
            if (_table != null)
            {
                _table.RowChanged -= new System.Data.DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }
    }
}
