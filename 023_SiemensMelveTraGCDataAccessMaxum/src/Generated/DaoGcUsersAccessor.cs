/*
 * Reads and writes rows of the "users" table as DaoGcUsers objects, building each SELECT, UPDATE,
 * INSERT or DELETE with the SQL builder classes and running it on the inherited connection.
 * QueryList and ReadObject convert each fetched row through ConvertRecordToObject, skipping
 * columns named in an exclusion list. ReadActiveObject and QueryActiveList set _registerEvents
 * before delegating, so the read uses an active table whose RowChanged and RowDeleted events are
 * then forwarded as DaoUpdateEvent notifications. The active table and its connection are kept in
 * _table and _con until Dispose detaches the handlers and removes the table. Each accessor
 * instance allows one active query.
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
	/*!
	\brief		Accessor to database table 
	\file		DaoGcUsersAccessor.cs                                                                                                                                            
	*/
	internal class DaoGcUsersAccessor : DBAccessBase, ITableAccessorEx<DaoGcUsers, DaoGcUsersPrimaryKey>
	{
		private const String dbTable = "users";

		/// <summary>
		/// Shared default meaning "exclude nothing"; the single-argument overloads pass it, and
		/// ConvertRecordToObject substitutes it for null.
		/// </summary>
		private static List<String> emptyList = new List<String>();
		private Logging log = Logging.GetInstance();
		private DataTable _table = null;
		private RtrdbConnection _con = null;
		private bool _registerEvents = false;
		/// <summary>
		/// Exclusion list of the active query, kept so that rows raised later by table events are
		/// converted with the same columns left out.
		/// </summary>
		private IList<String> _excludedFieldnames = emptyList;

#region QUERY

		/// <summary>
		/// Returns one element per fetched row. A row that fails conversion still appears, as an
		/// empty object flagged invalid, so the list count always equals the row count.
		/// </summary>
		public IList<DaoGcUsers> QueryList(DaoGcUsersPrimaryKey identifier, IList<String> excludedFieldnames)
		{ 
			CS3Trace cs3t = this.CS3Trace();
			cs3t.Debug(msg => logInfoBeg2);

			IList<DaoGcUsers> returnValue = new List<DaoGcUsers>();
			int rowPos = 0;
			String sql = String.Empty;

			try
			{
				DataTable table = null;
 
				SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);  

				builder.AddKeyBase(identifier);
				// Columns are only chosen explicitly when something is excluded; for example,
				// excluding {"password"} selects name, activities, level and default_user. With a
				// null or empty list no select field is added, leaving the choice to the builder's
				// default.
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if( ! excludedFieldnames.Contains("name")) builder.AddSelectField("name");
					if( ! excludedFieldnames.Contains("password")) builder.AddSelectField("password");
					if( ! excludedFieldnames.Contains("activities")) builder.AddSelectField("activities");
					if( ! excludedFieldnames.Contains("level")) builder.AddSelectField("level");
					if( ! excludedFieldnames.Contains("default_user")) builder.AddSelectField("default_user");
				}

				sql = builder.ToString();

				cs3t.Debug(msg => string.Format(logInfoSql, sql));

				// An active table is requested only when an active query has set _registerEvents;
				// it needs the connection as RtrdbConnection, unlike the static path.
				if (_registerEvents == false)
				{
					table = connection.CreateStaticTable(builder);
				}
				else
				{
					table = (connection as RtrdbConnection).CreateActiveTable(builder);
				}

				cs3t.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

				// Despite its name, this counts rows that failed conversion.
				int recordIsValidCounter = 0;

				for (rowPos=0; rowPos<table.Rows.Count; rowPos++)
				{
                    DataRow row = table.Rows[rowPos];

                    // Created before the conversion so that, if ConvertRecordToObject throws, this
                    // placeholder is still available to be flagged and added.
                    DaoGcUsers element = new DaoGcUsers();
					
					try
					{
						element = ConvertRecordToObject(row, excludedFieldnames);
						returnValue.Add(element);
					}
					catch(Exception ex)
					{
						element.RecordIsValid = false;
						element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, ex.Message, rowPos.ToString(), sql);

						returnValue.Add(element);
						recordIsValidCounter++;

						cs3t.Warn(msg => element.RecordIsInvalidInfo);
					}
				}

				// One summary error follows the per-row warnings, e.g. " '2' records found
				// invalid" when two rows failed.
				if (recordIsValidCounter > 0)
				{
					cs3t.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}

