/*
 * Draws the relative molar response curve of the current response correction method: molecular
 * weight on the X axis, relative molar response on the Y axis, as one black line with green
 * diamond markers. UpdateData rebuilds the series from the peak array's linearization and
 * subscribes to that array's ListChanged event, so adding, deleting or changing a peak redraws the
 * chart. The subscription is moved when the method's array is replaced and removed when the window
 * handle is destroyed.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using System.ComponentModel;
using System.Drawing;
using Common;
namespace Siemens.MelveTra.GC.SimDisModule
{
    public class RelativeMolarResponseChart : SimDisChartBase
    {
        /// <summary>
        /// The peak array currently subscribed to, kept so the handler can be detached from it
        /// before a new array is taken or when the handle is destroyed.
        /// </summary>
        ResponseCorrPeakArray _responseCorrPeakArray;

        public RelativeMolarResponseChart()
        {
            UpdateData();
        }

        public override void UpdateData()
        {
            base.UpdateData();
            // When the method or its peak array is null the whole block is skipped, so the
            // previous series and titles stay on the chart.
            if ((SimDisView.ResponseCorrMethod != null) && (SimDisView.ResponseCorrMethod.ResponseCorrPeakArray != null))
            {
                if (_responseCorrPeakArray != null)
                {
                    // Detaching first keeps a repeated UpdateData on the same array from adding a
                    // second handler, which would redraw twice for each change.
                    _responseCorrPeakArray.ListChanged -= _responseCorrPeakArray_ListChanged;

                }
                _responseCorrPeakArray = SimDisView.ResponseCorrMethod.ResponseCorrPeakArray;
                _responseCorrPeakArray.ListChanged += _responseCorrPeakArray_ListChanged;

                Title = "Relative Molar Response Curve";
                XLabel = "Molecular Weight [g/mol]";
                YLabel = "Relative molar response";

                DataCollection.Clear();
                DataSeries dsCurve = CreateDataSeries();
                dsCurve.LineStyle.Color = Color.Black;
                dsCurve.SymbolStyle.Visible = true;
                dsCurve.SymbolStyle.Shape = PointShape.Diamond;
                dsCurve.SymbolStyle.FillColor = Color.Green;

                List<double> mws = new List<double>();
                List<double> rfs = new List<double>();
                // GetLinearization fills the two lists as X and Y values of the same points; the
                // chart stores them as float.
                _responseCorrPeakArray.GetLinearization(mws, rfs);
                dsCurve.XData = mws.ConvertAll(v => (float)v);
                dsCurve.YData = rfs.ConvertAll(v => (float)v);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (_responseCorrPeakArray != null)
            {
                _responseCorrPeakArray.ListChanged -= _responseCorrPeakArray_ListChanged;
            }
            base.OnHandleDestroyed(e);
        }

        void _responseCorrPeakArray_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // Other change types, such as a reset or a moved item, do not redraw.
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemChanged:
                    UpdateData();
                    break;
            }
        }

    } //end of class RelativeMolarResponseChart
}
