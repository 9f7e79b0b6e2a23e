using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor class for the alarmhandler records.
    /// </summary>
    internal class DaoGcAlarmhandlerAccessor : DBAccessBase, ITableAccessorEx<DaoGcAlarmhandler, DaoGcAlarmhandlerPrimaryKey>
    {
        /// <summary>
        /// the database table name
        /// </summary>
        private const string dbTable = "alarmhandler";

        private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();

        /// <summary>
        /// This starts as the shared empty list and is replaced only when an active query starts.
        /// The row event handlers read it.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// The active data table.
        /// Exists while active data events are registered.
        /// </summary>
        private DataTable _table;


        #region Methods (Queries)

        /// <summary>
        /// Searches for records.
        /// </summary>
        /// <param name="identifier">The key value.</param>
        /// <param name="excludedFieldnames">Names of the excluded fields.</param>
        /// <returns>The result record as data element object.</returns>
        /// <exception cref="DaoGcCommonException">if an error occurs</exception>
        public IList<DaoGcAlarmhandler> QueryList(DaoGcAlarmhandlerPrimaryKey identifier, IList<string> excludedFieldnames)
        {

            Siemens.MelveTra.GC.CommonUtilities.CS3Trace TRACE = OBJECT.CS3Trace(this);
            TRACE.Debug(msg => { return (logInfoBeg2); });

            IList<DaoGcAlarmhandler> results = new List<DaoGcAlarmhandler>();

            // The index is declared outside the try so that the outer catch can report how far the
            // loop got. It stays 0 if the failure happens before the loop, and equals the row
            // count if it happens after the loop.
            int i = 0;
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);           

                // add query key fields
                sqlSelect.AddKeyBase(identifier);

                // The skipped columns here must match the ones ConvertRecordToObject skips. A
                // column left out of the select but read during conversion would fail for every
                // row. Adding a column means changing QueryList, ReadObject,
                // ConvertRecordToObject, UpdateObject and InsertObject together. With a null or
                // empty exclusion list, no select field is added and the column list is left to
                // the builder.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Add select fields and exclude all excluded fields.

                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sqlSelect.AddSelectField("application_id");
                    }

                    if (!excludedFieldnames.Contains("alarm_code"))
                    {
                        sqlSelect.AddSelectField("alarm_code");
                    }

                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sqlSelect.AddSelectField("enable");
                    }

                    if (!excludedFieldnames.Contains("programid"))
                    {
                        sqlSelect.AddSelectField("programid");
                    }

                    if (!excludedFieldnames.Contains("text"))
                    {
                        sqlSelect.AddSelectField("text");
                    }

                    if (!excludedFieldnames.Contains("dosetting"))
                    {
                        sqlSelect.AddSelectField("dosetting");
                    }

                    if (!excludedFieldnames.Contains("doapp"))
                    {
                        sqlSelect.AddSelectField("doapp");
                    }

                    if (!excludedFieldnames.Contains("doref"))
                    {
                        sqlSelect.AddSelectField("doref");
                    }

                    if (!excludedFieldnames.Contains("stream_flag"))
                    {
                        sqlSelect.AddSelectField("stream_flag");
                    }

                }

                sql = sqlSelect.ToString();
                TRACE.Debug(msg => { return (string.Format(logInfoSql, sql)); });

                DataTable table = null; 
                // Static tables are used for plain reads. An active table is used only when
                // ReadActiveObject or QueryActiveList has set the flag.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelect);
                }
                else {
                    table = connection.CreateActiveTable(sqlSelect);
                }

                // This row count includes rows that may fail conversion below.
                TRACE.Info(msg => { return (string.Format(logInfoCnt, table.Rows.Count.ToString())); });

                // This counts the rows that failed conversion, not the valid ones.
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // The element is created before the try so that the catch can still add it,
                    // flagged invalid, when conversion fails. The list therefore always has one
                    // entry per table row, valid or not. With 5 rows of which 2 fail, 5 elements
                    // come back, 2 have RecordIsValid false, and one error trace is written.
                    // Callers must check RecordIsValid on each element.
                    DaoGcAlarmhandler element = new DaoGcAlarmhandler();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        results.Add(element);
                    }
                    catch (Exception ex)
                    {
                        element.RecordIsValid = false;
                        // The message stored on the element holds the exception text, the row
                        // index and the SQL, so each invalid entry can be traced on its own.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        results.Add(element);
                        recordIsValidCounter = recordIsValidCounter + 1;
                        TRACE.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                if (recordIsValidCounter > 0)
                {
                    TRACE.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after all rows have been converted, so no event can
                // fire for a half-read result. The table is kept in _table so that Dispose can
                // detach and release it.
                if (_registerEvents)
                {           
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);                  
                    _table = table;           
                }
            }
            catch (Exception ex)
            {
                // The message carries the last row index reached and the SQL built so far, which
                // is empty if the failure happened before the statement was built.
                string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                TRACE.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            TRACE.Debug(msg => { return (logInfoEnd2); });

            return results;
        }

        #endregion

        #region Methods (Read Objects)

        /// <summary>
        /// Reads a record by creating a select statement with parameters.
        /// </summary>
        /// <param name="identifier">The key value.</param>
        /// <param name="excludedFieldnames">Names of the excluded fields.</param>
        /// <returns>The result record as data element object.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occurs.</exception>
        public DaoGcAlarmhandler ReadObject(DaoGcAlarmhandlerPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            Siemens.MelveTra.GC.CommonUtilities.CS3Trace TRACE = OBJECT.CS3Trace(this);
            TRACE.Debug(msg => { return (logInfoBeg2); });

            string sql = string.Empty;
            DaoGcAlarmhandler result = null;
            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);           

                // add query key fields
                sqlSelect.AddKeyBase(identifier);

                // The skipped columns must match those ConvertRecordToObject skips, as in
                // QueryList.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Add select fields and exclude all excluded fields.

                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sqlSelect.AddSelectField("application_id");
                    }

                    if (!excludedFieldnames.Contains("alarm_code"))
                    {
                        sqlSelect.AddSelectField("alarm_code");
                    }

                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sqlSelect.AddSelectField("enable");
                    }

                    if (!excludedFieldnames.Contains("programid"))
                    {
                        sqlSelect.AddSelectField("programid");
                    }

                    if (!excludedFieldnames.Contains("text"))
                    {
                        sqlSelect.AddSelectField("text");
                    }

                    if (!excludedFieldnames.Contains("dosetting"))
                    {
                        sqlSelect.AddSelectField("dosetting");
                    }

                    if (!excludedFieldnames.Contains("doapp"))
                    {
                        sqlSelect.AddSelectField("doapp");
                    }

                    if (!excludedFieldnames.Contains("doref"))
                    {
                        sqlSelect.AddSelectField("doref");
                    }

                    if (!excludedFieldnames.Contains("stream_flag"))
                    {
                        sqlSelect.AddSelectField("stream_flag");
                    }

                }

                sql = sqlSelect.ToString();

                DataTable table = null;

                // Static tables are used for plain reads. An active table is used only when
                // ReadActiveObject or QueryActiveList has set the flag.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelect);
                }

                TRACE.Info(msg => { return (string.Format(logInfoCnt, table.Rows.Count)); });

                // Exactly one row is required. Zero rows or several rows are both reported as an
                // error, with the row count in the message.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];             
                    DaoGcAlarmhandler tmpResult = ConvertRecordToObject(row, excludedFieldnames);
                    result = tmpResult;

                    // Handlers are attached only after the single row has converted. A table that
                    // ends in an error is never stored in _table.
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
                    TRACE.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // The catch below also catches this exception and wraps it again, so the
                    // caller receives it as the inner exception.
                    throw new DaoGcCommonException(error);
                }

            }
            catch (Exception ex)
            {
                string error = string.Format(errCommonError2, ex.Message, sql);
                TRACE.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error,ex);
            }

            TRACE.Debug(msg => { return (logInfoEnd2); });

            return result;
        }
        #endregion

        #region Methods (Helper methods)

        /// <summary>
        /// Converts the actual record into a data element object.
        /// </summary>
        /// <param name="row">The row to convert.</param>
        /// <param name="excludedFieldnames">Names of the excluded fields.</param>
        /// <returns>The converted record as a data element object.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occurs.</exception>
        private DaoGcAlarmhandler ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            Siemens.MelveTra.GC.CommonUtilities.CS3Trace TRACE = OBJECT.CS3Trace(this);
            TRACE.Debug(msg => { return (logInfoBeg2); });

            // A null list is treated as "exclude nothing", so every column is read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcAlarmhandler result = null;
            try
            {
                // Excluded fields are left at the values a new DaoGcAlarmhandler starts with.
                result = new DaoGcAlarmhandler();

                // read each field defined in the table
            
                if (!excludedFieldnames.Contains("application_id"))
                {
                    result.Application_id = GetInt32FromDbField("application_id", row, 0);
                }

                if (!excludedFieldnames.Contains("alarm_code"))
                {
                    result.Alarm_code = GetInt32FromDbField("alarm_code", row, 0);
                }

                if (!excludedFieldnames.Contains("enable"))
                {
                    result.Enable = GetBooleanFromDbField("enable", row);
                }

                if (!excludedFieldnames.Contains("programid"))
                {
                    result.Programid = GetInt32FromDbField("programid", row);
                }

                if (!excludedFieldnames.Contains("text"))
                {
                    result.Text = GetStringFromDbField("text", row, null);
                }

                if (!excludedFieldnames.Contains("dosetting"))
                {
                    result.Dosetting = GetBooleanFromDbField("dosetting", row);
                }

                if (!excludedFieldnames.Contains("doapp"))
                {
                    result.Doapp = GetInt32FromDbField("doapp", row);
                }

                if (!excludedFieldnames.Contains("doref"))
                {
                    result.Doref = GetInt32FromDbField("doref", row);
                }

                if (!excludedFieldnames.Contains("stream_flag"))
                {
                    result.Stream_flag = GetInt32FromDbField("stream_flag", row);
                }

            }
            catch (Exception ex)
            {
                // No SQL text is available at this level, so a placeholder takes its place in the
                // message.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                TRACE.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error,ex);
            }

            TRACE.Debug(msg => { return (logInfoEnd2); });

            return result;
        }

        /// <summary>
        /// Updates the object.
        /// </summary>
        /// <param name="obj">The object to update.</param>
        /// <returns>Says whether the update was successfull.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occured</exception>        
        public bool UpdateObject(DaoGcAlarmhandler obj)
        {
            Siemens.MelveTra.GC.CommonUtilities.CS3Trace TRACE = OBJECT.CS3Trace(this);
            TRACE.Debug(msg => { return (logInfoBeg2); });
            TRACE.Debug(input => obj.ToString());

            bool success = false;

            string sql = string.Empty;

            try
            {
                SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);

                // Only fields marked as used are written, so properties the caller never set keep
                // their stored values.
                if (obj.IsFieldUsed("application_id"))
                {
                    // The third argument is true only for application_id and alarm_code. These are
                    // the same two columns DeleteObject matches on and mapOriginalPrimaryKeyToDao
                    // treats as the key.
                    sqlUpdate.AddValueField("application_id", obj.Application_id, true);
                }

                if (obj.IsFieldUsed("alarm_code"))
                {
                    sqlUpdate.AddValueField("alarm_code", obj.Alarm_code, true);
                }

                if (obj.IsFieldUsed("enable"))
                {
                    sqlUpdate.AddValueField("enable", obj.Enable, false);
                }

                if (obj.IsFieldUsed("programid"))
                {
                    sqlUpdate.AddValueField("programid", obj.Programid, false);
                }

                if (obj.IsFieldUsed("text"))
                {
                    sqlUpdate.AddValueField("text", obj.Text, false);
                }

                if (obj.IsFieldUsed("dosetting"))
                {
                    sqlUpdate.AddValueField("dosetting", obj.Dosetting, false);
                }

                if (obj.IsFieldUsed("doapp"))
                {
                    sqlUpdate.AddValueField("doapp", obj.Doapp, false);
                }

                if (obj.IsFieldUsed("doref"))
                {
                    sqlUpdate.AddValueField("doref", obj.Doref, false);
                }

                if (obj.IsFieldUsed("stream_flag"))
                {
                    sqlUpdate.AddValueField("stream_flag", obj.Stream_flag, false);
                }

                // The SQL text is built only for tracing and error messages. The builder itself is
                // what gets executed.
                sql = sqlUpdate.ToString();
                TRACE.Debug(msg => { return (string.Format(logInfoSql, sql)); });

                // The result of the call is not examined. Only an exception leads to failure, so a
                // returned value is always true.
                connection.ExecuteNonQuery(sqlUpdate);

                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                TRACE.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error,ex);
            }

            TRACE.Debug(msg => { return (logInfoEnd2); });

            return success;
        }

        /// <summary>
        /// Inserts the object.
        /// </summary>
        /// <param name="obj">The object to insert.</param>
        /// <returns>Says whether the insert was successfull.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occured</exception>    
        public bool InsertObject(DaoGcAlarmhandler obj)
        {
            Siemens.MelveTra.GC.CommonUtilities.CS3Trace TRACE = OBJECT.CS3Trace(this);
            TRACE.Debug(msg => { return (logInfoBeg2); });
            TRACE.Debug(input => obj.ToString());

            bool success = false;

            string sql = string.Empty;

            try
            {
                SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);

                // Only fields marked as used are inserted. Unset properties are not sent at all,
                // rather than sent as default values.
                if (obj.IsFieldUsed("application_id"))
                {
                    sqlInsert.AddValueField("application_id", obj.Application_id);
                }

                if (obj.IsFieldUsed("alarm_code"))
                {
                    sqlInsert.AddValueField("alarm_code", obj.Alarm_code);
                }

                if (obj.IsFieldUsed("enable"))
                {
                    sqlInsert.AddValueField("enable", obj.Enable);
                }

                if (obj.IsFieldUsed("programid"))
                {
                    sqlInsert.AddValueField("programid", obj.Programid);
                }

                if (obj.IsFieldUsed("text"))
                {
                    sqlInsert.AddValueField("text", obj.Text);
                }

                if (obj.IsFieldUsed("dosetting"))
                {
                    sqlInsert.AddValueField("dosetting", obj.Dosetting);
                }

                if (obj.IsFieldUsed("doapp"))
                {
                    sqlInsert.AddValueField("doapp", obj.Doapp);
                }

                if (obj.IsFieldUsed("doref"))
                {
                    sqlInsert.AddValueField("doref", obj.Doref);
                }

                if (obj.IsFieldUsed("stream_flag"))
                {
                    sqlInsert.AddValueField("stream_flag", obj.Stream_flag);
                }

                // The SQL text is built only for tracing and error messages. The builder itself is
                // what gets executed.
                sql = sqlInsert.ToString();
                TRACE.Debug(msg => { return (string.Format(logInfoSql, sql)); });

                // The result of the call is not examined. Only an exception leads to failure, so a
                // returned value is always true.
                connection.ExecuteNonQuery(sqlInsert);

                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                TRACE.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            TRACE.Debug(msg => { return (logInfoEnd2); });

            return success;
        }

        /// <summary>
        /// Deletes the object.
        /// </summary>
        /// <param name="obj">The object to delete.</param>
        /// <returns>Says whether the delete was successfull.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occured</exception>  
        public bool DeleteObject(DaoGcAlarmhandler obj)
        {
            Siemens.MelveTra.GC.CommonUtilities.CS3Trace TRACE = OBJECT.CS3Trace(this);
            TRACE.Debug(msg => { return (logInfoBeg2); });
            TRACE.Debug(input => obj.ToString());

            bool success = false;

            string sql = "";
            try
            {
                SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable);

                // The delete matches only on the two key columns. IsFieldUsed is not consulted
                // here, and the other properties of obj have no effect.
                sqlDelete.AddValueArgument("application_id", obj.Application_id);

                sqlDelete.AddValueArgument("alarm_code", obj.Alarm_code);

                // The SQL text is built only for tracing and error messages. The builder itself is
                // what gets executed.
                sql = sqlDelete.ToString();
                TRACE.Debug(msg => { return (string.Format(logInfoSql, sql)); });

                // The result of the call is not examined. Only an exception leads to failure, so a
                // returned value is always true.
                connection.ExecuteNonQuery(sqlDelete);

                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                TRACE.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            TRACE.Debug(msg => { return (logInfoEnd2); });

            return success;
        }

        /// <summary>
        /// Creates a new instance of the data element.
        /// </summary>
        /// <returns>The new instance.</returns>
        public DaoGcAlarmhandler CreateObject()
        {
            // The new element is not bound to any row. Nothing is written until InsertObject or
            // UpdateObject is called.
            DaoGcAlarmhandler dataElement = new DaoGcAlarmhandler();
            return dataElement;
        }

        #endregion

        #region Active Data Methods

        /// <summary>
        /// Searches for a specific record. The data of this record is tracked for changes and the
        /// changes are stored within the data element.
        /// Only one active query is possible per accessor class.
        /// </summary>
        /// <param name="identifier">The record identifier.</param>
        /// <param name="excludedFieldnames">Names of the excluded fields.</param>
        /// <returns>The result record as data element object.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occurs.</exception>
        /// <exception cref="System.Exception">if an active query is already active for this accessor instance.</exception>
        public DaoGcAlarmhandler ReadActiveObject(DaoGcAlarmhandlerPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One accessor holds at most one active table. A second active call throws before any
            // state is changed.
            if (_registerEvents)
            {
                throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag must be set before delegating. ReadObject decides from it whether to build
            // an active table and attach row handlers.
            _registerEvents = true;
            // The exclusions are kept so that later row events convert rows with the same field
            // set as the initial read. A null here is harmless, because ConvertRecordToObject
            // treats null as an empty list.
            _excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Searches for a list of records. The data of some or all records is tracked for changes and the
        /// changes are stored within the data element.
        /// Only one active query is possible per accessor class.
        /// </summary>
        /// <param name="identifier">The record identifier.</param>
        /// <param name="excludedFieldnames">Names of the excluded fields.</param>
        /// <returns>The result record as data element object.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occurs.</exception>
        /// <exception cref="System.Exception">if an active query is already active for this accessor instance.</exception>
        public IList<DaoGcAlarmhandler> QueryActiveList(DaoGcAlarmhandlerPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One accessor holds at most one active table. A second active call throws before any
            // state is changed.
            if (_registerEvents)
            {
                throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag must be set before delegating. QueryList decides from it whether to build
            // an active table and attach row handlers.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Handles the RowChanged-Event inside an active query.
        /// </summary>
        /// <param name="sender">The object that causes this method to handle the event.</param>
        /// <param name="e">The <see cref="System.Data.DataRowChangeEventArgs"/> instance containing the event data.</param>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only Modified and Added rows raise an event. Any other row state reaching this
            // handler is ignored.
            if (row != null && row.RowState == System.Data.DataRowState.Modified)
            {
                // The row is converted with the exclusions stored when the active query started,
                // not with any later list.
                DaoGcAlarmhandler obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmhandler>(obj, ActiveDataNotificationType.Update));
                }

            }
            else if (row != null && row.RowState == System.Data.DataRowState.Added)
            {
                DaoGcAlarmhandler obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmhandler>(obj, ActiveDataNotificationType.Insert));
                }
            }

        }

        /// <summary>
        /// Handles the RowDeleted-Event inside an active query.
        /// </summary>
        /// <param name="sender">The object that causes this method to handle the event.</param>
        /// <param name="e">The <see cref="System.Data.DataRowChangeEventArgs"/> instance containing the event data.</param>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == System.Data.DataRowState.Deleted)
            {
                // A row in the Deleted state no longer has a current version in ADO.NET, so only
                // its original values can be read. The event therefore carries just the two key
                // fields, and every other property stays at its default.
                DaoGcAlarmhandler obj = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmhandler>(obj, ActiveDataNotificationType.Delete));
                }
            }
        }


        /// <summary>
        /// Converts the primary key fields of a data row (in original values) to a data element.
        /// </summary>
        /// <param name="row">The row to convert.</param>
        /// <returns>
        /// The converted record as a data element object. This data element contains a copy of the
        /// original values of the primary key fields.
        /// </returns>
        private static DaoGcAlarmhandler mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // The key is taken from the original row version. The other properties stay unset.
            return new DaoGcAlarmhandler
            {
                Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
                Alarm_code = DataConversionHelper.GetInt32FromOriginalDbField("alarm_code", row)
            };
        }

        /// <summary>
        /// EventHandler to be used when updates should be delivered.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcAlarmhandler>> DaoUpdateEvent;

        /// <summary>
        /// The event registration flag.
        /// </summary>
        private bool _registerEvents;

        #endregion


        #region INTERFACE DEFAULTS

        /// <summary>
        /// Searches for records.
        /// </summary>
        /// <param name="identifier">The key value.</param>
        /// <returns>The result record as data element object.</returns>
        /// <exception cref="DaoGcCommonException">if an error occurs</exception>
        public IList<DaoGcAlarmhandler> QueryActiveList(DaoGcAlarmhandlerPrimaryKey identifier)
        {
            // The empty list means every column is selected and read.
            return this.QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Reads a record by creating a select statement with parameters.
        /// </summary>
        /// <param name="identifier">The key value.</param>
        /// <returns>The result record as data element object.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occurs.</exception>
        public DaoGcAlarmhandler ReadActiveObject(DaoGcAlarmhandlerPrimaryKey identifier)
        {
            // The empty list means every column is selected and read.
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Searches for records.
        /// </summary>
        /// <param name="identifier">The key value.</param>
        /// <returns>The result record as data element object.</returns>
        /// <exception cref="DaoGcCommonException">if an error occurs</exception>
        public IList<DaoGcAlarmhandler> QueryList(DaoGcAlarmhandlerPrimaryKey identifier)
        {
            // The empty list means every column is selected and read.
            return this.QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Reads a record by creating a select statement with parameters.
        /// </summary>
        /// <param name="identifier">The key value.</param>
        /// <returns>The result record as data element object.</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcCommonException">if an error occurs.</exception>
        public DaoGcAlarmhandler ReadObject(DaoGcAlarmhandlerPrimaryKey identifier)
        {
            // The empty list means every column is selected and read.
            return ReadObject(identifier, emptyList);
        }

        public override void Dispose()
        {
            // Handlers are detached before the table is disposed. Setting _table to null makes a
            // second Dispose call do nothing.
            if (_table != null)
            {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;
                _table.Dispose();
                _table = null;
            }
        }

        /// <summary>
        /// This one static instance is shared by every accessor, both as the default exclusion list
        /// and as the stored _excludedFieldnames. It must stay empty.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        #endregion
    }
}
