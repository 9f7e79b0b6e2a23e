/*
 * Maps rows of the sys_sne_ai table to DaoGcSysSneAi objects and back. It builds SELECT, UPDATE,
 * INSERT and DELETE statements with the Sql*Builder classes and runs them on the inherited
 * connection. Reads go through QueryList or ReadObject, which hand each DataRow to
 * ConvertRecordToObject, and an exclusion list decides which columns are selected and which
 * properties are filled. The active variants set _registerEvents before delegating to those reads,
 * which then request an active table, subscribe to its row events and keep the table and
 * connection, so later changes surface through DaoUpdateEvent until Dispose detaches them. Each
 * accessor allows one active query in its lifetime, and failures are logged and rethrown as
 * DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DataAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Data;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// This class implements the way how access to a DB table is realized. Here the SqlStatements are set and a Dao-Object is returned.
	/// </summary>
   internal class DaoGcSysSneAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysSneAi,DaoGcSysSneAiPrimaryKey>
   {
	   /// <summary>
	   /// Table name handed to every statement builder in this class, so all reads and writes
	   /// target this one table.
	   /// </summary>
	   private const string dbTable = "sys_sne_ai";

	   /// <summary>
	   /// Instance-wide logger used only for LogEvent calls; inside the methods the local CS3Trace
	   /// variable named log shadows it, which is why those calls go through this.log.
	   /// </summary>
	   private Logging log = Logging.GetInstance();
      private static List<String> emptyList = new List<String>();
		private System.Data.DataTable _table;
		private RtrdbConnection _con;
		/// <summary>
		/// Decides whether reads create a static or an active table and subscribe to its events;
		/// only the two active entry points set it, and nothing resets it, so it also blocks a
		/// second active query.
		/// </summary>
		private bool _registerEvents = false;
		/// <summary>
		/// Exclusions remembered from the active query so that the row event handlers convert later
		/// rows with the same columns as the first read.
		/// </summary>
		private IList<String> _excludedFieldnames = emptyList;

		#region ITableAccessor<DaoGcSysSneAi,DaoGcSysSneAiPrimaryKey> Members

		/// <summary>
      /// Returns a list of records from an DB table which equals the key.
      /// </summary>
      /// <param name="identifier">The identifier.</param>
      /// <param name="excludedFieldnames">The excluded fieldnames.</param>
      /// <returns></returns>
      public IList<DaoGcSysSneAi> QueryList(DaoGcSysSneAiPrimaryKey identifier,IList<String> excludedFieldnames)
      {
         // Local trace logger for this call; it hides the field of the same name, and the lambdas
         // defer building each message.
         CS3Trace log = Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);
         log.Debug(msg => logInfoBeg2);
         IList<DaoGcSysSneAi> retList = new List<DaoGcSysSneAi>();
			int rowsCounter = 0;
			string sql = string.Empty;
         try
         {
            // The identifier's key values become the WHERE condition through AddKeyBase; the same
            // construction is repeated in ReadObject.
            SqlSelectBuilder  sb = new SqlSelectBuilder(dbTable);
            sb.AddKeyBase(identifier);
				// An explicit column list is only built when at least one exclusion is given; with
				// a null or empty list no select field is added. Example: excluding "rawvalue"
				// selects the other 13 of the 14 columns.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id"))
						sb.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref"))
						sb.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status"))
						sb.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive"))
						sb.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type"))
						sb.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat"))
						sb.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("fracfs_value"))
						sb.AddSelectField("fracfs_value");
					if (!excludedFieldnames.Contains("rawvalue"))
						sb.AddSelectField("rawvalue");
					if (!excludedFieldnames.Contains("datatype"))
						sb.AddSelectField("datatype");
					if (!excludedFieldnames.Contains("scanenable"))
						sb.AddSelectField("scanenable");
					if (!excludedFieldnames.Contains("scanrate"))
						sb.AddSelectField("scanrate");
					if (!excludedFieldnames.Contains("module_id"))
						sb.AddSelectField("module_id");
					if (!excludedFieldnames.Contains("channel"))
						sb.AddSelectField("channel");
					if (!excludedFieldnames.Contains("pic_id"))
						sb.AddSelectField("pic_id");
				} // if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				
				sql = sb.ToString();
				log.Debug(msg => string.Format(logInfoSql, sql));
				System.Data.DataTable table = null;
				// Plain reads get a static table; once an active entry point has set
				// _registerEvents, the connection returns an active table whose later changes
				// raise the RowChanged and RowDeleted events.
				if (!_registerEvents)
					table = connection.CreateStaticTable(sb);
				else
					table = connection.CreateActiveTable(sb);
				
				log.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));
				int recordIsValidCounter = 0;
				// rowsCounter is declared outside the try so that the outer catch can report the
				// row index reached when a failure happened.
				for (rowsCounter = 0; rowsCounter < table.Rows.Count; rowsCounter++)
            {
               DataRow row = table.Rows[rowsCounter];
               // Starts as a fresh DAO so that, if conversion throws, the catch below still has an
               // object to mark invalid and add.
               DaoGcSysSneAi retDao = new DaoGcSysSneAi();
                  try
                  {
	                  // ConvertRecordToObject wraps its own failures in DaoGcCommonException;
	                  // catching them here keeps one bad row from aborting the whole list.
	                  retDao = ConvertRecordToObject(row,  excludedFieldnames);
	                  retList.Add(retDao);
                  }
                  catch (Exception e)
                  {
                     // A row that fails to convert still occupies a slot in the result, as an
                     // empty DAO flagged invalid whose info text holds the error, the row index
                     // and the SQL. Callers therefore get one entry per row and must check
                     // RecordIsValid.
                     retDao.RecordIsValid = false;
				         retDao.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, e.Message, rowsCounter.ToString(), sql);
			            
				         retList.Add(retDao);
				         // Counts rows whose conversion failed; it feeds only the summary log
				         // below.
				         recordIsValidCounter++;
				         log.Warn(msg => retDao.RecordIsInvalidInfo);
			         }
            } // for
		      // Invalid rows produce one summary error log entry but no exception, so the list is
		      // still returned. Example: 2 failing rows log " '2' records found invalid".
		      if (recordIsValidCounter > 0)
			   {
		         log.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid",recordIsValidCounter.ToString()), sql));
			   }         
				// Handlers are attached only after all rows are converted, so the initial load
				// does not raise DaoUpdateEvent.
				if (_registerEvents)
				{
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
	
					// The table and connection are kept so that Dispose can detach the handlers
					// and give the active table back to the connection.
					_table = table;
					_con = connection;
				}
         }
         catch (Exception e)
         {
            // If the failure comes after the loop, rowsCounter equals the row count; if it comes
            // before the builder produced its text, sql is still empty.
            string error = String.Format(errCommonErrorLoop2, e.Message,rowsCounter.ToString(),sql);
            log.Error(msgRetrieveError => error);
            this.log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
			}
         log.Debug(msg => logInfoEnd2);
         return retList;
      }
      /// <summary>
      /// Returns a Object from an DB table which equals the key.
      /// </summary>
      /// <param name="identifier">The identifier.</param>
      /// <param name="excludedFieldnames">The excluded fieldnames.</param>
      /// <returns></returns>
      public DaoGcSysSneAi ReadObject(DaoGcSysSneAiPrimaryKey identifier,IList<String> excludedFieldnames)
      {
         CS3Trace log = Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);
         log.Debug(msg => logInfoBeg2);
         string sql = string.Empty;
         DaoGcSysSneAi retDao = null;
         try
         {
            SqlSelectBuilder  sb = new SqlSelectBuilder(dbTable);
            sb.AddKeyBase(identifier);
				// Column selection follows the same rule as in QueryList: a non-empty exclusion
				// list produces an explicit column list.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id"))
						sb.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref"))
						sb.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status"))
						sb.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive"))
						sb.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type"))
						sb.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat"))
						sb.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("fracfs_value"))
						sb.AddSelectField("fracfs_value");
					if (!excludedFieldnames.Contains("rawvalue"))
						sb.AddSelectField("rawvalue");
					if (!excludedFieldnames.Contains("datatype"))
						sb.AddSelectField("datatype");
					if (!excludedFieldnames.Contains("scanenable"))
						sb.AddSelectField("scanenable");
					if (!excludedFieldnames.Contains("scanrate"))
						sb.AddSelectField("scanrate");
					if (!excludedFieldnames.Contains("module_id"))
						sb.AddSelectField("module_id");
					if (!excludedFieldnames.Contains("channel"))
						sb.AddSelectField("channel");
					if (!excludedFieldnames.Contains("pic_id"))
						sb.AddSelectField("pic_id");
				} // if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				
				sql = sb.ToString();
				System.Data.DataTable table = null;
				// Same choice as in QueryList: the active table is only requested when an active
				// read started this call.
				if (!_registerEvents)
					table = connection.CreateStaticTable(sb);
				else
					table = connection.CreateActiveTable(sb);
				
				log.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));
				// Exactly one row is required. With zero or several rows no DAO is built, and the
				// table's events are not subscribed.
				if (table.Rows.Count==1){
               DataRow row = table.Rows[0];
               retDao = ConvertRecordToObject(row,  excludedFieldnames);

					if (_registerEvents)
					{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
	
						_table = table;
						_con = connection;
					}
				}
				else{
		         // The count is put into the message. Example: a key matching 3 rows yields a
		         // message built from "3". The exception thrown here is caught by the catch below
		         // and rethrown wrapped in a second DaoGcCommonException.
		         string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
               log.Error(msgRetrieveError => error);
               this.log.LogEvent(LoggingSeverity.Error, error);
               throw new DaoGcCommonException(error);
            }
         }
         catch (Exception e)
         {
            // Unlike QueryList, the message here carries no row index, because at most one row is
            // converted.
            string error = String.Format(errCommonError2, e.Message,sql);
            log.Error(msgRetrieveError => error);
            this.log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
			}
         log.Debug(msg => logInfoEnd2);
         return retDao;
      }
      /// <summary>
		/// Converts a database record to an object.
		/// </summary>
		/// <param name="row">The record.</param>
		/// <param name="excludedFieldnames">The excluded fieldnames.</param>
		/// <returns></returns>
		private DaoGcSysSneAi ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
      {
         CS3Trace log = Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);
         log.Debug(msg => logInfoBeg2);
         
         // A null list means every column is read, which matters for the event handlers if the
         // active query was started with null.
         if(excludedFieldnames == null)
         	excludedFieldnames = emptyList;
         DaoGcSysSneAi ret = null;
         
         try
         {
	         ret = new DaoGcSysSneAi();
			   // Each excluded column is skipped and its property keeps the value of a new
			   // DaoGcSysSneAi. Of the 14 columns, two are read as strings, two as booleans, one
			   // as a double and nine as Int32 values.
			   if (!excludedFieldnames.Contains("hrdwr_id"))
				   ret.Hrdwr_id  = GetStringFromDbField("hrdwr_id" , row, null);
			   if (!excludedFieldnames.Contains("adhref"))
				   ret.Adhref  = GetInt32FromDbField("adhref" , row);
			   if (!excludedFieldnames.Contains("status"))
				   ret.Status  = GetInt32FromDbField("status" , row);
			   if (!excludedFieldnames.Contains("exclusive"))
				   ret.Exclusive  = GetBooleanFromDbField("exclusive" , row);
			   if (!excludedFieldnames.Contains("type"))
				   ret.Type  = GetInt32FromDbField("type" , row);
			   if (!excludedFieldnames.Contains("chanformat"))
				   ret.Chanformat  = GetInt32FromDbField("chanformat" , row);
			   if (!excludedFieldnames.Contains("fracfs_value"))
				   ret.Fracfs_value  = GetDoubleFromDbField("fracfs_value" , row);
			   if (!excludedFieldnames.Contains("rawvalue"))
				   ret.Rawvalue  = GetInt32FromDbField("rawvalue" , row);
			   if (!excludedFieldnames.Contains("datatype"))
				   ret.Datatype  = GetInt32FromDbField("datatype" , row);
			   if (!excludedFieldnames.Contains("scanenable"))
				   ret.Scanenable  = GetBooleanFromDbField("scanenable" , row);
			   if (!excludedFieldnames.Contains("scanrate"))
				   ret.Scanrate  = GetInt32FromDbField("scanrate" , row);
			   if (!excludedFieldnames.Contains("module_id"))
				   ret.Module_id  = GetStringFromDbField("module_id" , row, null);
			   if (!excludedFieldnames.Contains("channel"))
				   ret.Channel  = GetInt32FromDbField("channel" , row);
			   if (!excludedFieldnames.Contains("pic_id"))
				   ret.Pic_id  = GetInt32FromDbField("pic_id" , row);
         }
         catch (Exception e)
         {
            // No SQL is known at this level, so "n.a." takes its place in the message.
            string error = String.Format(errCommonError2, e.Message, "n.a.");
            log.Error(msg => error);
            this.log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
			}
         log.Debug(msg => logInfoEnd2);
         return ret;
      } // private DaoGcSysSneAi ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)

      /// <summary>
      /// Updates the object.
      /// </summary>
      /// <param name="obj">The obj.</param>
      /// <returns></returns>
      public bool UpdateObject(DaoGcSysSneAi obj)
      {
         CS3Trace log = Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);
         log.Debug(msg => logInfoBeg2);
         log.Debug(input => obj.ToString());
         
         bool ret = false;
         string sql = string.Empty;
         try
         {
	         // The UPDATE contains only the properties the DAO reports through IsFieldUsed, so a
	         // DAO with a single used field changes a single column.
	         SqlUpdateBuilder  update = new SqlUpdateBuilder(dbTable);
	         if (obj.IsFieldUsed("hrdwr_id"))
	         	update.AddValueField("hrdwr_id" , obj.Hrdwr_id ,true);
	         if (obj.IsFieldUsed("adhref"))
	         	update.AddValueField("adhref" , obj.Adhref , false);
	         if (obj.IsFieldUsed("status"))
	         	update.AddValueField("status" , obj.Status , false);
	         if (obj.IsFieldUsed("exclusive"))
	         	update.AddValueField("exclusive" , obj.Exclusive , false);
	         if (obj.IsFieldUsed("type"))
	         	update.AddValueField("type" , obj.Type , false);
	         if (obj.IsFieldUsed("chanformat"))
	         	update.AddValueField("chanformat" , obj.Chanformat , false);
	         if (obj.IsFieldUsed("fracfs_value"))
	         	update.AddValueField("fracfs_value" , obj.Fracfs_value , false);
	         if (obj.IsFieldUsed("rawvalue"))
	         	update.AddValueField("rawvalue" , obj.Rawvalue , false);
	         if (obj.IsFieldUsed("datatype"))
	         	update.AddValueField("datatype" , obj.Datatype , false);
	         if (obj.IsFieldUsed("scanenable"))
	         	update.AddValueField("scanenable" , obj.Scanenable , false);
	         if (obj.IsFieldUsed("scanrate"))
	         	update.AddValueField("scanrate" , obj.Scanrate , false);
	         if (obj.IsFieldUsed("module_id"))
	         	update.AddValueField("module_id" , obj.Module_id ,false);
	         if (obj.IsFieldUsed("channel"))
	         	update.AddValueField("channel" , obj.Channel , false);
	         if (obj.IsFieldUsed("pic_id"))
	         	update.AddValueField("pic_id" , obj.Pic_id , false);
				
            sql = update.ToString();
            log.Debug(msg => string.Format(logInfoSql, sql));
            connection.ExecuteNonQuery(update);
            // The result is only set after the statement ran without an exception.
            ret = true;
         }
         catch (Exception e)
         {
            // This assignment has no effect on the caller, because the catch always rethrows; the
            // method either returns true or throws.
            ret = false;
            string error = String.Format(errCommonError2, e.Message, sql);
            log.Error(msgRetrieveError => error);
            this.log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
			}

         log.Debug(msg => logInfoEnd2);
         return ret;
      }

      /// <summary>
      /// Inserts the object.
      /// </summary>
      /// <param name="obj">The obj.</param>
      /// <returns></returns>
      public bool InsertObject(DaoGcSysSneAi obj)
      {
         CS3Trace log = Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);
         log.Debug(msg => logInfoBeg2);
         log.Debug(input => obj.ToString());
         
         bool ret = false;
         string sql = string.Empty;
         try
         {
		      SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);
				// As with updates, only fields reported as used by the DAO become columns of the
				// INSERT.
				if (obj.IsFieldUsed("hrdwr_id"))
					insert.AddValueField("hrdwr_id" , obj.Hrdwr_id);
				if (obj.IsFieldUsed("adhref"))
					insert.AddValueField("adhref" , obj.Adhref);
				if (obj.IsFieldUsed("status"))
					insert.AddValueField("status" , obj.Status);
				if (obj.IsFieldUsed("exclusive"))
					insert.AddValueField("exclusive" , obj.Exclusive);
				if (obj.IsFieldUsed("type"))
					insert.AddValueField("type" , obj.Type);
				if (obj.IsFieldUsed("chanformat"))
					insert.AddValueField("chanformat" , obj.Chanformat);
				if (obj.IsFieldUsed("fracfs_value"))
					insert.AddValueField("fracfs_value" , obj.Fracfs_value);
				if (obj.IsFieldUsed("rawvalue"))
					insert.AddValueField("rawvalue" , obj.Rawvalue);
				if (obj.IsFieldUsed("datatype"))
					insert.AddValueField("datatype" , obj.Datatype);
				if (obj.IsFieldUsed("scanenable"))
					insert.AddValueField("scanenable" , obj.Scanenable);
				if (obj.IsFieldUsed("scanrate"))
					insert.AddValueField("scanrate" , obj.Scanrate);
				if (obj.IsFieldUsed("module_id"))
					insert.AddValueField("module_id" , obj.Module_id);
				if (obj.IsFieldUsed("channel"))
					insert.AddValueField("channel" , obj.Channel);
				if (obj.IsFieldUsed("pic_id"))
					insert.AddValueField("pic_id" , obj.Pic_id);
				
            sql = insert.ToString();
            log.Debug(msg => string.Format(logInfoSql, sql));
            connection.ExecuteNonQuery(insert);
            ret = true;
         }
         catch (Exception e)
         {
            // As in UpdateObject, failures always leave by exception, never by a false result.
            ret = false;
            string error = String.Format(errCommonError2, e.Message, sql);
            log.Error(msgRetrieveError => error);
            this.log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
			}

         log.Debug(msg => logInfoEnd2);
         return ret;
      }

      /// <summary>
      /// Deletes the object.
      /// </summary>
      /// <param name="obj">The DAO.</param>
      /// <returns></returns>
      public bool DeleteObject(DaoGcSysSneAi obj)
      {
         CS3Trace log = Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);
         log.Debug(msg=>logInfoBeg2);
         log.Debug(input => obj.ToString());

         bool ret = false;
			string sql = "";
         try
         {
            SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);
				// Only Hrdwr_id feeds the delete condition; the DAO's other properties are
				// ignored.
				delete.AddValueArgument("hrdwr_id" , obj.Hrdwr_id);

				sql = delete.ToString();
            log.Debug(msg => string.Format(logInfoSql, sql));
            connection.ExecuteNonQuery(delete);
            ret = true;
         }
         catch (Exception e)
         {
            ret = false;
            string error = String.Format(errCommonError2, e.Message, sql);
            log.Error(msgRetrieveError => error);
            this.log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, e);
			}

         log.Debug(msg=>logInfoEnd2);
         return ret;
      }

      /// <summary>
      /// Creates a new object.
      /// </summary>
      /// <returns></returns>
      public DaoGcSysSneAi CreateObject()
      {
         return new DaoGcSysSneAi();
      }

      #region IActiveTableAccessor<DaoGcSysSneAi,DaoGcSysSneAiPrimaryKey> Members

      /// <summary>
      /// Loads and registers events on active data tables.
      /// </summary>
      /// <param name="identifier">The identifier.</param>
      /// <param name="excludedFieldnames">The excluded fieldnames.</param>
      /// <returns></returns>
      public DaoGcSysSneAi ReadActiveObject(DaoGcSysSneAiPrimaryKey identifier, IList<string> excludedFieldnames)
      {
			
			// Only one active query is allowed per accessor, because the flag, the stored table
			// and the handlers all belong to that single query.
			if (_registerEvents)
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			
			// The flag is set before the read so that ReadObject picks the active table. It stays
			// set even if that read throws, so any later active call on this accessor also throws.
			_registerEvents = true;
         
         // Stored before reading so the row event handlers use the same exclusions as this first
         // read.
         _excludedFieldnames = excludedFieldnames;
         return ReadObject(identifier, excludedFieldnames);
      }

      /// <summary>
      /// Loads and registers events on active data tables.
      /// </summary>
      /// <param name="identifier">The identifier.</param>
      /// <param name="excludedFieldnames">The excluded fieldnames.</param>
      /// <returns></returns>
      public IList<DaoGcSysSneAi> QueryActiveList(DaoGcSysSneAiPrimaryKey identifier, IList<string> excludedFieldnames)
      {
			// Same single-active-query guard as ReadActiveObject; the two methods share the flag,
			// so only one of them can succeed per accessor.
			if (_registerEvents)
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
			return QueryList(identifier, excludedFieldnames);
      }

      /// <summary>
      /// Event which is fired as soon as new list entries becomes available.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
		void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			// Modified rows are reported as updates and added rows as inserts; rows in any other
			// state raise nothing. A conversion failure here propagates to whoever changed the
			// table.
			if (row != null && row.RowState == DataRowState.Modified)
			{
				DaoGcSysSneAi dao = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAi>(dao, ActiveDataNotificationType.Update));
				}
			}
			else if (row != null && row.RowState == DataRowState.Added)
			{
				// An added row is converted with the stored exclusions, just like a modified one.
				DaoGcSysSneAi dao = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAi>(dao, ActiveDataNotificationType.Insert));
				}
			}
		}

      /// <summary>
      /// Event which is fired as soon as new list entries becomes deleted.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
	   void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			// Only rows already in the Deleted state are reported.
			if (row != null && row.RowState == DataRowState.Deleted)
			{
				// A deleted DataRow no longer exposes current values, so the DAO is rebuilt from
				// the row's original version.
				DaoGcSysSneAi dao = mapOriginalPrimaryKeyToDao(row);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAi>(dao, ActiveDataNotificationType.Delete));
				}
			}
		}

		/// <summary>
		/// Maps the original primary key to dao.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <returns></returns>
		private static DaoGcSysSneAi mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcSysSneAi retDao = new DaoGcSysSneAi();
				// Only the key column is filled, so subscribers to delete notifications receive
				// Hrdwr_id and default values for every other property.
				retDao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id" , row);
			return retDao;
		}


      /// <summary>
      /// Event handler.
      /// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSysSneAi>> DaoUpdateEvent;

      #endregion

      #endregion

      #region ITableAccessor<DaoGcSysSneAi,DaoGcSysSneAiPrimaryKey> Members

      /// <summary>
      /// Returns a list of records from an DB table which equals the key with no excluded Columns - interface overload method.
      /// </summary>
      /// <param name="identifier">The identifier.</param>
      /// <returns></returns>
      public IList<DaoGcSysSneAi> QueryList(DaoGcSysSneAiPrimaryKey identifier)
      {
         // Passing the empty list means no explicit column list is built and ConvertRecordToObject
         // reads all 14 columns.
         return QueryList(identifier, emptyList);
      }

      /// <summary>
      /// Returns a Object from an DB table which equals the key - interface overload method.
      /// </summary>
      /// <param name="identifier">The identifier.</param>
      /// <returns></returns>
      public DaoGcSysSneAi ReadObject(DaoGcSysSneAiPrimaryKey identifier)
      {
         // Same all-columns behaviour as the single-argument QueryList, with the exactly-one-row
         // rule of ReadObject.
         return ReadObject(identifier, emptyList);
      }
      #endregion

      #region IActiveTableAccessor<DaoGcSysSneAi,DaoGcSysSneAiPrimaryKey> Members

      /// <summary>
      /// Loads and registers events on active data tables with no excluded Columns - interface overload method.
      /// </summary>
      /// <param name="identifier">The identifier.</param>
      /// <returns></returns>
      public IList<DaoGcSysSneAi> QueryActiveList(DaoGcSysSneAiPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
      }

      /// <summary>
      /// Starts an active single-row read with no exclusions; the one-active-query guard applies
      /// here too.
      /// </summary>
      public DaoGcSysSneAi ReadActiveObject(DaoGcSysSneAiPrimaryKey identifier)
      {
         return ReadActiveObject(identifier, emptyList);
      }

      #endregion

      /// <summary>
      /// Disposes the <see cref="T:Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcSysSneAiAccessor">DaoGcSysSneAiAccessor</see> object.
      /// </summary>
		public override void Dispose()
		{
			// Only an accessor whose active read stored a table has anything to release; plain
			// reads leave _table null.
			if (_table != null)
			{
				// A new delegate for the same method and target compares equal to the one added
				// earlier, so this removes the handler attached after the read.
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
				_table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
				// The active table goes back to the connection it came from. _registerEvents is
				// not reset, so the accessor still refuses another active query afterwards.
				_con.RemoveActiveTable(_table);
				_table = null;
				_con = null;
			}
		}
	}
}
