/*
 * Read-only record of one analog output channel. It has the same shape as the analog input record
 * but lacks the scan enable and scan rate members.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSysAo
    {
        String HardwareId { get; }
        IoType Type { get; }
        IoStatus Status { get; }
        Int32? ChanFormat { get; }
        Double? FractionFullScale { get; }
        bool SupportsWriteValue { get; }
        IoDataType DataType { get; }
        DateTime? Timestamp { get; }
        Boolean? Exclusive { get; }
    }
}
