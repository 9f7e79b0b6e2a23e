/*
 * Transmit-now option: Default 0 or ForceTransmitNext 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum TransmitNowType
    {
        Default = 0,
        ForceTransmitNext = 1,
    }
}
