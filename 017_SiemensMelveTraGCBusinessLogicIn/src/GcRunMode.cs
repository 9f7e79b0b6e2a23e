using System;
using System.Linq;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the running state values of a method
    /// </summary>
    public enum GcRunMode : int
    {
        /// <summary>
        /// Completely deactivated
        /// </summary>
        Hold = 0,
        /// <summary>
        /// Running the method
        /// </summary>
        Running = 1,
        /// <summary>
        /// Executing the purge procedure
        /// </summary>
        Purging = 2,
        /// <summary>
        /// Process wait for messages from Remote Analyzer
        /// </summary>
        Waiting = 3,
        /// <summary>
        /// Experimental !do not use!
        /// </summary>
        Run = 4,
        /// <summary>
        /// Experimental !do not use!
        /// </summary>
        Halt = 5,
        /// <summary>
        /// Experimental !do not use!
        /// </summary>
        Reprocessing = 6,
        /// <summary>
        /// Experimental !do not use!
        /// </summary>
        Finished = 7,
        /// <summary>
        /// Experimental !do not use!
        /// </summary>
        ReprocessAndHold = 8,
        /// <summary>
        /// Experimental !do not use!
        /// </summary>
        Loading = 9,
        /// <summary>
        /// Experimental !do not use!
        /// </summary>
        Calibrating = 10,
        /// <summary>
        /// Experimental !do not use!
        /// </summary>
        Error = 11,
        /// <summary>
        /// Waiting for  program start
        /// </summary>
        PgmWait = 12
    }
}
