/*
 * Row entity for the result table, with each property reading and writing its column through the
 * base class's Field and SetField under the column's own name. The static constructor maps every
 * property name to that column name, and TableName and FieldNames name the table and its column
 * list ("*"). The key and index columns are plain ints, while the channel, the values and the
 * compare columns use nullable types, so an empty column comes back as null and not as zero.
 */
using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
  /// <summary>
  /// Row entity for one result of the "result" table: the value of one component that an
  /// application measured on a stream in the cycle that started at CycleRuntime.
  /// </summary>
  public class MxResult : BOBase<MxResult>
  {
    public static string TableName = "result";
    public static string FieldNames = "*";

    /// <summary>
    /// Each key is the name of a property of this class and each value is the exact column string
    /// that property's accessors pass to Field and SetField, so renaming a column means changing
    /// both places.
    /// </summary>
    static MxResult ()
    {
      Property2FieldMap = new Dictionary<string, string> ()
      {
          { "ApplicationId", "application_id" },
          { "StreamId", "stream_id" },
          { "ResultIndex", "result_index" },
          { "Channel", "channel" },
          { "ResultName", "result_name" },
          { "ValueUnits", "value_units" },
          { "CycleRuntime", "cycle_runtime" },
          { "BufferedValue", "buffered_value" },
          { "SavedValue", "saved_value" },
          { "CompareValue", "compare_value" },
          { "CompareMargin", "compare_margin" },
          { "CompareDevPercent", "compare_dev_percent" },
          { "CompareState", "compare_state" },
      };
    }

    /// <summary>
    /// ApplicationId, StreamId and ResultIndex are read as int and written without a type argument,
    /// so SetField infers int from the value.
    /// </summary>
    public int ApplicationId { get { return this.Field<int>("application_id"); } set { SetField("application_id", value); } }
    public int StreamId { get { return this.Field<int>("stream_id"); } set { SetField("stream_id", value); } }
    public int ResultIndex { get { return this.Field<int>("result_index"); } set { SetField("result_index", value); } }
    /// <summary>
    /// Channel, like CompareState below, is int? so a result with no channel stays distinguishable
    /// from channel 0.
    /// </summary>
    public int? Channel { get { return this.Field<int?>("channel"); } set { SetField("channel", value); } }
    public string ResultName { get { return this.Field<string>("result_name"); } set { SetField("result_name", value); } }
    public string ValueUnits { get { return this.Field<string>("value_units"); } set { SetField("value_units", value); } }
    public DateTimeUnit CycleRuntime { get { return this.Field<DateTime?>("cycle_runtime"); } set { SetField<DateTime?>("cycle_runtime", value); } }
    /// <summary>
    /// The three value columns and the compare columns are double?, so a value never measured reads
    /// as null rather than 0.0.
    /// </summary>
    public double? BufferedValue { get { return this.Field<double?>("buffered_value"); } set { SetField("buffered_value", value); } }
    public double? SavedValue { get { return this.Field<double?>("saved_value"); } set { SetField("saved_value", value); } }
    public double? CompareValue { get { return this.Field<double?>("compare_value"); } set { SetField("compare_value", value); } }
    public double? CompareMargin { get { return this.Field<double?>("compare_margin"); } set { SetField("compare_margin", value); } }
    public double? CompareDevPercent { get { return this.Field<double?>("compare_dev_percent"); } set { SetField("compare_dev_percent", value); } }
    public int? CompareState { get { return this.Field<int?>("compare_state"); } set { SetField("compare_state", value); } }
  }
}
