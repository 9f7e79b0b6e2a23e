using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.ChartControl;
using System.Drawing;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// One chart per stored result; Update refills its single data series from the datalogger.
    /// </summary>
    public class ResultTrend
    {
        /// <summary>
        /// Null while the datalogger access reports an error, in which case Update plots nothing.
        /// </summary>
        public string  DLAddress 
        { get { return DataloggerAccess.Instance.ErrorState == null ? DataloggerAccess.Instance.SelectedDatalogger : null; } }
        
        protected TrendVM mTrend;

        public ResultTrend(TrendVM trend, string resultName, int resultId)
        {
            Trend = trend;
            ResultName = resultName;
            ResultIndex = resultId;
  
            Chart = new Siemens.MelveTra.GC.ChartControl.Chart();
            Chart.Title = String.Format("{0}/{1}/{2}", trend.ApplicationName, trend.StreamName, resultName);
            Chart.TitleLocation = Siemens.MelveTra.GC.ChartControl.TextLocation.Above;
            Chart.XLabel = string.Empty;
            Chart.YLabel = "SavedValue";
            Chart.AutoScaleYAxis = true;
            SavedValues = Chart.CreateDataSeries();
            SavedValues.XDataType = ChartDataType.DateTime;
            SavedValues.LineStyle.Color = Color.Green;
            SavedValues.SymbolStyle.FillColor = Color.Blue;
            SavedValues.SymbolStyle.Visible = true;
            Chart.DataCursorType = DataCursorType.Y;
            Chart.DataCursorFollowMouse = true;

        }

        private static Random rd = new Random();

        /// <summary>
        /// Reloads the results between Trend.DateTimeFrom and DateTimeTo, at most 50000 of them,
        /// and redraws the chart.
        /// </summary>
        public void Update()
        {
            var tr = OBJECT.CS3Trace(this);
            DateTime dtFrom = Trend.DateTimeFrom;
            DateTime dtTo = Trend.DateTimeTo;

            using (new WaitCursorContext())
            {
                var sAdd = DLAddress;
                if (sAdd == null)
                {
                    ResultData = new List<ResultData>();
                }
                else
                {
                    var res = Service<IDataLoggerDataContract>.CallSafe(sAdd, svc => 
                        svc.GetResults(Trend.SerialNumber,
                                        Trend.ApplicationId, 
                                        Trend.StreamId,
                                        ResultIndex,
                                        dtFrom,
                                        dtTo,
                                        50000));

                    // A failed call gives an empty list, so the chart clears instead of keeping
                    // old points. Results are ordered newest cycle first.
                    ResultData = res.Error == null ? res.Value.OrderByDescending(result => result.CycleRuntime).ToList() : new List<ResultData>();
                }
            }

            tr.Info((Results) => String.Format("{0}-{1}: {2}Results", dtFrom, dtTo, ResultData.Count));

            // X values are OLE Automation dates in local time, matching the xTime data type set in
            // the constructor.
            SavedValues.XData = ResultData.Select(r => r.CycleRuntime.LocalTime.ToOADate()).ToList();
            // A result without a saved value is plotted as 0.
            SavedValues.YData = ResultData.Select(r => r.SavedValue == null ?  0.0 : r.SavedValue.Value).ToList();

            try
            {
                // The X axis spans the requested range even where no results fall near its ends.
                SavedValues.XDataMin = dtFrom.ToOADate();
                SavedValues.XDataMax = dtTo.ToOADate();
            }
            catch(Exception ex)
            {
                var tt = OBJECT.CS3Trace(this);
                tt.Error1(Msg => ex.Message, DtFrom => dtFrom, DtTo => dtTo);
                
                SavedValues.XDataMin = dtFrom.ToOADate();
                SavedValues.XDataMax = dtTo.ToOADate();
            }

            Chart.AutoScaleYAxis = true;
            // Pads the Y range by 1 on each side, e.g. values 3 to 7 give limits 2 to 8. With no
            // data the previous limits stay.
            if (SavedValues.YData.Count > 0)
            {
                SavedValues.YDataMin = SavedValues.YData.Min() - 1;
                SavedValues.YDataMax = SavedValues.YData.Max() + 1;
            }
            // The unit in the axis label comes from the newest result only.
            var first = ResultData.FirstOrDefault();
            var yAxisLabel = first == null ? "SavedValue" : string.Format("SavedValue  {0}",first.ValueUnits);
            Chart.YLabel = yAxisLabel;

            Chart.Update();
        }

        public TrendVM Trend { get; set; }
        public string ResultName { get; set; }
        public int ResultIndex { get; set; }
        private DataSeries SavedValues { get; set; }

        public List<ResultData> ResultData { get; set; }
        
        public Siemens.MelveTra.GC.ChartControl.Chart Chart { get; set; }

    }
}
