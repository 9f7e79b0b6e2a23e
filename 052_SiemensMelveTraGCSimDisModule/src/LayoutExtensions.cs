using System;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// Places the children of a panel, page or dialog built in code: in a row or a column, aligned
    /// left, centred, of one width, and sizes the parent around them.
    /// </summary>
    public static class LayoutExtensions
    {
        /// <summary>Places the children in a row from the left edge, start pixels in, space apart.</summary>
        public static void StackChildFromLeft(this Control parent, int start = 0, int space = 0)
        {
            int x = start;
            foreach (Control child in parent.Controls)
            {
                child.Left = x;
                x += child.Width + space;
            }
        }

        /// <summary>Places the children in a column from the top edge, start pixels down, space apart.</summary>
        public static void StackChildFromTop(this Control parent, int start = 0, int space = 0)
        {
            int y = start;
            foreach (Control child in parent.Controls)
            {
                child.Top = y;
                y += child.Height + space;
            }
        }

        /// <summary>Sizes the client area to the children's extent plus the given margins.</summary>
        public static void AutoClientSize(this Control parent, int left, int top, int right, int bottom)
        {
            if (parent.Controls.Count == 0)
                return;
            var children = parent.Controls.Cast<Control>().ToList();
            int width = children.Max(c => c.Right) - children.Min(c => c.Left);
            int height = children.Max(c => c.Bottom) - children.Min(c => c.Top);
            parent.ClientSize = new System.Drawing.Size(left + width + right, top + height + bottom);
        }

        /// <summary>Moves every child to the given distance from the left edge.</summary>
        public static void AlignChildLeft(this Control parent, int left)
        {
            foreach (Control child in parent.Controls)
                child.Left = left;
        }

        /// <summary>Centres the control horizontally in the container's client area.</summary>
        public static void CenterInControlHorizontal(this Control control, Control container)
        {
            control.Left = (container.ClientSize.Width - control.Width) / 2;
        }

        /// <summary>Gives the control and the others the widest one's width.</summary>
        public static void MakeSameWidthMax(this Control control, params Control[] others)
        {
            int width = Math.Max(control.Width, others.Max(c => c.Width));
            control.Width = width;
            foreach (Control other in others)
                other.Width = width;
        }

        /// <summary>Raises the event, if anyone handles it, with empty arguments.</summary>
        public static void Raise(this EventHandler handler, object sender)
        {
            if (handler != null)
                handler(sender, EventArgs.Empty);
        }
    }
}
