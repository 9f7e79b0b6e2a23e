/*
 * Shared surface of statements and transactions: owning client, error callback and command
 * timeout.
 */
namespace Brimetia.PolyAPI
{
    public interface IPolySession
    {
        PolyClient Client
        {
            get;
        }

        void OnError(uint code, string error);

        int CommandTimeout
        {
            get;
        }
    }
}
