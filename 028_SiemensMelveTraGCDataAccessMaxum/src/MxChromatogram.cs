/*
 * Maps rows of the chromatogram table to typed properties and navigates from a row to its related
 * objects. Parent finds the MxApplication by ApplicationId. Stream, Method and MethodChannel each
 * start from Parent to reach the stream, the method and the method's matching channel record.
 * ToChromData packs the parent stream's header and several of this row's blobs into a ChromData,
 * keyed by this row's channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.PresentationLogic.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
  public class MxChromatogram : BOBase<MxChromatogram>
  { 
    public static string TableName = "chromatogram";
    public static string FieldNames = "*";

    static MxChromatogram ()
    {
      // Filled by the static constructor before the first MxChromatogram is created. Each key is a
      // property name below, and each value is the column that property reads and writes.
      Property2FieldMap = new Dictionary<string, string> ()
      {
          { "ApplicationId", "application_id" },
          { "StreamId", "stream_id" },
          { "Channel", "channel" },
          { "CycleRuntime", "cycle_runtime" },
          { "MethodId", "method_id" },
          { "Automvr", "automvr" },
          { "Autolog", "autolog" },
          { "SampleInterval", "sample_interval" },
          { "SampleDelay", "sample_delay" },
          { "InjectionLag", "injection_lag" },
          { "ConversionFactor", "conversion_factor" },
          { "BaseFreq", "base_freq" },
          { "XAxisMult", "x_axis_mult" },
          { "YAxisMult", "y_axis_mult" },
          { "XAxisTitle", "x_axis_title" },
          { "YAxisTitle", "y_axis_title" },
          { "PointCount", "point_count" },
          { "Markers", "markers" },
          { "BinPkr", "bin_pkr" },
          { "BinGrr", "bin_grr" },
          { "BinNpk", "bin_npk" },
          { "BinGrp", "bin_grp" },
          { "BinTrc", "bin_trc" },
          { "Name", "name" },
          { "BinSdr", "bin_sdr" },
          { "BinUsm", "bin_usm" },
          { "BinTxt", "bin_txt" },
      };
    }

    /// <summary>
    /// Uses First, so it throws InvalidOperationException when no application has this
    /// ApplicationId; Stream and a non-null Method inherit that throw. Each call scans
    /// All&lt;MxApplication&gt; again, so callers needing several relatives can keep one result.
    /// </summary>
    public MxApplication Parent ()
    { 
      return All<MxApplication>().First (bo => bo.Id == ApplicationId); 
    }

    public MxStream Stream ()
    { 
      return Parent().StreamFromId (StreamId); 
    }

    public MxMethod Method ()
    { 
      // A null MethodId returns null before Parent is called, so a row without a method does not
      // need its application to be found. Otherwise the parent looks the method up by
      // MethodId.Value.
      return MethodId == null ? null : Parent().MethodFromId (MethodId.Value); 
    }

    public MxChannel  MethodChannel ()
    {
      var m = Method();
      if (m == null)
        return null;
      // Returns the first channel of the method whose Channel equals this row's, or null. For
      // Channel 2, a channel numbered 1 is skipped and the first one numbered 2 is returned.
      return m.Channels().FirstOrDefault (c => c.Channel == Channel);
    }

    /// <summary>
    /// Builds a new ChromData on each call. The stream header goes into BinaryData under "HDR". The
    /// TRC, PKR, GRR, NPK, GRP and TXT blobs go into the detector data created for Channel, while
    /// Markers, BinSdr and BinUsm stay on the row. Because Stream() runs first, a missing
    /// application throws before anything is added.
    /// </summary>
    public ChromData ToChromData ()
    {
      var hidden_columns_cd = new ChromData ();
                      
      hidden_columns_cd.SourceName = "MxChromatogram";
      hidden_columns_cd.BinaryData.Add("HDR", Stream().BinHdr);

      var channelData = hidden_columns_cd.AddDetectorData (Channel);
      channelData.Add ("TRC", BinTrc);
      channelData.Add ("PKR", BinPkr);

      channelData.Add ("GRR", BinGrr);
      channelData.Add ("NPK", BinNpk);
      channelData.Add ("GRP", BinGrp);
      channelData.Add ("TXT", BinTxt);

      return hidden_columns_cd;
    }

    /// <summary>
    /// A nullable DateTime column exposed as DateTimeUnit, whereas
    /// MxChromatogramStorage.CycleRuntime is a plain DateTime, so copying this value into storage
    /// needs a non-null value.
    /// </summary>
    public DateTimeUnit CycleRuntime { get { return this.Field<DateTime?>("cycle_runtime"); } set { SetField("cycle_runtime",  value); } }
    public int? MethodId { get { return this.Field<int?>("method_id"); } set { SetField("method_id", value); } }
    public bool? Automvr { get { return this.Field<bool?>("automvr"); } set { SetField("automvr", value); } }
    public bool? Autolog { get { return this.Field<bool?>("autolog"); } set { SetField("autolog", value); } }
    public double? SampleInterval { get { return this.Field<double?>("sample_interval"); } set { SetField("sample_interval", value); } }
    public double? SampleDelay { get { return this.Field<double?>("sample_delay"); } set { SetField("sample_delay", value); } }
    public double? InjectionLag { get { return this.Field<double?>("injection_lag"); } set { SetField("injection_lag", value); } }
    public double? ConversionFactor { get { return this.Field<double?>("conversion_factor"); } set { SetField("conversion_factor", value); } }
    public double? BaseFreq { get { return this.Field<double?>("base_freq"); } set { SetField("base_freq", value); } }
    public double? XAxisMult { get { return this.Field<double?>("x_axis_mult"); } set { SetField("x_axis_mult", value); } }
    public double? YAxisMult { get { return this.Field<double?>("y_axis_mult"); } set { SetField("y_axis_mult", value); } }
    public string XAxisTitle { get { return this.Field<string>("x_axis_title"); } set { SetField("x_axis_title", value); } }
    public string YAxisTitle { get { return this.Field<string>("y_axis_title"); } set { SetField("y_axis_title", value); } }
    public int? PointCount { get { return this.Field<int?>("point_count"); } set { SetField("point_count", value); } }
    public byte[] Markers { get { return this.Field<byte[]>("markers"); } set { SetField("markers", value); } }
    public byte[] BinPkr { get { return this.Field<byte[]>("bin_pkr"); } set { SetField("bin_pkr", value); } }
    public byte[] BinGrr { get { return this.Field<byte[]>("bin_grr"); } set { SetField("bin_grr", value); } }
    public byte[] BinNpk { get { return this.Field<byte[]>("bin_npk"); } set { SetField("bin_npk", value); } }
    public byte[] BinGrp { get { return this.Field<byte[]>("bin_grp"); } set { SetField("bin_grp", value); } }
    public byte[] BinTrc { get { return this.Field<byte[]>("bin_trc"); } set { SetField("bin_trc", value); } }
    public string Name { get { return this.Field<string>("name"); } set { SetField("name", value); } }
    public byte[] BinSdr { get { return this.Field<byte[]>("bin_sdr"); } set { SetField("bin_sdr", value); } }
    public byte[] BinUsm { get { return this.Field<byte[]>("bin_usm"); } set { SetField("bin_usm", value); } }
    public byte[] BinTxt { get { return this.Field<byte[]>("bin_txt"); } set { SetField("bin_txt", value); } }
    /// <summary>
    /// ApplicationId drives Parent, StreamId drives Stream, and Channel selects both the detector
    /// data in ToChromData and the channel in MethodChannel.
    /// </summary>
    public int ApplicationId { get { return this.Field<int>("application_id"); } set { SetField("application_id", value); } }

    public int Channel { get { return this.Field<int>("channel"); } set { SetField("channel", value); } }  

    public int StreamId { get { return this.Field<int>("stream_id"); } set { SetField("stream_id", value); } }

  }
}
