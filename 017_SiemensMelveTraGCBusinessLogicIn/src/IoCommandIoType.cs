/*
 * Kinds of I/O a command can target; the implicit values start at zero.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum IoCommandIoType
    {
        DigitalInput,
        DigitalOutput,
        AnalogInput,
        AnalogOutput,
        Detector
    }
}
