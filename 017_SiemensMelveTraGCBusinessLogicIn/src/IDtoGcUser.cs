/*
 * Read-only user record: name, password string and access level.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcUser
    {
        string Name { get; }
        string PassWord { get; }
        UserLevelType Level { get; }
    }
}
