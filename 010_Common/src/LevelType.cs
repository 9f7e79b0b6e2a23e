using System;

namespace Common
{
    /// <summary>
    /// Bits can combine. No member is defined for 0.
    /// </summary>
    [Flags]
    public enum LevelType
    {
        eMeasured   = 1,
        eUsed       = 2,
        eOldMeas    = 4
   };
}
