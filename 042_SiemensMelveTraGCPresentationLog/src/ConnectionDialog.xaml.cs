using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Interaction logic for ConnectionDialog.xaml
    /// </summary>
    public partial class ConnectionDialog: BaseDialog
    {
        /// <summary>
        /// Stays Incomplete unless a state change sets it, e.g. after Cancel or Escape.
        /// </summary>
        public ConnectExResult ResultValue { get; set; }
        private DispatcherTimer _connectionTimer = new DispatcherTimer();
        
        private RtrdbConnection _dbConnection;
        private int _timeS;

        public ConnectionDialog(RtrdbConnection dbConnection)
        {
            ResultValue = ConnectExResult.Incomplete;
            InitializeComponent();
            // The main window becomes owner here, so callers may use the parameterless ShowDialog.
            Owner = Application.Current.MainWindow;
            _dbConnection = dbConnection;
            // Starts as Connecting, so closing before Established cancels the pending connect.
            DbConnectionState = DbConnectionState.Connecting;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = _dbConnection.IpAddress;
            Master.Header = CommonUtilities.MessageBuilder.BuildMessage("steCaption_ConnectionDialog_Connecting",
                                                                        "Connecting to {0}. Please wait...", _dbConnection.IpAddress);
            _tbTime.Text = CommonUtilities.MessageBuilder.BuildMessage("steCaption_ConnectionDialog_Seconds", "{0} seconds", _timeS.ToString());
            _connectionTimer.Interval = new TimeSpan(0, 0, 1);
            _connectionTimer.Tick += _connectionTimer_Tick;
            _connectionTimer.Start();

            // Connecting is deferred to Background priority so the window can render first. The
            // handler is attached before ConnectAsync so no state change is missed.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                        {
                                            _dbConnection.ConnectionStateChanged += OnConnectionStateChanged;
                                            _dbConnection.ConnectAsync();
                                        }));
        }

        /// <summary>
        /// The guard returns only when DialogResult is already false (cancelled or failed). Null
        /// while open and true both fall through.
        /// </summary>
        private void OnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            // Do not set dbConnection state anymore when we are already closed
            if (!DialogResult ?? false)
            {
                return;
            }
            
            DbConnectionState = e.Status;

            // Before Loaded the state is still recorded, but no result is set and no controls are
            // touched.
            if (IsLoaded)
            {
                _pbProgress.IsIndeterminate = false;
                switch (e.Status)
                {
                    case DbConnectionState.Open:
                        ResultValue = ConnectExResult.Success;
                        // Setting DialogResult closes the modal dialog and ends ShowDialog.
                        DialogResult = true;
                        break;

                    // A connection that closes during connecting is reported as a timeout.
                    case DbConnectionState.Closed:
                        ResultValue = ConnectExResult.Timeout;
                        _pbProgress.IsEnabled = false;
                        _connectionTimer.Stop();                        
                        DialogResult = false;
                        break;
                    case DbConnectionState.InvalidUserOrPassword:
                        ResultValue = ConnectExResult.InvalidUserPassword;
                        _pbProgress.IsEnabled = false;
                        _connectionTimer.Stop();
                        DialogResult = false;
                        break;
                    default:
                        break;
                }
            }            
        }

        /// <summary>
        /// Counts seconds since Loaded, using the one-second timer interval.
        /// </summary>
        private void _connectionTimer_Tick(object sender, EventArgs e)
        {
            _timeS++;
            _tbTime.Text = _timeS.ToString() + " seconds";
        }

        public DbConnectionState DbConnectionState { get; set; }

        /// <summary>
        /// Closes the dialog with ResultValue still Incomplete.
        /// </summary>
        private void _btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Any close before Established cancels the attempt, including closes after Closed or
            // AccessDenied.
            if (DbConnectionState != DbConnectionState.Open)
            {
                _dbConnection.CancelConnectAsync();
            }

            // Detached so the connection no longer calls into the closed dialog.
            _dbConnection.ConnectionStateChanged -= OnConnectionStateChanged;
            _connectionTimer.Stop();

            base.OnClosing(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // After connection is established, dialog could not be closed anymore.
            // We don't want to cancel an established connection by pressing escape.
            if (e.Key == Key.Escape)
            {
                // Escape closes the dialog the same way as Cancel.
                DialogResult = false;
            }
        }
    }
}
