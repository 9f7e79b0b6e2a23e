/*
 * Maps rows of the sys_dvi_ai table to DaoGcSysDviAi objects and back. It builds SELECT, INSERT,
 * UPDATE and DELETE statements column by column through the SQL builder classes and runs them on
 * the inherited connection. QueryList and ReadObject both pass each fetched row to
 * ConvertRecordToObject, so the same thirteen column names repeat in the select, convert, update
 * and insert code and must be kept in step when a column changes. Calling ReadActiveObject or
 * QueryActiveList sets _registerEvents, which makes the read create an active table, subscribe to
 * its row events and keep it in _table; later row changes come out as DaoUpdateEvent notifications
 * until Dispose detaches the table. Apart from a single row failing to convert inside QueryList,
 * failures are traced, logged and rethrown as DaoGcCommonException.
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
    /// Table accessor for sys_dvi_ai keyed by DaoGcSysDviAiPrimaryKey; the inherited connection
    /// runs every statement, and the class adds change notification for one active query per
    /// instance.
    /// </summary>
    internal class DaoGcSysDviAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDviAi, DaoGcSysDviAiPrimaryKey>
    {
        /// <summary>
        /// Table name handed to every builder, so all statements here target the same table.
        /// </summary>
        const string dbTable = "sys_dvi_ai";

        #region private fields
        /// <summary>
        /// Set only when a read runs with _registerEvents true; it holds the table whose row events
        /// are subscribed, and Dispose uses it to detach and release them.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// False until one of the active methods runs; nothing in this class sets it back, so an
        /// accessor serves at most one active query, and later QueryList or ReadObject calls on it
        /// also create active tables.
        /// </summary>
        private bool _registerEvents;

        #endregion

        /// <summary>
        /// Errors go both to the trace and, through LogEvent, to this logger.
        /// </summary>
        Logging log = Logging.GetInstance();
        #region ITableAccessor

        #region ReadActiveObject
        /// <summary>
        /// Exclusions the row event handlers reuse, so changed rows are converted with the same
        /// columns as the active query; static fields are initialised before instance fields, so it
        /// starts as the shared empty list, but an active call may set it to null, which
        /// ConvertRecordToObject turns back into the empty list.
        /// </summary>
        private IList<String> _excludedFieldnames = emptyList;
        #endregion

        /// <summary>
        /// Shared by all instances as the "exclude nothing" default; it must stay empty, because an
        /// entry added here would drop that column from every accessor using the default.
        /// </summary>
        static List<string> emptyList = new List<string>();
        #endregion

        #region public methods

        /// <summary>
        /// Returns every row matching the key. A row that fails to convert does not abort the
        /// query: it appears in the list as an empty object marked invalid, so the list always has
        /// one entry per fetched row.
        /// </summary>
        public IList<DaoGcSysDviAi> QueryList( DaoGcSysDviAiPrimaryKey identifier, IList<String> excludedFieldnames )
        {
            CS3Trace trace = OBJECT.CS3Trace( this );
            trace.Debug(msg => logInfoBeg2);
        
            IList<DaoGcSysDviAi> returnList = new List<DaoGcSysDviAi>();

            // Declared outside the try so the outer catch can report the row index reached and the
            // statement built; if building fails, sql is still empty in that message.
            int i = 0;
            string sql = String.Empty;
            try
            {
                
				#region SQL-Select
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder( dbTable );
                // The key object supplies the row filter; how it becomes a WHERE clause is up to
                // the builder.
                selectBuilder.AddKeyBase( identifier );
                
                // Columns are named explicitly only when something is excluded; with a null or
                // empty list no select field is added and the column list is left to the builder.
                // Example: excluding "rawvalue" and "timestamp" adds the other eleven columns.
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
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        selectBuilder.AddSelectField("timestamp");
                    }
                    if (!excludedFieldnames.Contains("fracfs_value"))
                    {
                        selectBuilder.AddSelectField("fracfs_value");
                    }
                    if (!excludedFieldnames.Contains("rawvalue"))
                    {
                        selectBuilder.AddSelectField("rawvalue");
                    }
                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        selectBuilder.AddSelectField("datatype");
                    }
                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        selectBuilder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        selectBuilder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("dvi_id"))
                    {
                        selectBuilder.AddSelectField("dvi_id");
                    }
                }
                
                sql = selectBuilder.ToString();
                #endregion SQL-Select
                trace.Debug(new Func<object, object>[] { msg => string.Format(logInfoSql, sql) });
                DataTable table = null;
                // An active table is used only after an active method has set the flag; otherwise
                // the result is a static snapshot.
                if (!_registerEvents) {
                  table = connection.CreateStaticTable(selectBuilder);
                } else {
            	  table = connection.CreateActiveTable(selectBuilder);
                }

                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
                // Despite its name this counts rows that failed to convert.
                int recordIsValidCounter = 0;

                for (i = 0; i < table.Rows.Count; i++)
                {
                  DataRow row = table.Rows[i];
                  // Created before the try so the catch has an object to mark when conversion
                  // throws; on success it is replaced by the converted record.
                  DaoGcSysDviAi element = new DaoGcSysDviAi();
                  try
                  {
                    element = ConvertRecordToObject(row, excludedFieldnames);
                    returnList.Add(element);
                  }
                  catch (Exception cex)
                  {
					        // The placeholder carries no column values, only the invalid flag and
					        // a message with the exception text, row index and SQL; callers must
					        // check RecordIsValid before using the other properties.
					        element.RecordIsValid = false;
					        element.RecordIsInvalidInfo =  string.Format(errCommonErrorLoop2, cex.Message, i.ToString(), sql);
					        returnList.Add(element);
					        recordIsValidCounter = recordIsValidCounter + 1;
                    trace.Warn(new Func<object, object>[] { msg => element.RecordIsInvalidInfo });
                  }
                }

                // Example: if 3 of 10 rows fail, the list has 10 entries, 3 of them invalid, and
                // one error trace reports " '3' records found invalid".
                if (recordIsValidCounter > 0)
                {
                    trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }
                // Handlers are attached only after all rows are converted, and the table is kept
                // so Dispose can detach them.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }
            }
          catch (Exception ex)
            {
                // Covers failures in building, running or reading the query; i is the last row
                // index reached, 0 if no row was read.
                String error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
                trace.Error(msgRetrieveError => error);

                log.LogEvent( LoggingSeverity.Error, error );
                throw new DaoGcCommonException( error, ex );
            }

            trace.Debug(msg => logInfoEnd2); 
            return returnList;
        }

        /// <summary>
        /// Returns the single row matching the key; zero or several matches are an error, not a
        /// null or first-match result.
        /// </summary>
        public DaoGcSysDviAi ReadObject(DaoGcSysDviAiPrimaryKey identifier, IList<String> excludedFieldnames)
        {
          CS3Trace trace = OBJECT.CS3Trace( this );
          trace.Debug(msg => logInfoBeg2);
          
          String sql = String.Empty;
          DaoGcSysDviAi element = null;

          try
          {
                #region SQL-Select
                SqlSelectBuilder selectBuilder = new SqlSelectBuilder( dbTable );
                selectBuilder.AddKeyBase( identifier );
                
                // Same rule as in QueryList: explicit columns only when at least one field is
                // excluded.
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
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        selectBuilder.AddSelectField("timestamp");
                    }
                    if (!excludedFieldnames.Contains("fracfs_value"))
                    {
                        selectBuilder.AddSelectField("fracfs_value");
                    }
                    if (!excludedFieldnames.Contains("rawvalue"))
                    {
                        selectBuilder.AddSelectField("rawvalue");
                    }
                    if (!excludedFieldnames.Contains("datatype"))
                    {
                        selectBuilder.AddSelectField("datatype");
                    }
                    if (!excludedFieldnames.Contains("scanenable"))
                    {
                        selectBuilder.AddSelectField("scanenable");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        selectBuilder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("dvi_id"))
                    {
                        selectBuilder.AddSelectField("dvi_id");
                    }
                }
                
                sql = selectBuilder.ToString();
                #endregion SQL-Select

                DataTable table = null;
                if (!_registerEvents) {
                  table = connection.CreateStaticTable(selectBuilder);
                } else {
            	  table = connection.CreateActiveTable(selectBuilder);
                }

                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Example: a key matching 2 rows produces errNoUnicRecord2 with "2"; that
                // exception is caught by the handler below and wrapped again with errCommonError2,
                // so the row count reaches the caller inside the outer message.
                if (table.Rows.Count == 1)
                {
                  DataRow row = table.Rows[0];
                  element = ConvertRecordToObject(row, excludedFieldnames);

                  // Events are attached only when exactly one row was found, since every other
                  // case throws.
                  if (_registerEvents)
                  {
                      table.RowChanged += table_RowChanged;
                      table.RowDeleted += table_RowDeleted;
                      _table = table;
                  }
                }
                else
                {
                    String error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent( LoggingSeverity.Error, error );
                    throw new DaoGcCommonException( error );
                }
          }
          catch (Exception ex)
          {
              {
                  // sql holds the built statement, or is empty if the failure came before it was
                  // built.
                  String error = String.Format( errCommonError2, ex.Message, sql );
                  trace.Error(msgRetrieveError => error);
                  log.LogEvent( LoggingSeverity.Error, error );
                  throw new DaoGcCommonException( error, ex);
              }
          }
          
          trace.Debug(msg => logInfoEnd2); 
          return element;
        }

        /// <summary>
        /// Fills a new record from one row, skipping excluded columns, which keep whatever value a
        /// new DaoGcSysDviAi has. Used by both reads and the row event handlers. Types read:
        /// hrdwr_id as string, exclusive and scanenable as Boolean, timestamp as DateTime,
        /// fracfs_value as Double, all others as Int32.
        /// </summary>
        private DaoGcSysDviAi ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
        	CS3Trace trace = OBJECT.CS3Trace( this );
            trace.Debug(msg => logInfoBeg2);

            // Null means read all thirteen columns, unlike the select code, where null means name
            // no column.
            if (excludedFieldnames==null)
            {
                excludedFieldnames = emptyList;
            }

            // If any column fails, the half-filled record is dropped and the failure rethrown;
            // "n.a." fills the SQL slot of the message because no statement is known here.
            DaoGcSysDviAi retRecord = null;
            try
            {
                retRecord = new DaoGcSysDviAi();

                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
                    retRecord.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
                }
                if (!excludedFieldnames.Contains("adhref"))
                {
                    retRecord.Adhref = GetInt32FromDbField("adhref", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    retRecord.Status = GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("exclusive"))
                {
                    retRecord.Exclusive = GetBooleanFromDbField("exclusive", row);
                }
                if (!excludedFieldnames.Contains("type"))
                {
                    retRecord.Type = GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains("chanformat"))
                {
                    retRecord.Chanformat = GetInt32FromDbField("chanformat", row);
                }
                if (!excludedFieldnames.Contains("timestamp"))
                {
                    retRecord.Timestamp = GetDateTimeFromDbField("timestamp", row);
                }
                if (!excludedFieldnames.Contains("fracfs_value"))
                {
                    retRecord.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
                }
                if (!excludedFieldnames.Contains("rawvalue"))
                {
                    retRecord.Rawvalue = GetInt32FromDbField("rawvalue", row);
                }
                if (!excludedFieldnames.Contains("datatype"))
                {
                    retRecord.Datatype = GetInt32FromDbField("datatype", row);
                }
                if (!excludedFieldnames.Contains("scanenable"))
                {
                    retRecord.Scanenable = GetBooleanFromDbField("scanenable", row);
                }
                if (!excludedFieldnames.Contains("scanrate"))
                {
                    retRecord.Scanrate = GetInt32FromDbField("scanrate", row);
                }
                if (!excludedFieldnames.Contains("dvi_id"))
                {
                    retRecord.Dvi_id = GetInt32FromDbField("dvi_id", row);
                }
            }
            catch (Exception ex)
            {
                String error = string.Format(errCommonError2, ex.Message, "n.a.");
                trace.Error(msg => error);
                log.LogEvent( LoggingSeverity.Error, error );
                throw new DaoGcCommonException( error, ex );
            }

            trace.Debug(msg => logInfoEnd2); 
            
            return retRecord;
        }

        /// <summary>
        /// Writes only the properties that IsFieldUsed reports for the object. It either returns
        /// true or throws, so the false branch is never returned.
        /// </summary>
        public Boolean UpdateObject(DaoGcSysDviAi obj)
        {
				CS3Trace trace = OBJECT.CS3Trace( this );
          trace.Debug(msg => logInfoBeg2);
          trace.Debug(input => obj.ToString());
          
          Boolean ok = false;
          String sql = string.Empty;
          try
          {
              #region Sql

              SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder( dbTable );
              if (obj.IsFieldUsed( "hrdwr_id" ))
              {
                  // hrdwr_id is the only field passed with true as the third argument; it is also
                  // the column DeleteObject and delete notifications use to identify a row.
                  sqlBuilder.AddValueField( "hrdwr_id", obj.Hrdwr_id, true);
              }
              if (obj.IsFieldUsed( "adhref" ))
              {
                  sqlBuilder.AddValueField( "adhref", obj.Adhref, false);
              }
              if (obj.IsFieldUsed( "status" ))
              {
                  sqlBuilder.AddValueField( "status", obj.Status, false);
              }
              if (obj.IsFieldUsed( "exclusive" ))
              {
                  sqlBuilder.AddValueField( "exclusive", obj.Exclusive, false);
              }
              if (obj.IsFieldUsed( "type" ))
              {
                  sqlBuilder.AddValueField( "type", obj.Type, false);
              }
              if (obj.IsFieldUsed( "chanformat" ))
              {
                  sqlBuilder.AddValueField( "chanformat", obj.Chanformat, false);
              }
              if (obj.IsFieldUsed( "timestamp" ))
              {
                  sqlBuilder.AddValueField( "timestamp", obj.Timestamp, false);
              }
              if (obj.IsFieldUsed( "fracfs_value" ))
              {
                  sqlBuilder.AddValueField( "fracfs_value", obj.Fracfs_value, false);
              }
              if (obj.IsFieldUsed( "rawvalue" ))
              {
                  sqlBuilder.AddValueField( "rawvalue", obj.Rawvalue, false);
              }
              if (obj.IsFieldUsed( "datatype" ))
              {
                  sqlBuilder.AddValueField( "datatype", obj.Datatype, false);
              }
              if (obj.IsFieldUsed( "scanenable" ))
              {
                  sqlBuilder.AddValueField( "scanenable", obj.Scanenable, false);
              }
              if (obj.IsFieldUsed( "scanrate" ))
              {
                  sqlBuilder.AddValueField( "scanrate", obj.Scanrate, false);
              }
              if (obj.IsFieldUsed( "dvi_id" ))
              {
                  sqlBuilder.AddValueField( "dvi_id", obj.Dvi_id, false);
              }


              sql = sqlBuilder.ToString();
              #endregion Sql
              
 				      trace.Debug(msg => string.Format(logInfoSql, sql));
				      // The result of the call is not inspected, so true means the statement ran
				      // without an exception, not that a row was changed.
				      connection.ExecuteNonQuery(sqlBuilder);

            	  ok = true;
          }
          catch (Exception ex)
          {
              {
                  ok = false;
                  String error = string.Format(errCommonError2, ex.Message, sql);
                  trace.Error(msgRetrieveError => error);
                  log.LogEvent( LoggingSeverity.Error, error );
                  throw new DaoGcCommonException( error, ex );
              }
          }
          trace.Debug(msg => logInfoEnd2); 
          
          return ok;
        }

        /// <summary>
        /// Inserts only the properties IsFieldUsed reports; columns not set on the object get no
        /// value in the statement. Like UpdateObject it returns true or throws.
        /// </summary>
        public Boolean InsertObject(DaoGcSysDviAi obj)
        {
				CS3Trace trace = OBJECT.CS3Trace( this );
          trace.Debug(msg => logInfoBeg2);
          trace.Debug(input => obj.ToString());
          
          Boolean ok = false;
          String sql = string.Empty;
          try
          {
              #region Sql

              SqlInsertBuilder sqlBuilder = new SqlInsertBuilder( dbTable );
              if (obj.IsFieldUsed( "hrdwr_id" ))
              {
                  sqlBuilder.AddValueField( "hrdwr_id", obj.Hrdwr_id );
              }
              if (obj.IsFieldUsed( "adhref" ))
              {
                  sqlBuilder.AddValueField( "adhref", obj.Adhref );
              }
              if (obj.IsFieldUsed( "status" ))
              {
                  sqlBuilder.AddValueField( "status", obj.Status );
              }
              if (obj.IsFieldUsed( "exclusive" ))
              {
                  sqlBuilder.AddValueField( "exclusive", obj.Exclusive );
              }
              if (obj.IsFieldUsed( "type" ))
              {
                  sqlBuilder.AddValueField( "type", obj.Type );
              }
              if (obj.IsFieldUsed( "chanformat" ))
              {
                  sqlBuilder.AddValueField( "chanformat", obj.Chanformat );
              }
              if (obj.IsFieldUsed( "timestamp" ))
              {
                  sqlBuilder.AddValueField( "timestamp", obj.Timestamp );
              }
              if (obj.IsFieldUsed( "fracfs_value" ))
              {
                  sqlBuilder.AddValueField( "fracfs_value", obj.Fracfs_value );
              }
              if (obj.IsFieldUsed( "rawvalue" ))
              {
                  sqlBuilder.AddValueField( "rawvalue", obj.Rawvalue );
              }
              if (obj.IsFieldUsed( "datatype" ))
              {
                  sqlBuilder.AddValueField( "datatype", obj.Datatype );
              }
              if (obj.IsFieldUsed( "scanenable" ))
              {
                  sqlBuilder.AddValueField( "scanenable", obj.Scanenable );
              }
              if (obj.IsFieldUsed( "scanrate" ))
              {
                  sqlBuilder.AddValueField( "scanrate", obj.Scanrate );
              }
              if (obj.IsFieldUsed( "dvi_id" ))
              {
                  sqlBuilder.AddValueField( "dvi_id", obj.Dvi_id );
              }


              sql = sqlBuilder.ToString();
              #endregion Sql
              
 				      trace.Debug(msg => string.Format(logInfoSql, sql));
                      connection.ExecuteNonQuery(sqlBuilder);

            	  ok = true;
          }
          catch (Exception ex)
          {
              {
                  ok = false;
                  String error = string.Format(errCommonError2, ex.Message, sql);
                  trace.Error(msgRetrieveError => error);
                  log.LogEvent( LoggingSeverity.Error, error );
                  throw new DaoGcCommonException( error, ex );
              }
          }
          trace.Debug(msg => logInfoEnd2); 
          
          return ok;
        }

        /// <summary>
        /// Identifies the row by Hrdwr_id alone; every other property of obj is ignored.
        /// </summary>
        public Boolean DeleteObject(DaoGcSysDviAi obj)
        {
				CS3Trace trace = OBJECT.CS3Trace( this );
          trace.Debug(msg => logInfoBeg2);
          trace.Debug(input => obj.ToString());
          
          Boolean ok = false;
          String sql = "";
          try
          {
              #region Sql

              SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder(dbTable);
              sqlBuilder.AddValueArgument( "hrdwr_id", obj.Hrdwr_id );

              sql = sqlBuilder.ToString();
              #endregion Sql
              
 				      trace.Debug(msg => string.Format(logInfoSql, sql));
                      connection.ExecuteNonQuery(sqlBuilder);

            	  ok = true;
          }
          catch (Exception ex)
          {
              {
                  ok = false;
                  String error = string.Format(errCommonError2, ex.Message, sql);
                  trace.Error(msgRetrieveError => error);
                  log.LogEvent( LoggingSeverity.Error, error );
                  throw new DaoGcCommonException( error, ex );
              }
          }
          trace.Debug(msg => logInfoEnd2); 
          
          return ok;
        }

        /// <summary>
        /// Only constructs an empty object; no database access.
        /// </summary>
        public DaoGcSysDviAi CreateObject()
        {
            return new DaoGcSysDviAi();
        }

        #endregion

				#region IActiveTableAccessor
				
        /// <summary>
        /// Turns the next single-row read into an active one. The flag is set before ReadObject
        /// runs, so even if the read throws, the accessor can no longer start another active query.
        /// </summary>
        public DaoGcSysDviAi ReadActiveObject(DaoGcSysDviAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents) {
          	  throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Kept for the event handlers, which convert later row changes with the same
            // exclusions.
            _excludedFieldnames = excludedFieldnames;
        	return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// List form of ReadActiveObject, with the same one-active-query guard and the same flag
        /// kept after a failed read.
        /// </summary>
        public IList<DaoGcSysDviAi> QueryActiveList(DaoGcSysDviAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents) {
          	  throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
        	return QueryList(identifier, excludedFieldnames);
        }

        #endregion

		#region DataEvent-Support
        /// <summary>
        /// Reports a Modified row as Update and an Added row as Insert, converted from the row's
        /// current values; rows in any other state are ignored. A conversion failure here is
        /// rethrown to whatever code raised the table event.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if ((row != null) && (row.RowState == DataRowState.Modified))
            {
                DaoGcSysDviAi changedDao = ConvertRecordToObject(row, _excludedFieldnames);
                // The row is converted before this check, so with no subscriber the work is done
                // and the result dropped.
                if (DaoUpdateEvent != null) {
                  DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAi>(changedDao, ActiveDataNotificationType.Update));
                }
            }
            else if ((row != null) && (row.RowState == DataRowState.Added))
            {
                DaoGcSysDviAi addedDao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) {
                  DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAi>(addedDao, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// A row in the Deleted state no longer exposes its current values through DataRow, so only
        /// the original key can be read and passed on.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if ((row != null) && (row.RowState == DataRowState.Deleted))
            {
                DaoGcSysDviAi orgRemovedDao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null) {
                  DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAi>(orgRemovedDao, ActiveDataNotificationType.Delete));
                }
              }
        }

        /// <summary>
        /// Builds a key-only object: Hrdwr_id is taken from the original row version and every
        /// other property is left unset, so Delete subscribers get just the identity of the removed
        /// row.
        /// </summary>
        private static DaoGcSysDviAi mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcSysDviAi() {
              Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
            };
        }

        /// <summary>
        /// Raised from the row event handlers with this accessor as sender and the notification
        /// type (Update, Insert or Delete) in the event args.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysDviAi>> DaoUpdateEvent;
        #endregion



		#region Obsolete methods for compatibility reasons
        /// <summary>
        /// These overloads pass the shared empty list, so no column is named in the select and all
        /// thirteen are converted.
        /// </summary>
        [Obsolete( "Keine excludedFieldnames für Abwärtskompatiblität vorhanden" )]
        public IList<DaoGcSysDviAi> QueryActiveList( DaoGcSysDviAiPrimaryKey identifier )
        {
            return QueryActiveList( identifier, emptyList );
        }
        
        [Obsolete( "Keine excludedFieldnames für Abwärtskompatiblität vorhanden" )]
        public DaoGcSysDviAi ReadActiveObject(DaoGcSysDviAiPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }
        
        [Obsolete( "Keine excludedFieldnames für Abwärtskompatiblität vorhanden" )]
        public IList<DaoGcSysDviAi> QueryList( DaoGcSysDviAiPrimaryKey identifier )
        {
            return QueryList( identifier, emptyList );
        }
        
        [Obsolete( "Keine excludedFieldnames für Abwärtskompatiblität vorhanden" )]
        public DaoGcSysDviAi ReadObject(DaoGcSysDviAiPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        #endregion
        
#region IDispose

		  /// <summary>
		  /// Detaches the handlers before disposing the table so no more notifications are raised,
		  /// and clears _table so a second call does nothing. _registerEvents stays true, so the
		  /// accessor still cannot start a new active query.
		  /// </summary>
		  public override void Dispose() {
            // die TableEvents entfernen
            if (_table != null) {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;
			          _table.Dispose();
			          _table = null;
            }
		  }

        #endregion

    }
}
