/*
 * Wraps a server transaction (PolyTran) as an ADO.NET DbTransaction. Begin and Commit send their
 * request to the PolyTran, then block on a shared AutoResetEvent until a callback stores a result
 * code and error text and signals it; a nonzero code is raised as a PolyError. Active statements
 * are kept so their pending updates go into the commit and learn its outcome, while other
 * statements are handed straight to the PolyTran.
 */
using System;

using System.Collections.Generic;

using Brimetia.Polyhedra;
using Brimetia.PolyAPI;

using System.Data;
using System.Data.Common;
using System.Threading;

namespace Brimetia.PolyProvider
{
    public class PolyTransaction : DbTransaction, IPolyTransaction, IPolySession
    {
        private PolyConnection m_connection;
        private int m_rowCount;
        private int m_actualRowCount;
        private PolyTran m_tran;
        /// <summary>
        /// Written by the callbacks before m_sync is set and read after the wait; zero means
        /// success.
        /// </summary>
        private uint m_result;
        private string m_error;

        private IsolationLevel m_isolationLevel = IsolationLevel.Unspecified;

        /// <summary>
        /// Auto-reset, so each Set releases one waiting call and the event re-arms for the next
        /// wait.
        /// </summary>
        private AutoResetEvent m_sync = new AutoResetEvent(false);


        private List<PolyStatement> m_statements = new List<PolyStatement>();

        internal PolyTransaction(PolyConnection connection, IsolationLevel iLevel)
        {
            m_connection = connection;
            m_isolationLevel = iLevel;

            m_tran = new PolyTran(this);
        }

        internal void Begin()
        {
            // Stays null when no active statements were added, so the PolyTran is begun with null
            // rather than an empty array.
            PolyStmt[] stmts = null;

            if (m_statements.Count > 0)
            {
                stmts = new PolyStmt[m_statements.Count];

                for (int i = 0; i < m_statements.Count; i++)
                {
                    stmts[i] = m_statements[i].Stmt;
                }
            }

            m_tran.Begin(stmts);

            //wait on OnBegin
            m_sync.WaitOne();

            // On failure the PolyTran is disposed and cleared, so a later Commit or Rollback
            // throws "already completed" instead of using it.
            if (m_result != 0)
            {
                PolyTran tran = m_tran;
                if (tran != null)
                {
                    tran.Dispose(true);
                }
                m_tran = null;

                throw new PolyError(m_error, m_result);
            }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
        }

        public override void Commit()
        {
            if (m_tran == null) throw new PolyProviderException("Transaction is already completed");

            // Each active statement writes its pending changes into the PolyTran before the commit
            // is sent.
            foreach (PolyStatement stmt in m_statements)
            {
                stmt.CommitUpdates(m_tran);
            }

            //commit
            m_tran.Commit();

            // Dead runs before the result check, so a failed commit still leaves the transaction
            // completed and detached from its connection.
            m_sync.WaitOne();
            Dead();

            if (m_result != 0)
            {
                throw new PolyError(m_error, m_result);
            }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return m_isolationLevel; }
        }

        public override void Rollback()
        {
            if (m_tran == null) throw new PolyProviderException("Transaction is already completed");

            // Ends the transaction right after sending the rollback, without waiting on m_sync.
            m_tran.Rollback();
            Dead();
        }

        /// <summary>
        /// Used by test to get number of rows committed
        /// </summary>
        public int RowCount
        {
            get { return m_rowCount; }
        }

        /// <summary>
        /// Set by OnCommit; PolyDataAdapter.Update returns it as its row count.
        /// </summary>
        public int ActualRowCount
        {
            get { return m_actualRowCount; }
        }

        /// <summary>
        /// Shared end step for Commit and Rollback: a null m_tran afterwards is what makes further
        /// Commit or Rollback calls throw.
        /// </summary>
        private void Dead()
        {
            //Tidy
            PolyTran tran = m_tran;
            if (tran != null)
            {
                tran.Dispose();
            }
            m_tran = null;

            m_connection.TransactionComplete(this);
            m_connection = null;
        }

        internal PolyTran Tran
        {
            get { return m_tran; }
        }


        internal void Add(PolyStatement stmt)
        {
            // Non-active statements are registered with the PolyTran at once, which needs m_tran
            // still set.
            if (stmt.IsActive)
            {
                m_statements.Add(stmt);
            }
            else
            {
                m_tran.AddStatement(stmt.Stmt);
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_tran != null)
                {
                    m_tran.Dispose();
                }

                m_tran = null;
            }

            base.Dispose(disposing);
        }

        #region IPolyTransaction Members

        void IPolyTransaction.OnBegin(uint code, string error)
        {
            m_result = code;
            m_error = error;

            m_sync.Set();
        }

        void IPolyTransaction.OnCommit(int rowCount, int actualRowCount)
        {
            m_rowCount = rowCount;
            m_actualRowCount = actualRowCount;

            m_result = 0;

            foreach (PolyStatement stmt in m_statements)
            {
                stmt.UpdatesSuccess();
            }

            m_sync.Set();
        }

        void IPolyTransaction.OnCommitError(uint code, string error)
        {
            m_result = code;
            m_error = error;

            foreach (PolyStatement stmt in m_statements)
            {
                stmt.UpdatesError();
            }

            m_sync.Set();
        }

        void IPolyTransaction.OnRollback()
        {
            m_sync.Set();
        }


        void IPolyTransaction.OnAbort(uint code, string msg)
        {
            // A zero code means no server code, so msg is kept and the result becomes the ADO
            // connection-terminated code; a nonzero code is kept with a fixed message. Either way
            // the result is nonzero, so a waiting Begin or Commit throws.
            if (code == 0)
            {
                m_error = msg;
            }
            else
            {
                m_error = "Connection closed by server";
            }

            m_result = (code == 0 ? PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO,
                                                 ErrorCode.ConnectionTerminated) : code);

            // Wakes any Begin or Commit blocked on m_sync before the connection is told the
            // transaction is over.
            m_sync.Set();

            PolyConnection connection = m_connection;
            if (connection != null)
            {
                connection.TransactionComplete(this);
            }
            m_tran = null;

        }
        #endregion

        #region IPolySession Members

        PolyClient IPolySession.Client
        {
            get { return m_connection.Client; }
        }

        void IPolySession.OnError(uint code, string error)
        {
            m_result = code;
            m_error = error;

            m_sync.Set();
        }

        int IPolySession.CommandTimeout
        {
            get 
            {
                // Takes the first active statement's timeout; with none added it is 30.
                if (m_statements.Count > 0)
                {
                    return ((IPolySession)m_statements[0]).CommandTimeout;
                }

                return 30;			
            }
        }

        #endregion

        internal void Abort()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
