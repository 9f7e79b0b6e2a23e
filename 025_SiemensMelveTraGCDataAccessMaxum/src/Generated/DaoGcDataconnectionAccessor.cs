/*
 * Reads and writes rows of the dataconnection table (id, machine, username, client_type, env) as
 * DaoGcDataconnection objects through SQL builders and the inherited connection, and can keep a
 * query's DataTable live to raise change notifications. QueryList and ReadObject build a SELECT
 * from a DaoGcDataconnectionPrimaryKey, load a static or an active table, and map each row through
 * ConvertRecordToObject. InsertObject, UpdateObject and DeleteObject build statements from the
 * object's used fields or its id. ReadActiveObject and QueryActiveList set _registerEvents before
 * delegating, so the read hooks RowChanged and RowDeleted on the loaded table and keeps it in
 * _table. The handlers turn row changes into DaoUpdateEvent notifications, and Dispose unhooks and
 * disposes that table.
 */
using System;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    ///Accessor class for DaoGcDataconnectionAccessor
    /// </summary>
    /// <remarks>
    ///Don't modify this file, your changes will be lost!
    ///</remarks>
    internal class DaoGcDataconnectionAccessor : DBAccessBase, ITableAccessorEx<DaoGcDataconnection, DaoGcDataconnectionPrimaryKey>
    {
        #region  Methods
        public IList<DaoGcDataconnection> QueryList(DaoGcDataconnectionPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg=> logInfoBeg2);
            IList<DaoGcDataconnection> result = new List<DaoGcDataconnection>();
            int i = 0;
            string sql = string.Empty;
            try
            {
                // The key object supplies the WHERE selection; only properties assigned on it were
                // handed to AddProperty, so an empty key adds no selection values.
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
                select.AddKeyBase(identifier);
                // Explicit select fields are added only when something is excluded; with a null or
                // empty list no AddSelectField call is made and the builder keeps its own default
                // column set.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                  if (!excludedFieldnames.Contains("id")) select.AddSelectField("id");
                  if (!excludedFieldnames.Contains("machine")) select.AddSelectField("machine");
                  if (!excludedFieldnames.Contains("username")) select.AddSelectField("username");
                  if (!excludedFieldnames.Contains("client_type")) select.AddSelectField("client_type");
                  if (!excludedFieldnames.Contains("env")) select.AddSelectField("env");
                }

                // The SQL text is kept in sql so that both the per-row and the outer error
                // messages can quote the statement that was run.
                sql = select.ToString();
                trc.Debug(msg=> string.Format(logInfoSql,sql));
                DataTable table = null;
                // The flag is set only by QueryActiveList or ReadActiveObject; an active table is
                // needed because its RowChanged and RowDeleted events are hooked below.
                if (!_registerEvents)
                {
                  table = connection.CreateStaticTable(select);
                }
                else
                {
                  table = connection.CreateActiveTable(select);
                }
                trc.Info(msg=> string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Despite its name this counts rows that failed conversion, not valid ones.
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before the try so that, if conversion throws, this empty instance
                    // still exists and can be returned as the invalid placeholder for the row.
                    DaoGcDataconnection element = new DaoGcDataconnection();
                    try
                    {
                        // On success the freshly converted object replaces the placeholder; on
                        // failure the assignment never happens and the placeholder keeps default
                        // field values.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        result.Add(element);
                    }
                    catch (Exception ex)
                    { // eine Exception  in einem einzelnen Datensatz soll hier nicht zum Abbruch des gesamtem DB-Zugriffes führen
                        // The failed row is still added, so the result always has one entry per
                        // table row; callers must check RecordIsValid to tell the placeholders
                        // apart. Example: with 5 rows and row 3 failing, 5 elements come back, the
                        // counter ends at 1 and one error is traced below.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                        result.Add(element);
                        recordIsValidCounter++;
                        trc.Warn(msg=> element.RecordIsInvalidInfo);
                    }
                }
                // fehlerhafte Saetze vorhanden => Meldung ausgeben
                if (recordIsValidCounter > 0)
                {
                  // One summary error is traced for all failed rows, on top of the per-row
                  // warnings.
                  trc.Error(msg=> string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Hooking happens only after the loop, so the table raises no notifications while
                // its rows are being read.
                if (_registerEvents)
                {
                  table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                  table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                  _table = table;
                }
            }
            catch (Exception e)
            {
                // The loop index i shows how far reading got; it stays 0 when the failure happens
                // before the loop, for example while building or running the SELECT.
                string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                trc.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error,error);
                // Any failure outside single-row conversion is logged and rethrown wrapped, so
                // callers see DaoGcCommonException with the original as inner exception.
                throw new DaoGcCommonException(error, e);
            }
            trc.Debug(msg=> logInfoEnd2);
            return result;
        }
        public DaoGcDataconnection ReadObject(DaoGcDataconnectionPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg=> logInfoBeg2);
            string sql = string.Empty;
            DaoGcDataconnection result = null;
            try
            {
                SqlSelectBuilder statement = new SqlSelectBuilder(dbTable);
                statement.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                  if (!excludedFieldnames.Contains("id")) statement.AddSelectField("id");
                  if (!excludedFieldnames.Contains("machine")) statement.AddSelectField("machine");
                  if (!excludedFieldnames.Contains("username")) statement.AddSelectField("username");
                  if (!excludedFieldnames.Contains("client_type")) statement.AddSelectField("client_type");
                  if (!excludedFieldnames.Contains("env")) statement.AddSelectField("env");
                }
                sql = statement.ToString();
                DataTable table = null;
                if (!_registerEvents)
                {
                  table = connection.CreateStaticTable(statement);
                }
                else
                {
                  table = connection.CreateActiveTable(statement);
                }
                trc.Info(msg=> string.Format(logInfoCnt, table.Rows.Count));
                // Exactly one row is required; zero rows and duplicates are both treated as
                // errors.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcDataconnection daoGcDataconnection = ConvertRecordToObject(row, excludedFieldnames);
                    result = daoGcDataconnection;
                    if (_registerEvents)
                    {
                      // Events are hooked only in the single-row case; with any other count
                      // nothing is hooked and _table stays unset, although _registerEvents already
                      // stays true.
                      table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                      table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                      _table = table;
                    }
                }
                else
                {// es wurde kein eindeutiger Datensatz gefunden => Fehlermeldung
                    // The exception thrown here is caught by the outer handler of this method,
                    // which wraps it once more with errCommonError2 and the SQL text.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trc.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error,error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, sql);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error,error);
                throw new DaoGcCommonException(error, e);
            }
            trc.Debug(msg=> logInfoEnd2);
            return result;
        }
        private DaoGcDataconnection ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg=> logInfoBeg2);
            // sicherstellen, dass auf den Aufruber eine leeliste zeigen
            if (excludedFieldnames == null)
            {
                // Replaces only the local reference, so the lookups below can call Contains
                // without a null check; the caller's argument is untouched.
                excludedFieldnames = emptyList;
            }
            DaoGcDataconnection daoGcDataconnection = null;
            try
            {
                daoGcDataconnection = new DaoGcDataconnection();
                // The id falls back to 0, and each string column falls back to null, through the
                // third argument of the field readers.
                if (!excludedFieldnames.Contains("id")) daoGcDataconnection.Id = GetInt32FromDbField("id", row, 0);
                // Machine is read without a fallback argument, matching its nullable type on the
                // key class.
                if (!excludedFieldnames.Contains("machine")) daoGcDataconnection.Machine = GetInt32FromDbField("machine", row);
                if (!excludedFieldnames.Contains("username")) daoGcDataconnection.Username = GetStringFromDbField("username", row, null);
                if (!excludedFieldnames.Contains("client_type")) daoGcDataconnection.Client_type = GetStringFromDbField("client_type", row,null);
                if (!excludedFieldnames.Contains("env")) daoGcDataconnection.Env = GetStringFromDbField("env", row, null);
            }
            catch (Exception e)
            {
                // No SQL is at hand at this level, so the statement slot of the message is filled
                // with "n.a.".
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                trc.Error(msg=> error);
                log.LogEvent(LoggingSeverity.Error,error);
                throw new DaoGcCommonException(error, e);
            }
            trc.Debug(msg=> logInfoEnd2);
            return daoGcDataconnection;
        }
        public bool UpdateObject(DaoGcDataconnection obj)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg=> logInfoBeg2);
            trc.Debug(input=> obj.ToString());
            bool result = false;
            string statementText = string.Empty;
            try
            {
                SqlUpdateBuilder statement = new SqlUpdateBuilder(dbTable);
                // Only fields the object reports via IsFieldUsed go into the statement; id alone
                // is added with the extra true argument, while the other columns use the
                // two-argument overload.
                if (obj.IsFieldUsed("id")) statement.AddValueField("id", obj.Id, true);
                if (obj.IsFieldUsed("machine")) statement.AddValueField("machine", obj.Machine);
                if (obj.IsFieldUsed("username")) statement.AddValueField("username", obj.Username);
                if (obj.IsFieldUsed("client_type")) statement.AddValueField("client_type", obj.Client_type);
                if (obj.IsFieldUsed("env")) statement.AddValueField("env", obj.Env);
                statementText = statement.ToString();
                trc.Debug(msg => string.Format(logInfoSql, statementText));
                connection.ExecuteNonQuery(statement);
                // A failure always ends in a thrown DaoGcCommonException, so this method returns
                // true or throws and never returns false.
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, statementText);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error,error);
                throw new DaoGcCommonException(error, e);
            }
            trc.Debug(msg=> logInfoEnd2);
            return result;
        }
        public bool InsertObject(DaoGcDataconnection obj)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg=> logInfoBeg2);
            trc.Debug(input=> obj.ToString());
            bool result = false;
            string statementText = string.Empty;
            try
            {
                SqlInsertBuilder statement = new SqlInsertBuilder(dbTable);
                // Same field selection as UpdateObject, but id is added like any other value, so
                // an insert omits id when it is not marked as used.
                if (obj.IsFieldUsed("id")) statement.AddValueField("id", obj.Id);
                if (obj.IsFieldUsed("machine")) statement.AddValueField("machine", obj.Machine);
                if (obj.IsFieldUsed("username")) statement.AddValueField("username", obj.Username);
                if (obj.IsFieldUsed("client_type")) statement.AddValueField("client_type", obj.Client_type);
                if (obj.IsFieldUsed("env")) statement.AddValueField("env", obj.Env);
                statementText = statement.ToString();
                trc.Debug(msg => string.Format(logInfoSql, statementText));
                connection.ExecuteNonQuery(statement);
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, statementText);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error,error);
                throw new DaoGcCommonException(error, e);
            }
            trc.Debug(msg=> logInfoEnd2);
            return result;
        }
        public bool DeleteObject(DaoGcDataconnection obj)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg=> logInfoBeg2);
            trc.Debug(input=> obj.ToString());
            bool result = false;
            string statementText = "";
            try
            {
                SqlDeleteBuilder statement = new SqlDeleteBuilder(dbTable);
                // The row to remove is chosen by id alone; the object's other fields and their
                // used state are ignored.
                statement.AddValueArgument("id", obj.Id);
                statementText = statement.ToString();
                trc.Debug(msg => string.Format(logInfoSql, statementText));
                connection.ExecuteNonQuery(statement);
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, statementText);
                trc.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error,error);
                throw new DaoGcCommonException(error, e);
            }
            trc.Debug(msg=> logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Methode erzeugt ein Datenexemplar nach dem Template der Accessor-Klasse
        /// </summary>
        /// <returns>erzeugtes Datenexemplar</returns>
        public DaoGcDataconnection CreateObject()
        {
            return new DaoGcDataconnection();
        }

        public DaoGcDataconnection ReadActiveObject(DaoGcDataconnectionPrimaryKey identifier, IList<String> excludedFieldnames)
        {
          // Guards the single-table design: _table and the event hooks can hold only one active
          // query per accessor.
          if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
          // Set before the read so that ReadObject loads an active table and hooks its events; it
          // is not reset if the read throws, so a later active call on this instance also fails
          // here.
          _registerEvents = true;
          // Kept for the event handlers, which convert changed rows with the same exclusions as
          // the original read.
          _excludedFieldnames = excludedFieldnames;
          return ReadObject(identifier, excludedFieldnames);
        }

        public IList<DaoGcDataconnection> QueryActiveList(DaoGcDataconnectionPrimaryKey identifier, IList<String> excludedFieldnames)
        {
          if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
          _registerEvents = true;
          _excludedFieldnames = excludedFieldnames;
          return QueryList(identifier, excludedFieldnames);
        }        
        #endregion  // Methods

        Logging log = Logging.GetInstance();
        /// <summary>
        /// Starts as the shared empty list so the event handlers have a non-null list even before
        /// an active query stores its own.
        /// </summary>
        private IList<String> _excludedFieldnames = emptyList;
        /// <summary>
        /// Static and shared by every accessor instance; the code only passes it as an argument and
        /// never adds to it.
        /// </summary>
        private static List<String> emptyList = new List<String>();

        #region events handling

        /// <summary>
        /// Holds the table of the active query so Dispose can unhook its events and dispose it.
        /// </summary>
        private DataTable _table;
        private bool _registerEvents;

        /// <summary>
        /// Only rows in Modified or Added state produce a notification, as Update or Insert; rows
        /// in any other state are ignored.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
          var row = e.Row;
          if (row != null && row.RowState == DataRowState.Modified)
          {
            // Conversion errors here propagate out of the event handler as DaoGcCommonException to
            // whatever raised the table event.
            var dao = ConvertRecordToObject(row, _excludedFieldnames);
            if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcDataconnection>(dao, ActiveDataNotificationType.Update));
          }
          else if (row != null && row.RowState == DataRowState.Added)
          {
            var dao = ConvertRecordToObject(row, _excludedFieldnames);
            if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcDataconnection>(dao, ActiveDataNotificationType.Insert));
          }
        }

        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
          var row = e.Row;
          // The row is mapped from its original values because a deleted DataRow no longer exposes
          // its current values.
          if (row != null && row.RowState == DataRowState.Deleted)
          {
            // The delete notification carries only the id; every other field of the object keeps
            // its default value.
            var dao = mapOriginalPrimaryKeyToDao(row);
            if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcDataconnection>(dao, ActiveDataNotificationType.Delete));
          }
          
        }

        private static DaoGcDataconnection mapOriginalPrimaryKeyToDao(DataRow row)
        {
          var dao = new DaoGcDataconnection();
          dao.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);
          return dao;
        }

        /// <summary>
        /// Raised by both table handlers with the converted object and an
        /// ActiveDataNotificationType of Update, Insert or Delete.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcDataconnection>> DaoUpdateEvent;

        #endregion

        #region convenience interface

        /// <summary>
        /// Convenience overloads pass the shared empty list, so every column is read and nothing is
        /// excluded.
        /// </summary>
        public IList<DaoGcDataconnection> QueryActiveList(DaoGcDataconnectionPrimaryKey identifier)
        {
          return QueryActiveList(identifier, emptyList);
        }

        public DaoGcDataconnection ReadActiveObject(DaoGcDataconnectionPrimaryKey identifier)
        {
          return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcDataconnection> QueryList(DaoGcDataconnectionPrimaryKey identifier)
        {
          return QueryList(identifier, emptyList);
        }

        public DaoGcDataconnection ReadObject(DaoGcDataconnectionPrimaryKey identifier)
        {
          return ReadObject(identifier, emptyList);
        }      

        #endregion
        #region Attributes

        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "dataconnection";
        #endregion  // Attributes

        public override void Dispose()
        {
          // Nothing is done when no active query hooked a table; only _table is released, not the
          // connection.
          if (_table != null)
          {
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
            _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
            _table.Dispose();
            _table = null;
          }
        }
    }

    /// <summary>
    ///Primary-Key class for DaoGcDataconnectionAccessor
    /// </summary>
    /// <remarks>
    ///Don't modify this file, your changes will be lost!
    ///</remarks>
    internal class DaoGcDataconnectionPrimaryKey : SelectionKeyBase
    {
        #region Properties

        /// <summary>
        /// Write-only properties: each assignment forwards its name and value to AddProperty, which
        /// is how the selection key is filled for AddKeyBase.
        /// </summary>
        public int Id { set { AddProperty("Id", value); } }
        public int? Machine { set { AddProperty("Machine", value); } }
        public string Username { set { AddProperty("Username", value); } }
        public string Client_type { set { AddProperty("Client_type", value); } }
        public string Env { set { AddProperty("Env", value); } }
        #endregion
    }

}
