/*
 * Reads, writes and deletes rows of the systemlog table and, in active mode, reports later changes
 * to rows it has already read. Each read builds a SqlSelectBuilder filtered by a primary-key
 * object and runs it through the inherited connection as a static or an active DataTable.
 * ConvertRecordToObject then turns each row into a DaoGcSystemlog. Writes send only the fields the
 * object marks as used. QueryActiveList and ReadActiveObject set _registerEvents before calling
 * the plain reads, which then keep the table in _table and hook its row events to raise
 * DaoUpdateEvent; Dispose unhooks and releases that table. Failures are logged and rethrown as
 * DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
   /// <summary>
   /// Data access object for <c>Systemlog</c> table.
   /// </summary>
   internal  class DaoGcSystemlogAccessor:DBAccessBase, ITableAccessorEx<DaoGcSystemlog, DaoGcSystemlogPrimaryKey>
    {
        /// <summary>
        /// Event-log sink that every catch block writes to, in addition to the per-call trace.
        /// </summary>
        readonly Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
        /// <summary>
        /// Table name passed to each SQL builder, so all statements in this accessor target the
        /// same table.
        /// </summary>
        private const string dbTable = "systemlog";
        /// <summary>
        /// Static, so one list instance is shared by all accessors; it is the default "exclude
        /// nothing" value for the overloads and for ConvertRecordToObject when null is passed.
        /// </summary>
        private  static List<string> emptyList = new List<string>();
        /// <summary>
        /// Set only when _registerEvents is true and a read succeeds; it is the table whose row
        /// events are hooked, and Dispose releases it.
        /// </summary>
        private System.Data.DataTable _table;
        // events
        private bool _registerEvents = false;
        /// <summary>
        /// Backing delegate for DaoUpdateEvent; it is null while no subscriber is attached, which
        /// is why every raise checks it first.
        /// </summary>
        private event EventHandler<GenericEventArgs<DaoGcSystemlog>> _eventUpdateData;
        /// <summary>
        /// Copied from the active read's arguments so the row-event handlers convert changed rows
        /// with the same column set as the original query.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Queries for a list of objects using the search filter defined by the object.
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldnames"></param>
        /// <returns>List of Systemlog</returns>
        public IList<DaoGcSystemlog> QueryList(DaoGcSystemlogPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // The trace calls take lambdas, so the message strings are built only when the trace
            // evaluates them.
            var varTrace = this.CS3Trace();
            varTrace.Debug( msg => String.Format(logInfoBeg2));

            IList<DaoGcSystemlog> ret = new List<DaoGcSystemlog>();
            var sql = string.Empty;
            // Declared outside the try so the outer catch can report how far the row loop had got
            // when it failed.
            int varI = 0;

            try
            {
                var query = new SqlSelectBuilder(dbTable);
                // The key object supplies the filter; only the properties set on it via its
                // setters take part.
                query.AddKeyBase(identifier);
                // An empty or null exclusion list adds no explicit select fields at all; otherwise
                // each column not excluded is added, e.g. excluding {"logentry"} selects id,
                // nextid, type, timestamp and permanent.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0 )
                {
                    if (!excludedFieldnames.Contains("id"))
                        query.AddSelectField("id");
                    if (!excludedFieldnames.Contains("nextid"))
                        query.AddSelectField("nextid");
                    if (!excludedFieldnames.Contains("type"))
                        query.AddSelectField("type");
                    if (!excludedFieldnames.Contains("timestamp"))
                        query.AddSelectField("timestamp");
                    if (!excludedFieldnames.Contains("permanent"))
                        query.AddSelectField("permanent");
                    if (!excludedFieldnames.Contains("logentry"))
                        query.AddSelectField("logentry");
                }

                sql = query.ToString();
                varTrace.Debug( msg => String.Format(logInfoSql, sql));
                
                DataTable table = null;
                // Once _registerEvents has been set by an active call it is never cleared in this
                // class, so from then on every read on this instance uses an active table and
                // replaces _table.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(query);
                }
                else
                {
                    table = connection.CreateActiveTable(query);
                }

                varTrace.Info( msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts rows whose conversion threw, despite the name; such rows still appear in
                // the result.
                int recordIsValidCounter = 0;
                for( varI = 0; varI < table.Rows.Count; varI++ )
                {
                    var varRow = table.Rows[varI];
                    // Created before the try so that, if conversion throws, this empty instance is
                    // the one marked invalid and added, keeping the result count equal to the row
                    // count.
                    DaoGcSystemlog element = new DaoGcSystemlog();
                    try
                    {
                        element =  ConvertRecordToObject(varRow,  excludedFieldnames);
                        ret.Add(element);
                    }
                    catch ( Exception exLoop)
                    {
                        element.RecordIsValid = false;
                        // The message records the exception text, the failing row index and the
                        // SQL, so a caller can locate the bad row by checking RecordIsValid.
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, exLoop.Message,varI.ToString(), sql);

                        ret.Add(element); // This ensures full iteration over Records

                        recordIsValidCounter++;
                        varTrace.Warn( msg => element.RecordIsInvalidInfo);
                    }
                }

                // A single summary error covers all failed rows, e.g. three failures give " '3'
                // records found invalid" together with the SQL.
                if ( 0 < recordIsValidCounter )
                {
                    varTrace.Error( msgError => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Handlers are attached only after all rows are converted, so building the result
                // raises no change events.
                if ( _registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }

            }
            catch (Exception ex)
            {
                // Errors outside the per-row catch, such as SQL build or table creation failures,
                // end the call; varI shows the index reached, which is 0 if the loop never
                // started.
                String error = String.Format(errCommonErrorLoop2, ex.Message, varI.ToString(), sql);
                varTrace.Error( msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            varTrace.Debug( msg => String.Format(logInfoEnd2));
            return ret;
        }


        /// <summary>
        /// Reads one object using unique primary key <c>DaoGcSystemlog</c>.
        /// </summary>
        /// <param name="identifier">Identifier.</param>
        /// <param name="excludedFieldnames">ExcludedFieldnames.</param>
        /// <returns>Systemlog</returns>
        public DaoGcSystemlog ReadObject( DaoGcSystemlogPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var varTrace = this.CS3Trace();
            varTrace.Debug( msg => String.Format(logInfoBeg2));
            string sql = string.Empty;

            DaoGcSystemlog retval = null;
            try
            {
                var query = new SqlSelectBuilder(dbTable);
                // Same filter and column selection as QueryList, but the caller expects the key to
                // match exactly one row.
                query.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0 )
                {
                    if (!excludedFieldnames.Contains("id"))
                        query.AddSelectField("id");
                    if (!excludedFieldnames.Contains("nextid"))
                        query.AddSelectField("nextid");
                    if (!excludedFieldnames.Contains("type"))
                        query.AddSelectField("type");
                    if (!excludedFieldnames.Contains("timestamp"))
                        query.AddSelectField("timestamp");
                    if (!excludedFieldnames.Contains("permanent"))
                        query.AddSelectField("permanent");
                    if (!excludedFieldnames.Contains("logentry"))
                        query.AddSelectField("logentry");
                }


                 sql = query.ToString();
                 DataTable table = null;
                 if (!_registerEvents)
                 {
                    table = connection.CreateStaticTable(query);
                 }
                 else
                 {
                    table = connection.CreateActiveTable(query);
                 }
                 
                 varTrace.Info( msg => String.Format(logInfoCnt, table.Rows.Count));

                    // Zero or several matching rows are treated alike as an error; for example, a
                    // filter matching 2 rows reports a count of 2.
                    if (table.Rows.Count == 1)
                        {
                             var row = table.Rows[0];
                             DaoGcSystemlog element = ConvertRecordToObject(row, excludedFieldnames);
                             retval = element;
                            
                             // The table is kept and hooked only when a single row was found;
                             // otherwise no events are registered even in active mode.
                             if ( _registerEvents)
                                 {
                                 table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                                 table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                                 _table = table;
                                 }

                        }
                    else
                        {
                            var error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                            varTrace.Error( msgRetrieveError => error);
                            log.LogEvent(LoggingSeverity.Error, error);
                            // This exception is also caught by the outer handler below, which logs
                            // again and wraps it in a second DaoGcCommonException.
                            throw new DaoGcCommonException(error);
                        }
            
            }
            catch (Exception ex)
            {
                String error = String.Format( errCommonError2 , ex.Message, sql);
                varTrace.Error( msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            varTrace.Debug( msg => String.Format(logInfoEnd2));
            return retval;
        }


         /// <summary>
         /// Converts query result record columns to a DaoGcSystemlog instance. Reading is managed in all data types available.
         /// </summary>
         /// <param name="row">Row.</param>
         /// <param name="excludedFieldnames">excludedFieldnames.</param>
         /// <returns>DaoGcSystemlog instance.</returns>
         private DaoGcSystemlog ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
         {
             var varTrace = this.CS3Trace();
             varTrace.Debug( msg => String.Format(logInfoBeg2));

             // A null list is replaced here so the Contains checks below need no null test.
             if (excludedFieldnames == null) excludedFieldnames = emptyList;

             DaoGcSystemlog retval = null;
             try
             {
                retval = new DaoGcSystemlog();

                // Excluded columns are never read, so their properties keep the defaults of a new
                // DaoGcSystemlog. Only id is read with an extra argument of 0.
                if (!excludedFieldnames.Contains("id"))
                    retval.Id = GetInt32FromDbField( "id", row, 0);
                if (!excludedFieldnames.Contains("nextid"))
                    retval.Nextid = GetInt32FromDbField( "nextid", row);
                if (!excludedFieldnames.Contains("type"))
                    retval.Type = GetInt32FromDbField( "type", row);
                if (!excludedFieldnames.Contains("timestamp"))
                    retval.Timestamp = GetDateTimeFromDbField( "timestamp", row); //for Dates converter
                if (!excludedFieldnames.Contains("permanent"))
                    retval.Permanent = GetBooleanFromDbField( "permanent", row); //BooleanN
                if (!excludedFieldnames.Contains("logentry"))
                    retval.Logentry = GetStringFromDbField( "logentry", row);

             }
             catch (Exception ex)
             {
                // "n.a." stands in for the SQL text, which this method never sees.
                String error = String.Format( errCommonError2 , ex.Message, "n.a.");
                varTrace.Error( msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
             }
             varTrace.Debug( msg => String.Format(logInfoEnd2));
             return retval;
         }

           /// <summary>
           /// Updates the database table item.
           /// </summary>
           /// <param name="obj">Systemlog instance to be updated in database.</param>
           /// <returns>Boolean</returns>
           public bool UpdateObject(DaoGcSystemlog obj)
           {

            var varTrace = this.CS3Trace();
            varTrace.Debug( msg => String.Format(logInfoBeg2));
            // Logs the object's field values before the statement is built.
            varTrace.Debug( input => obj.ToString());

            bool noErrorOccured = false;
            var sql = string.Empty;

             try
             {
                 var builder = new SqlUpdateBuilder(dbTable);
                 // Only fields recorded as used by the object's property setters are written. The
                 // third argument is true only for id.
                 if( obj.IsFieldUsed("id") )
                     builder.AddValueField("id", obj.Id, true );
                 if( obj.IsFieldUsed("nextid") )
                     builder.AddValueField("nextid", obj.Nextid, false );
                 if( obj.IsFieldUsed("type") )
                     builder.AddValueField("type", obj.Type, false );
                 if( obj.IsFieldUsed("timestamp") )
                     builder.AddValueField("timestamp", obj.Timestamp, false );
                 if( obj.IsFieldUsed("permanent") )
                     builder.AddValueField("permanent", obj.Permanent, false );
                 if( obj.IsFieldUsed("logentry") )
                     builder.AddValueField("logentry", obj.Logentry, false );

                 sql = builder.ToString();
                 varTrace.Debug( msg => String.Format(logInfoSql, sql));
                 // No affected-row count is checked, so an update that matches no row still
                 // returns true.
                 connection.ExecuteNonQuery( builder);
                 noErrorOccured = true;
             }
             catch (Exception ex)
             {
                 noErrorOccured = false;
                 String error = String.Format( errCommonError2 , ex.Message, sql);
                 varTrace.Error( msgRetrieveError => error);
                 log.LogEvent(LoggingSeverity.Error, error);
                 throw new DaoGcCommonException(error, ex);
             }
             varTrace.Debug( msg => String.Format(logInfoEnd2));
             // Any failure throws, so the only value this method can return is true.
             return noErrorOccured;

           }

           /// <summary>
           /// Inserts the table item in database.
           /// </summary>
           /// <param name="obj">Systemlog instance to be inserted in database.</param>
           /// <returns>Boolean</returns>
           public bool InsertObject(DaoGcSystemlog obj)
           {

            var varTrace = this.CS3Trace();
            varTrace.Debug( msg => String.Format(logInfoBeg2));
            varTrace.Debug( input => obj.ToString());

            bool noErrorOccured = false;
            var sql = string.Empty;

             try
             {
                 var builder = new SqlInsertBuilder(dbTable);
                 // Columns whose fields were never set are left out of the INSERT entirely rather
                 // than sent as null.
                 if( obj.IsFieldUsed("id") )
                     builder.AddValueField("id", obj.Id );
                 if( obj.IsFieldUsed("nextid") )
                     builder.AddValueField("nextid", obj.Nextid );
                 if( obj.IsFieldUsed("type") )
                     builder.AddValueField("type", obj.Type );
                 if( obj.IsFieldUsed("timestamp") )
                     builder.AddValueField("timestamp", obj.Timestamp );
                 if( obj.IsFieldUsed("permanent") )
                     builder.AddValueField("permanent", obj.Permanent );
                 if( obj.IsFieldUsed("logentry") )
                     builder.AddValueField("logentry", obj.Logentry );

                 sql = builder.ToString();

                 varTrace.Debug( msg => String.Format(logInfoSql, sql));
                 connection.ExecuteNonQuery( builder);
                 noErrorOccured = true;
             }
             catch (Exception ex)
             {
                 noErrorOccured = false;
                 String error = String.Format( errCommonError2 , ex.Message, sql);
                 varTrace.Error( msg => error);
                 log.LogEvent(LoggingSeverity.Error, error);
                 throw new DaoGcCommonException(error, ex);
             }

               varTrace.Debug( msg => String.Format(logInfoEnd2));
               // As with UpdateObject, the method either returns true or throws.
               return noErrorOccured;

           }


            /// <summary>
            /// Deletes the table item in database.
            /// </summary>
            /// <param name="obj">Systemlog instance to be deleted in database.</param>
            /// <returns>Boolean</returns>
            public bool DeleteObject(DaoGcSystemlog obj)
            {

                var varTrace = this.CS3Trace();
                varTrace.Debug( msg => String.Format(logInfoBeg2));
                varTrace.Debug( input => obj.ToString());

                bool noErrorOccured = false;
                var sql = "";

                 try
                 {
                     var builder = new SqlDeleteBuilder(dbTable);
                     // Only Id selects the row to delete; every other field of obj is ignored.
                     builder.AddValueArgument("id", obj.Id);

                     sql = builder.ToString();
                     varTrace.Debug( msg => String.Format(logInfoSql, sql));
                     connection.ExecuteNonQuery(builder);
                     noErrorOccured = true;
                 }
                 catch (Exception ex)
                 {
                     noErrorOccured = false;
                     String error = String.Format( errCommonError2 , ex.Message, sql);
                     varTrace.Error( msg => error);
                     log.LogEvent(LoggingSeverity.Error, error);
                     throw new DaoGcCommonException(error, ex);
                 }

                 varTrace.Debug( msg => String.Format(logInfoEnd2));
                 return noErrorOccured;
            }


        #region Implementation of IPersistence

        /// <summary>
        /// Creates an empty instance of <c>Systemlog</c>.
        /// </summary>
        /// <returns>Systemlog</returns>
        public DaoGcSystemlog CreateObject()
        {
            // The new instance has no used fields yet, so passing it straight to InsertObject or
            // UpdateObject writes no columns.
            return new DaoGcSystemlog();
        }

        /// <summary>
        /// Reads one object using unique primary key <c>DaoGcSystemlog</c>.
        /// <para>The read object will record all changes to it's content.</para>
        /// </summary>
        /// <param name="identifier">Identifier.</param>
        /// <param name="excludedFieldnames">ExcludedFieldnames.</param>
        /// <returns>Systemlog</returns>
        public DaoGcSystemlog ReadActiveObject( DaoGcSystemlogPrimaryKey identifier, IList<string> excludedFieldnames)

            {
                // The flag allows one active query per accessor; it is set before the read, so
                // even a failed read blocks later active calls on this instance.
                if ( _registerEvents)
                    throw new Exception("Events already registered! One Accessor is only capable of one active query.");

                _registerEvents = true;
                // Stored for the row-event handlers; a null list is kept as null here and replaced
                // by the empty list inside ConvertRecordToObject.
                _excludedFieldnames = excludedFieldnames;

                // create empty result set together with Callback mechanism for changed data:
                return ReadObject(identifier, excludedFieldnames);
            }

        /// <summary>
        /// Queries for a list of objects using the search filter defined by the 
        /// <para>This list of objects will report back events if content or state of any list items is changed.</para>
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldnames"></param>
        /// <returns>List of Systemlog</returns>
        public IList<DaoGcSystemlog> QueryActiveList(DaoGcSystemlogPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same single-active-query guard as ReadActiveObject; this flag is shared between the
            // two methods.
            if ( _registerEvents)
                    throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;

            _excludedFieldnames = excludedFieldnames;

            // With the flag now set, QueryList creates an active table and hooks its events after
            // building the result.
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Raised by the kept table; only rows in the Modified or Added state are reported, and
        /// rows in any other state, such as Unchanged, are ignored.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow objectInTable = e.Row;

            if ((objectInTable != null) && (objectInTable.RowState == DataRowState.Modified))
            {
                // The changed row is converted with the column set of the original active query,
                // so subscribers see the same fields as the initial result.
                DaoGcSystemlog eventArgsObject = ConvertRecordToObject(objectInTable, _excludedFieldnames);

                if (_eventUpdateData != null)
                    _eventUpdateData(this, new GenericEventArgs<DaoGcSystemlog>(eventArgsObject, ActiveDataNotificationType.Update));
            }
            else if ((objectInTable != null) && (objectInTable.RowState == DataRowState.Added))
            {
                // A newly added row is reported as an Insert notification, built the same way as
                // an update.
                DaoGcSystemlog eventArgsObject = ConvertRecordToObject(objectInTable, _excludedFieldnames);

                if (_eventUpdateData != null)
                    _eventUpdateData(this, new GenericEventArgs<DaoGcSystemlog>(eventArgsObject, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// A deleted row's current values can no longer be read through DataRow, so the
        /// notification is built from the row's original key value instead.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow objectInTable = e.Row;

            if ((objectInTable != null) && (objectInTable.RowState == DataRowState.Deleted))
            {
                DaoGcSystemlog eventArgsObject = mapOriginalPrimaryKeyToDao(objectInTable);

                if (_eventUpdateData != null)
                    _eventUpdateData(this, new GenericEventArgs<DaoGcSystemlog>(eventArgsObject, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Produces a DaoGcSystemlog that carries only Id, which is enough for subscribers to
        /// identify the removed entry.
        /// </summary>
        private static DaoGcSystemlog mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcSystemlog dao = new Generated.DaoGcSystemlog();

            // The columns for this object are given by its primary key:
            // id = column 1 (primary key)

            dao.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);

            return dao;

        }

	    #region Implementation of IActiveTableAccessor<DaoGcSystemlog,DaoGcSystemlogPrimaryKey>
	    /// <summary>
	    /// Subscribers are attached to the private event field; notifications arrive only after an
	    /// active read has hooked a table.
	    /// </summary>
	    public event EventHandler<GenericEventArgs<DaoGcSystemlog>> DaoUpdateEvent
	    {
	        add
	        {
	            _eventUpdateData += value;
	        }
	        remove
	        {
	            _eventUpdateData -= value;
	        }
}

        #endregion

        #endregion

        #region Implementation of ITableAccessor<DaoGcSystemlog,DaoGcSystemlogPrimaryKey>
        /// <summary>
        /// Passing the shared empty list means no exclusions, so the query adds no explicit select
        /// fields and every column is converted.
        /// </summary>
        public IList<DaoGcSystemlog> QueryActiveList(DaoGcSystemlogPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Same single-active-query guard applies as in the overload with exclusions.
        /// </summary>
        public DaoGcSystemlog ReadActiveObject(DaoGcSystemlogPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Plain list read with no exclusions; it becomes active only if an active call was made
        /// earlier on this accessor.
        /// </summary>
        public IList<DaoGcSystemlog> QueryList(DaoGcSystemlogPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Throws if the key does not match exactly one row, just like the overload it calls.
        /// </summary>
        public DaoGcSystemlog ReadObject(DaoGcSystemlogPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        #endregion

        #region Implementation of IDisposable
	        /// <summary>
	        /// Releases resources
	        /// </summary>
            public override void Dispose()
	        {
		        // Only an active read that succeeded sets _table, so a plain-only accessor has
		        // nothing to release and a second Dispose does nothing.
		        if ( _table != null )
		        {
			        // A new delegate for the same instance method compares equal to the one
			        // attached, so this removes the handler added during the read.
			        _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
			        _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                    _table.Dispose();
                    // Clearing the field makes repeated Dispose calls harmless. _registerEvents
                    // stays set, so active calls on this instance still throw after disposal.
                    _table = null;
		        }
	        }
	        #endregion
    } //End class
} //End namespace
