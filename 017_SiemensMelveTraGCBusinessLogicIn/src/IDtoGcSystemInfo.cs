/*
 * Read-only system information keyed by a non-nullable integer Id. It holds operating system
 * version and date, BIOS version, flash status and carrier mode.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSystemInfo
    {
        Int32 Id { get; }
        String OperatingSystemVersion { get; }
        String BiosVersion { get; }
        String OperatingSystemDate { get; }
        FlashStatusType FlashStatus { get; }
        CarrierModeType CarrierMode { get; }
    }
}
