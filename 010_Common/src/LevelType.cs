/*
 * Bit flags 1, 2 and 4 that can be combined; no member is defined for zero.
 */
using System;

namespace Common
{
    [Flags]
    public enum LevelType
    {
        HasMeasured   = 1,
        IsUsable       = 2,
        HasOldMeasured    = 4
   };
}
