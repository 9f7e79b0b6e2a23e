/*
 * Bit flags for a sequence entry's run, which can be OR-combined. For example, Process | ClearAll
 * is 0x00080001.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Flags]
    public enum SequenceEntryRunType
    {
        Undefined = 0x00000000,
        Process = 0x00000001,
        Calibration = 0x00000002,

        /// <summary>
        /// The option bits sit high, apart from the low run-kind bits.
        /// </summary>
        ClearAll = 0x00080000,
        ClearLevel = 0x00100000,
        AverageReplicates = 0x00400000,
        ClearReplicates = 0x00800000,
        BaselineAcquisition = 0x02000000,
        UseSavedChromatograms = 0x04000000,
    }
}
