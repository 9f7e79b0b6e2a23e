/*
 * Maps rows of the train_element table to DaoGcTrainElement objects and writes objects back
 * through select, insert, update and delete builders run on the inherited connection. QueryList
 * and ReadObject build a select keyed by a DaoGcTrainElementPrimaryKey, optionally naming only the
 * non-excluded columns, and convert each row with ConvertRecordToObject using the same exclusion
 * list. The active variants set _registerEvents first, which switches reads to active tables and
 * subscribes to their row events, so later table changes are converted and raised through
 * DaoUpdateEvent as Insert, Update or Delete. Each failure is traced, logged and rethrown as
 * DaoGcCommonException, and Dispose detaches and disposes the last active table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
 internal class DaoGcTrainElementAccessor : DBAccessBase, ITableAccessorEx<DaoGcTrainElement, DaoGcTrainElementPrimaryKey> {
  #region query functions
  /// <summary>
  /// Logger obtained once per accessor; every catch block writes its error message here as well as
  /// to the trace.
  /// </summary>
  private Logging log = Logging.GetInstance();
  private const string dbTable = "train_element";
  /// <summary>
  /// Shared substitute for a null or omitted exclusion list, so the Contains checks never run on
  /// null; no code here adds to it.
  /// </summary>
  private static List<string> emptyList = new List<string>();
  /// <summary>
  /// Table of the most recent active query, kept so Dispose can detach its row handlers and dispose
  /// it.
  /// </summary>
  private DataTable _table;
  /// <summary>
  /// Set by the first ReadActiveObject or QueryActiveList call and never cleared in this class;
  /// while set, reads use active tables and subscribe to them.
  /// </summary>
  private bool _registerEvents;
  /// <summary>
  ///  Builds sql query 
  /// </summary>
  /// <param name="identifier"></param>
  /// <param name="excluded_fieldnames">used to build select sql query without this fields!</param>
  /// <returns></returns>
  public IList<DaoGcTrainElement> QueryList(
    DaoGcTrainElementPrimaryKey identifier,
    IList<string> excludedFieldnames
    ) {
   // Returns one object per row matched by the key; a row that fails conversion still yields an
   // entry marked invalid, so the list length equals the row count.
   CS3Trace trace = OBJECT.CS3Trace(this);
   trace.Debug(msg => logInfoBeg2);
   IList<DaoGcTrainElement> data = new List<DaoGcTrainElement>();
   // Declared outside the loop so the outer catch can report the row index reached when the
   // failure happened.
   int i = 0;
   string sql = string.Empty;
   try {
    //Data returns a datatable containing the query
    SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
    selectBuilder.AddKeyBase(identifier);
    // Columns are listed explicitly only for a non-empty exclusion list; for null or empty, no
    // select field is added here. Example: excluding only element_name adds the other five
    // columns.
    if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
     if (! excludedFieldnames.Contains("application_id"))
      selectBuilder.AddSelectField("application_id");
     if (! excludedFieldnames.Contains("train_id"))
      selectBuilder.AddSelectField("train_id");
     if (! excludedFieldnames.Contains("element_id"))
      selectBuilder.AddSelectField("element_id");
     if (! excludedFieldnames.Contains("element_type"))
      selectBuilder.AddSelectField("element_type");
     if (! excludedFieldnames.Contains("element_reference_id"))
      selectBuilder.AddSelectField("element_reference_id");
     if (! excludedFieldnames.Contains("element_name"))
      selectBuilder.AddSelectField("element_name");
    }
    sql = selectBuilder.ToString();
    trace.Debug(input => string.Format(logInfoSql, sql));
    DataTable table = null;
    // An active table is requested only after QueryActiveList or ReadActiveObject has set the
    // flag, and this also holds for plain QueryList calls made afterwards on the same accessor.
    if (!_registerEvents) {
    table =  connection.CreateStaticTable(selectBuilder);
   } else {
    table = connection.CreateActiveTable(selectBuilder);
   }
    trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
    int recordIsValidCounter = 0;
    for (i = 0; i < table.Rows.Count; i++) {
     // one record to data object:
     DataRow row = table.Rows[i];
     // Created before the conversion so that, if ConvertRecordToObject throws, this empty object
     // is the one marked invalid and added.
     DaoGcTrainElement element = new DaoGcTrainElement();
     try {
      element = ConvertRecordToObject(row, excludedFieldnames);
      data.Add(element);
     } catch (Exception ex) {
      element.RecordIsValid = false;
      element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
      data.Add(element);
      // The counter counts rows that failed conversion; e.g. 2 failing rows out of 10 give one
      // error trace reporting '2' records found invalid.
      recordIsValidCounter++;
      trace.Warn(input => element.RecordIsInvalidInfo);
      }
    }
    if (recordIsValidCounter > 0) {
     trace.Error(input => string.Format(errCommonError2,
      string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
    }
    // Handlers are attached only after all rows have been converted. _table is overwritten by each
    // active read, so Dispose releases only the latest table.
    if (_registerEvents) {
     // Register Callback to update the data table
     table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
     table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
     _table = table;
    }
   } catch (Exception e) {
    // sql stays empty if the failure occurs before the select text is built.
    string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
    trace.Error(msgRetrieveError => error);
    log.LogEvent(LoggingSeverity.Error, error);
    throw new DaoGcCommonException(error, e);
   }
   trace.Debug(msg => logInfoEnd2);
   return data;
  } // end queryList

  /// <summary>
  ///  query for one data-object and send back
  /// </summary>
  /// <param name="identifier"></param>
  /// <param name="excluded_fieldnames">used to build select sql query without this fields!</param>
  /// <returns>the data object read</returns>
  public DaoGcTrainElement ReadObject(DaoGcTrainElementPrimaryKey identifier, IList<string> excludedFieldnames) {
   // Expects exactly one matching row; zero or several rows end in an exception rather than a null
   // result.
   CS3Trace trace = OBJECT.CS3Trace(this);
   trace.Debug(msg => logInfoBeg2);
   string sql = string.Empty;
   DaoGcTrainElement ret_val = null;
   try {
    //Data returns a datatable containing the query
    SqlSelectBuilder selectBuilder = new SqlSelectBuilder(dbTable);
    selectBuilder.AddKeyBase(identifier);
    if (excludedFieldnames != null && excludedFieldnames.Count > 0) {
     if (! excludedFieldnames.Contains("application_id"))
      selectBuilder.AddSelectField("application_id");
     if (! excludedFieldnames.Contains("train_id"))
      selectBuilder.AddSelectField("train_id");
     if (! excludedFieldnames.Contains("element_id"))
      selectBuilder.AddSelectField("element_id");
     if (! excludedFieldnames.Contains("element_type"))
      selectBuilder.AddSelectField("element_type");
     if (! excludedFieldnames.Contains("element_reference_id"))
      selectBuilder.AddSelectField("element_reference_id");
     if (! excludedFieldnames.Contains("element_name"))
      selectBuilder.AddSelectField("element_name");
    }
    sql = selectBuilder.ToString();
    DataTable table = null;
    if (!_registerEvents) {
    table =  connection.CreateStaticTable(selectBuilder);
   } else {
    table = connection.CreateActiveTable(selectBuilder);
   }
    trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
    // Row events are subscribed only in the single-row case, so a count error leaves no table
    // attached.
    if (table.Rows.Count == 1) {
     DataRow row = table.Rows[0];
     DaoGcTrainElement element = ConvertRecordToObject(row, excludedFieldnames);
     ret_val = element;
     if (_registerEvents) {
      // Register Callback to update the data table
      table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
      table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
      _table = table;
     }
    } else {
     // This exception is caught by the catch below and rethrown wrapped in errCommonError2, so the
     // caller sees the row count inside the outer message.
     string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
     trace.Error(msgRetrieveError => error);
     log.LogEvent(LoggingSeverity.Error, error);
     throw new DaoGcCommonException(error);
    }
   } catch (Exception e) {
    {
     // Fehler
     string error = string.Format(errCommonError2, e.Message, sql);
     trace.Error(msgRetrieveError => error);
     log.LogEvent(LoggingSeverity.Error, error);
     throw new DaoGcCommonException(error, e);
    }
   }
   trace.Debug(msg => logInfoEnd2);
   return ret_val;
  } //end Read()

  // ------------------------ Helper ------------------------------


  /// <summary>
  ///  Converts DataRow into DataObject
  /// </summary>
  /// <param name="excluded_fieldnames">used to build select sql query without this fields!</param>
  /// <returns></returns>
  private DaoGcTrainElement ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames) {
   CS3Trace trace = OBJECT.CS3Trace(this);
   trace.Debug(msg => logInfoBeg2);
   // Null exclusions mean every column is read.
   if (excludedFieldnames == null) excludedFieldnames = emptyList;
   DaoGcTrainElement element = null;
   try {
    element = new DaoGcTrainElement();
    // The three key columns are read with a default of 0 and element_name with null, while
    // element_type and element_reference_id use the overload without a default; an excluded column
    // is not read and keeps the object's initial value.
    if (! excludedFieldnames.Contains("application_id"))
     element.Application_id = GetInt32FromDbField("application_id", row, 0);
    if (! excludedFieldnames.Contains("train_id"))
     element.Train_id = GetInt32FromDbField("train_id", row, 0);
    if (! excludedFieldnames.Contains("element_id"))
     element.Element_id = GetInt32FromDbField("element_id", row, 0);
    if (! excludedFieldnames.Contains("element_type"))
     element.Element_type = GetInt32FromDbField("element_type", row);
    if (! excludedFieldnames.Contains("element_reference_id"))
     element.Element_reference_id = GetInt32FromDbField("element_reference_id", row);
    if (! excludedFieldnames.Contains("element_name"))
     element.Element_name = GetStringFromDbField("element_name", row, null);
   } catch (Exception e) {
    {
     // No SQL text exists at this level, so the message carries 'n.a.' in its place; QueryList
     // catches this per row.
     string error = string.Format(errCommonError2, e.Message, "n.a.");
     trace.Error(msgRetrieveError => error);
     log.LogEvent(LoggingSeverity.Error, error);
     throw new DaoGcCommonException(error, e);
    }
   }
   trace.Debug(msg => logInfoEnd2);
   return element;
  }

  #endregion

  #region update functions

  /// <summary>
  ///  Uses Identifier to update data
  /// </summary>
  /// <param name="obj"></param>
  /// <returns>true, if update successful, false otherweise</returns>
  public bool UpdateObject(DaoGcTrainElement obj) {
   // Writes only the fields the object reports as used; returns true on success and otherwise
   // throws, so false is never returned.
   CS3Trace trace = OBJECT.CS3Trace(this);
   trace.Debug(msg => logInfoBeg2);
   trace.Debug(input => obj.ToString());
   bool ret = false;
   string sql = string.Empty;
   try {
    SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder(dbTable);
    // The three key columns get an extra true argument, unlike the other three fields.
    if (obj.IsFieldUsed("application_id"))
     sqlBuilder.AddValueField("application_id", obj.Application_id, true);
    if (obj.IsFieldUsed("train_id"))
     sqlBuilder.AddValueField("train_id", obj.Train_id, true);
    if (obj.IsFieldUsed("element_id"))
     sqlBuilder.AddValueField("element_id", obj.Element_id, true);
    if (obj.IsFieldUsed("element_type"))
     sqlBuilder.AddValueField("element_type", obj.Element_type);
    if (obj.IsFieldUsed("element_reference_id"))
     sqlBuilder.AddValueField("element_reference_id", obj.Element_reference_id);
    if (obj.IsFieldUsed("element_name"))
     sqlBuilder.AddValueField("element_name", obj.Element_name);

    sql = sqlBuilder.ToString();
    trace.Debug(msg => string.Format(logInfoSql, sql));

    connection.ExecuteNonQuery(sqlBuilder);
    ret = true;
   } catch (Exception e) {
    {
     // Fehler
     ret = false;
     string error = string.Format(errCommonError2, e.Message, sql);
     trace.Error(msgRetrieveError => error);
     log.LogEvent(LoggingSeverity.Error, error);
     throw new DaoGcCommonException(error, e);
    }
   }
   trace.Debug(msg => logInfoEnd2);
   return ret;
  }

  public bool InsertObject(DaoGcTrainElement obj) {
   // Unlike UpdateObject, all used fields, keys included, are added as plain values; a field not
   // marked used is left out of the insert.
   CS3Trace trace = OBJECT.CS3Trace(this);
   trace.Debug(msg => logInfoBeg2);
   trace.Debug(input => obj.ToString());
   bool ret = false;
   string sql = string.Empty;
   try {
    SqlInsertBuilder sqlBuilder = new SqlInsertBuilder(dbTable);
    if (obj.IsFieldUsed("application_id"))
     sqlBuilder.AddValueField("application_id", obj.Application_id);
    if (obj.IsFieldUsed("train_id"))
     sqlBuilder.AddValueField("train_id", obj.Train_id);
    if (obj.IsFieldUsed("element_id"))
     sqlBuilder.AddValueField("element_id", obj.Element_id);
    if (obj.IsFieldUsed("element_type"))
     sqlBuilder.AddValueField("element_type", obj.Element_type);
    if (obj.IsFieldUsed("element_reference_id"))
     sqlBuilder.AddValueField("element_reference_id", obj.Element_reference_id);
    if (obj.IsFieldUsed("element_name"))
     sqlBuilder.AddValueField("element_name", obj.Element_name);

    sql = sqlBuilder.ToString();
    trace.Debug(msg => string.Format(logInfoSql, sql));

    connection.ExecuteNonQuery(sqlBuilder);
    ret = true;
   } catch (Exception e) {
    {
     // Fehler
     ret = false;
     string error = string.Format(errCommonError2, e.Message, sql);
     trace.Error(msgRetrieveError => error);
     log.LogEvent(LoggingSeverity.Error, error);
     throw new DaoGcCommonException(error, e);
    }
   }
   trace.Debug(msg => logInfoEnd2);
   return ret;
  } //end insertObject()

  #endregion

  #region delete function
  public bool DeleteObject(DaoGcTrainElement obj) {
   // Deletes by the three key columns alone, taken from the object whether or not they are marked
   // used; other fields are ignored. Success returns true and any failure throws.
   CS3Trace trace = OBJECT.CS3Trace(this);
   trace.Debug(msg => logInfoBeg2);
   trace.Debug(input => obj.ToString());
   bool ret = false;
   string sql = "";
   try {
    SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder(dbTable);
    sqlBuilder.AddValueArgument("application_id", obj.Application_id);
    sqlBuilder.AddValueArgument("train_id", obj.Train_id);
    sqlBuilder.AddValueArgument("element_id", obj.Element_id);

    sql = sqlBuilder.ToString();
    trace.Debug(msg => string.Format(logInfoSql, sql));

    connection.ExecuteNonQuery(sqlBuilder);
    ret = true;
   } catch (Exception e) {
    ret = false;
    string error = string.Format(errCommonError2, e.Message, sql);
    trace.Error(msgRetrieveError => error);
    log.LogEvent(LoggingSeverity.Error, error);
    throw new DaoGcCommonException(error, e);
   }
   trace.Debug(msg => logInfoEnd2);
   return ret;
  }

  #endregion

  /// <summary>
  /// Returns a fresh, unfilled object; nothing is read from the database.
  /// </summary>
  public DaoGcTrainElement CreateObject() {
   return new DaoGcTrainElement();
  }

  #region Active Data Accessor

  /// <summary>
  /// Exclusion list remembered from the active query so the row handlers convert later rows with
  /// the same columns; it may be null if the caller passed null, which ConvertRecordToObject
  /// accepts.
  /// </summary>
  private IList<string> _excludedFieldnames = emptyList;

  public DaoGcTrainElement ReadActiveObject(DaoGcTrainElementPrimaryKey identifier, IList<string> excludedFieldnames) {
   // Only one active query per accessor: the flag is checked and set here and not reset, even by
   // Dispose.
   if (_registerEvents)
    throw new Exception("Events already registered! One Accessor is only capable of one active query.");

   _registerEvents = true;
   _excludedFieldnames = excludedFieldnames;
   return ReadObject(identifier, excludedFieldnames);
  }

  public IList<DaoGcTrainElement> QueryActiveList(DaoGcTrainElementPrimaryKey identifier, IList<string> excludedFieldnames) {
   if (_registerEvents)
    throw new Exception("Events already registered! One Accessor is only capable of one active query.");
   _registerEvents = true;
   _excludedFieldnames = excludedFieldnames;
   return QueryList(identifier,excludedFieldnames);
  }

  private void table_RowChanged(object sender, DataRowChangeEventArgs e) {
   // Modified rows are reported as Update and added rows as Insert; other row states raise
   // nothing. The row is converted again on each event.
   DataRow row = e.Row;
   if (row != null && row.RowState == DataRowState.Modified) {
    // Get updated Task
    DaoGcTrainElement dao = ConvertRecordToObject(row, _excludedFieldnames);
    if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrainElement>(dao, ActiveDataNotificationType.Update));
   } else if (row != null && row.RowState == DataRowState.Added) {
    DaoGcTrainElement dao = ConvertRecordToObject(row, _excludedFieldnames);
    if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrainElement>(dao, ActiveDataNotificationType.Insert));
   }
  }

  private void table_RowDeleted(object sender, DataRowChangeEventArgs e) {
   DataRow row = e.Row;
   // A deleted row's current values cannot be read in ADO.NET, so only the three key columns are
   // rebuilt from the row's original version.
   if (row != null && row.RowState == DataRowState.Deleted) {
    DaoGcTrainElement dao = mapOriginalPrimaryKeyToDao(row);
    if (DaoUpdateEvent != null) DaoUpdateEvent(this, new GenericEventArgs<DaoGcTrainElement>(dao, ActiveDataNotificationType.Delete));
   }
  }

  private static DaoGcTrainElement mapOriginalPrimaryKeyToDao(DataRow row) {
   return new DaoGcTrainElement {
    Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
    Train_id = DataConversionHelper.GetInt32FromOriginalDbField("train_id", row),
    Element_id = DataConversionHelper.GetInt32FromOriginalDbField("element_id", row)
   };
  }

  #endregion

  #region ITableAccessorEx Members
  public event EventHandler<GenericEventArgs<DaoGcTrainElement>> DaoUpdateEvent;
  /// <summary>
  /// The single-argument overloads pass emptyList, meaning no exclusions.
  /// </summary>
  public IList<DaoGcTrainElement> QueryActiveList(DaoGcTrainElementPrimaryKey identifier) {
   return QueryActiveList(identifier,emptyList);
  }
  public DaoGcTrainElement ReadActiveObject(DaoGcTrainElementPrimaryKey identifier) {
   return ReadActiveObject(identifier,emptyList);
  }
  public IList<DaoGcTrainElement> QueryList(DaoGcTrainElementPrimaryKey identifier) {
   return QueryList(identifier, emptyList);
  }

  public DaoGcTrainElement ReadObject(DaoGcTrainElementPrimaryKey identifier) {
   return ReadObject(identifier, emptyList);
  }

  #endregion

  #region IDisposable Members

  public override void Dispose() {
   // Removing a newly constructed delegate works because delegates for the same method and target
   // compare equal.
   if (_table != null) {
    _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
    _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
    _table.Dispose();
    _table = null;
   }
  }

  #endregion
 }
} //end namespace
