/*
 * Attaches each committed CDS alarm row to the cycle running for its application and stream, or
 * archives the alarm on its own when no cycle applies. Running cycles are looked up in
 * CurrCycleDict by the (application id, stream id) pair. SubmitCycle finds the submission active
 * at a cycle's runtime to set the method id and read the submit time, then writes the cycle to
 * Log, with or without a submission.
 */
using System;
using System.Data;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public partial class StreamObserver
    {
        private void ProcessCdsMessage(DataRowChangeEventArgs e)
        {
            try {
#region monitoring
                // Only committed rows that are still attached go on; any other row event returns
                // before the analyzer is marked as having received data.
                if (e.Row == null || e.Row.RowState == DataRowState.Detached || e.Action != DataRowAction.Commit) {
                    return;
                }
                AnalyzerObserver.DataReceived(this);
#endregion
                var alarm = ProcessAlarm(e);
                // An application or stream id below 1 cannot match a running cycle, so the alarm
                // goes straight to the archive.
                if (alarm.ApplicationId < 1 || alarm.StreamId < 1) {
                    DataLogger.Instance.ArchiveManager.BufferedInsert(alarm);
                    return;
                }
                Cycle runningCycle = null;
                var streamIdx = Tuple.Create(alarm.ApplicationId, alarm.StreamId);
                bool inCycle = CurrCycleDict.TryGetValue(streamIdx, out runningCycle);
                if (inCycle) {
                    // A cycle keeps at most 1000 alarms. Later alarms are only traced as warnings
                    // and are neither added nor archived.
                    if (runningCycle.Alarms.Count() < 1000) {
                        runningCycle.Alarms.Add(alarm);
                    } else {
                        this.CS3Trace().Warn2(IP => AnalyzerObserver.IpAddress, AlarmsMaxReached => string.Format("app/stream/error={0}/{1}=>{2}", alarm.ApplicationId, alarm.StreamId, alarm.AlarmCode));
                    }
                } else {
                    // No cycle is open for this stream, so the alarm is archived on its own after
                    // a warning.
                    this.CS3Trace().Warn2(IP => AnalyzerObserver.IpAddress, AlarmBetweenCycles => string.Format("app/stream/error={0}/{1}=>{2}", alarm.ApplicationId, alarm.StreamId, alarm.AlarmCode));
                    DataLogger.Instance.ArchiveManager.BufferedInsert(alarm);
                }
            } catch (Exception ex) {
                // The observer stops and the exception is rethrown. The "IsYetTraced" data key
                // keeps an error that was already traced from being traced twice.
                Stop();
                if (!ex.Data.Contains("IsYetTraced")) {
                    t.Error(AO => AnalyzerObserver.Ident, Msg => "Unexpected Error:\n" + ex.Message, Stack => ex.StackTrace);
                }
                throw;
            }
        }

        private void SubmitCycle(Cycle cyc)
        {
            Method method = null;
            bool methFound;
            int timeToSubmit;

            var subm = GetSubmissionAt(cyc.ApplicationId, cyc.StreamId, cyc.CycleRuntime);
            if (subm != null) {
                var submData = subm.Data;
                var submDataSection = GetSubmSection(submData);
                method = GetAcmMethod(subm, submDataSection);
                cyc.MethodId = GetMethId(method);
                timeToSubmit = Parse_wt(submData, submDataSection);
                methFound = true;
            } else {
                // Without a submission the cycle is still logged, flagged with error id 12 and
                // with no method id set here.
                cyc.ErrorId = 12;
                methFound = false;
                timeToSubmit = 0;
            }

            Log.BufferedInsert(cyc);
            this.CS3Trace().Info2(
              Cycle_ => string.Format("[{0}]->{1}/{2}/{3} ", cyc.CycleRuntime.ToString("HH:mm:ss"), cyc.ApplicationId, cyc.StreamId, cyc.MethodId),
              Chromatograms_Results_Alarms => string.Format("{0}/{1}/{2}", cyc.ChromCount, cyc.ResultCount, cyc.AlarmCount),
              ErrorId => cyc.ErrorId,
              MethodFound => methFound,
              Submit => timeToSubmit);
        }
    }
}
