/*
 * Copies committed alarm log rows from the analyzer into the data logger's archive. SetConfig
 * turns watching on or off. Start opens live queries on the application, alarm handler, stream and
 * alarm log tables and hooks the alarm log's row events. Each committed alarm first notifies the
 * owning AnalyzerObserver, then becomes an Alarm with truncated fields and handler text, and is
 * queued with BufferedInsert. A non-null at_alarm_log marks the observer as running, so a repeated
 * Start or Stop returns early.
 */
using System;
using System.Linq;
using System.Data;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	public class AlarmLogObserver
	{
		ActiveDataTable2 at_alarm_log;
		ActiveDataTable2 alarmHandlerTable;
		ActiveDataTable2 streamTable;
		ActiveDataTable2 at_application;
		public AnalyzerObserver AnalyzerObserver { get; set; }
		MaxumDB MDB => AnalyzerObserver.MDB;

		public void SetConfig(ObserverConfig config)
		{
			// A null config or a disabled alarm log both stop the observer.
			if (config == null || config.AlarmLogConfig.Enabled == false)
			{
				Stop();
				return;
			}
			if (config.AlarmLogConfig.Enabled)
			{
				Start();
			}
		}	//Config

		private void Stop()
		{
			if (at_alarm_log == null) return;
			var trace=OBJECT.CS3Trace(this);

			at_alarm_log.StopActiveQuery();
			alarmHandlerTable.StopActiveQuery();
			streamTable.StopActiveQuery();
			at_application.StopActiveQuery();

			at_alarm_log = null;
			streamTable = null;
			alarmHandlerTable = null;

			trace.Info(AO => AnalyzerObserver.Ident);
		}//Stop

		private void Start()
		{
			if (at_alarm_log != null) return;
			var trace=OBJECT.CS3Trace(this);

			at_application = ((Table)MDB.Tables.application).Select("application_id","application_name").ActiveTable;
			alarmHandlerTable = ((Table)MDB.Tables.alarmhandler).Select("application_id","alarm_code","text").ActiveTable;
			streamTable = ((Table)MDB.Tables.stream).Select("application_id", "stream_id", "stream_name").ActiveTable;
			at_alarm_log = ((Table)MDB.Tables.alarm_log).ActiveTable;

			at_alarm_log.RowChanged += (s,e) => 
			{
				// Only committed rows that are still attached are archived, so uncommitted edits
				// are not logged.
				if (e.Row == null || e.Row.RowState == DataRowState.Detached || e.Action != DataRowAction.Commit) return;
				AnalyzerObserver.DataReceived(this);
				ProcessAlarm(e);
			};

			// The lookup tables start before the alarm log, so their queries are already running
			// when the first alarm row needs handler text.
			at_application.StartActiveQuery();
			alarmHandlerTable.StartActiveQuery();
			streamTable.StartActiveQuery();
			at_alarm_log.StartActiveQuery();

			trace.Info(AO => AnalyzerObserver.Ident);
		}//start

		private void ProcessAlarm(DataRowChangeEventArgs e)
		{
			var trace=OBJECT.CS3Trace(this);

			dynamic r = e.Row.DO();
			var alarm = new Alarm();

			try
			{

				alarm.LogTime = DateTime.Now.ToUniversalTime();
				alarm.SerialNumber = MDB.SerialNumber.TakeN(32);
				// A missing application or stream context becomes -1, and a missing alarm code
				// becomes 0.
				alarm.ApplicationId = r.appcontext ?? -1;
				alarm.StreamId = r.streamcontext ?? -1;
				alarm.AlarmCode = r.alarm_code ?? 0;
				// Uses latest_post_time when it has a value and falls back to post_time when it is
				// null.
				alarm.PostTime = e.Row.IsNull("latest_post_time") ? r.post_time : r.latest_post_time;
				alarm.AlarmType = r.alarm_type.TakeN(1);
				alarm.Status = r.status;
				alarm.AlarmCount = r.alarmcount;
				// DateTime.MinValue counts as no check time and is stored as null.
				alarm.CheckTime = r.check_time != DateTime.MinValue ? r.check_time : default(DateTime?);
				alarm.CycleTime = r.cycle_time;
				alarm.Param3 = r.param3.TakeN(255);
				alarm.Param4 = r.param4.TakeN(255);
				alarm.Param5 = r.param5.TakeN(255);
				alarm.Param6 = r.param6.TakeN(255);
				alarm.Param7 = r.param7.TakeN(255);
				alarm.Param8 = r.param8.TakeN(255);
				alarm.Param9 = r.param9.TakeN(255);

				// The text lookup reads the ApplicationId and AlarmCode set above, so it must stay
				// after them.
				alarm.AlarmText = GetAlarmHandlerText(alarm).TakeN(255);
			}
			catch (Exception ex)
			{
				trace.Error(Error => ex.Message, RowState => e.Row.RowState, Action => e.Action, Alarm => alarm.ToString2(true));
				// Rethrowing skips BufferedInsert, so a row that fails here is not archived.
				throw;
			}

			DataLogger.Instance.ArchiveManager.BufferedInsert(alarm);
		}//process alarm

		private string GetStreamNameFromId(int applicationId, int streamId)
		{
			// A zero or negative id, such as the -1 used for a missing stream context, yields null
			// without a lookup.
			if (streamId <= 0) return null;

			dynamic row = streamTable.Rows2().FirstOrDefault((dynamic r) => applicationId == r.application_id && streamId == r.stream_id);
			return row != null ? row.stream_name : null;
			
		} //get stream name

		private string GetAlarmHandlerText(Alarm alarm)
		{
			dynamic row=null;

			try { 
				var rows = alarmHandlerTable.Rows2();
				row = rows.FirstOrDefault((dynamic r) => r.application_id == alarm.ApplicationId && r.alarm_code == alarm.AlarmCode);

				if (row != null && row.text != null)
				{
					// Handler text is a format string where {0} is the application id, {1} the
					// stream id and {2} to {8} are Param3 to Param9, so "Stream {1}: {2}" with
					// StreamId 3 and Param3 "low" gives "Stream 3: low".
					var result = string.Format(row.text, alarm.ApplicationId, alarm.StreamId, alarm.Param3, alarm.Param4, alarm.Param5, alarm.Param6, alarm.Param7, alarm.Param8, alarm.Param9);
					return result;
				}
			}
			catch (Exception e)
			{
				OBJECT.CS3Trace(this).Error(msg => e.Message, stacktrace => e.StackTrace);
			}

			// No matching row, null text or a format error all give an empty string.
			return string.Empty;
		}//get text
	}//class
}
