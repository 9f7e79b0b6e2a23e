/*
 * Keeps a rectangle in chart data units and lets the user draw it, hit it, and resize or move it
 * by its corners, edges or body. Hit testing converts the edges to screen pixels on every call. It
 * checks corners first, then edge strips HandleSize wide, then the interior, so overlapping zones
 * go to the most specific part. A drag works from a snapshot: SaveOldCoordinate stores the four
 * edges, and each Offset rebuilds them from that snapshot plus the total delta. GetBoundRect and
 * GetOldBoundRect give the current and saved screen areas.
 */
using System;
using System.Drawing;

namespace Siemens.MelveTra.GC.ChartControl
{
    public class RectAnnotation : AnnotationBase, IShallowCopy<RectAnnotation>
    {
        /// <summary>
        /// Edges in data units; their screen positions are recomputed from them on every draw and
        /// hit test.
        /// </summary>
        private FRect _rect = new FRect();
        /// <summary>
        /// Edge snapshot written by SaveOldCoordinate and read by Offset and GetOldBoundRect.
        /// </summary>
        private float _oldTop, _oldLeft, _oldBottom, _oldRight;

        public RectAnnotation(Chart parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// _addToList is set before Parent because the Parent setter reads it to decide whether to
        /// join the chart's RectAnnotationList. With false, the annotation gets a chart but stays
        /// out of that list.
        /// </summary>
        public RectAnnotation(Chart parent, bool addToList)
        {
            _addToList = addToList;
            Parent = parent;
        }

        public RectAnnotation(Chart parent, FRect rect)
        {
            Parent = parent;
            _rect = rect;
        }

        public RectAnnotation(Chart parent, float top, float left,
            float bottom, float right)
        {
            Parent = parent;
            _rect.Top = top;
            _rect.Left = left;
            _rect.Bottom = bottom;
            _rect.Right = right;
        }

        #region Properties
        public FRect Rect
        {
            get { return _rect; }
            set { _rect = value; }
        }

        public override Chart Parent
        {
            get { return _parent; }
            // Leaving the old chart's list happens whatever _addToList says, but joining the new
            // list needs _addToList. The Contains check keeps the list free of duplicates.
            set
            {
                if (_parent != value)
                {
                    if (_parent != null && _parent.RectAnnotationList.Contains(this))
                    {
                        _parent.RectAnnotationList.Remove(this);
                    }
                    _parent = value;
                    if (_addToList && _parent != null && !_parent.RectAnnotationList.Contains(this))
                    {
                        _parent.RectAnnotationList.Add(this);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// MemberwiseClone does not run the Parent setter, so the clone shares the chart but is not
        /// added to its RectAnnotationList.
        /// </summary>
        public RectAnnotation ShallowCopy()
        {
            return (RectAnnotation)MemberwiseClone();
        }

        #region Draw
        /// <summary>
        /// Draws with raw GDI using LineColor, LineWidth, LineStyle and FillColor and the raster
        /// operation drawMode. Unlike the point marker, it sets no clip region.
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

            // A solid fill is used only when Fill is set and drawMode is 13; otherwise the hollow
            // brush leaves the inside unpainted and only the outline is drawn.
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

            // Left and right use the X conversion, top and bottom the Y conversion. Win32
            // Rectangle leaves out its right and bottom coordinates, so the +1 below makes the box
            // cover the pixels at right and bottom.
            top = Parent.ToScreenY(_rect.Top, YCoordinateType);
            left = Parent.ToScreenX(_rect.Left, XCoordinateType);
            bottom = Parent.ToScreenY(_rect.Bottom, YCoordinateType);
            right = Parent.ToScreenX(_rect.Right, XCoordinateType);

            // draw.
            Win32.Rectangle(hdc, left, top, right + 1, bottom + 1);

            // Restore previous Draw mode
            Win32.SetROP2(hdc, prevRop);

            // Restore pen.
            if (orgGDI != IntPtr.Zero)
            {
                // The original pen and brush go back into the device context before the created
                // objects are deleted.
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

        /// <summary>
        /// Draws eight handles, at the four corners and the four edge midpoints, only when XMovable
        /// is set, whatever YMovable says. Midpoints are averaged in data units before conversion;
        /// for example, Left 10 and Right 30 put the top and bottom handles at X 20.
        /// </summary>
        public override void DrawHandles(Graphics g)
        {
            if (!Visible || !XMovable || Parent == null)
            {
                return;
            }

            int x, y;

            // top left
            Parent.DataToScreen(_rect.Left, _rect.Top, out x, out y);
            DrawHandle(g, x, y);

            // top right
            Parent.DataToScreen(_rect.Right, _rect.Top, out x, out y);
            DrawHandle(g, x, y);

            // bottom right
            Parent.DataToScreen(_rect.Right, _rect.Bottom, out x, out y);
            DrawHandle(g, x, y);

            // bottom left
            Parent.DataToScreen(_rect.Left, _rect.Bottom, out x, out y);
            DrawHandle(g, x, y);

            float centerX, centerY;

            centerX = 0.5f * (_rect.Left + _rect.Right);
            centerY = 0.5f * (_rect.Top + _rect.Bottom);

            // top middle
            Parent.DataToScreen(centerX, _rect.Top, out x, out y);
            DrawHandle(g, x, y);

            // right middle
            Parent.DataToScreen(_rect.Right, centerY, out x, out y);
            DrawHandle(g, x, y);

            // bottom middle
            Parent.DataToScreen(centerX, _rect.Bottom, out x, out y);
            DrawHandle(g, x, y);

            // left middle
            Parent.DataToScreen(_rect.Left, centerY, out x, out y);
            DrawHandle(g, x, y);
        }
        #endregion

        #region IAnnotation Methods
        /// <summary>
        /// Chooses a cursor by zone in priority order: corners when both axes can move, then the
        /// side strips of a movable axis, then the interior. TopLeft and BottomRight share one
        /// cursor, and TopRight and BottomLeft share another. If LoadCursor returns zero, the next
        /// zone is tried; false means no cursor was set.
        /// </summary>
        public override bool SetCursor(int x, int y)
        {
            if (AllowHitTest && (XMovable || YMovable))
            {
                if (Parent != null)
                {
                    if (XMovable && YMovable)
                    {
                        if (PointOnTopLeft(x, y) || PointOnBottomRight(x, y))
                        {
                            IntPtr hCursor = Win32.LoadCursor(IntPtr.Zero, 32642);

                            if (hCursor != IntPtr.Zero)
                            {
                                Win32.SetCursor(hCursor);
                                return true;
                            }
                        }
                        else if (PointOnTopRight(x, y) || PointOnBottomLeft(x, y))
                        {
                            IntPtr hCursor = Win32.LoadCursor(IntPtr.Zero, 32643);

                            if (hCursor != IntPtr.Zero)
                            {
                                Win32.SetCursor(hCursor);
                                return true;
                            }
                        }
                    }

                    if (XMovable && PointOnLeftOrRightLine(x, y))
                    {
                        IntPtr hCursor = Win32.LoadCursor(IntPtr.Zero, Win32.IDC_SIZEWE);

                        if (hCursor != IntPtr.Zero)
                        {
                            Win32.SetCursor(hCursor);
                            return true;
                        }
                    }
                    else if (YMovable && PointOnTopOrBottomLine(x, y))
                    {
                        IntPtr hCursor = Win32.LoadCursor(IntPtr.Zero, Win32.IDC_SIZENS);

                        if (hCursor != IntPtr.Zero)
                        {
                            Win32.SetCursor(hCursor);
                            return true;
                        }
                    }

                    // on middle, can still change X-axis and / or Y-axis
                    if (PointOnMiddle(x, y))
                    {
                        IntPtr hCursor = Win32.LoadCursor(IntPtr.Zero, 32646);

                        if (hCursor != IntPtr.Zero)
                        {
                            Win32.SetCursor(hCursor);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the part under the pixel for a later Offset. Corners come first because the edge
        /// strips run through them, and BottomRight is tried before the other corners, so it wins
        /// where handles overlap on a tiny rectangle. Corners need both axes movable, left and
        /// right edges need XMovable, top and bottom need YMovable, and the interior needs either
        /// one.
        /// </summary>
        public override LocationOnAnnotation HitTest(int x, int y)
        {
            if (AllowHitTest)
            {
                if (XMovable || YMovable)
                {
                    if (Parent != null)
                    {
                        if (XMovable && YMovable) // Corner only support changing both.
                        {
                            if (PointOnBottomRight(x, y))
                            {
                                return LocationOnAnnotation.BottomRight;
                            }
                            else if (PointOnTopLeft(x, y))
                            {
                                return LocationOnAnnotation.TopLeft;
                            }
                            else if (PointOnTopRight(x, y))
                            {
                                return LocationOnAnnotation.TopRight;
                            }
                            else if (PointOnBottomLeft(x, y))
                            {
                                return LocationOnAnnotation.BottomLeft;
                            }
                        }

                        if (XMovable)
                        {
                            if (PointOnLeftLine(x, y))
                            {
                                return LocationOnAnnotation.Left;
                            }
                            else if (PointOnRightLine(x, y))
                            {
                                return LocationOnAnnotation.Right;
                            }
                        }

                        if (YMovable)
                        {
                            if (PointOnTopLine(x, y))
                            {
                                return LocationOnAnnotation.Top;
                            }
                            else if (PointOnBottomLine(x, y))
                            {
                                return LocationOnAnnotation.Bottom;
                            }
                        }

                        if (PointOnMiddle(x, y))
                        {
                            return LocationOnAnnotation.Middle;
                        }
                    }
                }
            }
            return LocationOnAnnotation.NotOnAnnotation;
        }

        /// <summary>
        /// Must run at the start of a drag, because Offset and GetOldBoundRect read these values.
        /// </summary>
        public override void SaveOldCoordinate()
        {
            _oldTop = _rect.Top;
            _oldLeft = _rect.Left;
            _oldBottom = _rect.Bottom;
            _oldRight = _rect.Right;
        }

        public override Rectangle GetBoundRect(bool includeHandles)
        {
            Rectangle rect = new Rectangle();
            GetBoundRect(_rect.Top, _rect.Left,
                _rect.Bottom, _rect.Right, out rect);

            return rect;
        }

        /// <summary>
        /// Screen area at the saved edges, with the same handle margin rule as GetBoundRect;
        /// returns false when there is no chart.
        /// </summary>
        public override bool GetOldBoundRect(out Rectangle rect)
        {
            return GetBoundRect(_oldTop, _oldLeft, _oldBottom, _oldRight, out rect);
        }

        /// <summary>
        /// deltaX and deltaY are totals since SaveOldCoordinate, in data units. Each case rebuilds
        /// only the edges the dragged part owns from the snapshot, so repeated calls during one
        /// drag do not add up.
        /// </summary>
        public override void Offset(float deltaX, float deltaY, LocationOnAnnotation draggingLocation)
        {
            float tmpRight;
            float tmpLeft;
            switch (draggingLocation)
            {
            case LocationOnAnnotation.TopLeft:
                _rect.Top = _oldTop + deltaY;
                _rect.Left = _oldLeft + deltaX;
                break;

            case LocationOnAnnotation.TopRight:
                _rect.Top = _oldTop + deltaY;
                _rect.Right = _oldRight + deltaX;
                break;

            case LocationOnAnnotation.BottomLeft:
                _rect.Bottom = _oldBottom + deltaY;
                _rect.Left = _oldLeft + deltaX;
                break;

            // NotOnAnnotation is handled like BottomRight, so a drag that starts off the rectangle
            // moves its bottom and right edges.
            case LocationOnAnnotation.NotOnAnnotation:
            case LocationOnAnnotation.BottomRight:
                _rect.Bottom = _oldBottom + deltaY;
                _rect.Right = _oldRight + deltaX;
                break;

            case LocationOnAnnotation.Top:
                _rect.Top = _oldTop + deltaY;
                break;

            case LocationOnAnnotation.Bottom:
                _rect.Bottom = _oldBottom + deltaY;
                break;

            // With ResizeMode.Center, the right edge moves the opposite way, so the width changes
            // on both sides of the center. Example: left 10, right 30 and deltaX 5 give 15 and 25.
            // deltaX 12 would give 22 and 18, which fails the check, so the edges keep their
            // previous values instead of crossing.
            case LocationOnAnnotation.Left:
                          tmpLeft = _oldLeft + deltaX;
                tmpRight = _oldRight;

                if (ResizeMode == ResizeMode.Center)
                {
                    tmpRight -= deltaX;
                }

                if (tmpRight > tmpLeft)
                {
                    _rect.Left = tmpLeft;
                    _rect.Right = tmpRight;
                }

                break;

            // Mirror of Left: in Center mode the left edge moves the opposite way, and the change
            // is kept only while right stays greater than left.
            case LocationOnAnnotation.Right:
                tmpRight = _oldRight + deltaX;
                tmpLeft = _oldLeft;

                if (ResizeMode == ResizeMode.Center)
                {
                    tmpLeft -= deltaX;
                }

                if (tmpRight > tmpLeft)
                {
                    _rect.Left = tmpLeft;
                    _rect.Right = tmpRight;
                }

                break;

            // Moves all four edges by the same delta, so the size stays the same.
            case LocationOnAnnotation.Middle:
                _rect.Top = _oldTop + deltaY;
                _rect.Left = _oldLeft + deltaX;
                _rect.Bottom = _oldBottom + deltaY;
                _rect.Right = _oldRight + deltaX;
                break;
            }


            _rect.Normalize(YCoordinateType);
        }
        #endregion

        #region bool PointOnXXX
        /// <summary>
        /// Corner and midpoint tests pass the handle's data-space position to PointOnHandle.
        /// </summary>
        protected bool PointOnTopLeft(int x, int y)
        {
            return PointOnHandle(_rect.Left, _rect.Top, x, y);
        }

        protected bool PointOnTopRight(int x, int y)
        {
            return PointOnHandle(_rect.Right, _rect.Top, x, y);
        }

        protected bool PointOnBottomRight(int x, int y)
        {
            return PointOnHandle(_rect.Right, _rect.Bottom, x, y);
        }

        protected bool PointOnBottomLeft(int x, int y)
        {
            return PointOnHandle(_rect.Left, _rect.Bottom, x, y);
        }

        /// <summary>
        /// Midpoints are averaged in data units, as DrawHandles does, so the tested spot matches
        /// the drawn handle.
        /// </summary>
        protected bool PointOnTop(int x, int y)
        {
            float centerX = 0.5f * (_rect.Left + _rect.Right);
            return PointOnHandle(centerX, _rect.Top, x, y);
        }

        protected bool PointOnLeft(int x, int y)
        {
            float centerY = 0.5f * (_rect.Top + _rect.Bottom);
            return PointOnHandle(_rect.Left, centerY, x, y);
        }

        protected bool PointOnBottom(int x, int y)
        {
            float centerX = 0.5f * (_rect.Left + _rect.Right);
            return PointOnHandle(centerX, _rect.Bottom, x, y);
        }

        protected bool PointOnRight(int x, int y)
        {
            float centerY = 0.5f * (_rect.Top + _rect.Bottom);
            return PointOnHandle(_rect.Right, centerY, x, y);
        }

        protected bool PointOnLeftOrRightLine(int x, int y)
        {
            if (PointOnLeftLine(x, y) || PointOnRightLine(x, y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A strip HandleSize pixels wide, centered on the left edge and spanning from the top
        /// pixel to the bottom pixel. HandleSize 7 gives halfHandleSize 3. Because
        /// Rectangle.Contains leaves out the right and bottom sides, hits run from X left-3 through
        /// left+3. If the top pixel lies below the bottom one, the height is negative and nothing
        /// hits.
        /// </summary>
        protected bool PointOnLeftLine(int x, int y)
        {
            if (Parent == null)
            {
                return false;
            }

            int screenTop = Parent.ToScreenY(_rect.Top, YCoordinateType);
            int screenLeft = Parent.ToScreenX(_rect.Left, XCoordinateType);
            int screenBottom = Parent.ToScreenY(_rect.Bottom, YCoordinateType);
            int halfHandleSize = HandleSize / 2;

            Rectangle leftRect = new Rectangle(
                screenLeft - halfHandleSize,
                screenTop,
                HandleSize,
                screenBottom - screenTop
                );

            if (!leftRect.Contains(x, y))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The same strip as PointOnLeftLine, centered on the right edge.
        /// </summary>
        protected bool PointOnRightLine(int x, int y)
        {
            if (Parent == null)
            {
                return false;
            }

            int screenTop = Parent.ToScreenY(_rect.Top, YCoordinateType);
            int screenBottom = Parent.ToScreenY(_rect.Bottom, YCoordinateType);
            int screenRight = Parent.ToScreenX(_rect.Right, XCoordinateType);
            int halfHandleSize = HandleSize / 2;

            Rectangle rightRect = new Rectangle(
                screenRight - halfHandleSize,
                screenTop,
                HandleSize,
                screenBottom - screenTop
                );

            if (!rightRect.Contains(x, y))
            {
                return false;
            }

            return true;
        }

        protected bool PointOnTopOrBottomLine(int x, int y)
        {
            if (PointOnTopLine(x, y) || PointOnBottomLine(x, y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A horizontal strip HandleSize pixels tall, centered on the top edge and spanning left to
        /// right. If right lies left of left on screen, the width is negative and every test fails.
        /// </summary>
        protected bool PointOnTopLine(int x, int y)
        {
            if (Parent == null)
            {
                return false;
            }

            int screenTop = Parent.ToScreenY(_rect.Top, YCoordinateType);
            int screenLeft = Parent.ToScreenX(_rect.Left, XCoordinateType);
            int screenBottom = Parent.ToScreenY(_rect.Bottom, YCoordinateType);
            int screenRight = Parent.ToScreenX(_rect.Right, XCoordinateType);
            int halfHandleSize = HandleSize / 2;

            Rectangle rc = new Rectangle(
                screenLeft,
                screenTop - halfHandleSize,
                screenRight - screenLeft,
                HandleSize
                );

            if (!rc.Contains(x, y))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The same strip as PointOnTopLine, centered on the bottom edge.
        /// </summary>
        protected bool PointOnBottomLine(int x, int y)
        {
            if (Parent == null)
            {
                return false;
            }

            int screenLeft = Parent.ToScreenX(_rect.Left, XCoordinateType);
            int screenBottom = Parent.ToScreenY(_rect.Bottom, YCoordinateType);
            int screenRight = Parent.ToScreenX(_rect.Right, XCoordinateType);
            int halfHandleSize = HandleSize / 2;

            Rectangle rc = new Rectangle(
                screenLeft,
                screenBottom - halfHandleSize,
                screenRight - screenLeft,
                HandleSize
                );

            if (!rc.Contains(x, y))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The whole screen rectangle counts, borders included, so callers test corners and edge
        /// strips first to give them precedence. Contains includes the top and left pixels but not
        /// the right and bottom ones.
        /// </summary>
        protected bool PointOnMiddle(int x, int y)
        {
            if (Parent == null)
            {
                return false;
            }

            int screenTop = Parent.ToScreenY(_rect.Top, YCoordinateType);
            int screenLeft = Parent.ToScreenX(_rect.Left, XCoordinateType);
            int screenBottom = Parent.ToScreenY(_rect.Bottom, YCoordinateType);
            int screenRight = Parent.ToScreenX(_rect.Right, XCoordinateType);

            Rectangle rc = new Rectangle(
                screenLeft,
                screenTop,
                screenRight - screenLeft,
                screenBottom - screenTop
                );

            if (rc.Contains(x, y))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Gets screen bounding rectangle.
        /// </summary>
        protected bool GetBoundRect(float top, float left,
            float bottom, float right, out Rectangle rect)
        {
            // Returns false with an empty rectangle when there is no chart, otherwise true.
            if (Parent == null)
            {
                rect = new Rectangle();
                return false;
            }

            rect = Parent.DataToScreen(top, left, bottom, right);

            // While this is the chart's current annotation and XMovable is set (XMovable is also
            // what DrawHandles requires), the area grows by half a handle plus one pixel on each
            // side, so handles on the edges fall inside it. Example: HandleSize 7 gives offset 4,
            // and Inflate adds 8 to the width and the height.
            if (XMovable)
            {
                if (Parent.CurrentAnnotation == this)
                {
                    int offset = HandleSize / 2 + 1;
                    rect.Inflate(offset, offset);
                }
            }

            return true;
        }
        #endregion
    }
}
