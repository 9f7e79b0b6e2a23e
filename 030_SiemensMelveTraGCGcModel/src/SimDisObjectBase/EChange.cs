/*
 * Bit flags telling which peak properties changed on synchronization; AllSimDisPeakProperties is
 * 0x10|0x20|0x40|0x80 = 0x00f0, and eChgRemoved lies outside both combined masks.
 */
using System;
using Csla;
using Csla.Core;

namespace Siemens.MelveTra.GC.GcModel.SimDisObjectBase
{
    [Flags]
    public enum EChange
    {
        eChgNone = 0x0000,
        eChgRemoved = 0x0001,
        eChgName = 0x0010,
        eChgRetentionTime = 0x0020,
        eChgKnownConc = 0x0040,
        eChgMeasuredValue = 0x0080,
        AllSimDisPeakProperties = 0x00f0,
        eChgBoilingPoint = 0x1000,
        eChgMolWeight = 0x2000,
        eChgRelDensity = 0x4000,
        eChgNParaffin = 0x8000,
        AllResponseCorrPeakProperties = 0xe0f0
    }
}
