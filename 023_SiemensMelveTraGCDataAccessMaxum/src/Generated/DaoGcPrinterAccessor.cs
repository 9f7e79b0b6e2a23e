/*
 * Maps rows of the printer table to DaoGcPrinter objects and back: reads build a select from a key
 * and optional excluded column names, then turn each returned DataRow into an object through
 * ConvertRecordToObject. Update and insert write only the fields the object reports as used, while
 * delete needs only printer_id. An active query (ReadActiveObject or QueryActiveList) sets the
 * shared _registerEvents flag and excluded names before delegating to the plain read. That read
 * then hooks row events on the table and keeps the table and connection, so later row changes
 * surface as DaoUpdateEvent notifications until Dispose unhooks them. Failures inside the read,
 * write and conversion methods are traced, written to the event log and rethrown as
 * DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcPrinterAccessor : DBAccessBase, ITableAccessorEx<DaoGcPrinter, DaoGcPrinterPrimaryKey>
    {
        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "printer";

        /// <summary>
        /// Table of the single active query, kept so Dispose can unhook its events and hand it back
        /// to the connection; null while no active read has hooked events.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Connection that produced _table, kept alongside it because Dispose must call
        /// RemoveActiveTable on that connection.
        /// </summary>
        private RtrdbConnection _con;

        /// <summary>
        /// Set by ReadActiveObject and QueryActiveList and read by ReadObject and QueryList to
        /// choose an active table and hook row events instead of a static table; no member here
        /// clears it, so each instance serves at most one active query.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Exclusions remembered from the active query so the row event handlers convert changed
        /// rows with the same columns the original read returned.
        /// </summary>
        private IList<String> _excludedFieldnames = emptyList;

        /// <summary>
        /// One list shared by every instance as the "exclude nothing"; nothing here adds to it, and
        /// anything that did would change the columns for all accessors.
        /// </summary>
        private static List<String> emptyList = new List<String>();

        /// <summary>
        /// Event log used, in addition to the per-call trace, for every error reported before an
        /// exception is rethrown.
        /// </summary>
        private readonly Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();

        /**
         * query a list of dao objects
         */
        public IList<DaoGcPrinter> QueryList(DaoGcPrinterPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);

            trace.Debug(msg => logInfoBeg2);

            IList<DaoGcPrinter> list = new List<DaoGcPrinter>();
            // Declared outside the try so the outer catch can report which row the loop had
            // reached; it stays 0 when the failure happens before the loop.
            int lc = 0;
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                sb.AddKeyBase(identifier);
                // With a null or empty list no select field is added, leaving the column list to
                // the builder's default; with a list, each of the eleven known columns not named
                // in it is added, e.g. excluding "address" and "status" selects the other nine.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (! excludedFieldnames.Contains("printer_id")) { sb.AddSelectField("printer_id"); }
                    if (! excludedFieldnames.Contains("printer_name")) { sb.AddSelectField("printer_name"); }
                    if (! excludedFieldnames.Contains("loop")) { sb.AddSelectField("loop"); }
                    if (! excludedFieldnames.Contains("unit")) { sb.AddSelectField("unit"); }
                    if (! excludedFieldnames.Contains("address")) { sb.AddSelectField("address"); }
                    if (! excludedFieldnames.Contains("status")) { sb.AddSelectField("status"); }
                    if (! excludedFieldnames.Contains("adhref")) { sb.AddSelectField("adhref"); }
                    if (! excludedFieldnames.Contains("type")) { sb.AddSelectField("type"); }
                    if (! excludedFieldnames.Contains("alarms_def")) { sb.AddSelectField("alarms_def"); }
                    if (! excludedFieldnames.Contains("results_def")) { sb.AddSelectField("results_def"); }
                    if (! excludedFieldnames.Contains("calibration_def")) { sb.AddSelectField("calibration_def"); }
                }
                sql = sb.ToString();

                trace.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // The flag is true only when QueryActiveList has been called, which makes this
                // read a live one.
                if (!_registerEvents)
                {
                    table = base.connection.CreateStaticTable(sb);
                }
                else
                {
                    table = base.connection.CreateActiveTable(sb);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Despite its name this counts rows that failed to convert.
                int recordIsValidCounter = 0;

                for (lc = 0; lc < table.Rows.Count; lc++)
                {
                    DataRow row = table.Rows[lc];
                    // Created before the try so that, if conversion throws, this empty object can
                    // still be added to the result as the invalid entry.
                    DaoGcPrinter element = new DaoGcPrinter();
                    try
                    {
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (Exception e1)
                    {
                        // A row that fails is kept rather than skipped, so the result always has
                        // one entry per table row; e.g. 5 rows with row 3 failing give 5 entries,
                        // the fourth marked invalid with lc 3 in its message, and one summary
                        // error below.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e1.Message, lc.ToString(), sql);
                        list.Add(element);

                        recordIsValidCounter++;

                        trace.Warn(msg => element.RecordIsInvalidInfo);

                    }
                }

                if (recordIsValidCounter > 0)
                {
                    trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row has been converted, so the initial
                // load itself raises no DaoUpdateEvent.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = base.connection;
                }
            }
            catch (Exception e)
            {
                // Any failure outside the per-row conversion, such as building the SQL or creating
                // the table, ends the whole query; no partial list is returned.
                var error = string.Format(errCommonErrorLoop2, e.Message, lc.ToString(), sql);
                trace.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

            return list;
        }

        /**
         * read a single dao object
         */
        public DaoGcPrinter ReadObject(DaoGcPrinterPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);

            trace.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcPrinter element = null;
            try
            {
                SqlSelectBuilder sb = new SqlSelectBuilder(dbTable);
                sb.AddKeyBase(identifier);
                // Same column selection rule as in QueryList: nothing added when the list is null
                // or empty, otherwise every known column not excluded.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (! excludedFieldnames.Contains("printer_id")) { sb.AddSelectField("printer_id"); }
                    if (! excludedFieldnames.Contains("printer_name")) { sb.AddSelectField("printer_name"); }
                    if (! excludedFieldnames.Contains("loop")) { sb.AddSelectField("loop"); }
                    if (! excludedFieldnames.Contains("unit")) { sb.AddSelectField("unit"); }
                    if (! excludedFieldnames.Contains("address")) { sb.AddSelectField("address"); }
                    if (! excludedFieldnames.Contains("status")) { sb.AddSelectField("status"); }
                    if (! excludedFieldnames.Contains("adhref")) { sb.AddSelectField("adhref"); }
                    if (! excludedFieldnames.Contains("type")) { sb.AddSelectField("type"); }
                    if (! excludedFieldnames.Contains("alarms_def")) { sb.AddSelectField("alarms_def"); }
                    if (! excludedFieldnames.Contains("results_def")) { sb.AddSelectField("results_def"); }
                    if (! excludedFieldnames.Contains("calibration_def")) { sb.AddSelectField("calibration_def"); }
                }
                sql = sb.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    table = base.connection.CreateStaticTable(sb);
                }
                else
                {
                    table = base.connection.CreateActiveTable(sb);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one row is required; 0 rows or 2 or more rows both fail, with the row
                // count in the message.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    element = ConvertRecordToObject(row, excludedFieldnames);

                    // Events are hooked only on the single-row path, so a failed active read
                    // stores no table for Dispose to release.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = base.connection;
                    }
                }
                else
                {
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    this.log.LogEvent(LoggingSeverity.Error, error);
                    // This exception is caught by the catch below and wrapped once more, so
                    // callers receive a DaoGcCommonException whose inner exception is this one.
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception e)
            {
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

            return element;
        }

        /**
         * Convert a database record to a dao object
         */
        private DaoGcPrinter ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);

            trace.Debug(msg => logInfoBeg2);

	        // A null list is treated as excluding nothing, so all eleven fields are read; this
	        // also covers event handlers when an active query was started with null.
	        if (excludedFieldnames == null) 
            {
		        excludedFieldnames = emptyList;
	        }
            DaoGcPrinter element = null;
            try
            {
		        // Excluded fields are not read at all and keep whatever value a fresh DaoGcPrinter
		        // gives them.
		        element = new DaoGcPrinter();
		        if (! excludedFieldnames.Contains("printer_id")) {
			        // printer_id and printer_name pass an explicit fallback (0 and null); the
			        // other integer and Boolean fields use the overloads without one.
			        element.Printer_id = GetInt32FromDbField("printer_id", row, 0);
		        }
		        if (! excludedFieldnames.Contains("printer_name")) {
			        element.Printer_name = GetStringFromDbField("printer_name", row, null);
		        }
		        if (! excludedFieldnames.Contains("loop")) {
			        element.Loop = GetInt32FromDbField("loop", row);
		        }
		        if (! excludedFieldnames.Contains("unit")) {
			        element.Unit = GetInt32FromDbField("unit", row);
		        }
		        if (! excludedFieldnames.Contains("address")) {
			        element.Address = GetStringFromDbField("address", row, null);
		        }
		        if (! excludedFieldnames.Contains("status")) {
			        element.Status = GetInt32FromDbField("status", row);
		        }
		        if (! excludedFieldnames.Contains("adhref")) {
			        element.Adhref = GetInt32FromDbField("adhref", row);
		        }
		        if (! excludedFieldnames.Contains("type")) {
			        element.Type = GetInt32FromDbField("type", row);
		        }
		        if (! excludedFieldnames.Contains("alarms_def")) {
			        element.Alarms_def = GetBooleanFromDbField("alarms_def", row);
		        }
		        if (! excludedFieldnames.Contains("results_def")) {
			        element.Results_def = GetBooleanFromDbField("results_def", row);
		        }
		        if (! excludedFieldnames.Contains("calibration_def")) {
			        element.Calibration_def = GetBooleanFromDbField("calibration_def", row);
		        }
            }
            catch (Exception e)
            {
                // No SQL text exists at this point, so "n.a." fills the SQL slot of the message.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                trace.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

	        return element;
        }

	/**
	 * update a dao object
	 */
	public bool UpdateObject(DaoGcPrinter obj)
	{
            CS3Trace trace = OBJECT.CS3Trace(this);

            trace.Debug(msg => logInfoBeg2);

            trace.Debug(input => obj.ToString());

	    	// Never returned as false: a failure rethrows from the catch, so the method either
	    	// returns true or throws.
	    	bool result = false;
		string sql = string.Empty;
		try
		{
			// Only fields the object reports through IsFieldUsed become part of the statement, so
			// an object with a single changed field writes just that column.
			SqlUpdateBuilder ub = new SqlUpdateBuilder(dbTable);

			if (obj.IsFieldUsed("printer_id")) {
				// printer_id is the only field added with the third argument true; the other ten
				// pass false.
				ub.AddValueField("printer_id", obj.Printer_id, true);
			}

			if (obj.IsFieldUsed("printer_name")) {
				ub.AddValueField("printer_name", obj.Printer_name, false);
			}

			if (obj.IsFieldUsed("loop")) {
				ub.AddValueField("loop", obj.Loop, false);
			}

			if (obj.IsFieldUsed("unit")) {
				ub.AddValueField("unit", obj.Unit, false);
			}

			if (obj.IsFieldUsed("address")) {
				ub.AddValueField("address", obj.Address, false);
			}

			if (obj.IsFieldUsed("status")) {
				ub.AddValueField("status", obj.Status, false);
			}

			if (obj.IsFieldUsed("adhref")) {
				ub.AddValueField("adhref", obj.Adhref, false);
			}

			if (obj.IsFieldUsed("type")) {
				ub.AddValueField("type", obj.Type, false);
			}

			if (obj.IsFieldUsed("alarms_def")) {
				ub.AddValueField("alarms_def", obj.Alarms_def, false);
			}

			if (obj.IsFieldUsed("results_def")) {
				ub.AddValueField("results_def", obj.Results_def, false);
			}

			if (obj.IsFieldUsed("calibration_def")) {
				ub.AddValueField("calibration_def", obj.Calibration_def, false);
			}

			sql = ub.ToString();

                trace.Debug(msg => string.Format(logInfoSql, sql));

                // Exceptions from building or executing the statement are wrapped below with
                // whatever SQL text had been produced, which is still empty if ToString was never
                // reached.
                base.connection.ExecuteNonQuery(ub);
                result = true;
		}
		catch (Exception e)
		{
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

            return result;
        }

        /**
         * insert a dao object
         */
        public bool InsertObject(DaoGcPrinter obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);

            trace.Debug(msg => logInfoBeg2);

            trace.Debug(input => obj.ToString());

            bool result = false;
            string sql = string.Empty;
            try
            {
                // As in UpdateObject, unused fields are left out of the statement entirely,
                // leaving those columns to whatever the database supplies for an omitted column.
                SqlInsertBuilder ib = new SqlInsertBuilder(dbTable);

				if (obj.IsFieldUsed("printer_id")) {
					ib.AddValueField("printer_id", obj.Printer_id);
				}

				if (obj.IsFieldUsed("printer_name")) {
					ib.AddValueField("printer_name", obj.Printer_name);
				}

				if (obj.IsFieldUsed("loop")) {
					ib.AddValueField("loop", obj.Loop);
				}

				if (obj.IsFieldUsed("unit")) {
					ib.AddValueField("unit", obj.Unit);
				}

				if (obj.IsFieldUsed("address")) {
					ib.AddValueField("address", obj.Address);
				}

				if (obj.IsFieldUsed("status")) {
					ib.AddValueField("status", obj.Status);
				}

				if (obj.IsFieldUsed("adhref")) {
					ib.AddValueField("adhref", obj.Adhref);
				}

				if (obj.IsFieldUsed("type")) {
					ib.AddValueField("type", obj.Type);
				}

				if (obj.IsFieldUsed("alarms_def")) {
					ib.AddValueField("alarms_def", obj.Alarms_def);
				}

				if (obj.IsFieldUsed("results_def")) {
					ib.AddValueField("results_def", obj.Results_def);
				}

				if (obj.IsFieldUsed("calibration_def")) {
					ib.AddValueField("calibration_def", obj.Calibration_def);
				}

                sql = ib.ToString();

                trace.Debug(msg => string.Format(logInfoSql, sql));

                base.connection.ExecuteNonQuery(ib);
                // Like UpdateObject, the method returns true on success and otherwise throws;
                // false is never returned.
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

            return result;
        }

	/**
	 * delete dao object
	 */
	public bool DeleteObject(DaoGcPrinter obj)
	{
            CS3Trace trace = OBJECT.CS3Trace(this);

            trace.Debug(msg => logInfoBeg2);

            trace.Debug(input => obj.ToString());

            bool result = false;
		string sql = "";
		try
		{
			// The row is identified by printer_id alone; IsFieldUsed is not consulted and all
			// other fields of obj are ignored.
			SqlDeleteBuilder db = new SqlDeleteBuilder(dbTable);

			db.AddValueArgument("printer_id", obj.Printer_id);

			sql = db.ToString();

                trace.Debug(msg => string.Format(logInfoSql, sql));

                base.connection.ExecuteNonQuery(db);
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                string error = string.Format(errCommonError2, e.Message, sql);
                trace.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            trace.Debug(msg => logInfoEnd2);

            return result;
        }

        /// <summary>
        /// Returns a fresh, empty object without touching the database; its field values are those
        /// of a new DaoGcPrinter.
        /// </summary>
        public DaoGcPrinter CreateObject()
        {
            return new DaoGcPrinter();
        }

        /**
         * read active object
         */
        public DaoGcPrinter ReadActiveObject(DaoGcPrinterPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // A second active request on the same instance is refused because _table and _con can
            // hold only one live table.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            
            // Set before the read so ReadObject builds an active table and hooks events, and the
            // exclusions stored here are the ones the event handlers later reuse.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /**
         * query active list
         */
        public IList<DaoGcPrinter> QueryActiveList(DaoGcPrinterPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            // Same one-active-query rule as ReadActiveObject.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Set before the query for the same reason as in ReadActiveObject: QueryList reads
            // this flag to build an active table and attach the handlers.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /**
         * Event handling for active queries
         * row changed event handler
         */
	private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Modified rows are reported as Update and Added rows as Insert; any other row state
            // raises nothing.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // A conversion failure here throws a DaoGcCommonException out of the handler to
                // whatever raised RowChanged.
                DaoGcPrinter element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcPrinter>(element, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcPrinter element = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcPrinter>(element, ActiveDataNotificationType.Insert));
                }
            }
        }

        /**
         * Event handling for active queries
         * row deleted event handler
         */
	private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // A deleted row's current values can no longer be read, so only its original key is
            // recovered to tell subscribers which printer disappeared.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcPrinter element = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcPrinter>(element, ActiveDataNotificationType.Delete));
                }
            }
        }

        /**
         * return Dao DaoGcPrinter containing the original primary key
         * [This method is for DaoUpdateEvent processing]
         */
        private static DaoGcPrinter mapOriginalPrimaryKeyToDao(DataRow row)
        {
		// Only Printer_id is filled; every other field keeps its default, so subscribers to Delete
		// notifications should rely on the key alone.
		DaoGcPrinter retVal = new DaoGcPrinter();
            
            retVal.Printer_id = DataConversionHelper.GetInt32FromOriginalDbField("printer_id", row); // should not be 0, because it is a key field
            
		return retVal;
        }

        /** 
         * EVENT Handling
         */
        public event EventHandler<GenericEventArgs<DaoGcPrinter>> DaoUpdateEvent;

        /** 
         * ITableAccessor
         */
        public IList<DaoGcPrinter> QueryActiveList(DaoGcPrinterPrimaryKey identifier)
        {
            // Passing the shared empty list means all columns are converted and no select fields
            // are added.
            return QueryActiveList(identifier, emptyList);
        }

        /*
         * ITableAccessor
         */
        public DaoGcPrinter ReadActiveObject(DaoGcPrinterPrimaryKey identifier)
        {
            // Same as the overload with exclusions, excluding nothing.
            return ReadActiveObject(identifier, emptyList);
        }

        /** 
         * ITableAccessor
         */
        public IList<DaoGcPrinter> QueryList(DaoGcPrinterPrimaryKey identifier)
        {
            // A plain query excluding nothing; it is still an active one if an active query
            // already set _registerEvents.
            return QueryList(identifier, emptyList);
        }

        /* 
         * ITableAccessor
         */
        public DaoGcPrinter ReadObject(DaoGcPrinterPrimaryKey identifier)
        {
            // Same as the overload with exclusions, excluding nothing, so exactly one matching row
            // is still required.
            return ReadObject(identifier, emptyList);
        }

        /*
         * IDispose
         */
        public override void Dispose()
        {
            // Does nothing when no active read hooked a table, so calling it twice or on a plain
            // accessor is harmless.
            if (_table != null)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method, matching the ones added during the read.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                // The table is handed back to the connection that created it before both
                // references are cleared.
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
    }
}
