/*
 * Channel status codes with explicit values 0 to 18. Null 0 and Unknown 1 come before OK 2, so a
 * default-initialized status is Null, not OK.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum IoStatus
    {
        Null = 0,
        Unknown = 1,
        OK = 2,
        NotInitialized = 3,
        GenIoError = 4,
        LostCommunication = 5,
        Open = 6,
        OverScale = 7,
        ScanTurnedOff = 8,
        NoHardwareId = 9,
        NoRemote = 10,
        UnderScale = 11,
        Disabled = 12,
        Disconnected = 13,
        Calibrate = 14,
        Invalid = 15,
        ConfiguredDetectorError = 16,
        IoNotImplemented = 17,
        RemotePollingInProgress = 18
    }
}
