using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Reads and writes sys_sne_do rows as DaoGcSysSneDo objects. After an active read it also
    /// forwards row additions, changes and deletions of the kept table to DaoUpdateEvent
    /// subscribers.
    /// </summary>
    internal class DaoGcSysSneDoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysSneDo, DaoGcSysSneDoPrimaryKey>
    {    
        #region constants, delegates and vars 

        /// <summary>
        /// The used database table.
        /// </summary>
        private const string dbTable = "sys_sne_do";

        /// <summary>
        /// Table of the single active query, held only so Dispose can detach handlers and release
        /// it.
        /// </summary>
        private System.Data.DataTable _table;
        /// <summary>
        /// Set once by ReadActiveObject or QueryActiveList and never cleared. While set, every read
        /// on this accessor, not only the first, uses an active table.
        /// </summary>
        private bool _registerEvents;
        private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();



        #endregion constants

        #region ITableAccessorEx<DaoGcSysSneDo, DaoGcSysSneDoPrimaryKey> Members

        /// <summary>
        /// Read list of objects based on a given SelectionKey.
        /// </summary>
        /// <param name="identifier">The SelectionKey identifying the desired record to read</param>
        /// <param name="excludedFieldnames">List of field names from table to be excluded from query and not populated within result; null is no exclusion</param>
        /// <returns>List of record objects meeting query condition</returns>
        public IList<DaoGcSysSneDo> QueryList(DaoGcSysSneDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            //trace start
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => this.logInfoBeg2);

            //SQL command compose
            string sql = string.Empty;

            IList<DaoGcSysSneDo> rtrn = new List<DaoGcSysSneDo>();
            // Declared outside the try so the outer catch can report the row that was being
            // converted when the failure happened.
            int rowIndex = 0;

            try
            {
                //SQL Select construction using SqlSelectBuilder
                SqlSelectBuilder sqlCommand = new SqlSelectBuilder(dbTable);
                sqlCommand.AddKeyBase(identifier);

                // Select fields are added only when the list has entries. A null or empty list
                // adds no field here. The same list goes to ConvertRecordToObject, so a column
                // left out of the SELECT is also not read from the row.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id")) { sqlCommand.AddSelectField("hrdwr_id"); }
                    if (!excludedFieldnames.Contains("adhref")) { sqlCommand.AddSelectField("adhref"); }
                    if (!excludedFieldnames.Contains("status")) { sqlCommand.AddSelectField("status"); }
                    if (!excludedFieldnames.Contains("exclusive")) { sqlCommand.AddSelectField("exclusive"); }
                    if (!excludedFieldnames.Contains("type")) { sqlCommand.AddSelectField("type"); }
                    if (!excludedFieldnames.Contains("chanformat")) { sqlCommand.AddSelectField("chanformat"); }
                    if (!excludedFieldnames.Contains("timestamp")) { sqlCommand.AddSelectField("timestamp"); }
                    if (!excludedFieldnames.Contains("value")) { sqlCommand.AddSelectField("value"); }
                    if (!excludedFieldnames.Contains("pulse_duration")) { sqlCommand.AddSelectField("pulse_duration"); }
                    if (!excludedFieldnames.Contains("pulse_polarity_neg")) { sqlCommand.AddSelectField("pulse_polarity_neg"); }
                    if (!excludedFieldnames.Contains("dotimerref")) { sqlCommand.AddSelectField("dotimerref"); }
                    if (!excludedFieldnames.Contains("scanrate")) { sqlCommand.AddSelectField("scanrate"); }
                    if (!excludedFieldnames.Contains("module_id")) { sqlCommand.AddSelectField("module_id"); }
                    if (!excludedFieldnames.Contains("channel")) { sqlCommand.AddSelectField("channel"); }
                    if (!excludedFieldnames.Contains("pic_id")) { sqlCommand.AddSelectField("pic_id"); }
                }

                sql = sqlCommand.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

            
                DataTable tbl = null;
                // Active tables are the ones whose RowChanged and RowDeleted events are attached
                // below. A static table is a one-off snapshot.
                if (_registerEvents == false)
                {
                    //select the desired record set w/ SELECT on database (static)
                    tbl = connection.CreateStaticTable(sqlCommand);              
                }
                else
                {
                    //select the desired record set w/ SELECT on database for active query
                    tbl = connection.CreateActiveTable(sqlCommand);
                }
                trace.Info(msg => string.Format(this.logInfoCnt, tbl.Rows.Count.ToString()));

                //invalid records counter
                int recordIsValidCounter = 0;

                //convert result rows into record objects
                for (rowIndex = 0; rowIndex < tbl.Rows.Count; rowIndex++)
                {
                    DataRow row = tbl.Rows[rowIndex];

                    //new record DO
                    DaoGcSysSneDo element = new DaoGcSysSneDo();

                    //convert single row into record object
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        //add to results list
                        rtrn.Add(element);
                    }
                    catch (Exception ex)
                    {
                        //add invalid record to results list
                        //--> invalid record flagging: to avoid loss of information if total results set becomes faulty 
                        //    because of one single record with invalid field values
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, rowIndex.ToString(), sql);
                        rtrn.Add(element);

                        //log: one record result could not be converged into DO only
                        //      --> warning > continue with next record!
                        recordIsValidCounter++;
                        trace.Warn(msgRetrieveError => element.RecordIsInvalidInfo);
                    }


                }

                //in case of records found as invalid --> log invlaid records sum
                if (recordIsValidCounter > 0)
                {
                    trace.Error(msgRetrieveError => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                
                //finally (unload)
                if (_registerEvents == true)
                {
                    //register events
                    tbl.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    tbl.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                                
                    //finally (unload): store for unregister as necessary
                    _table = tbl;
                }
            }
            catch (Exception e)
            {
                string error = string.Format(errCommonErrorLoop2, e.Message, rowIndex.ToString(), sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);

                // Any failure outside row conversion, including the SELECT itself, discards the
                // partial list and surfaces as DaoGcCommonException.
                throw new DaoGcCommonException(error, e);
            }

            //trace end
            trace.Debug(msg => logInfoEnd2);

            //return results list
            return rtrn;
        }

        /// <summary>
        /// Read one object based on a given SelectionKey.
        /// </summary>
        /// <param name="identifier">The SelectionKey identifying the desired record to read</param>
        /// <param name="excludedFieldnames">List of field names from table to be excluded from query and not populated within result; null is no exclusion</param>
        /// <returns>One Record object</returns>
        public DaoGcSysSneDo ReadObject(DaoGcSysSneDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            //trace start
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcSysSneDo unpack = null;
            
            try
            {
                //SQL Select construction using SqlSelectBuilder
                SqlSelectBuilder sqlCommand = new SqlSelectBuilder(dbTable);
                sqlCommand.AddKeyBase(identifier);

                // Same exclusion rule as in QueryList. Keep this list and the one in
                // ConvertRecordToObject in step when a column is added.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("hrdwr_id")) { sqlCommand.AddSelectField("hrdwr_id"); }
                    if (!excludedFieldnames.Contains("adhref")) { sqlCommand.AddSelectField("adhref"); }
                    if (!excludedFieldnames.Contains("status")) { sqlCommand.AddSelectField("status"); }
                    if (!excludedFieldnames.Contains("exclusive")) { sqlCommand.AddSelectField("exclusive"); }
                    if (!excludedFieldnames.Contains("type")) { sqlCommand.AddSelectField("type"); }
                    if (!excludedFieldnames.Contains("chanformat")) { sqlCommand.AddSelectField("chanformat"); }
                    if (!excludedFieldnames.Contains("timestamp")) { sqlCommand.AddSelectField("timestamp"); }
                    if (!excludedFieldnames.Contains("value")) { sqlCommand.AddSelectField("value"); }
                    if (!excludedFieldnames.Contains("pulse_duration")) { sqlCommand.AddSelectField("pulse_duration"); }
                    if (!excludedFieldnames.Contains("pulse_polarity_neg")) { sqlCommand.AddSelectField("pulse_polarity_neg"); }
                    if (!excludedFieldnames.Contains("dotimerref")) { sqlCommand.AddSelectField("dotimerref"); }
                    if (!excludedFieldnames.Contains("scanrate")) { sqlCommand.AddSelectField("scanrate"); }
                    if (!excludedFieldnames.Contains("module_id")) { sqlCommand.AddSelectField("module_id"); }
                    if (!excludedFieldnames.Contains("channel")) { sqlCommand.AddSelectField("channel"); }
                    if (!excludedFieldnames.Contains("pic_id")) { sqlCommand.AddSelectField("pic_id"); }
                }

                sql = sqlCommand.ToString();


                DataTable tbl = null;
                if (_registerEvents == false)
                {
                    //select the desired record set w/ SELECT on database (static)
                    tbl = connection.CreateStaticTable(sqlCommand);              
                }
                else
                {
                    //select the desired record set w/ SELECT on database for active query
                    tbl = connection.CreateActiveTable(sqlCommand);
                }
                trace.Info(msg => string.Format(logInfoCnt, tbl.Rows.Count));

                //test success: one row expected
                if (tbl.Rows.Count == 1)
                {
                    DataRow row = tbl.Rows[0];

                    //convert single row into record object 
                    DaoGcSysSneDo element = ConvertRecordToObject(row, excludedFieldnames);

                    //return one result object
                    unpack = element;

                    // Handlers are attached only when exactly one row was found. With zero or
                    // several rows the table is not kept and no events follow, even though the
                    // active flag is already set.
                    if (_registerEvents == true)
                    {
                        //register events
                        tbl.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        tbl.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                        //finally (unload): store for unregister as necessary
                        _table = tbl;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, tbl.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    //log error
                    log.LogEvent(LoggingSeverity.Error, error);

                    // This throw is caught by the catch below, so it is logged a second time and
                    // wrapped in another DaoGcCommonException.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            //trace end
            trace.Debug(msg => logInfoEnd2);

            //return results list
            return unpack;
        }

        /// <summary>
        /// Convert a row read from a table into a record object.
        /// </summary>
        /// <param name="row"></param>
 		/// <param name="excludedFieldnames">List of field names from table to be excluded from query and not populated within result; null is no exclusion</param>
        /// <returns></returns>
        private DaoGcSysSneDo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            //trace start
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);

            //null means no exclusion
            if (excludedFieldnames == null) { excludedFieldnames = emptyList; }

            DaoGcSysSneDo rtrn = null;
            try
            {
                rtrn = new DaoGcSysSneDo();

                // An excluded field is not read and keeps the default value of a new
                // DaoGcSysSneDo.
                if (!excludedFieldnames.Contains("hrdwr_id")) { rtrn.Hrdwr_id = GetStringFromDbField("hrdwr_id", row); }
                if (!excludedFieldnames.Contains("adhref")) { rtrn.Adhref = GetInt32FromDbField("adhref", row); }
                if (!excludedFieldnames.Contains("status")) { rtrn.Status = GetInt32FromDbField("status", row); }
                if (!excludedFieldnames.Contains("exclusive")) { rtrn.Exclusive = GetBooleanFromDbField("exclusive", row); }
                if (!excludedFieldnames.Contains("type")) { rtrn.Type = GetInt32FromDbField("type", row); }
                if (!excludedFieldnames.Contains("chanformat")) { rtrn.Chanformat = GetInt32FromDbField("chanformat", row); }
                if (!excludedFieldnames.Contains("timestamp")) { rtrn.Timestamp = GetDateTimeFromDbField("timestamp", row); }
                if (!excludedFieldnames.Contains("value")) { rtrn.Value = GetBooleanFromDbField("value", row); }
                if (!excludedFieldnames.Contains("pulse_duration")) { rtrn.Pulse_duration = GetInt32FromDbField("pulse_duration", row); }
                if (!excludedFieldnames.Contains("pulse_polarity_neg")) { rtrn.Pulse_polarity_neg = GetInt32FromDbField("pulse_polarity_neg", row); }
                if (!excludedFieldnames.Contains("dotimerref")) { rtrn.Dotimerref = GetInt32FromDbField("dotimerref", row); }
                if (!excludedFieldnames.Contains("scanrate")) { rtrn.Scanrate = GetInt32FromDbField("scanrate", row); }
                if (!excludedFieldnames.Contains("module_id")) { rtrn.Module_id = GetStringFromDbField("module_id", row); }
                if (!excludedFieldnames.Contains("channel")) { rtrn.Channel = GetInt32FromDbField("channel", row); }
                if (!excludedFieldnames.Contains("pic_id")) { rtrn.Pic_id = GetInt32FromDbField("pic_id", row); }
            }
            catch (Exception e)
            {
                // No SQL exists at this level, so "n.a." fills the SQL slot of the message.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            //trace end
            trace.Debug(msg => logInfoEnd2);

            //results
            return rtrn;
        }

        /// <summary>
        /// Update an object.
        /// </summary>
        /// <param name="obj">The data object to handle</param>
        /// <returns>true: success; false: no success</returns>
        public bool UpdateObject(DaoGcSysSneDo obj)
        {
            //trace start
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool result = false;
            string sql = string.Empty;
            try
            {
                //SQL Update construction using SQLUpdateBuilder
                SqlUpdateBuilder sqlCommand = new SqlUpdateBuilder(dbTable);
                // Only fields marked used by the object go into the statement, so unset fields
                // keep their stored values. hrdwr_id is the only field passed with the extra true
                // argument.
                if (obj.IsFieldUsed("hrdwr_id")) { sqlCommand.AddValueField("hrdwr_id", obj.Hrdwr_id, true); }
                if (obj.IsFieldUsed("adhref")) { sqlCommand.AddValueField("adhref", obj.Adhref); }
                if (obj.IsFieldUsed("status")) { sqlCommand.AddValueField("status", obj.Status); }
                if (obj.IsFieldUsed("exclusive")) { sqlCommand.AddValueField("exclusive", obj.Exclusive); }
                if (obj.IsFieldUsed("type")) { sqlCommand.AddValueField("type", obj.Type); }
                if (obj.IsFieldUsed("chanformat")) { sqlCommand.AddValueField("chanformat", obj.Chanformat); }
                if (obj.IsFieldUsed("timestamp")) { sqlCommand.AddValueField("timestamp", obj.Timestamp); }
                if (obj.IsFieldUsed("value")) { sqlCommand.AddValueField("value", obj.Value); }
                if (obj.IsFieldUsed("pulse_duration")) { sqlCommand.AddValueField("pulse_duration", obj.Pulse_duration); }
                if (obj.IsFieldUsed("pulse_polarity_neg")) { sqlCommand.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg); }
                if (obj.IsFieldUsed("dotimerref")) { sqlCommand.AddValueField("dotimerref", obj.Dotimerref); }
                if (obj.IsFieldUsed("scanrate")) { sqlCommand.AddValueField("scanrate", obj.Scanrate); }
                if (obj.IsFieldUsed("module_id")) { sqlCommand.AddValueField("module_id", obj.Module_id); }
                if (obj.IsFieldUsed("channel")) { sqlCommand.AddValueField("channel", obj.Channel); }
                if (obj.IsFieldUsed("pic_id")) { sqlCommand.AddValueField("pic_id", obj.Pic_id); }
                sql = sqlCommand.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlCommand);


                // Failure always surfaces as DaoGcCommonException from the catch below, so callers
                // only ever see true returned.
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            //trace end
            trace.Debug(msg => logInfoEnd2);

            //return
            return result;
        }

        /// <summary>
        /// Insert an object.
        /// </summary>
        /// <param name="obj">The data object to handle</param>
        /// <returns>true: success; false: no success</returns>
        public bool InsertObject(DaoGcSysSneDo obj)
        {
            //trace start
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());


            bool result = false;
            string sql = string.Empty;
            try
            {
                //SQL Insert construction using SqlInsertBuilder
                SqlInsertBuilder sqlCommand = new SqlInsertBuilder(dbTable);
                // Only fields marked used are inserted. Columns not set on the object are left to
                // the database.
                if (obj.IsFieldUsed("hrdwr_id")) { sqlCommand.AddValueField("hrdwr_id", obj.Hrdwr_id); }
                if (obj.IsFieldUsed("adhref")) { sqlCommand.AddValueField("adhref", obj.Adhref); }
                if (obj.IsFieldUsed("status")) { sqlCommand.AddValueField("status", obj.Status); }
                if (obj.IsFieldUsed("exclusive")) { sqlCommand.AddValueField("exclusive", obj.Exclusive); }
                if (obj.IsFieldUsed("type")) { sqlCommand.AddValueField("type", obj.Type); }
                if (obj.IsFieldUsed("chanformat")) { sqlCommand.AddValueField("chanformat", obj.Chanformat); }
                if (obj.IsFieldUsed("timestamp")) { sqlCommand.AddValueField("timestamp", obj.Timestamp); }
                if (obj.IsFieldUsed("value")) { sqlCommand.AddValueField("value", obj.Value); }
                if (obj.IsFieldUsed("pulse_duration")) { sqlCommand.AddValueField("pulse_duration", obj.Pulse_duration); }
                if (obj.IsFieldUsed("pulse_polarity_neg")) { sqlCommand.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg); }
                if (obj.IsFieldUsed("dotimerref")) { sqlCommand.AddValueField("dotimerref", obj.Dotimerref); }
                if (obj.IsFieldUsed("scanrate")) { sqlCommand.AddValueField("scanrate", obj.Scanrate); }
                if (obj.IsFieldUsed("module_id")) { sqlCommand.AddValueField("module_id", obj.Module_id); }
                if (obj.IsFieldUsed("channel")) { sqlCommand.AddValueField("channel", obj.Channel); }
                if (obj.IsFieldUsed("pic_id")) { sqlCommand.AddValueField("pic_id", obj.Pic_id); }
                
                sql = sqlCommand.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlCommand);

                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            //trace end
            trace.Debug(msg => logInfoEnd2);

            //return
            return result;
        }

        /// <summary>
        /// Delete an object.
        /// </summary>
        /// <param name="obj">The data object to handle</param>
        /// <returns>true: success; false: no success</returns>
        public bool DeleteObject(DaoGcSysSneDo obj)
        {
            //trace start
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool result = false;
            string sql = "";
            try
            {
                //SQL Delete construction using SqlDeleteBuilder
                SqlDeleteBuilder sqlCommand = new SqlDeleteBuilder(dbTable);
                // The row is picked by hrdwr_id alone. No other field of obj affects which rows
                // are deleted.
                sqlCommand.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = sqlCommand.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlCommand);

                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, e);
            }

            //trace end
            trace.Debug(msg => logInfoEnd2);

            //return
            return result;
        }

        /// <summary>
        /// Create a new DaoObject instance
        /// </summary>
        /// <returns>The instance</returns>
        public DaoGcSysSneDo CreateObject()
        {
            return new DaoGcSysSneDo();
        }

        /// <summary>
        /// See <see cref="DaoGcSysSneDoAccessor.ReadActiveObject"/>
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldNames"></param>
        /// <returns></returns>
        public DaoGcSysSneDo ReadActiveObject(DaoGcSysSneDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One accessor holds at most one active table and one set of handlers. The flag is set
            // before the read and is not reset if the read throws, so any later active call on
            // this instance also throws.
            if (_registerEvents == true) { throw new Exception("Events already registered! One Accessor is only capable of one active query."); }
            _registerEvents = true;
            
            // Kept so the change and delete handlers convert rows with the same exclusions as the
            // initial read. Excluded fields stay at their defaults in every notification.
            _excludedFieldnames = excludedFieldnames;
            
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// See <see cref="DaoGcSysSneDoAccessor.QueryActiveList"/>
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldNames"></param>
        /// <returns></returns>
        public IList<DaoGcSysSneDo> QueryActiveList(DaoGcSysSneDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents == true) { throw new Exception("Events already registered! One Accessor is only capable of one active query."); }
            _registerEvents = true;

            _excludedFieldnames = excludedFieldnames;
            
            return QueryList(identifier, excludedFieldnames);
        }

        #endregion

        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Only Modified rows raise Update and Added rows raise Add. Other states, such as
            // Unchanged after AcceptChanges, raise nothing.
            System.Data.DataRow row = e.Row;
            
            //update data existing data record
            if (row != null && row.RowState == DataRowState.Modified)
            {
                //deep copy cache record for notification (atomic)
                DaoGcSysSneDo record = ConvertRecordToObject(row, _excludedFieldnames);

                //local copy of caller ref
                EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysSneDo>> update = DaoUpdateEvent;

                // Event will be null if there are no subscribers 
                if (update != null)
                {
                    // ! SYNCHRONOUS by design: SYNCRONIZATION (see http://www.codeproject.com/KB/cs/csharpeventspart2.aspx) !
                    DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysSneDo>(record, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Update));
                }
            }
            //add new data record
            else if (row != null && row.RowState == DataRowState.Added)
            {
                //deep copy added record for notification (atomic)
                DaoGcSysSneDo record = ConvertRecordToObject(row, _excludedFieldnames);
                
                //local copy of caller ref
                EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysSneDo>> update = DaoUpdateEvent;

                // Event will be null if there are no subscribers 
                if (update != null)
                {
                    // ! SYNCHRONOUS by design: SYNCRONIZATION (see http://www.codeproject.com/KB/cs/csharpeventspart2.aspx) !
                    DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysSneDo>(record, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Add));
                }
            }
            
        }

        /// <summary>
        /// A deleted row only keeps its Original version, so reading current values would throw.
        /// Only hrdwr_id is mapped, from the original values, and subscribers get a record whose
        /// other fields keep their defaults.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            System.Data.DataRow row = e.Row;
            
            //delete a data record
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                //deep copy deleted record for notification (atomic) USE ORIGINAL DATA VALUES SINCE ALL NON ORIGINAL VALUES ARE NO LONGER AVAILABLE
                DaoGcSysSneDo record = DaoGcSysSneDoAccessor.mapOriginalPrimaryKeyToDao(row);
                
                //local copy of caller ref
                EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysSneDo>> update = DaoUpdateEvent;

                // Event will be null if there are no subscribers 
                if (update != null)
                {
                    // ! SYNCHRONOUS by design: SYNCRONIZATION (see http://www.codeproject.com/KB/cs/csharpeventspart2.aspx) !
                    DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysSneDo>(record, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// The excluded fieldnames list.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        #region implemented fprs (de)register
        /// <summary>
        /// Static, so it is initialized before any instance field initializer runs, and
        /// _excludedFieldnames never starts as null. It is shared by every accessor and only read
        /// here; adding names to it would exclude those fields everywhere.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Map the original primary key values of a row into a data object.
        /// </summary>
        private static DaoGcSysSneDo mapOriginalPrimaryKeyToDao(System.Data.DataRow row)
        {
            // Reads the Original row version because this runs for rows already in the Deleted
            // state. hrdwr_id is the column DeleteObject uses to pick a row.
            return new DaoGcSysSneDo { Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row) };
        }

        // Declare the event using EventHandler<T>
        public event EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysSneDo>> DaoUpdateEvent;
        #endregion


        /// <summary>
        /// See <see cref="DaoGcSysSneDoAccessor.ReadActiveObject"/>
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldnames"></param>
        /// <returns></returns>
        public IList<DaoGcSysSneDo> QueryActiveList(DaoGcSysSneDoPrimaryKey identifier)
        {
            // emptyList means no field is excluded and the full record is populated.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// See <see cref="DaoGcSysSneDoAccessor.ReadActiveObject"/>
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldnames"></param>
        /// <returns></returns>
        public DaoGcSysSneDo ReadActiveObject(DaoGcSysSneDoPrimaryKey identifier)
        {
            // emptyList means no field is excluded and the full record is populated.
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// See <see cref="DaoGcSysSneDoAccessor.QueryActiveList"/>
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldNames"></param>
        /// <returns></returns>
        public IList<DaoGcSysSneDo> QueryList(DaoGcSysSneDoPrimaryKey identifier)
        {
            // emptyList means no field is excluded and the full record is populated.
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// See <see cref="DaoGcSysSneDoAccessor.QueryActiveList"/>
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldNames"></param>
        /// <returns></returns>
        public DaoGcSysSneDo ReadObject(DaoGcSysSneDoPrimaryKey identifier)
        {
            // emptyList means no field is excluded and the full record is populated.
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Dispose instance and all used resources
        /// </summary>
        public override void Dispose()
        {
	        // _table is only set by an active read that found rows, so a static-only accessor has
	        // nothing to release here.
	        if (_table != null)
	        {
                // Removal works with a new delegate because delegates compare equal when target
                // and method match. Handlers are detached before the table is disposed so no
                // notification runs on a disposed table.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);

                _table.Dispose();
                _table = null;
            }
        }
    }
}
