/*
 * Keeps the cycle graph's tick-mark chart and its timeline charts in step with temperature and
 * pressure controller events. One handler branches on the event name. Added and changed events
 * redraw tick markers and rebuild the event's timeline series. Deleted events remove the marker
 * and the series, and drop the chart tile when the model no longer holds the event. A
 * current-event change bolds the marker's label and scrolls its timeline into view. Temperature
 * and pressure events are kept in separate marker and timeline lists, so every branch first picks
 * the list by event type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CompositeChartControl;
using Siemens.MelveTra.GC.GcModel;
using UiCommon;
using UiCommon.Views;
using Color = System.Drawing.Color;
using EventNames = Common.EventNames;
using IDataErrorInfo = System.ComponentModel.IDataErrorInfo;
using Point = System.Drawing.Point;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
	public partial class CycleGraphView : UserControlBase, IDataErrorInfo
	{
        /// <summary>
        /// Any event type other than Temperature is treated as pressure in every branch, so each
        /// branch is written once for temperature and once for pressure.
        /// </summary>
        private void OnTempPressEvent(Common.EventParameters<TempPressEvent> e)
        {
            var tickMarkChart = CycleGraph.TickMarkChart;

            if (e.EventName == Common.EventNames.CycleEventAdded)
            {
                var app = AnalyzerContext.GetParentApplication(e.EventInfo);

                // Fallback label, used when no controller in the parent application has the
                // event's Id; the pressure path uses the same text.
                var name = "Unnamed T. Controller";
                if (e.EventInfo.EventType == Common.MethodDataType.Temperature)
                {
                    var ctrl = app.TemperatureControllerList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    if (ctrl != null)
                        name = ctrl.Name;
					AddTempEventTickMarker(tickMarkChart, e.EventInfo, name);
                }
                else
                {
                    var ctrl = app.PressureControllerList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    if (ctrl != null)
                        name = ctrl.Name;
					AddPressEventTickMarker(tickMarkChart, e.EventInfo, name);
                }

                // The tick-mark chart is redrawn once after the marker is added, before the
                // timeline work starts.
                tickMarkChart.Invalidate();

                if (e.EventInfo.EventType == Common.MethodDataType.Temperature)
                {
                    // If a timeline already exists for this Id, its series is taken out of its
                    // chart and the entry dropped before AddTempPressEventTimeline rebuilds it in
                    // that same chart, so one Id never holds two series there. Otherwise the
                    // overload taking a name and true creates a new timeline, named like the tick
                    // marker.
                    var cet = _tempEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    if (cet == null)
                    {
                        var ctrl = app.TemperatureControllerList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                        AddTempPressEventTimeline(e.EventInfo, ctrl != null ? ctrl.Name : name, true);
                    }
                    else
                    {
                        var timelineChart = cet.DataSeries.Parent;
                        timelineChart.DataCollection.Remove(cet.DataSeries);

                        _tempEventTimelineList.Remove(cet);
                        AddTempPressEventTimeline(e.EventInfo, timelineChart);
                    }
                }
                else
                {
                    // Pressure counterpart of the temperature timeline handling above, using the
                    // pressure timeline list and controller list.
                    var cet = _pressEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    if (cet == null)
                    {
                        var ctrl = app.PressureControllerList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                        AddTempPressEventTimeline(e.EventInfo, ctrl != null ? ctrl.Name : name, true);
                    }
                    else
                    {
                        var timelineChart = cet.DataSeries.Parent;
                        timelineChart.DataCollection.Remove(cet.DataSeries);

                        _pressEventTimelineList.Remove(cet);
                        AddTempPressEventTimeline(e.EventInfo, timelineChart);
                    }
                }
            }
            else if (e.EventName == Common.EventNames.CycleEventChanged)
            {
                var app = AnalyzerContext.GetParentApplication(e.EventInfo);

                // On a change, the whole owning controller is handed to AddTempEventTickMarkers or
                // AddPressEventTickMarkers rather than the single event, and the lookup result is
                // passed even when no controller matched.
                if (e.EventInfo.EventType == Common.MethodDataType.Temperature)
                {
                    var ctrl = app.TemperatureControllerList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
					AddTempEventTickMarkers(tickMarkChart, ctrl);
                }
                else
                {
                    var ctrl = app.PressureControllerList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
					AddPressEventTickMarkers(tickMarkChart, ctrl);
                }

                tickMarkChart.Invalidate();

                // Timelines are matched by Id, so an edited event object still finds the series
                // built for it.
                CycleEventTimeline cet = null;
                if (e.EventInfo.EventType == Common.MethodDataType.Temperature)
                    cet = _tempEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                else
                    cet = _pressEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);

                if (cet != null)
                {
                    var timelineChart = cet.DataSeries.Parent;
                    timelineChart.DataCollection.Remove(cet.DataSeries);

                    if (e.EventInfo.EventType == Common.MethodDataType.Temperature)
                    {
                        _tempEventTimelineList.Remove(cet);
                    }
                    else
                    {
                        _pressEventTimelineList.Remove(cet);
                    }

					// The model's current list decides the outcome. If it still holds an event
					// with this Id, the series is rebuilt from that object in the same chart; if
					// not, the whole chart tile is removed from the tile view.
					var newObj = _model.TempPressEventList.FirstOrDefault(p => p.Id == e.EventInfo.Id);

					if (newObj == null)
                        CycleGraph.TimelineTileView.Remove(timelineChart, true);
                    else
                        AddTempPressEventTimeline(newObj, timelineChart);
                }
            }
            else if (e.EventName == Common.EventNames.CycleEventDeleted)
            {
                if (e.EventInfo.EventType == Common.MethodDataType.Temperature)
                {
                    // Tick markers are compared with == against the event object itself, unlike
                    // timelines, which are matched by Id.
                    var ctm = _tempEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == e.EventInfo);
                    if (ctm != null)
                    {
                        _tempEventTickMarkerList.Remove(ctm);
                        tickMarkChart.PointAnnotationList.Remove(ctm.TickMarker);
                        // Both the point annotation and the annotations grouped with it, such as
                        // its text label, are removed; the chart is only redrawn when a marker was
                        // found.
                        tickMarkChart.RemoveGroupedAnnotations(ctm.TickMarker);
                        tickMarkChart.Invalidate();
                    }

                    var cet = _tempEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    if (cet != null)
                    {
                        var timelineChart = cet.DataSeries.Parent;
                        timelineChart.DataCollection.Remove(cet.DataSeries);

                        _tempEventTimelineList.Remove(cet);

						// The model may still hold an event with the deleted Id. In that case the
						// timeline is rebuilt from that object; otherwise the chart tile is
						// removed.
						var newObj = _model.TempPressEventList.FirstOrDefault(p => p.Id == e.EventInfo.Id);

						if (newObj == null)
                        {
                            CycleGraph.TimelineTileView.Remove(timelineChart, true);
                        }
                        else
                        {
                            AddTempPressEventTimeline(newObj, timelineChart);
                        }
                    }
                }
                else
                {
					// Pressure counterpart of the temperature deletion above: marker first, then
					// timeline, against the pressure lists.
					var ctm = _pressEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == e.EventInfo);
                    if (ctm != null)
                    {
                        _pressEventTickMarkerList.Remove(ctm);
                        tickMarkChart.PointAnnotationList.Remove(ctm.TickMarker);
                        tickMarkChart.RemoveGroupedAnnotations(ctm.TickMarker);
                        tickMarkChart.Invalidate();
                    }

                    var cet = _pressEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                    if (cet != null)
                    {
                        var timelineChart = cet.DataSeries.Parent;
                        timelineChart.DataCollection.Remove(cet.DataSeries);

                        _pressEventTimelineList.Remove(cet);

						var newObj = _model.TempPressEventList.FirstOrDefault(p => p.Id == e.EventInfo.Id);

						if (newObj == null)
                        {
                            CycleGraph.TimelineTileView.Remove(timelineChart, true);
                        }
                        else
                        {
                            AddTempPressEventTimeline(newObj, timelineChart);
                        }
                    }
                }
            }
            else if (e.EventName == Common.EventNames.CurrentCycleEventChanged)
            {
                // Re-entrancy guard. The flag stays set while this branch runs, so a
                // CurrentCycleEventChanged raised during it returns at once. It is cleared at the
                // end of the branch.
                if (_changingCurrentCycleEvent) return;
                _changingCurrentCycleEvent = true;
                // The previous current event's highlight is cleared before the new event is
                // stored, so only one marker label stays bold.
                ClearCurrentCycleEvent();

                _currentCycleEvent = e.EventInfo;

                CycleEventTickMarker<TempPressEvent> ctm = null;
                if (e.EventInfo.EventType == Common.MethodDataType.Temperature)
                    ctm = _tempEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                else
                    ctm = _pressEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);

                // Only the first grouped annotation whose exact runtime type is TextAnnotation is
                // made bold. This branch relies on a marker and a timeline existing for the event,
                // since both lookups are used without a null check.
                var anl = ctm.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                anl.FontWeight = Win32.FontWeight.FW_BOLD;
                tickMarkChart.Invalidate();

                CycleEventTimeline cet = null;
                if (e.EventInfo.EventType == Common.MethodDataType.Temperature)
                    cet = _tempEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);
                else
                    cet = _pressEventTimelineList.FirstOrDefault(p => p.Id == e.EventInfo.Id);

                // The chart that owns the event's series is scrolled into view within the timeline
                // tile grid.
                var timelineChart = cet.DataSeries.Parent;
                CycleGraph.TimelineTileView.Grid.ScrollControlIntoView(timelineChart);

                _changingCurrentCycleEvent = false;
            }
        }
	}
}
