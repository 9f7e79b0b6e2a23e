using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the flash status type values.
    /// </summary>
    public enum FlashStatusType : int
    {
        NULL = 0,
        Unknown = 1,
        /// <summary>
        /// UnknownOrComplete (2) is distinct from Complete (3).
        /// </summary>
        UnknownOrComplete = 2,
        Complete = 3,
        InProgress = 4
    }
}
