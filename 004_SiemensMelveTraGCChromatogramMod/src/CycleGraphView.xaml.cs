/*
 * Keeps the cycle graph in step with cycle event notifications, one handler for DO events and one
 * for program events, each branching on the event name (added, changed, deleted, current changed).
 * Both handlers update two shared views: tick markers drawn on the single tick-mark chart, and
 * timeline charts held in the tile view. The tick markers and timelines they create are tracked in
 * per-kind lists, so each later notification finds them by event Id, or for the current event by
 * matching the stored event. The current event and a re-entry flag are shared by both handlers.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using UiCommon.Views;
using Siemens.MelveTra.GC.GcModel;
using Common;
using Siemens.MelveTra.GC.ChartControl;
using static Siemens.MelveTra.GC.ChartControl.Win32;

using Chart = Siemens.MelveTra.GC.ChartControl.Chart;
#endregion

namespace

Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// Interaction logic for CycleGraphView.xaml
    /// </summary>
    public partial class CycleGraphView : UserControlBase, IDataErrorInfo
    {
        /// <summary>
        /// Handles a DO event notification by its name; names matching none of the four branches do
        /// nothing.
        /// </summary>
        private void OnDoEvent(EventParameters<DoEvent> e)
        {
            // The one tick-mark chart is used by every branch, whether or not a timeline chart
            // also changes.
            Chart tickMarkChart = CycleGraph.TickMarkChart;

            if (e.EventName == EventNames.CycleEventAdded)
            {
                // The marker is built against the event's parent application, so each DO event
                // gets a marker tied to its own application.
                GcApplication application = AnalyzerContext.GetParentApplication(e.EventInfo);
                AddDoEventTickMarker(tickMarkChart, e.EventInfo, application);
                // Invalidate makes the chart repaint with the new annotations.
                tickMarkChart.Invalidate();

                // An entry whose CycleEvent is null has a chart but no event; if one exists, its
                // chart is reused for the new event instead of adding a new timeline.
                CycleEventTimeline timeline = _doEventTimelineList.FirstOrDefault(p => p.CycleEvent == null);
                if (timeline == null)
                {
                    // The DO's display name comes from the application's DO list, matched by the
                    // event's Id, and is passed to the overload that creates a new timeline.
                    AppDo appDo = application.DoList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    AddDoEventTimeline(e.EventInfo, appDo.Name, true);
                }
                else
                {
                    // The old series and its list entry are removed before adding, so the list
                    // never holds two entries for one chart.
                    Chart chart = timeline.DataSeries.Parent;
                    chart.DataCollection.Remove(timeline.DataSeries);
                    _doEventTimelineList.Remove(timeline);

                    AddDoEventTimeline(e.EventInfo, chart);
                }
            }
            else if (e.EventName == EventNames.CycleEventChanged)
            {
                // Markers are found by Id, so the changed event is matched even if it is a
                // different instance from the stored one.
                CycleEventTickMarker<DoEvent> tickMarker = _doEventTickMarkerList.FirstOrDefault(p => p.CycleEvent.Id == e.EventInfo.Id);
                if (tickMarker != null)
                {
                    // The old marker is removed from the list, the point annotations and the
                    // grouped annotations, then rebuilt from the changed event's values.
                    _doEventTickMarkerList.Remove(tickMarker);
                    tickMarkChart.PointAnnotationList.Remove(tickMarker.TickMarker);
                    tickMarkChart.RemoveGroupedAnnotations(tickMarker.TickMarker);
                }

                GcApplication application = AnalyzerContext.GetParentApplication(e.EventInfo);
                AddDoEventTickMarker(tickMarkChart, e.EventInfo, application);
                tickMarkChart.Invalidate();

                // Every DO timeline chart goes to Remove with false, unlike the delete branch,
                // which passes true when the event is gone.
                bool removeTimeline = false;
                foreach (CycleEventTimeline timeline in _doEventTimelineList)
                {
                    Chart chart = timeline.DataSeries.Parent;
                    CycleGraph.TimelineTileView.Remove(chart, removeTimeline);
                }

                // The list is cleared and all DO timelines are rebuilt, so one changed event
                // refreshes every DO timeline rather than only its own.
                _doEventTimelineList.Clear();
                AddDoEventTimelines(false);

                // UpdateLayout lays out the grid again after the charts were replaced.
                CycleGraph.TimelineTileView.Grid.UpdateLayout();
            }
            else if (e.EventName == EventNames.CycleEventDeleted)
            {
                // A deleted event's marker is removed only if one exists; the invalidate is inside
                // this branch because nothing else changes the tick-mark chart here.
                CycleEventTickMarker<DoEvent> tickMarker = _doEventTickMarkerList.FirstOrDefault(p => p.CycleEvent.Id == e.EventInfo.Id);
                if (tickMarker != null)
                {
                    _doEventTickMarkerList.Remove(tickMarker);
                    tickMarkChart.PointAnnotationList.Remove(tickMarker.TickMarker);
                    tickMarkChart.RemoveGroupedAnnotations(tickMarker.TickMarker);
                    tickMarkChart.Invalidate();
                }

                // Timelines are matched by their own Id against the event Id.
                CycleEventTimeline timeline = _doEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                if (timeline != null)
                {
                    Chart chart = timeline.DataSeries.Parent;

                    // Remove the old tick series
                    chart.DataCollection.Remove(timeline.DataSeries);
                    _doEventTimelineList.Remove(timeline);

                    // The model decides the outcome: with no DO event of that Id left, the whole
                    // chart is removed; if one is still present, a fresh series for it is drawn in
                    // the same chart.
                    DoEvent doEvent = _model.DoEventList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    if (doEvent == null)
                    {
                        CycleGraph.TimelineTileView.Remove(chart, true);
                    }
                    else
                    {
                        // Add a new tick series
                        AddDoEventTimeline(doEvent, chart);
                    }
                }
            }
            else if (e.EventName == EventNames.CurrentCycleEventChanged)
            {
                // The flag ignores a CurrentCycleEventChanged raised while this block runs, as it
                // may be from the clearing or scrolling below.
                if (!_changingCurrentCycleEvent)
                {
                    _changingCurrentCycleEvent = true;

                    // Called while _currentCycleEvent still holds the previous event, before the
                    // new one is stored.
                    ClearCurrentCycleEvent();

                    _currentCycleEvent = e.EventInfo;

                    // Make the tick mark's text bold
                    CycleEventTickMarker<DoEvent> tickMarker = _doEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                    // Only an annotation whose exact type is TextAnnotation is matched, so
                    // subclasses are skipped; the first one found is made bold.
                    TextAnnotation textAnnotation = tickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                    textAnnotation.FontWeight = Siemens.MelveTra.GC.ChartControl.Win32.FontWeight.FW_BOLD;
                    tickMarkChart.Invalidate();

                    // Find the DO timeline plot associated with this event
                    CycleEventTimeline timeline = _doEventTimelineList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                    Chart chart = timeline.DataSeries.Parent;
                    // Scrolls the tile grid so the current event's timeline chart is visible.
                    CycleGraph.TimelineTileView.Grid.ScrollControlIntoView(chart);

                    // Resetting the flag lets the next current-event change be handled.
                    _changingCurrentCycleEvent = false;
                }
            }
        }

        /// <summary>
        /// Handles program event notifications in the same four branches as OnDoEvent, using the
        /// program marker and timeline lists and the model's program event list.
        /// </summary>
        private void OnProgramEvent(EventParameters<ProgramEvent> e)
        {
            Chart tickMarkChart = CycleGraph.TickMarkChart;

            if (e.EventName == EventNames.CycleEventAdded)
            {
                GcApplication application = AnalyzerContext.GetParentApplication(e.EventInfo);
                AddProgramEventTickMarker(tickMarkChart, e.EventInfo, application);
                tickMarkChart.Invalidate();

                // A program timeline with no event has its chart reused, as in the DO handler.
                CycleEventTimeline timeline = _programEventTimelineList.FirstOrDefault(p => p.CycleEvent == null);
                if (timeline == null)
                {
                    AppProgram appProgram = application.ProgramList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    // Unlike the DO case, the new program timeline is created from the event
                    // alone, with no name argument.
                    AddProgramEventTimeline(e.EventInfo, true);
                }
                else
                {
                    Chart chart = timeline.DataSeries.Parent;
                    chart.DataCollection.Remove(timeline.DataSeries);
                    _programEventTimelineList.Remove(timeline);

                    AddProgramEventTimeline(e.EventInfo, chart);
                }
            }
            else if (e.EventName == EventNames.CycleEventChanged)
            {
                // The changed program event's marker is found by Id and replaced with one built
                // from its current values.
                CycleEventTickMarker<ProgramEvent> tickMarker = _programEventTickMarkerList.FirstOrDefault(p => p.CycleEvent.Id == e.EventInfo.Id);
                if (tickMarker != null)
                {
                    _programEventTickMarkerList.Remove(tickMarker);
                    tickMarkChart.PointAnnotationList.Remove(tickMarker.TickMarker);
                    tickMarkChart.RemoveGroupedAnnotations(tickMarker.TickMarker);
                }

                GcApplication application = AnalyzerContext.GetParentApplication(e.EventInfo);
                AddProgramEventTickMarker(tickMarkChart, e.EventInfo, application);
                tickMarkChart.Invalidate();

                bool removeTimeline = false;
                // All program timeline charts are removed with false, then the list is cleared and
                // rebuilt from scratch.
                foreach (CycleEventTimeline timeline in _programEventTimelineList)
                {
                    Chart chart = timeline.DataSeries.Parent;
                    CycleGraph.TimelineTileView.Remove(chart, removeTimeline);
                }

                _programEventTimelineList.Clear();
                AddProgramEventTimelines(false);

                CycleGraph.TimelineTileView.Grid.UpdateLayout();
            }
            else if (e.EventName == EventNames.CycleEventDeleted)
            {
                // A deleted program event's marker is removed only if present.
                CycleEventTickMarker<ProgramEvent> tickMarker = _programEventTickMarkerList.FirstOrDefault(p => p.CycleEvent.Id == e.EventInfo.Id);
                if (tickMarker != null)
                {
                    _programEventTickMarkerList.Remove(tickMarker);
                    tickMarkChart.PointAnnotationList.Remove(tickMarker.TickMarker);
                    tickMarkChart.RemoveGroupedAnnotations(tickMarker.TickMarker);
                    tickMarkChart.Invalidate();
                }

                CycleEventTimeline timeline = _programEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                if (timeline != null)
                {
                    Chart chart = timeline.DataSeries.Parent;

                    // Remove the old tick series
                    chart.DataCollection.Remove(timeline.DataSeries);
                    _programEventTimelineList.Remove(timeline);

                    // Deleting the timeline's chart depends on the model no longer holding a
                    // program event with that Id; otherwise the chart gets a new series.
                    ProgramEvent programEvent = _model.ProgramEventList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    if (programEvent == null)
                    {
                        CycleGraph.TimelineTileView.Remove(chart, true);
                    }
                    else
                    {
                        // Add a new tick series
                        AddProgramEventTimeline(programEvent, chart);
                    }
                }
            }
            else if (e.EventName == EventNames.CurrentCycleEventChanged)
            {
                // Same re-entry guard as the DO handler, sharing the one flag and current event
                // across both kinds.
                if (!_changingCurrentCycleEvent)
                {
                    _changingCurrentCycleEvent = true;

                    ClearCurrentCycleEvent();

                    _currentCycleEvent = e.EventInfo;

                    // Make the tick mark's text bold
                    CycleEventTickMarker<ProgramEvent> tickMarker = _programEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                    // The first annotation of exact type TextAnnotation in the marker's group is
                    // made bold.
                    TextAnnotation textAnnotation = tickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                    textAnnotation.FontWeight = Siemens.MelveTra.GC.ChartControl.Win32.FontWeight.FW_BOLD;
                    tickMarkChart.Invalidate();

                    // Find the Program timeline plot associated with this event
                    CycleEventTimeline timeline = _programEventTimelineList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                    Chart chart = timeline.DataSeries.Parent;
                    // Brings the current program event's timeline chart into view before the flag
                    // is reset.
                    CycleGraph.TimelineTileView.Grid.ScrollControlIntoView(chart);

                    _changingCurrentCycleEvent = false;
                }
            }
        }
    }
}
