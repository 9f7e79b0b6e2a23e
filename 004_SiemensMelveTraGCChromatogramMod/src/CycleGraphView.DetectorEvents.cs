/*
 * Keeps the cycle graph's tick-mark chart and its per-event timeline charts in step with detector
 * events. One handler branches on the event name. An added event gets tick markers and a timeline.
 * A changed event moves its markers and rebuilds its timeline series in the same chart. A deleted
 * event loses its markers, their grouped annotations, its series and its timeline tile. A
 * current-event change bolds the event's marker labels and scrolls its timeline into view.
 */
#region Namespaces
#region Global Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Markup;
#endregion

#region Local Namespaces

using UiCommon.Views;

using Common;

using Siemens.MelveTra.GC.GcModel;

using Siemens.MelveTra.GC.ChartControl;
using static Siemens.MelveTra.GC.ChartControl.Win32;

using Siemens.MelveTra.GC.CompositeChartControl;
#endregion
#endregion

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    public partial class CycleGraphView : UserControlBase, IDataErrorInfo, IComponentConnector
    {
        /// <summary>
        /// Tick markers sit in a list where each event has a start entry followed later by a stop
        /// entry, both referencing the same event object; timelines are matched by event Id.
        /// </summary>
        private void OnDetetcorEvent(EventParameters<DetectorEvent> e)
        {
            DetectorEvent detectorEvent = e.EventInfo;
            Chart chart = CycleGraph.TickMarkChart;

            if (e.EventName == EventNames.CycleEventAdded)
            {
                AddDetectorEventTickMarker(chart, detectorEvent);
                // The chart is invalidated so the new markers are drawn.
                chart.Invalidate();

                AddDetectorEventTimeline(detectorEvent, true);
            }
            else if (e.EventName == EventNames.CycleEventChanged)
            {
                // The start marker is the first list entry holding this exact event object. The
                // stop marker is the next such entry, found by searching only after the start
                // index.
                CycleEventTickMarker<DetectorEvent> startTickMarker = _detectorEventTickMarkerList.FirstOrDefault(p => ReferenceEquals(p.CycleEvent, detectorEvent));

                if (startTickMarker != null)
                {
                    int startIndex = _detectorEventTickMarkerList.IndexOf(startTickMarker);

                    int stopIndex = _detectorEventTickMarkerList.FindIndex(startIndex + 1, p => ReferenceEquals(p.CycleEvent, detectorEvent));

                    var stopTickMarker = _detectorEventTickMarkerList[stopIndex];

                    // Start and stop times are cast from the event's times to the float X
                    // positions of the markers.
                    startTickMarker.TickMarker.X = (float)detectorEvent.StartTime;
                    stopTickMarker.TickMarker.X = (float)detectorEvent.StopTime;

                    chart.Invalidate();
                }

                CycleEventTimeline cycleEventTimeline = _detectorEventTimelineList.FirstOrDefault(p => p.Id == detectorEvent.Id);

                if (cycleEventTimeline != null)
                {
                    Chart parentChart = cycleEventTimeline.DataSeries.Parent;

                    // The old series is removed from both the chart and the list before the
                    // timeline is rebuilt from the new times. The rebuilt timeline goes into the
                    // same parent chart, so no new tile is made.
                    parentChart.DataCollection.Remove(cycleEventTimeline.DataSeries);
                    _detectorEventTimelineList.Remove(cycleEventTimeline);

                    AddDetectorEventTimeline(detectorEvent, parentChart);
                }
            }
            else if (e.EventName == EventNames.CycleEventDeleted)
            {
                CycleEventTickMarker<DetectorEvent> detectorEventStartTickMarker = _detectorEventTickMarkerList.FirstOrDefault(p => ReferenceEquals(p.CycleEvent, detectorEvent));

                if (detectorEventStartTickMarker != null)
                {
                    int detectorEventStartIndex = _detectorEventTickMarkerList.IndexOf(detectorEventStartTickMarker);

                    int detectorEventStopIndex = _detectorEventTickMarkerList.FindIndex(detectorEventStartIndex + 1, p => ReferenceEquals(p.CycleEvent, detectorEvent));

                    var detectorEventStopTickMarker = _detectorEventTickMarkerList[detectorEventStopIndex];

                    // Each marker is dropped from the list and from the chart's point annotations.
                    // Its grouped annotations, such as its text label, are removed too.
                    _detectorEventTickMarkerList.Remove(detectorEventStartTickMarker);
                    _detectorEventTickMarkerList.Remove(detectorEventStopTickMarker);

                    chart.PointAnnotationList.Remove(detectorEventStartTickMarker.TickMarker);
                    chart.RemoveGroupedAnnotations(detectorEventStartTickMarker.TickMarker);
                    chart.PointAnnotationList.Remove(detectorEventStopTickMarker.TickMarker);
                    chart.RemoveGroupedAnnotations(detectorEventStopTickMarker.TickMarker);

                    chart.Invalidate();
                }

                CycleEventTimeline cycleEventTimeline = _detectorEventTimelineList.FirstOrDefault(p => p.Id == detectorEvent.Id);

                if (cycleEventTimeline != null)
                {
                    Chart parentChart = cycleEventTimeline.DataSeries.Parent;

                    parentChart.DataCollection.Remove(cycleEventTimeline.DataSeries);
                    _detectorEventTimelineList.Remove(cycleEventTimeline);

                    // The timeline's chart, now without this series, is taken out of the tile
                    // view.
                    CycleGraph.TimelineTileView.Remove(parentChart, true);
                }
            }
            else if (e.EventName == EventNames.CurrentCycleEventChanged)
            {
                // The flag blocks re-entry: a CurrentCycleEventChanged raised while this branch
                // runs is ignored.
                if (!_changingCurrentCycleEvent)
                {
                    _changingCurrentCycleEvent = true;
                    // The previous current event is cleared before the new one is stored.
                    ClearCurrentCycleEvent();
                    _currentCycleEvent = detectorEvent;

                    // Matching here is by Id rather than by reference. Both the start and stop
                    // markers of the event have their text label set to bold.
                    foreach (var detectorEventTickMarker in _detectorEventTickMarkerList.Where(p => p.CycleEvent.Id == detectorEvent.Id))
                    {
                        TextAnnotation textAnnotation = detectorEventTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault
                            (p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;

                        textAnnotation.FontWeight = Siemens.MelveTra.GC.ChartControl.Win32.FontWeight.FW_BOLD;
                    }
                    chart.Invalidate();

                    // The event's timeline is found by Id, and its chart is scrolled into view in
                    // the tile grid.
                    CycleEventTimeline cycleEventTimeline = _detectorEventTimelineList.FirstOrDefault(p => p.Id == detectorEvent.Id);

                    Chart parentChart = cycleEventTimeline.DataSeries.Parent;

                    CycleGraph.TimelineTileView.Grid.ScrollControlIntoView(parentChart);

                    _changingCurrentCycleEvent = false;
                }
            }
        }
    }
}
