using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the average option type values.
    /// </summary>
    public enum AverageOptionType : int
    {
        /// <summary>
        /// Note: for internal use.
        /// </summary>
        Null = 0,
        /// <summary>
        /// Note: for external use only.
        /// </summary>
        Unknown = 1,
        /// <summary>
        /// Values start at 2 because 0 and 1 are reserved for Null and Unknown.
        /// </summary>
        NonCycleAveraging = 2,
        CycleCurrentStream = 3,
        CycleSpecificStream = 4
    }
}
