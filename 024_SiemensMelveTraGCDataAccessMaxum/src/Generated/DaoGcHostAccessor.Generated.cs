/*
 * Reads, writes and deletes rows of the "host" table, converting between DataRow and DaoGcHost
 * objects. Reads build a select keyed by the given primary key, optionally limited to columns not
 * in an exclusion list, and pass each returned row through ConvertRecordToObject. Writes build
 * insert and update statements from only the fields the object reports as used, while deletes go
 * by Host_id alone. The active variants set _registerEvents and store the exclusion list before
 * delegating to the plain reads, which then request an active table, subscribe to its row events
 * and keep it in _table. Row changes are then reported through DaoUpdateEvent until Dispose
 * detaches and releases that table.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
	using Siemens.MelveTra.GC.CommonUtilities;


	internal class DaoGcHostAccessor : DBAccessBase, ITableAccessorEx< DaoGcHost, DaoGcHostPrimaryKey>
	{

	/// <summary>
	/// Table name handed to every select, insert, update and delete builder in this class.
	/// </summary>
	const string dbTable = "host";
	
	private Logging log = Logging.GetInstance();
	
	private DataTable _table;
	
	/// <summary>
	/// Exclusion list remembered by the active queries so the row event handlers convert changed
	/// rows with the same column set the query used.
	/// </summary>
	private IList<string> _excludedFieldnames = emptyList;
	
	/// <summary>
	/// Set to true only by ReadActiveObject and QueryActiveList and never reset here, so once an
	/// active query has run, every later ReadObject or QueryList on this instance also takes the
	/// active-table path.
	/// </summary>
	private bool _registerEvents = false;
	
	/// <summary>
	/// Shared by all instances as the default exclusion list, so it must never be modified; an
	/// empty list makes the reads fetch and convert every column.
	/// </summary>
	private static List<string> emptyList = new List<string>();
	
	/// <summary>
	/// Returns one DaoGcHost per matching row; a row that fails conversion still yields an element,
	/// flagged invalid, instead of aborting the whole query.
	/// </summary>
	public IList<DaoGcHost> QueryList(DaoGcHostPrimaryKey identifier,  IList<string> excludedFieldnames)
	{
		CS3Trace traceObj = OBJECT.CS3Trace(this);
		traceObj.Debug(((object msg) => logInfoBeg2));
		
		IList<DaoGcHost> res = new List<DaoGcHost>();
		int nRow = 0;
		string sql = string.Empty;
		
		try
		{
			
			
			
			sql = "";
			SqlSelectBuilder sqlUpd = new SqlSelectBuilder(dbTable);
			sqlUpd.AddKeyBase(identifier);
			
			// Select fields are added only when there is at least one exclusion; with a null or
			// empty list no field is added and the column list is left to the builder. For
			// example, excluding just "lastused" adds the other twelve columns.
			if ((excludedFieldnames != null) && excludedFieldnames.Count > 0)
			{
				if (!excludedFieldnames.Contains("host_id"))
				{
					sqlUpd.AddSelectField("host_id");
				}
				if (!excludedFieldnames.Contains("host_name"))
				{
					sqlUpd.AddSelectField("host_name");
				}
				if (!excludedFieldnames.Contains("loop"))
				{
					sqlUpd.AddSelectField("loop");
				}
				if (!excludedFieldnames.Contains("unit"))
				{
					sqlUpd.AddSelectField("unit");
				}
				if (!excludedFieldnames.Contains("status"))
				{
					sqlUpd.AddSelectField("status");
				}
				if (!excludedFieldnames.Contains("address"))
				{
					sqlUpd.AddSelectField("address");
				}
				if (!excludedFieldnames.Contains("adhref"))
				{
					sqlUpd.AddSelectField("adhref");
				}
				if (!excludedFieldnames.Contains("type"))
				{
					sqlUpd.AddSelectField("type");
				}
				if (!excludedFieldnames.Contains("host_def"))
				{
					sqlUpd.AddSelectField("host_def");
				}
				if (!excludedFieldnames.Contains("print_def"))
				{
					sqlUpd.AddSelectField("print_def");
				}
				if (!excludedFieldnames.Contains("scale_factor"))
				{
					sqlUpd.AddSelectField("scale_factor");
				}
				if (!excludedFieldnames.Contains("anlzref"))
				{
					sqlUpd.AddSelectField("anlzref");
				}
				if (!excludedFieldnames.Contains("lastused"))
				{
					sqlUpd.AddSelectField("lastused");
				}
			}
			
			sql = sqlUpd.ToString();
			
			traceObj.Debug(((object msg) => string.Format(logInfoSql, sql)));
			
			DataTable table = null;
			// A static table is a plain snapshot; an active table is requested only on the active
			// path so its row events can be subscribed to below.
			if (_registerEvents == false)
			{
				table = connection.CreateStaticTable(sqlUpd);
			}
			else
			{
				table = connection.CreateActiveTable(sqlUpd);
			}
			
			traceObj.Info(((object msg) => string.Format(logInfoCnt, table.Rows.Count.ToString())));
			
			int recordIsValidCounter = 0;
			
			nRow = 0;
			// nRow is a field of the method so the outer catch can report the row index reached
			// when something fails.
			for (nRow = 0; nRow < table.Rows.Count; nRow++)
			{
				DataRow row = table.Rows[nRow];
				DaoGcHost element = null;
				// This fresh object is what gets flagged and added when conversion throws, because
				// the assignment from ConvertRecordToObject never happens in that case.
				element = new DaoGcHost();
				try
				{
					
				
					element = ConvertRecordToObject(row, excludedFieldnames);
					res.Add(element);
				
		
			
				}
				catch (Exception exEx)
				{
					element.RecordIsValid = false;
					element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, exEx.Message, nRow.ToString(), sql);
					res.Add(element);
					recordIsValidCounter++;
					traceObj.Warn(((object msg) => element.RecordIsInvalidInfo));
				}
			}
			
			if (recordIsValidCounter > 0)
			{
			    traceObj.Error(((object msg) => string.Format(this.errCommonError2 ,string.Format(" '{0}' records found invalid",recordIsValidCounter.ToString()) ,sql)));
			}
			
			// Handlers are attached only after all rows have been converted, and the table is kept
			// in _table so Dispose can detach and release it.
			if (_registerEvents == true)
			{
				table.RowChanged += table_RowChanged;
				table.RowDeleted += table_RowDeleted;
				
				_table = table;
			}
		}
		catch (Exception ex)
		{
			string error = string.Format(errCommonErrorLoop2, ex.Message, nRow.ToString(), sql);
			traceObj.Error(((object msgRetrieveError) => error));
			log.LogEvent(LoggingSeverity.Error, error);
			throw (new DaoGcCommonException(error, ex));
		}
		
		traceObj.Debug (((object msg) =>logInfoEnd2));
		
		return res;
	}
	
	/// <summary>
	/// Reads exactly one record for the key; zero or several matching rows are treated as an error,
	/// not as a null result.
	/// </summary>
	public DaoGcHost ReadObject(DaoGcHostPrimaryKey identifier,  IList<string> excludedFieldnames)
	{
		CS3Trace traceObj = OBJECT.CS3Trace(this);
		traceObj.Debug(((object msg) => logInfoBeg2));
		string sql = string.Empty;
		DaoGcHost res = null;
		
		try
		{
			
			
			
			SqlSelectBuilder sqlUpd = new SqlSelectBuilder(dbTable);
			sqlUpd.AddKeyBase(identifier);
			
			
			if ((excludedFieldnames != null) && excludedFieldnames.Count > 0)
			{
				if (!excludedFieldnames.Contains("host_id"))
				{
					sqlUpd.AddSelectField("host_id");
				}
				if (!excludedFieldnames.Contains("host_name"))
				{
					sqlUpd.AddSelectField("host_name");
				}
				if (!excludedFieldnames.Contains("loop"))
				{
					sqlUpd.AddSelectField("loop");
				}
				if (!excludedFieldnames.Contains("unit"))
				{
					sqlUpd.AddSelectField("unit");
				}
				if (!excludedFieldnames.Contains("status"))
				{
					sqlUpd.AddSelectField("status");
				}
				if (!excludedFieldnames.Contains("address"))
				{
					sqlUpd.AddSelectField("address");
				}
				if (!excludedFieldnames.Contains("adhref"))
				{
					sqlUpd.AddSelectField("adhref");
				}
				if (!excludedFieldnames.Contains("type"))
				{
					sqlUpd.AddSelectField("type");
				}
				if (!excludedFieldnames.Contains("host_def"))
				{
					sqlUpd.AddSelectField("host_def");
				}
				if (!excludedFieldnames.Contains("print_def"))
				{
					sqlUpd.AddSelectField("print_def");
				}
				if (!excludedFieldnames.Contains("scale_factor"))
				{
					sqlUpd.AddSelectField("scale_factor");
				}
				if (!excludedFieldnames.Contains("anlzref"))
				{
					sqlUpd.AddSelectField("anlzref");
				}
				if (!excludedFieldnames.Contains("lastused"))
				{
					sqlUpd.AddSelectField("lastused");
				}
			}
			
		
			sql = sqlUpd.ToString();
			DataTable table = null;
			if (_registerEvents == false)
			{
				table = connection.CreateStaticTable(sqlUpd);
			}
			else
			{
				table = connection.CreateActiveTable(sqlUpd);
			}
		
			
			traceObj.Info(((object msg) => string.Format(logInfoCnt, table.Rows.Count)));
			
			// Example: a key matching 0 or 2 rows reaches the else branch and throws. Events are
			// subscribed only when exactly one row was found.
			if (table.Rows.Count == 1)
			{
				DataRow row = table.Rows[0];
			
		
			
				res = ConvertRecordToObject(row, excludedFieldnames);
				
				if (_registerEvents == true)
				{
					table.RowChanged += table_RowChanged;
					table.RowDeleted += table_RowDeleted;
					
					_table = table;
				}
			}
			else
			{
				string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
				traceObj.Error (((object msgRetrieveError) => error));
			    log.LogEvent(LoggingSeverity.Error,error);
				// This exception is caught by the catch below and wrapped a second time, so the
				// error is logged twice and the caller receives a DaoGcCommonException whose inner
				// exception carries the row count message.
				throw (new DaoGcCommonException(error));
			}
		}
		catch (Exception ex)
		{
			string error = string.Format(errCommonError2, ex.Message, sql);
			traceObj.Error (((object msgRetrieveError) => error));
			log.LogEvent(LoggingSeverity.Error, error);
			throw (new DaoGcCommonException(error, ex));
		}
		
		traceObj.Debug (((object msg) =>logInfoEnd2));
		
		return res;
	}
	
	
	/// <summary>
	/// Converts the DataRow to the specific data object
	/// </summary>
	/// <param name="row">DataRow</param>
	/// <param name="excludedFieldnames"></param>
	/// <returns>data object</returns>
	private DaoGcHost ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
	{
		CS3Trace traceObj = OBJECT.CS3Trace(this);
		traceObj.Debug(((object msg) => logInfoBeg2));
		
		// A null list is treated as empty, so all thirteen columns are read.
		if (excludedFieldnames == null)
		{
			excludedFieldnames = emptyList;
		}
		
		DaoGcHost res = null;
		
		try
		{
		
			res = new DaoGcHost();
		
		
			if (!excludedFieldnames.Contains("host_id"))
			{
				// host_id is the only field read with an explicit extra argument, 0.
				res.Host_id = GetInt32FromDbField("host_id", row, 0);
			}
			if (!excludedFieldnames.Contains("host_name"))
			{
				res.Host_name = GetStringFromDbField("host_name", row);
			}
			if (!excludedFieldnames.Contains("loop"))
			{
				res.Loop = GetInt32FromDbField("loop", row);
			}
			if (!excludedFieldnames.Contains("unit"))
			{
				res.Unit = GetInt32FromDbField("unit", row);
			}
			if (!excludedFieldnames.Contains("status"))
			{
				res.Status = GetInt32FromDbField("status", row);
			}
			if (!excludedFieldnames.Contains("address"))
			{
				res.Address = GetStringFromDbField("address", row);
			}
			if (!excludedFieldnames.Contains("adhref"))
			{
				res.Adhref = GetInt32FromDbField("adhref", row);
			}
			if (!excludedFieldnames.Contains("type"))
			{
				res.Type = GetInt32FromDbField("type", row);
			}
			if (!excludedFieldnames.Contains("host_def"))
			{
				res.Host_def = GetBooleanFromDbField("host_def", row);
			}
			if (!excludedFieldnames.Contains("print_def"))
			{
				res.Print_def = GetBooleanFromDbField("print_def", row);
			}
			if (!excludedFieldnames.Contains("scale_factor"))
			{
				res.Scale_factor = GetDoubleFromDbField("scale_factor", row);
			}
			if (!excludedFieldnames.Contains("anlzref"))
			{
				res.Anlzref = GetInt32FromDbField("anlzref", row);
			}
			if (!excludedFieldnames.Contains("lastused"))
			{
				res.Lastused = GetDateTimeFromDbField("lastused", row);
			}
		
		}
		catch (Exception ex)
		{
			
			string error = string.Format(errCommonError2, ex.Message, "n.a.");
			traceObj.Error (((object msg) => error));
			log.LogEvent(LoggingSeverity.Error, error);
			throw (new DaoGcCommonException(error, ex));
		
		}
		
		traceObj.Debug (((object msg) =>logInfoEnd2));
		
		return res;
	}
	
	/// <summary>
	/// Returns true on success and otherwise throws; the false assignment in the catch is never
	/// returned to the caller.
	/// </summary>
	public Boolean UpdateObject(DaoGcHost obj)
	{
		CS3Trace traceObj = OBJECT.CS3Trace(this);
		traceObj.Debug(((object msg) => logInfoBeg2));
		traceObj.Debug(((object input) => obj.ToString()));
		bool res = false;
		string sql = string.Empty;
		try
		{
			
			
			SqlUpdateBuilder sqlUpd = new SqlUpdateBuilder(dbTable);
			// Only fields the object reports as used are written. host_id is the only field added
			// with the extra true argument, unlike the other twelve.
			if (obj.IsFieldUsed ("host_id"))
			{
				sqlUpd.AddValueField("host_id", obj.Host_id, true);
			}
			if (obj.IsFieldUsed ("host_name"))
			{
				sqlUpd.AddValueField("host_name", obj.Host_name);
			}
			if (obj.IsFieldUsed ("loop"))
			{
				sqlUpd.AddValueField("loop", obj.Loop);
			}
			if (obj.IsFieldUsed ("unit"))
			{
				sqlUpd.AddValueField("unit", obj.Unit);
			}
			if (obj.IsFieldUsed ("status"))
			{
				sqlUpd.AddValueField("status", obj.Status);
			}
			if (obj.IsFieldUsed ("address"))
			{
				sqlUpd.AddValueField("address", obj.Address);
			}
			if (obj.IsFieldUsed ("adhref"))
			{
				sqlUpd.AddValueField("adhref", obj.Adhref);
			}
			if (obj.IsFieldUsed ("type"))
			{
				sqlUpd.AddValueField("type", obj.Type);
			}
			if (obj.IsFieldUsed ("host_def"))
			{
				sqlUpd.AddValueField("host_def", obj.Host_def);
			}
			if (obj.IsFieldUsed ("print_def"))
			{
				sqlUpd.AddValueField("print_def", obj.Print_def);
			}
			if (obj.IsFieldUsed ("scale_factor"))
			{
				sqlUpd.AddValueField("scale_factor", obj.Scale_factor);
			}
			if (obj.IsFieldUsed ("anlzref"))
			{
				sqlUpd.AddValueField("anlzref", obj.Anlzref);
			}
			if (obj.IsFieldUsed ("lastused"))
			{
				sqlUpd.AddValueField("lastused", obj.Lastused);
			}
			
			sql = sqlUpd.ToString();

			traceObj.Debug(((object msg) => string.Format(logInfoSql, sql)));

			// The statement is built before execution so that the SQL text is available for the
			// error message if execution fails.
			connection.ExecuteNonQuery(sqlUpd);

			res = true;
		}
		catch (Exception ex)
		{
			res = false;
			string error = string.Format(errCommonError2, ex.Message, sql);
			traceObj.Error (((object msgRetrieveError) => error));
			log.LogEvent(LoggingSeverity.Error, error);
			throw (new DaoGcCommonException(error, ex));
		}
		
		traceObj.Debug (((object msg) =>logInfoEnd2));
		
		return res;
	}
	
	/// <summary>
	/// Like UpdateObject, it returns true or throws. host_id is added as an ordinary value here,
	/// with no extra flag.
	/// </summary>
	public Boolean InsertObject(DaoGcHost obj)
	{
		CS3Trace traceObj = OBJECT.CS3Trace(this);
		traceObj.Debug(((object msg) => logInfoBeg2));
		traceObj.Debug(((object input) => obj.ToString()));
		bool res = false;
		string sql = string.Empty;
		try
		{
			
			
			SqlInsertBuilder sqlIns = new SqlInsertBuilder(dbTable);
			if (obj.IsFieldUsed ("host_id"))
			{
				sqlIns.AddValueField("host_id", obj.Host_id);
			}
			if (obj.IsFieldUsed ("host_name"))
			{
				sqlIns.AddValueField("host_name", obj.Host_name);
			}
			if (obj.IsFieldUsed ("loop"))
			{
				sqlIns.AddValueField("loop", obj.Loop);
			}
			if (obj.IsFieldUsed ("unit"))
			{
				sqlIns.AddValueField("unit", obj.Unit);
			}
			if (obj.IsFieldUsed ("status"))
			{
				sqlIns.AddValueField("status", obj.Status);
			}
			if (obj.IsFieldUsed ("address"))
			{
				sqlIns.AddValueField("address", obj.Address);
			}
			if (obj.IsFieldUsed ("adhref"))
			{
				sqlIns.AddValueField("adhref", obj.Adhref);
			}
			if (obj.IsFieldUsed ("type"))
			{
				sqlIns.AddValueField("type", obj.Type);
			}
			if (obj.IsFieldUsed ("host_def"))
			{
				sqlIns.AddValueField("host_def", obj.Host_def);
			}
			if (obj.IsFieldUsed ("print_def"))
			{
				sqlIns.AddValueField("print_def", obj.Print_def);
			}
			if (obj.IsFieldUsed ("scale_factor"))
			{
				sqlIns.AddValueField("scale_factor", obj.Scale_factor);
			}
			if (obj.IsFieldUsed ("anlzref"))
			{
				sqlIns.AddValueField("anlzref", obj.Anlzref);
			}
			if (obj.IsFieldUsed ("lastused"))
			{
				sqlIns.AddValueField("lastused", obj.Lastused);
			}
			
			
			sql = sqlIns.ToString();
			
			traceObj.Debug(((object msg) => string.Format(logInfoSql, sql)));

			connection.ExecuteNonQuery(sqlIns);

			res = true;
		}
		catch (Exception ex)
		{
			res = false;
			string error = string.Format(errCommonError2, ex.Message, sql);
			traceObj.Error (((object msg) => error));
			log.LogEvent(LoggingSeverity.Error, error);
			throw (new DaoGcCommonException(error, ex));
		}
		
		traceObj.Debug (((object msg) =>logInfoEnd2));
		
		return res;
	}
	
	/// <summary>
	/// Deletion goes by Host_id alone, whether or not that field is marked as used; returns true or
	/// throws.
	/// </summary>
	public Boolean DeleteObject(DaoGcHost obj)
	{
		CS3Trace traceObj = OBJECT.CS3Trace(this);
		traceObj.Debug(((object msg) => logInfoBeg2));
		traceObj.Debug(((object input) => obj.ToString()));
		bool res = false;
		string sql = "";
		try
		{
			
			
			SqlDeleteBuilder sqlDel = new SqlDeleteBuilder(dbTable);
			sqlDel.AddValueArgument("host_id", obj.Host_id);
			
			sql = sqlDel.ToString();
			
			traceObj.Debug(((object msg) => string.Format(logInfoSql, sql)));

			connection.ExecuteNonQuery(sqlDel);

			res = true;
		}
		catch (Exception ex)
		{
			res = false;
			string error = string.Format(errCommonError2, ex.Message, sql);
			traceObj.Error (((object msg) => error));
			log.LogEvent(LoggingSeverity.Error, error);
			throw (new DaoGcCommonException(error, ex));
		}
		
		traceObj.Debug (((object msg) =>logInfoEnd2));
		
		return res;
	}
	
	/// <summary>
	/// Returns an empty object with no database access.
	/// </summary>
	public DaoGcHost CreateObject ()
	{
		return new DaoGcHost();
	}
	
	#region ITableAccessorEx Members
	
	public DaoGcHost ReadActiveObject(DaoGcHostPrimaryKey identifier,  IList<string> excludedFieldnames)
	{
		// Only one active query is allowed per instance. The flag is set before the read, so if
		// the read throws, this instance still refuses every later active query.
		if (_registerEvents == true)
		{
			throw new Exception("Events already registered! One Accessor is only capable of one active query.");
		}
		
		_registerEvents = true;
		_excludedFieldnames = excludedFieldnames;
		
		return (ReadObject(identifier, excludedFieldnames));
	}
	
	public IList<DaoGcHost> QueryActiveList(DaoGcHostPrimaryKey identifier,  IList<string> excludedFieldnames)
	{
		// Same single-active-query guard as ReadActiveObject.
		if (_registerEvents == true)
		{
			throw new Exception("Events already registered! One Accessor is only capable of one active query.");
		}
		
		_registerEvents = true;
		_excludedFieldnames = excludedFieldnames;
		
		return (QueryList(identifier, excludedFieldnames));
	}
	
	#endregion

	/// <summary>
	/// Triggered by a change in the DataSet of the StaticTable[Form]Accessor
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void table_RowChanged(object sender, DataRowChangeEventArgs e)
	{
		// Modified rows are reported as Update and added rows as Insert; any other row state
		// raises no event. Conversion uses the stored _excludedFieldnames.
		DataRow row = e.Row;
		
		if ((row != null) && (row.RowState == DataRowState.Modified))
		{
			DaoGcHost dao = ConvertRecordToObject(row, _excludedFieldnames);
			if (DaoUpdateEvent != null)
			{
				DaoUpdateEvent(this, new GenericEventArgs<DaoGcHost>(dao, ActiveDataNotificationType.Update));
			}
		}
		else
		{
			if ((row != null) && (row.RowState == DataRowState.Added))
			{
				DaoGcHost dao = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcHost>(dao, ActiveDataNotificationType.Insert));
				}
			}
		}
	}
	
	/// <summary>
	/// Triggered by a change in the DataSet of the StaticTable[Form]Accessor
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
	{
		// A deleted row's current values can no longer be read, so the key is taken from the
		// original row version. The reported object carries only Host_id.
		DataRow row = e.Row;
		
		if ((row != null) && (row.RowState == DataRowState.Deleted))
		{
			DaoGcHost dao = mapOriginalPrimaryKeyToDao(row);
			if (DaoUpdateEvent != null)
			{
				DaoUpdateEvent(this, new GenericEventArgs<DaoGcHost>(dao, ActiveDataNotificationType.Delete));
			}
		}
	}
	
	
	/// <summary>
	/// Builds the minimal object for delete notifications, filling just the primary key from the
	/// row's original values.
	/// </summary>
	private static DaoGcHost mapOriginalPrimaryKeyToDao(DataRow row)
	{
		return new DaoGcHost() {
			Host_id = DataConversionHelper.GetInt32FromOriginalDbField("host_id", row)
		};
	}
		
	/// <summary>
	/// Raised for inserts, updates and deletes seen on the active table; carries the converted
	/// object and the change type.
	/// </summary>
	public event EventHandler<GenericEventArgs<DaoGcHost>> DaoUpdateEvent;
	

	/// <summary>
	/// These overloads pass the shared empty list, so no column is excluded.
	/// </summary>
	public IList<DaoGcHost> QueryActiveList(DaoGcHostPrimaryKey identifier)
	{
		return QueryActiveList(identifier, emptyList);
	}
	
	public DaoGcHost ReadActiveObject(DaoGcHostPrimaryKey identifier)
	{
		return ReadActiveObject(identifier, emptyList);
	}
	
	public IList<DaoGcHost> QueryList(DaoGcHostPrimaryKey identifier)
	{
		return QueryList(identifier, emptyList);
	}
	
	public DaoGcHost ReadObject(DaoGcHostPrimaryKey identifier)
	{
		return ReadObject(identifier, emptyList);
	}
	
	/// <summary>
	/// Detaches the handlers before disposing so the released table can no longer call back into
	/// this accessor. Only the table stored last in _table is released.
	/// </summary>
	public override void Dispose()
	{
		if (_table != null)
		{
			_table.RowChanged -= table_RowChanged;
			_table.RowDeleted -= table_RowDeleted;
	
			_table.Dispose();
			_table = null;
		}
	}
	}

}