//// If query algorithm implemented active query
				if (_registerEvents)
				{
					// Handlers are attached only after all rows are converted, and table and
					// connection are stored so Dispose can detach and release them.
					table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

					_table = table;
					_con = connection as RtrdbConnection;
				}
				
			
			}
			catch(Exception ex) 
			{
				// rowPos tells how far the loop got; a failure before the loop, such as in the
				// builder, reports row 0.
				String error = string.Format(errCommonErrorLoop2, ex.Message, rowPos.ToString(), sql);
				cs3t.Error(msgRetrieveError => error);
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			cs3t.Debug(msg => logInfoEnd2);

			return returnValue;
		} 
 
		/// <summary>
		/// Requires exactly one matching row and throws DaoGcCommonException otherwise, so it never
		/// returns null.
		/// </summary>
		public DaoGcUsers ReadObject(DaoGcUsersPrimaryKey identifier, IList<String> excludedFieldnames)
		{ 
			CS3Trace cs3t = this.CS3Trace();
			cs3t.Debug(msg => logInfoBeg2);

			String sql = String.Empty;
			DaoGcUsers returnValue = null;

			try
			{

				SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);

				builder.AddKeyBase(identifier);
				if (excludedFieldnames != null && excludedFieldnames.Count > 0)
				{
					if( ! excludedFieldnames.Contains("name")) builder.AddSelectField("name");
					if( ! excludedFieldnames.Contains("password")) builder.AddSelectField("password");
					if( ! excludedFieldnames.Contains("activities")) builder.AddSelectField("activities");
					if( ! excludedFieldnames.Contains("level")) builder.AddSelectField("level");
					if( ! excludedFieldnames.Contains("default_user")) builder.AddSelectField("default_user");
				}

				sql = builder.ToString();

				DataTable table = null;

				if (_registerEvents == false)
				{
					table = connection.CreateStaticTable(builder);
				}
				else
				{
					table = (connection as RtrdbConnection).CreateActiveTable(builder);
				}

				cs3t.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

				// Zero or several rows are both errors; the exception thrown below is caught by
				// the outer catch and wrapped again with errCommonError2.
				if(table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					DaoGcUsers element = ConvertRecordToObject(row, excludedFieldnames);
					returnValue = element;
					
					// Events are registered only once the single row is found, so a failed active
					// read leaves _table unset.
					if (_registerEvents)
					{
						table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);

						_table = table;
						_con = connection as RtrdbConnection;
					}
				}
				else
				{
					String error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					cs3t.Error(msgRetrieveError => error);
					
					log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}

			}
			catch(Exception ex)
			{
				String error = string.Format(errCommonError2, ex.Message, sql);
				cs3t.Error(msgRetrieveError => error);
				
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			cs3t.Debug(msg => logInfoEnd2);

			return returnValue;
		}
#endregion QUERY



