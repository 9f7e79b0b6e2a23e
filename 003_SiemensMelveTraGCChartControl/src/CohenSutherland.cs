using System;


namespace Siemens.MelveTra.GC.ChartControl
{
    /// <summary>
    /// Line clipping helper functions.
    /// </summary>
    public static class CohenSutherland
    {
        // Cohen-Sutherland clipping algorithm clips a line to
        // a rectangle with diagonal from (xmin, ymin) to (xmax, ymax).
        // Private definitions

        const int Inside = 0; // 0000
        /// <summary>
        /// Each bit marks one side the point lies beyond. A point beyond a corner carries two bits,
        /// e.g. Left | Top = 9.
        /// </summary>
        const int Left = 1;   // 0001
        const int Right = 2;  // 0010
        const int Bottom = 4; // 0100
        const int Top = 8;    // 1000

        /// <summary>
        /// Uses screen coordinates where y grows downward, so top must not exceed bottom and left
        /// must not exceed right. The comparisons are strict, so a point on the border gets Inside.
        /// </summary>
        private static int ComputeOutCode(int left, int right, int top, int bottom, int x, int y)
        {
            int code = Inside;          // initialised as being inside of clip window

            if (x < left)           // to the left of clip window
                code |= Left;
            else if (x > right)      // to the right of clip window
                code |= Right;
            if (y < top)           // above the clip window
                code |= Top;
            else if (y > bottom) // below the clip window
                code |= Bottom;

            return code;
        }

        /// <summary>
        /// Clips the segment (x1, y1)-(x2, y2) in place and returns true if any part is visible;
        /// the endpoints then hold the clipped segment. On false the endpoints may already be
        /// partly moved and should not be drawn. Example: with left 0, right 100, top 0, bottom 50,
        /// the segment (-50, 25)-(50, 25) becomes (0, 25)-(50, 25).
        /// </summary>
        public static bool ClipLine(int left, int right, int top, int bottom, ref int x1, ref int y1, ref int x2, ref int y2)
        {
            bool retVal = false;
            int outCode1 = ComputeOutCode(left, right, top, bottom, x1, y1);
            int outCode2 = ComputeOutCode(left, right, top, bottom, x2, y2);

            // Intersection point of the current pass
            int x = 0, y = 0;

            // Each pass moves one outside endpoint onto a clip edge line, which clears that edge's
            // bit for it, so the loop ends after a few passes.
            while (true)
            {
                // accept because both endpoints are in screen or on the border, trivial accept
                if ((outCode1 | outCode2) == 0)
                {
                    retVal = true;
                    break;
                }
                // the intersection outcodes locical And is not 0, trivial reject, both endpoints must be on the same side outside the clipping window
                else if ((outCode1 & outCode2) > 0)
                {
                    break;
                }
                else
                {
                    // failed both tests, so calculate the line segment to clip
                    // from an outside point to an intersection with clip edge
                    x = 0;
                    y = 0;

                    // At least one endpoint is outside the clip rectangle; pick it.
                    int outCode = (outCode1 != 0) ? outCode1 : outCode2;

                    // Now find the intersection point;
                    // use formulas:
                    //   slope = (y1 - y0) / (x1 - x0)
                    //   x = x0 + (1 / slope) * (ym - y0), where ym is ymin or ymax
                    //   y = y0 + slope * (xm - x0), where xm is xmin or xmax
                    // No need to worry about divide-by-zero because, in each case, the
                    // outCode bit being tested guarantees the denominator is non-zero
                    if ((outCode & Top) > 0)
                    {           // point is above the clip window
                        // Top and Bottom are tested before Right and Left, so a corner point is
                        // first moved vertically and its remaining side bit is handled in a later
                        // pass. Integer division truncates toward zero, so the intersection can be
                        // up to one unit off the exact line.
                        x = x1 + (x2 - x1) * (top - y1) / (y2 - y1);
                        y = top;
                    }
                    else if ((outCode & Bottom) > 0) // point is below the clip window
                    {
                        x = x1 + (x2 - x1) * (bottom - y1) / (y2 - y1);
                        y = bottom;
                    }
                    else if ((outCode & Right) > 0)   // point is to the right of clip window
                    {
                        y = y1 + (y2 - y1) * (right - x1) / (x2 - x1);
                        x = right;
                    }
                    else if ((outCode & Left) > 0)    // point is to the left of clip window
                    {
                        y = y1 + (y2 - y1) * (left - x1) / (x2 - x1);
                        x = left;
                    }

                    // Now we move outside point to intersection point to clip
                    // and get ready for next pass.
                    if (outCode == outCode1)
                    {
                        // The assignments inside the argument list store the intersection in the
                        // ref endpoint before its new code is computed.
                        outCode1 = ComputeOutCode(left, right, top, bottom, x1 = x, y1 = y);
                    }
                    else
                    {
                        outCode2 = ComputeOutCode(left, right, top, bottom, x2 = x, y2 = y);
                    }
                }
            }

            return retVal;
        }

    }


    // The line properties
    public class LineStyle
    {
        // Methods
        public LineStyle()
        {
        }

        // Properties
        private bool _visible = true;
        /// <summary>
        /// By default the line is visible, green and of thickness 1.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        private System.Drawing.Color _color = System.Drawing.Color.Green;
        public System.Drawing.Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        private float _thickness = 1.0f;
        public float Thickness
        {
            get { return _thickness; }
            set { _thickness = value; }
        }
    }


    /// <summary>
    /// FPoint is a value type, so changing X or Y on a copy, such as a local taken from a list,
    /// leaves the stored point unchanged.
    /// </summary>
    public struct FPoint
    {
        private float _x;
        private float _y;

        // Constructor
        public FPoint(float x, float y)
        {
            _x = x;
            _y = y;
        }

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
    }
}
