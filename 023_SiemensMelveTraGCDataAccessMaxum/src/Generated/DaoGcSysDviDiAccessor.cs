/*
 * Reads, inserts, updates and deletes rows of the sys_dvi_di table, mapping each row to a
 * DaoGcSysDviDi with ten fields. Queries build a select with SqlSelectBuilder, load a DataTable
 * from the connection and turn each row into an object with ConvertRecordToObject, which honours
 * an optional list of excluded column names. The active variants set _registerEvents before
 * delegating to the plain query methods. Those methods then subscribe to the table's RowChanged
 * and RowDeleted events and keep the table and connection, so later row changes reach
 * DaoUpdateEvent subscribers. Only one active query is allowed per accessor, and Dispose detaches
 * the handlers and removes the active table from the connection. Failures in the query, read,
 * conversion and write methods are logged and rethrown as DaoGcCommonException.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using CommonUtilities;
    using DbAccess;
    using System;
    using System.Collections.Generic;
    using System.Data;
    
    
    internal class DaoGcSysDviDiAccessor : DBAccessBase, Siemens.MelveTra.GC.DbAccess.ITableAccessorEx<DaoGcSysDviDi, DaoGcSysDviDiPrimaryKey>, Siemens.MelveTra.GC.DbAccess.IActiveTableAccessor<DaoGcSysDviDi, DaoGcSysDviDiPrimaryKey>, Siemens.MelveTra.GC.DbAccess.ITableAccessor<DaoGcSysDviDi, DaoGcSysDviDiPrimaryKey>, IDisposable
    {
        
        /// <summary>
        /// Table name handed to every SQL builder in this class. Column names appear as literals in
        /// each method, so a renamed column must be changed in all of them.
        /// </summary>
        private const string dbTable = "sys_dvi_di";
        private CommonUtilities.Logging log = CommonUtilities.Logging.GetInstance();
        /// <summary>
        /// DataTable of the one active query, kept so Dispose can detach the handlers and remove it
        /// from the connection. It is null until an active query registers events, and null again
        /// after Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Connection that created the active table, stored with it so Dispose removes the table
        /// from that same connection.
        /// </summary>
        private Siemens.MelveTra.GC.DbAccess.RtrdbConnection _con;
        /// <summary>
        /// Set by ReadActiveObject or QueryActiveList before they delegate. It makes the shared
        /// query code request an active rather than a static table and subscribe to its events.
        /// Nothing in this class resets it, so a second active call throws even after Dispose.
        /// </summary>
        private bool _registerEvents;
        /// <summary>
        /// Backing delegate for DaoUpdateEvent. The row handlers read it, and it is changed only
        /// through the lock-free add and remove accessors.
        /// </summary>
        private EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>> eventNotificationEventHandler;
        /// <summary>
        /// Exclusions applied when converting rows that arrive through table events. The active
        /// query methods store the caller's list here, so notifications carry the same fields as
        /// the initial result.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        
        public DaoGcSysDviDiAccessor()
        {
        }
        /// <summary>
        /// Shared empty list used as the "exclude nothing" value by the overloads and
        /// ConvertRecordToObject. Because it is static, adding an item to it would change the
        /// exclusions of every accessor.
        /// </summary>
        private static System.Collections.Generic.List<string> emptyList = new List<string>();
        /// <summary>
        /// Returns one object per row matching the key. A row that fails conversion is not dropped:
        /// an empty object marked invalid, with the error text, takes its place. When the method
        /// returns, the result count therefore equals the row count, and callers must check
        /// RecordIsValid.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcSysDviDi> QueryList(DaoGcSysDviDiPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace tracer = CommonUtilities.OBJECT.CS3Trace(this);
            tracer.Debug((msg) => logInfoBeg2);
            System.Collections.Generic.IList<DaoGcSysDviDi> objectArrayList = new System.Collections.Generic.List<DaoGcSysDviDi>();
            int counter = 0;
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(dbTable);
                sqlSelectBuilder.AddKeyBase(identifier);
                // With a null or empty exclusion list no field is added to the builder. Otherwise
                // each of the ten columns not excluded is added by name; for example, excluding
                // only value adds the other nine.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sqlSelectBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        sqlSelectBuilder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        sqlSelectBuilder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        sqlSelectBuilder.AddSelectField("exclusive");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        sqlSelectBuilder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        sqlSelectBuilder.AddSelectField("chanformat");
                    }
                    if (!excludedFieldnames.Contains("value"))
                    {
                        sqlSelectBuilder.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        sqlSelectBuilder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        sqlSelectBuilder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("dvi_id"))
                    {
                        sqlSelectBuilder.AddSelectField("dvi_id");
                    }
                }
                // sql keeps the statement text so the error messages below can include it.
                sql = sqlSelectBuilder.ToString();
                tracer.Debug((msg) => string.Format(logInfoSql, sql));
                System.Data.DataTable table = null;
                // An active table is requested only on the path started by QueryActiveList.
                if (!this._registerEvents)
                {
                    table = this.connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sqlSelectBuilder);
                }
                tracer.Info((msg) => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Raised once for each row whose conversion failed. Any nonzero total is logged as
                // a single error after the loop.
                int recordIsValidCounter = 0;
                counter = 0;
                while (counter < table.Rows.Count)
                {
                    System.Data.DataRow row = table.Rows[counter];
                    // Created before the try so the catch has an object to mark. If
                    // ConvertRecordToObject throws, element is still this empty instance, and it
                    // is added with RecordIsValid set to false.
                    DaoGcSysDviDi element = new DaoGcSysDviDi();
                    try
                    {
                        element = this.ConvertRecordToObject(row, excludedFieldnames);
                        objectArrayList.Add(element);
                    }
                    catch (System.Exception ex)
                    {
                        element.RecordIsValid = false;
                        // Formatted from the exception text, the zero-based row index and the SQL.
                        // With three rows where the second fails, the index given is 1.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, counter.ToString(), sql);
                        objectArrayList.Add(element);
                        recordIsValidCounter = (recordIsValidCounter + 1);
                        tracer.Warn((msg) => element.RecordIsInvalidInfo);
                    }
                    
                    counter = (counter + 1);
                }
                if (recordIsValidCounter > 0)
                {
                    tracer.Error((msg) => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Rows loaded before this point raise no notifications, because the handlers are
                // attached only after the loop; only later changes to the table reach them.
                // Storing the table and connection here is what lets Dispose undo the
                // subscription.
                if (this._registerEvents)
                {
                    table.RowChanged += this.table_RowChanged;
                    table.RowDeleted += this.table_RowDeleted;
                    this._table = table;
                    this._con = connection;
                }
            }
            catch (System.Exception ex)
            {
                // Wraps any failure, including one from building the SQL or creating the table.
                // counter shows how far the row loop got, or 0 if it never started.
                string error = string.Format(errCommonErrorLoop2, ex.Message, counter.ToString(), sql);
                tracer.Error((msg) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            
            tracer.Debug((msg) => logInfoEnd2);
            return objectArrayList;
        }
        
        /// <summary>
        /// Returns the single row matching the key. Zero matches or several matches throw; for
        /// example, a key matching two rows gives an error built from the count 2. Unlike
        /// QueryList, a conversion failure here is thrown rather than turned into an invalid
        /// record.
        /// </summary>
        public DaoGcSysDviDi ReadObject(DaoGcSysDviDiPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace tracer = CommonUtilities.OBJECT.CS3Trace(this);
            tracer.Debug((msg) => logInfoBeg2);
            string sql = string.Empty;
            DaoGcSysDviDi result = null;
            try
            {
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(dbTable);
                sqlSelectBuilder.AddKeyBase(identifier);
                // Same column selection as QueryList: nothing is added for an empty list, and
                // every column not excluded is added otherwise.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sqlSelectBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        sqlSelectBuilder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        sqlSelectBuilder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("exclusive"))
                    {
                        sqlSelectBuilder.AddSelectField("exclusive");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        sqlSelectBuilder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("chanformat"))
                    {
                        sqlSelectBuilder.AddSelectField("chanformat");
                    }
                    if (!excludedFieldnames.Contains("value"))
                    {
                        sqlSelectBuilder.AddSelectField("value");
                    }
                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        sqlSelectBuilder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        sqlSelectBuilder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("dvi_id"))
                    {
                        sqlSelectBuilder.AddSelectField("dvi_id");
                    }
                }
                sql = sqlSelectBuilder.ToString();
                System.Data.DataTable table = null;
                if (!this._registerEvents)
                {
                    table = this.connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sqlSelectBuilder);
                }
                tracer.Info((msg) => string.Format(logInfoCnt, table.Rows.Count));
                // Events are registered only on this one-row path, so an active read that fails
                // leaves no table for Dispose to release.
                if ((table.Rows.Count == 1))
                {
                    System.Data.DataRow row = table.Rows[0];
                    DaoGcSysDviDi dao = this.ConvertRecordToObject(row, excludedFieldnames);
                    result = dao;
                    if (this._registerEvents)
                    {
                        table.RowChanged += this.table_RowChanged;
                        table.RowDeleted += this.table_RowDeleted;
                        this._table = table;
                        this._con = connection;
                    }
                }
                else
                {
                    // Raised inside the try, so the catch below wraps it again in a second
                    // DaoGcCommonException, with this one as the inner exception.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    tracer.Error((msgRetrieveError) => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (System.Exception ex)
            {
                string error = string.Format(errCommonError2, ex.Message, sql);
                tracer.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
          
            tracer.Debug((msg) => logInfoEnd2);
            return result;
        }
        /// <summary>
        /// Builds a DaoGcSysDviDi from a row, reading each column not in excludedFieldnames through
        /// the base-class helpers; excluded properties keep their defaults. Both read methods and
        /// the RowChanged handler use it, so the exclusion rules here decide what subscribers see
        /// as well.
        /// </summary>
        private DaoGcSysDviDi ConvertRecordToObject(System.Data.DataRow row, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            CS3Trace tracer = CommonUtilities.OBJECT.CS3Trace(this);
            tracer.Debug((msg) => logInfoBeg2);
            // A null list means nothing is excluded, so all ten columns are read.
            if ((excludedFieldnames == null))
            {
                excludedFieldnames = emptyList;
            }
            DaoGcSysDviDi result = null;
            try
            {
                result = new DaoGcSysDviDi();
                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    // hrdwr_id is the only string column; the other columns are read as Int32 or
                    // Boolean.
                    result.Hrdwr_id = base.GetStringFromDbField("hrdwr_id", row, null);
                }
                if (!excludedFieldnames.Contains("adhref"))
                {
                    result.Adhref = base.GetInt32FromDbField("adhref", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    result.Status = base.GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("exclusive"))
                {
                    result.Exclusive = base.GetBooleanFromDbField("exclusive", row);
                }
                if (!excludedFieldnames.Contains("type"))
                {
                    result.Type = base.GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("chanformat"))
                {
                    result.Chanformat = base.GetInt32FromDbField("chanformat", row);
                }
                if (!excludedFieldnames.Contains("value"))
                {
                    result.Value = base.GetBooleanFromDbField("value", row);
                }
                if (!excludedFieldnames.Contains("scanenable"))
                {
                    result.Scanenable = base.GetBooleanFromDbField("scanenable", row);
                }
                if (!excludedFieldnames.Contains("scanrate"))
                {
                    result.Scanrate = base.GetInt32FromDbField("scanrate", row);
                }
                if (!excludedFieldnames.Contains("dvi_id"))
                {
                    result.Dvi_id = base.GetInt32FromDbField("dvi_id", row);
                }
            }
            catch (System.Exception ex)
            {
                // No SQL text exists at this level, so the message puts n.a. in its place.
                string error = string.Format(errCommonError2, ex.Message, "n.a.");
                tracer.Error((msg) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            
            tracer.Debug((msg) => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Writes only the fields that obj reports as used, so properties that were never set are
        /// left out of the statement. It returns true on success; every failure is thrown, so false
        /// is never returned.
        /// </summary>
        public bool UpdateObject(DaoGcSysDviDi obj)
        {
            CS3Trace tracer = CommonUtilities.OBJECT.CS3Trace(this);
            tracer.Debug((msg) => logInfoBeg2);
            tracer.Debug((input) => obj.ToString());
            bool result = false;
            string sql = string.Empty;
            try
            {
                SqlUpdateBuilder sqlUpdateBuilder = new SqlUpdateBuilder(dbTable);
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    // hrdwr_id is the only field added with true as the third argument. It is also
                    // the only column that DeleteObject and the delete notification use to
                    // identify a row.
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
                if (obj.IsFieldUsed("dvi_id"))
                {
                    sqlUpdateBuilder.AddValueField("dvi_id", obj.Dvi_id, false);
                }
                sql = sqlUpdateBuilder.ToString();
                tracer.Debug((msg) => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlUpdateBuilder);
                result = true;
            }
            catch (System.Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                tracer.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
           
            tracer.Debug((msg) => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Inserts a row built from the used fields only, leaving other columns out of the
        /// statement. Like UpdateObject, it either returns true or throws.
        /// </summary>
        public bool InsertObject(DaoGcSysDviDi obj)
        {
            CS3Trace tracer = CommonUtilities.OBJECT.CS3Trace(this);
            tracer.Debug((msg) => logInfoBeg2);
            tracer.Debug((input) => obj.ToString());
            bool result = false;
            string sql = string.Empty;
            try
            {
                SqlInsertBuilder sqlInsertBuilder = new SqlInsertBuilder(dbTable);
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
                if (obj.IsFieldUsed("dvi_id"))
                {
                    sqlInsertBuilder.AddValueField("dvi_id", obj.Dvi_id);
                }
                sql = sqlInsertBuilder.ToString();
                tracer.Debug((msg) => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlInsertBuilder);
                result = true;
            }
            catch (System.Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                tracer.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            
            tracer.Debug((msg) => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Deletes by hrdwr_id alone, taken from obj whatever IsFieldUsed reports. The other
        /// properties of obj are ignored.
        /// </summary>
        public bool DeleteObject(DaoGcSysDviDi obj)
        {
            CS3Trace tracer = CommonUtilities.OBJECT.CS3Trace(this);
            tracer.Debug((msg) => logInfoBeg2);
            tracer.Debug((input) => obj.ToString());
            bool result = false;
            string sql = "";
            try
            {
                SqlDeleteBuilder sqlDeleteBuilder = new SqlDeleteBuilder(dbTable);
                sqlDeleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                sql = sqlDeleteBuilder.ToString();
                tracer.Debug((msg) => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sqlDeleteBuilder);
                result = true;
            }
            catch (System.Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError2, ex.Message, sql);
                tracer.Error((msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
            
            tracer.Debug((msg) => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Returns a new empty object without touching the database.
        /// </summary>
        public DaoGcSysDviDi CreateObject()
        {
            return new DaoGcSysDviDi();
        }

        /// <summary>
        /// Starts the accessor's single active read. The flag is checked and set first, then the
        /// exclusions are stored for later notifications, and ReadObject does the work with an
        /// active table.
        /// </summary>
        public DaoGcSysDviDi ReadActiveObject(DaoGcSysDviDiPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            // A second active call on the same accessor throws a plain Exception here, not
            // DaoGcCommonException.
            if (this._registerEvents)
            {
                throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            this._registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return this.ReadObject(identifier, excludedFieldnames);
        }
        
        /// <summary>
        /// Works like ReadActiveObject but goes through QueryList, so every matching row is
        /// returned and the whole result table stays subscribed.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcSysDviDi> QueryActiveList(DaoGcSysDviDiPrimaryKey identifier, System.Collections.Generic.IList<string> excludedFieldnames)
        {
            if (this._registerEvents)
            {
                throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            this._registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return this.QueryList(identifier, excludedFieldnames);
        }
        
        /// <summary>
        /// Turns table row changes into DaoUpdateEvent notifications: Modified rows are reported as
        /// Modified and Added rows as Added. Any other row state, such as Unchanged after changes
        /// are accepted, is ignored. A conversion failure is not caught here, so it propagates to
        /// the code that raised the table event.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (((row != null) 
                        && (row.RowState == DataRowState.Modified)))
            {
                DaoGcSysDviDi obj = this.ConvertRecordToObject(row, _excludedFieldnames);
                // The row is converted even when there are no subscribers, and the object is then
                // discarded.
                if ((this.eventNotificationEventHandler != null))
                {
                    this.eventNotificationEventHandler(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>(obj, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Modified));
                }
            }
            else
            {
                if (((row != null) 
                            && (row.RowState == DataRowState.Added)))
                {
                    DaoGcSysDviDi obj = this.ConvertRecordToObject(row, _excludedFieldnames);
                    if ((this.eventNotificationEventHandler != null))
                    {
                        this.eventNotificationEventHandler(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>(obj, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Added));
                    }
                }
            }
        }
        
        /// <summary>
        /// Reports deletions. A deleted DataRow no longer exposes its current values, so the key is
        /// read from its original version instead.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (((row != null) 
                        && (row.RowState == DataRowState.Deleted)))
            {
                DaoGcSysDviDi tempObject = mapOriginalPrimaryKeyToDao(row);
                if ((this.eventNotificationEventHandler != null))
                {
                    this.eventNotificationEventHandler(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>(tempObject, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Deleted));
                }
            }
        }
        
        /// <summary>
        /// Builds a placeholder that carries only Hrdwr_id, read from the row's original version.
        /// Every other property keeps its default, so subscribers to Deleted notifications can rely
        /// only on the key.
        /// </summary>
        private static DaoGcSysDviDi mapOriginalPrimaryKeyToDao(System.Data.DataRow row)
        {
            DaoGcSysDviDi tempObject = new DaoGcSysDviDi();
            tempObject.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            return tempObject;
        }
        
        /// <summary>
        /// Subscribers receive the converted object and a notification type from the table
        /// handlers.
        /// </summary>
        public event EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>> DaoUpdateEvent
        {
            add
            {
                EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>> handler2;
                EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>> handler = this.eventNotificationEventHandler;
                // Lock-free subscribe: combine the new handler with a snapshot and publish the
                // result only if the field still holds that snapshot. If another thread changed
                // the field meanwhile, CompareExchange returns the newer delegate and the loop
                // retries with it, so no concurrent subscription is lost.
                while (true)
                {
                    handler2 = handler;
                    EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>> value2 = (EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>>)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>>>(ref this.eventNotificationEventHandler, value2, handler2);
                    if (object.ReferenceEquals(handler, handler2))
                    {
                        return;
                    }
                }
            }
            remove
            {
                EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>> handler2;
                EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>> handler = this.eventNotificationEventHandler;
                // Same retry loop as add, using Delegate.Remove. Removing a handler that is not
                // subscribed leaves the delegate as it was.
                while (true)
                {
                    handler2 = handler;
                    EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>> value2 = (EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>>)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcSysDviDi>>>(ref this.eventNotificationEventHandler, value2, handler2);
                    if (object.ReferenceEquals(handler, handler2))
                    {
                        return;
                    }
                }
            }
        }
        
        /// <summary>
        /// These overloads pass the shared empty list, so every column is converted and the query
        /// builders get no explicit field list.
        /// </summary>
        public System.Collections.Generic.IList<DaoGcSysDviDi> QueryActiveList(DaoGcSysDviDiPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }
        
        public DaoGcSysDviDi ReadActiveObject(DaoGcSysDviDiPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }
        
        public System.Collections.Generic.IList<DaoGcSysDviDi> QueryList(DaoGcSysDviDiPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }
        
        public DaoGcSysDviDi ReadObject(DaoGcSysDviDiPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        
        /// <summary>
        /// Undoes what an active query set up: detaches both handlers and asks the stored
        /// connection to drop the active table. With no active table, as after a static query or a
        /// second Dispose, it does nothing.
        /// </summary>
        public override void Dispose()
        {
            if ((this._table != null))
            {
                this._table.RowChanged -= this.table_RowChanged;
                this._table.RowDeleted -= this.table_RowDeleted;
                this._con.RemoveActiveTable(this._table);
                this._table = null;
                this._con = null;
            }
        }
    }
}
