/*
 * Maps rows of the sys_dvi_ai table to DaoGcSysDviAi objects and back. It builds SQL with the
 * select, insert, update and delete builders and runs it on connection. Reads go through QueryList
 * or ReadObject: each builds a select from a primary key and an optional list of excluded columns,
 * fetches a DataTable, and converts each row with ConvertRecordToObject. The active variants set
 * _registerEvents first, so the same reads fetch an active table instead, keep it in _table, and
 * turn its RowChanged and RowDeleted events into DaoUpdateEvent notifications. Dispose detaches
 * those handlers and hands the table back to the connection, and every failure is traced, logged
 * and rethrown as DaoGcCommonException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Generated Data Access Class
	/// Modifications in this file, will be lost after regeneration / rebuild!
	/// </summary>
	internal class DaoGcSysDviAiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDviAi, DaoGcSysDviAiPrimaryKey>, IActiveTableAccessor<DaoGcSysDviAi,DaoGcSysDviAiPrimaryKey>
	{
		#region fields
		/// <summary>
		/// Shared by every instance as the list that excludes nothing; the overloads without an
		/// exclusion list and ConvertRecordToObject's null handling both fall back to it, and no
		/// shown code adds to it.
		/// </summary>
		private static List<string> emptyList = new List<string>();
		private Logging log = Logging.GetInstance();
		private const string dbTable = "sys_dvi_ai";
		
		/// <summary>
		/// Set only after an active read has attached its handlers, together with _con, and cleared
		/// again by Dispose; Dispose treats a non-null _table as the sign that there is something
		/// to release.
		/// </summary>
		private DataTable				_table = null;
		private RtrdbConnection			_con = null;
		/// <summary>
		/// Chooses between a static and an active table in both reads; set only by ReadActiveObject
		/// and QueryActiveList and never cleared in the shown code, which limits an accessor to one
		/// active query.
		/// </summary>
		private	bool					_registerEvents = false;
		/// <summary>
		/// Exclusion list kept from the active query, so rows arriving through table events are
		/// converted with the same columns left out as in the first read.
		/// </summary>
		private	IList<string>			_excludedFieldnames = emptyList;
		#endregion
		
		#region methods		
		#region Query related methods ---------------------------------------------
		/// <summary>
		/// Retrieve a List by using the SQL Keybase Selection Class.
		/// </summary>
		public   IList<DaoGcSysDviAi> QueryList(DaoGcSysDviAiPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Returns one element per fetched row, even for rows that fail to convert; i and sql
			// live outside the try so the outer error message can report the row index and
			// statement reached.
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			IList<DaoGcSysDviAi> lstObj = new List<DaoGcSysDviAi>();
			int i = 0;
			string sql = string.Empty;
			try
			{
				SqlSelectBuilder sqlSelect = new SqlSelectBuilder (dbTable);	
                sqlSelect.AddKeyBase(identifier);
				// With a null or empty exclusion list no field is added here and the column list
				// is left to SqlSelectBuilder; with, say, a list holding only "rawvalue", the
				// other eleven columns are added in this order.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id")) sqlSelect.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref")) sqlSelect.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status")) sqlSelect.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive")) sqlSelect.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type")) sqlSelect.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat")) sqlSelect.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("fracfs_value")) sqlSelect.AddSelectField("fracfs_value");
					if (!excludedFieldnames.Contains("rawvalue")) sqlSelect.AddSelectField("rawvalue");
					if (!excludedFieldnames.Contains("datatype")) sqlSelect.AddSelectField("datatype");
					if (!excludedFieldnames.Contains("scanenable")) sqlSelect.AddSelectField("scanenable");
					if (!excludedFieldnames.Contains("scanrate")) sqlSelect.AddSelectField("scanrate");
					if (!excludedFieldnames.Contains("dvi_id")) sqlSelect.AddSelectField("dvi_id");
				}
				sql = sqlSelect.ToString();
				
				trace.Debug(msg => string.Format(logInfoSql, sql));
			
				// Jetzt wird auf die Datenbank zugegriffen!
				DataTable table = null;
				// The active table is the one that later raises RowChanged and RowDeleted; the
				// static table is a one-off result.
				if (_registerEvents == false)
				{
					table =  connection.CreateStaticTable(sqlSelect);
				}
				else
				{
					table =  connection.CreateActiveTable(sqlSelect);				
				}
				
				// Die nachfolgende Zeile dient der Erkennung von Abfragefehlern (NULL-Referenz)
				trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
				
				// jetzt werden die Datensätze eingelesen!
				int recordIsValidCounter = 0;
				for(i=0; i<table.Rows.Count; i++)
				{
					DataRow row = table.Rows[i];
					// This fresh object is the one flagged and added when conversion throws,
					// because element is replaced only when ConvertRecordToObject returns.
					DaoGcSysDviAi element  = new DaoGcSysDviAi();
					try
					{
						element = ConvertRecordToObject(row, excludedFieldnames);
						lstObj.Add(element);
					}
					catch (Exception ex)
					{
						// A bad row does not stop the loop: with 10 rows of which 3 fail, the list
						// still holds 10 objects, 3 of them with RecordIsValid false and only the
						// error info set, and the counter ends at 3.
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
						lstObj.Add(element);
						recordIsValidCounter++;
						trace.Warn(msg => element.RecordIsInvalidInfo);
					}
				}
				// One summary error covers all failed rows; it is traced, but neither written to
				// the event log nor thrown.
				if (recordIsValidCounter > 0)
				{
					string error = string.Format(errCommonError2, " '" + recordIsValidCounter.ToString() + "' records found invalid", sql);
					trace.Error(msg => error);
				}
				
				#region this section must only be executed, when Events shall be used
				// Handlers are attached only after every row has been read, so changes made to the
				// table before this point reach no handler.
				if (_registerEvents == true)
				{
					table.RowChanged  += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted  += new DataRowChangeEventHandler(table_RowDeleted);
					_table = table;
					_con = connection;
				}
				#endregion
			}
			catch (Exception exc)
			{
				// Any failure, including a null table, is wrapped with the row index reached and
				// the SQL, so the caller gets DaoGcCommonException and no partial list.
				string error = string.Format(errCommonErrorLoop2, exc.Message, i.ToString(), sql);
				trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);			
			return lstObj;
		}
		#endregion Query related methods ---------------------------------------------
		
		#region Generic ReadObject, ... methods
        public  DaoGcSysDviAi ReadObject(DaoGcSysDviAiPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			string sql = string.Empty;
			// Stays null unless exactly one row matches; zero or several matching rows are treated
			// as an error, not as an empty result.
			DaoGcSysDviAi obj = null;
			try
			{
		        SqlSelectBuilder sqlSelect = new SqlSelectBuilder (dbTable);	
                sqlSelect.AddKeyBase(identifier);
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id")) sqlSelect.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref")) sqlSelect.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status")) sqlSelect.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive")) sqlSelect.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type")) sqlSelect.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat")) sqlSelect.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("fracfs_value")) sqlSelect.AddSelectField("fracfs_value");
					if (!excludedFieldnames.Contains("rawvalue")) sqlSelect.AddSelectField("rawvalue");
					if (!excludedFieldnames.Contains("datatype")) sqlSelect.AddSelectField("datatype");
					if (!excludedFieldnames.Contains("scanenable")) sqlSelect.AddSelectField("scanenable");
					if (!excludedFieldnames.Contains("scanrate")) sqlSelect.AddSelectField("scanrate");
					if (!excludedFieldnames.Contains("dvi_id")) sqlSelect.AddSelectField("dvi_id");
				}
				
				sql = sqlSelect.ToString();			
				// Jetzt wird auf die Datenbank zugegriffen!
				DataTable table = null;
				if (_registerEvents == false)
				{
					table =  connection.CreateStaticTable(sqlSelect);
				}
				else
				{
					table =  connection.CreateActiveTable(sqlSelect);				
				}
				
				// Die nachfolgende Zeile dient der Erkennung von Abfragefehlern (NULL-Referenz)
				trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
				
				// Es darf genau EIN Datensatz gefunden werden!
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					obj = ConvertRecordToObject(row, excludedFieldnames);
					
					#region this section must only be executed, when Events shall be used
					// Handlers are attached only when exactly one row matched; for any other count
					// the table is neither watched nor kept in _table.
					if (_registerEvents == true)
					{
						table.RowChanged  += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted  += new DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
						_con = connection;
					}
					#endregion
				}
				else 
				{
					// This exception is thrown inside the try, so the catch below takes it, wraps
					// it again with the SQL, and logs the error a second time.
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trace.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception exc)
			{
				string error = string.Format(errCommonError2, exc.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return obj;
		}
		#endregion
		
		#region ConvertRecordToObject
		private   DaoGcSysDviAi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			// A null list means nothing is excluded, so all twelve columns are read.
			if (excludedFieldnames == null) excludedFieldnames = emptyList;
			DaoGcSysDviAi obj = null;
			try
			{
				// Excluded columns are not read and keep the values a new DaoGcSysDviAi starts
				// with.
				obj = new DaoGcSysDviAi();
				if (excludedFieldnames.Contains("hrdwr_id") == false) 
					obj.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
				if (excludedFieldnames.Contains("adhref") == false) 
					obj.Adhref = GetInt32FromDbField("adhref", row);
				if (excludedFieldnames.Contains("status") == false) 
					obj.Status = GetInt32FromDbField("status", row);
				if (excludedFieldnames.Contains("exclusive") == false) 
					obj.Exclusive = GetBooleanFromDbField("exclusive", row);
				if (excludedFieldnames.Contains("type") == false) 
					obj.Type = GetInt32FromDbField("type", row);
				if (excludedFieldnames.Contains("chanformat") == false) 
					obj.Chanformat = GetInt32FromDbField("chanformat", row);
				if (excludedFieldnames.Contains("fracfs_value") == false) 
					obj.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
				if (excludedFieldnames.Contains("rawvalue") == false) 
					obj.Rawvalue = GetInt32FromDbField("rawvalue", row);
				if (excludedFieldnames.Contains("datatype") == false) 
					obj.Datatype = GetInt32FromDbField("datatype", row);
				if (excludedFieldnames.Contains("scanenable") == false) 
					obj.Scanenable = GetBooleanFromDbField("scanenable", row);
				if (excludedFieldnames.Contains("scanrate") == false) 
					obj.Scanrate = GetInt32FromDbField("scanrate", row);
				if (excludedFieldnames.Contains("dvi_id") == false) 
					obj.Dvi_id = GetInt32FromDbField("dvi_id", row);
			}
			catch (Exception exc)
			{
				// No SQL is known at this level, so "n.a." fills that slot of the message;
				// QueryList catches this exception row by row, while ReadObject and the event
				// handlers let it propagate.
				string error = string.Format(errCommonError2, exc.Message, "n.a.");
				trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return obj;
		}
		#endregion

		#region Create /Udate / Delete methods
		/// <summary>
		/// Aktualisiert ein vorhandenes Objekt in der Datenbank!
		/// </summary>
        public   bool UpdateObject(DaoGcSysDviAi obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			bool erg = false;
			string sql = string.Empty;
			try
			{
				// Only fields that obj reports through IsFieldUsed become values, so an object
				// with a few fields set writes just those columns.
				SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);
				if (obj.IsFieldUsed("hrdwr_id")) sqlUpdate.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				if (obj.IsFieldUsed("adhref")) sqlUpdate.AddValueField("adhref", obj.Adhref);
				if (obj.IsFieldUsed("status")) sqlUpdate.AddValueField("status", obj.Status);
				if (obj.IsFieldUsed("exclusive")) sqlUpdate.AddValueField("exclusive", obj.Exclusive);
				if (obj.IsFieldUsed("type")) sqlUpdate.AddValueField("type", obj.Type);
				if (obj.IsFieldUsed("chanformat")) sqlUpdate.AddValueField("chanformat", obj.Chanformat);
				if (obj.IsFieldUsed("fracfs_value")) sqlUpdate.AddValueField("fracfs_value", obj.Fracfs_value);
				if (obj.IsFieldUsed("rawvalue")) sqlUpdate.AddValueField("rawvalue", obj.Rawvalue);
				if (obj.IsFieldUsed("datatype")) sqlUpdate.AddValueField("datatype", obj.Datatype);
				if (obj.IsFieldUsed("scanenable")) sqlUpdate.AddValueField("scanenable", obj.Scanenable);
				if (obj.IsFieldUsed("scanrate")) sqlUpdate.AddValueField("scanrate", obj.Scanrate);
				if (obj.IsFieldUsed("dvi_id")) sqlUpdate.AddValueField("dvi_id", obj.Dvi_id);
			
				sql = sqlUpdate.ToString();
				
				trace.Debug(msg => string.Format(logInfoSql, sql));
				// hier ist der Zugriff auf die Datenbank
				connection.ExecuteNonQuery(sqlUpdate);	
				// True whenever ExecuteNonQuery returns without throwing; failure never yields
				// false because the catch rethrows, and any return value of ExecuteNonQuery is
				// ignored.
				erg = true;																	  
			}
			catch (Exception exc)
			{
				erg = false;
				string error = string.Format(errCommonError2, exc.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return erg;
		}
		
		/// <summary>
		/// Legt ein neues Objekt in der Datenbank an.
		/// </summary>
        public   bool InsertObject(DaoGcSysDviAi obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			bool erg = false;
			string sql = string.Empty;
			try
			{
				// As in UpdateObject, fields not reported by IsFieldUsed are not named in the
				// statement at all.
				SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);
				if (obj.IsFieldUsed("hrdwr_id")) sqlInsert.AddValueField("hrdwr_id", obj.Hrdwr_id);
				if (obj.IsFieldUsed("adhref")) sqlInsert.AddValueField("adhref", obj.Adhref);
				if (obj.IsFieldUsed("status")) sqlInsert.AddValueField("status", obj.Status);
				if (obj.IsFieldUsed("exclusive")) sqlInsert.AddValueField("exclusive", obj.Exclusive);
				if (obj.IsFieldUsed("type")) sqlInsert.AddValueField("type", obj.Type);
				if (obj.IsFieldUsed("chanformat")) sqlInsert.AddValueField("chanformat", obj.Chanformat);
				if (obj.IsFieldUsed("fracfs_value")) sqlInsert.AddValueField("fracfs_value", obj.Fracfs_value);
				if (obj.IsFieldUsed("rawvalue")) sqlInsert.AddValueField("rawvalue", obj.Rawvalue);
				if (obj.IsFieldUsed("datatype")) sqlInsert.AddValueField("datatype", obj.Datatype);
				if (obj.IsFieldUsed("scanenable")) sqlInsert.AddValueField("scanenable", obj.Scanenable);
				if (obj.IsFieldUsed("scanrate")) sqlInsert.AddValueField("scanrate", obj.Scanrate);
				if (obj.IsFieldUsed("dvi_id")) sqlInsert.AddValueField("dvi_id", obj.Dvi_id);
			
				sql = sqlInsert.ToString();
				
				trace.Debug(msg => string.Format(logInfoSql, sql));
				// hier ist der Zugriff auf die Datenbank
				connection.ExecuteNonQuery(sqlInsert);
				// Same contract as UpdateObject: true on success, otherwise DaoGcCommonException.
				erg = true;
			}
			catch (Exception exc)
			{
				erg = false;
				string error = string.Format(errCommonError2, exc.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return erg;
		}

		/// <summary>
		/// Löscht ein vorhandenes Objekt in der Datenbank.
		/// </summary>
        public   bool DeleteObject(DaoGcSysDviAi obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			bool erg = false;
			string sql = "";
			try
			{
				SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable);
				// The row is identified by hrdwr_id alone; no other field of obj is read, so an
				// object holding only that id is enough to delete.
				sqlDelete.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
			
				sql = sqlDelete.ToString();
				
				trace.Debug(msg => string.Format(logInfoSql, sql));
				// hier ist der Zugriff auf die Datenbank
				connection.ExecuteNonQuery(sqlDelete);
				erg = true;
			}
			catch (Exception exc)
			{
				erg = false;
				string error = string.Format(errCommonError2, exc.Message, sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => logInfoEnd2);
			return erg;
		}
		#endregion Create /Udate / Delete methods

		#region IDaoAccessor Members --- experimental use only!!!!
		
		/// <summary>
		/// Creates a fresh Data object
		/// </summary>
        public   DaoGcSysDviAi CreateObject()
		{
			// Returns a new object without touching the database or any state of the accessor.
			DaoGcSysDviAi obj = new DaoGcSysDviAi();
			return obj;
		}
		#endregion

		#region ITableAccessor<DaoGcSysDviAi, DaoGcSysDviAiPrimaryKey> Members

        public DaoGcSysDviAi ReadActiveObject(DaoGcSysDviAiPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Any earlier active call counts, successful or not, because _registerEvents is set
			// before the read and stays set when the read throws.
			if (this._registerEvents == true)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}

			this._registerEvents = true;
			this._excludedFieldnames = excludedFieldnames;
            // ReadObject now sees _registerEvents as true, so it fetches an active table and
            // attaches the handlers if exactly one row matched.
            return ReadObject(identifier, excludedFieldnames);
		}

		public IList<DaoGcSysDviAi> QueryActiveList(DaoGcSysDviAiPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (this._registerEvents == true)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			
			this._registerEvents = true;
			this._excludedFieldnames = excludedFieldnames;
			// QueryList now sees _registerEvents as true, so it fetches an active table and
			// attaches the handlers after reading all rows.
			return QueryList(identifier, excludedFieldnames);
		}

        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only Modified and Added rows are reported; other states, such as Unchanged, raise
            // nothing. Rows are converted with the exclusion list of the active query, so events
            // carry the same columns as the first read.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcSysDviAi daoUpdated = ConvertRecordToObject(row, this._excludedFieldnames);
                // Checked for null because an event without subscribers has no delegate to invoke.
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAi>(daoUpdated, ActiveDataNotificationType.EVENT_UPDATE));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSysDviAi daoNew = ConvertRecordToObject(row, this._excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAi>(daoNew, ActiveDataNotificationType.EVENT_INSERT));
                }
            }
        }

        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Rows in any state other than Deleted are ignored by this handler.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // use original primary key data, since detected data will normally be missing, when a DELETE_EVENT has been triggered
                DaoGcSysDviAi daoRemoved = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDviAi>(daoRemoved, ActiveDataNotificationType.EVENT_DELETE));
                }
            }
        }

        /// <summary>
        /// Builds an object carrying only Hrdwr_id, read from the row's original version; every
        /// other field keeps its default, so subscribers to EVENT_DELETE can rely on that id alone.
        /// </summary>
        private static DaoGcSysDviAi mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcSysDviAi daoRemoved = new DaoGcSysDviAi();
            daoRemoved.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            return daoRemoved;
        }

        /// <summary>
        /// Raised synchronously from the table handlers, on whatever thread changes the active
        /// table, for updates, inserts and deletes of watched rows.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysDviAi>> DaoUpdateEvent;


        #endregion

		#region receive RTR objects in object style --- experimental use only!!!!


        /// <summary>
        /// The overloads without an exclusion list pass emptyList, so no column is excluded.
        /// </summary>
        public IList<DaoGcSysDviAi> QueryActiveList(DaoGcSysDviAiPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSysDviAi ReadActiveObject(DaoGcSysDviAiPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSysDviAi> QueryList(DaoGcSysDviAiPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        public DaoGcSysDviAi ReadObject(DaoGcSysDviAiPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        public override void Dispose()
        {
            // Does nothing unless an active query attached its handlers; _registerEvents is left
            // set, so the accessor still refuses another active query afterwards.
            if (_table != null)
            {
                // Removing with new delegate instances works because delegates compare equal when
                // they target the same method on the same object. The table is then removed from
                // _con, the connection that created it, before both references are dropped.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                
                // DEACTIVATE TABLE
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
		#endregion
		#endregion
    }
}
