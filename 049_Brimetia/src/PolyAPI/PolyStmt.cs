using System;

namespace Brimetia.PolyAPI
{
	/// <summary>
	/// A transaction is either a LOCK, COMMIT or ROLLBACK - any other SQL statement will
	/// not make sense as a transaction. The only way for users to access them is by using the PolyTran object.
	/// </summary>
	public class PolyStmt : PolySession
	{
		/// <summary>
		/// The statement provided by the caller. This object is a proxy over a set of methods. These methods
		/// give us a data interface to actual real statement property values.
		/// </summary>
		private IPolyStatement m_statement;

		/// <summary>
		/// The next message to send to the server. This is set by the executive methods
		/// </summary>
		private SessionHeaderMsg m_msg;

		/// <summary>
		/// A transaction object that has been attached to this statement. If no transaction
		/// is attached, then the Auto mode will be set in the query message.
		/// </summary>
		private PolyTran m_tran;

		/// <summary>
		/// Boolean value: true if the statement is in prepared state
		/// </summary>
		private bool m_prepared;

		/// <summary>
		/// Bulk operations message
		/// </summary>
		private BulkOperationsMsg m_bulkOps;

		/// <summary>
		/// A PolyStmt is created with a proxy interface to the statement set by the caller, but does
		/// not exist until someone sends a message to the server
		/// </summary>
		/// <param name="stmt">Proxy interface of caller statement data members</param>
		public PolyStmt( IPolyStatement stmt ) : base(stmt)
		{
			m_statement = stmt;
		}

		/// <summary>
		/// Get an indication of if this is an active query
		/// </summary>
		internal bool Active
		{
			get { return m_statement.Active; }
		}

		/// <summary>
		/// Message to be sent - set by the executive methods
		/// </summary>
		internal SessionHeaderMsg SessionMsg
		{
			get { return m_msg; }
			set { m_msg = value; }
		}

		/// <summary>
		/// Permit a transaction object to be associated with this statement. If not specified,
		/// the server will treat all queries as Auto transactions, which are still strongly atomic,
		/// but may be processed between periods of a more generic transaction.
		/// </summary>
		public PolyTran Transaction
		{
			get { return m_tran; }
			set { m_tran = value; }
		}

		/// <summary>
		/// NAtive "execute" query type operations require an explicit prepare step in advance,
		/// so implement that next as a separate transaction.
		/// 
		/// Programmers should avoid these extra transactions as much as possible as they require
		/// a separate client-server transaction.
		/// </summary>
		public void Prepare()
		{
			// Only Execute-type statements are prepared on the server. ExecDirect sends its SQL
			// with each execution.
			if ( m_statement.QueryType != PolyQueryType.Execute )
				throw new PolyAPIException("Prepare only allowed for 'Execute' query type");

			var msg = new PrepareMsg( Client, ClientId, m_statement.Sql );
			Client.WriteMessage( msg );

			// Set prepare state
			m_prepared = true;
		}

		/// <summary>
		/// Call back from caller to a executing async query
		/// </summary>
		/// <param name="parameters"></param>
		public void Execute( IPolyParam [] parameters )
		{
			// We can support direct execution of SQL and also executing prepared statements
			switch( m_statement.QueryType )
			{
				case PolyQueryType.ExecDirect :
                    // An active statement asks for cursor type 1904. Anything else uses 0.
                    m_msg = new ExecDirectMsg(Client, ClientId, m_statement.MaxProcessing, m_statement.MaxRows, m_statement.PollPeriod, (m_statement.Active ? PolyCursorType.Active : PolyCursorType.Fixed), parameters, m_statement.Sql);
					break;

				case PolyQueryType.Execute :
					if ( !m_prepared )
						throw new PolyAPIException("Statement not prepared");

					m_msg = new ExecuteMsg( Client, ClientId, ServerId, m_statement.MaxProcessing, m_statement.MaxRows, m_statement.PollPeriod, (m_statement.Active ? PolyCursorType.Active : PolyCursorType.Fixed), parameters );
					break;

				default:
					throw new PolyAPIException( String.Format("Query type {0} not supported yet", m_statement.QueryType ) );
			}

			// Send immediately if not part of a transaction
			if ( m_statement.Transaction == null )
			{
				SetTimeout(m_statement.CommandTimeout );
				Client.WriteMessage( m_msg );
			}
			else
			{
				m_statement.Transaction.AddStatement(this);
				m_statement.OnReply(null, null, null);
			}
			// Cleared after the send or hand-off, so a stale message is never sent again.
			m_msg = null;
		}

