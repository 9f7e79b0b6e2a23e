/*
 * Maps rows of the "sequence" table to DaoGcSequence objects and back, building SELECT, INSERT,
 * UPDATE and DELETE statements with the Sql*Builder classes and running them through the inherited
 * connection. Reads go through QueryList or ReadObject, and both pass every row through
 * ConvertRecordToObject, which honours a list of excluded column names. ReadActiveObject and
 * QueryActiveList set a flag before delegating to those reads, so the fetched table stays live and
 * its row events are turned into DaoUpdateEvent notifications. Only one such active query is
 * allowed per accessor, and Dispose detaches the handlers and releases the kept table.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.DataAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;



namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// DAO Accessor class for DaoGcSequence
    /// </summary>
    /// <remarks>
    /// Description  : Database Object Accessor Class
    /// </remarks>
    internal class DaoGcSequenceAccessor : DBAccessBase, ITableAccessorEx<DaoGcSequence, DaoGcSequencePrimaryKey>
    {
        private Logging log = Logging.GetInstance();

        #region Query objects

        /// <summary>
        /// Shared by every instance as the default "exclude nothing" list, so it must never be
        /// modified through any of the fields or callers that receive it.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        private const string     dbTable              = "sequence";
        /// <summary>
        /// Exclusion list remembered by the active-read entry points so that later row events
        /// convert rows with the same columns as the original read.
        /// </summary>
        private IList<string>    _excludedFieldnames  = emptyList; 
        /// <summary>
        /// Holds the live table only after an active read succeeds, so that Dispose can unhook the
        /// row handlers and dispose it; it stays null for plain reads.
        /// </summary>
        private DataTable        _table               = null;
        /// <summary>
        /// Chooses between a static and an active table in the read methods; once set to true it is
        /// never reset, which limits the accessor to one active query.
        /// </summary>
        private bool             _registerEvents      = false;

        /// <summary>
        /// Selects every row matching the key and converts each one; rows that fail conversion are
        /// still returned, marked invalid, so the list always has as many entries as the table has
        /// rows.
        /// </summary>
        public IList<DaoGcSequence> QueryList(DaoGcSequencePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace ft = OBJECT.CS3Trace(this);
            ft.Debug(delegate(object msg) { return logInfoBeg2; });

            IList<DaoGcSequence> list = new List<DaoGcSequence>();
            int recordIndex = 0;

            // Assigned before execution so the catch block can report the statement that failed;
            // it remains empty if building the select throws.
            string sql = string.Empty; // used also in Exception Text: keep it in a broader scope
            try
            {
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
                // The key becomes the WHERE clause, so a partly filled key returns several rows,
                // for example all sequences of one application.
                select.AddKeyBase(identifier);  // This includes WhereClause

                // Handling Excluded Fieldnames 
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                        // With a non-empty exclusion list each remaining column is added to the
                        // select explicitly; excluding "name" selects the other six. A null or
                        // empty list adds no fields and leaves the column choice to the builder.
                        if (!excludedFieldnames.Contains("application_id")) { select.AddSelectField("application_id"); }
        if (!excludedFieldnames.Contains("id")) { select.AddSelectField("id"); }
        if (!excludedFieldnames.Contains("name")) { select.AddSelectField("name"); }
        if (!excludedFieldnames.Contains("type")) { select.AddSelectField("type"); }
        if (!excludedFieldnames.Contains("stopatend")) { select.AddSelectField("stopatend"); }
        if (!excludedFieldnames.Contains("seqpgm")) { select.AddSelectField("seqpgm"); }
        if (!excludedFieldnames.Contains("seqpgmtype")) { select.AddSelectField("seqpgmtype"); }
                        
                }
                
                sql = select.ToString();
                ft.Debug(delegate(object msg) { return string.Format(logInfoSql, sql); });

                DataTable table = null;

                // An active table is needed only when change events will be registered below;
                // otherwise a static snapshot is enough.
                if (_registerEvents == false) {
                     table = connection.CreateStaticTable(select);
                } else {
                     table = connection.CreateActiveTable(select);
                }

                ft.Info(delegate(object msg) { return string.Format(logInfoCnt, table.Rows.Count.ToString()); });
                
                // Counts rows whose conversion threw, not valid rows; any count above zero is
                // logged once as an error after the loop.
                int recordIsValidCounter = 0;
                recordIndex = 0;
                while (recordIndex < table.Rows.Count) 
                {
                    DataRow row = table.Rows[recordIndex];
                    DaoGcSequence element = new DaoGcSequence();
                    try
                    {
                        // On success the converted object replaces the placeholder created above;
                        // on failure the placeholder, with its default values, is the object that
                        // is flagged and added.
                        element = this.ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (Exception ex)
                    {
                        element.RecordIsValid = false;
                        // The message carries the row index and the SQL text, so a failure on the
                        // third row reports index 2.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, recordIndex.ToString(), sql);
                        list.Add(element);
                        recordIsValidCounter++;
                        ft.Warn(delegate(object msg) { return element.RecordIsInvalidInfo; });
                    }
                    recordIndex++;
                }
                if (recordIsValidCounter > 0) {
                    ft.Error(delegate(object msg) { return string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql); });
                }

                // Handlers are attached only after the whole table has been converted, so the rows
                // loaded by this read raise no DaoUpdateEvent.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }

            }
            catch (Exception e)
            {
                // Any failure outside the per-row catch, such as a failed query, is logged twice
                // and rethrown wrapped; recordIndex then shows how far the loop got, or 0 if it
                // never started.
                string error = string.Format(errCommonErrorLoop2, e.Message, recordIndex.ToString(), sql);
                ft.Error(delegate(object msgRetrieveError) { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            ft.Debug(delegate(object msg) { return logInfoEnd2; });
            return list;
        }

        /// <summary>
        /// Same query path as QueryList, but the key must match exactly one row, and that row is
        /// converted without the per-row recovery that QueryList uses.
        /// </summary>
        public DaoGcSequence ReadObject(DaoGcSequencePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace ft = OBJECT.CS3Trace(this);
            ft.Debug(delegate(object msg) { return logInfoBeg2; });

            string sql = string.Empty; // use also in Exception Text
            DaoGcSequence returnObject = null;

            try
            {
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
                select.AddKeyBase(identifier);  // This includes WhereClause

                // Handling Excluded Fieldnames 
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                        if (!excludedFieldnames.Contains("application_id")) { select.AddSelectField("application_id"); }
        if (!excludedFieldnames.Contains("id")) { select.AddSelectField("id"); }
        if (!excludedFieldnames.Contains("name")) { select.AddSelectField("name"); }
        if (!excludedFieldnames.Contains("type")) { select.AddSelectField("type"); }
        if (!excludedFieldnames.Contains("stopatend")) { select.AddSelectField("stopatend"); }
        if (!excludedFieldnames.Contains("seqpgm")) { select.AddSelectField("seqpgm"); }
        if (!excludedFieldnames.Contains("seqpgmtype")) { select.AddSelectField("seqpgmtype"); }
                        
                }
                
                
                
                sql = select.ToString();

                DataTable table = null;

                if (_registerEvents == false) {
                     table = connection.CreateStaticTable(select);
                } else {
                     table = connection.CreateActiveTable(select);
                }

                ft.Info(delegate(object msg) { return string.Format(logInfoCnt, table.Rows.Count); });

                // Zero rows and two or more rows are treated alike: a count of 0 or 2 both lead to
                // the non-unique error below.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcSequence retObject = this.ConvertRecordToObject(row, excludedFieldnames);
                    returnObject = retObject;
                    if (_registerEvents){
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        // The table is kept only for a successful single-row active read; a failed
                        // read keeps no table, so Dispose has nothing to release.
                        _table = table;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    ft.Error(delegate(object msgRetrieveError) { return error; });
                    log.LogEvent(LoggingSeverity.Error,error);
                    // This exception is caught by the enclosing catch and wrapped once more, so
                    // the caller receives a DaoGcCommonException whose inner exception holds the
                    // row-count message.
                    throw new DaoGcCommonException(error);
                }

            }
            catch (Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, sql);
                ft.Error(delegate(object msgRetrieveError) { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            ft.Debug(delegate(object msg) { return logInfoEnd2; });
            return returnObject;
        }

        /// <summary>
        /// Fills a new DaoGcSequence column by column, skipping excluded columns so they keep their
        /// default values; any conversion error is wrapped with "n.a." in place of SQL text.
        /// </summary>
        private DaoGcSequence ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace ft = OBJECT.CS3Trace(this);            
            ft.Debug(delegate(object msg) { return logInfoBeg2; });

            // A null list is replaced with the shared empty list so the Contains checks below need
            // no null handling; the caller's argument itself is left unchanged.
            if (excludedFieldnames == null) excludedFieldnames = emptyList; 

            DaoGcSequence returnObject = null;
            try
            {
                returnObject = new DaoGcSequence();
        // Only the two key columns pass 0 as an extra argument to GetInt32FromDbField; the other
        // integer columns use the two-argument overload.
        if (!excludedFieldnames.Contains("application_id")) {
            returnObject.Application_id = this.GetInt32FromDbField("application_id", row, 0); 
        }
        if (!excludedFieldnames.Contains("id")) {
            returnObject.Id = this.GetInt32FromDbField("id", row, 0); 
        }
        if (!excludedFieldnames.Contains("name")) {
            returnObject.Name = this.GetStringFromDbField("name", row); 
        }
        if (!excludedFieldnames.Contains("type")) {
            returnObject.Type = this.GetInt32FromDbField("type", row); 
        }
        if (!excludedFieldnames.Contains("stopatend")) {
            // The stopatend column is the only one read as a boolean, so a value that cannot be
            // converted to bool fails the whole row here.
            returnObject.Stopatend = this.GetBooleanFromDbField("stopatend", row); 
        }
        if (!excludedFieldnames.Contains("seqpgm")) {
            returnObject.Seqpgm = this.GetInt32FromDbField("seqpgm", row); 
        }
        if (!excludedFieldnames.Contains("seqpgmtype")) {
            returnObject.Seqpgmtype = this.GetInt32FromDbField("seqpgmtype", row); 
        }
            
            }
            catch (Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                ft.Error(delegate(object msg) { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            ft.Debug(delegate(object msg) { return logInfoEnd2; });

            return returnObject;
        }

        /// <summary>
        /// Builds an UPDATE from the fields the object reports as used, so unused fields are left
        /// out of the statement rather than written with default values.
        /// </summary>
        public bool UpdateObject(DaoGcSequence obj)
        {
            CS3Trace ft = OBJECT.CS3Trace(this); // Using Namespace OBJECT to guess the S88 Type
            ft.Debug(delegate(object msg) { return logInfoBeg2; });
            ft.Debug(delegate (object input) { return obj.ToString(); } );

            bool wasUpdated = false;
            string sql = string.Empty; // use also in Exception Text

            try
            {
                SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);

                // The two key columns are marked true and all other columns false; these are the
                // same columns that DeleteObject targets and that mapOriginalPrimaryKeyToDao
                // restores.
                if (obj.IsFieldUsed("application_id")) { update.AddValueField("application_id", obj.Application_id, true); }
        if (obj.IsFieldUsed("id")) { update.AddValueField("id", obj.Id, true); }
        if (obj.IsFieldUsed("name")) { update.AddValueField("name", obj.Name, false); }
        if (obj.IsFieldUsed("type")) { update.AddValueField("type", obj.Type, false); }
        if (obj.IsFieldUsed("stopatend")) { update.AddValueField("stopatend", obj.Stopatend, false); }
        if (obj.IsFieldUsed("seqpgm")) { update.AddValueField("seqpgm", obj.Seqpgm, false); }
        if (obj.IsFieldUsed("seqpgmtype")) { update.AddValueField("seqpgmtype", obj.Seqpgmtype, false); }
                
                sql = update.ToString();
                ft.Debug(delegate(object msg) { return string.Format(logInfoSql, sql); });

                // The number of affected rows is not checked, so an update that matches no row
                // still reaches the true result.
                connection.ExecuteNonQuery(update);
                wasUpdated = true;

            }
            catch (Exception e)
            {
                wasUpdated = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                ft.Error(delegate(object msgRetrieveError) { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
                        
            ft.Debug(delegate(object msg) { return logInfoEnd2; });
            // Every failure path throws, so callers get either true or an exception.
            return wasUpdated;
        }

        /// <summary>
        /// Builds an INSERT from the fields the object reports as used, so a column that was never
        /// set is left for the database to fill.
        /// </summary>
        public bool InsertObject(DaoGcSequence obj)
        {
            CS3Trace ft = OBJECT.CS3Trace(this); // Using Namespace OBJECT to guess the S88 Type
            ft.Debug(delegate(object msg) { return logInfoBeg2; });
            ft.Debug(delegate (object input) { return obj.ToString(); } );

            bool wasInserted = false;
            string sql = string.Empty; // use also in Exception Text

            try
            {
                
                SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);

                // Unlike the update, no field is marked as a key here; every used field is written
                // as a plain value.
                if (obj.IsFieldUsed("application_id")) { insert.AddValueField("application_id", obj.Application_id); }
        if (obj.IsFieldUsed("id")) { insert.AddValueField("id", obj.Id); }
        if (obj.IsFieldUsed("name")) { insert.AddValueField("name", obj.Name); }
        if (obj.IsFieldUsed("type")) { insert.AddValueField("type", obj.Type); }
        if (obj.IsFieldUsed("stopatend")) { insert.AddValueField("stopatend", obj.Stopatend); }
        if (obj.IsFieldUsed("seqpgm")) { insert.AddValueField("seqpgm", obj.Seqpgm); }
        if (obj.IsFieldUsed("seqpgmtype")) { insert.AddValueField("seqpgmtype", obj.Seqpgmtype); }
                
                sql = insert.ToString();
                ft.Debug(delegate(object msg) { return string.Format(logInfoSql, sql); });

                connection.ExecuteNonQuery(insert);
                wasInserted = true;

            }
            catch (Exception e)
            {
                wasInserted = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                ft.Error(delegate(object msgRetrieveError) { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            ft.Debug(delegate(object msg) { return logInfoEnd2; });
            return wasInserted;
        }

        /// <summary>
        /// Deletes by application_id and id only, taking both values from the object whether or not
        /// they were marked as used, so any other filled fields have no effect.
        /// </summary>
        public bool DeleteObject(DaoGcSequence obj)
        {
            CS3Trace ft = OBJECT.CS3Trace(this); // Using Namespace OBJECT to guess the S88 Type
            ft.Debug(delegate(object msg) { return logInfoBeg2; });
            ft.Debug(delegate (object input) { return obj.ToString(); } );

            bool wasDeleted = false;
            string sql = "";

            try
            {
                SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);

        delete.AddValueArgument("application_id", obj.Application_id);
        delete.AddValueArgument("id", obj.Id);
                
                sql = delete.ToString();
                ft.Debug(delegate(object msg) { return string.Format(logInfoSql, sql); });
                connection.ExecuteNonQuery(delete);
                wasDeleted = true;

            }
            catch (Exception e)
            {
                wasDeleted = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                ft.Error(delegate(object msgRetrieveError) { return error; });
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            ft.Debug(delegate(object msg) { return logInfoEnd2; });
            return wasDeleted;
        
        }

        /// <summary>
        /// Creates a new, unsaved DaoGcSequence; nothing is read from or written to the database.
        /// </summary>
        public DaoGcSequence CreateObject()
        {
            return new DaoGcSequence();
        }

        /// <summary>
        /// Marks the accessor active before delegating to ReadObject, which then builds an active
        /// table and registers the row handlers on it.
        /// </summary>
        public DaoGcSequence ReadActiveObject(DaoGcSequencePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // A second active read on the same accessor is refused, because _table and the
            // handlers can track only one result table.
            if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            // Stored before the read so that the row handlers convert later changes with the same
            // exclusions as the initial result.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Same as ReadActiveObject but delegates to QueryList, so the whole result table is
        /// watched for changes.
        /// </summary>
        public IList<DaoGcSequence> QueryActiveList(DaoGcSequencePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Turns change events on the live table into DaoUpdateEvent notifications carrying the row
        /// as freshly converted; rows in any state other than Modified or Added are ignored.
        /// </summary>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcSequence obj = ConvertRecordToObject(row, _excludedFieldnames);
                // The event is raised only when something is subscribed; a conversion error in the
                // line above is thrown from inside the table's event.
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequence>(obj, ActiveDataNotificationType.Modified));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSequence obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequence>(obj, ActiveDataNotificationType.Added));
            }
        }

        /// <summary>
        /// Reports deleted rows with only their key filled, since the other columns of a deleted
        /// row are not converted.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only rows whose state is Deleted are reported; other rows reaching this handler
            // raise no notification.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcSequence obj = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequence>(obj, ActiveDataNotificationType.Deleted));
            }
        }

        /// <summary>
        /// Reads the original version of the key columns, because in ADO.NET the current values of
        /// a deleted row can no longer be read.
        /// </summary>
        private static DaoGcSequence mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcSequence obj = new DaoGcSequence();
            obj.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
            obj.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);
            return obj;
        }

        /// <summary>
        /// Raised only for accessors that performed an active read, with Modified, Added or Deleted
        /// as the notification type.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSequence>> DaoUpdateEvent;

        #endregion

        /// <summary>
        /// Convenience method
        /// </summary>
        public IList<DaoGcSequence> QueryActiveList(DaoGcSequencePrimaryKey identifier)
        {
            // Passes the shared empty list, so every column is read and later row events also
            // convert every column.
            return this.QueryActiveList(identifier, emptyList);
        }
        public DaoGcSequence ReadActiveObject(DaoGcSequencePrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSequence> QueryList(DaoGcSequencePrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }
        public DaoGcSequence ReadObject(DaoGcSequencePrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }



        #region IDisposable Members

        /// <summary>
        /// The removal works because delegates to the same instance method compare equal, even
        /// though new delegate objects are created here; afterwards _table is null, so a second
        /// call does nothing.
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

        #endregion
    }
}
