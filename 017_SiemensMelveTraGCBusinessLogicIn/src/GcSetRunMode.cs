using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the running mode values
    /// </summary>
    public enum GcSetRunMode : int
    {
        /// <summary>
        /// Completely deactivated
        /// </summary>
        SetHold = 0,
        /// <summary>
        /// Cyclic execution of the method
        /// </summary>
        SetRun = 1,
        /// <summary>
        /// Method cannot be executed
        /// </summary>
        Illegal = 2
    }
}
