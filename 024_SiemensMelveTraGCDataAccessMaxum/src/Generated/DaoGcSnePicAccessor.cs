/*
 * Maps rows of the sne_pic table to DaoGcSnePic objects and back. It builds select, update, insert
 * and delete statements with SQL builder classes and runs them on the inherited connection. Reads
 * go through QueryList or ReadObject. Each one builds a select keyed by the given primary key,
 * optionally narrowed to the columns not excluded, loads a DataTable and converts rows with
 * ConvertRecordToObject. The active variants set _registerEvents first, so the loaded table is
 * kept in _table with row handlers attached, and later row changes are raised as DaoUpdateEvent
 * notifications; Dispose detaches them. Every failure is logged and rethrown as
 * DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Implements ITableAccessorEx for sne_pic on top of DBAccessBase, which supplies the
    /// connection and the GetXxxFromDbField readers used below.
    /// </summary>
    internal class DaoGcSnePicAccessor : DBAccessBase, ITableAccessorEx<DaoGcSnePic, DaoGcSnePicPrimaryKey>
    {
        #region Query

        /// <summary>
        /// Returns every row matching the key. A row that fails to convert is not dropped: a blank
        /// DaoGcSnePic marked RecordIsValid = false, carrying the error text, is added in its
        /// place. So the list has as many entries as the table has rows, and one error line reports
        /// how many were invalid.
        /// </summary>
        public IList<DaoGcSnePic> QueryList(DaoGcSnePicPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            
            IList<DaoGcSnePic> result = new List<DaoGcSnePic>();
            int rowCounter = 0;
            string sql = string.Empty;

            try
            {
				// When excludedFieldnames is null or empty, no select field is added at all and
				// the column list is left to the builder; otherwise each of the eight known
				// columns is added unless excluded.
				SqlSelectBuilder selectBuilderAccountingInfos = new SqlSelectBuilder(dbTable);
                selectBuilderAccountingInfos.AddKeyBase(identifier);

                // Example: excluding "name" and "status" selects hrdwr_id, address, type, number,
                // revision and serial_number, which is six columns.
                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {		
					if (!excludedFieldnames.Contains("hrdwr_id"))
						selectBuilderAccountingInfos.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("address"))
						selectBuilderAccountingInfos.AddSelectField("address");
					if (!excludedFieldnames.Contains("type"))
						selectBuilderAccountingInfos.AddSelectField("type");
					if (!excludedFieldnames.Contains("number"))
						selectBuilderAccountingInfos.AddSelectField("number");
					if (!excludedFieldnames.Contains("name"))
						selectBuilderAccountingInfos.AddSelectField("name");
					if (!excludedFieldnames.Contains("revision"))
						selectBuilderAccountingInfos.AddSelectField("revision");
					if (!excludedFieldnames.Contains("serial_number"))
						selectBuilderAccountingInfos.AddSelectField("serial_number");
					if (!excludedFieldnames.Contains("status"))
						selectBuilderAccountingInfos.AddSelectField("status");
                }

                // sql is kept outside the try so the catch block below can put the statement text
                // into its error message.
                sql = selectBuilderAccountingInfos.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // _registerEvents is set only by QueryActiveList and ReadActiveObject; a plain
                // call loads a static table, an active call loads one whose later row changes are
                // observed through the handlers attached below.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selectBuilderAccountingInfos);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilderAccountingInfos);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts the rows whose conversion threw, not the valid ones.
                int recordIsValidCounter = 0;
                for (rowCounter = 0; rowCounter < table.Rows.Count; rowCounter++)
                {
                    DataRow currentRow = table.Rows[rowCounter];
                    DaoGcSnePic element = new DaoGcSnePic();
                    try
                    {
                        // If conversion throws, element still refers to the blank object created
                        // just above, and that object is flagged and added instead.
                        // ConvertRecordToObject has already logged its own error by then.
                        element = ConvertRecordToObject(currentRow, excludedFieldnames);
                        result.Add(element);
                    }
                    catch (Exception innerException)
                    {
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, innerException.Message, rowCounter.ToString(), sql);
                        result.Add(element);
                        recordIsValidCounter++;
                        trace.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }

                if (recordIsValidCounter > 0)
                {
                    trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after all rows are converted, and the table is stored
                // in _table so Dispose can detach them later.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
                
            }
            catch (Exception innerException)
            {
				// rowCounter names the row being processed at failure time: 0 if the select itself
				// failed, or the row count (for example 3 for three rows) if the failure came
				// after the loop.
				string error = string.Format(errCommonErrorLoop2, innerException.Message, rowCounter.ToString(), sql);
				trace.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, innerException);
            }

            trace.Debug(msg => logInfoEnd2);
            return result;
        }

		/// <summary>
		/// Expects the key to match exactly one row; zero or several rows raise
		/// DaoGcCommonException. That exception is thrown inside the try, so the catch below wraps
		/// it again with errCommonError2, and the caller sees the row-count message as the inner
		/// exception.
		/// </summary>
		public DaoGcSnePic ReadObject(DaoGcSnePicPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            string sql = string.Empty;
            DaoGcSnePic result = null;
                        			
            try
            {
				SqlSelectBuilder selectBuilderAccountingInfos = new SqlSelectBuilder(dbTable);
                selectBuilderAccountingInfos.AddKeyBase(identifier);

                if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
                {		
					if (!excludedFieldnames.Contains("hrdwr_id"))
						selectBuilderAccountingInfos.AddSelectField("hrdwr_id");
					if (!excludedFieldnames.Contains("address"))
						selectBuilderAccountingInfos.AddSelectField("address");
					if (!excludedFieldnames.Contains("type"))
						selectBuilderAccountingInfos.AddSelectField("type");
					if (!excludedFieldnames.Contains("number"))
						selectBuilderAccountingInfos.AddSelectField("number");
					if (!excludedFieldnames.Contains("name"))
						selectBuilderAccountingInfos.AddSelectField("name");
					if (!excludedFieldnames.Contains("revision"))
						selectBuilderAccountingInfos.AddSelectField("revision");
					if (!excludedFieldnames.Contains("serial_number"))
						selectBuilderAccountingInfos.AddSelectField("serial_number");
					if (!excludedFieldnames.Contains("status"))
						selectBuilderAccountingInfos.AddSelectField("status");
        
                }

                sql = selectBuilderAccountingInfos.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(selectBuilderAccountingInfos);
                }
                else
                {
                    table = connection.CreateActiveTable(selectBuilderAccountingInfos);
                }
                trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Handlers are attached and _table is stored only when exactly one row came back.
                if (table.Rows.Count == 1)
                {
                    DataRow currentRow = table.Rows[0];
                    result = ConvertRecordToObject(currentRow, excludedFieldnames);
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);                        
                        _table = table;
                    }
                }
                else
                {
                    // Example: a key matching 0 or 2 rows puts 0 or 2 into the message.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    trace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception innerException)
            {
                string error = string.Format(errCommonError2, innerException.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, innerException);
            }
            trace.Debug(msg => logInfoEnd2);

            return result;
        }
        
		/// <summary>
		/// Builds a new DaoGcSnePic from one DataRow, reading only the columns not listed in
		/// excludedFieldnames; a null list is replaced by the empty one, so all eight columns are
		/// read. The row handlers also call it with _excludedFieldnames, so notifications carry the
		/// same columns as the original active query.
		/// </summary>
		private DaoGcSnePic ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)        {			
		    CS3Trace trace = OBJECT.CS3Trace(this);			
		    trace.Debug(msg => logInfoBeg2);			
		    if (excludedFieldnames == null)				
			    excludedFieldnames = emptyList;						
		    DaoGcSnePic result = null;			
		    try			
		    {   
                result = new DaoGcSnePic();

				// hrdwr_id, address, name, revision and serial_number pass an explicit fallback
				// argument (null or 0), while type, number and status use the overload without
				// one.
				if (!excludedFieldnames.Contains("hrdwr_id"))
					result.Hrdwr_id = base.GetStringFromDbField("hrdwr_id", row, (string)null);
				if (!excludedFieldnames.Contains("address"))
					result.Address = base.GetInt32FromDbField("address", row, 0);
				if (!excludedFieldnames.Contains("type"))
					result.Type = base.GetInt32FromDbField("type", row);
				if (!excludedFieldnames.Contains("number"))
					result.Number = base.GetInt32FromDbField("number", row);
				if (!excludedFieldnames.Contains("name"))
					result.Name = base.GetStringFromDbField("name", row, (string)null);
				if (!excludedFieldnames.Contains("revision"))
					result.Revision = base.GetStringFromDbField("revision", row, (string)null);
				if (!excludedFieldnames.Contains("serial_number"))
					result.Serial_number = base.GetStringFromDbField("serial_number", row, (string)null);
				if (!excludedFieldnames.Contains("status"))
					result.Status = base.GetInt32FromDbField("status", row);

			}
			catch (Exception innerException)
			{
				// No SQL exists at this level, so "n.a." fills the statement slot of the shared
				// message format.
				string error = string.Format(errCommonError2, innerException.Message, "n.a.");
				trace.Error(msg => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, innerException);
			}
			trace.Debug(msg => logInfoEnd2);
			return result;
		}
		#endregion
		#region Write
		/// <summary>
		/// Writes only the fields obj reports through IsFieldUsed. The third AddValueField argument
		/// is true only for hrdwr_id and address, the same pair DeleteObject uses to pick the row.
		/// The method returns true on success; any failure is thrown, so false is never returned to
		/// a caller.
		/// </summary>
		public bool UpdateObject(DaoGcSnePic obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = string.Empty;

            try
            {                
                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);

                if (obj.IsFieldUsed("hrdwr_id")) builder.AddValueField("hrdwr_id", obj.Hrdwr_id, true);
                if (obj.IsFieldUsed("address")) builder.AddValueField("address", obj.Address, true);
                if (obj.IsFieldUsed("type")) builder.AddValueField("type", obj.Type, false);
                if (obj.IsFieldUsed("number")) builder.AddValueField("number", obj.Number, false);
                if (obj.IsFieldUsed("name")) builder.AddValueField("name", obj.Name, false);
                if (obj.IsFieldUsed("revision")) builder.AddValueField("revision", obj.Revision, false);
                if (obj.IsFieldUsed("serial_number")) builder.AddValueField("serial_number", obj.Serial_number, false);
                if (obj.IsFieldUsed("status")) builder.AddValueField("status", obj.Status, false);

                sql = builder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                // Whatever ExecuteNonQuery reports is not inspected; result becomes true as soon
                // as it returns without throwing.
                connection.ExecuteNonQuery(builder);
                result = true;
            }
            catch (Exception innerException)
            {
                result = false;
                string error = string.Format(errCommonError2, innerException.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, innerException);
            }

            trace.Debug(msg => logInfoEnd2);
            return result;
        }  

        /// <summary>
        /// Only fields marked used go into the insert; unused columns are left out of the statement
        /// entirely. As with UpdateObject, success returns true and failure throws.
        /// </summary>
        public bool InsertObject(DaoGcSnePic obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = string.Empty;

            try
            {                
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);

                if (obj.IsFieldUsed("hrdwr_id")) builder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                if (obj.IsFieldUsed("address")) builder.AddValueField("address", obj.Address);
                if (obj.IsFieldUsed("type")) builder.AddValueField("type", obj.Type);
                if (obj.IsFieldUsed("number")) builder.AddValueField("number", obj.Number);
                if (obj.IsFieldUsed("name")) builder.AddValueField("name", obj.Name);
                if (obj.IsFieldUsed("revision")) builder.AddValueField("revision", obj.Revision);
                if (obj.IsFieldUsed("serial_number")) builder.AddValueField("serial_number", obj.Serial_number);
                if (obj.IsFieldUsed("status")) builder.AddValueField("status", obj.Status);

                sql = builder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(builder);
                result = true;
            }
            catch (Exception innerException)
            {
                result = false;
                string error = string.Format(errCommonError2, innerException.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, innerException);
            }

            trace.Debug(msg => logInfoEnd2);
            return result;
        }
        
        /// <summary>
        /// Deletes by hrdwr_id and address alone, whatever fields are marked used on obj; the other
        /// properties play no part.
        /// </summary>
        public bool DeleteObject(DaoGcSnePic obj)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => logInfoBeg2);
            trace.Debug(input => obj.ToString());
            bool result = false;
            string sql = "";

            try
            {               
                //NOTE: Very dangerous! Checkthe Sql-Builder-Syntax after modifications!
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
                builder.AddValueArgument("hrdwr_id", obj.Hrdwr_id);
                builder.AddValueArgument("address", obj.Address);

                sql = builder.ToString();
                trace.Debug(msg => string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(builder);
                result = true;
            }
            catch (Exception innerException)
            {
                result = false;
                string error = string.Format(errCommonError2, innerException.Message, sql);
                trace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, innerException);
            }

            trace.Debug(msg => logInfoEnd2);
            return result;
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <returns></returns>
        public DaoGcSnePic CreateObject()
        {
            return new DaoGcSnePic();
        }

		#endregion
				
        /// <summary>
        /// Reads the active object.
        /// </summary>
        /// <param name="identifier">The activeMeasurementsIdentifier.</param>
        /// <param name="excludedFieldnames">The current excluded fieldnames.</param>
        /// <returns></returns>
        public DaoGcSnePic ReadActiveObject(DaoGcSnePicPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Queries the active list.
        /// </summary>
        /// <param name="identifier">The activeMeasurementsIdentifier.</param>
        /// <param name="excludedFieldnames">The current excluded fieldnames.</param>
        /// <returns></returns>
        public IList<DaoGcSnePic> QueryActiveList(DaoGcSnePicPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }
        /// <summary>
        /// Modified rows become Update notifications and Added rows Insert notifications; rows in
        /// any other state are ignored. A conversion error thrown here propagates out of the
        /// handler to the code that changed the DataTable.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if ((row != null) && (row.RowState == DataRowState.Modified))
            {
                DaoGcSnePic dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSnePic>(dao, ActiveDataNotificationType.Update));
                }
            }
            else if ((row != null) && (row.RowState == DataRowState.Added))
            {
                DaoGcSnePic dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSnePic>(dao, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// The current values of a deleted DataRow cannot be read, so the key is rebuilt from the
        /// row's Original version. The Delete notification therefore carries only hrdwr_id and
        /// address.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if ((row != null) && (row.RowState == DataRowState.Deleted))
            {
				DaoGcSnePic dao = mapOriginalPrimaryKeyToDao(row);

                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSnePic>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }

		/// <summary>
		/// Returns a DaoGcSnePic with only the two key fields set, both read from the Original row
		/// version.
		/// </summary>
		private static DaoGcSnePic mapOriginalPrimaryKeyToDao(DataRow row)
		{
			return new DaoGcSnePic()
            {
			Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row),
			Address = DataConversionHelper.GetInt32FromOriginalDbField("address", row),
            };
        }
        #region ITableAccessor<DaoGcSnePic,DaoGcSnePicPrimaryKey> Member


        /// <summary>
        /// Raised by the row handlers for changes to the active table, with this accessor as sender
        /// and the change kind in the event args.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSnePic>> DaoUpdateEvent;

        #endregion
        #region ITableAccessorEx<DaoGcSnePic,DaoGcSnePicPrimaryKey> Member

        /// <summary>
        /// request the DataAccessObject addressed by the given specification properties
        /// </summary>
        /// <param name="identifier">The specification object identifying the objects to be found</param>
        /// <returns>A List of DataAccessObjects</returns>
        public IList<DaoGcSnePic> QueryActiveList(DaoGcSnePicPrimaryKey identifier)
        {
            // These overloads pass the shared emptyList, so no columns are excluded.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// request the DataAccessObject addressed by the given specification properties
        /// </summary>
        /// <param name="identifier">The specification object identifying the object to be found</param>
        /// <returns>The DataAccessObject</returns>
        public DaoGcSnePic ReadActiveObject(DaoGcSnePicPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// request the DataAccessObject addressed by the given specification properties
        /// </summary>
        /// <param name="identifier">The specification object identifying the objects to be found</param>
        /// <returns>A List of DataAccessObjects</returns>
        public IList<DaoGcSnePic> QueryList(DaoGcSnePicPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// request the DataAccessObject addressed by the given specification properties
        /// </summary>
        /// <param name="identifier">The specification object identifying the object to be found</param>
        /// <returns>The DataAccessObject</returns>
        public DaoGcSnePic ReadObject(DaoGcSnePicPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Detaches the handlers from the active table and disposes it. After a plain query _table
        /// is null and nothing happens. Removing a newly created delegate works because delegates
        /// compare equal by target and method.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }

        #endregion
		#region Basic Data

 		/// <summary>
 		/// Table name handed to every SQL builder in this class.
 		/// </summary>
 		private const string dbTable = "sne_pic";

		private Logging log = Logging.GetInstance();

        /// <summary>
        /// Stored by the active read methods and used by the row handlers, so later conversions
        /// honour the original exclusions.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;        
        /// <summary>
        /// Assigned only on the active path, after the handlers are attached; Dispose uses it to
        /// detach them.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// True once an active query has been started on this accessor; it switches reads to
        /// CreateActiveTable and handler registration.
        /// </summary>
        private bool _registerEvents;
		 /// <summary>
		 /// Shared by all instances as the "exclude nothing" list; the code here only reads it and
		 /// never adds to it.
		 /// </summary>
		 static private List<string> emptyList = new List<string>();
		#endregion
    }
}
