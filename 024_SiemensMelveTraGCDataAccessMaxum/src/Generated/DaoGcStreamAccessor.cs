/*
 * Maps rows of the 'stream' table to DaoGcStream objects and back. It builds SELECT, UPDATE,
 * INSERT and DELETE statements through the Sql*Builder classes and runs them on the connection.
 * Reads filter by a primary key object and can leave out named columns. Writes include only the
 * fields the object reports as used, and deletes match on application_id and stream_id.
 * ReadActiveObject and QueryActiveList set _registerEvents, so the read they start builds an
 * active table, keeps it in _table and forwards its row changes as DaoUpdateEvent notifications
 * until Dispose unhooks them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// This class provides CRUD operations for the 'stream' table
    /// </summary>     
    internal class DaoGcStreamAccessor : DBAccessBase, ITableAccessorEx<DaoGcStream, DaoGcStreamPrimaryKey>
    { 	
        /// <summary>
        /// The name of the database table accessed.
        /// </summary>        
        private const string dbTable = "stream";

        /// <summary>
        /// The table of the active query, if one has been performed.
        /// </summary>
        private DataTable _table;

        /// <summary>
        /// Indicates whether the query registers for change events.
        /// </summary>
        private bool _registerEvents;
        
		/// <summary>
        /// Variable log of type <see cref="Logging"/> is used to log events to Logging Framework
        /// </summary>
		private Logging log = Logging.GetInstance();
		
		/// <summary>
        /// Variable <c>_excludedFieldnames</c> stores list of excluded fieldnames
        /// </summary>		
		// Initialized to an empty list to avoid a NullReferenceException on Contains
		private IList<string> _excludedFieldnames = emptyList;

		/// <summary>
        /// Initializes <c>emptyList</c> with an empty list of strings
        /// </summary>
		private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Implements the interface ITableAccessorEx
        /// </summary>        
        public DaoGcStreamAccessor() : base() { }

        #region " ITableAccessorEx Implementation "

        /// <summary>
        /// This method returns a list of DaoGcStream with those excluded fields you want to
        /// exclude for reading or filtering.
        /// </summary>
        /// <param name="identifier">The primary key object used for identifying the row.</param>
        /// <param name="excludedFieldnames">A list of strings containing the fieldnames
        /// that shall be excluded.</param>        
        /// <returns>DaoGcStream[]</returns>        
        public IList<DaoGcStream> QueryList(DaoGcStreamPrimaryKey identifier, IList<string> excludedFieldnames)
        {	
			CS3Trace trc = OBJECT.CS3Trace(this);
			// The Beg and End debug messages bracket each public call. The End message is written
			// only when no exception escaped the method.
			trc.Debug(msg => logInfoBeg2);
			
			// Result list. When the query returns no rows it stays empty, so callers get an empty
			// list rather than null.
			IList<DaoGcStream> finalList = new List<DaoGcStream>();
			// Declared outside the try so the outer catch can report it. It is 0 when the query
			// itself fails and the failing row's position during the loop. Once the loop has
			// finished it equals the row count: with 3 rows it reads "3".
			int index = 0;
            // Used to store the query in case of exception
            string sql = string.Empty;
			
            try
            {
                // Build the query
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);

				// Adding key
                builder.AddKeyBase(identifier);
				
				// Columns are named only when there is something to exclude. With a null or empty
				// list no select field is added, and the column list is left to the builder.
				// Contains matches names as the list's implementation does. For List<string> that
				// is exact and case-sensitive, so "Stream_ID" would not exclude stream_id.
				if (excludedFieldnames!=null && excludedFieldnames.Count > 0)
				{
					// Excluding a key column only drops it from the selected columns. The
					// identifier passed to AddKeyBase above is added regardless of this list.
					if (!excludedFieldnames.Contains("application_id"))
                    {
                        builder.AddSelectField("application_id");
                    }
					if (!excludedFieldnames.Contains("stream_id"))
                    {
                        builder.AddSelectField("stream_id");
                    }
					if (!excludedFieldnames.Contains("sv_app"))
                    {
                        builder.AddSelectField("sv_app");
                    }
					if (!excludedFieldnames.Contains("sv_id"))
                    {
                        builder.AddSelectField("sv_id");
                    }
					if (!excludedFieldnames.Contains("sv2_app"))
                    {
                        builder.AddSelectField("sv2_app");
                    }
					if (!excludedFieldnames.Contains("sv2_id"))
                    {
                        builder.AddSelectField("sv2_id");
                    }
					if (!excludedFieldnames.Contains("sv3_app"))
                    {
                        builder.AddSelectField("sv3_app");
                    }
					if (!excludedFieldnames.Contains("sv3_id"))
                    {
                        builder.AddSelectField("sv3_id");
                    }
					if (!excludedFieldnames.Contains("sv4_app"))
                    {
                        builder.AddSelectField("sv4_app");
                    }
					if (!excludedFieldnames.Contains("sv4_id"))
                    {
                        builder.AddSelectField("sv4_id");
                    }
					if (!excludedFieldnames.Contains("sv5_app"))
                    {
                        builder.AddSelectField("sv5_app");
                    }
					if (!excludedFieldnames.Contains("sv5_id"))
                    {
                        builder.AddSelectField("sv5_id");
                    }
					if (!excludedFieldnames.Contains("sv6_app"))
                    {
                        builder.AddSelectField("sv6_app");
                    }
					if (!excludedFieldnames.Contains("sv6_id"))
                    {
                        builder.AddSelectField("sv6_id");
                    }
					// The same column names are repeated in ReadObject, ConvertRecordToObject,
					// UpdateObject and InsertObject. A new table column has to be added in all
					// five places to be read and written consistently.
					if (!excludedFieldnames.Contains("stream_name"))
                    {
                        builder.AddSelectField("stream_name");
                    }
					if (!excludedFieldnames.Contains("calibrate"))
                    {
                        builder.AddSelectField("calibrate");
                    }
					if (!excludedFieldnames.Contains("purge_time"))
                    {
                        builder.AddSelectField("purge_time");
                    }
					if (!excludedFieldnames.Contains("curr_error"))
                    {
                        builder.AddSelectField("curr_error");
                    }
					if (!excludedFieldnames.Contains("prev_error"))
                    {
                        builder.AddSelectField("prev_error");
                    }
					if (!excludedFieldnames.Contains("curr_warning"))
                    {
                        builder.AddSelectField("curr_warning");
                    }
					if (!excludedFieldnames.Contains("prev_warning"))
                    {
                        builder.AddSelectField("prev_warning");
                    }
					if (!excludedFieldnames.Contains("curr_error_type"))
                    {
                        builder.AddSelectField("curr_error_type");
                    }
					if (!excludedFieldnames.Contains("prev_error_type"))
                    {
                        builder.AddSelectField("prev_error_type");
                    }
					if (!excludedFieldnames.Contains("clear_results"))
                    {
                        builder.AddSelectField("clear_results");
                    }
					if (!excludedFieldnames.Contains("current_cyctime"))
                    {
                        builder.AddSelectField("current_cyctime");
                    }
					if (!excludedFieldnames.Contains("previous_cyctime"))
                    {
                        builder.AddSelectField("previous_cyctime");
                    }
					if (!excludedFieldnames.Contains("complete_flag"))
                    {
                        builder.AddSelectField("complete_flag");
                    }
					if (!excludedFieldnames.Contains("complete_time"))
                    {
                        builder.AddSelectField("complete_time");
                    }
					if (!excludedFieldnames.Contains("stream_status"))
                    {
                        builder.AddSelectField("stream_status");
                    }
					if (!excludedFieldnames.Contains("stream_status_msg"))
                    {
                        builder.AddSelectField("stream_status_msg");
                    }
					if (!excludedFieldnames.Contains("eoc_readme"))
                    {
                        builder.AddSelectField("eoc_readme");
                    }
					if (!excludedFieldnames.Contains("readme_sec"))
                    {
                        builder.AddSelectField("readme_sec");
                    }
					if (!excludedFieldnames.Contains("runevent"))
                    {
                        builder.AddSelectField("runevent");
                    }
					if (!excludedFieldnames.Contains("setalarm"))
                    {
                        builder.AddSelectField("setalarm");
                    }
					
				}
				
				// Storing the query for the case of an exception thrown.
                sql = builder.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));
				
				// Execute query
				DataTable table = null;
                
                // Only ReadActiveObject and QueryActiveList set _registerEvents. The active table
                // is what later raises the RowChanged and RowDeleted events hooked at the end of
                // this method. Nothing in this class clears the flag, so later plain QueryList and
                // ReadObject calls on the same instance also take the active branch.
                if (!_registerEvents)
                {
                	// The static table is only read for its rows, and this method keeps no
                	// reference to it afterwards.
                	table = connection.CreateStaticTable(builder);
				}
				else
				{
                
                	table = connection.CreateActiveTable(builder);
				}
				
				// The row count is traced at Info level, while the messages around it are Debug.
				trc.Info(msg=> string.Format(logInfoCnt, table.Rows.Count.ToString()));
				
				// Counts the rows whose conversion failed. It only drives the summary error
				// written after the loop.
				int recordIsValidCounter = 0;
				for (index = 0; index < table.Rows.Count; index++)
				{
					DataRow row = table.Rows[index];
					// Created before the try so the catch still has an object to mark. If
					// ConvertRecordToObject throws, this blank instance is what gets added, not a
					// partly filled one.
					DaoGcStream ele = new DaoGcStream();

					try
					{
						// ConvertRecordToObject wraps its own failures in DaoGcCommonException.
						// The catch below absorbs that, so one bad row does not abort the whole
						// query.
						ele = ConvertRecordToObject(row, excludedFieldnames);
						finalList.Add(ele);
					}
					catch (Exception ex)
					{
						// The failed row keeps its slot, so the list holds one element per
						// returned row. Example: with 5 rows and row 2 failing, the list has 5
						// elements, element 2 is blank with RecordIsValid false, and the counter
						// ends at 1.
						ele.RecordIsValid = false;
						// The message combines the exception text, the row position and the SELECT
						// text. The same text is traced as a warning below.
						ele.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, index.ToString(), sql);
						finalList.Add(ele);
						recordIsValidCounter++;
						trc.Warn(msg=> ele.RecordIsInvalidInfo);
					}
				}
				
				// One Error trace sums up all bad rows, e.g. " '1' records found invalid" for the
				// example above. The rows are still returned and nothing is thrown.
				if (recordIsValidCounter>0)
				{
					trc.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));				
				}	

                // The handlers are attached after the table was filled and converted, so they are
                // not raised for the initial rows. They are attached even when the query returned
                // no rows.
                if (_registerEvents)
                {
                	table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                	table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					// Only the most recent active table is kept here. Dispose uses this field to
					// unhook the handlers and release the table.
					_table = table;
				}
 
            }
            catch (Exception ex)
            {
            	// Failures while building or running the query, or while attaching events, land
            	// here. Row conversion failures do not, because the loop catches them. The caller
            	// receives DaoGcCommonException with the original as inner exception and no
            	// partial list.
            	string error = string.Format(errCommonErrorLoop2, ex.Message, index.ToString(), sql);
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }	
			trc.Debug(msg => logInfoEnd2);
            return finalList;
        }


        /// <summary>
        /// This method returns a <see cref="DaoGcStream"/> object containing all the information found via the
        /// given primary key.
        /// </summary>
        /// <param name="identifier">The primary key object used for identifying the row.</param>
        /// <param name="excludedFieldnames">A list of strings containing the fieldnames
        /// that shall be excluded.</param>        
        /// <returns>DaoGcStream</returns>        
        public DaoGcStream ReadObject(DaoGcStreamPrimaryKey identifier, IList<string> excludedFieldnames)
        {
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			
			// Used to store the query in case of exception
            string sql = string.Empty;		
			// Stays null until exactly one row has been converted. It is returned only on that
			// path, because every other path throws.
			DaoGcStream final = null;

            try
            {
                // Build the query
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                // Same key filter as QueryList. ReadObject differs in requiring exactly one
                // matching row.
                builder.AddKeyBase(identifier);
				
				// Same column selection as QueryList: listed names are left out, and a null or
				// empty list adds no select fields.
				if (excludedFieldnames!=null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("application_id"))
                    {
                        builder.AddSelectField("application_id");
                    }
					if (!excludedFieldnames.Contains("stream_id"))
                    {
                        builder.AddSelectField("stream_id");
                    }
					if (!excludedFieldnames.Contains("sv_app"))
                    {
                        builder.AddSelectField("sv_app");
                    }
					if (!excludedFieldnames.Contains("sv_id"))
                    {
                        builder.AddSelectField("sv_id");
                    }
					if (!excludedFieldnames.Contains("sv2_app"))
                    {
                        builder.AddSelectField("sv2_app");
                    }
					if (!excludedFieldnames.Contains("sv2_id"))
                    {
                        builder.AddSelectField("sv2_id");
                    }
					if (!excludedFieldnames.Contains("sv3_app"))
                    {
                        builder.AddSelectField("sv3_app");
                    }
					if (!excludedFieldnames.Contains("sv3_id"))
                    {
                        builder.AddSelectField("sv3_id");
                    }
					if (!excludedFieldnames.Contains("sv4_app"))
                    {
                        builder.AddSelectField("sv4_app");
                    }
					if (!excludedFieldnames.Contains("sv4_id"))
                    {
                        builder.AddSelectField("sv4_id");
                    }
					if (!excludedFieldnames.Contains("sv5_app"))
                    {
                        builder.AddSelectField("sv5_app");
                    }
					if (!excludedFieldnames.Contains("sv5_id"))
                    {
                        builder.AddSelectField("sv5_id");
                    }
					if (!excludedFieldnames.Contains("sv6_app"))
                    {
                        builder.AddSelectField("sv6_app");
                    }
					if (!excludedFieldnames.Contains("sv6_id"))
                    {
                        builder.AddSelectField("sv6_id");
                    }
					if (!excludedFieldnames.Contains("stream_name"))
                    {
                        builder.AddSelectField("stream_name");
                    }
					if (!excludedFieldnames.Contains("calibrate"))
                    {
                        builder.AddSelectField("calibrate");
                    }
					if (!excludedFieldnames.Contains("purge_time"))
                    {
                        builder.AddSelectField("purge_time");
                    }
					if (!excludedFieldnames.Contains("curr_error"))
                    {
                        builder.AddSelectField("curr_error");
                    }
					if (!excludedFieldnames.Contains("prev_error"))
                    {
                        builder.AddSelectField("prev_error");
                    }
					if (!excludedFieldnames.Contains("curr_warning"))
                    {
                        builder.AddSelectField("curr_warning");
                    }
					if (!excludedFieldnames.Contains("prev_warning"))
                    {
                        builder.AddSelectField("prev_warning");
                    }
					if (!excludedFieldnames.Contains("curr_error_type"))
                    {
                        builder.AddSelectField("curr_error_type");
                    }
					if (!excludedFieldnames.Contains("prev_error_type"))
                    {
                        builder.AddSelectField("prev_error_type");
                    }
					if (!excludedFieldnames.Contains("clear_results"))
                    {
                        builder.AddSelectField("clear_results");
                    }
					if (!excludedFieldnames.Contains("current_cyctime"))
                    {
                        builder.AddSelectField("current_cyctime");
                    }
					if (!excludedFieldnames.Contains("previous_cyctime"))
                    {
                        builder.AddSelectField("previous_cyctime");
                    }
					if (!excludedFieldnames.Contains("complete_flag"))
                    {
                        builder.AddSelectField("complete_flag");
                    }
					if (!excludedFieldnames.Contains("complete_time"))
                    {
                        builder.AddSelectField("complete_time");
                    }
					if (!excludedFieldnames.Contains("stream_status"))
                    {
                        builder.AddSelectField("stream_status");
                    }
					if (!excludedFieldnames.Contains("stream_status_msg"))
                    {
                        builder.AddSelectField("stream_status_msg");
                    }
					if (!excludedFieldnames.Contains("eoc_readme"))
                    {
                        builder.AddSelectField("eoc_readme");
                    }
					if (!excludedFieldnames.Contains("readme_sec"))
                    {
                        builder.AddSelectField("readme_sec");
                    }
					if (!excludedFieldnames.Contains("runevent"))
                    {
                        builder.AddSelectField("runevent");
                    }
					if (!excludedFieldnames.Contains("setalarm"))
                    {
                        builder.AddSelectField("setalarm");
                    }
					
				}

                // Storing the query for the case of an exception thrown.
                sql = builder.ToString();      

				// Execute query
				DataTable table = null;
                
                // Same static or active choice as in QueryList. ReadActiveObject sets
                // _registerEvents before it calls this method.
                if (!_registerEvents)
                {
                	table = connection.CreateStaticTable(builder);
				}
				else
				{
                
                	table = connection.CreateActiveTable(builder);
				}

				trc.Info(msg=> string.Format(logInfoCnt, table.Rows.Count));
				
				// We expect only one dataRow in table
                if (table.Rows.Count == 1)
                {
					// Unlike in QueryList, a conversion failure here is not absorbed. The
					// DaoGcCommonException from ConvertRecordToObject reaches the catch below and
					// fails the whole read.
					DataRow row = table.Rows[0];
					DaoGcStream ele = ConvertRecordToObject(row, excludedFieldnames);
					final = ele;
                    
                    // Events are hooked only when exactly one row came back. With zero or several
                    // rows the method throws before this point, and _table keeps its previous
                    // value.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
				}
				else
				{
					// Zero or several matching rows are an error. Example: 0 rows formats
					// errNoUnicRecord2 with "0". The exception thrown here is caught by the catch
					// below and wrapped again with errCommonError2, so it is logged twice and the
					// caller sees it as the inner exception.
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trc.Error(msgRetrieveError=> error);
					log.LogEvent(LoggingSeverity.Error, error);
            		throw new DaoGcCommonException(error);
				}
            }
            catch (Exception ex)
            {
            	// Reports the exception text together with the SELECT text. sql is still empty if
            	// the failure happened before the builder was turned into a string.
            	string error = string.Format(errCommonError2, ex.Message, sql);	
				trc.Error(msgRetrieveError=> error);
				log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			trc.Debug(msg => logInfoEnd2);
            return final;
        }



        /// <summary>
        /// This method returns a <see cref="DaoGcStream"/> object containing all the information found via the
        /// given primarykey.
        /// </summary>
        /// <param name="row">A DataRow object.</param>
        /// <param name="excludedFieldnames">A list of strings containing the fieldnames
        /// that shall be excluded.</param>
        /// <returns>DaoGcStream</returns>        
        private DaoGcStream ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			
			// The event handlers pass _excludedFieldnames, which the active methods may have set
			// to null. Substituting the shared empty list keeps the Contains calls below from
			// failing. That list is never modified in this class.
			if (excludedFieldnames==null)
			{
				excludedFieldnames = emptyList;
			}
			
			DaoGcStream ele = null;
			try
			{
				// Excluded columns are not looked up in the row at all. They keep whatever the
				// DaoGcStream constructor gives them, so a column left out of the SELECT is never
				// read.
				ele = new DaoGcStream(); 
				if (!excludedFieldnames.Contains("application_id"))
                {
                    // The two key columns use the overload with a trailing 0, which the other
                    // Int32 columns omit. Every value is read by column name through the
                    // Get*FromDbField helpers.
                    ele.Application_id = GetInt32FromDbField("application_id", row, 0);
                }
				if (!excludedFieldnames.Contains("stream_id"))
                {
                    ele.Stream_id = GetInt32FromDbField("stream_id", row, 0);
                }
				if (!excludedFieldnames.Contains("sv_app"))
                {
                    ele.Sv_app = GetInt32FromDbField("sv_app", row);
                }
				if (!excludedFieldnames.Contains("sv_id"))
                {
                    ele.Sv_id = GetInt32FromDbField("sv_id", row);
                }
				if (!excludedFieldnames.Contains("sv2_app"))
                {
                    ele.Sv2_app = GetInt32FromDbField("sv2_app", row);
                }
				if (!excludedFieldnames.Contains("sv2_id"))
                {
                    ele.Sv2_id = GetInt32FromDbField("sv2_id", row);
                }
				if (!excludedFieldnames.Contains("sv3_app"))
                {
                    ele.Sv3_app = GetInt32FromDbField("sv3_app", row);
                }
				if (!excludedFieldnames.Contains("sv3_id"))
                {
                    ele.Sv3_id = GetInt32FromDbField("sv3_id", row);
                }
				if (!excludedFieldnames.Contains("sv4_app"))
                {
                    ele.Sv4_app = GetInt32FromDbField("sv4_app", row);
                }
				if (!excludedFieldnames.Contains("sv4_id"))
                {
                    ele.Sv4_id = GetInt32FromDbField("sv4_id", row);
                }
				if (!excludedFieldnames.Contains("sv5_app"))
                {
                    ele.Sv5_app = GetInt32FromDbField("sv5_app", row);
                }
				if (!excludedFieldnames.Contains("sv5_id"))
                {
                    ele.Sv5_id = GetInt32FromDbField("sv5_id", row);
                }
				if (!excludedFieldnames.Contains("sv6_app"))
                {
                    ele.Sv6_app = GetInt32FromDbField("sv6_app", row);
                }
				if (!excludedFieldnames.Contains("sv6_id"))
                {
                    ele.Sv6_id = GetInt32FromDbField("sv6_id", row);
                }
				if (!excludedFieldnames.Contains("stream_name"))
                {
                    ele.Stream_name = GetStringFromDbField("stream_name", row);
                }
				if (!excludedFieldnames.Contains("calibrate"))
                {
                    // Each column uses a typed reader matching its property: Int32 for ids,
                    // counters, status and alarm values, and String for names, error types and
                    // messages. Flags use Boolean, purge_time uses Double, and the cycle and
                    // completion times use DateTime.
                    ele.Calibrate = GetBooleanFromDbField("calibrate", row);
                }
				if (!excludedFieldnames.Contains("purge_time"))
                {
                    ele.Purge_time = GetDoubleFromDbField("purge_time", row);
                }
				if (!excludedFieldnames.Contains("curr_error"))
                {
                    ele.Curr_error = GetInt32FromDbField("curr_error", row);
                }
				if (!excludedFieldnames.Contains("prev_error"))
                {
                    ele.Prev_error = GetInt32FromDbField("prev_error", row);
                }
				if (!excludedFieldnames.Contains("curr_warning"))
                {
                    ele.Curr_warning = GetInt32FromDbField("curr_warning", row);
                }
				if (!excludedFieldnames.Contains("prev_warning"))
                {
                    ele.Prev_warning = GetInt32FromDbField("prev_warning", row);
                }
				if (!excludedFieldnames.Contains("curr_error_type"))
                {
                    ele.Curr_error_type = GetStringFromDbField("curr_error_type", row);
                }
				if (!excludedFieldnames.Contains("prev_error_type"))
                {
                    ele.Prev_error_type = GetStringFromDbField("prev_error_type", row);
                }
				if (!excludedFieldnames.Contains("clear_results"))
                {
                    ele.Clear_results = GetBooleanFromDbField("clear_results", row);
                }
				if (!excludedFieldnames.Contains("current_cyctime"))
                {
                    ele.Current_cyctime = GetDateTimeFromDbField("current_cyctime", row);
                }
				if (!excludedFieldnames.Contains("previous_cyctime"))
                {
                    ele.Previous_cyctime = GetDateTimeFromDbField("previous_cyctime", row);
                }
				if (!excludedFieldnames.Contains("complete_flag"))
                {
                    ele.Complete_flag = GetBooleanFromDbField("complete_flag", row);
                }
				if (!excludedFieldnames.Contains("complete_time"))
                {
                    ele.Complete_time = GetDateTimeFromDbField("complete_time", row);
                }
				if (!excludedFieldnames.Contains("stream_status"))
                {
                    ele.Stream_status = GetInt32FromDbField("stream_status", row);
                }
				if (!excludedFieldnames.Contains("stream_status_msg"))
                {
                    ele.Stream_status_msg = GetStringFromDbField("stream_status_msg", row);
                }
				if (!excludedFieldnames.Contains("eoc_readme"))
                {
                    ele.Eoc_readme = GetBooleanFromDbField("eoc_readme", row);
                }
				if (!excludedFieldnames.Contains("readme_sec"))
                {
                    ele.Readme_sec = GetInt32FromDbField("readme_sec", row);
                }
				if (!excludedFieldnames.Contains("runevent"))
                {
                    ele.Runevent = GetInt32FromDbField("runevent", row);
                }
				if (!excludedFieldnames.Contains("setalarm"))
                {
                    ele.Setalarm = GetInt32FromDbField("setalarm", row);
                }
				
			}
			catch (Exception ex)
			{
				// No SQL is known at this level, so the message carries "n.a." in its place.
				// QueryList absorbs this exception per row, while ReadObject and the RowChanged
				// handler let it propagate.
				string error = string.Format(errCommonError2, ex.Message, "n.a.");
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
			}
			trc.Debug(msg => logInfoEnd2);
			return ele;
        }

        /// <summary>
        /// This method updates the fields of the table with the given values from the dao object.
        /// </summary>
        /// <param name="obj"><see cref="DaoGcStream"/> instance containing the data</param>
        /// <returns>true if update was successful</returns>
        public bool UpdateObject(DaoGcStream obj) 
        {			
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			trc.Debug(input => obj.ToString());
			
			// Set to true only after ExecuteNonQuery returns. Every failure is rethrown rather
			// than returned, so callers see either true or an exception.
			bool success = false;
			
			// Used to store the query in case of exception
            string sql = string.Empty;			
			
			// Now update the object itself
            try
            {
                // Build the query string
                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);
				
				// Only fields reported by IsFieldUsed go into the statement, so an object with a
				// few properties set updates just those columns. The third argument is true for
				// application_id and stream_id, the two columns DeleteObject matches on, and false
				// for every other column.
				if (obj.IsFieldUsed("application_id"))
                {
                    builder.AddValueField("application_id", obj.Application_id, true);
                }
				if (obj.IsFieldUsed("stream_id"))
                {
                    builder.AddValueField("stream_id", obj.Stream_id, true);
                }
				if (obj.IsFieldUsed("sv_app"))
                {
                    builder.AddValueField("sv_app", obj.Sv_app, false);
                }
				if (obj.IsFieldUsed("sv_id"))
                {
                    builder.AddValueField("sv_id", obj.Sv_id, false);
                }
				if (obj.IsFieldUsed("sv2_app"))
                {
                    builder.AddValueField("sv2_app", obj.Sv2_app, false);
                }
				if (obj.IsFieldUsed("sv2_id"))
                {
                    builder.AddValueField("sv2_id", obj.Sv2_id, false);
                }
				if (obj.IsFieldUsed("sv3_app"))
                {
                    builder.AddValueField("sv3_app", obj.Sv3_app, false);
                }
				if (obj.IsFieldUsed("sv3_id"))
                {
                    builder.AddValueField("sv3_id", obj.Sv3_id, false);
                }
				if (obj.IsFieldUsed("sv4_app"))
                {
                    builder.AddValueField("sv4_app", obj.Sv4_app, false);
                }
				if (obj.IsFieldUsed("sv4_id"))
                {
                    builder.AddValueField("sv4_id", obj.Sv4_id, false);
                }
				if (obj.IsFieldUsed("sv5_app"))
                {
                    builder.AddValueField("sv5_app", obj.Sv5_app, false);
                }
				if (obj.IsFieldUsed("sv5_id"))
                {
                    builder.AddValueField("sv5_id", obj.Sv5_id, false);
                }
				if (obj.IsFieldUsed("sv6_app"))
                {
                    builder.AddValueField("sv6_app", obj.Sv6_app, false);
                }
				if (obj.IsFieldUsed("sv6_id"))
                {
                    builder.AddValueField("sv6_id", obj.Sv6_id, false);
                }
				if (obj.IsFieldUsed("stream_name"))
                {
                    builder.AddValueField("stream_name", obj.Stream_name, false);
                }
				if (obj.IsFieldUsed("calibrate"))
                {
                    builder.AddValueField("calibrate", obj.Calibrate, false);
                }
				if (obj.IsFieldUsed("purge_time"))
                {
                    builder.AddValueField("purge_time", obj.Purge_time, false);
                }
				if (obj.IsFieldUsed("curr_error"))
                {
                    builder.AddValueField("curr_error", obj.Curr_error, false);
                }
				if (obj.IsFieldUsed("prev_error"))
                {
                    builder.AddValueField("prev_error", obj.Prev_error, false);
                }
				if (obj.IsFieldUsed("curr_warning"))
                {
                    builder.AddValueField("curr_warning", obj.Curr_warning, false);
                }
				if (obj.IsFieldUsed("prev_warning"))
                {
                    builder.AddValueField("prev_warning", obj.Prev_warning, false);
                }
				if (obj.IsFieldUsed("curr_error_type"))
                {
                    builder.AddValueField("curr_error_type", obj.Curr_error_type, false);
                }
				if (obj.IsFieldUsed("prev_error_type"))
                {
                    builder.AddValueField("prev_error_type", obj.Prev_error_type, false);
                }
				if (obj.IsFieldUsed("clear_results"))
                {
                    builder.AddValueField("clear_results", obj.Clear_results, false);
                }
				if (obj.IsFieldUsed("current_cyctime"))
                {
                    builder.AddValueField("current_cyctime", obj.Current_cyctime, false);
                }
				if (obj.IsFieldUsed("previous_cyctime"))
                {
                    builder.AddValueField("previous_cyctime", obj.Previous_cyctime, false);
                }
				if (obj.IsFieldUsed("complete_flag"))
                {
                    builder.AddValueField("complete_flag", obj.Complete_flag, false);
                }
				if (obj.IsFieldUsed("complete_time"))
                {
                    builder.AddValueField("complete_time", obj.Complete_time, false);
                }
				if (obj.IsFieldUsed("stream_status"))
                {
                    builder.AddValueField("stream_status", obj.Stream_status, false);
                }
				if (obj.IsFieldUsed("stream_status_msg"))
                {
                    builder.AddValueField("stream_status_msg", obj.Stream_status_msg, false);
                }
				if (obj.IsFieldUsed("eoc_readme"))
                {
                    builder.AddValueField("eoc_readme", obj.Eoc_readme, false);
                }
				if (obj.IsFieldUsed("readme_sec"))
                {
                    builder.AddValueField("readme_sec", obj.Readme_sec, false);
                }
				if (obj.IsFieldUsed("runevent"))
                {
                    builder.AddValueField("runevent", obj.Runevent, false);
                }
				if (obj.IsFieldUsed("setalarm"))
                {
                    builder.AddValueField("setalarm", obj.Setalarm, false);
                }
				

				
                // Storing the sql string for exceptions
                sql = builder.ToString();	
				trc.Debug(msg=> string.Format(logInfoSql, sql)); 
                // Whether any row matched is not checked. True only means the statement ran
                // without throwing.
                connection.ExecuteNonQuery(builder);

                success = true;

            }
            catch (Exception ex)
            {
            	success = false;
            	// The error carries the UPDATE text built above, or an empty string if building it
            	// failed.
            	string error = string.Format(errCommonError2, ex.Message, sql);
				trc.Error(msgRetrieveError=> error);
				log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);           
            }
			trc.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// This method inserts a database record with the values of the given <see cref="DaoGcStream"/> object.
        /// </summary>
        /// <param name="obj"><see cref="DaoGcStream"/> object containing the values.</param>
        /// <returns>True if the insert was successfull, otherwise false.</returns>
        public bool InsertObject(DaoGcStream obj)
        {			
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			trc.Debug(input => obj.ToString());
			
			// As in UpdateObject, this becomes true after the statement runs and every failure is
			// rethrown, so the method never returns false.
			bool success = false;
			
			// Used to store the query in case of exception
            string sql = string.Empty;			
	
            try
            {
                // Build the query string
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
				
				// Columns not reported as used are left out of the INSERT. Unlike UpdateObject,
				// AddValueField takes no key flag here, so the key columns are handled like all
				// others.
				if (obj.IsFieldUsed("application_id"))
                {
                    builder.AddValueField("application_id", obj.Application_id);
                }
				if (obj.IsFieldUsed("stream_id"))
                {
                    builder.AddValueField("stream_id", obj.Stream_id);
                }
				if (obj.IsFieldUsed("sv_app"))
                {
                    builder.AddValueField("sv_app", obj.Sv_app);
                }
				if (obj.IsFieldUsed("sv_id"))
                {
                    builder.AddValueField("sv_id", obj.Sv_id);
                }
				if (obj.IsFieldUsed("sv2_app"))
                {
                    builder.AddValueField("sv2_app", obj.Sv2_app);
                }
				if (obj.IsFieldUsed("sv2_id"))
                {
                    builder.AddValueField("sv2_id", obj.Sv2_id);
                }
				if (obj.IsFieldUsed("sv3_app"))
                {
                    builder.AddValueField("sv3_app", obj.Sv3_app);
                }
				if (obj.IsFieldUsed("sv3_id"))
                {
                    builder.AddValueField("sv3_id", obj.Sv3_id);
                }
				if (obj.IsFieldUsed("sv4_app"))
                {
                    builder.AddValueField("sv4_app", obj.Sv4_app);
                }
				if (obj.IsFieldUsed("sv4_id"))
                {
                    builder.AddValueField("sv4_id", obj.Sv4_id);
                }
				if (obj.IsFieldUsed("sv5_app"))
                {
                    builder.AddValueField("sv5_app", obj.Sv5_app);
                }
				if (obj.IsFieldUsed("sv5_id"))
                {
                    builder.AddValueField("sv5_id", obj.Sv5_id);
                }
				if (obj.IsFieldUsed("sv6_app"))
                {
                    builder.AddValueField("sv6_app", obj.Sv6_app);
                }
				if (obj.IsFieldUsed("sv6_id"))
                {
                    builder.AddValueField("sv6_id", obj.Sv6_id);
                }
				if (obj.IsFieldUsed("stream_name"))
                {
                    builder.AddValueField("stream_name", obj.Stream_name);
                }
				if (obj.IsFieldUsed("calibrate"))
                {
                    builder.AddValueField("calibrate", obj.Calibrate);
                }
				if (obj.IsFieldUsed("purge_time"))
                {
                    builder.AddValueField("purge_time", obj.Purge_time);
                }
				if (obj.IsFieldUsed("curr_error"))
                {
                    builder.AddValueField("curr_error", obj.Curr_error);
                }
				if (obj.IsFieldUsed("prev_error"))
                {
                    builder.AddValueField("prev_error", obj.Prev_error);
                }
				if (obj.IsFieldUsed("curr_warning"))
                {
                    builder.AddValueField("curr_warning", obj.Curr_warning);
                }
				if (obj.IsFieldUsed("prev_warning"))
                {
                    builder.AddValueField("prev_warning", obj.Prev_warning);
                }
				if (obj.IsFieldUsed("curr_error_type"))
                {
                    builder.AddValueField("curr_error_type", obj.Curr_error_type);
                }
				if (obj.IsFieldUsed("prev_error_type"))
                {
                    builder.AddValueField("prev_error_type", obj.Prev_error_type);
                }
				if (obj.IsFieldUsed("clear_results"))
                {
                    builder.AddValueField("clear_results", obj.Clear_results);
                }
				if (obj.IsFieldUsed("current_cyctime"))
                {
                    builder.AddValueField("current_cyctime", obj.Current_cyctime);
                }
				if (obj.IsFieldUsed("previous_cyctime"))
                {
                    builder.AddValueField("previous_cyctime", obj.Previous_cyctime);
                }
				if (obj.IsFieldUsed("complete_flag"))
                {
                    builder.AddValueField("complete_flag", obj.Complete_flag);
                }
				if (obj.IsFieldUsed("complete_time"))
                {
                    builder.AddValueField("complete_time", obj.Complete_time);
                }
				if (obj.IsFieldUsed("stream_status"))
                {
                    builder.AddValueField("stream_status", obj.Stream_status);
                }
				if (obj.IsFieldUsed("stream_status_msg"))
                {
                    builder.AddValueField("stream_status_msg", obj.Stream_status_msg);
                }
				if (obj.IsFieldUsed("eoc_readme"))
                {
                    builder.AddValueField("eoc_readme", obj.Eoc_readme);
                }
				if (obj.IsFieldUsed("readme_sec"))
                {
                    builder.AddValueField("readme_sec", obj.Readme_sec);
                }
				if (obj.IsFieldUsed("runevent"))
                {
                    builder.AddValueField("runevent", obj.Runevent);
                }
				if (obj.IsFieldUsed("setalarm"))
                {
                    builder.AddValueField("setalarm", obj.Setalarm);
                }
				
				
                // Storing the sql string for exceptions
                sql = builder.ToString();
				trc.Debug(msg=> string.Format(logInfoSql, sql)); 
                // Database errors from the insert, such as a rejected key, surface as exceptions
                // and are wrapped by the catch below.
                connection.ExecuteNonQuery(builder);

                success = true;

            }
            catch (Exception ex)
            {
            	success = false;
            	
            	string error = string.Format(errCommonError2, ex.Message, sql); 
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			trc.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// This method deletes a database record with the given values from the given <see cref="DaoGcStream"/> object.
        /// </summary>
        /// <param name="obj"><see cref="DaoGcStream"/> object containing the key values for the deletion statement.</param>
        /// <returns>True if the deletion was successfull, otherwise false.</returns>
        public bool DeleteObject(DaoGcStream obj)
        {
			CS3Trace trc = OBJECT.CS3Trace(this);
			trc.Debug(msg => logInfoBeg2);
			trc.Debug(input => obj.ToString());
			
			bool success = false;

			// Used to store the query in case of exception
            string sql = "";

            try
            {
                // Build the query string
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);

                // Only the two key values are used, and they are added whether or not IsFieldUsed
                // reports them; every other property of obj is ignored. An object from
                // mapOriginalPrimaryKeyToDao carries exactly these two fields.
                builder.AddValueArgument("application_id", obj.Application_id);
                builder.AddValueArgument("stream_id", obj.Stream_id);
                // Storing the sql string for exceptions
                sql = builder.ToString();
				trc.Debug(msg=> string.Format(logInfoSql, sql)); 
                // No check is made that a row was removed. Deleting a key that does not exist
                // still returns true if the statement runs.
                connection.ExecuteNonQuery(builder);

                success = true;

            }
            catch (Exception ex)
            {             	
            	success = false;
            	
				// The message includes the DELETE text, or an empty string if the builder failed
				// before producing it.
				string error = string.Format(errCommonError2, ex.Message, sql);
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }
			trc.Debug(msg => logInfoEnd2);
            return success;
        }

		/// <summary>
		/// Returns a new, empty DaoGcStream without any database access. The accessor keeps no
		/// reference to it.
		/// </summary>
		public DaoGcStream CreateObject()
		{
			return new DaoGcStream();
		}

        /// <summary>
        /// This method returns a <see cref="DaoGcStream"/> object containing all the information found via the
        /// parameters. An active data query will be performed.
        /// </summary>
        /// <param name="identifier">The primary key of the dao.</param>
        /// <param name="excludedFieldnames">A list of strings containing the fieldnames
        /// that shall be excluded.</param>
        /// <returns>DaoGcStream</returns>
        public DaoGcStream ReadActiveObject(DaoGcStreamPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One active query per accessor. The guard runs first, and the exception it throws is
            // a plain System.Exception that is neither traced nor logged.
            if (_registerEvents)
            {
                throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // enable events
            _registerEvents = true;
            // Stored for the event handlers, so changed rows are converted with the same
            // exclusions as the initial read. Null is accepted because ConvertRecordToObject
            // replaces it with an empty list.
            _excludedFieldnames = excludedFieldnames;
			// The flag is set before the read and is not cleared if ReadObject throws. A failed
			// active read therefore still blocks any later active call on this instance.
			return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// This method returns a list of DaoGcStream with those excluded fields you want to
        /// exclude for reading or filtering. Additionally it registers for events which notify
        /// about changes in the database for the scope of this query.
        /// </summary>
        /// <param name="identifier">The primary key object used for identifying the row.</param>
        /// <param name="excludedFieldnames">A list of strings containing the fieldnames
        /// that shall be excluded.</param>        
        /// <returns>DaoGcStream[]</returns>        
        public IList<DaoGcStream> QueryActiveList(DaoGcStreamPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same guard as ReadActiveObject. Both methods share _registerEvents, so calling one
            // after the other on the same accessor throws.
            if (_registerEvents)
            {
                throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // enable events
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
			// QueryList hooks the events whatever the row count, so even an empty result leaves
			// _table set and the handlers attached.
			return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// This method is called when a row has changed.
        /// It updates the object. Finally a notification
        /// is performed.
        /// </summary>
        /// <param name="sender">the sender of the event.</param>
        /// <param name="e">a DataRowChangeEventArgs object.</param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Raised by the active table held in _table. Modified rows produce an Update
            // notification and Added rows an Insert notification; rows in any other state produce
            // none.
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // The whole row is converted again with the stored exclusions, so subscribers
                // receive a new DaoGcStream, not the object the original query returned. A
                // conversion failure throws out of this handler.
                DaoGcStream dao = ConvertRecordToObject(row, _excludedFieldnames);
                // Checked first so nothing is raised when there are no subscribers.
                if (DaoUpdateEvent != null)
                {
                    // The event args carry the converted object and the kind of change.
                    // Subscribers run synchronously inside the DataTable's RowChanged event.
                    DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcStream>(dao, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcStream dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcStream>(dao, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// This method is called when a row has been deleted.
        /// Finally a notification
        /// is performed.
        /// </summary>
        /// <param name="sender">the sender of the event.</param>
        /// <param name="e">a DataRowChangeEventArgs object.</param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // A DataRow in the Deleted state throws if its current values are read, so
                // ConvertRecordToObject is not used here. Only the key is mapped, through the
                // helper for original values, and subscribers get an object with just
                // application_id and stream_id set.
                DaoGcStream dao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    // Raised with the Delete type. The sender is this accessor, not the DataTable.
                    DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcStream>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Creates a new DaoGcStream object and maps only the PrimaryKey fields.
        /// </summary>
        /// <param name="row">DataRow to be mapped</param>
        /// <returns>filled dao containing original PrimaryKey</returns> 
        private static DaoGcStream mapOriginalPrimaryKeyToDao(DataRow row)
        {
        	// Static because it uses no accessor state. The result carries the same two fields
        	// that DeleteObject uses as its key.
        	DaoGcStream dao = new DaoGcStream();
            dao.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
            dao.Stream_id = DataConversionHelper.GetInt32FromOriginalDbField("stream_id", row);

        	return dao;
        }


        /// <summary>
        /// This event is raised once a database update occurs.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcStream>> DaoUpdateEvent;

        #endregion

        
        #region " IDaoGenericTable2 Implementation "

        /// <summary>
        /// This method returns a list of DaoGcStream.
        /// </summary>
        /// <param name="identifier">The primary key object used for identifying the row.</param>       
        /// <returns>DaoGcStream[]</returns>
        public IList<DaoGcStream> QueryActiveList(DaoGcStreamPrimaryKey identifier)
        {
        	// Passes the shared empty list, so no columns are excluded and the event handlers
        	// later convert full rows.
        	return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// This method returns a <see cref="DaoGcStream"/> object containing all the information found.<br/>
        /// An active data query will be performed.
        /// </summary>
        /// <param name="identifier">The primary key of the dao.</param>
        /// <returns>DaoGcStream</returns>
        public DaoGcStream ReadActiveObject(DaoGcStreamPrimaryKey identifier)
        {
        	// Same as the two-argument overload with nothing excluded. It still throws if another
        	// active query was already started on this instance.
        	return ReadActiveObject(identifier, emptyList);
        }
        
        /// <summary>
        /// This method returns a list of DaoGcStream.
        /// </summary>
        /// <param name="identifier">The primary key object used for identifying the row.</param>       
        /// <returns>DaoGcStream[]</returns>        
        public IList<DaoGcStream> QueryList(DaoGcStreamPrimaryKey identifier)
        {
        	// With no exclusions, no select fields are named and ConvertRecordToObject reads every
        	// column.
        	return QueryList(identifier, emptyList);
        }
        
        /// <summary>
        /// This method returns a <see cref="DaoGcStream"/> object containing all the information found.
        /// </summary>
        /// <param name="identifier">The primary key of the dao.</param>
        /// <returns>DaoGcStream</returns>
        public DaoGcStream ReadObject(DaoGcStreamPrimaryKey identifier)
        {
        	// Same as the two-argument ReadObject with nothing excluded. It still throws unless
        	// exactly one row matches.
        	return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Implements the interface IDisposable<br/>
        /// Disposes a possibly open active DataQuery. This needs to be called
        /// when the user is not interested in active data anymore.
        /// </summary>
        public override void Dispose()
        {	
            // Nothing to do unless an active read stored a table. Removing the handlers with new
            // delegate instances works because delegates compare equal when they bind the same
            // method on the same target.
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // _registerEvents stays set, so this instance cannot start another active query
                // after Dispose.
                _table.Dispose();
                // Clearing the field makes a second Dispose call do nothing.
                _table = null;
            }
        }
        #endregion
    }
}
