/*
 * Maps rows of the appdi table to DaoGcAppdi objects and back, building SELECT, UPDATE, INSERT and
 * DELETE statements through the Sql*Builder types and running them on the inherited connection.
 * Reads go through ReadObject (exactly one row) or QueryList (any count), and both convert rows
 * with ConvertRecordToObject while skipping any excluded column names. The two active variants
 * first set _registerEvents and store the exclusion list, so the read builds an active table,
 * keeps it in _table and hooks its RowChanged and RowDeleted events. Later changes to that table
 * are turned into DaoUpdateEvent notifications, until Dispose unhooks and releases the table.
 * Every failure is logged to both the trace and the event log and rethrown as
 * DaoGcCommonException.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using Siemens.MelveTra.GC.CommonUtilities;

	
	
	/// <summary>
	/// Each instance supports at most one active query, because _registerEvents and _table hold the
	/// state of that single query.
	/// </summary>
	internal class DaoGcAppdiAccessor : DBAccessBase, ITableAccessorEx<DaoGcAppdi, DaoGcAppdiPrimaryKey>, IActiveTableAccessor<DaoGcAppdi, DaoGcAppdiPrimaryKey> 
	{

		/// <summary>
		/// Table name passed to every builder in this class.
		/// </summary>
		private const string dbTable = "appdi";
		
		/// <summary>
		/// Static, so every instance shares this one list as the default exclusion list, and adding
		/// names to it would change the columns for all accessors.
		/// </summary>
		private static List<string> emptyList = new List<string>();
		
		private Logging log = Logging.GetInstance();
		
		/// <summary>
		/// Set only after an active read, so Dispose can detach the handlers and release the table.
		/// </summary>
		private DataTable _table = null;

		/// <summary>
		/// Once true it is never reset in this class, and it decides whether reads create a static
		/// or an active table.
		/// </summary>
		private bool _registerEvents = false;
		private IList<string> _excludedFieldnames = emptyList; // this indicates which fields are supposed to be ignored from the query while mapping the context back into data base objects 
															   // usefull when sensitive data like e.g. passwords shall be hidden

		public IList<DaoGcAppdi> QueryList( DaoGcAppdiPrimaryKey identifier, IList<string> excludedFieldnames )
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			
			IList<DaoGcAppdi> list = new List<DaoGcAppdi>();
			// Declared outside the try so the outer catch can report the row index and SQL that
			// were current when the failure happened.
			int indexLoop = 0;
			string sql = string.Empty;
			
			try {
			
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder( dbTable );
				selectBuilder.AddKeyBase( identifier );
				// With a null or empty list no select field is added, so the builder's own default
				// decides the columns; otherwise every column not in the list is named explicitly.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {	
					if (!excludedFieldnames.Contains("application_id")) {
						selectBuilder.AddSelectField("application_id");
					}			

					if (!excludedFieldnames.Contains("id")) {
						selectBuilder.AddSelectField("id");
					}			

					if (!excludedFieldnames.Contains("name")) {
						selectBuilder.AddSelectField("name");
					}			

					if (!excludedFieldnames.Contains("io_status")) {
						selectBuilder.AddSelectField("io_status");
					}			

					if (!excludedFieldnames.Contains("enable")) {
						selectBuilder.AddSelectField("enable");
					}			

					if (!excludedFieldnames.Contains("hrdwr_id")) {
						selectBuilder.AddSelectField("hrdwr_id");
					}			

					if (!excludedFieldnames.Contains("value")) {
						selectBuilder.AddSelectField("value");
					}			

					if (!excludedFieldnames.Contains("text0")) {
						selectBuilder.AddSelectField("text0");
					}			

					if (!excludedFieldnames.Contains("text1")) {
						selectBuilder.AddSelectField("text1");
					}			

					if (!excludedFieldnames.Contains("limitapp")) {
						selectBuilder.AddSelectField("limitapp");
					}			

					if (!excludedFieldnames.Contains("limitref")) {
						selectBuilder.AddSelectField("limitref");
					}			

					if (!excludedFieldnames.Contains("hrdwrapp")) {
						selectBuilder.AddSelectField("hrdwrapp");
					}			

					if (!excludedFieldnames.Contains("hrdwrref")) {
						selectBuilder.AddSelectField("hrdwrref");
					}			
				}

				// sql is captured before the query runs so that any error message can include the
				// statement.
				sql = selectBuilder.ToString();
				trace.Debug( msg => string.Format( logInfoSql, sql ) ); // place it in a lambda to save logging overhead

				DataTable table = null;
				// An active table is needed here only when called through QueryActiveList, which
				// sets _registerEvents first.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectBuilder);
				}
				else
				{
					table = connection.CreateActiveTable(selectBuilder);
				}

				trace.Info( msg => string.Format( logInfoCnt, table.Rows.Count.ToString() ) );
				
				// Despite its name, this counts the rows that failed conversion.
				int recordIsValidCounter = 0;
				for ( indexLoop = 0; indexLoop < table.Rows.Count; indexLoop++ )
				{
					DataRow row = table.Rows[indexLoop];
					// This fresh object is the one flagged invalid in the catch below, because a
					// failed ConvertRecordToObject never assigns its result to element.
					DaoGcAppdi element = new DaoGcAppdi();
					
					try{
						// A bad row does not abort the query: it is still added to the list, but
						// with RecordIsValid false and the error text, so the list always has as
						// many entries as the table has rows.
						element = ConvertRecordToObject(row, excludedFieldnames);
						
						list.Add(element);
					}catch(Exception error1)
					{
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = string.Format( errCommonErrorLoop2, error1.Message, indexLoop.ToString(), sql);
						list.Add( element );
						recordIsValidCounter++;
						trace.Warn(msg => element.RecordIsInvalidInfo); // place it in a lambda to save logging overhead
					}	
				}
				
				// For example, 10 rows with 2 bad conversions return 10 entries and log one error
				// reporting '2' invalid records.
				if (recordIsValidCounter > 0)
				{
					// one or more of the records is/are invvalid, do not let the querry fail, but flag this with error context
					trace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}
				
				// The handlers are attached only after the loop, so rows loaded by this query do
				// not raise notifications.
				if (_registerEvents)
				{
					// finally register for events on the table, as the full table is already read
					table.RowChanged += this.table_RowChanged;
					table.RowDeleted += this.table_RowDeleted;
					this._table = table;
				}

			}catch(Exception error2){
				// Any failure outside the per-row catch, including the table creation, ends up
				// here, and no partial list is returned.
				string error = string.Format( errCommonErrorLoop2, error2.Message, indexLoop.ToString(), sql); 
				trace.Error(msg => error);
				log.LogEvent( LoggingSeverity.Error, error);
				throw new DaoGcCommonException( error, error2 ); //rethrow error as we cannot gurantee data consistency
			}
			
			trace.Debug(msg => logInfoEnd2);
			return list;
		}

		/// <summary>
		/// Same column selection as QueryList, but the result must contain exactly one row.
		/// </summary>
		public DaoGcAppdi ReadObject( DaoGcAppdiPrimaryKey identifier, IList<string> excludedFieldnames )
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			
			string sql = string.Empty;
			DaoGcAppdi element = null;
			
			try {
				
				SqlSelectBuilder selectBuilder = new SqlSelectBuilder( dbTable );
				selectBuilder.AddKeyBase( identifier );
				if (excludedFieldnames != null && excludedFieldnames.Count > 0) {	
					if (!excludedFieldnames.Contains("application_id")) {
						selectBuilder.AddSelectField("application_id");
					}			

					if (!excludedFieldnames.Contains("id")) {
						selectBuilder.AddSelectField("id");
					}			

					if (!excludedFieldnames.Contains("name")) {
						selectBuilder.AddSelectField("name");
					}			

					if (!excludedFieldnames.Contains("io_status")) {
						selectBuilder.AddSelectField("io_status");
					}			

					if (!excludedFieldnames.Contains("enable")) {
						selectBuilder.AddSelectField("enable");
					}			

					if (!excludedFieldnames.Contains("hrdwr_id")) {
						selectBuilder.AddSelectField("hrdwr_id");
					}			

					if (!excludedFieldnames.Contains("value")) {
						selectBuilder.AddSelectField("value");
					}			

					if (!excludedFieldnames.Contains("text0")) {
						selectBuilder.AddSelectField("text0");
					}			

					if (!excludedFieldnames.Contains("text1")) {
						selectBuilder.AddSelectField("text1");
					}			

					if (!excludedFieldnames.Contains("limitapp")) {
						selectBuilder.AddSelectField("limitapp");
					}			

					if (!excludedFieldnames.Contains("limitref")) {
						selectBuilder.AddSelectField("limitref");
					}			

					if (!excludedFieldnames.Contains("hrdwrapp")) {
						selectBuilder.AddSelectField("hrdwrapp");
					}			

					if (!excludedFieldnames.Contains("hrdwrref")) {
						selectBuilder.AddSelectField("hrdwrref");
					}			
				}

				sql = selectBuilder.ToString();

				DataTable table = null;
				// The table is active only when called through ReadActiveObject.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(selectBuilder);
				}
				else
				{
					table = connection.CreateActiveTable(selectBuilder);
				}

				trace.Info( msg => string.Format( logInfoCnt, table.Rows.Count ) );
				
				// Events are hooked only on success, so a read that finds zero or several rows
				// leaves _table unset.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					element = ConvertRecordToObject(row, excludedFieldnames);

					if (_registerEvents)
					{
						// finally register for events on the table, as the full table is already read
						table.RowChanged += this.table_RowChanged;
						table.RowDeleted += this.table_RowDeleted;
						this._table = table;
					}
				}
				else 
				{
					// record count validation
					string error = string.Format( errNoUnicRecord2, table.Rows.Count.ToString() );
					trace.Error(msgRetrieveError => error);
					log.LogEvent( LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
				
			}catch(Exception error){
				// Wraps every failure in this method, including the wrong row count above.
				string errorMsg = string.Format( errCommonError2, error.Message, sql );
				trace.Error(msgRetrieveError => errorMsg );
				log.LogEvent( LoggingSeverity.Error, errorMsg );
				throw new DaoGcCommonException(errorMsg, error); //rethrow error as we cannot gurantee data consistency
			}
			
			trace.Debug(msg => logInfoEnd2);
			return element;
		}
		
		/// <summary>
		/// Called by both read methods and by the RowChanged handler, and it fills only the
		/// properties whose columns are not excluded, so excluded properties keep their defaults.
		/// </summary>
		private DaoGcAppdi ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			
			// The event handler passes the stored _excludedFieldnames, which can be null if a
			// caller passed null to an active query, so null is treated as no exclusions.
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}
			
			DaoGcAppdi element = null;

			try {
				element = new DaoGcAppdi();
				if (!excludedFieldnames.Contains("application_id")) {
					// The key columns and the string columns pass an explicit third argument to
					// the helpers, while io_status, enable, value and the limit and hardware
					// columns use the two-argument overloads; how a DBNull is handled is up to
					// those base-class helpers.
					element.Application_id = GetInt32FromDbField( "application_id", row, 0 );
				}			

				if (!excludedFieldnames.Contains("id")) {
					element.Id = GetInt32FromDbField( "id", row, 0 );
				}			

				if (!excludedFieldnames.Contains("name")) {
					element.Name = GetStringFromDbField( "name", row, null );
				}			

				if (!excludedFieldnames.Contains("io_status")) {
					element.Io_status = GetInt32FromDbField( "io_status", row );
				}			

				if (!excludedFieldnames.Contains("enable")) {
					element.Enable = GetBooleanFromDbField( "enable", row );
				}			

				if (!excludedFieldnames.Contains("hrdwr_id")) {
					element.Hrdwr_id = GetStringFromDbField( "hrdwr_id", row, null );
				}			

				if (!excludedFieldnames.Contains("value")) {
					element.Value = GetBooleanFromDbField( "value", row );
				}			

				if (!excludedFieldnames.Contains("text0")) {
					element.Text0 = GetStringFromDbField( "text0", row, null );
				}			

				if (!excludedFieldnames.Contains("text1")) {
					element.Text1 = GetStringFromDbField( "text1", row, null );
				}			

				if (!excludedFieldnames.Contains("limitapp")) {
					element.Limitapp = GetInt32FromDbField( "limitapp", row );
				}			

				if (!excludedFieldnames.Contains("limitref")) {
					element.Limitref = GetInt32FromDbField( "limitref", row );
				}			

				if (!excludedFieldnames.Contains("hrdwrapp")) {
					element.Hrdwrapp = GetInt32FromDbField( "hrdwrapp", row );
				}			

				if (!excludedFieldnames.Contains("hrdwrref")) {
					element.Hrdwrref = GetInt32FromDbField( "hrdwrref", row );
				}			

			}catch(Exception error){
				// No SQL is available here, so a placeholder text goes into the message instead.
				string errorMsg = string.Format( errCommonError2, error.Message, "n.a." ); // sql n/a here
				trace.Error(msg => errorMsg);
				log.LogEvent( LoggingSeverity.Error, errorMsg);
				throw new DaoGcCommonException(errorMsg, error); //rethrow error as we cannot gurantee data consistency
			}

			trace.Debug(msg => logInfoEnd2);
			return element;
		}
		
		/// <summary>
		/// Writes only the fields the object reports as used, so unset properties are left
		/// unchanged in the database.
		/// </summary>
		public bool UpdateObject(DaoGcAppdi obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			
			bool success = false;
			string sql = string.Empty;
			
			try {

				SqlUpdateBuilder builder = new SqlUpdateBuilder( dbTable );
				if (obj.IsFieldUsed("application_id")) {
					// Only application_id and id get the extra true argument; these are the same
					// two columns DeleteObject uses to identify a row.
					builder.AddValueField( "application_id", obj.Application_id, true );
				}
				if (obj.IsFieldUsed("id")) {
					builder.AddValueField( "id", obj.Id, true );
				}
				if (obj.IsFieldUsed("name")) {
					builder.AddValueField( "name", obj.Name );
				}
				if (obj.IsFieldUsed("io_status")) {
					builder.AddValueField( "io_status", obj.Io_status );
				}
				if (obj.IsFieldUsed("enable")) {
					builder.AddValueField( "enable", obj.Enable );
				}
				if (obj.IsFieldUsed("hrdwr_id")) {
					builder.AddValueField( "hrdwr_id", obj.Hrdwr_id );
				}
				if (obj.IsFieldUsed("value")) {
					builder.AddValueField( "value", obj.Value );
				}
				if (obj.IsFieldUsed("text0")) {
					builder.AddValueField( "text0", obj.Text0 );
				}
				if (obj.IsFieldUsed("text1")) {
					builder.AddValueField( "text1", obj.Text1 );
				}
				if (obj.IsFieldUsed("limitapp")) {
					builder.AddValueField( "limitapp", obj.Limitapp );
				}
				if (obj.IsFieldUsed("limitref")) {
					builder.AddValueField( "limitref", obj.Limitref );
				}
				if (obj.IsFieldUsed("hrdwrapp")) {
					builder.AddValueField( "hrdwrapp", obj.Hrdwrapp );
				}
				if (obj.IsFieldUsed("hrdwrref")) {
					builder.AddValueField( "hrdwrref", obj.Hrdwrref );
				}

				sql = builder.ToString();
				trace.Debug(msg => string.Format( logInfoSql, sql ) );
				// Returns true whenever it returns at all, since any failure leaves through the
				// exception below.
				connection.ExecuteNonQuery( builder );
				success = true;
				
			}catch(Exception error){
				// success is set here but the method then throws, so a false result never reaches
				// the caller.
				success = false;
				string errorMsg = string.Format( errCommonError2, error.Message, sql );
				trace.Error(msgRetrieveError => errorMsg);
				log.LogEvent( LoggingSeverity.Error, errorMsg);
				throw new DaoGcCommonException(errorMsg, error); //rethrow error as we cannot gurantee data consistency
			}
			
			trace.Debug(msg => logInfoEnd2);
			return success;
		}

		/// <summary>
		/// Like UpdateObject it writes only the fields marked as used, but no column gets the extra
		/// flag.
		/// </summary>
		public bool InsertObject(DaoGcAppdi obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			
			bool success = false;
			string sql = string.Empty;
			
			try {

				SqlInsertBuilder builder = new SqlInsertBuilder( dbTable );
				if (obj.IsFieldUsed("application_id")) {
					builder.AddValueField( "application_id", obj.Application_id );
				}
				if (obj.IsFieldUsed("id")) {
					builder.AddValueField( "id", obj.Id );
				}
				if (obj.IsFieldUsed("name")) {
					builder.AddValueField( "name", obj.Name );
				}
				if (obj.IsFieldUsed("io_status")) {
					builder.AddValueField( "io_status", obj.Io_status );
				}
				if (obj.IsFieldUsed("enable")) {
					builder.AddValueField( "enable", obj.Enable );
				}
				if (obj.IsFieldUsed("hrdwr_id")) {
					builder.AddValueField( "hrdwr_id", obj.Hrdwr_id );
				}
				if (obj.IsFieldUsed("value")) {
					builder.AddValueField( "value", obj.Value );
				}
				if (obj.IsFieldUsed("text0")) {
					builder.AddValueField( "text0", obj.Text0 );
				}
				if (obj.IsFieldUsed("text1")) {
					builder.AddValueField( "text1", obj.Text1 );
				}
				if (obj.IsFieldUsed("limitapp")) {
					builder.AddValueField( "limitapp", obj.Limitapp );
				}
				if (obj.IsFieldUsed("limitref")) {
					builder.AddValueField( "limitref", obj.Limitref );
				}
				if (obj.IsFieldUsed("hrdwrapp")) {
					builder.AddValueField( "hrdwrapp", obj.Hrdwrapp );
				}
				if (obj.IsFieldUsed("hrdwrref")) {
					builder.AddValueField( "hrdwrref", obj.Hrdwrref );
				}

				sql = builder.ToString();
				trace.Debug(msg => string.Format( logInfoSql, sql ) );
				connection.ExecuteNonQuery( builder );
				success = true;
				
			}catch(Exception error){
				success = false;
				string errorMsg = string.Format( errCommonError2, error.Message, sql );
				trace.Error(msgRetrieveError => errorMsg);
				log.LogEvent( LoggingSeverity.Error, errorMsg);
				throw new DaoGcCommonException(errorMsg, error); //rethrow error as we cannot gurantee data consistency
			}

			trace.Debug(msg => logInfoEnd2);
			return success;
		}

		public bool DeleteObject(DaoGcAppdi obj)
		{
			CS3Trace trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			
			bool success=false;
			string sql="";
			
			try{

				// A row is identified only by application_id and id; all other fields of obj are
				// ignored here.
				SqlDeleteBuilder builder = new SqlDeleteBuilder( dbTable );
				builder.AddValueArgument( "application_id", obj.Application_id );
				builder.AddValueArgument( "id", obj.Id );

				sql = builder.ToString();
				trace.Debug(msg => string.Format( logInfoSql, sql ) );
				connection.ExecuteNonQuery( builder );
				success = true;
			}catch(Exception error){
				success = false;
				string errorMsg = string.Format( errCommonError2, error.Message, sql );
				trace.Error(msgRetrieveError => errorMsg);
				log.LogEvent( LoggingSeverity.Error, errorMsg);
				throw new DaoGcCommonException(errorMsg, error); //rethrow error as we cannot gurantee data consistency
			}

			trace.Debug(msg => logInfoEnd2);
			return success;
		}

		/// <summary>
		/// Only creates a new instance; nothing is written to the database until InsertObject or
		/// UpdateObject is called.
		/// </summary>
		public DaoGcAppdi CreateObject()
		{
			return new DaoGcAppdi();
		}

		/// <summary>
		/// Needs a fresh accessor: a second active call on the same instance throws.
		/// </summary>
		public DaoGcAppdi ReadActiveObject( DaoGcAppdiPrimaryKey identifier, IList<string> excludedFieldnames )
		{
			if (this._registerEvents)
			{
				// onyl one active query per ActiveTableAccessor is allowed!
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			
			// The flag is set before the read, so even if ReadObject throws it stays true and this
			// accessor cannot start another active query.
			this._registerEvents = true;
			// This can be null; ConvertRecordToObject later treats null as an empty exclusion
			// list.
			this._excludedFieldnames = excludedFieldnames; // store is in accessor for call to the event handler which does not know about excludedFieldnames
			return ReadObject( identifier, excludedFieldnames );
		}
		
		/// <summary>
		/// The list counterpart of ReadActiveObject, with the same one-query rule and the same flag
		/// set before the read.
		/// </summary>
		public IList<DaoGcAppdi> QueryActiveList( DaoGcAppdiPrimaryKey identifier, IList<string> excludedFieldnames )
		{
			if (this._registerEvents)
			{
				// onyl one active query per ActiveTableAccessor is allowed!
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			
			this._registerEvents = true;
			this._excludedFieldnames = excludedFieldnames; // store is in accessor for call to the event handler which does not know about excludedFieldnames		
			return QueryList(identifier, excludedFieldnames);
		}
		
		/// <summary>
		/// Turns changes to the active table into DaoUpdateEvent notifications that carry a freshly
		/// converted object.
		/// </summary>
		private void table_RowChanged( object sender, DataRowChangeEventArgs e )
		{
			DataRow row = e.Row;
			
			if (row != null)
			{
				// Rows in any state other than Modified or Added raise no event here.
				if (row.RowState == DataRowState.Modified)
				{
					// we are only interested in modified rows
					DaoGcAppdi element = this.ConvertRecordToObject(row, this._excludedFieldnames);
					
					if (DaoUpdateEvent != null)
					{
						DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcAppdi>(element, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Update));
					}
				}
				else if (row.RowState == DataRowState.Added)
				{
					// DaoUpdateEvent modifys a context by adding a new row. This results in a RowChange with DataRowState.Added
				
					// get the new element and notify
					DaoGcAppdi element = this.ConvertRecordToObject(row, this._excludedFieldnames);
					
					// Sent with notification type Insert, while the Modified branch above sends
					// Update.
					if (DaoUpdateEvent != null)
					{
						DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcAppdi>(element, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Insert));
					}
				}
			}
		}

		/// <summary>
		/// The deleted row's current values cannot be read, so the handler builds the event object
		/// from the row's original key values.
		/// </summary>
		private void table_RowDeleted( object sender, DataRowChangeEventArgs e )
		{
			// identify the original primary keye
			DataRow row = e.Row;
			
			if (row != null)
			{
				if (row.RowState == DataRowState.Deleted)
				{
					// The resulting object carries only the two key fields; every other property
					// keeps its default.
					DaoGcAppdi element = mapOriginalPrimaryKeyToDao(row);
					
					if (DaoUpdateEvent != null)
					{
						DaoUpdateEvent(this, new Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcAppdi>(element, Siemens.MelveTra.GC.BusinessLogic.Interfaces.ActiveDataNotificationType.Delete));
					}
				}
			}
		}
		
		static private DaoGcAppdi mapOriginalPrimaryKeyToDao(DataRow row)
		{
			DaoGcAppdi dao = new DaoGcAppdi();
			// Reads the value from before the delete, which is still available on the deleted row.
			dao.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
			dao.Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row);
			return dao;
		}

		/// <summary>
		/// Raised only from the two table handlers, and so only after an active read has hooked
		/// them.
		/// </summary>
		public event EventHandler<Siemens.MelveTra.GC.BusinessLogic.Interfaces.GenericEventArgs<DaoGcAppdi>> DaoUpdateEvent ;

		/// <summary>
		/// These four overloads pass the shared emptyList, so all columns are read.
		/// </summary>
		public IList<DaoGcAppdi> QueryActiveList( DaoGcAppdiPrimaryKey identifier)
		{			
			return QueryActiveList( identifier, emptyList);
		}

		public DaoGcAppdi ReadActiveObject( DaoGcAppdiPrimaryKey identifier)
		{			
			return ReadActiveObject( identifier, emptyList);
		}
		
		public IList<DaoGcAppdi> QueryList( DaoGcAppdiPrimaryKey identifier)
		{			
			return QueryList( identifier, emptyList);
		}
		public DaoGcAppdi ReadObject( DaoGcAppdiPrimaryKey identifier)
		{			
			return ReadObject( identifier, emptyList);
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
		public override void Dispose()
		{
			// _table is set only after a successful active read; otherwise there is nothing to
			// release.
			if ( _table != null )	
			{
				_table.RowChanged -= this.table_RowChanged;
				_table.RowDeleted -= this.table_RowDeleted;
				// The handlers are detached before the table is disposed and the field cleared, so
				// the table does not keep this accessor referenced through its events.
				_table.Dispose();
				_table = null;
			}
		}
	}
}
