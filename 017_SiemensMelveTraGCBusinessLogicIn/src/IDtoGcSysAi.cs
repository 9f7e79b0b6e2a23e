/*
 * Read-only record of one analog input channel, identified by its hardware id. It holds the I/O
 * type and status, format, fraction of full scale, signal data type, scan settings, timestamp and
 * exclusive flag.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSysAi
    {
        String HardwareId { get; }
        IoType Type { get; }
        IoStatus Status { get; }
        Int32? ChanFormat { get; }
        Double? FractionFullScale { get; }
        bool SupportsWriteValue { get; }
        IoDataType DataType { get; }
        Boolean? Scanenable { get; }
        Int32? Scanrate { get; }
        DateTime? Timestamp { get; }
        Boolean? Exclusive { get; }
    }
}
