/*
 * Flat progress bar: a white background, a one-pixel black border and a steel-blue fill whose
 * width is proportional to Value between Minimum and Maximum.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Analyzer.GC.HMI
{
    public class HMIProgressBar : Control
    {
        private Brush _whiteBrush = new SolidBrush(Color.White);
        private Brush _blackBrush = new SolidBrush(Color.SteelBlue);
        private Pen _blackPen = new Pen(Color.Black, 1);

        private int _minimum = 0;
        private int _maximum = 100;
        private int _value = 50;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(_whiteBrush, 0, 0, this.Size.Width-1, this.Size.Height-1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(_blackPen, 0, 0, this.Size.Width-1, this.Size.Height-1);

            // Nothing is filled when Value is outside the range or Maximum isn't above Minimum,
            // which also rules out division by zero. Example: width 200, range 0–100 and Value 50
            // give 200 × 50 / 100 = 100 pixels, in integer arithmetic.
            if (Value >= Minimum && Value <= Maximum && Maximum > Minimum)
            {
                e.Graphics.FillRectangle(_blackBrush, 0, 0, Size.Width * (Value - Minimum) / (Maximum - Minimum), Size.Height - 1);
            }
        }

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }
        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        public int Value
        {
            get { return _value; }
            set 
            {
                // Only Value invalidates; a change to Minimum or Maximum shows at the next
                // repaint.
                if (_value != value)
                {
                    _value = value;
                    this.Invalidate();
                }
            }
        }

    }

}
