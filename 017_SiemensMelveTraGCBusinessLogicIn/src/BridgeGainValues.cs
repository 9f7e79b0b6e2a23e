using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the bridge gain values.
    /// </summary>
    public enum BridgeGainValues : int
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
        /// Value names give the gain and the number is an ordinal. For example Value4 is stored as
        /// 4 and Value8 as 5.
        /// </summary>
        Value1 = 2,
        Value2 = 3,
        Value4 = 4,
        Value8 = 5
    }
}
