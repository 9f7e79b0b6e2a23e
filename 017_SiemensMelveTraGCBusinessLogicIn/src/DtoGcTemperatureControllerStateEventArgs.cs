/*
 * Event payload carrying one temperature controller state; the public field holds exactly the
 * reference the constructor received, with no copy or check.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcTemperatureControllerStateEventArgs : EventArgs
    {
        public IDtoGcTemperatureControllerState state;
        public DtoGcTemperatureControllerStateEventArgs(IDtoGcTemperatureControllerState state)
        {
            this.state = state;
        }
    }
}
