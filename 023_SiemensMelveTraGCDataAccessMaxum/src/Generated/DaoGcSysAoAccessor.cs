#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;

	using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
	using Siemens.MelveTra.GC.CommonUtilities;
	using Siemens.MelveTra.GC.DbAccess;

	#endregion

    /// <summary>
    /// This class specifies accessor for primitive queries and updates
    /// on the database table sys_ao.
    /// </summary>
    /// <remarks>
    /// 
    /// The following information is given to specifiy the database table sys_ao
    /// which was used to produce this accessor class.
    /// 
    ///          Table Name: sys_ao 
    ///               Owner: gca_rt 
    /// Timestamp (if there): 
    ///     Last DDL change: 15-DEC-09 
    ///        Last analyzed: 15-JUL-11 
    /// Number of extensions: 0 
    /// 
    /// </remarks>
	internal class DaoGcSysAoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysAo, DaoGcSysAoPrimaryKey>, 
		IActiveTableAccessor<DaoGcSysAo, DaoGcSysAoPrimaryKey>
    {
        /// <summary>
        /// Queries a list of Dao entities meeting the specified criteria.
        /// </summary>
        /// <param name="identifier">The specified criteria</param>
        /// <param name="excludedFieldnames">The fields to be excluded in the sql-select clause</param>
        /// <returns>The found entities</returns>
		public IList<DaoGcSysAo> QueryList(DaoGcSysAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => { return logInfoBeg2; });

			IList<DaoGcSysAo> lResult = new List<DaoGcSysAo>();
			int index = 0;
			string sql = string.Empty;

			try
			{
				SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
				select.AddKeyBase(identifier);

				// An empty or null exclusion list adds no select fields at all, leaving the
				// builder with its default column set; only a non-empty list switches to naming
				// each column that is not excluded.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id")) select.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref")) select.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status")) select.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive")) select.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type")) select.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat")) select.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("fracfs_value")) select.AddSelectField("fracfs_value");
					if (!excludedFieldnames.Contains("rawvalue")) select.AddSelectField("rawvalue");
					if (!excludedFieldnames.Contains("rampable")) select.AddSelectField("rampable");
					if (!excludedFieldnames.Contains("datatype")) select.AddSelectField("datatype");
					if (!excludedFieldnames.Contains("use_failsafe")) select.AddSelectField("use_failsafe");
					if (!excludedFieldnames.Contains("failsafe_value")) select.AddSelectField("failsafe_value");
				}
				sql = select.ToString();
				trace.Debug(msg =>
				{
					return string.Format(logInfoSql, sql);
				});

				DataTable table = null;
				// Static tables are plain snapshots; active tables are kept current by the
				// connection and raise RowChanged and RowDeleted, which is why only the active
				// branch attaches handlers further down.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(select); ;
				}
				else
				{
					table = connection.CreateActiveTable(select);
				}

				trace.Info(msg =>
				{
					return string.Format(logInfoCnt, table.Rows.Count.ToString());
				});

				int recordIsValidCounter = 0;
				for (index = 0; index < table.Rows.Count; index++)
				{
					// Starts null each row and is filled on first use through the ?? assignment,
					// so the warning delegate is built only when a row fails.
					Func<object, object> retrieveErrors = null;
					DataRow row = table.Rows[index];
					// Pre-created so the catch block still has an entity to flag as invalid when
					// conversion throws before element is reassigned.
					DaoGcSysAo element = new DaoGcSysAo();

					try
					{
						element = ConvertRecordToObject(row, excludedFieldnames);
						lResult.Add(element);
					}
					catch (Exception exc)
					{
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = (String.Format(errCommonErrorLoop2, exc.Message, index.ToString(), sql));
						lResult.Add(element);
						// Despite its name this counts invalid rows; for example 2 failing rows
						// out of 10 give one error trace saying '2' records found invalid.
						recordIsValidCounter++;

						trace.Warn(retrieveErrors ?? (retrieveErrors = msg =>
						{
							return element.RecordIsInvalidInfo;
						}));
					}
				}
				if (recordIsValidCounter > 0)
				{
					trace.Error(msg => 
						{ 
							return String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql);
						});
				}
				// Handlers are attached only after the whole table converted, so no change event
				// is raised for rows still being read.
				if (_registerEvents)
				{
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
					_table = table;
					_con = connection;
				}
			}
			catch (Exception exc)
			{
				string error = String.Format(errCommonErrorLoop2, exc.Message, index.ToString(), sql);
				trace.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}

			trace.Debug(msg => { return logInfoEnd2; });
			return lResult;
		}

        /// <summary>
        /// Reads an grouped by Dao entity depending on the specified criteria.
        /// </summary>
        /// <param name="identifier">The specified criteria</param>
        /// <param name="excludedFieldnames">The fields to be excluded in the sql-select clause</param>
        /// <returns>The found entity</returns>
		public DaoGcSysAo ReadObject(DaoGcSysAoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => { return logInfoBeg2; });

			string sql = string.Empty;
			DaoGcSysAo result = null;

			try
			{
				SqlSelectBuilder select = new SqlSelectBuilder(dbTable);
				select.AddKeyBase(identifier);

				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id")) select.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("adhref")) select.AddSelectField("adhref");
					if (!excludedFieldnames.Contains("status")) select.AddSelectField("status");
					if (!excludedFieldnames.Contains("exclusive")) select.AddSelectField("exclusive");
					if (!excludedFieldnames.Contains("type")) select.AddSelectField("type");
					if (!excludedFieldnames.Contains("chanformat")) select.AddSelectField("chanformat");
					if (!excludedFieldnames.Contains("fracfs_value")) select.AddSelectField("fracfs_value");
					if (!excludedFieldnames.Contains("rawvalue")) select.AddSelectField("rawvalue");
					if (!excludedFieldnames.Contains("rampable")) select.AddSelectField("rampable");
					if (!excludedFieldnames.Contains("datatype")) select.AddSelectField("datatype");
					if (!excludedFieldnames.Contains("use_failsafe")) select.AddSelectField("use_failsafe");
					if (!excludedFieldnames.Contains("failsafe_value")) select.AddSelectField("failsafe_value");
				}
				sql = select.ToString();

                
				DataTable table = null;
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(select); ;
				}
				else
				{
					table = connection.CreateActiveTable(select);
				}

				trace.Info(msg => { return string.Format(logInfoCnt, table.Rows.Count); });

				// Exactly one row is required; zero or several rows are treated as an error, and
				// the thrown exception is caught below and wrapped a second time with the SQL
				// text.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					DaoGcSysAo element = ConvertRecordToObject(row, excludedFieldnames);
					result = element;

					// Handlers are attached only when a single row was found; on the error path no
					// live table is kept even though the active flag stays set.
					if (_registerEvents)
					{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
						_con = connection;
					}
				}
				else
				{
					string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trace.Error(msgRetrieveError => { return error; });
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception exc)
			{
				string error = String.Format(errCommonError2, exc.Message, sql);
				trace.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}

			trace.Debug(msg => { return logInfoEnd2; });
			return result;
		}



        /// <summary>
        /// Helping method to convert a record to a Dao object.
        /// </summary>
        /// <param name="row">The data row</param>
        /// <param name="excludedFieldnames">The fields to be excluded in the mapping</param>
        /// <returns>The retrieved Dao entity</returns>
		private DaoGcSysAo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => { return logInfoBeg2; });

			// Callers may pass null; substituting the shared empty list means every field is
			// mapped.
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}

			DaoGcSysAo result = null;
			try
			{
				result = new DaoGcSysAo();
				// Each excluded field is left at the entity's default value instead of being read,
				// so the row need not contain that column.
				if (!excludedFieldnames.Contains("hrdwr_id")) result.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
				if (!excludedFieldnames.Contains("adhref")) result.Adhref = GetInt32FromDbField("adhref", row);
				if (!excludedFieldnames.Contains("status")) result.Status = GetInt32FromDbField("status", row);
				if (!excludedFieldnames.Contains("exclusive")) result.Exclusive = GetBooleanFromDbField("exclusive", row);
				if (!excludedFieldnames.Contains("type")) result.Type = GetInt32FromDbField("type", row);
				if (!excludedFieldnames.Contains("chanformat")) result.Chanformat = GetInt32FromDbField("chanformat", row);
				if (!excludedFieldnames.Contains("fracfs_value")) result.Fracfs_value = GetDoubleFromDbField("fracfs_value", row);
				if (!excludedFieldnames.Contains("rawvalue")) result.Rawvalue = GetInt32FromDbField("rawvalue", row);
				if (!excludedFieldnames.Contains("rampable")) result.Rampable = GetBooleanFromDbField("rampable", row);
				if (!excludedFieldnames.Contains("datatype")) result.Datatype = GetInt32FromDbField("datatype", row);
				if (!excludedFieldnames.Contains("use_failsafe")) result.Use_failsafe = GetBooleanFromDbField("use_failsafe", row);
				if (!excludedFieldnames.Contains("failsafe_value")) result.Failsafe_value = GetDoubleFromDbField("failsafe_value", row);
			}
			catch (Exception exc)
			{
				string error = String.Format(errCommonError2, exc.Message, "n.a.");
				trace.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error,exc);
			}
			trace.Debug(msg => { return logInfoEnd2; });
			return result; 
		}

	    /// <summary>
        /// Updates (or inserts if nonexisting) a dao entity on the database.
        /// </summary>
	    /// <param name="obj">The dao entity</param>
        /// <returns>true, after successful operation, otherwise false</returns>
	    public bool UpdateObject(DaoGcSysAo obj)
	    {
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => { return logInfoBeg2; });
			trace.Debug(input => {return obj.ToString(); });

			bool result = false;
			string sql = string.Empty;

			try
			{
				SqlUpdateBuilder update = new SqlUpdateBuilder(dbTable);

				// hrdwr_id is added with the extra true argument, unlike every other field, which
				// marks it as the key the update is matched on rather than a plain value; only
				// fields flagged as used on the entity are written.
				if (obj.IsFieldUsed("hrdwr_id")) update.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
				if (obj.IsFieldUsed("adhref")) update.AddValueField("adhref", obj.Adhref);
				if (obj.IsFieldUsed("status")) update.AddValueField("status", obj.Status);
				if (obj.IsFieldUsed("exclusive")) update.AddValueField("exclusive", obj.Exclusive);
				if (obj.IsFieldUsed("type")) update.AddValueField("type", obj.Type);
				if (obj.IsFieldUsed("chanformat")) update.AddValueField("chanformat", obj.Chanformat);
				if (obj.IsFieldUsed("fracfs_value")) update.AddValueField("fracfs_value", obj.Fracfs_value);
				if (obj.IsFieldUsed("rawvalue")) update.AddValueField("rawvalue", obj.Rawvalue);
				if (obj.IsFieldUsed("rampable")) update.AddValueField("rampable", obj.Rampable);
				if (obj.IsFieldUsed("datatype")) update.AddValueField("datatype", obj.Datatype);
				if (obj.IsFieldUsed("use_failsafe")) update.AddValueField("use_failsafe", obj.Use_failsafe);
				if (obj.IsFieldUsed("failsafe_value")) update.AddValueField("failsafe_value", obj.Failsafe_value);
			
				sql = update.ToString();
				trace.Debug(msg => { return string.Format(logInfoSql, sql); });
				// Reaching this line means success; every failure throws DaoGcCommonException, so
				// the method never actually returns false.
				connection.ExecuteNonQuery(update);
				result = true;
			}
			catch (Exception exc)
			{
				result = false;
				string error = String.Format(errCommonError2, exc.Message, sql);
				trace.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}

			trace.Debug(msg => { return logInfoEnd2; });
			return result;

	    }
	    
        /// <summary>
		/// Inserts a dao entity on the database.
        /// </summary>
	    /// <param name="obj">The dao entity</param>
        /// <returns>true, after successful operation, otherwise false</returns>
	    public bool InsertObject(DaoGcSysAo obj)
		{
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => { return logInfoBeg2; });
			trace.Debug(input => { return obj.ToString(); });

			bool result = false;
			string sql = string.Empty;

			try
			{
				SqlInsertBuilder insert = new SqlInsertBuilder(dbTable);

				// Only fields flagged as used are inserted; columns left out take whatever the
				// database supplies for them.
				if (obj.IsFieldUsed("hrdwr_id")) insert.AddValueField("hrdwr_id", obj.Hrdwr_id);
				if (obj.IsFieldUsed("adhref")) insert.AddValueField("adhref", obj.Adhref);
				if (obj.IsFieldUsed("status")) insert.AddValueField("status", obj.Status);
				if (obj.IsFieldUsed("exclusive")) insert.AddValueField("exclusive", obj.Exclusive);
				if (obj.IsFieldUsed("type")) insert.AddValueField("type", obj.Type);
				if (obj.IsFieldUsed("chanformat")) insert.AddValueField("chanformat", obj.Chanformat);
				if (obj.IsFieldUsed("fracfs_value")) insert.AddValueField("fracfs_value", obj.Fracfs_value);
				if (obj.IsFieldUsed("rawvalue")) insert.AddValueField("rawvalue", obj.Rawvalue);
				if (obj.IsFieldUsed("rampable")) insert.AddValueField("rampable", obj.Rampable);
				if (obj.IsFieldUsed("datatype")) insert.AddValueField("datatype", obj.Datatype);
				if (obj.IsFieldUsed("use_failsafe")) insert.AddValueField("use_failsafe", obj.Use_failsafe);
				if (obj.IsFieldUsed("failsafe_value")) insert.AddValueField("failsafe_value", obj.Failsafe_value);
			
				sql = insert.ToString();
				trace.Debug(msg => { return string.Format(logInfoSql, sql); });
				connection.ExecuteNonQuery(insert);
				result = true;
			}
			catch (Exception exc)
			{
				result = false;
				string error = String.Format(errCommonError2, exc.Message, sql);
				trace.Error(msgRetrieveError => { return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => { return logInfoEnd2; });
			return result;
		}

        /// <summary>
        /// Deletes a dao entity from the database.
        /// </summary>
        /// <param name="obj">The dao entity</param>
        /// <returns>true, after successful operation, otherwise false</returns>
        public bool DeleteObject(DaoGcSysAo obj)
        {
			CS3Trace trace = OBJECT.CS3Trace(this);
			trace.Debug(msg => { return logInfoBeg2; });
			trace.Debug(input => { return obj.ToString(); });

			bool result = false;
			string sql = "";

			try
			{
				SqlDeleteBuilder delete = new SqlDeleteBuilder(dbTable);

				// Rows are deleted by hrdwr_id alone; all other fields of the entity are ignored.
				delete.AddValueArgument("hrdwr_id", obj.Hrdwr_id);


				sql = delete.ToString();
				trace.Debug(msg => { return string.Format(logInfoSql, sql); });
				connection.ExecuteNonQuery(delete);
				result = true;
			}
			catch (Exception exc)
			{
				result = false;
				string error = String.Format(errCommonError2, exc.Message, sql);
				trace.Error(msgRetrieveError => {return error; });
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}
			trace.Debug(msg => { return logInfoEnd2; });
			return result;	
		}

	    /// <summary>
	    /// Create a new Dao entity. Higher level of abstraction than a constructor, to be independent of a specific solution.
	    /// </summary>
	    /// <returns>Returns an instance of a DaoGcSysAo entity.</returns>
	    public DaoGcSysAo CreateObject()
	    {
	        return new DaoGcSysAo();
	    }
		
		/// <summary>
		/// Reads an object from the database.
		/// </summary>
		/// <param name="identifier">The criteria</param>
		/// <param name="excludedFieldnames">The fields to be excluded in the sql-select clause</param>
        /// <returns>The found entity</returns>
	    public DaoGcSysAo ReadActiveObject(DaoGcSysAoPrimaryKey identifier, IList<string> excludedFieldnames)
	    {
	        // One accessor keeps a single live table in _table and _con, so a second active query
	        // would overwrite the first and leave its handlers attached; this guard refuses it.
	        // The flag is never reset here, so the accessor stays in active mode afterwards.
	        if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
		    _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
	    }

        /// <summary>
        /// Queries a list of Dao entities meeting the specified criteria.
        /// </summary>
        /// <param name="identifier">The specified criteria</param>
        /// <param name="excludedFieldnames">The fields to be excluded in the sql-select clause</param>
        /// <returns>The found entities</returns>
        public IList<DaoGcSysAo> QueryActiveList(DaoGcSysAoPrimaryKey identifier, IList<string> excludedFieldnames)
	    {
            // Same single-active-query rule as ReadActiveObject: the flag must be set before
            // QueryList runs, because QueryList decides from it whether to build an active table
            // and attach the row handlers.
            if (_registerEvents) throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
	        // Kept so the row event handlers later map changed rows with the same exclusions as
	        // the original query; a null list is tolerated because ConvertRecordToObject replaces
	        // null with the shared empty list.
	        _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
	    }

        #region ActiveObject change handling

        #region RowChanged RowDeleted

        /// <summary>
        /// Handles the RowChanged event.
        /// </summary>
        /// <param name="sender">event originator</param>
        /// <param name="e">event data</param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null)
            {
                // RowChanged fires for several row states; only Modified and Added rows are turned
                // into Update and Insert notices, and other states are ignored.
                if (row.RowState == DataRowState.Modified)
                {
                    // Conversion errors here are not caught locally and propagate to whoever
                    // raised the table event.
                    DaoGcSysAo updatedEntity = ConvertRecordToObject(row, this._excludedFieldnames);
                    if (DaoUpdateEvent != null)
                    {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAo>(updatedEntity, ActiveDataNotificationType.Update));
                    }
                }
				else if (row.RowState == DataRowState.Added)
				{
					DaoGcSysAo insertedEntity = ConvertRecordToObject(row, this._excludedFieldnames);
					if (DaoUpdateEvent != null)
					{
						DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAo>(insertedEntity, ActiveDataNotificationType.Insert));
					}
				}
			}
        }

        /// <summary>
        /// Handles the RowDeleted event.
        /// </summary>
        /// <param name="sender">event originator</param>
        /// <param name="e">event data</param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null)
            {
                // A deleted row's current values can no longer be read, so the entity is built
                // from the row's original version.
                if (row.RowState == DataRowState.Deleted)
                {
                    DaoGcSysAo deletedEntity = mapOriginalPrimaryKeyToDao(row);
                    if (DaoUpdateEvent != null)
                    {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysAo>(deletedEntity, ActiveDataNotificationType.Delete));
                    }
                }
            }
        }

        /// <summary>
        /// Helping method to map the primary key of the database record.
        /// </summary>
        /// <param name="row">The data row</param>
        /// <returns>The dao entity with the primary key</returns>
        private static DaoGcSysAo mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only the key is filled in; delete notices carry just hrdwr_id and leave the other
            // fields at their defaults.
            DaoGcSysAo dao = new DaoGcSysAo();
            dao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            return dao;
        }

        #endregion

        private const string dbTable = "sys_ao";

        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Static and shared by all instances, so it must never be modified; it is both the default
        /// exclusion list and the null replacement.
        /// </summary>
        private static List<string> emptyList = new List<string>();
        private IList<string> _excludedFieldnames = emptyList;

        private DataTable _table;

        private RtrdbConnection _con;

        private bool _registerEvents;
        
        #region Event

        /// <summary>
        /// Implements the DaoUpdateEvent.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysAo>> DaoUpdateEvent;

        #endregion

        #endregion

        #region Additional "overloads" methods



        /// <summary>
        /// Method to query an active list of GcBL.DataAccess.DaoGcSysAo entities with the identifer as
        /// a search criteria.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns>The retrieved entities</returns>
        public IList<DaoGcSysAo> QueryActiveList(DaoGcSysAoPrimaryKey identifier)
        {
            // Passing the empty list means no field is excluded, so full entities are returned.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Method to read an active GcBL.DataAccess.DaoGcSysAo entity with the identifer as
        /// a search criteria.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns>The retrieved entity</returns>
        public DaoGcSysAo ReadActiveObject(DaoGcSysAoPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Method to query a list of GcBL.DataAccess.DaoGcSysAo entities with the identifer as
        /// a search criteria.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns>The retrieved entities</returns>
        public IList<DaoGcSysAo> QueryList(DaoGcSysAoPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Method to read a GcBL.DataAccess.DaoGcSysAo entity with the identifer as
        /// a search criteria.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns>The retrieved entity</returns>
        public DaoGcSysAo ReadObject(DaoGcSysAoPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        #endregion

        /// <summary>
        /// Only an accessor that registered an active query holds _table; detaching both handlers
        /// before RemoveActiveTable stops late row events from reaching a disposed accessor, and
        /// clearing _table makes a second Dispose do nothing.
        /// </summary>
        public override void Dispose()
        {
		    if (_table!=null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _con.RemoveActiveTable(_table);
                _table = null;
                _con = null;
            }
        }
    }
}

#pragma warning restore 1591
