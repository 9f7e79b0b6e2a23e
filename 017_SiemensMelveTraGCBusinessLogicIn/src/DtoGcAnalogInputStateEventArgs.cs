/*
 * Event payload carrying one analog input state; the public field holds exactly the reference the
 * constructor received.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcAnalogInputStateEventArgs : EventArgs
    {
        public IDtoGcAnalogInputState state;

        public DtoGcAnalogInputStateEventArgs(IDtoGcAnalogInputState state)
        {
            this.state = state;
        }
    }
}
