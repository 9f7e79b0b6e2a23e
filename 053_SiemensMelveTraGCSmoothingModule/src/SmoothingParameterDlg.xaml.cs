/*
 * Modal window that lets the user set one smoothing item's parameter against a chart computed for
 * one chromatogram. The constructor builds the view model on the item returned by Copy, picks the
 * header text and info panel by item kind (convolution, wavelet or noise calculation), then calls
 * PrepareChart. PrepareChart fetches best-parameter data through ISmoothInterface, plots the noise
 * curve and the normalized distortion or recommendation curves, writes the allowed and recommended
 * bounds into the view model, and sets default Parameter or time values on the item. When the view
 * model raises CloseEvent, the window sets DialogResult to true and closes; the edited item is
 * read back through Model.
 */
namespace Siemens.MelveTra.GC.SmoothingModule
{
    using System.Windows;
    using System.Windows.Controls;
    using Siemens.MelveTra.GC.GcModel;
    using Siemens.MelveTra.GC.ChartControl;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Common;

    /// <summary>
    /// Interaction logic for SmoothingParameterDlg.xaml
    /// </summary>
    public partial class SmoothingParameterDlg : Window
    {
        SmoothParameterDlgViewModel _model;
        public SmoothParameterDlgViewModel Model 
        {
            get
            {
                return _model;
            }
        }

        public SmoothingParameterDlg(Chromatogram chrom, SmoothArray model, SmoothItem smoothItem)
        {
            _model = new SmoothParameterDlgViewModel();
            // PrepareChart receives _model.SmoothItem, so its default Parameter and time values
            // are written to the object returned by Copy, which the caller reads back through
            // Model.
            _model.SmoothItem = smoothItem.Copy();
            _model.Chrom = chrom;
            _model.CloseEvent += new EventHandler(_model_CloseEvent);

            // Must run before HeaderTextBlock, SetupInfoContent and _chart are used, since those
            // elements are created from the XAML.
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            DataContext = _model;

            if (_model.SmoothItem.IsConvolution)
            {
                this.HeaderTextBlock.Text = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                    "steCaption_ChromPreprocessingParameter_SmoothingHeaderText",
                    "Noise level and chromatogram distortion vs. smoothing widths");

                this.SetupInfoContent.Content = new SmoothingConvolutionParameterUserControl();
            }
            else if (_model.SmoothItem.IsWavelet)
            {
                this.HeaderTextBlock.Text = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                    "steCaption_ChromPreprocessingParameter_DenoisingHeader",
                    "Noise level and chromatogram distortion vs. denoising percentage");

                this.SetupInfoContent.Content = new SmoothingWaveletParameterUserControl();
            }
            else if (_model.SmoothItem.IsNoiseCalc)
            {
                GcApplication app = AnalyzerContext.GetParentApplication(smoothItem) as GcApplication;
                // Without a parent GcApplication the constructor returns here, so neither the
                // header, the panel nor the chart is set up.
                if (app == null)
                    return;
                AppDetector detector = app.DetectorList.FirstOrDefault(p => p.Id == chrom.DetectorId);

                Method method = AnalyzerContext.GetParentMethod(smoothItem);

                this.HeaderTextBlock.Text = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                    "steCaption_ChromPreprocessingParameter_NoiseHeaderText",
                    "Noise levels in chromatogram");

