using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor providing the functionality to load train entities from the database
    /// 
    /// </summary>
	internal class DaoGcTrainAccessor : DBAccessBase, ITableAccessorEx<DaoGcTrain, DaoGcTrainPrimaryKey>
    {
        /// <summary>The used database table name</summary>
        private const string dbTable = "train";
        /// <summary>Reference to active data table, only stored when events are registered</summary>
		private DataTable _table;
        /// <summary>Variable used to track if events are registered</summary>
        private bool _registerEvents;
        /// <summary>An empty list</summary>
        private static List<string> emptyList = new List<string>();
        
        /// <summary>Reference to the logging functionality</summary>
        private Logging log = Logging.GetInstance();
        
        /// <summary>
        /// The list of excluded field names to be considered when active events are processed
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        #region query methods

        /// <summary>
        /// Queries a list of DaoGcTrain entities, filtered by a given DaoGcTrainPrimaryKey (optional).
        /// </summary>
        /// <param name="identifier">The identifier object of type DaoGcTrainPrimaryKey.</param>
        /// <param name="excludedFieldnames">The list of field names, which shall be excluded when the query is executed. This can improve performance,
        /// but is only useful when you are sure, you do not need these attributes later.</param>
        /// <returns>A list of DaoGcTrain entities filled with the result of the query according to exclusion rule. dbNull values are treatet as emtpy. </returns>
        public IList<DaoGcTrain> QueryList(DaoGcTrainPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            IList<DaoGcTrain> eList = new List<DaoGcTrain>();
            int nCntErr = 0;
            int i = 0;

            string sql = string.Empty;

            try
            {
                /// creates a new instance of the SqlSelectBuilder class
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                /// Add the key to narrow down search if a identifier is given.
                sb.AddKeyBase(identifier);
                /// if the excludedFieldnames parameter contains field names, only don't add fields to select builder.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // A non-empty exclusion list switches the builder to an explicit column list;
                    // an empty or null list leaves it selecting every column, so only a list that
                    // names at least one field narrows the query.
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sb.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("train_id"))
                    {
                        sb.AddSelectField("train_id");
                    }
                    if (!excludedFieldnames.Contains("train_name"))
                    {
                        sb.AddSelectField("train_name");
                    }
                }
                sql = sb.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                
                DataTable table = null;

                if (!_registerEvents)
                {
                    // Without a prior call to QueryActiveList or ReadActiveObject, the table is a
                    // plain snapshot and no change events are wired.
                    table = connection.CreateStaticTable(sb);
                }
                else
                {
                    table = connection.CreateActiveTable(sb);
                }

                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
				
                nCntErr = 0;

                // The loop index stays in the outer scope so the outer catch can report the row
                // position at which a failure escaped the per-row handler.
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow r = table.Rows[i];
                    // The fresh element is created before the conversion so a failing row still
                    // contributes an entry; the caller sees one list entry per row, with
                    // RecordIsValid false on the broken ones.
                    DaoGcTrain element = new DaoGcTrain();
                    try
                    {
                        element = ConvertRecordToObject(r, excludedFieldnames);
                        eList.Add(element);
                    }
                    catch (Exception ex)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2,
                            ex.Message, i.ToString(), sql);
                        eList.Add(element);

                        nCntErr++;
                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                // Row failures are collected rather than thrown, so the query succeeds with
                // partially invalid results; only the count is logged here, with each row's
                // details already traced above.
                if (nCntErr > 0)
                {
                    trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", nCntErr.ToString()), sql));
                }

                // Handlers are attached only after all rows are converted, so loading the table
                // itself does not raise DaoUpdateEvent for the rows just read.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including one wrapped from below, is rethrown as
                // DaoGcCommonException, so callers never see the raw ADO.NET exception type.
                string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);

                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return eList;
        }

        /// <summary>
        /// Queries a list of DaoGcTrain entities, filtered by a given DaoGcTrainPrimaryKey (optional).
        /// This method is just an overload.
        /// </summary>
        /// <param name="identifier">The identifier object of type DaoGcTrainPrimaryKey.</param>
        /// <returns>A list of DaoGcTrain entities filled with the result of the query. dbNull values are treatet as emtpy. </returns>
        public IList<DaoGcTrain> QueryList(DaoGcTrainPrimaryKey identifier)
        {
            // The shared empty list means no exclusion and selects all columns.
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Queries an DaoGcTrain object, filtered by a given DaoGcTrainPrimaryKey.
        /// This method is just an overload.
        /// </summary>
        /// <param name="identifier">The identifier object of type DaoGcTrainPrimaryKey.</param>
        /// <returns>An DaoGcTrain object of the subject.</returns>
        public DaoGcTrain ReadObject(DaoGcTrainPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Queries an DaoGcTrain object, filtered by a given DaoGcTrainPrimaryKey.
        /// </summary>
        /// <param name="identifier">The identifier object of type DaoGcTrainPrimaryKey.</param>
        /// <param name="excludedFieldnames">The list of field names, which shall be excluded when the query is executed. This can improve performance,
        /// but is only useful when you are sure, you do not need these attributes later.</param>
        /// <returns>An DaoGcTrain object of the subject.</returns>
        public DaoGcTrain ReadObject(DaoGcTrainPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            string sql = string.Empty;
            DaoGcTrain element = null;

            try
            {
                /// creates a new instance of the SqlSelectBuilder class
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                /// Add the key to narrow down search if a identifier is given.
                sb.AddKeyBase(identifier);
                /// if the excludedFieldnames parameter contains field names, only don't add fields to select builder.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Same column selection rule as in QueryList; both places must change together
                    // when a column is added.
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sb.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("train_id"))
                    {
                        sb.AddSelectField("train_id");
                    }
                    if (!excludedFieldnames.Contains("train_name"))
                    {
                        sb.AddSelectField("train_name");
                    }
                }
                sql = sb.ToString();

                DataTable table = null;

                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sb);
                }
                else
                {
                    table = connection.CreateActiveTable(sb);
                }

                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row is required: zero rows or several rows both count as an error,
                // so an identifier that does not cover the full key will fail here.
                if (table.Rows.Count == 1)
                {
                    DataRow r = table.Rows[0];
                    element = ConvertRecordToObject(r,excludedFieldnames);

                    // register events
                    if (_registerEvents)
                    {
                        // Events are wired only when one row was found; on the error path the
                        // active table is never stored, though _registerEvents stays set.
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    // This exception is caught by the handler below and wrapped a second time, so
                    // the caller receives a DaoGcCommonException whose inner exception holds the
                    // row count message.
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
            return element;
        }
        #endregion

        #region converter
        /// <summary>
        /// Converts a database record to an DaoGcTrain entity
        /// </summary>
        /// <param name="row">Database record as DataRow</param>
        /// <param name="excludedFieldnames">The list of field names, which shall be excluded when the query is executed. This can improve performance,
        /// but is only useful when you are sure, you do not need these attributes later</param>
        /// <returns>A filled DaoGcTrain object</returns>
        private DaoGcTrain ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            if (excludedFieldnames==null)
	            {
            // A null list is treated like an empty one, so all three fields are read.
            excludedFieldnames = emptyList;
	            }
            DaoGcTrain DaoGcTrain = null;
            
            try
            {
                DaoGcTrain = new DaoGcTrain();
                // Excluded fields are not assigned at all, so their setters never run and they are
                // not marked as used; a later update or insert from this object skips them.
                if (!excludedFieldnames.Contains("application_id"))
                {
                    // A DBNull application_id or train_id becomes 0, and a DBNull train_name
                    // becomes null; callers cannot tell a stored 0 from a missing value.
                    DaoGcTrain.Application_id = GetInt32FromDbField("application_id", row, 0);
                }
                if (!excludedFieldnames.Contains("train_id"))
                {
                    DaoGcTrain.Train_id = GetInt32FromDbField("train_id", row, 0);
                }
                if (!excludedFieldnames.Contains("train_name"))
                {
                    DaoGcTrain.Train_name = GetStringFromDbField("train_name", row, null);
                }
            }
            catch (Exception ex)
            {
                string error = string.Format(errCommonError2, ex.Message,
                        "n.a.");
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error,ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return DaoGcTrain;
        }
        #endregion

        #region Modifying database

        /// <summary>
        /// Updates a given DaoGcTrain entity to the database.
        /// </summary>
        /// <param name="obj">DaoGcTrain object to be updated.</param>
        /// <returns>True: update succeeded, False: update failed</returns>
        public bool UpdateObject(DaoGcTrain obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool ret = false;

            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder sb = new SqlUpdateBuilder(dbTable);
				// Only fields whose setters ran are written, so an object loaded with exclusions
				// updates only the columns it actually read.
				if (obj.IsFieldUsed("application_id")) 
	            {
                // The third argument marks application_id and train_id as key fields, which
                // presumably form the WHERE condition; changing the key values therefore targets a
                // different row rather than renaming it.
                sb.AddValueField("application_id", obj.Application_id, true);
	            }
				if (obj.IsFieldUsed("train_id")) 
	            {
                sb.AddValueField("train_id", obj.Train_id, true);
	            }
				if (obj.IsFieldUsed("train_name")) 
	            {
                sb.AddValueField("train_name", obj.Train_name, false);
	            }

                sql = sb.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sb);
                // The method either returns true or throws; false is never returned to the caller.
                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return ret;
        }

        /// <summary>
        /// Insert a given DaoGcTrain entity to the database.
        /// </summary>
        /// <param name="obj">DaoGcTrain object to be inserted.</param>
        /// <returns>True: insert succeeded, False: insert failed</returns>
        public bool InsertObject(DaoGcTrain obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool ret = false;

            string sql = string.Empty;
            try
            {
                SqlInsertBuilder sb = new SqlInsertBuilder(dbTable);
				// Fields never set are left out of the INSERT, so the database default or NULL
				// applies to them.
				if (obj.IsFieldUsed("application_id")) 
	            {
                sb.AddValueField("application_id", obj.Application_id);
	            }
				if (obj.IsFieldUsed("train_id")) 
	            {
                sb.AddValueField("train_id", obj.Train_id);
	            }
				if (obj.IsFieldUsed("train_name")) 
	            {
                sb.AddValueField("train_name", obj.Train_name);
	            }

                sql = sb.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sb);
                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return ret;
        }

        /// <summary>
        /// Deletes a given DaoGcTrain entity from the database.
        /// </summary>
        /// <param name="obj">DaoGcTrain object to be deleted.</param>
        /// <returns>True: delete succeeded, False: delete failed</returns>
        public bool DeleteObject(DaoGcTrain obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool ret = false;

            string sql = "";
            try
            {
                SqlDeleteBuilder sb = new SqlDeleteBuilder(dbTable);
                // Deletion matches on both key fields regardless of which fields are marked as
                // used, so an unset key deletes where the key is 0.
                sb.AddValueArgument("application_id", obj.Application_id);
                sb.AddValueArgument("train_id", obj.Train_id);

                sql = sb.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sb);
                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            trace.Debug(msg => logInfoEnd2);
            return ret;
        }
        #endregion

        #region Emtpy interface methods
        /// <summary>
        /// Creates a new, empty DaoGcTrain object.
        /// </summary>
        /// <returns></returns>
        public DaoGcTrain CreateObject()
        {
            return new DaoGcTrain();
        }
        #endregion
        
        #region ActiveDataHandling
        
        /// <summary>
        /// Registers for active events and reads one object. 
        /// Only one Active object at a time can be active per accessor instance.
        /// </summary>
        /// <param name="identifier">The identifier object of type DaoGcTrainPrimaryKey.</param>
        /// <param name="excludedFieldnames">The list of field names, which shall be excluded when the query is executed. This can improve performance,
        /// but is only useful when you are sure, you do not need these attributes later.</param>
        /// <returns>An DaoGcTrain object of the subject.</returns>
        public DaoGcTrain ReadActiveObject(DaoGcTrainPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One accessor can hold only one active table; a second active call throws before any
            // query, and the flag is never reset, not even by Dispose.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored so the change handlers convert rows with the same exclusions as the original
            // query.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Registers for active events and reads one object.
        /// Only one Active object at a time can be active per accessor instance.
        /// This method is an overload.
        /// </summary>
        /// <param name="identifier">The identifier object of type DaoGcTrainPrimaryKey.</param>
        /// <returns>An DaoGcTrain object of the subject.</returns>
        public DaoGcTrain ReadActiveObject(DaoGcTrainPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Registers for active events and queries a list of DaoGcTrain entities, filtered by a given DaoGcTrainPrimaryKey (optional).
        /// Only one Active object at a time can be active per accessor instance.
        /// </summary>
        /// <param name="identifier">The identifier object of type DaoGcTrainPrimaryKey.</param>
        /// <param name="excludedFieldnames">The list of field names, which shall be excluded when the query is executed. This can improve performance,
        /// but is only useful when you are sure, you do not need these attributes later.</param>
        /// <returns>A list of DaoGcTrain entities filled with the result of the query according to exclusion rule. dbNull values are treatet as emtpy. </returns>
        public IList<DaoGcTrain> QueryActiveList(DaoGcTrainPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames); 
        }

        /// <summary>
        /// Registers for active events and queries a list of DaoGcTrain entities, filtered by a given DaoGcTrainPrimaryKey (optional).
        /// Only one Active object at a time can be active per accessor instance.
        /// This method is an overload.
        /// </summary>
        /// <param name="identifier">The identifier object of type DaoGcTrainPrimaryKey.</param>
        /// <returns>A list of DaoGcTrain entities filled with the result of the query according to exclusion rule. dbNull values are treatet as emtpy. </returns>
        public IList<DaoGcTrain> QueryActiveList(DaoGcTrainPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }
        
        /// <summary>
        /// Event handler for Row_Changed events on the database table
        /// and raises the Dao change event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only Modified and Added states raise events; other row states such as Detached or
            // Unchanged after AcceptChanges are ignored.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Conversion errors here propagate out of the DataTable event into whatever code
                // changed the row.
                DaoGcTrain DaoGcTrain = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrain>(DaoGcTrain, ActiveDataNotificationType.Update));
                }
            }
            else
            {
                if (row != null && row.RowState == DataRowState.Added)
                {
                    DaoGcTrain DaoGcTrain = ConvertRecordToObject(row, _excludedFieldnames);
                    if (DaoUpdateEvent != null)
                    {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrain>(DaoGcTrain, ActiveDataNotificationType.Insert));
                    }
                }
            }
        }
        
        /// <summary>
        /// Event handler for Row_Deleted events on the database table
        /// and raises the Dao change event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // A deleted row's current values cannot be read, so only the key is rebuilt from
                // the original version; listeners receive an object with just the two key fields
                // set.
                DaoGcTrain DaoGcTrain = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrain>(DaoGcTrain, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Create an empty object and only add the key fields with the orignial values from a datarow (delete )
        /// </summary>
        /// <param name="row">The DataRow instance.</param>
        /// <returns>The DaoGcTrain entity</returns>
        private static DaoGcTrain mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcTrain
            {
						Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row), 
						Train_id = DataConversionHelper.GetInt32FromOriginalDbField("train_id", row), 
            };
        }
        #endregion

		#region interface implementation
        /// <summary> 
        /// Event that is raised when any active data changes in  of type DaoGcTrain. The event happens when 
        /// an update, insert or delete occurs. The according type can be check in the event 
        /// arguments.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcTrain>> DaoUpdateEvent;
		#endregion

        public override void Dispose()
        {
            // _table is set only by a successful active query, so a plain accessor has nothing to
            // release here.
            if (_table != null)
            {
                // Handlers are detached before the table is disposed so that no later row change
                // can reach this accessor.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }
    }
}
