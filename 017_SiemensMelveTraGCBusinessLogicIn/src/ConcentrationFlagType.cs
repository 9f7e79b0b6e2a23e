using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the concentration flag type values.
    /// </summary>
    public enum ConcentrationFlagType : int
    {
        NULL = 0,
        Unknown = 1,
        Zero = 2,
        One = 3,
        Five = 4
    }
}