                this.SetupInfoContent.Content = new SmoothingNoiseCalcParameterUserControl();
            }

            PrepareChart(chrom, _model.SmoothItem);
        }

        /// <summary>
        /// The handler detaches itself so that the view model no longer calls into this window; a
        /// true DialogResult tells ShowDialog's caller the values were accepted.
        /// </summary>
        void _model_CloseEvent(object sender, EventArgs e)
        {
            _model.CloseEvent -= new EventHandler(_model_CloseEvent);
            this.DialogResult = true;
            base.Close();
        }

        /// <summary>
        /// Returns before clearing the chart when there is no chromatogram or BestSmoothParam
        /// yields null, leaving any earlier content in place. The noise curve is plotted unscaled;
        /// its maximum becomes the height to which the other curves are normalized, so all curves
        /// share one Y axis.
        /// </summary>
        private void PrepareChart(Chromatogram chrom, SmoothItem smoothItem)
        {
            if (chrom == null)
                return;

            int detectorId = chrom.DetectorId;
            BestInfo bestInfo = null;

            // The interface is disposed once BestSmoothParam returns; only the BestInfo result is
            // used afterwards.
            using (ISmoothInterface iFace = ISmoothIFaceFactory.GetISmoothIFace())
            {
                bestInfo = iFace.BestSmoothParam(chrom, smoothItem);
                if(bestInfo == null)
                    return;
            }

            ClearChart();

            double yAxisMaxForScaling = 1.0;
            double minY, maxY, minX, maxX;

            if (smoothItem.IsConvolution || smoothItem.IsWavelet)
            {
                DataSeries noiseSeries = CreateDataSeries(_chart, bestInfo.GetSeries(DataSeriesId.eNoise));
                noiseSeries.LineStyle.Color = System.Drawing.Color.Red;
                noiseSeries.Name = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                    "steCaption_ChromPreprocessingParameter_Chart_Noise", "Noise");
                GetMinMax(noiseSeries, out minY, out maxY, out minX, out maxX);
                // A nearly flat noise curve still gets a usable height, e.g. noise from 4.2 to 4.6
                // gives maxY 5.6.
                if (maxY - minY < 1.0)
                    maxY++;
                yAxisMaxForScaling = maxY;

                // Distortion is rescaled to span from 0 up to the noise maximum so that it can be
                // compared on the noise axis.
                DataSeries chromDistSeries = CreateNormalizedDataSeries(_chart, bestInfo.GetSeries(DataSeriesId.eDistort), yAxisMaxForScaling);
                chromDistSeries.LineStyle.Color = System.Drawing.Color.Green;
                chromDistSeries.Name = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                    "steCaption_ChromPreprocessingParameter_Chart_Distortion", "Chrom. Distortion");                
            }
            else
            {
                DataSeries noiseSeries = CreateDataSeries(_chart, bestInfo.GetSeries(DataSeriesId.eNoise));
                noiseSeries.LineStyle.Color = System.Drawing.Color.Red;
                noiseSeries.Name = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                    "steCaption_ChromPreprocessingParameter_Chart_Noise", "Noise");
                GetMinMax(noiseSeries, out minY, out maxY, out minX, out maxX);
                if (maxY - minY < 1.0)
                    maxY++;
                yAxisMaxForScaling = maxY;
            }

            if (smoothItem.IsConvolution || smoothItem.IsWavelet)
            {
                DataSeries<Double> recommendedSeries = bestInfo.GetSeries(DataSeriesId.eResult);
                if (recommendedSeries != null)
                {
                    DataSeries recSeries = CreateNormalizedDataSeries(_chart, recommendedSeries, yAxisMaxForScaling);
                    recSeries.LineStyle.Color = System.Drawing.Color.DarkBlue;
                    if (smoothItem.IsWavelet)
                        recSeries.Name = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                            "steCaption_ChromPreprocessingParameter_Chart_RecommDenoising", "Recomm. Denoising");
                    else if (smoothItem.IsConvolution)
                        recSeries.Name = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                            "steCaption_ChromPreprocessingParameter_Chart_RecommWidth", "Recomm. Width");                 
                }

                if (smoothItem.IsConvolution)
                {
                    // The recommended width is the X of the first eResult point, used only when
                    // the series has more than one point; otherwise the default of 7 applies.
                    if (recommendedSeries != null && recommendedSeries.Data != null && recommendedSeries.Data.Count > 1)
                        UpdateConvolutionText(chrom, Convert.ToInt32(recommendedSeries.Data[0].X));
                    else
                        UpdateConvolutionText(chrom, null);

                    // Clamps the parameter into the bounds UpdateConvolutionText has just set,
                    // e.g. 1500 with MaxNum 999 becomes 999.
                    if (smoothItem.Parameter < _model.MinNum)
                        smoothItem.Parameter = _model.MinNum;
                    else if (smoothItem.Parameter > _model.MaxNum)
                        smoothItem.Parameter = _model.MaxNum;
                }
                else if (smoothItem.IsWavelet)
                {
                    // Unlike convolution, a single point is enough here.
                    if (recommendedSeries != null && recommendedSeries.Data != null && recommendedSeries.Data.Count > 0)
                        UpdateWaveletText(Convert.ToInt32(recommendedSeries.Data[0].X));
                    else
                        UpdateWaveletText(null);

                    // The recommended percentage replaces any earlier Parameter.
                    smoothItem.Parameter = _model.MinRec;
                }               
            }

            if (smoothItem.IsNoiseCalc)
            {
                // The eDistort series is plotted as the recommended-time curve;
                // CreateNormalizedDataSeries reads its first point, so it must be non-empty.
                DataSeries<Double> recommendedSeries = bestInfo.GetSeries(DataSeriesId.eDistort);

                DataSeries recSeries = CreateNormalizedDataSeries(_chart, recommendedSeries, yAxisMaxForScaling);
                recSeries.LineStyle.Color = System.Drawing.Color.DarkBlue;
                recSeries.Name = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage(
                    "steCaption_ChromPreprocessingParameter_Chart_RecommTime", "Recommended Time");
                
                // Noise start and end are rounded to one decimal, e.g. 12.34 becomes 12.3.
                smoothItem.ToTime = Math.Round(bestInfo.NoiseEnd, 1);
                smoothItem.FromTime = Math.Round(bestInfo.NoiseStart, 1);
            }

            // stretch chart to min-max values
            _chart.XAxisLimits = new float[] { (float)minX, (float)maxX };

            // The Y axis always includes 0 and reaches at least 1, then gets 1/50 of the span as
            // padding at each end: minY 0.5 and maxY 5.6 give 0 to 5.6 padded by 0.112, i.e.
            // -0.112 to 5.712.
            double minimunY = 0.0;
            if (minY < minimunY)
                minimunY = minY;

            double maximumY = 1.0;
            if (maxY > maximumY)
                maximumY = maxY;

            double niceDifference = (maximumY - minimunY) / 50.0;
            _chart.YAxisLimits = new float[]{ (float)(minimunY - niceDifference), (float)(maximumY + niceDifference) };

            // Only PeakPeakNoise gets the peak-to-peak label; every other function is labelled as
            // RMS noise.
            if (smoothItem.SmoothFunction == SmoothFunctionType.PeakPeakNoise)
                _chart.YLabel = MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_Chart_AxisPeakToPeakNoise", "Peak-To-Peak Noise [µV]");
            else
                _chart.YLabel = MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_Chart_AxisRMSNoise", "RMS Noise [µV]");

            if (smoothItem.IsConvolution)
                _chart.XLabel = MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_Chart_AxisWidth", "Smoothing Width [points]");
            else if (smoothItem.IsWavelet)
                _chart.XLabel = MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_Chart_AxisDenoising", "Denoising [%]");
            else if (smoothItem.IsNoiseCalc)
                _chart.XLabel = MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_Chart_AxisTime", "Time [Sec]");

            _chart.ShowDataSeriesLegend = true;
        }

        /// <summary>
        /// Wavelet denoising allows 1 to 99 percent and recommends a single value, since MaxRec is
        /// set equal to MinRec; without a recommendation that value is 1.
        /// </summary>
        private void UpdateWaveletText(int? bestParam)
        {
            _model.MinNum = 1;
            _model.MaxNum = 99;

            if (bestParam != null)
                _model.MinRec = bestParam.Value;
            else
                _model.MinRec = 1;

            _model.MaxRec = _model.MinRec;

            // The bounds are set directly, so the range texts must be refreshed explicitly.
            _model.UpdateText();
        }

        /// <summary>
        /// The maximum width is the chromatogram's point count made odd (1000 becomes 999, 1201
        /// stays); a count of 0 or less falls back to 999.
        /// </summary>
        private void UpdateConvolutionText(Chromatogram chrom, int? bestParam)
        {
            // Max value of parameter: It is always less or equal
            // to the number of points in the Baseline.
            _model.MaxNum = Convert.ToInt32(chrom.DetTraceInfo.ChromStgChan.PointCount);
            if (_model.MaxNum <= 0)
                _model.MaxNum = 999;
            else if (_model.MaxNum % 2 == 0)
                _model.MaxNum -= 1;


            // A missing recommendation becomes 7; the negative checks below then cover a negative
            // value taken from the series.
            if (bestParam != null)
                _model.MinRec = bestParam.Value;
            else
                _model.MinRec = 7;

            // Boxcar keeps MaxRec at its current value; Gaussian and SavitzkyGolay raise it to 101
            // and use 11 as the fallback. SavitzkyGolay also raises the allowed minimum to 5,
            // while other functions keep the current MinNum.
            switch (_model.SmoothItem.SmoothFunction)
            {
                case SmoothFunctionType.Boxcar:
                    {
                        _model.MinRec = (_model.MinRec < 0) ? 7 : _model.MinRec;
                        break;
                    }
                case SmoothFunctionType.Gaussian:
                    {
                        _model.MinRec = (_model.MinRec < 0) ? 11 : _model.MinRec;
                        _model.MaxRec = 101;
                        break;
                    }
                case SmoothFunctionType.SavitzkyGolay:
                    {
                        _model.MinNum = 5;                        
                        _model.MinRec = (_model.MinRec < 0) ? 11 : _model.MinRec;
                        _model.MaxRec = 101;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            _model.UpdateText();
        }

        private void ClearChart()
        {
            _chart.DataCollection.Clear();
            _chart.ClearAllAnnotations();
        }

        /// <summary>
        /// A null source yields an empty chart series whose XData and YData are not set by this
        /// method; otherwise each point is converted from double to float.
        /// </summary>
        internal static DataSeries CreateDataSeries(ChartControl.Chart chart, DataSeries<Double> series)
        {
            DataSeries ds = chart.CreateDataSeries();

            if (series == null)
                return ds;

            ds.XData = new System.Collections.Generic.List<float>();
            ds.YData = new System.Collections.Generic.List<float>();

            for (int i = 0; i < series.Count; i++)
            {
                DataPoint<Double> p1 = series.GetPoint(i);
                ds.XData.Add(Convert.ToSingle(p1.X));
                ds.YData.Add(Convert.ToSingle(p1.Y));
            }

            return ds;
        }

        /// <summary>
        /// Each Y is normalized by Norm against the series' range and multiplied by scaleY. The
        /// range is widened to at least 1, e.g. values from 0 to 0.5 are divided by 1, so 0.25 maps
        /// to 0.25 times scaleY.
        /// </summary>
        internal static DataSeries CreateNormalizedDataSeries(ChartControl.Chart chart, DataSeries<Double> series, double scaleY)
        {
            DataSeries ds = chart.CreateDataSeries();

            ds.XData = new System.Collections.Generic.List<float>();
            ds.YData = new System.Collections.Generic.List<float>();

            double minY, maxY, minX, maxX;
            GetMinMax(series, out minY, out maxY, out minX, out maxX);
            if (maxY - minY < 1.0)
                maxY = minY + 1;

            for (int i = 0; i < series.Count; i++)
            {
                DataPoint<Double> p1 = series.GetPoint(i);
                DataPoint<Double> p2 = Norm(p1, minY, maxY);
                p2.Y = p2.Y * scaleY;
                ds.XData.Add(Convert.ToSingle(p2.X));
                ds.YData.Add(Convert.ToSingle(p2.Y));
            }

            return ds;
        }

        /// <summary>
        /// Enumerable.Min and Max throw InvalidOperationException on an empty list, so the series
        /// needs at least one point.
        /// </summary>
        private static void GetMinMax(DataSeries series, out Double minY, out Double maxY, out Double minX, out Double maxX)
        {
            minY = series.YData.Min();
            maxY = series.YData.Max();
            minX = series.XData.Min();
            maxX = series.XData.Max();
        }

        private static void GetMinMax(DataSeries<Double> series, out Double minY, out Double maxY, out Double minX, out Double maxX)
        {
            // Reads Data[0] to seed the extremes, so the series needs at least one point.
            minY = series.Data[0].Y;
            maxY = series.Data[0].Y;
            minX = series.Data[0].X;
            maxX = series.Data[0].X;

            foreach (DataPoint<Double> p in series.Data)
            {
                if (p.Y > maxY)
                    maxY = p.Y;
                if (p.Y < minY)
                    minY = p.Y;
                if (p.X > maxX)
                    maxX = p.X;
                if (p.X < minX)
                    minX = p.X;
            }
        }

        /// <summary>
        /// Computes (y - |minY|) / (|maxY| - |minY|), keeping X. For example, with minY 2 and maxY
        /// 6, a Y of 4 becomes 0.5.
        /// </summary>
        private static DataPoint<Double> Norm(DataPoint<Double> point, Double minY, Double maxY)
        {
            minY = Math.Abs(minY);
            maxY = Math.Abs(maxY);


            DataPoint<Double> d = new DataPoint<Double>();
            Double y = point.Y;

            d.Y = (y - minY) / (maxY - minY);
            d.X = point.X;
            return d;
        }
    }
}
