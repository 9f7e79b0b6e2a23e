/*
 * Provides a ToolStrip where the user picks an analyzer address and an optional port, then either
 * connects to a running database or opens a database file that is started locally and then
 * connected to. Every connect path first runs Disconnect. Disconnect raises the cancellable
 * Disconnecting event, closes the old RtrdbConnection, can terminate local processes, and installs
 * a fresh connection object. ConnectToDatabase then fills the new connection from _ipAddress,
 * _dbPort and _pbRequired, shows an optional login dialog and raises Connected or
 * ConnectionFailed. The address history is loaded when the handle is created and saved when it is
 * destroyed. A remembered login is stored per user, with the password protected by DPAPI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DbFileLoader
{
	public partial class ConnectionToolBar : ToolStrip
	{
		#region Private fields

		/// <summary>
		/// The three file-option flags below mirror the checkboxes of the same meaning. Their
		/// setters keep flag and checkbox in step, but OpenDBFile reads only the checkboxes.
		/// </summary>
		private bool _useDefaultDbPort = true;
		private bool _loadDbScript = true;
		private bool _showPortComboBox = false;
		private bool _showOpenButton = false;
		private bool _showOpenOption = false;
		private bool _launchPbForNewDb = false;
		private bool _requireLogin = true;

		/// <summary>
		/// Replaced by a new instance on every Disconnect after the old one is disposed, so a
		/// reference obtained earlier through DbConnection or the Connected event ends up pointing
		/// at a disposed object.
		/// </summary>
		private RtrdbConnection _dbConnection = new RtrdbConnection();
		private string _connectionEnvironment = string.Empty;

		private ComboBox _cboIpAddress = new ComboBox();
		private ComboBox _cboDbPort = new ComboBox();
		private Button _btnConnect = new Button();
		private Button _btnOpen = new Button();
		private CheckBox _chkUseDefaultDbPort = new CheckBox();
		private CheckBox _chkLoadDbScript = new CheckBox();
		private CheckBox _chkLaunchPbForNewDb = new CheckBox();

		/// <summary>
		/// A Windows Forms control needs one of these wrappers to sit in a ToolStrip.
		/// UpdateConnectionBar adds and removes the wrappers, not the controls themselves.
		/// </summary>
		private ToolStripControlHost _cboIpAddressHost;
		private ToolStripControlHost _cboDbPortHost;
		private ToolStripControlHost _btnConnectHost;
		private ToolStripControlHost _btnOpenHost;
		private ToolStripControlHost _chkUseDefaultDbPortHost;
		private ToolStripControlHost _chkLoadDbScriptHost;
		private ToolStripControlHost _chkLaunchPbForNewDbHost;

		/// <summary>
		/// Target of the current or last connection. A _dbPort of -1 means no port was given.
		/// _pbRequired stays null for connections by address and is set only from the local process
		/// info after opening a file.
		/// </summary>
		private string _ipAddress = string.Empty;
		private int _dbPort = -1;
		private bool? _pbRequired = null;
		private LocalRtrdbProcessInfo _localDatabaseInfo = null;

		/// <summary>
		/// Both patterns are built in OnHandleCreated, so the text and key handlers and the public
		/// Connect methods depend on the handle already existing.
		/// </summary>
		private Regex _ipRegExPattern;
		private Regex _portRegExPattern;
		private delegate void DisconnectDelegate(RtrdbConnection dbConnection, LocalRtrdbProcessInfo dbProcessInfo, bool terminateUnusedPBProcess, bool terminateLocalRtrdbProcess);
		#endregion

		/// <summary>
		/// Hands the connection that just succeeded to Connected subscribers. It is the same object
		/// the toolbar keeps, until the next Disconnect disposes and replaces it.
		/// </summary>
		public class DbConnectionEventArgs : EventArgs
		{
			private RtrdbConnection _dbConnection;

			public DbConnectionEventArgs(RtrdbConnection dbConnection)
			{
				_dbConnection = dbConnection;
			}

			public RtrdbConnection DbConnection
			{
				get { return _dbConnection; }
			}
		}

		/// <summary>
		/// Builds and wraps all hosted controls and wires their events. UpdateConnectionBar runs
		/// here, so the bar starts with the address box and Connect button plus whatever the Show
		/// flags enable; all three are false by default.
		/// </summary>
		public ConnectionToolBar()
		{
			InitializeComponent();

			this.TabStop = true;
			// Takes the checkbox's default background so the toolbar and the hosted checkboxes
			// share one colour.
			this.BackColor = _chkUseDefaultDbPort.BackColor;

			_cboIpAddressHost = new ToolStripControlHost(_cboIpAddress);
			_cboIpAddressHost.ToolTipText = "IP address";

			_cboDbPortHost = new ToolStripControlHost(_cboDbPort);
			_cboDbPortHost.ToolTipText = "Database port";
			_cboDbPortHost.Margin = new Padding(1, 0, 0, 0);

			_btnConnect.Text = "Connect";
			_btnConnectHost = new ToolStripControlHost(_btnConnect);
			_btnConnectHost.ToolTipText = "Connect to a running database";
			_btnConnectHost.Margin = new Padding(2, 3, 0, 3);

			_btnOpen.Text = "Open";
			_btnOpenHost = new ToolStripControlHost(_btnOpen);
			_btnOpenHost.ToolTipText = "Open a database file";
			_btnOpenHost.Margin = new Padding(3, 3, 0, 3);

			_chkUseDefaultDbPort.Text = "Default port";
			_chkUseDefaultDbPort.Checked = _useDefaultDbPort;
			_chkUseDefaultDbPortHost = new ToolStripControlHost(_chkUseDefaultDbPort);
			_chkUseDefaultDbPortHost.ToolTipText = "Use default port for opening a database file";
			_chkUseDefaultDbPortHost.Margin = new Padding(2, 3, 0, 3);

			_chkLoadDbScript.Text = "DB script";
			_chkLoadDbScript.Checked = _loadDbScript;
			_chkLoadDbScriptHost = new ToolStripControlHost(_chkLoadDbScript);
			_chkLoadDbScriptHost.ToolTipText = "Load database script when opening a database file";
			_chkLoadDbScriptHost.Margin = new Padding(2, 3, 0, 3);

			_chkLaunchPbForNewDb.Text = "PB for New DB";
			_chkLaunchPbForNewDb.Checked = _launchPbForNewDb;
			_chkLaunchPbForNewDbHost = new ToolStripControlHost(_chkLaunchPbForNewDb);
			_chkLaunchPbForNewDbHost.ToolTipText = "Launch a local PB when opening a new database file";
			_chkLaunchPbForNewDbHost.Margin = new Padding(2, 3, 0, 3);

			UpdateConnectionBar();

			//hard code the port of database for now
			_cboDbPort.Items.Add(4179);
			_cboDbPort.Items.Add(4180);
			_cboDbPort.Items.Add(8001);
			_cboDbPort.Items.Add(8002);

			// Suggestions come only from the list items, so the address box autocompletes from the
			// loaded history.
			_cboDbPort.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			_cboDbPort.AutoCompleteSource = AutoCompleteSource.ListItems;

			_cboIpAddress.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			_cboIpAddress.AutoCompleteSource = AutoCompleteSource.ListItems;

			_cboIpAddress.Size = new Size(120, 0);
			_cboDbPort.Size = new Size(60, 0);
			_btnConnect.Size = new Size(60, 0);
			_btnOpen.Size = new Size(60, 0);

			_cboIpAddress.TextChanged += new EventHandler(_cboIpAddress_TextChanged);
			_cboDbPort.TextChanged += new EventHandler(_cboDbPort_TextChanged);
			_cboIpAddress.KeyDown += new KeyEventHandler(_cboIpAddressOrPort_KeyDown);
			_cboDbPort.KeyDown += new KeyEventHandler(_cboIpAddressOrPort_KeyDown);
			_btnConnect.Click += new EventHandler(_btnConnect_Click);
			_btnOpen.Click += new EventHandler(_btnOpen_Click);
		}

		#region Public methods

		/// <summary>
		/// Passing -1 leaves the port text empty, which Connect turns back into -1.
		/// </summary>
		public void Connect(string ipAddress)
		{
			ConnectHelper(ipAddress, -1);
		}

		public void Connect(string ipAddress, int port)
		{
			ConnectHelper(ipAddress, port);
		}

		/// <summary>
		/// Both file options default to false here, overriding whatever the checkboxes showed
		/// before.
		/// </summary>
		public void Open(string dbFilePath)
		{
			OpenHelper(dbFilePath, false, false);
		}

		public void Open(string dbFilePath, bool loadScript)
		{
			OpenHelper(dbFilePath, loadScript, false);
		}

		public void Open(string dbFilePath, bool loadScript, bool useDefaultPort)
		{
			OpenHelper(dbFilePath, loadScript, useDefaultPort);
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// The Show setters rebuild the bar only when the value actually changes.
		/// </summary>
		public bool ShowPortComboBox
		{
			get { return _showPortComboBox; }
			set
			{
				if (_showPortComboBox != value)
				{
					_showPortComboBox = value;

					UpdateConnectionBar();
				}
			}
		}

		public bool ShowOpenButton
		{
			get { return _showOpenButton; }
			set
			{
				if (_showOpenButton != value)
				{
					_showOpenButton = value;

					UpdateConnectionBar();
				}
			}
		}

		public bool ShowOpenOption
		{
			get { return _showOpenOption; }
			set
			{
				if (_showOpenOption != value)
				{
					_showOpenOption = value;

					UpdateConnectionBar();
				}
			}
		}

		/// <summary>
		/// These option setters also update the matching checkbox, which is what OpenDBFile reads
		/// when loading.
		/// </summary>
		public bool UseDefaultDbPort
		{
			get { return _useDefaultDbPort; }
			set
			{
				if (_useDefaultDbPort != value)
				{
					_useDefaultDbPort = value;
					_chkUseDefaultDbPort.Checked = _useDefaultDbPort;
				}
			}
		}

		public bool LoadDbScript
		{
			get { return _loadDbScript; }
			set
			{
				if (_loadDbScript != value)
				{
					_loadDbScript = value;
					_chkLoadDbScript.Checked = _loadDbScript;
				}
			}
		}

		public bool LaunchPbForNewDb
		{
			get { return _launchPbForNewDb; }
			set
			{
				if (_launchPbForNewDb != value)
				{
					_launchPbForNewDb = value;
					_chkLaunchPbForNewDb.Checked = _launchPbForNewDb;
				}
			}
		}

		/// <summary>
		/// When false, ConnectToDatabase skips the login dialog, connects with empty credentials
		/// and saves no remembered login.
		/// </summary>
		public bool RequireLogin
		{
			get { return _requireLogin; }
			set
			{
				if (_requireLogin != value)
				{
					_requireLogin = value;
				}
			}
		}

		public RtrdbConnection DbConnection
		{
			get { return _dbConnection; }
		}

		public ComboBox IpAddressComboBox
		{
			get { return _cboIpAddress; }
		}

		public ComboBox DbPortComboBox
		{
			get { return _cboDbPort; }
		}

		public LocalRtrdbProcessInfo LocalDatabaseInfo
		{
			get { return _localDatabaseInfo; }
		}

		/// <summary>
		/// Copied onto the connection's Environment on each connect attempt.
		/// </summary>
		public string ConnectionEnvironment
		{
			get { return _connectionEnvironment; }
			set
			{
				if (_connectionEnvironment != value)
				{
					_connectionEnvironment = value;
				}
			}
		}

		#endregion

		#region Protected methods
		/// <summary>
		/// The patterns must exist before LoadIpAddresses runs, because it filters the saved lines
		/// through the address pattern.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			string ipRegexStr = "localhost|^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
			_ipRegExPattern = new Regex(ipRegexStr);

			// Matches an empty string or digits only: "" and "8001" match, "80a" does not. Empty
			// text means no port.
			string portRegexStr = @"^(\d*)$";
			_portRegExPattern = new Regex(portRegexStr);

			LoadIpAddresses();

			_cboIpAddress.Focus();
		}

		/// <summary>
		/// The history is saved first, while the combo still holds its items. The disconnect then
		/// runs synchronously and terminates both the PB process and any local database process
		/// before the handle goes away.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			SaveIpAddresses();

			bool terminateUnusedPbProcess = true;
			bool terminateLocalRtrdbProcess = true;
			bool runAsync = false;
			Disconnect(terminateUnusedPbProcess, terminateLocalRtrdbProcess, runAsync);

			// The fresh connection created by Disconnect is disposed and set to null, so nothing
			// on this bar may touch _dbConnection afterwards.
			if (_dbConnection != null)
			{
				_dbConnection.Dispose();
				_dbConnection = null;
			}

			base.OnHandleDestroyed(e);
		}
		#endregion

		#region Events
		/// <summary>
		/// Raised with the live connection after ConnectWithConnectionDlg succeeds.
		/// </summary>
		public event EventHandler<DbConnectionEventArgs> Connected;

		/// <summary>
		/// Raised when ConnectWithConnectionDlg returns false. Cancelling the login dialog raises
		/// neither this event nor Connected.
		/// </summary>
		public event EventHandler<EventArgs> ConnectionFailed;

		/// <summary>
		/// Raised before every disconnect. Setting Cancel aborts the whole connect or open and
		/// leaves the old connection in place.
		/// </summary>
		public event EventHandler<CancelEventArgs> Disconnecting;
		#endregion

		#region Private methods

		#region Event Handling

		/// <summary>
		/// Any edit to the address clears the port, so a port typed for one host is not reused for
		/// another. The text turns green and Connect is enabled only while the address pattern
		/// matches.
		/// </summary>
		private void _cboIpAddress_TextChanged(object sender, EventArgs e)
		{
			_cboDbPort.Text = string.Empty;

			if (_ipRegExPattern.IsMatch(_cboIpAddress.Text))
			{
				_cboIpAddress.ForeColor = Color.Green;
				_btnConnect.Enabled = true;
			}
			else
			{
				_cboIpAddress.ForeColor = Color.Red;
				_btnConnect.Enabled = false;
			}
		}

		/// <summary>
		/// Return connects the same way the button does. Down on the last item wraps to the first
		/// and Up on the first wraps to the last; Handled is set so the combo does not also move
		/// the selection.
		/// </summary>
		private void _cboIpAddressOrPort_KeyDown(object sender, KeyEventArgs e)
		{
			ComboBox cbo = sender as ComboBox;

			switch (e.KeyCode)
			{
				case Keys.Return:
					if (_ipRegExPattern.IsMatch(_cboIpAddress.Text))
					{
						if (!Items.Contains(_cboDbPortHost))
						{
							_cboDbPort.Text = string.Empty;
						}

						Connect();
					}
					break;
				case Keys.Down:
					// With 3 items and SelectedIndex 2, the check 3 == 2 + 1 holds, so the
					// selection wraps to 0.
					if (cbo.Items.Count == cbo.SelectedIndex + 1)
					{
						cbo.SelectedIndex = 0;
						e.Handled = true;
					}
					break;
				case Keys.Up:
					if (cbo.Items.Count > 0 && cbo.SelectedIndex == 0)
					{
						cbo.SelectedIndex = cbo.Items.Count - 1;
						e.Handled = true;
					}
					break;
			}
		}

		/// <summary>
		/// This shares the Connect button with the address check, so whichever box changed last
		/// decides whether the button is enabled.
		/// </summary>
		private void _cboDbPort_TextChanged(object sender, EventArgs e)
		{
			if (_portRegExPattern.IsMatch(_cboDbPort.Text))
			{
				_cboDbPort.ForeColor = Color.Green;
				_btnConnect.Enabled = true;
			}
			else
			{
				_cboDbPort.ForeColor = Color.Red;
				_btnConnect.Enabled = false;
			}
		}

		/// <summary>
		/// When the port box is hidden its text is cleared, so the connection gets -1 instead of a
		/// stale port.
		/// </summary>
		private void _btnConnect_Click(object sender, EventArgs e)
		{
			if (!Items.Contains(_cboDbPortHost))
			{
				_cboDbPort.Text = string.Empty;
			}

			Connect();
		}

		private void _btnOpen_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDlg = new OpenFileDialog();
			openFileDlg.Title = "Open Database File";
			openFileDlg.Filter = "Database files (*.amd;*.dat)|*.amd;*.dat|All files (*.*)|*.*";
			openFileDlg.CheckFileExists = true;

			if (openFileDlg.ShowDialog() == DialogResult.OK)
			{
				OpenDBFile(openFileDlg.FileName);
			}
		}
		#endregion

		#region Database connection and disconnection

		/// <summary>
		/// Takes its load options from the checkbox states, not from the flag fields.
		/// </summary>
		private void OpenDBFile(string dbFilePath)
		{
			if (!File.Exists(dbFilePath))
			{
				return;
			}

			//test whether the file is readonly
			FileAttributes attributes = File.GetAttributes(dbFilePath);
			if ((attributes & FileAttributes.ReadOnly) > 0)
			{
				DialogResult dlgResult = MessageBox.Show(
					string.Format("\"{0}\" is readonly and can not be opened. Do you want this software to make this file writeable and open the writeable file?", dbFilePath),
					"Open Maxum Database File",
					MessageBoxButtons.YesNo);

				if (dlgResult == DialogResult.Yes)
				{
					// Clears only the ReadOnly bit and keeps every other attribute of the file.
					File.SetAttributes(dbFilePath, attributes & (~FileAttributes.ReadOnly));
				}
				else
				{
					return;
				}
			}

			bool runAsync = false;
			bool terminateUnusedPBProcess = false;
			bool isLocalConnection = _ipAddress.ToLower() == "localhost" || _ipAddress.ToLower().StartsWith("127.") ? true : false;
			bool terminateLocalProcess = isLocalConnection;
			bool disconnected = this.Disconnect(terminateUnusedPBProcess, terminateLocalProcess, runAsync);
			if (!disconnected)
			{
				return;
			}
			try
			{
				bool loadScript = _chkLoadDbScript.Checked;
				bool defaultPort = _chkUseDefaultDbPort.Checked;
				bool launchPbIfNewDb = _chkLaunchPbForNewDb.Checked;
				bool hideLauncher = true;
				// The loaded process info replaces the one Disconnect just cleared. The bar then
				// connects to localhost at the port the loader reports, using its PB requirement.
				_localDatabaseInfo = DbFileLoader.LoadDbFile(dbFilePath, defaultPort, loadScript, launchPbIfNewDb, hideLauncher);
				_ipAddress = "localhost";
				_dbPort = _localDatabaseInfo.DbPort;
				_pbRequired = _localDatabaseInfo.PbRequired;

				ConnectToDatabase();
			}
			catch (Exception ex)
			{
				// Any exception from loading or connecting is shown in a message box instead of
				// being propagated.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Disconnect runs before the combo text is read. The typed address is added to the history
		/// before it becomes the new target.
		/// </summary>
		private void Connect()
		{
			bool runAsync = false;
			bool terminateUnusedPBProcess = false;
			bool isLocalConnection = _ipAddress.ToLower() == "localhost" || _ipAddress.ToLower().StartsWith("127.") ? true : false;
			bool terminateLocalProcess = isLocalConnection;
			bool disconnected = this.Disconnect(terminateUnusedPBProcess, terminateLocalProcess, runAsync);
			if (!disconnected)
			{
				return;
			}

			UpdateIpAddresses();

			_ipAddress = _cboIpAddress.Text;
			// Empty port text gives -1 ("" gives -1, "8001" gives 8001).
			_dbPort = _cboDbPort.Text.Length < 1 ? -1 : int.Parse(_cboDbPort.Text);
			_pbRequired = null;

			ConnectToDatabase();
		}

		/// <summary>
		/// The target is copied into _dbConnection before any dialog is shown, and the dialog title
		/// uses the same address.
		/// </summary>
		private void ConnectToDatabase()
		{
			_dbConnection.IpAddress = _ipAddress;
			_dbConnection.Port = _dbPort;
			_dbConnection.PbRequired = _pbRequired;

			bool loginSucessful = true;
			string username = string.Empty;
			string password = string.Empty;
			string defaultUsername = string.Empty;
			string defaultPassword = string.Empty;
			if (this.RequireLogin)
			{
				LoginDlg loginDlg = new LoginDlg();
				loginDlg.Text = "Analyzer Login - " + _ipAddress;
				// Saved defaults pre-fill the dialog and tick the matching remember boxes.
				GetDefaultUsernamePassword(out defaultUsername, out defaultPassword);
				if (!string.IsNullOrEmpty(defaultUsername))
				{
					loginDlg.Username = defaultUsername;
					loginDlg.RememberUsername = true;
				}
				if (!string.IsNullOrEmpty(defaultPassword))
				{
					loginDlg.Password = defaultPassword;
					loginDlg.RememberPassword = true;
				}
				if (loginDlg.ShowDialog() == DialogResult.OK)
				{
					username = loginDlg.Username;
					password = loginDlg.Password;
					defaultUsername = loginDlg.RememberUsername ? loginDlg.Username : string.Empty;
					// A password is remembered only together with the username, so ticking
					// Remember Password alone saves an empty password.
					defaultPassword = loginDlg.RememberUsername && loginDlg.RememberPassword ? loginDlg.Password : string.Empty;
				}
				else
				{
					loginSucessful = false;
				}
			}

			if (loginSucessful)
			{
				_dbConnection.RequireLogin = this.RequireLogin;
				_dbConnection.UserName = username;
				_dbConnection.Passsword = password;
				_dbConnection.Environment = this.ConnectionEnvironment;

				if (_dbConnection.ConnectWithConnectionDlg())
				{
					// On success the boxes are rewritten with the target address and the port
					// stored on the connection after connecting.
					_cboIpAddress.Text = _ipAddress;
					_cboDbPort.Text = _dbConnection.Port.ToString();

					// Copying the event to a local before the null check avoids calling a handler
					// that was removed in between.
					EventHandler<DbConnectionEventArgs> evtConnected = Connected;
					if (evtConnected != null)
					{
						evtConnected(this, new DbConnectionEventArgs(_dbConnection));
					}

					// The remembered login is written only after a successful connection, so a
					// failed attempt keeps the earlier saved login.
					if (this.RequireLogin)
					{
						SaveDefaultUsernamePassword(defaultUsername, defaultPassword);
					}
				}
				else
				{
					EventHandler<EventArgs> evtConnectionFailed = ConnectionFailed;
					if (evtConnectionFailed != null)
					{
						evtConnectionFailed(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when a Disconnecting handler cancels. Otherwise it hands a snapshot
		/// of the current connection and process info to the worker, installs a new RtrdbConnection
		/// with no local process info, and returns true.
		/// </summary>
		private bool Disconnect(bool terminateUnusedPBProcess, bool terminateLocalRtrdbProcess, bool async)
		{
			EventHandler<CancelEventArgs> evtDisconnecting = Disconnecting;
			if (evtDisconnecting != null)
			{
				CancelEventArgs args = new CancelEventArgs();

				evtDisconnecting(this, args);

				if (args.Cancel)
				{
					//user canceled the operation.
					return false;
				}
			}

			// The array captures the current references before the fields are replaced below, so
			// the worker acts on the old objects.
			object[] disconnectParams = new object[] {
				_dbConnection,
				_localDatabaseInfo,
				terminateUnusedPBProcess,
				terminateLocalRtrdbProcess
			};

			if (async)
			{
				// With async, closing and process termination run on a pool thread and this method
				// returns without waiting for them.
				ThreadPool.QueueUserWorkItem(Disconnect, disconnectParams);
			}
			else
			{
				Disconnect(disconnectParams);
			}

			_dbConnection.Dispose();
			_dbConnection = new RtrdbConnection();
			_localDatabaseInfo = null;

			return true;
		}

		/// <summary>
		/// Unpacks the four values in the order the caller built them: connection, process info, PB
		/// flag, local-process flag.
		/// </summary>
		private void Disconnect(object state)
		{
			object[] disconnectParams = state as object[];

			RtrdbConnection dbConnection = (RtrdbConnection)disconnectParams[0];
			LocalRtrdbProcessInfo dbProcessInfo = (LocalRtrdbProcessInfo)disconnectParams[1];
			bool terminateUnusedPBProcess = (bool)disconnectParams[2];
			bool terminateLocalRtrdbProcess = (bool)disconnectParams[3];

			if (dbConnection != null)
			{
				dbConnection.Close();
			}

			if (terminateUnusedPBProcess)
			{
				//wait for PB to shut down
				Thread.Sleep(500);

				bool terminateLocalPb = true;
				PbConnection.TerminatePBProcess(terminateLocalPb);
			}

			if (terminateLocalRtrdbProcess && dbProcessInfo != null && dbProcessInfo.LocalRtrdbProcess != null)
			{
				// A process that has already exited is only disposed. A running one is killed and
				// given at most 10000 ms to exit.
				if (!dbProcessInfo.LocalRtrdbProcess.HasExited)
				{
					dbProcessInfo.LocalRtrdbProcess.Kill();
					dbProcessInfo.LocalRtrdbProcess.WaitForExit(10000);
				}

				dbProcessInfo.LocalRtrdbProcess.Dispose();
				// Clearing the reference on the shared info object means a later disconnect finds
				// no process to kill.
				dbProcessInfo.LocalRtrdbProcess = null;
			}
		}
		#endregion

		#region Load/Save IP Address history

		/// <summary>
		/// Adds a valid address that is not yet listed, re-sorts the list, and reselects the new
		/// entry at its sorted position.
		/// </summary>
		private void UpdateIpAddresses()
		{
			if (_ipRegExPattern.IsMatch(_cboIpAddress.Text) && !_cboIpAddress.Items.Contains(_cboIpAddress.Text))
			{
				_cboIpAddress.Items.Add(_cboIpAddress.Text);
				_cboIpAddress.Sorted = true;
				_cboIpAddress.SelectedIndex = _cboIpAddress.Items.IndexOf(_cboIpAddress.Text);
			}
		}

		private void SaveIpAddresses()
		{
			string ipAddressFilePath = GetIPAddressFilePath();

			using (FileStream fileStream = new FileStream(ipAddressFilePath, FileMode.Create))
			{
				using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
				{
					if (!string.IsNullOrEmpty(_ipAddress))
					{
						if (_cboIpAddress.Items.Contains(_ipAddress))
						{
							_cboIpAddress.Items.Remove(_ipAddress);
						}
						writer.WriteLine(_ipAddress);
					}
					foreach (string ipAddress in _cboIpAddress.Items)
					{
						writer.WriteLine(ipAddress);
					}
				}
			}
		}

		/// <summary>
		/// Keeps only lines that match the address pattern and are not duplicates. A missing file
		/// or one with no valid line yields just localhost.
		/// </summary>
		private void LoadIpAddresses()
		{
			string ipAddressFilePath = GetIPAddressFilePath();

			if (File.Exists(ipAddressFilePath))
			{
				using (FileStream fileStream = new FileStream(ipAddressFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					using (StreamReader reader = new StreamReader(fileStream, Encoding.UTF8))
					{
						while (reader.Peek() >= 0)
						{
							string ipAddress = reader.ReadLine();
							if (_ipRegExPattern.IsMatch(ipAddress) && !_cboIpAddress.Items.Contains(ipAddress))
							{
								_cboIpAddress.Items.Add(ipAddress);
							}
						}
					}
				}
			}

			if (_cboIpAddress.Items.Count < 1)
			{
				_cboIpAddress.Items.Add("localhost");
			}

			// The first entry is read before sorting, so the address SaveIpAddresses wrote first
			// (the last target) stays selected after the list is reordered.
			string currentIpAddress = _cboIpAddress.Items[0].ToString();
			_cboIpAddress.Sorted = true;
			_cboIpAddress.SelectedIndex = _cboIpAddress.Items.IndexOf(currentIpAddress);
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Rebuilds the bar from scratch in a fixed order. The three open options appear only when
		/// both ShowOpenButton and ShowOpenOption are true.
		/// </summary>
		private void UpdateConnectionBar()
		{
			this.Items.Clear();

			this.Items.Add(_cboIpAddressHost);

			if (_showPortComboBox)
			{
				this.Items.Add(_cboDbPortHost);
			}

			this.Items.Add(_btnConnectHost);

			if (_showOpenButton)
			{
				this.Items.Add(_btnOpenHost);

				if (_showOpenOption)
				{
					this.Items.Add(_chkUseDefaultDbPortHost);
					this.Items.Add(_chkLoadDbScriptHost);
					this.Items.Add(_chkLaunchPbForNewDbHost);
				}
			}
		}

		/// <summary>
		/// A port below 1 becomes empty text and so -1. An invalid address is only reported;
		/// nothing is disconnected.
		/// </summary>
		private void ConnectHelper(string ipAddress, int port)
		{
			if (_ipRegExPattern.IsMatch(ipAddress))
			{
				_cboIpAddress.Text = ipAddress;
				_cboDbPort.Text = (port < 1) ? string.Empty : port.ToString();

				Connect();
			}
			else
			{
				MessageBox.Show("Invalid IP address:" + Environment.NewLine + ipAddress);
			}
		}

		/// <summary>
		/// The checkboxes are set from the arguments and stay changed after the call.
		/// </summary>
		private void OpenHelper(string dbFilePath, bool loadDbScript, bool useDefaultPort)
		{
			if (File.Exists(dbFilePath))
			{
				_chkLoadDbScript.Checked = loadDbScript;
				_chkUseDefaultDbPort.Checked = useDefaultPort;

				OpenDBFile(dbFilePath);
			}
			else
			{
				MessageBox.Show("File does not exist:" + Environment.NewLine + dbFilePath);
			}
		}

		/// <summary>
		/// Both stored files live in the per-user config folder returned by RtrdbConnection.
		/// </summary>
		private static string GetIPAddressFilePath()
		{
			string filePath = Path.Combine(RtrdbConnection.GetUserConfigPath(), "IpAddresses.txt");
			return filePath;
		}

		private static string GetDefaultUsernamePasswordFilePath()
		{
			string filePath = Path.Combine(RtrdbConnection.GetUserConfigPath(), "DefaultUsernamePassword.txt");
			return filePath;
		}

		/// <summary>
		/// Writes two lines: the username, then the protected password. Empty values give empty
		/// lines and overwrite any earlier saved login.
		/// </summary>
		private static void SaveDefaultUsernamePassword(string defaultUsername, string defaultPassword)
		{
			string filePath = GetDefaultUsernamePasswordFilePath();

			using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
			{
				using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
				{
					writer.WriteLine(defaultUsername);
					writer.WriteLine(ProtectPassword(defaultPassword));
				}
			}
		}

		/// <summary>
		/// A missing file or a missing line leaves the corresponding value empty.
		/// </summary>
		private static void GetDefaultUsernamePassword(out string defaultUsername, out string defaultPassword)
		{
			defaultUsername = string.Empty;
			defaultPassword = string.Empty;
			string filePath = GetDefaultUsernamePasswordFilePath();

			if (File.Exists(filePath))
			{
				using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					using (StreamReader reader = new StreamReader(fileStream, Encoding.UTF8))
					{
						if (reader.Peek() >= 0)
						{
							defaultUsername = reader.ReadLine();
						}
						if (reader.Peek() >= 0)
						{
							defaultPassword = UnprotectPassword(reader.ReadLine());
						}
					}
				}
			}
		}

		/// <summary>
		/// Encrypts with DPAPI for the current Windows user and base64-encodes the result so it
		/// fits on one text line. Only the same user can unprotect it.
		/// </summary>
		private static string ProtectPassword(string password)
		{
			if (string.IsNullOrEmpty(password))
			{
				return string.Empty;
			}

			byte[] protectedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
			return Convert.ToBase64String(protectedBytes);
		}

		private static string UnprotectPassword(string storedPassword)
		{
			if (string.IsNullOrEmpty(storedPassword))
			{
				return string.Empty;
			}

			// Either failure below returns the stored line unchanged instead of throwing.
			try
			{
				byte[] plainBytes = ProtectedData.Unprotect(Convert.FromBase64String(storedPassword), null, DataProtectionScope.CurrentUser);
				return Encoding.UTF8.GetString(plainBytes);
			}
			catch (FormatException)
			{
				//password stored by an earlier version as plain text
				return storedPassword;
			}
			catch (CryptographicException)
			{
				//password stored by an earlier version as plain text
				return storedPassword;
			}
		}
		#endregion

		#endregion
	}
}
