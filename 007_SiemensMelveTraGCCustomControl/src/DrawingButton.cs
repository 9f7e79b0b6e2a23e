/*
 * Draws a black outline glyph over the inherited image button: a frame split into quarters, halves
 * or left whole, a diagonal cross, or a filled downward-pointing triangle. The base button is
 * painted first and the glyph goes on top, and changing the style triggers a repaint.
 */
using System.Drawing;

namespace Siemens.MelveTra.GC.CustomControl
{

    public class DrawingButton : ImageButton
    {
        /// <summary>
        /// Current glyph; the property setter repaints only when it actually changes.
        /// </summary>
        private DrawingButtonStyle _drawingButtonStyle;

        public DrawingButton(DrawingButtonStyle tileStyle)
        {
            _drawingButtonStyle = tileStyle;
        }

        public DrawingButtonStyle DrawingButtonStyle
        {
            get
            {
                return _drawingButtonStyle;
            }
            set
            {
                if (_drawingButtonStyle != value)
                {
                    _drawingButtonStyle = value;
                    Invalidate();
                }
            }
        }

        protected override void DrawButton(Graphics g)
        {
            base.DrawButton(g);
            // Glyphs sit 4 pixels inside each client edge, and an odd width or height pulls the
            // far edge in one more pixel so the centre stays equidistant; width 21 gives x 10 and
            // tileRight 16, leaving 6 pixels on each side of the centre.
            int x = ClientSize.Width / 2;
            int y = ClientSize.Height / 2;
            int tileLeft = 4;
            int tileRight = ClientSize.Width - 4;
            if (x * 2 != ClientSize.Width)
                tileRight--;
            int tileTop = 4;
            int tileBottom = ClientSize.Height - 4;
            if (y * 2 != ClientSize.Height)
                tileBottom--;

            Pen pen = new Pen(Color.Black, 2f);

            switch (_drawingButtonStyle)
            {
                case DrawingButtonStyle.GridTile:
                case DrawingButtonStyle.HorizontalTile:
                case DrawingButtonStyle.VerticalTile:
                case DrawingButtonStyle.Maximize:
                    Rectangle rect = new Rectangle(tileLeft, tileTop, tileRight - tileLeft, tileBottom - tileTop);
                    g.DrawRectangle(pen, rect);
                    // Maximize matches none of these three checks and keeps only the frame.
                    if (DrawingButtonStyle == DrawingButtonStyle.GridTile)
                    {
                        g.DrawLine(pen, tileLeft, y, tileRight, y);
                        g.DrawLine(pen, x, tileTop, x, tileBottom);
                    }
                    else if (DrawingButtonStyle == DrawingButtonStyle.HorizontalTile)
                    {
                        g.DrawLine(pen, tileLeft, y, tileRight, y);
                    }
                    else if (DrawingButtonStyle == DrawingButtonStyle.VerticalTile)
                    {
                        g.DrawLine(pen, x, tileTop, x, tileBottom);
                    }
                    break;
                case DrawingButtonStyle.Cross:
                    // Both diagonals stop one pixel short of the right and bottom edges that the
                    // frame uses.
                    g.DrawLine(pen, tileLeft, tileTop, tileRight - 1, tileBottom - 1);
                    g.DrawLine(pen, tileLeft, tileBottom - 1, tileRight - 1, tileTop);
                    break;
                case DrawingButtonStyle.DropDownTriangle:
                    Brush brush = new SolidBrush(Color.Black);
                    Point[] point_s = new Point[3];
                    // The top corners sit one pixel below the inset, so the apex at the bottom
                    // centre points down.
                    point_s[0] = new Point(tileLeft, tileTop+1);
                    point_s[1] = new Point(tileRight, tileTop+1);
                    point_s[2] = new Point(x, tileBottom);
                    g.FillPolygon(brush, point_s);
                    break;
            }
        }
    }
}
