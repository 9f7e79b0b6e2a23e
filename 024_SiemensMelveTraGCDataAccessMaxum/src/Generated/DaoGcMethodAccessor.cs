using System;

using System.Data;
using System.Collections.Generic;


using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Implementation of the ITableAccessorEx interface for <see cref="DaoGcMethod" />.
    /// </summary>
    internal class DaoGcMethodAccessor : DBAccessBase, ITableAccessorEx<DaoGcMethod, DaoGcMethodPrimaryKey>
    {
        /// <summary>
        /// Errors are written both to the trace logger and to this event log. The accessor holds at
        /// most one active table, in _table.
        /// </summary>
        private Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
        #region private members
        /// <summary>
        /// Specifies the database table or view to query.
        /// </summary>
	    private const string dbTable       = "method";
        /// <summary>
        ///  The active aata table.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Flag which states if events should be registered. Only valid for
        /// accessor if an active query is issued.
        /// </summary>
        private bool _registerEvents;
        /// <summary>
        /// Internal list of excluded field names.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// This list is shared by every instance and stands in for a null or missing exclusion
        /// list. Nothing here adds to it; an entry added would exclude that field for every
        /// accessor. Being static, it is initialised before any instance field refers to it.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        #endregion

        #region public members
        /// <summary>
        /// Returns a list of all <see cref="DaoGcMethod" /> objects which match the given identifier.
        /// </summary>
        /// <param name="identifier">identifier must not be null, defines the select criteria</param>
        /// <param name="excludedFieldnames">List specifying fields which should be excluded from query. If null or empty all fields will be used.
        ///                                  Field will be set to default values if not included in query.</param>
        /// <returns>List of <see cref="DaoGcMethod" /> objects</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure</exception>
        public IList<DaoGcMethod> QueryList(DaoGcMethodPrimaryKey identifier, IList<string> excludedFieldnames)
        {
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug(msg => this.logInfoBeg2);

            // The result is never null; it is empty when no row matches.
            var queryResult = new List<DaoGcMethod>();
            // i is declared outside the loop so that the outer catch can report the row index
            // reached. It stays 0 when the failure happens before the loop.
            int i           = 0;
            string sql      = string.Empty;
			
            try
            {
	            // The select criteria come from identifier. The field list below only narrows the
	            // selected columns.
	            SqlSelectBuilder builder = new SqlSelectBuilder( dbTable );
                builder.AddKeyBase(identifier);
                // Select fields are added only when something is excluded. With a null or empty
                // list none are added, which the doc comment above says uses all fields. The same
                // list is passed to ConvertRecordToObject, so only the selected columns are read
                // back. A new column must be added here, in ReadObject, in ConvertRecordToObject,
                // in UpdateObject and in InsertObject.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                        builder.AddSelectField("application_id");
                    if (!excludedFieldnames.Contains("method_id"))
                        builder.AddSelectField("method_id");
                    if (!excludedFieldnames.Contains("method_type"))
                        builder.AddSelectField("method_type");
                    if (!excludedFieldnames.Contains("cycle_length"))
                        builder.AddSelectField("cycle_length");
                    if (!excludedFieldnames.Contains("injection_lag"))
                        builder.AddSelectField("injection_lag");
                    if (!excludedFieldnames.Contains("method_name"))
                        builder.AddSelectField("method_name");
                    if (!excludedFieldnames.Contains("flagged_for_download"))
                        builder.AddSelectField("flagged_for_download");
                    if (!excludedFieldnames.Contains("amount_area"))
                        builder.AddSelectField("amount_area");
                    if (!excludedFieldnames.Contains("acq_all_chan"))
                        builder.AddSelectField("acq_all_chan");
                    if (!excludedFieldnames.Contains("auto_update"))
                        builder.AddSelectField("auto_update");
                    if (!excludedFieldnames.Contains("curr_cal"))
                        builder.AddSelectField("curr_cal");
                    if (!excludedFieldnames.Contains("run_type"))
                        builder.AddSelectField("run_type");
						
                    if (!excludedFieldnames.Contains("enable"))
                        builder.AddSelectField("enable");
                    if (!excludedFieldnames.Contains("last_download"))
                        builder.AddSelectField("last_download");
                    if (!excludedFieldnames.Contains("last_accept_cal"))
                        builder.AddSelectField("last_accept_cal");
                    if (!excludedFieldnames.Contains("cycle_length_timeout"))
                        builder.AddSelectField("cycle_length_timeout");
					}

                sql = builder.ToString();
				// The SQL is logged before execution, so a statement that fails is still recorded.
				logger.Debug( msg => String.Format(logInfoSql, sql) );
                
                DataTable table;
                // A static table is a one-off snapshot. The active table is used only after
                // ReadActiveObject or QueryActiveList has set _registerEvents.
                if (!_registerEvents)
                    table = connection.CreateStaticTable(builder);
                else
                    table = connection.CreateActiveTable(builder);

				logger.Info( msg => String.Format(logInfoCnt, table.Rows.Count.ToString()) );

                int numInvalidRecords = 0;
				for (i = 0; i < table.Rows.Count; i++)
				{
					DataRow row = table.Rows[i];
                    // This is created before the try so that, if conversion throws, a default
                    // object is still added for this row and marked invalid. The caller then gets
                    // one entry per row, e.g. 10 rows with 2 failures still gives 10 entries.
                    var newElement = new DaoGcMethod();
                    try
                    {
                        newElement = ConvertRecordToObject(row, excludedFieldnames);                        
						queryResult.Add(newElement);
                    }
                    catch(Exception ex)
                    {
                        // Wenn irgend ein Fehler aufgetreten ist soll der Datensatz in der Liste angezeigt werden, 
                        // allerdings als "ungültig".
                        newElement.RecordIsValid = false;
                        // The message carries the exception text, the row index and the SQL, so
                        // the failing row can be found in the result set.
                        newElement.RecordIsInvalidInfo = String.Format( errCommonErrorLoop2, ex.Message, i.ToString(), sql );
						queryResult.Add(newElement);
                        numInvalidRecords++;

                        logger.Warn( msg => newElement.RecordIsInvalidInfo );
					}
				}
                // A failing row never aborts the query. Failures are counted and reported once as
                // an error after all rows are converted.
                if (numInvalidRecords > 0)
                {
                    logger.Error( msg => String.Format( errCommonError2, String.Format( " '{0}' records found invalid", numInvalidRecords.ToString()), sql) );
                }

				// Only the active table is kept and subscribed, after all rows are converted.
				// Dispose unsubscribes and disposes it.
				if (_registerEvents)
                {
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					_table = table;
				}

            }
            catch(Exception ex)
            {
                // The index shows how far row conversion got before the failure.
                string errorInfo = String.Format(errCommonErrorLoop2, ex.Message, i.ToString(), sql);
				logger.Error( msg => errorInfo );
				log.LogEvent(LoggingSeverity.Error, errorInfo);

				// Every failure reaches the caller as a DaoGcCommonException with the original
				// exception inside.
				throw new DaoGcCommonException(errorInfo, ex);
            }
			logger.Debug( msg => this.logInfoEnd2 );
            return queryResult;
        }

        /// <summary>
        /// Retrieves one data record from the database identified by key.
        /// </summary>
        /// <param name="identifier">identifier must not be null, defines the select criteria</param>
        /// <param name="excludedFieldnames">List specifying fields which should be excluded from query. If null or empty all fields will be used.
        ///                                  Field will be set to default values if not included in query.</param>
        /// <returns>The returned <see cref="DaoGcMethod" /> object</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure or if the retrieved record is not unique</exception>
        public DaoGcMethod ReadObject(DaoGcMethodPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug( msg => logInfoBeg2 );

			string sql		 = string.Empty;
			DaoGcMethod result = null;
			try
			{
				SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
				builder.AddKeyBase(identifier);
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                        builder.AddSelectField("application_id");
                    if (!excludedFieldnames.Contains("method_id"))
                        builder.AddSelectField("method_id");
                    if (!excludedFieldnames.Contains("method_type"))
                        builder.AddSelectField("method_type");
                    if (!excludedFieldnames.Contains("cycle_length"))
                        builder.AddSelectField("cycle_length");
                    if (!excludedFieldnames.Contains("injection_lag"))
                        builder.AddSelectField("injection_lag");
                    if (!excludedFieldnames.Contains("method_name"))
                        builder.AddSelectField("method_name");
                    if (!excludedFieldnames.Contains("flagged_for_download"))
                        builder.AddSelectField("flagged_for_download");
                    if (!excludedFieldnames.Contains("amount_area"))
                        builder.AddSelectField("amount_area");
                    if (!excludedFieldnames.Contains("acq_all_chan"))
                        builder.AddSelectField("acq_all_chan");
                    if (!excludedFieldnames.Contains("auto_update"))
                        builder.AddSelectField("auto_update");
                    if (!excludedFieldnames.Contains("curr_cal"))
                        builder.AddSelectField("curr_cal");
                    if (!excludedFieldnames.Contains("run_type"))
                        builder.AddSelectField("run_type");
						
                    if (!excludedFieldnames.Contains("enable"))
                        builder.AddSelectField("enable");
                    if (!excludedFieldnames.Contains("last_download"))
                        builder.AddSelectField("last_download");
                    if (!excludedFieldnames.Contains("last_accept_cal"))
                        builder.AddSelectField("last_accept_cal");
                    if (!excludedFieldnames.Contains("cycle_length_timeout"))
                        builder.AddSelectField("cycle_length_timeout");
					}

				sql				 = builder.ToString();
				DataTable table = null;
				if (!_registerEvents)
					table = connection.CreateStaticTable(builder);
				else
					table = connection.CreateActiveTable(builder);

				logger.Info( msg => String.Format(logInfoCnt, table.Rows.Count) );

    			// Exactly one row is required. Zero or several rows throw, and that exception is
    			// caught by the handler below and wrapped again, so the row-count message arrives
    			// as the inner exception.
    			if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
                    var newElement = ConvertRecordToObject(row, excludedFieldnames);                        
					result = newElement;
					// Events are hooked only when exactly one row was found. Otherwise the
					// exception below leaves the table unsubscribed and not kept.
					if (_registerEvents)
					{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
					}
				}
				else
				{
					string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					logger.Error( msgRetrieveError => error );
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch(Exception ex)
			{
				string error = String.Format(errCommonError2, ex.Message, sql);
				logger.Error( msgRetrieveError => error );
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			logger.Debug( msg => logInfoEnd2 );
			return result;
        }

        private DaoGcMethod ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            CS3Trace logger = OBJECT.CS3Trace(this);
            logger.Debug( msg => logInfoBeg2 );

            // A null list is treated as empty, so every field is read from the row.
            if (excludedFieldnames == null)
                excludedFieldnames = emptyList;

            DaoGcMethod result = null;
			try
			{
                result = new DaoGcMethod();
                // Excluded fields are not read and keep the values the DaoGcMethod constructor
                // gives them. The key fields pass 0 and method_name passes null as a third
                // argument; the other fields use the getters without one.
                if (!excludedFieldnames.Contains("application_id"))
                	result.Application_id = GetInt32FromDbField("application_id", row, 0);
                if (!excludedFieldnames.Contains("method_id"))
                	result.Method_id = GetInt32FromDbField("method_id", row, 0);
                if (!excludedFieldnames.Contains("method_type"))
                	result.Method_type = GetInt32FromDbField("method_type", row);
                if (!excludedFieldnames.Contains("cycle_length"))
                	result.Cycle_length = GetDoubleFromDbField("cycle_length", row);
                if (!excludedFieldnames.Contains("injection_lag"))
                	result.Injection_lag = GetDoubleFromDbField("injection_lag", row);
                if (!excludedFieldnames.Contains("method_name"))
                	result.Method_name = GetStringFromDbField("method_name", row, null);
                if (!excludedFieldnames.Contains("flagged_for_download"))
                	result.Flagged_for_download = GetBooleanFromDbField("flagged_for_download", row);
                if (!excludedFieldnames.Contains("amount_area"))
                	result.Amount_area = GetBooleanFromDbField("amount_area", row);
                if (!excludedFieldnames.Contains("acq_all_chan"))
                	result.Acq_all_chan = GetBooleanFromDbField("acq_all_chan", row);
                if (!excludedFieldnames.Contains("auto_update"))
                	result.Auto_update = GetBooleanFromDbField("auto_update", row);
                if (!excludedFieldnames.Contains("curr_cal"))
                	result.Curr_cal = GetInt32FromDbField("curr_cal", row);
                if (!excludedFieldnames.Contains("run_type"))
                	result.Run_type = GetInt32FromDbField("run_type", row);
                if (!excludedFieldnames.Contains("enable"))
                	result.Enable = GetBooleanFromDbField("enable", row);
                if (!excludedFieldnames.Contains("last_download"))
                	result.Last_download = GetDateTimeFromDbField("last_download", row);
                if (!excludedFieldnames.Contains("last_accept_cal"))
                	result.Last_accept_cal = GetDateTimeFromDbField("last_accept_cal", row);
                if (!excludedFieldnames.Contains("cycle_length_timeout"))
                	result.Cycle_length_timeout = GetDoubleFromDbField("cycle_length_timeout", row);
								
			}
			catch(Exception ex)
			{
				// No SQL text is available here, so "n.a." fills the SQL slot of the message. In
				// QueryList this exception marks the row invalid; in ReadObject and the event
				// handlers it propagates.
				string error = String.Format(errCommonError2, ex.Message, "n.a.");
				logger.Error( msg => error );
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}
			logger.Debug( msg => logInfoEnd2 );
            return result;
        }

        /// <summary>
        /// Updates one <see cref="DaoGcMethod" />
        /// </summary>
        /// <param name="obj">obj must not be null, defines the object to be updated in db</param>
        /// <returns>True, if the object was updated</returns>
        ///	<exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure</exception>
        public bool UpdateObject(DaoGcMethod obj)
        {
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug( msg => logInfoBeg2 );
			logger.Debug( input => obj.ToString() );
            bool result = false;
	 		string sql = string.Empty;
            try
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder( dbTable );

                // Only fields that obj reports as used are written. The third argument is true
                // only for application_id and method_id, the two fields DeleteObject uses as its
                // arguments.
                if (obj.IsFieldUsed("application_id"))
                	builder.AddValueField( "application_id", obj.Application_id, true );
                if (obj.IsFieldUsed("method_id"))
                	builder.AddValueField( "method_id", obj.Method_id, true );
                if (obj.IsFieldUsed("method_type"))
                	builder.AddValueField( "method_type", obj.Method_type, false );
                if (obj.IsFieldUsed("cycle_length"))
                	builder.AddValueField( "cycle_length", obj.Cycle_length, false );
                if (obj.IsFieldUsed("injection_lag"))
                	builder.AddValueField( "injection_lag", obj.Injection_lag, false );
                if (obj.IsFieldUsed("method_name"))
                	builder.AddValueField( "method_name", obj.Method_name, false );
                if (obj.IsFieldUsed("flagged_for_download"))
                	builder.AddValueField( "flagged_for_download", obj.Flagged_for_download, false );
                if (obj.IsFieldUsed("amount_area"))
                	builder.AddValueField( "amount_area", obj.Amount_area, false );
                if (obj.IsFieldUsed("acq_all_chan"))
                	builder.AddValueField( "acq_all_chan", obj.Acq_all_chan, false );
                if (obj.IsFieldUsed("auto_update"))
                	builder.AddValueField( "auto_update", obj.Auto_update, false );
                if (obj.IsFieldUsed("curr_cal"))
                	builder.AddValueField( "curr_cal", obj.Curr_cal, false );
                if (obj.IsFieldUsed("run_type"))
                	builder.AddValueField( "run_type", obj.Run_type, false );
                if (obj.IsFieldUsed("enable"))
                	builder.AddValueField( "enable", obj.Enable, false );
                if (obj.IsFieldUsed("last_download"))
                	builder.AddValueField( "last_download", obj.Last_download, false );
                if (obj.IsFieldUsed("last_accept_cal"))
                	builder.AddValueField( "last_accept_cal", obj.Last_accept_cal, false );
                if (obj.IsFieldUsed("cycle_length_timeout"))
                	builder.AddValueField( "cycle_length_timeout", obj.Cycle_length_timeout, false );

				sql = builder.ToString();
				logger.Debug( msg => String.Format(logInfoSql, sql) );

                connection.ExecuteNonQuery(builder);
                // True means the statement ran without an exception. The number of affected rows
                // is not checked, so an update that matches no row still returns true.
                result = true;
            }
            catch(Exception ex)
            {
                result = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
				logger.Error( msgRetrieveError => error );
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
            }
			logger.Debug( msg => logInfoEnd2 );
			return result;
        }

        /// <summary>
        /// Inserts one <see cref="DaoGcMethod" />
        /// </summary>
        /// <param name="obj">obj must not be null, defines the object to be inserted into db</param>
        /// <returns>True, if the object was inserted</returns>
        ///	<exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure</exception>
        public bool InsertObject(DaoGcMethod obj)
        {
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug( msg => logInfoBeg2 );
			logger.Debug( input => obj.ToString() );
            bool result = false;
	 		string sql = string.Empty;
            try
            {
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
                if (obj.IsFieldUsed("application_id"))
                	builder.AddValueField("application_id", obj.Application_id);
                if (obj.IsFieldUsed("method_id"))
                	builder.AddValueField("method_id", obj.Method_id);
                if (obj.IsFieldUsed("method_type"))
                	builder.AddValueField("method_type", obj.Method_type);
                if (obj.IsFieldUsed("cycle_length"))
                	builder.AddValueField("cycle_length", obj.Cycle_length);
                if (obj.IsFieldUsed("injection_lag"))
                	builder.AddValueField("injection_lag", obj.Injection_lag);
                if (obj.IsFieldUsed("method_name"))
                	builder.AddValueField("method_name", obj.Method_name);
                if (obj.IsFieldUsed("flagged_for_download"))
                	builder.AddValueField("flagged_for_download", obj.Flagged_for_download);
                if (obj.IsFieldUsed("amount_area"))
                	builder.AddValueField("amount_area", obj.Amount_area);
                if (obj.IsFieldUsed("acq_all_chan"))
                	builder.AddValueField("acq_all_chan", obj.Acq_all_chan);
                if (obj.IsFieldUsed("auto_update"))
                	builder.AddValueField("auto_update", obj.Auto_update);
                if (obj.IsFieldUsed("curr_cal"))
                	builder.AddValueField("curr_cal", obj.Curr_cal);
                if (obj.IsFieldUsed("run_type"))
                	builder.AddValueField("run_type", obj.Run_type);
                if (obj.IsFieldUsed("enable"))
                	builder.AddValueField("enable", obj.Enable);
                if (obj.IsFieldUsed("last_download"))
                	builder.AddValueField("last_download", obj.Last_download);
                if (obj.IsFieldUsed("last_accept_cal"))
                	builder.AddValueField("last_accept_cal", obj.Last_accept_cal);
                if (obj.IsFieldUsed("cycle_length_timeout"))
                	builder.AddValueField("cycle_length_timeout", obj.Cycle_length_timeout);

				sql = builder.ToString();
				logger.Debug( msg => String.Format(logInfoSql, sql) );
            
                connection.ExecuteNonQuery(builder);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
				logger.Error( msgRetrieveError => error );
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
            }
			logger.Debug( msg => logInfoEnd2 );
			return result;
        }

        /// <summary>
        /// Deletes one  <see cref="DaoGcMethod" />
        /// </summary>
        /// <param name="obj">obj must not be null, defines the object to be deleted</param>
        /// <returns>True, if the object was deleted</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure</exception>
        public bool DeleteObject(DaoGcMethod obj)
        {
			CS3Trace logger = OBJECT.CS3Trace(this);
			logger.Debug( msg => logInfoBeg2 );
			logger.Debug( input => obj.ToString() );

            bool result = false;
			string sql = "";

            try
            {
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
                // The delete is always built from application_id and method_id alone, whatever
                // IsFieldUsed reports and whatever the other fields hold.
                builder.AddValueArgument( "application_id", obj.Application_id );
                builder.AddValueArgument( "method_id", obj.Method_id );

				sql = builder.ToString();
				logger.Debug( msg => String.Format(logInfoSql, sql) );

                connection.ExecuteNonQuery(builder);
                // True means the statement ran without an exception. The number of affected rows
                // is not checked.
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = String.Format(errCommonError2, ex.Message, sql);
				logger.Error( msgRetrieveError => error );
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
            }
			logger.Debug( msg => logInfoEnd2 );
			return result;
        }

        /// <summary>
        /// Returns an empty object of type <see cref="DaoGcMethod" />.
        /// new instance, constant defaults.
        /// </summary>
        /// <returns>An empty <see cref="DaoGcMethod" /></returns>
        public DaoGcMethod CreateObject()
        {
            return new DaoGcMethod();
        }

		/// <summary>
		/// Retrieves an active object.
		/// </summary>
		/// <param name="identifier">identifier must not be null, defines the select criteria</param>
        /// <param name="excludedFieldnames">List specifying fields which should be excluded from query. If null or empty all fields will be used.
        ///                                  Field will be set to default values if not included in query.</param>
		/// <returns>An active DaoGcMethod-object</returns>
		public DaoGcMethod ReadActiveObject(DaoGcMethodPrimaryKey identifier, IList<string> excludedFieldnames)
		{
            // One accessor serves only one active query. Nothing in this class resets
            // _registerEvents, so a second ReadActiveObject or QueryActiveList on the same
            // instance throws, even after Dispose.
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

			// The flag must be set before the read, because ReadObject and QueryList choose the
			// active table and subscribe to its events only when it is true. If the read throws,
			// the flag stays set.
			_registerEvents = true;
			
			// This is kept so that change notifications convert rows with the same exclusions as
			// the initial read. A null list is kept as null, and ConvertRecordToObject treats it
			// as empty.
			_excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// Returns a list of all <see cref="DaoGcMethod" /> objects which match the given identifier.
		/// </summary>
		/// <param name="identifier">identifier must not be null, defines the select criteria</param>
        /// <param name="excludedFieldnames">List specifying fields which should be excluded from query. If null or empty all fields will be used.
        ///                                  Field will be set to default values if not included in query.</param>
		/// <returns>List of active DaoGcMethod-objects</returns>
		public IList<DaoGcMethod> QueryActiveList(DaoGcMethodPrimaryKey identifier, IList<string> excludedFieldnames)
		{
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;

			_excludedFieldnames = excludedFieldnames;
			return QueryList(identifier, excludedFieldnames);
		}

		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataRow Row = e.Row;
			if (Row != null)
			{
				// RowChanged also fires for actions that leave a row in neither state, such as
				// AcceptChanges leaving it Unchanged. Only Modified and Added rows are reported,
				// as Modified and Created notifications.
				if (Row.RowState == DataRowState.Modified)
				{
					DaoGcMethod daoGcMethod = ConvertRecordToObject(Row, _excludedFieldnames);
					// When no one has subscribed, the row is still converted but no notification
					// is raised.
					if (DaoUpdateEvent != null)
					{
						DaoUpdateEvent(this, new GenericEventArgs<DaoGcMethod>(daoGcMethod, ActiveDataNotificationType.Update));
					}
				}
				else if(Row.RowState == DataRowState.Added)
                {
					DaoGcMethod daoGcMethod = ConvertRecordToObject(Row, _excludedFieldnames);
					if (DaoUpdateEvent != null)
					{
						DaoUpdateEvent(this, new GenericEventArgs<DaoGcMethod>(daoGcMethod, ActiveDataNotificationType.Insert));
					}
                }
			}
        }

		private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow Row = e.Row;
			if (Row != null)
			{
				if (Row.RowState == DataRowState.Deleted)
				{
					// The current values of a deleted DataRow cannot be read, so only the original
					// key values are mapped and the other fields of the notified object keep their
					// defaults.
					DaoGcMethod newGcSample = mapOriginalPrimaryKeyToDao(Row);
					if (DaoUpdateEvent != null)
					{
						DaoUpdateEvent(this, new GenericEventArgs<DaoGcMethod>(newGcSample, ActiveDataNotificationType.Delete));
					}
				}
			}
		}

		/// <summary>
		/// Only the two key fields are set, taken from the original row version. A subscriber can
		/// identify the deleted record but gets default values in every other field.
		/// </summary>
		private static DaoGcMethod mapOriginalPrimaryKeyToDao(DataRow Row)
		{
			return new DaoGcMethod
			{
				                Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", Row),
                Method_id = DataConversionHelper.GetInt32FromOriginalDbField("method_id", Row),
							};
		}
        /// <summary>
        /// Event registration for writing active table data to all observing sources.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcMethod>> DaoUpdateEvent;

        /// <summary>
        /// Retrieves a list of active objects.
        /// </summary>
        /// <param name="identifier">identifier must not be null, defines the select criteria</param>
        /// <returns>List of active DaoGcMethod-objects</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure</exception>
        public IList<DaoGcMethod> QueryActiveList(DaoGcMethodPrimaryKey identifier)
        {
            // The overloads without an exclusion list pass the shared empty list, so all fields
            // are selected and read.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Retrieves an active object.
        /// </summary>
        /// <param name="identifier">identifier must not be null, defines the select criteria</param>
        /// <returns>An active DaoGcMethod-object</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure</exception>
        public DaoGcMethod ReadActiveObject(DaoGcMethodPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Returns a list of all <see cref="DaoGcMethod" /> objects which match the given identifier.
        /// </summary>
        /// <param name="identifier">identifier must not be null, defines the select criteria</param>
        /// <returns>List of <see cref="DaoGcMethod" /> objects</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure</exception>
        public IList<DaoGcMethod> QueryList(DaoGcMethodPrimaryKey identifier)
        {            
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Retrieves one data record from the database identified by key.
        /// </summary>
        /// <param name="identifier">identifier must not be null, defines the select criteria</param>
        /// <returns>The returned <see cref="DaoGcMethod" /> object</returns>
        /// <exception cref="Siemens.MelveTra.GC.DataAccess.Maxum.DaoGcCommonException">for any failure or if the retrieved record is not unique</exception>
        public DaoGcMethod ReadObject(DaoGcMethodPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }
        #endregion

        /// <summary>
        /// Releases the active data table and its event registrations.
        /// </summary>
        public override void Dispose()
        {
            // Without a prior active query there is no table to release.
            if (_table != null)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method. Unsubscribing before disposal leaves the table holding no
                // reference to this accessor.
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
		}
    }
}
