/*
 * Draws a small marker anchored at a data-space point of a Chart, and lets the user hit it and
 * drag it. GetBoundRect turns the anchor into a screen box sized by Size and shifted by the
 * alignment. Both Draw methods, the cursor logic and the hit test build the shape from that box's
 * top-left corner. A drag calls SaveOldCoordinate once and then calls Offset with the total delta
 * from that snapshot, while GetOldBoundRect reports the box at the saved anchor.
 */
using System;
using System.Drawing;

namespace Siemens.MelveTra.GC.ChartControl
{
    public class PointAnnotation : AnnotationBase, IShallowCopy<PointAnnotation>
    {
        /// <summary>
        /// Anchor in the chart's data units, converted to pixels by Parent.ToScreenX and ToScreenY
        /// using the annotation's coordinate types.
        /// </summary>
        private float _x;
        private float _y;
        /// <summary>
        /// Size is in pixels: it is added straight to screen coordinates and becomes the marker's
        /// width, its height, or both.
        /// </summary>
        private int _size = 10;
        private SizeMode _sizeMode;
        private PointShape _shape = PointShape.Diamond;
        private HorizontalAlign _horizontalAlign = HorizontalAlign.Center;
        private VerticalAlign _verticalAlign = VerticalAlign.Center;
        /// <summary>
        /// Anchor snapshot written by SaveOldCoordinate and read by Offset and GetOldBoundRect, so
        /// it only means something after that call.
        /// </summary>
        private float _oldX;
        private float _oldY;

        /// <summary>
        /// Every constructor goes through the Parent setter, so a new marker is added to its
        /// chart's PointAnnotationList at once.
        /// </summary>
        public PointAnnotation(Chart parent)
        {
            Parent = parent;
        }
        public PointAnnotation(Chart parent, float x, float y)
        {
            Parent = parent;
            _x = x;
            _y = y;
        }
        public PointAnnotation(Chart parent, float x, float y, PointShape shape)
        {
            Parent = parent;
            _x = x;
            _y = y;
            _shape = shape;
        }

        #region Properties
        public float X
        {
            get { return _x; }
            set { _x = value; }
        }

        public float Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }
		
		public SizeMode SizeMode
        {
            get { return _sizeMode; }
            set { _sizeMode = value; }
        }

        public PointShape Shape
        {
            get { return _shape; }
            set { _shape = value; }
        }
		
		public HorizontalAlign HorizontalAlign
        {
            get { return _horizontalAlign; }
            set { _horizontalAlign = value; }
        }

        public VerticalAlign VerticalAlign
        {
            get { return _verticalAlign; }
            set { _verticalAlign = value; }
        }

