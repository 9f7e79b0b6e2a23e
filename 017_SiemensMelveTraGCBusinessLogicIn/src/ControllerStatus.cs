using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the status of a modbus slave set in a modbus master set
    /// </summary>
    /// <remarks>
    /// Modbus client
    /// </remarks>
    public enum ControllerStatus : int
    {
        /// <summary>
        /// Note: for internal use only.
        /// </summary>
        Null = 0,
        /// <summary>
        /// Note: for external use only.
        /// </summary>
        Unknown = 1,
        /// <summary>
        /// Values 0 and 1 are reserved for Null and Unknown, and real states start at 2.
        /// </summary>
        OK = 2,
        NotInitialized = 3,
        GeneralError = 4,
        CommunicationError = 5,
        OpenError = 6,
        OverScaleError = 7,
        NotScanning = 8,
        NoHardwareId = 9,
        NoRemote = 10,
        UnderScale = 11,
        Disabled = 12,
        Disconnected = 13,
        Calibrate = 14,
        Invalid = 15,
        ConfiguredDetectorError = 16,
        IoNotImplemented = 17,
        RemotePollingInProgress = 18,
    }
}
