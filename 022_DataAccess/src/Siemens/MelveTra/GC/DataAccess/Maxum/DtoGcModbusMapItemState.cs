/*
 * Carries the latest string value seen at one Modbus register address, together with an optional
 * time it was last received.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcModbusMapItemState : IDtoGcModbusMapItemState
    {
        #region IDtoGcModbusMapItemState Members

        public int ModbusRegisterAddress { get; set; }
        public string Value { get; set; }
        public DateTime? LastReceived { get; set; }

        #endregion
    }
}
