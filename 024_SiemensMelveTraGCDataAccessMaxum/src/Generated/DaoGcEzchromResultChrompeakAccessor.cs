/*
 * Maps rows of the ezchrom_result_chrompeak table to DaoGcEzchromResultChrompeak objects and back.
 * It builds SELECT, UPDATE, INSERT and DELETE statements column by column through SQL builder
 * classes and runs them on the inherited connection. Reads go through QueryList or ReadObject, and
 * both hand every returned DataRow to ConvertRecordToObject. Writes send only the fields the
 * object reports as used, while deletes always match on five identifying columns. Calling
 * QueryActiveList or ReadActiveObject sets a flag that makes reads fetch an active table, keep it,
 * and forward its row changes and deletions as DaoUpdateEvent notifications until Dispose detaches
 * the handlers.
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
	/// Each instance keeps per-instance state shared by the read methods, the two row handlers and
	/// Dispose: the active-mode flag, the one kept table and the exclusion list used to convert
	/// changed rows. An instance therefore supports a single active query, and its event
	/// subscribers see changes only from the table kept by the latest active read.
	/// </summary>
	internal class DaoGcEzchromResultChrompeakAccessor : DBAccessBase,
		ITableAccessorEx<DaoGcEzchromResultChrompeak, DaoGcEzchromResultChrompeakPrimaryKey>
	{
                /// <summary>Logging interface</summary>
        private readonly Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();

		/// <summary>
		/// Every builder in this class targets this one table, so all generated statements, and the
		/// SQL text in error messages, refer to it.
		/// </summary>
		private const string dbTable = "ezchrom_result_chrompeak";
		/// <summary>
		/// Default exclusion list, passed by the one-argument overloads and used in place of null
		/// by ConvertRecordToObject. It is only ever read through Contains. Because it is static
		/// and shared by every instance, adding a name to it would exclude that column for all
		/// accessors.
		/// </summary>
		private static List<string> emptyList = new List<string> ();
		
		/// <summary>Data table kept for active event processing.</summary>
		private DataTable _table;
				/// <summary>True if register events is requested</summary>
		private bool _registerEvents;

	    /// <summary>Current event excluded field names</summary>
	    private IList<string> _excludedFieldnames = emptyList;

			
		/// <summary>
		/// Returns one object per row matching the key, in the order the table delivers them. A row
		/// that fails to convert does not abort the query: it still yields an entry flagged
		/// invalid. Example: three rows where the second fails give a list of three, the middle one
		/// with RecordIsValid false, info naming index 1, one warning and one summary error, and no
		/// exception.
		/// </summary>
		public IList<DaoGcEzchromResultChrompeak> QueryList(DaoGcEzchromResultChrompeakPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			var trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			
			IList<DaoGcEzchromResultChrompeak> retVal = new List<DaoGcEzchromResultChrompeak>();
			// Zero-based position of the row being converted. It advances after every row, good or
			// bad, so per-row messages name the failing row and the outer catch shows how far the
			// loop got.
			int index = 0;
		        // Declared outside the try so the catch can put the statement into its message; it
		        // is still empty if the failure happens before the builder is turned into text.
		        string sql=string.Empty;
			try
			{
				// Counts rows that failed conversion, not valid ones; any value above zero
				// triggers the summary error after the loop.
				int recordIsValidCounter = 0;
				SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
				// Restricts the selection to rows matching the given key object.
				builder.AddKeyBase(identifier);
                          		// An explicit column list is added only for a non-empty exclusion
                          		// list; null or an empty list adds none, leaving the builder's own
                          		// column choice, and ConvertRecordToObject then reads every
                          		// column. These names must stay in step with
                          		// ConvertRecordToObject: a column dropped here but not excluded
                          		// there would be looked up in a row that lacks it.
                          		if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
				{
					if (!excludedFieldnames.Contains("application_id")) builder.AddSelectField("application_id");
					if (!excludedFieldnames.Contains("stream_id")) builder.AddSelectField("stream_id");
					if (!excludedFieldnames.Contains("method_id")) builder.AddSelectField("method_id");
					if (!excludedFieldnames.Contains("channel")) builder.AddSelectField("channel");
					if (!excludedFieldnames.Contains("peak_index")) builder.AddSelectField("peak_index");
					if (!excludedFieldnames.Contains("cycle_runtime")) builder.AddSelectField("cycle_runtime");
					if (!excludedFieldnames.Contains("detected")) builder.AddSelectField("detected");
					if (!excludedFieldnames.Contains("peak_id")) builder.AddSelectField("peak_id");
					if (!excludedFieldnames.Contains("peak_name")) builder.AddSelectField("peak_name");
					if (!excludedFieldnames.Contains("conc_units")) builder.AddSelectField("conc_units");
					if (!excludedFieldnames.Contains("quantize")) builder.AddSelectField("quantize");
					if (!excludedFieldnames.Contains("peak_width5")) builder.AddSelectField("peak_width5");
					if (!excludedFieldnames.Contains("peak_width10")) builder.AddSelectField("peak_width10");
					if (!excludedFieldnames.Contains("peak_width50")) builder.AddSelectField("peak_width50");
					if (!excludedFieldnames.Contains("usp_peak_width")) builder.AddSelectField("usp_peak_width");
					if (!excludedFieldnames.Contains("relative_ret_time")) builder.AddSelectField("relative_ret_time");
					if (!excludedFieldnames.Contains("theor_plates")) builder.AddSelectField("theor_plates");
					if (!excludedFieldnames.Contains("theor_plates_meter")) builder.AddSelectField("theor_plates_meter");
					if (!excludedFieldnames.Contains("capacity_factor")) builder.AddSelectField("capacity_factor");
					if (!excludedFieldnames.Contains("resolution")) builder.AddSelectField("resolution");
					if (!excludedFieldnames.Contains("conc_flags")) builder.AddSelectField("conc_flags");
					if (!excludedFieldnames.Contains("concentration")) builder.AddSelectField("concentration");
					if (!excludedFieldnames.Contains("norm_conc")) builder.AddSelectField("norm_conc");
					if (!excludedFieldnames.Contains("x_int_at_up")) builder.AddSelectField("x_int_at_up");
					if (!excludedFieldnames.Contains("y_int_at_up")) builder.AddSelectField("y_int_at_up");
					if (!excludedFieldnames.Contains("x_int_at_dwn")) builder.AddSelectField("x_int_at_dwn");
					if (!excludedFieldnames.Contains("y_int_at_dwn")) builder.AddSelectField("y_int_at_dwn");
					if (!excludedFieldnames.Contains("x_sect_infl")) builder.AddSelectField("x_sect_infl");
					if (!excludedFieldnames.Contains("y_sect_infl")) builder.AddSelectField("y_sect_infl");
					if (!excludedFieldnames.Contains("fit_error")) builder.AddSelectField("fit_error");
					if (!excludedFieldnames.Contains("conc_error")) builder.AddSelectField("conc_error");
					if (!excludedFieldnames.Contains("usp_validity")) builder.AddSelectField("usp_validity");
					if (!excludedFieldnames.Contains("asym10")) builder.AddSelectField("asym10");
					if (!excludedFieldnames.Contains("area_percent")) builder.AddSelectField("area_percent");
					if (!excludedFieldnames.Contains("height_percent")) builder.AddSelectField("height_percent");
					if (!excludedFieldnames.Contains("front_time")) builder.AddSelectField("front_time");
					if (!excludedFieldnames.Contains("back_time")) builder.AddSelectField("back_time");
					if (!excludedFieldnames.Contains("retention_time")) builder.AddSelectField("retention_time");
					if (!excludedFieldnames.Contains("baseline_start")) builder.AddSelectField("baseline_start");
					if (!excludedFieldnames.Contains("baseline_start_height")) builder.AddSelectField("baseline_start_height");
					if (!excludedFieldnames.Contains("baseline_stop")) builder.AddSelectField("baseline_stop");
					if (!excludedFieldnames.Contains("baseline_stop_height")) builder.AddSelectField("baseline_stop_height");
					if (!excludedFieldnames.Contains("raw_area")) builder.AddSelectField("raw_area");
					if (!excludedFieldnames.Contains("corrected_area")) builder.AddSelectField("corrected_area");
					if (!excludedFieldnames.Contains("asymmetry")) builder.AddSelectField("asymmetry");
					if (!excludedFieldnames.Contains("peak_height")) builder.AddSelectField("peak_height");
					if (!excludedFieldnames.Contains("peak_base_width")) builder.AddSelectField("peak_base_width");
					if (!excludedFieldnames.Contains("strindx_front_infl")) builder.AddSelectField("strindx_front_infl");
					if (!excludedFieldnames.Contains("strindx_back_infl")) builder.AddSelectField("strindx_back_infl");
					if (!excludedFieldnames.Contains("peak_type")) builder.AddSelectField("peak_type");
					if (!excludedFieldnames.Contains("stop_flag")) builder.AddSelectField("stop_flag");
					if (!excludedFieldnames.Contains("start_flag")) builder.AddSelectField("start_flag");
					if (!excludedFieldnames.Contains("peak_noise")) builder.AddSelectField("peak_noise");
					if (!excludedFieldnames.Contains("peak_signal_to_noise")) builder.AddSelectField("peak_signal_to_noise");
					if (!excludedFieldnames.Contains("current_rf")) builder.AddSelectField("current_rf");
					if (!excludedFieldnames.Contains("istd")) builder.AddSelectField("istd");
				}                                  
                    // The text is kept for tracing and error messages; the connection receives the
                    // builder itself.
                    sql = builder.ToString();
				trace.Debug(msg => String.Format(logInfoSql, sql));

				DataTable table = null;
				// A static table is a one-off result. An active table is requested once an Active
				// method has set the flag, and from then on even plain QueryList and ReadObject
				// calls on this instance fetch active tables and attach handlers.
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(builder);
				}
				else
				{
					table = connection.CreateActiveTable(builder);
				}

				// Logs the number of rows fetched before conversion starts.
				trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));
				foreach (DataRow row in table.Rows)
				{
					// Created before the try so that, when ConvertRecordToObject throws, the
					// assignment below never happens and this blank object is the one flagged
					// invalid and added. Its data fields keep the defaults of a new object, so
					// callers must check RecordIsValid before using them.
					DaoGcEzchromResultChrompeak element = new DaoGcEzchromResultChrompeak();
					try
					{

				                 // Conversion uses the caller's exclusions, so excluded properties
				                 // stay at their defaults on every returned object.
				                 element = ConvertRecordToObject(row, excludedFieldnames);
                                                                                                                      retVal.Add(element);
					}
					catch (Exception ex)
					{
                                                         element.RecordIsValid = false;
                                                         // The message carries the exception text, the row
                                                         // position and the statement, so a bad row can be
                                                         // traced back to the query.
                                                         element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, ex.Message, index.ToString(), sql);
                                                         retVal.Add(element);
                                                         recordIsValidCounter ++ ;
						trace.Warn(msg2 => element.RecordIsInvalidInfo);                                                         
					}
					index++;
				}
				// One error-level entry summarises all invalid rows, on top of the per-row
				// warnings; the partly invalid list is still returned normally.
				if (recordIsValidCounter > 0)
				{
					trace.Error(msg => String.Format(errCommonError2, String.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
				}
				// Handlers are attached only after the whole loop has run. If anything throws
				// earlier, no handler is attached and _table keeps its previous value. The table
				// stored here is the one Dispose later detaches and disposes.
				if (_registerEvents)
				{
					table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
					table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
					_table = table;
				}
			}
			catch (Exception exc)
			{
				// Reached for builder, connection or table failures, not for single-row conversion
				// errors, which the inner catch absorbs. The index shows how many rows had been
				// processed when the failure happened.
				string error = String.Format(errCommonErrorLoop2, exc.Message, index.ToString(), sql);
				trace.Error(msg => error);
		        log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, exc);
			}

			trace.Debug(msg => logInfoEnd2);
			return retVal;
		}  

		/// <summary>
		/// Expects the key to match exactly one row. Zero or several rows raise an error, and
		/// because that throw sits inside the try, the outer catch wraps it a second time; the
		/// caller receives a DaoGcCommonException whose inner exception carries the row count. A
		/// normal return therefore never yields null.
		/// </summary>
		public DaoGcEzchromResultChrompeak ReadObject(DaoGcEzchromResultChrompeakPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			var trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			string sql = string.Empty;
			DaoGcEzchromResultChrompeak retVal = null;
			try
			{
				SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
				builder.AddKeyBase(identifier);
                          if ((excludedFieldnames != null) && (excludedFieldnames.Count > 0))
				{
					if (!excludedFieldnames.Contains("application_id")) builder.AddSelectField("application_id");
					if (!excludedFieldnames.Contains("stream_id")) builder.AddSelectField("stream_id");
					if (!excludedFieldnames.Contains("method_id")) builder.AddSelectField("method_id");
					if (!excludedFieldnames.Contains("channel")) builder.AddSelectField("channel");
					if (!excludedFieldnames.Contains("peak_index")) builder.AddSelectField("peak_index");
					if (!excludedFieldnames.Contains("cycle_runtime")) builder.AddSelectField("cycle_runtime");
					if (!excludedFieldnames.Contains("detected")) builder.AddSelectField("detected");
					if (!excludedFieldnames.Contains("peak_id")) builder.AddSelectField("peak_id");
					if (!excludedFieldnames.Contains("peak_name")) builder.AddSelectField("peak_name");
					if (!excludedFieldnames.Contains("conc_units")) builder.AddSelectField("conc_units");
					if (!excludedFieldnames.Contains("quantize")) builder.AddSelectField("quantize");
					if (!excludedFieldnames.Contains("peak_width5")) builder.AddSelectField("peak_width5");
					if (!excludedFieldnames.Contains("peak_width10")) builder.AddSelectField("peak_width10");
					if (!excludedFieldnames.Contains("peak_width50")) builder.AddSelectField("peak_width50");
					if (!excludedFieldnames.Contains("usp_peak_width")) builder.AddSelectField("usp_peak_width");
					if (!excludedFieldnames.Contains("relative_ret_time")) builder.AddSelectField("relative_ret_time");
					if (!excludedFieldnames.Contains("theor_plates")) builder.AddSelectField("theor_plates");
					if (!excludedFieldnames.Contains("theor_plates_meter")) builder.AddSelectField("theor_plates_meter");
					if (!excludedFieldnames.Contains("capacity_factor")) builder.AddSelectField("capacity_factor");
					if (!excludedFieldnames.Contains("resolution")) builder.AddSelectField("resolution");
					if (!excludedFieldnames.Contains("conc_flags")) builder.AddSelectField("conc_flags");
					if (!excludedFieldnames.Contains("concentration")) builder.AddSelectField("concentration");
					if (!excludedFieldnames.Contains("norm_conc")) builder.AddSelectField("norm_conc");
					if (!excludedFieldnames.Contains("x_int_at_up")) builder.AddSelectField("x_int_at_up");
					if (!excludedFieldnames.Contains("y_int_at_up")) builder.AddSelectField("y_int_at_up");
					if (!excludedFieldnames.Contains("x_int_at_dwn")) builder.AddSelectField("x_int_at_dwn");
					if (!excludedFieldnames.Contains("y_int_at_dwn")) builder.AddSelectField("y_int_at_dwn");
					if (!excludedFieldnames.Contains("x_sect_infl")) builder.AddSelectField("x_sect_infl");
					if (!excludedFieldnames.Contains("y_sect_infl")) builder.AddSelectField("y_sect_infl");
					if (!excludedFieldnames.Contains("fit_error")) builder.AddSelectField("fit_error");
					if (!excludedFieldnames.Contains("conc_error")) builder.AddSelectField("conc_error");
					if (!excludedFieldnames.Contains("usp_validity")) builder.AddSelectField("usp_validity");
					if (!excludedFieldnames.Contains("asym10")) builder.AddSelectField("asym10");
					if (!excludedFieldnames.Contains("area_percent")) builder.AddSelectField("area_percent");
					if (!excludedFieldnames.Contains("height_percent")) builder.AddSelectField("height_percent");
					if (!excludedFieldnames.Contains("front_time")) builder.AddSelectField("front_time");
					if (!excludedFieldnames.Contains("back_time")) builder.AddSelectField("back_time");
					if (!excludedFieldnames.Contains("retention_time")) builder.AddSelectField("retention_time");
					if (!excludedFieldnames.Contains("baseline_start")) builder.AddSelectField("baseline_start");
					if (!excludedFieldnames.Contains("baseline_start_height")) builder.AddSelectField("baseline_start_height");
					if (!excludedFieldnames.Contains("baseline_stop")) builder.AddSelectField("baseline_stop");
					if (!excludedFieldnames.Contains("baseline_stop_height")) builder.AddSelectField("baseline_stop_height");
					if (!excludedFieldnames.Contains("raw_area")) builder.AddSelectField("raw_area");
					if (!excludedFieldnames.Contains("corrected_area")) builder.AddSelectField("corrected_area");
					if (!excludedFieldnames.Contains("asymmetry")) builder.AddSelectField("asymmetry");
					if (!excludedFieldnames.Contains("peak_height")) builder.AddSelectField("peak_height");
					if (!excludedFieldnames.Contains("peak_base_width")) builder.AddSelectField("peak_base_width");
					if (!excludedFieldnames.Contains("strindx_front_infl")) builder.AddSelectField("strindx_front_infl");
					if (!excludedFieldnames.Contains("strindx_back_infl")) builder.AddSelectField("strindx_back_infl");
					if (!excludedFieldnames.Contains("peak_type")) builder.AddSelectField("peak_type");
					if (!excludedFieldnames.Contains("stop_flag")) builder.AddSelectField("stop_flag");
					if (!excludedFieldnames.Contains("start_flag")) builder.AddSelectField("start_flag");
					if (!excludedFieldnames.Contains("peak_noise")) builder.AddSelectField("peak_noise");
					if (!excludedFieldnames.Contains("peak_signal_to_noise")) builder.AddSelectField("peak_signal_to_noise");
					if (!excludedFieldnames.Contains("current_rf")) builder.AddSelectField("current_rf");
					if (!excludedFieldnames.Contains("istd")) builder.AddSelectField("istd");
				}                                  

				// Unlike QueryList, the statement is not traced here; it is only used in the error
				// message.
				sql = builder.ToString();
				DataTable table = null;
				if (!_registerEvents)
				{
					table = connection.CreateStaticTable(builder);
				}
				else
				{
					table = connection.CreateActiveTable(builder);
				}
				// Logs the row count before the uniqueness check.
				trace.Info(msg => string.Format(logInfoCnt, table.Rows.Count)); 

				// Example: a key matching two rows produces the count error with "2". Nothing is
				// returned, and even in active mode no handler is attached and _table is
				// unchanged.
				if (table.Rows.Count == 1)
				{
					DataRow row = table.Rows[0];
					// A conversion failure here is not tolerated as in QueryList; it propagates
					// through the outer catch and fails the whole read.
					DaoGcEzchromResultChrompeak element = ConvertRecordToObject(row, excludedFieldnames);
					retVal = element;
					// Only a successful single-row read keeps the active table for event
					// forwarding.
					if (_registerEvents)
					{
						table.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
						table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
						_table = table;
					}
				}
				else
				{
					string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
					trace.Error(msgRetrieveError => error);
		            log.LogEvent(LoggingSeverity.Error, error);
					throw new DaoGcCommonException(error);
				}
			}
			catch (Exception e)
			{
				string error = String.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError => error);
		        log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trace.Debug(msg => logInfoEnd2);
			return retVal;
		}  

		/// <summary>
		/// Fills a fresh object column by column from the row; skipped columns keep the object's
		/// defaults. Both read methods and the RowChanged handler rely on it, so a change to the
		/// column list here changes all three paths.
		/// </summary>
		private DaoGcEzchromResultChrompeak ConvertRecordToObject(System.Data.DataRow row, IList<string> excludedFieldnames)
		{
			var trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			// A null list means no exclusions, so every column is read.
			if (excludedFieldnames == null)
			{
				excludedFieldnames = emptyList;
			}

			DaoGcEzchromResultChrompeak retVal = null;
			try
			{
				retVal = new DaoGcEzchromResultChrompeak();

				// The five columns that DeleteObject and mapOriginalPrimaryKeyToDao use to
				// identify a row pass an explicit 0 to GetInt32FromDbField. The remaining integer
				// columns use the two-argument form.
				if (!excludedFieldnames.Contains("application_id")) retVal.Application_id = GetInt32FromDbField("application_id", row, 0);
				if (!excludedFieldnames.Contains("stream_id")) retVal.Stream_id = GetInt32FromDbField("stream_id", row, 0);
				if (!excludedFieldnames.Contains("method_id")) retVal.Method_id = GetInt32FromDbField("method_id", row, 0);
				if (!excludedFieldnames.Contains("channel")) retVal.Channel = GetInt32FromDbField("channel", row, 0);
				if (!excludedFieldnames.Contains("peak_index")) retVal.Peak_index = GetInt32FromDbField("peak_index", row, 0);
				if (!excludedFieldnames.Contains("cycle_runtime")) retVal.Cycle_runtime = GetDateTimeFromDbField("cycle_runtime", row);
				if (!excludedFieldnames.Contains("detected")) retVal.Detected = GetBooleanFromDbField("detected", row);
				if (!excludedFieldnames.Contains("peak_id")) retVal.Peak_id = GetInt32FromDbField("peak_id", row);
				// Text columns pass null as the third argument of GetStringFromDbField.
				if (!excludedFieldnames.Contains("peak_name")) retVal.Peak_name = GetStringFromDbField("peak_name", row, null);
				if (!excludedFieldnames.Contains("conc_units")) retVal.Conc_units = GetStringFromDbField("conc_units", row, null);
				if (!excludedFieldnames.Contains("quantize")) retVal.Quantize = GetInt32FromDbField("quantize", row);
				if (!excludedFieldnames.Contains("peak_width5")) retVal.Peak_width5 = GetDoubleFromDbField("peak_width5", row);
				if (!excludedFieldnames.Contains("peak_width10")) retVal.Peak_width10 = GetDoubleFromDbField("peak_width10", row);
				if (!excludedFieldnames.Contains("peak_width50")) retVal.Peak_width50 = GetDoubleFromDbField("peak_width50", row);
				if (!excludedFieldnames.Contains("usp_peak_width")) retVal.Usp_peak_width = GetDoubleFromDbField("usp_peak_width", row);
				if (!excludedFieldnames.Contains("relative_ret_time")) retVal.Relative_ret_time = GetDoubleFromDbField("relative_ret_time", row);
				if (!excludedFieldnames.Contains("theor_plates")) retVal.Theor_plates = GetDoubleFromDbField("theor_plates", row);
				if (!excludedFieldnames.Contains("theor_plates_meter")) retVal.Theor_plates_meter = GetDoubleFromDbField("theor_plates_meter", row);
				if (!excludedFieldnames.Contains("capacity_factor")) retVal.Capacity_factor = GetDoubleFromDbField("capacity_factor", row);
				if (!excludedFieldnames.Contains("resolution")) retVal.Resolution = GetDoubleFromDbField("resolution", row);
				if (!excludedFieldnames.Contains("conc_flags")) retVal.Conc_flags = GetInt32FromDbField("conc_flags", row);
				if (!excludedFieldnames.Contains("concentration")) retVal.Concentration = GetDoubleFromDbField("concentration", row);
				if (!excludedFieldnames.Contains("norm_conc")) retVal.Norm_conc = GetDoubleFromDbField("norm_conc", row);
				if (!excludedFieldnames.Contains("x_int_at_up")) retVal.X_int_at_up = GetDoubleFromDbField("x_int_at_up", row);
				if (!excludedFieldnames.Contains("y_int_at_up")) retVal.Y_int_at_up = GetDoubleFromDbField("y_int_at_up", row);
				if (!excludedFieldnames.Contains("x_int_at_dwn")) retVal.X_int_at_dwn = GetDoubleFromDbField("x_int_at_dwn", row);
				if (!excludedFieldnames.Contains("y_int_at_dwn")) retVal.Y_int_at_dwn = GetDoubleFromDbField("y_int_at_dwn", row);
				if (!excludedFieldnames.Contains("x_sect_infl")) retVal.X_sect_infl = GetDoubleFromDbField("x_sect_infl", row);
				if (!excludedFieldnames.Contains("y_sect_infl")) retVal.Y_sect_infl = GetDoubleFromDbField("y_sect_infl", row);
				if (!excludedFieldnames.Contains("fit_error")) retVal.Fit_error = GetInt32FromDbField("fit_error", row);
				if (!excludedFieldnames.Contains("conc_error")) retVal.Conc_error = GetInt32FromDbField("conc_error", row);
				if (!excludedFieldnames.Contains("usp_validity")) retVal.Usp_validity = GetBooleanFromDbField("usp_validity", row);
				if (!excludedFieldnames.Contains("asym10")) retVal.Asym10 = GetDoubleFromDbField("asym10", row);
				if (!excludedFieldnames.Contains("area_percent")) retVal.Area_percent = GetDoubleFromDbField("area_percent", row);
				if (!excludedFieldnames.Contains("height_percent")) retVal.Height_percent = GetDoubleFromDbField("height_percent", row);
				if (!excludedFieldnames.Contains("front_time")) retVal.Front_time = GetDoubleFromDbField("front_time", row);
				if (!excludedFieldnames.Contains("back_time")) retVal.Back_time = GetDoubleFromDbField("back_time", row);
				if (!excludedFieldnames.Contains("retention_time")) retVal.Retention_time = GetDoubleFromDbField("retention_time", row);
				if (!excludedFieldnames.Contains("baseline_start")) retVal.Baseline_start = GetDoubleFromDbField("baseline_start", row);
				if (!excludedFieldnames.Contains("baseline_start_height")) retVal.Baseline_start_height = GetDoubleFromDbField("baseline_start_height", row);
				if (!excludedFieldnames.Contains("baseline_stop")) retVal.Baseline_stop = GetDoubleFromDbField("baseline_stop", row);
				if (!excludedFieldnames.Contains("baseline_stop_height")) retVal.Baseline_stop_height = GetDoubleFromDbField("baseline_stop_height", row);
				if (!excludedFieldnames.Contains("raw_area")) retVal.Raw_area = GetDoubleFromDbField("raw_area", row);
				if (!excludedFieldnames.Contains("corrected_area")) retVal.Corrected_area = GetDoubleFromDbField("corrected_area", row);
				if (!excludedFieldnames.Contains("asymmetry")) retVal.Asymmetry = GetDoubleFromDbField("asymmetry", row);
				if (!excludedFieldnames.Contains("peak_height")) retVal.Peak_height = GetDoubleFromDbField("peak_height", row);
				if (!excludedFieldnames.Contains("peak_base_width")) retVal.Peak_base_width = GetDoubleFromDbField("peak_base_width", row);
				if (!excludedFieldnames.Contains("strindx_front_infl")) retVal.Strindx_front_infl = GetDoubleFromDbField("strindx_front_infl", row);
				if (!excludedFieldnames.Contains("strindx_back_infl")) retVal.Strindx_back_infl = GetDoubleFromDbField("strindx_back_infl", row);
				if (!excludedFieldnames.Contains("peak_type")) retVal.Peak_type = GetStringFromDbField("peak_type", row, null);
				if (!excludedFieldnames.Contains("stop_flag")) retVal.Stop_flag = GetStringFromDbField("stop_flag", row, null);
				if (!excludedFieldnames.Contains("start_flag")) retVal.Start_flag = GetStringFromDbField("start_flag", row, null);
				if (!excludedFieldnames.Contains("peak_noise")) retVal.Peak_noise = GetDoubleFromDbField("peak_noise", row);
				if (!excludedFieldnames.Contains("peak_signal_to_noise")) retVal.Peak_signal_to_noise = GetDoubleFromDbField("peak_signal_to_noise", row);
				if (!excludedFieldnames.Contains("current_rf")) retVal.Current_rf = GetDoubleFromDbField("current_rf", row);
				if (!excludedFieldnames.Contains("istd")) retVal.Istd = GetDoubleFromDbField("istd", row);
			}
			catch (Exception e)
			{
				// There is no statement at this level, so "n.a." fills the SQL slot of the
				// message. A failure on any single column discards the whole object; QueryList
				// catches this per row, while ReadObject and the RowChanged handler let it
				// propagate.
				string error = String.Format(errCommonError2, e.Message, "n.a.");
				trace.Error(msgRetrieveError => error);
		                log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trace.Debug(msg => logInfoEnd2);
			return retVal;
		}

		/// <summary>
		/// Writes only the columns whose fields the object reports as used through IsFieldUsed. It
		/// returns true once ExecuteNonQuery completes and otherwise throws, so false is never
		/// returned; true means the statement ran without an exception, not that a row matched.
		/// </summary>
		public bool UpdateObject(DaoGcEzchromResultChrompeak obj)
		{
			var trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			bool retVal = false;
        	                string sql=string.Empty;
			try
			{


                                                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);
            
        		                // Only the five identifying columns pass true as the third
        		                // argument, the same five that DeleteObject matches on and that
        		                // the deletion handler reconstructs.
        		                if (obj.IsFieldUsed("application_id")) builder.AddValueField("application_id", obj.Application_id, true);
				if (obj.IsFieldUsed("stream_id")) builder.AddValueField("stream_id", obj.Stream_id, true);
				if (obj.IsFieldUsed("method_id")) builder.AddValueField("method_id", obj.Method_id, true);
				if (obj.IsFieldUsed("channel")) builder.AddValueField("channel", obj.Channel, true);
				if (obj.IsFieldUsed("peak_index")) builder.AddValueField("peak_index", obj.Peak_index, true);
				if (obj.IsFieldUsed("cycle_runtime")) builder.AddValueField("cycle_runtime", obj.Cycle_runtime);
				if (obj.IsFieldUsed("detected")) builder.AddValueField("detected", obj.Detected);
				if (obj.IsFieldUsed("peak_id")) builder.AddValueField("peak_id", obj.Peak_id);
				if (obj.IsFieldUsed("peak_name")) builder.AddValueField("peak_name", obj.Peak_name);
				if (obj.IsFieldUsed("conc_units")) builder.AddValueField("conc_units", obj.Conc_units);
				if (obj.IsFieldUsed("quantize")) builder.AddValueField("quantize", obj.Quantize);
				if (obj.IsFieldUsed("peak_width5")) builder.AddValueField("peak_width5", obj.Peak_width5);
				if (obj.IsFieldUsed("peak_width10")) builder.AddValueField("peak_width10", obj.Peak_width10);
				if (obj.IsFieldUsed("peak_width50")) builder.AddValueField("peak_width50", obj.Peak_width50);
				if (obj.IsFieldUsed("usp_peak_width")) builder.AddValueField("usp_peak_width", obj.Usp_peak_width);
				if (obj.IsFieldUsed("relative_ret_time")) builder.AddValueField("relative_ret_time", obj.Relative_ret_time);
				if (obj.IsFieldUsed("theor_plates")) builder.AddValueField("theor_plates", obj.Theor_plates);
				if (obj.IsFieldUsed("theor_plates_meter")) builder.AddValueField("theor_plates_meter", obj.Theor_plates_meter);
				if (obj.IsFieldUsed("capacity_factor")) builder.AddValueField("capacity_factor", obj.Capacity_factor);
				if (obj.IsFieldUsed("resolution")) builder.AddValueField("resolution", obj.Resolution);
				if (obj.IsFieldUsed("conc_flags")) builder.AddValueField("conc_flags", obj.Conc_flags);
				if (obj.IsFieldUsed("concentration")) builder.AddValueField("concentration", obj.Concentration);
				if (obj.IsFieldUsed("norm_conc")) builder.AddValueField("norm_conc", obj.Norm_conc);
				if (obj.IsFieldUsed("x_int_at_up")) builder.AddValueField("x_int_at_up", obj.X_int_at_up);
				if (obj.IsFieldUsed("y_int_at_up")) builder.AddValueField("y_int_at_up", obj.Y_int_at_up);
				if (obj.IsFieldUsed("x_int_at_dwn")) builder.AddValueField("x_int_at_dwn", obj.X_int_at_dwn);
				if (obj.IsFieldUsed("y_int_at_dwn")) builder.AddValueField("y_int_at_dwn", obj.Y_int_at_dwn);
				if (obj.IsFieldUsed("x_sect_infl")) builder.AddValueField("x_sect_infl", obj.X_sect_infl);
				if (obj.IsFieldUsed("y_sect_infl")) builder.AddValueField("y_sect_infl", obj.Y_sect_infl);
				if (obj.IsFieldUsed("fit_error")) builder.AddValueField("fit_error", obj.Fit_error);
				if (obj.IsFieldUsed("conc_error")) builder.AddValueField("conc_error", obj.Conc_error);
				if (obj.IsFieldUsed("usp_validity")) builder.AddValueField("usp_validity", obj.Usp_validity);
				if (obj.IsFieldUsed("asym10")) builder.AddValueField("asym10", obj.Asym10);
				if (obj.IsFieldUsed("area_percent")) builder.AddValueField("area_percent", obj.Area_percent);
				if (obj.IsFieldUsed("height_percent")) builder.AddValueField("height_percent", obj.Height_percent);
				if (obj.IsFieldUsed("front_time")) builder.AddValueField("front_time", obj.Front_time);
				if (obj.IsFieldUsed("back_time")) builder.AddValueField("back_time", obj.Back_time);
				if (obj.IsFieldUsed("retention_time")) builder.AddValueField("retention_time", obj.Retention_time);
				if (obj.IsFieldUsed("baseline_start")) builder.AddValueField("baseline_start", obj.Baseline_start);
				if (obj.IsFieldUsed("baseline_start_height")) builder.AddValueField("baseline_start_height", obj.Baseline_start_height);
				if (obj.IsFieldUsed("baseline_stop")) builder.AddValueField("baseline_stop", obj.Baseline_stop);
				if (obj.IsFieldUsed("baseline_stop_height")) builder.AddValueField("baseline_stop_height", obj.Baseline_stop_height);
				if (obj.IsFieldUsed("raw_area")) builder.AddValueField("raw_area", obj.Raw_area);
				if (obj.IsFieldUsed("corrected_area")) builder.AddValueField("corrected_area", obj.Corrected_area);
				if (obj.IsFieldUsed("asymmetry")) builder.AddValueField("asymmetry", obj.Asymmetry);
				if (obj.IsFieldUsed("peak_height")) builder.AddValueField("peak_height", obj.Peak_height);
				if (obj.IsFieldUsed("peak_base_width")) builder.AddValueField("peak_base_width", obj.Peak_base_width);
				if (obj.IsFieldUsed("strindx_front_infl")) builder.AddValueField("strindx_front_infl", obj.Strindx_front_infl);
				if (obj.IsFieldUsed("strindx_back_infl")) builder.AddValueField("strindx_back_infl", obj.Strindx_back_infl);
				if (obj.IsFieldUsed("peak_type")) builder.AddValueField("peak_type", obj.Peak_type);
				if (obj.IsFieldUsed("stop_flag")) builder.AddValueField("stop_flag", obj.Stop_flag);
				if (obj.IsFieldUsed("start_flag")) builder.AddValueField("start_flag", obj.Start_flag);
				if (obj.IsFieldUsed("peak_noise")) builder.AddValueField("peak_noise", obj.Peak_noise);
				if (obj.IsFieldUsed("peak_signal_to_noise")) builder.AddValueField("peak_signal_to_noise", obj.Peak_signal_to_noise);
				if (obj.IsFieldUsed("current_rf")) builder.AddValueField("current_rf", obj.Current_rf);
				if (obj.IsFieldUsed("istd")) builder.AddValueField("istd", obj.Istd);
                        sql = builder.ToString();
                        trace.Debug(msg => String.Format(logInfoSql, sql));
                        // The builder, not the traced text, is what the connection executes.
                        connection.ExecuteNonQuery(builder);
                        retVal = true;
            }
			catch (Exception e)
			{
	                        retVal = false;
				string error = String.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError => error);
	                        log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trace.Debug(msg => logInfoEnd2);
			return retVal;
		}  

		/// <summary>
		/// Adds only the used fields to the INSERT, so columns left unused are omitted and the
		/// database fills them under its own defaults. No column gets the extra flag used in
		/// UpdateObject. As with the update, it returns true or throws.
		/// </summary>
		public bool InsertObject(DaoGcEzchromResultChrompeak obj)
		{
			var trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			bool retVal = false;
        	                string sql=string.Empty;
			try
			{
	
								SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);
            
        		                if (obj.IsFieldUsed("application_id")) builder.AddValueField("application_id", obj.Application_id);
				if (obj.IsFieldUsed("stream_id")) builder.AddValueField("stream_id", obj.Stream_id);
				if (obj.IsFieldUsed("method_id")) builder.AddValueField("method_id", obj.Method_id);
				if (obj.IsFieldUsed("channel")) builder.AddValueField("channel", obj.Channel);
				if (obj.IsFieldUsed("peak_index")) builder.AddValueField("peak_index", obj.Peak_index);
				if (obj.IsFieldUsed("cycle_runtime")) builder.AddValueField("cycle_runtime", obj.Cycle_runtime);
				if (obj.IsFieldUsed("detected")) builder.AddValueField("detected", obj.Detected);
				if (obj.IsFieldUsed("peak_id")) builder.AddValueField("peak_id", obj.Peak_id);
				if (obj.IsFieldUsed("peak_name")) builder.AddValueField("peak_name", obj.Peak_name);
				if (obj.IsFieldUsed("conc_units")) builder.AddValueField("conc_units", obj.Conc_units);
				if (obj.IsFieldUsed("quantize")) builder.AddValueField("quantize", obj.Quantize);
				if (obj.IsFieldUsed("peak_width5")) builder.AddValueField("peak_width5", obj.Peak_width5);
				if (obj.IsFieldUsed("peak_width10")) builder.AddValueField("peak_width10", obj.Peak_width10);
				if (obj.IsFieldUsed("peak_width50")) builder.AddValueField("peak_width50", obj.Peak_width50);
				if (obj.IsFieldUsed("usp_peak_width")) builder.AddValueField("usp_peak_width", obj.Usp_peak_width);
				if (obj.IsFieldUsed("relative_ret_time")) builder.AddValueField("relative_ret_time", obj.Relative_ret_time);
				if (obj.IsFieldUsed("theor_plates")) builder.AddValueField("theor_plates", obj.Theor_plates);
				if (obj.IsFieldUsed("theor_plates_meter")) builder.AddValueField("theor_plates_meter", obj.Theor_plates_meter);
				if (obj.IsFieldUsed("capacity_factor")) builder.AddValueField("capacity_factor", obj.Capacity_factor);
				if (obj.IsFieldUsed("resolution")) builder.AddValueField("resolution", obj.Resolution);
				if (obj.IsFieldUsed("conc_flags")) builder.AddValueField("conc_flags", obj.Conc_flags);
				if (obj.IsFieldUsed("concentration")) builder.AddValueField("concentration", obj.Concentration);
				if (obj.IsFieldUsed("norm_conc")) builder.AddValueField("norm_conc", obj.Norm_conc);
				if (obj.IsFieldUsed("x_int_at_up")) builder.AddValueField("x_int_at_up", obj.X_int_at_up);
				if (obj.IsFieldUsed("y_int_at_up")) builder.AddValueField("y_int_at_up", obj.Y_int_at_up);
				if (obj.IsFieldUsed("x_int_at_dwn")) builder.AddValueField("x_int_at_dwn", obj.X_int_at_dwn);
				if (obj.IsFieldUsed("y_int_at_dwn")) builder.AddValueField("y_int_at_dwn", obj.Y_int_at_dwn);
				if (obj.IsFieldUsed("x_sect_infl")) builder.AddValueField("x_sect_infl", obj.X_sect_infl);
				if (obj.IsFieldUsed("y_sect_infl")) builder.AddValueField("y_sect_infl", obj.Y_sect_infl);
				if (obj.IsFieldUsed("fit_error")) builder.AddValueField("fit_error", obj.Fit_error);
				if (obj.IsFieldUsed("conc_error")) builder.AddValueField("conc_error", obj.Conc_error);
				if (obj.IsFieldUsed("usp_validity")) builder.AddValueField("usp_validity", obj.Usp_validity);
				if (obj.IsFieldUsed("asym10")) builder.AddValueField("asym10", obj.Asym10);
				if (obj.IsFieldUsed("area_percent")) builder.AddValueField("area_percent", obj.Area_percent);
				if (obj.IsFieldUsed("height_percent")) builder.AddValueField("height_percent", obj.Height_percent);
				if (obj.IsFieldUsed("front_time")) builder.AddValueField("front_time", obj.Front_time);
				if (obj.IsFieldUsed("back_time")) builder.AddValueField("back_time", obj.Back_time);
				if (obj.IsFieldUsed("retention_time")) builder.AddValueField("retention_time", obj.Retention_time);
				if (obj.IsFieldUsed("baseline_start")) builder.AddValueField("baseline_start", obj.Baseline_start);
				if (obj.IsFieldUsed("baseline_start_height")) builder.AddValueField("baseline_start_height", obj.Baseline_start_height);
				if (obj.IsFieldUsed("baseline_stop")) builder.AddValueField("baseline_stop", obj.Baseline_stop);
				if (obj.IsFieldUsed("baseline_stop_height")) builder.AddValueField("baseline_stop_height", obj.Baseline_stop_height);
				if (obj.IsFieldUsed("raw_area")) builder.AddValueField("raw_area", obj.Raw_area);
				if (obj.IsFieldUsed("corrected_area")) builder.AddValueField("corrected_area", obj.Corrected_area);
				if (obj.IsFieldUsed("asymmetry")) builder.AddValueField("asymmetry", obj.Asymmetry);
				if (obj.IsFieldUsed("peak_height")) builder.AddValueField("peak_height", obj.Peak_height);
				if (obj.IsFieldUsed("peak_base_width")) builder.AddValueField("peak_base_width", obj.Peak_base_width);
				if (obj.IsFieldUsed("strindx_front_infl")) builder.AddValueField("strindx_front_infl", obj.Strindx_front_infl);
				if (obj.IsFieldUsed("strindx_back_infl")) builder.AddValueField("strindx_back_infl", obj.Strindx_back_infl);
				if (obj.IsFieldUsed("peak_type")) builder.AddValueField("peak_type", obj.Peak_type);
				if (obj.IsFieldUsed("stop_flag")) builder.AddValueField("stop_flag", obj.Stop_flag);
				if (obj.IsFieldUsed("start_flag")) builder.AddValueField("start_flag", obj.Start_flag);
				if (obj.IsFieldUsed("peak_noise")) builder.AddValueField("peak_noise", obj.Peak_noise);
				if (obj.IsFieldUsed("peak_signal_to_noise")) builder.AddValueField("peak_signal_to_noise", obj.Peak_signal_to_noise);
				if (obj.IsFieldUsed("current_rf")) builder.AddValueField("current_rf", obj.Current_rf);
				if (obj.IsFieldUsed("istd")) builder.AddValueField("istd", obj.Istd);
                        sql = builder.ToString();
                        trace.Debug(msg => String.Format(logInfoSql, sql));
                        connection.ExecuteNonQuery(builder);
                        retVal = true;
            }
			catch (Exception e)
			{
	                        retVal = false;
				string error = String.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError => error);
	                        log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trace.Debug(msg => logInfoEnd2);
			return retVal;
		}  

		/// <summary>
		/// Always matches on the five identifying columns, whatever IsFieldUsed reports, and
		/// ignores every other field. Example: an object with Application_id 1, Stream_id 2,
		/// Method_id 3, Channel 1 and Peak_index 7 deletes rows equal on all five. Unset key fields
		/// are matched with whatever values the object holds.
		/// </summary>
		public bool DeleteObject(DaoGcEzchromResultChrompeak obj)
		{
			var trace = this.CS3Trace();
			trace.Debug(msg => logInfoBeg2);
			trace.Debug(input => obj.ToString());
			bool retVal = false;
        	                string sql="";
			try
			{


                                                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
            
        			builder.AddValueArgument("application_id", obj.Application_id);
				builder.AddValueArgument("stream_id", obj.Stream_id);
				builder.AddValueArgument("method_id", obj.Method_id);
				builder.AddValueArgument("channel", obj.Channel);
				builder.AddValueArgument("peak_index", obj.Peak_index);
                        sql = builder.ToString();
                        trace.Debug(msg => String.Format(logInfoSql, sql));
                        connection.ExecuteNonQuery(builder);
                        retVal = true;
            }
			catch (Exception e)
			{
	                        retVal = false;
				string error = String.Format(errCommonError2, e.Message, sql);
				trace.Error(msgRetrieveError => error);
	                        log.LogEvent(LoggingSeverity.Error, error);
				throw new DaoGcCommonException(error, e);
			}
			trace.Debug(msg => logInfoEnd2);
			return retVal;
		}  

		#region Event Handling

		/// <summary>
		/// Returns a blank object without touching the database, for callers that fill and then
		/// insert it.
		/// </summary>
		public DaoGcEzchromResultChrompeak CreateObject()
		{
			return new DaoGcEzchromResultChrompeak();
		}

		/// <summary>
		/// Switches this instance into active mode before reading, then delegates to ReadObject.
		/// The flag stays set even if the read throws, and Dispose does not clear it, so one
		/// instance serves at most one active query in its lifetime. A repeated call fails with a
		/// plain Exception rather than DaoGcCommonException.
		/// </summary>
		public DaoGcEzchromResultChrompeak ReadActiveObject(DaoGcEzchromResultChrompeakPrimaryKey identifier, IList<string> excludedFieldnames)
		{
			if (_registerEvents)
			{
				throw new Exception("Events already registered! One Accessor is only capable of one active query.");
			}
			_registerEvents = true;
            // Saved so the row handlers convert changed rows with the same columns the original
            // read used.
            _excludedFieldnames = excludedFieldnames;
			return ReadObject(identifier, excludedFieldnames);
		}

		/// <summary>
		/// The list counterpart of ReadActiveObject, with the same one-shot flag, the same saved
		/// exclusions and the same plain Exception on a second active call.
		/// </summary>
		public IList<DaoGcEzchromResultChrompeak> QueryActiveList(DaoGcEzchromResultChrompeakPrimaryKey identifier, IList<string> excludedFieldnames)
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
		/// RowChanged fires for several kinds of row action, so the row state decides the event.
		/// Modified rows raise an Update notification and Added rows raise an Insert notification;
		/// any other state raises nothing. A conversion failure propagates, wrapped, to the code
		/// that changed the table.
		/// </summary>
		void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if ( (row != null) &&
				(row.RowState == DataRowState.Modified))
			{
				DaoGcEzchromResultChrompeak changedObject = ConvertRecordToObject(row, _excludedFieldnames);
				// Skips conversion output silently when nobody has subscribed to DaoUpdateEvent.
				if (DaoUpdateEvent != null)
				{
				     DaoUpdateEvent(this, new GenericEventArgs<DaoGcEzchromResultChrompeak>(changedObject, ActiveDataNotificationType.Update));
				}
			}
			else if ( (row != null) &&
				(row.RowState == DataRowState.Added))
			{
				DaoGcEzchromResultChrompeak changedObject = ConvertRecordToObject(row, _excludedFieldnames);
				if (DaoUpdateEvent != null)
				{
				     DaoUpdateEvent(this, new GenericEventArgs<DaoGcEzchromResultChrompeak>(changedObject, ActiveDataNotificationType.Insert));
				}
			}
		}

		/// <summary>
		/// Forwards deletions as Delete notifications. A deleted row's current values can no longer
		/// be read, so the object is rebuilt from the row's original key values; subscribers
		/// receive only the five identifying fields, with all other fields at their defaults.
		/// </summary>
		void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if ((row != null) &&
				(row.RowState == DataRowState.Deleted))
			{
			    DaoGcEzchromResultChrompeak deletedObject = mapOriginalPrimaryKeyToDao(row);
				if (DaoUpdateEvent != null)
				{
					DaoUpdateEvent(this, new GenericEventArgs<DaoGcEzchromResultChrompeak>(deletedObject, ActiveDataNotificationType.Delete));
				}
			}
		}

		/// <summary>
		/// Static because it needs no instance state. It reads the original row version through
		/// DataConversionHelper and fills only the key fields, in the same five-column set used by
		/// DeleteObject.
		/// </summary>
		private static DaoGcEzchromResultChrompeak mapOriginalPrimaryKeyToDao(System.Data.DataRow row)
		{
				DaoGcEzchromResultChrompeak deletedObject = new DaoGcEzchromResultChrompeak();
				deletedObject.Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row);
				deletedObject.Stream_id = DataConversionHelper.GetInt32FromOriginalDbField("stream_id", row);
				deletedObject.Method_id = DataConversionHelper.GetInt32FromOriginalDbField("method_id", row);
				deletedObject.Channel = DataConversionHelper.GetInt32FromOriginalDbField("channel", row);
				deletedObject.Peak_index = DataConversionHelper.GetInt32FromOriginalDbField("peak_index", row);
				return deletedObject;
		}

		/// <summary>
		/// event Handler registered by Accessor Class to dispatch update event to DaoObserver
		/// </summary>
		public event EventHandler<GenericEventArgs<DaoGcEzchromResultChrompeak>> DaoUpdateEvent;

		/// <summary>
		/// Queries a list of data sets
		/// </summary>
		public IList<DaoGcEzchromResultChrompeak> QueryActiveList(DaoGcEzchromResultChrompeakPrimaryKey identifier)
		{
			// Passes the shared empty list, so all columns are selected and read and the saved
			// exclusions for events are empty too.
			return QueryActiveList(identifier, emptyList);
		}

		/// <summary>
		/// Reads the data set identified by the "identifier"
		/// </summary>
		public DaoGcEzchromResultChrompeak ReadActiveObject(DaoGcEzchromResultChrompeakPrimaryKey identifier)
		{
			// Same as the list overload: no exclusions, so the full column set is read and later
			// used for event conversion.
			return ReadActiveObject(identifier, emptyList);
		}

		/// <summary>
		/// Queries a list of data sets
		/// </summary>
		public IList<DaoGcEzchromResultChrompeak> QueryList(DaoGcEzchromResultChrompeakPrimaryKey identifier)
		{
			// No exclusions: no explicit column list is added and every column is converted.
			return QueryList(identifier, emptyList);
		}

		/// <summary>
		/// Reads the data set identified by the "identifier"
		/// </summary>
		public DaoGcEzchromResultChrompeak ReadObject(DaoGcEzchromResultChrompeakPrimaryKey identifier)
		{
			// No exclusions; the same exactly-one-row rule applies.
			return ReadObject(identifier, emptyList);
		}

		/// <summary>
		/// Disposes the used object (Stop Active table Handling if necessary.)
		/// </summary>
		public override void Dispose()
		{
			// Only a kept active table needs cleanup. Handlers are detached before the table is
			// disposed so no late notification reaches subscribers. Setting the field to null
			// makes a second Dispose do nothing.
			if (_table != null)
			{
				_table.RowChanged -= table_RowChanged;
				_table.RowDeleted -= table_RowDeleted;
				_table.Dispose();
				_table = null;
			}
		}

		#endregion
				
		/// <summary>
		/// Performs no setup of its own; the connection, message formats and tracing come from
		/// DBAccessBase.
		/// </summary>
		public DaoGcEzchromResultChrompeakAccessor()
		{
		}
	}
}
