/*
 * Tracks analysis cycles per application and stream pair from committed stream-row changes. When a
 * row's current cycle time differs from its complete time, a new cycle is starting. Any tracked
 * cycle for that pair with an older runtime is either passed to CycleReadyTrigger, if it matches
 * the completed and flagged time, or traced as an error. It is then replaced by a new Cycle built
 * from the matching application row. When the two times are equal, the tracked cycle is removed
 * and passed on, and any failure stops the observer and rethrows.
 */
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
        private sealed partial class StreamRowHandler
        {
            public void OnStreamRowChanged(object s, DataRowChangeEventArgs e)
            {
                try
                {
                    // Rows whose current and original versions change together, and events without
                    // a row, are ignored.
                    if (e.Action == DataRowAction.ChangeCurrentAndOriginal || e.Row == null)
                        return;

                    // Only committed changes reach the cycle logic below.
                    if (e.Action != DataRowAction.Commit)
                        return;
                    // Receipt is signalled for every committed row, even when no cycle state
                    // changes afterwards.
                    observer.AnalyzerObserver.DataReceived(observer);
                    var child_trace = observer.CS3Trace();
                    var streamRow = e.Row.DO();
                    int appId = (int)streamRow.application_id;
                    int streamId = (int)streamRow.stream_id;
                    string streamName = (string)streamRow.stream_name;
                    var completeFlag = streamRow.complete_flag;
                    DateTime completeTime = (DateTime)streamRow.complete_time;
                    DateTime CurrentCyctime = (DateTime)streamRow.current_cyctime;
                    int currError = (int)streamRow.curr_error;
                    // The (application_id, stream_id) pair is the key of CurrCycleDict, so each
                    // stream of each application holds at most one running cycle.
                    var task_id = Tuple.Create(appId, streamId);
                    var flag = CurrentCyctime != completeTime;
                    var flag2 = CurrentCyctime == completeTime;
                    if (flag)
                    { //it indicates new cycle starts
                        Cycle runningCycle = null;
                        var b = observer.CurrCycleDict.TryGetValue(task_id, out runningCycle);
                        var flag1 = false;
                        // A tracked cycle with the same runtime means repeated commits of the
                        // current cycle, so nothing is started or exported.
                        if (b && (runningCycle.CycleRuntime != CurrentCyctime))
                        {
                            flag1 = true;
                            // The old cycle is exported only when its runtime equals the row's
                            // complete time and complete_flag is true.
                            if (runningCycle.CycleRuntime == completeTime /*exported*/ && completeFlag == true)
                            {
                                child_trace.Warn(po, Data => new { appId, streamId, CurrentCyctime, runningCycle.CycleRuntime });
                                Cycle theCycle = null;
                                var result = observer.CurrCycleDict.TryRemove(task_id, out theCycle);
                                // CycleReadyTrigger runs only if the removal succeeded, so a cycle
                                // already removed is not passed on again.
                                if (result)
                                {
                                    observer.CycleReadyTrigger(streamRow, theCycle);
                                }
                            }
                            else
                            {
                                // On this path the old cycle is not exported; it is overwritten
                                // below because flag1 is set.
                                child_trace.Error(pp, Data => new { appId, streamId, CurrentCyctime, runningCycle.CycleRuntime });
                            }
                        }

                        if (false == b || flag1)
                        {
                            observer.CycleStartTrigger(streamRow);
                            // First throws if no application row has this appId, and that
                            // exception goes to the catch block.
                            var applicationRows = observer.at_application.Rows2();
                            //there should be at least one row.
                            var firstRow = applicationRows.First(w => appId == (int)w.application_id);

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
                            observer.CurrCycleDict[task_id] = theCycle;
                        }
                    }
                    else if (flag2)
                    { //only it exists so that we can export it.
                        Cycle theCycle = null;
                        // Equal times mark the tracked cycle as complete; if none is tracked for
                        // the pair, nothing happens.
                        var b = observer.CurrCycleDict.TryRemove(task_id, out theCycle);
                        if (b)
                        {
                            observer.CycleReadyTrigger(streamRow, theCycle);
                        }

                    }
                }
                catch (Exception ex)
                {
                    observer.Stop();
                    // Exceptions already marked "IsYetTraced" are not logged again, and the bare
                    // throw keeps the original stack trace.
                    if (!ex.Data.Contains("IsYetTraced"))
                        t.Error(pq, Msg => "Unexpected Error:\n" + ex.Message, Stack => ex.StackTrace);
                    throw;
                }
            }
        }

    }
}
