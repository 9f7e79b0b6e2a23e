/*
 * Reads, inserts, updates and deletes rows of the appao table, mapping each row to a DaoGcAppao
 * with seventeen columns. Query and read methods build a select with SqlSelectBuilder, can narrow
 * the columns through an exclusion list, fetch a DataTable from the inherited connection and turn
 * each row into an object with ConvertRecordToObject. Update and insert write only the fields the
 * object reports as used, while delete targets the key columns application_id and id. The active
 * variants set a flag before delegating to the plain methods, so the fetched table is kept and its
 * row events are forwarded as DaoUpdateEvent until Dispose detaches them. Failures are logged and
 * rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;
using System.Diagnostics;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /// <summary>
  /// Accessor class to the table 'appao'.
  /// </summary>
  internal class DaoGcAppaoAccessor : DBAccessBase,  ITableAccessorEx<DaoGcAppao, DaoGcAppaoPrimaryKey>
  {
    /// <summary>
    /// Table name given to every SQL builder in this class.
    /// </summary>
    private const string dbTable = "appao";
    /// <summary>
    /// Holds the DataTable of the active query so Dispose can unhook its events and dispose it;
    /// stays null until an active query succeeds.
    /// </summary>
    private DataTable _table;
    /// <summary>
    /// Set by ReadActiveObject or QueryActiveList and never reset here. While it is true, even the
    /// plain QueryList and ReadObject fetch active tables, hook the row events and replace _table,
    /// and any further active call throws.
    /// </summary>
    private bool _registerEvents = false;


    #region Query

    /// <summary>
    /// Returns list of read entries.
    /// </summary>
    public IList<DaoGcAppao> QueryList(DaoGcAppaoPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      CS3Trace t = OBJECT.CS3Trace(this);
      t.Debug(msg => this.logInfoBeg2);

      IList<DaoGcAppao> retList = new List<DaoGcAppao>();
      // Declared outside the try so the outer catch can report the row index reached; it stays 0
      // when the failure happens before the loop.
      int i = 0;
      // Stays empty until the statement is built, so errors raised earlier report an empty
      // statement.
      string sql = string.Empty;
      try
      {
        var sqlBuilder = new SqlSelectBuilder(dbTable);
        sqlBuilder.AddKeyBase(identifier);

        // A null or empty list adds no select fields at all, which leaves the column choice to the
        // builder. Otherwise each column that is not excluded is added explicitly, e.g. excluding
        // "value" and "readback" adds the other 15 columns.
        if (excludedFieldnames != null && excludedFieldnames.Count > 0)
        {
          if (!excludedFieldnames.Contains("application_id"))
          {
            sqlBuilder.AddSelectField("application_id");
          }
          if (!excludedFieldnames.Contains("id"))
          {
            sqlBuilder.AddSelectField("id");
          }
          if (!excludedFieldnames.Contains("name"))
          {
            sqlBuilder.AddSelectField("name");
          }
          if (!excludedFieldnames.Contains("io_status"))
          {
            sqlBuilder.AddSelectField("io_status");
          }

          if (!excludedFieldnames.Contains("enable"))
          {
            sqlBuilder.AddSelectField("enable");
          }

          if (!excludedFieldnames.Contains("hrdwr_id"))
          {
            sqlBuilder.AddSelectField("hrdwr_id");
          }

          if (!excludedFieldnames.Contains("unittext"))
          {
            sqlBuilder.AddSelectField("unittext");
          }

          if (!excludedFieldnames.Contains("value"))
          {
            sqlBuilder.AddSelectField("value");
          }

          if (!excludedFieldnames.Contains("readback"))
          {
            sqlBuilder.AddSelectField("readback");
          }

          if (!excludedFieldnames.Contains("zero"))
          {
            sqlBuilder.AddSelectField("zero");
          }

          if (!excludedFieldnames.Contains("fullscale"))
          {
            sqlBuilder.AddSelectField("fullscale");
          }

          if (!excludedFieldnames.Contains("limitapp"))
          {
            sqlBuilder.AddSelectField("limitapp");
          }

          if (!excludedFieldnames.Contains("limitref"))
          {
            sqlBuilder.AddSelectField("limitref");
          }

          if (!excludedFieldnames.Contains("hrdwrapp"))
          {
            sqlBuilder.AddSelectField("hrdwrapp");
          }

          if (!excludedFieldnames.Contains("hrdwrref"))
          {
            sqlBuilder.AddSelectField("hrdwrref");
          }

          if (!excludedFieldnames.Contains("startupvalue"))
          {
            sqlBuilder.AddSelectField("startupvalue");
          }

          if (!excludedFieldnames.Contains("use_startupvalue"))
          {
            sqlBuilder.AddSelectField("use_startupvalue");
          }
        }
        
        // The text is kept only for logging and error messages; the builder itself is what gets
        // executed.
        sql = sqlBuilder.ToString();
        t.Debug(msg => string.Format(logInfoSql, sql));

        DataTable table = null;
        // The active table is used only after an active entry point has set the flag; otherwise a
        // static table is fetched.
        if (!_registerEvents)
          table = connection.CreateStaticTable(sqlBuilder);
        else
          table = connection.CreateActiveTable(sqlBuilder);

        t.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

        // Despite its name this counts the rows that failed to convert.
        int recordIsValidCounter = 0;
        for (i = 0; i < table.Rows.Count; i++)
        {
          DataRow row = table.Rows[i];
          // Created before the conversion so the catch has an object to flag. When the conversion
          // throws, the assignment never happens and this empty instance is the one marked
          // invalid.
          DaoGcAppao element = new DaoGcAppao();
          try
          {
            element = this.ConvertRecordToObject(row, excludedFieldnames);
            retList.Add(element);
          }
          catch (Exception e)
          {
            element.RecordIsValid = false;
            element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
            // Invalid rows stay in the result, so the list always has one entry per fetched row
            // and callers must check RecordIsValid.
            retList.Add(element);
            recordIsValidCounter++;
            t.Warn(msg => element.RecordIsInvalidInfo);
          }
        }

        // One summary error is logged for all bad rows, on top of the per-row warnings.
        if (recordIsValidCounter > 0)
        {
          t.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
        }

        // Events are hooked only after every row has been converted, and only for active queries.
        if (this._registerEvents)
        {
          table.RowChanged += table_RowChanged;
          table.RowDeleted += table_RowDeleted;
          this._table = table;
        }
      }
      catch (Exception e)
      {
        // Wraps any failure in building, fetching or hooking, reporting the row index reached and
        // the statement.
        string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
        t.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      t.Debug(msg => logInfoEnd2);
      return retList;
    }

    #endregion

    #region Read

    /// <summary>
    /// Returns a single entry. 
    /// </summary>
    public DaoGcAppao ReadObject(DaoGcAppaoPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      CS3Trace t = OBJECT.CS3Trace(this);
      t.Debug(msg => logInfoBeg2);

      string sql = string.Empty;
      // Assigned only when exactly one row comes back; every other path throws, so a normal return
      // is never null.
      DaoGcAppao retObj = null;

      try
      {
        //--- Build SQL statement -----------------------------------------
        SqlSelectBuilder sqlBuilder = new SqlSelectBuilder(dbTable);
        sqlBuilder.AddKeyBase(identifier);

        // Same column selection as in QueryList; the same list is later passed to the conversion
        // so excluded columns are not read from the row.
        if (excludedFieldnames != null && excludedFieldnames.Count > 0)
        {
          if (!excludedFieldnames.Contains("application_id"))
          {
            sqlBuilder.AddSelectField("application_id");
          }
          if (!excludedFieldnames.Contains("id"))
          {
            sqlBuilder.AddSelectField("id");
          }
          if (!excludedFieldnames.Contains("name"))
          {
            sqlBuilder.AddSelectField("name");
          }
          if (!excludedFieldnames.Contains("io_status"))
          {
            sqlBuilder.AddSelectField("io_status");
          }

          if (!excludedFieldnames.Contains("enable"))
          {
            sqlBuilder.AddSelectField("enable");
          }

          if (!excludedFieldnames.Contains("hrdwr_id"))
          {
            sqlBuilder.AddSelectField("hrdwr_id");
          }

          if (!excludedFieldnames.Contains("unittext"))
          {
            sqlBuilder.AddSelectField("unittext");
          }

          if (!excludedFieldnames.Contains("value"))
          {
            sqlBuilder.AddSelectField("value");
          }

          if (!excludedFieldnames.Contains("readback"))
          {
            sqlBuilder.AddSelectField("readback");
          }

          if (!excludedFieldnames.Contains("zero"))
          {
            sqlBuilder.AddSelectField("zero");
          }

          if (!excludedFieldnames.Contains("fullscale"))
          {
            sqlBuilder.AddSelectField("fullscale");
          }

          if (!excludedFieldnames.Contains("limitapp"))
          {
            sqlBuilder.AddSelectField("limitapp");
          }

          if (!excludedFieldnames.Contains("limitref"))
          {
            sqlBuilder.AddSelectField("limitref");
          }

          if (!excludedFieldnames.Contains("hrdwrapp"))
          {
            sqlBuilder.AddSelectField("hrdwrapp");
          }

          if (!excludedFieldnames.Contains("hrdwrref"))
          {
            sqlBuilder.AddSelectField("hrdwrref");
          }

          if (!excludedFieldnames.Contains("startupvalue"))
          {
            sqlBuilder.AddSelectField("startupvalue");
          }

          if (!excludedFieldnames.Contains("use_startupvalue"))
          {
            sqlBuilder.AddSelectField("use_startupvalue");
          }
        }

        sql = sqlBuilder.ToString();
        //----------------------------------------------------------------  

        DataTable table = null;
        if (!this._registerEvents)
          table = connection.CreateStaticTable(sqlBuilder);
        else
          table = connection.CreateActiveTable(sqlBuilder);

        t.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

        // Exactly one row is required. For example a key that matches 3 rows, or none, produces
        // the error with count 3 or 0.
        if (table.Rows.Count == 1)
        {
          //--- Get retrieved record ----------------------  
          DataRow row = table.Rows[0];
          retObj = this.ConvertRecordToObject(row, excludedFieldnames);
          //-----------------------------------------------  

          //Register Events
          if (this._registerEvents)
          {
            // Events are hooked only when the single row was found, so a failed active read leaves
            // _table unchanged.
            table.RowChanged += table_RowChanged;
            table.RowDeleted += table_RowDeleted;
            this._table = table;
          }
        }
        else
        {
          string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
          t.Error(msgRetrieveError => error);
          log.LogEvent(LoggingSeverity.Error, error);
          // This throw is inside the try, so the catch below logs the message again and wraps it
          // in a second DaoGcCommonException.
          throw new DaoGcCommonException(error);
        }
      }
      catch (Exception e)
      {
        // Reports the failure message together with the statement that was built.
        string error = string.Format(errCommonError2, e.Message, sql);
        t.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      t.Debug(msg => logInfoEnd2);
      return retObj;
    }

    /// <summary>
    /// Converts the data row to a dao instance
    /// </summary>
    DaoGcAppao ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
    {
      CS3Trace t = OBJECT.CS3Trace(this);
      t.Debug(msg => logInfoBeg2);

      // A null list is treated as no exclusions, so every column is read.
      if (excludedFieldnames == null)
        excludedFieldnames = emptyList;

      DaoGcAppao retObj = null;
      try
      {
        retObj = new DaoGcAppao();

        // Each column not excluded is read from the row; excluded ones keep the DaoGcAppao
        // defaults. The list must match the one used to build the select, or a column absent from
        // the row would be read. Key and string columns pass 0 or null as a third argument; the
        // other calls use the two-argument getters.
        if (!excludedFieldnames.Contains("application_id"))
        {
          retObj.Application_id = GetInt32FromDbField("application_id", row, 0); 
        }

        if (!excludedFieldnames.Contains("id"))
        {
          retObj.Id = GetInt32FromDbField("id", row, 0); 
        }

        if (!excludedFieldnames.Contains("name"))
        {
          retObj.Name = GetStringFromDbField("name", row, null); 
        }

        if (!excludedFieldnames.Contains("io_status"))
        {
          retObj.Io_status = GetInt32FromDbField("io_status", row); 
        }

        if (!excludedFieldnames.Contains("enable"))
        {
          retObj.Enable = GetBooleanFromDbField("enable", row); 
        }

        if (!excludedFieldnames.Contains("hrdwr_id"))
        {
          retObj.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null); 
        }

        if (!excludedFieldnames.Contains("unittext"))
        {
          retObj.Unittext = GetStringFromDbField("unittext", row, null); 
        }

        if (!excludedFieldnames.Contains("value"))
        {
          retObj.Value = GetDoubleFromDbField("value", row); 
        }

        if (!excludedFieldnames.Contains("readback"))
        {
          retObj.Readback = GetDoubleFromDbField("readback", row); 
        }

        if (!excludedFieldnames.Contains("zero"))
        {
          retObj.Zero = GetDoubleFromDbField("zero", row); 
        }

        if (!excludedFieldnames.Contains("fullscale"))
        {
          retObj.Fullscale = GetDoubleFromDbField("fullscale", row); 
        }

        if (!excludedFieldnames.Contains("limitapp"))
        {
          retObj.Limitapp = GetInt32FromDbField("limitapp", row); 
        }

        if (!excludedFieldnames.Contains("limitref"))
        {
          retObj.Limitref = GetInt32FromDbField("limitref", row); 
        }

        if (!excludedFieldnames.Contains("hrdwrapp"))
        {
          retObj.Hrdwrapp = GetInt32FromDbField("hrdwrapp", row); 
        }

        if (!excludedFieldnames.Contains("hrdwrref"))
        {
          retObj.Hrdwrref = GetInt32FromDbField("hrdwrref", row); 
        }

        if (!excludedFieldnames.Contains("startupvalue"))
        {
          retObj.Startupvalue = GetDoubleFromDbField("startupvalue", row); 
        }

        if (!excludedFieldnames.Contains("use_startupvalue"))
        {
          retObj.Use_startupvalue = GetBooleanFromDbField("use_startupvalue", row); 
        }

      }
      catch (Exception e)
      {
        // No statement is known here, so "n.a." is reported in its place.
        string error = string.Format(errCommonError2, e.Message, "n.a.");
        t.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      t.Debug(msg => logInfoEnd2);
      return retObj;
    }

    #endregion

    #region Update/Insert/Delete

    /// <summary>
    /// Builds an update from the fields the object marks as used and executes it.
    /// </summary>
    public bool UpdateObject(DaoGcAppao obj)
    {
      CS3Trace t = OBJECT.CS3Trace(this);
      t.Debug(msg => logInfoBeg2);
      t.Debug((Object input) => obj.ToString());
      bool success = false;

      string sql = string.Empty;
      try
      {
        SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder(dbTable);

        // The key columns application_id and id are added with an extra true argument, unlike
        // every other field in this update.
        if (obj.IsFieldUsed("application_id"))
        {
          sqlBuilder.AddValueField("application_id", obj.Application_id, true);
        }
        if (obj.IsFieldUsed("id"))
        {
          sqlBuilder.AddValueField("id", obj.Id, true);
        }
        if (obj.IsFieldUsed("name"))
        {
          sqlBuilder.AddValueField("name", obj.Name);
        }
        if (obj.IsFieldUsed("io_status"))
        {
          sqlBuilder.AddValueField("io_status", obj.Io_status);
        }
        if (obj.IsFieldUsed("enable"))
        {
          sqlBuilder.AddValueField("enable", obj.Enable);
        }
        if (obj.IsFieldUsed("hrdwr_id"))
        {
          sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
        }
        if (obj.IsFieldUsed("unittext"))
        {
          sqlBuilder.AddValueField("unittext", obj.Unittext);
        }
        if (obj.IsFieldUsed("value"))
        {
          sqlBuilder.AddValueField("value", obj.Value);
        }
        if (obj.IsFieldUsed("readback"))
        {
          sqlBuilder.AddValueField("readback", obj.Readback);
        }
        if (obj.IsFieldUsed("zero"))
        {
          sqlBuilder.AddValueField("zero", obj.Zero);
        }
        if (obj.IsFieldUsed("fullscale"))
        {
          sqlBuilder.AddValueField("fullscale", obj.Fullscale);
        }
        if (obj.IsFieldUsed("limitapp"))
        {
          sqlBuilder.AddValueField("limitapp", obj.Limitapp);
        }
        if (obj.IsFieldUsed("limitref"))
        {
          sqlBuilder.AddValueField("limitref", obj.Limitref);
        }
        if (obj.IsFieldUsed("hrdwrapp"))
        {
          sqlBuilder.AddValueField("hrdwrapp", obj.Hrdwrapp);
        }
        if (obj.IsFieldUsed("hrdwrref"))
        {
          sqlBuilder.AddValueField("hrdwrref", obj.Hrdwrref);
        }
        if (obj.IsFieldUsed("startupvalue"))
        {
          sqlBuilder.AddValueField("startupvalue", obj.Startupvalue);
        }
        if (obj.IsFieldUsed("use_startupvalue"))
        {
          sqlBuilder.AddValueField("use_startupvalue", obj.Use_startupvalue);
        }
       
        sql = sqlBuilder.ToString();     
        t.Debug(msg => string.Format(logInfoSql, sql));        
        // The result of the execution is discarded; success becomes true whenever no exception is
        // thrown, so the method never returns false.
        bool dummy = connection.ExecuteNonQuery(sqlBuilder);
        success = true;
      }
      catch (Exception e)
      {
        // Has no effect on the caller because the method throws right after.
        success = false;
        string error = string.Format(errCommonError2, e.Message, sql);
        t.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      t.Debug(msg => logInfoEnd2);
      return success;     
    }


    /// <summary>
    /// Builds an insert from the fields the object marks as used and executes it.
    /// </summary>
    public bool InsertObject(DaoGcAppao obj)
    {
      CS3Trace t = OBJECT.CS3Trace(this);
      t.Debug(msg => logInfoBeg2);
      t.Debug((Object input) => obj.ToString());
      bool success = false;

      string sql = string.Empty;
      try
      {
        SqlInsertBuilder sqlBuilder = new SqlInsertBuilder(dbTable);

        // Here the key columns are added like any other field, without the extra argument the
        // update passes.
        if (obj.IsFieldUsed("application_id"))
        {
          sqlBuilder.AddValueField("application_id", obj.Application_id);
        }
        if (obj.IsFieldUsed("id"))
        {
          sqlBuilder.AddValueField("id", obj.Id);
        }
        if (obj.IsFieldUsed("name"))
        {
          sqlBuilder.AddValueField("name", obj.Name);
        }
        if (obj.IsFieldUsed("io_status"))
        {
          sqlBuilder.AddValueField("io_status", obj.Io_status);
        }
        if (obj.IsFieldUsed("enable"))
        {
          sqlBuilder.AddValueField("enable", obj.Enable);
        }
        if (obj.IsFieldUsed("hrdwr_id"))
        {
          sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
        }
        if (obj.IsFieldUsed("unittext"))
        {
          sqlBuilder.AddValueField("unittext", obj.Unittext);
        }
        if (obj.IsFieldUsed("value"))
        {
          sqlBuilder.AddValueField("value", obj.Value);
        }
        if (obj.IsFieldUsed("readback"))
        {
          sqlBuilder.AddValueField("readback", obj.Readback);
        }
        if (obj.IsFieldUsed("zero"))
        {
          sqlBuilder.AddValueField("zero", obj.Zero);
        }
        if (obj.IsFieldUsed("fullscale"))
        {
          sqlBuilder.AddValueField("fullscale", obj.Fullscale);
        }
        if (obj.IsFieldUsed("limitapp"))
        {
          sqlBuilder.AddValueField("limitapp", obj.Limitapp);
        }
        if (obj.IsFieldUsed("limitref"))
        {
          sqlBuilder.AddValueField("limitref", obj.Limitref);
        }
        if (obj.IsFieldUsed("hrdwrapp"))
        {
          sqlBuilder.AddValueField("hrdwrapp", obj.Hrdwrapp);
        }
        if (obj.IsFieldUsed("hrdwrref"))
        {
          sqlBuilder.AddValueField("hrdwrref", obj.Hrdwrref);
        }
        if (obj.IsFieldUsed("startupvalue"))
        {
          sqlBuilder.AddValueField("startupvalue", obj.Startupvalue);
        }
        if (obj.IsFieldUsed("use_startupvalue"))
        {
          sqlBuilder.AddValueField("use_startupvalue", obj.Use_startupvalue);
        }

        sql = sqlBuilder.ToString();
        t.Debug(msg => string.Format(logInfoSql, sql));        
        // As in UpdateObject, the return value of the execution is ignored and the method either
        // returns true or throws.
        bool dummy = connection.ExecuteNonQuery(sqlBuilder);
        success = true;
      }
      catch (Exception e)
      {
        success = false;
        string error = string.Format(errCommonError2, e.Message, sql);
        t.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      t.Debug(msg => logInfoEnd2);
      return success;
    }

    /// <summary>
    /// Deletes the row identified by the object's two key values; all other properties of the
    /// object are ignored.
    /// </summary>
    public bool DeleteObject(DaoGcAppao obj)
    {
      CS3Trace logging = OBJECT.CS3Trace(this);
      logging.Debug(msg => this.logInfoBeg2);
      logging.Debug((Object input) => obj.ToString());
      bool success = false;

      string sql = "";
      try
      {
        SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder(dbTable);

        // The keys are added unconditionally, whatever IsFieldUsed reports, so both must be set on
        // the object.
        sqlBuilder.AddValueArgument("application_id", obj.Application_id);
        sqlBuilder.AddValueArgument("id", obj.Id);

        sql = sqlBuilder.ToString();
        logging.Debug(msg => string.Format(logInfoSql, sql));
        bool dummy = connection.ExecuteNonQuery(sqlBuilder);
        success = true;
      }
      catch (Exception e)
      {
        success = false;
        string error = string.Format(errCommonError2, e.Message, sql);
        logging.Error(msg => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      logging.Debug(msg => logInfoEnd2);
      return success;
    }

    #endregion

    #region Create

    /// <summary>
    /// Returns a new, unsaved instance; nothing is written to the database.
    /// </summary>
    public DaoGcAppao CreateObject()
    {
      var dao = new DaoGcAppao();
      return dao;
    }

    #endregion

    #region Active Query

    /// <summary>
    /// Remembered so the row event handlers convert changed rows with the same exclusions as the
    /// original active query.
    /// </summary>
    private IList<string> _excludedFieldnames = emptyList;
    /// <summary>
    /// Returns a single entry. Events are raised when entries are changed
    /// </summary>
    public DaoGcAppao ReadActiveObject(DaoGcAppaoPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      // Only one active query per accessor: a second active call throws, even when the first one
      // failed.
      if(this._registerEvents)
        throw new Exception("Events already registered! One Accessor is only capable of one active query.");

      // Set before delegating so ReadObject picks the active table and hooks the events; if
      // ReadObject throws, the flag still stays set.
      this._registerEvents = true;
      // May be null; ConvertRecordToObject then uses the empty list.
      this._excludedFieldnames = excludedFieldnames;
      return ReadObject(identifier, excludedFieldnames);
    }

    /// <summary>
    /// Returns list of read entries. Events are raised when entries are changed
    /// </summary>
    public IList<DaoGcAppao> QueryActiveList(DaoGcAppaoPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      if (this._registerEvents)
        throw new Exception("Events already registered! One Accessor is only capable of one active query.");

      // Same pattern as ReadActiveObject: the flag must be set before QueryList runs so it fetches
      // an active table.
      this._registerEvents = true;
      this._excludedFieldnames = excludedFieldnames;
      return QueryList(identifier, excludedFieldnames);
    }


    /// <summary>
    /// Forwards modified rows as Update and added rows as Insert, converting the current row
    /// values; other row states are ignored.
    /// </summary>
    void table_RowChanged(object sender, DataRowChangeEventArgs e)
    {
      DataRow row = e.Row;
      if (row != null && row.RowState == DataRowState.Modified)
      {
        DaoGcAppao changedDao = this.ConvertRecordToObject(row, this._excludedFieldnames);
        // The null check keeps a change without subscribers from throwing.
        if(this.DaoUpdateEvent != null)
          this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppao>(changedDao, ActiveDataNotificationType.Update));
      }
      else if (row != null && row.RowState == DataRowState.Added)
      {
        DaoGcAppao changedDao = this.ConvertRecordToObject(row, this._excludedFieldnames);
        if (this.DaoUpdateEvent != null)
          this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppao>(changedDao, ActiveDataNotificationType.Insert));
      }
    }

    /// <summary>
    /// Forwards deletions as Delete notifications.
    /// </summary>
    void table_RowDeleted(object sender, DataRowChangeEventArgs e)
    {
      // Current values of a deleted DataRow cannot be read, so the object is built from the
      // original key values instead.
      DataRow row = e.Row;
      if (row != null && row.RowState == DataRowState.Deleted)
      {
        DaoGcAppao mappedObject = mapOriginalPrimaryKeyToDao(row);
        if (this.DaoUpdateEvent != null)
          this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppao>(mappedObject, ActiveDataNotificationType.Delete));
      }
    }

    /// <summary>
    /// Fills only the two key columns from the original row version; every other property keeps its
    /// default.
    /// </summary>
    private static DaoGcAppao mapOriginalPrimaryKeyToDao(DataRow row)
    {
      return new DaoGcAppao()
      {
        Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
        Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row)
      };
    }
    #region ITableAccessorEx<DaoGcAppao,DaoGcAppaoPrimaryKey> Members

    /// <summary>
    /// Raised for rows of both the single-object and the list active query.
    /// </summary>
    public event EventHandler<GenericEventArgs<DaoGcAppao>> DaoUpdateEvent;

    #endregion

    #endregion

    #region Convenience


    /// <summary>
    /// The overloads below pass the shared empty list, meaning no exclusions and no explicit select
    /// fields.
    /// </summary>
    public IList<DaoGcAppao> QueryActiveList(DaoGcAppaoPrimaryKey identifier)
    {
      return QueryActiveList(identifier, emptyList);
    }
    public DaoGcAppao ReadActiveObject(DaoGcAppaoPrimaryKey identifier)
    {
      return ReadActiveObject(identifier, emptyList);
    }
    public IList<DaoGcAppao> QueryList(DaoGcAppaoPrimaryKey identifier)
    {
      return QueryList(identifier, emptyList);
    }
    public DaoGcAppao ReadObject(DaoGcAppaoPrimaryKey identifier)
    {
      return ReadObject(identifier, emptyList);
    }

    #endregion


    /// <summary>
    /// Releases only the active table; static tables are never stored. Events are unhooked before
    /// disposal, and the field is cleared so a second Dispose does nothing. The flag is not reset,
    /// so this accessor still refuses further active queries.
    /// </summary>
    public override void Dispose()
    {
      if (this._table != null)
      {
        this._table.RowChanged -= table_RowChanged;
        this._table.RowDeleted -= table_RowDeleted;
        this._table.Dispose();
        this._table = null;
      }
    }



    #region Private Members
    /// <summary>
    /// Used for error events alongside the trace output of each method.
    /// </summary>
    private Logging log = Logging.GetInstance();
    /// <summary>
    /// Shared by all instances and stored in _excludedFieldnames, so it must stay empty for the
    /// no-exclusion cases to hold.
    /// </summary>
    private static System.Collections.Generic.List<string> emptyList = new System.Collections.Generic.List<string>();
    #endregion
  }
}
