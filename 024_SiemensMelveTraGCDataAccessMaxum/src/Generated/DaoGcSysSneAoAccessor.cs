/*
 * Reads and writes rows of the sys_sne_ao table as DaoGcSysSneAo objects. It builds SQL with
 * SqlSelectBuilder, SqlUpdateBuilder, SqlInsertBuilder and SqlDeleteBuilder and runs it on the
 * inherited connection. Both read paths derive the same column list from the excluded field names,
 * fetch a table, and turn rows into objects through ConvertRecordToObject; writes send only the
 * fields the object reports as used. ReadActiveObject and QueryActiveList set _registerEvents
 * before delegating, so the read fetches an active table, keeps it in _table and hooks its row
 * events. Those handlers raise DaoUpdateEvent with Update, Insert or Delete until Dispose unhooks
 * and disposes the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Linq;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor class for 'genesis32' database table 'sys_sne_ao'
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class DaoGcSysSneAoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysSneAo, DaoGcSysSneAoPrimaryKey>
    {
    		#region local members and collection
        /// <summary>
        /// Table name handed to every SQL builder in this class, so all queries and writes target
        /// sys_sne_ao.
        /// </summary>
        private const string dbTable = "sys_sne_ao";
        /// <summary>
        /// Holds the active table after an active read so its row events keep firing, and so
        /// Dispose can later unhook and dispose it; stays null while only static reads have run.
        /// </summary>
        private System.Data.DataTable _table = null;
        /// <summary>
        /// Makes both read methods call CreateActiveTable instead of CreateStaticTable. It is set
        /// by ReadActiveObject and QueryActiveList, and nothing in this class clears it, so once an
        /// active read has started, every later read on this instance also fetches an active table.
        /// </summary>
        private Boolean _registerEvents = false;

        /// <summary>
        /// Shared static empty list used wherever no field is excluded; code in this class only
        /// searches it with Contains and never adds to it.
        /// </summary>
        private static List<String> emptyList = new List<String> { };
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Exclusions saved by the active read calls, so the event handlers convert changed rows
        /// with the same column set as the initial read; it may be null if a caller passed null.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        #endregion

        #region Selection methods
        /// <summary>
        /// select records from dbAgent based on the primary key
        /// </summary>
        /// <param name="identifier">primary key for select criterion</param>
        /// <param name="excludedFieldnames">fields which should not be read</param>
        /// <returns>collection of objects</returns>
        public IList<DaoGcSysSneAo> QueryList(DaoGcSysSneAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
        	// Builds one select keyed by identifier and converts every returned row, carrying on
        	// past rows that fail: a failing row is still added as an object marked invalid, so a
        	// returned list has one entry per table row.
        	CS3Trace logTrace = this.CS3Trace();
        	logTrace.Debug( msg => logInfoBeg2 );

        	// sql and index are declared outside the try so the outer catch can put the statement
        	// text and the row position into its message; sql is still empty if the builder
        	// failed.
        	var sql = String.Empty;
        	IList<DaoGcSysSneAo> collection = new List<DaoGcSysSneAo>();
        	var index = 0;
            try
            {

	            // The primary key becomes the selection criterion, so the result holds the rows
	            // that match identifier.
	            SqlSelectBuilder sqlBuilder = new SqlSelectBuilder( dbTable );
	            sqlBuilder.AddKeyBase(identifier);

	            //apply excluded fieldnames
	         	if (excludedFieldnames != null && excludedFieldnames.Count > 0)
	        	{
		        	// This block runs only for a non-empty exclusion list; a null or empty list
		        	// adds no select fields and leaves the column list to SqlSelectBuilder.
		        	// Example: excluding "timestamp" and "rawvalue" adds the other 12 of the 14
		        	// columns, and ConvertRecordToObject then skips the same two.
		        	if (! excludedFieldnames.Contains("hrdwr_id"))
		        		sqlBuilder.AddSelectField("hrdwr_id");
		        	if (! excludedFieldnames.Contains("adhref"))
		        		sqlBuilder.AddSelectField("adhref");
		        	if (! excludedFieldnames.Contains("status"))
		        		sqlBuilder.AddSelectField("status");
		        	if (! excludedFieldnames.Contains("exclusive"))
		        		sqlBuilder.AddSelectField("exclusive");
		        	if (! excludedFieldnames.Contains("type"))
		        		sqlBuilder.AddSelectField("type");
		        	if (! excludedFieldnames.Contains("chanformat"))
		        		sqlBuilder.AddSelectField("chanformat");
		        	if (! excludedFieldnames.Contains("timestamp"))
		        		sqlBuilder.AddSelectField("timestamp");
		        	if (! excludedFieldnames.Contains("fracfs_value"))
		        		sqlBuilder.AddSelectField("fracfs_value");
		        	if (! excludedFieldnames.Contains("rawvalue"))
		        		sqlBuilder.AddSelectField("rawvalue");
		        	if (! excludedFieldnames.Contains("rampable"))
		        		sqlBuilder.AddSelectField("rampable");
		        	if (! excludedFieldnames.Contains("datatype"))
		        		sqlBuilder.AddSelectField("datatype");
		        	if (! excludedFieldnames.Contains("module_id"))
		        		sqlBuilder.AddSelectField("module_id");
		        	if (! excludedFieldnames.Contains("channel"))
		        		sqlBuilder.AddSelectField("channel");
		        	if (! excludedFieldnames.Contains("pic_id"))
		        		sqlBuilder.AddSelectField("pic_id");
	        	}

	            // The text is kept in sql only for the trace and error messages; the query itself
	            // runs from the builder.
	            sql = sqlBuilder.ToString();
	            logTrace.Debug(msg => String.Format(logInfoSql, sql) );

				System.Data.DataTable table = null;
	            // A static table is fetched for plain reads and an active one once _registerEvents
	            // is set; the event hookup below relies on the table being active.
	            if (_registerEvents == false)
	            	table = connection.CreateStaticTable(sqlBuilder);
	            else
	            	table = connection.CreateActiveTable(sqlBuilder);

	            logTrace.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()) );

	            // Despite its name, this counts rows whose conversion threw, that is, invalid
	            // rows.
	            var recordIsValidCounter = 0;

	            for( index = 0; index < table.Rows.Count; index++  )
	            {
	            	System.Data.DataRow row = table.Rows[index];
	            	// The object is created before the try so the catch has something to mark;
	            	// when conversion throws, element is still this blank instance, so the invalid
	            	// entry carries no column values.
	            	var element = new DaoGcSysSneAo();
	            	try
	            	{
	            		// ConvertRecordToObject logs its own failure and wraps it in
	            		// DaoGcCommonException, so the e caught below is that wrapper, and its
	            		// message goes into RecordIsInvalidInfo together with the row index and
	            		// sql.
	            		element = ConvertRecordToObject(row, excludedFieldnames);
	            		collection.Add(element);
	            	}
	            	catch (Exception e)
	            	{
	            		// Adding the marked object keeps each position in the result aligned with
	            		// the row index in the table.
	            		element.RecordIsValid = false;
	            		element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, e.Message, index.ToString(), sql);
	            		collection.Add(element);
	            		recordIsValidCounter ++;
	            		logTrace.Warn(msg => element.RecordIsInvalidInfo );
	            	}
	            }
	            // One summary error is logged per call. Example: three rows with one failure give
	            // a list of three entries and a message containing " '1' records found invalid".
	            // The method still returns normally.
	            if (recordIsValidCounter > 0)
	            {
	            	var error = String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql);
	            	logTrace.Error(msgRetrieveError => error );
	            }

	            // Handlers are attached only after all rows have been converted, so events raised
	            // while the table was filled reach no handler here.
	            if (_registerEvents)
	            {
			        table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
			        table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
			        // Replaces any earlier reference; Dispose unhooks only the table stored here.
			        _table = table;
	            }

            }
            catch (Exception e)
            {
	            // Any failure in the builder, the connection or the hookup ends here. index is 0
	            // if the loop never ran and equals the row count if the failure came after it. The
	            // error is written to the trace and the application log, and every exception
	            // reaches the caller wrapped as DaoGcCommonException.
	            var error = String.Format(errCommonErrorLoop2, e.Message, index.ToString(), sql);
	            logTrace.Error(msgRetrieveError => error );
				// write to windows application log
	            log.LogEvent( LoggingSeverity.Error, error );
	        	// throw exception
	        	throw new DaoGcCommonException(error, e);
            }
        	logTrace.Debug( msg => logInfoEnd2 );

			// When no row matches, an empty list is returned, never null.
			return collection;
        }

        /// <summary>
        /// select a single record from dbAgent based on the primary key
        /// </summary>
        /// <param name="identifier">primary key for select criterion</param>
        /// <param name="excludedFieldnames">fields which should not be read</param>
        /// <returns>a singe DaoGcSysSneAo object</returns>
        public DaoGcSysSneAo ReadObject(DaoGcSysSneAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
        	// Uses the same select and table choice as QueryList, but requires exactly one
        	// matching row and has no per-row tolerance: any conversion error fails the whole
        	// call.
        	CS3Trace logTrace = this.CS3Trace();
        	logTrace.Debug( msg => logInfoBeg2 );

            var sql = String.Empty;
        	DaoGcSysSneAo dao = null;
        	try
            {
	            SqlSelectBuilder sqlBuilder = new SqlSelectBuilder( dbTable );
	            sqlBuilder.AddKeyBase(identifier);

	            //apply excluded fieldnames
	         	if (excludedFieldnames != null && excludedFieldnames.Count > 0)
	        	{
		        	if (! excludedFieldnames.Contains("hrdwr_id"))
		        		sqlBuilder.AddSelectField("hrdwr_id");
		        	if (! excludedFieldnames.Contains("adhref"))
		        		sqlBuilder.AddSelectField("adhref");
		        	if (! excludedFieldnames.Contains("status"))
		        		sqlBuilder.AddSelectField("status");
		        	if (! excludedFieldnames.Contains("exclusive"))
		        		sqlBuilder.AddSelectField("exclusive");
		        	if (! excludedFieldnames.Contains("type"))
		        		sqlBuilder.AddSelectField("type");
		        	if (! excludedFieldnames.Contains("chanformat"))
		        		sqlBuilder.AddSelectField("chanformat");
		        	if (! excludedFieldnames.Contains("timestamp"))
		        		sqlBuilder.AddSelectField("timestamp");
		        	if (! excludedFieldnames.Contains("fracfs_value"))
		        		sqlBuilder.AddSelectField("fracfs_value");
		        	if (! excludedFieldnames.Contains("rawvalue"))
		        		sqlBuilder.AddSelectField("rawvalue");
		        	if (! excludedFieldnames.Contains("rampable"))
		        		sqlBuilder.AddSelectField("rampable");
		        	if (! excludedFieldnames.Contains("datatype"))
		        		sqlBuilder.AddSelectField("datatype");
		        	if (! excludedFieldnames.Contains("module_id"))
		        		sqlBuilder.AddSelectField("module_id");
		        	if (! excludedFieldnames.Contains("channel"))
		        		sqlBuilder.AddSelectField("channel");
		        	if (! excludedFieldnames.Contains("pic_id"))
		        		sqlBuilder.AddSelectField("pic_id");
	        	}

	            sql = sqlBuilder.ToString();

				// read data
	        	System.Data.DataTable table = null;
	            if (_registerEvents == false)
	            	table = connection.CreateStaticTable(sqlBuilder);
	            else
	            	table = connection.CreateActiveTable(sqlBuilder);

	            logTrace.Info(msg => String.Format(logInfoCnt, table.Rows.Count) );

				// exactly one object (unic key)
	            if (table.Rows.Count == 1)
	            {
	            	System.Data.DataRow row = table.Rows[0];
	            	// A conversion failure here propagates to the outer catch instead of producing
	            	// an invalid object.
	            	var element = ConvertRecordToObject(row, excludedFieldnames);
	            	dao = element;

	            	// The table is kept and hooked only when the single row was found; on the
	            	// error path below nothing is subscribed and _table keeps its previous value.
	            	if (_registerEvents == true)
	            	{
				        table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
				        table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
				        _table = table;
	            	}
	            }
	            else
	            {
		            // Zero rows and several rows both land here; two matches, for example, format
		            // the message with "2". The exception is thrown inside the try, so the outer
		            // catch logs it again and wraps it, and the caller gets a DaoGcCommonException
		            // whose inner exception holds this message.
		            var error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
		            logTrace.Error(msgRetrieveError => error );
					// write to windows application log
		            log.LogEvent( LoggingSeverity.Error, error );
		            // throw exception
		            throw new DaoGcCommonException(error);
	            }

            }
            catch (Exception e)
            {
	            // The message carries the statement text but no row index, since only one row is
	            // read.
	            var error = String.Format(errCommonError2, e.Message, sql);
	            logTrace.Error(msgRetrieveError => error );
				// write to windows application log
	            log.LogEvent( LoggingSeverity.Error, error );
	            // throw exception
	            throw new DaoGcCommonException(error, e);
            }

        	logTrace.Debug( msg => logInfoEnd2 );

            // Never null on return, because every path without exactly one row throws.
            return dao;
        }

        /// <summary>
        /// convert record to dao
        /// </summary>
        /// <param name="row">current record</param>
        /// <param name="excludedFieldnames">fields which should not be read</param>
        /// <returns>DaoGcSysSneAo selected record</returns>
        private DaoGcSysSneAo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
        	// Copies each non-excluded column of row into a new DaoGcSysSneAo through the typed
        	// Get...FromDbField helpers; excluded columns keep whatever a new DaoGcSysSneAo holds.
        	// Both read methods and the RowChanged handler use it, so all three map columns the
        	// same way.
        	CS3Trace logTrace = this.CS3Trace();
        	logTrace.Debug( msg => logInfoBeg2 );

        	// The event handlers pass _excludedFieldnames, which may be null; substituting the
        	// empty list means every column is read.
        	if (excludedFieldnames == null)
        		excludedFieldnames = emptyList;

			// create instance
			DaoGcSysSneAo dao = null;

			try
			{
				dao = new DaoGcSysSneAo();
	        	// Each column is read with the helper for its type (string, Int32, Boolean,
	        	// DateTime or Double), and that type has to match the DaoGcSysSneAo property it is
	        	// assigned to.
	        	if (! excludedFieldnames.Contains("hrdwr_id"))
	        		dao.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
	        	if (! excludedFieldnames.Contains("adhref"))
	        		dao.Adhref = GetInt32FromDbField("adhref", row);
	        	if (! excludedFieldnames.Contains("status"))
	        		dao.Status = GetInt32FromDbField("status", row);
	        	if (! excludedFieldnames.Contains("exclusive"))
	        		dao.Exclusive = GetBooleanFromDbField("exclusive", row);
	        	if (! excludedFieldnames.Contains("type"))
	        		dao.Type = GetInt32FromDbField("type", row);
	        	if (! excludedFieldnames.Contains("chanformat"))
	        		dao.Chanformat = GetInt32FromDbField("chanformat", row);
	        	if (! excludedFieldnames.Contains("timestamp"))
	        		dao.Timestamp = GetDateTimeFromDbField("timestamp", row);
	        	if (! excludedFieldnames.Contains("fracfs_value"))
	        		dao.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
	        	if (! excludedFieldnames.Contains("rawvalue"))
	        		dao.Rawvalue = GetInt32FromDbField("rawvalue", row);
	        	if (! excludedFieldnames.Contains("rampable"))
	        		dao.Rampable = GetBooleanFromDbField("rampable", row);
	        	if (! excludedFieldnames.Contains("datatype"))
	        		dao.Datatype = GetInt32FromDbField("datatype", row);
	        	if (! excludedFieldnames.Contains("module_id"))
	        		dao.Module_id = GetStringFromDbField("module_id", row, null);
	        	if (! excludedFieldnames.Contains("channel"))
	        		dao.Channel = GetInt32FromDbField("channel", row);
	        	if (! excludedFieldnames.Contains("pic_id"))
	        		dao.Pic_id = GetInt32FromDbField("pic_id", row);
			}
		    catch (Exception e)
		    {
		    	// No statement exists at this level, so "n.a." fills the sql slot of the message;
		    	// QueryList catches this wrapper for each failing row.
		    	var error = String.Format(errCommonError2, e.Message, "n.a.");
	            logTrace.Error(msgRetrieveError => error );
				// write to windows application log
	            log.LogEvent( LoggingSeverity.Error, error );
		        // throw exception
		        throw new DaoGcCommonException(error, e);
		    }

        	logTrace.Debug( msg => logInfoEnd2 );

		    return dao;
        }
        #endregion

        #region Insert/Update/Delete methods
        /// <summary>
        /// update a record of the dbAgent table based on the given dao object
        /// </summary>
        /// <param name="obj">oblect with the data to update</param>
        /// <returns>true if update was successfull</returns>
        public bool UpdateObject(DaoGcSysSneAo obj)
        {
        	// Builds an update from only the fields for which obj.IsFieldUsed is true, so
        	// properties that were not marked are not written.
        	CS3Trace logTrace = this.CS3Trace();
        	logTrace.Debug( msg => logInfoBeg2 );
        	logTrace.Debug( input => obj.ToString() );

            var bSuccessful = false;
            var sql = String.Empty;

            try
            {
                SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder(dbTable);
	        	// hrdwr_id is the only field passed with true as the third argument; the delete
	        	// and row-deleted paths also identify a row by hrdwr_id alone.
	        	if (obj.IsFieldUsed("hrdwr_id"))
	        		sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
	        	if (obj.IsFieldUsed("adhref"))
	        		sqlBuilder.AddValueField("adhref", obj.Adhref, false);
	        	if (obj.IsFieldUsed("status"))
	        		sqlBuilder.AddValueField("status", obj.Status, false);
	        	if (obj.IsFieldUsed("exclusive"))
	        		sqlBuilder.AddValueField("exclusive", obj.Exclusive, false);
	        	if (obj.IsFieldUsed("type"))
	        		sqlBuilder.AddValueField("type", obj.Type, false);
	        	if (obj.IsFieldUsed("chanformat"))
	        		sqlBuilder.AddValueField("chanformat", obj.Chanformat, false);
	        	if (obj.IsFieldUsed("timestamp"))
	        		sqlBuilder.AddValueField("timestamp", obj.Timestamp, false);
	        	if (obj.IsFieldUsed("fracfs_value"))
	        		sqlBuilder.AddValueField("fracfs_value", obj.Fracfs_value, false);
	        	if (obj.IsFieldUsed("rawvalue"))
	        		sqlBuilder.AddValueField("rawvalue", obj.Rawvalue, false);
	        	if (obj.IsFieldUsed("rampable"))
	        		sqlBuilder.AddValueField("rampable", obj.Rampable, false);
	        	if (obj.IsFieldUsed("datatype"))
	        		sqlBuilder.AddValueField("datatype", obj.Datatype, false);
	        	if (obj.IsFieldUsed("module_id"))
	        		sqlBuilder.AddValueField("module_id", obj.Module_id, false);
	        	if (obj.IsFieldUsed("channel"))
	        		sqlBuilder.AddValueField("channel", obj.Channel, false);
	        	if (obj.IsFieldUsed("pic_id"))
	        		sqlBuilder.AddValueField("pic_id", obj.Pic_id, false);

                sql = sqlBuilder.ToString();
	            logTrace.Debug( msg => String.Format(logInfoSql, sql) );
                // The statement runs from the builder; the sql string serves only the trace and
                // error text.
                connection.ExecuteNonQuery(sqlBuilder);

                // Reached only when ExecuteNonQuery did not throw; the result does not depend on
                // how many rows were affected. Failures throw instead of returning false, so the
                // method either returns true or throws.
                bSuccessful = true;
            }
            catch (Exception e)
            {
            	bSuccessful = false;
	            var error = String.Format(errCommonError2, e.Message, sql);
	            logTrace.Error(msgRetrieveError => error );
				// write to windows application log
	            log.LogEvent( LoggingSeverity.Error, error );
	            // throw exception
	            throw new DaoGcCommonException(error, e);
            }

        	logTrace.Debug( msg => logInfoEnd2 );

           return bSuccessful;
        }

        /// <summary>
        /// insert a record into the dbAgent table based on the given dao object
        /// </summary>
        /// <param name="obj">oblect with the data to insert</param>
        /// <returns>true if insert was successfull</returns>
        public bool InsertObject(DaoGcSysSneAo obj)
        {
        	// Selects fields the same way as UpdateObject, but this AddValueField takes no third
        	// argument, so hrdwr_id is added like every other column; fields not marked used are
        	// left out of the insert.
        	CS3Trace logTrace = this.CS3Trace();
        	logTrace.Debug( msg => logInfoBeg2 );
        	logTrace.Debug( input => obj.ToString() );

            var bSuccessful = false;
            var sql = String.Empty;

            try
            {
                SqlInsertBuilder sqlBuilder = new SqlInsertBuilder(dbTable);
	        	if (obj.IsFieldUsed("hrdwr_id"))
	        		sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
	        	if (obj.IsFieldUsed("adhref"))
	        		sqlBuilder.AddValueField("adhref", obj.Adhref);
	        	if (obj.IsFieldUsed("status"))
	        		sqlBuilder.AddValueField("status", obj.Status);
	        	if (obj.IsFieldUsed("exclusive"))
	        		sqlBuilder.AddValueField("exclusive", obj.Exclusive);
	        	if (obj.IsFieldUsed("type"))
	        		sqlBuilder.AddValueField("type", obj.Type);
	        	if (obj.IsFieldUsed("chanformat"))
	        		sqlBuilder.AddValueField("chanformat", obj.Chanformat);
	        	if (obj.IsFieldUsed("timestamp"))
	        		sqlBuilder.AddValueField("timestamp", obj.Timestamp);
	        	if (obj.IsFieldUsed("fracfs_value"))
	        		sqlBuilder.AddValueField("fracfs_value", obj.Fracfs_value);
	        	if (obj.IsFieldUsed("rawvalue"))
	        		sqlBuilder.AddValueField("rawvalue", obj.Rawvalue);
	        	if (obj.IsFieldUsed("rampable"))
	        		sqlBuilder.AddValueField("rampable", obj.Rampable);
	        	if (obj.IsFieldUsed("datatype"))
	        		sqlBuilder.AddValueField("datatype", obj.Datatype);
	        	if (obj.IsFieldUsed("module_id"))
	        		sqlBuilder.AddValueField("module_id", obj.Module_id);
	        	if (obj.IsFieldUsed("channel"))
	        		sqlBuilder.AddValueField("channel", obj.Channel);
	        	if (obj.IsFieldUsed("pic_id"))
	        		sqlBuilder.AddValueField("pic_id", obj.Pic_id);

                sql = sqlBuilder.ToString();
	            logTrace.Debug( msg => String.Format(logInfoSql, sql) );
                // As with the update, success only means that no exception came back; a failure is
                // logged, wrapped and thrown.
                connection.ExecuteNonQuery(sqlBuilder);

                bSuccessful = true;
            }
            catch (Exception e)
            {
            	bSuccessful = false;
	            var error = String.Format(errCommonError2, e.Message, sql);
	            logTrace.Error(msgRetrieveError => error );
				// write to windows application log
	            log.LogEvent( LoggingSeverity.Error, error );
	            // throw exception
	            throw new DaoGcCommonException(error, e);
            }

        	logTrace.Debug( msg => logInfoEnd2 );

           return bSuccessful;
        }

        /// <summary>
        /// delete a record of the dbAgent table based on the given dao object
        /// </summary>
        /// <param name="obj">oblect with the data to delete</param>
        /// <returns>true if delete was successfull</returns>
        public bool DeleteObject(DaoGcSysSneAo obj)
        {
        	// Deletes by hrdwr_id alone; the other properties of obj appear only in the trace.
        	CS3Trace logTrace = this.CS3Trace();
        	logTrace.Debug( msg => logInfoBeg2 );
        	logTrace.Debug( input => obj.ToString() );

            var bSuccessful = false;
            var sql = "";

            try
            {
                SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder(dbTable);
		    	// This is the only argument added to the delete builder.
		    	sqlBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);

                sql = sqlBuilder.ToString();
	            logTrace.Debug( msg => String.Format(logInfoSql, sql) );
                connection.ExecuteNonQuery(sqlBuilder);

                bSuccessful = true;
            }
            catch (Exception e)
            {
            	bSuccessful = false;
	            var error = String.Format(errCommonError2, e.Message, sql);
	            logTrace.Error(msgRetrieveError => error );
				// write to windows application log
	            log.LogEvent( LoggingSeverity.Error, error );
	            // throw exception
	            throw new DaoGcCommonException(error, e);
            }

        	logTrace.Debug( msg => logInfoEnd2 );

           return bSuccessful;
        }

        /// <summary>
        /// instantiate a new object of type DaoGcSysSneAo
        /// </summary>
        /// <returns>new DAO object of type DaoGcSysSneAo</returns>
        public DaoGcSysSneAo CreateObject()
        {
            // Returns a new object without any database access.
            return new DaoGcSysSneAo();
        }
        #endregion

        #region Event methods
        /// <summary>
        /// select a single record from dbAgent based on the primary key and register for changes
        /// </summary>
        /// <param name="identifier">primary key for select criterion</param>
        /// <param name="excludedFieldnames">fields which should not be read</param>
        /// <returns>a singe DaoGcSysSneAo object</returns>
        public DaoGcSysSneAo ReadActiveObject(DaoGcSysSneAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // A second active read on the same instance throws a plain Exception, since _table and
            // the saved exclusions can hold only one query.
            if (_registerEvents == true)
            	throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            // The flag is set before the read because ReadObject checks it to choose the active
            // table and to hook events. If ReadObject throws, the flag stays set and later active
            // calls on this instance throw.
            _registerEvents = true;
            // Saved for the event handlers, which map changed rows with the same exclusions as
            // this read.
            _excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// select records from dbAgent based on the primary key
        /// </summary>
        /// <param name="identifier">primary key for select criterion</param>
        /// <param name="excludedFieldnames">fields which should not be read</param>
        /// <returns>collection of objects</returns>
        public IList<DaoGcSysSneAo> QueryActiveList(DaoGcSysSneAoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Uses the same one-active-query guard and the same flag order as ReadActiveObject,
            // then delegates to QueryList.
            if (_registerEvents == true)
            	throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// add or remove listener for table change events
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysSneAo>> DaoUpdateEvent;

        /// <summary>
        /// Handles RowChanged on the active table: Modified rows become Update notifications and
        /// Added rows become Insert notifications.
        /// </summary>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
        	DataRow row = e.Row;

        	// A null row or a row in any other state, such as Unchanged, raises nothing. The row
        	// is converted again with the saved exclusions, so subscribers get every non-excluded
        	// column, not only the changed ones.
        	if( row != null && row.RowState == System.Data.DataRowState.Modified )
            {
	            DaoGcSysSneAo dao = ConvertRecordToObject(row, _excludedFieldnames);
	            // The conversion above runs even when nobody has subscribed; only raising the
	            // event is skipped.
	            if (DaoUpdateEvent != null)
	            {
	            	DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAo>(dao, ActiveDataNotificationType.Update));
	            }
        	}
        	else if( row != null && row.RowState == System.Data.DataRowState.Added)
        	{
	            // Same mapping as the Modified branch, but reported as an Insert.
	            DaoGcSysSneAo dao = ConvertRecordToObject(row, _excludedFieldnames);
	            if (DaoUpdateEvent != null)
	            {
	            	DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAo>(dao, ActiveDataNotificationType.Insert));
	            }
        	}
		}

        /// <summary>
        /// Handles RowDeleted: in ADO.NET the current values of a deleted DataRow cannot be read,
        /// so the notification is built from the row's original version.
        /// </summary>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
		{
        	DataRow row = e.Row;

  	        // delete uses the original reference, this is correct, a delete copys the original reference into the new reference
        	if( row != null && row.RowState == System.Data.DataRowState.Deleted )
            {
	            // The object passed on carries only hrdwr_id, so subscribers to a Delete
	            // notification must identify the record by that field.
	            DaoGcSysSneAo dao = mapOriginalPrimaryKeyToDao(row);
	            if (DaoUpdateEvent != null)
	            	DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneAo>(dao, ActiveDataNotificationType.Delete));
        	}
		}

        /// <summary>
        /// map original dataset to DAO object
        /// </summary>
        /// <param name="row">active data set</param>
        /// <returns>DaoGcSysSneAo object</returns>
        private static DaoGcSysSneAo mapOriginalPrimaryKeyToDao(DataRow row)
        {
			// Reads hrdwr_id through the original-version helper; every other property stays at
			// the value a new DaoGcSysSneAo holds.
			return new DaoGcSysSneAo
			{
				Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
			};
        }

        /// <summary>
        /// queryListActive, variant without excluded fieldnames
        /// </summary>
        /// <param name="identifier">primary key for select criterion</param>
        /// <returns>a singe DaoGcSysSneAo object</returns>
        public IList<DaoGcSysSneAo> QueryActiveList(DaoGcSysSneAoPrimaryKey identifier)
        {
        	// Passes the shared empty list, so no column is excluded, and the event handlers later
        	// convert with no exclusions as well.
        	return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// ReadActive, variant without excluded fieldnames
        /// </summary>
        /// <param name="identifier">primary key for select criterion</param>
        /// <returns>a singe DaoGcSysSneAo object</returns>
        public DaoGcSysSneAo ReadActiveObject(DaoGcSysSneAoPrimaryKey identifier)
        {
        	// Passes the shared empty list, so the single-record active read excludes no column
        	// and its handlers convert full rows.
        	return ReadActiveObject(identifier, emptyList);
        }

        #endregion

        #region Get methods
        /// <summary>
        /// Select records of the dbAgent table based on the passed primary key values
        /// "Get" defers from read since no data are read from the DB.
        /// </summary>
        /// <param name="identifier">primary key values</param>
        /// <returns>List of objects</returns>
        public IList<DaoGcSysSneAo> QueryList(DaoGcSysSneAoPrimaryKey identifier)
        {
        	// Delegates to the full QueryList with the empty list, so it still queries the
        	// database and adds no select field.
        	return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Read the record of the dbAgent table based on the given primary key
        /// </summary>
        /// <param name="identifier">primary key</param>
        /// <returns>object with database data</returns>
        public DaoGcSysSneAo ReadObject(DaoGcSysSneAoPrimaryKey identifier)
        {
        	// Delegates to the full ReadObject with the empty list, so it still queries the
        	// database and requires exactly one matching row.
        	return ReadObject(identifier, emptyList);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Dispose to remove tableAcessor
        /// </summary>
        public override void Dispose()
        {
	        // Only an active read stores a table, so for an accessor used only for static reads
	        // this Dispose does nothing.
	        if (_table != null)
	        {
	       		// A new delegate instance removes the earlier subscription, because delegates that
	       		// wrap the same method on the same target compare equal.
	       		_table.RowChanged -= new System.Data.DataRowChangeEventHandler(table_RowChanged);
		        _table.RowDeleted -= new System.Data.DataRowChangeEventHandler(table_RowDeleted);
		        _table.Dispose();
		        // Clearing the field makes a second Dispose call a no-op; _registerEvents is not
		        // reset.
		        _table = null;
	        }
        }
        #endregion
    }
}
