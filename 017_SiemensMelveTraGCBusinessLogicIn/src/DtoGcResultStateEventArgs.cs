/*
 * Event payload carrying one result state; the public field holds exactly the reference the
 * constructor received.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcResultStateEventArgs : EventArgs
    {
        public IDtoGcResultState state;

        public DtoGcResultStateEventArgs(IDtoGcResultState state)
        {
            this.state = state;
        }
    }
}
