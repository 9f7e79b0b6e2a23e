/*
 * Contract for showing a login dialog and returning the entered credentials.
 */
namespace Common.Services
{
    public interface ILoginDialogService
    {
        ILoginDialogData DisplayLoginDialog(string analyzerData);
    }
}
