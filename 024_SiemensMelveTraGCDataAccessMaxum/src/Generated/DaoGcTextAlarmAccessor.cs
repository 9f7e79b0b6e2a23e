/*
 * Reads, writes and watches rows of the text_alarm table as DaoGcTextAlarm objects. Reads build a
 * SqlSelectBuilder from a primary-key selection and an optional list of excluded columns, run it
 * through the inherited connection, and turn each DataRow into a DAO with ConvertRecordToObject.
 * Insert, update and delete fill the matching SQL builder from the object's values, and every
 * failure is logged and rethrown as DaoGcCommonException. ReadActiveObject or QueryActiveList
 * first sets _registerEvents, so the read that follows builds an active table whose row events
 * become DaoUpdateEvent notifications until Dispose detaches them; one accessor allows only one
 * such query.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Accessor
    /// <summary>
    /// Derives from DBAccessBase and implements ITableAccessorEx for DaoGcTextAlarm keyed by
    /// DaoGcTextAlarmPrimaryKey.
    /// </summary>
    class DaoGcTextAlarmAccessor : DBAccessBase, ITableAccessorEx<DaoGcTextAlarm, DaoGcTextAlarmPrimaryKey>
    {
        #region member
        /// <summary>
        /// Empty exclusion list used wherever a caller passes none, so the Contains checks always
        /// have a list to search; it is static and shared by all instances, so it must stay empty.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        private Logging log = Logging.GetInstance();
        private const string dbTable = "text_alarm";

        /// <summary>
        /// Table from the active query, kept so Dispose can detach the row handlers and release it;
        /// null until an active read succeeds.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Chooses active over static tables in both reads and blocks a second active query; set
        /// only by ReadActiveObject and QueryActiveList and never cleared in this class.
        /// </summary>
        private bool _registerEvents = false;
        #endregion

        #region IReadonlyRowAccessor<DaoGcTextAlarm,DaoGcTextAlarmPrimaryKey> Members

        /// <summary>
        /// Returns one DAO per matching row, and rows that fail conversion are still returned, so
        /// the list length always equals the row count. When excludedFieldnames has entries, only
        /// the columns not in it are added as select fields; with a null or empty list no select
        /// field is added.
        /// </summary>
        public IList<DaoGcTextAlarm> QueryList(DaoGcTextAlarmPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace methodTrace = OBJECT.CS3Trace(this);
            methodTrace.Debug(msg => (logInfoBeg2));

            // rval
            IList<DaoGcTextAlarm> rval = new List<DaoGcTextAlarm>();

            // error
            int recordsInError = 0;

            // sql as string
            string sql = string.Empty;

            // Row index kept outside the loop so the outer catch can report which row was being
            // processed; it is 0 when the failure comes before the loop.
            int i = 0;

            try
            {
                // build db access
                SqlSelectBuilder aSqlSelectBuilder = new SqlSelectBuilder(dbTable);
                aSqlSelectBuilder.AddKeyBase(identifier);
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains("countrycode") ) aSqlSelectBuilder.AddSelectField("countrycode");
                    if (!excludedFieldnames.Contains("code") ) aSqlSelectBuilder.AddSelectField("code");
                    if (!excludedFieldnames.Contains("type") ) aSqlSelectBuilder.AddSelectField("type");
                    if (!excludedFieldnames.Contains("text") ) aSqlSelectBuilder.AddSelectField("text");
                }

                sql = aSqlSelectBuilder.ToString();
                methodTrace.Debug(msg => (string.Format(logInfoSql, sql)));

                // execute
                DataTable table = null;
                // Active tables are used only after ReadActiveObject or QueryActiveList has set
                // the flag; otherwise a static table is read.
                if (!_registerEvents)
                {
                    // SQL LogLevel = DEBUG does not work here
                    table = connection.CreateStaticTable(aSqlSelectBuilder);
                }
                else
                {
                    // SQL LogLevel = DEBUG does not work here
                    table = connection.CreateActiveTable(aSqlSelectBuilder);
                }
                methodTrace.Info(msg => (string.Format(logInfoCnt, table.Rows.Count.ToString())));

                for (i = 0; i < table.Rows.Count; i++)
                {
                    // row
                    DataRow row = table.Rows[i];

                    // init
                    DaoGcTextAlarm element = new DaoGcTextAlarm();

                    // The element was created before conversion, so if ConvertRecordToObject
                    // throws, a blank object still exists to carry RecordIsValid false and the
                    // error text with the row index and SQL.
                    try
                    {
                        // convert to dao
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        rval.Add(element);
                    }
                    catch (Exception e)
                    {
                        // error
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                        rval.Add(element);
                        // Counted only for the single summary error logged after the loop; a bad
                        // row does not stop the query.
                        recordsInError++;

                        methodTrace.Warn(msg => (element.RecordIsInvalidInfo));
                    }
                }

                // check for invalid records
                if (recordsInError > 0)
                {
                    methodTrace.Error(msg => (string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordsInError.ToString()), sql)));
                }


                // Handlers are attached after the rows have been read and converted, and the table
                // is stored in _table so Dispose can detach them.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception e)
            {
                // Any failure outside the per-row catch ends the whole query: the text carries the
                // message, the last row index and the SQL built so far, which is empty if the
                // builder failed before ToString.
                string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            methodTrace.Debug(msg => (logInfoEnd2));
            return rval;
        }

        /// <summary>
        /// Reads exactly one row for identifier; zero or several matches throw with the row count,
        /// so a key matching, say, 3 rows fails instead of returning the first.
        /// </summary>
        public DaoGcTextAlarm ReadObject(DaoGcTextAlarmPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace methodTrace = OBJECT.CS3Trace(this);
            methodTrace.Debug(msg => (logInfoBeg2));

            // sql as string
            string sql = string.Empty;

            DaoGcTextAlarm rval = null;
            try
            {
                // build db access
                SqlSelectBuilder aSqlSelectBuilder = new SqlSelectBuilder(dbTable);
                aSqlSelectBuilder.AddKeyBase(identifier);
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {
                    if (!excludedFieldnames.Contains("countrycode") ) aSqlSelectBuilder.AddSelectField("countrycode");
                    if (!excludedFieldnames.Contains("code") ) aSqlSelectBuilder.AddSelectField("code");
                    if (!excludedFieldnames.Contains("type") ) aSqlSelectBuilder.AddSelectField("type");
                    if (!excludedFieldnames.Contains("text") ) aSqlSelectBuilder.AddSelectField("text");
                }

                sql = aSqlSelectBuilder.ToString();

                // execute
                DataTable table = null;
                if (!_registerEvents)
                {
                    // SQL LogLevel = DEBUG does not work here
                    table = connection.CreateStaticTable(aSqlSelectBuilder);
                }
                else
                {
                    // SQL LogLevel = DEBUG does not work here
                    table = connection.CreateActiveTable(aSqlSelectBuilder);
                }
                methodTrace.Info(msg => (string.Format(logInfoCnt, table.Rows.Count)));

                // check result count is 1 else exception
                if (table.Rows.Count == 1)
                {
                    // init
                    DataRow row = table.Rows[0];
                    
                    // convert to dao
                    DaoGcTextAlarm element = ConvertRecordToObject(row, excludedFieldnames);

                    rval = element;

                    // Only a successful single-row read registers the table; on the error path no
                    // handlers are attached.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    // This exception is thrown inside the try, so the catch below logs it again
                    // and wraps it in a second DaoGcCommonException carrying the SQL text.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    methodTrace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            methodTrace.Debug(msg => (logInfoEnd2));
            return rval;
        }
        /// <summary>
        /// Maps a DataRow to a new DAO, skipping excluded columns so a row read without them is not
        /// asked for fields it lacks. Also used by table_RowChanged for changed and added rows.
        /// Errors report n.a. in place of SQL, which this method does not have.
        /// </summary>
        private DaoGcTextAlarm ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames) 
         {
             CS3Trace methodTrace = OBJECT.CS3Trace(this);
             methodTrace.Debug(msg => (logInfoBeg2));

             // Null is replaced by the shared empty list so every column is read.
             if (excludedFieldnames == null) excludedFieldnames = emptyList;

             // rval
             DaoGcTextAlarm rval = null;

             try
             {
                rval = new DaoGcTextAlarm();
			
                if (!excludedFieldnames.Contains("countrycode") ) rval.Countrycode = GetInt32FromDbField("countrycode", row, 0 );
                if (!excludedFieldnames.Contains("code") ) rval.Code = GetInt32FromDbField("code", row, 0 );
                if (!excludedFieldnames.Contains("type") ) rval.Type = GetStringFromDbField("type", row, null );
                if (!excludedFieldnames.Contains("text") ) rval.Text = GetStringFromDbField("text", row, null ); 

            }
            catch (Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                methodTrace.Error(msg => (error));
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            methodTrace.Debug(msg => (logInfoEnd2));
            return rval;
         }
        #endregion
        #region ITableAccessorBase Members
        /// <summary>
        /// Writes only the fields the object reports through IsFieldUsed. It returns true on
        /// success and otherwise throws, so false never reaches a caller.
        /// </summary>
        public bool UpdateObject(DaoGcTextAlarm obj)
        {
            CS3Trace methodTrace = OBJECT.CS3Trace(this);
            methodTrace.Debug(msg => (logInfoBeg2));
            methodTrace.Debug(input => obj.ToString());

            // rval
            bool rval = false;

            // sql as string
            string sql = string.Empty;


            try
            {

                // build db access
                SqlUpdateBuilder aSqlUpdateBuilder = new SqlUpdateBuilder(dbTable);

				// The third argument is true for countrycode and code, the two columns
				// DeleteObject matches on, and false for type and text.
				if ( obj.IsFieldUsed("countrycode") ) aSqlUpdateBuilder.AddValueField("countrycode", obj.Countrycode, true);
				if ( obj.IsFieldUsed("code") ) aSqlUpdateBuilder.AddValueField("code", obj.Code, true);
				if ( obj.IsFieldUsed("type") ) aSqlUpdateBuilder.AddValueField("type", obj.Type, false);
				if ( obj.IsFieldUsed("text") ) aSqlUpdateBuilder.AddValueField("text", obj.Text, false);

                
                sql = aSqlUpdateBuilder.ToString();
                methodTrace.Debug(msg => (string.Format(logInfoSql, sql)));

                // execute
                connection.ExecuteNonQuery(aSqlUpdateBuilder);

                // set rval
                rval = true;
            }
            catch (Exception e)
            {
                rval = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }
            methodTrace.Debug(msg => (logInfoEnd2));
            return rval;
        }


        /// <summary>
        /// Inserts a row built only from the fields reported as used, so a field never assigned is
        /// left out of the statement; like UpdateObject it returns true or throws.
        /// </summary>
        public bool InsertObject(DaoGcTextAlarm obj)
        {
            CS3Trace methodTrace = OBJECT.CS3Trace(this);
            methodTrace.Debug(msg => (logInfoBeg2));
            methodTrace.Debug(input => obj.ToString());

            // rval
            bool rval = false;

            // sql as string
            string sql = string.Empty;

            try
            {
                // build db access
                SqlInsertBuilder aSqlInsertBuilder = new SqlInsertBuilder(dbTable);

				if ( obj.IsFieldUsed("countrycode") ) aSqlInsertBuilder.AddValueField("countrycode", obj.Countrycode);
				if ( obj.IsFieldUsed("code") ) aSqlInsertBuilder.AddValueField("code", obj.Code);
				if ( obj.IsFieldUsed("type") ) aSqlInsertBuilder.AddValueField("type", obj.Type);
				if ( obj.IsFieldUsed("text") ) aSqlInsertBuilder.AddValueField("text", obj.Text);

                
                sql = aSqlInsertBuilder.ToString();
                methodTrace.Debug(msg => (string.Format(logInfoSql, sql)));

                // execute
                connection.ExecuteNonQuery(aSqlInsertBuilder);

                // set rval
                rval = true;
            }
            catch (Exception e)
            {
                rval = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            methodTrace.Debug(msg => (logInfoEnd2));
            return rval;
        }


        /// <summary>
        /// Deletes by countrycode and code alone, taken from the object whether or not they were
        /// marked as used; type and text play no part in the match.
        /// </summary>
        public bool DeleteObject(DaoGcTextAlarm obj)
        {
            CS3Trace methodTrace = OBJECT.CS3Trace(this);
            methodTrace.Debug(msg => (logInfoBeg2));
            methodTrace.Debug(input => obj.ToString());

            // rval
            bool rval = false;

            // sql as string
            string sql = "";;

            try
            {
                // build db access
                SqlDeleteBuilder aSqlDeleteBuilder = new SqlDeleteBuilder(dbTable);
				aSqlDeleteBuilder.AddValueArgument("countrycode", obj.Countrycode);
				aSqlDeleteBuilder.AddValueArgument("code", obj.Code);

                
                sql = aSqlDeleteBuilder.ToString();
                methodTrace.Debug(msg => (string.Format(logInfoSql, sql)));

                // execute
                connection.ExecuteNonQuery(aSqlDeleteBuilder);

                // set rval
                rval = true;
            }
            catch (Exception e)
            {
                rval = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                methodTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            methodTrace.Debug(msg => (logInfoEnd2));
            return rval;
        }


        public DaoGcTextAlarm CreateObject()
        {
            return new DaoGcTextAlarm();
        }

        #endregion

        #region ITableAccessorActiveQuery<DaoGcTextAlarm,DaoGcTextAlarmPrimaryKey> Members

        /// <summary>
        /// Exclusion list of the active query, stored so the row handlers convert changed rows with
        /// the same columns the query read.
        /// </summary>
        IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Starts the single allowed active read, after which ReadObject builds an active table and
        /// attaches row handlers. The flag is set before the read, so a read that throws still
        /// blocks any later active query on this accessor.
        /// </summary>
        public DaoGcTextAlarm ReadActiveObject(DaoGcTextAlarmPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw(new Exception("Events already registered! One Accessor is only capable of one active query."));
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Same as ReadActiveObject but for a list; the two share the flag, so calling either after
        /// the other throws.
        /// </summary>
        public IList<DaoGcTextAlarm> QueryActiveList(DaoGcTextAlarmPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw (new Exception("Events already registered! One Accessor is only capable of one active query."));
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Turns edits to the watched table into notifications: a Modified row is sent as Update
        /// and an Added row as Insert, each converted with the stored exclusion list; rows in other
        /// states raise nothing.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null)
            {
                if (row.RowState == DataRowState.Modified)
                {
                    DaoGcTextAlarm daoData = ConvertRecordToObject(row, _excludedFieldnames);
                    // The private delegate is tested for null, so nothing is raised when no one
                    // has subscribed.
                    if (daoUpdateEvent != null) daoUpdateEvent(this, new GenericEventArgs<DaoGcTextAlarm>(daoData, ActiveDataNotificationType.Update));
                }
                else if (row.RowState == DataRowState.Added)
                {
                    DaoGcTextAlarm daoData = ConvertRecordToObject(row, _excludedFieldnames);
                    if (daoUpdateEvent != null) daoUpdateEvent(this, new GenericEventArgs<DaoGcTextAlarm>(daoData, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Current values of a deleted DataRow cannot be read, so only its key columns are mapped
        /// through mapOriginalPrimaryKeyToDao, giving a DAO with just countrycode and code for the
        /// Delete notification.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    DaoGcTextAlarm daoData = mapOriginalPrimaryKeyToDao(row);
                    if (daoUpdateEvent != null) daoUpdateEvent(this, new GenericEventArgs<DaoGcTextAlarm>(daoData, ActiveDataNotificationType.Delete));
                }
            }
        }

        // this event object will be invoked when there is a data change.
        public event EventHandler<GenericEventArgs<DaoGcTextAlarm>> DaoUpdateEvent
        {
            // The custom accessors forward to the private delegate, which the row handlers invoke
            // directly.
            add { daoUpdateEvent += value; }
            remove { daoUpdateEvent -= value; }
        }
        private EventHandler<GenericEventArgs<DaoGcTextAlarm>> daoUpdateEvent;

        #endregion

        #region Helpers
        /// <summary>
        /// Fills only the two key columns, through GetInt32FromOriginalDbField, for the deleted row
        /// passed in; type and text are left unset.
        /// </summary>
        private static DaoGcTextAlarm mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcTextAlarm rval = new DaoGcTextAlarm();
            rval.Countrycode =  DataConversionHelper.GetInt32FromOriginalDbField("countrycode", row);
            rval.Code =  DataConversionHelper.GetInt32FromOriginalDbField("code", row);
            return rval;
        }

        #endregion



        /// <summary>
        /// Overloads without an exclusion list pass the shared empty list, which adds no select
        /// fields and converts all four columns.
        /// </summary>
        public IList<DaoGcTextAlarm> QueryActiveList(DaoGcTextAlarmPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);	
        }

        public DaoGcTextAlarm ReadActiveObject(DaoGcTextAlarmPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcTextAlarm> QueryList(DaoGcTextAlarmPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcTextAlarm ReadObject(DaoGcTextAlarmPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Detaches the handlers and disposes the active table; the new delegate instances remove
        /// the earlier ones because delegates compare equal by target and method. Does nothing when
        /// no active read succeeded, and _registerEvents stays set.
        /// </summary>
        public override void Dispose()
        {
            // unregister
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }
    }

	#endregion
}
