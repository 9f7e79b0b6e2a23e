/*
 * Draws a cycle's events on charts: vertical tick markers with labels for pressure, digital-output
 * and program events, chromatogram traces as data series, and per-event step timelines in a tile
 * view. When a train is selected, events whose id is not an element of that train are skipped;
 * with no train, every event is drawn. AddTickMarker builds each marker as a vertical line grouped
 * with one text label, and each event is kept with its marker and label in a tracking list.
 * UpdateTimelineChart empties the tile view and every timeline list before rebuilding all timeline
 * kinds, then lays out the grid once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Xceed.Wpf.DataGrid;

using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using HorizontalAlign = Siemens.MelveTra.GC.ChartControl.HorizontalAlign;
using VerticalAlign = Siemens.MelveTra.GC.ChartControl.VerticalAlign;

using UiCommon.Views;

using Common;

using Microsoft.Win32;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CompositeChartControl;
using Siemens.MelveTra.GC.CustomControl;
using System.Windows.Forms.Integration;

using Siemens.MelveTra.GC.RealtimeChromControl;



namespace Siemens.MelveTra.GC.ChromatogramModule
{
    public partial class CycleGraphView : UserControlBase, IDataErrorInfo
    {
        #region Private Methods

        #region Add Tick Marks
        // Adding Press events
        private void AddPressEventTickMarkers(Siemens.MelveTra.GC.ChartControl.Chart chart, AppPressController controller)
        {
            // A controller can own several events, so the loop runs until no marker with this id
            // is left; calling this again for the same controller therefore replaces its markers
            // rather than adding duplicates.
            while (_pressEventTickMarkerList.Any(p => p.CycleEvent.Id == controller.Id)) // remove all matching tick marks first   
            {
                // if found, remove it.
                var marker = _pressEventTickMarkerList.FirstOrDefault(p => p.CycleEvent.Id == controller.Id);

                // it is the same tickmark when removed from _pressEventTickMarkerList as it is in chart.PointAnnotationList
                _pressEventTickMarkerList.Remove(marker);
                chart.PointAnnotationList.Remove(marker.TickMarker);

                // Labels are removed from the chart's text list separately from the point
                // annotation; the exact type check means subclasses of TextAnnotation are not
                // removed here.
                foreach (AnnotationBase an in marker.TickMarker.GroupedAnnotationList)
                {
                    if (an.GetType() == typeof(TextAnnotation))
                    {
                        chart.TextAnnotationList.Remove(an as TextAnnotation);
                    }
                }
            }

            // Used for every marker of this controller when its name is null or empty.
            string pName = "Unnamed P. Controller";
            if (!String.IsNullOrEmpty(controller.Name))
            {
                pName = controller.Name;
            }
            // Every pressure/temperature event with the controller's id gets its own marker, all
            // sharing one label text; unlike DO and program markers, no train filter is applied.
            foreach (TempPressEvent ev in _model.TempPressEventList)
            {
                if (ev.Id == controller.Id)
                {
                    AddPressEventTickMarker(chart, ev, pName);
                }
            }
        }

        private void AddPressEventTickMarker(Siemens.MelveTra.GC.ChartControl.Chart chart, TempPressEvent tpe, string name)
        {
            PointAnnotation p = AddTickMarker(chart, (float)tpe.StartTime, name, Color.Blue);
            p.Tag = "Pressure";
            // Index 0 is the label that AddTickMarker grouped with the line, the only annotation
            // it groups; tagging it with the event lets the event be read back from the label.
            TextAnnotation t = p.GroupedAnnotationList[0] as TextAnnotation;
            t.Tag = tpe;

            _pressEventTickMarkerList.Add(new CycleEventTickMarker<TempPressEvent>(tpe, p, t));
        }
        
        // Adding Do Events
        private void AddDoEventTickMarkers(Siemens.MelveTra.GC.ChartControl.Chart chart)
        {
            // Only the tracking list is reset here; no chart annotations are removed by this
            // method.
            _doEventTickMarkerList.Clear();

            GcApplication app = AnalyzerContext.GetParentApplication(_model);
            Train train = GetSelectedTrain();
            foreach (DoEvent dEvent in _model.DoEventList)
            {
                // With a train selected, a DO event is drawn only if its id matches a
                // DigitalOutput element of that train.
                if (train != null)
                {
                    var trainElement = train.GetElement(TrainElementType.DigitalOutput, dEvent.Id);
                    if (trainElement == null)
                        continue;
                }
                AddDoEventTickMarker(chart, dEvent, app);
            }
        }
        
        private void AddDoEventTickMarker(Siemens.MelveTra.GC.ChartControl.Chart chart, DoEvent de, GcApplication app)
        {
            string doName = "Unnamed DO";
            // Falls back to "Unnamed DO" when no application DO has this event's id.
            if (app.DoList.Any(d => d.Id == de.Id))
            {
                doName = app.DoList.First(d => d.Id == de.Id).Name;
            }

            PointAnnotation p = AddTickMarker(chart, (float)de.StartTime, doName, Color.Green);
            p.Tag = "Valve/DO";
            TextAnnotation t = p.GroupedAnnotationList[0] as TextAnnotation;
            t.Tag = de;

            _doEventTickMarkerList.Add(new CycleEventTickMarker<DoEvent>(de, p, t));

        }
        
        // Adding Program Events
        private void AddProgramEventTickMarkers(Siemens.MelveTra.GC.ChartControl.Chart chart)
        {
            _programEventTickMarkerList.Clear(); ;
            GcApplication app = AnalyzerContext.GetParentApplication(_model);
            Train train = GetSelectedTrain();
            foreach (ProgramEvent pEvent in _model.ProgramEventList)
            {
                if (train != null)
                {
                    // Program events are filtered against Program elements of the selected train.
                    var trainElement = train.GetElement(TrainElementType.Program, pEvent.Id);
                    if (trainElement == null)
                        continue;
                }
                AddProgramEventTickMarker(chart, pEvent, app);

            }
        }

        private void AddProgramEventTickMarker(Siemens.MelveTra.GC.ChartControl.Chart chart, ProgramEvent pe, GcApplication app)
        {
            // The label is the event's own name, with no fallback for a null or empty name.
            PointAnnotation p = AddTickMarker(chart, (float)pe.StartTime, pe.Name, Color.Black);
            p.Tag = "Program";
            TextAnnotation t = p.GroupedAnnotationList[0] as TextAnnotation;
            t.Tag = pe;

            _programEventTickMarkerList.Add(new CycleEventTickMarker<ProgramEvent>(pe, p, t));
        }
        

        #endregion
        
        #region Update Timeline Chart Control

        private void UpdateTimelineChart()
        {
            // Each list is emptied so it holds only the timelines built below.
            _detectorEventTimelineList.Clear();
            _tempEventTimelineList.Clear();
            _pressEventTimelineList.Clear();
            _doEventTimelineList.Clear();
            _programEventTimelineList.Clear();

            CycleGraph.TimelineTileView.RemoveAll();

            // Passing false defers layout in each add, so the single UpdateLayout at the end does
            // the work once.
            AddDetectorEventTimelines(false);
            AddTemperatureEventTimelines(false);
            AddPressureEventTimelines(false);
            AddDoEventTimelines(false);
            AddProgramEventTimelines(false);

            CycleGraph.TimelineTileView.Grid.UpdateLayout();
        }

        #endregion


        #region Add Chromatogram

        private void AddChromatogram(Siemens.MelveTra.GC.ChartControl.Chart chart, Chromatogram chrom, System.Drawing.Color color)
        {
            DetTraceInfo dti = chrom.DetTraceInfo;
            // TraceData must hold at least PointCount values or the indexing below fails.
            int count = (int)dti.ChromStgChan.PointCount;
            float start = dti.ChromStgChan.Delay;
            float x_inc = dti.TraceInfo.SamplePeriod;
            float y_mult = dti.TraceInfo.YMult;

            List<double> xData = new List<double>(count);
            List<double> yData = new List<double>(count);
            for (int i = 0; i < count; i++)
            {
                // Example: Delay 2, SamplePeriod 0.05, i 10 gives x 2.5; a raw value of 400 with
                // YMult 0.01 gives y 4.
                double xpt = (double)start + x_inc * i;
                double ypt = (double)y_mult * dti.ChromStgChan.TraceData[i];
                xData.Add(xpt);
                yData.Add(ypt);
            }

            Siemens.MelveTra.GC.ChartControl.DataSeries s = chart.CreateDataSeries();
            GcApplication app = AnalyzerContext.GetParentApplication(_model);
            // The series keeps whatever name it was created with when no detector matches the
            // chromatogram's detector id.
            AppDetector detector = app.DetectorList.FirstOrDefault(p => p.Id == chrom.DetectorId);
            if (detector != null)
            {
                s.Name = detector.Name;
            }

            s.LineStyle.Color = color;
            // Values are built as doubles and narrowed to float on assignment.
            s.XData = xData.ConvertAll(v => (float)v);
            s.YData = yData.ConvertAll(v => (float)v);
        }

        /// <summary>
        /// X is a data coordinate, so the line sits at the event time on the axis; Y is a view
        /// coordinate, so its placement does not depend on the y data range, and the line width is
        /// in screen units.
        /// </summary>
        private PointAnnotation AddTickMarker(Siemens.MelveTra.GC.ChartControl.Chart chart, float x, string name, System.Drawing.Color color)
        {
            PointAnnotation tickMark = chart.CreatePointAnnotation();
            tickMark.Name = name;
            tickMark.Shape = Siemens.MelveTra.GC.ChartControl.PointShape.VerticalLine;
            tickMark.SizeMode = Siemens.MelveTra.GC.ChartControl.SizeMode.Screen;
            tickMark.LineWidth = 1;
            tickMark.LineColor = color;
            tickMark.XCoordinateType = Siemens.MelveTra.GC.ChartControl.CoordinateType.Data;
            tickMark.YCoordinateType = Siemens.MelveTra.GC.ChartControl.CoordinateType.View;
            tickMark.X = x;
            tickMark.Y = 1;
            tickMark.VerticalAlign = VerticalAlign.Bottom;
            tickMark.HorizontalAlign = HorizontalAlign.Center;
            tickMark.FirstGroupedTextLocation = LocationOnAnnotation.Right;


            // The label is hit-testable and placed to the right of the line; callers read it back
            // as GroupedAnnotationList[0].
            TextAnnotation text = chart.CreateTextAnnotation();
            text.Text = name;
            text.TextColor = color;
            text.FontWeight = Siemens.MelveTra.GC.ChartControl.Win32.FontWeight.FW_NORMAL;
            text.Orientation = TextOrientation.Horizontal;
            text.HitTestEnabled = true;
            tickMark.Group(text);
            return tickMark;
        }


        #endregion


        #region Timeline
        private void AddDetectorEventTimelines(bool updateLayout)
        {
            Train train = GetSelectedTrain();

            foreach (DetectorEvent de in _model.DetectorEventList)
            {
                if (train != null)
                {
                    // Detector events are filtered against Detector elements of the selected
                    // train.
                    var trainElement = train.GetElement(TrainElementType.Detector, de.Id);
                    if (trainElement == null)
                        continue; 
                }
                AddDetectorEventTimeline(de, updateLayout);
            }
        }

        private void AddDetectorEventTimeline(DetectorEvent de, bool updateLayout)
        {
            // One chart per detector event, titled with the event name and zoomable only along x.
            Siemens.MelveTra.GC.ChartControl.Chart timelineChart = new Siemens.MelveTra.GC.ChartControl.Chart(de.Name);
            timelineChart.TitleLocation = TextLocation.CenterLeft;
            timelineChart.Tag = "Detector";

            timelineChart.XLabel = string.Empty;
            timelineChart.YLabel = string.Empty;
            timelineChart.XAxisZoomable = true;
            timelineChart.YAxisZoomable = false;
            timelineChart.ZoomBox.Visible = false;
            timelineChart.XAxisTickVisible = false;
            timelineChart.DataCursorType = DataCursorType.X;
            timelineChart.DataCursorFollowMouse = true;
            timelineChart.ShowCursorCoordinates = true;
            timelineChart.DataCoordinatesLocation = TextLocation.CenterRight;
            // The padding value is read, changed and written back, as a value-type property
            // requires.
            Padding p = timelineChart.Padding;
            p.Top = 1;
            p.Bottom = 0;
            timelineChart.Padding = p;


            // Copying the tick-mark chart's x limits keeps the timeline aligned in time with the
            // markers.
            timelineChart.XAxisLimits = CycleGraph.TickMarkChart.XAxisLimits;

            CycleGraph.TimelineTileView.Add(timelineChart, updateLayout);

            AddDetectorEventTimeline(de, timelineChart);
        }

        private void AddDetectorEventTimeline(DetectorEvent de, Siemens.MelveTra.GC.ChartControl.Chart chart)
        {
            Siemens.MelveTra.GC.ChartControl.DataSeries ds = chart.CreateDataSeries();
            ds.Tag = de;
            ds.LineStyle.Thickness = 2;
            ds.LineStyle.Color = Color.Brown;

            // Six points draw a step: low until the start, high until the stop, low again until
            // the cycle ends. Example: cycle 0–300, event 20–80 gives
            // (0,0),(20,0),(20,1),(80,1),(80,0),(300,0).
            List<double> xData = new List<double>()
            {
                _model.CycleStartTime,
                de.StartTime,
                de.StartTime,
                de.StopTime,
                de.StopTime,
                _model.CycleStopTime
            };
            ds.XData = xData.ConvertAll(v => (float)v);

            // An event not in use draws a flat line at 0 across the whole cycle.
            double[] yDatas = de.Use == false ? new double[6] { 0, 0, 0, 0, 0, 0 } : new double[6] { 0, 0, 1, 1, 0, 0 };
            List<double> yData = new List<double>(yDatas);

            ds.YData = yData.ConvertAll(v => (float)v);

            // The event id is stored with its series so the timeline can be matched back to the
            // event.
            _detectorEventTimelineList.Add(new CycleEventTimeline(de.Id, ds));

        }

        private void AddTemperatureEventTimelines(bool updateLayout)
        {
            GcApplication app = AnalyzerContext.GetParentApplication(_model);
            Train train = GetSelectedTrain();

            // Temperature timelines are driven by the application's controllers rather than by
            // events; each is filtered against TemperatureController elements of the train.
            foreach (AppTempController c in app.TemperatureControllerList)
            {
                if (train != null)
                {
                    var trainElement = train.GetElement(TrainElementType.TemperatureController, c.Id);
                    if (trainElement == null)
                        continue;
                }
                // Only the first event with the controller's id is drawn; controllers with no
                // matching event get no timeline.
                TempPressEvent tpe = _model.TempPressEventList.FirstOrDefault(p => p.Id == c.Id);
                if (tpe != null)
                {
                    AddTempPressEventTimeline(tpe, c.Name, updateLayout);
                }
            }
        }


        #endregion

        #endregion

    }
}
