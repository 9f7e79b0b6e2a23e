/*
 * Holds two role names, OperateRole and ConfigureRole, as constant strings.
 */
using System;
using Csla;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Defines the roles
    /// </summary>
    public class GcAuthorizationRoles
    {
        public const string OperateRole = "OperateRole";
        public const string ConfigureRole = "ConfigureRole";
    }
}
