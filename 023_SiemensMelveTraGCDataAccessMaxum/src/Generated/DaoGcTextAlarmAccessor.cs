/*
 * Reads, writes and watches rows of the text_alarm table as DaoGcTextAlarm objects. Selects are
 * built from a DaoGcTextAlarmPrimaryKey plus an optional list of column names to leave out, then
 * run on the inherited connection, and each row is turned into an object by ConvertRecordToObject.
 * Updates and inserts send only the fields the object marks as used, and deletes match on
 * countrycode and code. ReadActiveObject or QueryActiveList sets _registerEvents before
 * delegating, so the read opens an active table, hooks its row events and keeps the table and
 * connection; later row changes then come out through DaoUpdateEvent until Dispose unhooks them.
 * Every failure is logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcTextAlarmAccessor : DBAccessBase, ITableAccessorEx<DaoGcTextAlarm, DaoGcTextAlarmPrimaryKey>
    {
        /// <summary>
        /// Logger used next to the per-call trace so that each error is also written as a logged
        /// event.
        /// </summary>
        private Logging log = Logging.GetInstance();
        private const string dbTable = "text_alarm";

        /// <summary>
        /// Exclusion list remembered from the active read so the row-event handlers convert changed
        /// rows with the same columns left out; it starts as the shared empty list.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Set together with _con only when an active read has hooked its events; Dispose uses both
        /// to unhook and release the table.
        /// </summary>
        private System.Data.DataTable _table;
        private RtrdbConnection _con;
        /// <summary>
        /// Switches reads from static to active tables and blocks a second active query; once set
        /// it is never cleared.
        /// </summary>
        private bool _registerEvents = false;

        /// <summary>
        /// Shared empty list; passing it means no column is excluded.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Selects all rows matching identifier and returns one object per row, in table order. A
        /// row that fails to convert does not end the call: it is returned as a blank object
        /// flagged invalid. Example: 5 rows of which rows 1 and 3 fail give a list of 5 with two
        /// flagged, plus one error trace reporting '2'.
        /// </summary>
        public IList<DaoGcTextAlarm> QueryList(DaoGcTextAlarmPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            IList<DaoGcTextAlarm> list = new List<DaoGcTextAlarm>();

            // Declared outside the try so the outer catch can report how far the loop got; it
            // stays 0 if the failure comes before the loop.
            int i = 0;

            string sql = string.Empty;

            try
            {
                SqlSelectBuilder query = new SqlSelectBuilder(dbTable);
                query.AddKeyBase(identifier);
                // Columns are named one by one only for a non-empty exclusion list; for null or
                // empty no select field is added and the choice of columns is left to the builder.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains("countrycode")) { query.AddSelectField("countrycode"); }
                    if (!excludedFieldnames.Contains("code")) { query.AddSelectField("code"); }
                    if (!excludedFieldnames.Contains("type")) { query.AddSelectField("type"); }
                    if (!excludedFieldnames.Contains("text")) { query.AddSelectField("text"); }

                }
                sql = query.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                System.Data.DataTable table = null;
                // Static table by default; an active table only when called through
                // QueryActiveList, which sets _registerEvents first.
                if (!_registerEvents){
                    table = connection.CreateStaticTable(query);
                }
                else{
                    table = connection.CreateActiveTable(query);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before the conversion so the catch still has an object to flag when
                    // ConvertRecordToObject throws.
                    DaoGcTextAlarm element = new DaoGcTextAlarm();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (System.Exception ex)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        list.Add(element);
                        // Counts rows that failed conversion; the total is reported once after the
                        // loop.
                        recordIsValidCounter++;
                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                // The list with its flagged entries is still returned after this summary.
                if (recordIsValidCounter > 0) { 
                    trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                
                // Keeps the table and connection so Dispose can later unhook the handlers and
                // remove the active table.
                if (_registerEvents)
                {
                    table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);

                    _table = table;
                    _con = connection;
                }
            }
            catch (System.Exception e)
            {
                string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }            
            trace.Debug(msg => logInfoEnd2);
            return list;
        }

        /// <summary>
        /// Reads exactly one matching row; zero or several rows raise DaoGcCommonException. That
        /// error is thrown inside the try, so the catch below wraps and logs it a second time.
        /// Example: a key matching 2 rows gives an inner exception built from errNoUnicRecord2 with
        /// "2", wrapped in an outer one.
        /// </summary>
        public DaoGcTextAlarm ReadObject(DaoGcTextAlarmPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            DaoGcTextAlarm o = null;

            string sql = string.Empty;
            try
            {
                SqlSelectBuilder query = new SqlSelectBuilder(dbTable);
                query.AddKeyBase(identifier);
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains("countrycode")) { query.AddSelectField("countrycode"); }
                    if (!excludedFieldnames.Contains("code")) { query.AddSelectField("code"); }
                    if (!excludedFieldnames.Contains("type")) { query.AddSelectField("type"); }
                    if (!excludedFieldnames.Contains("text")) { query.AddSelectField("text"); }
                }
                sql = query.ToString();

                System.Data.DataTable table = null;
                if (!_registerEvents){
                    table = connection.CreateStaticTable(query);
                }
                else{
                    table = connection.CreateActiveTable(query);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcTextAlarm obj = ConvertRecordToObject(row, excludedFieldnames);
                    o = obj;

                    // In active mode events are hooked only when the single row was found, so a
                    // read that throws leaves no table for Dispose.
                    if (_registerEvents)
                    {
                        table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);

                        _table = table;
                        _con = connection;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }        
            catch (System.Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }            
            trace.Debug(msg => logInfoEnd2);
            return o;
        }

        /// <summary>
        /// Builds an object from one row, reading each of the four columns unless it is excluded;
        /// excluded properties are left unassigned.
        /// </summary>
        private DaoGcTextAlarm ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            // Null is treated as an empty list, so the Contains calls below have a list to check
            // and every column is read.
            if (excludedFieldnames == null) { excludedFieldnames = DaoGcTextAlarmAccessor.emptyList; }
            DaoGcTextAlarm o = null;
            try
            {
                o = new DaoGcTextAlarm();

                if (!excludedFieldnames.Contains("countrycode")) { o.Countrycode = GetInt32FromDbField("countrycode", row, default(int) ); }
                if (!excludedFieldnames.Contains("code")) { o.Code = GetInt32FromDbField("code", row, default(int) ); }
                if (!excludedFieldnames.Contains("type")) { o.Type = GetStringFromDbField("type", row, default(string) ); }
                if (!excludedFieldnames.Contains("text")) { o.Text = GetStringFromDbField("text", row, default(string ) ); }
            }
            catch (System.Exception e)
            {
                // No SQL text exists at this level, so the message gets "n.a." in that slot.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return o;
        }
    
        /// <summary>
        /// Sends an update containing only the fields the object reports through IsFieldUsed;
        /// countrycode and code, the two columns DeleteObject matches on, are added with true as
        /// the third argument, type and text with false. Returns true on success; any failure is
        /// thrown, so false is never returned.
        /// </summary>
        public bool UpdateObject(DaoGcTextAlarm obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool success = false;
            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder up = new SqlUpdateBuilder(dbTable);

                if (obj.IsFieldUsed("countrycode")) { up.AddValueField("countrycode", obj.Countrycode, true); }
                if (obj.IsFieldUsed("code")) { up.AddValueField("code", obj.Code, true); }
                if (obj.IsFieldUsed("type")) { up.AddValueField("type", obj.Type, false); }
                if (obj.IsFieldUsed("text")) { up.AddValueField("text", obj.Text, false); }

                sql = up.ToString();
                trace.Debug( msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(up);
                success = true;
            }
            catch (System.Exception e)
            {
                success = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return success;
        }
        
        /// <summary>
        /// Inserts a row with only the fields marked as used; unused columns are left out of the
        /// statement. Returns true or throws, as UpdateObject does.
        /// </summary>
        public bool InsertObject(DaoGcTextAlarm obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool success = false;
            string sql = string.Empty;
            try
            {
                SqlInsertBuilder ins = new SqlInsertBuilder(dbTable);

                if (obj.IsFieldUsed("countrycode")) { ins.AddValueField("countrycode", obj.Countrycode); }
                if (obj.IsFieldUsed("code")) { ins.AddValueField("code", obj.Code); }
                if (obj.IsFieldUsed("type")) { ins.AddValueField("type", obj.Type); }
                if (obj.IsFieldUsed("text")) { ins.AddValueField("text", obj.Text); }

                sql = ins.ToString();
                trace.Debug( msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(ins);
                success = true;
            }
            catch (System.Exception e)
            {
                success = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return success;
        }
        
        /// <summary>
        /// Deletes by countrycode and code alone, always taken from the object whether or not they
        /// were marked as used; type and text play no part.
        /// </summary>
        public bool DeleteObject(DaoGcTextAlarm obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool success = false;
            string sql = "";
            try
            {
                SqlDeleteBuilder del = new SqlDeleteBuilder(dbTable);

                del.AddValueArgument("countrycode", obj.Countrycode);
                del.AddValueArgument("code", obj.Code);

                sql = del.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(del);
                success = true;
            }
            catch (System.Exception e)
            {
                success = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return success;
        }
        
        public DaoGcTextAlarm CreateObject()
        {
            return new DaoGcTextAlarm();
        }

        /// <summary>
        /// Raised from the row-event handlers of an active table with the affected object and
        /// whether it was updated, added or deleted.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcTextAlarm>> DaoUpdateEvent;

        /// <summary>
        /// Allows one active query per accessor: a second call to either active method throws
        /// System.Exception. The flag and exclusion list are set before the read because ReadObject
        /// and the handlers depend on them.
        /// </summary>
        public DaoGcTextAlarm ReadActiveObject(DaoGcTextAlarmPrimaryKey identifier, IList<string> excludedFieldnames)
        {            
            if (_registerEvents) { throw new System.Exception("Events already registered! One Accessor is only capable of one active query."); } 
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);

        }

        public IList<DaoGcTextAlarm> QueryActiveList(DaoGcTextAlarmPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents) { throw new System.Exception("Events already registered! One Accessor is only capable of one active query."); }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }
        
        /// <summary>
        /// Turns a changed row of the active table into an UpdateData notification when it was
        /// modified and a NewData one when it was added; rows in other states raise nothing. With
        /// no subscribers the row is still converted, but nothing is raised.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcTextAlarm obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GenericEventArgs<DaoGcTextAlarm>(obj, ActiveDataNotificationType.UpdateData));  }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcTextAlarm obj = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GenericEventArgs<DaoGcTextAlarm>(obj, ActiveDataNotificationType.NewData)); }
            }
        }

        /// <summary>
        /// A deleted row's current values can no longer be read, so the object is built from the
        /// row's original key values.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcTextAlarm obj = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GenericEventArgs<DaoGcTextAlarm>(obj, ActiveDataNotificationType.DeletedData)); }
            }
        }

        /// <summary>
        /// Only Countrycode and Code are filled; all other properties keep their defaults.
        /// </summary>
        private static DaoGcTextAlarm mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcTextAlarm() {
                Countrycode = DataConversionHelper.GetInt32FromOriginalDbField("countrycode", row),
                Code = DataConversionHelper.GetInt32FromOriginalDbField("code", row)
            };
        }

        /// <summary>
        /// These overloads pass the shared empty list, so every column is read.
        /// </summary>
        public IList<DaoGcTextAlarm> QueryActiveList(DaoGcTextAlarmPrimaryKey identifier)
        {
            return this.QueryActiveList(identifier, emptyList);
        }

        public DaoGcTextAlarm ReadActiveObject(DaoGcTextAlarmPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcTextAlarm> QueryList(DaoGcTextAlarmPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }

        public DaoGcTextAlarm ReadObject(DaoGcTextAlarmPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Acts only if an active read hooked a table. The new delegate instances remove the
        /// earlier handlers because delegates for the same method and target compare equal.
        /// Clearing the fields turns a second Dispose into a no-op.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {                
                _table.RowChanged -= new System.Data.DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                _con.RemoveActiveTable(_table);

                _table = null;
                _con = null;
            }
        }
    }
}
