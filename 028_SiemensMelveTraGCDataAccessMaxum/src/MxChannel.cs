/*
 * Maps rows of the channel table to typed properties. Each getter reads its column through the
 * inherited Field<T>, and each setter writes it with SetField. A static map pairs every property
 * name with the column string it uses. MxChromatogram.MethodChannel picks an MxChannel from a
 * method's channels by comparing this Channel value with the chromatogram's own channel number.
 */
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
  public class MxChannel : BOBase<MxChannel>
  { 
    /// <summary>
    /// Public static and not readonly, so reassigning it changes the value for all MxChannel code
    /// at once.
    /// </summary>
    public static string TableName = "channel";
    public static string FieldNames = "*";

    static MxChannel ()
    {
      // Set by the static constructor, which runs before the first MxChannel is created. Each key
      // equals a property name below, and each value equals the column string that property passes
      // to Field and SetField. Renaming a property or a column on only one side leaves the two out
      // of step.
      Property2FieldMap = new Dictionary<string, string> ()
      {
          { "ApplicationId", "application_id" },
          { "MethodId", "method_id" },
          { "Channel", "channel" },
          { "Detectorapp", "detectorapp" },
          { "Detectorref", "detectorref" },
          { "TraceId", "trace_id" },
          { "Enable", "enable" },
          { "SampleRate", "sample_rate" },
          { "AcquisitionDelay", "acquisition_delay" },
          { "MeasUnits", "meas_units" },
          { "Multiplier", "multiplier" },
          { "RunDuration", "run_duration" },
          { "BalanceLimit", "balance_limit" },
          { "BinInt", "bin_int" },
          { "BinMif", "bin_mif" },
          { "BinPrf", "bin_prf" },
          { "BinNpk", "bin_npk" },
          { "BinGrp", "bin_grp" },
          { "BinMap", "bin_map" },
          { "BinNpkCal", "bin_npk_cal" },
          { "BinGrpCal", "bin_grp_cal" },
          { "Devtype", "devtype" },
          { "XmitEnable", "xmit_enable" },
          { "FullUnzip", "full_unzip" },
          { "FullResults", "full_results" },
          { "NewBlends", "new_blends" },
          { "UnzipNeeded", "unzip_needed" },
          { "BinBln", "bin_bln" },
          { "BinSds", "bin_sds" },
          { "BinSdsCal", "bin_sds_cal" },
          { "ApplyBaseline", "apply_baseline" },
          { "BinSmo", "bin_smo" },
      };
    }

    /// <summary>
    /// ApplicationId, MethodId and Channel are read as non-nullable int, unlike the nullable
    /// columns that follow. Channel is the number MxChromatogram.MethodChannel matches against the
    /// chromatogram's channel.
    /// </summary>
    public int ApplicationId { get { return this.Field<int>("application_id"); } set { SetField("application_id", value); } }
    public int MethodId { get { return this.Field<int>("method_id"); } set { SetField("method_id", value); } }
    public int Channel { get { return this.Field<int>("channel"); } set { SetField("channel", value); } }
    public int? Detectorapp { get { return this.Field<int?>("detectorapp"); } set { SetField("detectorapp", value); } }
    public int? Detectorref { get { return this.Field<int?>("detectorref"); } set { SetField("detectorref", value); } }
    public int? TraceId { get { return this.Field<int?>("trace_id"); } set { SetField("trace_id", value); } }
    /// <summary>
    /// Enable is bool?, while XmitEnable below is int?, so code testing these two columns compares
    /// against different types.
    /// </summary>
    public bool? Enable { get { return this.Field<bool?>("enable"); } set { SetField("enable", value); } }
    public double? SampleRate { get { return this.Field<double?>("sample_rate"); } set { SetField("sample_rate", value); } }
    public double? AcquisitionDelay { get { return this.Field<double?>("acquisition_delay"); } set { SetField("acquisition_delay", value); } }
    public string MeasUnits { get { return this.Field<string>("meas_units"); } set { SetField("meas_units", value); } }
    public double? Multiplier { get { return this.Field<double?>("multiplier"); } set { SetField("multiplier", value); } }
    public double? RunDuration { get { return this.Field<double?>("run_duration"); } set { SetField("run_duration", value); } }
    public double? BalanceLimit { get { return this.Field<double?>("balance_limit"); } set { SetField("balance_limit", value); } }
    /// <summary>
    /// Binary columns come back as the byte[] that Field returns. The columns bin_int, bin_mif,
    /// bin_prf, bin_npk, bin_grp, bin_map, bin_bln, bin_sds and bin_smo also exist in
    /// MxChromatogramStorage, and bin_npk and bin_grp also exist in MxChromatogram.
    /// </summary>
    public byte[] BinInt { get { return this.Field<byte[]>("bin_int"); } set { SetField("bin_int", value); } }
    public byte[] BinMif { get { return this.Field<byte[]>("bin_mif"); } set { SetField("bin_mif", value); } }
    public byte[] BinPrf { get { return this.Field<byte[]>("bin_prf"); } set { SetField("bin_prf", value); } }
    public byte[] BinNpk { get { return this.Field<byte[]>("bin_npk"); } set { SetField("bin_npk", value); } }
    public byte[] BinGrp { get { return this.Field<byte[]>("bin_grp"); } set { SetField("bin_grp", value); } }
    public byte[] BinMap { get { return this.Field<byte[]>("bin_map"); } set { SetField("bin_map", value); } }
    /// <summary>
    /// BinNpkCal and BinGrpCal, like BinSdsCal below, are columns that neither MxChromatogram nor
    /// MxChromatogramStorage has.
    /// </summary>
    public byte[] BinNpkCal { get { return this.Field<byte[]>("bin_npk_cal"); } set { SetField("bin_npk_cal", value); } }
    public byte[] BinGrpCal { get { return this.Field<byte[]>("bin_grp_cal"); } set { SetField("bin_grp_cal", value); } }
    public string Devtype { get { return this.Field<string>("devtype"); } set { SetField("devtype", value); } }
    /// <summary>
    /// XmitEnable, FullUnzip and FullResults are int?, while NewBlends and UnzipNeeded are bool?,
    /// so each must be assigned a value of its own declared type.
    /// </summary>
    public int? XmitEnable { get { return this.Field<int?>("xmit_enable"); } set { SetField("xmit_enable", value); } }
    public int? FullUnzip { get { return this.Field<int?>("full_unzip"); } set { SetField("full_unzip", value); } }
    public int? FullResults { get { return this.Field<int?>("full_results"); } set { SetField("full_results", value); } }
    public bool? NewBlends { get { return this.Field<bool?>("new_blends"); } set { SetField("new_blends", value); } }
    public bool? UnzipNeeded { get { return this.Field<bool?>("unzip_needed"); } set { SetField("unzip_needed", value); } }
    public byte[] BinBln { get { return this.Field<byte[]>("bin_bln"); } set { SetField("bin_bln", value); } }
    public byte[] BinSds { get { return this.Field<byte[]>("bin_sds"); } set { SetField("bin_sds", value); } }
    public byte[] BinSdsCal { get { return this.Field<byte[]>("bin_sds_cal"); } set { SetField("bin_sds_cal", value); } }
    public bool? ApplyBaseline { get { return this.Field<bool?>("apply_baseline"); } set { SetField("apply_baseline", value); } }
    public byte[] BinSmo { get { return this.Field<byte[]>("bin_smo"); } set { SetField("bin_smo", value); } }
  }
}
