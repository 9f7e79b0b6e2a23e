/*
 * Event data that holds one control. TileView passes it with TileControlAdded and
 * TileControlRemoved to name the tile being added or removed.
 */
namespace Siemens.MelveTra.GC.CustomControl
{
    using System;
    using System.Windows.Forms;
    
    public class TileControlEventArgs : EventArgs
    {
        private Control _control;
                
        public TileControlEventArgs(Control control)
        {
            _control = control;
        }

        public Control Control
        {
            get
            {
                return _control;
            }
        }
    }
}
