/*
 * Reads, inserts, updates and deletes rows of the sys_hardware table through SQL builders and a
 * shared connection, and maps each row to a DaoGcSysHardware with six columns. QueryList returns
 * many rows and ReadObject exactly one. Both build the same select and use ConvertRecordToObject
 * to turn rows into objects. The active variants set a flag before delegating, which makes those
 * reads request a live table and subscribe to its row events. Later row changes are mapped back
 * into objects and raised as DaoUpdateEvent notifications; Dispose detaches the handlers and
 * releases the live table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// TableAccessor for dbTable sys_hardware
    /// </summary>
    internal class DaoGcSysHardwareAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysHardware, DaoGcSysHardwarePrimaryKey>
    {
        /// <summary>
        /// Table name passed to every SQL builder in this class, so every statement built here
        /// targets sys_hardware.
        /// </summary>
        private const string dbTable = "sys_hardware";
        /// <summary>
        /// Live table kept from an active query so Dispose can unsubscribe its row events and
        /// release it; it stays null after plain reads.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Set only by ReadActiveObject or QueryActiveList before they delegate. While true, reads
        /// create an active table and attach row handlers, and a further active call throws.
        /// </summary>
        private bool _registerEvents;
        
        /// <summary>
        /// Queries the list.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="excludedFieldnames">The excluded fieldnames.</param>
        /// <returns></returns>
        public IList<DaoGcSysHardware> QueryList(DaoGcSysHardwarePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            // Invalid rows are added too, flagged, so the list holds one entry per returned row.
            var lstItem = new List<DaoGcSysHardware>();

            // The index is declared outside the loop so the outer catch can report how far the
            // loop got when the failure happened.
            int i = 0;
            // Starts empty, so a failure raised before the statement is built is reported with
            // empty SQL text.
            var sql = string.Empty;
            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                // The key's setters call AddProperty only for properties that were actually
                // assigned, so only those can reach the builder as selection criteria.
                sqlSelect.AddKeyBase(identifier);

                // With a null or empty exclusion list no column is added here and the column
                // choice is left to the builder. Otherwise each of the six columns not excluded is
                // added; excluding "pic_id" selects the other five.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    
                    if (!excludedFieldnames.Contains("hrdwr_id")) sqlSelect.AddSelectField("hrdwr_id");
                        
                
                    if (!excludedFieldnames.Contains("type")) sqlSelect.AddSelectField("type");
                        
                
                    if (!excludedFieldnames.Contains("status")) sqlSelect.AddSelectField("status");
                        
                
                    if (!excludedFieldnames.Contains("module_id")) sqlSelect.AddSelectField("module_id");
                        
                
                    if (!excludedFieldnames.Contains("channel")) sqlSelect.AddSelectField("channel");
                        
                
                    if (!excludedFieldnames.Contains("pic_id")) sqlSelect.AddSelectField("pic_id");
                        
                }

                sql = sqlSelect.ToString();
                 trace.Debug(msg => string.Format(logInfoSql, sql));


                DataTable table = null;

                // Plain reads take a static table. After an active call the table is created
                // active so that its later row changes can raise events.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelect);
                }

                //Number of records
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString() ));

                // Counts rows whose conversion failed, despite its name; any nonzero value
                // produces one summary error after the loop.
                var recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // A blank object is created before the try so the catch still has something to
                    // flag and add when conversion throws and the assignment below never happens.
                    var element = new DaoGcSysHardware();

                    try
                    {
                        // ConvertRecordToObject already logs and wraps its own failure. Here that
                        // exception is caught again so that one bad row does not abort the whole
                        // list.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        lstItem.Add(element);
                    }
                    catch (Exception ex)
                    {
                        element.RecordIsValid = false;
                        // The text carries the exception message, the row index and the SQL; a
                        // failure on the third row records index 2.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        lstItem.Add(element);
                        recordIsValidCounter++;

                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                if (recordIsValidCounter > 0)
                {
                    // A single summary error gives the count of failed rows; three bad rows log
                    // "'3' records found invalid".
                    trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row has been converted, so the rows
                // already loaded produce no DaoUpdateEvent. The table is kept so Dispose can
                // release it.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }

            }
            catch (Exception e)
            {
                // Any failure, including one from table creation or from attaching handlers, is
                // logged and rethrown as DaoGcCommonException. The index is 0 if the loop never
                // ran and Rows.Count if it had finished.
                var error = string.Format(errCommonErrorLoop2, e.Message, i.ToString() , sql);
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);
            return lstItem;
        }    

        /// <summary>
        /// Reads the object.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="excludedFieldnames">The excluded fieldnames.</param>
        /// <returns></returns>
        public DaoGcSysHardware ReadObject(DaoGcSysHardwarePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            var sql = string.Empty;
            DaoGcSysHardware element = null;

            try
            {
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                sqlSelect.AddKeyBase(identifier);

                // Same column selection as in QueryList; both sets of six checks must match the
                // columns ConvertRecordToObject reads.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    
                    if (!excludedFieldnames.Contains("hrdwr_id")) sqlSelect.AddSelectField("hrdwr_id");
                        
                
                    if (!excludedFieldnames.Contains("type")) sqlSelect.AddSelectField("type");
                        
                
                    if (!excludedFieldnames.Contains("status")) sqlSelect.AddSelectField("status");
                        
                
                    if (!excludedFieldnames.Contains("module_id")) sqlSelect.AddSelectField("module_id");
                        
                
                    if (!excludedFieldnames.Contains("channel")) sqlSelect.AddSelectField("channel");
                        
                
                    if (!excludedFieldnames.Contains("pic_id")) sqlSelect.AddSelectField("pic_id");
                        
                }

                // Unlike QueryList, the statement is not traced here; it is kept only for the
                // error message.
                sql = sqlSelect.ToString();
                
                DataTable table = null;

                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelect);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelect);
                }

                //Number of records
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count ));

                // Exactly one row is required, so zero rows and two rows both take the else
                // branch.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    element = ConvertRecordToObject(row, excludedFieldnames);

                    // Events are attached only when the single row was found; for any other count
                    // the live table is not kept.
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                }
                else
                {
                    // This exception is thrown inside the try, so the catch below wraps it once
                    // more with the SQL text. The caller gets a DaoGcCommonException whose inner
                    // exception holds the row-count error.
                    var error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }

            }
            catch (Exception e)
            {
                var error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }
            
            trace.Debug(msg => logInfoEnd2);
            return element;
        }

        
        /// <summary>
        /// Converts the record to object.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="excludedFieldnames">The excluded fieldnames.</param>
        /// <returns></returns>
        private DaoGcSysHardware ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            // A null list is replaced by the shared empty list, so all six properties are filled.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }
            DaoGcSysHardware element = null;

            try
            {
                element = new DaoGcSysHardware();

                // An excluded column is skipped and keeps the default of a new DaoGcSysHardware.
                // The two string columns use the string reader and the other four the Int32
                // reader.
                if (!excludedFieldnames.Contains("hrdwr_id")) element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                if (!excludedFieldnames.Contains("type")) element.Type = GetInt32FromDbField("type", row);
                if (!excludedFieldnames.Contains("status")) element.Status = GetInt32FromDbField("status", row);
                if (!excludedFieldnames.Contains("module_id")) element.Module_id = GetStringFromDbField("module_id", row);
                if (!excludedFieldnames.Contains("channel")) element.Channel = GetInt32FromDbField("channel", row);
                if (!excludedFieldnames.Contains("pic_id")) element.Pic_id = GetInt32FromDbField("pic_id", row);
            }   catch (Exception e)
            {
                // No SQL is available at this level, so "n.a." fills the place where the statement
                // would appear.
                var error = string.Format(errCommonError2, e.Message, "n.a.");
                trace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }
            
            trace.Debug(msg => logInfoEnd2);
            return element;
        }
        
        /// <summary>
        /// Updates the object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public bool UpdateObject(DaoGcSysHardware obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString() );
            bool result = false;

            var sql = string.Empty;
            try
            {
                SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);

                // Only properties for which IsFieldUsed is true are passed to the builder. The
                // third argument is true only for hrdwr_id, the column that DeleteObject and the
                // delete mapping use to identify a row.
                if (obj.IsFieldUsed("hrdwr_id")) sqlUpdate.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                if (obj.IsFieldUsed("type")) sqlUpdate.AddValueField("type", obj.Type, false);
                if (obj.IsFieldUsed("status")) sqlUpdate.AddValueField("status", obj.Status, false);
                if (obj.IsFieldUsed("module_id")) sqlUpdate.AddValueField("module_id", obj.Module_id, false);
                if (obj.IsFieldUsed("channel")) sqlUpdate.AddValueField("channel", obj.Channel, false);
                if (obj.IsFieldUsed("pic_id")) sqlUpdate.AddValueField("pic_id", obj.Pic_id, false);

                sql = sqlUpdate.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                // perform update
                connection.ExecuteNonQuery(sqlUpdate);
                // Set only after ExecuteNonQuery returns, and every failure path throws, so the
                // method returns true or raises an exception. The return value of ExecuteNonQuery
                // is not used.
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                var error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }


        /// <summary>
        /// Inserts the object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public bool InsertObject(DaoGcSysHardware obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString() );
            bool result = false;

            var sql = string.Empty;
            try
            {
                SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);

                // As in UpdateObject, only fields marked used are written, but no column gets the
                // extra flag.
                if (obj.IsFieldUsed("hrdwr_id")) sqlInsert.AddValueField("hrdwr_id", obj.Hrdwr_id);
                if (obj.IsFieldUsed("type")) sqlInsert.AddValueField("type", obj.Type);
                if (obj.IsFieldUsed("status")) sqlInsert.AddValueField("status", obj.Status);
                if (obj.IsFieldUsed("module_id")) sqlInsert.AddValueField("module_id", obj.Module_id);
                if (obj.IsFieldUsed("channel")) sqlInsert.AddValueField("channel", obj.Channel);
                if (obj.IsFieldUsed("pic_id")) sqlInsert.AddValueField("pic_id", obj.Pic_id);

                sql = sqlInsert.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                
                // perform insert
                connection.ExecuteNonQuery(sqlInsert);
                // As in UpdateObject, the method returns true or throws; it never returns false.
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                var error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }


        /// <summary>
        /// Deletes the object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public bool DeleteObject(DaoGcSysHardware obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString() );
            bool result = false;
            var sql = "";
            try
            {
                SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable);
                // The delete is driven by hrdwr_id alone, and the other properties of obj play no
                // part.
                sqlDelete.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = sqlDelete.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlDelete);
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                var error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }
            trace.Debug(msg => logInfoEnd2);
            return result;
        }

     
        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <returns></returns>
        public DaoGcSysHardware CreateObject()
        {
            // Returns the same starting state that ConvertRecordToObject fills, with nothing
            // marked.
            return new DaoGcSysHardware();    
        }

        #region IActiveTableAccessor implementation
        /// <summary>
        /// Event log used alongside the trace in every catch, so each error is written to both.
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Exclusion list remembered from the active call so that row events convert changed rows
        /// with the same columns as the initial read.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        
        /// <summary>
        /// Reads active object.
        /// </summary>
        /// <param name="identifier">Identifier.</param>
        /// <returns>The object.</returns>
        public DaoGcSysHardware ReadActiveObject(DaoGcSysHardwarePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // This guard, together with the flag set below, limits an accessor to one active
            // query. The flag is set before the read so that the read creates an active table.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            // Stored as passed. A null list is replaced with the empty list inside
            // ConvertRecordToObject at each conversion.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }
        
        /// <summary>
        /// Queries active list.
        /// </summary>
        /// <param name="identifier">Identifier.</param>
        /// <returns>The list.</returns>
        public IList<DaoGcSysHardware> QueryActiveList(DaoGcSysHardwarePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same one-active-query guard as ReadActiveObject, shared through the same flag, so
            // mixing the two also throws.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Handles change in table.
        /// Called by active query.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Object containing information about data change event.</param>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {

            DataRow row = e.Row;
            if (row != null)
            {
                // Modified rows are reported as Update and Added rows as Insert. Any other state,
                // such as a row whose changes were just accepted and is now Unchanged, raises
                // nothing.
                if (row.RowState == DataRowState.Modified)
                {
                    // If conversion throws, the exception leaves this handler and reaches whatever
                    // code changed the row.
                    DaoGcSysHardware changedRecord = ConvertRecordToObject(row, _excludedFieldnames);
                    if (DaoUpdateEvent != null)
                    {
                        this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysHardware>(changedRecord, ActiveDataNotificationType.Update));
                    }
                } else if (row.RowState == DataRowState.Added)
                {
                    DaoGcSysHardware addedRecord = ConvertRecordToObject(row, _excludedFieldnames);
                    if (DaoUpdateEvent != null)
                    {
                        this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysHardware>(addedRecord, ActiveDataNotificationType.Insert));
                    }
                }
            }
        }

        /// <summary>
        /// Handles deletion in table.
        /// Called by active query.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Object containing information about data change event.</param>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {

            DataRow row = e.Row;
            if (row != null)
            {
                // RowDeleted is acted on only for rows in the Deleted state; other states raise no
                // notification.
                if (row.RowState == DataRowState.Deleted)
                {
                    // A deleted row's current values cannot be read through System.Data, so the
                    // key is taken from the row's original version.
                    DaoGcSysHardware removedRecord = mapOriginalPrimaryKeyToDao(row);
                    if (DaoUpdateEvent != null)
                    {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysHardware>(removedRecord, ActiveDataNotificationType.Delete));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the key off delete information.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        private static DaoGcSysHardware mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcSysHardware daoObj = new DaoGcSysHardware();
            
            // Only hrdwr_id is filled, so a Delete notification carries an object with just that
            // column set.
            daoObj.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            
            return daoObj;
        }

        /// <summary>
        /// Event called if active data changed.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysHardware>> DaoUpdateEvent;

        #endregion // IActiveTableAccessor Implementation        

        #region ITableAccessor implementation

        
        /// <summary>
        /// Used, when no SelectionKeyBase was used when query was called
        /// Queries the active list.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public IList<DaoGcSysHardware> QueryActiveList(DaoGcSysHardwarePrimaryKey identifier)
        {
            // The convenience overloads pass the shared empty list, so all six columns are
            // converted.
            return QueryActiveList(identifier, emptyList);
        }
        
        /// <summary>
        /// Used, when no SelectionKeyBase was used when query was called
        /// Reads the active object.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public DaoGcSysHardware ReadActiveObject(DaoGcSysHardwarePrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }
        
        
        /// <summary>
        /// Used, when no SelectionKeyBase was used when query was called
        /// Queries the list.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public IList<DaoGcSysHardware> QueryList(DaoGcSysHardwarePrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }
        
        /// <summary>
        /// Used, when no SelectionKeyBase was used when query was called
        /// Reads the object.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public DaoGcSysHardware ReadObject(DaoGcSysHardwarePrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        #endregion // ITableAccessor implementation

        /// <summary>
        /// The list of excluded fields, when no fieldnames are in the ExcludedFields attribute
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Dispose accessor
        /// </summary>
        public override void Dispose()
        {
            // The table exists here only after an active query. Handlers are removed before
            // disposal so no further events reach this accessor, and the field is cleared so a
            // second Dispose does nothing.
            if (_table != null)
            {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;
                _table.Dispose();
                _table = null;
            }
        }
    }
}
