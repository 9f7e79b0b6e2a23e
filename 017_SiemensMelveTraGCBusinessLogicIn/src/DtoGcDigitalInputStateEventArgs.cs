/*
 * Event payload carrying one digital input state; the public field holds exactly the reference the
 * constructor received, unchanged.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcDigitalInputStateEventArgs : EventArgs
    {
        public IDtoGcDigitalInputState state;

        public DtoGcDigitalInputStateEventArgs(IDtoGcDigitalInputState state)
        {
            this.state = state;
        }
    }
}
