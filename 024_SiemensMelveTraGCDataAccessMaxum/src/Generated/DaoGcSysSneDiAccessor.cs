/*
 * Maps rows of the sys_sne_di table to DaoGcSysSneDi objects and back, building SELECT, UPDATE,
 * INSERT and DELETE statements with the Sql*Builder classes and running them on the inherited
 * connection. Reads go through QueryList (any row count) or ReadObject (exactly one row), and both
 * turn each row into an object with ConvertRecordToObject, where an optional list of excluded
 * column names narrows both the selected columns and the filled properties. Writes send only the
 * fields the object reports as used. The active variants set _registerEvents before delegating, so
 * the read returns a live table whose row changes are re-raised as DaoUpdateEvent until Dispose
 * detaches them. Every failure is traced, written to the event log and rethrown as
 * DaoGcCommonException.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /// <summary>
  /// An accessor instance can own at most one active table, so callers needing several live queries
  /// need several accessors.
  /// </summary>
  internal class DaoGcSysSneDiAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysSneDi, DaoGcSysSneDiPrimaryKey>
  {
    /// <summary>
    /// Table name shared by every builder created in this class.
    /// </summary>
    private const string dbTable = "sys_sne_di";
    private Logging log = Logging.GetInstance();
    /// <summary>
    /// Live table from the active read, kept referenced so its RowChanged and RowDeleted events
    /// keep reaching this accessor; set only when _registerEvents is true and released in Dispose.
    /// </summary>
    private DataTable _table;
    /// <summary>
    /// Switches reads from a static to an active table with event subscription; set by the active
    /// methods and never cleared in this class, so a second active call on the same instance
    /// throws.
    /// </summary>
    private bool _registerEvents;
    /// <summary>
    /// Exclusions from the active read, reused by the event handlers so changed rows are converted
    /// with the same column set; may be null if the caller passed null, which ConvertRecordToObject
    /// treats as no exclusions.
    /// </summary>
    private IList<string> _excludedFieldnames = emptyList;
    /// <summary>
    /// Shared "exclude nothing" list used as the default by every instance; nothing in this class
    /// adds to it.
    /// </summary>
    private static List<string> emptyList = new List<string>();

    #region Query methods

    /// <summary>
    /// Returns one object per row matched by the key, including objects for rows that failed to
    /// convert, which are flagged rather than dropped.
    /// </summary>
    public IList<DaoGcSysSneDi> QueryList(DaoGcSysSneDiPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      CS3Trace trace = trace = this.CS3Trace();
      trace.Debug((object msg) => (object) logInfoBeg2);

      IList<DaoGcSysSneDi> reslist = new List<DaoGcSysSneDi>();
      // Counts rows that failed conversion, not valid ones.
      int recordIsValidCounter = 0;
      // Declared outside the loop so the outer catch can report the row index reached; it is 0
      // when the failure happens before the loop.
      int i = 0;
      // Declared outside the try so error messages can include the statement; it stays empty if
      // the failure comes before ToString.
      string sql = string.Empty;

      try
      {
        SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
        builder.AddKeyBase(identifier);
        // With a null or empty list no select field is added and the column choice is left to the
        // builder; otherwise each column not excluded is added one by one, so excluding "value"
        // and "timestamp" selects the other 11 columns.
        if (excludedFieldnames != null && excludedFieldnames.Count > 0)
        {
          if (!excludedFieldnames.Contains("hrdwr_id"))
          {
            builder.AddSelectField("hrdwr_id");
          }
          if (!excludedFieldnames.Contains("adhref"))
          {
            builder.AddSelectField("adhref");
          }
          if (!excludedFieldnames.Contains("status"))
          {
            builder.AddSelectField("status");
          }
          if (!excludedFieldnames.Contains("exclusive"))
          {
            builder.AddSelectField("exclusive");
          }
          if (!excludedFieldnames.Contains("type"))
          {
            builder.AddSelectField("type");
          }
          if (!excludedFieldnames.Contains("chanformat"))
          {
            builder.AddSelectField("chanformat");
          }
          if (!excludedFieldnames.Contains("timestamp"))
          {
            builder.AddSelectField("timestamp");
          }
          if (!excludedFieldnames.Contains("value"))
          {
            builder.AddSelectField("value");
          }
          if (!excludedFieldnames.Contains("scanenable"))
          {
            builder.AddSelectField("scanenable");
          }
          if (!excludedFieldnames.Contains("scanrate"))
          {
            builder.AddSelectField("scanrate");
          }
          if (!excludedFieldnames.Contains("module_id"))
          {
            builder.AddSelectField("module_id");
          }
          if (!excludedFieldnames.Contains("channel"))
          {
            builder.AddSelectField("channel");
          }
          if (!excludedFieldnames.Contains("pic_id"))
          {
            builder.AddSelectField("pic_id");
          }
        }
        // The text is kept only for tracing and error messages; the builder itself is what the
        // connection executes.
        sql = builder.ToString();
        trace.Debug((object msg) => (object) string.Format(logInfoSql, sql));
        DataTable table = null;
        if (!_registerEvents)
        {
          table = connection.CreateStaticTable(builder);
        }
        else
        {
          table = connection.CreateActiveTable(builder);
        }
        trace.Info((object msg) => (object) string.Format(logInfoCnt, table.Rows.Count.ToString()));

        for (i = 0; i < table.Rows.Count; i++)
        {
          DataRow row = table.Rows[i];
          // Created before conversion so the catch has an object to flag; when
          // ConvertRecordToObject throws, the assignment below never happens and this blank object
          // is the one marked invalid.
          DaoGcSysSneDi item = new DaoGcSysSneDi();
          try
          {
            item = ConvertRecordToObject(row, excludedFieldnames);
            reslist.Add(item);
          }
          catch (Exception ex)
          {
            // Example: with 5 rows where row 2 fails, the list still holds 5 items, item 2 has
            // RecordIsValid false with the message, row index and SQL, and the counter ends at 1.
            item.RecordIsValid = false;
            item.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
            reslist.Add(item);
            recordIsValidCounter++;
            trace.Warn((object msg) => (object) item.RecordIsInvalidInfo);
          }
        }
        // A single summary error is traced for all bad rows, but the list is still returned
        // normally.
        if (recordIsValidCounter > 0)
        {
          trace.Error((object msg) => (object) string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
        }

        // Handlers are attached only after every row has been converted; if an exception escapes
        // first, no handler is attached and _table stays null.
        if (_registerEvents)
        {
          table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
          table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
          _table = table;
        }
      }
      catch (Exception ex)
      {
        // Errors from building, executing or subscribing land here and are logged to both trace
        // and event log before being rethrown wrapped.
        string error = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
        trace.Error((object msgRetrieveError) => (object) error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug((object msg) => (object) logInfoEnd2);
      return reslist;

    }


    /// <summary>
    /// Returns the single object matching the key; any other row count is an error.
    /// </summary>
    public DaoGcSysSneDi ReadObject(DaoGcSysSneDiPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      CS3Trace trace = trace = this.CS3Trace();
      trace.Debug((object msg) => (object) logInfoBeg2);

      string sql = string.Empty;
      DaoGcSysSneDi element = null;

      try
      {
        SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
        builder.AddKeyBase(identifier);
        if (excludedFieldnames != null && excludedFieldnames.Count > 0)
        {
          if (!excludedFieldnames.Contains("hrdwr_id"))
          {
            builder.AddSelectField("hrdwr_id");
          }
          if (!excludedFieldnames.Contains("adhref"))
          {
            builder.AddSelectField("adhref");
          }
          if (!excludedFieldnames.Contains("status"))
          {
            builder.AddSelectField("status");
          }
          if (!excludedFieldnames.Contains("exclusive"))
          {
            builder.AddSelectField("exclusive");
          }
          if (!excludedFieldnames.Contains("type"))
          {
            builder.AddSelectField("type");
          }
          if (!excludedFieldnames.Contains("chanformat"))
          {
            builder.AddSelectField("chanformat");
          }
          if (!excludedFieldnames.Contains("timestamp"))
          {
            builder.AddSelectField("timestamp");
          }
          if (!excludedFieldnames.Contains("value"))
          {
            builder.AddSelectField("value");
          }
          if (!excludedFieldnames.Contains("scanenable"))
          {
            builder.AddSelectField("scanenable");
          }
          if (!excludedFieldnames.Contains("scanrate"))
          {
            builder.AddSelectField("scanrate");
          }
          if (!excludedFieldnames.Contains("module_id"))
          {
            builder.AddSelectField("module_id");
          }
          if (!excludedFieldnames.Contains("channel"))
          {
            builder.AddSelectField("channel");
          }
          if (!excludedFieldnames.Contains("pic_id"))
          {
            builder.AddSelectField("pic_id");
          }
        }
        // Unlike QueryList, the SQL text is not traced before execution and only appears in error
        // messages.
        sql = builder.ToString();
        DataTable table = null;
        if (!_registerEvents)
        {
          table = connection.CreateStaticTable(builder);
        }
        else
        {
          table = connection.CreateActiveTable(builder);
        }
        trace.Info((object msg) => (object) string.Format(logInfoCnt, table.Rows.Count));


        // Example: 0 or 3 matching rows both take the else branch and throw, with the count
        // formatted into the message.
        if (table.Rows.Count == 1)
        {
          DataRow row = table.Rows[0];
          DaoGcSysSneDi item = ConvertRecordToObject(row, excludedFieldnames);

          element = item;
          // Events are subscribed only on the one-row path, so an active read that throws leaves
          // _table unset.
          if (_registerEvents)
          {
            table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
            table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
            _table = table;
          }
        }
        else
        {
          // This exception is caught by the method's own catch below, so it is logged a second
          // time and reaches the caller wrapped inside another DaoGcCommonException.
          string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
          trace.Error((object msgRetrieveError) => (object) error);
          log.LogEvent(LoggingSeverity.Error, error);
          throw new DaoGcCommonException(error);
        }
      }
      catch (Exception ex)
      {
        string error = string.Format(errCommonError2, ex.Message, sql);
        trace.Error((object msgRetrieveError) => (object) error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug((object msg) => (object) logInfoEnd2);
      return element;

    }


    /// <summary>
    /// Fills a new DaoGcSysSneDi from a row using the typed helpers of the base class; properties
    /// for excluded columns keep their default values.
    /// </summary>
    private DaoGcSysSneDi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
    {
      CS3Trace trace = this.CS3Trace();
      trace.Debug((object msg) => (object) logInfoBeg2);

      // Null means no exclusions, letting callers and the stored _excludedFieldnames pass null.
      if (excludedFieldnames == null)
      {
        excludedFieldnames = emptyList;
      }

      DaoGcSysSneDi val = null;
      try
      {
        val = new DaoGcSysSneDi();
        if (!excludedFieldnames.Contains("hrdwr_id"))
        {
          // The two string columns pass null as the last argument, while the Int32, Boolean and
          // DateTime columns use the two-argument helpers.
          val.Hrdwr_id = GetStringFromDbField("hrdwr_id", row, null);
        }
        if (!excludedFieldnames.Contains("adhref"))
        {
          val.Adhref = GetInt32FromDbField("adhref", row);
        }
        if (!excludedFieldnames.Contains("status"))
        {
          val.Status = GetInt32FromDbField("status", row);
        }
        if (!excludedFieldnames.Contains("exclusive"))
        {
          val.Exclusive = GetBooleanFromDbField("exclusive", row);
        }
        if (!excludedFieldnames.Contains("type"))
        {
          val.Type = GetInt32FromDbField("type", row);
        }
        if (!excludedFieldnames.Contains("chanformat"))
        {
          val.Chanformat = GetInt32FromDbField("chanformat", row);
        }
        if (!excludedFieldnames.Contains("timestamp"))
        {
          val.Timestamp = GetDateTimeFromDbField("timestamp", row);
        }
        if (!excludedFieldnames.Contains("value"))
        {
          val.Value = GetBooleanFromDbField("value", row);
        }
        if (!excludedFieldnames.Contains("scanenable"))
        {
          val.Scanenable = GetBooleanFromDbField("scanenable", row);
        }
        if (!excludedFieldnames.Contains("scanrate"))
        {
          val.Scanrate = GetInt32FromDbField("scanrate", row);
        }
        if (!excludedFieldnames.Contains("module_id"))
        {
          val.Module_id = GetStringFromDbField("module_id", row, null);
        }
        if (!excludedFieldnames.Contains("channel"))
        {
          val.Channel = GetInt32FromDbField("channel", row);
        }
        if (!excludedFieldnames.Contains("pic_id"))
        {
          val.Pic_id = GetInt32FromDbField("pic_id", row);
        }
      }
      catch (Exception ex)
      {
        // "n.a." fills the SQL slot of the message because no statement is available here.
        string error = string.Format(errCommonError2, ex.Message, "n.a.");
        trace.Error((object msg) => error);
        log.LogEvent(LoggingSeverity.Error, error);

        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug((object msg) => (object) logInfoEnd2);
      return val;

    }
    #endregion

    #region Update methods

    /// <summary>
    /// Writes the fields the object marks as used; the method returns true whenever it returns at
    /// all, since every failure is thrown as DaoGcCommonException.
    /// </summary>
    public bool UpdateObject(DaoGcSysSneDi obj)
    {
      CS3Trace trace = trace = this.CS3Trace();
      trace.Debug((object msg) => (object) logInfoBeg2);
      trace.Debug((object input) => (object) obj.ToString());

      bool res = false;
      string sql = string.Empty;

      try
      {
        SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);
        if (obj.IsFieldUsed("hrdwr_id"))
        {
          // hrdwr_id is the only field added with the extra true argument; the other fields and
          // InsertObject use the two-argument form.
          builder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
        }
        if (obj.IsFieldUsed("adhref"))
        {
          builder.AddValueField("adhref", obj.Adhref);
        }
        if (obj.IsFieldUsed("status"))
        {
          builder.AddValueField("status", obj.Status);
        }
        if (obj.IsFieldUsed("exclusive"))
        {
          builder.AddValueField("exclusive", obj.Exclusive);
        }
        if (obj.IsFieldUsed("type"))
        {
          builder.AddValueField("type", obj.Type);
        }
        if (obj.IsFieldUsed("chanformat"))
        {
          builder.AddValueField("chanformat", obj.Chanformat);
        }
        if (obj.IsFieldUsed("timestamp"))
        {
          builder.AddValueField("timestamp", obj.Timestamp);
        }
        if (obj.IsFieldUsed("value"))
        {
          builder.AddValueField("value", obj.Value);
        }
        if (obj.IsFieldUsed("scanenable"))
        {
          builder.AddValueField("scanenable", obj.Scanenable);
        }
        if (obj.IsFieldUsed("scanrate"))
        {
          builder.AddValueField("scanrate", obj.Scanrate);
        }
        if (obj.IsFieldUsed("module_id"))
        {
          builder.AddValueField("module_id", obj.Module_id);
        }
        if (obj.IsFieldUsed("channel"))
        {
          builder.AddValueField("channel", obj.Channel);
        }
        if (obj.IsFieldUsed("pic_id"))
        {
          builder.AddValueField("pic_id", obj.Pic_id);
        }

        sql = builder.ToString();
        trace.Debug((object msg) => (object) string.Format(logInfoSql, sql));

        // The statement runs through the builder, not the traced sql string.
        connection.ExecuteNonQuery(builder);
        res = true;
      }
      catch (Exception ex)
      {
        res = false;
        string error = string.Format(errCommonError2, ex.Message, sql);
        trace.Error((object msgRetrieveError) => (object) error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug((object msg) => (object) logInfoEnd2);
      return res;

    }


    /// <summary>
    /// Same field-by-field pattern as UpdateObject, so columns the object does not mark as used are
    /// left out of the insert entirely.
    /// </summary>
    public bool InsertObject(DaoGcSysSneDi obj)
    {
      CS3Trace trace = trace = this.CS3Trace();
      trace.Debug((object msg) => (object) logInfoBeg2);
      trace.Debug((object input) => (object) obj.ToString());

      bool res = false;
      string sql = string.Empty;

      try
      {
        SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
        if (obj.IsFieldUsed("hrdwr_id"))
        {
          builder.AddValueField("hrdwr_id", obj.Hrdwr_id);
        }
        if (obj.IsFieldUsed("adhref"))
        {
          builder.AddValueField("adhref", obj.Adhref);
        }
        if (obj.IsFieldUsed("status"))
        {
          builder.AddValueField("status", obj.Status);
        }
        if (obj.IsFieldUsed("exclusive"))
        {
          builder.AddValueField("exclusive", obj.Exclusive);
        }
        if (obj.IsFieldUsed("type"))
        {
          builder.AddValueField("type", obj.Type);
        }
        if (obj.IsFieldUsed("chanformat"))
        {
          builder.AddValueField("chanformat", obj.Chanformat);
        }
        if (obj.IsFieldUsed("timestamp"))
        {
          builder.AddValueField("timestamp", obj.Timestamp);
        }
        if (obj.IsFieldUsed("value"))
        {
          builder.AddValueField("value", obj.Value);
        }
        if (obj.IsFieldUsed("scanenable"))
        {
          builder.AddValueField("scanenable", obj.Scanenable);
        }
        if (obj.IsFieldUsed("scanrate"))
        {
          builder.AddValueField("scanrate", obj.Scanrate);
        }
        if (obj.IsFieldUsed("module_id"))
        {
          builder.AddValueField("module_id", obj.Module_id);
        }
        if (obj.IsFieldUsed("channel"))
        {
          builder.AddValueField("channel", obj.Channel);
        }
        if (obj.IsFieldUsed("pic_id"))
        {
          builder.AddValueField("pic_id", obj.Pic_id);
        }

        sql = builder.ToString();
        trace.Debug((object msg) => (object) string.Format(logInfoSql, sql));

        connection.ExecuteNonQuery(builder);
        res = true;
      }
      catch (Exception ex)
      {
        res = false;
        string error = string.Format(errCommonError2, ex.Message, sql);
        trace.Error((object msgRetrieveError) => (object) error);
        log.LogEvent(LoggingSeverity.Error, error);

        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug((object msg) => (object) logInfoEnd2);
      return res;

    }


    /// <summary>
    /// Removes rows by hrdwr_id alone; no other property of obj affects which rows are deleted.
    /// </summary>
    public bool DeleteObject(DaoGcSysSneDi obj)
    {
      CS3Trace trace = trace = this.CS3Trace();
      trace.Debug((object msg) => (object) logInfoBeg2);
      trace.Debug((object input) => (object) obj.ToString());

      bool res = false;
      string sql = "";

      try
      {
        SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
        // A null Hrdwr_id is passed through unchanged to the builder.
        builder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
        sql = builder.ToString();
        trace.Debug((object msg) => (object) string.Format(logInfoSql, sql));

        connection.ExecuteNonQuery(builder);
        res = true;
      }
      catch (Exception ex)
      {
        res = false;
        string error = string.Format(errCommonError2, ex.Message, sql);
        trace.Error((object msgRetrieveError) => (object) error);
        log.LogEvent(LoggingSeverity.Error, error);

        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug((object msg) => (object) logInfoEnd2);
      return res;

    }


    /// <summary>
    /// Returns a blank object with default property values; nothing is read from or written to the
    /// database.
    /// </summary>
    public DaoGcSysSneDi CreateObject()
    {
      return new DaoGcSysSneDi();
    }

    #endregion

    #region Private methods
    #endregion

    #region Active methods

    /// <summary>
    /// Marks the accessor active, remembers the exclusions for later event conversion, then runs
    /// the normal ReadObject, which now fetches an active table and subscribes to it. If ReadObject
    /// throws, the flag stays set and this instance refuses further active queries.
    /// </summary>
    public DaoGcSysSneDi ReadActiveObject(DaoGcSysSneDiPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      if (_registerEvents)
      {
        throw new Exception("Events already registered! One Accessor is only capable of one active query.");
      }
      _registerEvents = true;
      this._excludedFieldnames = excludedFieldnames;
      return ReadObject(identifier, excludedFieldnames);
    }


    /// <summary>
    /// Active counterpart of QueryList with the same one-active-query guard; the flag is set before
    /// the query, so a failed query still uses up the accessor's single active slot.
    /// </summary>
    public IList<DaoGcSysSneDi> QueryActiveList(DaoGcSysSneDiPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      if (_registerEvents)
      {
        throw new Exception("Events already registered! One Accessor is only capable of one active query.");
      }
      _registerEvents = true;
      this._excludedFieldnames = excludedFieldnames;
      return QueryList(identifier, excludedFieldnames);
    }


    /// <summary>
    /// Converts a changed row with the remembered exclusions and raises Update for Modified rows
    /// and Insert for Added rows; rows in any other state, such as Unchanged, are ignored.
    /// </summary>
    private void table_RowChanged(object sender, DataRowChangeEventArgs e)
    {
      DataRow row = e.Row;

      if (row != null && row.RowState == DataRowState.Modified)
      {
        // A conversion failure here throws DaoGcCommonException out of the table's event, not to a
        // caller of this accessor.
        DaoGcSysSneDi tmp = ConvertRecordToObject(row, _excludedFieldnames);
        if (DaoUpdateEvent != null)
        {
          DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneDi>(tmp, ActiveDataNotificationType.Update));
        }
      }
      else if (row != null && row.RowState == DataRowState.Added)
      {
        DaoGcSysSneDi tmp = ConvertRecordToObject(row, _excludedFieldnames);
        if (DaoUpdateEvent != null)
        {
          DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneDi>(tmp, ActiveDataNotificationType.Insert));
        }
      }
    }
    /// <summary>
    /// Raises a Delete notification for rows whose state is Deleted.
    /// </summary>
    private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
    {
      DataRow row = e.Row;

      if (row != null && row.RowState == DataRowState.Deleted)
      {
        // Current values of a deleted DataRow cannot be read, so the object is rebuilt from the
        // original key value only.
        DaoGcSysSneDi tmp = mapOriginalPrimaryKeyToDao(row);

        if (DaoUpdateEvent != null)
        {
          DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysSneDi>(tmp, ActiveDataNotificationType.Delete));
        }
      }
    }

    /// <summary>
    /// Raised by both row handlers with the converted object and the kind of change; no
    /// notification is sent when there are no subscribers.
    /// </summary>
    public event EventHandler<GenericEventArgs<DaoGcSysSneDi>> DaoUpdateEvent;




    /// <summary>
    /// The resulting object carries only Hrdwr_id; every other property keeps its default value.
    /// </summary>
    private static DaoGcSysSneDi mapOriginalPrimaryKeyToDao(DataRow row)
    {
      return new DaoGcSysSneDi()
      {
        Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row)
      };
    }
    #endregion 
    #region Object table methods

    /// <summary>
    /// The overloads without exclusions pass the shared empty list, which selects no fields
    /// explicitly and fills every property.
    /// </summary>
    public IList<DaoGcSysSneDi> QueryActiveList(DaoGcSysSneDiPrimaryKey identifier)
    {
      return QueryActiveList(identifier, emptyList);
    }

    public DaoGcSysSneDi ReadActiveObject(DaoGcSysSneDiPrimaryKey identifier)
    {
      return ReadActiveObject(identifier, emptyList);
    }

    public IList<DaoGcSysSneDi> QueryList(DaoGcSysSneDiPrimaryKey identifier)
    {
      return QueryList(identifier, emptyList);
    }

    public DaoGcSysSneDi ReadObject(DaoGcSysSneDiPrimaryKey identifier)
    {
      return ReadObject(identifier, emptyList);
    }
    #endregion

    /// <summary>
    /// Detaches both handlers before disposing the active table so no further events arrive;
    /// _registerEvents stays set, so the instance still rejects new active queries.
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
