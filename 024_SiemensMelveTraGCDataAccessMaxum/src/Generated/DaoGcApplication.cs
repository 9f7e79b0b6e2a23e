/*
 * Holds one row of the GcApplication table as private fields, one per column, each exposed through
 * a property. Every getter returns its backing field. Every setter stores the value and then
 * passes the column's lower-case name to AddUsedField. Assigning a property therefore both changes
 * the value and makes that call, while a property never assigned keeps its initial field value and
 * makes no call. Nothing here reads from or writes to a database directly; the class only carries
 * values and the per-column AddUsedField calls. ToString identifies the row only by its
 * application id.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using Siemens.MelveTra.GC.DataAccess;

	//
	// Dao for read from and write to table "GcApplication" in database
	//
	internal class DaoGcApplication : DaoGcBase
	{
		/// <summary>
		/// This is the one non-nullable numeric column. Until it is assigned it reads 0, and it is
		/// the only value ToString reports.
		/// </summary>
		private int _application_id;
		/// <summary>
		/// String columns have no initializer and start as null, the same value a caller could
		/// assign explicitly.
		/// </summary>
		private string _application_name;
		/// <summary>
		/// Nullable columns start as null, so reading an unassigned property returns null rather
		/// than 0 or false. The explicit initializer matches the language default and changes
		/// nothing.
		/// </summary>
		private System.Nullable<int> _mode = null;
		private System.Nullable<int> _sne_mode = null;
		private System.Nullable<int> _active_app = null;
		private System.Nullable<int> _active_sequence = null;
		private System.Nullable<int> _paused_app = null;
		private System.Nullable<int> _paused_sequence = null;
		/// <summary>
		/// This is the only date-time column. Like the other nullable fields, it stays null until a
		/// value is assigned.
		/// </summary>
		private System.Nullable<System.DateTime> _ezchrom_reload = null;
		private System.Nullable<int> _curr_app = null;
		private System.Nullable<int> _curr_seq = null;
		private System.Nullable<int> _curr_seq_pos = null;
		private System.Nullable<int> _next_app = null;
		private System.Nullable<int> _next_seq = null;
		private System.Nullable<int> _next_seq_pos = null;
		private System.Nullable<int> _int_app = null;
		private System.Nullable<int> _int_seq = null;
		private System.Nullable<int> _int_seq_pos = null;
		private System.Nullable<int> _curr_stream_id = null;
		private System.Nullable<int> _cm_app = null;
		private System.Nullable<int> _curr_method_id = null;
		/// <summary>
		/// The five columns from here through _clock_time are nullable double. An int assigned to
		/// them converts implicitly, but copying one of them into an int? property needs an
		/// explicit cast, which drops any fraction.
		/// </summary>
		private System.Nullable<double> _stream_purge_clock = null;
		private System.Nullable<double> _waitclock = null;
		private System.Nullable<double> _total_cycle = null;
		private System.Nullable<double> _injection_lag = null;
		private System.Nullable<double> _clock_time = null;
		private System.Nullable<int> _curr_error = null;
		private System.Nullable<int> _curr_warning = null;
		private string _curr_error_type;
		private System.Nullable<bool> _manualcalrun = null;
		private System.Nullable<bool> _autocal = null;
		private System.Nullable<int> _autocal_app = null;
		private System.Nullable<int> _autocal_seq = null;
		private System.Nullable<int> _max_cal_reps = null;
		private System.Nullable<bool> _autoclear = null;
		private System.Nullable<bool> _inservice = null;
		private System.Nullable<bool> _enable = null;
		/// <summary>
		/// Master is a nullable int, not a bool like several neighbouring columns, so callers
		/// assign a number here.
		/// </summary>
		private System.Nullable<int> _master = null;
		private System.Nullable<bool> _sim_clock = null;
		private System.Nullable<int> _synch_sec = null;
		private System.Nullable<bool> _continuouscycle = null;
		private System.Nullable<int> _app_status = null;
		private string _app_status_msg;
		private System.Nullable<int> _next_stream_id = null;
		private System.Nullable<int> _cal_status = null;
		private string _fault_do;
		private string _warning_do;
		private System.Nullable<int> _application_type = null;
		private System.Nullable<bool> _streamstep_flag = null;
		private System.Nullable<int> _autoval_app = null;
		private System.Nullable<int> _autoval_seq = null;
		private System.Nullable<int> _val_status = null;
		private System.Nullable<int> _rem_anlzref = null;
		private System.Nullable<int> _rem_master = null;
		private System.Nullable<int> _masterslave_delay = null;
		/// <summary>
		/// Ms_waitclock and the columns around it are nullable int, unlike the double-valued
		/// columns above. A value such as 2.5 cannot be stored here without conversion.
		/// </summary>
		private System.Nullable<int> _ms_waitclock = null;
		private System.Nullable<int> _ms_calval_wait = null;
		private System.Nullable<bool> _enabletrt = null;
		/// <summary>
		/// Each setter stores the value first and then calls AddUsedField with the column name in
		/// lower case, so if that call throws, the field already holds the new value. The call is
		/// made on every assignment, even when the value equals the current one. Setting
		/// Application_id twice therefore calls AddUsedField("application_id") twice.
		/// </summary>
		public int Application_id { get { return _application_id; } set { _application_id=value; AddUsedField("application_id"); } }
		/// <summary>
		/// Column names passed to AddUsedField are literal strings written per property. Renaming a
		/// property does not change them, and the compiler does not check them against the table.
		/// </summary>
		public string Application_name { get { return _application_name; } set { _application_name=value; AddUsedField("application_name"); } }
		/// <summary>
		/// For nullable columns, assigning null still reaches AddUsedField. A column cleared to
		/// null and a column never assigned both read null through the getter, and only the
		/// AddUsedField call tells them apart.
		/// </summary>
		public System.Nullable<int> Mode { get { return _mode; } set { _mode=value; AddUsedField("mode"); } }
		public System.Nullable<int> Sne_mode { get { return _sne_mode; } set { _sne_mode=value; AddUsedField("sne_mode"); } }
		public System.Nullable<int> Active_app { get { return _active_app; } set { _active_app=value; AddUsedField("active_app"); } }
		public System.Nullable<int> Active_sequence { get { return _active_sequence; } set { _active_sequence=value; AddUsedField("active_sequence"); } }
		public System.Nullable<int> Paused_app { get { return _paused_app; } set { _paused_app=value; AddUsedField("paused_app"); } }
		public System.Nullable<int> Paused_sequence { get { return _paused_sequence; } set { _paused_sequence=value; AddUsedField("paused_sequence"); } }
		/// <summary>
		/// The DateTime value is stored exactly as assigned, with no time-zone conversion or
		/// rounding in this class.
		/// </summary>
		public System.Nullable<System.DateTime> Ezchrom_reload { get { return _ezchrom_reload; } set { _ezchrom_reload=value; AddUsedField("ezchrom_reload"); } }
		public System.Nullable<int> Curr_app { get { return _curr_app; } set { _curr_app=value; AddUsedField("curr_app"); } }
		public System.Nullable<int> Curr_seq { get { return _curr_seq; } set { _curr_seq=value; AddUsedField("curr_seq"); } }
		public System.Nullable<int> Curr_seq_pos { get { return _curr_seq_pos; } set { _curr_seq_pos=value; AddUsedField("curr_seq_pos"); } }
		public System.Nullable<int> Next_app { get { return _next_app; } set { _next_app=value; AddUsedField("next_app"); } }
		public System.Nullable<int> Next_seq { get { return _next_seq; } set { _next_seq=value; AddUsedField("next_seq"); } }
		public System.Nullable<int> Next_seq_pos { get { return _next_seq_pos; } set { _next_seq_pos=value; AddUsedField("next_seq_pos"); } }
		public System.Nullable<int> Int_app { get { return _int_app; } set { _int_app=value; AddUsedField("int_app"); } }
		public System.Nullable<int> Int_seq { get { return _int_seq; } set { _int_seq=value; AddUsedField("int_seq"); } }
		public System.Nullable<int> Int_seq_pos { get { return _int_seq_pos; } set { _int_seq_pos=value; AddUsedField("int_seq_pos"); } }
		public System.Nullable<int> Curr_stream_id { get { return _curr_stream_id; } set { _curr_stream_id=value; AddUsedField("curr_stream_id"); } }
		public System.Nullable<int> Cm_app { get { return _cm_app; } set { _cm_app=value; AddUsedField("cm_app"); } }
		public System.Nullable<int> Curr_method_id { get { return _curr_method_id; } set { _curr_method_id=value; AddUsedField("curr_method_id"); } }
		public System.Nullable<double> Stream_purge_clock { get { return _stream_purge_clock; } set { _stream_purge_clock=value; AddUsedField("stream_purge_clock"); } }
		public System.Nullable<double> Waitclock { get { return _waitclock; } set { _waitclock=value; AddUsedField("waitclock"); } }
		public System.Nullable<double> Total_cycle { get { return _total_cycle; } set { _total_cycle=value; AddUsedField("total_cycle"); } }
		public System.Nullable<double> Injection_lag { get { return _injection_lag; } set { _injection_lag=value; AddUsedField("injection_lag"); } }
		public System.Nullable<double> Clock_time { get { return _clock_time; } set { _clock_time=value; AddUsedField("clock_time"); } }
		public System.Nullable<int> Curr_error { get { return _curr_error; } set { _curr_error=value; AddUsedField("curr_error"); } }
		public System.Nullable<int> Curr_warning { get { return _curr_warning; } set { _curr_warning=value; AddUsedField("curr_warning"); } }
		public string Curr_error_type { get { return _curr_error_type; } set { _curr_error_type=value; AddUsedField("curr_error_type"); } }
		public System.Nullable<bool> Manualcalrun { get { return _manualcalrun; } set { _manualcalrun=value; AddUsedField("manualcalrun"); } }
		public System.Nullable<bool> Autocal { get { return _autocal; } set { _autocal=value; AddUsedField("autocal"); } }
		public System.Nullable<int> Autocal_app { get { return _autocal_app; } set { _autocal_app=value; AddUsedField("autocal_app"); } }
		public System.Nullable<int> Autocal_seq { get { return _autocal_seq; } set { _autocal_seq=value; AddUsedField("autocal_seq"); } }
		public System.Nullable<int> Max_cal_reps { get { return _max_cal_reps; } set { _max_cal_reps=value; AddUsedField("max_cal_reps"); } }
		public System.Nullable<bool> Autoclear { get { return _autoclear; } set { _autoclear=value; AddUsedField("autoclear"); } }
		public System.Nullable<bool> Inservice { get { return _inservice; } set { _inservice=value; AddUsedField("inservice"); } }
		/// <summary>
		/// Like every nullable bool here, Enable has three states: true, false, and null for
		/// unassigned or explicitly cleared.
		/// </summary>
		public System.Nullable<bool> Enable { get { return _enable; } set { _enable=value; AddUsedField("enable"); } }
		public System.Nullable<int> Master { get { return _master; } set { _master=value; AddUsedField("master"); } }
		public System.Nullable<bool> Sim_clock { get { return _sim_clock; } set { _sim_clock=value; AddUsedField("sim_clock"); } }
		public System.Nullable<int> Synch_sec { get { return _synch_sec; } set { _synch_sec=value; AddUsedField("synch_sec"); } }
		public System.Nullable<bool> Continuouscycle { get { return _continuouscycle; } set { _continuouscycle=value; AddUsedField("continuouscycle"); } }
		public System.Nullable<int> App_status { get { return _app_status; } set { _app_status=value; AddUsedField("app_status"); } }
		public string App_status_msg { get { return _app_status_msg; } set { _app_status_msg=value; AddUsedField("app_status_msg"); } }
		public System.Nullable<int> Next_stream_id { get { return _next_stream_id; } set { _next_stream_id=value; AddUsedField("next_stream_id"); } }
		public System.Nullable<int> Cal_status { get { return _cal_status; } set { _cal_status=value; AddUsedField("cal_status"); } }
		public string Fault_do { get { return _fault_do; } set { _fault_do=value; AddUsedField("fault_do"); } }
		public string Warning_do { get { return _warning_do; } set { _warning_do=value; AddUsedField("warning_do"); } }
		public System.Nullable<int> Application_type { get { return _application_type; } set { _application_type=value; AddUsedField("application_type"); } }
		public System.Nullable<bool> Streamstep_flag { get { return _streamstep_flag; } set { _streamstep_flag=value; AddUsedField("streamstep_flag"); } }
		public System.Nullable<int> Autoval_app { get { return _autoval_app; } set { _autoval_app=value; AddUsedField("autoval_app"); } }
		public System.Nullable<int> Autoval_seq { get { return _autoval_seq; } set { _autoval_seq=value; AddUsedField("autoval_seq"); } }
		public System.Nullable<int> Val_status { get { return _val_status; } set { _val_status=value; AddUsedField("val_status"); } }
		public System.Nullable<int> Rem_anlzref { get { return _rem_anlzref; } set { _rem_anlzref=value; AddUsedField("rem_anlzref"); } }
		public System.Nullable<int> Rem_master { get { return _rem_master; } set { _rem_master=value; AddUsedField("rem_master"); } }
		public System.Nullable<int> Masterslave_delay { get { return _masterslave_delay; } set { _masterslave_delay=value; AddUsedField("masterslave_delay"); } }
		public System.Nullable<int> Ms_waitclock { get { return _ms_waitclock; } set { _ms_waitclock=value; AddUsedField("ms_waitclock"); } }
		public System.Nullable<int> Ms_calval_wait { get { return _ms_calval_wait; } set { _ms_calval_wait=value; AddUsedField("ms_calval_wait"); } }
		public System.Nullable<bool> Enabletrt { get { return _enabletrt; } set { _enabletrt=value; AddUsedField("enabletrt"); } }
		/// <summary>
		/// Reports only the application id, not the other columns. Two objects with the same id but
		/// different values print the same text.
		/// </summary>
		public override String ToString()
		{
			// An unassigned id prints as 0. For id 7, the result is "DaoGcApplication:
			// application_id=7, ", ending with a comma and space.
			return "DaoGcApplication: application_id=" + _application_id.ToString() + ", ";
		}
	}
}
