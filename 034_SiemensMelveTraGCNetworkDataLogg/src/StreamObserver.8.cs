using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.IO;
using System.Data;
using Siemens.MelveTra.GC.Network.Interface.DataLogger;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;


namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public partial class StreamObserver
    {
        private sealed partial class ae
        {
            /// <summary>
            /// Handles a committed stream status row: a differing current cycle time starts a
            /// cycle, an equal one completes it. The running cycle per (application, stream) is
            /// kept in CurrCycleDict.
            /// </summary>
            public void pm(object s, DataRowChangeEventArgs e)
            {
                try
                {
                    // Rows without a row object, or changed by a current-and-original replacement,
                    // are ignored before the commit check.
                    if (e.Action == DataRowAction.ChangeCurrentAndOriginal || e.Row == null)
                        return;

                    if (e.Action != DataRowAction.Commit)
                        return;
                    pl.AnalyzerObserver.DataReceived(pl);
                    var child_trace = pl.CS3Trace();
                    var vsw = e.Row.DO();
                    int appId = (int)vsw.application_id;
                    int streamId = (int)vsw.stream_id;
                    string streamName = (string)vsw.stream_name;
                    var completeFlag = vsw.complete_flag;
                    DateTime completeTime = (DateTime)vsw.complete_time;
                    DateTime CurrentCyctime = (DateTime)vsw.current_cyctime;
                    int currError = (int)vsw.curr_error;
                    var task_id = Tuple.Create(appId, streamId);
                    // Current cycle time equal to complete time means the cycle has finished; a
                    // difference means a cycle is in progress.
                    var flag = CurrentCyctime != completeTime;
                    var flag2 = CurrentCyctime == completeTime;
                    if (flag)
                    { //it indicates new cycle starts
                        Cycle runningCycle = null;
                        var b = pl.CurrCycleDict.TryGetValue(task_id, out runningCycle);
                        var flag1 = false;
                        // Same runtime as the stored cycle means this cycle is already tracked, so
                        // nothing is started again.
                        if (b && (runningCycle.CycleRuntime != CurrentCyctime))
                        {
                            flag1 = true;
                            // The old cycle counts as finished only if its runtime equals the
                            // reported complete time and the complete flag is set. Otherwise it is
                            // overwritten without being handed on.
                            if (runningCycle.CycleRuntime == completeTime /*exported*/ && completeFlag == true)
                            {
                                child_trace.Warn(po, Data => new { appId, streamId, CurrentCyctime, runningCycle.CycleRuntime });
                                Cycle theCycle = null;
                                // TryRemove ensures that only one path hands a cycle to
                                // CycleReadyTrigger, even if another path removed it first.
                                var result = pl.CurrCycleDict.TryRemove(task_id, out theCycle);
                                if (result)
                                {
                                    pl.CycleReadyTrigger(vsw, theCycle);
                                }
                            }
                            else
                            {
                                child_trace.Error(pp, Data => new { appId, streamId, CurrentCyctime, runningCycle.CycleRuntime });
                            }
                        }

                        if (false == b || flag1)
                        {
                            pl.CycleStartTrigger(vsw);
                            // First throws if no application row matches appId, and that lands in
                            // the catch below.
                            var raff = pl.at_application.Rows2();
                            //there should be at least one row.
                            var firstRow = raff.First(w => appId == (int)w.application_id);

                            var theCycle = new Cycle
                            {
                                CycleRuntime = CurrentCyctime,
                                ApplicationId = appId,
                                ApplicationName = ((string)firstRow.application_name).TakeN(80),
                                StreamId = streamId,
                                StreamName = streamName.TakeN(80),
                                CycleLength = Convert.ToInt32(firstRow.total_cycle),
                                MethodId = (int)(firstRow.curr_method_id)
                            };

                            //added for a new cycle
                            pl.CurrCycleDict[task_id] = theCycle;
                        }
                    }
                    else if (flag2)
                    { //only it exists so that we can export it.
                        Cycle theCycle = null;
                        // With no tracked cycle (for example one that started before observing
                        // began), the completion is dropped.
                        var b = pl.CurrCycleDict.TryRemove(task_id, out theCycle);
                        if (b)
                        {
                            pl.CycleReadyTrigger(vsw, theCycle);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Any failure stops the observer and is rethrown. It is logged only if it was
                    // not traced already.
                    pl.Stop();
                    if (!ex.Data.Contains("IsYetTraced"))
                        t.Error(pq, Msg => "Unexpected Error:\n" + ex.Message, Stack => ex.StackTrace);
                    throw;
                }
            }
        }

    }
}
