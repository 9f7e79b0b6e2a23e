namespace Siemens.MelveTra.GC.ChromatogramModule
{
    #region Using directives
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Common;
    using UiCommon.Views;
    using GcModel;
    using ChartControl;
    using CompositeChartControl;

    #endregion // Using directives


    /// <summary>
    /// Contains the chart control and other UI for viewing a cycle's chromatogram. 
    /// </summary>
    public partial class CycleGraphView : UserControlBase, IDataErrorInfo
    {
        #region Presenter properties and methods

        #region Event Timeline methods

        /// <summary>
        /// Adds one timeline chart for each pressure controller that has events in this cycle. The
        /// chart is added to the tile view in controller list order.
        /// </summary>
        private void AddPressureEventTimelines(bool updateLayout)
        {
            GcApplication gcApp = AnalyzerContext.GetParentApplication(_model);
            Train train = this.GetSelectedTrain();

            foreach (AppPressController controller in gcApp.PressureControllerList)
            {
                // With no selected train, every controller that has cycle events is shown. With a
                // train, only the controllers in that train are shown.
                if (train != null)
                {
                    TrainElement trainElement = train.GetElement(TrainElementType.PressureController, controller.Id);

                    // Event timeline for this device only if part of the train config
                    if (trainElement == null)
                        continue;
                }

                // A chart is made only when the cycle has at least one event for this controller.
                // One event is enough to find the device, and the series then collects every event
                // with the same Id.
                TempPressEvent tpe = _model.TempPressEventList.FirstOrDefault(p => p.Id == controller.Id);

                // Add controller instrument  and event timeline only if part of the cycle
                if (tpe != null)
                {
                    AddTempPressEventTimeline(tpe, controller.Name, updateLayout);
                }
            }
        }

        private void AddTempPressEventTimeline(TempPressEvent tpe, string name, bool updateLayout)
        {
            // Create event timeline Chart and add to TileView
            Chart chart = new Chart(name);
            chart.TitleLocation = TextLocation.BelowTopCenter;
            // Temperature and pressure charts are told apart by this tag text. Any event type that
            // is not Temperature is labelled as Pressure.
            chart.Tag = tpe.EventType == MethodDataType.Temperature ? "Temperature" : "Pressure";
            chart.XLabel = String.Empty;
            chart.YLabel = String.Empty;
            chart.XAxisZoomable = true;
            chart.YAxisZoomable = true;
            chart.ZoomBox.Visible = false;
            chart.XAxisTickVisible = false;
            chart.DataCursorType = DataCursorType.X;
            chart.DataCursorFollowMouse = true;
            chart.ShowCursorCoordinates = true;
            chart.DataCoordinatesLocation = TextLocation.CenterLeft;

            // Eliminate extra vertical space in chart
            Padding padding = chart.Padding;
            padding.Top = 1;
            padding.Bottom = 0;
            chart.Padding = padding;

            // Every timeline takes the tick-mark chart's x limits, so all the stacked charts share
            // one time axis.
            chart.XAxisLimits = this.CycleGraph.TickMarkChart.XAxisLimits;
            this.CycleGraph.TimelineTileView.Add(chart, updateLayout);

            AddTempPressEventTimeline(tpe, chart);
        }

        /// <summary>
        /// Add a temperature or pressure event timeline for the given cycle event to the given Chart
        /// </summary>
        /// <param name="tpe">The cycle event</param>
        /// <param name="chart">The chart where the event timeline will be added</param>
        private void AddTempPressEventTimeline(TempPressEvent tpe, Chart chart)
        {
            // Add the time events to the event timeline data series
            DataSeries dataSeries = chart.CreateDataSeries();
            dataSeries.Tag = tpe;

            bool temp = tpe.EventType == MethodDataType.Temperature;
            dataSeries.LineStyle.Thickness = 2;
            dataSeries.LineStyle.Color = temp ? Color.Red : Color.Blue;

            List<double> timeList = new List<double>();
            List<double> valueList = new List<double>();


            // Events are sorted by start time because each point builds on the value left by the
            // one before. Out-of-order events would draw the line going backwards.
            IOrderedQueryable<TempPressEvent> sortedQuery
              = _model.TempPressEventList.Where(p => p.Id == tpe.Id)
                                     .OrderBy(p => p.StartTime);

            double value = 0;

            foreach (TempPressEvent ev in sortedQuery)
            {
                // A rate ramp keeps the value carried over from the previous event, so it
                // continues from wherever that event ended. A ramp as the first event starts from
                // 0.
                if (ev.Function != FunctionType.Ramp)
                {
                    if (ev.EventType == MethodDataType.Temperature)
                    {
                        value = DisplayValueConversion.CelsiusToDisplayTemperature(ev.Setpoint);
                    }
                    else
                    {
                        value = DisplayValueConversion.kPaToDisplayPressure(ev.Setpoint);
                    }
                }

                // Add points up to start of this event
                timeList.Add(ev.StartTime);
                // This point carries the previous level up to this event's start. The following
                // StopTime point then draws either a flat setpoint segment or a sloped ramp
                // segment.
                valueList.Add(value);

                // Add pair of points for this event
                timeList.Add(ev.StopTime);
                if (ev.Function == FunctionType.Ramp)
                {
                    if (ev.EventType == MethodDataType.Temperature)
                    {
                        // The rise is Ramp times the event length, converted to display units and
                        // added on. Example: ramp 5 over 10 to 14 adds the display equivalent of
                        // 20 °C. The converted value of 0 °C is subtracted so that only the
                        // difference is added and any unit offset is left out.
                        value += DisplayValueConversion.CelsiusToDisplayTemperature(ev.Ramp * (ev.StopTime - ev.StartTime))
                               - DisplayValueConversion.CelsiusToDisplayTemperature(0);
                    }
                    else
                    {
                        value += DisplayValueConversion.kPaToDisplayPressure(ev.Ramp * (ev.StopTime - ev.StartTime));
                    }
                }
                valueList.Add(value);
            }

            // Add these to end it exactly where the event is presumed to stop
            timeList.Add(_model.CycleStopTime);
            valueList.Add(value);

            dataSeries.XData = timeList.ConvertAll(v => (float)v);
            dataSeries.YData = valueList.ConvertAll(v => (float)v);

            // Add this event timeline to our list
            CycleEventTimeline eventTimeline = new CycleEventTimeline(tpe.Id, dataSeries);

            // The finished timeline goes into the temperature or pressure list to match the event
            // type. Anything that is not Temperature goes into the pressure list.
            if (tpe.EventType == MethodDataType.Temperature)
            {
                _tempEventTimelineList.Add(eventTimeline);
            }
            else
            {
                _pressEventTimelineList.Add(eventTimeline);
            }
        }

        private void AddDoEventTimelines(bool updateLayout)
        {
            GcApplication gcApp = AnalyzerContext.GetParentApplication(_model);
            Train train = this.GetSelectedTrain();

            foreach (AppDo appDo in gcApp.DoList)
            {
                if (train != null)
                {
                    TrainElement trainElement = train.GetElement(TrainElementType.DigitalOutput, appDo.Id);

                    // Event timeline for this device only if part of the train config
                    if (trainElement == null)
                        continue;
                }

                DoEvent de = _model.DoEventList.FirstOrDefault(p => p.Id == appDo.Id);

                // Add valve instrument and event timeline if part of the cycle
                if (de != null)
                {
                    AddDoEventTimeline(de, appDo.Name, updateLayout);
                }
            }
        }

        private void AddDoEventTimeline(DoEvent de, string name, bool updateLayout)
        {
            // Create event timeline Chart and add to TileView
            Chart chart = new Chart(name);
            chart.TitleLocation = TextLocation.BelowTopCenter;
            chart.Tag = "Valve/DO";
            chart.XLabel = String.Empty;
            chart.YLabel = String.Empty;
            chart.XAxisZoomable = true;
            // The DO line only ever takes the values 0 and 1, so the y axis is not zoomable and no
            // data cursor is shown.
            chart.YAxisZoomable = false;
            chart.ZoomBox.Visible = false;
            chart.XAxisTickVisible = false;
            chart.DataCursorType = DataCursorType.None;
            chart.DataCursorFollowMouse = true;
            chart.ShowCursorCoordinates = true;
            chart.DataCoordinatesLocation = TextLocation.CenterLeft;

            // Eliminate extra vertical space in chart
            Padding padding = chart.Padding;
            padding.Top = 1;
            padding.Bottom = 0;
            chart.Padding = padding;

            chart.XAxisLimits = this.CycleGraph.TickMarkChart.XAxisLimits;
            this.CycleGraph.TimelineTileView.Add(chart, updateLayout);

            AddDoEventTimeline(de, chart);
        }

        /// <summary>
        /// Add a discrete output event timeline for the given cycle event to the given Chart
        /// </summary>
        /// <param name="doEvent">The cycle event</param>
        /// <param name="chart">The chart where the event timeline will be added</param>
        private void AddDoEventTimeline(DoEvent doEvent, Chart chart)
        {
            // Add the time events to the event timeline data series
            DataSeries dataSeries = chart.CreateDataSeries();
            dataSeries.Tag = doEvent;

            dataSeries.LineStyle.Thickness = 2;
            dataSeries.LineStyle.Color = Color.Green;

            List<double> timeList = new List<double>();
            // The first point is placed at cycle start, so the starting level is drawn from the
            // left edge of the axis.
            timeList.Add(_model.CycleStartTime);

            IOrderedQueryable<DoEvent> sortedQuery
              = _model.DoEventList.Where(p => p.Id == doEvent.Id)
                                     .OrderBy(p => p.StartTime);

            // If the first one is off, start on; otherwise start off.
            DoEvent firstEvent = sortedQuery.FirstOrDefault();

            // Before the first event the line shows the opposite of what the first event switches
            // to, so the first switch is drawn as a visible edge. With no events at all the line
            // stays at 1 from cycle start to cycle stop.
            double value = ((firstEvent == null) || (firstEvent.Switch == ValveOperation.Off)) ? 1 : 0;

            List<double> valueList = new List<double>();
            valueList.Add(value);

            foreach (DoEvent ev in sortedQuery)
            {
                // Add values up to the start of this event

                timeList.Add(ev.StartTime);
                valueList.Add(value);

                // Add next 2 values
                timeList.Add(ev.StartTime);
                // Only Off maps to 0, so On and Pulse both go high here. The repeated StartTime
                // gives two points at one x, which draws a vertical step instead of a slope.
                value = (ev.Switch == ValveOperation.Off) ? 0 : 1;
                valueList.Add(value);

                // If it was Pulse, insert another value
                if (ev.Switch == ValveOperation.Pulse)
                {
                    timeList.Add(ev.StartTime + ev.Duration);
                    valueList.Add(value);

                    timeList.Add(ev.StartTime + ev.Duration);
                    value = 0;
                    valueList.Add(value);
                }
            }

            // Add these to end it exactly where the event is presumed to stop
            timeList.Add(_model.CycleStopTime);
            valueList.Add(value);

            dataSeries.XData = timeList.ConvertAll(v => (float)v);
            dataSeries.YData = valueList.ConvertAll(v => (float)v);

            // Add this event timeline to our list
            CycleEventTimeline eventTimeline = new CycleEventTimeline(doEvent.Id, dataSeries);
            _doEventTimelineList.Add(eventTimeline);
        }

        private void AddProgramEventTimelines(bool updateLayout)
        {
            Train train = this.GetSelectedTrain();

            // Add injector events
            if ((train == null) || (train.GetElement(TrainElementType.Program, -1) != null))
            {
                ProgramEvent pe = _model.ProgramEventList.FirstOrDefault(p => p.Id == -1);
                if (pe != null)
                {
                    AddProgramEventTimeline(pe, updateLayout);
                }
            }

            // Add general events
            if ((train == null) || (train.GetElement(TrainElementType.Program, -2) != null))
            {
                ProgramEvent pe = _model.ProgramEventList.FirstOrDefault(p => p.Id == -2);
                if (pe != null)
                {
                    AddProgramEventTimeline(pe, updateLayout);
                }
            }

            GcApplication gcApp = AnalyzerContext.GetParentApplication(_model);

            // Add program events for each program
            foreach (AppProgram program in gcApp.ProgramList)
            {
                if (train != null)
                {
                    TrainElement trainElement = train.GetElement(TrainElementType.Program, program.Id);

                    // Event timeline for this item only if part of the train config
                    if (trainElement == null)
                        continue;
                }
                ProgramEvent pe = _model.ProgramEventList.FirstOrDefault(p => p.Id == program.Id);

                // Add chart and add to TileView if part of the cycle
                if (pe != null)
                {
                    AddProgramEventTimeline(pe, updateLayout);
                }
            }
        }

        private void AddProgramEventTimeline(ProgramEvent pe, bool updateLayout)
        {
            // Create event timeline Chart and add to TileView
            Chart chart = new Chart(pe.Name);
            chart.TitleLocation = TextLocation.BelowTopCenter;
            chart.Tag = "Program";
            chart.XLabel = String.Empty;
            chart.YLabel = String.Empty;
            chart.XAxisZoomable = true;
            chart.YAxisZoomable = false;
            chart.ZoomBox.Visible = false;
            chart.XAxisTickVisible = false;
            chart.DataCursorType = DataCursorType.None;
            chart.DataCursorFollowMouse = true;
            chart.ShowCursorCoordinates = true;
            chart.DataCoordinatesLocation = TextLocation.CenterLeft;

            // Eliminate extra vertical space in chart
            Padding padding = chart.Padding;
            padding.Top = 1;
            padding.Bottom = 0;
            chart.Padding = padding;

            chart.XAxisLimits = this.CycleGraph.TickMarkChart.XAxisLimits;
            this.CycleGraph.TimelineTileView.Add(chart, updateLayout);

            AddProgramEventTimeline(pe, chart);
        }
        #endregion // Event Timeline


        #endregion // Presenter properties and methods

    }
}
