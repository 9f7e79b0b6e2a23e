/*
 * Maps rows of the alarm_log table to typed properties whose getters read a named column through
 * the inherited Field<T> and whose setters write it back with SetField. A new entry can be seeded
 * from the last existing one. Display text comes from the alarm handler with the same application
 * id and alarm code, with this entry's ids and parameters filled into its format string. Time
 * columns appear as DateTimeUnit, and the alarm type is stored as a string with an enum view over
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
  public class MxAlarmLog : BOBase<MxAlarmLog>
  { 
    /// <summary>
    /// Public static and not readonly, so an assignment anywhere changes this value for all
    /// MxAlarmLog code at once.
    /// </summary>
    public static string TableName = "alarm_log";
    public static string FieldNames = "*";

    static MxAlarmLog ()
    {
      // Filled by the static constructor, which runs before the first MxAlarmLog is created. Each
      // key is a property name below, and each value is the column string that property passes to
      // Field and SetField. AlarmTypeEnum has no entry because it keeps no column and is computed
      // from AlarmType.
      Property2FieldMap = new Dictionary<string, string> ()
      {
          { "ApplicationId", "appcontext" },
          { "StreamId", "streamcontext" },
          { "AlarmCode", "alarm_code" },
          { "PostTime", "post_time" },
          { "LatestPostTime", "latest_post_time" },
          { "AlarmType", "alarm_type" },
          { "UserId", "user_id" },
          { "CycleTime", "cycle_time" },
          { "MaintType", "maint_type" },
          { "Status", "status" },
          { "Alarmcount", "alarmcount" },
          { "Appref", "appref" },
          { "Streamapp", "streamapp" },
          { "Streamref", "streamref" },
          { "CheckTime", "check_time" },
          { "Param3", "param3" },
          { "Param4", "param4" },
          { "Param5", "param5" },
          { "Param6", "param6" },
          { "Param7", "param7" },
          { "Param8", "param8" },
          { "Param9", "param9" },
      };
    }

    /// <summary>
    /// The setter stores the value's UtcTime. LatestPostTime instead converts the unit to DateTime?
    /// before SetField, and CheckTime passes the unit as it is.
    /// </summary>
    public DateTimeUnit PostTime { get { return this.Field<DateTime>("post_time"); } set { SetField("post_time", value.UtcTime); } }
    public DateTimeUnit LatestPostTime { get { return this.Field<DateTime?>("latest_post_time"); } set { SetField<DateTime?>("latest_post_time", value); } }
    /// <summary>
    /// The getter converts the AlarmType string through AlarmTypeMap, and the setter writes the
    /// converted value back through AlarmType, so the string column is the only stored state.
    /// </summary>
    public AlarmType AlarmTypeEnum { get { return AlarmTypeMap.X.ToEnum(AlarmType);} set { AlarmType = AlarmTypeMap.X.ToValue(value); } }
    /// <summary>
    /// Also raises the AlarmTypeEnum notification, because that property is derived from this
    /// string and listeners would otherwise not see it change.
    /// </summary>
    public string AlarmType { get { return this.Field<string>("alarm_type"); } set { SetField<string>("alarm_type", value); RaisePropertyChanged("AlarmTypeEnum"); } }
    public int ApplicationId { get { return this.Field<int>("appcontext"); } set { SetField("appcontext", value); } }
    public int StreamId { get { return this.Field<int>("streamcontext"); } set { SetField("streamcontext", value); } }
    public int AlarmCode { get { return this.Field<int>("alarm_code"); } set { SetField("alarm_code", value); } }
    public string UserId { get { return this.Field<string>("user_id"); } set { SetField("user_id", value); } }
    public double? CycleTime { get { return this.Field<double?>("cycle_time"); } set { SetField("cycle_time", value); } }
    public int? MaintType { get { return this.Field<int?>("maint_type"); } set { SetField("maint_type", value); } }
    public int? Status { get { return this.Field<int?>("status"); } set { SetField("status", value); } }
    public int? Alarmcount { get { return this.Field<int?>("alarmcount"); } set { SetField("alarmcount", value); } }
    public int? Appref { get { return this.Field<int?>("appref"); } set { SetField("appref", value); } }
    public int? Streamapp { get { return this.Field<int?>("streamapp"); } set { SetField("streamapp", value); } }
    public int? Streamref { get { return this.Field<int?>("streamref"); } set { SetField("streamref", value); } }
    public DateTimeUnit CheckTime { get { return this.Field<DateTime?>("check_time"); } set { SetField("check_time", value); } }
    public string Param3 { get { return this.Field<string>("param3"); } set { SetField("param3", value); } }
    public string Param4 { get { return this.Field<string>("param4"); } set { SetField("param4", value); } }
    public string Param5 { get { return this.Field<string>("param5"); } set { SetField("param5", value); } }
    public string Param6 { get { return this.Field<string>("param6"); } set { SetField("param6", value); } }
    public string Param7 { get { return this.Field<string>("param7"); } set { SetField("param7", value); } }
    public string Param8 { get { return this.Field<string>("param8"); } set { SetField("param8", value); } }
    public string Param9 { get { return this.Field<string>("param9"); } set { SetField("param9", value); } }

    /// <summary>
    /// Copies the application, stream and alarm code from whichever entry All&lt;MxAlarmLog&gt;()
    /// yields last, and stamps PostTime with local DateTime.Now, which the setter stores as its
    /// UtcTime. With no existing entry nothing is assigned.
    /// </summary>
    public override void InitCreated<X>() 
    {
      var o = this.All<MxAlarmLog>().LastOrDefault();
      if (o != null) 
      {
        ApplicationId = o.ApplicationId;
        StreamId = o.StreamId;
        AlarmCode = o.AlarmCode;
        PostTime = DateTime.Now;
      }
    }

    /// <summary>
    /// Formats the handler text with {0} as ApplicationId, {1} as StreamId and {2} to {8} as Param3
    /// to Param9. For example, "App {0}: {2}" with ApplicationId 3 and Param3 "high" gives "App 3:
    /// high". No matching handler, or a null Text, yields an empty string.
    /// </summary>
    public string GetAlarmHandlerText() 
    {
      try
      {
        // Takes the first handler whose ApplicationId and AlarmCode both equal this entry's;
        // StreamId plays no part in the match.
        var ah = this.All<MxAlarmhandler>()
          .FirstOrDefault(ah1 =>
            ah1.ApplicationId == ApplicationId &&
            ah1.AlarmCode == AlarmCode); 
#pragma warning disable 168
        if (ah != null && ah.Text != null) 
          return string.Format(ah.Text, ApplicationId, StreamId, Param3, Param4, Param5, Param6, Param7, Param8, Param9);
#pragma warning restore 168
      }
      catch (Exception ex) 
      {
        // Any exception, such as a FormatException from a placeholder index above 8, is logged,
        // and control falls through to return an empty string.
        OBJECT.CS3Trace (this).Error (Msg => ex.Message);
      }
      return String.Empty;
    }
  }
}
