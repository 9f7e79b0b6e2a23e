/*
 * Event payload carrying one Modbus map item state; the public field holds exactly the reference
 * the constructor received, unchanged.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcModbusMapItemStateEventArgs : EventArgs
    {
        public IDtoGcModbusMapItemState state;

        public DtoGcModbusMapItemStateEventArgs(IDtoGcModbusMapItemState state)
        {
            this.state = state;
        }
    }
}
