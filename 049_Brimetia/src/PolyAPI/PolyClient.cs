using System;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
	/// <summary>
	/// This class represents a single client to PolyServ database data services connection.
	/// 
	/// The class must be used asynchronously. The caller calls the Open method with a PolyClientManager
	/// object. When the server and then the back-end have responded, the Open operation will complete
	/// by calling OnOpen either to indicate success or failure. After any statement is completed,
	/// the EndStmt method will be called. If it is a transaction commit or rollback then the EndTran
	/// method will be called.
	/// 
	/// After that, messages can be sent to the server using various methods.
    /// </summary>
	public sealed class PolyClient : TcpClient
	{
		// TCP/IP data
		private NetworkStream m_stream;				//!< The actual network TCP/IP stream
		private bool m_swap;						//!< True if there is byte-swapping between server and client
		private IPolyClientManager m_manager;		//!< The manager needs to be told of work we have done, it is the main interface with the applications.
		private string m_dataService;				//!< The 'data service' parameter from the connect string
		private string m_username;					//!< Username to use to login to the server - NULL => don't login
		private string m_password;					//!< Password to use to login to the server
		private string m_workstation;				//!< Workstation name of this client - sent to server for informational purposes
		private string m_environment;				//!< Environment setting of this client - sent to server to set the environment
		private bool m_preV6;						//!< If the server is a pre-v6 database server
		// Locking: Sends must be synchronized because of interleaved asynchronous calls from different threads
		// The Client heap lock must be held to access the send queue. 
		private AutoResetEvent m_writesync = new AutoResetEvent(false);		//!< Event used to synchronize "waits" in the main transmit routine
		private LinkedList<byte[]> m_buffers = new LinkedList<byte[]>();	//!< Message transmit buffers that are not in-use
		private LinkedList<TxMsg> m_txMessages = new LinkedList<TxMsg>();	//!< All Tx messages for the writer
		private bool m_writing;						//!< Set to true when transmit thread is active
		private bool m_closing;						//!< Is the connection shutting down?  Don't abort.
		// Reading is much simpler, always done asynchronously into a given buffer
		private byte[] m_readBuf;						//!< Current incoming buffer
		/// <summary>
		/// Count of bytes already placed in m_readBuf for the current header or body. It must carry
		/// over between partial reads, because one BeginRead may return fewer bytes than asked for.
		/// </summary>
		private int m_readOffset;					//!< Current read position
		// Messages destined for this client as they are received
		private Dictionary<uint, PolySession> m_sessions = new Dictionary<uint,PolySession>();	//!< Database of sessions indexed by client session ID
		/// <summary>
		/// Keyed by client session ID, so one session's split reply can be rebuilt while other
		/// sessions' messages keep arriving. A second non-continuation with flags set for the same
		/// ID would make Add throw.
		/// </summary>
		private Dictionary<uint, SessionReplyMsg> m_incomplete = new Dictionary<uint, SessionReplyMsg>(); //!< Incomplete client->server messages
		/// <summary>
		/// Lowered in HandleServerInfo to the server's message size if that is smaller, so it never
		/// grows past what the server accepts. New transmit buffers are sized from it.
		/// </summary>
		private int m_txsize = 1000;		//!< Message size server supports (for sending messages to server
		/// <summary>
		/// The server is told this size in ClientInfoMsg, and any later message longer than it
		/// aborts the connection in ReadHeaderComplete.
		/// </summary>
		private int m_rxsize = 1000;				//!< Message size client wishes to receive (indicated to the server)
		private bool m_schemaInvalid = false;
		/// <summary>
		/// The first message's length is read from bytes 2 and 3 as big-endian, before the swap
		/// state is known. All later lengths use the first four bytes with m_swap.
		/// </summary>
		private bool m_first = true;				//!< Have we received the first message
		private string m_version = "";				//!< Textual version number of server
		/// <summary>
		/// Delta messages are queued here so one thread-pool worker handles them in arrival order.
		/// While Count is nonzero, a worker is already scheduled or running.
		/// </summary>
		private LinkedList<DataReplyMsg> m_deltas = new LinkedList<DataReplyMsg>();		//!< The list of delta messages remaining to process

		/// <summary>
		/// Constructor - actual opening of the connection is to an existing object
		/// </summary>
		/// <param name="manager">The manager which funnels messages to outside applications</param>
		public PolyClient( IPolyClientManager manager)
		{
			m_manager = manager;
		}

		/// <summary>
		/// Open the connection according to the data member values set.
		/// </summary>
		public void Open()
		{
			// Format is "host:port" or just "port". A port alone connects to localhost.
			if ( m_dataService == null )
				throw new PolyAPIException( "'data service' parameter not present");

			string address;
			int port;
			int pos = m_dataService.IndexOf(':');

			try
			{
				if ( pos < 0 )
				{
					address = "localhost";
					port = int.Parse(m_dataService);
				}
				else
				{
					address = m_dataService.Substring( 0, pos );
					port = int.Parse( m_dataService.Substring( pos+1 ) );
				}
			}
			catch
			{
				throw new PolyAPIException( "Could not make sense of port number in 'data service' parameter");
			}

			// If the first character of the "host name" is a digit, then it must be an IP address
			IPAddress ip = null;
			// Any address starting with a digit must parse as an IP, so a host name starting with
			// a digit is turned away. An empty host before the colon makes address[0] throw
			// IndexOutOfRangeException.
			if ( Char.IsDigit( address[0] ) )
			{
				try { ip = IPAddress.Parse( address ); }
				catch { throw new PolyAPIException("Host address starts with a digit but is not an IP address"); }
			}

			try { if ( ip == null ) Connect( address, port ); else Connect( ip, port ); }
			catch ( Exception e ) { throw e; }

			// Messages are often small request packets, so Nagle delay is turned off to keep round
			// trips short.
			NoDelay = true;
			m_stream = GetStream();

			// The server sends ServerInfo first. Reading it starts the handshake, which later
			// writes ClientInfo and Login.
			ReadMessage();	// Initiate read of first message
		}

		/// <summary>
		/// The data service to connect to
		/// </summary>
		public string DataService
		{
			get { return m_dataService; }
			set { m_dataService = value; }
		}

		/// <summary>
		/// The DB user ID to login with
		/// </summary>
		public string UserID
		{
			get { return m_username; }
			set { m_username = value; }
		}

		/// <summary>
		/// The password to login with
		/// </summary>
		public string Password
		{
			get { return m_password; }
			set { m_password = value; }
		}

		/// <summary>
		/// The 'workstation' setting
		/// </summary>
		public string Workstation
		{
			get { return m_workstation; }
			set { m_workstation = value; }
		}

		/// <summary>
		/// The environment we are connecting to
		/// </summary>
		public string Environment
		{
			get { return m_environment; }
			set { m_environment = value; }
		}

		/// <summary>
		/// Maximum receive message that this client can support
		/// </summary>
		public int RxSize
		{
			get { return m_rxsize; }
			set { m_rxsize = value; }
		}

		/// <summary>
		/// POlyServer guarantees not to send messages bigger than this value
		/// </summary>
		public int TxSize
		{
			get { return m_txsize; }
			set { m_txsize = value; }
		}

		/// <summary>
		/// Should the server use old-style processing
		/// </summary>
		public bool PreV6
		{
			get { return m_preV6; }
		}

		/// <summary>
		/// The manager associated with this client
		/// </summary>
		public IPolyClientManager Manager
		{
			get { return m_manager; }
		}

		/// <summary>
		/// Version number of server to which we have connected to
		/// </summary>
		public string ServerVersion
		{
			get { return m_version; }
		}

		/// <summary>
		/// Use when debugging
		/// </summary>
		public override string ToString()
		{
			if ( Client.LocalEndPoint == null )
				return "<no connection>";

			return String.Format( "{0} -> {1}", Client.LocalEndPoint, Client.RemoteEndPoint );
		}

		/// <summary>
		/// Whether the server had to perform the byte-swap
		/// </summary>
		public bool ByteSwapping
		{
			get { return m_swap; }
		}

		/// <summary>
		/// Read the next message from the server.
		/// The header is read first, then the message body; once the whole message has been read, it is processed.
		/// </summary>
		private void ReadMessage()
		{
			// Every message starts with an 8-byte header. Once the length is known, the buffer is
			// replaced by one sized for the whole message, with the header copied to its front.
			m_readBuf = new byte[8];
			m_readOffset = 0;

			try { m_stream.BeginRead( m_readBuf, 0, 8, new AsyncCallback( ReadHeaderComplete ), null ); }
			catch ( Exception e ) { if (!m_closing) throw e; }
		}

		/// <summary>
		/// Part of read message - called after header has been read in
		/// </summary>
		/// <param name="result"></param>
		private unsafe void ReadHeaderComplete(IAsyncResult result)
		{
			if (m_closing)
				return;

			// Find out how many bytes we have received
			int bytes = 0;
			try
			{
				bytes = m_stream.EndRead(result);
				// Only 4 bytes on the very first read is taken as an old-style server's greeting
				// and ends the connection. Later short reads just continue the header.
				if (bytes == 4 && m_first)
				{
					Abort( PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionIncompatible), "Connection appears to be to an old style database");
					return;
				}
			}
			catch (Exception e)
			{
				if (m_closing)
					return;
				Abort(PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated), e.Message);
				return;
			}
			// A zero-byte read means the peer closed the stream. Going on would loop forever
			// posting reads.
			if (bytes == 0)
			{	// Normally happens if the server shuts down
				Abort(PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated), "Connection closed by remote end");
				return;
			}

			// Got some data - if we have got the whole message body, queue it off for processing
			// Otherwise, read more of the message
			m_readOffset += bytes;
			if ( m_readOffset < m_readBuf.Length )
			{
				try { m_stream.BeginRead( m_readBuf, m_readOffset, m_readBuf.Length-m_readOffset, new AsyncCallback( ReadHeaderComplete ), null ); }
				catch ( Exception e ) { if (!m_closing) throw e; }
			}
			else
			{
				// Got the entire header, so make sure length is correct then read the body
				// The first datagram sent by a client is NOT byte swapped if the server is a pre-v6 server, however it is
				// byte swapped if the server is a post-v6 server. (sync chars indicate which).
				uint length;
				bool first = m_first;
				if (m_first)
				{
					// Example: header bytes 2 and 3 equal to 0x01 and 0x20 give a length of 288.
					length = ((uint)m_readBuf[2] << 8) + m_readBuf[3];
					m_first = false;
				}
				else
				{
					fixed (byte* msg = &m_readBuf[0])
					{
						length = *(uint*)msg;
					}
					if (m_swap)
						Poly.Swap(ref length);
				}

				// The length covers the header, and after the first message it cannot exceed the receive size given to the server
				if (length < (uint)m_readBuf.Length || (!first && length > (uint)m_rxsize))
				{
					Abort(PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated), String.Format("Invalid message length {0} received from server", length));
					return;
				}

				byte[] body = new byte[length];
				m_readBuf.CopyTo(body, 0);
				m_readBuf = body;

				// m_readOffset is already 8, so only the body remains to read into the larger
				// buffer.
				try { m_stream.BeginRead( m_readBuf, m_readOffset, (int)length-m_readOffset, new AsyncCallback( ReadBodyComplete ), null ); }
				catch ( Exception e ) { if (!m_closing) throw e; }
			}
		}

		/// <summary>
		/// Part of read message - called once the message body is available
		/// </summary>
		/// <param name="result"></param>
		private void ReadBodyComplete(IAsyncResult result)
		{
			if (m_closing)
				return;

			int bytes = 0;
			try
			{
				bytes = m_stream.EndRead(result);
			}
			catch (IOException e)
			{
				if (m_closing)
					return;
				Abort(PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated), e.Message);
				return;
			}

			if (bytes == 0)
			{	// Normally happens if the server shuts down
				Abort(PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated), "Connection closed by remote end");
				return;
			}

			// Got some data - if we have got the whole message body, complete the asynchronous event
			// Otherwise, read more of the message
			m_readOffset += bytes;
			if ( m_readOffset < m_readBuf.Length )
			{
				try { m_stream.BeginRead( m_readBuf, m_readOffset, m_readBuf.Length-m_readOffset, new AsyncCallback( ReadBodyComplete ), null ); }
				catch ( Exception e ) { if (!m_closing) throw e; }
			}
			else
			{
				PolyMsg msg = PolyMsg.CreateRx( m_readBuf, this );

				if (Switches.Protocol.TraceInfo)
					Trace.WriteLine(String.Format("Receiving message type {0}", msg.Type));

				// If this is a session based message, then check flags to see if more data is available
				if ( msg.Flags != 0 )
				{
					// Non-zero Flags are assumed only on SessionReplyMsg-based types. Otherwise
					// the cast yields null and the next line throws.
					SessionReplyMsg complete = msg as SessionReplyMsg;
					// Do this individualy for each client session
					// Check if there is already a partial session in progress
					SessionReplyMsg prev = null;
					if ( complete.IsContinuation )
					{
						if (!m_incomplete.ContainsKey( complete.ClientId ) )
							throw new PolyAPIException( "Unexpected continuation message" );
						prev = m_incomplete[ complete.ClientId ];
						prev.Continuation( complete );
					}
					else
					{
						m_incomplete.Add( complete.ClientId, complete );		// Add to table
					}
					
					if ( complete.IsIncomplete )
					{
						ReadMessage();
						return;
					}
					else
					{
						// The rebuilt message is the first fragment stored in m_incomplete. Later
						// fragments were merged into it by Continuation.
						msg = prev;											// Just completed, set real message to be processed and continue
						m_incomplete.Remove( prev.ClientId );
					}
				}

				// If this is the first ever message, check if it is what we want
				bool status = true;
				// Every branch except Shutdown and a failed login posts the next read. Each
				// handler finishes its work on this callback thread before more data is read.
				switch (msg.Type)
				{
				case PolyMessageType.ServerInfo:
					HandleServerInfo((ServerInfoMsg)msg);
					msg.Free();
					break;

				case PolyMessageType.LoginReply:
					// A failed login closes the client, so the next read is not posted.
					status = HandleLoginReply((LoginReplyMsg)msg);
					break;
                    
				case PolyMessageType.FTMode:
					m_manager.OnFtMode(((FtModeMsg)msg).Mode);
					msg.Free();
					break;

				case PolyMessageType.StmtReply:
				case PolyMessageType.StmtError:
				case PolyMessageType.FreeReply:
				case PolyMessageType.BeginTranReply:
				case PolyMessageType.CommitTranReply:
				case PolyMessageType.CommitTranError:
				case PolyMessageType.RollbackTranReply:
					HandleReply((SessionReplyMsg)msg);
					break;

				case PolyMessageType.Delta:
					HandleDelta((DataReplyMsg)msg);
					break;

				case PolyMessageType.Shutdown:
					// A code of 0 with no text passes an orderly server shutdown to every session
					// and to the manager.
					Abort( 0, null );
					return;

				default:
					Abort(PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated), String.Format("Unhandled client message, type {0}", msg.Type.ToString()));
					return;
				}

				if (status)
					ReadMessage();
			}
		}

		/// <summary>
		/// Process the result of trying to login to the server. The connection is closed on failure.
		/// The PolyClientManager is signalled with the result.
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		private bool HandleLoginReply(LoginReplyMsg msg)
		{
			uint code = msg.Code; 
			// Close comes before OnOpen, so the manager never sees an open failure on a socket
			// that is still live.
			if (code != 0)
				Close();

			m_manager.OnOpen(code, msg.Msg);
			return code == 0;
		}

		/// <summary>
		/// Process the server information returned after a connection. It extracts the 
		/// byte-swapping state and the maximum message size, and the server version number.
		/// Once this is done, if the client has supplied a username, we try to login to the
		/// server. If the client has not, then OnOpen is simply called indicating no problems.
		/// </summary>
		/// <param name="info">The server information</param>
		private void HandleServerInfo(ServerInfoMsg info)
		{
			// Limit the size of the transmit to the smallest
			m_swap = info.Swapping;
			if (m_txsize > info.MsgSize)
				m_txsize = info.MsgSize;

			// Set the client information likely expected version
			uint ver = info.ExpectedVersion;

			// Get the server's version number
			m_version = String.Format("{0:d2}.{1:d2}.{2:d4}",
				info.DBVersion >> 24, (info.DBVersion >> 16) & 0xff, info.DBVersion & 0xffff);
			m_manager.OnServerInfo(info.DBVersion, m_txsize);

			// Work out if there is a PreV6 connection or not
			if (info.DBVersion < (6 << 24))
				m_preV6 = true;
			else
				m_preV6 = false;

			// Now list the rest of the features
			while (info.NextFeature())
			{
				m_manager.OnFeature(info.FeatureCode, info.FeatureType, info.FeatureValue);
			}

			// Send all the client information to the server in one operation
			ClientInfoMsg client = new ClientInfoMsg(this, ver, m_rxsize, m_workstation, m_environment);
			// ClientInfo is queued before Login, so the server learns our receive size and
			// environment before the login is handled.
			WriteMessage(client);

			// If we are to login, do it - otherwise signal end of open synchronously
			if (m_username != null && m_username != "")
			{
				LoginMsg login = new LoginMsg(this, m_username, m_password, m_environment);
				WriteMessage(login);
			}
			else
			{
				m_manager.OnOpen(0, null);
			}
		}

		/// <summary>
		/// Handler for all statement-based messages from the server to the client
		/// These need to arrive at a particular session (if the client ID is correct)
		/// </summary>
		/// <param name="reply">The session-based reply message from the server</param>
		private void HandleReply(SessionReplyMsg reply)
		{
			PolySession session = null;
			lock(this)
			{
				if ( m_sessions.ContainsKey( reply.ClientId ) )
					session = m_sessions[ reply.ClientId ];
				else if( Switches.Protocol.TraceWarning )	// This is no longer an error since sessions may be closed
					Trace.WriteLine( String.Format( "Reply ClientID {0} not found", reply.ClientId ) );
			}

			// Inform the relevent session
			if (session != null)
				session.Reply(reply);
		}

		/// <summary>
		/// Pass on changes made on the server to the associated client statement. These changes
		/// only occur between "replies" sent to the client, and are exceptional cases that
		/// affect the previously sent message. This should never happen with a well-written
		/// API Server (ie it does not occur because of changes made by any other database connection)
		/// </summary>
		/// <param name="msg">The delta message from the server</param>
		internal void HandleDelta(DataReplyMsg msg)
		{
			// Only the add that makes Count equal 1 schedules a worker. Later adds find the
			// running worker, which removes each item only after handling it.
			lock (m_deltas)
			{
				m_deltas.AddLast(msg);

				// If no work queued, queue it
				if (m_deltas.Count == 1)
				{
					ThreadPool.QueueUserWorkItem(HandleDeltaQueue);
				}
			}
		}

		/// <summary>
		/// Actually process the delta messages expected from the server.
		/// </summary>
		/// <param name="state">Threadpool supports arbitary state object parameter</param>
		internal void HandleDeltaQueue(Object state)
		{
			List<PolySession> sessions = new List<PolySession>();

			// Only one "handler" thread can be active at one time
			Monitor.Enter(m_deltas);
			while (m_deltas.Count > 0)
			{
				DataReplyMsg msg = m_deltas.First.Value;
				// Now release it, so the main receive thread can add to the queue
				Monitor.Exit(m_deltas);

				// The session-level delta processing needs the client lock for access to its
				// class data. The main deltas lock must be released!
				while ( msg.Next() )
				{
					PolySession session = null;
					lock (this)
					{
						// Rows for a session that is no longer registered are read and dropped, so
						// msg.Next can move on to the next session's data.
						if (m_sessions.ContainsKey(msg.ClientId))
							session = m_sessions[msg.ClientId];
						else
						{
							object[] row;
							while (((IPolyData)msg).NextRow(0, out row))
								continue;
						}
					}
					if (session != null)
					{
						session.OnBeginDelta(msg);
						// A session touched by several deltas is added once per delta, so
						// OnEndDelta may be called on it more than once.
						sessions.Add(session);
					}
				}
				Monitor.Enter(m_deltas);
				// The head is removed only after it is processed. Until then Count stays above
				// zero, so HandleDelta does not start a second worker.
				m_deltas.RemoveFirst();
			}

			// Call the end deltas method for all affected sessions
			foreach (PolySession session in sessions)
			{
				session.OnEndDelta();
			}

			Monitor.Exit(m_deltas);
		}

		/// <summary>
		/// Send queued messages asynchronously. When the next message write is complete,
		/// we come back here via call-back
		/// </summary>
		private void ProcessWriteQueue()
		{
			lock(this)
			{
				// An empty queue clears m_writing, so the next WriteMessage starts a new write
				// chain.
				if ( m_txMessages.Count == 0 )
				{
					m_writing = false;
					return;
				}

				// Enqueued messages are still on the queue until they are all sent
				TxMsg msg = m_txMessages.First.Value;
				// Get next writeable buffer from message, remove from queue if no more waiting
				int size;	// of buffer
				byte[] buffer;
				// A true result means the message has more buffers, so it stays at the head and
				// msg is set to null so it is not freed yet. The last buffer passes the message
				// through, so SendMessageComplete frees it.
				if ( msg.GetNextBuffer( out buffer, out size ) )
					msg = null;
				else
					m_txMessages.RemoveFirst();

				if ( Switches.Protocol.TraceInfo && msg != null )
				{
					Trace.WriteLine(String.Format("Sending message type {0}", msg.Type));
				}

				if ( Switches.Protocol.TraceVerbose)
				{
					Trace.WriteLine( String.Format( "Output buffer of {0} bytes", size) );
				}

				// Now send the message into the socket asynchronously
				try { m_stream.BeginWrite(buffer, 0, size, new AsyncCallback( SendMessageComplete ), msg ); }
				catch ( Exception e ) { if (!m_closing) throw e; }
			}
		}

		/// <summary>
		/// Assuming an expression has been evaluated, send the next message in the pipe.
		/// Call-back function for work from ProcessWriteQueue
		/// </summary>
		/// <param name="result">Returns from operation</param>
		private void SendMessageComplete( IAsyncResult result )
		{
			TxMsg msg = result.AsyncState as TxMsg;

			try { m_stream.EndWrite(result); }
			catch ( Exception e ) { if (m_closing) return; throw e; }
			
			if ( msg != null )
				msg.Free();

			// Start the next pipe item if any is waiting
			ProcessWriteQueue();
		}

		/// <summary>
		/// Messages are queued for transmit and are sent to the server as and when the previously queued
		/// messages complete successfully.
		/// </summary>
		/// <param name="msg">The message to send</param>
		internal void WriteMessage( TxMsg msg )
		{
			if (Switches.Protocol.TraceVerbose)
				Trace.WriteLine(String.Format("Queing message type {0}", msg.Type));
			lock (this)
			{
				// Add message to queue and tell writer to start
				m_txMessages.AddLast(msg);

				// m_writing is set here when a write chain starts, so later calls leave the
				// message for the running chain.
				if ( !m_writing )
				{
					m_writing = true;
					ProcessWriteQueue();
				}
			}
		}

		/// <summary>
		/// Set the maximum receive message size
		/// </summary>
		public int TxMessageSize
		{
			get { return m_txsize; }
			set { m_txsize = value; }
		}

		/// <summary>
		/// The the client's maximum receive message size
		/// </summary>
		public int RxMessageSize
		{
			get { return m_rxsize; }
			set { m_rxsize = value; }
		}

		/// <summary>
		/// Whether the server sent the fields for the client version of dotNET doesn't fit
		/// </summary>
		internal bool SchemaInvalid
		{
			get { return m_schemaInvalid; }
			set { m_schemaInvalid = value; }
		}

		/// <summary>
		/// Close the client. This is called when closing the connection, or aborting it.
		/// </summary>
		public void Close()
		{
			// Set before the stream is closed, so read and write callbacks that fail during the
			// close return quietly instead of aborting or throwing.
			m_closing = true;
			if ( m_stream != null )
			{
				m_stream.Close();
			}
			m_buffers.Clear();
			base.Close();
		}

		/// <summary>
		/// Called when the connection fails during operation. This is generally a fatal
		/// error condition and the client manager is notified.
		/// </summary>
		/// <param name="code">Abort reason code</param>
		/// <param name="msg"></param>
		private void Abort( uint code, String msg)
		{
			// Close runs first, so no more replies arrive while sessions are being aborted. The
			// manager is told last, after every session.
			Close();
			lock(this)
			{
				// Seems to be the general policy to abort everything, completing each operation as gracefully as it can
				foreach ( PolySession session in m_sessions.Values )
				{
					session.OnAbort( code, msg );
				}
				// Sessions are all dropped after abort, so later HandleReply and delta lookups
				// find nothing.
				m_sessions.Clear();

				m_manager.OnAbort(code, msg);
			}
		}

		/// <summary>
		/// Add a new statement handler to the client, so that it can be notified of server replies.
		///
		/// NOTE - it is generally expected that statement handlers go in both ways and the server
		/// can close a statement at any time. On this side, you need to view the client as existing
		/// once you call the 'Free' method, and not replying beyond that point, UNLESS you receive
		/// a 'free reply' message which indicates you can treat that statement as closed. You can't send
		/// a 'free' message AFTER closure, as obviously the statement will not be found by the server,
		/// but you can treat it as closed.
		/// </summary>
		/// <param name="session">The session to add</param>
		internal void AddSession( PolySession session )
		{
			lock(this)
			{
				// The indexer replaces any session already registered under the same client ID
				// instead of throwing.
				m_sessions[session.ClientId] = session;
			}
		}

		/// <summary>
		/// Remove the statement handler from the client. This action is independent of the actual
		/// remote handle created on the server. It is safe to delete a statement handle from the client
		/// BEFORE receiving a free reply, since the client side has no more claim in the transaction after
		/// the free message has been sent to the Server.
		/// </summary>
		/// <param name="session">The session to remove.</param>
		internal void RemSession( PolySession session )
		{
			lock(this)
			{
				m_sessions.Remove( session.ClientId );
			}
		}

		/// <summary>
		/// Get a transmit buffer. The client supports an internal
		/// buffer free pool, and these are re-used without allocating from the heap.
		/// </summary>
		/// <returns>A TX/RX buffer</returns>
		internal byte[] GetTxBuffer()
		{
			lock (this)
			{
				if (m_buffers.Count > 0)
				{
					byte[] rc = m_buffers.First.Value;
					m_buffers.RemoveFirst();
					return rc;
				}
				else
				{
					// Pooled buffers keep the size they had when made. A buffer made before
					// TxMessageSize was lowered stays at the larger size.
					return new byte[TxMessageSize];
				}
			}
		}

		/// <summary>
		/// Return a buffer to the free pool.
		/// </summary>
		/// <param name="buf"></param>
		internal void ReleaseTxBuffer(byte[] buf)
		{
			lock(this)
			{
				m_buffers.AddLast(buf);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
