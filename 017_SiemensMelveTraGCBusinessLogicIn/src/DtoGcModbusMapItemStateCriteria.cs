/*
 * Serializable criteria that select a Modbus map item state by register address.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcModbusMapItemStateCriteria
    {
        public int ModbusRegisterAddress;
    }
}
