/*
 * Defines two data carriers that pass values to inherited base-class methods.
 * DaoGcExtresultPrimaryKey has only setters. Each setter hands a fixed name and the assigned value
 * to AddProperty from SelectionKeyBase, so a caller builds a key by assigning the properties it
 * needs, and nothing can be read back through this class. DaoGcEzchromResultChrompeak keeps each
 * value in a private field and, on every assignment, passes a lowercase column name to
 * AddUsedField from DaoGcBase. The recorded names therefore follow exactly which properties were
 * assigned, whatever the values. Only setters call into the base classes, and ToString summarises
 * the five non-nullable integer fields.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// A write-only key object: each setter forwards its name and value to AddProperty and stores
    /// nothing itself. The values exist here only through the calls they trigger. Names are passed
    /// with the same capitalisation as the property, unlike the lowercase names that
    /// DaoGcEzchromResultChrompeak passes to AddUsedField.
    /// </summary>
    internal class DaoGcExtresultPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Assigning a value here, even 0, causes an AddProperty call, while leaving it unassigned
        /// causes none. An unset property and one set to its default therefore reach the base class
        /// differently. Assigning twice calls AddProperty twice with the same name.
        /// </summary>
        public int Anlz_id
        {
            set
            {
                // The string literal, not the property name, is what reaches AddProperty. Renaming
                // the property alone leaves the name passed to the base class unchanged.
                AddProperty(@"Anlz_id",value);
            }
        }
        /// <summary>
        /// Remapp, like the other int members above Result_type, is non-nullable and cannot forward
        /// null. The only way to leave it out is not to assign it.
        /// </summary>
        public int Remapp
        {
            set
            {
                AddProperty(@"Remapp",value);
            }
        }
        public int Remstr
        {
            set
            {
                AddProperty(@"Remstr",value);
            }
        }
        public int Resnum
        {
            set
            {
                AddProperty(@"Resnum",value);
            }
        }
        /// <summary>
        /// Strings are references, so null or an empty string is forwarded unchanged, with no
        /// trimming or checking here.
        /// </summary>
        public string Result_name
        {
            set
            {
                AddProperty(@"Result_name",value);
            }
        }
        /// <summary>
        /// From here on the members are nullable value types. A caller can assign null explicitly,
        /// and that null is still forwarded through AddProperty, which makes a different call
        /// sequence from never assigning the property.
        /// </summary>
        public int? Result_type
        {
            set
            {
                AddProperty(@"Result_type",value);
            }
        }
        public int? Status
        {
            set
            {
                AddProperty(@"Status",value);
            }
        }
        public int? Limitapp
        {
            set
            {
                AddProperty(@"Limitapp",value);
            }
        }
        public int? Limitref
        {
            set
            {
                AddProperty(@"Limitref",value);
            }
        }
        public int? Adhref
        {
            set
            {
                AddProperty(@"Adhref",value);
            }
        }
        public int? Scanrate
        {
            set
            {
                AddProperty(@"Scanrate",value);
            }
        }
        /// <summary>
        /// The only floating-point key member. The double? is forwarded exactly as assigned, with
        /// no rounding or range check in this class.
        /// </summary>
        public double? Saved_value
        {
            set
            {
                AddProperty(@"Saved_value",value);
            }
        }
        public int? Linkapp
        {
            set
            {
                AddProperty(@"Linkapp",value);
            }
        }
        public int? Linkstrm
        {
            set
            {
                AddProperty(@"Linkstrm",value);
            }
        }
        public int? Linkref
        {
            set
            {
                AddProperty(@"Linkref",value);
            }
        }
        public int? Resapp
        {
            set
            {
                AddProperty(@"Resapp",value);
            }
        }
        public int? Resstrm
        {
            set
            {
                AddProperty(@"Resstrm",value);
            }
        }
        public int? Resref
        {
            set
            {
                AddProperty(@"Resref",value);
            }
        }
        /// <summary>
        /// The DateTime? is forwarded with whatever Kind and precision the caller supplied, since
        /// nothing here normalises it.
        /// </summary>
        public System.DateTime? Timestamp
        {
            set
            {
                AddProperty(@"Timestamp",value);
            }
        }
    }
    /// <summary>
    /// A row object with read-write properties. Each setter stores the value in its backing field
    /// and then calls AddUsedField with the lowercase column name, while getters only return the
    /// field. The recorded names reflect every assignment made, including ones that set null or a
    /// default value.
    /// </summary>
    internal class DaoGcEzchromResultChrompeak : DaoGcBase
    {
        /// <summary>
        /// The five non-nullable int fields start at 0 and are the only values ToString prints. A
        /// getter on an unassigned one returns 0, the same as an assigned 0, and only the
        /// AddUsedField record tells them apart.
        /// </summary>
        private int _application_id;
        private int _stream_id;
        private int _method_id;
        private int _channel;
        private int _peak_index;
        /// <summary>
        /// Nullable fields are explicitly initialised to default, which is null. An unassigned one
        /// therefore reads back as null rather than 0 or false.
        /// </summary>
        private System.DateTime? _cycle_runtime = default(System.DateTime?);
        private bool? _detected = default(bool?);
        private int? _peak_id = default(int?);
        /// <summary>
        /// String fields have no initialiser and so start as null.
        /// </summary>
        private string _peak_name;
        private string _conc_units;
        private int? _quantize = default(int?);
        private double? _peak_width5 = default(double?);
        private double? _peak_width10 = default(double?);
        private double? _peak_width50 = default(double?);
        private double? _usp_peak_width = default(double?);
        private double? _relative_ret_time = default(double?);
        private double? _theor_plates = default(double?);
        private double? _theor_plates_meter = default(double?);
        private double? _capacity_factor = default(double?);
        private double? _resolution = default(double?);
        private int? _conc_flags = default(int?);
        private double? _concentration = default(double?);
        private double? _norm_conc = default(double?);
        private double? _x_int_at_up = default(double?);
        private double? _y_int_at_up = default(double?);
        private double? _x_int_at_dwn = default(double?);
        private double? _y_int_at_dwn = default(double?);
        private double? _x_sect_infl = default(double?);
        private double? _y_sect_infl = default(double?);
        private int? _fit_error = default(int?);
        private int? _conc_error = default(int?);
        private bool? _usp_validity = default(bool?);
        private double? _asym10 = default(double?);
        private double? _area_percent = default(double?);
        private double? _height_percent = default(double?);
        private double? _front_time = default(double?);
        private double? _back_time = default(double?);
        private double? _retention_time = default(double?);
        private double? _baseline_start = default(double?);
        private double? _baseline_start_height = default(double?);
        private double? _baseline_stop = default(double?);
        private double? _baseline_stop_height = default(double?);
        private double? _raw_area = default(double?);
        private double? _corrected_area = default(double?);
        private double? _asymmetry = default(double?);
        private double? _peak_height = default(double?);
        private double? _peak_base_width = default(double?);
        private double? _strindx_front_infl = default(double?);
        private double? _strindx_back_infl = default(double?);
        private string _peak_type;
        private string _stop_flag;
        private string _start_flag;
        private double? _peak_noise = default(double?);
        private double? _peak_signal_to_noise = default(double?);
        private double? _current_rf = default(double?);
        private double? _istd = default(double?);
        /// <summary>
        /// The getter returns the stored field without recording anything, so reading never adds to
        /// the used-field names.
        /// </summary>
        public int Application_id
        {
            get
            {
                return _application_id;
            }
            set
            {
                // The field is written before the name is recorded. If AddUsedField throws, the
                // new value is already stored in the field.
                _application_id = value;
                // The lowercase literal, not the property name, is what gets recorded, so it has
                // to be edited alongside any change of the column name. Each setter in this class
                // passes the name matching its own backing field.
                AddUsedField(@"application_id");
            }
        }
        public int Stream_id
        {
            get
            {
                return _stream_id;
            }
            set
            {
                _stream_id = value;
                AddUsedField(@"stream_id");
            }
        }
        public int Method_id
        {
            get
            {
                return _method_id;
            }
            set
            {
                _method_id = value;
                AddUsedField(@"method_id");
            }
        }
        public int Channel
        {
            get
            {
                return _channel;
            }
            set
            {
                _channel = value;
                AddUsedField(@"channel");
            }
        }
        public int Peak_index
        {
            get
            {
                return _peak_index;
            }
            set
            {
                _peak_index = value;
                AddUsedField(@"peak_index");
            }
        }
        /// <summary>
        /// The first nullable property of the row. Assigning null still calls AddUsedField, so
        /// clearing a value is recorded just like setting one.
        /// </summary>
        public System.DateTime? Cycle_runtime
        {
            get
            {
                return _cycle_runtime;
            }
            set
            {
                _cycle_runtime = value;
                AddUsedField(@"cycle_runtime");
            }
        }
        /// <summary>
        /// A bool? has three states: true, false and null, and null is also the value before any
        /// assignment.
        /// </summary>
        public bool? Detected
        {
            get
            {
                return _detected;
            }
            set
            {
                _detected = value;
                AddUsedField(@"detected");
            }
        }
        public int? Peak_id
        {
            get
            {
                return _peak_id;
            }
            set
            {
                _peak_id = value;
                AddUsedField(@"peak_id");
            }
        }
        /// <summary>
        /// String properties accept null and empty strings without checks. Whatever is assigned is
        /// stored and recorded.
        /// </summary>
        public string Peak_name
        {
            get
            {
                return _peak_name;
            }
            set
            {
                _peak_name = value;
                AddUsedField(@"peak_name");
            }
        }
        public string Conc_units
        {
            get
            {
                return _conc_units;
            }
            set
            {
                _conc_units = value;
                AddUsedField(@"conc_units");
            }
        }
        public int? Quantize
        {
            get
            {
                return _quantize;
            }
            set
            {
                _quantize = value;
                AddUsedField(@"quantize");
            }
        }
        /// <summary>
        /// This and the other double? properties follow the same store-then-record pattern with no
        /// validation. NaN, infinities and negative values are kept exactly as assigned.
        /// </summary>
        public double? Peak_width5
        {
            get
            {
                return _peak_width5;
            }
            set
            {
                _peak_width5 = value;
                AddUsedField(@"peak_width5");
            }
        }
        public double? Peak_width10
        {
            get
            {
                return _peak_width10;
            }
            set
            {
                _peak_width10 = value;
                AddUsedField(@"peak_width10");
            }
        }
        public double? Peak_width50
        {
            get
            {
                return _peak_width50;
            }
            set
            {
                _peak_width50 = value;
                AddUsedField(@"peak_width50");
            }
        }
        public double? Usp_peak_width
        {
            get
            {
                return _usp_peak_width;
            }
            set
            {
                _usp_peak_width = value;
                AddUsedField(@"usp_peak_width");
            }
        }
        public double? Relative_ret_time
        {
            get
            {
                return _relative_ret_time;
            }
            set
            {
                _relative_ret_time = value;
                AddUsedField(@"relative_ret_time");
            }
        }
        public double? Theor_plates
        {
            get
            {
                return _theor_plates;
            }
            set
            {
                _theor_plates = value;
                AddUsedField(@"theor_plates");
            }
        }
        public double? Theor_plates_meter
        {
            get
            {
                return _theor_plates_meter;
            }
            set
            {
                _theor_plates_meter = value;
                AddUsedField(@"theor_plates_meter");
            }
        }
        public double? Capacity_factor
        {
            get
            {
                return _capacity_factor;
            }
            set
            {
                _capacity_factor = value;
                AddUsedField(@"capacity_factor");
            }
        }
        public double? Resolution
        {
            get
            {
                return _resolution;
            }
            set
            {
                _resolution = value;
                AddUsedField(@"resolution");
            }
        }
        /// <summary>
        /// The integer is stored as given, with no bit or range handling in this class.
        /// </summary>
        public int? Conc_flags
        {
            get
            {
                return _conc_flags;
            }
            set
            {
                _conc_flags = value;
                AddUsedField(@"conc_flags");
            }
        }
        public double? Concentration
        {
            get
            {
                return _concentration;
            }
            set
            {
                _concentration = value;
                AddUsedField(@"concentration");
            }
        }
        public double? Norm_conc
        {
            get
            {
                return _norm_conc;
            }
            set
            {
                _norm_conc = value;
                AddUsedField(@"norm_conc");
            }
        }
        public double? X_int_at_up
        {
            get
            {
                return _x_int_at_up;
            }
            set
            {
                _x_int_at_up = value;
                AddUsedField(@"x_int_at_up");
            }
        }
        public double? Y_int_at_up
        {
            get
            {
                return _y_int_at_up;
            }
            set
            {
                _y_int_at_up = value;
                AddUsedField(@"y_int_at_up");
            }
        }
        public double? X_int_at_dwn
        {
            get
            {
                return _x_int_at_dwn;
            }
            set
            {
                _x_int_at_dwn = value;
                AddUsedField(@"x_int_at_dwn");
            }
        }
        public double? Y_int_at_dwn
        {
            get
            {
                return _y_int_at_dwn;
            }
            set
            {
                _y_int_at_dwn = value;
                AddUsedField(@"y_int_at_dwn");
            }
        }
        public double? X_sect_infl
        {
            get
            {
                return _x_sect_infl;
            }
            set
            {
                _x_sect_infl = value;
                AddUsedField(@"x_sect_infl");
            }
        }
        public double? Y_sect_infl
        {
            get
            {
                return _y_sect_infl;
            }
            set
            {
                _y_sect_infl = value;
                AddUsedField(@"y_sect_infl");
            }
        }
        /// <summary>
        /// Like the other int? members, this stores the raw number. Assigning null records the
        /// field just as a number would.
        /// </summary>
        public int? Fit_error
        {
            get
            {
                return _fit_error;
            }
            set
            {
                _fit_error = value;
                AddUsedField(@"fit_error");
            }
        }
        public int? Conc_error
        {
            get
            {
                return _conc_error;
            }
            set
            {
                _conc_error = value;
                AddUsedField(@"conc_error");
            }
        }
        public bool? Usp_validity
        {
            get
            {
                return _usp_validity;
            }
            set
            {
                _usp_validity = value;
                AddUsedField(@"usp_validity");
            }
        }
        public double? Asym10
        {
            get
            {
                return _asym10;
            }
            set
            {
                _asym10 = value;
                AddUsedField(@"asym10");
            }
        }
        public double? Area_percent
        {
            get
            {
                return _area_percent;
            }
            set
            {
                _area_percent = value;
                AddUsedField(@"area_percent");
            }
        }
        public double? Height_percent
        {
            get
            {
                return _height_percent;
            }
            set
            {
                _height_percent = value;
                AddUsedField(@"height_percent");
            }
        }
        public double? Front_time
        {
            get
            {
                return _front_time;
            }
            set
            {
                _front_time = value;
                AddUsedField(@"front_time");
            }
        }
        public double? Back_time
        {
            get
            {
                return _back_time;
            }
            set
            {
                _back_time = value;
                AddUsedField(@"back_time");
            }
        }
        public double? Retention_time
        {
            get
            {
                return _retention_time;
            }
            set
            {
                _retention_time = value;
                AddUsedField(@"retention_time");
            }
        }
        public double? Baseline_start
        {
            get
            {
                return _baseline_start;
            }
            set
            {
                _baseline_start = value;
                AddUsedField(@"baseline_start");
            }
        }
        public double? Baseline_start_height
        {
            get
            {
                return _baseline_start_height;
            }
            set
            {
                _baseline_start_height = value;
                AddUsedField(@"baseline_start_height");
            }
        }
        public double? Baseline_stop
        {
            get
            {
                return _baseline_stop;
            }
            set
            {
                _baseline_stop = value;
                AddUsedField(@"baseline_stop");
            }
        }
        public double? Baseline_stop_height
        {
            get
            {
                return _baseline_stop_height;
            }
            set
            {
                _baseline_stop_height = value;
                AddUsedField(@"baseline_stop_height");
            }
        }
        /// <summary>
        /// Raw_area and Corrected_area are separate fields. Setting one never updates or records
        /// the other.
        /// </summary>
        public double? Raw_area
        {
            get
            {
                return _raw_area;
            }
            set
            {
                _raw_area = value;
                AddUsedField(@"raw_area");
            }
        }
        public double? Corrected_area
        {
            get
            {
                return _corrected_area;
            }
            set
            {
                _corrected_area = value;
                AddUsedField(@"corrected_area");
            }
        }
        public double? Asymmetry
        {
            get
            {
                return _asymmetry;
            }
            set
            {
                _asymmetry = value;
                AddUsedField(@"asymmetry");
            }
        }
        public double? Peak_height
        {
            get
            {
                return _peak_height;
            }
            set
            {
                _peak_height = value;
                AddUsedField(@"peak_height");
            }
        }
        public double? Peak_base_width
        {
            get
            {
                return _peak_base_width;
            }
            set
            {
                _peak_base_width = value;
                AddUsedField(@"peak_base_width");
            }
        }
        public double? Strindx_front_infl
        {
            get
            {
                return _strindx_front_infl;
            }
            set
            {
                _strindx_front_infl = value;
                AddUsedField(@"strindx_front_infl");
            }
        }
        public double? Strindx_back_infl
        {
            get
            {
                return _strindx_back_infl;
            }
            set
            {
                _strindx_back_infl = value;
                AddUsedField(@"strindx_back_infl");
            }
        }
        /// <summary>
        /// Peak_type, Stop_flag and Start_flag are strings, so their length and content are not
        /// limited at this level.
        /// </summary>
        public string Peak_type
        {
            get
            {
                return _peak_type;
            }
            set
            {
                _peak_type = value;
                AddUsedField(@"peak_type");
            }
        }
        public string Stop_flag
        {
            get
            {
                return _stop_flag;
            }
            set
            {
                _stop_flag = value;
                AddUsedField(@"stop_flag");
            }
        }
        public string Start_flag
        {
            get
            {
                return _start_flag;
            }
            set
            {
                _start_flag = value;
                AddUsedField(@"start_flag");
            }
        }
        public double? Peak_noise
        {
            get
            {
                return _peak_noise;
            }
            set
            {
                _peak_noise = value;
                AddUsedField(@"peak_noise");
            }
        }
        public double? Peak_signal_to_noise
        {
            get
            {
                return _peak_signal_to_noise;
            }
            set
            {
                _peak_signal_to_noise = value;
                AddUsedField(@"peak_signal_to_noise");
            }
        }
        public double? Current_rf
        {
            get
            {
                return _current_rf;
            }
            set
            {
                _current_rf = value;
                AddUsedField(@"current_rf");
            }
        }
        /// <summary>
        /// The last tracked property. Any property added after it needs both a backing field and
        /// its own AddUsedField call, or its assignments will not be recorded.
        /// </summary>
        public double? Istd
        {
            get
            {
                return _istd;
            }
            set
            {
                _istd = value;
                AddUsedField(@"istd");
            }
        }
        /// <summary>
        /// Builds a summary from only the five non-nullable integer fields, so two rows that differ
        /// in any other value print the same. For application_id=3, stream_id=1, method_id=2,
        /// channel=0 and peak_index=5, the result is "DaoGcEzchromResultChrompeak:
        /// application_id=3, stream_id=1, method_id=2, channel=0, peak_index=5, ". It ends with a
        /// comma and space because every field is followed by the separator and the final literal
        /// is empty.
        /// </summary>
        public override string ToString()
        {
            // Unassigned integer fields print as 0 here, since their backing fields start at 0.
            return @"DaoGcEzchromResultChrompeak: " + @"application_id=" + _application_id.ToString() + ", " + @"stream_id=" + _stream_id.ToString() + ", " + @"method_id=" + _method_id.ToString() + ", " + @"channel=" + _channel.ToString() + ", " + @"peak_index=" + _peak_index.ToString() + ", " + @"";
        }
    }
}
