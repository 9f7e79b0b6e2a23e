using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the fit error type.
    /// </summary>
    public enum FitErrorType : int
    {
        NULL = 0,
        Unknown = 1,
        Zero = 2,
        One = 3,
        Sixtyfour = 4
    }
}
