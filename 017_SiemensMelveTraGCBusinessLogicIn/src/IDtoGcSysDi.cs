/*
 * Read-only record of one digital input channel. It holds the hardware id, I/O type and status, a
 * nullable boolean value, scan settings, timestamp and exclusive flag.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSysDi
    {
        String HardwareId { get; }
        IoType Type { get; }
        IoStatus Status { get; }
        Boolean? Value { get; }
        bool SupportsWriteValue { get; }
        Boolean? Scanenable { get; }
        Int32? Scanrate { get; }
        DateTime? Timestamp { get; }
        Boolean? Exclusive { get; }
    }
}
