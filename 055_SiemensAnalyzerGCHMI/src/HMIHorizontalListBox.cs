using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// A strip of items across the screen, each a name and the value of one column of its data
    /// row (a boolean value shows as a filled or empty lamp). Only as many items as fit are shown;
    /// ScrollLeft and ScrollRight move the window one item, and the digit keys 1 to 9 toggle the
    /// value of the visible item with that number.
    /// </summary>
    public class HMIHorizontalListBox : Control
    {
        /// <summary>
        /// One entry: the row, the name shown and its width, the column whose value is shown and
        /// the width of that value.
        /// </summary>
        public class Item
        {
            public DataRow DataRow;
            public string Name;
            public int NameWidth;
            public string DataColumnName;
            public int ValueWidth;

            public Item(DataRow dataRow, string name, int nameWidth, string dataColumnName, int valueWidth)
            {
                DataRow = dataRow;
                Name = name;
                NameWidth = nameWidth;
                DataColumnName = dataColumnName;
                ValueWidth = valueWidth;
            }

            public int Width
            {
                get { return NameWidth + ValueWidth; }
            }
        }

        private LocalHMIForm _frmHMI;
        private int _firstVisibleIndex = 0;
        private int _visibleCount = 0;
        public List<Item> Items = new List<Item>();
        public bool PrefixVisibleItemIndexNumber = false;

        public HMIHorizontalListBox(LocalHMIForm frmHMI)
        {
            _frmHMI = frmHMI;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            BackColor = frmHMI.Colorltgray;
        }

        protected LocalHMIForm HMIForm
        {
            get { return _frmHMI; }
        }

        public void ScrollLeft()
        {
            if (_firstVisibleIndex > 0)
            {
                _firstVisibleIndex--;
                Invalidate();
            }
        }

        public void ScrollRight()
        {
            if (_firstVisibleIndex + _visibleCount < Items.Count)
            {
                _firstVisibleIndex++;
                Invalidate();
            }
        }

        /// <summary>
        /// D1 to D9 toggle the visible item of that number; other keys are not used.
        /// </summary>
        public bool ProcessKey(Keys key)
        {
            if (key >= Keys.D1 && key <= Keys.D9)
            {
                int index = _firstVisibleIndex + (key - Keys.D1);
                if (index < Items.Count && index < _firstVisibleIndex + Math.Max(_visibleCount, 1))
                {
                    ToggleItemValue(Items[index]);
                    Invalidate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Flips a boolean value; values of other types are left as they are.
        /// </summary>
        protected virtual void ToggleItemValue(Item item)
        {
            if (item.DataRow.Table.Columns[item.DataColumnName].DataType == typeof(bool))
            {
                bool value = !item.DataRow.IsNull(item.DataColumnName) && (bool)item.DataRow[item.DataColumnName];
                item.DataRow[item.DataColumnName] = !value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_firstVisibleIndex >= Items.Count)
            {
                _firstVisibleIndex = 0;
            }
            Graphics g = e.Graphics;
            int x = 2;
            _visibleCount = 0;
            using (Brush text = new SolidBrush(_frmHMI.Colordkblue))
            using (Brush on = new SolidBrush(Color.LimeGreen))
            using (Pen border = new Pen(_frmHMI.Colordkgray))
            {
                for (int i = _firstVisibleIndex; i < Items.Count; i++)
                {
                    Item item = Items[i];
                    int width = item.Width * 2;
                    if (x + width > Width && _visibleCount > 0)
                    {
                        break;
                    }
                    Rectangle box = new Rectangle(x, 2, width - 4, Height - 5);
                    g.DrawRectangle(border, box);
                    string name = (PrefixVisibleItemIndexNumber ? (_visibleCount + 1).ToString() + " " : "") + item.Name;
                    object value = item.DataRow.RowState == DataRowState.Detached || item.DataRow.RowState == DataRowState.Deleted
                        ? null : item.DataRow[item.DataColumnName];
                    if (value is bool)
                    {
                        Rectangle lamp = new Rectangle(box.Right - Height / 2 - 2, box.Top + Height / 4, Height / 2 - 4, Height / 2 - 4);
                        if ((bool)value)
                            g.FillEllipse(on, lamp);
                        g.DrawEllipse(border, lamp);
                        g.DrawString(name, Font, text, new RectangleF(box.Left + 2, box.Top + 2, box.Width - lamp.Width - 8, box.Height - 2));
                    }
                    else
                    {
                        g.DrawString(name + "  " + Convert.ToString(value), Font, text, new RectangleF(box.Left + 2, box.Top + 2, box.Width - 4, box.Height - 2));
                    }
                    x += width;
                    _visibleCount++;
                }
            }
        }
    }
}
