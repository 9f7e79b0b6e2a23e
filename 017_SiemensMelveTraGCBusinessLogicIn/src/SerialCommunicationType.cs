/*
 * Serial port uses, with implicit codes from MODBUS 0 to DEBUG 3.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SerialCommunicationType
    {
        MODBUS,
        PROFIBUS,
        PRINTER,
        DEBUG,
    }
}
