/*
 * Modbus data type codes whose values are ASCII letter bytes; for example, Real is (byte)'R',
 * which is 82. NULL is 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ModbusDataType
    {
        NULL = 0,
        Boolean = (byte)'B',
        EUHI = (byte)'E',
        Integer = (byte)'I',
        SwappedReal = (byte)'Q',
        Real = (byte)'R',
        Scaled = (byte)'S',
        DateTime = (byte)'D'
    }
}
