/*
 * Event payload carrying one result storage state; the public field holds exactly the reference
 * the constructor received, unchanged.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcResultStorageStateEventArgs : EventArgs
    {
        public IDtoGcResultStorageState state;

        public DtoGcResultStorageStateEventArgs(IDtoGcResultStorageState state)
        {
            this.state = state;
        }
    }
}
