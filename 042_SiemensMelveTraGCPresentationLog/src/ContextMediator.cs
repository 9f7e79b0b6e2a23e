using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Reactive.Linq;

using Common;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Microsoft.Practices.Composite.Events;
using Unity;
using System.Windows.Threading;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Process-wide hub for the active database connection and the selected application and method.
    /// </summary>
    public class ContextMediator : InpcViewModel
    {
        /// <summary>
        /// Created eagerly by the static initializer. Instance and GetInstance both return this
        /// object.
        /// </summary>
        private static ContextMediator _Instance = new ContextMediator();
        private RtrdbConnection _Connection;
        private System.Nullable<int> _ApplicationId = null;
        private System.Nullable<int> _MethodId = null;
        private Timer _timer = null;
        private string _username = String.Empty;
        private string _password = String.Empty;
        private bool _aboutToCloseLocalRtrdb = false;

        public class ConnectionLostException : Exception
        {
            public ConnectionLostException(String message)
                : base(message) { } 
        }

        public static ContextMediator Instance
        {
            get { return GetInstance(); }
        }

        /// <summary>
        /// Returns the instance reference of the singleton object.
        /// </summary>
        /// <returns>Reference to the singleton instance.</returns>
        public static ContextMediator GetInstance()
        {
            return _Instance;
        }

        /// <summary>
        /// Returns false only when a LoginRequestedEvent subscriber cancels. Connect reads the
        /// credentials right afterwards, so PropagateLoginContext must run before this returns.
        /// </summary>
        public bool Login(string ipAddress)
        {
            LoginRequestedEventArgument evArg = new LoginRequestedEventArgument(ipAddress);
	        evArg.Cancel = false;
            IEventAggregator evtAggregator = UnityProvider.Container.Resolve<IEventAggregator>();
            LoginRequestedEvent evt = evtAggregator.GetEvent<LoginRequestedEvent>();
            evt.Publish(evArg);

            return !evArg.Cancel;
        }

        /// <summary>
        /// Called for gathering candidates to prevent changing of a connected database,
        /// For example, a module which works on its own data model, can hinder this change by canceling event arg.
        /// </summary>
        /// <returns></returns>
        public bool CanConnectionChange()
        {
            // Any DatabaseDisconnecting subscriber can veto the change by setting Cancel. With no
            // subscribers it returns true.
            System.ComponentModel.CancelEventArgs evArg = new System.ComponentModel.CancelEventArgs();
            evArg.Cancel = false;
            ExtensionServices.PublishEvent<System.ComponentModel.CancelEventArgs>(evArg, EventNames.DatabaseDisconnecting);
            return (!evArg.Cancel);
        }

        /// <summary>
        /// Runs on a thread-pool thread. The timer is paused first so a slow test query cannot
        /// overlap the next tick.
        /// </summary>
        public void TimerCallback(Object state)
        {
            _timer.Change(-1, -1);

            if (!TestConnectionState(false))
            {
                // Clearing the field first skips the restart below, which ends the periodic
                // checks.
                Timer t = _timer;
                _timer = null;
                t.Dispose();
                // Thrown on the UI thread so it goes through the dispatcher's unhandled-exception
                // handling instead of the pool thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    throw new ConnectionLostException("Connection appears to be closed.");
                }));
            }

            if (_timer != null)
            {
                // Resumes the 20-second cycle only after the test has finished.
                _timer.Change(20000, 20000);
            }
        }

        public object Connection
        {
            get { return _Connection; }
            // Order of steps: clear the selection, close the old connection, connect and store the
            // new one, restart the check timer, raise PostConnectionChanged, restore the
            // selection, then publish DatabaseConnected.
            set
            {
                System.Nullable<int> methodId = MethodId;
                MethodId = null;
                System.Nullable<int> applicationId = ApplicationId;
                ApplicationId = null;
                // Reassigning the current connection counts as an update. It is not closed, and
                // the application and method ids are restored afterwards.
                bool itsUpdate = (_Connection == value ? true : false);

                // disconnect from an existing connection
                if ((_Connection != null) && (!itsUpdate))
                    _Connection.Close();

                // initialize a new connection
                RtrdbConnection conn = value as RtrdbConnection;
                // Connects only if needed. A connection coming from Connect is already
                // established.
                if ((conn != null) && (!conn.IsConnected))
                    conn.Connect();

                SetFieldWithoutEqualityCheck<RtrdbConnection>(ref _Connection, conn, "Connection");
                if ((_Connection != null) && (!itsUpdate))
                {
                    _Connection.ConnectionStateChanged += _Connection_ConnectionStateChanged;
                    _Connection.Closed += _Connection_Closed;
                    _Connection.Connected += _Connection_Connected;
                }

                // restart the timer for testing connectivity to database
                if (_timer != null)
                {
                    Timer t = _timer;
                    _timer = null;
                    t.Dispose();
                }

                // we prevent any queries triggered by this timer, 
                // if we were unable to establish a connection so far
                _timer = new Timer(new TimerCallback(TimerCallback));
                // start connectivity testing after 30 seconds; to give other module a chance to register for connect events
                // do the actual query checking every 20 seconds
                _timer.Change(30000, 20000);

                // give modules a change to read, store or initialize data 
                if (PostConnectionChanged != null)
                {
                    PostConnectionChanged(this, new EventArgs());
                }

                // now finally assign the values we had initially wanted firstly (discarded by changeing the db connection just before)
                // this way we cause the event chain (MethodId.Application, ProcessStepValue) to query all data and initialize required data structures for subscribers           
                if (itsUpdate)
                {
                    // ApplicationId goes back before MethodId because the ApplicationId setter
                    // clears MethodId.
                    ApplicationId = applicationId;
                    MethodId = methodId;
                }

                // send notification about updated database connection
                ExtensionServices.PublishEvent<RtrdbConnection>(_Connection, EventNames.DatabaseConnected);
            }
        }

        /// <summary>
        /// Returns true when there is nothing to test: shutdown flag set, no connection, or no
        /// provider connection. The timer passes false so it never throws on its own thread.
        /// </summary>
        public bool TestConnectionState(bool wantsException = true)
        {
            var trace = this.CS3Trace();

            if (_aboutToCloseLocalRtrdb || _Connection == null || _Connection.PolyConnection == null)
            {
                trace.Info(msg => "no connection");
                return true;
            }

            bool success = true;
            Brimetia.PolyProvider.PolyConnection polyConn = _Connection.PolyConnection;

            ConnectionState state = polyConn.State;
            if (state == ConnectionState.Broken || state == ConnectionState.Closed)
            {
                trace.Info(msg => "connection not open");
                success = false;
            }
            if (success)
            {
                try
                {
                    // send a dummy query against database to evaluate whether we still have a valid connection

                    int timeout = ServiceManager.GetApplicationSettingsService().CheckConnectionTimeout;
                    // A timeout outside 1 to 3600 seconds skips the query, and the connection
                    // counts as alive.
                    if (timeout <= 0 || timeout > 3600) // infinity, 1hour
                    {
                        return true;
                    }

                    // Any exception from the query counts as a lost connection.
                    var reply = (DateTime?)new Brimetia.PolyProvider.PolyCommand("select down_date from system_control", polyConn)
                    {
                        CommandTimeout = timeout
                    }.ExecuteScalar();

                    return true;
                }
                catch (Exception ex)
                {
                    trace.LogExceptionInfo(ex);
                    success = false;
                }
            }

            if (!success)
            {
                if (wantsException)
                {
                    throw new ConnectionLostException("Connection appears to be closed.");
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false with an empty message when login is cancelled or the dialog closes early.
        /// Otherwise message carries a user-facing reason.
        /// </summary>
        public bool Connect(string ipAddress, out string message)
        {
            bool success = false;
            message = String.Empty;

            try
            {
                RtrdbConnection connection = new RtrdbConnection(ipAddress);
                // we don't want ADH to report about connection loss, but show a login box instead
                // RtrdbConnection will download full polytype then
                connection.ReconnectionDlgOnReconnect = false;
                connection.ConnectionLossHandling = false;
                connection.ConnectionDlgOnReconnect = false;

                // connection has to be created without logging in. Login will be requested first
                if (Login(ipAddress))
                {
                    connection.UserName = _username;
                    connection.Passsword = _password;
                    connection.Environment = "GCP-" + FileHelper.GetVersionInfo();

                    // Shows the modal connection dialog and blocks until it closes.
                    ConnectExResult connectionResult = connection.ConnectEx();
                    switch (connectionResult)
                    {
                        case ConnectExResult.Incomplete:
                            message = string.Empty;
                            success = false;
                            break;

                        case ConnectExResult.Success:
                            // Assigning Connection runs the whole connection-change chain, so the
                            // wait cursor covers all of it.
                            using (new WaitCursorContext())
                            {
                                Connection = connection;
                                success = true;
                            }
                            break;

                        case ConnectExResult.InvalidUserPassword:
                            message = MessageBuilder.BuildMessage("steMessage_Connect_Invalid",
                                "Invalid user name or password for {0}", ipAddress);
                            success = false;
                            break;

                        case ConnectExResult.Timeout:
                            message = MessageBuilder.BuildMessage("steMessage_Connect_Failed",
                                "Failed to connect to {0}", ipAddress);
                            success = false;
                            break;

                        default:
                            break;
                        }
                }
            }
            catch (Exception connEx)
            {
                // While most exceptions are deepest exceptions that still contain GC specific stuff 
                // exceptions in connection seem to be wrapped stupidly with every layer (stack) adding another exception to nest text.
                var innerMostEx = ExceptionHelper.GetInnermostException(connEx);

                // Prefers UserMessage text: first the outer exception, then the innermost,
                // otherwise the outer message.
                if (connEx is UserMessageException)
                    message = (connEx as UserMessageException).UserMessage;
                else if (innerMostEx is UserMessageException)
                    message = (innerMostEx as UserMessageException).UserMessage;
                else message = connEx.Message;
            }

            return success;
        }

        /// <summary>
        /// Gets or sets the analyzerKey.
        /// </summary>
        /// <value> The analyzerKey. </value>
        public System.Nullable<int> AnalyzerKey { get; set; }

        #region Connection events
        //
        // Connection event handlings
        //
        
        void _Connection_Connected(object sender, EventArgs e)
        {
            var trace = this.CS3Trace();
            trace.Info();
        }

        void _Connection_Closed(object sender, EventArgs e)
        {
            var trace = this.CS3Trace();
            trace.Info();
        }

        /// <summary>
        /// this hack involves that the function knowns about the application will
        /// shut down local rtrdb, so during shutdown, we do not produce a popup for
        /// connection lost. Without this a popup for lost connection was shown during
        /// local rtrdb shutdown.
        /// </summary>
        public void SetAboutToClose(bool value)
        {
            _aboutToCloseLocalRtrdb = value;
        }

        void _Connection_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            var trace = this.CS3Trace();
            trace.Info(status => e.Status);

            // Only a lost localhost connection ends the application, and not while local rtrdb is
            // being shut down. Other losses are only traced.
            if (e.Status == DbConnectionState.Lost)
            {
                var test = sender as RtrdbConnection;

                if (test != null && IpAddressHelper.IsLocalhostAddress(test.IpAddress) && _aboutToCloseLocalRtrdb == false)
                {
                        // show messagebox, so the useres knows that her connection was lost
                        // message: lost connection
                        MessageDialog.Show(MessageDialog.MessageDialogType.Error, "steMessage_Error_ConnectionLost",
                            string.Empty);
                        Application.Current.Shutdown();
                    }
            }
        }
        #endregion

        #region ApplicationId stuff
        //
        // Application stuff
        //

        /// <summary>
        /// Invokes after database connection is changed.
        /// </summary>
        public event EventHandler PostConnectionChanged;

        public System.Nullable<int> ApplicationId
        {
            get { return _ApplicationId; }
            set
            {
                // Changing the application always clears MethodId first, even when the same id is
                // set again.
                MethodId = null;
                SetFieldWithoutEqualityCheck<System.Nullable<int>>(ref _ApplicationId, value, "ApplicationId");
                if (PostApplicationChanged != null)
                    PostApplicationChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Invokes after the ApplicationId has been changed.
        /// </summary>
        public event EventHandler PostApplicationChanged;
        /// <summary>
        /// Particular solution (Method) that should be analyzed
        /// </summary>
        public System.Nullable<int> MethodId
        {
            get { return _MethodId; }
            set { SetFieldWithoutEqualityCheck<System.Nullable<int>>(ref _MethodId, value, "MethodId"); }
        }

        #endregion

        /// <summary>
        /// Stored for the next Connect call, which reads them right after Login.
        /// </summary>
        public void PropagateLoginContext(string username, string password)
        {
            _username = username;
            _password = password;
        }
    }
}
