/*
 * Event payload carrying one detector state; the public field holds exactly the reference the
 * constructor received.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcDetectorStateEventArgs : EventArgs
    {
        public IDtoGcDetectorState state;

        public DtoGcDetectorStateEventArgs(IDtoGcDetectorState state)
        {
            this.state = state;
        }
    }
}
