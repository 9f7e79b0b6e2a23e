/*
 * Serial line standard: Default 0 is the zero value, then RS232 and RS485.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SerialCommunicationStandard
    {
        Default,
        RS232,
        RS485
    }
}
