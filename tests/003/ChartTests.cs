/*
 * Exercises the Chart control's zoom history, data cursor, annotation hit testing and dragging,
 * and rendering, each time on a fresh 400 by 300 chart from NewChart that holds the line y = x
 * over 0..100. ScreenX and ScreenY map a data value to a pixel with the same linear mapping
 * between DataAxisRect and the screen axis bounds that the chart exposes, so tests can aim hit
 * tests and pixel reads at known data points. X reads the visible X range back as a pair for one
 * assert. Rendering tests draw into bitmaps and check the colour of single pixels.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Siemens.MelveTra.GC.ChartControl;
using Xunit;

namespace Tests.ChartControl
{
    public class ChartTests
    {
        // A 400 x 300 chart with one series: x = 0..100, y = x.
        private static Chart NewChart()
        {
            var chart = new Chart();
            chart.Size = new Size(400, 300);
            DataSeries ds = chart.CreateDataSeries();
            // Range(0, 101) yields 0..100 inclusive, so the data spans exactly the 0..100 that the
            // first zoom assert reads back as the full X range.
            ds.XData = Enumerable.Range(0, 101).Select(i => (float)i).ToList();
            ds.YData = Enumerable.Range(0, 101).Select(i => (float)i).ToList();
            return chart;
        }

        private static int ScreenX(Chart c, float x)
        {
            // Linear interpolation rounded to the nearest pixel: with the range 0..100, x = 25
            // lands a quarter of the axis width right of ScreenAxisLeft.
            return c.ScreenAxisLeft + (int)System.Math.Round((c.ScreenAxisRight - c.ScreenAxisLeft) * (x - c.DataAxisRect.Left) / c.DataAxisRect.Width);
        }

        private static int ScreenY(Chart c, float y)
        {
            // Screen Y grows downward, so the offset is subtracted from ScreenAxisBottom: y equal
            // to DataAxisRect.Bottom maps to ScreenAxisBottom, and larger values map to smaller
            // pixel rows.
            return c.ScreenAxisBottom - (int)System.Math.Round((c.ScreenAxisBottom - c.ScreenAxisTop) * (y - c.DataAxisRect.Bottom) / c.DataAxisRect.Height);
        }

        private static float[] X(Chart chart)
        {
            return new[] { chart.DataAxisRect.Left, chart.DataAxisRect.Right };
        }

        [Fact]
        public void ZoomHistoryStepsBackAndForwardAndANewViewDropsTheForwardPart()
        {
            Chart chart = NewChart();
            Assert.Equal(new[] { 0f, 100f }, X(chart));

            chart.ZoomIn();
            chart.ZoomIn();
            // Each ZoomIn halves the width about the centre: 0..100, then 25..75, then 37.5..62.5,
            // and each view is added to the history.
            Assert.Equal(new[] { 37.5f, 62.5f }, X(chart));

            chart.ZoomBack();
            Assert.Equal(new[] { 25f, 75f }, X(chart));
            chart.ZoomBack();
            chart.ZoomBack(); // already at the full range
            Assert.Equal(new[] { 0f, 100f }, X(chart));
            // History is 0..100, 25..75, 37.5..62.5; stepping forward from the first entry
            // reapplies 25..75.
            chart.ZoomForward();
            Assert.Equal(new[] { 25f, 75f }, X(chart));

            // A new view after stepping back replaces 37.5..62.5 as the next entry.
            chart.ZoomOut();
            Assert.Equal(new[] { 0f, 100f }, X(chart));
            chart.ZoomBack();
            Assert.Equal(new[] { 25f, 75f }, X(chart));
            // ZoomOut from 25..75 doubled to 0..100 and replaced the last entry, so the history is
            // now 0..100, 25..75, 0..100; the second ZoomForward finds no later entry and the view
            // stays at 0..100.
            chart.ZoomForward();
            chart.ZoomForward();
            Assert.Equal(new[] { 0f, 100f }, X(chart));

            chart.ZoomInX();
            chart.ZoomToFull();
            chart.ZoomBack();
            // Stepping back after ZoomToFull does not return to the view that ZoomInX made; the
            // assert reads the full range.
            Assert.Equal(new[] { 0f, 100f }, X(chart));
        }

        [Fact]
        public void DataCursorIsTakenOnlyStrictlyInsideThePlotOnItsOwnAxis()
        {
            Chart chart = NewChart();
            // Only the X cursor is active, so the Y assignment below must be ignored.
            chart.DataCursorType = DataCursorType.X;
            var changes = new List<string>();
            chart.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            int quarter = chart.ScreenAxisLeft + (chart.ScreenAxisRight - chart.ScreenAxisLeft) / 4;
            chart.ScreenCursorX = quarter;
            Assert.Equal(quarter, chart.ScreenCursorX);
            // A quarter of the plot width is data value 25; the 24..26 range allows for the pixel
            // rounding of the cursor.
            Assert.InRange(chart.ScreenToDataX(chart.ScreenCursorX), 24f, 26f);

            chart.ScreenCursorX = chart.ScreenAxisLeft; // the axis line itself
            chart.ScreenCursorY = (chart.ScreenAxisTop + chart.ScreenAxisBottom) / 2; // no Y cursor
            Assert.Equal(quarter, chart.ScreenCursorX);
            // Only the first, accepted assignment raises PropertyChanged; the rejected edge and Y
            // assignments raise nothing.
            Assert.Equal(new[] { "ScreenCursorX" }, changes.ToArray());
        }

        [Fact]
        public void CursorPushedPastTheBottomOrRightEdgeScrollsTheViewKeepingItsSize()
        {
            Chart chart = NewChart();
            FRect full = chart.DataAxisRect;
            // After ZoomIn the view is half the full range on each axis, so its size can be
            // compared with the full rectangle saved before it.
            chart.ZoomIn();
            chart.DataCursorType = DataCursorType.Both;

            // One pixel inside the plot, because a cursor on the axis line itself is refused, as
            // the previous test shows.
            chart.ScreenCursorY = chart.ScreenAxisBottom - 1;
            chart.MoveYCursor(5);
            // Moving the cursor 5 pixels past the bottom scrolls the view down until its bottom
            // meets the full range's bottom, while its height stays half the full height.
            Assert.Equal(new[] { full.Bottom, full.Bottom + full.Height / 2 }, new[] { chart.DataAxisRect.Bottom, chart.DataAxisRect.Top });

            chart.ScreenCursorX = chart.ScreenAxisRight - 1;
            chart.MoveXCursor(5);
            // Likewise to the right: 25..75 becomes 50..100, ending at the full right edge with
            // the same width of 50.
            Assert.Equal(new[] { 50f, 100f }, X(chart));
        }

        [Fact]
        public void RectAnnotationHitTestPrefersCornersThenEdgesAndADragKeepsItNormalised()
        {
            Chart chart = NewChart();
            // The asserts read these arguments as top 60, left 20, bottom 40, right 80.
            var rect = new RectAnnotation(chart, 60f, 20f, 40f, 80f);
            rect.HitTestEnabled = rect.XMovable = rect.YMovable = true;
            int left = ScreenX(chart, 20f), right = ScreenX(chart, 80f);
            // Top uses the larger data value because it maps to the smaller pixel row.
            int top = ScreenY(chart, 60f), bottom = ScreenY(chart, 40f);

            // A point on two edges at once is reported as the corner, not as either edge.
            Assert.Equal(LocationOnAnnotation.TopLeft, rect.HitTest(left, top));
            Assert.Equal(LocationOnAnnotation.Left, rect.HitTest(left, (top + bottom) / 2));
            Assert.Equal(LocationOnAnnotation.Bottom, rect.HitTest((left + right) / 2, bottom));
            Assert.Equal(LocationOnAnnotation.Middle, rect.HitTest((left + right) / 2, (top + bottom) / 2));
            // Twenty pixels right of the right edge is outside every corner, edge and the
            // interior.
            Assert.Equal(LocationOnAnnotation.NotOnAnnotation, rect.HitTest(right + 20, top));

            // Dragging the left edge 70 units right crosses the right edge.
            rect.SaveOldCoordinate();
            rect.Offset(70f, 0f, LocationOnAnnotation.Left);
            Assert.Equal(new[] { 20f, 80f }, new[] { rect.Rect.Left, rect.Rect.Right }); // width would be <= 0: ignored
            // Moving the top from 60 down by 30 gives 30, below the bottom at 40; here the edges
            // are swapped to top 40, bottom 30 rather than the move being ignored as the
            // horizontal one was.
            rect.Offset(0f, -30f, LocationOnAnnotation.TopLeft);
            Assert.Equal(new[] { 40f, 30f }, new[] { rect.Rect.Top, rect.Rect.Bottom });
        }

        [Fact]
        public void PointAnnotationWithAScreenOffsetIsDrawnWhereItIsHit()
        {
            Chart chart = NewChart();
            var point = new PointAnnotation(chart, 50f, 50f);
            point.HitTestEnabled = true;
            point.FillColor = Color.Red;
            point.XScreenOffset = 30;
            point.YScreenOffset = 20;
            // The bound rectangle already includes the screen offsets, so its centre is where the
            // point is drawn.
            Rectangle bound = point.GetBoundRect(false);
            int x = bound.Left + bound.Width / 2, y = bound.Top + bound.Height / 2;
            Assert.Equal(LocationOnAnnotation.Middle, point.HitTest(x, y));

            // Through the device context and through GDI+.
            for (int pass = 0; pass < 2; pass++)
                using (var bmp = new Bitmap(400, 300))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        if (pass == 0) point.Draw(g, 13);
                        else point.Draw(g, null, Brushes.Red);
                    }
                    // The centre of the bound is red on both paths.
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(x, y).ToArgb());
                    // One more offset step away is still white, which shows that the offset is
                    // applied once and not twice.
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(x + 30, y + 20).ToArgb());
                }
        }

        [Fact]
        public void SeriesSymbolsTakeTheirShapeFillAndBorder()
        {
            // Three points on y = x with 20-pixel symbols: (x-6, y-6) lies inside a circle of the
            // symbol's size but outside its diamond, and off the line.
            Chart chart = NewChart();
            DataSeries ds = chart.DataCollection[0];
            ds.XData = new List<float> { 0f, 50f, 100f };
            ds.YData = new List<float> { 0f, 50f, 100f };
            ds.SymbolStyle.Visible = true;
            ds.SymbolStyle.Size = 20;
            ds.SymbolStyle.FillColor = Color.Blue;
            ds.SymbolStyle.BorderStyle.Color = Color.Red;
            ds.SymbolStyle.BorderStyle.Thickness = 2f;
            // Pixel of the middle point (50, 50); the symbol is 20 pixels, so 10 pixels in each
            // direction.
            int x = ScreenX(chart, 50f), y = ScreenY(chart, 50f);
            // Each call renders the whole chart into a new bitmap, so a style change made between
            // calls shows in the next pixel read.
            System.Func<int, int, int> draw = (dx, dy) =>
            {
                using (var bmp = new Bitmap(400, 300))
                {
                    chart.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 300));
                    return bmp.GetPixel(x + dx, y + dy).ToArgb();
                }
            };
            // Five pixels above the centre lies inside the symbol and shows the fill; ten above
            // lies on its edge and shows the 2-pixel red border.
            Assert.Equal(Color.Blue.ToArgb(), draw(0, -5));
            Assert.Equal(Color.Red.ToArgb(), draw(0, -10));
            // For (-6, -6), |dx| + |dy| = 12 exceeds the diamond's half-diagonal of 10, while the
            // distance of about 8.5 stays within a circle of radius 10.
            Assert.NotEqual(Color.Blue.ToArgb(), draw(-6, -6));

            ds.SymbolStyle.Fill = false;
            // With Fill off the interior is no longer blue, but the border is still drawn.
            Assert.NotEqual(Color.Blue.ToArgb(), draw(0, -5));
            Assert.Equal(Color.Red.ToArgb(), draw(0, -10));

            ds.SymbolStyle.Shape = PointShape.VerticalLine;
            // A vertical line symbol draws in the border colour through the centre column, so the
            // pixel directly above is red and the one to its left is not.
            Assert.Equal(Color.Red.ToArgb(), draw(0, -5));
            Assert.NotEqual(Color.Red.ToArgb(), draw(-5, -5));
        }

        [Fact]
        public void ChartDrawsTheSeriesAndItsLabels()
        {
            Chart chart = NewChart();
            chart.Title = "T";
            using (var bmp = new Bitmap(400, 300))
            {
                chart.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 300));
                int x = ScreenX(chart, 50f), y = ScreenY(chart, 50f);
                // Checks three rows around (50, 50) for a pixel with strong green and weak red,
                // allowing one pixel of rounding in either direction.
                bool lineNear = Enumerable.Range(-1, 3).Any(d => bmp.GetPixel(x, y + d).G > 100 && bmp.GetPixel(x, y + d).R < 100);
                Assert.True(lineNear, "series pixel at (50, 50)");
                // Tick labels are drawn through GDI text below the X axis.
                int dark = 0;
                // Counts dark pixels (brightness below 0.4) in a band 6 to 20 pixels below the X
                // axis across the plot width; more than 20 means text was drawn there.
                for (int px = chart.ScreenAxisLeft; px < chart.ScreenAxisRight; px++)
                    for (int py = chart.ScreenAxisBottom + 6; py < chart.ScreenAxisBottom + 20; py++)
                        if (bmp.GetPixel(px, py).GetBrightness() < 0.4f) dark++;
                Assert.True(dark > 20, "label pixels: " + dark);
            }
        }
    }
}
