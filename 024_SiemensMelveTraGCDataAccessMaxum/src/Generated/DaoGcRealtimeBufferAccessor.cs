/*
 * Maps rows of the realtime_buffer table to DaoGcRealtimeBuffer objects and back, building SQL
 * with select, update, insert and delete builders and running it on the inherited connection.
 * Reads go through QueryList or ReadObject, and both turn each row into an object with
 * ConvertRecordToObject. Writes build statements only from the fields the object reports as used.
 * The active variants first set a per-instance flag, so the following read creates an active table
 * whose row events become DaoUpdateEvent notifications. Dispose detaches those handlers and frees
 * the table, and every failure is logged and rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// One instance can hold at most one active query, because _registerEvents and _table are
    /// single per-instance fields shared by all reads.
    /// </summary>
    internal class DaoGcRealtimeBufferAccessor : DBAccessBase, ITableAccessorEx<DaoGcRealtimeBuffer, DaoGcRealtimeBufferPrimaryKey>
    {
        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        private const string dbTable = "realtime_buffer";
		
        #region Linq2SqlQueries

		/// <summary>
		/// Creates a list of all DaoGcRealtimeBuffer objects in the database matching the identifier.
		/// </summary>
		/// <param name="identifier">The selection key.</param>
		/// <returns>The list of all DaoGcRealtimeBuffer objects or an empty list.</returns>
		public IList<DaoGcRealtimeBuffer> QueryList(DaoGcRealtimeBufferPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			// A trace logger is created per call, and each method brackets its work with begin and
			// end debug entries; the end entry is skipped whenever an exception leaves the method.
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
            // Rows that fail conversion are still added as placeholders, so the list length always
            // equals the row count of the query.
            var elements = new List<DaoGcRealtimeBuffer>();
            // Declared outside the try so the outer handler can report the row index reached. It
            // stays 0 when the error occurs before the loop and equals the row count if it occurs
            // after the loop.
            int line = 0;
            string sql = string.Empty;
            try
            {
                // select all required columns
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                sqlSelect.AddKeyBase(identifier);

                // Columns are listed one by one only when something is excluded; with a null or
                // empty list no column is added and the column list is left to SqlSelectBuilder.
                // The names here must match those tested in ConvertRecordToObject, or conversion
                // would read a column that was not selected.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("id")) sqlSelect.AddSelectField("id");
                    if (!excludedFieldnames.Contains("interval")) sqlSelect.AddSelectField("interval");
                    if (!excludedFieldnames.Contains("ticktime")) sqlSelect.AddSelectField("ticktime");
                    if (!excludedFieldnames.Contains("counter")) sqlSelect.AddSelectField("counter");
                    if (!excludedFieldnames.Contains("active")) sqlSelect.AddSelectField("active");
                    if (!excludedFieldnames.Contains("continuous")) sqlSelect.AddSelectField("continuous");
                    if (!excludedFieldnames.Contains("buffer_id")) sqlSelect.AddSelectField("buffer_id");
                    if (!excludedFieldnames.Contains("detectorapp")) sqlSelect.AddSelectField("detectorapp");
                    if (!excludedFieldnames.Contains("detectorref")) sqlSelect.AddSelectField("detectorref");
                    if (!excludedFieldnames.Contains("sample_interval")) sqlSelect.AddSelectField("sample_interval");
                    if (!excludedFieldnames.Contains("points")) sqlSelect.AddSelectField("points");
                    if (!excludedFieldnames.Contains("in_ptr")) sqlSelect.AddSelectField("in_ptr");
                    if (!excludedFieldnames.Contains("out_ptr")) sqlSelect.AddSelectField("out_ptr");
                    if (!excludedFieldnames.Contains("statup_delay")) sqlSelect.AddSelectField("statup_delay");
                    if (!excludedFieldnames.Contains("x_full_scale")) sqlSelect.AddSelectField("x_full_scale");
                    if (!excludedFieldnames.Contains("x_offset")) sqlSelect.AddSelectField("x_offset");
                    if (!excludedFieldnames.Contains("y_full_scale")) sqlSelect.AddSelectField("y_full_scale");
                    if (!excludedFieldnames.Contains("y_offset")) sqlSelect.AddSelectField("y_offset");
                }

                // The SQL text is captured before execution so any later error message can quote
                // it.
                sql = sqlSelect.ToString();
                logger.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // _registerEvents becomes true only through ReadActiveObject or QueryActiveList
                // and is never cleared in this class, so later plain reads on the same instance
                // also get an active table.
                if (!_registerEvents)
                    table = connection.CreateStaticTable(sqlSelect);
                else
                    table = connection.CreateActiveTable(sqlSelect);

                logger.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts rows that failed conversion. Example: with three rows where the second
                // throws, the list holds three objects, the second being a blank
                // DaoGcRealtimeBuffer with RecordIsValid false, and the counter ends at 1.
                int recordIsValidCounter = 0;
                for (line = 0; line < table.Rows.Count; ++line)
                {
                    DataRow row = table.Rows[line];
                    // Created before the try so the catch block has an object to mark invalid; on
                    // success it is replaced by the converted one.
                    DaoGcRealtimeBuffer element = new DaoGcRealtimeBuffer();

                    try
                    {
                        // database conversion to object
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        elements.Add(element);
                    }
                    catch (Exception e)
                    {
                        element.RecordIsValid = false;
                        // errCommonErrorLoop2 receives the exception message, the failing row
                        // index and the SQL text.
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, line.ToString(), sql);

                        elements.Add(element);
                        recordIsValidCounter++;
                        logger.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                // A single Error entry sums up all failed rows after the per-row warnings.
                if (recordIsValidCounter > 0)
                    logger.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));

                // Handlers are attached only after every row has been converted, and even when the
                // result is empty. The table is kept in _table so Dispose can detach them.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-row handling, such as a failing query, abort the whole
                // call and return no list. The error goes to both the trace and the event log
                // before it is wrapped.
                string error = string.Format(errCommonErrorLoop2, e.Message, line.ToString(), sql);
                logger.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

			logger.Debug(msg => logInfoEnd2);
            return elements;
		}

		/// <summary>
		/// Reads DaoGcRealtimeBuffer objects from teh database.
		/// </summary>
		/// <param name="identifier">The key of the requested DaoGcRealtimeBuffer object.</param>
		/// <returns>The DaoGcRealtimeBuffer object or NULL.</returns>
		public DaoGcRealtimeBuffer ReadObject(DaoGcRealtimeBufferPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);

            // Kept outside the try so the error message can include the SQL once the query has
            // been built; it stays empty if building fails.
            string sql = string.Empty;

			DaoGcRealtimeBuffer element = null;

			try
			{
                // select all required columns
                SqlSelectBuilder sqlSelect = new SqlSelectBuilder(dbTable);
                sqlSelect.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("id")) sqlSelect.AddSelectField("id");
                    if (!excludedFieldnames.Contains("interval")) sqlSelect.AddSelectField("interval");
                    if (!excludedFieldnames.Contains("ticktime")) sqlSelect.AddSelectField("ticktime");
                    if (!excludedFieldnames.Contains("counter")) sqlSelect.AddSelectField("counter");
                    if (!excludedFieldnames.Contains("active")) sqlSelect.AddSelectField("active");
                    if (!excludedFieldnames.Contains("continuous")) sqlSelect.AddSelectField("continuous");
                    if (!excludedFieldnames.Contains("buffer_id")) sqlSelect.AddSelectField("buffer_id");
                    if (!excludedFieldnames.Contains("detectorapp")) sqlSelect.AddSelectField("detectorapp");
                    if (!excludedFieldnames.Contains("detectorref")) sqlSelect.AddSelectField("detectorref");
                    if (!excludedFieldnames.Contains("sample_interval")) sqlSelect.AddSelectField("sample_interval");
                    if (!excludedFieldnames.Contains("points")) sqlSelect.AddSelectField("points");
                    if (!excludedFieldnames.Contains("in_ptr")) sqlSelect.AddSelectField("in_ptr");
                    if (!excludedFieldnames.Contains("out_ptr")) sqlSelect.AddSelectField("out_ptr");
                    if (!excludedFieldnames.Contains("statup_delay")) sqlSelect.AddSelectField("statup_delay");
                    if (!excludedFieldnames.Contains("x_full_scale")) sqlSelect.AddSelectField("x_full_scale");
                    if (!excludedFieldnames.Contains("x_offset")) sqlSelect.AddSelectField("x_offset");
                    if (!excludedFieldnames.Contains("y_full_scale")) sqlSelect.AddSelectField("y_full_scale");
                    if (!excludedFieldnames.Contains("y_offset")) sqlSelect.AddSelectField("y_offset");
                }

                sql = sqlSelect.ToString();

                DataTable table = null;
                if (!_registerEvents)
                    table = connection.CreateStaticTable(sqlSelect);
                else
                    table = connection.CreateActiveTable(sqlSelect);

				logger.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

				// Exactly one row is required. Zero or several rows are treated as an error, so a
				// caller can't use this method to test whether a row exists without catching
				// DaoGcCommonException.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];

					// database conversion to object
					DaoGcRealtimeBuffer returnVal = ConvertRecordToObject(row, excludedFieldnames);

					element = returnVal;

                    // Events are attached only when the single row was found, so a read that
                    // throws leaves _table unchanged.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
				else
				{
					// This exception is thrown inside the try, so the handler below catches it too
					// and wraps it again with errCommonError2. Callers therefore see the row-count
					// message as the inner exception's message.
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					logger.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception e)
			{
				string error = string.Format(errCommonError2, e.Message, sql);
				logger.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			logger.Debug(msg => logInfoEnd2);
			return element;
		}

		/// <summary>
		/// Converts a database row to an DaoGcRealtimeBuffer object.
		/// </summary>
		/// <param name="row">The database row.</param>
		/// <returns>The generated DaoGcRealtimeBuffer object.</returns>
		private DaoGcRealtimeBuffer ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
            CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);

            // A null list is replaced by the shared empty list so every Contains call below is
            // valid; the caller's own argument is unaffected.
            if (excludedFieldnames == null)
                excludedFieldnames = emptyList;

			DaoGcRealtimeBuffer element = null;

			try
			{
				// convert element line
				element = new DaoGcRealtimeBuffer();

				// Each column is read only if it is not excluded, and excluded fields keep
				// whatever default DaoGcRealtimeBuffer gives them. Only id passes a third argument
				// to GetInt32FromDbField.
				if (!excludedFieldnames.Contains("id")) element.Id = GetInt32FromDbField("id", row, 0);
				if (!excludedFieldnames.Contains("interval")) element.Interval = GetInt32FromDbField("interval", row);
				if (!excludedFieldnames.Contains("ticktime")) element.Ticktime = GetInt32FromDbField("ticktime", row);
				if (!excludedFieldnames.Contains("counter")) element.Counter = GetInt32FromDbField("counter", row);
				// active and continuous are read as booleans, sample_interval as a double and
				// points as a byte; every other column is read as a 32-bit integer.
				if (!excludedFieldnames.Contains("active")) element.Active = GetBooleanFromDbField("active", row);
				if (!excludedFieldnames.Contains("continuous")) element.Continuous = GetBooleanFromDbField("continuous", row);
				if (!excludedFieldnames.Contains("buffer_id")) element.Buffer_id = GetInt32FromDbField("buffer_id", row);
				if (!excludedFieldnames.Contains("detectorapp")) element.Detectorapp = GetInt32FromDbField("detectorapp", row);
				if (!excludedFieldnames.Contains("detectorref")) element.Detectorref = GetInt32FromDbField("detectorref", row);
				if (!excludedFieldnames.Contains("sample_interval")) element.Sample_interval = GetDoubleFromDbField("sample_interval", row);
				if (!excludedFieldnames.Contains("points")) element.Points = GetByteFromDbField("points", row);
				if (!excludedFieldnames.Contains("in_ptr")) element.In_ptr = GetInt32FromDbField("in_ptr", row);
				if (!excludedFieldnames.Contains("out_ptr")) element.Out_ptr = GetInt32FromDbField("out_ptr", row);
				if (!excludedFieldnames.Contains("statup_delay")) element.Statup_delay = GetInt32FromDbField("statup_delay", row);
				if (!excludedFieldnames.Contains("x_full_scale")) element.X_full_scale = GetInt32FromDbField("x_full_scale", row);
				if (!excludedFieldnames.Contains("x_offset")) element.X_offset = GetInt32FromDbField("x_offset", row);
				if (!excludedFieldnames.Contains("y_full_scale")) element.Y_full_scale = GetInt32FromDbField("y_full_scale", row);
				if (!excludedFieldnames.Contains("y_offset")) element.Y_offset = GetInt32FromDbField("y_offset", row);
			}
			catch (Exception e)
			{
				// No SQL is available here, so the message carries "n.a." in its place. QueryList
				// catches this exception per row, while ReadObject and the table event handlers
				// let it propagate.
				string error = string.Format(errCommonError2, e.Message, "n.a.");
				logger.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			logger.Debug(msg => logInfoEnd2);
			return element;
		}

		/// <summary>
		/// Updates DaoGcRealtimeBuffer object to the database.
		/// </summary>
		/// <param name="obj">The DaoGcRealtimeBuffer object.</param>
		/// <returns>True if successfull otherwise false.</returns>
		public bool UpdateObject(DaoGcRealtimeBuffer obj)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
			logger.Debug(input => obj.ToString());

			bool retval = false;
			string sql = string.Empty;

			try
			{
				// update primary
				SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);
				// Only fields the object marks as used go into the statement. id is the only field
				// added with true as the third argument; all others pass false.
				if (obj.IsFieldUsed("id")) update.AddValueField("id", obj.Id, true);
				if (obj.IsFieldUsed("interval")) update.AddValueField("interval", obj.Interval, false);
				if (obj.IsFieldUsed("ticktime")) update.AddValueField("ticktime", obj.Ticktime, false);
				if (obj.IsFieldUsed("counter")) update.AddValueField("counter", obj.Counter, false);
				if (obj.IsFieldUsed("active")) update.AddValueField("active", obj.Active, false);
				if (obj.IsFieldUsed("continuous")) update.AddValueField("continuous", obj.Continuous, false);
				if (obj.IsFieldUsed("buffer_id")) update.AddValueField("buffer_id", obj.Buffer_id, false);
				if (obj.IsFieldUsed("detectorapp")) update.AddValueField("detectorapp", obj.Detectorapp, false);
				if (obj.IsFieldUsed("detectorref")) update.AddValueField("detectorref", obj.Detectorref, false);
				if (obj.IsFieldUsed("sample_interval")) update.AddValueField("sample_interval", obj.Sample_interval, false);
				if (obj.IsFieldUsed("points")) update.AddValueField("points", obj.Points, false);
				if (obj.IsFieldUsed("in_ptr")) update.AddValueField("in_ptr", obj.In_ptr, false);
				if (obj.IsFieldUsed("out_ptr")) update.AddValueField("out_ptr", obj.Out_ptr, false);
				if (obj.IsFieldUsed("statup_delay")) update.AddValueField("statup_delay", obj.Statup_delay, false);
				if (obj.IsFieldUsed("x_full_scale")) update.AddValueField("x_full_scale", obj.X_full_scale, false);
				if (obj.IsFieldUsed("x_offset")) update.AddValueField("x_offset", obj.X_offset, false);
				if (obj.IsFieldUsed("y_full_scale")) update.AddValueField("y_full_scale", obj.Y_full_scale, false);
				if (obj.IsFieldUsed("y_offset")) update.AddValueField("y_offset", obj.Y_offset, false);

				sql = update.ToString();
				logger.Debug(msg => string.Format(logInfoSql, sql));
				// Callers get true on success and an exception on any failure; false is never
				// returned.
				connection.ExecuteNonQuery(update);
				retval = true;
			}
			catch (Exception e)
			{
				retval = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				logger.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			logger.Debug(msg => logInfoEnd2);
			return retval;
		}

		/// <summary>
		/// Inserts a DaoGcRealtimeBuffer object to the database.
		/// </summary>
		/// <param name="obj">The DaoGcRealtimeBuffer object.</param>
		/// <returns>True if successfull otherwise false.</returns>
		public bool InsertObject(DaoGcRealtimeBuffer obj)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug(msg => logInfoBeg2);
            logger.Debug(input => obj.ToString());

			bool retval = false;
			string sql = string.Empty;

			try
			{
				// insert primary + first fileset
				SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);
				// As in UpdateObject, only used fields are written, so an unused column gets no
				// value in the INSERT. Example: an object with only id and active used yields an
				// insert naming those two columns.
				if (obj.IsFieldUsed("id")) insert.AddValueField("id", obj.Id);
				if (obj.IsFieldUsed("interval")) insert.AddValueField("interval", obj.Interval);
				if (obj.IsFieldUsed("ticktime")) insert.AddValueField("ticktime", obj.Ticktime);
				if (obj.IsFieldUsed("counter")) insert.AddValueField("counter", obj.Counter);
				if (obj.IsFieldUsed("active")) insert.AddValueField("active", obj.Active);
				if (obj.IsFieldUsed("continuous")) insert.AddValueField("continuous", obj.Continuous);
				if (obj.IsFieldUsed("buffer_id")) insert.AddValueField("buffer_id", obj.Buffer_id);
				if (obj.IsFieldUsed("detectorapp")) insert.AddValueField("detectorapp", obj.Detectorapp);
				if (obj.IsFieldUsed("detectorref")) insert.AddValueField("detectorref", obj.Detectorref);
				if (obj.IsFieldUsed("sample_interval")) insert.AddValueField("sample_interval", obj.Sample_interval);
				if (obj.IsFieldUsed("points")) insert.AddValueField("points", obj.Points);
				if (obj.IsFieldUsed("in_ptr")) insert.AddValueField("in_ptr", obj.In_ptr);
				if (obj.IsFieldUsed("out_ptr")) insert.AddValueField("out_ptr", obj.Out_ptr);
				if (obj.IsFieldUsed("statup_delay")) insert.AddValueField("statup_delay", obj.Statup_delay);
				if (obj.IsFieldUsed("x_full_scale")) insert.AddValueField("x_full_scale", obj.X_full_scale);
				if (obj.IsFieldUsed("x_offset")) insert.AddValueField("x_offset", obj.X_offset);
				if (obj.IsFieldUsed("y_full_scale")) insert.AddValueField("y_full_scale", obj.Y_full_scale);
				if (obj.IsFieldUsed("y_offset")) insert.AddValueField("y_offset", obj.Y_offset);

				sql = insert.ToString();
				logger.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(insert);
				retval = true;
			}
			catch (Exception e)
			{
				retval = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				logger.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			logger.Debug(msg => logInfoEnd2);
			return retval;
		}

		/// <summary>
		/// Removes DaoGcRealtimeBuffer object from the database.
		/// </summary>
		/// <param name="obj">The DaoGcRealtimeBuffer object.</param>
		/// <returns>True if successfull otherwise false.</returns>
		public bool DeleteObject(DaoGcRealtimeBuffer obj)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => logInfoBeg2);
            logger.Debug(input => obj.ToString());

            bool retval = false;
			string sql = "";

			try
			{
				// delete obj
				SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);
				// Only the object's Id is used as the delete condition; its other fields play no
				// part.
				delete.AddValueArgument("id", obj.Id);

				sql = delete.ToString();
				logger.Debug(msg => string.Format(logInfoSql, sql));
				connection.ExecuteNonQuery(delete);
				retval = true;
			}
			catch (Exception e)
			{
				retval = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				logger.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}

			logger.Debug(msg => logInfoEnd2);
			return retval;
		}

		/// <summary>
		/// Creates an emtpy DaoGcRealtimeBuffer object.
		/// </summary>
		/// <returns>An empty DaoGcRealtimeBuffer object.</returns>
		public DaoGcRealtimeBuffer CreateObject()
		{
			// Returns a fresh object without touching the database.
			return new DaoGcRealtimeBuffer();
		}
		
		#endregion

        #region private members
        /// <summary>
        /// Event-log sink used in every error path, next to the per-call trace logger.
        /// </summary>
        private Logging log = Logging.GetInstance();
        #endregion  

        #region Linq2SqlQueriesXEventHandling
        /// <summary>
        /// Exclusion list remembered from the active query, so row-change events convert rows with
        /// the same columns as the first read. It may be null, which ConvertRecordToObject handles.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Reads a DaoGcRealtimeBuffer object and registers event hadling.
        /// </summary>
        /// <param name="identifier">The selection key.</param>
        /// <param name="excludedFieldnames">Exclude filednames from query</param>
        /// <returns>The DaoGcRealtimeBuffer object.</returns>
        public DaoGcRealtimeBuffer ReadActiveObject(DaoGcRealtimeBufferPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // The check runs before any query, so a second active request on the same instance
            // fails at once, with a plain Exception rather than DaoGcCommonException.
            if (this._registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag and list must be set before ReadObject runs, because ReadObject reads
            // _registerEvents to choose an active table and to attach handlers.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier,excludedFieldnames);
        }

        /// <summary>
        /// Creates a list of DaoGcRealtimeBuffer objects and registers event hadling.
        /// </summary>
        /// <param name="identifier">The selection key.</param>
        /// <param name="excludedFieldnames">Exclude filednames from query</param>
        /// <returns>The list of DaoGcRealtimeBuffer objects.</returns>
        public IList<DaoGcRealtimeBuffer> QueryActiveList(DaoGcRealtimeBufferPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (this._registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // Same order as ReadActiveObject: the flag is set first so QueryList creates an active
            // table and subscribes to it.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        #region event handling
        /// <summary>
        /// The active table whose events are subscribed; it is held so Dispose can unsubscribe and
        /// dispose it.
        /// </summary>
        private DataTable _table;
        private bool _registerEvents;

        /// <summary>
        /// Turns a row change into a DaoUpdateEvent. Modified rows are reported as Update and Added
        /// rows as Insert, while any other state is ignored. The full row is converted with the
        /// remembered exclusion list.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null)
            {
                if (row.RowState == DataRowState.Modified)
                {
                    DaoGcRealtimeBuffer element = this.ConvertRecordToObject(row, _excludedFieldnames);
                    // The row is converted even when no listener is attached; only the invocation
                    // depends on subscribers.
                    if (DaoUpdateEvent != null)
                        DaoUpdateEvent.Invoke(this, new GenericEventArgs<DaoGcRealtimeBuffer>(element, ActiveDataNotificationType.Update));
                }
                else if (row.RowState == DataRowState.Added)
                {
                    DaoGcRealtimeBuffer element = this.ConvertRecordToObject(row, _excludedFieldnames);
                    if (DaoUpdateEvent != null)
                        DaoUpdateEvent.Invoke(this, new GenericEventArgs<DaoGcRealtimeBuffer>(element, ActiveDataNotificationType.Insert));
                }
            }
        }

        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null)
            {
                // A deleted row's current values can no longer be read in ADO.NET, so only the
                // original id is mapped. Listeners receive an object with Id set and every other
                // field at its default.
                if (row.RowState == DataRowState.Deleted)
                {
                    DaoGcRealtimeBuffer element = mapOriginalPrimaryKeyToDao(row);
                    if (DaoUpdateEvent != null)
                        DaoUpdateEvent.Invoke(this, new GenericEventArgs<DaoGcRealtimeBuffer>(element, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Static because it needs no accessor state; it reads id from the row's original version
        /// through DataConversionHelper.
        /// </summary>
        private static DaoGcRealtimeBuffer mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcRealtimeBuffer element = new DaoGcRealtimeBuffer()
                {
                    Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row)                
                };
            return element;
        }

        /// <summary>
        /// Raised by the table handlers for inserts, updates and deletes seen on the active table;
        /// the sender is this accessor.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcRealtimeBuffer>> DaoUpdateEvent;
        #endregion
        #endregion

        /// <summary>
        /// The overloads without an exclusion list pass the shared empty list, so no column is
        /// excluded from conversion.
        /// </summary>
        public IList<DaoGcRealtimeBuffer> QueryActiveList(DaoGcRealtimeBufferPrimaryKey identifier)
        {
            return this.QueryActiveList(identifier, emptyList);
        }

        public DaoGcRealtimeBuffer ReadActiveObject(DaoGcRealtimeBufferPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcRealtimeBuffer> QueryList(DaoGcRealtimeBufferPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }

        public DaoGcRealtimeBuffer ReadObject(DaoGcRealtimeBufferPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }


        #region static members
        /// <summary>
        /// Shared by all instances as the default exclusion list; nothing in this class adds to it.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Unsubscribes with new delegate instances, which works because delegate removal matches
        /// on target and method. Setting _table to null makes a second call do nothing.
        /// _registerEvents is not reset, so the instance still refuses further active queries.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();

                //  Ensure that the dataset is null.
                _table = null;
            }
        }

        #endregion
    }
}
