/*
 * Reads and writes rows of the program_schedule table and maps each row to a DaoGcProgramSchedule
 * entity. Select, update, insert and delete statements are built column by column with SQL builder
 * objects and run on the inherited connection. Every failure is logged and rethrown as
 * DaoGcCommonException. Reads run on static tables, or on an active table once ReadActiveObject or
 * QueryActiveList has set _registerEvents. Row-change and row-delete events from that active table
 * are turned back into entities and forwarded through DaoUpdateEvent. The active table stays in
 * _table until Dispose detaches the handlers and releases it.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Implements both the plain and the active accessor interfaces for one table. An instance
    /// tracks at most one subscribed active table, through _registerEvents and _table.
    /// </summary>
    internal class DaoGcProgramScheduleAccessor : DBAccessBase,
            ITableAccessorEx<DaoGcProgramSchedule, DaoGcProgramSchedulePrimaryKey>,
            IActiveTableAccessor<DaoGcProgramSchedule, DaoGcProgramSchedulePrimaryKey>
    {
        /// <summary>
        /// Event-log sink for LogEvent calls. Inside the methods a local CS3Trace named log shadows
        /// it, so the methods reach this field as this.log.
        /// </summary>
        Logging log = Logging.GetInstance();

        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "program_schedule";
        /// <summary>
        /// Shared by all instances as the list that excludes nothing. The wrapper methods pass it,
        /// and ConvertRecordToObject uses it in place of null, so nothing should add entries to it.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Exclusion list captured by the active-query entry points and reused when rows arrive
        /// through the table events. It can be null if the caller passed null, which
        /// ConvertRecordToObject handles.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Active table whose events are subscribed. It is null until an active read returns rows,
        /// and null again after Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Set by an active-query entry point and never cleared in this class. While it is set,
        /// QueryList and ReadObject build active tables instead of static ones and subscribe to
        /// their events.
        /// </summary>
        private bool _registerEvents;
        #region QUERIES

        /// <summary>
        /// Returns one entity per selected row, in table order. A row that fails conversion still
        /// appears, as a blank entity flagged invalid, so the list length always equals the row
        /// count. Any other failure ends the call with DaoGcCommonException.
        /// </summary>
        public IList<DaoGcProgramSchedule> QueryList(DaoGcProgramSchedulePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => logInfoBeg2);

            IList<DaoGcProgramSchedule> list = new List<DaoGcProgramSchedule>();

            // Declared outside the loop so the outer catch can report which row was being
            // processed. It stays 0 if the failure happens before the loop starts.
            int i = 0;

            // Kept outside the try so the error messages can include the statement. It is still
            // empty if building the select fails.
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                sqlSelect.AddKeyBase(identifier);
                
                // With a non-empty exclusion list, each column not listed is added explicitly as a
                // select field. For example, excluding only nextruntime selects the other nine
                // columns. With a null or empty list no field is added here.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("appcontext"))
                    {
                        sqlSelect.AddSelectField("appcontext");
                    }
                    
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sqlSelect.AddSelectField("id");
                    }
                    
                    if (!excludedFieldnames.Contains("programref"))
                    {
                        sqlSelect.AddSelectField("programref");
                    }
                    
                    if (!excludedFieldnames.Contains("sched_num"))
                    {
                        sqlSelect.AddSelectField("sched_num");
                    }
                    
                    if (!excludedFieldnames.Contains("schedule_time"))
                    {
                        sqlSelect.AddSelectField("schedule_time");
                    }
                    
                    if (!excludedFieldnames.Contains("schedule_day"))
                    {
                        sqlSelect.AddSelectField("schedule_day");
                    }
                    
                    if (!excludedFieldnames.Contains("freq_amt"))
                    {
                        sqlSelect.AddSelectField("freq_amt");
                    }
                    
                    if (!excludedFieldnames.Contains("freq_unit"))
                    {
                        sqlSelect.AddSelectField("freq_unit");
                    }
                    
                    if (!excludedFieldnames.Contains("nextruntime"))
                    {
                        sqlSelect.AddSelectField("nextruntime");
                    }
                    
                    if (!excludedFieldnames.Contains("timerref"))
                    {
                        sqlSelect.AddSelectField("timerref");
                    }
                    
                }
                sql = sqlSelect.ToString();
                log.Debug(msg => String.Format(logInfoSql, sql));

                DataTable table = null;
// The choice between a static and an active table depends only on _registerEvents, which the
// active entry points set before they call in.
if (!_registerEvents) {
                table = connection.CreateStaticTable(sqlSelect);
}
 else {
                table = connection.CreateActiveTable(sqlSelect);				
}
        
                log.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));

                int recordIsValidCounter = 0;

                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Placeholder created before conversion. If conversion throws, this blank
                    // instance, not a partly filled one, is flagged invalid and added.
                    DaoGcProgramSchedule dbObject = new DaoGcProgramSchedule();
                    try
                    {
                        // ConvertRecordToObject wraps its own errors in DaoGcCommonException.
                        // Catching them here keeps one bad row from aborting the whole list.
                        dbObject = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(dbObject);
                    }
                    catch(Exception ex)
                    {
                        dbObject.RecordIsValid = false;
                        dbObject.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message , i.ToString(), sql);
                        
                        list.Add(dbObject);

                        // Despite its name, this counts the rows that failed conversion. For 5
                        // rows where row 2 fails, the list still holds 5 entries and the counter
                        // ends at 1.
                        recordIsValidCounter++;
                        
                        log.Warn(msg => dbObject.RecordIsInvalidInfo);
                    }
                }
                if (recordIsValidCounter > 0)
                {
                    // One summary error is logged after the loop, on top of the warning logged for
                    // each failed row.
                    log.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid",recordIsValidCounter.ToString()), sql));
                }
// Handlers are attached only after all rows are converted. The table is kept in _table so Dispose
// can detach them later.
if (_registerEvents) {	
				table.RowChanged += table_RowChanged;
				table.RowDeleted += table_RowDeleted;
				_table = table;
}
            }
            catch (Exception e)
            {
                // Covers failures in building, executing or reading the result. The message
                // carries the current row index and the statement text.
                string error = string.Format(errCommonErrorLoop2,e.Message,i.ToString(),sql);
                log.Error(msg => error);
                this.log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error,e);
            }

            log.Debug(msg => logInfoEnd2);

            return list;
        }

        /// <summary>
        /// Reads the single row that matches the key. The caller gets exactly one entity or a
        /// DaoGcCommonException, because zero matches or several matches count as an error.
        /// </summary>
        public DaoGcProgramSchedule ReadObject(DaoGcProgramSchedulePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => logInfoBeg2);

            string sql = string.Empty;

            DaoGcProgramSchedule dbObject = null;

            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                
                sqlSelect.AddKeyBase(identifier);

                // Same column selection as in QueryList: columns are added explicitly only when
                // the exclusion list is non-empty.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("appcontext"))
                    {
                        sqlSelect.AddSelectField("appcontext");
                    }
                    
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sqlSelect.AddSelectField("id");
                    }
                    
                    if (!excludedFieldnames.Contains("programref"))
                    {
                        sqlSelect.AddSelectField("programref");
                    }
                    
                    if (!excludedFieldnames.Contains("sched_num"))
                    {
                        sqlSelect.AddSelectField("sched_num");
                    }
                    
                    if (!excludedFieldnames.Contains("schedule_time"))
                    {
                        sqlSelect.AddSelectField("schedule_time");
                    }
                    
                    if (!excludedFieldnames.Contains("schedule_day"))
                    {
                        sqlSelect.AddSelectField("schedule_day");
                    }
                    
                    if (!excludedFieldnames.Contains("freq_amt"))
                    {
                        sqlSelect.AddSelectField("freq_amt");
                    }
                    
                    if (!excludedFieldnames.Contains("freq_unit"))
                    {
                        sqlSelect.AddSelectField("freq_unit");
                    }
                    
                    if (!excludedFieldnames.Contains("nextruntime"))
                    {
                        sqlSelect.AddSelectField("nextruntime");
                    }
                    
                    if (!excludedFieldnames.Contains("timerref"))
                    {
                        sqlSelect.AddSelectField("timerref");
                    }
                    
                }
                sql = sqlSelect.ToString();
                DataTable table = null;
if (!_registerEvents) {
                table = connection.CreateStaticTable(sqlSelect);
}
 else {
                table = connection.CreateActiveTable(sqlSelect);				
}
        
                log.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Exactly one row is required. Handlers are subscribed only in that case, so a
                // failed active read leaves _table null while _registerEvents stays set.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    dbObject = ConvertRecordToObject(row, excludedFieldnames);
                    if (_registerEvents) {				
					table.RowChanged += table_RowChanged;
					table.RowDeleted += table_RowDeleted;
					_table = table;
				}
                }
                else
                {
                    // Thrown inside the try, so the outer catch catches it, logs a second error
                    // and wraps it again. Callers see an outer DaoGcCommonException whose inner
                    // exception holds the row count.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                {
                    // The message combines the failure text with the statement. The statement is
                    // empty if the failure came before the select was built.
                    string error = string.Format(errCommonError2, e.Message,sql);
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error,e);
                }
            }

            log.Debug(msg => logInfoEnd2);

            return dbObject;
        }
        #endregion
        #region CONVERT


        /// <summary>
        /// Builds an entity from one row, reading each column that is not excluded through the base
        /// class's typed getters. Used both by the read methods and by table_RowChanged for rows
        /// that arrive later.
        /// </summary>
        private DaoGcProgramSchedule ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => logInfoBeg2);

            // A null list is replaced with the shared empty list so the Contains checks below can
            // run, and every column is then read.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcProgramSchedule dbObject = null;
            try
            {
                dbObject = new DaoGcProgramSchedule();
                
                if (!excludedFieldnames.Contains("appcontext"))
                {
                    // The four key columns and schedule_time pass an explicit fallback to the
                    // getter (0, or null for schedule_time). The other five columns use the
                    // overload without a fallback.
                    dbObject.Appcontext = base.GetInt32FromDbField("appcontext", row, 0);
                }
                
                if (!excludedFieldnames.Contains("id"))
                {
                    dbObject.Id = base.GetInt32FromDbField("id", row, 0);
                }
                
                if (!excludedFieldnames.Contains("programref"))
                {
                    dbObject.Programref = base.GetInt32FromDbField("programref", row, 0);
                }
                
                if (!excludedFieldnames.Contains("sched_num"))
                {
                    dbObject.Sched_num = base.GetInt32FromDbField("sched_num", row, 0);
                }
                
                if (!excludedFieldnames.Contains("schedule_time"))
                {
                    dbObject.Schedule_time = base.GetStringFromDbField("schedule_time", row, null);
                }
                
                if (!excludedFieldnames.Contains("schedule_day"))
                {
                    dbObject.Schedule_day = base.GetInt32FromDbField("schedule_day", row);
                }
                
                if (!excludedFieldnames.Contains("freq_amt"))
                {
                    dbObject.Freq_amt = base.GetInt32FromDbField("freq_amt", row);
                }
                
                if (!excludedFieldnames.Contains("freq_unit"))
                {
                    dbObject.Freq_unit = base.GetInt32FromDbField("freq_unit", row);
                }
                
                if (!excludedFieldnames.Contains("nextruntime"))
                {
                    dbObject.Nextruntime = base.GetDateTimeFromDbField("nextruntime", row);
                }
                
                if (!excludedFieldnames.Contains("timerref"))
                {
                    dbObject.Timerref = base.GetInt32FromDbField("timerref", row);
                }
                
            }
            catch (Exception e)
            {
                {
                    // There is no statement here, so a fixed placeholder text fills the SQL slot
                    // of the message. Callers such as QueryList catch this exception and may wrap
                    // it again.
                    string error = string.Format(errCommonError2, e.Message,"n.a.");
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error, e);
                }
            }

            log.Debug(msg => logInfoEnd2);
            return dbObject;
        }
        #endregion
        #region UPDATE


        /// <summary>
        /// Writes only the fields the entity reports as used through IsFieldUsed, so unset
        /// properties leave their columns untouched. Returns true after the statement runs; a
        /// failure surfaces as DaoGcCommonException rather than as a false return.
        /// </summary>
        public bool UpdateObject(DaoGcProgramSchedule obj)
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => logInfoBeg2);
            log.Debug(input => obj.ToString());

            bool ret = false;

            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);
                if (obj.IsFieldUsed("appcontext"))
                {
                    // The third argument is true for exactly the four columns that DeleteObject
                    // matches on and mapOriginalPrimaryKeyToDao restores. It is false for the
                    // other six columns.
                    sqlUpdate.AddValueField("appcontext", obj.Appcontext,true);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sqlUpdate.AddValueField("id", obj.Id,true);
                }
                if (obj.IsFieldUsed("programref"))
                {
                    sqlUpdate.AddValueField("programref", obj.Programref,true);
                }
                if (obj.IsFieldUsed("sched_num"))
                {
                    sqlUpdate.AddValueField("sched_num", obj.Sched_num,true);
                }
                if (obj.IsFieldUsed("schedule_time"))
                {
                    sqlUpdate.AddValueField("schedule_time", obj.Schedule_time,false);
                }
                if (obj.IsFieldUsed("schedule_day"))
                {
                    sqlUpdate.AddValueField("schedule_day", obj.Schedule_day,false);
                }
                if (obj.IsFieldUsed("freq_amt"))
                {
                    sqlUpdate.AddValueField("freq_amt", obj.Freq_amt,false);
                }
                if (obj.IsFieldUsed("freq_unit"))
                {
                    sqlUpdate.AddValueField("freq_unit", obj.Freq_unit,false);
                }
                if (obj.IsFieldUsed("nextruntime"))
                {
                    sqlUpdate.AddValueField("nextruntime", obj.Nextruntime,false);
                }
                if (obj.IsFieldUsed("timerref"))
                {
                    sqlUpdate.AddValueField("timerref", obj.Timerref,false);
                }

                sql = sqlUpdate.ToString();
                log.Debug(msg => String.Format(logInfoSql, sql));

                // The statement runs directly on the connection; no rows are read back and the
                // affected-row count is not checked.
                connection.ExecuteNonQuery(sqlUpdate);
                ret = true;

            }
            catch (Exception e)
            {
                ret = false;
                {
                    string error = string.Format(errCommonError2, e.Message, sql);
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error, e);
                }
            }

            log.Debug(msg => logInfoEnd2);
            return ret;
        }
        #endregion
        #region INSERT

        /// <summary>
        /// Inserts a row that holds only the fields marked as used. Unlike the update builder, the
        /// insert builder gets no per-column flag. Success returns true and failures are rethrown
        /// wrapped.
        /// </summary>
        public bool InsertObject(DaoGcProgramSchedule obj)
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => logInfoBeg2);
            log.Debug(input => obj.ToString());

            bool ret = false;

            string sql = string.Empty;
            try
            {
                SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("appcontext"))
                {
                    sqlInsert.AddValueField("appcontext", obj.Appcontext);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sqlInsert.AddValueField("id", obj.Id);
                }
                if (obj.IsFieldUsed("programref"))
                {
                    sqlInsert.AddValueField("programref", obj.Programref);
                }
                if (obj.IsFieldUsed("sched_num"))
                {
                    sqlInsert.AddValueField("sched_num", obj.Sched_num);
                }
                if (obj.IsFieldUsed("schedule_time"))
                {
                    sqlInsert.AddValueField("schedule_time", obj.Schedule_time);
                }
                if (obj.IsFieldUsed("schedule_day"))
                {
                    sqlInsert.AddValueField("schedule_day", obj.Schedule_day);
                }
                if (obj.IsFieldUsed("freq_amt"))
                {
                    sqlInsert.AddValueField("freq_amt", obj.Freq_amt);
                }
                if (obj.IsFieldUsed("freq_unit"))
                {
                    sqlInsert.AddValueField("freq_unit", obj.Freq_unit);
                }
                if (obj.IsFieldUsed("nextruntime"))
                {
                    sqlInsert.AddValueField("nextruntime", obj.Nextruntime);
                }
                if (obj.IsFieldUsed("timerref"))
                {
                    sqlInsert.AddValueField("timerref", obj.Timerref);
                }

                sql = sqlInsert.ToString();
                log.Debug(msg => String.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlInsert);
                ret = true;

            }
            catch (Exception e)
            {
                ret = false;
                {
                    string error = string.Format(errCommonError2, e.Message,sql);
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error,e);
                }
            }

            log.Debug(msg => logInfoEnd2);
            return ret;
        }
        #endregion
        #region DELETE


        /// <summary>
        /// Deletes by matching four columns: appcontext, id, programref and sched_num. Their values
        /// are read straight from the entity, without an IsFieldUsed check, so those properties
        /// must hold the target row's values. The other fields are ignored.
        /// </summary>
        public bool DeleteObject(DaoGcProgramSchedule obj)
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => logInfoBeg2);
            log.Debug(input => obj.ToString());

            bool ret = false;

            string sql = "";
            try
            {
                SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable);
                sqlDelete.AddValueArgument("appcontext", obj.Appcontext);
                sqlDelete.AddValueArgument("id", obj.Id);
                sqlDelete.AddValueArgument("programref", obj.Programref);
                sqlDelete.AddValueArgument("sched_num", obj.Sched_num);

                sql = sqlDelete.ToString();
                log.Debug(msg => String.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlDelete);
                ret = true;

            }
            catch (Exception e)
            {
                ret = false;
                {
                    string error = string.Format(errCommonError2, e.Message, sql);
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error);

                    throw new DaoGcCommonException(error,e);
                }
            }

            log.Debug(msg => logInfoEnd2);
            return ret;
        }
        #endregion

        /// <summary>
        /// Returns a new entity instance without touching the database.
        /// </summary>
        public DaoGcProgramSchedule CreateObject()
        {
            return new DaoGcProgramSchedule();
        }

        /// <summary>
        /// Switches this accessor into active mode, then runs ReadObject, which opens an active
        /// table and subscribes to it. A second active call on the same instance throws, even after
        /// Dispose, because the flag is never reset.
        /// </summary>
        public DaoGcProgramSchedule ReadActiveObject(DaoGcProgramSchedulePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored so that the row events later convert rows with the same exclusions as the
            // first read.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }			

        /// <summary>
        /// List version of ReadActiveObject. It has the same one-time guard and hands off to
        /// QueryList, which subscribes to the active table once all rows are converted.
        /// </summary>
        public IList<DaoGcProgramSchedule> QueryActiveList(DaoGcProgramSchedulePrimaryKey identifier, IList<string> excludedFieldnames)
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
		/// Handles changes on the active table. A row in state Modified is raised as Update, a row
		/// in state Added as Insert, and rows in any other state are ignored. Each row is converted
		/// with the exclusions stored when the active query started; with no subscribers, nothing
		/// is raised.
		/// </summary>
		void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Modified)
			{
				DaoGcProgramSchedule dbObject = this.ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcProgramSchedule>(dbObject, ActiveDataNotificationType.Update));
				}
			}
			else if (row != null && row.RowState == DataRowState.Added)
			{
				DaoGcProgramSchedule dbObject = this.ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcProgramSchedule>(dbObject, ActiveDataNotificationType.Insert));
				}
			}
		}
		
		/// <summary>
		/// Raises a Delete notification for a deleted row. ADO.NET does not allow reading the
		/// current values of a deleted DataRow, so the entity is rebuilt from the row's original
		/// values.
		/// </summary>
		void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (row != null && row.RowState == DataRowState.Deleted)
			{
				DaoGcProgramSchedule dbObject = mapOriginalPrimaryKeyToDao(row);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcProgramSchedule>(dbObject, ActiveDataNotificationType.Delete));
				}
			}
		}

		/// <summary>
		/// Fills only the four key columns, taken from the original row version. Every other field
		/// of the returned entity keeps its default.
		/// </summary>
		private static DaoGcProgramSchedule mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcProgramSchedule rDao = new DaoGcProgramSchedule();
			rDao.Appcontext = DataConversionHelper.GetInt32FromOriginalDbField("appcontext", row);
			rDao.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);
			rDao.Programref = DataConversionHelper.GetInt32FromOriginalDbField("programref", row);
			rDao.Sched_num = DataConversionHelper.GetInt32FromOriginalDbField("sched_num", row);
			return rDao;
		}
		
        /// <summary>
        /// Carries Insert, Update and Delete notifications from the active table, with this
        /// accessor as the sender.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcProgramSchedule>> DaoUpdateEvent;

        #region WRAPPER METHODS
        /// <summary>
        /// The wrapper overloads pass the shared empty list, so no column is excluded: no explicit
        /// select fields are added and every column is converted.
        /// </summary>
        public IList<DaoGcProgramSchedule> QueryActiveList( DaoGcProgramSchedulePrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }
        public DaoGcProgramSchedule ReadActiveObject( DaoGcProgramSchedulePrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }        public IList<DaoGcProgramSchedule> QueryList( DaoGcProgramSchedulePrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }
        public DaoGcProgramSchedule ReadObject( DaoGcProgramSchedulePrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Detaches both handlers before disposing the active table, so no further notifications
        /// are raised. A static-mode accessor has no _table, so nothing happens. _registerEvents
        /// stays set.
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

        #endregion
    }
}
