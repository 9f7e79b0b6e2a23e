/*
 * Arranges child controls in rows, left-to-right or right-to-left, or in columns, top-down or
 * bottom-up, starting a new row or column when a child would cross the far edge and Wrap is on.
 * After each pass it resizes itself along the other axis to fit everything. Adding or removing a
 * visible child, changing FlowDirection and any resize all rerun the same UpdateLayout pass.
 */
using System;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.CustomControl
{
    public class FlowLayout : Control
    {
        private FlowLayoutDirection _flowDirection;
        private bool _wrap = true;

        public FlowLayout()
        {
            TabStop = false;
        }

        public FlowLayout(FlowLayoutDirection direction)
        {
            _flowDirection = direction;
            TabStop = false;
        }

        /// <summary>
        /// Ignores duplicates; adding an invisible child skips the layout pass.
        /// </summary>
        public virtual void Add(Control control)
        {
            if (!this.Controls.Contains(control))
            {
                this.Controls.Add(control);
                if (control.Visible)
                    UpdateLayout();
            }
        }

        public virtual void Remove(Control control)
        {
            if (this.Controls.Contains(control))
            {
                this.Controls.Remove(control);
                if (control.Visible)
                    UpdateLayout();
            }
        }

        /// <summary>
        /// Positions every visible child in Controls order, then sets this control's Height (row
        /// modes) or Width (column modes) to the total; hidden children keep their position and
        /// take no space.
        /// </summary>
        public void UpdateLayout()
        {
            this.SuspendLayout();
            switch (this.FlowDirection)
            {
                case FlowLayoutDirection.LeftToRight:
                case FlowLayoutDirection.RightToLeft:
                    int rowHeight = 0;
                    // Height accumulates Padding.Vertical plus each finished row's tallest child,
                    // margins included.
                    int height = Padding.Vertical;
                    if (this.FlowDirection == FlowLayoutDirection.LeftToRight)
                    {
                        int x = Padding.Left;
                        int y = Padding.Top;

                        foreach (object objControl in this.Controls)
                        {
                            Control control = objControl as Control;
                            Padding controlMargin = new Padding();
                            controlMargin = control.Margin;
                            if (control.Visible)
                            {
                                // Wraps when the child's right edge would pass Width; with Width
                                // 100, no padding or margins and 40-pixel children, they land at 0
                                // and 40, and the third (80 + 40 > 100) starts the next row at x
                                // 0.
                                if ((this.Wrap) && ((x + control.Width) > this.Width))
                                {
                                    x = Padding.Left;
                                    y += rowHeight;
                                    height += rowHeight;
                                    rowHeight = 0;
                                }

                                control.Left = x + controlMargin.Left;
                                control.Top = y + controlMargin.Top;
                                // Advances past both margins, though only the left one offsets the
                                // position.
                                x += control.Width + controlMargin.Horizontal;
                                if ((control.Height + controlMargin.Vertical) > rowHeight)
                                    rowHeight = control.Height + controlMargin.Vertical;
                            }
                        }
                    }
                    else
                    {
                        // Starts from Width, the right edge of the client area.
                        int x = Width - Padding.Right;
                        int y = Padding.Top;

                        foreach (object objControl in this.Controls)
                        {
                            Control control = objControl as Control;
                            Padding controlMargin = new Padding();
                            controlMargin = control.Margin;
                            if (control.Visible)
                            {
                                // The cursor moves left by the child's width and right margin
                                // before placing it, and margin.Left is not applied in this
                                // direction; with Width 100, no padding and 40-pixel children, x
                                // goes 60, 20, then -20, which wraps to 60 on the next row.
                                x -= (control.Width + controlMargin.Right);

                                if ((this.Wrap) && (x < 0))
                                {
                                    x = Width - Padding.Right - control.Width - controlMargin.Right;
                                    y += rowHeight;
                                    height += rowHeight;
                                    rowHeight = 0;
                                }
                                control.Left = x;
                                control.Top = y + controlMargin.Top;

                                if ((control.Height + controlMargin.Vertical) > rowHeight)
                                    rowHeight = control.Height + controlMargin.Vertical;
                            }
                        }
                    }
                    height += rowHeight;
                    // Changing Height raises a resize, which reruns UpdateLayout; with Width
                    // unchanged that pass reaches the same height.
                    this.Height = height;
                    break;
                case FlowLayoutDirection.TopDown:
                case FlowLayoutDirection.BottomUp:
                    int columnWidth = 0;
                    // Column modes use fixed 1-pixel gaps and a 1-pixel start offset instead of
                    // Padding and Margin, and width begins with the leading gap.
                    int width = 1;

                    if (this.FlowDirection == FlowLayoutDirection.TopDown)
                    {
                        int x = 1;
                        int y = 1;

                        foreach (Control control in this.Controls)
                        {
                            if (control.Visible)
                            {
                                // With Height 100 and 30-pixel children, tops run 1, 32, 63; the
                                // next (94 + 30 > 100) moves to x = 1 + columnWidth + 1.
                                if ((this.Wrap) && ((y + control.Height) > this.Height))
                                {
                                    y = 1;
                                    x += columnWidth + 1;
                                    width += columnWidth + 1;
                                    columnWidth = 0;
                                }

                                control.Left = x;
                                control.Top = y;
                                y += control.Height + 1;

                                if (control.Width > columnWidth)
                                    columnWidth = control.Width;
                            }
                        }

                        width += columnWidth + 1;

                    }
                    else
                    {
                        int x = 1;
                        // Starts from Height, the bottom edge of the client area.
                        int y = Height - 1;

                        foreach (Control control in this.Controls)
                        {
                            if (control.Visible)
                            {
                                y -= control.Height + 1;

                                // y drops below zero when the child no longer fits above the
                                // previous one, and it then goes to the bottom of a new column to
                                // the right.
                                if ((this.Wrap) && (y < 0))
                                {
                                    y = Height - 1 - control.Height;
                                    x += columnWidth + 1;
                                    width += columnWidth + 1;
                                    columnWidth = 0;
                                }
                                control.Left = x;
                                control.Top = y;
                                if (control.Width > columnWidth)
                                    columnWidth = control.Width;
                            }
                        }

                        width += columnWidth + 1;
                    }
                    Width = width;
                    break;
            }
            // Resuming with true lets a pending layout run after the positions and size have been
            // set.
            this.ResumeLayout(true);
        }
        public FlowLayoutDirection FlowDirection
        {
            get
            {
                return _flowDirection;
            }
            set
            {
                if (_flowDirection != value)
                {
                    _flowDirection = value;
                    UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Setting Wrap only stores the value; the arrangement changes at the next Add, Remove,
        /// direction change or resize.
        /// </summary>
        public bool Wrap
        {
            get
            {
                return _wrap;
            }
            set
            {
                _wrap = value;
            }
        }
        /// <summary>
        /// Reflows on every size change, so a new width (rows) or height (columns) changes where
        /// wrapping happens.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.UpdateLayout();
        }
    }
}
