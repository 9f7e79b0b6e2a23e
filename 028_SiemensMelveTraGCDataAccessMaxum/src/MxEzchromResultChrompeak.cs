/*
 * Maps one row of the ezchrom_result_chrompeak table onto typed properties, one per column, each
 * reading and writing through the inherited Field and SetField helpers by column name. The static
 * constructor registers the table name, the field list and a 56-entry property-to-column map.
 * Unlike the hardware records, this class derives straight from BOBase, so it has no hardware id
 * decoding. It also defines no methods that look up related records.
 */
using System.Collections.Generic;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
     public class MxEzchromResultChrompeak : BOBase<MxEzchromResultChrompeak>
    {
        /// <summary>
        /// Reading TableName or creating an instance triggers this constructor once. Reading the
        /// inherited map only through the base type does not trigger it.
        /// </summary>
        static MxEzchromResultChrompeak()
        {
            TableName = "ezchrom_result_chrompeak";
            FieldNames = "*";
            // Has 56 entries, one per property below and in the same order. Every column name
            // comes from one rule: split the property name at its capitals, join the parts with
            // underscores, lower-case them, and keep trailing digits on their word. For example,
            // PeakWidth50 becomes peak_width50, XIntAtUp becomes x_int_at_up, and Asym10 becomes
            // asym10.
            Property2FieldMap = new Dictionary<string, string>{
                        {"ApplicationId","application_id"},
                        {"StreamId","stream_id"},
                        {"MethodId","method_id"},
                        {"Channel","channel"},
                        {"PeakIndex","peak_index"},
                        {"CycleRuntime","cycle_runtime"},
                        {"Detected","detected"},
                        {"PeakId","peak_id"},
                        {"PeakName","peak_name"},
                        {"ConcUnits","conc_units"},
                        {"Quantize","quantize"},
                        {"PeakWidth5","peak_width5"},
                        {"PeakWidth10","peak_width10"},
                        {"PeakWidth50","peak_width50"},
                        {"UspPeakWidth","usp_peak_width"},
                        {"RelativeRetTime","relative_ret_time"},
                        {"TheorPlates","theor_plates"},
                        {"TheorPlatesMeter","theor_plates_meter"},
                        {"CapacityFactor","capacity_factor"},
                        {"Resolution","resolution"},
                        {"ConcFlags","conc_flags"},
                        {"Concentration","concentration"},
                        {"NormConc","norm_conc"},
                        {"XIntAtUp","x_int_at_up"},
                        {"YIntAtUp","y_int_at_up"},
                        {"XIntAtDwn","x_int_at_dwn"},
                        {"YIntAtDwn","y_int_at_dwn"},
                        {"XSectInfl","x_sect_infl"},
                        {"YSectInfl","y_sect_infl"},
                        {"FitError","fit_error"},
                        {"ConcError","conc_error"},
                        {"UspValidity","usp_validity"},
                        {"Asym10","asym10"},
                        {"AreaPercent","area_percent"},
                        {"HeightPercent","height_percent"},
                        {"FrontTime","front_time"},
                        {"BackTime","back_time"},
                        {"RetentionTime","retention_time"},
                        {"BaselineStart","baseline_start"},
                        {"BaselineStartHeight","baseline_start_height"},
                        {"BaselineStop","baseline_stop"},
                        {"BaselineStopHeight","baseline_stop_height"},
                        {"RawArea","raw_area"},
                        {"CorrectedArea","corrected_area"},
                        {"Asymmetry","asymmetry"},
                        {"PeakHeight","peak_height"},
                        {"PeakBaseWidth","peak_base_width"},
                        {"StrindxFrontInfl","strindx_front_infl"},
                        {"StrindxBackInfl","strindx_back_infl"},
                        {"PeakType","peak_type"},
                        {"StopFlag","stop_flag"},
                        {"StartFlag","start_flag"},
                        {"PeakNoise","peak_noise"},
                        {"PeakSignalToNoise","peak_signal_to_noise"},
                        {"CurrentRf","current_rf"},
                        {"Istd","istd"},
            };
        }
        /// <summary>
        /// Set once by the static constructor, so read through this type these fields hold the
        /// table name and "*".
        /// </summary>
        public static string TableName;
        public static string FieldNames;   
  		
        #region Public Properties
       	/// <summary>
       	/// ApplicationId, StreamId, MethodId, Channel and PeakIndex are the only integer properties
       	/// here read as non-nullable Int32. Every other numeric property is nullable.
       	/// </summary>
       	public System.Int32 ApplicationId
       	{
           get { return Field<System.Int32>("application_id"); }
           set { SetField<System.Int32>("application_id", value); }
       	}
       	/// <summary>
       	/// Each accessor repeats the column string from the map. Renaming a column therefore means
       	/// changing the map entry, the getter and the setter together, or the map and the accessors
       	/// will point at different columns.
       	/// </summary>
       	public System.Int32 StreamId
       	{
           get { return Field<System.Int32>("stream_id"); }
           set { SetField<System.Int32>("stream_id", value); }
       	}
       	public System.Int32 MethodId
       	{
           get { return Field<System.Int32>("method_id"); }
           set { SetField<System.Int32>("method_id", value); }
       	}
       	public System.Int32 Channel
       	{
           get { return Field<System.Int32>("channel"); }
           set { SetField<System.Int32>("channel", value); }
       	}
       	public System.Int32 PeakIndex
       	{
           get { return Field<System.Int32>("peak_index"); }
           set { SetField<System.Int32>("peak_index", value); }
       	}
       	/// <summary>
       	/// The column is read as DateTime? and turned into a DateTimeUnit by that type's explicit
       	/// conversion, and the setter converts back. The value handed to SetField is therefore
       	/// always a nullable DateTime, and any change to either conversion changes both reads and
       	/// writes here.
       	/// </summary>
       	public DateTimeUnit CycleRuntime
       	{
           get { return (DateTimeUnit)Field<DateTime?>("cycle_runtime"); }
           set { SetField<DateTime?>("cycle_runtime", (DateTime?)value); }
       	}
       	/// <summary>
       	/// Read as bool?, so an absent value can come back as null, which is distinct from false,
       	/// as with UspValidity further down.
       	/// </summary>
       	public bool? Detected
       	{
           get { return Field<bool?>("detected"); }
           set { SetField<bool?>("detected", value); }
       	}
       	/// <summary>
       	/// PeakId is a nullable int while PeakIndex above is not. They are separate columns, and
       	/// nothing here links them.
       	/// </summary>
       	public System.Int32? PeakId
       	{
           get { return Field<System.Int32?>("peak_id"); }
           set { SetField<System.Int32?>("peak_id", value); }
       	}
       	public System.String PeakName
       	{
           get { return Field<System.String>("peak_name"); }
           set { SetField<System.String>("peak_name", value); }
       	}
       	/// <summary>
       	/// String columns such as PeakName and ConcUnits need no nullable wrapper, since string is
       	/// a reference type.
       	/// </summary>
       	public System.String ConcUnits
       	{
           get { return Field<System.String>("conc_units"); }
           set { SetField<System.String>("conc_units", value); }
       	}
       	public System.Int32? Quantize
       	{
           get { return Field<System.Int32?>("quantize"); }
           set { SetField<System.Int32?>("quantize", value); }
       	}
       	/// <summary>
       	/// The three width columns differ only by the digits 5, 10 and 50 in the name and the
       	/// column. A new width would need both a map entry and a property with matching digits.
       	/// </summary>
       	public System.Double? PeakWidth5
       	{
           get { return Field<System.Double?>("peak_width5"); }
           set { SetField<System.Double?>("peak_width5", value); }
       	}
       	public System.Double? PeakWidth10
       	{
           get { return Field<System.Double?>("peak_width10"); }
           set { SetField<System.Double?>("peak_width10", value); }
       	}
       	public System.Double? PeakWidth50
       	{
           get { return Field<System.Double?>("peak_width50"); }
           set { SetField<System.Double?>("peak_width50", value); }
       	}
       	/// <summary>
       	/// UspPeakWidth maps to usp_peak_width, so an acronym counts as one word under the column
       	/// rule.
       	/// </summary>
       	public System.Double? UspPeakWidth
       	{
           get { return Field<System.Double?>("usp_peak_width"); }
           set { SetField<System.Double?>("usp_peak_width", value); }
       	}
       	public System.Double? RelativeRetTime
       	{
           get { return Field<System.Double?>("relative_ret_time"); }
           set { SetField<System.Double?>("relative_ret_time", value); }
       	}
       	/// <summary>
       	/// TheorPlates and TheorPlatesMeter are separate columns, and the second adds a _meter
       	/// suffix rather than sharing storage.
       	/// </summary>
       	public System.Double? TheorPlates
       	{
           get { return Field<System.Double?>("theor_plates"); }
           set { SetField<System.Double?>("theor_plates", value); }
       	}
       	public System.Double? TheorPlatesMeter
       	{
           get { return Field<System.Double?>("theor_plates_meter"); }
           set { SetField<System.Double?>("theor_plates_meter", value); }
       	}
       	public System.Double? CapacityFactor
       	{
           get { return Field<System.Double?>("capacity_factor"); }
           set { SetField<System.Double?>("capacity_factor", value); }
       	}
       	public System.Double? Resolution
       	{
           get { return Field<System.Double?>("resolution"); }
           set { SetField<System.Double?>("resolution", value); }
       	}
       	/// <summary>
       	/// ConcFlags, and further down FitError and ConcError, are nullable integers rather than
       	/// bools or enums, so callers receive the raw integer.
       	/// </summary>
       	public System.Int32? ConcFlags
       	{
           get { return Field<System.Int32?>("conc_flags"); }
           set { SetField<System.Int32?>("conc_flags", value); }
       	}
       	public System.Double? Concentration
       	{
           get { return Field<System.Double?>("concentration"); }
           set { SetField<System.Double?>("concentration", value); }
       	}
       	public System.Double? NormConc
       	{
           get { return Field<System.Double?>("norm_conc"); }
           set { SetField<System.Double?>("norm_conc", value); }
       	}
       	/// <summary>
       	/// The intersection values come as X and Y pairs, for at_up and at_dwn. Each pair is two
       	/// independent columns, and nothing here keeps the two in step.
       	/// </summary>
       	public System.Double? XIntAtUp
       	{
           get { return Field<System.Double?>("x_int_at_up"); }
           set { SetField<System.Double?>("x_int_at_up", value); }
       	}
       	public System.Double? YIntAtUp
       	{
           get { return Field<System.Double?>("y_int_at_up"); }
           set { SetField<System.Double?>("y_int_at_up", value); }
       	}
       	public System.Double? XIntAtDwn
       	{
           get { return Field<System.Double?>("x_int_at_dwn"); }
           set { SetField<System.Double?>("x_int_at_dwn", value); }
       	}
       	public System.Double? YIntAtDwn
       	{
           get { return Field<System.Double?>("y_int_at_dwn"); }
           set { SetField<System.Double?>("y_int_at_dwn", value); }
       	}
       	/// <summary>
       	/// XSectInfl and YSectInfl follow the same pairing, mapped to x_sect_infl and y_sect_infl.
       	/// </summary>
       	public System.Double? XSectInfl
       	{
           get { return Field<System.Double?>("x_sect_infl"); }
           set { SetField<System.Double?>("x_sect_infl", value); }
       	}
       	public System.Double? YSectInfl
       	{
           get { return Field<System.Double?>("y_sect_infl"); }
           set { SetField<System.Double?>("y_sect_infl", value); }
       	}
       	public System.Int32? FitError
       	{
           get { return Field<System.Int32?>("fit_error"); }
           set { SetField<System.Int32?>("fit_error", value); }
       	}
       	public System.Int32? ConcError
       	{
           get { return Field<System.Int32?>("conc_error"); }
           set { SetField<System.Int32?>("conc_error", value); }
       	}
       	public bool? UspValidity
       	{
           get { return Field<bool?>("usp_validity"); }
           set { SetField<bool?>("usp_validity", value); }
       	}
       	/// <summary>
       	/// Asym10 and Asymmetry further down are distinct columns, asym10 and asymmetry, each read
       	/// as a nullable double.
       	/// </summary>
       	public System.Double? Asym10
       	{
           get { return Field<System.Double?>("asym10"); }
           set { SetField<System.Double?>("asym10", value); }
       	}
       	public System.Double? AreaPercent
       	{
           get { return Field<System.Double?>("area_percent"); }
           set { SetField<System.Double?>("area_percent", value); }
       	}
       	public System.Double? HeightPercent
       	{
           get { return Field<System.Double?>("height_percent"); }
           set { SetField<System.Double?>("height_percent", value); }
       	}
       	public System.Double? FrontTime
       	{
           get { return Field<System.Double?>("front_time"); }
           set { SetField<System.Double?>("front_time", value); }
       	}
       	public System.Double? BackTime
       	{
           get { return Field<System.Double?>("back_time"); }
           set { SetField<System.Double?>("back_time", value); }
       	}
       	/// <summary>
       	/// RetentionTime sits between FrontTime and BackTime in both the map and the property list.
       	/// The dictionary looks up by key, so this order is not required for mapping.
       	/// </summary>
       	public System.Double? RetentionTime
       	{
           get { return Field<System.Double?>("retention_time"); }
           set { SetField<System.Double?>("retention_time", value); }
       	}
       	/// <summary>
       	/// Baseline values come as start and stop pairs, each with a position column and a height
       	/// column, four nullable doubles in all.
       	/// </summary>
       	public System.Double? BaselineStart
       	{
           get { return Field<System.Double?>("baseline_start"); }
           set { SetField<System.Double?>("baseline_start", value); }
       	}
       	public System.Double? BaselineStartHeight
       	{
           get { return Field<System.Double?>("baseline_start_height"); }
           set { SetField<System.Double?>("baseline_start_height", value); }
       	}
       	public System.Double? BaselineStop
       	{
           get { return Field<System.Double?>("baseline_stop"); }
           set { SetField<System.Double?>("baseline_stop", value); }
       	}
       	public System.Double? BaselineStopHeight
       	{
           get { return Field<System.Double?>("baseline_stop_height"); }
           set { SetField<System.Double?>("baseline_stop_height", value); }
       	}
       	/// <summary>
       	/// RawArea and CorrectedArea are stored side by side, and nothing here derives one from the
       	/// other.
       	/// </summary>
       	public System.Double? RawArea
       	{
           get { return Field<System.Double?>("raw_area"); }
           set { SetField<System.Double?>("raw_area", value); }
       	}
       	public System.Double? CorrectedArea
       	{
           get { return Field<System.Double?>("corrected_area"); }
           set { SetField<System.Double?>("corrected_area", value); }
       	}
       	public System.Double? Asymmetry
       	{
           get { return Field<System.Double?>("asymmetry"); }
           set { SetField<System.Double?>("asymmetry", value); }
       	}
       	public System.Double? PeakHeight
       	{
           get { return Field<System.Double?>("peak_height"); }
           set { SetField<System.Double?>("peak_height", value); }
       	}
       	public System.Double? PeakBaseWidth
       	{
           get { return Field<System.Double?>("peak_base_width"); }
           set { SetField<System.Double?>("peak_base_width", value); }
       	}
       	/// <summary>
       	/// The strindx prefix stays one word, giving strindx_front_infl and strindx_back_infl.
       	/// </summary>
       	public System.Double? StrindxFrontInfl
       	{
           get { return Field<System.Double?>("strindx_front_infl"); }
           set { SetField<System.Double?>("strindx_front_infl", value); }
       	}
       	public System.Double? StrindxBackInfl
       	{
           get { return Field<System.Double?>("strindx_back_infl"); }
           set { SetField<System.Double?>("strindx_back_infl", value); }
       	}
       	/// <summary>
       	/// PeakType, StopFlag and StartFlag are strings, so their values are neither checked nor
       	/// converted here.
       	/// </summary>
       	public System.String PeakType
       	{
           get { return Field<System.String>("peak_type"); }
           set { SetField<System.String>("peak_type", value); }
       	}
       	public System.String StopFlag
       	{
           get { return Field<System.String>("stop_flag"); }
           set { SetField<System.String>("stop_flag", value); }
       	}
       	public System.String StartFlag
       	{
           get { return Field<System.String>("start_flag"); }
           set { SetField<System.String>("start_flag", value); }
       	}
       	/// <summary>
       	/// PeakNoise and PeakSignalToNoise are separate columns, so the ratio is read from its own
       	/// column rather than computed from the noise.
       	/// </summary>
       	public System.Double? PeakNoise
       	{
           get { return Field<System.Double?>("peak_noise"); }
           set { SetField<System.Double?>("peak_noise", value); }
       	}
       	public System.Double? PeakSignalToNoise
       	{
           get { return Field<System.Double?>("peak_signal_to_noise"); }
           set { SetField<System.Double?>("peak_signal_to_noise", value); }
       	}
       	/// <summary>
       	/// CurrentRf maps to current_rf and Istd to istd, the last of the 56 mapped columns.
       	/// </summary>
       	public System.Double? CurrentRf
       	{
           get { return Field<System.Double?>("current_rf"); }
           set { SetField<System.Double?>("current_rf", value); }
       	}
       	public System.Double? Istd
       	{
           get { return Field<System.Double?>("istd"); }
           set { SetField<System.Double?>("istd", value); }
       	}  		
        #endregion
    }
}
