/*
 * Draws a rectangle annotation the same way as its base class and adds optional center lines
 * through its middle in CenterLineColor. Hit testing, dragging and bound calculations all come
 * from RectAnnotation; this class adds only the drawing and the center-line settings. By default
 * the vertical line is shown and the horizontal one is hidden.
 */
using System;
using System.Drawing;

namespace Siemens.MelveTra.GC.ChartControl
{
    public class RectAnnotationWithCenterLines : RectAnnotation, IShallowCopy<RectAnnotationWithCenterLines>
    {
        private bool _showVerticalCenterLine = true;
        private bool _showHorizontalCenterLine = false;
        private Color _centerLineColor = Color.Red;

        public RectAnnotationWithCenterLines(Chart parent) : base(parent)
        {
        }

        public RectAnnotationWithCenterLines(Chart parent, bool addToList) : base (parent, addToList)
        {
        }

        public RectAnnotationWithCenterLines(Chart parent, FRect rect) : base(parent, rect)
        {
        }

        public RectAnnotationWithCenterLines(Chart parent, float top, float left,
          float bottom, float right) : base(parent, top, left, bottom, right)
        {
        }

        public bool ShowVerticalCenterLine
        {
            get { return _showVerticalCenterLine; }
            set { _showVerticalCenterLine = value; }
        }

        public bool ShowHorizontalCenterLine
        {
            get { return _showHorizontalCenterLine; }
            set { _showHorizontalCenterLine = value; }
        }

        public Color CenterLineColor
        {
            get { return _centerLineColor; }
            set { _centerLineColor = value; }
        }

        /// <summary>
        /// As in RectAnnotation, the clone shares the chart but joins no RectAnnotationList.
        /// </summary>
        public RectAnnotationWithCenterLines ShallowCopy()
        {
            return (RectAnnotationWithCenterLines)MemberwiseClone();
        }

        /// <summary>
        /// Repeats the base rectangle drawing, then switches pens and draws the center lines with
        /// the same raster operation drawMode, line style and width.
        /// </summary>
        public override void Draw(Graphics g, int drawMode)
        {
            if (!Visible || Parent == null)
            {
                return;
            }

            IntPtr hdc = g.GetHdc();
            IntPtr lineGDI = IntPtr.Zero;
            IntPtr orgGDI = IntPtr.Zero;

            if (Line)
            {
                lineGDI = Win32.CreatePen(LineStyle, LineWidth,
                    Win32.GetColorRef(LineColor));
                orgGDI = Win32.SelectObject(hdc, lineGDI);
            }
            else
            {
                orgGDI = Win32.SelectObject(hdc,
                    Win32.GetStockObject(Win32.StockObjectType.NULL_PEN));
            }

            int prevRop = Win32.SetROP2(hdc, drawMode);

            IntPtr fillGDI = IntPtr.Zero;
            IntPtr orgBrush = IntPtr.Zero;

            if (Fill && drawMode == 13)
            {
                fillGDI = Win32.CreateSolidBrush(Win32.GetColorRef(FillColor));
                orgBrush = Win32.SelectObject(hdc, fillGDI);
            }
            else
            {
                orgBrush = Win32.SelectObject(hdc,
                    Win32.GetStockObject(Win32.StockObjectType.HOLLOW_BRUSH));
            }

            int top, left, bottom, right;

            top = Parent.ToScreenY(Rect.Top, YCoordinateType);
            left = Parent.ToScreenX(Rect.Left, XCoordinateType);
            bottom = Parent.ToScreenY(Rect.Bottom, YCoordinateType);
            right = Parent.ToScreenX(Rect.Right, XCoordinateType);

            // draw.
            Win32.Rectangle(hdc, left, top, right + 1, bottom + 1);

            //  Release first pen.
            if (orgGDI != IntPtr.Zero)
            {
                Win32.SelectObject(hdc, orgGDI);
                // Zeroing the handles stops the final cleanup from reselecting or deleting them a
                // second time when no center line is shown.
                orgGDI = IntPtr.Zero;
            }
            if (lineGDI != IntPtr.Zero)
            {
                Win32.DeleteObject(lineGDI);
                lineGDI = IntPtr.Zero;
            }

            if (ShowHorizontalCenterLine || ShowVerticalCenterLine)
            {
                lineGDI = Win32.CreatePen(LineStyle, LineWidth,
                    Win32.GetColorRef(CenterLineColor));
                // The outline pen has already been put back, so SelectObject returns the device
                // context's original pen here, and the final restore leaves the context as it was
                // found.
                orgGDI = Win32.SelectObject(hdc, lineGDI);
            }
            if (ShowHorizontalCenterLine)
            {
                // Integer midpoint in screen pixels; for example, top 40 and bottom 91 give
                // centerY 65.
                int centerY = (top + bottom) / 2;
                Win32.MoveToEx(hdc, left, centerY, IntPtr.Zero);
                Win32.LineTo(hdc, right, centerY);
            }
            if (ShowVerticalCenterLine)
            {
                // Same integer midpoint between left and right. The brush stays selected, but
                // lines do not use it, and LineTo leaves out its end point.
                int centerX = (left + right) / 2;
                Win32.MoveToEx(hdc, centerX, top, IntPtr.Zero);
                Win32.LineTo(hdc, centerX, bottom);
            }

            // Restore previous Draw mode
            Win32.SetROP2(hdc, prevRop);

            // Restore pen.
            if (orgGDI != IntPtr.Zero)
            {
                Win32.SelectObject(hdc, orgGDI);
            }
            if (lineGDI != IntPtr.Zero)
            {
                Win32.DeleteObject(lineGDI);
            }
            // The brush stayed selected through the center lines, so it is restored only now, and
            // each created object is deleted after the original is back in the device context.
            if (orgBrush != IntPtr.Zero)
            {
                Win32.SelectObject(hdc, orgBrush);
            }
            if (fillGDI != IntPtr.Zero)
            {
                Win32.DeleteObject(fillGDI);
            }

            g.ReleaseHdc(hdc);
        }
    }
}
