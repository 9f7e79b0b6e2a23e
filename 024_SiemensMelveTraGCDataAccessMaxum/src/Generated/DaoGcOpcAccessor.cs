/*
 * Maps rows of the "opc" database table to and from DaoGcOpc objects. Reads build a SELECT keyed
 * by a primary-key object and optionally limited to non-excluded columns, then convert each
 * DataRow through ConvertRecordToObject. Writes build UPDATE, INSERT or DELETE statements from the
 * object's used fields. An accessor instance can also run one "active" read: the resulting
 * DataTable is kept in _table, and its row change and delete events are turned into DaoUpdateEvent
 * notifications until Dispose unhooks them. Failures are logged both to the trace and to the
 * shared event log, then rethrown as DaoGcCommonException.
 */
using System;
using System.Collections.Generic;
using System.Data;




using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Each instance holds its own active-query state (_registerEvents, _table,
    /// _excludedFieldnames), so separate active queries need separate accessor instances.
    /// </summary>
    internal class DaoGcOpcAccessor : DBAccessBase, ITableAccessorEx<DaoGcOpc, DaoGcOpcPrimaryKey>
    {
        /// <summary>
        /// Table name handed to every SQL builder in this class.
        /// </summary>
        const string dbTable = "opc";


        /// <summary>
        /// Process-wide logger used only for LogEvent calls; the methods declare a local CS3Trace
        /// also named log, which hides this field, so they reach it through this.log.
        /// </summary>
        private   Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
        /// <summary>
        /// Table from the active query, kept so Dispose can unhook its event handlers and dispose
        /// it; stays null while only plain reads have run.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Set by ReadActiveObject or QueryActiveList and never cleared in this class, so once it
        /// is true, later plain QueryList and ReadObject calls on the same instance also create
        /// active tables.
        /// </summary>
        private bool _registerEvents = false;

        /// <summary>
        /// Exclusion list recorded by the active calls so the change handlers convert rows with the
        /// same column set as the original query; it may be null, which ConvertRecordToObject
        /// treats as empty.
        /// </summary>
        IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Retrieve a set of records form the database
        /// if records are found the return value is not null. An Exception
        /// is thrown in case of any processing error.
        /// </summary>
        /// <returns>Records found or empty list</returns>
        public IList<DaoGcOpc> QueryList(DaoGcOpcPrimaryKey identifier, IList<String> excludedFieldnames)
        {
           // Local trace logger that hides the log field for the rest of the method.
           CS3Trace log = OBJECT.CS3Trace(this);
           log.Debug(msg => logInfoBeg2);

	    IList<DaoGcOpc> list = new List<DaoGcOpc>();
	    // Declared outside the try so the outer catch can report which row index was being
	    // processed when it failed.
	    int j = 0;
            // Kept outside the try so error messages can include the statement; it is still empty
            // if the failure happens before the builder produces SQL.
            string sql=string.Empty;
	    try
	    {

		var selectBuilder = new SqlSelectBuilder(dbTable);
		selectBuilder.AddKeyBase(identifier);
		// With a null or empty exclusion list no select fields are added and the builder's default
		// column choice applies; otherwise each of the 23 columns not excluded is added, e.g.
		// excluding "alarmmsg" and "sysmsg" selects 21 columns.
		if (excludedFieldnames != null && excludedFieldnames.Count > 0)
		{
		    if (!excludedFieldnames.Contains("anlz")) selectBuilder.AddSelectField("anlz");
		    if (!excludedFieldnames.Contains("application")) selectBuilder.AddSelectField("application");
		    if (!excludedFieldnames.Contains("stream")) selectBuilder.AddSelectField("stream");
		    if (!excludedFieldnames.Contains("streamname")) selectBuilder.AddSelectField("streamname");
		    if (!excludedFieldnames.Contains("enable")) selectBuilder.AddSelectField("enable");
		    if (!excludedFieldnames.Contains("force")) selectBuilder.AddSelectField("force");
		    if (!excludedFieldnames.Contains("nextstream")) selectBuilder.AddSelectField("nextstream");
		    if (!excludedFieldnames.Contains("cyclelength")) selectBuilder.AddSelectField("cyclelength");
		    if (!excludedFieldnames.Contains("settime")) selectBuilder.AddSelectField("settime");
		    if (!excludedFieldnames.Contains("runstatus")) selectBuilder.AddSelectField("runstatus");
		    if (!excludedFieldnames.Contains("alarmstatus")) selectBuilder.AddSelectField("alarmstatus");
		    if (!excludedFieldnames.Contains("alarmmsg")) selectBuilder.AddSelectField("alarmmsg");
		    if (!excludedFieldnames.Contains("sysalmstatus")) selectBuilder.AddSelectField("sysalmstatus");
		    if (!excludedFieldnames.Contains("sysmsg")) selectBuilder.AddSelectField("sysmsg");
		    if (!excludedFieldnames.Contains("binversion")) selectBuilder.AddSelectField("binversion");
		    if (!excludedFieldnames.Contains("numresults")) selectBuilder.AddSelectField("numresults");
		    if (!excludedFieldnames.Contains("lastreceived")) selectBuilder.AddSelectField("lastreceived");
		    if (!excludedFieldnames.Contains("runevent")) selectBuilder.AddSelectField("runevent");
		    if (!excludedFieldnames.Contains("setalarm")) selectBuilder.AddSelectField("setalarm");
		    if (!excludedFieldnames.Contains("changeflag")) selectBuilder.AddSelectField("changeflag");
		    if (!excludedFieldnames.Contains("comm_time")) selectBuilder.AddSelectField("comm_time");
		    if (!excludedFieldnames.Contains("xmit_count")) selectBuilder.AddSelectField("xmit_count");
		    if (!excludedFieldnames.Contains("localset")) selectBuilder.AddSelectField("localset");
		}

		sql = selectBuilder.ToString();

            log.Debug(msg => string.Format(logInfoSql, sql));

            DataTable tableTemp = null;
            // A static table is created for plain reads; an active one only after ReadActiveObject
            // or QueryActiveList has set _registerEvents.
            if (!_registerEvents)
                tableTemp = connection.CreateStaticTable(selectBuilder);
            else
                tableTemp = connection.CreateActiveTable(selectBuilder);

            log.Info(msg => string.Format(logInfoCnt, tableTemp.Rows.Count.ToString()));

            int recordIsValidCounter = 0;

            // A conversion failure on one row does not stop the loop, so the returned list has one
            // entry per row, valid or not.
            for (j = 0; j < tableTemp.Rows.Count; j++)
            {
                DataRow row = tableTemp.Rows[j];
                // This fresh object is the placeholder that remains if the conversion below
                // throws, because the assignment to element then never happens.
                var element = new DaoGcOpc();
                try
                {
                    element = ConvertRecordToObject(row, excludedFieldnames);
		list.Add(element);
                }
                catch (Exception exx)
                {
                    // The failing row is marked invalid, with the error text, row index and SQL
                    // attached, and is still added to the list so callers can see which entries
                    // failed.
                    element.RecordIsValid = false;
                    element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, exx.Message, j.ToString(), sql);
                    list.Add(element);
                    // Counts rows that failed conversion, not valid ones; for example, 2 failing
                    // rows out of 10 give a count of 2.
                    ++recordIsValidCounter;
                    log.Warn(msg => element.RecordIsInvalidInfo);
                }

		}

                // One summary error is written after the loop in addition to the per-row warnings.
                if(recordIsValidCounter>0)
                     log.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));

           // Handlers are attached only after every row has been converted, and the table is
           // stored so Dispose can detach them later.
           if (_registerEvents)
           {
                    tableTemp.RowChanged += table_RowChanged;
                    tableTemp.RowDeleted += table_RowDeleted;
                    _table = tableTemp;

           }
            }
            catch (Exception exx)
            {
                // Any failure, whether in building the query, reading from the connection or
                // hooking events, is logged with the current row index and SQL and rethrown
                // wrapped.
                var error = String.Format(errCommonErrorLoop2, exx.Message, j.ToString(), sql);
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exx);
            }

	    log.Debug(msg => logInfoEnd2);
	    return list;
        }

        /// <summary>
        /// Retrieve a record from the database
        /// if the record is found the return value is not null. An Exception
        /// is thrown in case of any processing error.
        /// </summary>
        /// <returns>Single record found or zero</returns>
        public DaoGcOpc ReadObject(DaoGcOpcPrimaryKey identifier, IList<String> excludedFieldnames)
        {
           // ReadObject follows the same query construction as QueryList but accepts only a result
           // with exactly one row.
           CS3Trace log = OBJECT.CS3Trace(this);
           log.Debug(msg => logInfoBeg2);

           string sql = string.Empty;
           // Stays null only on a path that throws, so a normal return always carries an object.
           DaoGcOpc result = null;
           try
           {

		var selectBuilder = new SqlSelectBuilder(dbTable);
		selectBuilder.AddKeyBase(identifier);
		// Same column selection rule as in QueryList: no explicit fields when the exclusion list
		// is null or empty.
		if (excludedFieldnames != null && excludedFieldnames.Count > 0)
		{
		    if (!excludedFieldnames.Contains("anlz")) selectBuilder.AddSelectField("anlz");
		    if (!excludedFieldnames.Contains("application")) selectBuilder.AddSelectField("application");
		    if (!excludedFieldnames.Contains("stream")) selectBuilder.AddSelectField("stream");
		    if (!excludedFieldnames.Contains("streamname")) selectBuilder.AddSelectField("streamname");
		    if (!excludedFieldnames.Contains("enable")) selectBuilder.AddSelectField("enable");
		    if (!excludedFieldnames.Contains("force")) selectBuilder.AddSelectField("force");
		    if (!excludedFieldnames.Contains("nextstream")) selectBuilder.AddSelectField("nextstream");
		    if (!excludedFieldnames.Contains("cyclelength")) selectBuilder.AddSelectField("cyclelength");
		    if (!excludedFieldnames.Contains("settime")) selectBuilder.AddSelectField("settime");
		    if (!excludedFieldnames.Contains("runstatus")) selectBuilder.AddSelectField("runstatus");
		    if (!excludedFieldnames.Contains("alarmstatus")) selectBuilder.AddSelectField("alarmstatus");
		    if (!excludedFieldnames.Contains("alarmmsg")) selectBuilder.AddSelectField("alarmmsg");
		    if (!excludedFieldnames.Contains("sysalmstatus")) selectBuilder.AddSelectField("sysalmstatus");
		    if (!excludedFieldnames.Contains("sysmsg")) selectBuilder.AddSelectField("sysmsg");
		    if (!excludedFieldnames.Contains("binversion")) selectBuilder.AddSelectField("binversion");
		    if (!excludedFieldnames.Contains("numresults")) selectBuilder.AddSelectField("numresults");
		    if (!excludedFieldnames.Contains("lastreceived")) selectBuilder.AddSelectField("lastreceived");
		    if (!excludedFieldnames.Contains("runevent")) selectBuilder.AddSelectField("runevent");
		    if (!excludedFieldnames.Contains("setalarm")) selectBuilder.AddSelectField("setalarm");
		    if (!excludedFieldnames.Contains("changeflag")) selectBuilder.AddSelectField("changeflag");
		    if (!excludedFieldnames.Contains("comm_time")) selectBuilder.AddSelectField("comm_time");
		    if (!excludedFieldnames.Contains("xmit_count")) selectBuilder.AddSelectField("xmit_count");
		    if (!excludedFieldnames.Contains("localset")) selectBuilder.AddSelectField("localset");
		}

		sql = selectBuilder.ToString();

            DataTable table = null;
            if (!_registerEvents)
                table = connection.CreateStaticTable(selectBuilder);
             else
                table = connection.CreateActiveTable(selectBuilder);

            log.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

            // Exactly one row is required; zero rows or several rows for the key both end in an
            // exception.
            if (table.Rows.Count == 1)
            {
                  DataRow row = table.Rows[0];

                  var element = ConvertRecordToObject(row, excludedFieldnames);
                  result = element;
                    // Events are hooked only when the single row was found; on the error path the
                    // active table is not stored.
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                    
            }
            else
            {
                // This exception is raised inside the try, so the catch below logs it again and
                // wraps it, and the caller receives a DaoGcCommonException whose inner exception
                // carries this row-count message.
                string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error);
            }
        }
        catch (Exception exx)
        {
            // Catches both database failures and the row-count exception above, so the row-count
            // error is logged twice.
            string error = String.Format(errCommonError2, exx.Message, sql);
            log.Error(msgRetrieveError => error);
            this.log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, exx);
        }



        log.Debug(msg => logInfoEnd2);
        return result;
    }

        private DaoGcOpc ConvertRecordToObject(DataRow row, IList<String> excludedFieldnames)
        {
            CS3Trace log = OBJECT.CS3Trace(this);
            log.Debug(msg => logInfoBeg2);

            // A null list is replaced by the shared empty list so the Contains checks below never
            // run on null; with no exclusions all 23 properties are read.
            if(excludedFieldnames==null)
                excludedFieldnames = emptyList;

            DaoGcOpc result = null;

            try
            {
		// Excluded columns are not read, so the matching properties keep whatever value a new
		// DaoGcOpc starts with.
		result = new DaoGcOpc();

	// The three columns anlz, application and stream, plus streamname, are read with explicit
	// fallback values (0 or null); the other columns use the helper overloads without one.
	if(!excludedFieldnames.Contains("anlz")) result.Anlz = GetInt32FromDbField("anlz", row, 0);
	if(!excludedFieldnames.Contains("application")) result.Application = GetInt32FromDbField("application", row, 0);
	if(!excludedFieldnames.Contains("stream")) result.Stream = GetInt32FromDbField("stream", row, 0);
	if(!excludedFieldnames.Contains("streamname")) result.Streamname = GetStringFromDbField("streamname", row, null);
	if(!excludedFieldnames.Contains("enable")) result.Enable = GetBooleanFromDbField("enable", row);
	if(!excludedFieldnames.Contains("force")) result.Force = GetBooleanFromDbField("force", row);
	if(!excludedFieldnames.Contains("nextstream")) result.Nextstream = GetInt32FromDbField("nextstream", row);
	if(!excludedFieldnames.Contains("cyclelength")) result.Cyclelength = GetInt32FromDbField("cyclelength", row);
	if(!excludedFieldnames.Contains("settime")) result.Settime = GetDateTimeFromDbField("settime", row);
	if(!excludedFieldnames.Contains("runstatus")) result.Runstatus = GetInt32FromDbField("runstatus", row);
	if(!excludedFieldnames.Contains("alarmstatus")) result.Alarmstatus = GetInt32FromDbField("alarmstatus", row);
	if(!excludedFieldnames.Contains("alarmmsg")) result.Alarmmsg = GetStringFromDbField("alarmmsg", row, null);
	if(!excludedFieldnames.Contains("sysalmstatus")) result.Sysalmstatus = GetInt32FromDbField("sysalmstatus", row);
	if(!excludedFieldnames.Contains("sysmsg")) result.Sysmsg = GetStringFromDbField("sysmsg", row, null);
	if(!excludedFieldnames.Contains("binversion")) result.Binversion = GetInt32FromDbField("binversion", row);
	if(!excludedFieldnames.Contains("numresults")) result.Numresults = GetInt32FromDbField("numresults", row);
	if(!excludedFieldnames.Contains("lastreceived")) result.Lastreceived = GetDateTimeFromDbField("lastreceived", row);
	if(!excludedFieldnames.Contains("runevent")) result.Runevent = GetInt32FromDbField("runevent", row);
	if(!excludedFieldnames.Contains("setalarm")) result.Setalarm = GetInt32FromDbField("setalarm", row);
	if(!excludedFieldnames.Contains("changeflag")) result.Changeflag = GetBooleanFromDbField("changeflag", row);
	if(!excludedFieldnames.Contains("comm_time")) result.Comm_time = GetInt32FromDbField("comm_time", row);
	if(!excludedFieldnames.Contains("xmit_count")) result.Xmit_count = GetInt32FromDbField("xmit_count", row);
	if(!excludedFieldnames.Contains("localset")) result.Localset = GetBooleanFromDbField("localset", row);

        
        }
        catch (Exception exx)
        {
            // No SQL exists at this point, so "n.a." fills the statement slot of the error text;
            // QueryList catches this exception per row, while the other callers let it propagate.
            string error = String.Format(errCommonError2, exx.Message, "n.a.");
            log.Error(msg => error);
            this.log.LogEvent(LoggingSeverity.Error, error);
            throw new DaoGcCommonException(error, exx);
        }

        log.Debug(msg => logInfoEnd2);
        return result;
    }

     public bool UpdateObject(DaoGcOpc obj)
     { 
           CS3Trace log = OBJECT.CS3Trace(this);
           log.Debug(msg => logInfoBeg2);
           // The input object is traced before any SQL is built, so a failing update can be
           // matched to its input.
           log.Debug(input => obj.ToString());
       bool result = false;
            string sql=string.Empty;
       try
       {
                var updateBuilder = new SqlUpdateBuilder(dbTable);
                // Only fields the object reports as used are written. The third argument is true
                // only for anlz, application and stream, the same three columns that DeleteObject
                // and mapOriginalPrimaryKeyToDao treat as the record's identity.
                if (obj.IsFieldUsed("anlz")) updateBuilder.AddValueField("anlz", obj.Anlz, true);
                if (obj.IsFieldUsed("application")) updateBuilder.AddValueField("application", obj.Application, true);
                if (obj.IsFieldUsed("stream")) updateBuilder.AddValueField("stream", obj.Stream, true);
                if (obj.IsFieldUsed("streamname")) updateBuilder.AddValueField("streamname", obj.Streamname, false);
                if (obj.IsFieldUsed("enable")) updateBuilder.AddValueField("enable", obj.Enable, false);
                if (obj.IsFieldUsed("force")) updateBuilder.AddValueField("force", obj.Force, false);
                if (obj.IsFieldUsed("nextstream")) updateBuilder.AddValueField("nextstream", obj.Nextstream, false);
                if (obj.IsFieldUsed("cyclelength")) updateBuilder.AddValueField("cyclelength", obj.Cyclelength, false);
                if (obj.IsFieldUsed("settime")) updateBuilder.AddValueField("settime", obj.Settime, false);
                if (obj.IsFieldUsed("runstatus")) updateBuilder.AddValueField("runstatus", obj.Runstatus, false);
                if (obj.IsFieldUsed("alarmstatus")) updateBuilder.AddValueField("alarmstatus", obj.Alarmstatus, false);
                if (obj.IsFieldUsed("alarmmsg")) updateBuilder.AddValueField("alarmmsg", obj.Alarmmsg, false);
                if (obj.IsFieldUsed("sysalmstatus")) updateBuilder.AddValueField("sysalmstatus", obj.Sysalmstatus, false);
                if (obj.IsFieldUsed("sysmsg")) updateBuilder.AddValueField("sysmsg", obj.Sysmsg, false);
                if (obj.IsFieldUsed("binversion")) updateBuilder.AddValueField("binversion", obj.Binversion, false);
                if (obj.IsFieldUsed("numresults")) updateBuilder.AddValueField("numresults", obj.Numresults, false);
                if (obj.IsFieldUsed("lastreceived")) updateBuilder.AddValueField("lastreceived", obj.Lastreceived, false);
                if (obj.IsFieldUsed("runevent")) updateBuilder.AddValueField("runevent", obj.Runevent, false);
                if (obj.IsFieldUsed("setalarm")) updateBuilder.AddValueField("setalarm", obj.Setalarm, false);
                if (obj.IsFieldUsed("changeflag")) updateBuilder.AddValueField("changeflag", obj.Changeflag, false);
                if (obj.IsFieldUsed("comm_time")) updateBuilder.AddValueField("comm_time", obj.Comm_time, false);
                if (obj.IsFieldUsed("xmit_count")) updateBuilder.AddValueField("xmit_count", obj.Xmit_count, false);
                if (obj.IsFieldUsed("localset")) updateBuilder.AddValueField("localset", obj.Localset, false);
                sql = updateBuilder.ToString();

           log.Debug(msg => string.Format(logInfoSql, sql));

           connection.ExecuteNonQuery(updateBuilder);
                          
                // Reached only if ExecuteNonQuery did not throw; the method never returns false,
                // and callers see failure only as a DaoGcCommonException.
                result = true;
            }
            catch (Exception exx)
            {
                // Has no effect for the caller, because the exception thrown below replaces the
                // return value.
                result = false;
                string error = String.Format(errCommonError2, exx.Message,sql );
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exx);
            }
            log.Debug(msg => logInfoEnd2);
			return result;
        }

     public bool InsertObject(DaoGcOpc obj)
     { 
           CS3Trace log = OBJECT.CS3Trace(this);
           log.Debug(msg => logInfoBeg2);
           log.Debug(input => obj.ToString());
       bool result = false;
            string sql=string.Empty;
       try
       {
                var insertBuilder = new SqlInsertBuilder(dbTable);
                // Unlike the update, no column is flagged, and each column whose field is not used
                // is left out of the statement.
                if (obj.IsFieldUsed("anlz")) insertBuilder.AddValueField("anlz", obj.Anlz);
                if (obj.IsFieldUsed("application")) insertBuilder.AddValueField("application", obj.Application);
                if (obj.IsFieldUsed("stream")) insertBuilder.AddValueField("stream", obj.Stream);
                if (obj.IsFieldUsed("streamname")) insertBuilder.AddValueField("streamname", obj.Streamname);
                if (obj.IsFieldUsed("enable")) insertBuilder.AddValueField("enable", obj.Enable);
                if (obj.IsFieldUsed("force")) insertBuilder.AddValueField("force", obj.Force);
                if (obj.IsFieldUsed("nextstream")) insertBuilder.AddValueField("nextstream", obj.Nextstream);
                if (obj.IsFieldUsed("cyclelength")) insertBuilder.AddValueField("cyclelength", obj.Cyclelength);
                if (obj.IsFieldUsed("settime")) insertBuilder.AddValueField("settime", obj.Settime);
                if (obj.IsFieldUsed("runstatus")) insertBuilder.AddValueField("runstatus", obj.Runstatus);
                if (obj.IsFieldUsed("alarmstatus")) insertBuilder.AddValueField("alarmstatus", obj.Alarmstatus);
                if (obj.IsFieldUsed("alarmmsg")) insertBuilder.AddValueField("alarmmsg", obj.Alarmmsg);
                if (obj.IsFieldUsed("sysalmstatus")) insertBuilder.AddValueField("sysalmstatus", obj.Sysalmstatus);
                if (obj.IsFieldUsed("sysmsg")) insertBuilder.AddValueField("sysmsg", obj.Sysmsg);
                if (obj.IsFieldUsed("binversion")) insertBuilder.AddValueField("binversion", obj.Binversion);
                if (obj.IsFieldUsed("numresults")) insertBuilder.AddValueField("numresults", obj.Numresults);
                if (obj.IsFieldUsed("lastreceived")) insertBuilder.AddValueField("lastreceived", obj.Lastreceived);
                if (obj.IsFieldUsed("runevent")) insertBuilder.AddValueField("runevent", obj.Runevent);
                if (obj.IsFieldUsed("setalarm")) insertBuilder.AddValueField("setalarm", obj.Setalarm);
                if (obj.IsFieldUsed("changeflag")) insertBuilder.AddValueField("changeflag", obj.Changeflag);
                if (obj.IsFieldUsed("comm_time")) insertBuilder.AddValueField("comm_time", obj.Comm_time);
                if (obj.IsFieldUsed("xmit_count")) insertBuilder.AddValueField("xmit_count", obj.Xmit_count);
                if (obj.IsFieldUsed("localset")) insertBuilder.AddValueField("localset", obj.Localset);
                sql = insertBuilder.ToString();

           log.Debug(msg => string.Format(logInfoSql, sql));

           connection.ExecuteNonQuery(insertBuilder);
                          
                // As with UpdateObject, true is the only value ever returned; failure surfaces as
                // an exception.
                result = true;
           }
           catch (Exception exx)
           {
                result = false;
                string error = String.Format(errCommonError2, exx.Message,sql );
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exx);
            }
            log.Debug(msg => logInfoEnd2);
			return result;
        }

     public bool DeleteObject(DaoGcOpc obj)
     { 
           CS3Trace log = OBJECT.CS3Trace(this);
           log.Debug(msg => logInfoBeg2);
           log.Debug(input => obj.ToString());
       bool result = false;
            string sql="";
       try
       {
                var deleteBuilder = new SqlDeleteBuilder(dbTable);
                // The delete is keyed on anlz, application and stream only, and these are always
                // taken from the object, whatever IsFieldUsed reports for them.
                deleteBuilder.AddValueArgument("anlz", obj.Anlz);
                deleteBuilder.AddValueArgument("application", obj.Application);
                deleteBuilder.AddValueArgument("stream", obj.Stream);
                sql = deleteBuilder.ToString();

           log.Debug(msg => string.Format(logInfoSql, sql));

           connection.ExecuteNonQuery(deleteBuilder);
                          
                result = true;
           }
           catch (Exception exx)
           {
                result = false;
                string error = String.Format(errCommonError2, exx.Message,sql );
                log.Error(msgRetrieveError => error);
                this.log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exx);
            }
            log.Debug(msg => logInfoEnd2);
			return result;
        }
        /// <summary>
        /// Returns a new, unpopulated DaoGcOpc without touching the database.
        /// </summary>
        public DaoGcOpc CreateObject()
        {
            return new DaoGcOpc();
        }


        /// <summary>
        /// Retrieve a record from the database. Changes to the record are sent via the DaoUpdateEvent event.
        /// An Exception is thrown in case of any processing error or if an active query is already registered.
        /// </summary>
        /// <returns>Single record found</returns>
        public DaoGcOpc ReadActiveObject(DaoGcOpcPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Only one active query is allowed per accessor, because there is a single _table slot
            // and a single flag.
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            // The flag is set before the read and is not cleared if the read throws, so a failed
            // active read still uses up this accessor's single active slot.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Retrieve a set of records form the database. Changes within the IList will be updated into the DAOs.
        /// if records are found the return value is not null. An Exception
        /// is thrown in case of any processing error. Changes to the DAO are send via the DaoUpdateEvent event.
        /// </summary>
        /// <returns>Records found or empty list</returns>
        public IList<DaoGcOpc> QueryActiveList(DaoGcOpcPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same single-active-query guard as ReadActiveObject; a failed query also leaves the
            // flag set.
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            // Must be set before QueryList runs, because QueryList chooses between a static and an
            // active table and decides on event hooking by reading this flag.
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }



        /// <summary>
        /// Handles changes on the active table: Modified rows are reported as Update and Added rows
        /// as Insert; rows in any other state produce no notification.
        /// </summary>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            if (row != null && row.RowState == DataRowState.Modified)
            {
                // Converted with the exclusion list of the active call, so excluded properties
                // stay at their defaults in the notification as well.
                var dao = ConvertRecordToObject(row, _excludedFieldnames);

                if (daoUpdateEvent != null)
                    daoUpdateEvent(this, new GenericEventArgs<DaoGcOpc>(dao, ActiveDataNotificationType.Update));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                // Added rows use the same conversion path as modified rows and differ only in the
                // notification type.
                var dao = ConvertRecordToObject(row, _excludedFieldnames);

                if (daoUpdateEvent != null)
                    daoUpdateEvent(this, new GenericEventArgs<DaoGcOpc>(dao, ActiveDataNotificationType.Insert));
            }
        }

        /// <summary>
        /// Handles row deletion on the active table; only rows already in the Deleted state produce
        /// a Delete notification.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // The current values of a deleted DataRow cannot be read in ADO.NET, so the
                // identity is rebuilt from the row's original version instead.
                var dao = mapOriginalPrimaryKeyToDao(row);
                
                if (daoUpdateEvent != null)
                    daoUpdateEvent(this, new GenericEventArgs<DaoGcOpc>(dao, ActiveDataNotificationType.Delete));
            }
        }

        static DaoGcOpc mapOriginalPrimaryKeyToDao(DataRow row)
        {
            // Only the three identity properties are filled; all other properties of the
            // notification object stay at their defaults.
            return new DaoGcOpc {
		 Anlz = DataConversionHelper.GetInt32FromOriginalDbField("anlz", row),
		 Application = DataConversionHelper.GetInt32FromOriginalDbField("application", row),
		 Stream = DataConversionHelper.GetInt32FromOriginalDbField("stream", row),
	    };
        }

        /// <summary>
        /// Public add/remove wrapper around the private delegate below; the handlers raise
        /// notifications through that delegate, and they skip raising it when no subscriber exists.
        /// </summary>
        public event System.EventHandler<GenericEventArgs<DaoGcOpc>> DaoUpdateEvent
        {
            add { daoUpdateEvent += value; }
            remove { daoUpdateEvent -= value; }
        }

        /// <summary>
        /// Backing delegate invoked by table_RowChanged and table_RowDeleted; it is null while
        /// nobody is subscribed.
        /// </summary>
        private EventHandler<GenericEventArgs<DaoGcOpc>> daoUpdateEvent;

        /// <summary>
        /// A single static list shared by every instance; it serves as the default exclusion list
        /// for all the overloads and as the initial value of _excludedFieldnames.
        /// </summary>
        static List<string> emptyList = new List<string> { };


        /// <summary>
        /// Retrieve a set of records form the database. Changes within the IList will be updated into the DAOs.
        /// if records are found the return value is not null. An Exception
        /// is thrown in case of any processing error. Changes to the DAO are send via the DaoUpdateEvent event.
        /// </summary>
        /// <returns>Records found or empty list</returns>
        public IList<DaoGcOpc> QueryActiveList(DaoGcOpcPrimaryKey identifier)
        {
            // Passing the empty list means no columns are excluded and no explicit select fields
            // are added.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Retrieve a record from the database. Changes to the record are sent via the DaoUpdateEvent event.
        /// An Exception is thrown in case of any processing error or if an active query is already registered.
        /// </summary>
        /// <returns>Single record found</returns>
        public DaoGcOpc ReadActiveObject(DaoGcOpcPrimaryKey identifier)
        {
            // Same default as the other overloads: all columns are read and converted.
            return ReadActiveObject(identifier, emptyList);
        }

        public IList<DaoGcOpc> QueryList(DaoGcOpcPrimaryKey identifier)
        {
            // Convenience overload that excludes no columns and keeps the same behaviour for
            // invalid rows.
            return QueryList(identifier, emptyList);
        }
        public DaoGcOpc ReadObject(DaoGcOpcPrimaryKey identifier)
        {
            // Convenience overload that excludes no columns; it still throws unless exactly one
            // row matches.
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Only the table stored by an active read needs cleanup; an accessor that has done only
        /// static reads has nothing to release here.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                // Handlers are detached before disposal so this accessor raises no further
                // notifications for the table.
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;

                _table.Dispose();
                // Clearing the reference makes a second Dispose call a no-op.
                _table = null;
            }
        }

    }
}
