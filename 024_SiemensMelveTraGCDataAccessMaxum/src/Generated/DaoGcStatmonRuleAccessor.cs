/*
 * Maps rows of the statmon_rule table to DaoGcStatmonRule objects and back, building SELECT,
 * UPDATE, INSERT and DELETE statements with the Sql*Builder classes and running them through the
 * inherited connection. QueryList and ReadObject fetch a DataTable and turn each row into an
 * object with ConvertRecordToObject, skipping any columns the caller excludes. The Active variants
 * set a flag before delegating, so the table comes from CreateActiveTable and gets RowChanged and
 * RowDeleted handlers. Those handlers raise DaoUpdateEvent with Insert, Update or Delete
 * notifications. Dispose detaches the handlers from the kept table, and each failure is traced,
 * logged and rethrown as DaoGcCommonException.
 */
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Holds per-instance state for at most one active query: the flag, the excluded field list and
    /// the table whose row events it listens to.
    /// </summary>
    internal class DaoGcStatmonRuleAccessor : DBAccessBase, ITableAccessorEx<DaoGcStatmonRule, DaoGcStatmonRulePrimaryKey>
    {

        Logging log = Logging.GetInstance();
        private const string dbTable = "statmon_rule";
        /// <summary>
        /// Starts as the shared empty list so the row event handlers can convert rows even if no
        /// active call ever stored a caller list.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Shared by all instances and passed wherever "exclude nothing" is meant; it must stay
        /// empty, because every conversion would skip the columns it contains.
        /// </summary>
        static List<string> emptyList = new List<string>();
        /// <summary>
        /// Set only when events are registered; Dispose uses it to unhook the handlers and dispose
        /// the table.
        /// </summary>
        private DataTable _table;




        /// <summary>
        /// Once set by ReadActiveObject or QueryActiveList it is never reset, so any later
        /// QueryList or ReadObject on this instance also builds an active table and rewires the
        /// event handlers onto the new table.
        /// </summary>
        private bool _registerEvents = false;

        public DaoGcStatmonRuleAccessor() { }

        #region ITableAccessor implementations
        /// <summary>
        /// Returns one object per row matching the key. A row that fails to convert does not stop
        /// the loop: an empty placeholder marked invalid is added in its place, so the result
        /// always has as many entries as the table has rows.
        /// </summary>
        public IList<DaoGcStatmonRule> QueryList(DaoGcStatmonRulePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace __mef = this.CS3Trace();
            __mef.Debug(msg => this.logInfoBeg2);
            var newList = new List<DaoGcStatmonRule>();
            int element_id = 0;

            // === generate sql query ========================
            string sql = string.Empty;
            try
            {

                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);

                // The key restricts the WHERE part; the column list below only matters when the
                // caller excludes something.
                builder.AddKeyBase(identifier);

                // With a null or empty exclusion list no columns are named explicitly, so the
                // builder decides the select list; with one, every column not in the list is
                // named.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {

                    if (!excludedFieldnames.Contains("id")) builder.AddSelectField("id");
                    if (!excludedFieldnames.Contains("rulenum")) builder.AddSelectField("rulenum");
                    if (!excludedFieldnames.Contains("ruletype")) builder.AddSelectField("ruletype");
                    if (!excludedFieldnames.Contains("factor1")) builder.AddSelectField("factor1");
                    if (!excludedFieldnames.Contains("factor2")) builder.AddSelectField("factor2");
                    if (!excludedFieldnames.Contains("factor3")) builder.AddSelectField("factor3");
                    if (!excludedFieldnames.Contains("factor4")) builder.AddSelectField("factor4");
                    if (!excludedFieldnames.Contains("almapp")) builder.AddSelectField("almapp");
                    if (!excludedFieldnames.Contains("almref")) builder.AddSelectField("almref");

                }

                sql = builder.ToString();
                __mef.Debug(msg => string.Format(this.logInfoSql, sql));

                DataTable table = null;
                // Static tables are plain snapshots; active tables are the ones whose row events
                // feed DaoUpdateEvent later.
                if (!_registerEvents)
                {
                  table = this.connection.CreateStaticTable(builder); 
                } else {
                  table = this.connection.CreateActiveTable(builder);
                }
                __mef.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count.ToString()));

                // Counts rows that failed conversion, not valid ones; a nonzero count produces one
                // summary error after the loop.
                int recordIsValidCounter = 0;

                for (element_id = 0; element_id < table.Rows.Count; element_id++)
                {
                    DataRow row = table.Rows[element_id];
                    DaoGcStatmonRule element = new DaoGcStatmonRule();
                    // The object created above stays in element when ConvertRecordToObject throws,
                    // so the catch marks and adds that empty object rather than a partly filled
                    // one.
                    try
                    {
                        element = this.ConvertRecordToObject(row, excludedFieldnames);
                        newList.Add(element);
                    }
                    catch (System.Exception ex)
                    {
                        element.RecordIsValid = false;
                        // The message carries the failing row index and the SQL text, so an
                        // invalid entry can be traced back to its row, for example index 3 of a
                        // five-row result.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, element_id.ToString(), sql);
                        newList.Add(element);
                        recordIsValidCounter++;

                        __mef.Warn(msg => element.RecordIsInvalidInfo); 
                    }
                }
                // For instance, two failed rows out of ten yield ten list entries, two of them
                // invalid, plus this one error naming the count of 2.
                if (recordIsValidCounter > 0) { __mef.Error(msg => string.Format(this.errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql)); }

                // Handlers are attached only after all rows are converted, and _table is replaced,
                // so only the most recent active table stays referenced.
                if (_registerEvents)
                {
                  table.RowChanged += table_RowChanged;
                  table.RowDeleted += table_RowDeleted;
                  _table = table;
                }
            }
            catch (System.Exception exCommon)
            {
                // element_id holds the row index reached when the failure happened, or 0 if it
                // happened before the loop.
                string error = string.Format(errCommonErrorLoop2, exCommon.Message, element_id.ToString(), sql); 
                __mef.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exCommon);
            }
            __mef.Debug(msg => this.logInfoEnd2);
            return newList;
        }

        /// <summary>
        /// Expects exactly one matching row and throws otherwise; zero rows or a duplicate key both
        /// end in an exception, never in a null return.
        /// </summary>
        public DaoGcStatmonRule ReadObject(DaoGcStatmonRulePrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace __mef = this.CS3Trace();
            __mef.Debug(msg => this.logInfoBeg2);

            // === generate sql query ========================
            string sql = string.Empty;

            DaoGcStatmonRule retObj = null;
            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);

                builder.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {

                  if (!excludedFieldnames.Contains("id")) builder.AddSelectField("id");
                  if (!excludedFieldnames.Contains("rulenum")) builder.AddSelectField("rulenum");
                  if (!excludedFieldnames.Contains("ruletype")) builder.AddSelectField("ruletype");
                  if (!excludedFieldnames.Contains("factor1")) builder.AddSelectField("factor1");
                  if (!excludedFieldnames.Contains("factor2")) builder.AddSelectField("factor2");
                  if (!excludedFieldnames.Contains("factor3")) builder.AddSelectField("factor3");
                  if (!excludedFieldnames.Contains("factor4")) builder.AddSelectField("factor4");
                  if (!excludedFieldnames.Contains("almapp")) builder.AddSelectField("almapp");
                  if (!excludedFieldnames.Contains("almref")) builder.AddSelectField("almref");

                }

                sql = builder.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                  table = this.connection.CreateStaticTable(builder); 
                } else {
                  table = this.connection.CreateActiveTable(builder);
                }
              
                
                __mef.Info(msg => string.Format(this.logInfoCnt, table.Rows.Count));
           
                // Handlers are attached only on success, so a failed active read leaves no table
                // referenced even though the active flag stays set.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    var dataObj = ConvertRecordToObject(row, excludedFieldnames);
                    retObj = dataObj;
                    if (_registerEvents)
                    {
                      table.RowChanged += table_RowChanged;
                      table.RowDeleted += table_RowDeleted;
                      _table = table;
                    }
                }
                else
                {
                    // This exception is thrown inside the try, so the catch below logs it again
                    // and wraps it in a second DaoGcCommonException carrying the SQL text.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    __mef.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (System.Exception ex)
            {
                string error = string.Format(errCommonError2, ex.Message, sql);
                __mef.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            __mef.Debug(msg => this.logInfoEnd2);
            return retObj;
        }

        /// <summary>
        /// Copies each non-excluded column into a fresh object; excluded properties keep whatever a
        /// new DaoGcStatmonRule has by default. Any read error is wrapped, with "n.a." in place of
        /// SQL since no statement is at hand here.
        /// </summary>
        private DaoGcStatmonRule ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace __mef = this.CS3Trace();
            __mef.Debug(msg => this.logInfoBeg2);

            // Null is treated like "exclude nothing", which lets the event handlers pass a stored
            // list that a caller may have set to null.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcStatmonRule retObj = null;
            try
            {

                retObj = new DaoGcStatmonRule();
                // Only id and rulenum pass an explicit 0 as third argument; the other columns use
                // the helper's shorter overload.
                if (!excludedFieldnames.Contains("id")) retObj.Id = GetInt32FromDbField("id", row, 0);
                if (!excludedFieldnames.Contains("rulenum")) retObj.Rulenum = GetInt32FromDbField("rulenum", row, 0);
                if (!excludedFieldnames.Contains("ruletype")) retObj.Ruletype = GetInt32FromDbField("ruletype", row);
                if (!excludedFieldnames.Contains("factor1")) retObj.Factor1 = GetDoubleFromDbField("factor1", row);
                if (!excludedFieldnames.Contains("factor2")) retObj.Factor2 = GetDoubleFromDbField("factor2", row);
                if (!excludedFieldnames.Contains("factor3")) retObj.Factor3 = GetDoubleFromDbField("factor3", row);
                if (!excludedFieldnames.Contains("factor4")) retObj.Factor4 = GetDoubleFromDbField("factor4", row);
                if (!excludedFieldnames.Contains("almapp")) retObj.Almapp = GetInt32FromDbField("almapp", row);
                if (!excludedFieldnames.Contains("almref")) retObj.Almref = GetInt32FromDbField("almref", row);

            }
            catch (System.Exception ex)
            {
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                __mef.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            __mef.Debug(msg => this.logInfoEnd2);
            return retObj;
        }

        /// <summary>
        /// Writes only the fields the object reports as used, so untouched properties are left out
        /// of the statement. It returns true whenever it returns at all; any failure is thrown
        /// instead.
        /// </summary>
        public bool UpdateObject(DaoGcStatmonRule obj)
        {
            CS3Trace __mef = this.CS3Trace();
            __mef.Debug(msg => this.logInfoBeg2); 
            __mef.Debug(input => obj.ToString()); 
            bool isUpdated = false;

            // === generate sql query ========================
            string sql = string.Empty;

            try
            {

                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);
                
                // id and rulenum get true as third argument, the same two columns DeleteObject
                // filters on and the delete handler reads back as the key.
                if (obj.IsFieldUsed("id")) builder.AddValueField("id", obj.Id, true);
                if (obj.IsFieldUsed("rulenum")) builder.AddValueField("rulenum", obj.Rulenum, true);
                if (obj.IsFieldUsed("ruletype")) builder.AddValueField("ruletype", obj.Ruletype);
                if (obj.IsFieldUsed("factor1")) builder.AddValueField("factor1", obj.Factor1);
                if (obj.IsFieldUsed("factor2")) builder.AddValueField("factor2", obj.Factor2);
                if (obj.IsFieldUsed("factor3")) builder.AddValueField("factor3", obj.Factor3);
                if (obj.IsFieldUsed("factor4")) builder.AddValueField("factor4", obj.Factor4);
                if (obj.IsFieldUsed("almapp")) builder.AddValueField("almapp", obj.Almapp);
                if (obj.IsFieldUsed("almref")) builder.AddValueField("almref", obj.Almref);

                sql = builder.ToString();
                __mef.Debug(msg => string.Format(this.logInfoSql, sql)); 

                this.connection.ExecuteNonQuery(builder);
                
                // Reached only when ExecuteNonQuery did not throw; the number of affected rows is
                // not checked.
                isUpdated = true;

            }
            catch (System.Exception ex)
            {
                isUpdated = false;
                string error = string.Format(this.errCommonError2, ex.Message, sql); 
                __mef.Error(msgRetrieveError => error); 
                log.LogEvent(LoggingSeverity.Error, error); 
                throw new DaoGcCommonException(error, ex);
            }
            __mef.Debug(msg => this.logInfoEnd2);
            return isUpdated;

        }

        /// <summary>
        /// Builds the INSERT from the used fields alone, so columns the object never set are not
        /// written and the database decides their values.
        /// </summary>
        public bool InsertObject(DaoGcStatmonRule obj)
        {
            CS3Trace __mef = this.CS3Trace();
            __mef.Debug(msg => this.logInfoBeg2); 
            __mef.Debug(input => obj.ToString()); 
            bool isUpdated = false;

            // === generate sql query ========================
            string sql = string.Empty;

            try
            {

                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
                
                // Unlike UpdateObject, no field is given the extra true flag here.
                if (obj.IsFieldUsed("id")) builder.AddValueField("id", obj.Id);
                if (obj.IsFieldUsed("rulenum")) builder.AddValueField("rulenum", obj.Rulenum);
                if (obj.IsFieldUsed("ruletype")) builder.AddValueField("ruletype", obj.Ruletype);
                if (obj.IsFieldUsed("factor1")) builder.AddValueField("factor1", obj.Factor1);
                if (obj.IsFieldUsed("factor2")) builder.AddValueField("factor2", obj.Factor2);
                if (obj.IsFieldUsed("factor3")) builder.AddValueField("factor3", obj.Factor3);
                if (obj.IsFieldUsed("factor4")) builder.AddValueField("factor4", obj.Factor4);
                if (obj.IsFieldUsed("almapp")) builder.AddValueField("almapp", obj.Almapp);
                if (obj.IsFieldUsed("almref")) builder.AddValueField("almref", obj.Almref);

                sql = builder.ToString();
                __mef.Debug(msg => string.Format(this.logInfoSql, sql)); 

                this.connection.ExecuteNonQuery(builder);
                
                isUpdated = true;

            }
            catch (System.Exception ex)
            {
                isUpdated = false;
                string error = string.Format(this.errCommonError2, ex.Message, sql); 
                __mef.Error(msgRetrieveError => error); 
                log.LogEvent(LoggingSeverity.Error, error); 
                throw new DaoGcCommonException(error, ex);
            }
            __mef.Debug(msg => this.logInfoEnd2); 
            return isUpdated;

        }

        /// <summary>
        /// Deletes by id and rulenum only; all other properties of obj are ignored, so a bare
        /// object with just those two set is enough.
        /// </summary>
        public bool DeleteObject(DaoGcStatmonRule obj)
        {
            CS3Trace __mef = this.CS3Trace();
            __mef.Debug(msg => this.logInfoBeg2);
            __mef.Debug(input => obj.ToString());
            bool isSuccessful = false;

            // === generate sql query ========================
            string sql = "";

            try
            {
               
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);

                builder.AddValueArgument("id", obj.Id);
                builder.AddValueArgument("rulenum", obj.Rulenum);

                sql = builder.ToString();

                __mef.Debug(msg => string.Format(this.logInfoSql, sql));    

                this.connection.ExecuteNonQuery(builder);
                
                isSuccessful = true;
            }
            catch (System.Exception ex)
            {
                isSuccessful = false;
                string error = string.Format(errCommonError2, ex.Message, sql); 
                __mef.Error(msgRetrieveError => error); 
                log.LogEvent(LoggingSeverity.Error, error); 
                throw new DaoGcCommonException(error, ex);
            }
            __mef.Debug(msg => this.logInfoEnd2);  
            return isSuccessful;

        }

        /// <summary>
        /// Hands out a blank object, which callers can fill and pass to InsertObject or
        /// UpdateObject.
        /// </summary>
        public DaoGcStatmonRule CreateObject()
        {
          return new DaoGcStatmonRule();
        }

        /// <summary>
        /// Marks this instance active before reading; the flag is set even if the read then throws,
        /// so a second active call on the same instance is refused either way.
        /// </summary>
        public DaoGcStatmonRule ReadActiveObject(DaoGcStatmonRulePrimaryKey identifier, IList<string> excludedFieldnames)
        {
          if(_registerEvents) {
            throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
          }
          _registerEvents = true;
          // Stored for the event handlers, which must convert later row changes with the same
          // column exclusions as the initial read.
          _excludedFieldnames = excludedFieldnames;
          return ReadObject(identifier, excludedFieldnames);
        }
        /// <summary>
        /// Same guard and flag handling as ReadActiveObject, but for a multi-row query whose table
        /// then reports changes to any of its rows.
        /// </summary>
        public IList<DaoGcStatmonRule> QueryActiveList(DaoGcStatmonRulePrimaryKey identifier, IList<string> excludedFieldnames)
        {
          if(_registerEvents) {
            throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
          }
          _registerEvents = true;
          _excludedFieldnames = excludedFieldnames;
          return QueryList(identifier, excludedFieldnames);
        }
        #endregion
        
        /// <summary>
        /// Runs when a row of the active table changes; modified rows are reported as Update and
        /// added rows as Insert, while other row states raise nothing.
        /// </summary>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
          var row = e.Row;
          // The new object is built from the row's current values, so listeners get the whole
          // converted record, not just the changed fields.
          if (row != null && row.RowState == DataRowState.Modified)
          {
            var dataObj = ConvertRecordToObject(row, _excludedFieldnames);
            
            if (DaoUpdateEvent != null)
            {
              DaoUpdateEvent(this, new GenericEventArgs<DaoGcStatmonRule>(dataObj, ActiveDataNotificationType.Update));
            }
          }
          else if(row != null && row.RowState == DataRowState.Added)
          {
            var dataObj = ConvertRecordToObject(row, _excludedFieldnames);

            if (DaoUpdateEvent != null)
            {
              DaoUpdateEvent(this, new GenericEventArgs<DaoGcStatmonRule>(dataObj, ActiveDataNotificationType.Insert));
            }
          }
        }

        /// <summary>
        /// Runs after a row of the active table is removed and reports it as Delete, with an object
        /// holding only its key.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
          var row = e.Row;
          if (row != null && row.RowState == DataRowState.Deleted)
          {
            // A row in Deleted state no longer gives access to its current values, so the key is
            // taken from the original-field accessor instead of ConvertRecordToObject.
            var primaryKey = mapOriginalPrimaryKeyToDao(row);
            if (DaoUpdateEvent != null)
            {
              DaoUpdateEvent(this, new GenericEventArgs<DaoGcStatmonRule>(primaryKey, ActiveDataNotificationType.Delete));
            }
          }
        }

        /// <summary>
        /// Builds an object carrying only id and rulenum, the two columns that identify a row in
        /// DeleteObject.
        /// </summary>
        private static DaoGcStatmonRule mapOriginalPrimaryKeyToDao(System.Data.DataRow row) {
          return new DaoGcStatmonRule()
          {
                Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row),
				Rulenum = DataConversionHelper.GetInt32FromOriginalDbField("rulenum", row),
          };
        }

        #region IActiveTableAccessor<DaoGcStatmonRule, DaoGcStatmonRulePrimaryKey> Members

        /// <summary>
        /// Raised only from the row event handlers, so it fires only after an active query
        /// registered them on a table.
        /// </summary>
        public event System.EventHandler<GenericEventArgs<DaoGcStatmonRule>> DaoUpdateEvent;

        #endregion

        #region IActiveTableAccessor<DaoGcStatmonRule,DaoGcStatmonRulePrimaryKey> Members
        /// <summary>
        /// These overloads pass the shared empty list, meaning every column is read.
        /// </summary>
        public IList<DaoGcStatmonRule> QueryActiveList(DaoGcStatmonRulePrimaryKey identifier) {
          return QueryActiveList(identifier, emptyList);
        }

        public DaoGcStatmonRule ReadActiveObject(DaoGcStatmonRulePrimaryKey identifier) {
          return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcStatmonRule> QueryList(DaoGcStatmonRulePrimaryKey identifier) {
          return QueryList(identifier, emptyList);
        }

        public DaoGcStatmonRule ReadObject(DaoGcStatmonRulePrimaryKey identifier) {
          return ReadObject(identifier, emptyList);
        }
        #endregion
        
        #region DBAccessBase implementations

        /// <summary>
        /// Detaches the handlers before disposing so the table no longer calls into this accessor;
        /// only the last stored table is released, and the active flag stays set.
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
