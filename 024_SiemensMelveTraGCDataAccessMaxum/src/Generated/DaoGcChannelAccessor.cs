/*
 * Reads, writes and watches rows of the channel table, mapping each row to a DaoGcChannel and
 * back. Reads build a SqlSelectBuilder from a DaoGcChannelPrimaryKey, optionally limited to the
 * columns that are not in an exclusion list. They fetch a DataTable from the inherited connection
 * and convert each DataRow through ConvertRecordToObject, using the same exclusion list. Writes
 * build insert, update or delete statements from the fields the object reports as used and run
 * them with ExecuteNonQuery. The active variants set _registerEvents before calling the plain
 * reads, which then keep an active table in _table and report its row changes through
 * DaoUpdateEvent until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{ 
    /// <summary>
    /// Serves both the plain accessor interface and the active one. An instance can hold at most
    /// one active table, and that table stays tied to the instance until Dispose.
    /// </summary>
    internal class DaoGcChannelAccessor : DBAccessBase, ITableAccessorEx<DaoGcChannel, DaoGcChannelPrimaryKey>, IActiveTableAccessor<DaoGcChannel, DaoGcChannelPrimaryKey>
    {        
        /// <summary>
        /// The methods declare a local CS3Trace that is also called log and hides this field, so
        /// the code reaches this Logging instance only as this.log, for LogEvent.
        /// </summary>
        Logging log = Logging.GetInstance();
        /// <summary>
        /// Table name that every SQL builder in this class is constructed with.
        /// </summary>
        private const string dbTable = "channel";
        /// <summary>
        /// A single empty list shared by all instances and used as the "exclude nothing" value. No
        /// code shown adds to it, so every use sees zero entries.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        /// <summary>
        /// The active table whose RowChanged and RowDeleted events are hooked. It is set only on
        /// the active path and released in Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Chooses between CreateStaticTable and CreateActiveTable in both read methods. Once the
        /// active entry points set it to true, nothing shown sets it back, not even Dispose.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// The exclusion list the event handlers pass to ConvertRecordToObject, so change
        /// notifications contain the same columns as the active query that created the table. It
        /// starts as the shared empty list and may become null if an active call passes null.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <param name="identifier">must be <b>NOT</b> null</param>
        /// <param name="excludedFieldnames">. (can be <i>null</i> or <b>empty</b>) Table fieldnames which are not to be returned inside the DataTable; i.e. because they are not needed by the caller</param>
        public IList<DaoGcChannel> QueryList(DaoGcChannelPrimaryKey identifier, IList<string> excludedFieldnames )
        {
            // This local trace hides the class-level log field for the rest of the method.
            CS3Trace log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);
            IList<DaoGcChannel> returnValueList = new List<DaoGcChannel>();
            // Declared outside the try block so the outer catch can report how far the row loop
            // got. It stays 0 if the failure happens before the loop starts.
            int elemCounter = 0;
            // Starts empty so the error message has a value when the failure comes before the
            // statement text is built.
            string sql = string.Empty;
            try
            {
                {
                    SqlSelectBuilder instance = new SqlSelectBuilder(dbTable);               
                    // The key becomes the query condition. It must not be null.
                    instance.AddKeyBase(identifier );
                    //Set fields to return
                    if( null != excludedFieldnames && excludedFieldnames.Count > 0 )
                    {
                     // Columns are added one by one only when a non-empty exclusion list is given.
                     // For example, with the list ["devtype"], 19 of the 20 columns are selected.
                     // With a null or empty list, no select field is added at all, and the column
                     // choice is left to SqlSelectBuilder's default.
                     if( false == excludedFieldnames.Contains("application_id") )
                        instance.AddSelectField( "application_id" );
                      if( false == excludedFieldnames.Contains("method_id") )
                        instance.AddSelectField( "method_id" );
                      if( false == excludedFieldnames.Contains("channel") )
                        instance.AddSelectField( "channel" );
                      if( false == excludedFieldnames.Contains("detectorapp") )
                        instance.AddSelectField( "detectorapp" );
                      if( false == excludedFieldnames.Contains("detectorref") )
                        instance.AddSelectField( "detectorref" );
                      if( false == excludedFieldnames.Contains("trace_id") )
                        instance.AddSelectField( "trace_id" );
                      if( false == excludedFieldnames.Contains("enable") )
                        instance.AddSelectField( "enable" );
                      if( false == excludedFieldnames.Contains("sample_rate") )
                        instance.AddSelectField( "sample_rate" );
                      if( false == excludedFieldnames.Contains("acquisition_delay") )
                        instance.AddSelectField( "acquisition_delay" );
                      if( false == excludedFieldnames.Contains("meas_units") )
                        instance.AddSelectField( "meas_units" );
                      if( false == excludedFieldnames.Contains("multiplier") )
                        instance.AddSelectField( "multiplier" );
                      if( false == excludedFieldnames.Contains("run_duration") )
                        instance.AddSelectField( "run_duration" );
                      if( false == excludedFieldnames.Contains("balance_limit") )
                        instance.AddSelectField( "balance_limit" );
                      if( false == excludedFieldnames.Contains("devtype") )
                        instance.AddSelectField( "devtype" );
                      if( false == excludedFieldnames.Contains("xmit_enable") )
                        instance.AddSelectField( "xmit_enable" );
                      if( false == excludedFieldnames.Contains("full_unzip") )
                        instance.AddSelectField( "full_unzip" );
                      if( false == excludedFieldnames.Contains("full_results") )
                        instance.AddSelectField( "full_results" );
                      if( false == excludedFieldnames.Contains("new_blends") )
                        instance.AddSelectField( "new_blends" );
                      if( false == excludedFieldnames.Contains("unzip_needed") )
                        instance.AddSelectField( "unzip_needed" );
                      if( false == excludedFieldnames.Contains("apply_baseline") )
                        instance.AddSelectField( "apply_baseline" );
                    }
                    // The statement text is kept for the debug log and for every error message
                    // below.
                    sql = instance.ToString();

                    log.Debug(msg => string.Format(logInfoSql, sql));
                    DataTable table = null;
                    // The choice between a static and an active table is made by the flag, not by
                    // the caller. While the flag is set, every call to this method takes the
                    // active path.
                    if (_registerEvents == false)
                    {
                        table = this.connection.CreateStaticTable(instance);
                    }
                    else
                    {
                        table = this.connection.CreateActiveTable(instance);
                    }
                    log.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString() ));
                    
                    // Despite its name, this counter counts the rows that failed conversion.
                    int recordIsValidCounter = 0;
                    for (elemCounter = 0; elemCounter < table.Rows.Count; elemCounter++)
                    {
                        DataRow row = table.Rows[elemCounter];
                        // Created before the try so the catch block has an object to mark. If
                        // ConvertRecordToObject throws, this placeholder keeps its default values
                        // and is never replaced by a converted row.
                        DaoGcChannel element = new DaoGcChannel();
                        try
                        {
                            // Passes the same exclusion list used to build the select, so the
                            // converter does not read columns that were never fetched.
                            element = this.ConvertRecordToObject( row, excludedFieldnames );
                            returnValueList.Add(element);
                        }
                        catch( Exception exe )
                        {
                            // A row that fails conversion is still returned, marked invalid and
                            // carrying the error text, its row index and the SQL. The list
                            // therefore always has one entry per table row, and callers must check
                            // RecordIsValid.
                            element.RecordIsValid = false;
                            element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, exe.Message, elemCounter.ToString(), sql);
                            returnValueList.Add(element);
                            recordIsValidCounter++;
                            log.Warn(msg => element.RecordIsInvalidInfo);
                        }
                    }
                    // Invalid rows are logged one at a time as warnings and then once more as a
                    // single error with their total. For example, 2 bad rows out of 10 give two
                    // warnings and one error saying '2' records found invalid.
                    if (recordIsValidCounter > 0)
                    {
                        log.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                    }
                    // Event handlers are attached only after all rows have been converted. The
                    // table is then kept in _table so Dispose can detach them later.
                    if (_registerEvents == true)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                        _table = table;
                    }
                }
            }
            catch (Exception e)
            {
                // Covers failures of the query itself or of the table creation. These are logged
                // to the trace and to the event log and then rethrown wrapped, so no partial list
                // is returned.
                string error = string.Format(errCommonErrorLoop2, e.Message, elemCounter.ToString(), sql);
                log.Error(msg => error);                
                this.log.LogEvent(LoggingSeverity.Error, error );
                throw (new DaoGcCommonException(error, e));
            }
            log.Debug(msg => logInfoEnd2);
            return returnValueList;
        }
        /// <param name="identifier">must be <b>NOT</b> null</param>
        /// <param name="excludedFieldnames">. (can be <i>null</i> or <b>empty</b>) Table fieldnames which are not to be returned inside the DataTable; i.e. because they are not needed by the caller</param>
        public DaoGcChannel ReadObject(DaoGcChannelPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);
            string sql = string.Empty;
            DaoGcChannel returnObject = null;
            try
            {
                SqlSelectBuilder instance = new SqlSelectBuilder(dbTable);
                // The same key-based select as QueryList, but the result must be exactly one row.
                instance.AddKeyBase(identifier);
                //Set fields to return
                if( null != excludedFieldnames && excludedFieldnames.Count > 0 )
                {
                 // The same column rule as QueryList: columns are added only for a non-empty
                 // exclusion list, and a null or empty list adds none.
                 if( false == excludedFieldnames.Contains("application_id") )
                    instance.AddSelectField( "application_id" );
                  if( false == excludedFieldnames.Contains("method_id") )
                    instance.AddSelectField( "method_id" );
                  if( false == excludedFieldnames.Contains("channel") )
                    instance.AddSelectField( "channel" );
                  if( false == excludedFieldnames.Contains("detectorapp") )
                    instance.AddSelectField( "detectorapp" );
                  if( false == excludedFieldnames.Contains("detectorref") )
                    instance.AddSelectField( "detectorref" );
                  if( false == excludedFieldnames.Contains("trace_id") )
                    instance.AddSelectField( "trace_id" );
                  if( false == excludedFieldnames.Contains("enable") )
                    instance.AddSelectField( "enable" );
                  if( false == excludedFieldnames.Contains("sample_rate") )
                    instance.AddSelectField( "sample_rate" );
                  if( false == excludedFieldnames.Contains("acquisition_delay") )
                    instance.AddSelectField( "acquisition_delay" );
                  if( false == excludedFieldnames.Contains("meas_units") )
                    instance.AddSelectField( "meas_units" );
                  if( false == excludedFieldnames.Contains("multiplier") )
                    instance.AddSelectField( "multiplier" );
                  if( false == excludedFieldnames.Contains("run_duration") )
                    instance.AddSelectField( "run_duration" );
                  if( false == excludedFieldnames.Contains("balance_limit") )
                    instance.AddSelectField( "balance_limit" );
                  if( false == excludedFieldnames.Contains("devtype") )
                    instance.AddSelectField( "devtype" );
                  if( false == excludedFieldnames.Contains("xmit_enable") )
                    instance.AddSelectField( "xmit_enable" );
                  if( false == excludedFieldnames.Contains("full_unzip") )
                    instance.AddSelectField( "full_unzip" );
                  if( false == excludedFieldnames.Contains("full_results") )
                    instance.AddSelectField( "full_results" );
                  if( false == excludedFieldnames.Contains("new_blends") )
                    instance.AddSelectField( "new_blends" );
                  if( false == excludedFieldnames.Contains("unzip_needed") )
                    instance.AddSelectField( "unzip_needed" );
                  if( false == excludedFieldnames.Contains("apply_baseline") )
                    instance.AddSelectField( "apply_baseline" );
                }
                // Unlike QueryList, this method does not write the statement to the debug trace.
                sql = instance.ToString();

                DataTable table = null;
                // The same flag-driven choice as QueryList, so ReadActiveObject reaches the active
                // path through this call.
                if (_registerEvents == false)
                {
                    table = this.connection.CreateStaticTable(instance);
                }
                else
                {
                    table = this.connection.CreateActiveTable(instance);
                }
                log.Info(msg => string.Format(logInfoCnt, table.Rows.Count) );
                
                // Zero rows and several rows are treated the same way. Both end in the error
                // branch below.
                if(table.Rows.Count == 1 )
                {
                    DataRow row = table.Rows[0];                    
                    DaoGcChannel element = this.ConvertRecordToObject(row, excludedFieldnames );
                    returnObject = element;
                    // The table is kept and hooked only when exactly one row was found. When the
                    // row count is wrong, the table is neither stored nor hooked.
                    if (_registerEvents == true)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                        _table = table;
                    }
                }
                else
                {
                    // This exception is thrown inside the try block, so the catch below catches it
                    // and wraps it again. Callers receive an exception with the common error text
                    // whose inner exception carries the row count message.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error );
                    throw (new DaoGcCommonException(error));
                }
            }
            catch (Exception e)
            {
                {
                    // The statement is included in the message. It is empty if the failure came
                    // before the select was built.
                    string error = string.Format(errCommonError2, e.Message, sql);
                    log.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error );
                    throw( new DaoGcCommonException(error, e));
                }
            }
            log.Debug(msg => logInfoEnd2);
            return returnObject;
        }
        private DaoGcChannel ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames )
        {
            CS3Trace log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);
            // A null exclusion list means every column is read. This also covers an active query
            // that was started with null.
            if( excludedFieldnames == null )
                excludedFieldnames = emptyList;
            DaoGcChannel element = null;
            try
            {
                element = new DaoGcChannel();
				// An excluded column is skipped and its property keeps the default of a new
				// DaoGcChannel. For example, excluding "channel" leaves Channel unread and at its
				// default value.
				if (false == excludedFieldnames.Contains("application_id"))
                element.Application_id = GetInt32FromDbField("application_id", row, 0 );
				if (false == excludedFieldnames.Contains("method_id"))
                element.Method_id = GetInt32FromDbField("method_id", row, 0 );
				if (false == excludedFieldnames.Contains("channel"))
                element.Channel = GetInt32FromDbField("channel", row, 0 );
				// Only the three key columns pass an explicit 0 default. The remaining columns use
				// the overload without a default, whose handling of a missing value belongs to the
				// base class.
				if (false == excludedFieldnames.Contains("detectorapp"))
                element.Detectorapp = GetInt32FromDbField("detectorapp", row );
				if (false == excludedFieldnames.Contains("detectorref"))
                element.Detectorref = GetInt32FromDbField("detectorref", row );
				if (false == excludedFieldnames.Contains("trace_id"))
                element.Trace_id = GetInt32FromDbField("trace_id", row );
				// The column types follow the getter used for each one: integer, boolean, double
				// or string.
				if (false == excludedFieldnames.Contains("enable"))
                element.Enable = GetBooleanFromDbField("enable", row );
				if (false == excludedFieldnames.Contains("sample_rate"))
                element.Sample_rate = GetDoubleFromDbField("sample_rate", row );
				if (false == excludedFieldnames.Contains("acquisition_delay"))
                element.Acquisition_delay = GetDoubleFromDbField("acquisition_delay", row );
				if (false == excludedFieldnames.Contains("meas_units"))
                element.Meas_units = GetStringFromDbField("meas_units", row );
				if (false == excludedFieldnames.Contains("multiplier"))
                element.Multiplier = GetDoubleFromDbField("multiplier", row );
				if (false == excludedFieldnames.Contains("run_duration"))
                element.Run_duration = GetDoubleFromDbField("run_duration", row );
				if (false == excludedFieldnames.Contains("balance_limit"))
                element.Balance_limit = GetDoubleFromDbField("balance_limit", row );
				if (false == excludedFieldnames.Contains("devtype"))
                element.Devtype = GetStringFromDbField("devtype", row );
				if (false == excludedFieldnames.Contains("xmit_enable"))
                element.Xmit_enable = GetInt32FromDbField("xmit_enable", row );
				if (false == excludedFieldnames.Contains("full_unzip"))
                element.Full_unzip = GetInt32FromDbField("full_unzip", row );
				if (false == excludedFieldnames.Contains("full_results"))
                element.Full_results = GetInt32FromDbField("full_results", row );
				if (false == excludedFieldnames.Contains("new_blends"))
                element.New_blends = GetBooleanFromDbField("new_blends", row );
				if (false == excludedFieldnames.Contains("unzip_needed"))
                element.Unzip_needed = GetBooleanFromDbField("unzip_needed", row );
				if (false == excludedFieldnames.Contains("apply_baseline"))
                element.Apply_baseline = GetBooleanFromDbField("apply_baseline", row );
            }
            catch( Exception e)
            {
                {
                    // No SQL is known at this point, so a fixed text stands in the message's
                    // statement slot.
                    string error = string.Format(errCommonError2, e.Message, "n.a.");
                    log.Error(msg => error );
                    this.log.LogEvent(LoggingSeverity.Error, error );
                    throw (new DaoGcCommonException(error, e));
                }
            }
            log.Debug(msg => logInfoEnd2);
            return element;
        }
        public bool UpdateObject(DaoGcChannel obj)
        {
            CS3Trace log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);
            log.Debug(input => obj.ToString());
            // The result is only ever true on return, because every failure path throws instead of
            // returning false.
            bool result = false;
            string sql = string.Empty;            
            try
            {
                // Only the fields the object marks as used are written, so a partially filled
                // object updates only those columns.
                SqlUpdateBuilder instance = new SqlUpdateBuilder(dbTable);
                // Only the three columns passed true here are the same three that DeleteObject
                // uses as arguments and that mapOriginalPrimaryKeyToDao reads from a deleted row.
                // Every other column is passed false.
                if (obj.IsFieldUsed("application_id"))
                    instance.AddValueField("application_id", obj.Application_id, true);
                if (obj.IsFieldUsed("method_id"))
                    instance.AddValueField("method_id", obj.Method_id, true);
                if (obj.IsFieldUsed("channel"))
                    instance.AddValueField("channel", obj.Channel, true);
                if (obj.IsFieldUsed("detectorapp"))
                    instance.AddValueField("detectorapp", obj.Detectorapp, false);
                if (obj.IsFieldUsed("detectorref"))
                    instance.AddValueField("detectorref", obj.Detectorref, false);
                if (obj.IsFieldUsed("trace_id"))
                    instance.AddValueField("trace_id", obj.Trace_id, false);
                if (obj.IsFieldUsed("enable"))
                    instance.AddValueField("enable", obj.Enable, false);
                if (obj.IsFieldUsed("sample_rate"))
                    instance.AddValueField("sample_rate", obj.Sample_rate, false);
                if (obj.IsFieldUsed("acquisition_delay"))
                    instance.AddValueField("acquisition_delay", obj.Acquisition_delay, false);
                if (obj.IsFieldUsed("meas_units"))
                    instance.AddValueField("meas_units", obj.Meas_units, false);
                if (obj.IsFieldUsed("multiplier"))
                    instance.AddValueField("multiplier", obj.Multiplier, false);
                if (obj.IsFieldUsed("run_duration"))
                    instance.AddValueField("run_duration", obj.Run_duration, false);
                if (obj.IsFieldUsed("balance_limit"))
                    instance.AddValueField("balance_limit", obj.Balance_limit, false);
                if (obj.IsFieldUsed("devtype"))
                    instance.AddValueField("devtype", obj.Devtype, false);
                if (obj.IsFieldUsed("xmit_enable"))
                    instance.AddValueField("xmit_enable", obj.Xmit_enable, false);
                if (obj.IsFieldUsed("full_unzip"))
                    instance.AddValueField("full_unzip", obj.Full_unzip, false);
                if (obj.IsFieldUsed("full_results"))
                    instance.AddValueField("full_results", obj.Full_results, false);
                if (obj.IsFieldUsed("new_blends"))
                    instance.AddValueField("new_blends", obj.New_blends, false);
                if (obj.IsFieldUsed("unzip_needed"))
                    instance.AddValueField("unzip_needed", obj.Unzip_needed, false);
                if (obj.IsFieldUsed("apply_baseline"))
                    instance.AddValueField("apply_baseline", obj.Apply_baseline, false);
                sql = instance.ToString();
                log.Debug(msg => string.Format(logInfoSql, sql));
                // Succeeds even when no row matches. The number of affected rows is not checked.
                this.connection.ExecuteNonQuery(instance);
                result = true;
            }
            catch( Exception e)
            {
                {
                    result = false;
                    string error = string.Format(errCommonError2, e.Message, sql);
                    log.Error(msgRetrieveError => error );
                    this.log.LogEvent(LoggingSeverity.Error, error );
                    throw( new DaoGcCommonException(error, e));
                }
            }
            log.Debug(msg => logInfoEnd2);
            return result;
        }
        public bool InsertObject(DaoGcChannel obj)
		{
            CS3Trace log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);
            log.Debug(input => obj.ToString());
            bool result = false;
            string sql = string.Empty;            
            try
            {
                // As with updates, only the fields marked as used are included, so columns left
                // unused are absent from the insert statement.
                SqlInsertBuilder instance = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("application_id"))
                    instance.AddValueField("application_id", obj.Application_id);
                if (obj.IsFieldUsed("method_id"))
                    instance.AddValueField("method_id", obj.Method_id);
                if (obj.IsFieldUsed("channel"))
                    instance.AddValueField("channel", obj.Channel);
                if (obj.IsFieldUsed("detectorapp"))
                    instance.AddValueField("detectorapp", obj.Detectorapp);
                if (obj.IsFieldUsed("detectorref"))
                    instance.AddValueField("detectorref", obj.Detectorref);
                if (obj.IsFieldUsed("trace_id"))
                    instance.AddValueField("trace_id", obj.Trace_id);
                if (obj.IsFieldUsed("enable"))
                    instance.AddValueField("enable", obj.Enable);
                if (obj.IsFieldUsed("sample_rate"))
                    instance.AddValueField("sample_rate", obj.Sample_rate);
                if (obj.IsFieldUsed("acquisition_delay"))
                    instance.AddValueField("acquisition_delay", obj.Acquisition_delay);
                if (obj.IsFieldUsed("meas_units"))
                    instance.AddValueField("meas_units", obj.Meas_units);
                if (obj.IsFieldUsed("multiplier"))
                    instance.AddValueField("multiplier", obj.Multiplier);
                if (obj.IsFieldUsed("run_duration"))
                    instance.AddValueField("run_duration", obj.Run_duration);
                if (obj.IsFieldUsed("balance_limit"))
                    instance.AddValueField("balance_limit", obj.Balance_limit);
                if (obj.IsFieldUsed("devtype"))
                    instance.AddValueField("devtype", obj.Devtype);
                if (obj.IsFieldUsed("xmit_enable"))
                    instance.AddValueField("xmit_enable", obj.Xmit_enable);
                if (obj.IsFieldUsed("full_unzip"))
                    instance.AddValueField("full_unzip", obj.Full_unzip);
                if (obj.IsFieldUsed("full_results"))
                    instance.AddValueField("full_results", obj.Full_results);
                if (obj.IsFieldUsed("new_blends"))
                    instance.AddValueField("new_blends", obj.New_blends);
                if (obj.IsFieldUsed("unzip_needed"))
                    instance.AddValueField("unzip_needed", obj.Unzip_needed);
                if (obj.IsFieldUsed("apply_baseline"))
                    instance.AddValueField("apply_baseline", obj.Apply_baseline);
                sql = instance.ToString();
                log.Debug(msg => string.Format(logInfoSql, sql));
                // Any failure here, for example a rejected duplicate key, ends in the catch block
                // and is rethrown wrapped, not returned as false.
                this.connection.ExecuteNonQuery(instance);
                result = true;
            }
            catch( Exception e)
            {
                {
                    result = false;
                    string error = string.Format(errCommonError2, e.Message, sql);
                    log.Error(msgRetrieveError => error );
                    this.log.LogEvent(LoggingSeverity.Error, error );
                    throw( new DaoGcCommonException(error, e));
                }
            }
            log.Debug(msg => logInfoEnd2);
            return result;
		}
        public bool DeleteObject(DaoGcChannel obj)
        {
                CS3Trace log = OBJECT.CS3Trace(this);
                log.Debug(msg => logInfoBeg2);
                log.Debug(input => obj.ToString());
                bool result = false;
                string sql = "";
                try
                {
                    // The row to delete is identified only by the three key values, whatever else
                    // the object contains.
                    SqlDeleteBuilder instance = new SqlDeleteBuilder(dbTable);
                    // The key values are read directly, without the IsFieldUsed checks that the
                    // update and insert methods apply.
                    instance.AddValueArgument("application_id", obj.Application_id );
                    instance.AddValueArgument("method_id", obj.Method_id );
                    instance.AddValueArgument("channel", obj.Channel );
                    sql = instance.ToString();
                    log.Debug(msg => string.Format(logInfoSql, sql));
                    // Reports true even when no row matched the key. A failure throws instead.
                    this.connection.ExecuteNonQuery(instance);
                    result = true;
                }
                catch (Exception e)
                {
                    {
                        result = false;
                        string error = string.Format(errCommonError2, e.Message, sql);
                        log.Error(msgRetrieveError => error);
                        this.log.LogEvent(LoggingSeverity.Error, error);
                        throw (new DaoGcCommonException(error, e));
                    }
                }
                log.Debug(msg => logInfoEnd2);
                return result;
        }
        /// <summary>
        /// Returns a new empty DaoGcChannel without touching the database.
        /// </summary>
        public DaoGcChannel CreateObject()
        {
            return new DaoGcChannel();
        } 
        #region Support for DataAccessEvents
        /// <summary>
        /// Turns this accessor into a watcher of a single row. The flag is set first, so that the
        /// following ReadObject call creates an active table and hooks its events.
        /// </summary>
        public DaoGcChannel ReadActiveObject(DaoGcChannelPrimaryKey identifier, IList<string> excludedFieldnames )
        {            
            // Only one active query is allowed per instance. Because nothing shown clears the
            // flag, a second active call always throws, even after Dispose.
            if (_registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // The flag is set before the read. If ReadObject then throws, the flag stays set and
            // no table is stored.
            _registerEvents = true;
            // Kept so the change handlers later convert rows with the same columns that this query
            // selected.
            this._excludedFieldnames = excludedFieldnames;
            DaoGcChannel eventValue = this.ReadObject(identifier, excludedFieldnames);
            return eventValue;
        }
        /// <summary>
        /// The list counterpart of ReadActiveObject. It follows the same one-active-query rule and
        /// the same order of setting the flag before calling QueryList.
        /// </summary>
        public IList<DaoGcChannel> QueryActiveList(DaoGcChannelPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if( _registerEvents == true)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // register for updates
            _registerEvents = true;
            this._excludedFieldnames = excludedFieldnames;
            IList<DaoGcChannel> eventValueList = this.QueryList(identifier, excludedFieldnames);
            return (eventValueList); 
        }
        
        /// <summary>
        /// Raised by the active table. Only rows in the Modified state (reported as Update) or the
        /// Added state (reported as Insert) produce a notification. Other states are ignored, for
        /// example Unchanged after changes are accepted.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // A row that cannot be converted makes ConvertRecordToObject throw inside this event
            // handler, and the exception leaves the handler unhandled.
            if (null != row && DataRowState.Modified == row.RowState)
            {
                DaoGcChannel element = this.ConvertRecordToObject(row, _excludedFieldnames);
                if (null != DaoUpdateEvent)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcChannel>(element, ActiveDataNotificationType.Update));
                }
            }
            else if (null != row && DataRowState.Added == row.RowState)
            {
                // Added rows are converted with the stored exclusion list, just like modified
                // rows.
                DaoGcChannel element = this.ConvertRecordToObject(row, _excludedFieldnames);
                if (null != DaoUpdateEvent)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcChannel>(element, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Reports a removed row as a Delete notification.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only rows that are still in the Deleted state are reported.
            if (null != row && DataRowState.Deleted == row.RowState)
            {
                // A DataRow in the Deleted state exposes only its original version, so only the
                // three key columns are taken from that version. The other properties keep their
                // defaults.
                DaoGcChannel element = mapOriginalPrimaryKeyToDao(row);
                if (null != DaoUpdateEvent)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcChannel>(element, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Builds a key-only DaoGcChannel for delete notifications. It reads the original version
        /// of the row through DataConversionHelper instead of the current version.
        /// </summary>
        private static DaoGcChannel mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcChannel element = new DaoGcChannel();            
			element.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row );
			element.Method_id = DataConversionHelper.GetInt32FromOriginalDbField("method_id", row );
			element.Channel = DataConversionHelper.GetInt32FromOriginalDbField("channel", row );
            return element;
        }
                
        /// <summary>
        /// Raised for inserts, updates and deletes in the active table. Each handler receives a
        /// DaoGcChannel and the kind of change. A null event means no subscriber, and the handlers
        /// above check for that.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcChannel>> DaoUpdateEvent;
        #endregion
        #region Interface for WCF end point         
        /// <summary>
        /// The WCF-facing overloads pass the shared empty list, so all columns are selected and
        /// converted.
        /// </summary>
        public IList<DaoGcChannel> QueryActiveList(DaoGcChannelPrimaryKey identifier )
        {
            // Enforces the same one-active-query rule as the two-argument overload.
            return (QueryActiveList(identifier, emptyList));
        }
        public DaoGcChannel ReadActiveObject(DaoGcChannelPrimaryKey identifier )
        {
            return this.ReadActiveObject(identifier, emptyList);
        }           
        public IList<DaoGcChannel> QueryList(DaoGcChannelPrimaryKey identifier )
        {
            return (QueryList(identifier, emptyList));
        }
        public DaoGcChannel ReadObject(DaoGcChannelPrimaryKey identifier )
        {
            return this.ReadObject(identifier, emptyList);
        }           
        #endregion

        /// <summary>
        /// Detaches the handlers and disposes the active table, if one was stored. Calling it again
        /// does nothing, because _table is set to null afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // A new delegate over the same method and instance is equal to the one that was
                // added, so this removes the handler attached at query time.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // Disposing does not reset _registerEvents, so this instance cannot start another
                // active query afterwards.
                _table.Dispose();
                _table = null;
            }
        }
    }

}
