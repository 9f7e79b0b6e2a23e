#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// The implementation of the DaoGcSysDoAccess Class.<br/>
	//  Table 'sys_do' contains probably digital output values for hardware. 
	/// </summary>
    internal class DaoGcSysDoAccessor : DBAccessBase, ITableAccessorEx<DaoGcSysDo, DaoGcSysDoPrimaryKey>, IActiveTableAccessor<DaoGcSysDo, DaoGcSysDoPrimaryKey>
    {
		private Logging log = Logging.GetInstance();

		/// <summary>
		/// Constant for logging and sql statement.
		/// </summary>
		private const string dbTable = "sys_do";

		#region Member
        /// <summary>
        /// Datatable member for active access..
        /// </summary>
        private DataTable _table;

        /// <summary>
        /// Connection member for active access..
        /// </summary>
        private RtrdbConnection _con;

        /// <summary>
        /// Information if events are registered or not
        /// </summary>
        private bool _registerEvents = false;

        /// <summary>
        /// List of fieldnames that shall not be read from db.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Empty list, use for perfomance
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Event if any update happend on dao
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysDo>> DaoUpdateEvent;
		#endregion Member

		/// <summary>
		/// Select multiple records and delivers the DAO records as list.
		/// </summary>
		/// <param name="identifier">The search criteria primary key.</param>
		/// <param name="excludedFieldnames">List of fieldnames that shall not by read from db.<br/> 
		/// If list is null or empty ALL fields are read.</param>
		public IList<DaoGcSysDo> QueryList(DaoGcSysDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trc = this.CS3Trace();
			trc.Debug(msg => this.logInfoBeg2);
			//
			var retListDao = new List<DaoGcSysDo>();
			int loopIdx = 0;
			string sql = string.Empty;
			try
			{
				// build select statement with given fields.
				var sqb = new SqlSelectBuilder(dbTable);
				// Key columns go into the WHERE clause before any select field is added; when
				// nothing is excluded no select field is added at all, and the builder is left to
				// read every column.
				sqb.AddKeyBase(identifier);
				// A null or empty exclusion list skips this whole block, so all columns are read.
				// A non-empty list names each remaining column explicitly, and a column added here
				// without a matching line in ConvertRecordToObject is read but never mapped.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id")) { sqb.AddSelectField("hrdwr_id"); }
					if (!excludedFieldnames.Contains("adhref")) { sqb.AddSelectField("adhref"); }
					if (!excludedFieldnames.Contains("status")) { sqb.AddSelectField("status"); }
					if (!excludedFieldnames.Contains("exclusive")) { sqb.AddSelectField("exclusive"); }
					if (!excludedFieldnames.Contains("type")) { sqb.AddSelectField("type"); }
					if (!excludedFieldnames.Contains("chanformat")) { sqb.AddSelectField("chanformat"); }
					if (!excludedFieldnames.Contains("value")) { sqb.AddSelectField("value"); }
					if (!excludedFieldnames.Contains("pulse_duration")) { sqb.AddSelectField("pulse_duration"); }
					if (!excludedFieldnames.Contains("pulse_polarity_neg")) { sqb.AddSelectField("pulse_polarity_neg"); }
					if (!excludedFieldnames.Contains("dotimerref")) { sqb.AddSelectField("dotimerref"); }
					if (!excludedFieldnames.Contains("use_failsafe")) { sqb.AddSelectField("use_failsafe"); }
					if (!excludedFieldnames.Contains("failsafe_value")) { sqb.AddSelectField("failsafe_value"); }
					if (!excludedFieldnames.Contains("scanrate")) { sqb.AddSelectField("scanrate"); }
				}
				sql = sqb.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));

				// get datatable
				System.Data.DataTable table = null;
				// The static or active table choice depends on _registerEvents, which only the
				// active entry points set before calling this method. A plain QueryList on an
				// accessor that already ran an active query therefore also opens an active table.
				if (!this._registerEvents) { table = this.connection.CreateStaticTable(sqb); }
				else { table = this.connection.CreateActiveTable(sqb); }
				trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

				// unfold results.
				int recordIsValidCounter = 0;
				// loopIdx is declared outside the try so the outer catch can report the row that
				// was being read when the failure happened.
				for (loopIdx = 0; loopIdx < table.Rows.Count; loopIdx++)
				{
					// one row.
					var row = table.Rows[loopIdx];
					// The element is created before the mapping so the catch below still has an
					// object to flag as invalid and add to the list.
					var element = new DaoGcSysDo();
					try
					{
						// map to dao
						element = ConvertRecordToObject(row, excludedFieldnames);
						retListDao.Add(element);
					}
					catch (Exception ex)
					{
						// if result is not valid 
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, ex.Message, loopIdx.ToString(), sql);
						retListDao.Add(element);
						// Despite its name, this counter holds the number of invalid rows. A bad
						// row does not abort the query; it is returned with RecordIsValid false,
						// so callers must check that flag on every element.
						recordIsValidCounter++;
						trc.Warn(msg => element.RecordIsInvalidInfo);
					}

				}

				// The failures are summarised once at error level after the loop, while each bad
				// row above is only a warning.
				if (recordIsValidCounter > 0)
				{
					// if at least one result is not valid
					trc.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}

                // Handlers are attached only after every row has been mapped, so loading the rows
                // raises no change events. _table and _con are kept so Dispose can detach the
                // handlers and release the active table later.
                if (this._registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                    _con = this.connection;
                }
			}
			catch (Exception e)
			{
				// Fehlerfall.
				string error = string.Format(errCommonErrorLoop2, e.Message, loopIdx.ToString(), sql);

				// Every failure is traced, written to the event log with the SQL, and rethrown
				// wrapped in DaoGcCommonException; callers never receive a raw ADO.NET exception
				// from here.
				trc.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trc.Debug(msg => this.logInfoEnd2);
			return retListDao;
		}

		/// <summary>
		/// Select unique record. If no records are found or more than one is found an exception will be thrown.
		/// </summary>
		/// <param name="identifier">The search criteria primary key.</param>
		/// <param name="excludedFieldnames">List of fieldnames that shall not by read from db.<br/> 
		/// If list is null or empty ALL fields are read.</param>
		/// <exception cref="DaoGcCommonException">Thrown if any error occurs.</exception>
		public DaoGcSysDo ReadObject(DaoGcSysDoPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			CS3Trace trc = this.CS3Trace();
			trc.Debug(msg => this.logInfoBeg2);
			//
			string sql = string.Empty;
			DaoGcSysDo retDao = null;
			try
			{
				// build select statement with given fields.
				var sqb = new SqlSelectBuilder(dbTable);
				sqb.AddKeyBase(identifier);
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if (!excludedFieldnames.Contains("hrdwr_id")) { sqb.AddSelectField("hrdwr_id"); }
					if (!excludedFieldnames.Contains("adhref")) { sqb.AddSelectField("adhref"); }
					if (!excludedFieldnames.Contains("status")) { sqb.AddSelectField("status"); }
					if (!excludedFieldnames.Contains("exclusive")) { sqb.AddSelectField("exclusive"); }
					if (!excludedFieldnames.Contains("type")) { sqb.AddSelectField("type"); }
					if (!excludedFieldnames.Contains("chanformat")) { sqb.AddSelectField("chanformat"); }
					if (!excludedFieldnames.Contains("value")) { sqb.AddSelectField("value"); }
					if (!excludedFieldnames.Contains("pulse_duration")) { sqb.AddSelectField("pulse_duration"); }
					if (!excludedFieldnames.Contains("pulse_polarity_neg")) { sqb.AddSelectField("pulse_polarity_neg"); }
					if (!excludedFieldnames.Contains("dotimerref")) { sqb.AddSelectField("dotimerref"); }
					if (!excludedFieldnames.Contains("use_failsafe")) { sqb.AddSelectField("use_failsafe"); }
					if (!excludedFieldnames.Contains("failsafe_value")) { sqb.AddSelectField("failsafe_value"); }
					if (!excludedFieldnames.Contains("scanrate")) { sqb.AddSelectField("scanrate"); }
				}
				sql = sqb.ToString();

				System.Data.DataTable table = null;
				if (!this._registerEvents) { table = this.connection.CreateStaticTable(sqb); }
				else { table = this.connection.CreateActiveTable(sqb); }

				trc.Info(msg => string.Format(logInfoCnt, table.Rows.Count));
				// Exactly one row is required. Zero rows or duplicates throw, and that exception
				// is caught by the outer catch and wrapped a second time.
				if (table.Rows.Count == 1)
				{
					var row = table.Rows[0];
					DaoGcSysDo record = ConvertRecordToObject(row, excludedFieldnames);
					retDao = record;
                    // Handlers are attached only on a unique hit. If the count check fails, the
                    // active table is already created but never kept in _table, so Dispose cannot
                    // remove it.
                    if (this._registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                        _con = this.connection;
                    }
				}
				else
				{
					string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trc.Error(msgRetrieveError => error);
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}

			}
			catch (Exception e)
			{
				// Fehlerfall.
				string error = string.Format(errCommonError2, e.Message, sql);
				trc.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trc.Debug(msg => this.logInfoEnd2);
			return retDao;
		}

		/// <summary>
		/// Helper is maps one row to dao with the checks and methods of the base DBAccessBase.
		/// </summary>
		private DaoGcSysDo ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trc = this.CS3Trace();
			trc.Debug(msg => this.logInfoBeg2);
			// Null is treated as an empty list, so a null exclusion list maps every field.
			if (excludedFieldnames == null) { excludedFieldnames = emptyList; }
			DaoGcSysDo retDao = null;
			try
			{

				retDao = new DaoGcSysDo();
                // A field that is excluded stays at the default set by the DAO constructor, so
                // callers cannot tell a skipped field from a stored default.
                if (!excludedFieldnames.Contains("hrdwr_id")) { retDao.Hrdwr_id = GetStringFromDbField("hrdwr_id", row); }
                if (!excludedFieldnames.Contains("adhref")) { retDao.Adhref = GetInt32FromDbField("adhref", row); }
                if (!excludedFieldnames.Contains("status")) { retDao.Status = GetInt32FromDbField("status", row); }
                if (!excludedFieldnames.Contains("exclusive")) { retDao.Exclusive = this.GetBooleanFromDbField("exclusive", row); }
                if (!excludedFieldnames.Contains("type")) { retDao.Type = GetInt32FromDbField("type", row); }
                if (!excludedFieldnames.Contains("chanformat")) { retDao.Chanformat = GetInt32FromDbField("chanformat", row); }
                if (!excludedFieldnames.Contains("value")) { retDao.Value = this.GetBooleanFromDbField("value", row); }
                if (!excludedFieldnames.Contains("pulse_duration")) { retDao.Pulse_duration = GetInt32FromDbField("pulse_duration", row); }
                if (!excludedFieldnames.Contains("pulse_polarity_neg")) { retDao.Pulse_polarity_neg = GetInt32FromDbField("pulse_polarity_neg", row); }
                if (!excludedFieldnames.Contains("dotimerref")) { retDao.Dotimerref = GetInt32FromDbField("dotimerref", row); }
                if (!excludedFieldnames.Contains("use_failsafe")) { retDao.Use_failsafe = this.GetBooleanFromDbField("use_failsafe", row); }
                if (!excludedFieldnames.Contains("failsafe_value")) { retDao.Failsafe_value = this.GetBooleanFromDbField("failsafe_value", row); }
                if (!excludedFieldnames.Contains("scanrate")) { retDao.Scanrate = GetInt32FromDbField("scanrate", row); }

			}
			catch (Exception e)
			{
				// Fehlerfall.
				string error = string.Format(errCommonError2, e.Message, "n.a.");
				trc.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trc.Debug(msg => this.logInfoEnd2);
			return retDao;
		}

		/// <summary>
		/// Update record in database.
		/// </summary>
		public bool UpdateObject(DaoGcSysDo obj)
		{
			CS3Trace trc = this.CS3Trace();
			trc.Debug(msg => this.logInfoBeg2);
			trc.Debug(input => obj.ToString());
			//
			bool ret = false;
			string sql = string.Empty;
			try
			{
				SqlUpdateBuilder sqb = new SqlUpdateBuilder(dbTable);
				// The third argument is true only for hrdwr_id. It marks hrdwr_id as the key that
				// selects the row, which makes it the only column that cannot be changed through
				// an update.
				if (obj.IsFieldUsed("hrdwr_id")) { sqb.AddValueField("hrdwr_id", obj.Hrdwr_id, true); }
				if (obj.IsFieldUsed("adhref")) { sqb.AddValueField("adhref", obj.Adhref, false); }
				if (obj.IsFieldUsed("status")) { sqb.AddValueField("status", obj.Status, false); }
				if (obj.IsFieldUsed("exclusive")) { sqb.AddValueField("exclusive", obj.Exclusive, false); }
				if (obj.IsFieldUsed("type")) { sqb.AddValueField("type", obj.Type, false); }
				if (obj.IsFieldUsed("chanformat")) { sqb.AddValueField("chanformat", obj.Chanformat, false); }
				if (obj.IsFieldUsed("value")) { sqb.AddValueField("value", obj.Value, false); }
				if (obj.IsFieldUsed("pulse_duration")) { sqb.AddValueField("pulse_duration", obj.Pulse_duration, false); }
				if (obj.IsFieldUsed("pulse_polarity_neg")) { sqb.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg, false); }
				if (obj.IsFieldUsed("dotimerref")) { sqb.AddValueField("dotimerref", obj.Dotimerref, false); }
				if (obj.IsFieldUsed("use_failsafe")) { sqb.AddValueField("use_failsafe", obj.Use_failsafe, false); }
				if (obj.IsFieldUsed("failsafe_value")) { sqb.AddValueField("failsafe_value", obj.Failsafe_value, false); }
				if (obj.IsFieldUsed("scanrate")) { sqb.AddValueField("scanrate", obj.Scanrate, false); }
				sql = sqb.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));
				//
				this.connection.ExecuteNonQuery(sqb);
				// The return value is true on success, and every failure throws instead. Callers
				// therefore never see false, and the number of affected rows is not checked, so an
				// update that matches no row still returns true.
				ret = true;
			}
			catch (Exception e)
			{
				// Fehlerfall.
				ret = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				trc.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trc.Debug(msg => this.logInfoEnd2);
			return ret;
		}

		/// <summary>
		/// Insert record into database.
		/// </summary>
		public bool InsertObject(DaoGcSysDo obj)
		{
			CS3Trace trc = this.CS3Trace();
			trc.Debug(msg => this.logInfoBeg2);
			trc.Debug(input => obj.ToString());
			//
			bool ret = false;
			string sql = string.Empty;
			try
			{
				SqlInsertBuilder sqb = new SqlInsertBuilder(dbTable);
				// As with updates, only used fields are inserted; columns left out take whatever
				// value the database gives them.
				if (obj.IsFieldUsed("hrdwr_id")) { sqb.AddValueField("hrdwr_id", obj.Hrdwr_id); }
				if (obj.IsFieldUsed("adhref")) { sqb.AddValueField("adhref", obj.Adhref); }
				if (obj.IsFieldUsed("status")) { sqb.AddValueField("status", obj.Status); }
				if (obj.IsFieldUsed("exclusive")) { sqb.AddValueField("exclusive", obj.Exclusive); }
				if (obj.IsFieldUsed("type")) { sqb.AddValueField("type", obj.Type); }
				if (obj.IsFieldUsed("chanformat")) { sqb.AddValueField("chanformat", obj.Chanformat); }
				if (obj.IsFieldUsed("value")) { sqb.AddValueField("value", obj.Value); }
				if (obj.IsFieldUsed("pulse_duration")) { sqb.AddValueField("pulse_duration", obj.Pulse_duration); }
				if (obj.IsFieldUsed("pulse_polarity_neg")) { sqb.AddValueField("pulse_polarity_neg", obj.Pulse_polarity_neg); }
				if (obj.IsFieldUsed("dotimerref")) { sqb.AddValueField("dotimerref", obj.Dotimerref); }
				if (obj.IsFieldUsed("use_failsafe")) { sqb.AddValueField("use_failsafe", obj.Use_failsafe); }
				if (obj.IsFieldUsed("failsafe_value")) { sqb.AddValueField("failsafe_value", obj.Failsafe_value); }
				if (obj.IsFieldUsed("scanrate")) { sqb.AddValueField("scanrate", obj.Scanrate); }
				sql = sqb.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));
				//
				this.connection.ExecuteNonQuery(sqb);
				ret = true;
			}
			catch (Exception e)
			{
				// Fehlerfall. 
				ret = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				trc.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trc.Debug(msg => this.logInfoEnd2);
			return ret;
		}

		/// <summary>
		/// Delete record in database.
		/// </summary>
		public bool DeleteObject(DaoGcSysDo obj)
		{
			CS3Trace trc = this.CS3Trace();
			trc.Debug(msg => this.logInfoBeg2);
			trc.Debug(input => obj.ToString());
			//
			bool ret = false;
			string sql = "";
			try
			{
				SqlDeleteBuilder sqb = new SqlDeleteBuilder(dbTable);
				// Rows are deleted by hrdwr_id alone; all other fields of the DAO are ignored.
				sqb.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
				sql = sqb.ToString();
				trc.Debug(msg => string.Format(logInfoSql, sql));
				//
				this.connection.ExecuteNonQuery(sqb);
				ret = true;
			}
			catch (Exception e)
			{
				// Fehlerfall. 
				ret = false;
				string error = string.Format(errCommonError2, e.Message, sql);
				trc.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trc.Debug(msg => this.logInfoEnd2);
			return ret;
		}

		/// <summary>
		/// Create and delivers new dao object.
		/// </summary>
		public DaoGcSysDo CreateObject()
		{
			DaoGcSysDo retDao = new DaoGcSysDo();
			return retDao;
		}

        #region IActiveTableAccessor implementation

        /// <summary>
        /// Select unique record and read additional events for active updates. If no records are found or more than one is found an exception will be thrown.
        /// </summary>
        /// <param name="identifier">The search criteria primary key.</param>
        /// <exception cref="DaoGcCommonException">Thrown if any error occurs.</exception>
        public DaoGcSysDo ReadActiveObject(DaoGcSysDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One accessor holds at most one active table and one handler pair, so a second active
            // query is refused with a plain Exception, not a DaoGcCommonException.
            if (this._registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            // The flag is set before the read and is never reset, even if the read throws. After a
            // failed active query this accessor refuses any further active query.
            this._registerEvents = true;
            // The same list is kept so that later change events map rows with the same exclusions
            // as the first read.
            this._excludedFieldnames = excludedFieldnames;
            return this.ReadObject(identifier, excludedFieldnames);
        }


        /// <summary>
        /// Select multiple records and delivers the DAO records as list and read additional events for active updates.
        /// </summary>
        /// <param name="identifier">The search criteria primary key.</param>
        /// <param name="excludedFieldnames">List of fieldnames that shall not by read from db.<br/> 
        /// If list is null or empty ALL fields are read.</param>
        public IList<DaoGcSysDo> QueryActiveList(DaoGcSysDoPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (this._registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            this._registerEvents = true;
            this._excludedFieldnames = excludedFieldnames;
            return this.QueryList(identifier, excludedFieldnames);
        }
        #endregion

        #region IActiveTableAccessor Members

        ///<summary>
        /// Raises the update event with the Dao object filled with the information of the changed or added row.
        /// </summary>
        /// <param name="sender">Sender table</param>
        /// <param name="e">Row change event arguments.</param>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only Modified and Added states raise events. Other states, such as Unchanged after
            // AcceptChanges, are ignored.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                // A mapping failure here throws out of the DataTable event and reaches whoever
                // changed the table, not the subscribers.
                DaoGcSysDo dao = ConvertRecordToObject(row, this._excludedFieldnames);

                // Subscribers are read and invoked without a local copy. An unsubscribe on another
                // thread between the null check and the call can cause a NullReferenceException.
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDo>(dao, ActiveDataNotificationType.Update));
                }
            }

            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSysDo dao = ConvertRecordToObject(row, this._excludedFieldnames);

                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDo>(dao, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Raises the update event with the Dao primary key filled with the information of the deleted row.
        /// </summary>
        /// <param name="sender">Sender table</param>
        /// <param name="e">Row change event arguments.</param>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // Current values of a deleted row cannot be read, so the key comes from the
                // original version. The DAO sent to subscribers then carries only hrdwr_id.
                DaoGcSysDo dao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysDo>(dao, ActiveDataNotificationType.Delete));
                }

            }

        }

        /// <summary>
        /// Maps the original record states primary key to Dao-PK.
        /// </summary>
        /// <param name="row">Dao record</param>
        private static DaoGcSysDo mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only the key is filled; every other property keeps its constructor default.
            return new DaoGcSysDo
            {
                Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),

            };
        }
        #endregion IActiveTableAccessor Members

        #region IDispose Members


        public override void Dispose()
        {
            // unregister events before removing.
            if (this._table != null)
            {
                // Removing a new delegate works because delegate equality compares the target and
                // the method, so these lines detach the handlers added in the queries.
                this._table.RowChanged -= new DataRowChangeEventHandler(this.table_RowChanged);
                this._table.RowDeleted -= new DataRowChangeEventHandler(this.table_RowDeleted);
                // The active table is handed back to the connection that created it, which is why
                // _con is kept together with _table.
                this._con.RemoveActiveTable(_table);
                // Clearing both fields makes a second Dispose call do nothing. _registerEvents
                // stays true, so this accessor still cannot run another active query.
                this._table = null;
                this._con = null;
            }

        }
        #endregion

        /// <summary>
        /// Overloaded helper method, no excluded fields.
        /// </summary>
        public IList<DaoGcSysDo> QueryActiveList(DaoGcSysDoPrimaryKey identifier)
        {
            // The shared empty list is passed, so every field is read; it must never be modified.
            return this.QueryActiveList(identifier, emptyList);
        }
        /// <summary>
        /// Overloaded helper method, no excluded fields.
        /// </summary>
        public DaoGcSysDo ReadActiveObject(DaoGcSysDoPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }
        /// <summary>
        /// Overloaded helper method, no excluded fields.
        /// </summary>
        public IList<DaoGcSysDo> QueryList(DaoGcSysDoPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }
        /// <summary>
        /// Overloaded helper method, no excluded fields.
        /// </summary>
        public DaoGcSysDo ReadObject(DaoGcSysDoPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }
	}
}
