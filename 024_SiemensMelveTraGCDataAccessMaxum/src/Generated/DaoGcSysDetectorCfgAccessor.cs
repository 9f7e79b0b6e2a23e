/*
 * Reads, inserts, updates and deletes rows of the sys_detector_cfg table, turning each row into a
 * DaoGcSysDetectorCfg through the SQL builder classes and the inherited connection. Queries build
 * a select keyed by the identifier, optionally limited to non-excluded columns, and
 * ConvertRecordToObject maps each returned DataRow with the same exclusions. The active variants
 * set _registerEvents before delegating to QueryList or ReadObject. Those methods then request an
 * active table, hook its RowChanged and RowDeleted events and keep it in _table, so later row
 * changes are re-raised as DaoUpdateEvent notifications. One active query is allowed per instance,
 * and Dispose unhooks and releases the stored table. Failures inside the CRUD methods are traced,
 * logged and rethrown as DaoGcCommonException.
 */
#pragma warning disable
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    ///    Provides CRUD access to database table sys_detector_cfg .<br />
    ///     
    /// </summary>
    internal class DaoGcSysDetectorCfgAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDetectorCfg, DaoGcSysDetectorCfgPrimaryKey> 
    {
        #region fields

        /// <summary>
        /// logging object
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Table name handed to every SQL builder in this class, so all statements built here
        /// target this single table.
        /// </summary>
        private const string dbTable = "sys_detector_cfg";

        /// <summary>
        /// Exclusion list remembered by the active query calls, so the row event handlers convert
        /// changed rows with the same columns omitted as the first read. Referencing emptyList here
        /// works because static fields are initialised before any instance field initialiser runs.
        /// A caller may store null here; ConvertRecordToObject treats that like an empty list.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Empty list for dummy purpose, we have a lot of signatures needing <c>excludedFieldnames</c> and currently do not need these lists.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Active table from the last active query. It is set only when _registerEvents is true and
        /// the query got far enough to hook events, and it is released in Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Set by ReadActiveObject or QueryActiveList before they delegate. It switches QueryList
        /// and ReadObject to an active table with event hooks. Nothing in this class clears it, so
        /// a second active call on the same instance throws.
        /// </summary>
        private bool _registerEvents = false;

        /// <inheritdoc />
        public event EventHandler<GenericEventArgs<DaoGcSysDetectorCfg>> DaoUpdateEvent;

        #endregion fields

        /// <summary>
        /// TableAccess for <c>sys_detector_cfg</c> table which need <em>queryList</em> method.
        /// </summary>
        public DaoGcSysDetectorCfgAccessor() { }

        #region querylist

        /// <summary>
        /// <em>Query</em> a database result based on query mask <c>identifier</c>.
        /// </summary>
        /// <param name="identifier">Key data used for query database,
        /// hand over null value for providing no key data.
        /// </param>
        /// <param name="excludedFieldnames">
        /// Additional list of fields to be excludded from return values.
        /// Can be applied for example in case of performance issues due to large field content.
        /// Hand over null value for no exclusion at all.
        /// </param>
        /// <returns>Casted query result table.</returns>
        /// <exception cref="DaoGcCommonException">Any execption will be cast and handed over as DaoGcCommonException/></exception>
        /// <remarks>The methods provided in this class won't handle exceptions internally except logging the occurred problems.</remarks>
        public IList<DaoGcSysDetectorCfg> QueryList(DaoGcSysDetectorCfgPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);

            // Every table row adds exactly one entry, valid or marked invalid, so on a normal
            // return the list length equals the number of rows read.
            IList<DaoGcSysDetectorCfg> resultList = new List<DaoGcSysDetectorCfg>();

            // Declared outside the try so the outer catch can report the index of the row being
            // processed when the failure happened. It stays 0 if the failure came before the loop.
            int i = 0;
            // Counts rows whose conversion failed, for the single summary error traced after the
            // loop.
            int recordIsValidCounter = 0;
            // Kept outside the try so the error message can include the statement text, or an
            // empty string if building the statement failed.
            var sql = string.Empty;
            try
            {
				var selectBuilder = new SqlSelectBuilder(dbTable);
				selectBuilder.AddKeyBase(identifier);

                // Handle excluded fields.... add each field which is not in blacklist
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {if (!excludedFieldnames.Contains("hrdwr_id")){selectBuilder.AddSelectField("hrdwr_id");}if (!excludedFieldnames.Contains("type")){selectBuilder.AddSelectField("type");}if (!excludedFieldnames.Contains("status")){selectBuilder.AddSelectField("status");}if (!excludedFieldnames.Contains("module_id")){selectBuilder.AddSelectField("module_id");}if (!excludedFieldnames.Contains("channel")){selectBuilder.AddSelectField("channel");}if (!excludedFieldnames.Contains("pic_id")){selectBuilder.AddSelectField("pic_id");}if (!excludedFieldnames.Contains("detector_channel")){selectBuilder.AddSelectField("detector_channel");}if (!excludedFieldnames.Contains("signal_ai")){selectBuilder.AddSelectField("signal_ai");}if (!excludedFieldnames.Contains("balance_ao")){selectBuilder.AddSelectField("balance_ao");}if (!excludedFieldnames.Contains("gain_do")){selectBuilder.AddSelectField("gain_do");}if (!excludedFieldnames.Contains("flamesense_di")){selectBuilder.AddSelectField("flamesense_di");}if (!excludedFieldnames.Contains("flameignite_do")){selectBuilder.AddSelectField("flameignite_do");}
                }
                
                // With a null or empty exclusion list no select field was added above, and the
                // column choice is left to the builder. With a list such as ["signal_ai"], the
                // other eleven columns are added explicitly.
                sql = selectBuilder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                // Create data table by one of two ways.
                DataTable table = null;
                // CreateStaticTable serves ordinary queries. CreateActiveTable is used only when
                // an active variant has set _registerEvents, and the row events of that table are
                // hooked after the loop.
                if(!_registerEvents) {
          		    table = connection.CreateStaticTable(selectBuilder);
                } else {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // iterate along table
                for (i = 0; i < table.Rows.Count; i++)
                {
                    var row = table.Rows[i];
                    // Created before the try so that, if conversion throws, this empty object is
                    // the one marked invalid and added. In that case the assignment below never
                    // takes place.
                    DaoGcSysDetectorCfg element = new DaoGcSysDetectorCfg();

                    try
                    {
                        // ConvertRecordToObject applies the same exclusions as the select, so
                        // excluded properties keep the values a new object starts with.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        resultList.Add(element);
                    }
                    catch (Exception e)
                    {
						// Example: with five rows where row 2 fails, the list gets five entries.
						// The third is marked invalid with the message, index 2 and the SQL, and
						// recordIsValidCounter ends at 1.
						element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                        resultList.Add(element);
                        recordIsValidCounter++;

                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    } 
                } // for
                
                // One summary error per call, such as " '1' records found invalid", comes on top
                // of the per-row warnings. The method still returns the list normally.
                if (recordIsValidCounter > 0)
				{
					trace.Error(msg => string.Format(errCommonError2,
							string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql)
					);
				}

                // Hooks are attached only after every row has been handled, and the table is kept
                // so Dispose can detach them. If an exception occurs earlier, no hooks are
                // attached but _registerEvents stays set.
                if(_registerEvents) {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            } catch (Exception e) {
                // Failures outside the per-row handling, such as building the statement or
                // creating the table, end the query. The message carries the row index reached and
                // the SQL, and the cause is wrapped in DaoGcCommonException.
                string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            } // try

            trace.Debug(msg => logInfoEnd2);
            return resultList;
        } // queryList

        #endregion querylist

        /// <summary>
        /// Reads <em>one</em> record based on primary key.
        /// </summary>
        /// <param name="identifier">DTO based mask to be filled in query key fields.</param>
        /// <param name="excludedFieldnames">
        /// Additional list of fields to be excludded from return values.
        /// Can be applied for example in case of performance issues due to large field content.
        /// Hand over null value for no exclusion at all.
        /// </param>
        /// <returns>DTO on parameter <c>identifier</c>.</returns>
        /// <exception cref="DaoGcCommonException">Any execption will reported as DaoGcCommonException</exception>
        public DaoGcSysDetectorCfg ReadObject(DaoGcSysDetectorCfgPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);

            var sql = string.Empty;
            // Stays null only on paths that throw. A normal return always carries a converted row.
            DaoGcSysDetectorCfg resultValue = null;
            try
            {
				var selectBuilder = new SqlSelectBuilder(dbTable);
				selectBuilder.AddKeyBase(identifier);

                // Handle excluded fields.... add each field which is not in blacklist
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Same column filtering as in QueryList. With a null or empty list no field is
                    // added, and ConvertRecordToObject then reads every column.
                    if (!excludedFieldnames.Contains("hrdwr_id")){selectBuilder.AddSelectField("hrdwr_id");}if (!excludedFieldnames.Contains("type")){selectBuilder.AddSelectField("type");}if (!excludedFieldnames.Contains("status")){selectBuilder.AddSelectField("status");}if (!excludedFieldnames.Contains("module_id")){selectBuilder.AddSelectField("module_id");}if (!excludedFieldnames.Contains("channel")){selectBuilder.AddSelectField("channel");}if (!excludedFieldnames.Contains("pic_id")){selectBuilder.AddSelectField("pic_id");}if (!excludedFieldnames.Contains("detector_channel")){selectBuilder.AddSelectField("detector_channel");}if (!excludedFieldnames.Contains("signal_ai")){selectBuilder.AddSelectField("signal_ai");}if (!excludedFieldnames.Contains("balance_ao")){selectBuilder.AddSelectField("balance_ao");}if (!excludedFieldnames.Contains("gain_do")){selectBuilder.AddSelectField("gain_do");}if (!excludedFieldnames.Contains("flamesense_di")){selectBuilder.AddSelectField("flamesense_di");}if (!excludedFieldnames.Contains("flameignite_do")){selectBuilder.AddSelectField("flameignite_do");}
                }
                
                sql = selectBuilder.ToString();

                // Create data table by one of two ways.
                DataTable table = null;
                // Same static versus active table choice as QueryList, driven by the flag the
                // active variant set.
                if(!_registerEvents) {
          		    table = connection.CreateStaticTable(selectBuilder);
                } else {
                    table = connection.CreateActiveTable(selectBuilder);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row is required. Zero rows or several rows are an error, not a null
                // or first-row result.
                if(table.Rows.Count == 1) {
					var row = table.Rows[0];
				    resultValue = ConvertRecordToObject(row, excludedFieldnames);
                    // Events are hooked only when the single row was found, so a failed active
                    // read leaves _table unset while _registerEvents remains true.
                    if(_registerEvents) {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                } else {
                    // Example: a key that matches no row formats errNoUnicRecord2 with "0". This
                    // exception is thrown inside the try, so the catch below logs it again and
                    // wraps it a second time with errCommonError2.
                    var error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);

					throw new DaoGcCommonException(error);
                }
            } catch (Exception e) {
                // Also receives the DaoGcCommonException raised by ConvertRecordToObject or by the
                // row-count check, and wraps it once more with the SQL text.
                var	error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);
            return resultValue;
        } // readData

        /// <summary>
        /// Maps a DataRow to a new DaoGcSysDetectorCfg column by column. It serves both query
        /// methods and the row-changed handler. Each column named in the exclusion list is skipped,
        /// leaving that property as a new object has it.
        /// </summary>
        private DaoGcSysDetectorCfg ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);

            // Null is treated like an empty list, so every column is read. Callers may therefore
            // pass null directly.
            if(excludedFieldnames == null) {
                excludedFieldnames = emptyList;
            }

            DaoGcSysDetectorCfg returnValue = null;
            try
            {
                returnValue = new DaoGcSysDetectorCfg();
                // type, status, channel and pic_id are read through GetInt32FromDbField, and the
                // other eight columns through GetStringFromDbField.
                if(!excludedFieldnames.Contains("hrdwr_id")) {returnValue.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);}
                if(!excludedFieldnames.Contains("type")) {returnValue.Type = GetInt32FromDbField("type", row);}
                if(!excludedFieldnames.Contains("status")) {returnValue.Status = GetInt32FromDbField("status", row);}
                if(!excludedFieldnames.Contains("module_id")) {returnValue.Module_id = GetStringFromDbField("module_id", row);}
                if(!excludedFieldnames.Contains("channel")) {returnValue.Channel = GetInt32FromDbField("channel", row);}
                if(!excludedFieldnames.Contains("pic_id")) {returnValue.Pic_id = GetInt32FromDbField("pic_id", row);}
                if(!excludedFieldnames.Contains("detector_channel")) {returnValue.Detector_channel = GetStringFromDbField("detector_channel", row);}
                if(!excludedFieldnames.Contains("signal_ai")) {returnValue.Signal_ai = GetStringFromDbField("signal_ai", row);}
                if(!excludedFieldnames.Contains("balance_ao")) {returnValue.Balance_ao = GetStringFromDbField("balance_ao", row);}
                if(!excludedFieldnames.Contains("gain_do")) {returnValue.Gain_do = GetStringFromDbField("gain_do", row);}
                if(!excludedFieldnames.Contains("flamesense_di")) {returnValue.Flamesense_di = GetStringFromDbField("flamesense_di", row);}
                if(!excludedFieldnames.Contains("flameignite_do")) {returnValue.Flameignite_do = GetStringFromDbField("flameignite_do", row);}
            }
            catch (Exception e)
            {
                // No SQL is available at this level, so "n.a." fills the statement slot of the
                // error message.
                var	error = string.Format(errCommonError2, e.Message, "n.a.");
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);
            return returnValue;
        } // convertRecordToObject

        #region update

        /// <summary>
        /// Updates a table based on a request object.
        /// </summary>
        /// <param name="obj">contains database fields and corresponding values</param>
        /// <returns><c>True</c> on success, <c>False</c> otherwise.</returns>
        /// <exception cref="DaoGcCommonException">Any execption will reported as DaoGcCommonException</exception>
        public bool UpdateObject(DaoGcSysDetectorCfg obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool returnValue = false;
            // outside try-catch, assure variable is initialized even in case of exceptions
            var sql = string.Empty;

            try
            {
				// Only fields that IsFieldUsed reports go into the statement, so an object with
				// only status set changes only that column.
				var updateBuilder = new SqlUpdateBuilder(dbTable);
                // set all non-mask values as update values.
                if (obj.IsFieldUsed("hrdwr_id")) {updateBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);}
                // hrdwr_id, added just above, is the only field passed with true as third
                // argument. It is also the sole column DeleteObject filters on and the one
                // mapOriginalPrimaryKeyToDao restores.
                if (obj.IsFieldUsed("type")) {updateBuilder.AddValueField("type", obj.Type, false);}
                if (obj.IsFieldUsed("status")) {updateBuilder.AddValueField("status", obj.Status, false);}
                if (obj.IsFieldUsed("module_id")) {updateBuilder.AddValueField("module_id", obj.Module_id, false);}
                if (obj.IsFieldUsed("channel")) {updateBuilder.AddValueField("channel", obj.Channel, false);}
                if (obj.IsFieldUsed("pic_id")) {updateBuilder.AddValueField("pic_id", obj.Pic_id, false);}
                if (obj.IsFieldUsed("detector_channel")) {updateBuilder.AddValueField("detector_channel", obj.Detector_channel, false);}
                if (obj.IsFieldUsed("signal_ai")) {updateBuilder.AddValueField("signal_ai", obj.Signal_ai, false);}
                if (obj.IsFieldUsed("balance_ao")) {updateBuilder.AddValueField("balance_ao", obj.Balance_ao, false);}
                if (obj.IsFieldUsed("gain_do")) {updateBuilder.AddValueField("gain_do", obj.Gain_do, false);}
                if (obj.IsFieldUsed("flamesense_di")) {updateBuilder.AddValueField("flamesense_di", obj.Flamesense_di, false);}
                if (obj.IsFieldUsed("flameignite_do")) {updateBuilder.AddValueField("flameignite_do", obj.Flameignite_do, false);}

                sql = updateBuilder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                // returnValue becomes true only if this call raises nothing. Any exception is
                // rethrown, so the method either returns true or throws, and never returns false.
                connection.ExecuteNonQuery(updateBuilder);

                returnValue = true;
            }
            catch (Exception e)
            {
                returnValue = false;

                var error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

            return returnValue;
        } // updateTable

        #endregion update

        #region insert

        /// <summary>
        /// Inserts a row in a database based on a request object.
        /// </summary>
        /// <param name="obj">contains database fields and corresponding values</param>
        /// <returns><c>True</c> on success, <c>False</c> otherwise.</returns>
        /// <exception cref="DaoGcCommonException">Any execption will be reported as DaoGcCommonException</exception>
        public bool InsertObject(DaoGcSysDetectorCfg obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool returnValue = false;
            // outside try-catch, assure variable is initialized even in case of exceptions
            var sql = string.Empty;

            try
            {
				// As in UpdateObject, only fields that IsFieldUsed reports are inserted, so
				// columns never set on the object are left out of the statement.
				var insertBuilder = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("hrdwr_id")) {insertBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);}
                if (obj.IsFieldUsed("type")) {insertBuilder.AddValueField("type", obj.Type);}
                if (obj.IsFieldUsed("status")) {insertBuilder.AddValueField("status", obj.Status);}
                if (obj.IsFieldUsed("module_id")) {insertBuilder.AddValueField("module_id", obj.Module_id);}
                if (obj.IsFieldUsed("channel")) {insertBuilder.AddValueField("channel", obj.Channel);}
                if (obj.IsFieldUsed("pic_id")) {insertBuilder.AddValueField("pic_id", obj.Pic_id);}
                if (obj.IsFieldUsed("detector_channel")) {insertBuilder.AddValueField("detector_channel", obj.Detector_channel);}
                if (obj.IsFieldUsed("signal_ai")) {insertBuilder.AddValueField("signal_ai", obj.Signal_ai);}
                if (obj.IsFieldUsed("balance_ao")) {insertBuilder.AddValueField("balance_ao", obj.Balance_ao);}
                if (obj.IsFieldUsed("gain_do")) {insertBuilder.AddValueField("gain_do", obj.Gain_do);}
                if (obj.IsFieldUsed("flamesense_di")) {insertBuilder.AddValueField("flamesense_di", obj.Flamesense_di);}
                if (obj.IsFieldUsed("flameignite_do")) {insertBuilder.AddValueField("flameignite_do", obj.Flameignite_do);}

                sql = insertBuilder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                
                // The method returns true once the statement runs without exception. Failures are
                // rethrown as DaoGcCommonException instead of being reported as false.
                connection.ExecuteNonQuery(insertBuilder);

                returnValue = true;
            }
            catch (Exception e)
            {
                returnValue = false;

                var	error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

            return returnValue;
        } // insert

        #endregion insert

        #region delete

        /// <summary>
        /// Deletes a table entry based on a request object.
        /// </summary>
        /// <param name="obj">contains key fields and corresponding values</param>
        /// <returns><c>True</c> on success, <c>False</c> otherwise.</returns>
        /// <exception cref="DaoGcCommonException">Any execption will reported as DaoGcCommonException</exception>
        public bool DeleteObject(DaoGcSysDetectorCfg obj)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());

            bool returnValue = false;
            // outside try-catch, assure variable is initialized even in case of exceptions
            var sql = "";

            try
            {
				// Only Hrdwr_id of obj selects the row to delete. Every other property of the
				// object is ignored.
				var deleteBuilder = new SqlDeleteBuilder(dbTable);
			    deleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = deleteBuilder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(deleteBuilder);

                returnValue = true;
            }
            catch (Exception e)
            {
                returnValue = false;

                var	error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

            return returnValue;
        } // delete
        #endregion delete

        /// <inheritdoc/>
        public DaoGcSysDetectorCfg CreateObject()
        {
            // Returns a fresh, unpopulated object. Nothing is read from or written to the
            // database.
            return new DaoGcSysDetectorCfg();
        } // createObject

        /// <inheritdoc/>
        public DaoGcSysDetectorCfg ReadActiveObject(DaoGcSysDetectorCfgPrimaryKey identifier, IList<string> excludedFieldnames)
        {
			// Guard against a second active query on the same instance. The flag set below is
			// never cleared, so this throws even after Dispose or after a failed first active
			// read. It throws a plain Exception, not DaoGcCommonException.
			if (_registerEvents) {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored before the read so the row event handlers later convert changed rows with the
            // same exclusions as the initial result.
            _excludedFieldnames = excludedFieldnames;

            return this.ReadObject(identifier, excludedFieldnames);
        }

        /// <inheritdoc/>
        public IList<DaoGcSysDetectorCfg> QueryActiveList(DaoGcSysDetectorCfgPrimaryKey identifier, IList<string> excludedFieldnames)
        {
			// Same single-active-query guard as ReadActiveObject, sharing the same flag. An
			// instance can therefore hold either one active list or one active object, never both.
			if (_registerEvents) {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return this.QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Callback from RowChanged event handler to translate the data row to the defined Dao-Type.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e) 
        {
			DataRow dataRow = e.Row;

            // Only Modified and Added rows are reported, as Update and Insert notifications. Other
            // row states, for example Unchanged after AcceptChanges, raise nothing.
            if(dataRow != null && dataRow.RowState == DataRowState.Modified) {
                DaoGcSysDetectorCfg dao =
                    ConvertRecordToObject(dataRow, _excludedFieldnames); 

                // With no subscriber attached the notification is skipped, although the row has
                // already been converted.
                if(DaoUpdateEvent != null) {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDetectorCfg>(dao, ActiveDataNotificationType.Update));
                }
			}
            else if(dataRow != null && dataRow.RowState == DataRowState.Added) {
                DaoGcSysDetectorCfg dao =
                    ConvertRecordToObject(dataRow, _excludedFieldnames); 
                if(DaoUpdateEvent != null) {
                    DaoUpdateEvent.Invoke(this, new GenericEventArgs<DaoGcSysDetectorCfg>(dao, ActiveDataNotificationType.Insert));
                }
			}
        } // table_RowChanged

        /// <summary>
        /// Callback from RowDeleted event handler to translate the data row to the defined Dao-Type.
        /// </summary>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e) 
        {
            DataRow dataRow = e.Row;

            // A deleted row's current values can no longer be read, so only the key is taken from
            // its original version.
            if(dataRow != null && dataRow.RowState == DataRowState.Deleted) {
                DaoGcSysDetectorCfg dao =
                    mapOriginalPrimaryKeyToDao(dataRow); 
                if(DaoUpdateEvent != null) {
                    DaoUpdateEvent.Invoke(this, new GenericEventArgs<DaoGcSysDetectorCfg>(dao, ActiveDataNotificationType.Delete));
                }
			}
        } // table_RowDeleted

        /// <summary>
        /// Static method for original data type and delete notification.
        /// </summary>
        private static DaoGcSysDetectorCfg mapOriginalPrimaryKeyToDao(DataRow row) 
        {
            // Only Hrdwr_id is filled, so subscribers receiving a Delete notification get the key
            // and no other column values.
            return new DaoGcSysDetectorCfg() {
                Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),                                                                                } ;
        }

        /// <inheritdoc/>
        public IList<DaoGcSysDetectorCfg> QueryActiveList(DaoGcSysDetectorCfgPrimaryKey identifier) { return this.QueryActiveList(identifier, emptyList); }

        /// <inheritdoc/>
        public DaoGcSysDetectorCfg ReadActiveObject(DaoGcSysDetectorCfgPrimaryKey identifier) { return this.ReadActiveObject(identifier, emptyList); }

        /// <inheritdoc/>
        public IList<DaoGcSysDetectorCfg> QueryList(DaoGcSysDetectorCfgPrimaryKey identifier) { return this.QueryList(identifier, emptyList); }

        /// <inheritdoc/>
        public DaoGcSysDetectorCfg ReadObject(DaoGcSysDetectorCfgPrimaryKey identifier) { return this.ReadObject(identifier, emptyList); }

        /// <inheritdoc/>
        public override void Dispose()
        {
			// Detaching with new delegate instances works because delegates compare equal by
			// target and method. Nulling _table makes a second Dispose do nothing, and
			// _registerEvents is not reset here.
			if (_table != null) {
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
				_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
				_table.Dispose();
				_table = null;
			}
        } // Dispose

    } // DaoGcSysDetectorCfgAccessor
}
#pragma warning restore
