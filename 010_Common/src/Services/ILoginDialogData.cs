/*
 * Read-only credentials entered in a login dialog, plus whether it was acknowledged.
 */
namespace Common.Services
{
    public interface ILoginDialogData
    {
        string Username { get; }
        string Password { get; }
        bool DialogAcknowledged { get; }
    }
}
