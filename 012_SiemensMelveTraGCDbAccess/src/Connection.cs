namespace Siemens.MelveTra.GC.DbAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Brimetia.Polyhedra;
    using Brimetia.PolyProvider;

    /// <summary>
    /// Base of the database connections: holds the PolyConnection with its address and state,
    /// runs statements on it, and reports connect results and the loss of the connection through
    /// ConnectionStateChanged on the thread that created it.
    /// </summary>
    public abstract class Connection : IDisposable
    {
        #region Fields

        /// <summary>
        /// Port value meaning "none given": the connection chooses its default port.
        /// </summary>
        public const int DB_PORT_NULL = -1;

        protected PolyConnection _polyConnection = null;
        protected string _ipAddress = string.Empty;
        protected int _port = DB_PORT_NULL;
        protected DbConnectionState _connectionState = DbConnectionState.Closed;
        /// <summary>
        /// Whether the old database is reached through the local broker: null means not known yet.
        /// </summary>
        protected bool? _pbRequired = null;
        protected ThreadMarshaller _threadMarshaller;
        protected bool _isReconnecting = false;
        protected DataSet _dataSet = new DataSet();
        /// <summary>
        /// Guards _connectionState and compound changes of the connection.
        /// </summary>
        protected object _syncObj = new object();
        protected object _connectionStateSyncObj = new object();

        private bool _connectionLossHandling = true;
        private Timer _connectionCheckTimer = null;

        #endregion
        #region Constructors

        protected Connection()
        {
            _threadMarshaller = new ThreadMarshaller();
        }

        protected Connection(string ipAddress, int port)
            : this()
        {
            _ipAddress = ipAddress;
            _port = port;
        }

        #endregion
        #region Events

        /// <summary>
        /// Raised with the result of a connect (Open, TimeOut, Canceled, InvalidUserOrPassword)
        /// and with Lost when an open connection is lost.
        /// </summary>
        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        /// <summary>
        /// Raised when a connect has opened the connection.
        /// </summary>
        public event EventHandler<EventArgs> Connected;

        #endregion
        #region Public properties

        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public bool IsConnected
        {
            get { return _polyConnection != null && _polyConnection.State == ConnectionState.Open; }
        }

        public PolyConnection PolyConnection
        {
            get { return _polyConnection; }
        }

        public DbConnectionState DbConnectionState
        {
            get { lock (_syncObj) { return _connectionState; } }
            set { lock (_syncObj) { _connectionState = value; } }
        }

        /// <summary>
        /// Whether the connection is checked periodically once open, and reconnected when lost.
        /// </summary>
        public bool ConnectionLossHandling
        {
            get { return _connectionLossHandling; }
            set { _connectionLossHandling = value; }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Runs a select and returns its rows in a table named after the selected table, or null
        /// when the connection is lost meanwhile.
        /// </summary>
        public DataTable CreateStaticTable(string sql)
        {
            return CreateStaticTable(sql, ExtractTableName(sql));
        }

        public DataTable CreateStaticTable(string sql, string tableName)
        {
            DataTable table = null;
            try
            {
                using (PolyCommand command = new PolyCommand(sql, _polyConnection))
                {
                    command.CommandTimeout = DbAccessSettings.DbCommandTimeOutS;
                    table = new DataTable(tableName);
                    // Load takes the key columns the server reports as the primary key.
                    table.Load(command.ExecuteReader());
                }
            }
            catch (PolyError error)
            {
                if (!ProcessPolyError(error))
                {
                    throw;
                }
            }

            return table;
        }

        public DataTable CreateStaticTable(SqlSelectBuilder builder)
        {
            return CreateStaticTable(builder.ToString(), builder.TableName);
        }

        /// <summary>
        /// Runs a statement. Returns false when the connection is lost meanwhile.
        /// </summary>
        public bool ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(sql, null);
        }

        /// <summary>
        /// Runs a statement with parameters, e.g. binary values named by ":&lt;binary&gt;name"
        /// placeholders. Returns false when the connection is lost meanwhile.
        /// </summary>
        public bool ExecuteNonQuery(string sql, List<PolyParameter> parameters)
        {
            try
            {
                using (PolyCommand command = new PolyCommand(sql, _polyConnection))
                {
                    command.CommandTimeout = DbAccessSettings.DbCommandTimeOutS;
                    if (parameters != null)
                    {
                        foreach (PolyParameter parameter in parameters)
                        {
                            command.Parameters.Add(parameter);
                        }
                    }

                    command.ExecuteNonQuery();
                }
            }
            catch (PolyError error)
            {
                if (!ProcessPolyError(error))
                {
                    throw;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the statement of a builder with its binary parameters.
        /// </summary>
        public bool ExecuteNonQuery(SqlBuilder builder)
        {
            return ExecuteNonQuery(builder.ToString(), builder.InternalPolyParameter);
        }

        /// <summary>
        /// Returns the first column of the first row, or null if there is none or the connection
        /// is lost meanwhile.
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            try
            {
                using (PolyCommand command = new PolyCommand(sql, _polyConnection))
                {
                    command.CommandTimeout = DbAccessSettings.DbCommandTimeOutS;
                    return command.ExecuteScalar();
                }
            }
            catch (PolyError error)
            {
                if (!ProcessPolyError(error))
                {
                    throw;
                }
            }

            return null;
        }

        /// <summary>
        /// The table a select reads from, e.g. "tag" for "select id from tag where id > 2", or an
        /// empty string.
        /// </summary>
        public static string ExtractTableName(string sql)
        {
            Match match = Regex.Match(sql, @"\bfrom\s+([A-Za-z_][A-Za-z0-9_]*)", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : string.Empty;
        }

        /// <summary>
        /// Closes the PolyConnection and stops checking it.
        /// </summary>
        public virtual void Close()
        {
            StartConnectionCheckTimer(false);
            this.DbConnectionState = DbConnectionState.Closed;

            if (_polyConnection != null)
            {
                _polyConnection.StateChange -= PolyConnection_StateChange;
                _polyConnection.Close();
                _polyConnection.Dispose();
                _polyConnection = null;
            }
        }

        public void Dispose()
        {
            Close();
            if (_threadMarshaller != null)
            {
                _threadMarshaller.Dispose();
            }
        }

        #endregion
        #region Protected methods

        /// <summary>
        /// Ends a connect: reports its result (passed as state) on the creating thread. An opened
        /// connection is watched for its loss from here on.
        /// </summary>
        protected virtual void ConnectAsyncCallback(object state)
        {
            DbConnectionState connectionState = (DbConnectionState)state;
            _isReconnecting = false;

            if (connectionState == DbConnectionState.Open && _polyConnection != null)
            {
                _polyConnection.StateChange -= PolyConnection_StateChange;
                _polyConnection.StateChange += PolyConnection_StateChange;
                if (ConnectionLossHandling)
                {
                    StartConnectionCheckTimer(true);
                }
            }

            OnConnectionStateChanged(connectionState);

            if (connectionState == DbConnectionState.Open)
            {
                EventHandler<EventArgs> handler = Connected;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Starts (or stops) checking the open connection every DbConnectionCheckTimeS seconds.
        /// Starting again restarts the period.
        /// </summary>
        protected void StartConnectionCheckTimer(bool start)
        {
            lock (_connectionStateSyncObj)
            {
                if (_connectionCheckTimer != null)
                {
                    _connectionCheckTimer.Dispose();
                    _connectionCheckTimer = null;
                }

                if (start)
                {
                    int periodMs = DbAccessSettings.DbConnectionCheckTimeS * 1000;
                    _connectionCheckTimer = new Timer(CheckConnection, null, periodMs, periodMs);
                }
            }
        }

        /// <summary>
        /// Handles an error of a statement: a lost connection is reported (see
        /// OnConnectionLost) and the error counts as handled; any other error is not.
        /// </summary>
        /// <returns>true if the error was handled.</returns>
        protected bool ProcessPolyError(PolyError error)
        {
            bool lost = error.Code == PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated) ||
                error.Code == PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionFailed) ||
                !IsConnected;
            if (lost)
            {
                ReportConnectionLost();
            }

            return lost;
        }

        /// <summary>
        /// Runs on the creating thread once an open connection is found lost, and reports Lost.
        /// </summary>
        protected virtual void OnConnectionLost(object state)
        {
            StartConnectionCheckTimer(false);
            OnConnectionStateChanged(DbConnectionState.Lost);
        }

        #endregion
        #region Private methods

        private void OnConnectionStateChanged(DbConnectionState connectionState)
        {
            EventHandler<ConnectionStateChangedEventArgs> handler = ConnectionStateChanged;
            if (handler != null)
            {
                handler(this, new ConnectionStateChangedEventArgs(connectionState));
            }
        }

        /// <summary>
        /// Marks an open connection as lost and posts OnConnectionLost, once per loss.
        /// </summary>
        private void ReportConnectionLost()
        {
            lock (_syncObj)
            {
                if (_connectionState != DbConnectionState.Open)
                {
                    return;
                }

                _connectionState = DbConnectionState.Lost;
            }

            _threadMarshaller.Post(OnConnectionLost, null);
        }

        private void PolyConnection_StateChange(object sender, StateChangeEventArgs e)
        {
            // Broken is set when the server ends the connection or the link fails.
            if (e.CurrentState == ConnectionState.Broken)
            {
                ReportConnectionLost();
            }
        }

        /// <summary>
        /// Timer callback: the connection is lost if it is no longer open or a query on it fails.
        /// </summary>
        private void CheckConnection(object state)
        {
            PolyConnection polyConnection = _polyConnection;
            if (polyConnection == null || polyConnection.State != ConnectionState.Open)
            {
                ReportConnectionLost();
                return;
            }

            try
            {
                using (PolyCommand command = new PolyCommand("select down_date from system_control", polyConnection))
                {
                    command.CommandTimeout = DbAccessSettings.DbCommandTimeOutS;
                    command.ExecuteScalar();
                }
            }
            catch (Exception)
            {
                ReportConnectionLost();
            }
        }

        #endregion
    }
}