		/// <summary>
		/// Call the statement free method - it is safe to call this before the reply is received
		/// </summary>
		public void Free()
		{
			// With no client connection, the statement is told at once that it is freed, because
			// no server reply will come.
			if ( Client != null)
			{ 								// Try to cope with duplicate frees
				m_msg = new FreeMsg( Client, ClientId, ServerId );
				Client.WriteMessage( m_msg );
				m_msg = null;
			}
			else
				m_statement.OnFree();
		}

		/// <summary>
		/// Bulk operations methods
		/// </summary>
		public void UpdateRow(object[] values, uint rowId, IPolyColumn[] columns)
		{
			// Allocate bulk operations for this statement if not already done
			if(m_bulkOps == null)
				m_bulkOps = new BulkOperationsMsg(Client, ClientId, ServerId);
			// Add UpdateRow operation to the envelope
			m_bulkOps.UpdateRow(values, rowId, columns);
		}

		public void NewRow(object[] values, uint rowId, IPolyColumn[] columns)
		{
			// Allocate bulk operations for this statement if not already done
			if(m_bulkOps == null)
				m_bulkOps = new BulkOperationsMsg(Client, ClientId, ServerId);
			// Add NewRow operation to the envelope
			m_bulkOps.NewRow(values, rowId, columns);
		}

		public void DeleteRow(uint rowId)
		{
			// Allocate bulk operations for this statement if not already done
			if(m_bulkOps == null)
				m_bulkOps = new BulkOperationsMsg(Client, ClientId, ServerId);
			// Add DeleteRow operation to the envelope
			m_bulkOps.DeleteRow(rowId);
		}

		public void CommitBulkOps(PolyTran tran)
		{
			// If no operation has been allocated yet do nothing
			if(m_bulkOps == null)
				return;
			// Signal end of bulk operations to the server
			m_bulkOps.End();
			// Add bulk operations to the transaction
			tran.Add(m_bulkOps);
			// Clear operations for this session
			m_bulkOps = null;
		}

		/// <summary>
		/// Statement free has been called for this statement
		/// </summary>
		internal override void OnFreeReply()
		{
			m_statement.OnFree();
		}

		/// <summary>
		/// An ordinary statement reply.
		/// </summary>
		/// <param name="stmtReply"></param>
		internal override void OnReply(StmtReplyMsg stmtReply)
		{
			IPolyParam[] paramdefs = stmtReply.GetParameters( m_statement );
			IPolyColumn[] coldefs = stmtReply.GetColumns( m_statement );
			m_statement.OnReply( paramdefs, coldefs, stmtReply );
		}

		/// <summary>
		/// The beginning of a batch of deltas received from the server
		/// </summary>
		/// <param name="data">The delta data</param>
		internal override void OnBeginDelta( IPolyData data )
		{
			m_statement.OnBeginDelta(data);
		}

		/// <summary>
		/// Sent at the end of a delta batch
		/// </summary>
		internal override void OnEndDelta()
		{
			m_statement.OnEndDelta();
		}

		/// <summary>
		/// The connection has been completely lost. Inform the proxy of the abort and
		/// remove the proxy reference.
		/// </summary>
		/// <param name="code">Error code</param>
		/// <param name="msg">Abort text</param>
		internal override void OnAbort( uint code, string msg )
		{
			m_statement.OnAbort( code, msg );
			// The reference is dropped after the abort, so any later callback on this statement
			// fails rather than reaching the caller's statement.
			m_statement = null;
		}
	}
}
