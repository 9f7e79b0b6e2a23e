/*
 * Maps rows of the app_tempctl table to DaoGcAppTempctl objects and back, building SELECT, UPDATE,
 * INSERT and DELETE statements with the Sql*Builder classes and running them on the inherited
 * connection. Reads go through QueryList or ReadObject, which hand each returned DataRow to
 * ConvertRecordToObject and skip any column named in the exclusion list. Writes send only the
 * fields the object reports as used, and deletes key on application_id and id. The active variants
 * set _registerEvents before delegating to the same read methods, which then build an active
 * table, keep it in _table and turn its row events into DaoUpdateEvent notifications until Dispose
 * detaches them. Query and write failures are logged and rethrown as DaoGcCommonException, while a
 * row that fails conversion in QueryList comes back as an invalid placeholder.
 */
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {

    using System;
    using System.Collections;
    using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
	
	// ----------------------------------------------------------------------
    // Methods:
	// ----------------------------------------------------------------------

    internal class DaoGcAppTempctlAccessor : DBAccessBase,
        ITableAccessorEx<DaoGcAppTempctl, DaoGcAppTempctlPrimaryKey>, 
        IActiveTableAccessor<DaoGcAppTempctl, DaoGcAppTempctlPrimaryKey>
    {
        /// <summary>
        /// Receives an error event whenever a method here gives up and throws DaoGcCommonException;
        /// per-row conversion failures in QueryList go only to the dbg trace as warnings, plus one
        /// summary error there.
        /// </summary>
        private Logging log = Logging.GetInstance();                                     
        /// <summary>
        /// Table name handed to every builder in this class, so every statement built here targets
        /// this one table.
        /// </summary>
        private const string dbTable = "app_tempctl";

	    //for active database access only
        DataTable _table;
        /// <summary>
        /// Together with _table above, this is the active-query state. The flag switches the read
        /// methods from CreateStaticTable to CreateActiveTable and makes them attach the row
        /// handlers and keep the table for Dispose. Only ReadActiveObject and QueryActiveList set
        /// it, and nothing in this class clears it, so once set it stays true for the accessor's
        /// lifetime.
        /// </summary>
        bool _registerEvents = false;
        /// <summary>
        /// Exclusion list captured by the active methods so that table_RowChanged converts changed
        /// rows with the same columns left out as the original query; starts as the shared empty
        /// list, meaning nothing excluded.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
		
		/// <summary>
		/// Shared by every instance as the exclude-nothing list, for the overloads without a list
		/// and for null input to ConvertRecordToObject; it is only read, and anything added to it
		/// would change the columns of every accessor. Static fields are initialised before any
		/// instance exists, so the instance initializer of _excludedFieldnames sees this list and
		/// not null.
		/// </summary>
		static List<string> emptyList = new List<string>();	

		// -------------------------------------------------------------------------
        /// <summary>
        /// Methods for queries
        /// </summary>
        public IList<DaoGcAppTempctl> QueryList(DaoGcAppTempctlPrimaryKey identifier, IList<string> excludedFieldnames)
        {            
	        // Returns every row matching the key, one DaoGcAppTempctl per row in table order. The
	        // key goes to the builder, the column list is narrowed only when exclusions are given,
	        // and the table comes from the static or active path depending on _registerEvents. A
	        // row whose conversion throws is still added as a default object marked invalid, so on
	        // success the result has exactly as many entries as the table has rows; failures
	        // outside the row loop are logged and rethrown as DaoGcCommonException.
	        CS3Trace dbg = OBJECT.CS3Trace(this);
	        // Trace text is supplied as lambdas, so any formatting inside them runs only when the
	        // trace object invokes them.
	        dbg.Debug(msg => logInfoBeg2);
				
            IList<DaoGcAppTempctl> list = new List<DaoGcAppTempctl>();
            // Declared outside the try so the outer catch can report how far the row loop got; a
            // failure while building or running the query reports 0.
            int count = 0;
            // Starts empty so error messages can still be formatted when the builder fails before
            // any statement text exists.
            string sql = string.Empty;
            try
            {
		        SqlSelectBuilder sqlSt = new SqlSelectBuilder(dbTable);
	                
                // The key object is handed to the builder as the filter; how many rows match
                // depends on which key fields it carries.
                sqlSt.AddKeyBase(identifier);

                // With no exclusions, null or an empty list, no select field is added at all and
                // the column list is left to SqlSelectBuilder. With at least one exclusion every
                // remaining column of the 62 below is named explicitly; for example, excluding
                // only meas selects the other 61.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Contains is used as an exact name match, so an exclusion must spell the
                    // column as written here; for a List<string> the match is case-sensitive. A
                    // name that matches no column excludes nothing but still switches the query to
                    // the explicit column list.
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        // ConvertRecordToObject reads columns by name, so the order of these calls
                        // only shapes the statement text.
                        sqlSt.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sqlSt.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("ezid"))
                    {
                        sqlSt.AddSelectField("ezid");
                    }
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sqlSt.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        sqlSt.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        sqlSt.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("ezname"))
                    {
                        sqlSt.AddSelectField("ezname");
                    }
                    if (!excludedFieldnames.Contains("meas"))
                    {
                        sqlSt.AddSelectField("meas");
                    }
                    if (!excludedFieldnames.Contains("measapp"))
                    {
                        sqlSt.AddSelectField("measapp");
                    }
                    if (!excludedFieldnames.Contains("measref"))
                    {
                        sqlSt.AddSelectField("measref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        sqlSt.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("temptype"))
                    {
                        sqlSt.AddSelectField("temptype");
                    }
                    if (!excludedFieldnames.Contains("unitstype"))
                    {
                        sqlSt.AddSelectField("unitstype");
                    }
                    if (!excludedFieldnames.Contains("setread"))
                    {
                        sqlSt.AddSelectField("setread");
                    }
                    if (!excludedFieldnames.Contains("setwrite"))
                    {
                        sqlSt.AddSelectField("setwrite");
                    }
                    if (!excludedFieldnames.Contains("setaoapp"))
                    {
                        sqlSt.AddSelectField("setaoapp");
                    }
                    if (!excludedFieldnames.Contains("setaoref"))
                    {
                        sqlSt.AddSelectField("setaoref");
                    }
                    if (!excludedFieldnames.Contains("rampread"))
                    {
                        sqlSt.AddSelectField("rampread");
                    }
                    if (!excludedFieldnames.Contains("rampwrite"))
                    {
                        sqlSt.AddSelectField("rampwrite");
                    }
                    if (!excludedFieldnames.Contains("rampaoapp"))
                    {
                        sqlSt.AddSelectField("rampaoapp");
                    }
                    if (!excludedFieldnames.Contains("rampaoref"))
                    {
                        sqlSt.AddSelectField("rampaoref");
                    }
                    if (!excludedFieldnames.Contains("devread"))
                    {
                        sqlSt.AddSelectField("devread");
                    }
                    if (!excludedFieldnames.Contains("devwrite"))
                    {
                        sqlSt.AddSelectField("devwrite");
                    }
                    if (!excludedFieldnames.Contains("devaoapp"))
                    {
                        sqlSt.AddSelectField("devaoapp");
                    }
                    if (!excludedFieldnames.Contains("devaoref"))
                    {
                        sqlSt.AddSelectField("devaoref");
                    }
                    if (!excludedFieldnames.Contains("gainread"))
                    {
                        sqlSt.AddSelectField("gainread");
                    }
                    if (!excludedFieldnames.Contains("gainwrite"))
                    {
                        sqlSt.AddSelectField("gainwrite");
                    }
                    if (!excludedFieldnames.Contains("gainaoapp"))
                    {
                        sqlSt.AddSelectField("gainaoapp");
                    }
                    if (!excludedFieldnames.Contains("gainaoref"))
                    {
                        sqlSt.AddSelectField("gainaoref");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sqlSt.AddSelectField("enable");
                    }
                    if (!excludedFieldnames.Contains("runread"))
                    {
                        sqlSt.AddSelectField("runread");
                    }
                    if (!excludedFieldnames.Contains("rundoapp"))
                    {
                        sqlSt.AddSelectField("rundoapp");
                    }
                    if (!excludedFieldnames.Contains("rundoref"))
                    {
                        sqlSt.AddSelectField("rundoref");
                    }
                    if (!excludedFieldnames.Contains("maxread"))
                    {
                        sqlSt.AddSelectField("maxread");
                    }
                    if (!excludedFieldnames.Contains("maxwrite"))
                    {
                        sqlSt.AddSelectField("maxwrite");
                    }
                    if (!excludedFieldnames.Contains("maxaoapp"))
                    {
                        sqlSt.AddSelectField("maxaoapp");
                    }
                    if (!excludedFieldnames.Contains("maxaoref"))
                    {
                        sqlSt.AddSelectField("maxaoref");
                    }
                    if (!excludedFieldnames.Contains("pwm"))
                    {
                        sqlSt.AddSelectField("pwm");
                    }
                    if (!excludedFieldnames.Contains("pwmaiapp"))
                    {
                        sqlSt.AddSelectField("pwmaiapp");
                    }
                    if (!excludedFieldnames.Contains("pwmairef"))
                    {
                        sqlSt.AddSelectField("pwmairef");
                    }
                    if (!excludedFieldnames.Contains("targetai"))
                    {
                        sqlSt.AddSelectField("targetai");
                    }
                    if (!excludedFieldnames.Contains("targetaiapp"))
                    {
                        sqlSt.AddSelectField("targetaiapp");
                    }
                    if (!excludedFieldnames.Contains("targetairef"))
                    {
                        sqlSt.AddSelectField("targetairef");
                    }
                    if (!excludedFieldnames.Contains("dev"))
                    {
                        sqlSt.AddSelectField("dev");
                    }
                    if (!excludedFieldnames.Contains("devaiapp"))
                    {
                        sqlSt.AddSelectField("devaiapp");
                    }
                    if (!excludedFieldnames.Contains("devairef"))
                    {
                        sqlSt.AddSelectField("devairef");
                    }
                    if (!excludedFieldnames.Contains("heater_on"))
                    {
                        sqlSt.AddSelectField("heater_on");
                    }
                    if (!excludedFieldnames.Contains("ondiapp"))
                    {
                        sqlSt.AddSelectField("ondiapp");
                    }
                    if (!excludedFieldnames.Contains("ondiref"))
                    {
                        sqlSt.AddSelectField("ondiref");
                    }
                    if (!excludedFieldnames.Contains("tlimit"))
                    {
                        sqlSt.AddSelectField("tlimit");
                    }
                    if (!excludedFieldnames.Contains("limdiapp"))
                    {
                        sqlSt.AddSelectField("limdiapp");
                    }
                    if (!excludedFieldnames.Contains("limdiref"))
                    {
                        sqlSt.AddSelectField("limdiref");
                    }
                    if (!excludedFieldnames.Contains("ots"))
                    {
                        sqlSt.AddSelectField("ots");
                    }
                    if (!excludedFieldnames.Contains("otsdiapp"))
                    {
                        sqlSt.AddSelectField("otsdiapp");
                    }
                    if (!excludedFieldnames.Contains("otsdiref"))
                    {
                        sqlSt.AddSelectField("otsdiref");
                    }
                    if (!excludedFieldnames.Contains("rampable"))
                    {
                        sqlSt.AddSelectField("rampable");
                    }
                    if (!excludedFieldnames.Contains("equilibrate"))
                    {
                        sqlSt.AddSelectField("equilibrate");
                    }
                    if (!excludedFieldnames.Contains("sne_master"))
                    {
                        sqlSt.AddSelectField("sne_master");
                    }
                    if (!excludedFieldnames.Contains("devicemin"))
                    {
                        sqlSt.AddSelectField("devicemin");
                    }
                    if (!excludedFieldnames.Contains("devicemax"))
                    {
                        sqlSt.AddSelectField("devicemax");
                    }
                    if (!excludedFieldnames.Contains("maxwait"))
                    {
                        sqlSt.AddSelectField("maxwait");
                    }
                    if (!excludedFieldnames.Contains("waitdelta"))
                    {
                        // This list must stay in step with ConvertRecordToObject and the copy in
                        // ReadObject: a column read there that is neither selected here nor
                        // excluded would be missing from the row when it is converted.
                        sqlSt.AddSelectField("waitdelta");
                    }                    
                }

                // The text is kept only for tracing and error messages; the connection receives
                // the builder object itself.
                sql = sqlSt.ToString();
		        dbg.Debug(msg => String.Format(logInfoSql, sql));

                DataTable table = null;
                // Static tables serve plain queries; the active path is taken whenever an active
                // method has set _registerEvents, including plain calls made on this accessor
                // after that.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSt);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSt);
                }

                // Logs the number of rows returned before conversion starts, which helps compare
                // with the invalid-row count below.
                dbg.Info(msg => String.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts the rows whose conversion threw during this call.
                int recordIsValidCounter = 0;
                for (count = 0; count < table.Rows.Count; count++)
                {
                    DataRow row = table.Rows[count];
                    // A fresh default object is created before conversion so that, if conversion
                    // throws, the catch still has an object to mark invalid and add in place of
                    // the row.
                    DaoGcAppTempctl element = new DaoGcAppTempctl();

                    try
                    {
                        // ConvertRecordToObject wraps its own failures in DaoGcCommonException,
                        // which the catch below receives; that exception's message ends up in
                        // RecordIsInvalidInfo.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch (Exception ex)
                    {
                        // The placeholder holds only default values, so callers must test
                        // RecordIsValid before using its fields. Its info text carries the error
                        // message, the row index and the SQL.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, ex.Message, count.ToString(), sql);
                        list.Add(element);

                        // Example: with 10 rows of which rows 3 and 7 fail, the counter ends at 2
                        // and the list still holds 10 entries, two of them invalid.
                        recordIsValidCounter++;
                        dbg.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                // One summary error per call on top of the per-row warnings; in the example above
                // a single message reporting '2' records found invalid is written along with the
                // SQL, and the method still returns normally.
                if (recordIsValidCounter > 0)
                {
                    dbg.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row has been converted, so filling the
                // table raises no DaoUpdateEvent and only later changes to it do. The table is
                // stored so Dispose can detach the handlers and release it.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    this._table = table;
                }
            }

            catch (Exception ex)
            {
                // Reached for failures in building, running or reading the query, not for per-row
                // conversion; count shows the loop index reached, which is 0 when no row was
                // processed.
                string error = String.Format(errCommonErrorLoop2, ex.Message, count.ToString(), sql);
                dbg.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, ex);
            }

            dbg.Debug(msg => logInfoEnd2);
            return list;
        }


        // -------------------------------------------------------------------------
        // Methods for queries
        // -------------------------------------------------------------------------		
        public DaoGcAppTempctl ReadObject(DaoGcAppTempctlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
	        // Returns the single row matching the key, or throws. It builds the same SELECT as
	        // QueryList, then demands exactly one row, treating zero or several rows as an error.
	        // Unlike QueryList, a conversion failure is not caught per row, so it propagates as an
	        // exception and no partial object is returned.
	        CS3Trace dbg = OBJECT.CS3Trace(this);
	        dbg.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            // Stays null unless exactly one row is converted; the method never returns null,
            // because every other path throws.
            DaoGcAppTempctl element = null;

            try
            {
		        SqlSelectBuilder sqlSt = new SqlSelectBuilder(dbTable);
	                
                sqlSt.AddKeyBase(identifier);
				
                // Same exclusion rule as QueryList: null or empty leaves the columns to the
                // builder, anything else names each non-excluded column of the 62 explicitly.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("application_id"))
                    {
                        sqlSt.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains("id"))
                    {
                        sqlSt.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains("ezid"))
                    {
                        sqlSt.AddSelectField("ezid");
                    }
                    if (!excludedFieldnames.Contains("hrdwr_id"))
                    {
                        sqlSt.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains("name"))
                    {
                        sqlSt.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains("type"))
                    {
                        sqlSt.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains("ezname"))
                    {
                        sqlSt.AddSelectField("ezname");
                    }
                    if (!excludedFieldnames.Contains("meas"))
                    {
                        sqlSt.AddSelectField("meas");
                    }
                    if (!excludedFieldnames.Contains("measapp"))
                    {
                        sqlSt.AddSelectField("measapp");
                    }
                    if (!excludedFieldnames.Contains("measref"))
                    {
                        sqlSt.AddSelectField("measref");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        sqlSt.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("temptype"))
                    {
                        sqlSt.AddSelectField("temptype");
                    }
                    if (!excludedFieldnames.Contains("unitstype"))
                    {
                        sqlSt.AddSelectField("unitstype");
                    }
                    if (!excludedFieldnames.Contains("setread"))
                    {
                        sqlSt.AddSelectField("setread");
                    }
                    if (!excludedFieldnames.Contains("setwrite"))
                    {
                        sqlSt.AddSelectField("setwrite");
                    }
                    if (!excludedFieldnames.Contains("setaoapp"))
                    {
                        sqlSt.AddSelectField("setaoapp");
                    }
                    if (!excludedFieldnames.Contains("setaoref"))
                    {
                        sqlSt.AddSelectField("setaoref");
                    }
                    if (!excludedFieldnames.Contains("rampread"))
                    {
                        sqlSt.AddSelectField("rampread");
                    }
                    if (!excludedFieldnames.Contains("rampwrite"))
                    {
                        sqlSt.AddSelectField("rampwrite");
                    }
                    if (!excludedFieldnames.Contains("rampaoapp"))
                    {
                        sqlSt.AddSelectField("rampaoapp");
                    }
                    if (!excludedFieldnames.Contains("rampaoref"))
                    {
                        sqlSt.AddSelectField("rampaoref");
                    }
                    if (!excludedFieldnames.Contains("devread"))
                    {
                        sqlSt.AddSelectField("devread");
                    }
                    if (!excludedFieldnames.Contains("devwrite"))
                    {
                        sqlSt.AddSelectField("devwrite");
                    }
                    if (!excludedFieldnames.Contains("devaoapp"))
                    {
                        sqlSt.AddSelectField("devaoapp");
                    }
                    if (!excludedFieldnames.Contains("devaoref"))
                    {
                        sqlSt.AddSelectField("devaoref");
                    }
                    if (!excludedFieldnames.Contains("gainread"))
                    {
                        sqlSt.AddSelectField("gainread");
                    }
                    if (!excludedFieldnames.Contains("gainwrite"))
                    {
                        sqlSt.AddSelectField("gainwrite");
                    }
                    if (!excludedFieldnames.Contains("gainaoapp"))
                    {
                        sqlSt.AddSelectField("gainaoapp");
                    }
                    if (!excludedFieldnames.Contains("gainaoref"))
                    {
                        sqlSt.AddSelectField("gainaoref");
                    }
                    if (!excludedFieldnames.Contains("enable"))
                    {
                        sqlSt.AddSelectField("enable");
                    }
                    if (!excludedFieldnames.Contains("runread"))
                    {
                        sqlSt.AddSelectField("runread");
                    }
                    if (!excludedFieldnames.Contains("rundoapp"))
                    {
                        sqlSt.AddSelectField("rundoapp");
                    }
                    if (!excludedFieldnames.Contains("rundoref"))
                    {
                        sqlSt.AddSelectField("rundoref");
                    }
                    if (!excludedFieldnames.Contains("maxread"))
                    {
                        sqlSt.AddSelectField("maxread");
                    }
                    if (!excludedFieldnames.Contains("maxwrite"))
                    {
                        sqlSt.AddSelectField("maxwrite");
                    }
                    if (!excludedFieldnames.Contains("maxaoapp"))
                    {
                        sqlSt.AddSelectField("maxaoapp");
                    }
                    if (!excludedFieldnames.Contains("maxaoref"))
                    {
                        sqlSt.AddSelectField("maxaoref");
                    }
                    if (!excludedFieldnames.Contains("pwm"))
                    {
                        sqlSt.AddSelectField("pwm");
                    }
                    if (!excludedFieldnames.Contains("pwmaiapp"))
                    {
                        sqlSt.AddSelectField("pwmaiapp");
                    }
                    if (!excludedFieldnames.Contains("pwmairef"))
                    {
                        sqlSt.AddSelectField("pwmairef");
                    }
                    if (!excludedFieldnames.Contains("targetai"))
                    {
                        sqlSt.AddSelectField("targetai");
                    }
                    if (!excludedFieldnames.Contains("targetaiapp"))
                    {
                        sqlSt.AddSelectField("targetaiapp");
                    }
                    if (!excludedFieldnames.Contains("targetairef"))
                    {
                        sqlSt.AddSelectField("targetairef");
                    }
                    if (!excludedFieldnames.Contains("dev"))
                    {
                        sqlSt.AddSelectField("dev");
                    }
                    if (!excludedFieldnames.Contains("devaiapp"))
                    {
                        sqlSt.AddSelectField("devaiapp");
                    }
                    if (!excludedFieldnames.Contains("devairef"))
                    {
                        sqlSt.AddSelectField("devairef");
                    }
                    if (!excludedFieldnames.Contains("heater_on"))
                    {
                        sqlSt.AddSelectField("heater_on");
                    }
                    if (!excludedFieldnames.Contains("ondiapp"))
                    {
                        sqlSt.AddSelectField("ondiapp");
                    }
                    if (!excludedFieldnames.Contains("ondiref"))
                    {
                        sqlSt.AddSelectField("ondiref");
                    }
                    if (!excludedFieldnames.Contains("tlimit"))
                    {
                        sqlSt.AddSelectField("tlimit");
                    }
                    if (!excludedFieldnames.Contains("limdiapp"))
                    {
                        sqlSt.AddSelectField("limdiapp");
                    }
                    if (!excludedFieldnames.Contains("limdiref"))
                    {
                        sqlSt.AddSelectField("limdiref");
                    }
                    if (!excludedFieldnames.Contains("ots"))
                    {
                        sqlSt.AddSelectField("ots");
                    }
                    if (!excludedFieldnames.Contains("otsdiapp"))
                    {
                        sqlSt.AddSelectField("otsdiapp");
                    }
                    if (!excludedFieldnames.Contains("otsdiref"))
                    {
                        sqlSt.AddSelectField("otsdiref");
                    }
                    if (!excludedFieldnames.Contains("rampable"))
                    {
                        sqlSt.AddSelectField("rampable");
                    }
                    if (!excludedFieldnames.Contains("equilibrate"))
                    {
                        sqlSt.AddSelectField("equilibrate");
                    }
                    if (!excludedFieldnames.Contains("sne_master"))
                    {
                        sqlSt.AddSelectField("sne_master");
                    }
                    if (!excludedFieldnames.Contains("devicemin"))
                    {
                        sqlSt.AddSelectField("devicemin");
                    }
                    if (!excludedFieldnames.Contains("devicemax"))
                    {
                        sqlSt.AddSelectField("devicemax");
                    }
                    if (!excludedFieldnames.Contains("maxwait"))
                    {
                        sqlSt.AddSelectField("maxwait");
                    }
                    if (!excludedFieldnames.Contains("waitdelta"))
                    {
                        sqlSt.AddSelectField("waitdelta");
                    }    
                }

                // Unlike QueryList, the statement text is not traced here; it is kept for the
                // error message in the catch.
                sql = sqlSt.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlSt);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlSt);
                }

                dbg.Info(msg => String.Format(logInfoCnt, table.Rows.Count));
			
                //throw exception unless exactly one record is returned
				if (table.Rows.Count ==	1)	
				{
					// Only the first and only row is converted; the same exclusion list is used so
					// skipped columns keep default values in the result.
					DataRow row = table.Rows[0];
					element = ConvertRecordToObject(row, excludedFieldnames);
                    // Handlers are attached only when a row was found; a failed active read leaves
                    // _table unset while _registerEvents stays true.
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        this._table = table;
                    }
				}
				else
				{			
                    // Example: a key matching 3 rows formats the count 3 into errNoUnicRecord2.
                    // The exception thrown here is caught by the enclosing catch below, which logs
                    // again and wraps it in another DaoGcCommonException built from this message
                    // and the SQL.
                    String error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    dbg.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
            }
            catch (Exception ex)
            {
                // Also receives the wrong-row-count exception thrown just above, so that case is
                // logged twice and reaches the caller wrapped, with the count message as the inner
                // exception.
                String error = String.Format(errCommonError2, ex.Message, sql);
                dbg.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);

            }

            dbg.Debug(msg => logInfoEnd2);
            return element;
        }	


        // -------------------------------------------------------------------------
        // Methods  
        // -------------------------------------------------------------------------
        private DaoGcAppTempctl ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {            
	        // Copies one DataRow into a new DaoGcAppTempctl, reading each column by name with the
	        // base getter that matches the property type: Int32, String, Double or Boolean.
	        // Excluded columns are skipped and keep the object's default values, which is what
	        // lets QueryList and ReadObject select fewer columns. Any getter failure is logged and
	        // rethrown as DaoGcCommonException with n.a. in the SQL slot, since no statement is
	        // known here. The active row handler uses it as well.
	        CS3Trace dbg = OBJECT.CS3Trace(this);
	        dbg.Debug(msg => logInfoBeg2);

            // Null means exclude nothing; substituting the shared empty list lets every Contains
            // check below run without null tests, and covers table_RowChanged when the active
            // caller passed null.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }
            DaoGcAppTempctl element = null;
            try
            {
                element = new DaoGcAppTempctl();
			    if (!excludedFieldnames.Contains("application_id"))
                {
			        // The two key columns use the getter overload with an extra 0 argument; every
			        // other Int32 column below uses the overload without it.
			        element.Application_id = base.GetInt32FromDbField("application_id", row, 0);
                }

                if (!excludedFieldnames.Contains("id"))
                {
			        element.Id = base.GetInt32FromDbField("id", row, 0);
                }

                if (!excludedFieldnames.Contains("ezid"))
                {
			        element.Ezid = base.GetInt32FromDbField("ezid", row);
                }

                if (!excludedFieldnames.Contains("hrdwr_id"))
                {
			        // hrdwr_id, name and ezname are the only string columns; the getter must match
			        // the property type or the assignment will not compile.
			        element.Hrdwr_id = base.GetStringFromDbField("hrdwr_id", row);
                }

                if (!excludedFieldnames.Contains("name"))
                {
			        element.Name = base.GetStringFromDbField("name", row);
                }

                if (!excludedFieldnames.Contains("type"))
                {
			        element.Type = base.GetInt32FromDbField("type", row);
                }

                if (!excludedFieldnames.Contains("ezname"))
                {
			        element.Ezname = base.GetStringFromDbField("ezname", row);
                }

                if (!excludedFieldnames.Contains("meas"))
                {
			        // Double columns are read with GetDoubleFromDbField; meas is the first of
			        // them.
			        element.Meas = base.GetDoubleFromDbField("meas", row);
                }

                if (!excludedFieldnames.Contains("measapp"))
                {
			        element.Measapp = base.GetInt32FromDbField("measapp", row);
                }

                if (!excludedFieldnames.Contains("measref"))
                {
			        element.Measref = base.GetInt32FromDbField("measref", row);
                }

                if (!excludedFieldnames.Contains("status"))
                {
			        element.Status = base.GetInt32FromDbField("status", row);
                }

                if (!excludedFieldnames.Contains("temptype"))
                {
			        element.Temptype = base.GetInt32FromDbField("temptype", row);
                }

                if (!excludedFieldnames.Contains("unitstype"))
                {
			        element.Unitstype = base.GetInt32FromDbField("unitstype", row);
                }

                if (!excludedFieldnames.Contains("setread"))
                {
			        element.Setread = base.GetDoubleFromDbField("setread", row);
                }

                if (!excludedFieldnames.Contains("setwrite"))
                {
			        element.Setwrite = base.GetDoubleFromDbField("setwrite", row);
                }

                if (!excludedFieldnames.Contains("setaoapp"))
                {
			        element.Setaoapp = base.GetInt32FromDbField("setaoapp", row);
                }

                if (!excludedFieldnames.Contains("setaoref"))
                {
			        element.Setaoref = base.GetInt32FromDbField("setaoref", row);
                }

                if (!excludedFieldnames.Contains("rampread"))
                {
			        element.Rampread = base.GetDoubleFromDbField("rampread", row);
                }

                if (!excludedFieldnames.Contains("rampwrite"))
                {
			        element.Rampwrite = base.GetDoubleFromDbField("rampwrite", row);
                }

                if (!excludedFieldnames.Contains("rampaoapp"))
                {
			        element.Rampaoapp = base.GetInt32FromDbField("rampaoapp", row);
                }

                if (!excludedFieldnames.Contains("rampaoref"))
                {
			        element.Rampaoref = base.GetInt32FromDbField("rampaoref", row);
                }

                if (!excludedFieldnames.Contains("devread"))
                {
			        element.Devread = base.GetDoubleFromDbField("devread", row);
                }

                if (!excludedFieldnames.Contains("devwrite"))
                {
			        element.Devwrite = base.GetDoubleFromDbField("devwrite", row);
                }

                if (!excludedFieldnames.Contains("devaoapp"))
                {
			        element.Devaoapp = base.GetInt32FromDbField("devaoapp", row);
                }

                if (!excludedFieldnames.Contains("devaoref"))
                {
			        element.Devaoref = base.GetInt32FromDbField("devaoref", row);
                }

                if (!excludedFieldnames.Contains("gainread"))
                {
			        element.Gainread = base.GetDoubleFromDbField("gainread", row);
                }

                if (!excludedFieldnames.Contains("gainwrite"))
                {
			        element.Gainwrite = base.GetDoubleFromDbField("gainwrite", row);
                }

                if (!excludedFieldnames.Contains("gainaoapp"))
                {
			        element.Gainaoapp = base.GetInt32FromDbField("gainaoapp", row);
                }

                if (!excludedFieldnames.Contains("gainaoref"))
                {
			        element.Gainaoref = base.GetInt32FromDbField("gainaoref", row);
                }

                if (!excludedFieldnames.Contains("enable"))
                {
			        // Boolean columns are enable, runread, heater_on, tlimit, ots, rampable and
			        // equilibrate. Adding a column means choosing the getter of the matching type
			        // here and adding its name to both select lists, the update list and the
			        // insert list.
			        element.Enable = base.GetBooleanFromDbField("enable", row);
                }

                if (!excludedFieldnames.Contains("runread"))
                {
			        element.Runread = base.GetBooleanFromDbField("runread", row);
                }

                if (!excludedFieldnames.Contains("rundoapp"))
                {
			        element.Rundoapp = base.GetInt32FromDbField("rundoapp", row);
                }

                if (!excludedFieldnames.Contains("rundoref"))
                {
			        element.Rundoref = base.GetInt32FromDbField("rundoref", row);
                }

                if (!excludedFieldnames.Contains("maxread"))
                {
			        element.Maxread = base.GetDoubleFromDbField("maxread", row);
                }

                if (!excludedFieldnames.Contains("maxwrite"))
                {
			        element.Maxwrite = base.GetDoubleFromDbField("maxwrite", row);
                }

                if (!excludedFieldnames.Contains("maxaoapp"))
                {
			        element.Maxaoapp = base.GetInt32FromDbField("maxaoapp", row);
                }

                if (!excludedFieldnames.Contains("maxaoref"))
                {
			        element.Maxaoref = base.GetInt32FromDbField("maxaoref", row);
                }

                if (!excludedFieldnames.Contains("pwm"))
                {
			        element.Pwm = base.GetDoubleFromDbField("pwm", row);
                }

                if (!excludedFieldnames.Contains("pwmaiapp"))
                {
			        element.Pwmaiapp = base.GetInt32FromDbField("pwmaiapp", row);
                }

                if (!excludedFieldnames.Contains("pwmairef"))
                {
			        element.Pwmairef = base.GetInt32FromDbField("pwmairef", row);
                }

                if (!excludedFieldnames.Contains("targetai"))
                {
			        element.Targetai = base.GetDoubleFromDbField("targetai", row);
                }

                if (!excludedFieldnames.Contains("targetaiapp"))
                {
			        element.Targetaiapp = base.GetInt32FromDbField("targetaiapp", row);
                }

                if (!excludedFieldnames.Contains("targetairef"))
                {
			        element.Targetairef = base.GetInt32FromDbField("targetairef", row);
                }

                if (!excludedFieldnames.Contains("dev"))
                {
			        element.Dev = base.GetDoubleFromDbField("dev", row);
                }

                if (!excludedFieldnames.Contains("devaiapp"))
                {
			        element.Devaiapp = base.GetInt32FromDbField("devaiapp", row);
                }

                if (!excludedFieldnames.Contains("devairef"))
                {
			        element.Devairef = base.GetInt32FromDbField("devairef", row);
                }

                if (!excludedFieldnames.Contains("heater_on"))
                {
			        element.Heater_on = base.GetBooleanFromDbField("heater_on", row);
                }

                if (!excludedFieldnames.Contains("ondiapp"))
                {
			        element.Ondiapp = base.GetInt32FromDbField("ondiapp", row);
                }

                if (!excludedFieldnames.Contains("ondiref"))
                {
			        element.Ondiref = base.GetInt32FromDbField("ondiref", row);
                }

                if (!excludedFieldnames.Contains("tlimit"))
                {
			        element.Tlimit = base.GetBooleanFromDbField("tlimit", row);
                }

                if (!excludedFieldnames.Contains("limdiapp"))
                {
			        element.Limdiapp = base.GetInt32FromDbField("limdiapp", row);
                }

                if (!excludedFieldnames.Contains("limdiref"))
                {
			        element.Limdiref = base.GetInt32FromDbField("limdiref", row);
                }

                if (!excludedFieldnames.Contains("ots"))
                {
			        element.Ots = base.GetBooleanFromDbField("ots", row);
                }

                if (!excludedFieldnames.Contains("otsdiapp"))
                {
			        element.Otsdiapp = base.GetInt32FromDbField("otsdiapp", row);
                }

                if (!excludedFieldnames.Contains("otsdiref"))
                {
			        element.Otsdiref = base.GetInt32FromDbField("otsdiref", row);
                }

                if (!excludedFieldnames.Contains("rampable"))
                {
			        element.Rampable = base.GetBooleanFromDbField("rampable", row);
                }

                if (!excludedFieldnames.Contains("equilibrate"))
                {
			        element.Equilibrate = base.GetBooleanFromDbField("equilibrate", row);
                }

                if (!excludedFieldnames.Contains("sne_master"))
                {
			        element.Sne_master = base.GetInt32FromDbField("sne_master", row);
                }

                if (!excludedFieldnames.Contains("devicemin"))
                {
			        element.Devicemin = base.GetDoubleFromDbField("devicemin", row);
                }

                if (!excludedFieldnames.Contains("devicemax"))
                {
			        element.Devicemax = base.GetDoubleFromDbField("devicemax", row);
                }

                if (!excludedFieldnames.Contains("maxwait"))
                {
			        element.Maxwait = base.GetInt32FromDbField("maxwait", row);
                }

                if (!excludedFieldnames.Contains("waitdelta"))
                {
			        // Last of the 62 columns; the select, update and insert lists cover the same
			        // names, so a read-modify-write round trip keeps every field.
			        element.Waitdelta = base.GetDoubleFromDbField("waitdelta", row);
                } 
            }
            catch (Exception ex)
            {
                // No statement exists at this level, so n.a. fills the SQL slot. QueryList catches
                // this per row, while ReadObject and the row handlers let it propagate.
                String error = String.Format(errCommonError2, ex.Message, "n.a.");
                dbg.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
            }

            dbg.Debug(msg => logInfoEnd2);
            return element;
        }

        // -------------------------------------------------------------------------
        // Methods for queried objects
        // -------------------------------------------------------------------------
        public bool UpdateObject(DaoGcAppTempctl obj)
        {
	        // Writes the object's used fields to its row and returns true, or throws
	        // DaoGcCommonException; the catch always rethrows, so a caller never receives false.
	        // Only fields for which IsFieldUsed is true are sent, so a field never set on the
	        // object is left out of the statement rather than written as a default.
	        CS3Trace dbg = OBJECT.CS3Trace(this);
	        dbg.Debug(msg => logInfoBeg2);
	        dbg.Debug(input => obj.ToString());

	        bool functionReturnValue = false;
			string sql = string.Empty;
	        
            try
            {
				SqlUpdateBuilder sqlSt = new SqlUpdateBuilder(dbTable);

		        // application_id and id are the only fields passed with true as the third
		        // argument, the same pair DeleteObject filters on and mapOriginalPrimaryKeyToDao
		        // rebuilds; every other column passes false.
		        if (obj.IsFieldUsed("application_id"))
		        {
		            sqlSt.AddValueField("application_id", obj.Application_id, true);
		        }
		        if (obj.IsFieldUsed("id"))
		        {
		            sqlSt.AddValueField("id", obj.Id, true);
		        }
		        if (obj.IsFieldUsed("ezid"))
		        {
		            sqlSt.AddValueField("ezid", obj.Ezid, false);
		        }
		        if (obj.IsFieldUsed("hrdwr_id"))
		        {
		            sqlSt.AddValueField("hrdwr_id", obj.Hrdwr_id, false);
		        }
		        if (obj.IsFieldUsed("name"))
		        {
		            sqlSt.AddValueField("name", obj.Name, false);
		        }
		        if (obj.IsFieldUsed("type"))
		        {
		            sqlSt.AddValueField("type", obj.Type, false);
		        }
		        if (obj.IsFieldUsed("ezname"))
		        {
		            sqlSt.AddValueField("ezname", obj.Ezname, false);
		        }
		        if (obj.IsFieldUsed("meas"))
		        {
		            sqlSt.AddValueField("meas", obj.Meas, false);
		        }
		        if (obj.IsFieldUsed("measapp"))
		        {
		            sqlSt.AddValueField("measapp", obj.Measapp, false);
		        }
		        if (obj.IsFieldUsed("measref"))
		        {
		            sqlSt.AddValueField("measref", obj.Measref, false);
		        }
		        if (obj.IsFieldUsed("status"))
		        {
		            sqlSt.AddValueField("status", obj.Status, false);
		        }
		        if (obj.IsFieldUsed("temptype"))
		        {
		            sqlSt.AddValueField("temptype", obj.Temptype, false);
		        }
		        if (obj.IsFieldUsed("unitstype"))
		        {
		            sqlSt.AddValueField("unitstype", obj.Unitstype, false);
		        }
		        if (obj.IsFieldUsed("setread"))
		        {
		            sqlSt.AddValueField("setread", obj.Setread, false);
		        }
		        if (obj.IsFieldUsed("setwrite"))
		        {
		            sqlSt.AddValueField("setwrite", obj.Setwrite, false);
		        }
		        if (obj.IsFieldUsed("setaoapp"))
		        {
		            sqlSt.AddValueField("setaoapp", obj.Setaoapp, false);
		        }
		        if (obj.IsFieldUsed("setaoref"))
		        {
		            sqlSt.AddValueField("setaoref", obj.Setaoref, false);
		        }
		        if (obj.IsFieldUsed("rampread"))
		        {
		            sqlSt.AddValueField("rampread", obj.Rampread, false);
		        }
		        if (obj.IsFieldUsed("rampwrite"))
		        {
		            sqlSt.AddValueField("rampwrite", obj.Rampwrite, false);
		        }
		        if (obj.IsFieldUsed("rampaoapp"))
		        {
		            sqlSt.AddValueField("rampaoapp", obj.Rampaoapp, false);
		        }
		        if (obj.IsFieldUsed("rampaoref"))
		        {
		            sqlSt.AddValueField("rampaoref", obj.Rampaoref, false);
		        }
		        if (obj.IsFieldUsed("devread"))
		        {
		            sqlSt.AddValueField("devread", obj.Devread, false);
		        }
		        if (obj.IsFieldUsed("devwrite"))
		        {
		            sqlSt.AddValueField("devwrite", obj.Devwrite, false);
		        }
		        if (obj.IsFieldUsed("devaoapp"))
		        {
		            sqlSt.AddValueField("devaoapp", obj.Devaoapp, false);
		        }
		        if (obj.IsFieldUsed("devaoref"))
		        {
		            sqlSt.AddValueField("devaoref", obj.Devaoref, false);
		        }
		        if (obj.IsFieldUsed("gainread"))
		        {
		            sqlSt.AddValueField("gainread", obj.Gainread, false);
		        }
		        if (obj.IsFieldUsed("gainwrite"))
		        {
		            sqlSt.AddValueField("gainwrite", obj.Gainwrite, false);
		        }
		        if (obj.IsFieldUsed("gainaoapp"))
		        {
		            sqlSt.AddValueField("gainaoapp", obj.Gainaoapp, false);
		        }
		        if (obj.IsFieldUsed("gainaoref"))
		        {
		            sqlSt.AddValueField("gainaoref", obj.Gainaoref, false);
		        }
		        if (obj.IsFieldUsed("enable"))
		        {
		            sqlSt.AddValueField("enable", obj.Enable, false);
		        }
		        if (obj.IsFieldUsed("runread"))
		        {
		            sqlSt.AddValueField("runread", obj.Runread, false);
		        }
		        if (obj.IsFieldUsed("rundoapp"))
		        {
		            sqlSt.AddValueField("rundoapp", obj.Rundoapp, false);
		        }
		        if (obj.IsFieldUsed("rundoref"))
		        {
		            sqlSt.AddValueField("rundoref", obj.Rundoref, false);
		        }
		        if (obj.IsFieldUsed("maxread"))
		        {
		            sqlSt.AddValueField("maxread", obj.Maxread, false);
		        }
		        if (obj.IsFieldUsed("maxwrite"))
		        {
		            sqlSt.AddValueField("maxwrite", obj.Maxwrite, false);
		        }
		        if (obj.IsFieldUsed("maxaoapp"))
		        {
		            sqlSt.AddValueField("maxaoapp", obj.Maxaoapp, false);
		        }
		        if (obj.IsFieldUsed("maxaoref"))
		        {
		            sqlSt.AddValueField("maxaoref", obj.Maxaoref, false);
		        }
		        if (obj.IsFieldUsed("pwm"))
		        {
		            sqlSt.AddValueField("pwm", obj.Pwm, false);
		        }
		        if (obj.IsFieldUsed("pwmaiapp"))
		        {
		            sqlSt.AddValueField("pwmaiapp", obj.Pwmaiapp, false);
		        }
		        if (obj.IsFieldUsed("pwmairef"))
		        {
		            sqlSt.AddValueField("pwmairef", obj.Pwmairef, false);
		        }
		        if (obj.IsFieldUsed("targetai"))
		        {
		            sqlSt.AddValueField("targetai", obj.Targetai, false);
		        }
		        if (obj.IsFieldUsed("targetaiapp"))
		        {
		            sqlSt.AddValueField("targetaiapp", obj.Targetaiapp, false);
		        }
		        if (obj.IsFieldUsed("targetairef"))
		        {
		            sqlSt.AddValueField("targetairef", obj.Targetairef, false);
		        }
		        if (obj.IsFieldUsed("dev"))
		        {
		            sqlSt.AddValueField("dev", obj.Dev, false);
		        }
		        if (obj.IsFieldUsed("devaiapp"))
		        {
		            sqlSt.AddValueField("devaiapp", obj.Devaiapp, false);
		        }
		        if (obj.IsFieldUsed("devairef"))
		        {
		            sqlSt.AddValueField("devairef", obj.Devairef, false);
		        }
		        if (obj.IsFieldUsed("heater_on"))
		        {
		            sqlSt.AddValueField("heater_on", obj.Heater_on, false);
		        }
		        if (obj.IsFieldUsed("ondiapp"))
		        {
		            sqlSt.AddValueField("ondiapp", obj.Ondiapp, false);
		        }
		        if (obj.IsFieldUsed("ondiref"))
		        {
		            sqlSt.AddValueField("ondiref", obj.Ondiref, false);
		        }
		        if (obj.IsFieldUsed("tlimit"))
		        {
		            sqlSt.AddValueField("tlimit", obj.Tlimit, false);
		        }
		        if (obj.IsFieldUsed("limdiapp"))
		        {
		            sqlSt.AddValueField("limdiapp", obj.Limdiapp, false);
		        }
		        if (obj.IsFieldUsed("limdiref"))
		        {
		            sqlSt.AddValueField("limdiref", obj.Limdiref, false);
		        }
		        if (obj.IsFieldUsed("ots"))
		        {
		            sqlSt.AddValueField("ots", obj.Ots, false);
		        }
		        if (obj.IsFieldUsed("otsdiapp"))
		        {
		            sqlSt.AddValueField("otsdiapp", obj.Otsdiapp, false);
		        }
		        if (obj.IsFieldUsed("otsdiref"))
		        {
		            sqlSt.AddValueField("otsdiref", obj.Otsdiref, false);
		        }
		        if (obj.IsFieldUsed("rampable"))
		        {
		            sqlSt.AddValueField("rampable", obj.Rampable, false);
		        }
		        if (obj.IsFieldUsed("equilibrate"))
		        {
		            sqlSt.AddValueField("equilibrate", obj.Equilibrate, false);
		        }
		        if (obj.IsFieldUsed("sne_master"))
		        {
		            sqlSt.AddValueField("sne_master", obj.Sne_master, false);
		        }
		        if (obj.IsFieldUsed("devicemin"))
		        {
		            sqlSt.AddValueField("devicemin", obj.Devicemin, false);
		        }
		        if (obj.IsFieldUsed("devicemax"))
		        {
		            sqlSt.AddValueField("devicemax", obj.Devicemax, false);
		        }
		        if (obj.IsFieldUsed("maxwait"))
		        {
		            sqlSt.AddValueField("maxwait", obj.Maxwait, false);
		        }
		        if (obj.IsFieldUsed("waitdelta"))
		        {
		            sqlSt.AddValueField("waitdelta", obj.Waitdelta, false);
		        }
		
				// The text serves tracing and the error message; the connection executes the
				// builder itself.
				sql = sqlSt.ToString();
				dbg.Debug(msg => String.Format(logInfoSql, sql));

				// No affected-row count is read, so true means only that the statement ran without
				// an exception.
				connection.ExecuteNonQuery(sqlSt);      

                functionReturnValue = true;
            }

            catch (Exception ex)
            {
                functionReturnValue = false;

                String error = String.Format(errCommonError2, ex.Message, sql);
                dbg.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
            }
            
            dbg.Debug(msg => logInfoEnd2);
			return functionReturnValue;
        }		

        public bool InsertObject(DaoGcAppTempctl obj)
        {
	        // Inserts one row made of the object's used fields and returns true, or throws
	        // DaoGcCommonException. Unlike UpdateObject there is no key flag: application_id and
	        // id are ordinary values, sent only when marked used, so for an object whose key
	        // fields are unused those columns are left to the database.
	        CS3Trace dbg = OBJECT.CS3Trace(this);
	        dbg.Debug(msg => logInfoBeg2);
	        dbg.Debug(input => obj.ToString());

	        bool functionReturnValue = false;
			string sql = string.Empty;
	        
            try
            {
				SqlInsertBuilder sqlSt = new SqlInsertBuilder(dbTable);

		        // Same column order and IsFieldUsed gate as UpdateObject; a new column has to be
		        // added to both write lists, both select lists and ConvertRecordToObject.
		        if (obj.IsFieldUsed("application_id"))
		        {
		            sqlSt.AddValueField("application_id", obj.Application_id);
		        }
		        if (obj.IsFieldUsed("id"))
		        {
		            sqlSt.AddValueField("id", obj.Id);
		        }
		        if (obj.IsFieldUsed("ezid"))
		        {
		            sqlSt.AddValueField("ezid", obj.Ezid);
		        }
		        if (obj.IsFieldUsed("hrdwr_id"))
		        {
		            sqlSt.AddValueField("hrdwr_id", obj.Hrdwr_id);
		        }
		        if (obj.IsFieldUsed("name"))
		        {
		            sqlSt.AddValueField("name", obj.Name);
		        }
		        if (obj.IsFieldUsed("type"))
		        {
		            sqlSt.AddValueField("type", obj.Type);
		        }
		        if (obj.IsFieldUsed("ezname"))
		        {
		            sqlSt.AddValueField("ezname", obj.Ezname);
		        }
		        if (obj.IsFieldUsed("meas"))
		        {
		            sqlSt.AddValueField("meas", obj.Meas);
		        }
		        if (obj.IsFieldUsed("measapp"))
		        {
		            sqlSt.AddValueField("measapp", obj.Measapp);
		        }
		        if (obj.IsFieldUsed("measref"))
		        {
		            sqlSt.AddValueField("measref", obj.Measref);
		        }
		        if (obj.IsFieldUsed("status"))
		        {
		            sqlSt.AddValueField("status", obj.Status);
		        }
		        if (obj.IsFieldUsed("temptype"))
		        {
		            sqlSt.AddValueField("temptype", obj.Temptype);
		        }
		        if (obj.IsFieldUsed("unitstype"))
		        {
		            sqlSt.AddValueField("unitstype", obj.Unitstype);
		        }
		        if (obj.IsFieldUsed("setread"))
		        {
		            sqlSt.AddValueField("setread", obj.Setread);
		        }
		        if (obj.IsFieldUsed("setwrite"))
		        {
		            sqlSt.AddValueField("setwrite", obj.Setwrite);
		        }
		        if (obj.IsFieldUsed("setaoapp"))
		        {
		            sqlSt.AddValueField("setaoapp", obj.Setaoapp);
		        }
		        if (obj.IsFieldUsed("setaoref"))
		        {
		            sqlSt.AddValueField("setaoref", obj.Setaoref);
		        }
		        if (obj.IsFieldUsed("rampread"))
		        {
		            sqlSt.AddValueField("rampread", obj.Rampread);
		        }
		        if (obj.IsFieldUsed("rampwrite"))
		        {
		            sqlSt.AddValueField("rampwrite", obj.Rampwrite);
		        }
		        if (obj.IsFieldUsed("rampaoapp"))
		        {
		            sqlSt.AddValueField("rampaoapp", obj.Rampaoapp);
		        }
		        if (obj.IsFieldUsed("rampaoref"))
		        {
		            sqlSt.AddValueField("rampaoref", obj.Rampaoref);
		        }
		        if (obj.IsFieldUsed("devread"))
		        {
		            sqlSt.AddValueField("devread", obj.Devread);
		        }
		        if (obj.IsFieldUsed("devwrite"))
		        {
		            sqlSt.AddValueField("devwrite", obj.Devwrite);
		        }
		        if (obj.IsFieldUsed("devaoapp"))
		        {
		            sqlSt.AddValueField("devaoapp", obj.Devaoapp);
		        }
		        if (obj.IsFieldUsed("devaoref"))
		        {
		            sqlSt.AddValueField("devaoref", obj.Devaoref);
		        }
		        if (obj.IsFieldUsed("gainread"))
		        {
		            sqlSt.AddValueField("gainread", obj.Gainread);
		        }
		        if (obj.IsFieldUsed("gainwrite"))
		        {
		            sqlSt.AddValueField("gainwrite", obj.Gainwrite);
		        }
		        if (obj.IsFieldUsed("gainaoapp"))
		        {
		            sqlSt.AddValueField("gainaoapp", obj.Gainaoapp);
		        }
		        if (obj.IsFieldUsed("gainaoref"))
		        {
		            sqlSt.AddValueField("gainaoref", obj.Gainaoref);
		        }
		        if (obj.IsFieldUsed("enable"))
		        {
		            sqlSt.AddValueField("enable", obj.Enable);
		        }
		        if (obj.IsFieldUsed("runread"))
		        {
		            sqlSt.AddValueField("runread", obj.Runread);
		        }
		        if (obj.IsFieldUsed("rundoapp"))
		        {
		            sqlSt.AddValueField("rundoapp", obj.Rundoapp);
		        }
		        if (obj.IsFieldUsed("rundoref"))
		        {
		            sqlSt.AddValueField("rundoref", obj.Rundoref);
		        }
		        if (obj.IsFieldUsed("maxread"))
		        {
		            sqlSt.AddValueField("maxread", obj.Maxread);
		        }
		        if (obj.IsFieldUsed("maxwrite"))
		        {
		            sqlSt.AddValueField("maxwrite", obj.Maxwrite);
		        }
		        if (obj.IsFieldUsed("maxaoapp"))
		        {
		            sqlSt.AddValueField("maxaoapp", obj.Maxaoapp);
		        }
		        if (obj.IsFieldUsed("maxaoref"))
		        {
		            sqlSt.AddValueField("maxaoref", obj.Maxaoref);
		        }
		        if (obj.IsFieldUsed("pwm"))
		        {
		            sqlSt.AddValueField("pwm", obj.Pwm);
		        }
		        if (obj.IsFieldUsed("pwmaiapp"))
		        {
		            sqlSt.AddValueField("pwmaiapp", obj.Pwmaiapp);
		        }
		        if (obj.IsFieldUsed("pwmairef"))
		        {
		            sqlSt.AddValueField("pwmairef", obj.Pwmairef);
		        }
		        if (obj.IsFieldUsed("targetai"))
		        {
		            sqlSt.AddValueField("targetai", obj.Targetai);
		        }
		        if (obj.IsFieldUsed("targetaiapp"))
		        {
		            sqlSt.AddValueField("targetaiapp", obj.Targetaiapp);
		        }
		        if (obj.IsFieldUsed("targetairef"))
		        {
		            sqlSt.AddValueField("targetairef", obj.Targetairef);
		        }
		        if (obj.IsFieldUsed("dev"))
		        {
		            sqlSt.AddValueField("dev", obj.Dev);
		        }
		        if (obj.IsFieldUsed("devaiapp"))
		        {
		            sqlSt.AddValueField("devaiapp", obj.Devaiapp);
		        }
		        if (obj.IsFieldUsed("devairef"))
		        {
		            sqlSt.AddValueField("devairef", obj.Devairef);
		        }
		        if (obj.IsFieldUsed("heater_on"))
		        {
		            sqlSt.AddValueField("heater_on", obj.Heater_on);
		        }
		        if (obj.IsFieldUsed("ondiapp"))
		        {
		            sqlSt.AddValueField("ondiapp", obj.Ondiapp);
		        }
		        if (obj.IsFieldUsed("ondiref"))
		        {
		            sqlSt.AddValueField("ondiref", obj.Ondiref);
		        }
		        if (obj.IsFieldUsed("tlimit"))
		        {
		            sqlSt.AddValueField("tlimit", obj.Tlimit);
		        }
		        if (obj.IsFieldUsed("limdiapp"))
		        {
		            sqlSt.AddValueField("limdiapp", obj.Limdiapp);
		        }
		        if (obj.IsFieldUsed("limdiref"))
		        {
		            sqlSt.AddValueField("limdiref", obj.Limdiref);
		        }
		        if (obj.IsFieldUsed("ots"))
		        {
		            sqlSt.AddValueField("ots", obj.Ots);
		        }
		        if (obj.IsFieldUsed("otsdiapp"))
		        {
		            sqlSt.AddValueField("otsdiapp", obj.Otsdiapp);
		        }
		        if (obj.IsFieldUsed("otsdiref"))
		        {
		            sqlSt.AddValueField("otsdiref", obj.Otsdiref);
		        }
		        if (obj.IsFieldUsed("rampable"))
		        {
		            sqlSt.AddValueField("rampable", obj.Rampable);
		        }
		        if (obj.IsFieldUsed("equilibrate"))
		        {
		            sqlSt.AddValueField("equilibrate", obj.Equilibrate);
		        }
		        if (obj.IsFieldUsed("sne_master"))
		        {
		            sqlSt.AddValueField("sne_master", obj.Sne_master);
		        }
		        if (obj.IsFieldUsed("devicemin"))
		        {
		            sqlSt.AddValueField("devicemin", obj.Devicemin);
		        }
		        if (obj.IsFieldUsed("devicemax"))
		        {
		            sqlSt.AddValueField("devicemax", obj.Devicemax);
		        }
		        if (obj.IsFieldUsed("maxwait"))
		        {
		            sqlSt.AddValueField("maxwait", obj.Maxwait);
		        }
		        if (obj.IsFieldUsed("waitdelta"))
		        {
		            sqlSt.AddValueField("waitdelta", obj.Waitdelta);
		        }
		
				sql = sqlSt.ToString();
				dbg.Debug(msg => String.Format(logInfoSql, sql));

				// Any error the connection raises for this statement, for example a rejected row,
				// lands in the catch below and is wrapped.
				connection.ExecuteNonQuery(sqlSt);      

                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                functionReturnValue = false;

                String error = String.Format(errCommonError2, ex.Message, sql);
                dbg.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
            }

            dbg.Debug(msg => logInfoEnd2);
			return functionReturnValue;
        }
		
        public bool DeleteObject(DaoGcAppTempctl obj)
        {
	        // Deletes the row identified by the object's application_id and id and returns true,
	        // or throws DaoGcCommonException. IsFieldUsed is not consulted: both key properties
	        // are always sent, whatever they hold, and all other fields are ignored.
	        CS3Trace dbg = OBJECT.CS3Trace(this);
	        dbg.Debug(msg => logInfoBeg2);
	        dbg.Debug(input => obj.ToString());

	        bool functionReturnValue = false;
	        string sql = "";
            
            try
            {
		        SqlDeleteBuilder sqlSt = new SqlDeleteBuilder(dbTable);
		
		        // These two arguments identify the row; the same pair is what table_RowDeleted
		        // reports to subscribers for a deletion.
		        sqlSt.AddValueArgument("application_id", obj.Application_id);
		        sqlSt.AddValueArgument("id", obj.Id);

                sql = sqlSt.ToString();
		        dbg.Debug(msg => String.Format(logInfoSql, sql));

		        // No affected-row count is read, so a key that matches no row still returns true
		        // unless the connection throws.
		        connection.ExecuteNonQuery(sqlSt);
		
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                functionReturnValue = false;

                String error = String.Format(errCommonError2, ex.Message, sql);
                dbg.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, ex);
            }
						
            dbg.Debug(msg => logInfoEnd2);
			return functionReturnValue;
        }

        public DaoGcAppTempctl CreateObject() 
        {
            // Only constructs a default instance; no database access happens here.
            DaoGcAppTempctl element = new DaoGcAppTempctl();

            return element;
        }

        /// <summary>
        /// Implements logic to select one table data and to register data changed event
        /// </summary>
        public DaoGcAppTempctl ReadActiveObject(DaoGcAppTempctlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Turns this accessor into an active one and performs ReadObject, which then builds an
            // active table and attaches the row handlers. One accessor serves one active query:
            // the flag is set before the read and never cleared, so a second call to either active
            // method throws a plain Exception rather than DaoGcCommonException, even when the
            // first read failed.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored before the read so table_RowChanged later converts rows with the same
            // exclusions; null is accepted and becomes no exclusions at conversion time.
            this._excludedFieldnames = excludedFieldnames;

            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Implements logic to select multiple tables data and to register data changed event
        /// </summary>
        public IList<DaoGcAppTempctl> QueryActiveList(DaoGcAppTempctlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same as ReadActiveObject but delegates to QueryList, so every matching row is
            // returned and the whole result table is watched; rows that fail conversion come back
            // marked invalid instead of throwing.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // Order matters: the flag must be set before QueryList runs, because QueryList reads
            // it to choose CreateActiveTable and to subscribe the handlers.
            _registerEvents = true;
            this._excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Translates changes to the active table into DaoUpdateEvent: a Modified row becomes an
        /// Update and an Added row an Insert, each converted with the stored exclusions. Other row
        /// states raise nothing. DataTable raises RowChanged synchronously, so this runs on the
        /// thread that changed the table.
        /// </summary>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            System.Data.DataRow dataRow = e.Row;
            if (dataRow != null && dataRow.RowState == System.Data.DataRowState.Modified)
            {
                DaoGcAppTempctl dao = ConvertRecordToObject(dataRow, _excludedFieldnames);
                // The conversion runs even without subscribers, and a conversion failure throws
                // out of this handler into the code that changed the table.
                if (this.DaoUpdateEvent != null)
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppTempctl>(dao, ActiveDataNotificationType.Update));
                }
            }
            else
            {
                // Rows added to the table are reported through RowChanged as well, so the row
                // state is what tells an insert from an update.
                if (dataRow != null && dataRow.RowState == System.Data.DataRowState.Added)
                {
                    DaoGcAppTempctl dao = ConvertRecordToObject(dataRow, _excludedFieldnames);
                    if (this.DaoUpdateEvent != null)
                    {
                        this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppTempctl>(dao, ActiveDataNotificationType.Insert));
                    }
                }
            }
        }

        /// <summary>
        /// Reports deleted rows as Delete notifications. A DataRow in Deleted state has no current
        /// values, so only the key is rebuilt through mapOriginalPrimaryKeyToDao; subscribers
        /// receive an object whose other fields are defaults.
        /// </summary>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            System.Data.DataRow dataRow = e.Row;
            if (dataRow != null && dataRow.RowState == System.Data.DataRowState.Deleted)
            {
                DaoGcAppTempctl dao = mapOriginalPrimaryKeyToDao(dataRow);
                if (this.DaoUpdateEvent != null)
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppTempctl>(dao, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Builds a key-only object from the row through DataConversionHelper's original-field
        /// getter; being static, it cannot use the instance getters of ConvertRecordToObject. Only
        /// application_id and id are set, and that pair is what subscribers must use to find the
        /// deleted entry.
        /// </summary>
        private static DaoGcAppTempctl mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcAppTempctl()
            {
                Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
                Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row),
            };
        }

        /// <summary>
        /// One event for all three notification kinds; the ActiveDataNotificationType in the
        /// arguments tells Update, Insert and Delete apart. It fires only for tables set up through
        /// the active methods.
        /// </summary>
        public event System.EventHandler<GenericEventArgs<DaoGcAppTempctl>> DaoUpdateEvent;

        /// <summary>
        /// Overload without exclusions: the empty list leaves the select to the builder's default
        /// columns and lets the conversion read all 62 columns.
        /// </summary>
        public IList<DaoGcAppTempctl> QueryActiveList(DaoGcAppTempctlPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Same as the two-argument ReadActiveObject with nothing excluded; the one-active-query
        /// limit applies equally.
        /// </summary>
        public DaoGcAppTempctl ReadActiveObject(DaoGcAppTempctlPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Plain query with nothing excluded; it still takes the active path if an active method
        /// was called on this accessor before.
        /// </summary>
        public IList<DaoGcAppTempctl> QueryList(DaoGcAppTempctlPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Single-row read with nothing excluded; throws unless exactly one row matches.
        /// </summary>
        public DaoGcAppTempctl ReadObject(DaoGcAppTempctlPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        public override void Dispose()
        {
            // Only an active query leaves a table here, so for static queries Dispose does
            // nothing. Detaching with new delegate instances works because delegates to the same
            // method on the same object compare equal. Clearing the field makes a second Dispose a
            // no-op, while _registerEvents stays true, so this accessor still cannot start another
            // active query.
            if (this._table != null)
            {
                this._table.RowChanged -= new System.Data.DataRowChangeEventHandler(this.table_RowChanged);
                this._table.RowDeleted -= new System.Data.DataRowChangeEventHandler(this.table_RowDeleted);
                this._table.Dispose();
                this._table = null;
            }
        }

    }
}
