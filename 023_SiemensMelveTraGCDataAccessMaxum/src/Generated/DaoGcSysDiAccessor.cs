using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DAO;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor for the sys_di table. One instance serves at most one active (change-notifying)
    /// query; a second ReadActiveObject or QueryActiveList call on the same instance throws.
    /// </summary>
    internal class DaoGcSysDiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDi, DaoGcSysDiPrimaryKey>
    {
        #region members

        private static List<string> emptyList = new List<string>();

        private const string dbTable = "sys_di";
        private DataTable _table;
        private RtrdbConnection _con;
        private Logging log = Logging.GetInstance();
        private IList<string> _excludedFieldnames = emptyList;
        private bool _registerEvents;

        #endregion

        #region public - methods


        public IList<DaoGcSysDi> QueryList(DaoGcSysDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var oTrace = this.CS3Trace();

            // log start of method
            oTrace.Debug(msg => logInfoBeg2);

            var daoList = new List<DaoGcSysDi>();
            var i = 0;
            var sql = string.Empty;
            try
            {
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
                // add all primary key fields to sql and their values as restriction for same sql
                selectBuilder.AddKeyBase(identifier);

                // decide, if there are any fields to be added explicitly to the sql or, if it is an empty list or null list
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {

                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        selectBuilder.AddSelectField("hrdwr_id");
                    }

                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        selectBuilder.AddSelectField("adhref");
                    }

                    if (!excludedFieldnames.Contains("status"))
                    {
                        selectBuilder.AddSelectField("status");
                    }

                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        selectBuilder.AddSelectField("exclusive");
                    }

                    if (!excludedFieldnames.Contains("type"))
                    {
                        selectBuilder.AddSelectField("type");
                    }

                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        selectBuilder.AddSelectField("chanformat");
                    }

                    if (!excludedFieldnames.Contains("value"))
                    {
                        selectBuilder.AddSelectField("value");
                    }

                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        selectBuilder.AddSelectField("scanenable");
                    }

                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        selectBuilder.AddSelectField("scanrate");
                    }

                }

                // create string out of it to return it later via rethrow caught exceptions
                sql = selectBuilder.ToString();
                oTrace.Debug(msg => string.Format(logInfoSql, sql));
                DataTable table = null;

                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selectBuilder);

                }
                else
                {
                    // Use connection to create and register a table for receiving change notification.
                    table = connection.CreateActiveTable(selectBuilder);
                }

                
                oTrace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Loop on the recordset and create new instances of the DAOs which are added to the list. 
                i = 0;
                int recordIsValidCounter = 0;
                while (i < table.Rows.Count)
                {
                    var row = table.Rows[i];

                    var element = new DaoGcSysDi();
                    try
                    {
                        // If conversion throws, the element added below is the blank DAO created
                        // above, not a partially filled one, because the assignment to element
                        // never happens.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        daoList.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // Failing rows are still added, flagged invalid, so the result keeps one
                        // entry per table row and callers can report which ones failed instead of
                        // losing the whole query.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        daoList.Add(element);
                        // Despite its name, this counts invalid rows. Example: 5 rows with 2
                        // conversion failures gives a 5-element list and a count of 2, logged once
                        // after the loop.
                        recordIsValidCounter++;
                        oTrace.Warn(msg => element.RecordIsInvalidInfo);
                    }

                    i++;
                }

                if (recordIsValidCounter > 0)
                {
                    oTrace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // register for changed DataTable events if flag is set accordingly.
                if (_registerEvents)
                {
                    // Events are hooked only after all rows are converted, so the initial load
                    // does not raise Insert notifications. If the loop throws, the table is never
                    // stored and the handlers stay unhooked.
                    table.RowChanged += this.table_RowChanged;
                    table.RowDeleted += this.table_RowDeleted;
                    // Table and connection are kept so Dispose can unhook the handlers and remove
                    // the active table from the connection.
                    _table = table;
                    _con = connection;
                }
            }
            catch (Exception e)
            {
                // handle exception. Rethrow with sql info as well (attach all to Data collection
                var error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                oTrace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            // log end of method
            oTrace.Debug(msg =>  logInfoEnd2);
            return daoList;
        }

        public DaoGcSysDi ReadObject(DaoGcSysDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var oTrace = this.CS3Trace();

            // log start of method
            oTrace.Debug(msg => logInfoBeg2);
            String sql = string.Empty;
            DaoGcSysDi dao = null;
            try
            {
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
                // add all primary key fields to sql and their values as restriction for same sql
                selectBuilder.AddKeyBase(identifier);

                // decide, if there are any fields to be added explicitly to the sql or, if it is an empty list or null list
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {

                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        selectBuilder.AddSelectField("hrdwr_id");
                    }

                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        selectBuilder.AddSelectField("adhref");
                    }

                    if (!excludedFieldnames.Contains("status"))
                    {
                        selectBuilder.AddSelectField("status");
                    }

                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        selectBuilder.AddSelectField("exclusive");
                    }

                    if (!excludedFieldnames.Contains("type"))
                    {
                        selectBuilder.AddSelectField("type");
                    }

                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        selectBuilder.AddSelectField("chanformat");
                    }

                    if (!excludedFieldnames.Contains("value"))
                    {
                        selectBuilder.AddSelectField("value");
                    }

                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        selectBuilder.AddSelectField("scanenable");
                    }

                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        selectBuilder.AddSelectField("scanrate");
                    }

                }

                // create string out of it to return it later via rethrow caught exceptions
                sql = selectBuilder.ToString();
                DataTable table = null;

                if (!_registerEvents)
                {
                    // Execute static (non-change notification) query.
                    table = connection.CreateStaticTable(selectBuilder);
                }
                else
                {
                    // Use connection to create and register a table for receiving change notification.
                    table = connection.CreateActiveTable(selectBuilder);
                }

                oTrace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row is required. Both zero rows and several rows fail with
                // errNoUnicRecord2, and that exception is caught below and wrapped a second time
                // with the SQL.
                if (table.Rows.Count == 1)
                {
                    var row = table.Rows[0];
                    dao = ConvertRecordToObject(row, excludedFieldnames);

                    // register for changed DataTable events if flag is set accordingly.
                    if (_registerEvents)
                    {
                        table.RowChanged += this.table_RowChanged;
                        table.RowDeleted += this.table_RowDeleted;
                        _table = table;
                        _con = connection;
                    }
                } 
                else 
                {
                    // throw an exception, because no unique result set is available
                    var error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    oTrace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }

            }
            catch (Exception e)
            {
                // handle exception. Rethrow with sql info as well (attach all to Data collection
                var error = string.Format(errCommonError2, e.Message, sql);
                oTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            // log end of method
            oTrace.Debug(msg => logInfoEnd2);
            return dao;
        }


        private DaoGcSysDi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            var oTrace = this.CS3Trace();

            // log start of method
            oTrace.Debug(msg => logInfoBeg2);

            // set type safe empty list, if nothing was given 
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList; 
            }
            
            DaoGcSysDi dao = null;
            try
            {
                dao = new DaoGcSysDi();

                // Each field is read only when not excluded, so excluded properties keep the DAO's
                // default values. This must stay aligned with the select list built in QueryList
                // and ReadObject, or reading a column that was not selected fails.
                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    dao.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                }

                if (!excludedFieldnames.Contains("adhref"))
                {
                    dao.Adhref = GetInt32FromDbField("adhref", row);
                }

                if (!excludedFieldnames.Contains("status"))
                {
                    dao.Status = GetInt32FromDbField("status", row);
                }

                if (!excludedFieldnames.Contains("exclusive"))
                {
                    dao.Exclusive = GetBooleanFromDbField("exclusive", row);
                }

                if (!excludedFieldnames.Contains("type"))
                {
                    dao.Type = GetInt32FromDbField("type", row);
                }

                if (!excludedFieldnames.Contains("chanformat"))
                {
                    dao.Chanformat = GetInt32FromDbField("chanformat", row);
                }

                if (!excludedFieldnames.Contains("value"))
                {
                    dao.Value = GetBooleanFromDbField("value", row);
                }

                if (!excludedFieldnames.Contains("scanenable"))
                {
                    dao.Scanenable = GetBooleanFromDbField("scanenable", row);
                }

                if (!excludedFieldnames.Contains("scanrate"))
                {
                    dao.Scanrate = GetInt32FromDbField("scanrate", row);
                }

            }
            catch (Exception e)
            {
                // handle exception. Rethrow with sql info as well (attach all to Data collection
                var error = string.Format(errCommonError2, e.Message, "n.a.");
                oTrace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            // log end of method
            oTrace.Debug(msg => logInfoEnd2);
            return dao;
        }

        public bool UpdateObject(DaoGcSysDi obj)
        {
            var oTrace = this.CS3Trace();
            oTrace.Debug(msg => logInfoBeg2);

            // log object to update
            oTrace.Debug(input => obj.ToString());

            bool flag = false;
            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder sqlUpdateBuilder = new SqlUpdateBuilder(dbTable);
                // add all those fields explicitly with value to builder, the key field marked as such
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sqlUpdateBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                }
                if (obj.IsFieldUsed("adhref"))
                {
                    sqlUpdateBuilder.AddValueField("adhref", obj.Adhref, false);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sqlUpdateBuilder.AddValueField("status", obj.Status, false);
                }
                if (obj.IsFieldUsed("exclusive"))
                {
                    sqlUpdateBuilder.AddValueField("exclusive", obj.Exclusive, false);
                }
                if (obj.IsFieldUsed("type"))
                {
                    sqlUpdateBuilder.AddValueField("type", obj.Type, false);
                }
                if (obj.IsFieldUsed("chanformat"))
                {
                    sqlUpdateBuilder.AddValueField("chanformat", obj.Chanformat, false);
                }
                if (obj.IsFieldUsed("value"))
                {
                    sqlUpdateBuilder.AddValueField("value", obj.Value, false);
                }
                if (obj.IsFieldUsed("scanenable"))
                {
                    sqlUpdateBuilder.AddValueField("scanenable", obj.Scanenable, false);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    sqlUpdateBuilder.AddValueField("scanrate", obj.Scanrate, false);
                }

                sql = sqlUpdateBuilder.ToString();

                oTrace.Debug(msg => string.Format(logInfoSql, sql));

                // Reaching this line returns true. Any failure throws instead, so the method never
                // returns false.
                connection.ExecuteNonQuery(sqlUpdateBuilder);

                flag = true;
            } 
            catch (Exception e)
            {
                flag = false;

                // handle exception. Rethrow with sql info as well (attach all to Data collection
                var error = string.Format(errCommonError2, e.Message, sql);
                oTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            oTrace.Debug(msg => logInfoEnd2);
            return flag;
        }

        public bool InsertObject(DaoGcSysDi obj)
        {
            var oTrace = this.CS3Trace();
            oTrace.Debug(msg => logInfoBeg2);

            // log object to insert
            oTrace.Debug(input => obj.ToString());

            bool flag = false;
            string sql = string.Empty;
            try
            {
                
                SqlInsertBuilder sqlInsertBuilder = new SqlInsertBuilder(dbTable);
                // As with update, only used fields are sent. Unused columns are left to the
                // database's defaults.
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sqlInsertBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("adhref"))
                {
                    sqlInsertBuilder.AddValueField("adhref", obj.Adhref);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sqlInsertBuilder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("exclusive"))
                {
                    sqlInsertBuilder.AddValueField("exclusive", obj.Exclusive);
                }
                if (obj.IsFieldUsed("type"))
                {
                    sqlInsertBuilder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("chanformat"))
                {
                    sqlInsertBuilder.AddValueField("chanformat", obj.Chanformat);
                }
                if (obj.IsFieldUsed("value"))
                {
                    sqlInsertBuilder.AddValueField("value", obj.Value);
                }
                if (obj.IsFieldUsed("scanenable"))
                {
                    sqlInsertBuilder.AddValueField("scanenable", obj.Scanenable);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    sqlInsertBuilder.AddValueField("scanrate", obj.Scanrate);
                }

                sql = sqlInsertBuilder.ToString();

                oTrace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlInsertBuilder);

                flag = true;
            } 
            catch (Exception e)
            {
                flag = false;
                // handle exception. Rethrow with sql info as well (attach all to Data collection
                var error = string.Format(errCommonError2, e.Message, sql);
                oTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            oTrace.Debug(msg => logInfoEnd2);
            return flag;
        }

        public bool DeleteObject(DaoGcSysDi obj)
        {
            var oTrace = this.CS3Trace();
            oTrace.Debug(msg => logInfoBeg2);
            
            // log object to delete
            oTrace.Debug(input => obj.ToString());

            bool flag = false;
            string sql = "";
            try
            {
                SqlDeleteBuilder sqlDeleteBuilder = new SqlDeleteBuilder(dbTable);
                // Deletion is keyed only by hrdwr_id. Other DAO fields are ignored.
                sqlDeleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                sql = sqlDeleteBuilder.ToString();

                oTrace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlDeleteBuilder);

                flag = true;
            } 
            catch (Exception e)
            {
                flag = false;
                // handle exception. Rethrow with sql info as well (attach all to Data collection
                var error = string.Format(errCommonError2, e.Message, sql);
                oTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            oTrace.Debug(msg => logInfoEnd2);
            return flag;
        }

        public DaoGcSysDi CreateObject()
        {
            return new DaoGcSysDi();
        }



        #region ITableAccessorEx

        public DaoGcSysDi ReadActiveObject(DaoGcSysDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // save exclusion fields (will re applied as well for the active registered 
            // events so that the columns the the DAO are equally filled up for the usage in tool
            if (_registerEvents)
            {
                // Accessor only usable for one active query at one time, because of singleton usage in the service.
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Setting the flag before delegating is what makes the shared ReadObject/QueryList
            // code build an active table and hook its events instead of a static one. The flag is
            // never reset here, so the instance stays in active mode after this call, even if the
            // read throws.
            _registerEvents = true; // special flag usage here, because of the shared code there are no extra methods 
            // Stored so the change handlers convert notified rows with the same exclusions as the
            // initial read, keeping subscriber DAOs filled in the same columns. A null list is
            // accepted because ConvertRecordToObject swaps it for the empty list.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        public IList<DaoGcSysDi> QueryActiveList(DaoGcSysDiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // save exclusion fields (will re applied as well for the active registered 
            // events so that the columns the the DAO are equally filled up for the usage in tool
            if (_registerEvents)
            {
                // Accessor only usable for one active query at one time, because of singleton usage in the service.
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Same flag mechanism as ReadActiveObject, here routing QueryList into the
            // active-table path. The flag stays set afterwards, including when the query throws,
            // so the instance cannot be used for a second active query.
            _registerEvents = true; // special flag usage here, because of the shared code there are no extra methods 
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow updatedRow = e.Row;
            // RowChanged fires for both modifications and additions. The RowState tells them
            // apart, and both are reported through the single DaoUpdateEvent with a different
            // notification type.
            if (updatedRow != null && updatedRow.RowState == DataRowState.Modified)
            {
                // convert object and fire update event. row will not be deleted and added (because there is no moveTo command for rows).
                var dao = ConvertRecordToObject(updatedRow, _excludedFieldnames);
                // The delegate is copied into a local first, so an unsubscribe on another thread
                // between the null check and the call cannot leave a null handler.
                var handler = DaoUpdateEvent;
                if (handler != null)
                {
                    handler(this, new GenericEventArgs<DaoGcSysDi>(dao, ActiveDataNotificationType.Update));
                }
            }
            else if (updatedRow != null && updatedRow.RowState == DataRowState.Added)
            {
                // A newly added row on the active table is reported as Insert, converted with the
                // same exclusions as the original read.
                var dao = ConvertRecordToObject(updatedRow, _excludedFieldnames);
                var handler = DaoUpdateEvent;
                if (handler != null)
                {
                    handler(this, new GenericEventArgs<DaoGcSysDi>(dao, ActiveDataNotificationType.Insert));
                }
            }
        }

        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow updatedRow = e.Row;
            // A deleted row's current values are not accessible, so only the original key is
            // mapped. Subscribers get a DAO with only Hrdwr_id set.
            if (updatedRow != null && updatedRow.RowState == DataRowState.Deleted)
            {
                var dao = mapOriginalPrimaryKeyToDao(updatedRow);
                var handler = DaoUpdateEvent;
                if (handler != null)
                {
                    handler(this, new GenericEventArgs<DaoGcSysDi>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Convert the record of the row deleted event as key mapping. Because all other fields are already deleted now and not available anymore.
        /// So, we have to create the DAO with key information only.
        /// </summary>
        /// <param name="row">the table row that relates to the deleted record</param>
        /// <returns></returns>
        private static DaoGcSysDi mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // The value is read from the row's original version, which remains available after
            // deletion.
            DaoGcSysDi dao = new DaoGcSysDi
            {
              Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row)
            };
            return dao;
        }

        // Implement the interface event accessors.  
        public event EventHandler<GenericEventArgs<DaoGcSysDi>> DaoUpdateEvent;

        #endregion ITableAccessorEx


        #region ITableAccessor

        /// <summary>
        /// These overloads pass the shared empty list, so no columns are excluded.
        /// </summary>
        public IList<DaoGcSysDi> QueryActiveList(DaoGcSysDiPrimaryKey identifier)
        {
            return this.QueryActiveList(identifier, emptyList);
        }

        public DaoGcSysDi ReadActiveObject(DaoGcSysDiPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSysDi> QueryList(DaoGcSysDiPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }

        public DaoGcSysDi ReadObject(DaoGcSysDiPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }

        #endregion ITableAccessor

        #endregion

        #region public - IDisposable

        override
        public void Dispose()
        {
            // Only active reads set _table. Static reads leave it null, so Dispose does nothing
            // for them.
            if (_table != null)
            {
                _table.RowChanged -= this.table_RowChanged;
                _table.RowDeleted -= this.table_RowDeleted;
                // Handlers are unhooked before the table is removed from the connection, so no
                // notification reaches this accessor during teardown. _registerEvents is not
                // cleared, so the instance still refuses a new active query after disposal.
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }

        #endregion 
    }
}
