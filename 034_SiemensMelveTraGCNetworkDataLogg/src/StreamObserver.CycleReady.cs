/*
 * Builds one Cycle record from a stream row and a cycle that carries the cycle-related alarms,
 * then stores it in the archive chosen by the cycle's log time. Result and chromatogram data are
 * filled in before the counts are taken. Inside one data context the code reuses a logged method
 * that matches, or attaches the newly built one, and inserts or updates the stream's summary row.
 * One SubmitChanges call then writes everything, and a trace records how long that took.
 */
using System;
using System.Linq;

using MLog = System.Func<object, object>;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public partial class StreamObserver
    {
    #region CycleReadTrigger

    private void CycleReadyTrigger(dynamic streamRow, Cycle dummyWithCycleRelatedAlarms)
    {
        var trace = OBJECT.CS3Trace(this);
        int applicationId = dummyWithCycleRelatedAlarms.ApplicationId;
        DateTime cycleRuntime = dummyWithCycleRelatedAlarms.CycleRuntime;
        int methodId = dummyWithCycleRelatedAlarms.MethodId;
        // The UTC log time is set once and shared: it stamps the method and the cycle, and it
        // picks the archive database further down.
        DateTime logTime = DateTime.UtcNow;

        var method = ConstructCurrMethod(applicationId, methodId, logTime);
        var cyc = new Cycle();
        cyc.LogTime = logTime;
        cyc.SerialNumber = MDB.SerialNumber.TakeN(32);
        cyc.ApplicationId = applicationId;
        cyc.ApplicationName = dummyWithCycleRelatedAlarms.ApplicationName.TakeN(80);
        cyc.StreamId = streamRow.stream_id;
        cyc.StreamName = streamRow.stream_name.TakeN(80);
        cyc.CycleRuntime = cycleRuntime;
        cyc.CycleLength = dummyWithCycleRelatedAlarms.CycleLength;
        cyc.MethodId = method.MethodId;
        cyc.MethodName = method.MethodName.TakeN(80);
        // A current error of zero falls back to the previous one. For example, curr_error 0 and
        // prev_error 7 give 7, while curr_error 3 gives 3.
        cyc.ErrorId = streamRow.curr_error == 0 ? streamRow.prev_error : streamRow.curr_error;
        cyc.WarningId = streamRow.curr_warning;

        // The Results and Chromatograms counts taken below read what these two calls leave on the
        // cycle.
        ProcessResultData(cyc);
        ProcessChromatogramData(cyc);
        // The binary header is compressed and kept only when at least one chromatogram was added.
        if (cyc.Chromatograms.Any())
        {
            cyc.BinHdr = EX.Compressed(streamRow.bin_hdr as byte[]);
        }
        cyc.Alarms = dummyWithCycleRelatedAlarms.Alarms;
        cyc.ResultCount = cyc.Results.Count();
        cyc.ChromCount = cyc.Chromatograms.Count();
        cyc.AlarmCount = cyc.Alarms.Count();

        DateTime submitStart = DateTime.Now;
        bool methFound = false;
        using (var db = DataLogger.Instance.ArchiveManager.GetArchive(cyc.LogTime).LogDbContext())
        {
            // A logged method must match serial number, method id and signature, so the same id
            // with a different signature counts as not found.
            var methodInLog = db.Methods.FirstOrDefault(m => m.SerialNumber == cyc.SerialNumber
                                                          && m.MethodId == method.MethodId
                                                          && m.Signature == method.Signature);
            methFound = methodInLog != null;
            if (methFound)
            {
                cyc.Method = methodInLog;
            }
            else
            {
                cyc.Method = method;
            }
            // Marked as changed whenever no logged method matched.
            cyc.MethodHasChanged = !methFound;

            // Each stream has one summary row, keyed by serial number, application id and stream
            // id.
            var asi = db.AnalyzerStreamInfos.FirstOrDefault(a => a.SerialNumber == cyc.SerialNumber && a.ApplicationId == cyc.ApplicationId
                                                              && a.StreamId == cyc.StreamId);
            if (asi == null)
            {
                // A new summary row starts with its first and last runtime both set to this
                // cycle's runtime.
                asi = new AnalyzerStreamInfo
                {
                    SerialNumber = cyc.SerialNumber.TakeN(32),
                    Name = this.AnalyzerObserver.Name.TakeN(32),
                    ApplicationId = cyc.ApplicationId,
                    ApplicationName = cyc.ApplicationName.TakeN(80),
                    StreamId = cyc.StreamId,
                    StreamName = cyc.StreamName.TakeN(80),
                    FirstCycleRuntime = cyc.CycleRuntime,
                    LastCycleRuntime = cyc.CycleRuntime
                };
                db.AnalyzerStreamInfos.InsertOnSubmit(asi);
            }
            else
            {
                // Names here are cut to length as they are on insert, so they fit
                // the database columns.
                asi.Name = this.AnalyzerObserver.Name.TakeN(32);
                asi.ApplicationName = cyc.ApplicationName;
                asi.StreamName = cyc.StreamName;
                // Only the last runtime moves forward; the first runtime is kept as it was.
                asi.LastCycleRuntime = cyc.CycleRuntime;
            }

            db.Cycles.InsertOnSubmit(cyc);
            // The stream summary and the cycle are written together in this one submit.
            db.SubmitChanges();
        }

        // The timing starts before the method lookup, so it also covers both queries, not just the
        // submit.
        int timeToSubmit = (int)(DateTime.Now - submitStart).TotalMilliseconds;
        trace.Log(1, new MLog[]
        {
            IP => this.AnalyzerObserver.IpAddress,
            Stream => cyc.StreamId,
            CycleRuntime => cyc.CycleRuntime,
            MethodId => method.MethodId,
            MethodFound => methFound,
            TimeToSubmit => timeToSubmit
        });
    }
    #endregion
    }
}
