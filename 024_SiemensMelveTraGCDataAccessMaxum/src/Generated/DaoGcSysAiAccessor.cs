/*
 * Maps rows of the sys_ai table to DaoGcSysAi objects and writes them back, building select,
 * update, insert and delete statements with SQL builder objects that run on the inherited
 * connection. An optional exclusion list trims both the selected columns and the properties that
 * ConvertRecordToObject fills, while update and insert include only the fields the object reports
 * as used. Calling ReadActiveObject or QueryActiveList once puts the accessor into active mode. In
 * that mode ReadObject and QueryList build an active DataTable, and that table's row change and
 * delete events are turned into DaoUpdateEvent notifications of type Update, Insert or Delete.
 * Dispose detaches those handlers and releases the table, and failures in the query and write
 * methods are traced, logged and rethrown as DaoGcCommonException.
 */
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Table accessor for the sys_ai table
	/// </summary>
	internal class DaoGcSysAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAi, DaoGcSysAiPrimaryKey>
	{
	    /// <summary>
	    /// Shared logger that receives an error event for each failure before the wrapping
	    /// exception is thrown.
	    /// </summary>
	    private Logging log = Logging.GetInstance();

	    /// <summary>Database table name</summary>
		private const string dbTable = "sys_ai";
		/// <summary>
		/// DataTable of the active query, kept so its row event handlers can be detached. It is
		/// assigned only while _registerEvents is true and is released by Dispose.
		/// </summary>
		private DataTable _table;
		/// <summary>
		/// Set by ReadActiveObject or QueryActiveList before they delegate. While it is true,
		/// ReadObject and QueryList create an active table instead of a static one and subscribe to
		/// its row events.
		/// </summary>
		private bool _registerEvents;
		/// <summary>
		/// Exclusion list remembered from the active call, so row events convert changed rows with
		/// the same fields left out as the original query.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;

		/// <summary>
		/// Static empty list standing for "exclude nothing". The one-argument overloads pass it,
		/// and ConvertRecordToObject puts it in place of null.
		/// </summary>
		private static List<string> emptyList = new List<string>();

		#region generic data event (over data table individual row events) needed for active query
		/// <summary>
		/// Update event for the Dao Object
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSysAi>> DaoUpdateEvent;
		#endregion

		#region use instead calls with parameter list
	    /// <summary>
	    /// These overloads pass emptyList, so every column is read and mapped. The active variants
	    /// still throw if this accessor already has an active query.
	    /// </summary>
	    public IList<DaoGcSysAi> QueryActiveList(DaoGcSysAiPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}

		public DaoGcSysAi ReadActiveObject(DaoGcSysAiPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}

	    public IList<DaoGcSysAi> QueryList(DaoGcSysAiPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}

		public DaoGcSysAi ReadObject(DaoGcSysAiPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}
		#endregion

		#region get list of objects
	    /// <summary>
		/// public interface
		/// provides a method to handle a general query over the primary key
	    /// </summary>
		public IList<DaoGcSysAi> QueryList(DaoGcSysAiPrimaryKey identifier, IList<string> excludedFieldnames)
		{
            CS3Trace cs3Trace = OBJECT.CS3Trace(this);
            cs3Trace.Debug(
                msg => logInfoBeg2);
			// numberOfrecords and sql are declared outside the try so the outer catch can report
			// the row index reached and the statement text.
			IList<DaoGcSysAi> elements = new List<DaoGcSysAi>();
			int numberOfrecords = 0;
			string sql = String.Empty;
			try
			{
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(dbTable);
                sqlSelectBuilder.AddKeyBase(identifier);
                // Select fields are added only when something is excluded; with a null or empty
                // list the builder gets no select field at all. For example, excluding only
                // "timestamp" adds the other eleven of the twelve columns.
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
                	if (!excludedFieldnames.Contains("timestamp"))
					{
    					sqlSelectBuilder.AddSelectField("timestamp");
					}
                	if (!excludedFieldnames.Contains("fracfs_value"))
					{
    					sqlSelectBuilder.AddSelectField("fracfs_value");
					}
                	if (!excludedFieldnames.Contains("rawvalue"))
					{
    					sqlSelectBuilder.AddSelectField("rawvalue");
					}
                	if (!excludedFieldnames.Contains("datatype"))
					{
    					sqlSelectBuilder.AddSelectField("datatype");
					}
                	if (!excludedFieldnames.Contains("scanenable"))
					{
    					sqlSelectBuilder.AddSelectField("scanenable");
					}
                	if (!excludedFieldnames.Contains("scanrate"))
					{
    					sqlSelectBuilder.AddSelectField("scanrate");
					}
                }
                sql = sqlSelectBuilder.ToString();
				cs3Trace.Debug(msg => string.Format(logInfoSql, sql));
				DataTable table = null;
                // The table kind follows _registerEvents, which only the active entry points set.
                // Only an active table gets the row event handlers attached below.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelectBuilder);
                }
                cs3Trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString())); 
				int recordIsValidCounter = 0;               
				// numberOfrecords doubles as the loop index so that error messages name the row
				// being converted.
				for (numberOfrecords = 0; numberOfrecords < table.Rows.Count; numberOfrecords++)
				{
					DataRow row = table.Rows[numberOfrecords];
					// Created before the conversion so that, when ConvertRecordToObject throws,
					// this blank object is still added to the result flagged invalid. A bad row
					// therefore does not abort the whole list.
					DaoGcSysAi element = new DaoGcSysAi();
					try
					{
						element = ConvertRecordToObject(row, excludedFieldnames);
						elements.Add(element);
					}
				    catch (Exception ex)
				    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, numberOfrecords.ToString(), sql);
						elements.Add(element);
                        // recordIsValidCounter counts rows whose conversion failed. For example,
                        // two bad rows out of ten return ten elements, two of them with
                        // RecordIsValid false, and produce one summary error after the loop.
                        recordIsValidCounter++;
                        cs3Trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
				}
                if (recordIsValidCounter > 0)
                {   
                    cs3Trace.Error(msg => string.Format(errCommonError2, " '" + recordIsValidCounter.ToString() + "' records found invalid", sql));                     	
                }
			    // Handlers are attached only after every row has been converted, so building the
			    // result raises no DaoUpdateEvent. The table is stored for Dispose to detach
			    // later.
			    if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }
			}
			catch (Exception exex)
			{
                // Any failure outside the per-row catch ends up here, including a failure in
                // building the statement or creating the table. It is rethrown with the row index
                // reached and the SQL text; sql is still empty if the failure came before
                // ToString.
                string error = string.Format(errCommonErrorLoop2, exex.Message, numberOfrecords.ToString(), sql);
                cs3Trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exex);
			}	
			cs3Trace.Debug(msg => logInfoEnd2);
			return elements;
		}
		#endregion

        #region get single unique object
		
		/// <summary>
	    /// public interface
	    /// provides a method to handle a query over the primary key of the table. The ReadObject does not register
	    /// for data change events.
	    /// </summary>
        public DaoGcSysAi ReadObject(DaoGcSysAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace cs3Trace = OBJECT.CS3Trace(this);
            cs3Trace.Debug(
                	msg => logInfoBeg2);
            // sql starts empty so the catch can format a message even when the failure happens
            // before the statement is built.
            string sql = string.Empty;
            DaoGcSysAi element = null;
            try
            {
                SqlSelectBuilder sqlSelectBuilder = new SqlSelectBuilder(dbTable);
                sqlSelectBuilder.AddKeyBase(identifier);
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
                	if (!excludedFieldnames.Contains("timestamp"))
					{
    					sqlSelectBuilder.AddSelectField("timestamp");
					}
                	if (!excludedFieldnames.Contains("fracfs_value"))
					{
    					sqlSelectBuilder.AddSelectField("fracfs_value");
					}
                	if (!excludedFieldnames.Contains("rawvalue"))
					{
    					sqlSelectBuilder.AddSelectField("rawvalue");
					}
                	if (!excludedFieldnames.Contains("datatype"))
					{
    					sqlSelectBuilder.AddSelectField("datatype");
					}
                	if (!excludedFieldnames.Contains("scanenable"))
					{
    					sqlSelectBuilder.AddSelectField("scanenable");
					}
                	if (!excludedFieldnames.Contains("scanrate"))
					{
    					sqlSelectBuilder.AddSelectField("scanrate");
					}
                }
                sql = sqlSelectBuilder.ToString();
                DataTable table = null;
                // Whenever _registerEvents is set, ReadObject also builds an active table and
                // registers for its row events. ReadActiveObject relies on this.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSelectBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSelectBuilder);
                }
				cs3Trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
				// Exactly one row is required; zero or several rows raise an error that names the
				// count. Unlike QueryList, a conversion failure here is not tolerated but
				// propagates.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					element = ConvertRecordToObject(row, excludedFieldnames);					
                    // Handlers are attached only for a unique hit, so a failed active read leaves
                    // _table untouched even though _registerEvents stays set.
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
					// more with errCommonError2 and the SQL text before it reaches the caller.
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    cs3Trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception ex)
			{
                {
				string error = string.Format(errCommonError2, ex.Message, sql);
                cs3Trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
                }
			}	
			cs3Trace.Debug(msg => logInfoEnd2);
			return element;
		}
		#endregion

		#region Convert database record into object
		/// <summary>
		/// Converts a given database record (a single row from a data retrieval) 
		/// into a data object
		/// </summary>
		/// <param name="row"> one row record of data retrieval (= signal datafields)</param>
		private DaoGcSysAi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
            CS3Trace cs3Trace = OBJECT.CS3Trace(this);
            cs3Trace.Debug(
                	msg => logInfoBeg2);
			// Null means exclude nothing, so every property is read.
			if (excludedFieldnames == null)
			{
			    excludedFieldnames = emptyList;
			}
			DaoGcSysAi element = null;
			try 
			{
				// Excluded fields are skipped and keep the defaults of a new DaoGcSysAi. The
				// Get...FromDbField helpers are inherited and convert the named column to each
				// property's type.
				element = new DaoGcSysAi();			    	
                	if (!excludedFieldnames.Contains("hrdwr_id"))
					{
						element.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                	}
                	if (!excludedFieldnames.Contains("adhref"))
					{
						element.Adhref = GetInt32FromDbField("adhref", row);
                	}
                	if (!excludedFieldnames.Contains("status"))
					{
						element.Status = GetInt32FromDbField("status", row);
                	}
                	if (!excludedFieldnames.Contains("exclusive"))
					{
						element.Exclusive = GetBooleanFromDbField("exclusive", row);
                	}
                	if (!excludedFieldnames.Contains("type"))
					{
						element.Type = GetInt32FromDbField("type", row);
                	}
                	if (!excludedFieldnames.Contains("chanformat"))
					{
						element.Chanformat = GetInt32FromDbField("chanformat", row);
                	}
                	if (!excludedFieldnames.Contains("timestamp"))
					{
						element.Timestamp = GetDateTimeFromDbField("timestamp", row);
                	}
                	if (!excludedFieldnames.Contains("fracfs_value"))
					{
						element.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
                	}
                	if (!excludedFieldnames.Contains("rawvalue"))
					{
						element.Rawvalue = GetInt32FromDbField("rawvalue", row);
                	}
                	if (!excludedFieldnames.Contains("datatype"))
					{
						element.Datatype = GetInt32FromDbField("datatype", row);
                	}
                	if (!excludedFieldnames.Contains("scanenable"))
					{
						element.Scanenable = GetBooleanFromDbField("scanenable", row);
                	}
                	if (!excludedFieldnames.Contains("scanrate"))
					{
						element.Scanrate = GetInt32FromDbField("scanrate", row);
                	}
			}
			catch (Exception ex)
			{
                {
				    // No SQL is known here, so "n.a." stands in its place. QueryList catches this
				    // error per row, while ReadObject and the row event handlers let it propagate.
				    string error = string.Format(errCommonError2, ex.Message, "n.a.");
                    cs3Trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
				    throw new DaoGcCommonException(error, ex);
                }
			}
			cs3Trace.Debug(msg => logInfoEnd2);
			return element;
		}
		#endregion

		#region object update in the database
		/// <summary>
	    /// public interface
	    /// provides a method to update an existing data object in the database
	    /// </summary>
		public bool UpdateObject(DaoGcSysAi obj)
		{
            CS3Trace cs3Trace = OBJECT.CS3Trace(this);
            cs3Trace.Debug(
                	msg => logInfoBeg2);
			cs3Trace.Debug(
                 	input => obj.ToString());
			bool execResult = false;
			string sql = string.Empty;
			try
			{
				SqlUpdateBuilder sqlUpdateBuilder = new SqlUpdateBuilder(dbTable);
            	// Only fields the object marks as used go into the statement, so a partly filled
            	// object changes only those columns.
            	if (obj.IsFieldUsed("hrdwr_id"))
				{
                    // hrdwr_id alone receives the extra true argument. It is also the only column
                    // DeleteObject uses to select a row.
                    sqlUpdateBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				}
            	if (obj.IsFieldUsed("adhref"))
				{
                    sqlUpdateBuilder.AddValueField("adhref", obj.Adhref);
				}
            	if (obj.IsFieldUsed("status"))
				{
                    sqlUpdateBuilder.AddValueField("status", obj.Status);
				}
            	if (obj.IsFieldUsed("exclusive"))
				{
                    sqlUpdateBuilder.AddValueField("exclusive", obj.Exclusive);
				}
            	if (obj.IsFieldUsed("type"))
				{
                    sqlUpdateBuilder.AddValueField("type", obj.Type);
				}
            	if (obj.IsFieldUsed("chanformat"))
				{
                    sqlUpdateBuilder.AddValueField("chanformat", obj.Chanformat);
				}
            	if (obj.IsFieldUsed("timestamp"))
				{
                    sqlUpdateBuilder.AddValueField("timestamp", obj.Timestamp);
				}
            	if (obj.IsFieldUsed("fracfs_value"))
				{
                    sqlUpdateBuilder.AddValueField("fracfs_value", obj.Fracfs_value);
				}
            	if (obj.IsFieldUsed("rawvalue"))
				{
                    sqlUpdateBuilder.AddValueField("rawvalue", obj.Rawvalue);
				}
            	if (obj.IsFieldUsed("datatype"))
				{
                    sqlUpdateBuilder.AddValueField("datatype", obj.Datatype);
				}
            	if (obj.IsFieldUsed("scanenable"))
				{
                    sqlUpdateBuilder.AddValueField("scanenable", obj.Scanenable);
				}
            	if (obj.IsFieldUsed("scanrate"))
				{
                    sqlUpdateBuilder.AddValueField("scanrate", obj.Scanrate);
				}
				sql = sqlUpdateBuilder.ToString();
				cs3Trace.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(sqlUpdateBuilder);
				// The method returns true on success. On failure an exception is thrown, so false
				// never reaches the caller.
				execResult = true;
			}
			catch (Exception ex)
			{
                {
				execResult = false;
				string error = string.Format(errCommonError2, ex.Message, sql);
                cs3Trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
                }
			}	
			cs3Trace.Debug(msg => logInfoEnd2);
			return execResult;
		}
		#endregion

		#region object insertion into the database
		/// <summary>
	    /// public interface
	    /// provides a method to insert an existing data object into the database
	    /// </summary>
		public bool InsertObject(DaoGcSysAi obj)
		{
            CS3Trace cs3Trace = OBJECT.CS3Trace(this);
            cs3Trace.Debug(
                	msg => logInfoBeg2);
			cs3Trace.Debug(
                 	input => obj.ToString());
			bool execResult = false;
			string sql = string.Empty;
			try
			{
				SqlInsertBuilder sqlInsertBuilder = new SqlInsertBuilder(dbTable);
            	// As in UpdateObject, unused fields are left out of the column list. Here hrdwr_id
            	// is passed without the extra flag.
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
            	if (obj.IsFieldUsed("timestamp"))
				{
                    sqlInsertBuilder.AddValueField("timestamp", obj.Timestamp);
				}
            	if (obj.IsFieldUsed("fracfs_value"))
				{
                    sqlInsertBuilder.AddValueField("fracfs_value", obj.Fracfs_value);
				}
            	if (obj.IsFieldUsed("rawvalue"))
				{
                    sqlInsertBuilder.AddValueField("rawvalue", obj.Rawvalue);
				}
            	if (obj.IsFieldUsed("datatype"))
				{
                    sqlInsertBuilder.AddValueField("datatype", obj.Datatype);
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
				cs3Trace.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(sqlInsertBuilder);
				execResult = true;
			}
			catch (Exception ex)
			{
                {
					execResult = false;
					string error = string.Format(errCommonError2, ex.Message, sql);
                    cs3Trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, ex);
                }
			}
			cs3Trace.Debug(msg => logInfoEnd2);
			return execResult;
		}
		#endregion

		#region delete object in database
		/// <summary>
	    /// public interface
	    /// provides a method to delete an existing data object in the database
	    /// </summary>
		public bool DeleteObject(DaoGcSysAi obj)
		{
            CS3Trace cs3Trace = OBJECT.CS3Trace(this);
            cs3Trace.Debug(
                	msg => logInfoBeg2);
			cs3Trace.Debug(
					input => obj.ToString());
			bool execResult = false;
			string sql = "";
			try
			{
			    SqlDeleteBuilder sqlDeleteBuilder = new SqlDeleteBuilder(dbTable);
			    // Only hrdwr_id selects the row, so the other properties of obj may be unset.
			    sqlDeleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
				sql = sqlDeleteBuilder.ToString();
				cs3Trace.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(sqlDeleteBuilder);
				execResult = true;                
			}
			catch (Exception ex)
			{
                {
					execResult = false;
					string error = string.Format(errCommonError2, ex.Message, sql);
                    cs3Trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error, ex);
                }
			}
			cs3Trace.Debug(msg => logInfoEnd2);
			return execResult;
		}
		#endregion

		#region create new object for application
		/// <summary>
		/// public interface
		/// provides a method to create a new, empty data object
		/// </summary>
		public DaoGcSysAi CreateObject()
		{
			// Returns a blank object without touching the database; nothing is stored until
			// InsertObject is called.
			DaoGcSysAi obj = new DaoGcSysAi();
			return obj;
		}
		#endregion

		#region register for one ore more active query

       /// <summary>
       /// Use ReadActiveObject to retrieve a single DaoGcSysAi over the primary key
       /// and register for data change events.
       /// </summary>
       /// <param name="identifier">Primary key that identifies the query</param>
        public DaoGcSysAi ReadActiveObject(DaoGcSysAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // The guard allows one active query per accessor. The flag is set before the query
            // runs and is not cleared if the query fails or by Dispose, so any later active call
            // on this instance throws.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
			_registerEvents = true;
			// Stored before the query so that later row events convert rows with the same columns
			// left out.
			_excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);	
        }
    
        /// <summary>
        /// Use QueryActiveList to retrieve DaoGcSysAi over the primary key. 
        /// </summary>
        /// <param name="identifier">Primary key that identifies the query</param>
        public IList<DaoGcSysAi> QueryActiveList(DaoGcSysAiPrimaryKey identifier, IList<string> excludedFieldnames)
        {
			if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Raised by the active table for each row change. It is not attached to static tables.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
			// Modified rows map to Update and Added rows to Insert. Other states, such as
			// Unchanged after AcceptChanges, raise nothing.
			if (row != null && row.RowState == DataRowState.Modified)
            {
                // The whole row is converted again with the stored exclusion list. A conversion
                // error escapes to whatever code changed the table.
                DaoGcSysAi dao = ConvertRecordToObject(row, _excludedFieldnames);
                // The null check lets rows change while no one is subscribed.
                if (DaoUpdateEvent != null)
				{
            		DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAi>(dao, ActiveDataNotificationType.Update));
        		}
                return;
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
               	DaoGcSysAi dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
				{
            		DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAi>(dao, ActiveDataNotificationType.Insert));
        		}
            }
        }

        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Current values of a deleted DataRow cannot be read in ADO.NET. Only the key is
            // therefore rebuilt from the original row version, and subscribers get an object whose
            // other properties are defaults.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
				DaoGcSysAi dao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
				{
                	DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAi>(dao, ActiveDataNotificationType.Delete));
				}
            }
        }
		
		/// <summary>
		/// Reads hrdwr_id from the row's original version, the only part of a deleted row still
		/// available.
		/// </summary>
		private static DaoGcSysAi mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcSysAi dao = new DaoGcSysAi()
			{                                                      	
            	                Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row)
				};
			return dao;
		}		
		#endregion

        #region member dispose method for remove event registration
		
        /// <summary>
        /// A method to remove the event registration of active query
        /// </summary>
        public override void Dispose()
        { 
            // Only the active table is ever stored in _table, so a static table from an ordinary
            // query needs nothing here. After this call no DaoUpdateEvent is raised for the old
            // table.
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
