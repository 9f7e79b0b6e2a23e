/*
 * Maps rows of the dvi_serial_device table to DaoGcDviSerialDevice objects and writes objects back
 * through SQL select, update, insert and delete builders. Reads build a select keyed by the
 * primary-key object, optionally leaving out named columns, and ConvertRecordToObject copies each
 * remaining column into a new object through a typed getter. Both read methods either load a
 * static table or, once ReadActiveObject or QueryActiveList has set _registerEvents, an active
 * table whose RowChanged and RowDeleted events are relayed as DaoUpdateEvent notifications of
 * Update, Insert or Delete. The active table is held in _table until Dispose unhooks and disposes
 * it, and one instance takes only one active query. Failures in the query and write methods are
 * traced, written to the event log and rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /// <summary>
  /// Accessor for one table; it holds connection state from DBAccessBase plus, in active mode, the
  /// one table whose row events it relays.
  /// </summary>
  internal class DaoGcDviSerialDeviceAccessor : DBAccessBase, ITableAccessorEx<DaoGcDviSerialDevice, DaoGcDviSerialDevicePrimaryKey>
  {
    /// <summary>
    /// Table name handed to every SQL builder in this class.
    /// </summary>
    private const String dbTable = "dvi_serial_device";
    private Logging log = Logging.GetInstance();

    /// <summary>
    /// Active table kept after an active query so the row handlers stay attached and Dispose can
    /// detach and release it; it stays null in static mode.
    /// </summary>
    private DataTable _table;
    /// <summary>
    /// Set by ReadActiveObject and QueryActiveList before they delegate, and never cleared here, so
    /// it steers every later read on this instance to the active-table path.
    /// </summary>
    private bool _registerEvents;
    /// <summary>
    /// Exclusions remembered from the active query so the row event handlers convert changed rows
    /// with the same column set as the original read.
    /// </summary>
    private IList<String> _excludedFieldnames = emptyList;
    /// <summary>
    /// Shared empty list used for "exclude nothing"; it is static, so it is already initialised
    /// when the instance field above reads it, and nothing here adds to it.
    /// </summary>
    private static List<String> emptyList = new List<String>();

    /// <summary>
    /// Returns every row matching the key as an object, and marks rows that fail conversion instead
    /// of dropping them. Example: five rows where row 2 fails give a list of five, the third
    /// flagged RecordIsValid false with index "2" in its info text.
    /// </summary>
    public IList<DaoGcDviSerialDevice> QueryList(DaoGcDviSerialDevicePrimaryKey identifier,
                                                                   IList<String> excludedFieldnames)
    {
      CS3Trace trace = this.CS3Trace();

      trace.Debug(msg => logInfoBeg2);

      List<DaoGcDviSerialDevice> retval = new List<DaoGcDviSerialDevice>();
      // Declared outside the try so the outer catch can report how far the row loop got.
      int counter = 0;
      String sql = String.Empty;

      try
      {
        SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
        builder.AddKeyBase(identifier);
        // With a null or empty exclusion list no explicit select field is added and the builder is
        // left with its default column set; otherwise each of the 22 columns not named is added,
        // e.g. excluding "crc" and "total" selects 20.
        if(excludedFieldnames != null && excludedFieldnames.Count > 0)
        {
				if(!excludedFieldnames.Contains("devicename"))
				{
					builder.AddSelectField("devicename");
				}
				if(!excludedFieldnames.Contains("networkname"))
				{
					builder.AddSelectField("networkname");
				}
				if(!excludedFieldnames.Contains("deviceaddress"))
				{
					builder.AddSelectField("deviceaddress");
				}
				if(!excludedFieldnames.Contains("disable"))
				{
					builder.AddSelectField("disable");
				}
				if(!excludedFieldnames.Contains("checkperiod"))
				{
					builder.AddSelectField("checkperiod");
				}
				if(!excludedFieldnames.Contains("noscheduler"))
				{
					builder.AddSelectField("noscheduler");
				}
				if(!excludedFieldnames.Contains("status"))
				{
					builder.AddSelectField("status");
				}
				if(!excludedFieldnames.Contains("pollsdone"))
				{
					builder.AddSelectField("pollsdone");
				}
				if(!excludedFieldnames.Contains("writesdone"))
				{
					builder.AddSelectField("writesdone");
				}
				if(!excludedFieldnames.Contains("pollsfailed"))
				{
					builder.AddSelectField("pollsfailed");
				}
				if(!excludedFieldnames.Contains("writesfailed"))
				{
					builder.AddSelectField("writesfailed");
				}
				if(!excludedFieldnames.Contains("lastheardfrom"))
				{
					builder.AddSelectField("lastheardfrom");
				}
				if(!excludedFieldnames.Contains("statstimestamp"))
				{
					builder.AddSelectField("statstimestamp");
				}
				if(!excludedFieldnames.Contains("type"))
				{
					builder.AddSelectField("type");
				}
				if(!excludedFieldnames.Contains("preamble"))
				{
					builder.AddSelectField("preamble");
				}
				if(!excludedFieldnames.Contains("prompt"))
				{
					builder.AddSelectField("prompt");
				}
				if(!excludedFieldnames.Contains("terminator"))
				{
					builder.AddSelectField("terminator");
				}
				if(!excludedFieldnames.Contains("prod"))
				{
					builder.AddSelectField("prod");
				}
				if(!excludedFieldnames.Contains("crc"))
				{
					builder.AddSelectField("crc");
				}
				if(!excludedFieldnames.Contains("timeout"))
				{
					builder.AddSelectField("timeout");
				}
				if(!excludedFieldnames.Contains("forcetx"))
				{
					builder.AddSelectField("forcetx");
				}
				if(!excludedFieldnames.Contains("total"))
				{
					builder.AddSelectField("total");
				}
        }
        // Kept in sql so the per-row messages and the outer catch can quote the statement.
        sql = builder.ToString();

        trace.Debug(
          msg => string.Format(logInfoSql, sql));

        DataTable table = null;
        // The static table is a plain read; the active path is taken only after an active query
        // method set the flag.
        if (!this._registerEvents)
        {
          table = this.connection.CreateStaticTable(builder);
        }
        else
        {
          table = this.connection.CreateActiveTable(builder);
        }

        trace.Info(
          msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));

        // Counts rows that failed conversion, despite the name, and drives the summary error after
        // the loop.
        int recordIsValidCounter = 0;
        for (counter = 0; counter < table.Rows.Count; counter++)
        {
          DataRow row = table.Rows[counter];
          
          // Created before the try so the catch still has an object to flag; when conversion
          // throws, this empty instance is what ends up in the list.
          DaoGcDviSerialDevice element = new DaoGcDviSerialDevice();

          try
          {
            // ConvertRecordToObject wraps its own failures in DaoGcCommonException, which this
            // inner catch takes so one bad row does not abort the whole query.
            element = this.ConvertRecordToObject(row, excludedFieldnames);
            retval.Add(element);
          }
          catch (Exception ex)
          {
            element.RecordIsValid = false;
            element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, counter.ToString(), sql);
            retval.Add(element);
            recordIsValidCounter++;
            trace.Warn(
              msg => element.RecordIsInvalidInfo);
          }
        }

        // One error line sums up all invalid rows, e.g. " '1' records found invalid" after a
        // single failure.
        if (recordIsValidCounter > 0)
        {
          trace.Error(
            msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
        }

        
        // Handlers are attached only after all rows are converted, so loading the table does not
        // raise notifications for these rows.
        if (this._registerEvents)
        {
          table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
          table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
          this._table = table;
        }
      }
      catch (Exception e)
      {
        // Any failure outside the per-row catch, such as building the statement or loading the
        // table, ends here and reports the row index the loop had reached.
        String error = string.Format(errCommonErrorLoop2, e.Message, counter.ToString(), sql);
        trace.Error(
          msgRetrieveError => error);

        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      trace.Debug(msg => logInfoEnd2);
      return retval;
    }

    /// <summary>
    /// Reads exactly one row for the key and converts it; zero or several matches count as an
    /// error.
    /// </summary>
    public DaoGcDviSerialDevice ReadObject(DaoGcDviSerialDevicePrimaryKey identifier, IList<String> excludedFieldnames)
    {
      CS3Trace trace = this.CS3Trace();

      trace.Debug(msg => logInfoBeg2);

      String sql = String.Empty;
      // Stays null unless exactly one row is found; every other path throws, so null is never
      // returned.
      DaoGcDviSerialDevice retDaoGcDviSerialDevice = null;
      try
      {
        SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
        builder.AddKeyBase(identifier);
        if(excludedFieldnames != null && excludedFieldnames.Count > 0)
        {
				if(!excludedFieldnames.Contains("devicename"))
				{
					builder.AddSelectField("devicename");
				}
				if(!excludedFieldnames.Contains("networkname"))
				{
					builder.AddSelectField("networkname");
				}
				if(!excludedFieldnames.Contains("deviceaddress"))
				{
					builder.AddSelectField("deviceaddress");
				}
				if(!excludedFieldnames.Contains("disable"))
				{
					builder.AddSelectField("disable");
				}
				if(!excludedFieldnames.Contains("checkperiod"))
				{
					builder.AddSelectField("checkperiod");
				}
				if(!excludedFieldnames.Contains("noscheduler"))
				{
					builder.AddSelectField("noscheduler");
				}
				if(!excludedFieldnames.Contains("status"))
				{
					builder.AddSelectField("status");
				}
				if(!excludedFieldnames.Contains("pollsdone"))
				{
					builder.AddSelectField("pollsdone");
				}
				if(!excludedFieldnames.Contains("writesdone"))
				{
					builder.AddSelectField("writesdone");
				}
				if(!excludedFieldnames.Contains("pollsfailed"))
				{
					builder.AddSelectField("pollsfailed");
				}
				if(!excludedFieldnames.Contains("writesfailed"))
				{
					builder.AddSelectField("writesfailed");
				}
				if(!excludedFieldnames.Contains("lastheardfrom"))
				{
					builder.AddSelectField("lastheardfrom");
				}
				if(!excludedFieldnames.Contains("statstimestamp"))
				{
					builder.AddSelectField("statstimestamp");
				}
				if(!excludedFieldnames.Contains("type"))
				{
					builder.AddSelectField("type");
				}
				if(!excludedFieldnames.Contains("preamble"))
				{
					builder.AddSelectField("preamble");
				}
				if(!excludedFieldnames.Contains("prompt"))
				{
					builder.AddSelectField("prompt");
				}
				if(!excludedFieldnames.Contains("terminator"))
				{
					builder.AddSelectField("terminator");
				}
				if(!excludedFieldnames.Contains("prod"))
				{
					builder.AddSelectField("prod");
				}
				if(!excludedFieldnames.Contains("crc"))
				{
					builder.AddSelectField("crc");
				}
				if(!excludedFieldnames.Contains("timeout"))
				{
					builder.AddSelectField("timeout");
				}
				if(!excludedFieldnames.Contains("forcetx"))
				{
					builder.AddSelectField("forcetx");
				}
				if(!excludedFieldnames.Contains("total"))
				{
					builder.AddSelectField("total");
				}
        }
        sql = builder.ToString();

        DataTable table = null;
        if (!this._registerEvents)
        {
          table = this.connection.CreateStaticTable(builder);
        }
        else
        {
          table = this.connection.CreateActiveTable(builder);
        }

        trace.Info(
          msg => string.Format(logInfoCnt, table.Rows.Count));

        // Requiring one row means a key matching several rows is rejected rather than silently
        // taking the first.
        if (table.Rows.Count == 1)
        {
          DataRow row = table.Rows[0];
          
          DaoGcDviSerialDevice dao = this.ConvertRecordToObject(row,excludedFieldnames);

          retDaoGcDviSerialDevice = dao;

          // Handlers are attached only when a row was found, so a failed active read leaves _table
          // unset even though _registerEvents stays true.
          if (this._registerEvents)
          {
            table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
            table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
            this._table = table;
          }
        }
        else
        {
          // This exception is raised inside the try, so the catch below wraps it again with
          // errCommonError2 and the SQL text.
          String error = string.Format(errNoUnicRecord2,table.Rows.Count.ToString());
          trace.Error(
            msgRetrieveError => error);

          log.LogEvent(LoggingSeverity.Error, error);
          throw new DaoGcCommonException(error);
        }
      }
      catch (Exception e)
      {
        // Wraps the failure with the statement text; sql is still empty if the error came before
        // the builder produced it.
        String error = string.Format(errCommonError2, e.Message,sql);
        trace.Error(
          msgRetrieveError => error);

        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      trace.Debug(msg => logInfoEnd2);
      return retDaoGcDviSerialDevice;
    }

    /// <summary>
    /// Builds a new object from one row, reading each column not excluded; excluded columns keep
    /// the object's default values.
    /// </summary>
    private DaoGcDviSerialDevice ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
    {
      CS3Trace trace = this.CS3Trace();

      trace.Debug(msg => logInfoBeg2);

      // Substituting the shared empty list lets the Contains checks below run without null checks,
      // so null means read every column.
      if (excludedFieldnames == null)
    	{
    		excludedFieldnames = emptyList;
    	}

      DaoGcDviSerialDevice daoGcDviSerialDevice = null;
      try
      {
        daoGcDviSerialDevice = new DaoGcDviSerialDevice();
          	// Nine columns are read as strings, three as booleans, three as DateTime and seven as
          	// Int32; a column missing from a partial select must be listed as excluded or its
          	// getter is asked for a field the row does not have.
          	if(!excludedFieldnames.Contains("devicename")) {
				daoGcDviSerialDevice.Devicename = GetStringFromDbField("devicename", row, null);
			}
          	if(!excludedFieldnames.Contains("networkname")) {
				daoGcDviSerialDevice.Networkname = GetStringFromDbField("networkname", row, null);
			}
          	if(!excludedFieldnames.Contains("deviceaddress")) {
				daoGcDviSerialDevice.Deviceaddress = GetStringFromDbField("deviceaddress", row, null);
			}
          	if(!excludedFieldnames.Contains("disable")) {
				daoGcDviSerialDevice.Disable = GetBooleanFromDbField("disable", row);
			}
          	if(!excludedFieldnames.Contains("checkperiod")) {
				daoGcDviSerialDevice.Checkperiod = GetDateTimeFromDbField("checkperiod", row);
			}
          	if(!excludedFieldnames.Contains("noscheduler")) {
				daoGcDviSerialDevice.Noscheduler = GetBooleanFromDbField("noscheduler", row);
			}
          	if(!excludedFieldnames.Contains("status")) {
				daoGcDviSerialDevice.Status = GetInt32FromDbField("status", row);
			}
          	if(!excludedFieldnames.Contains("pollsdone")) {
				daoGcDviSerialDevice.Pollsdone = GetInt32FromDbField("pollsdone", row);
			}
          	if(!excludedFieldnames.Contains("writesdone")) {
				daoGcDviSerialDevice.Writesdone = GetInt32FromDbField("writesdone", row);
			}
          	if(!excludedFieldnames.Contains("pollsfailed")) {
				daoGcDviSerialDevice.Pollsfailed = GetInt32FromDbField("pollsfailed", row);
			}
          	if(!excludedFieldnames.Contains("writesfailed")) {
				daoGcDviSerialDevice.Writesfailed = GetInt32FromDbField("writesfailed", row);
			}
          	if(!excludedFieldnames.Contains("lastheardfrom")) {
				daoGcDviSerialDevice.Lastheardfrom = GetDateTimeFromDbField("lastheardfrom", row);
			}
          	if(!excludedFieldnames.Contains("statstimestamp")) {
				daoGcDviSerialDevice.Statstimestamp = GetDateTimeFromDbField("statstimestamp", row);
			}
          	if(!excludedFieldnames.Contains("type")) {
				daoGcDviSerialDevice.Type = GetStringFromDbField("type", row, null);
			}
          	if(!excludedFieldnames.Contains("preamble")) {
				daoGcDviSerialDevice.Preamble = GetStringFromDbField("preamble", row, null);
			}
          	if(!excludedFieldnames.Contains("prompt")) {
				daoGcDviSerialDevice.Prompt = GetStringFromDbField("prompt", row, null);
			}
          	if(!excludedFieldnames.Contains("terminator")) {
				daoGcDviSerialDevice.Terminator = GetStringFromDbField("terminator", row, null);
			}
          	if(!excludedFieldnames.Contains("prod")) {
				daoGcDviSerialDevice.Prod = GetStringFromDbField("prod", row, null);
			}
          	if(!excludedFieldnames.Contains("crc")) {
				daoGcDviSerialDevice.Crc = GetStringFromDbField("crc", row, null);
			}
          	if(!excludedFieldnames.Contains("timeout")) {
				daoGcDviSerialDevice.Timeout = GetInt32FromDbField("timeout", row);
			}
          	if(!excludedFieldnames.Contains("forcetx")) {
				daoGcDviSerialDevice.Forcetx = GetBooleanFromDbField("forcetx", row);
			}
          	if(!excludedFieldnames.Contains("total")) {
				daoGcDviSerialDevice.Total = GetInt32FromDbField("total", row);
			}
      }
      catch (Exception e)
      {
        // There is no statement at this level, so "n.a." fills the SQL slot of the message.
        String error = string.Format(errCommonError2, e.Message, "n.a.");
        trace.Error(
          msgRetrieveError => error);

        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      trace.Debug(msg => logInfoEnd2);
      return daoGcDviSerialDevice;
    }

    /// <summary>
    /// Writes only the columns the object reports as used, so untouched properties are not
    /// overwritten; it returns true on success and otherwise throws, so false is never returned.
    /// </summary>
    public Boolean UpdateObject(DaoGcDviSerialDevice obj)
    {
      CS3Trace trace = this.CS3Trace();

      trace.Debug(msg => logInfoBeg2);
      trace.Debug(input => obj.ToString());

      Boolean retval = false;
      String sql = String.Empty;
      try
      {
        SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);

        // other fields
        if (obj.IsFieldUsed("devicename"))
        {
          // devicename, the column DeleteObject and the delete notification use to identify a row,
          // is the only one added with true as the third argument; the rest pass false.
          builder.AddValueField("devicename", obj.Devicename, true);
        }
        if (obj.IsFieldUsed("networkname"))
        {
          builder.AddValueField("networkname", obj.Networkname, false);
        }
        if (obj.IsFieldUsed("deviceaddress"))
        {
          builder.AddValueField("deviceaddress", obj.Deviceaddress, false);
        }
        if (obj.IsFieldUsed("disable"))
        {
          builder.AddValueField("disable", obj.Disable, false);
        }
        if (obj.IsFieldUsed("checkperiod"))
        {
          builder.AddValueField("checkperiod", obj.Checkperiod, false);
        }
        if (obj.IsFieldUsed("noscheduler"))
        {
          builder.AddValueField("noscheduler", obj.Noscheduler, false);
        }
        if (obj.IsFieldUsed("status"))
        {
          builder.AddValueField("status", obj.Status, false);
        }
        if (obj.IsFieldUsed("pollsdone"))
        {
          builder.AddValueField("pollsdone", obj.Pollsdone, false);
        }
        if (obj.IsFieldUsed("writesdone"))
        {
          builder.AddValueField("writesdone", obj.Writesdone, false);
        }
        if (obj.IsFieldUsed("pollsfailed"))
        {
          builder.AddValueField("pollsfailed", obj.Pollsfailed, false);
        }
        if (obj.IsFieldUsed("writesfailed"))
        {
          builder.AddValueField("writesfailed", obj.Writesfailed, false);
        }
        if (obj.IsFieldUsed("lastheardfrom"))
        {
          builder.AddValueField("lastheardfrom", obj.Lastheardfrom, false);
        }
        if (obj.IsFieldUsed("statstimestamp"))
        {
          builder.AddValueField("statstimestamp", obj.Statstimestamp, false);
        }
        if (obj.IsFieldUsed("type"))
        {
          builder.AddValueField("type", obj.Type, false);
        }
        if (obj.IsFieldUsed("preamble"))
        {
          builder.AddValueField("preamble", obj.Preamble, false);
        }
        if (obj.IsFieldUsed("prompt"))
        {
          builder.AddValueField("prompt", obj.Prompt, false);
        }
        if (obj.IsFieldUsed("terminator"))
        {
          builder.AddValueField("terminator", obj.Terminator, false);
        }
        if (obj.IsFieldUsed("prod"))
        {
          builder.AddValueField("prod", obj.Prod, false);
        }
        if (obj.IsFieldUsed("crc"))
        {
          builder.AddValueField("crc", obj.Crc, false);
        }
        if (obj.IsFieldUsed("timeout"))
        {
          builder.AddValueField("timeout", obj.Timeout, false);
        }
        if (obj.IsFieldUsed("forcetx"))
        {
          builder.AddValueField("forcetx", obj.Forcetx, false);
        }
        if (obj.IsFieldUsed("total"))
        {
          builder.AddValueField("total", obj.Total, false);
        }
        // Captured before execution so a failure in ExecuteNonQuery is reported with the statement
        // text.
        sql = builder.ToString();

        trace.Debug(
          msg => string.Format(logInfoSql, sql));

        this.connection.ExecuteNonQuery(builder);
        retval = true;
      }
      catch (Exception e)
      {
        // Set for form only: the throw below leaves the method before retval is read.
        retval = false;
        String error = string.Format(errCommonError2, e.Message, sql);
        trace.Error(
          msgRetrieveError => error);

        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      trace.Debug(msg => logInfoEnd2);
      return retval;
    }

    /// <summary>
    /// Inserts a row from the columns the object reports as used; like UpdateObject it returns true
    /// or throws.
    /// </summary>
    public Boolean InsertObject(DaoGcDviSerialDevice obj)
    {
      CS3Trace trace = this.CS3Trace();

      trace.Debug(msg => logInfoBeg2);
      trace.Debug(input => obj.ToString());

      Boolean retval = false;
      String sql = String.Empty;
      try
      {
        // Unlike the update builder, value fields here take no third argument, and devicename is
        // added like any other column.
        SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);

        // other fields
        if (obj.IsFieldUsed("devicename"))
        {
          builder.AddValueField("devicename", obj.Devicename);
        }
        if (obj.IsFieldUsed("networkname"))
        {
          builder.AddValueField("networkname", obj.Networkname);
        }
        if (obj.IsFieldUsed("deviceaddress"))
        {
          builder.AddValueField("deviceaddress", obj.Deviceaddress);
        }
        if (obj.IsFieldUsed("disable"))
        {
          builder.AddValueField("disable", obj.Disable);
        }
        if (obj.IsFieldUsed("checkperiod"))
        {
          builder.AddValueField("checkperiod", obj.Checkperiod);
        }
        if (obj.IsFieldUsed("noscheduler"))
        {
          builder.AddValueField("noscheduler", obj.Noscheduler);
        }
        if (obj.IsFieldUsed("status"))
        {
          builder.AddValueField("status", obj.Status);
        }
        if (obj.IsFieldUsed("pollsdone"))
        {
          builder.AddValueField("pollsdone", obj.Pollsdone);
        }
        if (obj.IsFieldUsed("writesdone"))
        {
          builder.AddValueField("writesdone", obj.Writesdone);
        }
        if (obj.IsFieldUsed("pollsfailed"))
        {
          builder.AddValueField("pollsfailed", obj.Pollsfailed);
        }
        if (obj.IsFieldUsed("writesfailed"))
        {
          builder.AddValueField("writesfailed", obj.Writesfailed);
        }
        if (obj.IsFieldUsed("lastheardfrom"))
        {
          builder.AddValueField("lastheardfrom", obj.Lastheardfrom);
        }
        if (obj.IsFieldUsed("statstimestamp"))
        {
          builder.AddValueField("statstimestamp", obj.Statstimestamp);
        }
        if (obj.IsFieldUsed("type"))
        {
          builder.AddValueField("type", obj.Type);
        }
        if (obj.IsFieldUsed("preamble"))
        {
          builder.AddValueField("preamble", obj.Preamble);
        }
        if (obj.IsFieldUsed("prompt"))
        {
          builder.AddValueField("prompt", obj.Prompt);
        }
        if (obj.IsFieldUsed("terminator"))
        {
          builder.AddValueField("terminator", obj.Terminator);
        }
        if (obj.IsFieldUsed("prod"))
        {
          builder.AddValueField("prod", obj.Prod);
        }
        if (obj.IsFieldUsed("crc"))
        {
          builder.AddValueField("crc", obj.Crc);
        }
        if (obj.IsFieldUsed("timeout"))
        {
          builder.AddValueField("timeout", obj.Timeout);
        }
        if (obj.IsFieldUsed("forcetx"))
        {
          builder.AddValueField("forcetx", obj.Forcetx);
        }
        if (obj.IsFieldUsed("total"))
        {
          builder.AddValueField("total", obj.Total);
        }
        sql = builder.ToString();

        trace.Debug(
          msg => string.Format(logInfoSql, sql));

        this.connection.ExecuteNonQuery(builder);
        retval = true;
      }
      catch (Exception e)
      {
        retval = false;
        String error = string.Format(errCommonError2, e.Message, sql);
        trace.Error(
          msgRetrieveError => error);

        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      trace.Debug(msg => logInfoEnd2);
      return retval;
    }

    /// <summary>
    /// Deletes by devicename only; all other properties of the passed object are ignored.
    /// </summary>
    public Boolean DeleteObject(DaoGcDviSerialDevice obj)
    {
      CS3Trace trace = this.CS3Trace();

      trace.Debug(msg => logInfoBeg2);
      trace.Debug(input => obj.ToString());

      Boolean retval = false;
      String sql = "";
      try
      {
        SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
        // A null or stale devicename goes into the statement unchanged; no row count is checked,
        // so deleting a missing row still returns true.
        builder.AddValueArgument("devicename",obj.Devicename);
        sql = builder.ToString();

        trace.Debug(
          msg => string.Format(logInfoSql, sql));

        this.connection.ExecuteNonQuery(builder);
        retval = true;
      }
      catch (Exception e)
      {
        retval = false;
        String error = string.Format(errCommonError2, e.Message, sql);
        trace.Error(
          msgRetrieveError => error);

        log.LogEvent(LoggingSeverity.Error, error);
        throw new DaoGcCommonException(error, e);
      }

      trace.Debug(msg => logInfoEnd2);
      return retval;
    }

    /// <summary>
    /// Returns a fresh object without touching the database.
    /// </summary>
    public DaoGcDviSerialDevice CreateObject()
    {
      return new DaoGcDviSerialDevice();
    }

    /// <summary>
    /// Single-row read that also relays later row changes through DaoUpdateEvent.
    /// </summary>
    public DaoGcDviSerialDevice ReadActiveObject(DaoGcDviSerialDevicePrimaryKey identifier, IList<String> excludedFieldnames)
    {
      // One accessor supports one active table, so a second active query on the same instance is
      // refused with a plain Exception.
      if (this._registerEvents)
      {
        throw new Exception("Events already registered! One Accessor is only capable of one active query.");
      }

      // The flag must be set before delegating, because ReadObject picks the active table and
      // attaches handlers only when it is set.
      this._registerEvents = true;
      // Stored for the row handlers; a null list is fine because ConvertRecordToObject treats null
      // as empty.
      this._excludedFieldnames = excludedFieldnames;
      return ReadObject(identifier, excludedFieldnames);
    }

    /// <summary>
    /// List counterpart of ReadActiveObject with the same one-active-query rule.
    /// </summary>
    public IList<DaoGcDviSerialDevice> QueryActiveList(DaoGcDviSerialDevicePrimaryKey identifier, IList<String> excludedFieldnames)
    {
      if (this._registerEvents)
      {
        throw new Exception("Events already registered! One Accessor is only capable of one active query.");
      }

      // Set before QueryList runs so it loads the active table and attaches the handlers at its
      // end.
      this._registerEvents = true;
      this._excludedFieldnames = excludedFieldnames;
      return QueryList(identifier, excludedFieldnames);
    }
    
    /// <summary>
    /// Relays modified rows as Update and added rows as Insert; rows in any other state and null
    /// rows are ignored.
    /// </summary>
    private void table_RowChanged(object sender, DataRowChangeEventArgs e)
    {
      DataRow row = e.Row;
      // The row is converted again with the exclusions from the active query, so subscribers get
      // the same column set as the first read.
      if ((row != null) && (row.RowState == DataRowState.Modified))
      {
        // Get the data the Dao using the row
        DaoGcDviSerialDevice dao = this.ConvertRecordToObject(row, this._excludedFieldnames);

        // Copying the delegate to a local before the null check avoids calling a handler list that
        // was emptied between the check and the call.
        EventHandler<GenericEventArgs<DaoGcDviSerialDevice>> handler = this.DaoUpdateEvent;
        if (handler != null)
        {
          handler(this, new GenericEventArgs<DaoGcDviSerialDevice>(dao, ActiveDataNotificationType.Update));
        }
      }
      else if ((row != null) && (row.RowState == DataRowState.Added))
      {
        // Get the data the Dao using the row
        DaoGcDviSerialDevice dao = this.ConvertRecordToObject(row, this._excludedFieldnames);

        // Added rows get the same conversion and differ only in the notification type.
        EventHandler<GenericEventArgs<DaoGcDviSerialDevice>> handler = this.DaoUpdateEvent;
        if (handler != null)
        {
          handler(this, new GenericEventArgs<DaoGcDviSerialDevice>(dao, ActiveDataNotificationType.Insert));
        }
      }
    }

    /// <summary>
    /// Relays deleted rows as Delete notifications carrying only the device name.
    /// </summary>
    private void table_RowDeleted(Object sender, DataRowChangeEventArgs e)
    {
      DataRow row = e.Row;
      // A deleted row's current values can no longer be read, which is why the key comes from the
      // original row version below.
      if ((row != null) && (row.RowState == DataRowState.Deleted))
      {
        // Get the data the Dao using the row
        DaoGcDviSerialDevice dao = mapOriginalPrimaryKeyToDao(row);

        // Same local-copy pattern as in table_RowChanged.
        EventHandler<GenericEventArgs<DaoGcDviSerialDevice>> handler = this.DaoUpdateEvent;
        if (handler != null)
        {
          handler(this, new GenericEventArgs<DaoGcDviSerialDevice>(dao, ActiveDataNotificationType.Delete));
        }
      }
    }

    /// <summary>
    /// Builds a key-only object from the row's original version; every other property keeps its
    /// default.
    /// </summary>
    private static DaoGcDviSerialDevice mapOriginalPrimaryKeyToDao(DataRow row)
    {
      return new DaoGcDviSerialDevice
      {
        Devicename = DataConversionHelper.GetStringFromOriginalDbField("devicename", row)
      };
    }

    // Events implementation

    public event EventHandler<GenericEventArgs<DaoGcDviSerialDevice>> DaoUpdateEvent;

    /// <summary>
    /// Parameterless overloads pass the shared empty list, meaning no column is excluded.
    /// </summary>
    public IList<DaoGcDviSerialDevice> QueryActiveList(DaoGcDviSerialDevicePrimaryKey identifier)
    {
      return this.QueryActiveList(identifier, emptyList);
    }

    public DaoGcDviSerialDevice ReadActiveObject(DaoGcDviSerialDevicePrimaryKey identifier)
    {
      return this.ReadActiveObject(identifier, emptyList);
    }

    /// <summary>
    /// Plain query with every column; it still takes the active path if an active query has already
    /// set the flag.
    /// </summary>
    public IList<DaoGcDviSerialDevice> QueryList(DaoGcDviSerialDevicePrimaryKey identifier)
    {
      return this.QueryList(identifier, emptyList);
    }

    public DaoGcDviSerialDevice ReadObject(DaoGcDviSerialDevicePrimaryKey identifier)
    {
      return this.ReadObject(identifier, emptyList);
    }

    // Disposing

    public override void Dispose()
    {
      // Nothing to release in static mode, since _table is only assigned on the active path.
      if (this._table != null)
      {
        // Removing a new delegate for the same method and target detaches the one added at query
        // time.
        this._table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
        this._table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
        this._table.Dispose();
        // Clearing the field makes a second Dispose call do nothing.
        this._table = null;
      }
    }
  }
}
