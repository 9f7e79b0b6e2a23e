/*
 * Read-only runtime state of system control. It holds software version and revision, boot and down
 * dates, and current error and warning codes. It also carries the incoming message, device type,
 * and database load file and last save time.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSystemControlState
    {
        string SoftwareVersion { get; }
        string SoftwareRevision { get; }
        DateTime? BootDate { get; }
        DateTime? DownDate { get; }
        Int32? CurrentError { get; }
        Int32? CurrentWarning { get; }
        string InMessage { get; }
        AnalyzerDeviceType AnalyzerDeviceType { get; }
        string DatabaseLoadFile { get; }
        DateTime? DatabaseLastSave { get; }
    }
}
