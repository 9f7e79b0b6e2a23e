/*
 * Statement contract on top of IPolySession: query settings read when building query messages,
 * callbacks for replies, deltas, freeing and aborts, and factories for column and parameter
 * objects, plus the transaction the statement runs under.
 */
namespace Brimetia.PolyAPI
{
    public interface IPolyStatement : IPolySession
    {
        PolyQueryType QueryType
        {
            get;
        }

        bool Active
        {
            get;
        }

        uint MaxProcessing
        {
            get;
        }

        uint MaxRows
        {
            get;
        }

        uint PollPeriod
        {
            get;
        }

        string Sql
        {
            get;
        }

        void OnReply(object[] parameters, object[] columns, IPolyData data);
        void OnBeginDelta(IPolyData data);
        void OnEndDelta();

        IPolyColumn NewColumn();
        IPolyParam NewParam();

        PolyTran Transaction
        {
            get;
        }

        void OnFree();

        void OnAbort(uint code, string msg);
    }
}
