/*
 * Drives one transaction session: Begin sends a BeginTran message, a successful begin reply
 * creates a CommitTran message that collects statement and bulk-operation payloads, and Commit or
 * Rollback either sends a message or, when nothing needs sending, calls the matching reply handler
 * at once. Reply handlers clear the busy flag and forward to the IPolyTransaction. A commit,
 * rollback or commit error marks the session dead, after which Begin, AddStatement, Commit and
 * Rollback throw.
 */
using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
	/// <summary>
	/// Represents a Polyhedra transaction session for DML. Clients should not
	/// know about this class. It exists for the benefit of ExecutableStmt-derivatives
	/// which know about transaction sessions on their account. Unlike 
	/// the PolyAPI for Polyhedra's other features, this class has been
	/// deliberately structured to resemble the ADO.NET pattern of use.
	/// </summary>
	public class PolyTran : PolySession
	{
		private CommitTranMsg m_commitMsg;
		/// <summary>
		/// Set by Begin, Commit and Rollback and cleared by each reply handler; only AddStatement
		/// checks it.
		/// </summary>
		private bool m_executing;
        private bool m_dead;
		private IPolyTransaction m_tran;
        /// <summary>
        /// Set on a successful begin reply and on each added statement or bulk batch; it chooses
        /// between sending and answering locally in Commit and Rollback.
        /// </summary>
        private bool m_commitRequired;

        public PolyTran(IPolyTransaction tran)
			: base(tran)
		{
			m_tran = tran;
		}

		public void AddStatement(PolyStmt stmt)
		{
			if (m_dead)
				throw new PolyAPIException("Cannot add to a dead transaction");
			if (m_executing)
				throw new PolyAPIException("Transaction is busy");
			if (stmt.Active)
				throw new PolyAPIException("Cannot add active query");
			if (m_commitMsg == null)
				throw new PolyAPIException("Must begin the transaction before adding DML statements");

			m_commitMsg.Add(stmt.SessionMsg);
            m_commitRequired = true;
        }

		public void Begin(PolyStmt[] statements)
		{
			if (m_dead)
				throw new PolyAPIException("Cannot begin a dead transaction");
            m_executing = true;

			BeginTranMsg msg = new BeginTranMsg(Client, ClientId);
			if (statements != null)
				foreach(PolyStmt s in statements)
					msg.Add(s.ServerId);
			msg.End();
			Client.WriteMessage(msg);
		}

		public void Commit()
		{
			if (m_dead)
				throw new PolyAPIException("Cannot commit a dead transaction");
            m_executing = true;

            if (m_commitRequired)
			{
				m_commitMsg.End();
				Client.WriteMessage(m_commitMsg);
				m_commitMsg = null;
			}
			else
			{
				if (m_commitMsg != null)
				{
					m_commitMsg.Free();
					m_commitMsg = null;
				}
				// Nothing to send, so the reply handler runs synchronously and the session becomes
				// dead without a round trip.
				OnCommitReply(0, 0);
			}
		}

		public void Rollback()
		{
			if (m_dead)
				throw new PolyAPIException("Cannot rollback a dead transaction");
            m_executing = true;

            if (m_commitRequired)
			{
				// Queued DML is discarded before the rollback goes out, and its buffer is handed
				// back to the client.
				m_commitMsg.Free();
				m_commitMsg = null;
				RollbackTranMsg msg = new RollbackTranMsg(Client, ClientId, ServerId);
				Client.WriteMessage(msg);
			}
			else
			{
				if (m_commitMsg != null)
				{
					m_commitMsg.Free();
					m_commitMsg = null;
				}
				OnRollbackReply();
			}
		}

		override internal void OnBeginTranReply(uint code, string error)
		{
			m_executing = false;
			if (code == 0)
			{
                // Only a successful begin creates the commit message here, which is what lets
                // AddStatement proceed; Add can also create it on demand.
                m_commitMsg = new CommitTranMsg(Client, ClientId, ServerId);
                m_commitRequired = true;
			}
			m_tran.OnBegin(code, error);
		}

		override internal void OnCommitReply(int rowCount, int actualRowCount)
		{
			m_executing = false;
			m_dead = true;
			m_tran.OnCommit(rowCount, actualRowCount);
		}

		override internal void OnRollbackReply()
		{
			m_executing = false;
			m_dead = true;
			m_tran.OnRollback();
		}

		override internal void OnCommitError(uint code, string error)
		{
			m_executing = false;
			m_dead = true;
			m_tran.OnCommitError(code, error);
		}

		public override void Dispose(bool disposing)
		{
			// No finalizer - no unmanaged resources...
			if (disposing)
				if (m_commitMsg != null)
					m_commitMsg.Free();
			base.Dispose (disposing);
		}

        internal void Add(BulkOperationsMsg bulkOps)
        {
            if (m_commitMsg == null)
                m_commitMsg = new CommitTranMsg(Client, ClientId, ServerId);
            m_commitMsg.Add(bulkOps);
            m_commitRequired = true;
        }

        internal override void OnAbort(uint code, string msg)
        {
            m_tran.OnAbort(code, msg);
        }
    }
}
