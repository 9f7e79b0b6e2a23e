/*
 * Event payload carrying one application state; the public field holds exactly the reference the
 * constructor received.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcApplicationStateEventArgs : EventArgs
    {
        public IDtoGcApplicationState state;

        public DtoGcApplicationStateEventArgs(IDtoGcApplicationState state)
        {
            this.state = state;
        }
    }
}
