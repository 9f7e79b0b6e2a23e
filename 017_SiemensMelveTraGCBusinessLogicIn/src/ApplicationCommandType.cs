using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the application command types
    /// </summary>
    public enum ApplicationCommandType : int
    {
        /// <summary>
        /// Values are passed to ICmdApplication.Execute to select the command.
        /// </summary>
        RunHold = 0,
        Enable = 1,
        InService = 2,
        PrepareDelete = 3
    }
}
