using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the group type values.
    /// </summary>
    public enum GroupType : int
    {
        NULL = 0,
        Unknown = 1,
        One = 2,
        Two = 3
    }
}
