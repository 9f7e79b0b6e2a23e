/*
 * Declares one Modbus map entry read-only; register and slave addresses are plain ints, while the
 * analyzer, application, stream and result ids are nullable.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcModbusMapItem
    {
        int Id { get; }
        string HostTagname { get; }
        string Description { get; }
        ModbusDataType DataType { get; }

        int ModbusRegisterAddress { get; }
        int? AnalyzerId { get; }
        int? ApplicationId { get; }
        int? StreamId { get; }
        int? ResultId { get; }

        int? ScaleFactor { get; }
        int? BadValue { get; }

        /// <summary>
        /// Value and InitialValue are strings, so any conversion to the type that DataType names
        /// happens outside this interface.
        /// </summary>
        string Value { get; }
        ModbusItemType ItemType { get; }

        string InitialValue { get; }
        int ModbusSlaveAddress { get; }
        int? WriteOffset { get; }
        int? EuhiAddress { get; }
    }
}
