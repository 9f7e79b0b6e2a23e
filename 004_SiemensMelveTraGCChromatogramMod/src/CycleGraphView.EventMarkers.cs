/*
 * Draws program-event timelines on the cycle graph, returns the label of the current cycle event
 * to normal font weight, finds the train chosen in the train filter and passes data-error queries
 * on to the model. AddProgramEventTimeline builds one series per event id and stores it with that
 * id in _programEventTimelineList. ClearCurrentCycleEvent picks the marker list that matches the
 * current event's type, finds the marker's text label there, sets it to normal weight and then
 * clears _currentCycleEvent. Two small holder classes pair an event with its point and text
 * annotations, and an event id with its data series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.ChartControl;
using static Siemens.MelveTra.GC.ChartControl.Win32;
using UiCommon.Views;
using Color = System.Drawing.Color;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    //**************************************

    /// <summary>
    /// This class represents the Cycle Graph of the Chromatogram Window
    /// at the top part of the window
    /// </summary>
    public partial class CycleGraphView : UserControlBase, IDataErrorInfo
    {
        #region Event Marker Functions

        /// <summary>
        /// Add a Timeline on the Cycle Graph for the ProgramEvent
        /// </summary>
        /// <param name="programEvent">The ProgramEvent to add to the Cycle Graph</param>
        /// <param name="chart">The Cycle Graph</param>
        private void AddProgramEventTimeline(ProgramEvent programEvent, Chart chart)
        {
            DataSeries ds = chart.CreateDataSeries();
            // Assing Tag (Cycle Event)
            ds.Tag = programEvent;
            ds.LineStyle.Thickness = 2.0F;
            ds.LineStyle.Color = Color.Black;
            List<double> xs = new List<double>();
            List<double> ys = new List<double>();

            // Every event in the model with the same id goes into this one series, sorted by start
            // time; the query runs only when the foreach enumerates it.
            IOrderedQueryable<ProgramEvent> sortedProgramEventList = (from p in _model.ProgramEventList
                                                                      where p.Id == programEvent.Id
                                                                      orderby p.StartTime
                                                                      select p);
            // The series begins on the baseline at cycle start and ends there at cycle stop, so
            // the line covers the whole cycle.
            xs.Add(_model.CycleStartTime);
            ys.Add(0);

            foreach (ProgramEvent pe in sortedProgramEventList)
            {
                // Each event adds three points at the same x with y 0, 1, 0, which draws a
                // vertical spike. For a cycle from 0 to 300 with events at 60 and 120, xs is
                // 0,60,60,60,120,120,120,300 and ys is 0,0,1,0,0,1,0,0.
                xs.Add(pe.StartTime);
                ys.Add(0);
                xs.Add(pe.StartTime);
                ys.Add(1);
                xs.Add(pe.StartTime);
                ys.Add(0);
            }

            xs.Add(_model.CycleStopTime);
            ys.Add(0);
            // The chart series takes floats, so the double times are narrowed here.
            ds.XData = xs.ConvertAll(v => (float)v);
            ds.YData = ys.ConvertAll(v => (float)v);

            // The timeline is stored under the event id rather than the event object, matching the
            // id-based grouping above.
            this._programEventTimelineList.Add(new CycleEventTimeline(programEvent.Id, ds));
        }

        private void ClearCurrentCycleEvent()
        {
            // Nothing happens when no event is current.
            if (_currentCycleEvent != null)
            {
                TextAnnotation labelAnnotation = null;
                // check the type 
                switch (_currentCycleEvent.EventType)
                {
                    case Common.MethodDataType.DigitalOutputEvent:
                        // The marker is found by comparing with == against the current event, and
                        // only the first TextAnnotation in its group is changed.
                        CycleEventTickMarker<DoEvent> doTickMarker = _doEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (doTickMarker != null)
                        {
                            labelAnnotation = doTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                    case Common.MethodDataType.Program:
                        CycleEventTickMarker<ProgramEvent> peTickMarker = _programEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (peTickMarker != null)
                        {
                            labelAnnotation = peTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                    case Common.MethodDataType.DataAcquisition:
                        // Detector events are matched by Id, and every matching marker is reset
                        // inside the loop; labelAnnotation is set back to null each time so the
                        // shared reset below does nothing for this type.
                        DetectorEvent de = _currentCycleEvent as DetectorEvent;
                        IEnumerable<CycleEventTickMarker<DetectorEvent>> dtmList = _detectorEventTickMarkerList.Where(p => p.CycleEvent.Id == de.Id);
                        foreach (CycleEventTickMarker<DetectorEvent> dtm in dtmList)
                        {
                            labelAnnotation = dtm.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                            labelAnnotation.FontWeight = Siemens.MelveTra.GC.ChartControl.Win32.FontWeight.FW_NORMAL;
                            labelAnnotation = null;
                        }
                        break;
                    case Common.MethodDataType.Temperature:
                        CycleEventTickMarker<TempPressEvent> tempTickMarker = _tempEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (tempTickMarker != null)
                        {
                            labelAnnotation = tempTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                    case Common.MethodDataType.Pressure:
                        CycleEventTickMarker<TempPressEvent> pressTickMarker = _pressEventTickMarkerList.FirstOrDefault(p => p.CycleEvent == _currentCycleEvent);
                        if (pressTickMarker != null)
                        {
                            labelAnnotation = pressTickMarker.TickMarker.GroupedAnnotationList.FirstOrDefault(p => p.GetType() == typeof(TextAnnotation)) as TextAnnotation;
                        }
                        break;
                }

                // Still null when no marker matched or its group holds no TextAnnotation.
                if (labelAnnotation != null)
                {
                    labelAnnotation.FontWeight = Siemens.MelveTra.GC.ChartControl.Win32.FontWeight.FW_NORMAL;
                }
                // The current event is cleared even if no label was found.
                _currentCycleEvent = null;
            }
        }


        #endregion Event Marker Functions

        #region Train Filter Functions

        private Train GetSelectedTrain()
        {
            Train selectedTrain = null;
            // Returns null when there is no parent application, no filter service or no train
            // whose Id equals the selected id.
            GcApplication app = AnalyzerContext.GetParentApplication(_model);
            if ((app != null) && (_trainFilterService != null))
            {
                selectedTrain = app.TrainList.FirstOrDefault(p => p.Id == _trainFilterService.SelectedTrainId);
            }
            return selectedTrain;
        }

        #endregion Train Filter Functions

        #region Data Error Info Implementation

        string IDataErrorInfo.Error
        {
            get
            {
                // A null result means no error, which is also the answer when there is no model.
                string ret = null;
                if (Model != null)
                {
                    ret = ((IDataErrorInfo)Model).Error;
                }
                return ret;
            }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string ret = null;
                if (Model != null)
                {
                    // Validation for each property is left entirely to the model.
                    ret = ((IDataErrorInfo)Model)[propertyName];
                }
                return ret;
            }
        }

        #endregion Data Error Info Implementation
    }


    //*********************************************


    /// <summary>
    /// This class represents a PowerPack event marker on the "horziontal timeline" on the
    /// Cycle Event Chart
    /// </summary>
    class CycleEventTickMarker<T> where T : CycleEvent<T>
    {
        // Constructor
        public CycleEventTickMarker(T cycleEvent, PointAnnotation tickMarker, TextAnnotation tickMarkerText)
        {
            this.CycleEvent = cycleEvent;
            this.TickMarker = tickMarker;
            this.TickMarkerText = tickMarkerText;
            // New markers always start with IsStartTime set to true.
            IsStartTime = true;
        }

        /// <summary>
        /// Auto property for CycleEvent
        /// </summary>
        public T CycleEvent { get; set; }

        /// <summary>
        /// Auto property for TickMarker
        /// </summary>
        public PointAnnotation TickMarker { get; set; }

        /// <summary>
        /// Auto property for TickMarkText
        /// </summary>
        public TextAnnotation TickMarkerText { get; set; }

        /// <summary>
        /// Auto property for IsStartTime
        /// </summary>
        public bool IsStartTime { get; set; }
    }

    /// <summary>
    /// Pairs an event id with the series drawn for it, so a timeline can be found by id.
    /// </summary>
    class CycleEventTimeline
    {
        public CycleEventTimeline(int id, DataSeries ds)
        {
            this.Id = id;
            this.DataSeries = ds;
        }
        public int Id { get; set; }
        public DataSeries DataSeries { get; set; }

        /// <summary>
        /// The event the timeline draws, kept as its series' Tag; null for a series without one.
        /// </summary>
        public ICycleEvent CycleEvent
        {
            // For series built by AddProgramEventTimeline, Tag holds the ProgramEvent, so this
            // returns that event when it is an ICycleEvent.
            get { return DataSeries == null ? null : DataSeries.Tag as ICycleEvent; }
        }
    }
}
