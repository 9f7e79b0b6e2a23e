/*
 * Reads and writes rows of the "sequence" table as DaoGcSequence objects, building SQL with
 * select, update, insert and delete builders and running it on the inherited connection. QueryList
 * and ReadObject both build the same select, load a static or active DataTable and turn each row
 * into an object through ConvertRecordToObject. The active entry points first set _registerEvents
 * and store the exclusion list, so the read subscribes to the table's row events and keeps it in
 * _table and _con. The row handlers then convert changed, added or deleted rows and raise
 * DaoUpdateEvent, until Dispose unsubscribes and hands the table back to the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// One instance holds at most one active table, tracked through _registerEvents, _table and
    /// _con; the other operations share only the table name and the inherited connection.
    /// </summary>
    internal class DaoGcSequenceAccessor : DBAccessBase, ITableAccessorEx<DaoGcSequence, DaoGcSequencePrimaryKey>, IActiveTableAccessor<DaoGcSequence, DaoGcSequencePrimaryKey>
    {
        #region Private Members

        /// <summary>
        /// Instance logger used for LogEvent; each method declares a local log of its own, so this
        /// field is reached as this.log.
        /// </summary>
        private Logging log = Logging.GetInstance();

        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const  string dbTable = "sequence";

        /// <summary>
        /// Exclusion list used by the row-change handlers so that converted rows skip the same
        /// columns as the active read that set it; before any active call it is the shared empty
        /// list.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Set only when an active read succeeds, and cleared by Dispose.
        /// </summary>
        private DataTable _table;
        private RtrdbConnection _con;
        /// <summary>
        /// Chooses active tables and event registration; once set by an active call it stays true
        /// for the instance, so later plain QueryList or ReadObject calls also load active tables
        /// and subscribe again.
        /// </summary>
        private bool _registerEvents;

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns one DaoGcSequence per row matching identifier, including rows that could not be
        /// converted, and wraps any other failure in a DaoGcCommonException.
        /// </summary>
        public IList<DaoGcSequence> QueryList(DaoGcSequencePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var log = Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);
            var rv = new List<DaoGcSequence>();
            // Declared outside the loop so the outer catch can report the row index reached; a
            // failure before the loop reports 0.
            var idx = 0;

            var sql = string.Empty;

            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                // With a null or empty exclusion list this block is skipped and no select field is
                // added; otherwise each of the eight columns not listed is added, so excluding
                // only "name" selects the other seven.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        builder.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        builder.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        builder.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        builder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("stopatend"))
                    {
                        builder.AddSelectField("stopatend");
                    }
                    if (!excludedFieldnames.Contains("return_app"))
                    {
                        builder.AddSelectField("return_app");
                    }
                    if (!excludedFieldnames.Contains("return_sequence"))
                    {
                        builder.AddSelectField("return_sequence");
                    }
                    if (!excludedFieldnames.Contains("default_flag"))
                    {
                        builder.AddSelectField("default_flag");
                    }
                }

                sql = builder.ToString();

                log.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;

                // Active tables come from CreateActiveTable only when an active entry point has
                // set _registerEvents.
                if (!_registerEvents)
                {
                    table = this.connection.CreateStaticTable(builder);
                }
                else
                {
                    table = this.connection.CreateActiveTable(builder);
                }

                var log2 = log;

                log2.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // copy datatable entries to collection ...
                var recordIsValidCounter = 0;

                for (idx = 0; idx < table.Rows.Count; ++idx)
                {
                    var row = table.Rows[idx];
                    DaoGcSequence element = new DaoGcSequence();

                    // A row that fails to convert is still added: element is then the blank object
                    // created above, marked invalid with the error, the row index and the SQL, so
                    // the list always has as many entries as the table has rows.
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        rv.Add(element);
                    }
                    catch (Exception ex)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, idx.ToString(), sql);
                        rv.Add(element);

                        // Despite its name, recordIsValidCounter counts the rows that failed
                        // conversion.
                        recordIsValidCounter += 1;

                        log2.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                // One error summarises all failed rows, e.g. three bad rows log " '3' records
                // found invalid" with the SQL.
                if (recordIsValidCounter > 0)
                {
                    log2.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                if (_registerEvents)
                {
                    // Register RowChanged and RowDeleted for active tables prior to return result to caller
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;

                    // Stored so Dispose can unsubscribe and remove this table from the connection
                    // later.
                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception ex)
            {
                // Reached for builder, table-creation or logging failures; row conversion failures
                // are handled inside the loop and do not get here.
                var error = string.Format(errCommonErrorLoop2, ex.Message, idx.ToString(), sql);
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, ex);
            }

            log.Debug(msg => logInfoEnd2);

            return rv;
        }

        /// <summary>
        /// Returns the single DaoGcSequence matching identifier; zero or several matches are an
        /// error.
        /// </summary>
        public DaoGcSequence ReadObject(DaoGcSequencePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);

            var sql = string.Empty;
            var rv = default(DaoGcSequence);

            try
            {
                // Same select construction as QueryList, including skipping the field list when
                // nothing is excluded.
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        builder.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        builder.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        builder.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        builder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("stopatend"))
                    {
                        builder.AddSelectField("stopatend");
                    }
                    if (!excludedFieldnames.Contains("return_app"))
                    {
                        builder.AddSelectField("return_app");
                    }
                    if (!excludedFieldnames.Contains("return_sequence"))
                    {
                        builder.AddSelectField("return_sequence");
                    }
                    if (!excludedFieldnames.Contains("default_flag"))
                    {
                        builder.AddSelectField("default_flag");
                    }
                }

                sql = builder.ToString();

                DataTable table = null;

                if (!_registerEvents)
                {
                    table = this.connection.CreateStaticTable(builder);
                }
                else
                {
                    table = this.connection.CreateActiveTable(builder);
                }

                log.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one record is wanted
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    var temp = ConvertRecordToObject(row, excludedFieldnames);
                    rv = temp;

                    // Events are registered only when exactly one row came back, so a failed
                    // active read leaves _table unset while _registerEvents stays true.
                    if (_registerEvents)
                    {
                        // Register RowChanged and RowDeleted for active tables prior to return result to caller
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;

                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    // For instance two matching rows give a message carrying "2"; this exception
                    // is caught by the catch below and wrapped again with errCommonError2 and the
                    // SQL.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                string error = string.Format(errCommonError2, ex.Message, sql);
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, ex);
            }

            log.Debug(msg => logInfoEnd2);

            return rv;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Copies each non-excluded column of row into a new DaoGcSequence; excluded properties
        /// keep the values a new DaoGcSequence starts with. Used by both reads and by the
        /// row-changed handler.
        /// </summary>
        private DaoGcSequence ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            var log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);

            // A null list is replaced so the Contains checks below can run; the shared empty list
            // excludes nothing.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcSequence rv = null;

            try
            {
                rv = new DaoGcSequence();

                if (!excludedFieldnames.Contains("application_id"))
                {
                    // application_id and id fall back to 0 and name to null, while the remaining
                    // columns use the overloads without a default argument.
                    rv.Application_id = GetInt32FromDbField("application_id", row, 0);
                }
                if (!excludedFieldnames.Contains("id"))
                {
                    rv.Id = GetInt32FromDbField("id", row, 0);
                }
                if (!excludedFieldnames.Contains("name"))
                {
                    rv.Name = GetStringFromDbField("name", row, null);
                }
                if (!excludedFieldnames.Contains("type"))
                {
                    rv.Type = GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("stopatend"))
                {
                    rv.Stopatend = GetBooleanFromDbField("stopatend", row);
                }
                if (!excludedFieldnames.Contains("return_app"))
                {
                    rv.Return_app = GetInt32FromDbField("return_app", row);
                }
                if (!excludedFieldnames.Contains("return_sequence"))
                {
                    rv.Return_sequence = GetInt32FromDbField("return_sequence", row);
                }
                if (!excludedFieldnames.Contains("default_flag"))
                {
                    rv.Default_flag = GetInt32FromDbField("default_flag", row);
                }
            }
            catch (Exception ex)
            {
                // No SQL exists at this level, so "n.a." fills the SQL slot of the message.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                log.Error(msg => error);
                this.log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, ex);
            }

            log.Debug(msg => logInfoEnd2);

            return rv;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the used fields of obj through an update builder; it returns true on success and
        /// otherwise throws, so false is never returned to a caller.
        /// </summary>
        public bool UpdateObject(DaoGcSequence obj)
        {
            var log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);

            log.Debug(input => obj.ToString());

            var rv = false;
            string sql = string.Empty;

            try
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);

                if (obj.IsFieldUsed("application_id"))
                {
                    // The third argument is true only for application_id and id, the same two
                    // columns DeleteObject matches on and mapOriginalPrimaryKeyToDao treats as the
                    // primary key.
                    builder.AddValueField("application_id", obj.Application_id, true);
                }
                if (obj.IsFieldUsed("id"))
                {
                    builder.AddValueField("id", obj.Id, true);
                }
                if (obj.IsFieldUsed("name"))
                {
                    builder.AddValueField("name", obj.Name, false);
                }
                if (obj.IsFieldUsed("type"))
                {
                    builder.AddValueField("type", obj.Type, false);
                }
                if (obj.IsFieldUsed("stopatend"))
                {
                    builder.AddValueField("stopatend", obj.Stopatend, false);
                }
                if (obj.IsFieldUsed("return_app"))
                {
                    builder.AddValueField("return_app", obj.Return_app, false);
                }
                if (obj.IsFieldUsed("return_sequence"))
                {
                    builder.AddValueField("return_sequence", obj.Return_sequence, false);
                }
                if (obj.IsFieldUsed("default_flag"))
                {
                    builder.AddValueField("default_flag", obj.Default_flag, false);
                }

                sql = builder.ToString();

                log.Debug(msg => string.Format(logInfoSql, sql));

                this.connection.ExecuteNonQuery(builder);

                rv = true;
            }
            catch (Exception ex)
            {
                rv = false;

                string error = string.Format(errCommonError2, ex.Message, sql);
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, ex);
            }

            log.Debug(msg => logInfoEnd2);

            return rv;
        }

        /// <summary>
        /// Inserts only the fields obj reports as used; returns true on success and throws on any
        /// failure.
        /// </summary>
        public bool InsertObject(DaoGcSequence obj)
        {
            var log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);

            log.Debug(input => obj.ToString());

            var rv = false;
            string sql = string.Empty;

            try
            {
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);

                if (obj.IsFieldUsed("application_id"))
                {
                    builder.AddValueField("application_id", obj.Application_id);
                }
                if (obj.IsFieldUsed("id"))
                {
                    builder.AddValueField("id", obj.Id);
                }
                if (obj.IsFieldUsed("name"))
                {
                    builder.AddValueField("name", obj.Name);
                }
                if (obj.IsFieldUsed("type"))
                {
                    builder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("stopatend"))
                {
                    builder.AddValueField("stopatend", obj.Stopatend);
                }
                if (obj.IsFieldUsed("return_app"))
                {
                    builder.AddValueField("return_app", obj.Return_app);
                }
                if (obj.IsFieldUsed("return_sequence"))
                {
                    builder.AddValueField("return_sequence", obj.Return_sequence);
                }
                if (obj.IsFieldUsed("default_flag"))
                {
                    builder.AddValueField("default_flag", obj.Default_flag);
                }

                sql = builder.ToString();

                log.Debug(msg => string.Format(logInfoSql, sql));

                this.connection.ExecuteNonQuery(builder);

                rv = true;
            }
            catch (Exception ex)
            {
                rv = false;

                string error = string.Format(errCommonError2, ex.Message, sql);
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, ex);
            }

            log.Debug(msg => logInfoEnd2);

            return rv;
        }

        /// <summary>
        /// Deletes by application_id and id only, read from obj whether or not IsFieldUsed reports
        /// them; returns true or throws.
        /// </summary>
        public bool DeleteObject(DaoGcSequence obj)
        {
            var log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);

            log.Debug(input => obj.ToString());

            var rv = false;
            string sql = "";

            try
            {
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
                // Both key values are always added, so an object whose keys were never set deletes
                // with their current values, 0 for a new int property.
                builder.AddValueArgument("application_id", obj.Application_id);
                builder.AddValueArgument("id", obj.Id);

                sql = builder.ToString();

                log.Debug(msg => string.Format(logInfoSql, sql));

                this.connection.ExecuteNonQuery(builder);

                rv = true;
            }
            catch (Exception ex)
            {
                rv = false;

                string error = string.Format(errCommonError2, ex.Message, sql);
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, ex);
            }

            log.Debug(msg => logInfoEnd2);

            return rv;
        }

        /// <summary>
        /// The new object is not read from or written to the database.
        /// </summary>
        public DaoGcSequence CreateObject()
        {
            return new DaoGcSequence();
        }

        #endregion

        #region IActiveTableAccessor Members

        /// <summary>
        /// Registers a client for active updates and retrieves one single object from the database via ReadObject
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public DaoGcSequence ReadActiveObject(DaoGcSequencePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One active query per instance: a second active call throws even if the first one
            // failed, because the flag is set before the read runs.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;

            // Stored before the read so the row handlers convert later changes with the same
            // exclusions.
            this._excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Registers a client for active updates and retrieves a list of objects from the database via QueryList
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IList<DaoGcSequence> QueryActiveList(DaoGcSequencePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same one-shot check as ReadActiveObject; the two active entry points share the flag,
            // so only one of them can be used per instance.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;

            this._excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Handles insert and update events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Only Modified rows raise Update and Added rows raise Insert; rows in any other state
            // are ignored and raise nothing.
            DataRow row = e.Row;

            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Conversion errors here are wrapped in DaoGcCommonException and leave the handler
                // without raising the event.
                DaoGcSequence updatedDao = ConvertRecordToObject(row, this._excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    // The null check means changes are simply dropped while no subscriber is
                    // attached.
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequence>(updatedDao, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSequence addedDao = ConvertRecordToObject(row, this._excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequence>(addedDao, ActiveDataNotificationType.Insert));
                }
            }
        }

        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // RowDeleted is the only path that raises a Delete notification.
            DataRow row = e.Row;

            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // A deleted row's current values cannot be read through a DataRow, so only the key
                // columns are taken from the row's original version.
                DaoGcSequence deletedDao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequence>(deletedDao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Read the DB fields of the primary key and stuff them into a dao, make sure that the dao is able to
        /// map itself via getKeyFromDaoFields() to a key object!
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static DaoGcSequence mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only the two key columns are filled; every other property keeps the default of a new
            // DaoGcSequence, which is all a Delete subscriber can rely on.
            return new DaoGcSequence()
            {
                Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
                Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row)
            };
        }

        /// <summary>
        /// Shared by every instance as the "exclude nothing" list and as the default for
        /// _excludedFieldnames, so it must never be modified.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Triggered when the value of an active object has changed
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSequence>> DaoUpdateEvent;

        /// <summary>
        /// Only a wrapper for common use cases
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IList<DaoGcSequence> QueryActiveList(DaoGcSequencePrimaryKey identifier)
        {
            // Passing the empty list makes the select skip its field block and converts all eight
            // columns.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Only a wrapper for common use cases
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public DaoGcSequence ReadActiveObject(DaoGcSequencePrimaryKey identifier)
        {
            // Same as the two-argument form with nothing excluded, including the one-active-query
            // rule.
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Only a wrapper for common use cases != active
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IList<DaoGcSequence> QueryList(DaoGcSequencePrimaryKey identifier)
        {
            // Plain read with nothing excluded; it still uses an active table if this instance
            // already made an active call.
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Only a wrapper for common use cases != active
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public DaoGcSequence ReadObject(DaoGcSequencePrimaryKey identifier)
        {
            // Plain single-row read with nothing excluded; exactly one matching row is still
            // required.
            return ReadObject(identifier, emptyList);
        }

        #endregion

        /// <summary>
        /// Implementation of the IDisposable interface
        /// </summary>
        public override void Dispose()
        {
            // Does work only after a successful active read set _table; calling Dispose again
            // finds it null and does nothing.
            if (_table != null)
            {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;

                // _con is the connection that created the active table, stored alongside it by the
                // active read.
                _con.RemoveActiveTable(_table);

                // Clearing both fields makes a later Dispose a no-op, but _registerEvents is not
                // reset, so a new active call on this instance still throws.
                _table = null;
                _con = null;
            }
        }
    }
}
