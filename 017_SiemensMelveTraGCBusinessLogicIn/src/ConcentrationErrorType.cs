using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the concentration error type values.
    /// </summary>
    public enum ConcentrationErrorType : int
    {
        NULL = 0,
        Unknown = 1,
        Zero = 2,
        One = 3,
        Sixtyfour = 4
    }
}