        public override Chart Parent
        {
            get { return _parent; }
            // Moves the marker between charts: it leaves the old chart's PointAnnotationList and
            // joins the new one. The Contains checks keep it from being listed twice, and
            // assigning the same chart again does nothing.
            set
            {
                if (_parent != value)
                {
                    if (_parent != null && _parent.PointAnnotationList.Contains(this))
                    {
                        _parent.PointAnnotationList.Remove(this);
                    }
                    _parent = value;
                    if (_parent != null && !_parent.PointAnnotationList.Contains(this))
                    {
                        _parent.PointAnnotationList.Add(this);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// MemberwiseClone copies the fields without running the Parent setter, so the copy refers
        /// to the same chart but is not in its PointAnnotationList.
        /// </summary>
        public PointAnnotation ShallowCopy()
        {
            return (PointAnnotation)MemberwiseClone();
        }

        #region Draw
        /// <summary>
        /// Uses GDI+ with the caller's pen and brush instead of the marker's own colors. Line
        /// shapes run Size pixels right or down from the box's top-left corner. The diamond joins
        /// the midpoints of the box's sides and is outlined only when Line is set and filled only
        /// when Fill is set, each with a non-null tool.
        /// </summary>
        public void Draw(Graphics g, Pen pen, Brush brush)
        {
            Rectangle boundRect = GetBoundRect();
            // GetBoundRect already adds the screen offsets.
            Point basePoint = new Point(boundRect.Left, boundRect.Top);
            int halfSize = GetHalfSize();

            switch (Shape)
            {
            case PointShape.HorizontalLine:
                g.DrawLine(pen, basePoint.X, basePoint.Y, basePoint.X + Size, basePoint.Y);
                break;
            case PointShape.VerticalLine:
                g.DrawLine(pen, basePoint.X, basePoint.Y, basePoint.X, basePoint.Y + Size);
                break;
            case PointShape.Diamond:
                // Example: Size 10 and base point (100, 50) give halfSize 5 and vertices (100,
                // 55), (105, 50), (110, 55), (105, 60).
                Point[] diamondPoints = new Point[4];
                diamondPoints[0].X = basePoint.X;
                diamondPoints[0].Y = basePoint.Y + halfSize;
                diamondPoints[1].X = basePoint.X + halfSize;
                diamondPoints[1].Y = basePoint.Y;
                diamondPoints[2].X = basePoint.X + Size;
                diamondPoints[2].Y = basePoint.Y + halfSize;
                diamondPoints[3].X = basePoint.X + halfSize;
                diamondPoints[3].Y = basePoint.Y + Size;

                if (Line && pen != null)
                {
                    g.DrawPolygon(pen, diamondPoints);
                }
                if (Fill && brush != null)
                {
                    g.FillPolygon(brush, diamondPoints);
                }
                break;
            }
        }

        public override void Draw(Graphics g, int drawMode)
        {
            if (!Visible || Parent == null)
            {
                return;
            }

            // Between GetHdc and ReleaseHdc the Graphics must not be used for GDI+ drawing. Every
            // object selected into hdc below is put back before the release.
            IntPtr hdc = g.GetHdc();
            IntPtr lineGDI = IntPtr.Zero;
            IntPtr orgGDI = IntPtr.Zero;

            // Without Line the stock null pen is selected, so a diamond can still be filled with
            // no outline drawn.
            if (Line)
            {
                lineGDI = Win32.CreatePen(LineStyle, LineWidth, Win32.GetColorRef(LineColor));
                orgGDI = Win32.SelectObject(hdc, lineGDI);
            }
            else
            {
                orgGDI = Win32.SelectObject(hdc, Win32.GetStockObject(Win32.StockObjectType.NULL_PEN));
            }

            int prevRop = Win32.SetROP2(hdc, drawMode);

            // 设置裁剪区域
            IntPtr rgn = IntPtr.Zero;
            // Clips drawing to the chart's axis rectangle, so a marker near an edge is cut off
            // there. GDI keeps its own copy of the selected region, which is why the region can be
            // deleted once clipping is removed.
            rgn = Win32.CreateRectRgn(
                Parent.ScreenAxisLeft,
                Parent.ScreenAxisTop,
                Parent.ScreenAxisRight,
                Parent.ScreenAxisBottom);
            Win32.SelectClipRgn(hdc, rgn);

            IntPtr fillGDI = IntPtr.Zero;
            IntPtr orgBrush = IntPtr.Zero;

            // Only the diamond selects a brush. A solid fill is used only when Fill is set and
            // drawMode is 13; any other case gets the hollow brush. For line shapes orgBrush stays
            // zero and nothing is restored.
            if (Shape != PointShape.HorizontalLine && Shape != PointShape.VerticalLine)
            {
                if (Fill && drawMode == 13)
                {
                    fillGDI = Win32.CreateSolidBrush(Win32.GetColorRef(FillColor));
                    orgBrush = Win32.SelectObject(hdc, fillGDI);
                }
                else
                {
                    orgBrush = Win32.SelectObject(hdc, Win32.GetStockObject(Win32.StockObjectType.HOLLOW_BRUSH));

                }
            }

            // draw
            Rectangle boundRect = GetBoundRect();
            Point basePoint = new Point(boundRect.Left, boundRect.Top);
            int halfSize = GetHalfSize();

            switch (Shape)
            {
            case PointShape.HorizontalLine:
                Win32.MoveToEx(hdc, basePoint.X, basePoint.Y, IntPtr.Zero);
                Win32.LineTo(hdc, basePoint.X + Size, basePoint.Y);
                break;
            case PointShape.VerticalLine:
                Win32.MoveToEx(hdc, basePoint.X, basePoint.Y, IntPtr.Zero);
                Win32.LineTo(hdc, basePoint.X, basePoint.Y + Size);
                break;
            case PointShape.Diamond:
                // Five points, the last repeating the first; Polygon outlines with the selected
                // pen and fills with the selected brush.
                Win32.POINT[] tagPoints = new Win32.POINT[5];
                tagPoints[0].x = basePoint.X;
                tagPoints[0].y = basePoint.Y + halfSize;
                tagPoints[1].x = basePoint.X + halfSize;
                tagPoints[1].y = basePoint.Y;
                tagPoints[2].x = basePoint.X + Size;
                tagPoints[2].y = basePoint.Y + halfSize;
                tagPoints[3].x = basePoint.X + halfSize;
                tagPoints[3].y = basePoint.Y + Size;
                tagPoints[4] = tagPoints[0];
                Win32.Polygon(hdc, tagPoints, 5);
                break;
            }

            // 清除剪裁区域
            Win32.SelectClipRgn(hdc, IntPtr.Zero);
            if (rgn != IntPtr.Zero)
            {
                Win32.DeleteObject(rgn);
            }

            // Restores the raster operation and reselects the original pen and brush before
            // deleting the created ones, because a GDI object should not be deleted while it is
            // still selected into a device context.
            Win32.SetROP2(hdc, prevRop);

            if (orgGDI != IntPtr.Zero)
            {
                Win32.SelectObject(hdc, orgGDI);
            }
            if (orgBrush != IntPtr.Zero)
            {
                Win32.SelectObject(hdc, orgBrush);
            }
            if (lineGDI != IntPtr.Zero)
            {
                Win32.DeleteObject(lineGDI);
            }
            if (fillGDI != IntPtr.Zero)
            {
                Win32.DeleteObject(fillGDI);
            }

            g.ReleaseHdc(hdc);
        }
        #endregion

        #region IAnnotation methods
        public override void DrawHandles(Graphics g)
        {
        }

        /// <summary>
        /// Sets a cursor only when the marker is visible, can move along at least one axis, and the
        /// pixel hits its shape. The cursor chosen depends on which axes can move. Returns false
        /// when no cursor was set, which includes a failed LoadCursor.
        /// </summary>
        public override bool SetCursor(int x, int y)
        {
            if (Visible && (XMovable || YMovable))
            {
                if (PointOnPoint(x, y))
                {
                    IntPtr hCursor = IntPtr.Zero;
                    if (XMovable && YMovable)
                    {
                        hCursor = Win32.LoadCursor(IntPtr.Zero, 32646);
                    }
                    else if (XMovable)
                    {
                        hCursor = Win32.LoadCursor(IntPtr.Zero, Win32.IDC_SIZEWE);
                    }
                    else
                    {
                        hCursor = Win32.LoadCursor(IntPtr.Zero, Win32.IDC_SIZENS);
                    }

                    if (hCursor != IntPtr.Zero)
                    {
                        Win32.SetCursor(hCursor);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Any hit is reported as Middle, the one part Offset moves. Hits go through PointOnPoint,
        /// so only a diamond can be hit.
        /// </summary>
        public override LocationOnAnnotation HitTest(int x, int y)
        {
            if (AllowHitTest)
            {
                if (PointOnPoint(x, y))
                {
                    return LocationOnAnnotation.Middle;
                }
            }
            return LocationOnAnnotation.NotOnAnnotation;
        }

        public override void SaveOldCoordinate()
        {
            _oldX = _x;
            _oldY = _y;
        }

        /// <summary>
        /// Returns false with an empty rectangle when there is no chart.
        /// </summary>
        public override bool GetOldBoundRect(out Rectangle rect)
        {
            if (Parent == null)
            {
                rect = new Rectangle();
                return false;
            }

            // The bounds at the saved anchor, measured in the same way as GetBoundRect.
            float x = _x;
            float y = _y;
            _x = _oldX;
            _y = _oldY;
            rect = GetBoundRect();
            _x = x;
            _y = y;
            return true;
        }

        /// <summary>
        /// Like the other annotations, the move is absolute from the point saved by
        /// SaveOldCoordinate. Only Middle moves a point, the one location HitTest reports.
        /// </summary>
        public override void Offset(float deltaX, float deltaY, LocationOnAnnotation draggingLocation)
        {
            if (draggingLocation == LocationOnAnnotation.Middle)
            {
                _x = _oldX + deltaX;
                _y = _oldY + deltaY;
            }
        }

        /// <summary>
        /// Parent must be set, because it is dereferenced without a check.
        /// </summary>
        public override Rectangle GetBoundRect(bool includeHandles)
        {
            int screenX = Parent.ToScreenX(_x, XCoordinateType), screenY = Parent.ToScreenY(_y, YCoordinateType);
            screenX += XScreenOffset; screenY += YScreenOffset;

            // The box starts with zero size at the anchor pixel. A horizontal line gets only a
            // width, a vertical line only a height, and the diamond or any other shape a Size by
            // Size square.
            Rectangle boundRect = new Rectangle(screenX, screenY, 0, 0);

            switch (Shape)
            {
            case PointShape.HorizontalLine:
                boundRect.Width = Size;
                break;
            case PointShape.VerticalLine:
                boundRect.Height = Size;
                break;
            case PointShape.Diamond:
            default:
                boundRect.Width = Size;
                boundRect.Height = Size;
                break;
            }

            // Math.Round rounds halves to even, so a width of 5 gives 2 and a width of 7 gives 4.
            // Example: anchor at pixel (200, 100), no offsets, Diamond Size 10, centered both ways
            // gives the box (195, 95, 10, 10).
            int halfWidth = (int)Math.Round(boundRect.Width * 0.5);
            int halfHeight = (int)Math.Round(boundRect.Height * 0.5);

            // An alignment without a case leaves the anchor on the box's left or top edge. Right
            // and Bottom move the box so the anchor sits on its far edge.
            switch (HorizontalAlign)
            {
            case HorizontalAlign.Center:
                boundRect.X -= halfWidth;
                break;
            case HorizontalAlign.Right:
                boundRect.X -= boundRect.Width;
                break;
            }
            switch (VerticalAlign)
            {
            case VerticalAlign.Center:
                boundRect.Y -= halfHeight;
                break;
            case VerticalAlign.Bottom:
                boundRect.Y -= boundRect.Height;
                break;
            }

            return boundRect;
        }
        #endregion
        /// <summary>
        /// Rounds halves to even: Size 5 gives 2, Size 7 gives 4 and Size 10 gives 5.
        /// </summary>
        private int GetHalfSize()
        {
            return (int)Math.Round(Size * 0.5);
        }

        /// <summary>
        /// Builds the same diamond the Draw methods use and asks FPolygon whether the pixel lies
        /// inside it. Both line shapes leave rtn false, so they are never hit.
        /// </summary>
        private bool PointOnPoint(int x, int y)
        {
            bool rtn = false;
            Rectangle boundRect = GetBoundRect();
            Point basePoint = new Point(boundRect.Left, boundRect.Top);
            // Adding 0.5 and truncating rounds halves up, so Size 5 gives 3 and Size 10 gives 5.
            int halfSize = (int)((float)Size * 0.5 + 0.5);
            switch (Shape)
            {
            case PointShape.Diamond:
                FPoint[] polygon = new FPoint[5];

                polygon[0].X = basePoint.X;
                   polygon[0].Y = basePoint.Y + halfSize;
                polygon[1].X = basePoint.X + halfSize;
                polygon[1].Y = basePoint.Y;
                polygon[2].X = basePoint.X + Size;
                polygon[2].Y = basePoint.Y + halfSize;
                polygon[3].X = basePoint.X + halfSize;
                polygon[3].Y = basePoint.Y + Size;
                polygon[4] = polygon[0];

                FPolygon p = new FPolygon(polygon);
                // The closing point repeats the first. FPolygon's edge loop still works, because
                // that zero-length edge never crosses the ray.
                rtn = p.Contains(new FPoint(x, y));
                break;
            case PointShape.VerticalLine:
                break;
            }
            return rtn;
        }
    }
}
