namespace Brimetia.PolyProvider
{
    using System;
    using System.Threading;
    using Brimetia.PolyAPI;
    using Brimetia.Polyhedra;

    /// <summary>
    /// Opens and closes the clients of the connections. Each open connection has a client of its
    /// own; the Pool object is the lock under which connections change their state and lists.
    /// </summary>
    internal static class PolyClientPool
    {
        /// <summary>
        /// Lock shared by all connections.
        /// </summary>
        internal static readonly object Pool = new object();

        private static int s_nextId;

        /// <summary>
        /// Connects a client with the settings of the connection, logs in and waits for the
        /// server's answer up to the connection's timeout (milliseconds, 0 waits without limit).
        /// </summary>
        /// <exception cref="PolyError">The server could not be reached, refused the login or did
        /// not answer in time.</exception>
        internal static PolyClient OpenClient(PolyConnection connection)
        {
            lock (Pool)
            {
                connection.ID = ++s_nextId;
            }

            ClientManager manager = new ClientManager(connection);
            PolyClient client = new PolyClient(manager);
            client.DataService = connection.DataService;
            client.UserID = connection.UserID;
            client.Password = connection.Password;
            client.Environment = connection.Environment;
            client.Workstation = System.Environment.MachineName;
            client.RxSize = connection.RxBufferSize;
            client.TxSize = connection.TxBufferSize;

            // The socket connect blocks, so it runs on a pool thread and the timeout covers it too.
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    client.Open();
                }
                catch (Exception e)
                {
                    manager.OnOpen(PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionFailed), e.Message);
                }
            });

            int timeout = connection.ConnectionTimeout > 0 ? connection.ConnectionTimeout : Timeout.Infinite;
            if (!manager.Opened.WaitOne(timeout, false))
            {
                manager.Abandon();
                client.Close();
                throw new PolyError("Connection timeout expired", PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTimeout));
            }

            if (manager.Code != 0)
            {
                client.Close();
                throw new PolyError(manager.Message, manager.Code);
            }

            return client;
        }

        /// <summary>
        /// Closes the connection's client.
        /// </summary>
        internal static void CloseClient(PolyConnection connection, PolyClient client)
        {
            if (client != null)
            {
                client.Close();
            }
        }

        /// <summary>
        /// Receives the client's connection-level events: the outcome of the open, and later the
        /// loss of the connection, which goes on to the connection.
        /// </summary>
        private class ClientManager : IPolyClientManager
        {
            private PolyConnection m_connection;
            private bool m_open;
            private bool m_abandoned;

            public ManualResetEvent Opened = new ManualResetEvent(false);
            public uint Code;
            public string Message;

            public ClientManager(PolyConnection connection)
            {
                m_connection = connection;
            }

            public void Abandon()
            {
                lock (this)
                {
                    m_abandoned = true;
                }
            }

            public void OnOpen(uint code, string msg)
            {
                lock (this)
                {
                    if (m_open)
                    {
                        return;
                    }

                    m_open = true;
                    Code = code;
                    Message = msg;
                }

                Opened.Set();
            }

            public void OnAbort(uint code, string msg)
            {
                bool opening;
                lock (this)
                {
                    opening = !m_open;
                }

                // Lost before the open completed: the open fails with this reason.
                if (opening)
                {
                    OnOpen(code != 0 ? code : PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated),
                        msg != null ? msg : "Connection closed by server");
                    return;
                }

                lock (this)
                {
                    if (m_abandoned || Code != 0)
                    {
                        return;
                    }
                }

                m_connection.OnAbort(code, msg);
            }

            public void OnServerInfo(uint version, int txsize)
            {
            }

            public void OnFtMode(uint mode)
            {
            }

            public void OnFeature(PolyFeatureCode code, PolyDbType type, object value)
            {
            }
        }
    }
}
