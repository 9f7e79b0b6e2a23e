using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the carrier mode type values.
    /// </summary>
    public enum CarrierModeType : int
    {
        NULL = 0,
        Unknown = 1,
        MaxumSysconWithCimDoor = 2,
        MaxumModularOvenStandalone = 3
    }
}