#region CRUD		
		/// <summary>
		/// Fills only non-excluded properties; excluded ones keep whatever value a new DaoGcUsers
		/// has. Any read error is logged and rethrown as DaoGcCommonException with "n.a." in place
		/// of SQL.
		/// </summary>
		private DaoGcUsers ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
		{
			CS3Trace cs3t = this.CS3Trace();
			cs3t.Debug(msg => logInfoBeg2);

			// Lets callers and event handlers pass null instead of an empty list.
			if (excludedFieldnames == null) 	excludedFieldnames = emptyList;

			DaoGcUsers returnValue = null;
			
			try
			{
				returnValue = new DaoGcUsers();
				
				// Field:  [name]               -> * primary key *
				if ( ! excludedFieldnames.Contains("name")) 
				  returnValue.Name					= GetStringFromDbField("name", row, null);	    // [RdbArch::String]  
				// Field:  [password]          
				if ( ! excludedFieldnames.Contains("password")) 
				  returnValue.Password					= GetStringFromDbField("password", row, null);	    // [RdbArch::String]  
				// Field:  [activities]        
				if ( ! excludedFieldnames.Contains("activities")) 
				  returnValue.Activities					= GetStringFromDbField("activities", row, null);	    // [RdbArch::String]  
				// Field:  [level]             
				if ( ! excludedFieldnames.Contains("level")) 
				  returnValue.Level					= GetInt32FromDbField("level", row);	    // [RdbArch::Number]  
				// Field:  [default_user]      
				if ( ! excludedFieldnames.Contains("default_user")) 
				  returnValue.Default_user					= GetStringFromDbField("default_user", row, null);	    // [RdbArch::String]  
			}
			catch(Exception ex)
			{
				String error = string.Format(errCommonError2, ex.Message, "n.a.");
				cs3t.Error(msg => error);

				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			cs3t.Debug(msg => logInfoEnd2);

			return returnValue;
		}
		 
		/// <summary>
		/// Only fields reported by IsFieldUsed go into the statement. The method either returns
		/// true or throws, because the catch block rethrows.
		/// </summary>
		public bool UpdateObject(DaoGcUsers obj)
		{
			CS3Trace cs3t = this.CS3Trace();
			cs3t.Debug(msg => logInfoBeg2);
			cs3t.Debug(input => obj.ToString());
			
			bool returnValue = false;
			String sql = String.Empty;

			try
			{
				SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);

				// name is the only field added with true as the third argument; it is the column
				// marked as primary key in ConvertRecordToObject.
				if(obj.IsFieldUsed("name")) 			builder.AddValueField("name", obj.Name, true);
				if(obj.IsFieldUsed("password")) 			builder.AddValueField("password", obj.Password, false);
				if(obj.IsFieldUsed("activities")) 			builder.AddValueField("activities", obj.Activities, false);
				if(obj.IsFieldUsed("level")) 			builder.AddValueField("level", obj.Level, false);
				if(obj.IsFieldUsed("default_user")) 			builder.AddValueField("default_user", obj.Default_user, false);

				sql = builder.ToString();
			
				cs3t.Debug(msg => string.Format(logInfoSql, sql));
		
				connection.ExecuteNonQuery(builder);

				returnValue = true;
			}
			catch(Exception ex)
			{
				returnValue = false;

				String error = string.Format(errCommonError2, ex.Message, sql);
				cs3t.Error(msgRetrieveError => error);
				
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			cs3t.Debug(msg => logInfoEnd2);

			return returnValue;
		}
		 
		/// <summary>
		/// Inserts only the fields marked used, so unset columns are left out of the statement
		/// entirely.
		/// </summary>
		public bool InsertObject(DaoGcUsers obj)
		{
			CS3Trace cs3t = this.CS3Trace();
			cs3t.Debug(msg => logInfoBeg2);
			cs3t.Debug(input => obj.ToString());

			bool returnValue = false;
			String sql = String.Empty;

			try
			{
				SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);

				if(obj.IsFieldUsed("name")) 			builder.AddValueField("name", obj.Name);
				if(obj.IsFieldUsed("password")) 			builder.AddValueField("password", obj.Password);
				if(obj.IsFieldUsed("activities")) 			builder.AddValueField("activities", obj.Activities);
				if(obj.IsFieldUsed("level")) 			builder.AddValueField("level", obj.Level);
				if(obj.IsFieldUsed("default_user")) 			builder.AddValueField("default_user", obj.Default_user);

				sql = builder.ToString();
			
				cs3t.Debug(msg => string.Format(logInfoSql, sql));
		
				connection.ExecuteNonQuery(builder);

				returnValue = true;
			}
			catch(Exception ex)
			{
				returnValue = false;

				String error = string.Format(errCommonError2, ex.Message, sql);
				cs3t.Error(msgRetrieveError => error);
				
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			cs3t.Debug(msg => logInfoEnd2);

			return returnValue;
		}
		 
		/// <summary>
		/// Deletes by name alone, the primary-key column; other property values of obj play no
		/// part.
		/// </summary>
		public bool DeleteObject(DaoGcUsers obj)
		{
			CS3Trace cs3t = this.CS3Trace();
			cs3t.Debug(msg => logInfoBeg2);
			cs3t.Debug(input => obj.ToString());

			bool returnValue = false;
			String sql = "";
		
			try
			{
				SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);

				builder.AddValueArgument("name", obj.Name );

				sql = builder.ToString();
			
				cs3t.Debug(msg => string.Format(logInfoSql, sql));
		
				connection.ExecuteNonQuery(builder);

				returnValue = true;
			}
			catch(Exception ex)
			{
				returnValue = false;

				string error = string.Format(errCommonError2, ex.Message, sql);
				cs3t.Error(msgRetrieveError => error);
				
				log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
			}

			cs3t.Debug(msg => logInfoEnd2);

			return returnValue;
		}
