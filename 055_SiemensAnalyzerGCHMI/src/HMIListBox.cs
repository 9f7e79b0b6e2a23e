/*
 * A list box that, while KeepFocus is set, calls Focus on itself whenever it loses focus, so it
 * keeps keyboard input.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    public class HMIListBox : ListBox
    {
        private bool _keepFocus;

        protected override void OnLostFocus(EventArgs e)
        {
            if (KeepFocus == true)
            {
                this.Focus();
            }
        }

        public bool KeepFocus
        {
            get
            {
                return _keepFocus;
            }
            set
            {
                _keepFocus = value;
            }
        }
    }
}
