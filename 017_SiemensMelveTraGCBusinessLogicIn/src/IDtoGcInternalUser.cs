/*
 * Gives read-only access to a user's name, password and role level.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcInternalUser
    {
        string Username { get; }
        string Password { get; }
        AuthorizationRoles Level { get; }
    }
}
