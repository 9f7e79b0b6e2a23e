/*
 * Read-only record of one digital output channel. It adds pulse duration and pulse polarity to the
 * value, status, scan rate and timestamp that the input records also carry.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSysDo
    {
        String HardwareId { get; }
        IoType Type { get; }
        Boolean? Value { get; }
        bool SupportsWriteValue { get; }
        IoStatus Status { get; }
        Int32? PulseDuration { get; }
        IoPulsePolarity PulsePolarityNeg { get; }
        Int32? Scanrate { get; }
        DateTime? Timestamp { get; }
        Boolean? Exclusive { get; }
    }
}
