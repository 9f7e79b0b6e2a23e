using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the compare state values.
    /// </summary>
    public enum CompareState : int
    {
        NULL = 0,
        Unknown = 1,
        /// <summary>
        /// UnknownStatus (2) is distinct from the reserved Unknown (1).
        /// </summary>
        UnknownStatus = 2,
        Pass = 3,
        Fail = 4,
        InProgress = 5
    }
}
