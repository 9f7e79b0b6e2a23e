/*
 * Maps rows of the database table "analyzer" to DaoGcAnalyzer objects and back: reads build a
 * SqlSelectBuilder, run it through the inherited connection and convert each DataRow with
 * ConvertRecordToObject, while insert, update and delete build the matching SQL builder from the
 * fields the object reports as used. The _registerEvents flag decides whether reads get a static
 * table or an active one, whose RowChanged and RowDeleted events are turned into DaoUpdateEvent
 * notifications. QueryActiveList and ReadActiveObject set that flag and the stored exclusion list
 * before delegating, and Dispose detaches and releases the one table kept in _table. Failures are
 * logged twice and rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{

	internal class DaoGcAnalyzerAccessor : DBAccessBase, ITableAccessorEx<DaoGcAnalyzer, DaoGcAnalyzerPrimaryKey>
	{
		/// <summary>
		/// Table name handed to every SQL builder in this accessor, so all reads and writes target
		/// this one table.
		/// </summary>
		const string dbTable = "analyzer";
		
		/// <summary>
		/// Event-log sink used next to the trace in every catch block, so each error is both traced
		/// and logged before being rethrown.
		/// </summary>
		Logging log = Logging.GetInstance();
		
		/// <summary>
		/// Returns every row the key selects, one object per row in table order. A row that fails
		/// conversion does not abort the query: it is still added, flagged with RecordIsValid false
		/// and an explanation, so callers must check that flag.
		/// </summary>
		public IList<DaoGcAnalyzer> QueryList(DaoGcAnalyzerPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace 	trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			
			IList<DaoGcAnalyzer> list = new List<DaoGcAnalyzer>();
			int 	index 		= 0;		
			string 	sql			= string.Empty;				 
			try{				

				SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);				
				selectBuilder.AddKeyBase(identifier);
				// Columns are named only when some are excluded; when the list is null or empty,
				// no select field is added here. Example: excluding just "status" adds the other
				// 14 of the 15 columns.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("anlz_id")) { selectBuilder.AddSelectField("anlz_id"); }
					if (!excludedFieldnames.Contains("anlz_name")) { selectBuilder.AddSelectField("anlz_name"); }
					if (!excludedFieldnames.Contains("type")) { selectBuilder.AddSelectField("type"); }
					if (!excludedFieldnames.Contains("ip_address")) { selectBuilder.AddSelectField("ip_address"); }
					if (!excludedFieldnames.Contains("loop")) { selectBuilder.AddSelectField("loop"); }
					if (!excludedFieldnames.Contains("unit")) { selectBuilder.AddSelectField("unit"); }
					if (!excludedFieldnames.Contains("status")) { selectBuilder.AddSelectField("status"); }
					if (!excludedFieldnames.Contains("local_ip")) { selectBuilder.AddSelectField("local_ip"); }
					if (!excludedFieldnames.Contains("adhref")) { selectBuilder.AddSelectField("adhref"); }
					if (!excludedFieldnames.Contains("remref")) { selectBuilder.AddSelectField("remref"); }
					if (!excludedFieldnames.Contains("hae_app")) { selectBuilder.AddSelectField("hae_app"); }
					if (!excludedFieldnames.Contains("hae_strm")) { selectBuilder.AddSelectField("hae_strm"); }
					if (!excludedFieldnames.Contains("hae_evt")) { selectBuilder.AddSelectField("hae_evt"); }
					if (!excludedFieldnames.Contains("version")) { selectBuilder.AddSelectField("version"); }
					if (!excludedFieldnames.Contains("last_broadcast")) { selectBuilder.AddSelectField("last_broadcast"); }
				}
				sql			= selectBuilder.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));

				DataTable table = null;
				// With events requested the table comes from CreateActiveTable, otherwise from
				// CreateStaticTable; _registerEvents is set beforehand by QueryActiveList.
				if (!_registerEvents) { table = connection.CreateStaticTable(selectBuilder); } else { table = connection.CreateActiveTable(selectBuilder); }
				trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

				// Despite its name, this counts the rows that failed conversion, and a count above
				// zero produces one summary error after the loop.
				int recordIsValidCounter = 0;
				for (index = 0; index < table.Rows.Count; index++)
				{
					DataRow row = table.Rows[index];
					// Created before the conversion so the catch block below has an object to flag
					// when ConvertRecordToObject throws.
					DaoGcAnalyzer element = new DaoGcAnalyzer();
					try	{
						element = ConvertRecordToObject(row, excludedFieldnames);
						list.Add(element);
					} catch (Exception e) {
						element.RecordIsValid = false;
						// The message carries the failing row index and the SQL text, so a bad row
						// can be located in the result set.
						element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, index.ToString(), sql);
						list.Add(element);
						recordIsValidCounter++;
						trace.Warn(msg => element.RecordIsInvalidInfo);
					}
				}
				if (recordIsValidCounter > 0)
				{
					trace.Error(msg => string.Format(errCommonError2, 
						string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()),
						sql));
				}
				// Handlers are attached only after every row is loaded, so the initial fill does
				// not raise DaoUpdateEvent, and the table is kept in _table for Dispose to detach
				// later.
				if (_registerEvents)
				{
					table.RowChanged 		+= new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted 		+= new DataRowChangeEventHandler(table_RowDeleted);
					_table 					= table;
				}
				
			} catch (Exception e) {
				
				// Reached for failures outside the per-row handling, such as building or running
				// the query; index holds the loop position at that point, 0 if the loop never
				// started.
				string error = string.Format(errCommonErrorLoop2, e.Message, index.ToString(), sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
				
			}
			trace.Debug(msg => logInfoEnd2);
			return list;			
		}

		/// <summary>
		/// Reads exactly one object for the key; zero or several matching rows are treated as an
		/// error, and the method returns only with a converted object or throws.
		/// </summary>
		public DaoGcAnalyzer ReadObject(DaoGcAnalyzerPrimaryKey identifier, IList<string> excludedFieldnames)
		{			
			CS3Trace 	trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);				
			
			string sql	=	string.Empty;			
			DaoGcAnalyzer obj 	= null;			
			try
			{				
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);								
				selectBuilder.AddKeyBase(identifier);
				// Same column selection rule as in QueryList: names are added only when at least
				// one field is excluded.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("anlz_id")) { selectBuilder.AddSelectField("anlz_id"); }
					if (!excludedFieldnames.Contains("anlz_name")) { selectBuilder.AddSelectField("anlz_name"); }
					if (!excludedFieldnames.Contains("type")) { selectBuilder.AddSelectField("type"); }
					if (!excludedFieldnames.Contains("ip_address")) { selectBuilder.AddSelectField("ip_address"); }
					if (!excludedFieldnames.Contains("loop")) { selectBuilder.AddSelectField("loop"); }
					if (!excludedFieldnames.Contains("unit")) { selectBuilder.AddSelectField("unit"); }
					if (!excludedFieldnames.Contains("status")) { selectBuilder.AddSelectField("status"); }
					if (!excludedFieldnames.Contains("local_ip")) { selectBuilder.AddSelectField("local_ip"); }
					if (!excludedFieldnames.Contains("adhref")) { selectBuilder.AddSelectField("adhref"); }
					if (!excludedFieldnames.Contains("remref")) { selectBuilder.AddSelectField("remref"); }
					if (!excludedFieldnames.Contains("hae_app")) { selectBuilder.AddSelectField("hae_app"); }
					if (!excludedFieldnames.Contains("hae_strm")) { selectBuilder.AddSelectField("hae_strm"); }
					if (!excludedFieldnames.Contains("hae_evt")) { selectBuilder.AddSelectField("hae_evt"); }
					if (!excludedFieldnames.Contains("version")) { selectBuilder.AddSelectField("version"); }
					if (!excludedFieldnames.Contains("last_broadcast")) { selectBuilder.AddSelectField("last_broadcast"); }
				}
				sql			= selectBuilder.ToString();
				DataTable table = null;
				if (!_registerEvents) { table = connection.CreateStaticTable(selectBuilder);
				} else {
					table = connection.CreateActiveTable(selectBuilder);
				}
				trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
				// Only a single matching row is accepted; with 0 or 2 rows the message reports
				// that count and a DaoGcCommonException follows.
				if(table.Rows.Count == 1){
																													
					DataRow row = table.Rows[0];
					DaoGcAnalyzer item = ConvertRecordToObject(row, excludedFieldnames);
					obj = item;
					
					// As in QueryList, the active table is watched only after a successful read,
					// and only when it held the single expected row.
					if (_registerEvents)
					{
						table.RowChanged 		+= new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted 		+= new DataRowChangeEventHandler(table_RowDeleted);
						_table 					= table;
					}
					
				}else{
					
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trace.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);										
				}
				
			}	catch(Exception e)	{
				
				string error	=	string.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);	
			}
			trace.Debug(msg => logInfoEnd2);
			return obj;
		}		

		/// <summary>
		/// Copies each non-excluded column of the row into a new DaoGcAnalyzer; excluded properties
		/// are left untouched, and any failure is logged and rethrown as DaoGcCommonException.
		/// </summary>
		private DaoGcAnalyzer ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
			CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => logInfoBeg2);
			// A null exclusion list is replaced by the shared empty list, so all 15 columns are
			// read in that case.
			if (excludedFieldnames == null) { excludedFieldnames = emptyList; }
			DaoGcAnalyzer 	element	= null;			
			try
			{
				element = new DaoGcAnalyzer();
				// anlz_id falls back to 0 and the string columns to null through the explicit
				// default argument; the other integer columns and last_broadcast use overloads
				// without one.
				if (!excludedFieldnames.Contains("anlz_id")) { element.Anlz_id = GetInt32FromDbField("anlz_id", row, 0); }
				if (!excludedFieldnames.Contains("anlz_name")) { element.Anlz_name = GetStringFromDbField("anlz_name", row, null); }
				if (!excludedFieldnames.Contains("type")) { element.Type = GetInt32FromDbField("type", row); }
				if (!excludedFieldnames.Contains("ip_address")) { element.Ip_address = GetStringFromDbField("ip_address", row, null); }
				if (!excludedFieldnames.Contains("loop")) { element.Loop = GetInt32FromDbField("loop", row); }
				if (!excludedFieldnames.Contains("unit")) { element.Unit = GetInt32FromDbField("unit", row); }
				if (!excludedFieldnames.Contains("status")) { element.Status = GetInt32FromDbField("status", row); }
				if (!excludedFieldnames.Contains("local_ip")) { element.Local_ip = GetInt32FromDbField("local_ip", row); }
				if (!excludedFieldnames.Contains("adhref")) { element.Adhref = GetInt32FromDbField("adhref", row); }
				if (!excludedFieldnames.Contains("remref")) { element.Remref = GetStringFromDbField("remref", row, null); }
				if (!excludedFieldnames.Contains("hae_app")) { element.Hae_app = GetInt32FromDbField("hae_app", row); }
				if (!excludedFieldnames.Contains("hae_strm")) { element.Hae_strm = GetInt32FromDbField("hae_strm", row); }
				if (!excludedFieldnames.Contains("hae_evt")) { element.Hae_evt = GetInt32FromDbField("hae_evt", row); }
				if (!excludedFieldnames.Contains("version")) { element.Version = GetStringFromDbField("version", row, null); }
				if (!excludedFieldnames.Contains("last_broadcast")) { element.Last_broadcast = GetDateTimeFromDbField("last_broadcast", row); }
				
			} catch(Exception e) {
				string error = string.Format(errCommonError2, e.Message, "n.a.");
				trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);		
			}
			trace.Debug(msg => logInfoEnd2);
            return element;			
        }
										
		/// <summary>
		/// Writes only the properties for which IsFieldUsed is true; the method either returns true
		/// after the statement runs or throws, since its catch always rethrows.
		/// </summary>
		public bool UpdateObject(DaoGcAnalyzer obj)
		{
			CS3Trace 	trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());										
			
			bool retVal = false;
			string sql = string.Empty;						
			try
			{						
				SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder(dbTable);				
				// anlz_id is the only field passed with the extra true argument, while every other
				// field uses the two-argument overload.
				if (obj.IsFieldUsed("anlz_id")) { updateBuilder.AddValueField("anlz_id", obj.Anlz_id, true); }
				if (obj.IsFieldUsed("anlz_name")) { updateBuilder.AddValueField("anlz_name", obj.Anlz_name); }
				if (obj.IsFieldUsed("type")) { updateBuilder.AddValueField("type", obj.Type); }
				if (obj.IsFieldUsed("ip_address")) { updateBuilder.AddValueField("ip_address", obj.Ip_address); }
				if (obj.IsFieldUsed("loop")) { updateBuilder.AddValueField("loop", obj.Loop); }
				if (obj.IsFieldUsed("unit")) { updateBuilder.AddValueField("unit", obj.Unit); }
				if (obj.IsFieldUsed("status")) { updateBuilder.AddValueField("status", obj.Status); }
				if (obj.IsFieldUsed("local_ip")) { updateBuilder.AddValueField("local_ip", obj.Local_ip); }
				if (obj.IsFieldUsed("adhref")) { updateBuilder.AddValueField("adhref", obj.Adhref); }
				if (obj.IsFieldUsed("remref")) { updateBuilder.AddValueField("remref", obj.Remref); }
				if (obj.IsFieldUsed("hae_app")) { updateBuilder.AddValueField("hae_app", obj.Hae_app); }
				if (obj.IsFieldUsed("hae_strm")) { updateBuilder.AddValueField("hae_strm", obj.Hae_strm); }
				if (obj.IsFieldUsed("hae_evt")) { updateBuilder.AddValueField("hae_evt", obj.Hae_evt); }
				if (obj.IsFieldUsed("version")) { updateBuilder.AddValueField("version", obj.Version); }
				if (obj.IsFieldUsed("last_broadcast")) { updateBuilder.AddValueField("last_broadcast", obj.Last_broadcast); }
				sql			= updateBuilder.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				
				// The SQL text was taken from the builder before this call so the catch block can
				// include it in the error message.
				connection.ExecuteNonQuery(updateBuilder);
				retVal = true;
				
			}	catch (Exception e) {
				retVal = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);				
			}
		    trace.Debug(msg => logInfoEnd2);
			return retVal;
		}

		/// <summary>
		/// Inserts a row built from the used fields only, including anlz_id when used; it returns
		/// true on success or throws a DaoGcCommonException.
		/// </summary>
		public bool InsertObject(DaoGcAnalyzer obj)
		{
			CS3Trace 	trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());										
			
			bool retVal = false;
			string sql = string.Empty;			
			try
			{					
				SqlInsertBuilder insertBuilder = new SqlInsertBuilder(dbTable);					
				if (obj.IsFieldUsed("anlz_id")) { insertBuilder.AddValueField("anlz_id", obj.Anlz_id); }
				if (obj.IsFieldUsed("anlz_name")) { insertBuilder.AddValueField("anlz_name", obj.Anlz_name); }
				if (obj.IsFieldUsed("type")) { insertBuilder.AddValueField("type", obj.Type); }
				if (obj.IsFieldUsed("ip_address")) { insertBuilder.AddValueField("ip_address", obj.Ip_address); }
				if (obj.IsFieldUsed("loop")) { insertBuilder.AddValueField("loop", obj.Loop); }
				if (obj.IsFieldUsed("unit")) { insertBuilder.AddValueField("unit", obj.Unit); }
				if (obj.IsFieldUsed("status")) { insertBuilder.AddValueField("status", obj.Status); }
				if (obj.IsFieldUsed("local_ip")) { insertBuilder.AddValueField("local_ip", obj.Local_ip); }
				if (obj.IsFieldUsed("adhref")) { insertBuilder.AddValueField("adhref", obj.Adhref); }
				if (obj.IsFieldUsed("remref")) { insertBuilder.AddValueField("remref", obj.Remref); }
				if (obj.IsFieldUsed("hae_app")) { insertBuilder.AddValueField("hae_app", obj.Hae_app); }
				if (obj.IsFieldUsed("hae_strm")) { insertBuilder.AddValueField("hae_strm", obj.Hae_strm); }
				if (obj.IsFieldUsed("hae_evt")) { insertBuilder.AddValueField("hae_evt", obj.Hae_evt); }
				if (obj.IsFieldUsed("version")) { insertBuilder.AddValueField("version", obj.Version); }
				if (obj.IsFieldUsed("last_broadcast")) { insertBuilder.AddValueField("last_broadcast", obj.Last_broadcast); }
				sql			= insertBuilder.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				
				connection.ExecuteNonQuery(insertBuilder);
				retVal = true;
				
			}	catch (Exception e) {
				retVal = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);				
			}
		    trace.Debug(msg => logInfoEnd2);
			return retVal;
		}
		
		/// <summary>
		/// Deletes by anlz_id alone, so only that property of obj matters; every other property is
		/// ignored.
		/// </summary>
		public bool DeleteObject(DaoGcAnalyzer obj)
		{
			CS3Trace 	trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());										
									
			bool retVal = false;   
			string sql				= "";
			try
			{		              				
				SqlDeleteBuilder deleteBuilder 	= new SqlDeleteBuilder(dbTable);                                                				
				deleteBuilder.AddValueArgument("anlz_id", obj.Anlz_id);
				sql 	= deleteBuilder.ToString();
				trace.Debug(msg => string.Format(logInfoSql, sql));
				
			    connection.ExecuteNonQuery(deleteBuilder);	
				retVal = true;
			
		    } catch (Exception e) {
				retVal = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);		
		    }		   
		    trace.Debug(msg => logInfoEnd2);		    		    
		    return retVal;
		}
		
        /// <summary>
        /// Returns a new, unpopulated object without touching the database.
        /// </summary>
        public DaoGcAnalyzer CreateObject()
        {
            return new DaoGcAnalyzer();
        }

        /// <summary>
        /// Active variant of QueryList: the flag and the exclusion list must be set before the
        /// call, because QueryList reads _registerEvents to choose an active table and attach
        /// handlers, and the handlers later convert rows with _excludedFieldnames.
        /// </summary>
        public IList<DaoGcAnalyzer> QueryActiveList(DaoGcAnalyzerPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // An accessor can watch one active query at a time, since it keeps a single _table and
            // a single exclusion list.
            if (_registerEvents) { throw new Exception("Events already registered! One Accessor is only capable of one active query."); }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }
        
		/// <summary>
		/// Active variant of ReadObject, with the same guard and the same order: flag and
		/// exclusions first, then the read.
		/// </summary>
		public DaoGcAnalyzer ReadActiveObject(DaoGcAnalyzerPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents) { throw new Exception("Events already registered! One Accessor is only capable of one active query."); }

			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}

		#region Event handling
		
		/// <summary>
		/// Raised from the watched table's row events, carrying the converted object and whether it
		/// was an update, insert or delete.
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcAnalyzer>> DaoUpdateEvent;

		/// <summary>
		/// Turns a changed row of the watched table into an Update or Insert notification,
		/// depending on the row state, converting it with the exclusion list stored when the active
		/// query started.
		/// </summary>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcAnalyzer element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GenericEventArgs<DaoGcAnalyzer>(element, ActiveDataNotificationType.Update)); };
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcAnalyzer element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GenericEventArgs<DaoGcAnalyzer>(element, ActiveDataNotificationType.Insert)); };
            }
        }

        /// <summary>
        /// Turns a deleted row into a Delete notification whose object carries only the key.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcAnalyzer element = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null) { DaoUpdateEvent(this, new GenericEventArgs<DaoGcAnalyzer>(element, ActiveDataNotificationType.Delete)); }
            }
        }

        /// <summary>
        /// A deleted DataRow has no current version to read, so only anlz_id is taken, through the
        /// helper for original field values.
        /// </summary>
        private static DaoGcAnalyzer mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcAnalyzer() { Anlz_id = DataConversionHelper.GetInt32FromOriginalDbField("anlz_id", row) };
        }
		#endregion
		
		#region Interface ITableAccessor
		
		/// <summary>
		/// Convenience overload: passes the shared empty list, so every column is selected and
		/// converted.
		/// </summary>
		public IList<DaoGcAnalyzer> QueryActiveList( DaoGcAnalyzerPrimaryKey identifier)
		{
			return QueryActiveList(identifier, emptyList);
		}
		
		public DaoGcAnalyzer ReadActiveObject( DaoGcAnalyzerPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}
		
		/// <summary>
		/// Convenience overload with no exclusions; the empty list skips explicit column selection
		/// and makes ConvertRecordToObject read all 15 columns.
		/// </summary>
		public IList<DaoGcAnalyzer> QueryList( DaoGcAnalyzerPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}
		
		public DaoGcAnalyzer ReadObject( DaoGcAnalyzerPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}

		#endregion
        
        #region Interface IDisposable

        /// <summary>
        /// Detaches both row handlers and disposes the watched table; with no active query _table
        /// is null and nothing happens.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // Removal with a new delegate works because delegates compare equal when they have
                // the same target instance and method.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }            
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Table watched for row events; it is set only after an active read succeeds, and cleared
        /// by Dispose.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Set by QueryActiveList or ReadActiveObject; while true, reads use active tables and
        /// attach handlers.
        /// </summary>
        private Boolean _registerEvents;
        private IList<String> _excludedFieldnames = emptyList;
        /// <summary>
        /// Static, so it is initialized before the instance field above that refers to it; one
        /// instance is shared by every accessor and every call that has no exclusions.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        #endregion
    }
}
