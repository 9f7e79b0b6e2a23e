/*
 * Default use of a serial port: Modbus 0, Printer 1 or NotUsed 2.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SerialPortDefaultUsage
    {
        Modbus,
        Printer,
        NotUsed
    }
}