#endregion CRUD
        
        /// <summary>
        /// Returns a blank object; no database access occurs.
        /// </summary>
        public DaoGcUsers CreateObject()
        {
            return new DaoGcUsers();
        }
        
        /// <summary>
        /// Setting _registerEvents before calling ReadObject is what makes it build an active
        /// table. Once set, plain ReadObject and QueryList calls on this accessor also take the
        /// active-table path, and a second active call throws.
        /// </summary>
        public DaoGcUsers ReadActiveObject(DaoGcUsersPrimaryKey identifier, IList<String> excludedFieldnames)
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
        /// Same guard and flag sequence as ReadActiveObject, but delegates to QueryList so every
        /// matching row is watched.
        /// </summary>
        public IList<DaoGcUsers> QueryActiveList(DaoGcUsersPrimaryKey identifier, IList<string> excludedFieldnames)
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
        /// Modified rows are raised as Update and newly added rows as Insert; rows in any other
        /// state raise nothing.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            // Notify users of accessor class
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcUsers element = ConvertRecordToObject(row, _excludedFieldnames);

                // Invoke the update event; 
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcUsers>(element, ActiveDataNotificationType.Update));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcUsers element = ConvertRecordToObject(row, _excludedFieldnames);

                // Invoke the update event; 
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcUsers>(element, ActiveDataNotificationType.Insert));

            }
        }

        /// <summary>
        /// A deleted DataRow's current values cannot be read in ADO.NET, so the element is built
        /// from the row's original version instead.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            // Notify users of accessor class
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcUsers element = mapOriginalPrimaryKeyToDao(row); 

                // Invoke the update event; 
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcUsers>(element, ActiveDataNotificationType.Delete));
            }
        }

        /// <summary>
        /// Only Name is filled, which is enough for subscribers to identify the deleted user.
        /// </summary>
        private static DaoGcUsers mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcUsers element = new DaoGcUsers
            {
				Name                        = DataConversionHelper.GetStringFromOriginalDbField("name", row), // [RdbArch::String]
            };

            return element;
        }

        /// <summary>
        /// Raised from the table event handlers, and only while an active query's table is
        /// attached.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcUsers>> DaoUpdateEvent;

		/// <summary>
		/// Passes the shared empty list, so every column is selected and converted.
		/// </summary>
		public IList<DaoGcUsers> QueryActiveList(DaoGcUsersPrimaryKey identifier)
		{
			return this.QueryActiveList(identifier,emptyList);
		}

		public DaoGcUsers ReadActiveObject(DaoGcUsersPrimaryKey identifier)
		{
			return this.ReadActiveObject(identifier,emptyList);
		}

		public IList<DaoGcUsers> QueryList(DaoGcUsersPrimaryKey identifier)
		{
			return this.QueryList(identifier,emptyList);
		}

		public DaoGcUsers ReadObject(DaoGcUsersPrimaryKey identifier)
		{
			return this.ReadObject(identifier,emptyList);
		}

        /// <summary>
        /// Removing a new delegate instance works because delegates compare equal by target and
        /// method. The null check makes a second call, or a call on an accessor that never ran an
        /// active query, do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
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
