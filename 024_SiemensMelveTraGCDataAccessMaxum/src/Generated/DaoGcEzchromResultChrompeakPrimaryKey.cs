/*
 * Collects column values for a selection key on gc_ezchrom_result_chrompeak: every property is
 * write-only, and assigning one hands the property's own name and the assigned value to
 * AddProperty, inherited from SelectionKeyBase. Nothing is stored in this class and there are no
 * getters, so a value set here cannot be read back from this class's members. Callers assign only
 * the columns they want in the key, and a property that is never assigned never reaches
 * AddProperty. Names are passed in the same mixed case as the properties, for example
 * "Peak_index", unlike the lowercase names DaoGcEzchromResultGroup passes to AddUsedField.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>This class represents a record of the table gc_ezchrom_result_chrompeak.</summary>
    internal class DaoGcEzchromResultChrompeakPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// The first five properties are non-nullable int, so assigning one always passes a plain
        /// number; for example, setting Peak_index to 3 calls AddProperty("Peak_index", 3).
        /// </summary>
        public int Application_id
		{
            set { AddProperty("Application_id", value); }
		}

        public int Stream_id
		{
            set { AddProperty("Stream_id", value); }
		}

        public int Method_id
		{
            set { AddProperty("Method_id", value); }
		}

        public int Channel
		{
            set { AddProperty("Channel", value); }
		}

        public int Peak_index
		{
            set { AddProperty("Peak_index", value); }
		}

        /// <summary>
        /// From here on every property is nullable or a string, so a caller can assign null
        /// explicitly; the setter forwards null to AddProperty exactly as it forwards a value and
        /// does not filter it out.
        /// </summary>
        public DateTime? Cycle_runtime
		{
            set { AddProperty("Cycle_runtime", value); }
		}

        public bool? Detected
		{
            set { AddProperty("Detected", value); }
		}

        public int? Peak_id
		{
            set { AddProperty("Peak_id", value); }
		}

        /// <summary>
        /// String columns are forwarded unchanged, including null or an empty string, with no
        /// trimming or length check in this class.
        /// </summary>
        public string Peak_name
		{
            set { AddProperty("Peak_name", value); }
		}

        public string Conc_units
		{
            set { AddProperty("Conc_units", value); }
		}

        public int? Quantize
		{
            set { AddProperty("Quantize", value); }
		}

        /// <summary>
        /// Each width, time and area column below is a nullable double with the same setter shape;
        /// the quoted literal is written separately from the property name, so renaming one does
        /// not rename the other.
        /// </summary>
        public double? Peak_width5
		{
            set { AddProperty("Peak_width5", value); }
		}

        public double? Peak_width10
		{
            set { AddProperty("Peak_width10", value); }
		}

        public double? Peak_width50
		{
            set { AddProperty("Peak_width50", value); }
		}

        public double? Usp_peak_width
		{
            set { AddProperty("Usp_peak_width", value); }
		}

        public double? Relative_ret_time
		{
            set { AddProperty("Relative_ret_time", value); }
		}

        public double? Theor_plates
		{
            set { AddProperty("Theor_plates", value); }
		}

        public double? Theor_plates_meter
		{
            set { AddProperty("Theor_plates_meter", value); }
		}

        public double? Capacity_factor
		{
            set { AddProperty("Capacity_factor", value); }
		}

        public double? Resolution
		{
            set { AddProperty("Resolution", value); }
		}

        public int? Conc_flags
		{
            set { AddProperty("Conc_flags", value); }
		}

        public double? Concentration
		{
            set { AddProperty("Concentration", value); }
		}

        public double? Norm_conc
		{
            set { AddProperty("Norm_conc", value); }
		}

        public double? X_int_at_up
		{
            set { AddProperty("X_int_at_up", value); }
		}

        public double? Y_int_at_up
		{
            set { AddProperty("Y_int_at_up", value); }
		}

        public double? X_int_at_dwn
		{
            set { AddProperty("X_int_at_dwn", value); }
		}

        public double? Y_int_at_dwn
		{
            set { AddProperty("Y_int_at_dwn", value); }
		}

        public double? X_sect_infl
		{
            set { AddProperty("X_sect_infl", value); }
		}

        public double? Y_sect_infl
		{
            set { AddProperty("Y_sect_infl", value); }
		}

        public int? Fit_error
		{
            set { AddProperty("Fit_error", value); }
		}

        public int? Conc_error
		{
            set { AddProperty("Conc_error", value); }
		}

        /// <summary>
        /// Like Detected, Usp_validity is a nullable bool, so three states can be passed on: true,
        /// false or null.
        /// </summary>
        public bool? Usp_validity
		{
            set { AddProperty("Usp_validity", value); }
		}

        public double? Asym10
		{
            set { AddProperty("Asym10", value); }
		}

        public double? Area_percent
		{
            set { AddProperty("Area_percent", value); }
		}

        public double? Height_percent
		{
            set { AddProperty("Height_percent", value); }
		}

        public double? Front_time
		{
            set { AddProperty("Front_time", value); }
		}

        public double? Back_time
		{
            set { AddProperty("Back_time", value); }
		}

        public double? Retention_time
		{
            set { AddProperty("Retention_time", value); }
		}

        public double? Baseline_start
		{
            set { AddProperty("Baseline_start", value); }
		}

        public double? Baseline_start_height
		{
            set { AddProperty("Baseline_start_height", value); }
		}

        public double? Baseline_stop
		{
            set { AddProperty("Baseline_stop", value); }
		}

        public double? Baseline_stop_height
		{
            set { AddProperty("Baseline_stop_height", value); }
		}

        public double? Raw_area
		{
            set { AddProperty("Raw_area", value); }
		}

        public double? Corrected_area
		{
            set { AddProperty("Corrected_area", value); }
		}

        public double? Asymmetry
		{
            set { AddProperty("Asymmetry", value); }
		}

        public double? Peak_height
		{
            set { AddProperty("Peak_height", value); }
		}

        public double? Peak_base_width
		{
            set { AddProperty("Peak_base_width", value); }
		}

        public double? Strindx_front_infl
		{
            set { AddProperty("Strindx_front_infl", value); }
		}

        public double? Strindx_back_infl
		{
            set { AddProperty("Strindx_back_infl", value); }
		}

        /// <summary>
        /// Peak_type, Stop_flag and Start_flag are plain strings, so any text assigned is passed on
        /// without validation here.
        /// </summary>
        public string Peak_type
		{
            set { AddProperty("Peak_type", value); }
		}

        public string Stop_flag
		{
            set { AddProperty("Stop_flag", value); }
		}

        public string Start_flag
		{
            set { AddProperty("Start_flag", value); }
		}

        public double? Peak_noise
		{
            set { AddProperty("Peak_noise", value); }
		}

        public double? Peak_signal_to_noise
		{
            set { AddProperty("Peak_signal_to_noise", value); }
		}

        public double? Current_rf
		{
            set { AddProperty("Current_rf", value); }
		}

        /// <summary>
        /// Assigning any property twice calls AddProperty twice with the same name, and how a
        /// repeated name is treated rests with SelectionKeyBase.
        /// </summary>
        public double? Istd
		{
            set { AddProperty("Istd", value); }
		}

    }
}
