using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Defines the event args for a update event which delivers the current digital output state
    /// </summary>
    public class DtoGcDigitalOutputStateEventArgs : EventArgs
    {
        /// <summary>
        /// The digital output state delivered with the update event, stored as passed in.
        /// </summary>
        public IDtoGcDigitalOutputState state;

        public DtoGcDigitalOutputStateEventArgs(IDtoGcDigitalOutputState state)
        {
            this.state = state;
        }
    }
}
