/*
 * Event payload carrying one external result state; the public field holds exactly the reference
 * the constructor received, unchanged.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcExternalResultStateEventArgs : EventArgs
    {
        public IDtoGcExternalResultState state;

        public DtoGcExternalResultStateEventArgs(IDtoGcExternalResultState state)
        {
            this.state = state;
        }
    }
}
