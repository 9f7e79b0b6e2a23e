using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Media;
using Siemens.MelveTra.GC.ChartControl;
using static Siemens.MelveTra.GC.ChartControl.Win32;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.Chart.Data;
using Siemens.MelveTra.GC.PresentationLogic.Chart.RepeatabilityViewer.Data;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.RepeatabilityViewer.Wpf
{
    /// <summary>
    /// Interaction logic for RepeatabilityAwChartWpf.xaml
    /// </summary>
    public partial class TrendChartWpf 
    {
        #region variables
        Logging log = Logging.GetInstance();

        private DataSeries DsSqc;

        #endregion

        #region CTOR
        /// <summary>
        /// Load and unload handlers are wired here so they live as long as the control.
        /// </summary>
        public TrendChartWpf() : base()
        {
            InitializeComponent();

            this.Loaded += new System.Windows.RoutedEventHandler(RepeatabilityAwChartWpf_Loaded);
            this.Unloaded += new System.Windows.RoutedEventHandler(RepeatabilityAwChartWpf_Unloaded);

        }

        #endregion

        #region listeners

        void RepeatabilityAwChartWpf_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        void RepeatabilityAwChartWpf_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Dropping the host reference on unload means any later call to Show that needs the
            // host after this point cannot rely on it.
            WpfCromZoomChart = null;
        }

        #endregion

        #region events

        /// <summary>
        /// External event notification to Outside for this control
        /// </summary>
        public event EventHandler<ChartEventArgs> ChartClickEvent;

        /// <summary>
        /// Internel event forwarding and publishing mouse-clicks
        /// </summary>
        /// <param name="sender">the sender of event</param>
        /// <param name="e"><see cref="ChartEventArgs"/></param>
        void RepeatabilityAwChartWpf_ChartClickEvent(object sender, ChartEventArgs e)
        {
            string methodName = TextHelper.GetNameOf(this, "RepeatabilityAwChartWpf_ChartClickEvent()");
            log.TraceEventPL(LoggingSeverity.Medium, "<EVENT-Logging> " + methodName);


            // publish event notification to Outside for this control
            if (ChartClickEvent != null)
            {
                // The control is passed as sender instead of the inner chart, so listeners see
                // this control as the source.
                ChartClickEvent(this, e);
            }
        }

        /// <summary>
        /// External event notification to Outside for this control
        /// </summary>
        public event EventHandler<ChartEventArgs> AddFreeAnnotationEvent;

        /// <summary>
        /// Internel event forwarding and publishing the request to add a free annotation
        /// </summary>
        /// <param name="sender">the sender of event</param>
        /// <param name="e"><see cref="ChartEventArgs"/></param>
        void RepeatabilityAwChartWpf_AddFreeAnnotationEvent(object sender, ChartEventArgs e)
        {
            string methodName = TextHelper.GetNameOf(this, "RepeatabilityAwChartWpf_AddFreeAnnotationEvent()");
            log.TraceEventPL(LoggingSeverity.Medium, "<EVENT-Logging> " + methodName);


            // publish event notification to Outside for this control
            if (AddFreeAnnotationEvent != null)
            {
                // Same forwarding rule as the click event: sender becomes this control.
                AddFreeAnnotationEvent(this, e);
            }
        }


        #endregion

        #region public functions
        /// <summary>
        /// Shows the display using the data between xValueStart and xValueEnd
        /// </summary>
        /// <param name="rD">Repeatability data</param>
        /// <param name="descriptionTexts"><see cref="ChartDescriptionTexts"/></param>
        public void Show(RepeatabilityData rD, ChartDescriptionTexts descriptionTexts)
        {
            try
            {
                // Only red, green and blue are copied, so the frame brush is always fully opaque
                // whatever alpha the source color has.
                System.Windows.Media.Color frameColor = System.Windows.Media.Color.FromRgb(rD.Colors.BackgroundFrame.R,
                                                                                              rD.Colors.BackgroundFrame.G,
                                                                                              rD.Colors.BackgroundFrame.B);
                this.MainGrid.Background = new SolidColorBrush(frameColor);

                AwZoomChart.ZoomChart.Title = rD.ChartTitle;
                // ChartSubTitle must not be null here, otherwise Length throws and the catch below
                // shows a message box.
                if (rD.ChartSubTitle.Length > 0)
                {
                    AwZoomChart.ZoomChart.Title += " --- " + rD.ChartSubTitle;
                }
                AwZoomChart.ZoomChart.XLabel = rD.XAxisTitle;
                AwZoomChart.ZoomChart.YLabel = rD.YAxisTitle;

                // delete old data
                AwZoomChart.ZoomChart.DataCollection.Clear();
                // Old series and annotations are cleared first so each call to Show replaces
                // rather than stacks the previous drawing.
                AwZoomChart.ZoomChart.ClearAllAnnotations();

                AwZoomChart.ZoomChart.BackColor = rD.Colors.BackgroundChart;
                AwZoomChart.ZoomChart.ForeColor = rD.Colors.GraphForeground;
                AwZoomChart.ZoomChart.TitleBarColor = rD.Colors.BackgroundChart;

                // set data
                List<double> X = new List<double>();
                List<double> Y = new List<double>();
                foreach (DataPointAndTime dataPointAndTime in rD.Results)
                {
                    // Times become OLE Automation dates, days as a double, matching the DateTime X
                    // data type set below.
                    X.Add(dataPointAndTime.Time.ToOADate());
                    Y.Add(dataPointAndTime.Point.Y);
                }

                DsSqc = AwZoomChart.ZoomChart.CreateDataSeries();
                // The X data type is set before the data is assigned.
                DsSqc.XDataType = ChartDataType.DateTime;

                DsSqc.LineStyle.Color = rD.Colors.ResultGraph;

                DsSqc.SymbolStyle.FillColor = rD.Colors.GraphForeground;
                DsSqc.SymbolStyle.Visible = true;

                DsSqc.XData = X;
                DsSqc.YData = Y;

                // One unit of margin on each side keeps the min and max lines off the plot edge;
                // e.g. min 2.5 and max 4.0 give a range of 1.5 to 5.0.
                DsSqc.YDataMin = rD.YValueMin - 1.0f;
                DsSqc.YDataMax = rD.YValueMax + 1.0f;

                // draw lines for max, min and average
                drawHorizontalLineX(rD.Colors.UpperBorderLine, rD.YValueMax, VerticalAlign.Top, String.Format("Maximum ({0:0.####})", rD.YValueMax));
                // The minimum label sits below its line and the maximum label above, so the two
                // captions do not overlap the plotted band.
                drawHorizontalLineX(rD.Colors.LowerBorderLine, rD.YValueMin, VerticalAlign.Bottom, String.Format("Minimum ({0:0.####})", rD.YValueMin));
                drawHorizontalLineX(rD.Colors.AverageLine, rD.YValueAverage, VerticalAlign.Bottom, String.Format("Average ({0:0.####})", rD.YValueAverage));

            }
            catch (Exception ex)
            {
                // Any failure while building the chart is shown to the user rather than thrown to
                // the caller.
                System.Windows.MessageBox.Show(String.Format("Error in '{0}': '{1}'", "RepeatabilityAwChartWpf.Show()", ex.Message));
            }
        }


        #endregion // Show()

        #region private functions
        /// <summary>
        /// Draws a horizontal line onto the chart
        /// </summary>
        /// <param name="colMax">the maximum color</param>
        /// <param name="lineY">the vertical value</param>
        /// <param name="vertAli">the vertical align</param>
        /// <param name="label">the label</param>
        private void drawHorizontalLineX(System.Drawing.Color colMax, float lineY, VerticalAlign vertAli, string label)
        {

            // The line spans from the smallest to the largest X of the series, so the series must
            // already hold its data when this runs.
            LineAnnotation lineAnnotation = new LineAnnotation(AwZoomChart.ZoomChart, this.DsSqc.XDataMin,    // left, minimum value
                                                                                    lineY,                      // y
                                                                                    this.DsSqc.XDataMax,        // right, maximum value
                                                                                    lineY);                     // y

            lineAnnotation.Cap = LineCap.None;

            lineAnnotation.LineColor = colMax;
            lineAnnotation.XScreenOffset = 0;
            lineAnnotation.YScreenOffset = 0;
            // Hit testing is off so clicks on a guide line do not select it.
            lineAnnotation.HitTestEnabled = false;

            lineAnnotation = AwZoomChart.ZoomChart.CreateLineAnnotation(lineAnnotation);


            // text as marker
            TextAnnotation ta = AwZoomChart.ZoomChart.CreateTextAnnotation();


            // The caption is anchored at the left end of its line.
            ta.X = this.DsSqc.XDataMin;
            ta.Y = lineY;
            ta.Text = label;
            ta.Orientation = TextOrientation.Horizontal;
            ta.TextHorizontalAlign = HorizontalAlign.Left;
            ta.TextVerticalAlign = vertAli;
            ta.FontSize = 9.0f;
            ta.TextColor = colMax;
            ta.FontWeight = FontWeight.FW_EXTRABOLD;

        }
        #endregion // drawHorizontalLineX(colMax, lineY, vErtAli, label)
    }
}
