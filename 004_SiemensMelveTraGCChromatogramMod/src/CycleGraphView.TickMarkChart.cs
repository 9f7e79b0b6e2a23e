/*
 * Builds the cycle graph's tick-mark chart and keeps its highlighted cycle event in step with the
 * cycle events service. UpdateTickMarkChart resets the chart's settings and X range, reloads the
 * chromatogram series, then adds tick markers for each kind of event. Each marker is stored in a
 * list for its kind as a CycleEventTickMarker, which pairs the event with its point annotation and
 * text annotation. Clicking a marker label asks the service to select that event. When
 * OnCycleEvent receives CurrentCycleEventChanged, it finds the event's timeline and marker through
 * those lists, scrolls the timeline into view and bolds the label. When a train is selected, only
 * elements that belong to it are drawn.
 */
using System;
using System.Linq;
using System.Windows;
using System.Drawing;
using UiCommon.Views;
using System.ComponentModel;
using Common;
using System.Collections.Generic;

using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CompositeChartControl;

namespace Siemens.MelveTra.GC.ChromatogramModule {
    /// <summary>
    ///     Interaction logic for CycleGraphView.xaml
    /// </summary>
    public partial class CycleGraphView : UserControlBase, IDataErrorInfo {
        #region Events Management

        /// <summary>
        /// Acts only on CurrentCycleEventChanged. The _changingCurrentCycleEvent flag makes any
        /// nested call ignored while one change is being handled, and it is cleared again at the
        /// end.
        /// </summary>
        private void OnCycleEvent(EventParameters<ICycleEvent> e) {
            ICycleEvent cycleEvent = e.EventInfo;
            Chart tickMarkChart = CycleGraph.TickMarkChart;
            if (e.EventName == EventNames.CurrentCycleEventChanged && !_changingCurrentCycleEvent)
            {
                _changingCurrentCycleEvent = true;
                // Called before _currentCycleEvent is replaced, so it still sees the previous
                // event.
                ClearCurrentCycleEvent();
                _currentCycleEvent = cycleEvent;
                TextAnnotation txtAnn = null;

                CycleEventTimeline cycleEventTimeline = null;
                // The timeline is matched by event Id, but the tick marker is matched by reference
                // to the event object itself. For a detector event the start marker is added
                // before the stop marker, so FirstOrDefault finds the start one and only that
                // label is bolded. Event types without a case leave both lookups null, so nothing
                // is scrolled or bolded.
                switch (cycleEvent.EventType)
                {
                    case MethodDataType.DigitalOutputEvent:
                        cycleEventTimeline = _doEventTimelineList.FirstOrDefault(p => p.Id == cycleEvent.Id);
                        var doEventTickMarker = _doEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (doEventTickMarker != null)
                        {
                            // The exact-type comparison skips subclasses of TextAnnotation, and
                            // the result is the first plain TextAnnotation in the marker's group.
                            txtAnn = doEventTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p=>p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                    case MethodDataType.Program:
                        cycleEventTimeline = _programEventTimelineList.FirstOrDefault(p => p.Id == cycleEvent.Id);
                        var programEventTickMarker = _programEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (programEventTickMarker != null)
                        {
                            txtAnn = programEventTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                    case MethodDataType.DataAcquisition:
                        cycleEventTimeline = _detectorEventTimelineList.FirstOrDefault(p => p.Id == cycleEvent.Id);
                        var detEventTickMarker = _detectorEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (detEventTickMarker != null)
                        {
                            txtAnn = detEventTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                    case MethodDataType.Temperature:
                        cycleEventTimeline = _tempEventTimelineList.FirstOrDefault(p => p.Id == cycleEvent.Id);
                        var tempEventTickMarker = _tempEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (tempEventTickMarker != null)
                        {
                            txtAnn = tempEventTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                    case MethodDataType.Pressure:
                        cycleEventTimeline = _pressEventTimelineList.FirstOrDefault(p => p.Id == cycleEvent.Id);
                        var pressEventTickMarker = _pressEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (pressEventTickMarker != null)
                        {
                            txtAnn = pressEventTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                }

                // Scrolls the tile whose chart is the parent of the event's data series.
                if (cycleEventTimeline != null)
                {
                    Chart c = cycleEventTimeline.DataSeries.Parent;
                    this.CycleGraph.TimelineTileView.Grid.ScrollControlIntoView(c);
                }
                if (txtAnn != null)
                {
                    // Bolding alone does not repaint the chart, so the tick-mark chart is
                    // invalidated afterwards.
                    txtAnn.FontWeight = ChartControl.Win32.FontWeight.FW_BOLD;
                    tickMarkChart.Invalidate();
                }
                _changingCurrentCycleEvent = false;
            }
        }

        /// <summary>
        /// Only exact TextAnnotation clicks count, since their Tag holds the cycle event. The point
        /// annotations are tagged with a plain string instead. Selection goes through the service
        /// rather than changing the highlight here.
        /// </summary>
        private void TickMarkChart_AnnotationEvent(object sender, AnnotationEventArgs e) {
            if (e.Annotation.GetType() == typeof(TextAnnotation))
            {
                ICycleEvent cycleEvent =  e.Annotation.Tag as ICycleEvent;
                if (cycleEvent != null)
                {
                    ICycleEventsService cycleEventsService = ServiceManager.GetCycleEventsService();
                    cycleEventsService.SelectCycleEvent(cycleEvent);
                }
            }
        }
        private void CycleGraphView_Loaded(object sender, RoutedEventArgs e) {
            // Both the tick-mark toolbar and the timeline toolbar get the same mid-grey colour.
            ChromatogramService.ApplyChartToolBarStyle(CycleGraph.TickMarkToolBar, System.Drawing.Color.FromArgb(153, 153, 153));
            ChromatogramService.ApplyChartToolBarStyle(this.CycleGraph.TimelineTileView.ToolBar, System.Drawing.Color.FromArgb(153, 153, 153));
        }
        #endregion Events Management
        #region Private Methods

        /// <summary>
        /// Rebuilds the whole chart: annotations are cleared first, and each Add method then clears
        /// its own marker list, so markers are never duplicated across rebuilds.
        /// </summary>
        private void UpdateTickMarkChart() {
            Chart chart = CycleGraph.TickMarkChart;
            chart.ClearAllAnnotations();
            chart.XLabel = "Cycle Time (s)";
            chart.YLabel = string.Empty;
            chart.DataCursorType = DataCursorType.Both;
            chart.DataCursorFollowMouse = true;
            chart.ShowCursorCoordinates = true;
            chart.DataCoordinatesLocation = TextLocation.BelowTopRight;
            chart.AutoScaleXAxis = true;
            chart.AutoScaleYAxis = true;
            chart.ShowDataSeriesLegend = true;
            chart.LegendTextColor = System.Drawing.Color.Olive;
            // Pads the X range by 5% of the cycle length on each side. For example, a 0 to 200 s
            // cycle gives a delta of 10 and limits of -10 to 210.
            double delta = 0.05 * (_model.CycleStopTime - _model.CycleStartTime);
            chart.XAxisLimits = new float[] { (float)(_model.CycleStartTime - delta), (float)(_model.CycleStopTime + delta) };

            // Chromatograms go in before the markers. Detector, temperature, pressure, digital
            // output and program markers follow in that order.
            UpdateChromatograms();
            AddDetectorEventTickMarkers(chart);
            AddTempEventTickMarkers(chart);
            AddPressEventTickMarkers(chart);
            AddDoEventTickMarkers(chart);
            AddProgramEventTickMarkers(chart);
        }

        private void UpdateChromatograms() {
            Chart chart = CycleGraph.TickMarkChart;
            // Clearing the data collection first keeps series from piling up on each refresh.
            chart.DataCollection.Clear();
            AddChromatograms(chart);
        }

        private void AddChromatograms(Chart chart) {
            // Re-entrant calls return at once while a load is in progress, and the flag is cleared
            // at the end.
            if (_addingChroms)
                return;
            _addingChroms = true;
            GcApplication application = AnalyzerContext.GetParentApplication(_model);
            // Loads chromatograms from the analyzer only when none are held yet.
            if (application.ChromatogramArray.HasChromatograms == false)
            {
                application.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1);
            }
            // Series are added in ascending detector Id order.
            var sortedChroms = application.ChromatogramArray.ChromatogramList.OrderBy(p=>p.DetectorId);
            // Resetting the colour to green restarts the colour sequence on every rebuild.
            ChromatogramService.NextChromColor = Color.Green;
            Train train = GetSelectedTrain();
            foreach (Chromatogram chromatogram in sortedChroms)
            {
                TrainElement trainElement;
                // With a train selected, a chromatogram is skipped unless its detector belongs to
                // that train. With no train, every chromatogram is shown.
                if (train != null)
                {
                    trainElement = train.GetElement(TrainElementType.Detector, chromatogram.DetectorId);
                    if (trainElement == null)
                        continue;
                }
                // Overwritten on each pass, so the Y label ends up as the title of the last
                // chromatogram added.
                chart.YLabel = chromatogram.DetTraceInfo.TraceInfo.YTitle;
                AddChromatogram(chart, chromatogram, ChromatogramService.NextChromColor);
            }
            // Checked after the load attempt, so the title reports whether any chromatograms came
            // back.
            if (application.ChromatogramArray.HasChromatograms)
                CycleGraph.ChromatogramTitle = application.ChromatogramArray.SourceName;
            else
                CycleGraph.ChromatogramTitle = "No chromatogram is available";
            _addingChroms = false;
        }

        /// <summary>
        /// Detector events are filtered by the selected train, using the event Id as the detector
        /// Id.
        /// </summary>
        private void AddDetectorEventTickMarkers(Chart chart) {
            _detectorEventTickMarkerList.Clear();
            Train train = GetSelectedTrain();
            foreach (DetectorEvent de in _model.DetectorEventList)
            {
                TrainElement trainElement;
                if (train != null)
                {
                    trainElement = train.GetElement(TrainElementType.Detector, de.Id);
                    if (trainElement == null)
                        continue;
                }
                AddDetectorEventTickMarker(chart, de);
            }
        }

        /// <summary>
        /// Adds two brown markers with the same name, one at the start time and one at the stop
        /// time. The point annotation's Tag is the string "Detector", while the text annotation's
        /// Tag is the event, which the click handler reads. The cast assumes the first grouped
        /// annotation is a TextAnnotation, and it throws if it is not.
        /// </summary>
        private void AddDetectorEventTickMarker(Chart chart, DetectorEvent de) {
            PointAnnotation pointAnnotation;
            pointAnnotation = AddTickMarker(chart, (float) de.StartTime, de.Name, System.Drawing.Color.Brown);
            pointAnnotation.Tag = "Detector";
            TextAnnotation txtAnn = (TextAnnotation) pointAnnotation.GroupedAnnotationList[0];
            txtAnn.Tag = de;
            _detectorEventTickMarkerList.Add(new CycleEventTickMarker<DetectorEvent>(de, pointAnnotation, txtAnn));
            
            pointAnnotation = AddTickMarker(chart, (float) de.StopTime, de.Name, System.Drawing.Color.Brown);
            pointAnnotation.Tag = "Detector";
            txtAnn = (TextAnnotation)pointAnnotation.GroupedAnnotationList[0];
            txtAnn.Tag = de;
            CycleEventTickMarker<DetectorEvent> deTickMarker = new CycleEventTickMarker<DetectorEvent>(de, pointAnnotation, txtAnn);
            // Marks the second entry as the stop-time marker.
            deTickMarker.IsStartTime = false;
            _detectorEventTickMarkerList.Add(deTickMarker);
        }

        /// <summary>
        /// Walks the application's temperature controllers, skipping any that are not in the
        /// selected train.
        /// </summary>
        private void AddTempEventTickMarkers(Chart chart) {
            _tempEventTickMarkerList.Clear();
            GcApplication application = AnalyzerContext.GetParentApplication(_model);
            Train train = GetSelectedTrain();
            foreach (AppTempController tempController in application.TemperatureControllerList)
            {
                TrainElement trainElement;
                if (train != null)
                {
                    trainElement = train.GetElement(TrainElementType.TemperatureController, tempController.Id);
                    if (trainElement == null)
                        continue;
                }
                AddTempEventTickMarkers(chart, tempController);
            }
        }

        private void AddTempEventTickMarkers(Chart chart, AppTempController controller) {
            // Removes every existing marker for this controller from the list and from the chart's
            // point and text annotation lists before new ones are added. This matters when this
            // overload runs without the caller having cleared the list first.
            while (_tempEventTickMarkerList.Any(p => p.CycleEvent.Id == controller.Id))
            {
                CycleEventTickMarker<TempPressEvent> tickMarker = _tempEventTickMarkerList.FirstOrDefault(p => p.CycleEvent.Id == controller.Id);
                _tempEventTickMarkerList.Remove(tickMarker);
                chart.PointAnnotationList.Remove(tickMarker.TickMarker);
                foreach (AnnotationBase subAnnotation in tickMarker.TickMarker.GroupedAnnotationList)
                {
                    if (subAnnotation.GetType() == typeof(TextAnnotation))
                        chart.TextAnnotationList.Remove(subAnnotation as TextAnnotation);
                }
            }

            // Labels fall back to a fixed name when the controller has no name.
            string name = "Unnamed T. Controller";
            if (!String.IsNullOrEmpty(controller.Name))
                name = controller.Name;
            // Adds a marker for each TempPressEvent whose Id matches the controller. Its label is
            // the controller name, not an event name.
            foreach (TempPressEvent tpe in _model.TempPressEventList)
            {
                if (tpe.Id == controller.Id)
                    AddTempEventTickMarker(chart, tpe, name);
            }
        }

        /// <summary>
        /// Temperature events get a single red marker at their start time only, tagged
        /// "Temperature", with the event stored on the label.
        /// </summary>
        private void AddTempEventTickMarker(Chart chart, TempPressEvent tpe, string name) {
            PointAnnotation pointAnnotation;
            pointAnnotation = AddTickMarker(chart, (float) tpe.StartTime, name, System.Drawing.Color.Red);
            pointAnnotation.Tag = "Temperature";
            TextAnnotation txtAnn = (TextAnnotation) pointAnnotation.GroupedAnnotationList[0];
            txtAnn.Tag = tpe;
           _tempEventTickMarkerList.Add(new CycleEventTickMarker<TempPressEvent>(tpe, pointAnnotation, txtAnn));
        }

        /// <summary>
        /// Mirrors the temperature pass for pressure controllers, filtering them by the selected
        /// train.
        /// </summary>
        private void AddPressEventTickMarkers(Chart chart) {
            _pressEventTickMarkerList.Clear();
            GcApplication application = AnalyzerContext.GetParentApplication(_model);
            Train train = GetSelectedTrain();
            foreach (AppPressController pressController in application.PressureControllerList)
            {
                TrainElement trainElement;
                if (train != null)
                {
                    trainElement = train.GetElement(TrainElementType.PressureController, pressController.Id);
                   
                      if (trainElement == null)
                        continue;
                }
                AddPressEventTickMarkers(chart, pressController);
            }
        }
        #endregion Private Methods
    }
}
