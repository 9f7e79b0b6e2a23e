/*
 * Abstract base for a client-side session that routes server replies to overridable handlers and
 * enforces a single-shot command timeout. The constructor takes a client id from a static counter
 * and registers the session with its client. Reply checks that id, records the server id, and
 * settles the race with the timer under a shared lock before dispatching by message type. Dispose
 * unregisters the session from the client.
 */
using System;
using System.Data.Common;
using System.Threading;
using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
	public abstract class PolySession : IDisposable
	{
		private IPolySession m_session;
		private PolyClient m_client;
		private uint m_clientId;
		private uint m_serverId;

		private bool m_disposed;

		private Timer m_timer;
		private bool m_timedOut;
		private readonly object m_timerLock = new object();
		/// <summary>
		/// Shared by all sessions: the first session gets client id 1000 and the next gets 1001.
		/// </summary>
		private static uint s_nextId = 1000;

		public PolySession(IPolySession session)
		{
			m_session = session;
			m_client = session.Client;
			m_clientId = s_nextId++;
			session.Client.AddSession(this);
		}

		#region properties
		internal uint ClientId
		{
			get
			{
				return this.m_clientId;
			}
		}

		internal uint ServerId
		{
			get
			{
				return this.m_serverId;
			}
		}

		protected PolyClient Client
		{
			get
			{
				return this.m_client;
			}
		}
		#endregion

		#region Message handling
		internal void Reply(SessionReplyMsg reply)
		{
			if (this.ClientId != reply.ClientId)
			{
				throw new PolyAPIException("ClientId mismatch on reply");
			}
			// The server id is stored before the timeout check, so a late reply that is then
			// discarded still updates it.
			this.m_serverId = reply.ServerId;

			// Whichever of this block and TimeoutExpired takes the lock first wins. A reply that
			// arrives after a timeout is freed and ignored; otherwise the pending timer is
			// cancelled so it cannot report a timeout.
			lock (m_timerLock)
			{
				if (m_timedOut)
				{
					reply.Free();
					return;
				}
				CancelTimeout();
			}

			switch (reply.Type)
			{
				case PolyMessageType.StmtError:
					m_session.OnError(((StmtErrorMsg)reply).Code, ((StmtErrorMsg)reply).Msg);
					reply.Free();
					break;
				// StmtReply, CommitTranReply and RollbackTranReply are not freed here but passed
				// on to the handler or to the client.
				case PolyMessageType.StmtReply:
					OnReply((StmtReplyMsg)reply);
					break;
				case PolyMessageType.BeginTranReply:
					OnBeginTranReply(((BeginTranReplyMsg)reply).Code, ((BeginTranReplyMsg)reply).Msg);
					reply.Free();
					break;
				case PolyMessageType.CommitTranError:
					OnCommitError(((CommitTranErrorMsg)reply).Code, ((CommitTranErrorMsg)reply).Msg);
					reply.Free();
					break;
				case PolyMessageType.CommitTranReply:
					DoCommitReply((CommitTranReplyMsg)reply);
					break;
				case PolyMessageType.RollbackTranReply:
					DoRollbackReply((RollbackTranReplyMsg)reply);
					break;
				case PolyMessageType.FreeReply:
					OnFreeReply();
					reply.Free();
					break;
				default:
					throw new PolyAPIException(string.Format("Unexpected reply type {0}", reply.Type));
			}
		}

		/// <summary>
		/// The subclass handler runs before the client processes the delta carried by the reply.
		/// </summary>
		private void DoRollbackReply(RollbackTranReplyMsg reply)
		{
			OnRollbackReply();
			Client.HandleDelta(reply);
		}

		private void DoCommitReply(CommitTranReplyMsg reply)
		{
			OnCommitReply(reply.RowCount, reply.ActualRowCount);
			Client.HandleDelta(reply);
		}
		#endregion

		#region Message handers
		internal virtual void OnCommitReply(int rowCount, int actualRowCount)
		{
		}

		internal virtual void OnCommitError(uint code, string error)
		{
		}

		internal virtual void OnBeginTranReply(uint code, string error)
		{
		}

		internal virtual void OnRollbackReply()
		{
		}

		/// <summary>
		/// Statement replies are rejected unless a subclass overrides this.
		/// </summary>
		internal virtual void OnReply(StmtReplyMsg msg)
		{
			throw new PolyAPIException("Got innapropriate reply");
		}

		internal virtual void OnBeginDelta(IPolyData data)
		{
		}

		internal virtual void OnEndDelta()
		{
		}

		internal virtual void OnFreeReply()
		{
		}

		internal virtual void OnAbort(uint code, string msg)
		{
		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			if (!this.m_disposed)
			{
				this.Dispose(true);
			}
		}

		public virtual void Dispose(bool disposing)
		{
			if (!this.m_disposed)
			{
				if (disposing)
				{
					// Only the disposing path unregisters from the client; the finalizer path just
					// marks the session disposed.
					Client.RemSession(this);
				}
			}
			this.m_disposed = true;
		}

		~PolySession()
		{
			Dispose(false);
		}
		#endregion

		#region Timeout
		/// <summary>
		/// Set a single-shot timeout
		/// </summary>
		/// <param name="time">Secs until timeout expires</param>
		public void SetTimeout(int time)
		{
			lock (m_timerLock)
			{
				if (m_timer != null)
				{
					// Seconds become milliseconds, so 30 gives 30000 ms, and an Infinite period
					// makes the timer fire once. Clearing m_timedOut below lets replies through
					// again after an earlier expiry.
					m_timer.Change(time * 1000, Timeout.Infinite);
				}
				else
				{
					m_timer = new Timer(new TimerCallback(TimeoutExpired), null, time * 1000, Timeout.Infinite);
				}
				m_timedOut = false;
			}
		}

		public void CancelTimeout()
		{
			lock (m_timerLock)
			{
				if (m_timer != null)
				{
					m_timer.Dispose();
					m_timer = null;
				}
			}
		}

		private void TimeoutExpired(object state)
		{
			lock (m_timerLock)
			{
				// A null timer means a reply or CancelTimeout already took the lock, so this
				// expiry is stale.
				if (m_timer == null)
				{
					return;
				}
				CancelTimeout();
				m_timedOut = true;
			}
			m_session.OnError(PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.CommandTimeout), "Command Timeout expired");
		}

		#endregion
	}
}
