/*
 * Maps rows of the "limit" database table to DaoGcLimit objects and back, offering query,
 * single-row read, insert, update and delete through SQL builder objects run on an inherited
 * connection. Reads build a SELECT filtered by a primary key, optionally narrowed to the fields
 * not named in an exclusion list, and turn each DataRow into a DAO through ConvertRecordToObject.
 * Writes include only the fields the DAO reports as used, while delete keys on application_id and
 * limit_id alone. An accessor can run one "active" query or read, after which it keeps the
 * resulting DataTable and turns its row change and delete events into DaoUpdateEvent notifications
 * until Dispose detaches them. Failures are logged to both loggers and rethrown as
 * DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor for the "limit" table; the connection, the typed field readers such as
    /// GetInt32FromDbField and the message formats such as errCommonError2 are used unqualified and
    /// come from DBAccessBase. Each instance holds its own event state (_registerEvents, _table,
    /// _excludedFieldnames), so one instance serves at most one active query.
    /// </summary>
    internal  class DaoGcLimitAccessor
        : DBAccessBase ,ITableAccessorEx<DaoGcLimit, DaoGcLimitPrimaryKey>
        #region ICmmdb data access Members
    {
        /// <summary>
        /// Shared logger from GetInstance; every error path writes to it through LogEvent in
        /// addition to the per-call CS3Trace logger.
        /// </summary>
        private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
        /// <summary>
        /// Exclusion list used when converting rows raised later by table events; it starts as the
        /// shared empty list and is replaced by the list passed to QueryActiveList or
        /// ReadActiveObject.
        /// </summary>
        IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// Nothing to set up here; the connection and the conversion helpers come from the base
        /// class.
        /// </summary>
        public DaoGcLimitAccessor()
        {
        }
        /// <summary>
        /// Shared by all instances as the "exclude nothing" list and passed to callees instead of
        /// null; nothing may add to it, or every accessor would start skipping that field.
        /// </summary>
        static List<string> emptyList = new List<string>();
        #region Query operationsConvertRecordToObject
        #region Query operations

        /// <summary>
        /// This Method will execute the 'Query' Operation using SELECT
        /// </summary>
        /// <returns> list of DAO which will be object of DaoGcLimit Class</returns>
        /// <arguments>
        ///		 DaoGcLimitPrimaryKey identifier primary key which will be object of DaoGcLimitPrimaryKey Class
        ///     IList<String> excludedFieldNames this parameter gets u a list of string which contains the name of fields which need to be excluded from the retrieval
        /// </arguments>  
        public IList<DaoGcLimit> QueryList(DaoGcLimitPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Builds a SELECT whose WHERE clause comes from the key, runs it and converts every
            // returned row; rows that fail to convert are still returned, marked invalid, instead
            // of aborting the whole query. Whether the table is static or active depends on
            // _registerEvents, which only QueryActiveList and ReadActiveObject set.
            CS3Trace logger = OBJECT.CS3Trace(this);
            // Begin and end markers bracket each operation in the trace log; the end marker is
            // written only on success, since every failure path throws first.
            logger.Debug(logmessage => logInfoBeg2);
           
            IList<DaoGcLimit> returnList = new List<DaoGcLimit>();
			// Declared outside the try so the outer error message can report how far the row loop
			// got; it stays 0 when the failure happens before the loop.
			int index = 0;
  
            
            // Stays empty until the builder is rendered, so an error raised while building the
            // statement is reported with empty SQL text.
            var sql = string.Empty;
            try
            {

                // Assemble Select instruction
			SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
            // AddKeyBase turns the identifier's key values into the WHERE clause.
            sb.AddKeyBase(identifier); //add selection to WHERE clause using "AND"
			    //Generate Query based on Excluded fields
                if (excludedFieldnames!=null && excludedFieldnames.Count > 0)
                {
                    // The field list is only built when something is excluded; with a null or
                    // empty list no field is named here and the column list is left to the
                    // builder. Names are matched by the list's Contains as given. Example:
                    // excluding only "name" adds the other 18 of the 19 columns below.
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                    sb.AddSelectField("application_id"); 
                    }

                    // Key columns can be excluded like any other; the key still filters rows
                    // through the WHERE clause, but the returned objects then lack those values.
                    if (!excludedFieldnames.Contains("limit_id"))
                    {
                    sb.AddSelectField("limit_id"); 
                    }

                    if (!excludedFieldnames.Contains("usehihi"))
                    {
                    sb.AddSelectField("usehihi"); 
                    }

                    if (!excludedFieldnames.Contains("hihivalue"))
                    {
                    sb.AddSelectField("hihivalue"); 
                    }

                    if (!excludedFieldnames.Contains("hihialarmapp"))
                    {
                    sb.AddSelectField("hihialarmapp"); 
                    }

                    if (!excludedFieldnames.Contains("hihialarmref"))
                    {
                    sb.AddSelectField("hihialarmref"); 
                    }

                    if (!excludedFieldnames.Contains("usehi"))
                    {
                    sb.AddSelectField("usehi"); 
                    }

                    if (!excludedFieldnames.Contains("hivalue"))
                    {
                    sb.AddSelectField("hivalue"); 
                    }

                    if (!excludedFieldnames.Contains("hialarmapp"))
                    {
                    sb.AddSelectField("hialarmapp"); 
                    }

                    if (!excludedFieldnames.Contains("hialarmref"))
                    {
                    sb.AddSelectField("hialarmref"); 
                    }

                    if (!excludedFieldnames.Contains("uselo"))
                    {
                    sb.AddSelectField("uselo"); 
                    }

                    if (!excludedFieldnames.Contains("lovalue"))
                    {
                    sb.AddSelectField("lovalue"); 
                    }

                    if (!excludedFieldnames.Contains("loalarmapp"))
                    {
                    sb.AddSelectField("loalarmapp"); 
                    }

                    if (!excludedFieldnames.Contains("loalarmref"))
                    {
                    sb.AddSelectField("loalarmref"); 
                    }

                    if (!excludedFieldnames.Contains("uselolo"))
                    {
                    sb.AddSelectField("uselolo"); 
                    }

                    if (!excludedFieldnames.Contains("lolovalue"))
                    {
                    sb.AddSelectField("lolovalue"); 
                    }

                    if (!excludedFieldnames.Contains("loloalarmapp"))
                    {
                    sb.AddSelectField("loloalarmapp"); 
                    }

                    if (!excludedFieldnames.Contains("loloalarmref"))
                    {
                    sb.AddSelectField("loloalarmref"); 
                    }

                    // These names must stay in step with ConvertRecordToObject, which reads every
                    // non-excluded field from the row.
                    if (!excludedFieldnames.Contains("name"))
                    {
                    sb.AddSelectField("name"); 
                    }

                }

                        // Rendered for logging and error messages; the builder object itself, not
                        // this string, is handed to the connection.
                        sql = sb.ToString();
             // Debug output and Call database
             logger.Debug(input => string.Format(logInfoSql, sql));

               DataTable table = null; 
               // Once QueryActiveList or ReadActiveObject has run on this accessor, every later
               // query on it, including plain QueryList calls, takes the active path.
               if(!_registerEvents)
                    table = connection.CreateStaticTable(sb);
               else
                    table = connection.CreateActiveTable(sb);

                logger.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Convert result to Dao object
                int recordIsValidCounter = 0;
                // recordIsValidCounter, declared above, counts rows whose conversion failed.
                // Example: 5 rows where row 3 throws give a list of 5 objects, one flagged
                // invalid, and the counter ends at 1.
                for (index = 0; index < table.Rows.Count; index++)
                {
                    DataRow row = table.Rows[index];
                    // Created before the try so the catch has an object to flag; on success it is
                    // replaced by the converted one.
                    DaoGcLimit element = new DaoGcLimit();
                
                     try
                     {
                      // ConvertRecordToObject wraps its own failures in DaoGcCommonException,
                      // which the catch below absorbs for this row only.
                      element = ConvertRecordToObject(row, excludedFieldnames);
                      returnList.Add(element);
                     }
                      catch (Exception ex)
                      {
                       // The flagged entry is the empty object built above, so it carries no field
                       // values, only the flag and a message naming the exception, the row index
                       // and the SQL.
                       element.RecordIsValid = false;
                       element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, index.ToString(),sql);
                       returnList.Add(element);
                       recordIsValidCounter++;
                       // Only logging no throwing
                       logger.Warn(msg => element.RecordIsInvalidInfo);
                      }
                    }
               
                // One summary error per query, written after all rows, in addition to the per-row
                // warnings.
                if (recordIsValidCounter > 0)
                {
                    logger.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()),sql));
                }
                // if event registering is required
                if(_registerEvents)
                {
                    // Handlers are attached only after the rows are converted, so building the
                    // list raises no DaoUpdateEvent; the table is kept in _table so Dispose can
                    // detach and dispose it.
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Any failure outside per-row conversion, including one from the connection, ends
                // the query with no list returned; index shows the row reached when it happened.
                var error = string.Format(errCommonErrorLoop2, ex.Message, index.ToString(),sql);
                logger.Error(msgRetrieveError => error);
                // Logged to both the trace logger and the shared logger before rethrowing, so the
                // same failure appears twice.
                log.LogEvent(LoggingSeverity.Error, error);

                // The caught exception is kept as the inner exception.
                throw new DaoGcCommonException(error, ex);

            }
            logger.Debug(msg => logInfoEnd2);
            return returnList;
        }
        #endregion
        #endregion
        #region ReadObject operations

        /// <summary>
        /// This Method will execute the 'Read' Operation using SELECT
        /// </summary>
        /// <returns> the single DaoGcLimit matching the primary key</returns>
        /// <arguments>
        ///		 DaoGcLimitPrimaryKey identifier primary key which will be object of DaoGcLimitPrimaryKey Class
        ///      IList<String> excludedFieldNames this parameter gets u a list of string which contains the name of fields which need to be excluded from the retrieval
        /// </arguments>    
        public DaoGcLimit ReadObject(DaoGcLimitPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same SELECT as QueryList, but the key must match exactly one row; zero or several
            // matches are an error, and the single row is converted without the per-row tolerance
            // QueryList has.
            CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug(logmessage => logInfoBeg2);
           
            var sql = string.Empty;
            // Null only until a row is converted; the method either returns a converted object or
            // throws.
            DaoGcLimit returnDao = null;
            try
            {
            // Assemble Select instruction
			SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
            sb.AddKeyBase(identifier); //add selection to WHERE clause
			    //Generate Query based on Excluded fields
                if (excludedFieldnames!=null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                    sb.AddSelectField("application_id"); 
                    }

                    if (!excludedFieldnames.Contains("limit_id"))
                    {
                    sb.AddSelectField("limit_id"); 
                    }

                    if (!excludedFieldnames.Contains("usehihi"))
                    {
                    sb.AddSelectField("usehihi"); 
                    }

                    if (!excludedFieldnames.Contains("hihivalue"))
                    {
                    sb.AddSelectField("hihivalue"); 
                    }

                    if (!excludedFieldnames.Contains("hihialarmapp"))
                    {
                    sb.AddSelectField("hihialarmapp"); 
                    }

                    if (!excludedFieldnames.Contains("hihialarmref"))
                    {
                    sb.AddSelectField("hihialarmref"); 
                    }

                    if (!excludedFieldnames.Contains("usehi"))
                    {
                    sb.AddSelectField("usehi"); 
                    }

                    if (!excludedFieldnames.Contains("hivalue"))
                    {
                    sb.AddSelectField("hivalue"); 
                    }

                    if (!excludedFieldnames.Contains("hialarmapp"))
                    {
                    sb.AddSelectField("hialarmapp"); 
                    }

                    if (!excludedFieldnames.Contains("hialarmref"))
                    {
                    sb.AddSelectField("hialarmref"); 
                    }

                    if (!excludedFieldnames.Contains("uselo"))
                    {
                    sb.AddSelectField("uselo"); 
                    }

                    if (!excludedFieldnames.Contains("lovalue"))
                    {
                    sb.AddSelectField("lovalue"); 
                    }

                    if (!excludedFieldnames.Contains("loalarmapp"))
                    {
                    sb.AddSelectField("loalarmapp"); 
                    }

                    if (!excludedFieldnames.Contains("loalarmref"))
                    {
                    sb.AddSelectField("loalarmref"); 
                    }

                    if (!excludedFieldnames.Contains("uselolo"))
                    {
                    sb.AddSelectField("uselolo"); 
                    }

                    if (!excludedFieldnames.Contains("lolovalue"))
                    {
                    sb.AddSelectField("lolovalue"); 
                    }

                    if (!excludedFieldnames.Contains("loloalarmapp"))
                    {
                    sb.AddSelectField("loloalarmapp"); 
                    }

                    if (!excludedFieldnames.Contains("loloalarmref"))
                    {
                    sb.AddSelectField("loloalarmref"); 
                    }

                    if (!excludedFieldnames.Contains("name"))
                    {
                    sb.AddSelectField("name"); 
                    }

                }

                        // Rendered for logging and error messages only.
                        sql = sb.ToString();
             // Call database
             

             DataTable table = null; 
             // Same static or active choice as in QueryList.
             if(!_registerEvents)
                  table = connection.CreateStaticTable(sb);
             else
                  table = connection.CreateActiveTable(sb);

             // The row count is logged before the uniqueness check, so a failing read still shows
             // how many rows matched.
             logger.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

             // Example: a key matching 2 rows formats errNoUnicRecord2 with "2" and throws.
             if (table.Rows.Count == 1)
             {

                            var row = table.Rows[0];
                           
                            // A conversion failure here is not absorbed per row; it reaches the
                            // outer catch and fails the read.
                            DaoGcLimit element = ConvertRecordToObject(row, excludedFieldnames);   
                            returnDao = element;

                            // Events are attached only when exactly one row was found, so a failed
                            // active read leaves _table unchanged while _registerEvents stays
                            // true.
                            if(_registerEvents)
                {
 		                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                            table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                            _table = table;
                }
             }
             else
             {
                    // Thrown inside the try, so the outer catch logs it again and wraps it once
                    // more, leaving the no-unique-record message as the inner exception.
                    var error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());

                    logger.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
             }


             }
            catch (Exception ex)
            {
                // Unlike QueryList, the message carries no row index, only the exception text and
                // the SQL.
                var error = string.Format(errCommonError2, ex.Message,sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                
                throw new DaoGcCommonException(error, ex);

            }

            logger.Debug(msg => logInfoEnd2);
                    
	    return returnDao;

        }
        #endregion 
        #region BLPC ConvertRecordToObject




        /// <summary>
        /// Copies each non-excluded column of the row into a new DaoGcLimit, choosing the typed
        /// reader per column: Int32 for the ids and the alarm app and ref columns, Boolean for the
        /// use flags, Double for the limit values and a string for the name. Excluded properties
        /// keep the values of a freshly constructed DAO. Also called from the row-changed handler,
        /// so it must work on rows of the active table.
        /// </summary>
        private DaoGcLimit ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug(logmessage => logInfoBeg2);
            // Lets callers pass null, as ReadActiveObject can when given a null list that is
            // stored into _excludedFieldnames.
            if (excludedFieldnames == null) excludedFieldnames = emptyList;
            DaoGcLimit element = null;

            try
            {
							 element = new DaoGcLimit();
if (!excludedFieldnames.Contains("application_id"))
                 {
                            // Only the two key columns pass an explicit third argument of 0 to the
                            // reader; the other Int32 columns use the two-argument overload.
                            element.Application_id = GetInt32FromDbField("application_id", row, 0); 
                  } 

if (!excludedFieldnames.Contains("limit_id"))
                 {
                            element.Limit_id = GetInt32FromDbField("limit_id", row, 0); 
                  } 

if (!excludedFieldnames.Contains("usehihi"))
                 {
                            element.Usehihi = GetBooleanFromDbField("usehihi", row); 
                  } 

if (!excludedFieldnames.Contains("hihivalue"))
                 {
                            element.Hihivalue = GetDoubleFromDbField("hihivalue", row); 
                  } 

if (!excludedFieldnames.Contains("hihialarmapp"))
                 {
                            element.Hihialarmapp = GetInt32FromDbField("hihialarmapp", row); 
                  } 

if (!excludedFieldnames.Contains("hihialarmref"))
                 {
                            element.Hihialarmref = GetInt32FromDbField("hihialarmref", row); 
                  } 

if (!excludedFieldnames.Contains("usehi"))
                 {
                            element.Usehi = GetBooleanFromDbField("usehi", row); 
                  } 

if (!excludedFieldnames.Contains("hivalue"))
                 {
                            element.Hivalue = GetDoubleFromDbField("hivalue", row); 
                  } 

if (!excludedFieldnames.Contains("hialarmapp"))
                 {
                            element.Hialarmapp = GetInt32FromDbField("hialarmapp", row); 
                  } 

if (!excludedFieldnames.Contains("hialarmref"))
                 {
                            element.Hialarmref = GetInt32FromDbField("hialarmref", row); 
                  } 

if (!excludedFieldnames.Contains("uselo"))
                 {
                            element.Uselo = GetBooleanFromDbField("uselo", row); 
                  } 

if (!excludedFieldnames.Contains("lovalue"))
                 {
                            element.Lovalue = GetDoubleFromDbField("lovalue", row); 
                  } 

if (!excludedFieldnames.Contains("loalarmapp"))
                 {
                            element.Loalarmapp = GetInt32FromDbField("loalarmapp", row); 
                  } 

if (!excludedFieldnames.Contains("loalarmref"))
                 {
                            element.Loalarmref = GetInt32FromDbField("loalarmref", row); 
                  } 

if (!excludedFieldnames.Contains("uselolo"))
                 {
                            element.Uselolo = GetBooleanFromDbField("uselolo", row); 
                  } 

if (!excludedFieldnames.Contains("lolovalue"))
                 {
                            element.Lolovalue = GetDoubleFromDbField("lolovalue", row); 
                  } 

if (!excludedFieldnames.Contains("loloalarmapp"))
                 {
                            element.Loloalarmapp = GetInt32FromDbField("loloalarmapp", row); 
                  } 

if (!excludedFieldnames.Contains("loloalarmref"))
                 {
                            element.Loloalarmref = GetInt32FromDbField("loloalarmref", row); 
                  } 

if (!excludedFieldnames.Contains("name"))
                 {
                            // The string reader receives null as its third argument.
                            element.Name = GetStringFromDbField("name", row, null); 
                  } 

            }
            catch (Exception ex)
            {
                // No SQL exists at this level, so "n.a." fills the SQL slot of the message; the
                // calling read catches this and adds its own context.
                var error = string.Format(errCommonError2, ex.Message, "n.a.");
                logger.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, ex);

            }

            logger.Debug(msg => logInfoEnd2);
            return element;
        }



        #endregion


        #region Write operations

        #region Update operations

        /// <summary>
        /// This Method will execute the 'Update' Operation using UPDATE
        /// </summary>
        /// <returns> true when the statement was executed</returns>
        public bool UpdateObject(DaoGcLimit obj)
        {
            // Builds an UPDATE on the limit table from the fields the DAO reports as used and runs
            // it. Returns true whenever execution does not throw; the affected row count is not
            // examined, so an update matching no row still returns true.
            CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug(logmessage => logInfoBeg2);

            // Runs outside the try, so a failure here is not wrapped in DaoGcCommonException.
            logger.Debug(input => obj.ToString());
	        var dbResult = false;

            var sql = string.Empty;
            try
            {
            // Assemble Update instruction
            // build dynamic update statement
            SqlUpdateBuilder ub = new SqlUpdateBuilder(dbTable);
                
                     // The two key columns are added with a third argument of true, unlike every
                     // value column; how that argument shapes the statement is decided by
                     // SqlUpdateBuilder.
                     if (obj.IsFieldUsed("application_id"))
                     {
                            ub.AddValueField("application_id", obj.Application_id, true); 
                     }

                     if (obj.IsFieldUsed("limit_id"))
                     {
                            ub.AddValueField("limit_id", obj.Limit_id, true); 
                     }

                     // Fields that IsFieldUsed does not report are left out of the statement
                     // entirely.
                     if (obj.IsFieldUsed("usehihi"))
                     {
                            ub.AddValueField("usehihi", obj.Usehihi); 
                     }

                     if (obj.IsFieldUsed("hihivalue"))
                     {
                            ub.AddValueField("hihivalue", obj.Hihivalue); 
                     }

                     if (obj.IsFieldUsed("hihialarmapp"))
                     {
                            ub.AddValueField("hihialarmapp", obj.Hihialarmapp); 
                     }

                     if (obj.IsFieldUsed("hihialarmref"))
                     {
                            ub.AddValueField("hihialarmref", obj.Hihialarmref); 
                     }

                     if (obj.IsFieldUsed("usehi"))
                     {
                            ub.AddValueField("usehi", obj.Usehi); 
                     }

                     if (obj.IsFieldUsed("hivalue"))
                     {
                            ub.AddValueField("hivalue", obj.Hivalue); 
                     }

                     if (obj.IsFieldUsed("hialarmapp"))
                     {
                            ub.AddValueField("hialarmapp", obj.Hialarmapp); 
                     }

                     if (obj.IsFieldUsed("hialarmref"))
                     {
                            ub.AddValueField("hialarmref", obj.Hialarmref); 
                     }

                     if (obj.IsFieldUsed("uselo"))
                     {
                            ub.AddValueField("uselo", obj.Uselo); 
                     }

                     if (obj.IsFieldUsed("lovalue"))
                     {
                            ub.AddValueField("lovalue", obj.Lovalue); 
                     }

                     if (obj.IsFieldUsed("loalarmapp"))
                     {
                            ub.AddValueField("loalarmapp", obj.Loalarmapp); 
                     }

                     if (obj.IsFieldUsed("loalarmref"))
                     {
                            ub.AddValueField("loalarmref", obj.Loalarmref); 
                     }

                     if (obj.IsFieldUsed("uselolo"))
                     {
                            ub.AddValueField("uselolo", obj.Uselolo); 
                     }

                     if (obj.IsFieldUsed("lolovalue"))
                     {
                            ub.AddValueField("lolovalue", obj.Lolovalue); 
                     }

                     if (obj.IsFieldUsed("loloalarmapp"))
                     {
                            ub.AddValueField("loloalarmapp", obj.Loloalarmapp); 
                     }

                     if (obj.IsFieldUsed("loloalarmref"))
                     {
                            ub.AddValueField("loloalarmref", obj.Loloalarmref); 
                     }

                     if (obj.IsFieldUsed("name"))
                     {
                            ub.AddValueField("name", obj.Name); 
                     }

                    sql = ub.ToString();
             // Debug output and Call database
             logger.Debug(input => string.Format(logInfoSql, sql));

             // The builder, not the logged string, is executed.
             connection.ExecuteNonQuery(ub); 
             dbResult = true;
                
            }
            catch (Exception ex)
            {
                dbResult = false;
                var error = string.Format(errCommonError2, ex.Message,sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);

                throw new DaoGcCommonException(error, ex);

            }

            logger.Debug(msg => logInfoEnd2);
            return dbResult;


        }
        #endregion 
        #region Insert operations

        /// <summary>
        /// This Method will execute the 'Insert' Operation using INSERT
        /// </summary>
        /// <returns> true when the statement was executed</returns>
        public bool InsertObject(DaoGcLimit obj)
        {
            // Builds an INSERT from the used fields and runs it; true means only that execution
            // did not throw. Unlike UpdateObject, the key columns are added like any other field,
            // so a DAO whose key fields are not marked used produces an INSERT without them.
            CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug(logmessage => logInfoBeg2);


          logger.Debug(input => obj.ToString());

	      var dbResult = false;

                     

            
            var sql = string.Empty;
            try
            {
            // Assemble insert instruction
			SqlInsertBuilder ib = new SqlInsertBuilder(dbTable);
                
                     if (obj.IsFieldUsed("application_id"))
                     {
                            ib.AddValueField("application_id", obj.Application_id); 
                     }

                     if (obj.IsFieldUsed("limit_id"))
                     {
                            ib.AddValueField("limit_id", obj.Limit_id); 
                     }

                     if (obj.IsFieldUsed("usehihi"))
                     {
                            ib.AddValueField("usehihi", obj.Usehihi); 
                     }

                     if (obj.IsFieldUsed("hihivalue"))
                     {
                            ib.AddValueField("hihivalue", obj.Hihivalue); 
                     }

                     if (obj.IsFieldUsed("hihialarmapp"))
                     {
                            ib.AddValueField("hihialarmapp", obj.Hihialarmapp); 
                     }

                     if (obj.IsFieldUsed("hihialarmref"))
                     {
                            ib.AddValueField("hihialarmref", obj.Hihialarmref); 
                     }

                     if (obj.IsFieldUsed("usehi"))
                     {
                            ib.AddValueField("usehi", obj.Usehi); 
                     }

                     if (obj.IsFieldUsed("hivalue"))
                     {
                            ib.AddValueField("hivalue", obj.Hivalue); 
                     }

                     if (obj.IsFieldUsed("hialarmapp"))
                     {
                            ib.AddValueField("hialarmapp", obj.Hialarmapp); 
                     }

                     if (obj.IsFieldUsed("hialarmref"))
                     {
                            ib.AddValueField("hialarmref", obj.Hialarmref); 
                     }

                     if (obj.IsFieldUsed("uselo"))
                     {
                            ib.AddValueField("uselo", obj.Uselo); 
                     }

                     if (obj.IsFieldUsed("lovalue"))
                     {
                            ib.AddValueField("lovalue", obj.Lovalue); 
                     }

                     if (obj.IsFieldUsed("loalarmapp"))
                     {
                            ib.AddValueField("loalarmapp", obj.Loalarmapp); 
                     }

                     if (obj.IsFieldUsed("loalarmref"))
                     {
                            ib.AddValueField("loalarmref", obj.Loalarmref); 
                     }

                     if (obj.IsFieldUsed("uselolo"))
                     {
                            ib.AddValueField("uselolo", obj.Uselolo); 
                     }

                     if (obj.IsFieldUsed("lolovalue"))
                     {
                            ib.AddValueField("lolovalue", obj.Lolovalue); 
                     }

                     if (obj.IsFieldUsed("loloalarmapp"))
                     {
                            ib.AddValueField("loloalarmapp", obj.Loloalarmapp); 
                     }

                     if (obj.IsFieldUsed("loloalarmref"))
                     {
                            ib.AddValueField("loloalarmref", obj.Loloalarmref); 
                     }

                     if (obj.IsFieldUsed("name"))
                     {
                            ib.AddValueField("name", obj.Name); 
                     }

                    // Rendered for the debug log and for error messages.
                    sql = ib.ToString();
             // Debug output and Call database
             logger.Debug(input => string.Format(logInfoSql, sql));
             
             // Execution is the last step that can fail; dbResult becomes true only after it
             // returns.
             connection.ExecuteNonQuery(ib); 
             dbResult = true;
                

             }
            catch (Exception ex)
            {
                dbResult = false;
                var error = string.Format(errCommonError2, ex.Message,sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);

            }

           
            logger.Debug(msg => logInfoEnd2);
	      return dbResult;

        }
        #endregion 
        #region Delete operations

        /// <summary>
        /// This Method will execute the 'Delete' Operation using DELETE
        /// </summary>
        /// <returns> true when the statement was executed</returns>
        public bool DeleteObject(DaoGcLimit obj)
        {
            // Deletes by application_id and limit_id only; every other property of obj, and
            // whether it is marked used, is ignored. Returns true when execution does not throw,
            // even if no row matched.
            CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug(logmessage => logInfoBeg2);

            logger.Debug(input => obj.ToString());

            var dbResult = false;

            // Empty text in an error message means the failure occurred before the statement was
            // rendered.
            var sql = "";
            try
            {
                // Assemble Delete instruction

			SqlDeleteBuilder db = new SqlDeleteBuilder(dbTable);

                        // Both key arguments are always added, whatever IsFieldUsed reports for
                        // them.
                        db.AddValueArgument("application_id", obj.Application_id);
                        db.AddValueArgument("limit_id", obj.Limit_id);
                    sql = db.ToString();
                // Debug output and Call database
                logger.Debug(input => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(db);
                dbResult = true;

            }
            catch (Exception ex)
            {
                dbResult = false;
                var error = string.Format(errCommonError2, ex.Message, sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);

            }


            logger.Debug(msg => logInfoEnd2);
            return dbResult;
        }
        #endregion



        #region Create operations

        /// <summary>
        /// Creates a new, empty DaoGcLimit
        /// </summary>
        /// <returns> a new DaoGcLimit</returns>
        public DaoGcLimit CreateObject()
        {
            // Builds the object in memory only; nothing is read from or written to the database
            // until it is passed to InsertObject.
            return new DaoGcLimit();
        }

        #endregion


        #endregion


        #region private members

    /// <summary>
    /// Table name handed to every builder in this accessor.
    /// </summary>
    private const string dbTable = "limit";
    /// <summary>
    /// Active table kept after an active query so Dispose can detach the handlers and dispose it;
    /// null otherwise.
    /// </summary>
    DataTable _table;
    #endregion
        #endregion
        


        #region ITableAccessorEx<DaoGcLimit,DaoGcLimitPrimaryKey> Members
        /// <summary>
        /// Set by QueryActiveList or ReadActiveObject and read by QueryList and ReadObject to
        /// choose an active table; nothing in this class sets it back to false.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Raised from the table event handlers with Insert, Update or Delete notification types;
        /// subscribers hear only about changes to the table of the active query.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcLimit>> DaoUpdateEvent;

        /// <summary>
        /// Marks the accessor active before delegating, so QueryList builds an active table and
        /// hooks its events. A second active call on the same accessor throws, even after Dispose,
        /// since the flag stays set.
        /// </summary>
        public IList<DaoGcLimit> QueryActiveList(DaoGcLimitPrimaryKey identifier,IList<string> excludedFieldnames)
        {
            if(_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;
            // Stored so rows raised later by table events are converted with the same exclusions
            // as the initial result.
            _excludedFieldnames = excludedFieldnames;
            return this.QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Convenience overload that excludes nothing.
        /// </summary>
        public IList<DaoGcLimit> QueryActiveList(DaoGcLimitPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Same one-shot activation as QueryActiveList, applied to a single-row read; both share
        /// one flag, so an accessor may make only one active call of either kind.
        /// </summary>
        public DaoGcLimit ReadActiveObject(DaoGcLimitPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if(_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return this.ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Convenience overload that excludes nothing.
        /// </summary>
        public DaoGcLimit ReadActiveObject(DaoGcLimitPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Passes the shared empty list, so every field is converted; still takes the active path
        /// if this accessor has been activated.
        /// </summary>
        public IList<DaoGcLimit> QueryList(DaoGcLimitPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Passes the shared empty list, so every field is read.
        /// </summary>
        public DaoGcLimit ReadObject(DaoGcLimitPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);   
        }
        #endregion

        #region IDisposable-Implementation
        /// <summary>
        /// Detaches both handlers and disposes the table if an active query stored one; removal
        /// works with freshly created delegates because delegates to the same method on the same
        /// target compare equal. Setting _table to null makes a second Dispose do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }

        #endregion

        #region TableEvents

        #region Table Events
        /// <summary>
        /// Table changed (inserted or modified)
        /// </summary>
        /// <param name="sender">Table sender</param>
        /// <param name="e">a <see cref="DataRowChangeEventArgs"/> represents a Changed rows of table.</param>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Turns a changed or added row into a DaoGcLimit and raises DaoUpdateEvent with Update
            // for Modified and Insert for Added; any other row state, such as Unchanged, raises
            // nothing.
            DataRow row = e.Row;
            // change event?
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Uses the exclusions saved by the active call, so notifications carry the same
                // fields as the initial result; a conversion failure here propagates out of the
                // handler to whatever changed the table.
                DaoGcLimit element = ConvertRecordToObject(row, _excludedFieldnames);
                // With no subscribers the converted object is simply discarded.
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcLimit>(element, ActiveDataNotificationType.Update));


            }
            // insert event?
            else if (row != null && row.RowState == DataRowState.Added)
            {

                DaoGcLimit element = ConvertRecordToObject(row, _excludedFieldnames);

                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcLimit>(element, ActiveDataNotificationType.Insert));
            }
        }


        /// <summary>
        /// Table deleted
        /// </summary>
        /// <param name="sender">Table sender</param>
        /// <param name="e">a <see cref="DataRowChangeEventArgs"/> represents a Deleted rows of table.</param>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // Only rows in the Deleted state notify, and the notification carries just the key of
            // the removed row.
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {   
                // A deleted row's current values cannot be read in ADO.NET, so the object is
                // rebuilt by mapOriginalPrimaryKeyToDao instead of ConvertRecordToObject.
                if (this.DaoUpdateEvent != null)
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcLimit>(mapOriginalPrimaryKeyToDao(row), ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Returns a DAO holding only application_id and limit_id, read through the helper for the
        /// row's original field values; all other properties keep their constructor defaults, so
        /// Delete subscribers must identify the row by key alone.
        /// </summary>
        private static DaoGcLimit mapOriginalPrimaryKeyToDao(DataRow row)
        {

            return new DaoGcLimit
            {
               Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row), 
               Limit_id = DataConversionHelper.GetInt32FromOriginalDbField("limit_id", row), 
            };
        }


        #endregion
        #endregion
    }
}
