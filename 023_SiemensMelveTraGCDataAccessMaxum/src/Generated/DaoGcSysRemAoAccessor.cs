/*
 * Maps rows of the sys_rem_ao table to DaoGcSysRemAo objects and back. It builds select, update,
 * insert and delete statements with the Sql*Builder classes and runs them on the inherited
 * connection. QueryList and ReadObject turn each DataRow into an object through
 * ConvertRecordToObject, skipping any column named in an optional exclusion list. ReadActiveObject
 * and QueryActiveList first set a flag so the read asks the connection for an active table, hooks
 * its row events and keeps the table and connection; later row changes are converted and raised
 * through DaoUpdateEvent until Dispose unhooks them and returns the table. Every failure is
 * traced, logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data; // DataRow, ...
using System.Data.Common; // DbException

using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Implements the plain, extended and active accessor interfaces for this one table; an
    /// instance can hold at most one active query, tracked by _registerEvents, _table and _con
    /// together.
    /// </summary>
    internal class DaoGcSysRemAoAccessor: DBAccessBase, ITableAccessorEx <DaoGcSysRemAo,DaoGcSysRemAoPrimaryKey>, IActiveTableAccessor <DaoGcSysRemAo,DaoGcSysRemAoPrimaryKey>, ITableAccessor <DaoGcSysRemAo,DaoGcSysRemAoPrimaryKey>, IDisposable
    {
        #region private fields
        private Logging log = Logging.GetInstance();
        private const string dbTable = "sys_rem_ao";
        /// <summary>
        /// Active table from the last read made while _registerEvents was true; it stays null until
        /// such a read succeeds, and Dispose uses it to tell whether anything has to be released.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Connection that produced _table, kept so Dispose can remove the table from that same
        /// connection rather than from whatever connection the base class holds then.
        /// </summary>
        private RtrdbConnection _con;
        /// <summary>
        /// Set by the active read methods and never cleared, so once true every later QueryList or
        /// ReadObject on this instance also builds an active table and hooks its events.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Columns to skip when row events are converted; the active read methods store the list
        /// they were given, so change notifications map the same columns as the first read did.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// One static empty list shared by all instances and used wherever no exclusions are given;
        /// none of these methods add to it, so it stays empty.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        #endregion private fields

        #region ITableAccessor member
        public DaoGcSysRemAoAccessor ()
        {}
        /// <summary>
        /// Returns every row matching the key as a list. A row that fails to convert does not abort
        /// the call but is added as a flagged default object, while a failure in building or
        /// running the query or in hooking events is logged and rethrown.
        /// </summary>
        public IList<DaoGcSysRemAo> QueryList (DaoGcSysRemAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            this.CS3Trace().Debug((msg)=> logInfoBeg2);

            IList<DaoGcSysRemAo> retList = new List<DaoGcSysRemAo>();
            // idx and sql are declared outside the try so the outer catch can report which row and
            // which statement were being handled when it failed.
            int idx = 0;
            string sql = string.Empty;
            try
            {
					        
					        
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);// dbTable by class
                select.AddKeyBase(identifier);

                // Columns are named explicitly only when there is at least one exclusion; with a
                // null or empty list no select field is added to the builder. Example: excluding
                // only "status" names the other 14 columns.
                if (excludedFieldnames!=null && excludedFieldnames.Count>0)
                {
					          
							             //identifier
							            if (!excludedFieldnames.Contains("hrdwr_id")){select.AddSelectField("hrdwr_id");}
							           if (!excludedFieldnames.Contains("adhref")){select.AddSelectField("adhref");}
							           if (!excludedFieldnames.Contains("status")){select.AddSelectField("status");}
							           if (!excludedFieldnames.Contains("exclusive")){select.AddSelectField("exclusive");}
							           if (!excludedFieldnames.Contains("type")){select.AddSelectField("type");}
							           if (!excludedFieldnames.Contains("chanformat")){select.AddSelectField("chanformat");}
							           if (!excludedFieldnames.Contains("fracfs_value")){select.AddSelectField("fracfs_value");}
							           if (!excludedFieldnames.Contains("rawvalue")){select.AddSelectField("rawvalue");}
							           if (!excludedFieldnames.Contains("rampable")){select.AddSelectField("rampable");}
							           if (!excludedFieldnames.Contains("datatype")){select.AddSelectField("datatype");}
							           if (!excludedFieldnames.Contains("use_failsafe")){select.AddSelectField("use_failsafe");}
							           if (!excludedFieldnames.Contains("failsafe_value")){select.AddSelectField("failsafe_value");}
							           if (!excludedFieldnames.Contains("rem_hrdwr_id")){select.AddSelectField("rem_hrdwr_id");}
							           if (!excludedFieldnames.Contains("rem_name")){select.AddSelectField("rem_name");}
							           if (!excludedFieldnames.Contains("linkref")){select.AddSelectField("linkref");}
					           
                }
                sql =
                   select.ToString();

				        
                this.CS3Trace().Debug((msg)=>string.Format(logInfoSql, sql));

                DataTable table = null;
                // The flag chooses between a static result and an active table that the connection
                // keeps and reports later changes for.
                if (!_registerEvents)
                {
                   table = connection.CreateStaticTable(select);
                }
                else
                {
                   table = connection.CreateActiveTable(select);
                }

                // The row count is traced before any conversion, so the trace shows how many rows
                // arrived even if some of them later fail.
                this.CS3Trace().Info((msg)=>string.Format(logInfoCnt, table.Rows.Count.ToString()));
                int recordIsValidCounter = 0;
                for(idx=0; idx<table.Rows.Count; idx++)
                {
                    // Get Row record
                    DataRow @row = table.Rows[idx];

                    // Created before the conversion so the catch below still has an object to flag
                    // when ConvertRecordToObject throws and the assignment never happens.
                    DaoGcSysRemAo element = new DaoGcSysRemAo(); //dummy
                    try
                    {

                       // datarow->element
                       element = ConvertRecordToObject(row, excludedFieldnames);

                       // store element
                       retList.Add(element);

                    }
                    catch(Exception ce)
                    { 
		                      // The failing row is still added, so the list keeps one entry per
		                      // row; e.g. five rows with the third failing give five entries,
		                      // index 2 flagged invalid, and the counter at 1.
		                      element.RecordIsValid = false;
		                      element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ce.Message, idx.ToString(),sql);

                       // store element
                       retList.Add(element);     recordIsValidCounter++;
                       this.CS3Trace().Warn((err)=> element.RecordIsInvalidInfo);
                    }
                }// for
                // The counter holds the number of rows that failed to convert; one error covering
                // all of them is traced after the loop instead of one per row.
                if (recordIsValidCounter>0)
                {
                   this.CS3Trace().Error((msg)=> string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()),sql));
                }// if

                // Events are hooked only after every row has been read, so building the list
                // raises no notifications; the table and connection are then kept for Dispose.
                if (_registerEvents)
                {
                   table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                   table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                   _table = table;
                   _con = connection;
                }

            }
            catch(Exception e)
            {
                // Covers the builder, the query and the event hooking; idx holds the last row
                // index reached, and the original exception is passed on as the inner exception.
                string error = string.Format(errCommonErrorLoop2, e.Message, idx.ToString(),sql);
                this.CS3Trace().Error((err)=> error);

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            this.CS3Trace().Debug((msg)=> logInfoEnd2);

            return retList;

        }
        /// <summary>
        /// execute select-sql with specified key
        /// map selected record into object of DaoGcSysRemAo
        /// </summary>
        /// <return>valid (primary-) DaoGcSysRemAo object
        ///          if no, or more than 1 record is produced -> throw DaoCommonException
        /// </return>
        public DaoGcSysRemAo ReadObject (DaoGcSysRemAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            this.CS3Trace().Debug((msg)=> logInfoBeg2);

            string sql = string.Empty;
            DaoGcSysRemAo retVal = null;
            try
            {
				        
				        
                SqlSelectBuilder select = new SqlSelectBuilder(dbTable);// dbTable by class
                // The key is added first; the column choice then follows the same rule as in
                // QueryList, naming columns only when something is excluded.
                select.AddKeyBase(identifier);
                if (excludedFieldnames!=null && excludedFieldnames.Count>0)
                {
					          
							        //identifier
							       if (!excludedFieldnames.Contains("hrdwr_id")){select.AddSelectField("hrdwr_id");}
							           if (!excludedFieldnames.Contains("adhref")){select.AddSelectField("adhref");}
							           if (!excludedFieldnames.Contains("status")){select.AddSelectField("status");}
							           if (!excludedFieldnames.Contains("exclusive")){select.AddSelectField("exclusive");}
							           if (!excludedFieldnames.Contains("type")){select.AddSelectField("type");}
							           if (!excludedFieldnames.Contains("chanformat")){select.AddSelectField("chanformat");}
							           if (!excludedFieldnames.Contains("fracfs_value")){select.AddSelectField("fracfs_value");}
							           if (!excludedFieldnames.Contains("rawvalue")){select.AddSelectField("rawvalue");}
							           if (!excludedFieldnames.Contains("rampable")){select.AddSelectField("rampable");}
							           if (!excludedFieldnames.Contains("datatype")){select.AddSelectField("datatype");}
							           if (!excludedFieldnames.Contains("use_failsafe")){select.AddSelectField("use_failsafe");}
							           if (!excludedFieldnames.Contains("failsafe_value")){select.AddSelectField("failsafe_value");}
							           if (!excludedFieldnames.Contains("rem_hrdwr_id")){select.AddSelectField("rem_hrdwr_id");}
							           if (!excludedFieldnames.Contains("rem_name")){select.AddSelectField("rem_name");}
							           if (!excludedFieldnames.Contains("linkref")){select.AddSelectField("linkref");}
					           
                }
                sql = select.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                   table = connection.CreateStaticTable(select);
                }
                else
                {
                   table = connection.CreateActiveTable(select);
                }

                this.CS3Trace().Info((msg)=>string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row is required. Zero or several rows throw here, and that exception
                // is then caught by the outer catch, traced and logged again and wrapped in a
                // second DaoGcCommonException.
                if (table.Rows.Count == 1)
                {
                   DataRow @row = table.Rows[0];
                   DaoGcSysRemAo element = ConvertRecordToObject(row, excludedFieldnames); 

                   retVal = element;

                   // As in QueryList, events are hooked only after a successful read, and the kept
                   // table and connection replace any earlier ones held by this instance.
                   if (_registerEvents)
                   {
                      table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                      table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

                      _table = table;
                      _con = connection;
                   }
                }
                else
                {
                   string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                   this.CS3Trace().Error((msgRetrieveError)=>error);

                   log.LogEvent(LoggingSeverity.Error, error);
                   throw new DaoGcCommonException(error);
                }
            }
            catch(Exception e)
            {
                     string error = string.Format(errCommonError2,  e.Message, sql);
                     this.CS3Trace().Error((msgRetrieveError)=>error);

                     log.LogEvent(LoggingSeverity.Error, error);
                     throw new DaoGcCommonException(error, e);
            }

            this.CS3Trace().Debug((msg)=> logInfoEnd2);

            return retVal;

        }

        /// <summary>
        /// Convert DataRow into DaoGcSysRemAo
        /// </summary>
        /// <param name="row">DataRow record to convert</param>
        /// <returns>converted valid DaoGcSysRemAo </returns>
        private DaoGcSysRemAo ConvertRecordToObject (DataRow row, IList<string> excludedFieldnames)
        {
            this.CS3Trace().Debug((msg)=> logInfoBeg2);
            // A null exclusion list is treated as empty, so all 15 columns are read from the row;
            // a skipped column keeps whatever value a new DaoGcSysRemAo starts with.
            if (excludedFieldnames==null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcSysRemAo retVal = null;
            // An exception from any Get...FromDbField call aborts the whole object and is rethrown
            // wrapped; no statement is known here, so fixed text stands in the message where the
            // sql would go.
            try
            {
                retVal = new DaoGcSysRemAo();
				          
				          
				             //identifier
				            if (!excludedFieldnames.Contains("hrdwr_id")){
				               retVal.Hrdwr_id= GetStringFromDbField("hrdwr_id",row); }
				            if (!excludedFieldnames.Contains("adhref")){retVal.Adhref= GetInt32FromDbField("adhref",row); }
				            if (!excludedFieldnames.Contains("status")){retVal.Status= GetInt32FromDbField("status",row); }
				            if (!excludedFieldnames.Contains("exclusive")){retVal.Exclusive= GetBooleanFromDbField("exclusive",row); }
				            if (!excludedFieldnames.Contains("type")){retVal.Type= GetInt32FromDbField("type",row); }
				            if (!excludedFieldnames.Contains("chanformat")){retVal.Chanformat= GetInt32FromDbField("chanformat",row); }
				            if (!excludedFieldnames.Contains("fracfs_value")){retVal.Fracfs_value= GetDoubleFromDbField("fracfs_value",row); }
				            if (!excludedFieldnames.Contains("rawvalue")){retVal.Rawvalue= GetInt32FromDbField("rawvalue",row); }
				            if (!excludedFieldnames.Contains("rampable")){retVal.Rampable= GetBooleanFromDbField("rampable",row); }
				            if (!excludedFieldnames.Contains("datatype")){retVal.Datatype= GetInt32FromDbField("datatype",row); }
				            if (!excludedFieldnames.Contains("use_failsafe")){retVal.Use_failsafe= GetBooleanFromDbField("use_failsafe",row); }
				            if (!excludedFieldnames.Contains("failsafe_value")){retVal.Failsafe_value= GetDoubleFromDbField("failsafe_value",row); }
				            if (!excludedFieldnames.Contains("rem_hrdwr_id")){
				               retVal.Rem_hrdwr_id= GetStringFromDbField("rem_hrdwr_id",row); }
				            if (!excludedFieldnames.Contains("rem_name")){retVal.Rem_name= GetInt32FromDbField("rem_name",row); }
				            if (!excludedFieldnames.Contains("linkref")){
				               retVal.Linkref= GetStringFromDbField("linkref",row); }
				           
            }
            catch(Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                this.CS3Trace().Error((msg)=>error);

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            this.CS3Trace().Debug((msg)=> logInfoEnd2);

            return retVal;
        }

        /// <summary>
        /// execute update-sql with used fields in obj
        /// 
        /// WARNING: do NOT update primary key information!!!
        /// 
        /// </summary>
        /// <param name="obj">DaoGcSysRemAo is containing new values of database attributes and valid information about identifier (primary index, part #)
        /// </param>
        /// <return>true,   if udpate okay
        /// 		        false:   no record found, nothing changed
        /// 
        /// DaoCommonException:
        /// 		        if no record found
        /// </return>
        public bool UpdateObject(DaoGcSysRemAo obj)
        {
        this.CS3Trace().Debug((msg)=> logInfoBeg2);
		
        this.CS3Trace().Debug((input)=>obj.ToString());

        bool ret = false;
        // sql starts empty, so an error raised while the builder is being filled reports an empty
        // statement in its message.
        string sql = string.Empty;

        try
        {
            // Only fields the object reports through IsFieldUsed become part of the statement, so
            // an object where only a few fields were set updates just those columns.
            SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);// dbTable by class

		          
				             //identifier
				             if (obj.IsFieldUsed("hrdwr_id")){update.AddValueField("hrdwr_id", obj.Hrdwr_id, true);}
				             if (obj.IsFieldUsed("adhref")){update.AddValueField("adhref", obj.Adhref, false);}
				             if (obj.IsFieldUsed("status")){update.AddValueField("status", obj.Status, false);}
				             if (obj.IsFieldUsed("exclusive")){update.AddValueField("exclusive", obj.Exclusive, false);}
				             if (obj.IsFieldUsed("type")){update.AddValueField("type", obj.Type, false);}
				             if (obj.IsFieldUsed("chanformat")){update.AddValueField("chanformat", obj.Chanformat, false);}
				             if (obj.IsFieldUsed("fracfs_value")){update.AddValueField("fracfs_value", obj.Fracfs_value, false);}
				             if (obj.IsFieldUsed("rawvalue")){update.AddValueField("rawvalue", obj.Rawvalue, false);}
				             if (obj.IsFieldUsed("rampable")){update.AddValueField("rampable", obj.Rampable, false);}
				             if (obj.IsFieldUsed("datatype")){update.AddValueField("datatype", obj.Datatype, false);}
				             if (obj.IsFieldUsed("use_failsafe")){update.AddValueField("use_failsafe", obj.Use_failsafe, false);}
				             if (obj.IsFieldUsed("failsafe_value")){update.AddValueField("failsafe_value", obj.Failsafe_value, false);}
				             if (obj.IsFieldUsed("rem_hrdwr_id")){update.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id, false);}
				             if (obj.IsFieldUsed("rem_name")){update.AddValueField("rem_name", obj.Rem_name, false);}
				             if (obj.IsFieldUsed("linkref")){update.AddValueField("linkref", obj.Linkref, false);}
				          

            sql = update.ToString(); // just debugging

            this.CS3Trace().Debug((msg)=>string.Format(logInfoSql, sql));

            connection.ExecuteNonQuery(update);

            // The result is true whenever ExecuteNonQuery returns; every exception leads to a
            // throw, so this method does not return false even though ret is set to false in the
            // catch.
            ret = true;
        }
        catch(Exception e)
        {
                // did not change flag because of exception;
                ret = false;

                string error = string.Format(errCommonError2,  e.Message, sql);
                this.CS3Trace().Error((msgRetrieveError)=>error);

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);

        }

        this.CS3Trace().Debug((msg)=> logInfoEnd2);

        return ret;
        }

        /// <summary>
        /// execute insert-sql with used fields in obj
        /// </summary>
        /// <param name="obj">DaoGcSysRemAo is containing new values of database attributes  
        /// </param>
        /// <return>true,   if udpate okay 
        /// 		        false:   no record found, nothing changed
        /// 
        /// DaoCommonException:
        /// 		        if no record found
        /// </return>
        public bool InsertObject(DaoGcSysRemAo obj) 
        {
        this.CS3Trace().Debug((msg)=> logInfoBeg2);

        this.CS3Trace().Debug((input)=>obj.ToString());

        bool ret = false;
        string sql = string.Empty;

        try
        {
            // Like the update, the insert lists only fields marked as used, so fields that were
            // never set are left out of the statement entirely.
            SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);// dbTable by class
		          
		          
				             //identifier
				             if (obj.IsFieldUsed("hrdwr_id")){insert.AddValueField("hrdwr_id", obj.Hrdwr_id);}
				             if (obj.IsFieldUsed("adhref")){insert.AddValueField("adhref", obj.Adhref);}
				             if (obj.IsFieldUsed("status")){insert.AddValueField("status", obj.Status);}
				             if (obj.IsFieldUsed("exclusive")){insert.AddValueField("exclusive", obj.Exclusive);}
				             if (obj.IsFieldUsed("type")){insert.AddValueField("type", obj.Type);}
				             if (obj.IsFieldUsed("chanformat")){insert.AddValueField("chanformat", obj.Chanformat);}
				             if (obj.IsFieldUsed("fracfs_value")){insert.AddValueField("fracfs_value", obj.Fracfs_value);}
				             if (obj.IsFieldUsed("rawvalue")){insert.AddValueField("rawvalue", obj.Rawvalue);}
				             if (obj.IsFieldUsed("rampable")){insert.AddValueField("rampable", obj.Rampable);}
				             if (obj.IsFieldUsed("datatype")){insert.AddValueField("datatype", obj.Datatype);}
				             if (obj.IsFieldUsed("use_failsafe")){insert.AddValueField("use_failsafe", obj.Use_failsafe);}
				             if (obj.IsFieldUsed("failsafe_value")){insert.AddValueField("failsafe_value", obj.Failsafe_value);}
				             if (obj.IsFieldUsed("rem_hrdwr_id")){insert.AddValueField("rem_hrdwr_id", obj.Rem_hrdwr_id);}
				             if (obj.IsFieldUsed("rem_name")){insert.AddValueField("rem_name", obj.Rem_name);}
				             if (obj.IsFieldUsed("linkref")){insert.AddValueField("linkref", obj.Linkref);}
				          
			         

            sql = insert.ToString(); // just debugging

            this.CS3Trace().Debug((msg)=>string.Format(logInfoSql, sql));

            connection.ExecuteNonQuery(insert);
      
            // As in UpdateObject, success means only that no exception occurred; any failure is
            // thrown rather than reported through the return value.
            ret = true;
        }
        catch(Exception e)
        {
				            ret = false;

                string error = string.Format(errCommonError2, e.Message, sql);
                this.CS3Trace().Error((msg)=>error);

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
				           
        }

        this.CS3Trace().Debug((msg)=> logInfoEnd2);

        return ret;
        }
        /// <summary>
        /// execute delete-sql with depending of Key in obj 
        /// </summary>
        /// <param name="obj"></param>
        /// <return>
        /// true: if row was deleted
        /// false: else</return>
        public bool DeleteObject (DaoGcSysRemAo obj)
        {
            this.CS3Trace().Debug((msg)=> logInfoBeg2);

            this.CS3Trace().Debug((input)=>obj.ToString());

            bool ret = false;
            string sql = "";

            // The row is chosen by hrdwr_id alone; no other field of obj is read, so obj only
            // needs that value set.
            try
            {
				           // Defining dbTable 
				            SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable); // dbTable by class
				           
				          
						              //identifier
						             delete.AddValueArgument("hrdwr_id",obj.Hrdwr_id);
						
				          

				           sql = delete.ToString(); // just debugging
            		     	
               this.CS3Trace().Debug((msg)=>string.Format(logInfoSql, sql));
					


               connection.ExecuteNonQuery(delete);

               // The result is true once the statement ran without an exception; failures throw,
               // so false is not returned.
               ret = true;
            }
            catch(Exception e)
            {
               // did not change flag because of precondition exception;
               ret = false;

                string error = string.Format(errCommonError2, e.Message, sql);
                this.CS3Trace().Error((msg)=>error);

                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            this.CS3Trace().Debug((msg)=> logInfoEnd2);

            return ret;
        }
        /// <summary>
        /// Initialise DaoGcSysRemAo with default value
        /// </summary>
        public DaoGcSysRemAo CreateObject ()
        {
            // Returns a fresh object with its own defaults; no database access takes place.
            return new DaoGcSysRemAo();
        }

        #endregion ITableAccessor

        #region ITableAccessor Further Methods

        #region ITableAccessor Active
        /// <summary>
        /// Raised from the row event handlers of the kept active table with the converted row and
        /// whether it was updated, inserted or deleted; with no subscriber the change is not
        /// reported.
        /// </summary>
        public event System.EventHandler<GenericEventArgs<DaoGcSysRemAo>> DaoUpdateEvent;

        public DaoGcSysRemAo ReadActiveObject (DaoGcSysRemAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
           // Guards against a second active query on one accessor. The flag is set before the read
           // and stays set even if ReadObject then throws, so the instance cannot retry an active
           // read.
           if (_registerEvents)
           {
              throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
           }
           _registerEvents = true;
           // The exclusion list is stored before the read so the event handlers convert later
           // changes with the same columns; a null list is turned into the empty list inside
           // ConvertRecordToObject.
           _excludedFieldnames = excludedFieldnames;
           return ReadObject(identifier, excludedFieldnames);
        }

        public IList<DaoGcSysRemAo> QueryActiveList (DaoGcSysRemAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
           // Same one-active-query guard as ReadActiveObject; the flag and exclusion list are set
           // before QueryList runs.
           if (_registerEvents)
           {
              throw new System.Exception("Events already registered! One Accessor is only capable of one active query.");
           }
           _registerEvents = true;
           _excludedFieldnames = excludedFieldnames;
           return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Handles changes on the active table: a Modified row is reported as Updated and an Added
        /// row as Inserted, both converted with the stored exclusion list; any other row state is
        /// ignored.
        /// </summary>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
           DataRow row = e.Row;
           if (row != null && row.RowState == DataRowState.Modified)
           {
              DaoGcSysRemAo dao = ConvertRecordToObject(row, _excludedFieldnames);
              if (DaoUpdateEvent != null)
              {
                 DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemAo>(dao, ActiveDataNotificationType.Updated));
              }
           }
           else if (row != null && row.RowState == DataRowState.Added)
           {
              DaoGcSysRemAo dao = ConvertRecordToObject(row, _excludedFieldnames);
              if (DaoUpdateEvent != null)
              {
                 DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemAo>(dao, ActiveDataNotificationType.Inserted));
              }
           }
        }
        /// <summary>
        /// Current values of a row in the Deleted state can no longer be read through a DataRow, so
        /// only the key is taken from the original version of the row.
        /// </summary>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
           DataRow row = e.Row;
           if (row != null && row.RowState == DataRowState.Deleted)
           {
              DaoGcSysRemAo dao = mapOriginalPrimaryKeyToDao(row);
              if (DaoUpdateEvent != null)
              {
                 DaoUpdateEvent(this,
                                new GenericEventArgs<DaoGcSysRemAo>(dao, ActiveDataNotificationType.Deleted));
              }
           }
        }
        /// <summary>
        /// Builds an object carrying just hrdwr_id, enough for a listener to tell which record was
        /// removed; all other fields keep their defaults.
        /// </summary>
        private static DaoGcSysRemAo mapOriginalPrimaryKeyToDao (DataRow row)
        {
           DaoGcSysRemAo dao = new DaoGcSysRemAo();
              dao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
           return dao;
          
        }
        #endregion ITableAccessor Active

        #endregion ITableAccessor Further Methods

        #region helper methods
        /// <summary>
        /// The overloads without an exclusion list pass the shared empty list, so every column is
        /// read and no explicit select fields are added.
        /// </summary>
        public IList<DaoGcSysRemAo> QueryActiveList (DaoGcSysRemAoPrimaryKey identifier)
        {
           IList<string> empty = emptyList;

           return QueryActiveList(identifier, empty);
        }

        // read one line doesn't return null object
        public DaoGcSysRemAo ReadActiveObject (DaoGcSysRemAoPrimaryKey identifier)
        {
           IList<string> empty = emptyList;

           return ReadActiveObject(identifier, empty);
        }

        // list of daos doesn't return null object
        public IList<DaoGcSysRemAo> QueryList (DaoGcSysRemAoPrimaryKey identifier)
        {
           IList<string> empty = emptyList;

           return QueryList(identifier, empty);
        }

        public DaoGcSysRemAo ReadObject (DaoGcSysRemAoPrimaryKey identifier)
        {
           IList<string> empty = emptyList;

           return ReadObject(identifier, empty);
        }
        #endregion helper methods

        #region IDisposable
        /// <summary>
        /// Finalize the DaoGcSysRemAoAccessor and its resources
        /// </summary>
        public override void Dispose ()
        {
           // _table is set only after a successful active read, so disposing an accessor that
           // never ran one does nothing; removing handlers with new delegate instances works
           // because delegate removal compares target and method.
           if (_table != null)
           {
              _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
              _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
              // Hands the active table back to the connection it came from before both references
              // are dropped.
              _con.RemoveActiveTable(_table);
              _table = null;
              _con = null;   // to avoid cross-references
           }
        }
        #endregion IDisposable
    }
}
