/*
 * Tests whether a point lies inside a polygon given as an array of FPoint vertices. Contains first
 * rejects points outside the vertices' bounding box. It then casts a horizontal ray to the left
 * and flips the result at each edge it crosses, so an odd number of crossings means inside. The
 * setter and constructor keep the array reference they are given, so later changes by the caller
 * show through.
 */
using System;

namespace Siemens.MelveTra.GC.ChartControl
{
    /// <summary>
    /// Polygon 结构，有 FPoint 类型的 Points 属性与 Contains 方法。
    /// </summary>
    public class FPolygon
    {
        private FPoint[] _pts;

        public FPolygon(FPoint[] points)
        {
            _pts = points;
        }

        public FPoint[] Points
        {
            get { return _pts; }
            set { _pts = value; }
        }

        public bool Contains(FPoint pt)
        {
            // 超快速判断 pt 的 X 与 Y 是否在包含 Polygon 的 Rect 之内。
            bool result = false;
            if (IsInBoundRect(pt))
            {
                int i, j = Points.Length - 1;
                for (i = 0; i < Points.Length; i++)
                {
                    // The half-open Y test counts a vertex exactly at pt.Y only once, and it
                    // requires the two Ys to differ, so the division below never divides by zero.
                    // Example: the square (0,0),(10,0),(10,10),(0,10) with pt (5,5) crosses only
                    // the edge at X 10, which gives one flip and so inside.
                    if (((_pts[i].Y <= pt.Y) && (pt.Y < _pts[j].Y)) ||
                        ((_pts[j].Y <= pt.Y) && (pt.Y < _pts[i].Y)))
                    {
                        if (pt.X < (_pts[j].X - _pts[i].X) * (pt.Y - _pts[i].Y) /
                            (_pts[j].Y - _pts[i].Y) + _pts[i].X)
                        {
                            result = !result;
                        }
                    }
                    j = i;
                }
            }
            return result;
        }

        /// <summary>
        /// Needs at least one vertex, because reading _pts[0] throws on an empty array.
        /// </summary>
        private bool IsInBoundRect(FPoint pt)
        {
            float minX, maxX, minY, maxY;
            minX = _pts[0].X;
            minY = _pts[0].Y;
            maxX = _pts[0].X;
            maxY = _pts[0].Y;


            for (int i = 1; i < _pts.Length; i++)
            {
                if (_pts[i].X < minX)
                    minX = _pts[i].X;
                else if (_pts[i].X > maxX)
                    maxX = _pts[i].X;

                if (_pts[i].Y < minY)
                    minY = _pts[i].Y;
                else if (_pts[i].Y > maxY)
                    maxY = _pts[i].Y;
            }

            FRect rect = new FRect(maxY, minX, minY, maxX);
            return rect.Contains(pt);
        }
    }
}
