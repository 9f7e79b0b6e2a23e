using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;


using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /// <summary>
  /// Implements the data access to and from DaoGcIoBackup.
  /// 
  /// The accessor is build automatically depending on the given dao-XML.
  /// It contains methods to access the contents by a well defined interface.
  /// 
  /// Do not overwrite the code, but use extension-methods to extend the functionality.
  /// Do not forget to throw <see cref="DaoGcCommonException" /> exception on errors!!!
  /// </summary>
  internal class DaoGcIoBackupAccessor : DBAccessBase, ITableAccessorEx<DaoGcIoBackup,DaoGcIoBackupPrimaryKey>  
  {
    /// <summary>
    /// The database table of this class
    /// </summary>
    private const string dbTable = "io_backup";

    /// <summary>
    /// Logging object
    /// </summary>
    private Logging log = Logging.GetInstance();

    /// <summary>
    /// Saves the DataTable to get access to the events
    /// </summary>
    private System.Data.DataTable _table = null;

    /// <summary>
    /// Is true if in Active mode
    /// Is false if in Query mode
    /// </summary>
    private bool _registerEvents = false;

    /// <summary>
    /// Saves the used excludedFieldNames, for activemode
    /// </summary>
    private IList<string> _excludedFieldnames = emptyList;
    /// <summary>
    /// This single static list is shared by every instance and passed as the "no exclusions"
    /// default, so it must never be modified.
    /// </summary>
    private static List<string> emptyList = new List<string>();

    /// <summary>
    /// Queries a list of DAOs. 
    /// Use overloaded method in case of no fields are lazy-loaded.
    /// </summary>
    /// <param name="excludedFieldnames">list of fieldnames not to load</param>
    /// <param name="identifier">passed-in properties</param>
    /// <returns>List of found entries. Count will be zero in case of no entry found.</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public IList<DaoGcIoBackup>  QueryList(DaoGcIoBackupPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      CS3Trace msgStart = OBJECT.CS3Trace(this);
      msgStart.Debug (msg => logInfoBeg2  );
      IList<DaoGcIoBackup> result = new List<DaoGcIoBackup>();
      string sql = string.Empty;
      int i = 0;
      try
      {

        SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
        sqlSelect.AddKeyBase(identifier);
        // With a null or empty list no select field is added explicitly. ConvertRecordToObject
        // then reads all fifteen fields, so the query must return every column.
        if ( excludedFieldnames != null && excludedFieldnames.Count > 0 )
        {
          // This list of columns must match the one in ReadObject and in ConvertRecordToObject. A
          // column selected here but missing there is never mapped.
          if (!excludedFieldnames.Contains("devicename"))
          {
            sqlSelect.AddSelectField("devicename");
          }
          if (!excludedFieldnames.Contains("networkname"))
          {
            sqlSelect.AddSelectField("networkname");
          }
          if (!excludedFieldnames.Contains("deviceaddress"))
          {
            sqlSelect.AddSelectField("deviceaddress");
          }
          if (!excludedFieldnames.Contains("nodenumber"))
          {
            sqlSelect.AddSelectField("nodenumber");
          }
          if (!excludedFieldnames.Contains("mymodule"))
          {
            sqlSelect.AddSelectField("mymodule");
          }
          if (!excludedFieldnames.Contains("configure"))
          {
            sqlSelect.AddSelectField("configure");
          }
          if (!excludedFieldnames.Contains("xecute"))
          {
            sqlSelect.AddSelectField("xecute");
          }
          if (!excludedFieldnames.Contains("restore"))
          {
            sqlSelect.AddSelectField("restore");
          }
          if (!excludedFieldnames.Contains("initialized"))
          {
            sqlSelect.AddSelectField("initialized");
          }
          if (!excludedFieldnames.Contains("manual"))
          {
            sqlSelect.AddSelectField("manual");
          }
          if (!excludedFieldnames.Contains("mod_status"))
          {
            sqlSelect.AddSelectField("mod_status");
          }
          if (!excludedFieldnames.Contains("old_status"))
          {
            sqlSelect.AddSelectField("old_status");
          }
          if (!excludedFieldnames.Contains("ee_wr_count"))
          {
            sqlSelect.AddSelectField("ee_wr_count");
          }
          if (!excludedFieldnames.Contains("slot_no"))
          {
            sqlSelect.AddSelectField("slot_no");
          }
          if (!excludedFieldnames.Contains("mode"))
          {
            sqlSelect.AddSelectField("mode");
          }
        }
        // Captured before execution so the error handlers can report the statement. It stays empty
        // if building the statement failed.
        sql = sqlSelect.ToString();

        msgStart.Debug(
          msg => String.Format(logInfoSql, sql)
        );

        DataTable table = null;
        // In query mode a static table is used and no events are ever raised. In active mode the
        // table raises the row events handled below.
        if ( ! _registerEvents )
        {
          table = connection.CreateStaticTable(sqlSelect);
        }
        else
        {
          table = connection.CreateActiveTable(sqlSelect);
        }

        // Logs the row count at Info level before conversion, so a count appears even if
        // conversion later fails.
        msgStart.Info( 
          msg => String.Format(logInfoCnt, table.Rows.Count.ToString())
        );

        // Counts rows that failed conversion. For example, with 5 rows of which 2 fail, the list
        // holds 5 entries, 2 of them invalid, the counter ends at 2, and one summary error is
        // logged.
        int recordIsValidCounter = 0;
        for (i = 0; i < table.Rows.Count; i++)
        {
          System.Data.DataRow row = table.Rows[i];
          // A fresh empty object is made before conversion. If conversion throws, this placeholder
          // is what gets added, so the row still has a list entry.
          DaoGcIoBackup result4ThisExportChange = new DaoGcIoBackup();
          try
          {
            result4ThisExportChange = ConvertRecordToObject(row, excludedFieldnames);
            result.Add(result4ThisExportChange);
          }
          // We had an error in the convert, so we cannot accept the result.
          catch (System.Exception ex) 
          {
            // The placeholder holds none of the row's values. Only the flag and the message tell
            // it apart, so callers must check RecordIsValid.
            result4ThisExportChange.RecordIsValid = false;
            result4ThisExportChange.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
            result.Add(result4ThisExportChange);
            // Conversion failures do not stop the loop. Only failures outside the loop reach the
            // outer handler and throw.
            recordIsValidCounter++;

            msgStart.Warn( 
              msg => result4ThisExportChange.RecordIsInvalidInfo
            );
          }
        }
        // One summary error is logged per call, on top of the one warning per failed row.
        if ( recordIsValidCounter > 0 )
        {
          msgStart.Error(
            msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql)
          );
        }
        // Handlers are attached only after every row has been converted. The table is kept so
        // Dispose can detach them later.
        if ( _registerEvents )
        {
          table.RowChanged += new DataRowChangeEventHandler       (table_RowChanged);
          table.RowDeleted += new DataRowChangeEventHandler       (table_RowDeleted);
          _table = table;
        }

      }
      catch (System.Exception ex)
      {
        // i is declared outside the try so the message can give the row index reached. It is 0 if
        // the failure came before the loop.
        String error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
        msgStart.Error( 
          msg => error
        );
        // Each failure is reported twice, once to the trace and once as a critical event, before
        // it is rethrown wrapped.
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }

      msgStart.Debug (msg => logInfoEnd2  );
      return result;
    }

    /// <summary>
    /// Queries a list of DAOs. 
    /// Use overloaded method in case of no fields are lazy-loaded.
    /// </summary>
    /// <param name="identifier">passed-in properties</param>
    /// <returns>List of found entries. Count will be zero in case of no entry found.</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public IList<DaoGcIoBackup>  QueryList(DaoGcIoBackupPrimaryKey identifier)
    {
      // An empty exclusion list means every field is selected and mapped.
      return QueryList(identifier, emptyList);
    }
    public DaoGcIoBackup ReadObject(DaoGcIoBackupPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      CS3Trace msgStart = OBJECT.CS3Trace(this);
      msgStart.Debug (msg => logInfoBeg2  );
      string sql = string.Empty;
      DaoGcIoBackup result4ThisExportChange = null;
      try
      {
        SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
        sqlSelect.AddKeyBase(identifier);
        if ( excludedFieldnames != null && excludedFieldnames.Count > 0 )
        {
          if (!excludedFieldnames.Contains("devicename"))
          {
            sqlSelect.AddSelectField("devicename");
          }
          if (!excludedFieldnames.Contains("networkname"))
          {
            sqlSelect.AddSelectField("networkname");
          }
          if (!excludedFieldnames.Contains("deviceaddress"))
          {
            sqlSelect.AddSelectField("deviceaddress");
          }
          if (!excludedFieldnames.Contains("nodenumber"))
          {
            sqlSelect.AddSelectField("nodenumber");
          }
          if (!excludedFieldnames.Contains("mymodule"))
          {
            sqlSelect.AddSelectField("mymodule");
          }
          if (!excludedFieldnames.Contains("configure"))
          {
            sqlSelect.AddSelectField("configure");
          }
          if (!excludedFieldnames.Contains("xecute"))
          {
            sqlSelect.AddSelectField("xecute");
          }
          if (!excludedFieldnames.Contains("restore"))
          {
            sqlSelect.AddSelectField("restore");
          }
          if (!excludedFieldnames.Contains("initialized"))
          {
            sqlSelect.AddSelectField("initialized");
          }
          if (!excludedFieldnames.Contains("manual"))
          {
            sqlSelect.AddSelectField("manual");
          }
          if (!excludedFieldnames.Contains("mod_status"))
          {
            sqlSelect.AddSelectField("mod_status");
          }
          if (!excludedFieldnames.Contains("old_status"))
          {
            sqlSelect.AddSelectField("old_status");
          }
          if (!excludedFieldnames.Contains("ee_wr_count"))
          {
            sqlSelect.AddSelectField("ee_wr_count");
          }
          if (!excludedFieldnames.Contains("slot_no"))
          {
            sqlSelect.AddSelectField("slot_no");
          }
          if (!excludedFieldnames.Contains("mode"))
          {
            sqlSelect.AddSelectField("mode");
          }
        }
        sql = sqlSelect.ToString();

        DataTable table = null;
        if ( ! _registerEvents )
        {
          table = connection.CreateStaticTable(sqlSelect);
        }
        else
        {
          table = connection.CreateActiveTable(sqlSelect);
        }

        msgStart.Info( 
          msg => string.Format(logInfoCnt, table.Rows.Count)
        );

        // Exactly one row is required. Zero rows or more than one row both throw, so a missing key
        // is an error here, not a null result.
        if ( table.Rows.Count == 1 )
        {
          System.Data.DataRow row = table.Rows[0];
          result4ThisExportChange = ConvertRecordToObject(row, excludedFieldnames);
          // Handlers are attached only when exactly one row was found.
          if ( _registerEvents )
          {
            table.RowChanged += new DataRowChangeEventHandler       (table_RowChanged);
            table.RowDeleted += new DataRowChangeEventHandler       (table_RowDeleted);
            _table = table;
          }
        }
        else
        {
          // The exception thrown below is caught by the outer handler, which logs again and wraps
          // it once more with the select statement.
          String error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
          msgStart.Error( 
            msgRetrieveError => error
          );
          log.LogEvent(LoggingSeverity.Error, error);
          throw new DaoGcCommonException(error);
        }
      }
      catch (System.Exception ex)
      {
        String error = string.Format(errCommonError2, ex.Message, sql);
        msgStart.Error( 
          msgRetrieveError => error
        );
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }
      msgStart.Debug (msg => logInfoEnd2  );
      return result4ThisExportChange;
   }

    /// <summary>
    /// Reads exactly one DAO with all fields loaded.
    /// </summary>
    /// <param name="identifier">passed-in properties</param>
    /// <returns>The mapped object</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public DaoGcIoBackup ReadObject(DaoGcIoBackupPrimaryKey identifier)
    {
      // Same as the overload with an empty exclusion list: every field is loaded and exactly one
      // row is required.
      return ReadObject(identifier, emptyList);
    }

    /// <summary>
    /// Converts an ADO.NET DataRow to a DaoGcIoBackup.
    /// </summary>
    /// <param name="excludedFieldnames">list of fieldnames not to load</param>
    /// <param name="row">the ADO.NET DataRow from the database table.</param>
    /// <returns>The mapped <see cref="DaoGcIoBackup"/>.</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    private DaoGcIoBackup ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
    {
      CS3Trace msgStart = OBJECT.CS3Trace(this);
      msgStart.Debug (msg => logInfoBeg2  );
      // A null list is treated the same as an empty list, so every field is mapped.
      if (excludedFieldnames == null)
      {
        excludedFieldnames = emptyList;
      }
      DaoGcIoBackup result = null;
      // Any failure in a single field discards the whole object. The caller receives a
      // DaoGcCommonException, not a partly filled result.
      try
      {
        // Create new dao information object
        result = new DaoGcIoBackup();
        if ( ! excludedFieldnames.Contains("devicename") )
        {
          // The column types are fixed by these getters: text for names, address and module, Int32
          // for the counters and states, and Boolean for configure, restore and manual. Insert and
          // update pass the same properties.
          result.Devicename = GetStringFromDbField("devicename", row);
        }
        if ( ! excludedFieldnames.Contains("networkname") )
        {
          result.Networkname = GetStringFromDbField("networkname", row);
        }
        if ( ! excludedFieldnames.Contains("deviceaddress") )
        {
          result.Deviceaddress = GetStringFromDbField("deviceaddress", row);
        }
        if ( ! excludedFieldnames.Contains("nodenumber") )
        {
          result.Nodenumber = GetInt32FromDbField("nodenumber", row);
        }
        if ( ! excludedFieldnames.Contains("mymodule") )
        {
          result.Mymodule = GetStringFromDbField("mymodule", row);
        }
        if ( ! excludedFieldnames.Contains("configure") )
        {
          result.Configure = GetBooleanFromDbField("configure", row);
        }
        if ( ! excludedFieldnames.Contains("xecute") )
        {
          result.Xecute = GetInt32FromDbField("xecute", row);
        }
        if ( ! excludedFieldnames.Contains("restore") )
        {
          result.Restore = GetBooleanFromDbField("restore", row);
        }
        if ( ! excludedFieldnames.Contains("initialized") )
        {
          result.Initialized = GetInt32FromDbField("initialized", row);
        }
        if ( ! excludedFieldnames.Contains("manual") )
        {
          result.Manual = GetBooleanFromDbField("manual", row);
        }
        if ( ! excludedFieldnames.Contains("mod_status") )
        {
          result.Mod_status = GetInt32FromDbField("mod_status", row);
        }
        if ( ! excludedFieldnames.Contains("old_status") )
        {
          result.Old_status = GetInt32FromDbField("old_status", row);
        }
        if ( ! excludedFieldnames.Contains("ee_wr_count") )
        {
          result.Ee_wr_count = GetInt32FromDbField("ee_wr_count", row);
        }
        if ( ! excludedFieldnames.Contains("slot_no") )
        {
          result.Slot_no = GetInt32FromDbField("slot_no", row);
        }
        if ( ! excludedFieldnames.Contains("mode") )
        {
          result.Mode = GetInt32FromDbField("mode", row);
        }
      }
      catch (System.Exception ex)
      {
        // No statement is known at this point, so "n.a." takes its place in the message.
        String error = string.Format(errCommonError2, ex.Message, "n.a.");
        msgStart.Error(
          msg => error
        );
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }
      msgStart.Debug (msg => logInfoEnd2  );
      return result;
   }
    /// <summary>
    /// Updates the DAO.
    /// </summary>
    /// <param name="obj">Object to be updated</param>
    /// <returns>true if update successful, false else</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public bool UpdateObject(DaoGcIoBackup obj)
    {
      CS3Trace msgStart = OBJECT.CS3Trace(this);
      msgStart.Debug (msg => logInfoBeg2  );
      msgStart.Debug(
        input => obj.ToString()
      );
      bool success = false;
      string sql = string.Empty;
      try
      {
        SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder(dbTable);
        // Only fields marked as used are written. Columns not marked are left out of the
        // statement.
        if ( obj.IsFieldUsed("devicename") )
        {
          // Only devicename gets the extra true argument. It is also the column DeleteObject
          // matches on and the only field filled for deletions.
          sqlUpdate.AddValueField("devicename", obj.Devicename, true);
        }
        if ( obj.IsFieldUsed("networkname") )
        {
          sqlUpdate.AddValueField("networkname", obj.Networkname);
        }
        if ( obj.IsFieldUsed("deviceaddress") )
        {
          sqlUpdate.AddValueField("deviceaddress", obj.Deviceaddress);
        }
        if ( obj.IsFieldUsed("nodenumber") )
        {
          sqlUpdate.AddValueField("nodenumber", obj.Nodenumber);
        }
        if ( obj.IsFieldUsed("mymodule") )
        {
          sqlUpdate.AddValueField("mymodule", obj.Mymodule);
        }
        if ( obj.IsFieldUsed("configure") )
        {
          sqlUpdate.AddValueField("configure", obj.Configure);
        }
        if ( obj.IsFieldUsed("xecute") )
        {
          sqlUpdate.AddValueField("xecute", obj.Xecute);
        }
        if ( obj.IsFieldUsed("restore") )
        {
          sqlUpdate.AddValueField("restore", obj.Restore);
        }
        if ( obj.IsFieldUsed("initialized") )
        {
          sqlUpdate.AddValueField("initialized", obj.Initialized);
        }
        if ( obj.IsFieldUsed("manual") )
        {
          sqlUpdate.AddValueField("manual", obj.Manual);
        }
        if ( obj.IsFieldUsed("mod_status") )
        {
          sqlUpdate.AddValueField("mod_status", obj.Mod_status);
        }
        if ( obj.IsFieldUsed("old_status") )
        {
          sqlUpdate.AddValueField("old_status", obj.Old_status);
        }
        if ( obj.IsFieldUsed("ee_wr_count") )
        {
          sqlUpdate.AddValueField("ee_wr_count", obj.Ee_wr_count);
        }
        if ( obj.IsFieldUsed("slot_no") )
        {
          sqlUpdate.AddValueField("slot_no", obj.Slot_no);
        }
        if ( obj.IsFieldUsed("mode") )
        {
          sqlUpdate.AddValueField("mode", obj.Mode);
        }
        sql = sqlUpdate.ToString();

        msgStart.Debug(
          msg => String.Format(logInfoSql, sql)
        );

        connection.ExecuteNonQuery(sqlUpdate);
        // The method returns true or throws. The false assigned in the handler is never returned.
        success = true;
      }
      catch (System.Exception ex)
      {
        success = false;
        String error = string.Format(errCommonError2, ex.Message, sql);
        msgStart.Error( 
          msgRetrieveError => error
        );
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }
      msgStart.Debug (msg => logInfoEnd2  );
      return success;
    }
    /// <summary>
    /// Inserts the DAO.
    /// </summary>
    /// <param name="obj">Object to be inserted</param>
    /// <returns>true if insert successful, false else</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public bool InsertObject(DaoGcIoBackup obj)
    {
      CS3Trace msgStart = OBJECT.CS3Trace(this);
      msgStart.Debug (msg => logInfoBeg2  );
      msgStart.Debug(
        input => obj.ToString()
      );
      bool success = false;
      string sql = string.Empty;
      try
      {
        SqlInsertBuilder sqlInsert = new SqlInsertBuilder(dbTable);
        if ( obj.IsFieldUsed("devicename") )
        {
          sqlInsert.AddValueField("devicename", obj.Devicename);
        }
        if ( obj.IsFieldUsed("networkname") )
        {
          sqlInsert.AddValueField("networkname", obj.Networkname);
        }
        if ( obj.IsFieldUsed("deviceaddress") )
        {
          sqlInsert.AddValueField("deviceaddress", obj.Deviceaddress);
        }
        if ( obj.IsFieldUsed("nodenumber") )
        {
          sqlInsert.AddValueField("nodenumber", obj.Nodenumber);
        }
        if ( obj.IsFieldUsed("mymodule") )
        {
          sqlInsert.AddValueField("mymodule", obj.Mymodule);
        }
        if ( obj.IsFieldUsed("configure") )
        {
          sqlInsert.AddValueField("configure", obj.Configure);
        }
        if ( obj.IsFieldUsed("xecute") )
        {
          sqlInsert.AddValueField("xecute", obj.Xecute);
        }
        if ( obj.IsFieldUsed("restore") )
        {
          sqlInsert.AddValueField("restore", obj.Restore);
        }
        if ( obj.IsFieldUsed("initialized") )
        {
          sqlInsert.AddValueField("initialized", obj.Initialized);
        }
        if ( obj.IsFieldUsed("manual") )
        {
          sqlInsert.AddValueField("manual", obj.Manual);
        }
        if ( obj.IsFieldUsed("mod_status") )
        {
          sqlInsert.AddValueField("mod_status", obj.Mod_status);
        }
        if ( obj.IsFieldUsed("old_status") )
        {
          sqlInsert.AddValueField("old_status", obj.Old_status);
        }
        if ( obj.IsFieldUsed("ee_wr_count") )
        {
          sqlInsert.AddValueField("ee_wr_count", obj.Ee_wr_count);
        }
        if ( obj.IsFieldUsed("slot_no") )
        {
          sqlInsert.AddValueField("slot_no", obj.Slot_no);
        }
        if ( obj.IsFieldUsed("mode") )
        {
          sqlInsert.AddValueField("mode", obj.Mode);
        }
        sql = sqlInsert.ToString();

        msgStart.Debug(
          msg => String.Format(logInfoSql, sql)
        );

        connection.ExecuteNonQuery(sqlInsert);
        // As with update, the result is true or an exception, never false.
        success = true;
      }
      catch (System.Exception ex)
      {
        success = false;
        String error = string.Format(errCommonError2, ex.Message, sql);
        msgStart.Error( 
          msgRetrieveError => error
        );
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }
      msgStart.Debug (msg => logInfoEnd2  );
      return success;
    }
    /// <summary>
    /// Deletes the DAO.
    /// </summary>
    /// <param name="obj">Object to be deleted</param>
    /// <returns>true if delete successful, false else</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public bool DeleteObject(DaoGcIoBackup obj)
    {
      CS3Trace msgStart = OBJECT.CS3Trace(this);
      msgStart.Debug (msg => logInfoBeg2  );
      msgStart.Debug(
        input => obj.ToString()
      );
      bool success = false;
      string sql = "";
      try
      {
        SqlDeleteBuilder sqlDelete = new SqlDeleteBuilder(dbTable);
        // Rows are matched on devicename alone, and every other field of obj is ignored. A null or
        // wrong devicename in obj decides which rows are removed.
        sqlDelete.AddValueArgument("devicename", obj.Devicename);
        sql = sqlDelete.ToString();

        msgStart.Debug(
          msg => String.Format(logInfoSql, sql)
        );

        connection.ExecuteNonQuery(sqlDelete);
        // True means only that the statement ran. It does not say whether any row matched.
        success = true;
      }
      catch (System.Exception ex)
      {
        success = false;
        String error = string.Format(errCommonError2, ex.Message, sql);
        msgStart.Error( 
          msgRetrieveError => error
        );
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }
      msgStart.Debug (msg => logInfoEnd2  );
      return success;
    }
    /// <summary>
    /// Creates an empty object.
    /// </summary>
    /// <returns>new empty object</returns>
    public DaoGcIoBackup  CreateObject()
    {
      return new DaoGcIoBackup();
    }


    
    /// <summary>
    /// Returns one row retrieved by the query.
    /// Will start events for the row.
    /// To stop the events call the Shutdown Method.
    /// </summary>
    /// <param name="identifier">passed-in properties</param>
    /// <param name="excludedFieldnames">list of fieldnames not to load</param>
    /// <returns>The mapped object</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public DaoGcIoBackup  ReadActiveObject(DaoGcIoBackupPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      // One accessor holds at most one active table. Nothing shown here resets the flag, so a
      // second active call on the same instance always throws.
      if ( _registerEvents )
      {
        throw new Exception("Events already registered! One Accessor is only capable of one active query.");
      }
      // The flag must be set before ReadObject runs, because ReadObject reads it to choose an
      // active table and to attach the row handlers.
      _registerEvents = true;
      // Kept for the row handlers. If it is null, ConvertRecordToObject treats it as an empty list
      // and loads every field.
      _excludedFieldnames = excludedFieldnames;
      return ReadObject(identifier, excludedFieldnames);
    }

    /// <summary>
    /// Returns one row retrieved by the query.
    /// Will start events for the row.
    /// To stop the events call the Shutdown Method.
    /// </summary>
    /// <param name="identifier">passed-in properties</param>
    /// <returns>The mapped object</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public DaoGcIoBackup  ReadActiveObject(DaoGcIoBackupPrimaryKey identifier)
    {
      // Uses the shared empty list, so the active row and later notifications carry every field.
      return ReadActiveObject(identifier, emptyList);
    }

    /// <summary>
    /// Returns the rows retrieved by the query.
    /// Will start events for the rows.
    /// To stop the events call the Shutdown Method.
    /// </summary>
    /// <param name="identifier">passed-in properties</param>
    /// <param name="excludedFieldnames">list of fieldnames not to load</param>
    /// <returns>a list of dao objects or an empty list if no result is found</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public IList<DaoGcIoBackup>  QueryActiveList(DaoGcIoBackupPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      if ( _registerEvents )
      {
        throw new Exception("Events already registered! One Accessor is only capable of one active query.");
      }
      // Set before QueryList runs for the same reason as in ReadActiveObject: QueryList reads the
      // flag to create an active table.
      _registerEvents = true;
      _excludedFieldnames = excludedFieldnames;
      return QueryList(identifier, excludedFieldnames);
    }

    /// <summary>
    /// Returns the rows retrieved by the query.
    /// Will start events for the rows.
    /// To stop the events call the Shutdown Method.
    /// </summary>
    /// <param name="identifier">passed-in properties</param>
    /// <returns>a list of dao objects or an empty list if no result is found</returns>
    /// <exception cref="DaoGcCommonException">in case of error</exception>
    public IList<DaoGcIoBackup>  QueryActiveList(DaoGcIoBackupPrimaryKey identifier)
    {
      return QueryActiveList(identifier, emptyList);
    }


    /// <summary>
    /// Handle update notification of the DataTable
    /// </summary>
    /// <param name="sender">DataTable of the update of interest</param>
    /// <param name="e">Event Argument containing the Row which is meant to be updated</param>
    private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
    {
      DataRow myDataRow = e.Row;
      // Only Modified and Added rows raise an event. A RowChanged call for a row in any other
      // state, such as Unchanged after AcceptChanges, is ignored without notice.
      if (myDataRow != null && myDataRow.RowState == DataRowState.Modified)
      {
        // IsModified
        DaoGcIoBackup resultUpdated = ConvertRecordToObject(myDataRow, _excludedFieldnames);
        // With no subscribers the converted object is simply dropped.
        if (DaoUpdateEvent != null)
        {
          DaoUpdateEvent(this, new GenericEventArgs<DaoGcIoBackup>(resultUpdated, ActiveDataNotificationType.Update));
        }
      }
      else if (myDataRow != null && myDataRow.RowState == DataRowState.Added)
      {
        // IsInserted
        DaoGcIoBackup resultUpdated = ConvertRecordToObject(myDataRow, _excludedFieldnames);
        if (DaoUpdateEvent != null)
        {
          DaoUpdateEvent(this, new GenericEventArgs<DaoGcIoBackup>(resultUpdated, ActiveDataNotificationType.Insert));
        }
      }
    }

    /// <summary>
    /// Handle DELETE notification of the DataTable
    /// </summary>
    /// <param name="sender">DataTable of the update of interest</param>
    /// <param name="e">Event Argument containing the Row which is deleted</param>
    private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
    {
      DataRow myDataRow = e.Row;
      // Only rows in the Deleted state are reported, and only their devicename is filled in.
      // Subscribers must not read the other fields of a DELETE notification.
      if (myDataRow != null && myDataRow.RowState == DataRowState.Deleted)
      {
        // Conversion is skipped for deletions, so the stored exclusion list has no effect on this
        // notification.
        DaoGcIoBackup deletedDao = mapOriginalPrimaryKeyToDao(myDataRow);
        if (DaoUpdateEvent != null)
        {
          DaoUpdateEvent(this, new GenericEventArgs<DaoGcIoBackup>(deletedDao, ActiveDataNotificationType.Delete));
        }
      }
    }

    /// <summary>
    /// Builds a placeholder that carries only the key. A deleted row's current values can no longer
    /// be read, so the key is taken from the row's Original version.
    /// </summary>
    private static DaoGcIoBackup mapOriginalPrimaryKeyToDao(DataRow row)
    {
      DaoGcIoBackup dao = new DaoGcIoBackup();
      dao.Devicename = DataConversionHelper.GetStringFromOriginalDbField("devicename", row);
      return dao;
    }  

    /// <summary>
    /// Register and deregister for update event
    /// </summary>
    public event EventHandler<GenericEventArgs<DaoGcIoBackup>> DaoUpdateEvent;


  #region Member Disposal methods
    /// <summary>
    /// Also dispose member _table
    /// </summary>
    public override void Dispose()
    {
      // _table is set only in active mode, so in query mode there is nothing to release.
      if (_table != null)
      {
        // Remove the two methods associated with the events from the table.
        _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
        // Handlers are detached before the table is disposed, so later changes to the table cannot
        // call back into this accessor.
        _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
        _table.Dispose();
        // Clearing the field makes a second Dispose call do nothing.
        _table = null;
      }
    }
    #endregion

  }
}
