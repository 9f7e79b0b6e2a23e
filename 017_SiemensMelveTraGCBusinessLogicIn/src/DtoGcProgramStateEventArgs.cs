/*
 * Event payload carrying one program state; the public field holds exactly the reference the
 * constructor received.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcProgramStateEventArgs : EventArgs
    {
        public IDtoGcProgramState state;

        public DtoGcProgramStateEventArgs(IDtoGcProgramState state)
        {
            this.state = state;
        }
    }
}
