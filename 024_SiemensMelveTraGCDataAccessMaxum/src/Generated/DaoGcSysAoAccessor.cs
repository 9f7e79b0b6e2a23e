using System;
using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

#pragma warning disable 219, 162, 168

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	///<summary>
	/// from sys_ao
	///</summary>
	internal class DaoGcSysAoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAo, DaoGcSysAoPrimaryKey>, IActiveTableAccessor<DaoGcSysAo, DaoGcSysAoPrimaryKey>
	{
		/// <summary>
		/// Shared by every instance and handed out as the "exclude nothing" list by the short
		/// overloads and by ConvertRecordToObject; nothing here adds to it, and it has to stay
		/// empty for those calls to read every field.
		/// </summary>
		private static List<string> emptyList = new List<string>();
		private Logging log = Logging.GetInstance();
		private const string dbTable = "sys_ao";
		
		

		private System.Data.DataTable _table;		
		/// <summary>
		/// Exclusions for the active query, kept so change notifications map rows with the same
		/// fields as the first read. Until an active query starts it holds emptyList.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;
		
		/// <summary>
		/// Set only by ReadActiveObject or QueryActiveList and never cleared, not even by Dispose,
		/// so an accessor serves at most one active query in its lifetime.
		/// </summary>
		private bool _registerEvents;
		private EventHandler<GenericEventArgs<DaoGcSysAo>> _DaoUpdateEvent;

		/// <summary>
		/// This query returns a list of Dao objects for a given primary key table object.
		/// </summary>
		/// <param name="identifier">PrimaryKey object that points to a certain dataset.</param>
		/// <param name="excludedFieldnames">List of fields that will be loaded. All field not named there will not be loaded.</param>
		/// <returns>List of Objects of type DaoGcSysAo</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>

		public IList<DaoGcSysAo> QueryList(DaoGcSysAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// The result list has one entry per returned row, valid or not; rows that fail to map
			// come back flagged through RecordIsValid instead of failing the whole call.
			var t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			IList<DaoGcSysAo> coll = new List<DaoGcSysAo>();
			// Declared outside the try so the outer catch can report the row reached; a failure
			// before the loop reports row 0.
			int i = 0;
			string sql = string.Empty;
			try
			{
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
				selectBuilder.AddKeyBase(identifier);
			
				// With a null or empty list no select field is named and the column choice is left
				// to SqlSelectBuilder. A non-empty list names every field not excluded, and
				// ConvertRecordToObject must skip the same fields, so both lists of field names
				// have to change together.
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
				if (!excludedFieldnames.Contains("rampable"))
				{
					selectBuilder.AddSelectField("rampable");
				}
				if (!excludedFieldnames.Contains("datatype"))
				{
					selectBuilder.AddSelectField("datatype");
				}
				}
				sql = selectBuilder.ToString();				
				t.Debug(msg => string.Format(logInfoSql, sql));
									   					
				DataTable table = null;
				// The active table is used only after QueryActiveList has set the flag; a plain
				// QueryList call gets a static table.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectBuilder);					
				}
				else
				{
					table = connection.CreateActiveTable(selectBuilder);
				}				
				t.Info(msg => string.Format( logInfoCnt, table.Rows.Count.ToString()));
				// Counts rows that failed conversion, not valid ones; it feeds the summary error
				// below.
				int recordIsValidCounter = 0;
				for (i = 0; i < table.Rows.Count; i++)
				{					
					DataRow row = table.Rows[i];
					// Created before the try so the catch still holds an object to flag. When the
					// conversion throws, obj stays this fresh object, so an invalid entry carries
					// no field values, only the error text.
					DaoGcSysAo obj = new DaoGcSysAo();
					try
					{
					 	obj = ConvertRecordToObject(row, excludedFieldnames);										
						coll.Add(obj);
					}
					 /// Here the IntelliSense doesn't recognize some Exceptions as possible exceptions.
					 /// This is OK - nevertheless we need to wrap them into our own type.
					catch (Exception ex)
					{
						obj.RecordIsValid = false;
						obj.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
						coll.Add(obj);
						recordIsValidCounter++;
						t.Warn(msg => obj.RecordIsInvalidInfo );
					}
				}
			    if (recordIsValidCounter > 0)
				{					
					// One summary error after the per-row warnings, logged only when at least one
					// row failed.
					t.Error(msg =>  String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}
				//Register Events, only in active query
				if (_registerEvents)
				{
					// Handlers are attached after the initial rows are mapped, so only later
					// changes to the table reach subscribers. The table is kept so Dispose can
					// detach them.
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					_table = table;
				}				
			}
			 /// Here the IntelliSense doesn't recognize some Exceptions as possible exceptions.
			 /// This is OK - nevertheless we need to wrap them into our own type.
			catch (Exception ex)
			{
				 // Uses the loop message with the row index, unlike ReadObject, so a failure can
				 // be traced to a row.
				 string error  = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
				t.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error,ex);
			}
			t.Debug(msg => logInfoEnd2);
			return coll;
		}

		/// <summary>
		///  This query returns exact one Dao object for a given primary key table object.
		/// </summary>
		/// <param name="identifier">PrimaryKey object that points to a certain dataset.</param>
		/// <param name="excludedFieldnames">List of fields that will be loaded. All field not named there will not be loaded.</param>
		/// <returns> DaoGcSysAo object</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>				
		public DaoGcSysAo ReadObject(DaoGcSysAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			var t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			string sql = string.Empty;
			DaoGcSysAo result = null;
			try
			{
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
				selectBuilder.AddKeyBase(identifier);
			
				// Same field list as QueryList; keep the two in step with ConvertRecordToObject.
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
				if (!excludedFieldnames.Contains("rampable"))
				{
					selectBuilder.AddSelectField("rampable");
				}
				if (!excludedFieldnames.Contains("datatype"))
				{
					selectBuilder.AddSelectField("datatype");
				}
				}
				sql = selectBuilder.ToString();				

				DataTable table = null;
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectBuilder);
				}
				else
				{
					table = connection.CreateActiveTable(selectBuilder);
				}
				t.Info(msg => String.Format(logInfoCnt, table.Rows.Count));
				// Exactly one row is required; zero or several rows raise an error. That throw is
				// inside the try, so it is caught below and wrapped a second time in
				// errCommonError2.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					DaoGcSysAo obj = ConvertRecordToObject(row, excludedFieldnames);
					result = obj;					
					//Register Events, only in active query
					if (_registerEvents)
					{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
					}
				}
				else
				{
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());

					t.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			 /// Here the IntelliSense doesn't recognize some Exceptions as possible exceptions.
			 /// This is OK - nevertheless we need to wrap them into our own type.
			catch (Exception ex)
			{
				string error = String.Format(errCommonError2, ex.Message, sql);
				t.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			t.Debug(msg => logInfoEnd2);
			return result;
		}

		/// <summary>
		/// Creates an object out of a dataset row. As well internally used functions and as external available.
		/// </summary>
		/// <param name="row">Row of data that will be mapped.</param>
		/// <param name="excludedFieldnames">List of fields that will be loaded. All field not named there will not be loaded.</param>
		/// <returns>DaoObject which is loaded with the values of the database record</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>						
		private DaoGcSysAo ConvertRecordToObject(System.Data.DataRow row, IList<string> excludedFieldnames)
		{
			var t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			// Null means "exclude nothing"; swapping in the empty list lets the Contains checks
			// run without a null test.
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}
			DaoGcSysAo entity = null;
			try
			{			
				entity = new DaoGcSysAo();
				// Each excluded field is left at the DaoGcSysAo default. A field that is not
				// excluded but missing from the row makes the Get call fail, which lands in the
				// catch below.
				if (!excludedFieldnames.Contains("hrdwr_id"))
				{
					entity.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
				}
				if (!excludedFieldnames.Contains("adhref"))
				{
					entity.Adhref = GetInt32FromDbField("adhref", row);
				}
				if (!excludedFieldnames.Contains("status"))
				{
					entity.Status = GetInt32FromDbField("status", row);
				}
				if (!excludedFieldnames.Contains("exclusive"))
				{
					entity.Exclusive = GetBooleanFromDbField("exclusive", row);
				}
				if (!excludedFieldnames.Contains("type"))
				{
					entity.Type = GetInt32FromDbField("type", row);
				}
				if (!excludedFieldnames.Contains("chanformat"))
				{
					entity.Chanformat = GetInt32FromDbField("chanformat", row);
				}
				if (!excludedFieldnames.Contains("timestamp"))
				{
					entity.Timestamp = GetDateTimeFromDbField("timestamp", row);
				}
				if (!excludedFieldnames.Contains("fracfs_value"))
				{
					entity.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
				}
				if (!excludedFieldnames.Contains("rawvalue"))
				{
					entity.Rawvalue = GetInt32FromDbField("rawvalue", row);
				}
				if (!excludedFieldnames.Contains("rampable"))
				{
					entity.Rampable = GetBooleanFromDbField("rampable", row);
				}
				if (!excludedFieldnames.Contains("datatype"))
				{
					entity.Datatype = GetInt32FromDbField("datatype", row);
				}
			}
			 /// Here the IntelliSense doesn't recognize some Exceptions as possible exceptions.
			 /// This is OK - nevertheless we need to wrap them into our own type.
			catch (Exception ex)
			{
				// No SQL is at hand here, so the message carries "n.a." in its place.
				string error = String.Format(errCommonError2, ex.Message,  "n.a.");
				t.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error,ex);
			}
			t.Debug(msg => logInfoEnd2);
			return entity;
		}

		/// <summary>
		/// Prepares an update statement, calls the connection object to execute the statement
		/// and handels exceptions and logging calls.
		/// </summary>
		///<summary>
		/// <param name="obj">Dao object containing the dataset.</param>
		/// <returns>True for success condition.</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>
		public bool UpdateObject(DaoGcSysAo obj)
		{
			var t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			t.Debug(input => obj.ToString());
			bool result = false;
			string sql = string.Empty;
			try
			{
				SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder(dbTable);
				// Only fields marked as used on the object are written; the rest keep their stored
				// values.
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					// hrdwr_id is the only field given the third argument true; it is also the
					// sole field DeleteObject and the delete notification use to identify a row.
					updateBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					updateBuilder.AddValueField("adhref", obj.Adhref);
				}
				if (obj.IsFieldUsed("status"))
				{
					updateBuilder.AddValueField("status", obj.Status);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					updateBuilder.AddValueField("exclusive", obj.Exclusive);
				}
				if (obj.IsFieldUsed("type"))
				{
					updateBuilder.AddValueField("type", obj.Type);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					updateBuilder.AddValueField("chanformat", obj.Chanformat);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					updateBuilder.AddValueField("timestamp", obj.Timestamp);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					updateBuilder.AddValueField("fracfs_value", obj.Fracfs_value);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					updateBuilder.AddValueField("rawvalue", obj.Rawvalue);
				}
				if (obj.IsFieldUsed("rampable"))
				{
					updateBuilder.AddValueField("rampable", obj.Rampable);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					updateBuilder.AddValueField("datatype", obj.Datatype);
				}
				// Captured before execution so the catch can log the statement; it stays empty if
				// building fails.
				sql = updateBuilder.ToString(); 

				t.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(updateBuilder);
				// The method either returns true or throws DaoGcCommonException; the catch always
				// rethrows, so false is never returned.
				result = true; 
			}
			catch (Exception ex)
			{
				result = false;
				string error = String.Format(errCommonError2, ex.Message, sql);
				t.Error(msgRetrieveError => error);					
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			t.Debug(msg => logInfoEnd2);
			return result;
		}

		/// <summary>
		/// Prepares an insert statement, calls the connection object to execute the statement
		/// and handels exceptions and logging calls.
		/// </summary>
		///<summary>
		/// <param name="obj">Dao object containing the dataset.</param>
		/// <returns>True for success condition.</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>
		public bool InsertObject(DaoGcSysAo obj)
		{
			var t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			t.Debug(input => obj.ToString());
			bool result = false;
			string sql = string.Empty;
			try
			{
				SqlInsertBuilder insertBuilder = new SqlInsertBuilder(dbTable);
				// Unused fields are left out of the INSERT entirely, so the database supplies
				// their values.
				if (obj.IsFieldUsed("hrdwr_id"))
				{
					insertBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
				}
				if (obj.IsFieldUsed("adhref"))
				{
					insertBuilder.AddValueField("adhref", obj.Adhref);
				}
				if (obj.IsFieldUsed("status"))
				{
					insertBuilder.AddValueField("status", obj.Status);
				}
				if (obj.IsFieldUsed("exclusive"))
				{
					insertBuilder.AddValueField("exclusive", obj.Exclusive);
				}
				if (obj.IsFieldUsed("type"))
				{
					insertBuilder.AddValueField("type", obj.Type);
				}
				if (obj.IsFieldUsed("chanformat"))
				{
					insertBuilder.AddValueField("chanformat", obj.Chanformat);
				}
				if (obj.IsFieldUsed("timestamp"))
				{
					insertBuilder.AddValueField("timestamp", obj.Timestamp);
				}
				if (obj.IsFieldUsed("fracfs_value"))
				{
					insertBuilder.AddValueField("fracfs_value", obj.Fracfs_value);
				}
				if (obj.IsFieldUsed("rawvalue"))
				{
					insertBuilder.AddValueField("rawvalue", obj.Rawvalue);
				}
				if (obj.IsFieldUsed("rampable"))
				{
					insertBuilder.AddValueField("rampable", obj.Rampable);
				}
				if (obj.IsFieldUsed("datatype"))
				{
					insertBuilder.AddValueField("datatype", obj.Datatype);
				}
				sql = insertBuilder.ToString(); 

				t.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(insertBuilder);
				result = true; 
			}
			catch (Exception ex)
			{
				result = false;
				string error = String.Format(errCommonError2, ex.Message, sql);
				t.Error(msgRetrieveError => error);					
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}				
			t.Debug(msg => logInfoEnd2);
			return result;
		}

		/// <summary>
		/// Prepares an delete statement, calls the connection object to execute the statement
		/// and handels exceptions and logging calls.
		/// </summary>		
		/// <param name="obj">Dao object containing the dataset.</param>
		/// <returns>True for success condition.</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>
		public bool DeleteObject(DaoGcSysAo obj)
		{
			var t = this.CS3Trace();
			t.Debug(msg => logInfoBeg2);
			t.Debug(input => obj.ToString());
			bool result = false;
			string sql = "";
			try
			{
				SqlDeleteBuilder deleteBuilder = new SqlDeleteBuilder(dbTable);
				// The row is chosen by hrdwr_id alone; IsFieldUsed and the other fields play no
				// part in a delete.
				deleteBuilder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);			
				sql = deleteBuilder.ToString(); 
				t.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(deleteBuilder);
				result = true; 
			}
			catch (Exception ex)
			{
				result = false;
				string error = String.Format(errCommonError2, ex.Message, sql);
				t.Error(msgRetrieveError => error);					
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			t.Debug(msg => logInfoEnd2);
			return result;
		}

		/// <summary>
		/// Creates an new empty object of the referring Dao type.
		/// </summary>
		/// <returns>New emtpy object of the referring Dao type.</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>
		public DaoGcSysAo CreateObject()
		{
			return new DaoGcSysAo();
		}

		/// <summary>
		/// Reads an object from the database and initializes the client for listening for data changes in this tableobject.
		/// </summary>
		/// <param name="identifier">PrimaryKey object that points to a certain dataset.</param>
		/// <param name="excludedFieldnames">List of fields that will be loaded. All field not named there will not be loaded.</param>
		/// <returns>DaoGcSysAo object</returns>		
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>
		public DaoGcSysAo ReadActiveObject(DaoGcSysAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// Raises a plain Exception rather than DaoGcCommonException, so callers catching only
			// the common type will not see it.
			if (_registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			// Stored before the read so any change notifications use the same exclusions. A null
			// here is fine, because ConvertRecordToObject maps it to the empty list.
			_excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Queries for objects in the database and initializes the client for listening for data changes in this tableobject.
		/// </summary>
		/// <param name="identifier">PrimaryKey object that points to a certain dataset.</param>
		/// <param name="excludedFieldnames">List of fields that will be loaded. All field not named there will not be loaded.</param>
		/// <returns>List of Objects of type DaoGcSysAo</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>
		public IList<DaoGcSysAo> QueryActiveList(DaoGcSysAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{					
			if (_registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
			_excludedFieldnames = excludedFieldnames;			
			return QueryList(identifier, excludedFieldnames);
		}

		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow dataRow = e.Row;
			//Modified and Added will be published, Deleted will be handeled by table_RowDeleted
			if (dataRow != null && dataRow.RowState == DataRowState.Modified)
			{
				// Mapping errors are not caught here, so a DaoGcCommonException surfaces in the
				// code that changed the table.
				DaoGcSysAo dao = ConvertRecordToObject(dataRow, _excludedFieldnames);
				// With no subscribers the change is mapped and then dropped.
				if (_DaoUpdateEvent != null)
				{
					_DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAo>(dao, ActiveDataNotificationType.Update));
				}
			}
			else if (dataRow != null && dataRow.RowState == DataRowState.Added)
			{				
				DaoGcSysAo dao = ConvertRecordToObject(dataRow, _excludedFieldnames);
				if (_DaoUpdateEvent != null)
				{
					_DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAo>(dao, ActiveDataNotificationType.Insert));
				}
			}
		}

		private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow dataRow = e.Row;
			//Delete is based on the last PrimaryKey and Foreign Key mapping, thus we have to create the ForeignKeyDao container based on the original values
			if (dataRow != null && dataRow.RowState == DataRowState.Deleted)
			{						
				// ADO.NET does not allow reading the current values of a deleted row, so only the
				// original key is recovered. Every other field of the delete notification stays at
				// its default.
				DaoGcSysAo dao = mapOriginalPrimaryKeyToDao(dataRow);
				if (_DaoUpdateEvent != null)
				{
					_DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAo>(dao, ActiveDataNotificationType.Delete));
				}
				
			}
		}

		private static DaoGcSysAo mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcSysAo dao = new DaoGcSysAo();
			dao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
			return dao;
		}
		
		/// <summary>
		/// Event that is dispatched on database change when initialized with an active query
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcSysAo>> DaoUpdateEvent
		{ 
			add 
			{ 
				 // Delegate.Combine with a null field yields just the new handler. Delegate.Remove
				 // on a handler that was never added leaves the field as it was; removing the last
				 // one sets it back to null, which the checks above handle.
				 _DaoUpdateEvent = (EventHandler<GenericEventArgs<DaoGcSysAo>>) System.Delegate.Combine(_DaoUpdateEvent,value);
		    }
			remove 
			{ 
				_DaoUpdateEvent = (EventHandler<GenericEventArgs<DaoGcSysAo>>) System.Delegate.Remove(_DaoUpdateEvent,value);
		    }
		}
		
		/// <summary>
		/// This query returns a list of Dao objects for a given primary key table object.
		/// </summary>
		/// <param name="identifier">PrimaryKey object that points to a certain dataset.</param>		
		/// <returns>List of Objects of type DaoGcSysAo</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>
		public IList<DaoGcSysAo> QueryActiveList(DaoGcSysAoPrimaryKey identifier)
		{
			// Passing emptyList makes every field load and notify, the same as a null list.
			return QueryActiveList(identifier, emptyList);
		}

		/// <summary>
		/// Reads an object from the database and initializes the client for listening for data changes in this tableobject.
		/// </summary>
		/// <param name="identifier">PrimaryKey object that points to a certain dataset.</param>		
		/// <returns>DaoGcSysAo object</returns>		
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>
		public DaoGcSysAo ReadActiveObject(DaoGcSysAoPrimaryKey identifier)
		{
			return ReadActiveObject(identifier, emptyList);
		}


		/// <summary>
		/// This query returns a list of Dao objects for a given primary key table object.
		/// </summary>
		/// <param name="identifier">PrimaryKey object that points to a certain dataset.</param>		
		/// <returns>List of Objects of type DaoGcSysAo</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>

		public IList<DaoGcSysAo> QueryList(DaoGcSysAoPrimaryKey identifier)
		{
			return QueryList(identifier, emptyList);
		}
		
		/// <summary>
		/// This query returns exact one Dao object for a given primary key table object.
		/// </summary>
		/// <param name="identifier">PrimaryKey object that points to a certain dataset.</param>		
		/// <returns> DaoGcSysAo object</returns>
		/// <exception cref="DaoGcCommonException">This exception is used for all error conditions.</exception>				
		public DaoGcSysAo ReadObject(DaoGcSysAoPrimaryKey identifier)
		{
			return ReadObject(identifier, emptyList);
		}

		public override void Dispose()
		{
			if (_table != null)
			{
				// A new delegate over the same target and method compares equal, so this detaches
				// the handlers added in QueryList or ReadObject.
				_table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
				// Only the table is released; _registerEvents stays set, so the accessor still
				// refuses a second active query.
				_table.Dispose();
				_table = null;
			}
		}
	}
}
