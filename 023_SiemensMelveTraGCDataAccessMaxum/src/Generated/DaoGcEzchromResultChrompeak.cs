/*
 * Holds one record of the gcezchrom_result_chrompeak table as typed fields, each exposed through a
 * property whose setter also passes the field's lowercase name to the inherited AddUsedField
 * method. Reading a property only returns the stored field, while writing it both stores the value
 * and records the name. The names passed to AddUsedField therefore reflect which properties a
 * caller assigned, not which hold non-default values. The five integer properties at the top are
 * non-nullable and are the ones ToString prints; the rest are nullable or strings and start as
 * null.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>Wrapper around database table: gcezchrom_result_chrompeak <para>Description: Information about individual peaks found during analysis of chromatograms.<br />  The Resulttable contains a unique record for each peak identified in a chromatogram.<br />  Peaks that are not identified will have a null id and name.</para></summary>
	internal class DaoGcEzchromResultChrompeak : DaoGcBase
	{
		#region Member Variables
		/// <summary>
		/// Non-nullable integer fields start at 0, so before assignment a getter returns 0, which
		/// reads the same as an assigned 0; only the AddUsedField call made on assignment tells the
		/// two apart.
		/// </summary>
		private int _application_id = default;
		private int _stream_id = default;
		private int _method_id = default;
		private int _channel = default;
		private int _peak_index = default;
		/// <summary>
		/// Nullable fields such as this one start as null, the default for System.Nullable, until a
		/// setter runs.
		/// </summary>
		private System.Nullable<System.DateTime> _cycle_runtime = default;
		private System.Nullable<bool> _detected = default;
		private System.Nullable<int> _peak_id = default;
		/// <summary>
		/// String fields also start as null, not as an empty string.
		/// </summary>
		private string _peak_name = default;
		private string _conc_units = default;
		private System.Nullable<int> _quantize = default;
		private System.Nullable<double> _peak_width5 = default;
		private System.Nullable<double> _peak_width10 = default;
		private System.Nullable<double> _peak_width50 = default;
		private System.Nullable<double> _usp_peak_width = default;
		private System.Nullable<double> _relative_ret_time = default;
		private System.Nullable<double> _theor_plates = default;
		private System.Nullable<double> _theor_plates_meter = default;
		private System.Nullable<double> _capacity_factor = default;
		private System.Nullable<double> _resolution = default;
		private System.Nullable<int> _conc_flags = default;
		private System.Nullable<double> _concentration = default;
		private System.Nullable<double> _norm_conc = default;
		private System.Nullable<double> _x_int_at_up = default;
		private System.Nullable<double> _y_int_at_up = default;
		private System.Nullable<double> _x_int_at_dwn = default;
		private System.Nullable<double> _y_int_at_dwn = default;
		private System.Nullable<double> _x_sect_infl = default;
		private System.Nullable<double> _y_sect_infl = default;
		private System.Nullable<int> _fit_error = default;
		private System.Nullable<int> _conc_error = default;
		private System.Nullable<bool> _usp_validity = default;
		private System.Nullable<double> _asym10 = default;
		private System.Nullable<double> _area_percent = default;
		private System.Nullable<double> _height_percent = default;
		/// <summary>
		/// Front_time, Back_time and Retention_time are plain nullable doubles; no relation between
		/// them, such as ordering, is checked on assignment.
		/// </summary>
		private System.Nullable<double> _front_time = default;
		private System.Nullable<double> _back_time = default;
		private System.Nullable<double> _retention_time = default;
		private System.Nullable<double> _baseline_start = default;
		private System.Nullable<double> _baseline_start_height = default;
		private System.Nullable<double> _baseline_stop = default;
		private System.Nullable<double> _baseline_stop_height = default;
		/// <summary>
		/// Raw_area and Corrected_area are stored independently; setting one does not compute or
		/// change the other.
		/// </summary>
		private System.Nullable<double> _raw_area = default;
		private System.Nullable<double> _corrected_area = default;
		private System.Nullable<double> _asymmetry = default;
		private System.Nullable<double> _peak_height = default;
		private System.Nullable<double> _peak_base_width = default;
		private System.Nullable<double> _strindx_front_infl = default;
		private System.Nullable<double> _strindx_back_infl = default;
		private string _peak_type = default;
		private string _stop_flag = default;
		private string _start_flag = default;
		private System.Nullable<double> _peak_noise = default;
		private System.Nullable<double> _peak_signal_to_noise = default;
		private System.Nullable<double> _current_rf = default;
		#endregion //Member Variables

		#region Public Properties
		/// <example>1</example>
		
		public int Application_id 
		{
			// Getters have no side effects: reading a property never calls AddUsedField.
			get { return _application_id ; }
			// The setter assigns first and then calls AddUsedField with the lowercase name, and it
			// does so on every assignment, including repeats of the same value, so anything that
			// must cope with a name arriving twice has to be in AddUsedField.
			set { _application_id = value;  this.AddUsedField("application_id"); }
		}
		/// <example>2</example>
		
		public int Stream_id 
		{
			get { return _stream_id ; }
			set { _stream_id = value;  this.AddUsedField("stream_id"); }
		}
		
		/// <summary>
		/// Method_id, Channel and Peak_index follow the same pattern as the two properties above
		/// and, together with them, form the five values ToString prints.
		/// </summary>
		public int Method_id 
		{
			get { return _method_id ; }
			set { _method_id = value;  this.AddUsedField("method_id"); }
		}
		
		public int Channel 
		{
			get { return _channel ; }
			set { _channel = value;  this.AddUsedField("channel"); }
		}
		
		public int Peak_index 
		{
			get { return _peak_index ; }
			set { _peak_index = value;  this.AddUsedField("peak_index"); }
		}
		/// <summary>
		/// Assigning null to a nullable property still counts as an assignment: the field becomes
		/// null and the name cycle_runtime is still passed to AddUsedField.
		/// </summary>
		public System.Nullable<System.DateTime> Cycle_runtime 
		{
			get { return _cycle_runtime ; }
			set { _cycle_runtime = value;  this.AddUsedField("cycle_runtime"); }
		}
		public System.Nullable<bool> Detected 
		{
			get { return _detected ; }
			set { _detected = value;  this.AddUsedField("detected"); }
		}
		public System.Nullable<int> Peak_id 
		{
			get { return _peak_id ; }
			set { _peak_id = value;  this.AddUsedField("peak_id"); }
		}
		/// <summary>
		/// String properties accept any value, including null or empty, without checks; whatever is
		/// assigned is stored as is.
		/// </summary>
		public string Peak_name 
		{
			get { return _peak_name ; }
			set { _peak_name = value;  this.AddUsedField("peak_name"); }
		}
		public string Conc_units 
		{
			get { return _conc_units ; }
			set { _conc_units = value;  this.AddUsedField("conc_units"); }
		}
		public System.Nullable<int> Quantize 
		{
			get { return _quantize ; }
			set { _quantize = value;  this.AddUsedField("quantize"); }
		}
		public System.Nullable<double> Peak_width5 
		{
			get { return _peak_width5 ; }
			set { _peak_width5 = value;  this.AddUsedField("peak_width5"); }
		}
		public System.Nullable<double> Peak_width10 
		{
			get { return _peak_width10 ; }
			set { _peak_width10 = value;  this.AddUsedField("peak_width10"); }
		}
		public System.Nullable<double> Peak_width50 
		{
			get { return _peak_width50 ; }
			set { _peak_width50 = value;  this.AddUsedField("peak_width50"); }
		}
		public System.Nullable<double> Usp_peak_width 
		{
			get { return _usp_peak_width ; }
			set { _usp_peak_width = value;  this.AddUsedField("usp_peak_width"); }
		}
		public System.Nullable<double> Relative_ret_time 
		{
			get { return _relative_ret_time ; }
			set { _relative_ret_time = value;  this.AddUsedField("relative_ret_time"); }
		}
		public System.Nullable<double> Theor_plates 
		{
			get { return _theor_plates ; }
			set { _theor_plates = value;  this.AddUsedField("theor_plates"); }
		}
		public System.Nullable<double> Theor_plates_meter 
		{
			get { return _theor_plates_meter ; }
			set { _theor_plates_meter = value;  this.AddUsedField("theor_plates_meter"); }
		}
		public System.Nullable<double> Capacity_factor 
		{
			get { return _capacity_factor ; }
			set { _capacity_factor = value;  this.AddUsedField("capacity_factor"); }
		}
		public System.Nullable<double> Resolution 
		{
			get { return _resolution ; }
			set { _resolution = value;  this.AddUsedField("resolution"); }
		}
		/// <summary>
		/// Conc_flags, like Fit_error and Conc_error further down, is a nullable int stored
		/// unchanged; this class gives its values no meaning.
		/// </summary>
		public System.Nullable<int> Conc_flags 
		{
			get { return _conc_flags ; }
			set { _conc_flags = value;  this.AddUsedField("conc_flags"); }
		}
		public System.Nullable<double> Concentration 
		{
			get { return _concentration ; }
			set { _concentration = value;  this.AddUsedField("concentration"); }
		}
		public System.Nullable<double> Norm_conc 
		{
			get { return _norm_conc ; }
			set { _norm_conc = value;  this.AddUsedField("norm_conc"); }
		}
		/// <summary>
		/// The intercept and inflection coordinates come as separate X and Y properties, each with
		/// its own AddUsedField name, so assigning one of a pair does not record the other.
		/// </summary>
		public System.Nullable<double> X_int_at_up 
		{
			get { return _x_int_at_up ; }
			set { _x_int_at_up = value;  this.AddUsedField("x_int_at_up"); }
		}
		public System.Nullable<double> Y_int_at_up 
		{
			get { return _y_int_at_up ; }
			set { _y_int_at_up = value;  this.AddUsedField("y_int_at_up"); }
		}
		public System.Nullable<double> X_int_at_dwn 
		{
			get { return _x_int_at_dwn ; }
			set { _x_int_at_dwn = value;  this.AddUsedField("x_int_at_dwn"); }
		}
		public System.Nullable<double> Y_int_at_dwn 
		{
			get { return _y_int_at_dwn ; }
			set { _y_int_at_dwn = value;  this.AddUsedField("y_int_at_dwn"); }
		}
		public System.Nullable<double> X_sect_infl 
		{
			get { return _x_sect_infl ; }
			set { _x_sect_infl = value;  this.AddUsedField("x_sect_infl"); }
		}
		public System.Nullable<double> Y_sect_infl 
		{
			get { return _y_sect_infl ; }
			set { _y_sect_infl = value;  this.AddUsedField("y_sect_infl"); }
		}
		public System.Nullable<int> Fit_error 
		{
			get { return _fit_error ; }
			set { _fit_error = value;  this.AddUsedField("fit_error"); }
		}
		public System.Nullable<int> Conc_error 
		{
			get { return _conc_error ; }
			set { _conc_error = value;  this.AddUsedField("conc_error"); }
		}
		/// <summary>
		/// Nullable bools have three states here, true, false or null, and all three are stored and
		/// reported to AddUsedField the same way.
		/// </summary>
		public System.Nullable<bool> Usp_validity 
		{
			get { return _usp_validity ; }
			set { _usp_validity = value;  this.AddUsedField("usp_validity"); }
		}
		public System.Nullable<double> Asym10 
		{
			get { return _asym10 ; }
			set { _asym10 = value;  this.AddUsedField("asym10"); }
		}
		/// <summary>
		/// Area_percent and Height_percent are stored as given; nothing here checks that they lie
		/// between 0 and 100 or sum to any total.
		/// </summary>
		public System.Nullable<double> Area_percent 
		{
			get { return _area_percent ; }
			set { _area_percent = value;  this.AddUsedField("area_percent"); }
		}
		public System.Nullable<double> Height_percent 
		{
			get { return _height_percent ; }
			set { _height_percent = value;  this.AddUsedField("height_percent"); }
		}
		public System.Nullable<double> Front_time 
		{
			get { return _front_time ; }
			set { _front_time = value;  this.AddUsedField("front_time"); }
		}
		public System.Nullable<double> Back_time 
		{
			get { return _back_time ; }
			set { _back_time = value;  this.AddUsedField("back_time"); }
		}
		public System.Nullable<double> Retention_time 
		{
			get { return _retention_time ; }
			set { _retention_time = value;  this.AddUsedField("retention_time"); }
		}
		/// <summary>
		/// Each baseline position has a separate height property, so a position and its height can
		/// be assigned, and recorded, independently.
		/// </summary>
		public System.Nullable<double> Baseline_start 
		{
			get { return _baseline_start ; }
			set { _baseline_start = value;  this.AddUsedField("baseline_start"); }
		}
		public System.Nullable<double> Baseline_start_height 
		{
			get { return _baseline_start_height ; }
			set { _baseline_start_height = value;  this.AddUsedField("baseline_start_height"); }
		}
		public System.Nullable<double> Baseline_stop 
		{
			get { return _baseline_stop ; }
			set { _baseline_stop = value;  this.AddUsedField("baseline_stop"); }
		}
		public System.Nullable<double> Baseline_stop_height 
		{
			get { return _baseline_stop_height ; }
			set { _baseline_stop_height = value;  this.AddUsedField("baseline_stop_height"); }
		}
		public System.Nullable<double> Raw_area 
		{
			get { return _raw_area ; }
			set { _raw_area = value;  this.AddUsedField("raw_area"); }
		}
		public System.Nullable<double> Corrected_area 
		{
			get { return _corrected_area ; }
			set { _corrected_area = value;  this.AddUsedField("corrected_area"); }
		}
		public System.Nullable<double> Asymmetry 
		{
			get { return _asymmetry ; }
			set { _asymmetry = value;  this.AddUsedField("asymmetry"); }
		}
		public System.Nullable<double> Peak_height 
		{
			get { return _peak_height ; }
			set { _peak_height = value;  this.AddUsedField("peak_height"); }
		}
		public System.Nullable<double> Peak_base_width 
		{
			get { return _peak_base_width ; }
			set { _peak_base_width = value;  this.AddUsedField("peak_base_width"); }
		}
		public System.Nullable<double> Strindx_front_infl 
		{
			get { return _strindx_front_infl ; }
			set { _strindx_front_infl = value;  this.AddUsedField("strindx_front_infl"); }
		}
		public System.Nullable<double> Strindx_back_infl 
		{
			get { return _strindx_back_infl ; }
			set { _strindx_back_infl = value;  this.AddUsedField("strindx_back_infl"); }
		}
		/// <summary>
		/// Peak_type, Stop_flag and Start_flag are free-form strings in this class; no set of
		/// allowed values is enforced when they are assigned.
		/// </summary>
		public string Peak_type 
		{
			get { return _peak_type ; }
			set { _peak_type = value;  this.AddUsedField("peak_type"); }
		}
		public string Stop_flag 
		{
			get { return _stop_flag ; }
			set { _stop_flag = value;  this.AddUsedField("stop_flag"); }
		}
		public string Start_flag 
		{
			get { return _start_flag ; }
			set { _start_flag = value;  this.AddUsedField("start_flag"); }
		}
		public System.Nullable<double> Peak_noise 
		{
			get { return _peak_noise ; }
			set { _peak_noise = value;  this.AddUsedField("peak_noise"); }
		}
		/// <summary>
		/// Peak_signal_to_noise is its own stored value, not derived from Peak_noise and
		/// Peak_height.
		/// </summary>
		public System.Nullable<double> Peak_signal_to_noise 
		{
			get { return _peak_signal_to_noise ; }
			set { _peak_signal_to_noise = value;  this.AddUsedField("peak_signal_to_noise"); }
		}
		public System.Nullable<double> Current_rf 
		{
			get { return _current_rf ; }
			// The last property follows the same pattern; a new column would need a backing field,
			// a getter, and a setter that passes its own lowercase name, or its assignment would
			// go unrecorded.
			set { _current_rf = value;  this.AddUsedField("current_rf"); }
		}
		#endregion //Public Properties

        #region Public Methods

		/// <summary>
		/// ToString covers only the five non-nullable integer fields and reads them directly, so
		/// unset ones show as 0 and none of the nullable or string values appear.
		/// </summary>
		public override string ToString()
		{
			// For example, with Application_id 1, Stream_id 2 and the rest unset, the result is
			// "DaoGcEzchromResultChrompeak: application_id=1, stream_id=2, method_id=0, channel=0,
			// peak_index=0, ", including the trailing comma and space.
			return "DaoGcEzchromResultChrompeak: application_id=" + _application_id.ToString() + ", stream_id=" + _stream_id.ToString() + ", method_id=" + _method_id.ToString() + ", channel=" + _channel.ToString() + ", peak_index=" + _peak_index.ToString() + ", ";
		}
		#endregion //Public Methods
	}
}
