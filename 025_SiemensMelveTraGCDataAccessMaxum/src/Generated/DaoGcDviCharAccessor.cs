/*
 * Maps rows of the "dvi_char" table to DaoGcDviChar objects and writes such objects back through
 * select, update, insert and delete builders run on the inherited connection. QueryList and
 * ReadObject build a select, load a DataTable and convert each row with ConvertRecordToObject,
 * which also serves the change handlers. The Active variants set _registerEvents before
 * delegating, so the load uses CreateActiveTable and the resulting table's RowChanged and
 * RowDeleted events are wired to handlers that raise DaoUpdateEvent. One accessor holds at most
 * one such active table in _table, and Dispose detaches and releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;

using Siemens.MelveTra.GC.DbAccess;
using System.Data;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor for one table; it holds per-instance state (_registerEvents, _table,
    /// _excludedFieldnames), so each instance can run at most one active query.
    /// </summary>
    internal class DaoGcDviCharAccessor : DBAccessBase, ITableAccessorEx < DaoGcDviChar, DaoGcDviCharPrimaryKey >
    {
        #region private
        /// <summary>
        /// Table name passed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "dvi_char";
        /// <summary>
        /// The DataTable kept from an active query so Dispose can detach its event handlers; it
        /// stays null for plain queries.
        /// </summary>
        private System.Data.DataTable _table = null;
        /// <summary>
        /// Set only by ReadActiveObject or QueryActiveList. It chooses CreateActiveTable over
        /// CreateStaticTable and turns on event wiring, and it is never reset here.
        /// </summary>
        private Boolean _registerEvents = false;
        /// <summary>
        /// Shared default meaning "exclude nothing". All instances hold this same list, and nothing
        /// in this class adds to it.
        /// </summary>
        private static List < string >emptyList = new List < string > ();
        private Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance ();
        /// <summary>
        /// Exclusion list remembered from the active call so the change handlers convert rows with
        /// the same columns the initial read used.
        /// </summary>
        private IList < string >_excludedFieldnames = emptyList;
        #endregion
        #region public

        #region List Methods
        /// <summary>
        /// Retrieve a list of DaoGcDviChar
        /// </summary>
        /// <returns></returns>
        public IList < DaoGcDviChar >QueryList (DaoGcDviCharPrimaryKey identifier, IList < string >excludedFieldnames)
        {
            // Trace messages are passed as lambdas rather than ready-built strings.
            CS3Trace trace = this.CS3Trace ();
            trace.Debug (msg => logInfoBeg2);

            IList < DaoGcDviChar >list = new List < DaoGcDviChar > ();
            // Declared outside the loop so the outer catch can report the row index that was
            // reached when a failure occurred.
            int ix = 0;
            // Kept outside the try so error messages include the SQL text; it is still empty if
            // the failure happens before the builder is turned into a string.
            string sql = string.Empty;

            try
            {
                Func < object, object >selectErrorMsg = null;
                SqlSelectBuilder sqlBuilder = new SqlSelectBuilder (dbTable);
                // The key passed by the caller restricts which rows the select returns.
                sqlBuilder.AddKeyBase (identifier);
                // A select field is added only when there is at least one exclusion. With a null
                // or empty list, no AddSelectField call is made and the column list is left to
                // SqlSelectBuilder. Example: excluding {"value","value_width"} adds the other ten
                // of the twelve columns.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains ("id"))
                        sqlBuilder.AddSelectField ("id");
                    if (!excludedFieldnames.Contains ("devicename"))
                        sqlBuilder.AddSelectField ("devicename");
                    if (!excludedFieldnames.Contains ("regionname"))
                        sqlBuilder.AddSelectField ("regionname");
                    if (!excludedFieldnames.Contains ("datumaddress"))
                        sqlBuilder.AddSelectField ("datumaddress");
                    if (!excludedFieldnames.Contains ("scheduleid"))
                        sqlBuilder.AddSelectField ("scheduleid");
                    if (!excludedFieldnames.Contains ("status"))
                        sqlBuilder.AddSelectField ("status");
                    if (!excludedFieldnames.Contains ("disable"))
                        sqlBuilder.AddSelectField ("disable");
                    if (!excludedFieldnames.Contains ("timestamp"))
                        sqlBuilder.AddSelectField ("timestamp");
                    if (!excludedFieldnames.Contains ("forcepoll"))
                        sqlBuilder.AddSelectField ("forcepoll");
                    if (!excludedFieldnames.Contains ("forcewrite"))
                        sqlBuilder.AddSelectField ("forcewrite");
                    if (!excludedFieldnames.Contains ("value"))
                        sqlBuilder.AddSelectField ("value");
                    if (!excludedFieldnames.Contains ("value_width"))
                        sqlBuilder.AddSelectField ("value_width");
                }
                sql = sqlBuilder.ToString ();
                trace.Debug (new Func < object, object > [] {
                        msg => string.Format (logInfoSql, sql)
                    });

                System.Data.DataTable table = null;
                // Plain calls load a static table. Calls routed through QueryActiveList load an
                // active table whose row events are subscribed further down.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable (sqlBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable (sqlBuilder);
                }
                trace.Info (new Func < object, object > [] {
                        msg => string.Format (logInfoCnt, table.Rows.Count.ToString ())
                    });

                // Despite its name, this counts the rows that failed conversion. Every failure
                // adds one, and any nonzero total triggers the summary error below.
                int recordIsValidCounter = 0;
                for (ix = 0; ix < table.Rows.Count; ix++)
                {
                    Func < object, object > rErrorMessage2 = null;
                    DataRow row = table.Rows [ix];

                    // Created before the try so that, if conversion throws, the catch still has an
                    // object to flag and add.
                    DaoGcDviChar element = new DaoGcDviChar ();
                    try
                    {
                        // A conversion failure on one row is caught here instead of ending the
                        // whole query. The list therefore always gets one entry per table row,
                        // valid or not.
                        element = ConvertRecordToObject (row, excludedFieldnames);
                        list.Add (element);
                    }
                    catch (Exception ex)
                    {
                        // The placeholder has only its validity flag and error info set. The error
                        // info carries the exception message, the row index and the SQL. Callers
                        // must check RecordIsValid before using the fields.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format (errCommonErrorLoop2, ex.Message, ix.ToString (), sql);
                        // when adding a record resulting in an exception, still add it with the record state set to false
                        list.Add (element);
                        recordIsValidCounter++;

                        trace.Warn (new Func < object, object > [] {
                                rErrorMessage2 = msg => element.RecordIsInvalidInfo
                            });
                    }
                }
                // A single error entry summarizes how many rows failed. Example: two bad rows out
                // of five give "'2' records found invalid" with the SQL.
                if (recordIsValidCounter > 0)
                {
                    trace.Error (new Func < object, object > [] {
                        selectErrorMsg = msg => string.Format (errCommonError2, string.Format (" '{0}' records found invalid", recordIsValidCounter.ToString ()), sql)
                    });
                }

                // Handlers are attached only after the list is built. The table is then stored in
                // _table so Dispose can remove them later.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;

                    _table = table;
                }
            }
            catch (Exception ex)
            {
                // Failures in building, loading or looping end up here. They are traced, logged,
                // and rethrown as DaoGcCommonException with the original exception as inner
                // exception.
                string error = string.Format (errCommonErrorLoop2, ex.Message, ix.ToString (), sql);
                trace.Error (new Func < object, object > [] {
                        msgRetrieveError => error
                    });
                log.LogEvent (LoggingSeverity.Error, error);
                throw new DaoGcCommonException (error, ex);
            }

            trace.Debug (msg => logInfoEnd2);
            return list;
        }

        /// <summary>
        /// Reads exactly one record for the key. Any other row count raises an error instead of
        /// returning null or the first row.
        /// </summary>
        public DaoGcDviChar ReadObject (DaoGcDviCharPrimaryKey identifier, IList < string >excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace ();
            trace.Debug (msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcDviChar result = null;

            try
            {
                SqlSelectBuilder sqlBuilder = new SqlSelectBuilder (dbTable);
                sqlBuilder.AddKeyBase (identifier);
                // Same column selection rule as QueryList: select fields are added only when
                // something is excluded.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains ("id"))
                        sqlBuilder.AddSelectField ("id");
                    if (!excludedFieldnames.Contains ("devicename"))
                        sqlBuilder.AddSelectField ("devicename");
                    if (!excludedFieldnames.Contains ("regionname"))
                        sqlBuilder.AddSelectField ("regionname");
                    if (!excludedFieldnames.Contains ("datumaddress"))
                        sqlBuilder.AddSelectField ("datumaddress");
                    if (!excludedFieldnames.Contains ("scheduleid"))
                        sqlBuilder.AddSelectField ("scheduleid");
                    if (!excludedFieldnames.Contains ("status"))
                        sqlBuilder.AddSelectField ("status");
                    if (!excludedFieldnames.Contains ("disable"))
                        sqlBuilder.AddSelectField ("disable");
                    if (!excludedFieldnames.Contains ("timestamp"))
                        sqlBuilder.AddSelectField ("timestamp");
                    if (!excludedFieldnames.Contains ("forcepoll"))
                        sqlBuilder.AddSelectField ("forcepoll");
                    if (!excludedFieldnames.Contains ("forcewrite"))
                        sqlBuilder.AddSelectField ("forcewrite");
                    if (!excludedFieldnames.Contains ("value"))
                        sqlBuilder.AddSelectField ("value");
                    if (!excludedFieldnames.Contains ("value_width"))
                        sqlBuilder.AddSelectField ("value_width");
                }
                sql = sqlBuilder.ToString ();

                System.Data.DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable (sqlBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable (sqlBuilder);
                }
                trace.Info (new Func < object, object > [] {
                        msg => string.Format (logInfoCnt, table.Rows.Count)
                    });

                // Exactly one row is required. Example: zero matches produce errNoUnicRecord2
                // formatted with "0", and three matches produce it with "3". Events are wired only
                // in the single-row case.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows [0];
                    DaoGcDviChar dao = ConvertRecordToObject (row, excludedFieldnames);
                    result = dao;

                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;

                        _table = table;
                    }
                }
                else
                {
                    string error = string.Format (errNoUnicRecord2, table.Rows.Count.ToString ());
                    trace.Error (new Func < object, object > [] {
                            msgRetrieveError => error
                        });
                    log.LogEvent (LoggingSeverity.Error, error);
                    // This exception is thrown inside the try, so the catch below also traces,
                    // logs and wraps it again. Callers receive a DaoGcCommonException whose inner
                    // exception is this one.
                    throw new DaoGcCommonException (error);
                }
            }
            catch (Exception ex)
            {
                string error = string.Format (errCommonError2, ex.Message, sql);
                trace.Error (new Func < object, object > [] {
                        msgRetrieveError => error
                    });
                log.LogEvent (LoggingSeverity.Error, error);
                throw new DaoGcCommonException (error, ex);
            }

            trace.Debug (msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Shared by the list and read paths and by the RowChanged handler. Excluded columns are
        /// not read and keep the defaults of a new DaoGcDviChar.
        /// </summary>
        private DaoGcDviChar ConvertRecordToObject (System.Data.DataRow row, IList < string >excludedFieldnames)
        {
            CS3Trace trace = this.CS3Trace ();
            trace.Debug (msg => logInfoBeg2);

            // A null list is replaced so the Contains checks below can run. This matters for the
            // active path, where _excludedFieldnames may hold whatever the caller passed.
            if (excludedFieldnames == null)
                excludedFieldnames = emptyList;

            DaoGcDviChar element = null;
            try
            {
                element = new DaoGcDviChar ();
                if (!
                excludedFieldnames.Contains ("id")) {
                    // Only id passes an explicit default (0) to the Int32 helper. The string
                    // fields pass null as their default, and the remaining fields use the
                    // two-argument overloads.
                    element.Id = GetInt32FromDbField ("id", row, 0);
                }
                if (!
                excludedFieldnames.Contains ("devicename")) {
                    element.Devicename = GetStringFromDbField ("devicename", row, null);
                }
                if (!
                excludedFieldnames.Contains ("regionname")) {
                    element.Regionname = GetStringFromDbField ("regionname", row, null);
                }
                if (!
                excludedFieldnames.Contains ("datumaddress")) {
                    element.Datumaddress = GetStringFromDbField ("datumaddress", row, null);
                }
                if (!
                excludedFieldnames.Contains ("scheduleid")) {
                    element.Scheduleid = GetInt32FromDbField ("scheduleid", row);
                }
                if (!
                excludedFieldnames.Contains ("status")) {
                    element.Status = GetInt32FromDbField ("status", row);
                }
                if (!
                excludedFieldnames.Contains ("disable")) {
                    element.Disable = GetBooleanFromDbField ("disable", row);
                }
                if (!
                excludedFieldnames.Contains ("timestamp")) {
                    element.Timestamp = GetDateTimeFromDbField ("timestamp", row);
                }
                if (!
                excludedFieldnames.Contains ("forcepoll")) {
                    element.Forcepoll = GetBooleanFromDbField ("forcepoll", row);
                }
                if (!
                excludedFieldnames.Contains ("forcewrite")) {
                    element.Forcewrite = GetBooleanFromDbField ("forcewrite", row);
                }
                if (!
                excludedFieldnames.Contains ("value")) {
                    element.Value = GetStringFromDbField ("value", row, null);
                }
                if (!
                excludedFieldnames.Contains ("value_width")) {
                    element.Value_width = GetInt32FromDbField ("value_width", row);
                }

            }
            catch (Exception ex)
            {
                // There is no SQL at this point, so "n.a." fills the SQL slot of the message. The
                // failure is rethrown, which is what QueryList catches per row.
                string error = string.Format (errCommonError2, ex.Message, @"n.a.");
                trace.Error (new Func < object, object > [] {
                        msg => error
                    });
                log.LogEvent (LoggingSeverity.Error, error);
                throw new DaoGcCommonException (error, ex);
            }
            trace.Debug (msg => logInfoEnd2);

            return element;
        }
        #endregion

        #region Update Methods
        /// <summary>
        /// Returns true on success, and otherwise throws DaoGcCommonException. A false value never
        /// reaches the caller because the catch always rethrows.
        /// </summary>
        public Boolean UpdateObject (DaoGcDviChar obj)
        {
            {
                CS3Trace trace = this.CS3Trace ();
                trace.Debug (msg => logInfoBeg2);
                trace.Debug (input => obj.ToString ());

                Boolean result = false;

                string sql = string.Empty;
                try
                {
                    SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder (dbTable);
                    // Only fields for which IsFieldUsed returns true go into the statement. The id
                    // field is the only one passed with true as the third argument, while every
                    // other field passes false.
                    if (obj.IsFieldUsed ("id"))
                        sqlBuilder.AddValueField ("id", obj.Id, true);

                    if (obj.IsFieldUsed ("devicename"))
                        sqlBuilder.AddValueField ("devicename", obj.Devicename, false);

                    if (obj.IsFieldUsed ("regionname"))
                        sqlBuilder.AddValueField ("regionname", obj.Regionname, false);

                    if (obj.IsFieldUsed ("datumaddress"))
                        sqlBuilder.AddValueField ("datumaddress", obj.Datumaddress, false);

                    if (obj.IsFieldUsed ("scheduleid"))
                        sqlBuilder.AddValueField ("scheduleid", obj.Scheduleid, false);

                    if (obj.IsFieldUsed ("status"))
                        sqlBuilder.AddValueField ("status", obj.Status, false);

                    if (obj.IsFieldUsed ("disable"))
                        sqlBuilder.AddValueField ("disable", obj.Disable, false);

                    if (obj.IsFieldUsed ("timestamp"))
                        sqlBuilder.AddValueField ("timestamp", obj.Timestamp, false);

                    if (obj.IsFieldUsed ("forcepoll"))
                        sqlBuilder.AddValueField ("forcepoll", obj.Forcepoll, false);

                    if (obj.IsFieldUsed ("forcewrite"))
                        sqlBuilder.AddValueField ("forcewrite", obj.Forcewrite, false);

                    if (obj.IsFieldUsed ("value"))
                        sqlBuilder.AddValueField ("value", obj.Value, false);

                    if (obj.IsFieldUsed ("value_width"))
                        sqlBuilder.AddValueField ("value_width", obj.Value_width, false);

                    sql = sqlBuilder.ToString ();
                    trace.Debug (new Func < object, object > [] {
                            msg => string.Format (logInfoSql, sql)
                        });

                    // result becomes true only after this call returns without an exception.
                    connection.ExecuteNonQuery (sqlBuilder);

                    result = true;
                }
                catch (Exception ex)
                {
                    result = false;
                    string error = string.Format (errCommonError2, ex.Message, sql);
                    trace.Error (new Func < object, object > [] {
                            msgRetrieveError => error
                        });
                    log.LogEvent (LoggingSeverity.Error, error);
                    throw new DaoGcCommonException (error, ex);
                }
                trace.Debug (msg => logInfoEnd2);

                return result;
            }
        }
        #endregion

        #region Insert Methods

        /// <summary>
        /// Builds the insert from the fields marked as used only. Example: an object with just
        /// Devicename and Value used yields an insert naming those two columns. Like update, it
        /// returns true or throws.
        /// </summary>
        public Boolean InsertObject (DaoGcDviChar obj)
        {
            {
                CS3Trace trace = this.CS3Trace ();
                trace.Debug (msg => logInfoBeg2);
                trace.Debug (input => obj.ToString ());

                Boolean result = false;
                string sql = string.Empty;
                try
                {
                    SqlInsertBuilder sqlBuilder = new SqlInsertBuilder (dbTable);
                    if (obj.IsFieldUsed ("id"))
                        sqlBuilder.AddValueField ("id", obj.Id);

                    if (obj.IsFieldUsed ("devicename"))
                        sqlBuilder.AddValueField ("devicename", obj.Devicename);

                    if (obj.IsFieldUsed ("regionname"))
                        sqlBuilder.AddValueField ("regionname", obj.Regionname);

                    if (obj.IsFieldUsed ("datumaddress"))
                        sqlBuilder.AddValueField ("datumaddress", obj.Datumaddress);

                    if (obj.IsFieldUsed ("scheduleid"))
                        sqlBuilder.AddValueField ("scheduleid", obj.Scheduleid);

                    if (obj.IsFieldUsed ("status"))
                        sqlBuilder.AddValueField ("status", obj.Status);

                    if (obj.IsFieldUsed ("disable"))
                        sqlBuilder.AddValueField ("disable", obj.Disable);

                    if (obj.IsFieldUsed ("timestamp"))
                        sqlBuilder.AddValueField ("timestamp", obj.Timestamp);

                    if (obj.IsFieldUsed ("forcepoll"))
                        sqlBuilder.AddValueField ("forcepoll", obj.Forcepoll);

                    if (obj.IsFieldUsed ("forcewrite"))
                        sqlBuilder.AddValueField ("forcewrite", obj.Forcewrite);

                    if (obj.IsFieldUsed ("value"))
                        sqlBuilder.AddValueField ("value", obj.Value);

                    if (obj.IsFieldUsed ("value_width"))
                        sqlBuilder.AddValueField ("value_width", obj.Value_width);

                    // The SQL string is captured before execution so a failure message can quote
                    // it.
                    sql = sqlBuilder.ToString ();
                    trace.Debug (new Func < object, object > [] {
                            msg => string.Format (logInfoSql, sql)
                        });

                    connection.ExecuteNonQuery (sqlBuilder);

                    result = true;
                }
                catch (Exception ex)
                {
                    result = false;
                    string error = string.Format (errCommonError2, ex.Message, sql);
                    trace.Error (new Func < object, object > [] {
                            msgRetrieveError => error
                        });
                    log.LogEvent (LoggingSeverity.Error, error);
                    throw new DaoGcCommonException (error, ex);
                }
                trace.Debug (msg => logInfoEnd2);

                return result;
            }
        }
        #endregion

        #region Delete Methods
        /// <summary>
        /// Deletion is keyed solely on obj.Id. Other field values of obj play no part in the
        /// statement.
        /// </summary>
        public Boolean DeleteObject (DaoGcDviChar obj)
        {
            {
                CS3Trace trace = this.CS3Trace ();
                trace.Debug (msg => logInfoBeg2);
                trace.Debug (input => obj.ToString ());

                Boolean result = false;
                string sql = "";
                try
                {
                    SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder (dbTable);
                    sqlBuilder.AddValueArgument ("id", obj.Id);

                    sql = sqlBuilder.ToString ();
                    trace.Debug (new Func < object, object > [] {
                            msg => string.Format (logInfoSql, sql)
                        });

                    connection.ExecuteNonQuery (sqlBuilder);

                    result = true;
                }
                catch (Exception ex)
                {
                    result = false;
                    string error = string.Format (errCommonError2, ex.Message, sql);
                    trace.Error (new Func < object, object > [] {
                            msgRetrieveError => error
                        });
                    log.LogEvent (LoggingSeverity.Error, error);
                    throw new DaoGcCommonException (error, ex);
                }
                trace.Debug (msg => logInfoEnd2);

                return result;
            }
        }
        #endregion

        #region Change Methods
        /// <summary>
        /// This method returns a new domain object model
        /// </summary>
        public DaoGcDviChar CreateObject ()
        {
            // Returns a fresh object without touching the database.
            return new DaoGcDviChar ();
        }

        /// <summary>
        /// Turns on event mode and then performs a normal ReadObject, so the loaded table is active
        /// and its row events feed DaoUpdateEvent.
        /// </summary>
        public DaoGcDviChar ReadActiveObject (DaoGcDviCharPrimaryKey identifier, IList < string >excludedFieldnames)
        {
            // Only one table can be kept in _table and later detached, so a second active call on
            // the same accessor is rejected.
            if (_registerEvents)
                throw new Exception ("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            // Stored before the read so later change notifications convert rows with the same
            // exclusions.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject (identifier, excludedFieldnames);
        }

        /// <summary>
        /// Same single-use guard and flag setup as ReadActiveObject, delegating to QueryList
        /// instead.
        /// </summary>
        public IList < DaoGcDviChar >QueryActiveList (DaoGcDviCharPrimaryKey identifier, IList < string >excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception ("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList (identifier, excludedFieldnames);
        }

        /// <summary>
        /// Only rows in the Modified or Added state produce a notification, as Update or Insert
        /// respectively. Rows in any other state are ignored. Each notification carries a freshly
        /// converted object.
        /// </summary>
        private void table_RowChanged (object sender, DataRowChangeEventArgs e)
        {
            System.Data.DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcDviChar dao = ConvertRecordToObject (row, _excludedFieldnames);
                // Without subscribers the event is null and the converted object is simply
                // discarded.
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent (this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs < DaoGcDviChar >(dao, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Update));
            } else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcDviChar dao = ConvertRecordToObject (row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent (this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs < DaoGcDviChar >(dao, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Raises a Delete notification for rows that have reached the Deleted state.
        /// </summary>
        private void table_RowDeleted (object sender, DataRowChangeEventArgs e)
        {
            System.Data.DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // In ADO.NET the current values of a deleted row can no longer be read. So the
                // notification object is built from the original id value only.
                DaoGcDviChar dao = mapOriginalPrimaryKeyToDao (row);

                if (DaoUpdateEvent != null)
                    DaoUpdateEvent (this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs < DaoGcDviChar >(dao, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// The returned object carries only Id. Its other fields keep their new-object defaults.
        /// </summary>
        private static DaoGcDviChar mapOriginalPrimaryKeyToDao (DataRow row)
        {
            DaoGcDviChar result = new DaoGcDviChar ();
            result.Id = DataConversionHelper.GetInt32FromOriginalDbField ("id", row);
            return result;
        }
        #endregion

        /// <summary>
        /// Raised by the row handlers with Update, Insert or Delete as the notification type. It
        /// only ever fires for an accessor that ran an active query.
        /// </summary>
        public event EventHandler < Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs < DaoGcDviChar >> DaoUpdateEvent;

        #region public multiple overloads (default parameters)
        /// <summary>
        /// Convenience overloads that pass emptyList, meaning no columns are excluded.
        /// </summary>
        public IList < DaoGcDviChar >QueryActiveList (DaoGcDviCharPrimaryKey identifier)
        {
            return QueryActiveList (identifier, emptyList);
        }

        public DaoGcDviChar ReadActiveObject (DaoGcDviCharPrimaryKey identifier)
        {
            return ReadActiveObject (identifier, emptyList);
        }

        public IList < DaoGcDviChar >QueryList (DaoGcDviCharPrimaryKey identifier)
        {
            return QueryList (identifier, emptyList);
        }

        public DaoGcDviChar ReadObject (DaoGcDviCharPrimaryKey identifier)
        {
            return ReadObject (identifier, emptyList);
        }
        #endregion
        /// <summary>
        /// Does something only when an active query stored a table. Handlers are removed before the
        /// table is disposed, and clearing _table makes a second Dispose call a no-op.
        /// </summary>
        public override void Dispose ()
        {
            if (_table != null)
            {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;

                _table.Dispose ();
                _table = null;
            }
        }
        #endregion
    }
}
