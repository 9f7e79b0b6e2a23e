/*
 * Turns a chromatogram into chart content and turns WinForms controls into images. AddChromatogram
 * sets the axis labels, builds one series of time against scaled detector values, then passes the
 * chart and chromatogram by reflection to a non-public static method of ChromatogramService, which
 * adds the annotations. The image path runs ControlToBitmap, then ConvertGDI_To_WPF, then
 * optionally Save, so a filled chart can become a WPF image or a PNG file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using sd = System.Drawing;

using System.Collections.Generic;

using Siemens.MelveTra.GC.GcModel;

using Chart = Siemens.MelveTra.GC.ChartControl.Chart;

using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Threading;


namespace Siemens.MelveTra.GC.Reporting
    {
    public static class ChromEX
        {

        public static void AddAnnotations(Chart chart, Chromatogram c)
            {
                var t = typeof(ChromatogramModule.ChromatogramService);
                // The method is looked up by name at run time. If no non-public static method of
                // that name exists, mi is null and the Invoke below throws NullReferenceException.
                var mi = t.GetMethod("UpdateChromatogramAnnotations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

                mi.Invoke(null, new object[] { chart, c });
            }

        public static Chart AddChromatogram(Chart chart, Chromatogram c)
            {
            chart.XLabel = "Cycle Time (sec)";
            chart.YLabel = c.DetTraceInfo.TraceInfo.YTitle;

            DetTraceInfo d = c.DetTraceInfo;

            // The cast truncates the stored count, and the loop reads TraceData from index 0 to
            // pointCount - 1.
            int pointCount = (int)d.ChromStgChan.PointCount;
            double delay = d.ChromStgChan.Delay;
            double samplePeriod = d.TraceInfo.SamplePeriod;
            double ymultp = d.TraceInfo.YMult;

            List<double> xData = new List<double>(pointCount);
            List<double> yData = new List<double>(pointCount);

            for (int index = 0; index < pointCount; index++)
                {
                double yVal2;
                // Gives each sample's time in seconds. For example, delay 2.0, samplePeriod 0.05
                // and index 10 give 2.5, and a raw value of 300 with YMult 0.01 plots as 3.
                double xVal2 = delay + (samplePeriod * index);
                yVal2 = ymultp * d.ChromStgChan.TraceData[index];
                xData.Add(xVal2);
                yData.Add(yVal2);
                }

            ChartControl.DataSeries ds = chart.CreateDataSeries();
            ds.LineStyle.Color = System.Drawing.Color.Black;
            ds.XData = xData.ConvertAll(x => (float)x);
            ds.YData = yData.ConvertAll(y => (float)y);
            ds.Name = d.TraceInfo.DetName;
            
            // Annotations are added after the trace series has been created on the chart.
            AddAnnotations(chart, c);

            return chart;
            }

        #region ControlToImage

        public static sd.Bitmap ControlToBitmap(System.Windows.Forms.Control c)
            {
            Graphics g = c.CreateGraphics();

            // A zero size would make the Bitmap constructor throw, so an unsized control is
            // resized to 1600 by 1000 before drawing.
            if (c.Width == 0)
                c.Width = 1600;

            if (c.Height == 0)
                c.Height = 1000;
            

            Bitmap bm = new Bitmap(c.Width, c.Height);
            Rectangle r = new Rectangle(0, 0, c.Width, c.Height);

            c.DrawToBitmap(bm, r);

            return bm;
            }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public static BitmapSource ConvertGDI_To_WPF(sd.Bitmap bm)
            {
            // The HBITMAP from GetHbitmap is released once the WPF copy has been made.
            IntPtr handle = bm.GetHbitmap();
            BitmapSource img;
            try
                {
                // The WPF source is a copy, so the GDI handle can be deleted in finally, even when
                // creating the copy fails.
                img = Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
            finally
                {
                DeleteObject(handle);
                }

            return img;
            }

        public static void Save(BitmapSource bms, string filename)
            {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bms));

            // FileMode.Create overwrites any existing file of that name.
            using (var fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Create))
                {
                encoder.Save(fileStream);
                }
            }

        #endregion

    }
}
