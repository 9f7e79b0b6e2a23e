/*
 * Maps rows of the chromatogram_storage table to typed properties read through the inherited
 * Field<T> and written with SetField, with a static map from property names to column names. Its
 * BinTrc, BinPkr, BinGrr, BinNpk, BinGrp, BinSdr, BinUsm and BinTxt columns, axis settings and
 * markers match MxChromatogram. Its bin_int, bin_mif, bin_prf, bin_map, bin_bln, bin_sds and
 * bin_smo columns match MxChannel. It has no navigation methods of its own.
 */
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
  public class MxChromatogramStorage : BOBase<MxChromatogramStorage>
  { 
    /// <summary>
    /// Public static and not readonly, so an assignment anywhere changes this value for all
    /// MxChromatogramStorage code.
    /// </summary>
    public static string TableName = "chromatogram_storage";
    public static string FieldNames = "*";

    static MxChromatogramStorage ()
    {
      // Set by the static constructor before the first instance exists. Keys are the property
      // names below, and values are the columns those properties pass to Field and SetField,
      // paired one to one.
      Property2FieldMap = new Dictionary<string, string> ()
      {
          { "ApplicationId", "application_id" },
          { "CycleRuntime", "cycle_runtime" },
          { "Channel", "channel" },
          { "StreamId", "stream_id" },
          { "MethodId", "method_id" },
          { "Markers", "markers" },
          { "SampleInterval", "sample_interval" },
          { "PointCount", "point_count" },
          { "SampleDelay", "sample_delay" },
          { "XAxisMult", "x_axis_mult" },
          { "YAxisMult", "y_axis_mult" },
          { "XAxisTitle", "x_axis_title" },
          { "YAxisTitle", "y_axis_title" },
          { "BinInt", "bin_int" },
          { "BinMif", "bin_mif" },
          { "BinNpk", "bin_npk" },
          { "BinGrp", "bin_grp" },
          { "BinPrf", "bin_prf" },
          { "BinMap", "bin_map" },
          { "BinTrc", "bin_trc" },
          { "BinPkr", "bin_pkr" },
          { "BinGrr", "bin_grr" },
          { "DetrName", "detr_name" },
          { "BinBln", "bin_bln" },
          { "BinSds", "bin_sds" },
          { "BinSdr", "bin_sdr" },
          { "BinSmo", "bin_smo" },
          { "BinUsm", "bin_usm" },
          { "BinTxt", "bin_txt" },
      };
    }

    public int ApplicationId { get { return this.Field<int>("application_id"); } set { SetField("application_id", value); } }
    /// <summary>
    /// A non-nullable DateTime read with Field&lt;System.DateTime&gt;, not a DateTimeUnit as in
    /// MxChromatogram.
    /// </summary>
    public System.DateTime CycleRuntime { get { return this.Field<System.DateTime>("cycle_runtime"); } set { SetField("cycle_runtime", value); } }
    public int Channel { get { return this.Field<int>("channel"); } set { SetField("channel", value); } }
    /// <summary>
    /// Nullable here, although MxChromatogram.StreamId is int, so copying a storage row there needs
    /// an explicit conversion, which throws InvalidOperationException when this is null.
    /// </summary>
    public int? StreamId { get { return this.Field<int?>("stream_id"); } set { SetField("stream_id", value); } }
    public int? MethodId { get { return this.Field<int?>("method_id"); } set { SetField("method_id", value); } }
    public byte[] Markers { get { return this.Field<byte[]>("markers"); } set { SetField("markers", value); } }
    public double? SampleInterval { get { return this.Field<double?>("sample_interval"); } set { SetField("sample_interval", value); } }
    public int? PointCount { get { return this.Field<int?>("point_count"); } set { SetField("point_count", value); } }
    public double? SampleDelay { get { return this.Field<double?>("sample_delay"); } set { SetField("sample_delay", value); } }
    public double? XAxisMult { get { return this.Field<double?>("x_axis_mult"); } set { SetField("x_axis_mult", value); } }
    public double? YAxisMult { get { return this.Field<double?>("y_axis_mult"); } set { SetField("y_axis_mult", value); } }
    public string XAxisTitle { get { return this.Field<string>("x_axis_title"); } set { SetField("x_axis_title", value); } }
    public string YAxisTitle { get { return this.Field<string>("y_axis_title"); } set { SetField("y_axis_title", value); } }
    /// <summary>
    /// BinInt, BinMif, BinPrf and BinMap share column names with the MxChannel properties of the
    /// same names; MxChromatogram has none of them.
    /// </summary>
    public byte[] BinInt { get { return this.Field<byte[]>("bin_int"); } set { SetField("bin_int", value); } }
    public byte[] BinMif { get { return this.Field<byte[]>("bin_mif"); } set { SetField("bin_mif", value); } }
    public byte[] BinNpk { get { return this.Field<byte[]>("bin_npk"); } set { SetField("bin_npk", value); } }
    public byte[] BinGrp { get { return this.Field<byte[]>("bin_grp"); } set { SetField("bin_grp", value); } }
    public byte[] BinPrf { get { return this.Field<byte[]>("bin_prf"); } set { SetField("bin_prf", value); } }
    public byte[] BinMap { get { return this.Field<byte[]>("bin_map"); } set { SetField("bin_map", value); } }
    /// <summary>
    /// BinTrc, BinPkr and BinGrr share column names with the MxChromatogram properties that
    /// ToChromData packs as TRC, PKR and GRR.
    /// </summary>
    public byte[] BinTrc { get { return this.Field<byte[]>("bin_trc"); } set { SetField("bin_trc", value); } }
    public byte[] BinPkr { get { return this.Field<byte[]>("bin_pkr"); } set { SetField("bin_pkr", value); } }
    public byte[] BinGrr { get { return this.Field<byte[]>("bin_grr"); } set { SetField("bin_grr", value); } }
    /// <summary>
    /// Maps to detr_name, while MxChromatogram names its string column name, so the two tables do
    /// not share this column.
    /// </summary>
    public string DetrName { get { return this.Field<string>("detr_name"); } set { SetField("detr_name", value); } }
    /// <summary>
    /// BinBln, BinSds and BinSmo also exist on MxChannel, while BinSdr, BinUsm and BinTxt match
    /// MxChromatogram columns.
    /// </summary>
    public byte[] BinBln { get { return this.Field<byte[]>("bin_bln"); } set { SetField("bin_bln", value); } }
    public byte[] BinSds { get { return this.Field<byte[]>("bin_sds"); } set { SetField("bin_sds", value); } }
    public byte[] BinSdr { get { return this.Field<byte[]>("bin_sdr"); } set { SetField("bin_sdr", value); } }
    public byte[] BinSmo { get { return this.Field<byte[]>("bin_smo"); } set { SetField("bin_smo", value); } }
    public byte[] BinUsm { get { return this.Field<byte[]>("bin_usm"); } set { SetField("bin_usm", value); } }
    public byte[] BinTxt { get { return this.Field<byte[]>("bin_txt"); } set { SetField("bin_txt", value); } }
  }
}
