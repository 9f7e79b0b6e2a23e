/*
 * Reads, writes and deletes rows of the modbus_addmap table, mapping each row to a
 * DaoGcModbusAddmap object with one property per column. The read paths build a select from a key
 * and an optional exclusion list, fetch a DataTable through the inherited connection, and turn
 * each row into an object with ConvertRecordToObject. The write paths build update, insert or
 * delete statements from the fields the object marks as used. Active mode is entered once per
 * instance through ReadActiveObject or QueryActiveList; it keeps the fetched table in _table and
 * turns its row events into DaoUpdateEvent notifications until Dispose detaches them. Failures
 * inside the database methods are logged and rethrown as DaoGcCommonException.
 */
#pragma warning disable 1591
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Reflection;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /// <summary>Accessor for the 'modbus_addmap' Table.</summary>
  internal class DaoGcModbusAddmapAccessor : DBAccessBase, ITableAccessorEx<DaoGcModbusAddmap, DaoGcModbusAddmapPrimaryKey>
  {
    /// <summary>
    /// Shared logging instance; every catch block below writes its error here as well as to the
    /// per-call trace, so failures show up in both outputs.
    /// </summary>
    private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();

    /// <summary>
    /// Static list shared by all instances as the "exclude nothing" value; it is passed by the
    /// short overloads and replaces null in ConvertRecordToObject, so it must stay empty or every
    /// accessor would skip those columns.
    /// </summary>
    private static List<string> emptyList = new List<string>();
    /// <summary>
    /// Table name given to each SQL builder; every statement of this class targets this one table.
    /// </summary>
    private const string dbTable = "modbus_addmap";

    #region Accessor Methods

    /// <summary>
    /// Query for a list of DaoGcModbusAddmap
    /// ProcessingModes: none;
    /// Reads only the selected fields (all per default) from the table.
    /// </summary>
    /// <param name="identifier">identifies the dataset</param>
    /// <param name="excludedFieldnames">fields that are excluded from reading</param>
    /// <returns></returns>
    public IList<DaoGcModbusAddmap> QueryList(DaoGcModbusAddmapPrimaryKey identifier, IList<string> excludedFieldnames)
    {
      CS3Trace trace = OBJECT.CS3Trace(this);
      trace.Debug(msg => logInfoBeg2);

      // Entries are added in row order, one per fetched row, including rows whose conversion
      // failed.
      IList<DaoGcModbusAddmap> returnValue = new List<DaoGcModbusAddmap>();
      // Counts rows whose conversion failed, whatever its name suggests; a non-zero value triggers
      // the summary error after the loop.
      int recordIsValidCounter = 0;
      // Declared outside the try so the outer catch can report the row index; it is 0 when the
      // failure happens before the loop and equals the row count when it happens after it.
      int recIdx = 0;
      // Kept outside the try so error messages can include the statement text; it stays empty if
      // building the statement fails.
      string sql = string.Empty;

      try
      {
        SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
        // The identifier supplies the filter condition of the select.
        sb.AddKeyBase(identifier);
        // With a null or empty exclusion list no select field is added and the builder's default
        // column list applies; with any exclusion the remaining columns are listed one by one.
        // Example: excluding only "value" selects the other 21 columns. This column list must
        // match ConvertRecordToObject, UpdateObject and InsertObject whenever a column is added or
        // renamed.
        if (excludedFieldnames != null && excludedFieldnames.Count > 0)
        {
          if (!excludedFieldnames.Contains("modbus_address")) sb.AddSelectField("modbus_address");
          if (!excludedFieldnames.Contains("slave_address")) sb.AddSelectField("slave_address");
          if (!excludedFieldnames.Contains("slave_address2")) sb.AddSelectField("slave_address2");
          if (!excludedFieldnames.Contains("deviceref")) sb.AddSelectField("deviceref");
          if (!excludedFieldnames.Contains("ref_index")) sb.AddSelectField("ref_index");
          if (!excludedFieldnames.Contains("host_tagname")) sb.AddSelectField("host_tagname");
          if (!excludedFieldnames.Contains("description")) sb.AddSelectField("description");
          if (!excludedFieldnames.Contains("data_type")) sb.AddSelectField("data_type");
          if (!excludedFieldnames.Contains("anlz")) sb.AddSelectField("anlz");
          if (!excludedFieldnames.Contains("application")) sb.AddSelectField("application");
          if (!excludedFieldnames.Contains("stream")) sb.AddSelectField("stream");
          if (!excludedFieldnames.Contains("result")) sb.AddSelectField("result");
          if (!excludedFieldnames.Contains("scale_factor")) sb.AddSelectField("scale_factor");
          if (!excludedFieldnames.Contains("bad_value")) sb.AddSelectField("bad_value");
          if (!excludedFieldnames.Contains("value")) sb.AddSelectField("value");
          if (!excludedFieldnames.Contains("lastreceived")) sb.AddSelectField("lastreceived");
          if (!excludedFieldnames.Contains("value_type")) sb.AddSelectField("value_type");
          if (!excludedFieldnames.Contains("initvalue")) sb.AddSelectField("initvalue");
          if (!excludedFieldnames.Contains("configure")) sb.AddSelectField("configure");
          if (!excludedFieldnames.Contains("write_offset")) sb.AddSelectField("write_offset");
          if (!excludedFieldnames.Contains("binref")) sb.AddSelectField("binref");
          if (!excludedFieldnames.Contains("binref2")) sb.AddSelectField("binref2");
        }

        // Built before execution so that both the debug trace and any later error message show the
        // exact statement.
        sql = sb.ToString();
        trace.Debug(msgDetail => string.Format(logInfoSql, sql));

        DataTable table = null;
        // _registerEvents is set beforehand by QueryActiveList or ReadActiveObject; in that case
        // the connection returns a table kept linked for change events, otherwise a static
        // snapshot is read.
        if (!_registerEvents)
        {
          table = connection.CreateStaticTable(sb);
        }
        else
        {
          table = connection.CreateActiveTable(sb);
        }
        trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
        recordIsValidCounter = 0;

        for (recIdx = 0; recIdx < table.Rows.Count; recIdx++)
        {
          DataRow row = table.Rows[recIdx];
          // Created before the try so that, if conversion throws, this empty instance is the one
          // marked invalid and added in place of the row.
          DaoGcModbusAddmap element = new DaoGcModbusAddmap();

          try
          {
            // ConvertRecordToObject throws DaoGcCommonException on any column error; catching it
            // here keeps one bad row from failing the whole query.
            element = ConvertRecordToObject(row, excludedFieldnames);
            returnValue.Add(element);
          }
          catch (Exception ex)
          {
            element.RecordIsValid = false;
            // The message carries the error text, the row index and the statement, so the invalid
            // entry tells the caller which row failed.
            element.RecordIsInvalidInfo =
              string.Format(errCommonErrorLoop2, ex.Message, recIdx.ToString(), sql);
            returnValue.Add(element);
            recordIsValidCounter++;
            trace.Warn(msgConvertError => element.RecordIsInvalidInfo);
          }
        }

        // Example: 10 fetched rows with 2 failing yield 10 list entries, 2 of them with
        // RecordIsValid false, plus one error line reporting '2' records found invalid.
        if (recordIsValidCounter > 0)
        {
          trace.Error(msgConvert => string.Format(errCommonError2,
                      string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()),
                        sql));
        }

        // Subscribing only after every row was converted means just later changes to the kept
        // table reach table_RowChanged and table_RowDeleted; storing the table in _table lets
        // Dispose detach these handlers.
        if (_registerEvents)
        {
          table.RowChanged += table_RowChanged;
          table.RowDeleted += table_RowDeleted;
          this._table = table;
        }
      }
      catch (Exception ex)
      {
        // Any failure outside the per-row handling, such as a failed select, ends the whole query,
        // and the caller gets no partial list.
        string error = string.Format(errCommonErrorLoop2, ex.Message, recIdx.ToString(), sql);
        trace.Error(msgConvertError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        // The original exception stays attached as the inner exception.
        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug(msg => logInfoEnd2);
      return returnValue;
    }

    /// <summary>
    /// Read the DaoGcModbusAddmap
    /// ProcessingModes: none;
    /// </summary>
    /// <returns>Object or null, when not found</returns>
    public DaoGcModbusAddmap ReadObject(DaoGcModbusAddmapPrimaryKey identifier,
      IList<string> excludedFieldnames)
    {
      CS3Trace trace = OBJECT.CS3Trace(this);
      trace.Debug(msg => logInfoBeg2);
      string sql = string.Empty;
      DaoGcModbusAddmap returnValue = null;

      try
      {
        SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);

        sb.AddKeyBase(identifier);
        // Same column selection as in QueryList.
        if (excludedFieldnames != null && excludedFieldnames.Count > 0)
        {
          if (!excludedFieldnames.Contains("modbus_address")) sb.AddSelectField("modbus_address");
          if (!excludedFieldnames.Contains("slave_address")) sb.AddSelectField("slave_address");
          if (!excludedFieldnames.Contains("slave_address2")) sb.AddSelectField("slave_address2");
          if (!excludedFieldnames.Contains("deviceref")) sb.AddSelectField("deviceref");
          if (!excludedFieldnames.Contains("ref_index")) sb.AddSelectField("ref_index");
          if (!excludedFieldnames.Contains("host_tagname")) sb.AddSelectField("host_tagname");
          if (!excludedFieldnames.Contains("description")) sb.AddSelectField("description");
          if (!excludedFieldnames.Contains("data_type")) sb.AddSelectField("data_type");
          if (!excludedFieldnames.Contains("anlz")) sb.AddSelectField("anlz");
          if (!excludedFieldnames.Contains("application")) sb.AddSelectField("application");
          if (!excludedFieldnames.Contains("stream")) sb.AddSelectField("stream");
          if (!excludedFieldnames.Contains("result")) sb.AddSelectField("result");
          if (!excludedFieldnames.Contains("scale_factor")) sb.AddSelectField("scale_factor");
          if (!excludedFieldnames.Contains("bad_value")) sb.AddSelectField("bad_value");
          if (!excludedFieldnames.Contains("value")) sb.AddSelectField("value");
          if (!excludedFieldnames.Contains("lastreceived")) sb.AddSelectField("lastreceived");
          if (!excludedFieldnames.Contains("value_type")) sb.AddSelectField("value_type");
          if (!excludedFieldnames.Contains("initvalue")) sb.AddSelectField("initvalue");
          if (!excludedFieldnames.Contains("configure")) sb.AddSelectField("configure");
          if (!excludedFieldnames.Contains("write_offset")) sb.AddSelectField("write_offset");
          if (!excludedFieldnames.Contains("binref")) sb.AddSelectField("binref");
          if (!excludedFieldnames.Contains("binref2")) sb.AddSelectField("binref2");
        }

        // Unlike QueryList, the statement is not traced here; it is only kept for the error
        // message.
        sql = sb.ToString();

        DataTable table = null;
        if (!_registerEvents)
        {
          table = connection.CreateStaticTable(sb);
        }
        else
        {
          table = connection.CreateActiveTable(sb);
        }
        trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

        // Exactly one row is required. Zero or several rows raise DaoGcCommonException here, which
        // the catch below logs again and wraps a second time, so callers receive an exception
        // rather than null in both cases.
        if (table.Rows.Count == 1)
        {
          DataRow row = table.Rows[0];
          DaoGcModbusAddmap retVal = ConvertRecordToObject(row, excludedFieldnames);

          returnValue = retVal;

          // Events are attached only when the single row was found; in every other case the table
          // is not kept.
          if (_registerEvents)
          {
            table.RowChanged += table_RowChanged;
            table.RowDeleted += table_RowDeleted;
            this._table = table;
          }
        }
        else
        {
          string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
          trace.Error(msgRetrieveError => error);
          log.LogEvent(LoggingSeverity.Error, error);
          throw new DaoGcCommonException(error);
        }
      }
      catch (Exception ex)
      {
        // The message holds the error text and the statement; there is no row index on this path.
        string error = string.Format(errCommonError2, ex.Message, sql);
        trace.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug(msg => logInfoEnd2);
      return returnValue;
    }

    /// <summary>
    /// Convert Datarow
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    private DaoGcModbusAddmap ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
    {
      CS3Trace trace = OBJECT.CS3Trace(this);
      trace.Debug(msg => logInfoBeg2);
      // Null is replaced so the Contains checks below work; a null list thus means every column is
      // read.
      if (excludedFieldnames == null) excludedFieldnames = emptyList;
      DaoGcModbusAddmap returnValue = null;

      try
      {
        returnValue = new DaoGcModbusAddmap();
        // Excluded columns are skipped and keep the value of the new instance, which matters
        // because an excluded column was never selected and reading it would fail. modbus_address
        // passes 0 as fallback and the string columns pass null, while the other columns use the
        // helper overloads without a fallback.
        if (!excludedFieldnames.Contains("modbus_address")) returnValue.Modbus_address = GetInt32FromDbField("modbus_address", row, 0);
        if (!excludedFieldnames.Contains("slave_address")) returnValue.Slave_address = GetInt32FromDbField("slave_address", row);
        if (!excludedFieldnames.Contains("slave_address2")) returnValue.Slave_address2 = GetInt32FromDbField("slave_address2", row);
        if (!excludedFieldnames.Contains("deviceref")) returnValue.Deviceref = GetStringFromDbField("deviceref", row, null);
        if (!excludedFieldnames.Contains("ref_index")) returnValue.Ref_index = GetInt32FromDbField("ref_index", row);
        if (!excludedFieldnames.Contains("host_tagname")) returnValue.Host_tagname = GetStringFromDbField("host_tagname", row, null);
        if (!excludedFieldnames.Contains("description")) returnValue.Description = GetStringFromDbField("description", row, null);
        if (!excludedFieldnames.Contains("data_type")) returnValue.Data_type = GetStringFromDbField("data_type", row, null);
        if (!excludedFieldnames.Contains("anlz")) returnValue.Anlz = GetInt32FromDbField("anlz", row);
        if (!excludedFieldnames.Contains("application")) returnValue.Application = GetInt32FromDbField("application", row);
        if (!excludedFieldnames.Contains("stream")) returnValue.Stream = GetInt32FromDbField("stream", row);
        if (!excludedFieldnames.Contains("result")) returnValue.Result = GetInt32FromDbField("result", row);
        if (!excludedFieldnames.Contains("scale_factor")) returnValue.Scale_factor = GetInt32FromDbField("scale_factor", row);
        if (!excludedFieldnames.Contains("bad_value")) returnValue.Bad_value = GetInt32FromDbField("bad_value", row);
        if (!excludedFieldnames.Contains("value")) returnValue.Value = GetStringFromDbField("value", row, null);
        if (!excludedFieldnames.Contains("lastreceived")) returnValue.Lastreceived = GetDateTimeFromDbField("lastreceived", row);
        if (!excludedFieldnames.Contains("value_type")) returnValue.Value_type = GetStringFromDbField("value_type", row, null);
        if (!excludedFieldnames.Contains("initvalue")) returnValue.Initvalue = GetStringFromDbField("initvalue", row, null);
        if (!excludedFieldnames.Contains("configure")) returnValue.Configure = GetBooleanFromDbField("configure", row);
        if (!excludedFieldnames.Contains("write_offset")) returnValue.Write_offset = GetInt32FromDbField("write_offset", row);
        if (!excludedFieldnames.Contains("binref")) returnValue.Binref = GetInt32FromDbField("binref", row);
        if (!excludedFieldnames.Contains("binref2")) returnValue.Binref2 = GetInt32FromDbField("binref2", row);
      }
      catch (Exception ex)
      {
        // No statement runs in this method, so "n.a." takes the place the other methods fill with
        // the SQL text.
        string error = string.Format(errCommonError2, ex.Message, "n.a.");
        trace.Error(msg => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }
      trace.Debug(msg => logInfoEnd2);
      return returnValue;
    }


    /// <summary>
    /// Update the DaoGcModbusAddmap
    /// </summary>
    /// <param name="obj">not null</param>
    /// <returns>true, when object was successfully updated</returns>
    public bool UpdateObject(DaoGcModbusAddmap obj)
    {
      CS3Trace trace = OBJECT.CS3Trace(this);
      trace.Debug(msg => logInfoBeg2);
      trace.Debug(input => obj.ToString());
      bool noError = false;
      string sql = string.Empty;

      try
      {
        SqlUpdateBuilder ub = new SqlUpdateBuilder(dbTable);
        // Only fields the object reports as used enter the statement, so columns left out keep
        // their stored values. modbus_address is the only field added with true, and it is also
        // the only column DeleteObject and mapOriginalPrimaryKeyToDao use to identify a row.
        if (obj.IsFieldUsed("modbus_address")) ub.AddValueField("modbus_address", obj.Modbus_address, true);
        if (obj.IsFieldUsed("slave_address")) ub.AddValueField("slave_address", obj.Slave_address, false);
        if (obj.IsFieldUsed("slave_address2")) ub.AddValueField("slave_address2", obj.Slave_address2, false);
        if (obj.IsFieldUsed("deviceref")) ub.AddValueField("deviceref", obj.Deviceref, false);
        if (obj.IsFieldUsed("ref_index")) ub.AddValueField("ref_index", obj.Ref_index, false);
        if (obj.IsFieldUsed("host_tagname")) ub.AddValueField("host_tagname", obj.Host_tagname, false);
        if (obj.IsFieldUsed("description")) ub.AddValueField("description", obj.Description, false);
        if (obj.IsFieldUsed("data_type")) ub.AddValueField("data_type", obj.Data_type, false);
        if (obj.IsFieldUsed("anlz")) ub.AddValueField("anlz", obj.Anlz, false);
        if (obj.IsFieldUsed("application")) ub.AddValueField("application", obj.Application, false);
        if (obj.IsFieldUsed("stream")) ub.AddValueField("stream", obj.Stream, false);
        if (obj.IsFieldUsed("result")) ub.AddValueField("result", obj.Result, false);
        if (obj.IsFieldUsed("scale_factor")) ub.AddValueField("scale_factor", obj.Scale_factor, false);
        if (obj.IsFieldUsed("bad_value")) ub.AddValueField("bad_value", obj.Bad_value, false);
        if (obj.IsFieldUsed("value")) ub.AddValueField("value", obj.Value, false);
        if (obj.IsFieldUsed("lastreceived")) ub.AddValueField("lastreceived", obj.Lastreceived, false);
        if (obj.IsFieldUsed("value_type")) ub.AddValueField("value_type", obj.Value_type, false);
        if (obj.IsFieldUsed("initvalue")) ub.AddValueField("initvalue", obj.Initvalue, false);
        if (obj.IsFieldUsed("configure")) ub.AddValueField("configure", obj.Configure, false);
        if (obj.IsFieldUsed("write_offset")) ub.AddValueField("write_offset", obj.Write_offset, false);
        if (obj.IsFieldUsed("binref")) ub.AddValueField("binref", obj.Binref, false);
        if (obj.IsFieldUsed("binref2")) ub.AddValueField("binref2", obj.Binref2, false);

        sql = ub.ToString();
        trace.Debug(msg => string.Format(logInfoSql, sql));

        connection.ExecuteNonQuery(ub);

        // Reached only when execution did not throw; since the catch always rethrows, this method
        // returns true or throws, and callers never receive false.
        noError = true;
      }
      catch (Exception ex)
      {
        noError = false;
        string error = string.Format(errCommonError2, ex.Message, sql);
        trace.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }
      trace.Debug(msg => logInfoEnd2);
      return noError;
    }

    /// <summary>
    /// Insert the DaoGcModbusAddmap
    /// </summary>
    /// <param name="obj">not null</param>
    /// <returns>true, when object was successfully inserted</returns>
    public bool InsertObject(DaoGcModbusAddmap obj)
    {
      CS3Trace trace = OBJECT.CS3Trace(this);
      trace.Debug(msg => logInfoBeg2);
      trace.Debug(input => obj.ToString());
      bool noError = false;
      string sql = string.Empty;

      try
      {
        SqlInsertBuilder ib = new SqlInsertBuilder(dbTable);
        // Columns whose field is not marked used are left out of the insert, so the statement
        // gives them no value.
        if (obj.IsFieldUsed("modbus_address")) ib.AddValueField("modbus_address", obj.Modbus_address);
        if (obj.IsFieldUsed("slave_address")) ib.AddValueField("slave_address", obj.Slave_address);
        if (obj.IsFieldUsed("slave_address2")) ib.AddValueField("slave_address2", obj.Slave_address2);
        if (obj.IsFieldUsed("deviceref")) ib.AddValueField("deviceref", obj.Deviceref);
        if (obj.IsFieldUsed("ref_index")) ib.AddValueField("ref_index", obj.Ref_index);
        if (obj.IsFieldUsed("host_tagname")) ib.AddValueField("host_tagname", obj.Host_tagname);
        if (obj.IsFieldUsed("description")) ib.AddValueField("description", obj.Description);
        if (obj.IsFieldUsed("data_type")) ib.AddValueField("data_type", obj.Data_type);
        if (obj.IsFieldUsed("anlz")) ib.AddValueField("anlz", obj.Anlz);
        if (obj.IsFieldUsed("application")) ib.AddValueField("application", obj.Application);
        if (obj.IsFieldUsed("stream")) ib.AddValueField("stream", obj.Stream);
        if (obj.IsFieldUsed("result")) ib.AddValueField("result", obj.Result);
        if (obj.IsFieldUsed("scale_factor")) ib.AddValueField("scale_factor", obj.Scale_factor);
        if (obj.IsFieldUsed("bad_value")) ib.AddValueField("bad_value", obj.Bad_value);
        if (obj.IsFieldUsed("value")) ib.AddValueField("value", obj.Value);
        if (obj.IsFieldUsed("lastreceived")) ib.AddValueField("lastreceived", obj.Lastreceived);
        if (obj.IsFieldUsed("value_type")) ib.AddValueField("value_type", obj.Value_type);
        if (obj.IsFieldUsed("initvalue")) ib.AddValueField("initvalue", obj.Initvalue);
        if (obj.IsFieldUsed("configure")) ib.AddValueField("configure", obj.Configure);
        if (obj.IsFieldUsed("write_offset")) ib.AddValueField("write_offset", obj.Write_offset);
        if (obj.IsFieldUsed("binref")) ib.AddValueField("binref", obj.Binref);
        if (obj.IsFieldUsed("binref2")) ib.AddValueField("binref2", obj.Binref2);

        sql = ib.ToString();
        trace.Debug(msg => string.Format(logInfoSql, sql));

        connection.ExecuteNonQuery(ib);

        // As in UpdateObject, the result is true or an exception.
        noError = true;
      }
      catch (Exception ex)
      {
        noError = false;
        string error = string.Format(errCommonError2, ex.Message, sql);
        trace.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug(msg => logInfoEnd2);
      return noError;
    }

    /// <summary>
    /// Delete the DaoGcModbusAddmap
    /// </summary>
    /// <param name="obj">not null</param>
    /// <returns>true, when object was successfully deleted</returns>
    public bool DeleteObject(DaoGcModbusAddmap obj)
    {
      CS3Trace trace = OBJECT.CS3Trace(this);
      trace.Debug(msg => logInfoBeg2);
      trace.Debug(input => obj.ToString());
      bool noError = false;
      string sql = "";

      try
      {
        SqlDeleteBuilder db = new SqlDeleteBuilder(dbTable);
        // Rows are identified by modbus_address alone; every other property of obj is ignored, so
        // an object holding just that value is enough.
        db.AddValueArgument("modbus_address", obj.Modbus_address);

        sql = db.ToString();
        trace.Debug(msg => string.Format(logInfoSql, sql));

        connection.ExecuteNonQuery(db);

        noError = true;
      }
      catch (Exception ex)
      {
        noError = false;
        string error = string.Format(errCommonError2, ex.Message, sql);
        trace.Error(msgRetrieveError => error);
        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, ex);
      }

      trace.Debug(msg => logInfoEnd2);
      return noError;
    }

    /// <summary>
    /// Just create a DaoGcModbusAddmap-instance, no attributes set.
    /// </summary>
    /// <returns>a valid object, not null</returns>
    public DaoGcModbusAddmap CreateObject()
    {
      // No database access; the caller fills the properties before passing the object to
      // InsertObject or UpdateObject.
      return new DaoGcModbusAddmap();
    }

    #region Methods for ActiveData

    /// <summary>
    /// Read the DaoGcModbusAddmap
    /// ProcessingModes: Active;
    /// </summary>
    /// <param name="identifier">identifies the dataset</param>
    /// <param name="excludedFieldnames">fields that are excluded from reading</param>
    /// <returns>Object or null, when not found</returns>
    public DaoGcModbusAddmap ReadActiveObject(DaoGcModbusAddmapPrimaryKey identifier,
      IList<string> excludedFieldnames)
    {
      // One accessor holds at most one active table; a second active call throws a plain Exception
      // rather than DaoGcCommonException, and nothing resets the flag, so another active query
      // needs a new accessor.
      if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
      _registerEvents = true;
      // Kept so that rows converted later in the event handlers carry the same fields as the
      // initial result.
      _excludedFieldnames = excludedFieldnames;
      return ReadObject(identifier, excludedFieldnames);
    }

    /// <summary>
    /// Query a list of DaoGcModbusAddmap
    /// ProcessingModes: Active;
    /// Reads only the selected fields (all per default) from the table.
    /// </summary>
    /// <param name="identifier">identifies the dataset</param>
    /// <param name="excludedFieldnames">fields that are excluded from reading</param>
    public IList<DaoGcModbusAddmap> QueryActiveList(DaoGcModbusAddmapPrimaryKey identifier,
      IList<string> excludedFieldnames)
    {
      // Same one-active-query guard as in ReadActiveObject.
      if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
      _registerEvents = true;
      _excludedFieldnames = excludedFieldnames;
      return QueryList(identifier, excludedFieldnames);
    }

    #region internal DataBase-Stuff
    /// <summary>
    /// Switches QueryList and ReadObject to active tables and event wiring; it is set only by the
    /// two active entry points.
    /// </summary>
    private bool _registerEvents = false;
    /// <summary>
    /// Exclusion list of the active query, reused by table_RowChanged when converting changed rows.
    /// </summary>
    private IList<string> _excludedFieldnames = emptyList;
    /// <summary>
    /// Table of the active query, kept for its event subscriptions and released in Dispose.
    /// </summary>
    private DataTable _table = null;

    /// <summary>
    /// Turns DataTable row changes into DaoUpdateEvent: Modified rows become Update and Added rows
    /// become Insert notifications carrying the converted object, and rows in any other state raise
    /// nothing. A conversion failure leaves this handler as DaoGcCommonException to the code that
    /// changed the table.
    /// </summary>
    private void table_RowChanged(object sender, DataRowChangeEventArgs e)
    {
      DataRow row = e.Row;
      if (row != null && row.RowState == System.Data.DataRowState.Modified)
      {
        DaoGcModbusAddmap _Dao = ConvertRecordToObject(row, _excludedFieldnames);
        if (daoUpdateEvent != null)
          daoUpdateEvent(this, new BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>(_Dao,
            BusinessLogic.Interfaces.ActiveDataNotificationType.Update));
      }
      else if (row != null && row.RowState == System.Data.DataRowState.Added)
      {
        DaoGcModbusAddmap _Dao = ConvertRecordToObject(row, _excludedFieldnames);
        if (daoUpdateEvent != null)
          daoUpdateEvent(this, new BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>(_Dao,
            BusinessLogic.Interfaces.ActiveDataNotificationType.Insert));
      }
    }

    /// <summary>
    /// A DataRow in Deleted state no longer exposes its current values, so the notification carries
    /// only the key taken from the row's original values through mapOriginalPrimaryKeyToDao.
    /// </summary>
    private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
    {
      DataRow row = e.Row;
      if (row != null && row.RowState == System.Data.DataRowState.Deleted)
      {
        DaoGcModbusAddmap _Dao = mapOriginalPrimaryKeyToDao(row);
        if (daoUpdateEvent != null)
          daoUpdateEvent(this,
            new BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>(_Dao,
              BusinessLogic.Interfaces.ActiveDataNotificationType.Delete));
      }
    }
    #endregion

    /// <summary>
    /// Builds an object holding only modbus_address, which is enough for subscribers to identify
    /// the deleted row.
    /// </summary>
    private static DaoGcModbusAddmap mapOriginalPrimaryKeyToDao(DataRow row)
    {
      return new DaoGcModbusAddmap()
      {
        Modbus_address = DataConversionHelper.GetInt32FromOriginalDbField("modbus_address", row)
      };
    }

    /// <summary>
    /// Backing delegate for DaoUpdateEvent; the handlers check it for null so changes with no
    /// subscriber raise nothing.
    /// </summary>
    private event EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>> daoUpdateEvent;

    /// <summary>
    /// Event raised for added, changed and deleted DaoGcModbusAddmap records of an active query.
    /// </summary>
    public event EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>> DaoUpdateEvent
    {
      add
      {
        EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>> oldHandler;
        EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>> assumedHandler;
        do
        {
          oldHandler = daoUpdateEvent;
          EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>> newHandler =
            (EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>>)
            Delegate.Combine(oldHandler, value);
          // Lock-free subscribe: the combined delegate is stored only if daoUpdateEvent still holds the value
          // read above. If another thread changed daoUpdateEvent in between, CompareExchange returns that
          // other value and the loop retries, so no concurrent add or remove is lost.
          assumedHandler = System.Threading.Interlocked.CompareExchange(ref daoUpdateEvent, newHandler, oldHandler);
        } while (assumedHandler != oldHandler);
      }
      // Same compare-and-retry loop as add, using Delegate.Remove; removing a handler that was
      // never added leaves the delegate unchanged.
      remove
      {
        EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>> oldHandler;
        EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>> assumedHandler;
        do
        {
          oldHandler = daoUpdateEvent;
          EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>> newHandler =
            (EventHandler<BusinessLogic.Interfaces.GenericEventArgs<DaoGcModbusAddmap>>)
            Delegate.Remove(oldHandler, value);
          assumedHandler = System.Threading.Interlocked.CompareExchange(ref daoUpdateEvent, newHandler,
            oldHandler);
        } while (assumedHandler != oldHandler);
      }
    }
    #endregion // Methods for ActiveData

    #endregion // Accessor Methods


    #region Access Module compatibility methods

    /// <summary>
    /// Query for a list of DaoGcModbusAddmap
    /// ProcessingModes: Active;
    /// </summary>
    /// <param name="identifier"></param>
    /// <returns></returns>
    public IList<DaoGcModbusAddmap> QueryActiveList(DaoGcModbusAddmapPrimaryKey identifier)
    {
      // emptyList excludes nothing, so all columns are read; the same holds for the other short
      // overloads below.
      return QueryActiveList(identifier, emptyList);
    }


    /// <summary>
    /// Read the DaoGcModbusAddmap
    /// ProcessingModes: Active;
    /// </summary>
    /// <param name="identifier">not null</param>
    /// <returns>Object or null, when not found</returns>
    public DaoGcModbusAddmap ReadActiveObject(DaoGcModbusAddmapPrimaryKey identifier)
    {
      // Enters active mode with every column read.
      return ReadActiveObject(identifier, emptyList);
    }

    /// <summary>
    /// Query for a list of DaoGcModbusAddmap
    /// </summary>
    /// <param name="identifier"></param>
    /// <returns></returns>
    public IList<DaoGcModbusAddmap> QueryList(DaoGcModbusAddmapPrimaryKey identifier)
    {
      // Static snapshot with every column read.
      return QueryList(identifier, emptyList);
    }

    /// <summary>
    /// Read the DaoGcModbusAddmap
    /// </summary>
    /// <returns>Object or null, when not found</returns>
    public DaoGcModbusAddmap ReadObject(DaoGcModbusAddmapPrimaryKey identifier)
    {
      // Single row with every column read; like the long overload, it throws unless exactly one
      // row matches.
      return ReadObject(identifier, emptyList);
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Only active mode leaves a table to release; handlers are detached before disposal so the
    /// disposed table no longer calls into this accessor. _registerEvents stays true, so this
    /// instance still refuses new active queries.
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
    #endregion
  }
}
#pragma warning restore 1591
