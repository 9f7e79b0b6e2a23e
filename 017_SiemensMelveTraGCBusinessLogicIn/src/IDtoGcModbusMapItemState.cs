/*
 * Gives a register address, its value as a string and a nullable receive time.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcModbusMapItemState
    {
        int ModbusRegisterAddress { get; }
        string Value { get; }
        System.DateTime? LastReceived { get; }
    }
}
