/*
 * Builds an Alarm from a changed data row by copying its columns, passing strings through TakeN
 * with limits of 32, 1 or 255, and setting alarm text from GetAlarmHandlerText. Any failure while
 * filling fields is traced with the row state, action and partial alarm, then rethrown.
 */
using System;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Data;
using System.ServiceModel.Description;

using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using System.Collections.Concurrent;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public partial class StreamObserver
    {
#pragma warning disable 169
        Alarm ProcessAlarm(DataRowChangeEventArgs e)
        {
            var trace = this.CS3Trace();
            // These reads sit outside the try, so failures here skip the trace below.
            dynamic row = e.Row.DO();
            int applicationId = row.appcontext;
            int streamId = row.streamcontext;
            // Created before the try so the catch can log whatever fields were already set.
            Alarm alarm = new Alarm();
            try
            {
                alarm.LogTime = DateTime.UtcNow;
                alarm.SerialNumber = MDB.SerialNumber.TakeN(32);
                alarm.ApplicationId = applicationId;
                alarm.StreamId = streamId;
                // A null alarm code is stored as 0.
                alarm.AlarmCode = row.alarm_code ?? 0;
                // Uses post_time only when latest_post_time is null.
                alarm.PostTime = e.Row.IsNull("latest_post_time") ? row.post_time : row.latest_post_time;
                alarm.AlarmType = row.alarm_type.TakeN(1);
                alarm.Status = row.status;
                alarm.AlarmCount = row.alarmcount;
                // DateTime.MinValue means no check time and becomes null.
                alarm.CheckTime = row.check_time == DateTime.MinValue ? null : row.check_time;
                alarm.CycleTime = row.cycle_time;
                alarm.Param3 = row.param3.TakeN(255);
                alarm.Param4 = row.param4.TakeN(255);
                alarm.Param5 = row.param5.TakeN(255);
                alarm.Param6 = row.param6.TakeN(255);
                alarm.Param7 = row.param7.TakeN(255);
                alarm.Param8 = row.param8.TakeN(255);
                alarm.Param9 = row.param9.TakeN(255);
                // Set last because GetAlarmHandlerText receives the otherwise filled alarm.
                alarm.AlarmText = GetAlarmHandlerText(alarm).TakeN(255);
            }
            catch (Exception ex)
            {
                trace.Error(Error => ex.Message, RowState => e.Row.RowState, Action => e.Action, Alarm => alarm.ToString2(true));
                // Rethrows with the original stack trace.
                throw;
            }
            return alarm;
        }
#pragma warning restore 169
    }
}
