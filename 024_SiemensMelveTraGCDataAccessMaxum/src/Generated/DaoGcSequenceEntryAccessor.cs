/*
 * Reads and writes rows of the "sequence_entry" table, turning each row into a DaoGcSequenceEntry
 * and back through SQL builders run on the inherited connection. Reads build a select from a
 * primary-key object, optionally narrowed by excluded column names, and pass each row through
 * ConvertRecordToObject; writes include only the fields the object reports as used. The active
 * read variants set a flag first, which makes the read fetch an active table, subscribe to its row
 * events and keep it, so later row changes become DaoUpdateEvent notifications until Dispose
 * detaches them. Failures are logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Holds at most one active DataTable at a time. The flag and exclusion list set by the active
	/// read methods stay in effect for every later QueryList or ReadObject call on the same
	/// instance, so those calls also fetch active tables and replace _table.
	/// </summary>
	internal class DaoGcSequenceEntryAccessor : DBAccessBase, ITableAccessorEx<DaoGcSequenceEntry, DaoGcSequenceEntryPrimaryKey>
	{
		/// <summary>
		/// Event log used next to the per-call trace, so every error path here writes to both.
		/// </summary>
		private Logging log = Logging.GetInstance();
		/// <summary>
		/// Table name passed to every SQL builder in this class.
		/// </summary>
		private const String dbTable = "sequence_entry";

		/// <summary>
		/// Static and shared by all instances as the "nothing excluded" list, so nothing may add to
		/// it.
		/// </summary>
		private static List<String> emptyList = new List<String>();
		/// <summary>
		/// Active table whose row events are subscribed; stays null until an active read succeeds,
		/// and Dispose needs it to detach the handlers.
		/// </summary>
		private DataTable _table = null;
		/// <summary>
		/// Exclusions remembered from the active read, so the row event handlers convert rows with
		/// the same column set as the first read.
		/// </summary>
		private IList<String> _excludedFieldnames = emptyList;
		/// <summary>
		/// Set only by the active read methods and not cleared by anything shown here.
		/// </summary>
		private Boolean _registerEvents = false;

		#region ITableAccessor members
		/// <summary>
		/// Returns one element per fetched row, in table order; a row that fails conversion still
		/// yields an element, flagged invalid, instead of aborting the whole query.
		/// </summary>
		public IList<DaoGcSequenceEntry> QueryList(DaoGcSequenceEntryPrimaryKey identifier, IList<String> excludedFieldnames)
		{
			CS3Trace traceLog = OBJECT.CS3Trace(this);
			traceLog.Debug(msg => logInfoBeg2);

			IList<DaoGcSequenceEntry> recordsList = new List<DaoGcSequenceEntry>();
			// Declared outside the try so the outer catch can report the index of the row being
			// processed; it is still 0 if the failure happens before the loop starts.
			int i = 0;
			string sql = String.Empty;

            try
            {
                SqlSelectBuilder sqlStatement = new SqlSelectBuilder(dbTable);
                sqlStatement.AddKeyBase(identifier);

                // With a null or empty exclusion list no select field is added and the column
                // choice is left to the builder; otherwise every column not excluded is named.
                // Example: excluding only "screenstatus" names the other fifteen columns.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id")) sqlStatement.AddSelectField("application_id");
                    if (!excludedFieldnames.Contains("id")) sqlStatement.AddSelectField("id");
                    if (!excludedFieldnames.Contains("sqid")) sqlStatement.AddSelectField("sqid");
                    if (!excludedFieldnames.Contains("enable")) sqlStatement.AddSelectField("enable");
                    if (!excludedFieldnames.Contains("method_id")) sqlStatement.AddSelectField("method_id");
                    if (!excludedFieldnames.Contains("interrupt")) sqlStatement.AddSelectField("interrupt");
                    if (!excludedFieldnames.Contains("state")) sqlStatement.AddSelectField("state");
                    if (!excludedFieldnames.Contains("stream_state")) sqlStatement.AddSelectField("stream_state");
                    if (!excludedFieldnames.Contains("screenstatus")) sqlStatement.AddSelectField("screenstatus");
                    if (!excludedFieldnames.Contains("curr_cal")) sqlStatement.AddSelectField("curr_cal");
                    if (!excludedFieldnames.Contains("run_type")) sqlStatement.AddSelectField("run_type");
                    if (!excludedFieldnames.Contains("stream_app")) sqlStatement.AddSelectField("stream_app");
                    if (!excludedFieldnames.Contains("stream_id")) sqlStatement.AddSelectField("stream_id");
                    if (!excludedFieldnames.Contains("smapp")) sqlStatement.AddSelectField("smapp");
                    if (!excludedFieldnames.Contains("smstream")) sqlStatement.AddSelectField("smstream");
                    if (!excludedFieldnames.Contains("smmethod")) sqlStatement.AddSelectField("smmethod");
                }

                sql = sqlStatement.ToString();

                traceLog.Debug(msg => string.Format(logInfoSql, sql));

				DataTable table = null;
				// An active table is only requested once an active read method has set the flag;
				// plain reads get a static table.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(sqlStatement);
				}
				else
				{
					table = this.connection.CreateActiveTable(sqlStatement);
                }

                traceLog.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

				// Counts rows whose conversion threw, despite the name; any count above zero is
				// reported once after the loop.
				int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    Func<object, object> parametersLog = null;
                    DataRow currentRow = table.Rows[i];
                    // Created before the try because ConvertRecordToObject may throw before
                    // assigning, and the catch still needs an object to mark invalid. Example: 5
                    // rows with one bad row give 5 elements, one with RecordIsValid false.
                    var element = new DaoGcSequenceEntry();
                    try
                    {
                        element = this.ConvertRecordToObject(currentRow, excludedFieldnames);
                        recordsList.Add(element);
                    }
                    catch (Exception err2)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, err2.Message, i.ToString(), sql);
                        recordsList.Add(element);
                        recordIsValidCounter++;

                        // The delegate is built on first use and closes over element, so the
                        // warning shows that row's invalid-record text.
                        traceLog.Warn(parametersLog ?? (parametersLog = like => element.RecordIsInvalidInfo));
                    }
                }//for i
                if (recordIsValidCounter > 0)
                {
                    traceLog.Error(msg => string.Format(errCommonError2, " '" + recordIsValidCounter.ToString() + "' records found invalid", sql));
                }
                // Handlers are attached only after every row is converted, and the table is kept
                // so Dispose can detach them later.
                if (this._registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    this._table = table;
                }
            }
            catch (System.Exception err)
            {
                string error = string.Format(errCommonErrorLoop2, err.Message, i.ToString(), sql);
                traceLog.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, err);
            }
            traceLog.Debug((object msg) => logInfoEnd2);
            return recordsList;
        }

        /// <summary>
        /// Expects the key to match exactly one row and returns it converted; any other row count
        /// ends in an exception rather than null.
        /// </summary>
        public DaoGcSequenceEntry ReadObject(DaoGcSequenceEntryPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace traceLog = OBJECT.CS3Trace(this);
                traceLog.Debug((object msg) => logInfoBeg2);

            String sql = String.Empty;
            DaoGcSequenceEntry retValue = null;
            try
            {
                SqlSelectBuilder sqlStatement = new SqlSelectBuilder(dbTable);
                sqlStatement.AddKeyBase(identifier);

                // Same column selection as QueryList: an empty or null list names no fields,
                // otherwise every non-excluded column is named.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id")) sqlStatement.AddSelectField("application_id");
                    if (!excludedFieldnames.Contains("id")) sqlStatement.AddSelectField("id");
                    if (!excludedFieldnames.Contains("sqid")) sqlStatement.AddSelectField("sqid");
                    if (!excludedFieldnames.Contains("enable")) sqlStatement.AddSelectField("enable");
                    if (!excludedFieldnames.Contains("method_id")) sqlStatement.AddSelectField("method_id");
                    if (!excludedFieldnames.Contains("interrupt")) sqlStatement.AddSelectField("interrupt");
                    if (!excludedFieldnames.Contains("state")) sqlStatement.AddSelectField("state");
                    if (!excludedFieldnames.Contains("stream_state")) sqlStatement.AddSelectField("stream_state");
                    if (!excludedFieldnames.Contains("screenstatus")) sqlStatement.AddSelectField("screenstatus");
                    if (!excludedFieldnames.Contains("curr_cal")) sqlStatement.AddSelectField("curr_cal");
                    if (!excludedFieldnames.Contains("run_type")) sqlStatement.AddSelectField("run_type");
                    if (!excludedFieldnames.Contains("stream_app")) sqlStatement.AddSelectField("stream_app");
                    if (!excludedFieldnames.Contains("stream_id")) sqlStatement.AddSelectField("stream_id");
                    if (!excludedFieldnames.Contains("smapp")) sqlStatement.AddSelectField("smapp");
                    if (!excludedFieldnames.Contains("smstream")) sqlStatement.AddSelectField("smstream");
                    if (!excludedFieldnames.Contains("smmethod")) sqlStatement.AddSelectField("smmethod");
                }

                sql = sqlStatement.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlStatement);
                }
                else
                {
                    table = this.connection.CreateActiveTable(sqlStatement);
                }
                traceLog.Info((object msg) => string.Format(logInfoCnt, table.Rows.Count));

                // Event handlers are attached only when a single row was found, so a failed active
                // read leaves _table unchanged.
                if (table.Rows.Count == 1)
                {
                    DataRow currentRow = table.Rows[0];
                    DaoGcSequenceEntry element = ConvertRecordToObject(currentRow, excludedFieldnames);

                    retValue = element;
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        this._table = table;
                    }
                }
                else
                {
                    // Covers both no match and several matches, e.g. 0 or 2 rows. It is thrown
                    // inside the try, so the catch below wraps it a second time with the generic
                    // error text.
                    String error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                        traceLog.Error((object msgRetrieveError) => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception err)
            {
                String error = string.Format(errCommonError2, err.Message, sql);
                    traceLog.Error((object msgRetrieveError) => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, err);
            }
            traceLog.Debug((object msg) => logInfoEnd2);
            return retValue;
        }

        /// <summary>
        /// Fills only the non-excluded properties of a new entry from the row; excluded ones keep
        /// their constructor values. Any failed field read aborts the whole row and is rethrown,
        /// which QueryList catches per row.
        /// </summary>
        private DaoGcSequenceEntry ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            CS3Trace traceLog = OBJECT.CS3Trace(this);
                traceLog.Debug((object msg) => logInfoBeg2);

            // A null list becomes the shared empty list, so every column is read.
            if (excludedFieldnames == null) excludedFieldnames = emptyList;

            DaoGcSequenceEntry retValue = null;
            try
            {
                retValue = new DaoGcSequenceEntry();

                    // The three key columns pass an explicit 0 as the third argument, screenstatus
                    // passes null, and the remaining columns use the two-argument overload.
                    if (!excludedFieldnames.Contains("application_id")) retValue.Application_id = this.GetInt32FromDbField("application_id", row, 0);
                    if (!excludedFieldnames.Contains("id")) retValue.Id = this.GetInt32FromDbField("id", row, 0);
                    if (!excludedFieldnames.Contains("sqid")) retValue.Sqid = this.GetInt32FromDbField("sqid", row, 0);
                    if (!excludedFieldnames.Contains("enable")) retValue.Enable = this.GetBooleanFromDbField("enable", row);
                    if (!excludedFieldnames.Contains("method_id")) retValue.Method_id = this.GetInt32FromDbField("method_id", row);
                    if (!excludedFieldnames.Contains("interrupt")) retValue.Interrupt = this.GetInt32FromDbField("interrupt", row);
                    if (!excludedFieldnames.Contains("state")) retValue.State = this.GetInt32FromDbField("state", row);
                    if (!excludedFieldnames.Contains("stream_state")) retValue.Stream_state = this.GetInt32FromDbField("stream_state", row);
                    if (!excludedFieldnames.Contains("screenstatus")) retValue.Screenstatus = this.GetStringFromDbField("screenstatus", row, null);
                    if (!excludedFieldnames.Contains("curr_cal")) retValue.Curr_cal = this.GetInt32FromDbField("curr_cal", row);
                    if (!excludedFieldnames.Contains("run_type")) retValue.Run_type = this.GetInt32FromDbField("run_type", row);
                    if (!excludedFieldnames.Contains("stream_app")) retValue.Stream_app = this.GetInt32FromDbField("stream_app", row);
                    if (!excludedFieldnames.Contains("stream_id")) retValue.Stream_id = this.GetInt32FromDbField("stream_id", row);
                    if (!excludedFieldnames.Contains("smapp")) retValue.Smapp = this.GetInt32FromDbField("smapp", row);
                    if (!excludedFieldnames.Contains("smstream")) retValue.Smstream = this.GetInt32FromDbField("smstream", row);
                    if (!excludedFieldnames.Contains("smmethod")) retValue.Smmethod = this.GetInt32FromDbField("smmethod", row);
            }
                catch (Exception err)
                {
                    // No SQL exists at this level, so "n.a." fills the SQL slot of the message.
                    String error = string.Format(errCommonError2, err.Message, "n.a.");
                    traceLog.Error((object msg) => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, err);
                }
                traceLog.Debug((object msg) => logInfoEnd2);
                return retValue;
            }

        /// <summary>
        /// Writes only the fields the object marks as used.
        /// </summary>
        public Boolean UpdateObject(DaoGcSequenceEntry obj)
        {
            {
                CS3Trace traceLog = OBJECT.CS3Trace(this);
                    traceLog.Debug((object msg) => logInfoBeg2);
                    traceLog.Debug(input => obj.ToString());

                Boolean retValue = false;
                String sql = String.Empty;
              
                try
                {
                    SqlUpdateBuilder sqlStatement = new SqlUpdateBuilder(dbTable);

                    // The third argument is true only for application_id, id and sqid, the three
                    // columns DeleteObject and mapOriginalPrimaryKeyToDao use as the key; every
                    // other column passes false.
                    if (obj.IsFieldUsed("application_id")) sqlStatement.AddValueField("application_id", obj.Application_id, true);
				    if (obj.IsFieldUsed("id")) sqlStatement.AddValueField("id", obj.Id, true);
				    if (obj.IsFieldUsed("sqid")) sqlStatement.AddValueField("sqid", obj.Sqid, true);
				    if (obj.IsFieldUsed("enable")) sqlStatement.AddValueField("enable", obj.Enable, false);
				    if (obj.IsFieldUsed("method_id")) sqlStatement.AddValueField("method_id", obj.Method_id, false);
				    if (obj.IsFieldUsed("interrupt")) sqlStatement.AddValueField("interrupt", obj.Interrupt, false);
				    if (obj.IsFieldUsed("state")) sqlStatement.AddValueField("state", obj.State, false);
				    if (obj.IsFieldUsed("stream_state")) sqlStatement.AddValueField("stream_state", obj.Stream_state, false);
				    if (obj.IsFieldUsed("screenstatus")) sqlStatement.AddValueField("screenstatus", obj.Screenstatus, false);
				    if (obj.IsFieldUsed("curr_cal")) sqlStatement.AddValueField("curr_cal", obj.Curr_cal, false);
				    if (obj.IsFieldUsed("run_type")) sqlStatement.AddValueField("run_type", obj.Run_type, false);
				    if (obj.IsFieldUsed("stream_app")) sqlStatement.AddValueField("stream_app", obj.Stream_app, false);
				    if (obj.IsFieldUsed("stream_id")) sqlStatement.AddValueField("stream_id", obj.Stream_id, false);
				    if (obj.IsFieldUsed("smapp")) sqlStatement.AddValueField("smapp", obj.Smapp, false);
				    if (obj.IsFieldUsed("smstream")) sqlStatement.AddValueField("smstream", obj.Smstream, false);
				    if (obj.IsFieldUsed("smmethod")) sqlStatement.AddValueField("smmethod", obj.Smmethod, false);

                    sql = sqlStatement.ToString();
                        traceLog.Debug((object msg) => String.Format(logInfoSql, sql));

				    // Row counts are not checked, so an update that matches no row still returns
				    // true.
				    this.connection.ExecuteNonQuery(sqlStatement);

				    retValue = true;
			    }
                catch (Exception err)
                {
                    // The catch always rethrows, so callers see either true or a
                    // DaoGcCommonException, never false.
                    retValue = false;

                    String error = String.Format(errCommonError2, err.Message, sql);
                        traceLog.Error((object msgRetrieveError) => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, err);
                }
                    traceLog.Debug((object msg) => logInfoEnd2);
                    return retValue;
            }
        }

        /// <summary>
        /// Inserts a row containing only the fields marked as used; unused fields are left out of
        /// the column list entirely.
        /// </summary>
        public Boolean InsertObject(DaoGcSequenceEntry obj)
        {
            {
                CS3Trace traceLog = OBJECT.CS3Trace(this);
                    traceLog.Debug((object msg) => logInfoBeg2);
                    traceLog.Debug(input => obj.ToString());

                Boolean retValue = false;
                String sql = String.Empty;
                try
                {
                    SqlInsertBuilder sqlStatement = new SqlInsertBuilder(dbTable);
				    if (obj.IsFieldUsed("application_id")) sqlStatement.AddValueField("application_id", obj.Application_id);
				    if (obj.IsFieldUsed("id")) sqlStatement.AddValueField("id", obj.Id);
				    if (obj.IsFieldUsed("sqid")) sqlStatement.AddValueField("sqid", obj.Sqid);
				    if (obj.IsFieldUsed("enable")) sqlStatement.AddValueField("enable", obj.Enable);
				    if (obj.IsFieldUsed("method_id")) sqlStatement.AddValueField("method_id", obj.Method_id);
				    if (obj.IsFieldUsed("interrupt")) sqlStatement.AddValueField("interrupt", obj.Interrupt);
				    if (obj.IsFieldUsed("state")) sqlStatement.AddValueField("state", obj.State);
				    if (obj.IsFieldUsed("stream_state")) sqlStatement.AddValueField("stream_state", obj.Stream_state);
				    if (obj.IsFieldUsed("screenstatus")) sqlStatement.AddValueField("screenstatus", obj.Screenstatus);
				    if (obj.IsFieldUsed("curr_cal")) sqlStatement.AddValueField("curr_cal", obj.Curr_cal);
				    if (obj.IsFieldUsed("run_type")) sqlStatement.AddValueField("run_type", obj.Run_type);
				    if (obj.IsFieldUsed("stream_app")) sqlStatement.AddValueField("stream_app", obj.Stream_app);
				    if (obj.IsFieldUsed("stream_id")) sqlStatement.AddValueField("stream_id", obj.Stream_id);
				    if (obj.IsFieldUsed("smapp")) sqlStatement.AddValueField("smapp", obj.Smapp);
				    if (obj.IsFieldUsed("smstream")) sqlStatement.AddValueField("smstream", obj.Smstream);
				    if (obj.IsFieldUsed("smmethod")) sqlStatement.AddValueField("smmethod", obj.Smmethod);

                    sql = sqlStatement.ToString();
                        traceLog.Debug((object msg) => String.Format(logInfoSql, sql));

				    this.connection.ExecuteNonQuery(sqlStatement);

				    retValue = true;
                }
                catch (Exception err)
                {
                    retValue = false;

                    String error = String.Format(errCommonError2, err.Message, sql);
                        traceLog.Error((object msg) => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, err);
                }
                traceLog.Debug((object msg) => logInfoEnd2);
			    return retValue;
            }
        }

        /// <summary>
        /// Deletes by application_id, id and sqid alone, whatever IsFieldUsed says; all other
        /// fields of obj are ignored.
        /// </summary>
        public Boolean DeleteObject(DaoGcSequenceEntry obj)
        {            
            {
                CS3Trace traceLog = OBJECT.CS3Trace(this);
                    traceLog.Debug((object msg) => logInfoBeg2);
                    traceLog.Debug(input => obj.ToString());

                Boolean retValue = false;
                String sql = "";
                try
                {
                    SqlDeleteBuilder sqlStatement = new SqlDeleteBuilder(dbTable);
                    sqlStatement.AddValueArgument("application_id", obj.Application_id);
				    sqlStatement.AddValueArgument("id", obj.Id);
				    sqlStatement.AddValueArgument("sqid", obj.Sqid);

                    sql = sqlStatement.ToString();
                        traceLog.Debug((object msg) => String.Format(logInfoSql, sql));

				    this.connection.ExecuteNonQuery(sqlStatement);

				    retValue = true;
                }
                catch (Exception err)
                {
                    retValue = false;

                    String error = String.Format(errCommonError2, err.Message, sql);
                        traceLog.Error((object msg) => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, err);
                }
                traceLog.Debug((object msg) => logInfoEnd2);
			    return retValue;
            }
        }

        /// <summary>
        /// Returns a fresh entry without touching the database; nothing is read or inserted.
        /// </summary>
        public DaoGcSequenceEntry CreateObject()
        {
            DaoGcSequenceEntry retValue = new DaoGcSequenceEntry();
            return retValue;
        }

        /// <summary>
        /// The flag is set before the read, so if ReadObject throws it stays set and every further
        /// active call on this accessor throws too.
        /// </summary>
        public DaoGcSequenceEntry ReadActiveObject(DaoGcSequenceEntryPrimaryKey identifier, IList<String> excludedFieldnames)
        {
                    if (this._registerEvents)
                    {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
                    }
                    this._registerEvents = true;
                    // Stored before the read so the row event handlers later convert with the same
                    // exclusions.
                    this._excludedFieldnames = excludedFieldnames;

                    return this.ReadObject(identifier, excludedFieldnames);
            }

        /// <summary>
        /// Same one-active-query rule and flag handling as ReadActiveObject, but fetches the whole
        /// matching list through QueryList.
        /// </summary>
        public IList<DaoGcSequenceEntry> QueryActiveList(DaoGcSequenceEntryPrimaryKey identifier, IList<String> excludedFieldnames)
        {
                if (this._registerEvents)
                    {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
                    }
                    this._registerEvents = true;
                    this._excludedFieldnames = excludedFieldnames;

                    return this.QueryList(identifier, excludedFieldnames);
        }

        // use the row changed event to fire acitive dao events
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Runs only for tables subscribed by an active read; each changed row is converted
            // again with the stored exclusions before it is reported.
            DataRow row = e.Row;
            // Modified rows are reported as Update and Added rows as Insert; rows in any other
            // state raise nothing.
            if (row != null && row.RowState == System.Data.DataRowState.Modified)
            {
                DaoGcSequenceEntry element = this.ConvertRecordToObject(row, _excludedFieldnames);
                // Checked because the event has no handler until a caller subscribes.
                if (this.DaoUpdateEvent != null)
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequenceEntry>(element, ActiveDataNotificationType.Update));
            }
            else if (row != null && row.RowState == System.Data.DataRowState.Added)
            {
                DaoGcSequenceEntry element = this.ConvertRecordToObject(row, _excludedFieldnames);
                if (this.DaoUpdateEvent != null)
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequenceEntry>(element, ActiveDataNotificationType.Insert));
            }
        }

        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // Only rows already in the Deleted state are reported, always as Delete.
            DataRow row = e.Row;
            if (row != null && row.RowState == System.Data.DataRowState.Deleted)
            {
                // A deleted DataRow's current values can no longer be read in ADO.NET, so the
                // entry is rebuilt from the original version and carries only the three key
                // columns.
                DaoGcSequenceEntry element = mapOriginalPrimaryKeyToDao(row);

                if (this.DaoUpdateEvent != null)
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSequenceEntry>(element, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Builds a key-only entry from the row's original values; the other properties keep their
        /// constructor values.
        /// </summary>
        private static DaoGcSequenceEntry mapOriginalPrimaryKeyToDao(DataRow row)
        {
            var retVal = new DaoGcSequenceEntry();

                    retVal.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
                    retVal.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);
                    retVal.Sqid = DataConversionHelper.GetInt32FromOriginalDbField("sqid", row);

            return retVal;
        }

        /// <summary>
        /// Raised from both row handlers with the converted entry and whether it was an update,
        /// insert or delete.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSequenceEntry>> DaoUpdateEvent;

        #region Legacy interface to ITableAccessor
        /// <summary>
        /// Each legacy overload passes the shared empty list, meaning no exclusions: no select
        /// fields are named and every column is converted.
        /// </summary>
        public IList<DaoGcSequenceEntry> QueryActiveList(DaoGcSequenceEntryPrimaryKey identifier)
        {
            return this.QueryActiveList(identifier, emptyList);
        }

        public DaoGcSequenceEntry ReadActiveObject(DaoGcSequenceEntryPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcSequenceEntry> QueryList(DaoGcSequenceEntryPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }

        public DaoGcSequenceEntry ReadObject(DaoGcSequenceEntryPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }
        #endregion

        /// <summary>
        /// Detaching with new delegates works because delegates to the same method and target
        /// compare equal. Nulling _table makes a second call do nothing, while _registerEvents is
        /// left as it is.
        /// </summary>
        public override void Dispose()
        {
            if (this._table != null)
            {
                this._table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                this._table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                this._table.Dispose();
                this._table = null;
            }
        }

        #endregion
    }
}
