using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the authorisation roles those that a user can have
    /// </summary>
    public enum AuthorizationRoles : int
    {
        /// <summary>
        /// Ordered from Undefined up to SuperRole, with SystemRole as 1.
        /// </summary>
        Undefined = 0,
        SystemRole = 1,
        PublicRole = 2,
        OperateRole = 3,
        CalibrateRole = 4,
        MaintainRole = 5,
        ConfigureRole = 6,
        SuperRole = 7
    }
}
