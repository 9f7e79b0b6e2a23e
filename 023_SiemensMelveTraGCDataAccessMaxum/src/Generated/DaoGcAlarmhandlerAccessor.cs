/*
 * Reads and writes rows of the alarmhandler table as DaoGcAlarmhandler objects. It builds SELECT,
 * UPDATE, INSERT and DELETE statements with the SQL builder classes and runs them on the inherited
 * connection. QueryList and ReadObject map each DataRow through ConvertRecordToObject, leaving out
 * any column named in an exclusion list. The Active variants set a flag before delegating to those
 * reads, so the reads create an active table, keep it with its connection, and forward its row
 * change and delete events as DaoUpdateEvent notifications. Dispose removes that subscription and
 * hands the active table back to the connection, and every failure is logged and rethrown as
 * DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;



namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// An accessor holds at most one active table at a time. _table, _con, _registerEvents and
    /// _excludedFieldnames together form that state, which the read methods, the row event handlers
    /// and Dispose all share.
    /// </summary>
    internal class DaoGcAlarmhandlerAccessor : DBAccessBase, ITableAccessorEx<DaoGcAlarmhandler, DaoGcAlarmhandlerPrimaryKey>    
    {
        /// <summary>
        /// This list is shared by all instances and never modified here. It serves as the default
        /// exclusion list, and an empty list means every column is mapped.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        Logging log = Logging.GetInstance();
        private const string dbTable = @"alarmhandler";
        /// <summary>
        /// Holds the exclusion list from the last Active call, so the row event handlers map
        /// changed rows with the same columns that the active query selected.
        /// </summary>
        private IList<String> _excludedFieldnames = DaoGcAlarmhandlerAccessor.emptyList;

        /// <summary>
        /// Set only after an active read succeeds. Dispose treats a non-null value as the sign that
        /// events and the active table must be released.
        /// </summary>
        private DataTable _table = null;
        private RtrdbConnection _con = null;
        /// <summary>
        /// Both read methods use this flag to choose between a static and an active table.
        /// ReadActiveObject and QueryActiveList set it, and Dispose does not clear it.
        /// </summary>
        private bool _registerEvents = false;

		/// <summary>
        /// this method allowes to access a list of DaoGcAlarmhandler
        /// </summary>
        /// <param name="excludedFieldnames"> list of fieldnames to exclude form the queried fields (for field the DaoGcAlarmhandler object won't know nuttin') </param>
        /// <returns>list of DaoGcAlarmhandler</returns>		
		public IList<DaoGcAlarmhandler> QueryList(DaoGcAlarmhandlerPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace mt = this.CS3Trace();
            mt.Debug(msg =>  logInfoBeg2);
            // Stays empty and is returned as such when the query yields no rows.
            IList<DaoGcAlarmhandler> retValue = new List<DaoGcAlarmhandler>();
            int doIdx = 0; // index of row as soon known as we read
            string sql = String.Empty; // will store the sql statement while we build it - needed in case of errors
            
            try 
            {
                
				SqlSelectBuilder sb = new SqlSelectBuilder( dbTable );
				// Restricts the statement by the key object; which key columns it adds is decided
				// by AddKeyBase.
				sb.AddKeyBase( identifier );
				
				// Only a non-empty exclusion list leads to an explicit column list; with null or
				// an empty list no AddSelectField call is made and the column choice is left to
				// the builder. Example: excluding just "text" adds the other eight columns.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sb.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("alarm_code"))
                    {
                        sb.AddSelectField("alarm_code");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sb.AddSelectField("enable");
                    }
                    if (!excludedFieldnames.Contains("programid"))
                    {
                        sb.AddSelectField("programid");
                    }
                    if (!excludedFieldnames.Contains("text"))
                    {
                        sb.AddSelectField("text");
                    }
                    if (!excludedFieldnames.Contains("dosetting"))
                    {
                        sb.AddSelectField("dosetting");
                    }
                    if (!excludedFieldnames.Contains("doapp"))
                    {
                        sb.AddSelectField("doapp");
                    }
                    if (!excludedFieldnames.Contains("doref"))
                    {
                        sb.AddSelectField("doref");
                    }
                    if (!excludedFieldnames.Contains("stream_flag"))
                    {
                        sb.AddSelectField("stream_flag");
                    }
                }
                // Despite its name, this counts rows that failed conversion; a non-zero value
                // triggers the summary error after the loop.
                Int32 recordIsValidCounter;

                sql = sb.ToString();
                mt.Debug(msg =>  String.Format(logInfoSql, sql));

                DataTable table = null;
                // Active tables are requested only on the Active path; the same builder is passed
                // either way.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sb);
                }
                else
                {
                    table = connection.CreateActiveTable(sb);
                }

                mt.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));

                recordIsValidCounter = 0;
                // Example: five rows where row 2 fails conversion still yield five elements. One
                // of them is marked invalid, with row index 2 and the SQL in its info, and the
                // summary error reports '1' records found invalid.
                for (doIdx = 0; doIdx < table.Rows.Count; doIdx++)
                {
                    DataRow record = table.Rows[doIdx];
                    DaoGcAlarmhandler element = new DaoGcAlarmhandler();
                    try
                    {
                        element = this.ConvertRecordToObject(record, excludedFieldnames);
                        retValue.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // The fresh instance created before the try is what gets marked and added
                        // here, because the failed conversion never replaced it; all its fields
                        // stay at their defaults.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, ex.Message, doIdx.ToString(), sql);
                        retValue.Add(element);
                        recordIsValidCounter = recordIsValidCounter + 1;
                        mt.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                if (recordIsValidCounter > 0)
                {
                    mt.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Subscription happens only after all rows are mapped, so the initial load raises
                // no DaoUpdateEvent. The table and connection are kept for Dispose.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception ex)
            {
                // doIdx and sql were declared outside the try so this message can name the row
                // reached and the statement built. Any failure, including one from the builder,
                // becomes a DaoGcCommonException.
                string error = String.Format(errCommonErrorLoop2, ex.Message, doIdx.ToString(), sql);
                mt.Error(msg => error);
                log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            mt.Debug(msg => logInfoEnd2);
            return retValue;
        }
		

        /// <summary>
        /// this method reads the content of the alarmhandler table
        /// </summary>
        /// <returns>dao containing the retrieved data</returns>
        public DaoGcAlarmhandler ReadObject(DaoGcAlarmhandlerPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace mt = this.CS3Trace();
            mt.Debug(msg => logInfoBeg2);
            string sql = String.Empty;
            DaoGcAlarmhandler retValue = null;
            try
            {
                SqlSelectBuilder sb = new SqlSelectBuilder( dbTable );
				sb.AddKeyBase( identifier );
				// Uses the same column selection as QueryList, so both methods fill the same
				// fields for a given exclusion list.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sb.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("alarm_code"))
                    {
                        sb.AddSelectField("alarm_code");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sb.AddSelectField("enable");
                    }
                    if (!excludedFieldnames.Contains("programid"))
                    {
                        sb.AddSelectField("programid");
                    }
                    if (!excludedFieldnames.Contains("text"))
                    {
                        sb.AddSelectField("text");
                    }
                    if (!excludedFieldnames.Contains("dosetting"))
                    {
                        sb.AddSelectField("dosetting");
                    }
                    if (!excludedFieldnames.Contains("doapp"))
                    {
                        sb.AddSelectField("doapp");
                    }
                    if (!excludedFieldnames.Contains("doref"))
                    {
                        sb.AddSelectField("doref");
                    }
                    if (!excludedFieldnames.Contains("stream_flag"))
                    {
                        sb.AddSelectField("stream_flag");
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
                mt.Info(msg => String.Format(logInfoCnt, table.Rows.Count));
                // Exactly one row is required; zero or several rows are an error. For example, two
                // matching rows produce errNoUnicRecord2 with the count 2.
                if (table.Rows.Count == 1)
                {
                    DataRow record = table.Rows[0];
                    retValue = ConvertRecordToObject(record, excludedFieldnames);
                    // Events are wired only after the single row has converted, so a conversion
                    // failure leaves no active table stored.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    mt.Error(msgRetrieveError => error);
                    log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                    // The outer handler below catches this exception, logs it a second time and
                    // wraps it again. Callers therefore receive a DaoGcCommonException whose inner
                    // exception carries this message.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception ex)
            {
                string error = String.Format(errCommonError2, ex.Message, sql);
                mt.Error(msgRetrieveError => error);
                log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            mt.Debug(msg => logInfoEnd2);
            return retValue;
        }
		
		
        /// <summary>
        /// mapping row data to object
        /// </summary>
        /// <param name="row">the row carries the field data</param>
        /// <returns>the read dao object</returns>
        private DaoGcAlarmhandler ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            CS3Trace mt = this.CS3Trace();
            mt.Debug(msg => logInfoBeg2);
            // A null list is swapped for the shared empty list, so the Contains checks below map
            // every column.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = DaoGcAlarmhandlerAccessor.emptyList;
            }
            DaoGcAlarmhandler retValue = null;
            try
            {
                retValue = new DaoGcAlarmhandler();
                                // Each column is read only if it is not excluded, and skipped
                                // properties keep the values a new DaoGcAlarmhandler starts with.
                                // The two key columns pass 0 as an extra argument and text passes
                                // null; the other columns use the helper overloads without one.
                                if (!excludedFieldnames.Contains("application_id"))
                {
                    retValue.Application_id = GetInt32FromDbField("application_id", row, 0);
                }
                if (!excludedFieldnames.Contains("alarm_code"))
                {
                    retValue.Alarm_code = GetInt32FromDbField("alarm_code", row, 0);
                }
                if (!excludedFieldnames.Contains("enable"))
                {
                    retValue.Enable = GetBooleanFromDbField("enable", row);
                }
                if (!excludedFieldnames.Contains("programid"))
                {
                    retValue.Programid = GetInt32FromDbField("programid", row);
                }
                if (!excludedFieldnames.Contains("text"))
                {
                    retValue.Text = GetStringFromDbField("text", row, null);
                }
                if (!excludedFieldnames.Contains("dosetting"))
                {
                    retValue.Dosetting = GetBooleanFromDbField("dosetting", row);
                }
                if (!excludedFieldnames.Contains("doapp"))
                {
                    retValue.Doapp = GetInt32FromDbField("doapp", row);
                }
                if (!excludedFieldnames.Contains("doref"))
                {
                    retValue.Doref = GetInt32FromDbField("doref", row);
                }
                if (!excludedFieldnames.Contains("stream_flag"))
                {
                    retValue.Stream_flag = GetInt32FromDbField("stream_flag", row);
                }
            }
            catch (Exception ex)
            {
                // No SQL is known at this level, so the message carries "n.a.". QueryList catches
                // this exception per row and marks the element invalid rather than aborting.
                string error = String.Format(errCommonError2, ex.Message, "n.a.");
                mt.Error(msg => error);
                log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			
            mt.Debug(msg => logInfoEnd2);
            return retValue;
        }
		
        /// <summary>
        /// this method serves to change the tupel content of the alarmhandler table
        /// </summary>
        /// <returns>true in case of success</returns>
        public bool UpdateObject(DaoGcAlarmhandler obj)
        {
            CS3Trace mt = this.CS3Trace();
            mt.Debug(msg => logInfoBeg2);
            mt.Debug(input => obj.ToString());
            bool retValue = false;
            string sql = String.Empty;
            try
            {
                SqlUpdateBuilder ub = new SqlUpdateBuilder( dbTable );
                // Only fields the object reports as used enter the statement, so a partly filled
                // object updates just those columns. The key columns application_id and alarm_code
                // are the only ones given the extra true argument.
                if (obj.IsFieldUsed("application_id"))
                {
                    ub.AddValueField("application_id", obj.Application_id, true);
                }
                if (obj.IsFieldUsed("alarm_code"))
                {
                    ub.AddValueField("alarm_code", obj.Alarm_code, true);
                }
                if (obj.IsFieldUsed("enable"))
                {
                    ub.AddValueField("enable", obj.Enable);
                }
                if (obj.IsFieldUsed("programid"))
                {
                    ub.AddValueField("programid", obj.Programid);
                }
                if (obj.IsFieldUsed("text"))
                {
                    ub.AddValueField("text", obj.Text);
                }
                if (obj.IsFieldUsed("dosetting"))
                {
                    ub.AddValueField("dosetting", obj.Dosetting);
                }
                if (obj.IsFieldUsed("doapp"))
                {
                    ub.AddValueField("doapp", obj.Doapp);
                }
                if (obj.IsFieldUsed("doref"))
                {
                    ub.AddValueField("doref", obj.Doref);
                }
                if (obj.IsFieldUsed("stream_flag"))
                {
                    ub.AddValueField("stream_flag", obj.Stream_flag);
                }

                sql = ub.ToString();
                mt.Debug(msg => String.Format(logInfoSql, sql));
                // retValue becomes true because no exception was thrown, not from any result of
                // ExecuteNonQuery.
                connection.ExecuteNonQuery(ub);
                retValue = true;
            }
            catch (Exception ex)
            {
                // This path always ends by throwing, so the false value is never returned and
                // callers see failure only as an exception.
                retValue = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                mt.Error(msgRetrieveError => error);
                log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			
            mt.Debug(msg => logInfoEnd2);
            return retValue;
        }
		
        /// <summary>
        /// this method serves to add a single tupel to the alarmhandler table
        /// </summary>
        /// <returns>true in case of success</returns>
        public bool InsertObject(DaoGcAlarmhandler obj)
        {
            CS3Trace mt = this.CS3Trace();
            mt.Debug(msg => logInfoBeg2);
            mt.Debug(input => obj.ToString());
            bool retValue = false;
            string sql = String.Empty;
            try
            {
                SqlInsertBuilder ib = new SqlInsertBuilder( dbTable );
                // Applies the same used-field filter as UpdateObject. An unused column, key
                // columns included, is simply left out of the INSERT.
                if (obj.IsFieldUsed("application_id"))
                {
                    ib.AddValueField("application_id", obj.Application_id);
                }
                if (obj.IsFieldUsed("alarm_code"))
                {
                    ib.AddValueField("alarm_code", obj.Alarm_code);
                }
                if (obj.IsFieldUsed("enable"))
                {
                    ib.AddValueField("enable", obj.Enable);
                }
                if (obj.IsFieldUsed("programid"))
                {
                    ib.AddValueField("programid", obj.Programid);
                }
                if (obj.IsFieldUsed("text"))
                {
                    ib.AddValueField("text", obj.Text);
                }
                if (obj.IsFieldUsed("dosetting"))
                {
                    ib.AddValueField("dosetting", obj.Dosetting);
                }
                if (obj.IsFieldUsed("doapp"))
                {
                    ib.AddValueField("doapp", obj.Doapp);
                }
                if (obj.IsFieldUsed("doref"))
                {
                    ib.AddValueField("doref", obj.Doref);
                }
                if (obj.IsFieldUsed("stream_flag"))
                {
                    ib.AddValueField("stream_flag", obj.Stream_flag);
                }

                sql = ib.ToString();
                mt.Debug(msg => String.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(ib);
                retValue = true;
            }
            catch (Exception ex)
            {
                retValue = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                mt.Error(msgRetrieveError => error);
                log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			
            mt.Debug(msg => logInfoEnd2);
            return retValue;
        }
        /// <summary>
        /// this method serves to remove a single tupel from the alarmhandler table
        /// </summary>
        /// <returns>true in case of success</returns>
        public bool DeleteObject(DaoGcAlarmhandler obj)
        {
            CS3Trace mt = this.CS3Trace();
            mt.Debug(msg => logInfoBeg2);
            mt.Debug(input => obj.ToString());
            bool retValue = false;
            string sql = "";
            try
            {
                // Rows are matched only by application_id and alarm_code, and other properties of
                // obj are ignored. An object holding just the key, such as one from
                // mapOriginalPrimaryKeyToDao, is therefore enough.
                SqlDeleteBuilder db = new SqlDeleteBuilder( dbTable );
                db.AddValueArgument("application_id", obj.Application_id);
                db.AddValueArgument("alarm_code", obj.Alarm_code);

                sql = db.ToString();
                mt.Debug(msg => String.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(db);
                retValue = true;
            }
            catch (Exception ex)
            {
                retValue = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
                mt.Error(msgRetrieveError => error);
                log.LogEvent(Siemens.MelveTra.GC.CommonUtilities.LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            mt.Debug(msg => logInfoEnd2);
            return retValue;
        }

        /// <summary>
        /// Returns an empty object with nothing loaded; nothing is written to the table until
        /// InsertObject is called with it.
        /// </summary>
        public DaoGcAlarmhandler CreateObject()
        {
            return new DaoGcAlarmhandler();
        }

        /// <summary>
        /// Allows one active query per accessor: a second call to ReadActiveObject or
        /// QueryActiveList throws. The flag and exclusion list are stored before delegating because
        /// ReadObject and the row handlers read them.
        /// </summary>
        public DaoGcAlarmhandler ReadActiveObject(DaoGcAlarmhandlerPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            this._registerEvents = true;
            this._excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Follows the same single-active-query rule as ReadActiveObject. The flag stays set even
        /// if QueryList throws, so a retry on the same accessor also throws.
        /// </summary>
        public IList<DaoGcAlarmhandler> QueryActiveList(DaoGcAlarmhandlerPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            this._registerEvents = true;
            this._excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Raised by the active table. Modified rows become Update notifications and added rows
        /// become Added notifications, each mapped with the stored exclusion list; rows in any
        /// other state are ignored.
        /// </summary>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // If conversion fails here, the exception leaves the event handler and reaches the
                // code that changed the table.
                DaoGcAlarmhandler obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmhandler>(obj, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcAlarmhandler obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmhandler>(obj, ActiveDataNotificationType.Added));
                }
            }
        }

        /// <summary>
        /// A deleted row no longer offers its current values, so the notification object carries
        /// only the two key columns rebuilt from the original values.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcAlarmhandler obj = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcAlarmhandler>(obj, ActiveDataNotificationType.Deleted));
                }
            }
        }

        /// <summary>
        /// In ADO.NET a row in Deleted state rejects reads of its current values, hence the
        /// original-value helper. All other properties keep their defaults.
        /// </summary>
        static DaoGcAlarmhandler mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcAlarmhandler dao = new DaoGcAlarmhandler();
            dao.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
            dao.Alarm_code = DataConversionHelper.GetInt32FromOriginalDbField("alarm_code", row);
            return dao;
        }

        /// <summary>
        /// Subscribers receive notifications only after an Active read has succeeded, and only
        /// until Dispose removes the table handlers.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcAlarmhandler>> DaoUpdateEvent;





        #region ITableAccessorEx<DaoGcAlarmhandler,DaoGcAlarmhandlerPrimaryKey> Members

        /// <summary>
        /// The interface overloads pass the shared empty list, so every column is selected and
        /// mapped.
        /// </summary>
        public IList<DaoGcAlarmhandler> QueryActiveList(DaoGcAlarmhandlerPrimaryKey identifier)
        {
            return QueryActiveList(identifier, DaoGcAlarmhandlerAccessor.emptyList);
        }

        public DaoGcAlarmhandler ReadActiveObject(DaoGcAlarmhandlerPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, DaoGcAlarmhandlerAccessor.emptyList);
        }

        public IList<DaoGcAlarmhandler> QueryList(DaoGcAlarmhandlerPrimaryKey identifier)
        {
            return QueryList(identifier, DaoGcAlarmhandlerAccessor.emptyList);
        }

        public DaoGcAlarmhandler ReadObject(DaoGcAlarmhandlerPrimaryKey identifier)
        {
            return ReadObject(identifier, DaoGcAlarmhandlerAccessor.emptyList);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The new delegate instances still remove the earlier handlers, because delegates to the
        /// same method on the same instance compare equal. _con is non-null whenever _table is,
        /// since both are set together. A second call finds _table null and does nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }

        #endregion
    }
}
