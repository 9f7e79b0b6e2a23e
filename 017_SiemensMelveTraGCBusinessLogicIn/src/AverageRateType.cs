using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the average rate type.
    /// </summary>
    public enum AverageRateType : int
    {
        /// <summary>
        /// Note: for internal use only.
        /// </summary>
        Null = 0,
        /// <summary>
        /// Note: for external use only.
        /// </summary>
        Unknown = 1,
        /// <summary>
        /// Enum values are ordinals, not the averaging rate itself. Five is stored as 2.
        /// </summary>
        Five = 2,
        Ten = 3,
        Fifteen = 4
    }
}
