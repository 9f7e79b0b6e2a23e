/*
 * Command contract that saves one Modbus map item, reports success as a bool, and exposes
 * accessors to set and get the connection.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface ICmdModbusMapSave
    {
        bool Execute(IDtoGcModbusMapItem modbusMapItem);
        void SetConnection(object connection);
        object GetConnection();
    }
}
