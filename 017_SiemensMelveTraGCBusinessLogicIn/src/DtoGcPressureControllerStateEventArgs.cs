/*
 * Event payload carrying one pressure controller state; the public field holds exactly the
 * reference the constructor received, with no copy or check.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcPressureControllerStateEventArgs : EventArgs
    {
        public IDtoGcPressureControllerState state;
        public DtoGcPressureControllerStateEventArgs(IDtoGcPressureControllerState state)
        {
            this.state = state;
        }
    }
}
