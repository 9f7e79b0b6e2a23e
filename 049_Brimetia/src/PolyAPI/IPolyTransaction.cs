/*
 * Callbacks PolyTran forwards to: begin outcome, commit row counts or error, rollback and abort.
 */
using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
    public interface IPolyTransaction : IPolySession
    {
        void OnBegin(uint code, string error);
        void OnCommit(int rowCount, int actualRowCount);
        void OnCommitError(uint code, string error);
        void OnRollback();
        void OnAbort(uint code, string msg);
    }
}
