/*
 * Event payload carrying one analog output state; the public field holds exactly the reference the
 * constructor received.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcAnalogOutputStateEventArgs : EventArgs
    {
        public IDtoGcAnalogOutputState state;

        public DtoGcAnalogOutputStateEventArgs(IDtoGcAnalogOutputState state)
        {
            this.state = state;
        }
    }
}
