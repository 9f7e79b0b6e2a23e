/*
 * Hosts the panel's shared controls, the database connection and the navigation between screens,
 * with one screen object active at a time. The constructor builds the localizers, the text and
 * table helpers and the controls, then lays them out. Connect replaces any earlier connection,
 * loads the application, stream, method and user context, and opens the home state. Keys from the
 * keyboard (ProcessCmdKey) and from the on-screen buttons both go through OnKey to the current
 * screen, and keys it leaves unhandled fall back to menu navigation. ChangeUIState applies the
 * access checks, disposes the old screen and builds the new one through CreateScreen, while
 * ScreenContext, CurrentTableRowKey and the current IDs carry values from one screen to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// The analyzer front panel: the shared controls every screen works through (title labels,
    /// function keys F1 to F8, the three screen keys, the menu, the table grid, the chart and the
    /// two horizontal list boxes), the connection to the analyzer database, the current
    /// application/stream/method context handed between screens, the user and its access level,
    /// and the UIState table that picks the screen class for each state.
    /// </summary>
    public class LocalHMIForm : Form
    {
        #region Connection
        /// <summary>
        /// Static, so every instance of the form shares it. It is set only after a successful
        /// Connect and is closed by both Connect and Dispose; while it is null, ChangeUIState does
        /// nothing.
        /// </summary>
        public static RtrdbConnection _dbConnection;

        public string IPAddress = "127.0.0.1";
        /// <summary>
        /// -1 means no port chosen yet. Connect overwrites it only with a positive port, and the
        /// connecting status text leaves out ":port" while it is not positive.
        /// </summary>
        public int Port = -1;
        public bool IsRemoteAnalyzer = false;
        public string LocalAnalyzerIPAddress = "127.0.0.1";
        public int LocalAnalyzerPort = -1;
        /// <summary>
        /// Filled by LoadContext as the analyzer's down_date minus the current UTC time, so a
        /// down_date five minutes in the past gives -00:05:00.
        /// </summary>
        public TimeSpan _lastdiff = TimeSpan.Zero;
        #endregion

        #region Controls
        public Panel _pnlLocalHMI = new Panel();
        public Panel _pnlHeader = new Panel();
        public Panel _pnlContent = new Panel();
        public Panel _pnlMethodKey = new Panel();
        public Panel _pnlNavigationKey = new Panel();
        public Panel _pnlFunctionKey = new Panel();
        public HMIStartPanel _startPanel = new HMIStartPanel();

        public Label _lbl1 = new Label();
        public Label _lbl2 = new Label();
        public Label _lbluser = new Label();
        public Label _lblusertimeout = new Label();
        public Label _lblAnlz = new Label();
        public Label _lblMethod = new Label();

        public ImageButton _btnF1 = new ImageButton();
        public ImageButton _btnF2 = new ImageButton();
        public ImageButton _btnF3 = new ImageButton();
        public ImageButton _btnF4 = new ImageButton();
        public ImageButton _btnF5 = new ImageButton();
        public ImageButton _btnF6 = new ImageButton();
        public ImageButton _btnF7 = new ImageButton();
        public ImageButton _btnF8 = new ImageButton();
        public ImageButton _screenbtn1 = new ImageButton();
        public ImageButton _screenbtn2 = new ImageButton();
        public ImageButton _screenbtn3 = new ImageButton();
        public ImageButton _helpbtn = new ImageButton();
        public ImageButton _appbtn = new ImageButton();
        public ImageButton _methodbtn = new ImageButton();
        public ImageButton _methodbtn1 = new ImageButton();
        public ImageButton _methodbtn2 = new ImageButton();
        public ImageButton _methodbtn3 = new ImageButton();
        public ImageButton _methodbtn4 = new ImageButton();
        public ImageButton _methodbtn5 = new ImageButton();
        public ImageButton _methodbtn6 = new ImageButton();
        public ImageButton _methodbtn7 = new ImageButton();

        public Image _MonitorIcon, _MonitorIcon_sm, _MaintenanceIcon, _MaintenanceIcon_sm, _ConfigureIcon, _ConfigureIcon_sm;
        public Image _TimesIcon, _TimesIcon_sm, _BlendsIcon, _BlendsIcon_sm, _FactorsIcon, _FactorsIcon_sm;
        public Image _ZoomInIcon, _ZoomInIcon_sm, _ZoomOutIcon, _ZoomOutIcon_sm, _FullScreenIcon, _FullScreenIcon_sm;

        public Color Colordkblue = Color.FromArgb(0, 51, 102);
        public Color Colorltblue = Color.FromArgb(230, 240, 250);
        public Color Colorltgray = Color.FromArgb(220, 220, 220);
        public Color Colordkgray = Color.FromArgb(90, 90, 90);
        public Color lcdColor = Color.FromArgb(245, 245, 245);
        public int _lcdScalingFactor = 1;

        public HMIEditBox _editBox;
        public HMIFlowBox _flowBox;
        public HMIMessageBox _messageBox;
        /// <summary>
        /// Each tick takes one minute off CurrentUserExpiry; only the CurrentUserExpiry setter
        /// starts it.
        /// </summary>
        public Timer _userTimer = new Timer();

        public HMIDataGrid TableDataGrid { get; private set; }
        public HMIMenu HmiMenu { get; private set; }
        public Chart Chart { get; private set; }
        public TopHorizontalListBox TopHorizontalListBox { get; private set; }
        public BottomHorizontalListBox BottomHorizontalListBox { get; private set; }
        public HMITables HMITables { get; private set; }
        internal HMIText HMIText { get; private set; }
        internal HMIHelpText HMIHelpText { get; private set; }
        internal AlarmHelp AlarmHelp { get; private set; }
        public TextLocalizer ScreenTextLocalizer { get; private set; }
        public TextLocalizer ScreenHelpLocalizer { get; private set; }
        public TextLocalizer AlarmHelpLocalizer { get; private set; }
        #endregion

        #region Screen state
        /// <summary>
        /// Null before the first connection and between ReleaseScreen and CreateScreen; OnKey,
        /// ProcessCmdKey, UpdateScreen and DisplayHelp check for that and do nothing with a screen.
        /// </summary>
        private ScreenBase _currentScreen;
        private UIState _uiState = UIState.Uninitialized;
        /// <summary>
        /// Holds the last of the three top menus shown (monitor, maintenance or configure).
        /// Unhandled back keys return to it, and CreateScreen falls back to it for states without a
        /// screen class.
        /// </summary>
        private UIState _menuState = UIState.MonitorMenu;
        /// <summary>
        /// Keyed by a screen's type full name. HiddenMenuScreen reads its saved menu position from
        /// here when it is built.
        /// </summary>
        public Dictionary<string, int> _menuIndex = new Dictionary<string, int>();
        /// <summary>
        /// Toggled by the help button. While it is set, a screen's ProcessKey shows help for the
        /// key it gets instead of acting on it, and DisplayHelp clears the flag again.
        /// </summary>
        public bool _helpmode = false;
        public bool _showall = false;
        private bool _valves = false;
        /// <summary>
        /// Three zeros mean no chromatogram chosen; ClearContexts puts back a fresh array of zeros.
        /// </summary>
        public object[] _lastchromkeys = new object[] { 0, 0, 0 };
        public List<object> CurrentTableRowKey = new List<object>();

        /// <summary>
        /// Left by one screen for the next. ChangeUIState stores the menu name here when it detours
        /// to the login screen, and CreateScreen stores "Calibration" or "Validation" for the
        /// shared sequence screen.
        /// </summary>
        public string ScreenContext = string.Empty;
        public int ScreenContextId = 0;
        public string ScreenContextLimit = string.Empty;

        /// <summary>
        /// Database ids of the current context, changed through the properties below so that the
        /// change events fire.
        /// </summary>
        private int _currentApplicationID = 0;
        private int _currentStreamID = 0;
        private int _currentMethodID = 0;
        /// <summary>
        /// Positions in the tables' default views, not ids. LoadContext sets the stream and method
        /// indexes to -1 before HMITables picks them.
        /// </summary>
        public int CurrentApplicationindex = 0;
        public int CurrentStreamindex = 0;
        public int CurrentMethodindex = 0;

        public event EventHandler CurrentApplication_Changed;
        public event EventHandler CurrentStream_Changed;
        public event EventHandler CurrentMethod_Changed;

        private string _currentUserName = string.Empty;
        private int _currentUserExpiry = 0;
        /// <summary>
        /// Compared with &lt; against Maintain and Configure in ChangeUIState, so the order of the
        /// HMIAccessLevel values decides who may enter which menu. The CurrentUserName setter keeps
        /// it in step with the user.
        /// </summary>
        public HMIAccessLevel ScreenAccessLevel = HMIAccessLevel.Operate;
        public DateFormat DateDisplayFormat = DateFormat.MonthDay;
        public CycleFormat CycleDisplayFormat = CycleFormat.Seconds;
        #endregion

        public LocalHMIForm()
        {
            Text = "WorkstationHMI";
            ClientSize = new Size(800, 600);
            BackColor = lcdColor;
            KeyPreview = true;
            StartPosition = FormStartPosition.CenterScreen;

            string culture = CultureInfo.CurrentUICulture.Name;
            ScreenTextLocalizer = new TextLocalizer("HMIScreenText.resx", culture);
            ScreenHelpLocalizer = new TextLocalizer("HMIScreenHelp.resx", culture);
            AlarmHelpLocalizer = new TextLocalizer("HMIAlarmHelp.resx", culture);
            // The text and table helpers are built before the controls because InitializeLayout
            // reads button texts through HMIText.
            HMIText = new HMIText(this);
            HMIHelpText = new HMIHelpText(this);
            AlarmHelp = new AlarmHelp(this);
            HMITables = new HMITables(this);

            LoadIcons();

            TableDataGrid = new HMIDataGrid(this);
            HmiMenu = new HMIMenu(this);
            Chart = new Chart();
            TopHorizontalListBox = new TopHorizontalListBox(this);
            BottomHorizontalListBox = new BottomHorizontalListBox(this);
            _editBox = new HMIEditBox(this);
            _flowBox = new HMIFlowBox(this);
            _messageBox = new HMIMessageBox(this);

            InitializeLayout();

            // One tick per minute makes CurrentUserExpiry a count of minutes. The timer is not
            // enabled here.
            _userTimer.Interval = 60000;
            _userTimer.Tick += new EventHandler(OnUserTimerTick);
        }

        /// <summary>
        /// Closing the panel releases its screen, stops its timers (the table watchdog's is
        /// shared) and closes the connection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped first, so a tick cannot log out through ChangeUIState while
                // the form is being torn down.
                _userTimer.Enabled = false;
                ReleaseScreen();
                HMITables.system_control = null;
                // The connection is static, so closing it here also leaves any other instance of
                // the form without one.
                if (_dbConnection != null)
                {
                    _dbConnection.Close();
                    _dbConnection = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Layout
        private void InitializeLayout()
        {
            Font = new Font(FontFamily.GenericSansSerif, 10f);
            _pnlLocalHMI.Dock = DockStyle.Fill;
            _pnlLocalHMI.BackColor = lcdColor;

            _pnlHeader.Dock = DockStyle.Top;
            _pnlHeader.Height = 28;
            _pnlHeader.BackColor = Colordkblue;
            // The header labels share one style; their widths and docking sides are set
            // individually below.
            foreach (Label label in new Label[] { _lblAnlz, _lblMethod, _lbluser, _lblusertimeout })
            {
                label.ForeColor = Color.White;
                label.BackColor = Colordkblue;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Dock = DockStyle.Left;
                label.AutoSize = false;
                label.Height = 28;
            }
            _lblAnlz.Width = 320;
            _lblMethod.Width = 200;
            _lblMethod.Visible = false;
            _lbluser.Width = 200;
            _lbluser.Dock = DockStyle.Right;
            _lbluser.TextAlign = ContentAlignment.MiddleRight;
            _lbluser.Cursor = Cursors.Hand;
            _lbluser.Click += new EventHandler(OnUserLabelClick);
            _lblusertimeout.Width = 40;
            _lblusertimeout.Dock = DockStyle.Right;
            // Docking works from the last added control inward, so _lbluser takes the right edge
            // with the timeout to its left, and _lblAnlz the left edge with _lblMethod beside it.
            _pnlHeader.Controls.Add(_lblMethod);
            _pnlHeader.Controls.Add(_lblAnlz);
            _pnlHeader.Controls.Add(_lblusertimeout);
            _pnlHeader.Controls.Add(_lbluser);

            _pnlFunctionKey.Dock = DockStyle.Bottom;
            _pnlFunctionKey.Height = 48;
            _pnlFunctionKey.BackColor = Colordkgray;
            // Button i sends Keys.F1 + i, so the eight buttons send F1 to F8 through OnKey, the
            // same path a keyboard F key takes.
            ImageButton[] fkeys = { _btnF1, _btnF2, _btnF3, _btnF4, _btnF5, _btnF6, _btnF7, _btnF8 };
            for (int i = 0; i < fkeys.Length; i++)
            {
                SetupKeyButton(fkeys[i], Keys.F1 + i);
                fkeys[i].Size = new Size(96, 40);
                // 96 pixels wide plus a 3 pixel gap: F8 starts at x 697 and ends at 793, inside
                // the 800 pixel client width.
                fkeys[i].Location = new Point(4 + i * 99, 4);
                _pnlFunctionKey.Controls.Add(fkeys[i]);
            }

            _pnlNavigationKey.Dock = DockStyle.Right;
            _pnlNavigationKey.Width = 110;
            _pnlNavigationKey.BackColor = Colorltgray;
            ImageButton[] skeys = { _screenbtn1, _screenbtn2, _screenbtn3 };
            for (int i = 0; i < skeys.Length; i++)
            {
                // The screen keys send F9, F10 and F11, so a screen tells them apart from the
                // function keys by key code alone.
                SetupKeyButton(skeys[i], Keys.F9 + i);
                skeys[i].TextLocation = ButtonContentLocation.Bottom;
                skeys[i].ImageLocation = ButtonContentLocation.Top;
                skeys[i].Size = new Size(100, 90);
                // The screen keys sit at y 5, 100 and 195 and end at 285; the help, application
                // and method buttons follow at 300, 345 and 390.
                skeys[i].Location = new Point(5, 5 + i * 95);
                _pnlNavigationKey.Controls.Add(skeys[i]);
            }
            // Keys.None wires no key to the click, so the help, application and method buttons get
            // their own handlers.
            SetupKeyButton(_helpbtn, Keys.None);
            _helpbtn.Text = "?";
            _helpbtn.Size = new Size(100, 40);
            _helpbtn.Location = new Point(5, 300);
            _helpbtn.Click += new EventHandler(OnHelpButtonClick);
            _pnlNavigationKey.Controls.Add(_helpbtn);
            _screenbtn1.Text = HMIText.GetScreenText(ScreenID.Common, 410);
            _screenbtn2.Text = HMIText.GetScreenText(ScreenID.Common, 411);
            _screenbtn3.Text = HMIText.GetScreenText(ScreenID.Common, 412);
            SetupKeyButton(_appbtn, Keys.None);
            _appbtn.Size = new Size(100, 40);
            _appbtn.Location = new Point(5, 345);
            _appbtn.Visible = false;
            _appbtn.Text = HMIText.GetScreenText(ScreenID.Common, 121);
            // Moves the context to the next application and redraws the current screen without
            // changing state; the method button below does the same for methods.
            _appbtn.Click += new EventHandler(delegate(object s, EventArgs e) { HMITables.NextApplication(); UpdateScreen(); });
            _pnlNavigationKey.Controls.Add(_appbtn);
            SetupKeyButton(_methodbtn, Keys.None);
            _methodbtn.Size = new Size(100, 40);
            _methodbtn.Location = new Point(5, 390);
            _methodbtn.Visible = false;
            _methodbtn.Text = HMIText.GetScreenText(ScreenID.Common, 122);
            _methodbtn.Click += new EventHandler(delegate(object s, EventArgs e) { HMITables.NextMethod(); UpdateScreen(); });
            _pnlNavigationKey.Controls.Add(_methodbtn);

            _pnlMethodKey.Dock = DockStyle.Left;
            _pnlMethodKey.Width = 100;
            _pnlMethodKey.BackColor = Colorltgray;
            _pnlMethodKey.Visible = false;
            ImageButton[] mkeys = { _methodbtn1, _methodbtn2, _methodbtn3, _methodbtn4, _methodbtn5, _methodbtn6, _methodbtn7 };
            for (int i = 0; i < mkeys.Length; i++)
            {
                // The method buttons send D1 to D7, the same codes as the digit keys, so pressing
                // one equals typing its number.
                SetupKeyButton(mkeys[i], Keys.D1 + i);
                mkeys[i].Size = new Size(90, 40);
                mkeys[i].Location = new Point(5, 5 + i * 45);
                mkeys[i].Visible = false;
                _pnlMethodKey.Controls.Add(mkeys[i]);
            }

            _pnlContent.Dock = DockStyle.Fill;
            _pnlContent.BackColor = lcdColor;
            _lbl1.AutoSize = false;
            _lbl1.Height = 26;
            _lbl1.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            _lbl1.TextAlign = ContentAlignment.MiddleCenter;
            _lbl2.AutoSize = false;
            _lbl2.Height = 22;
            _lbl2.TextAlign = ContentAlignment.MiddleCenter;
            TopHorizontalListBox.Height = 40;
            BottomHorizontalListBox.Height = 40;
            HmiMenu.Font = new Font(Font.FontFamily, 12f);

            _pnlLocalHMI.Controls.Add(_pnlContent);
            _pnlLocalHMI.Controls.Add(_startPanel);
            _pnlLocalHMI.Controls.Add(_pnlFunctionKey);
            _pnlLocalHMI.Controls.Add(_pnlHeader);
            Controls.Add(_pnlLocalHMI);
            // The windows of the form and its panels are made from the top down before the shared
            // controls go in, so a control whose window already exists is placed in the content
            // panel's window and not left in a parentless one.
            IntPtr handle = Handle;
            handle = _pnlLocalHMI.Handle;
            handle = _pnlContent.Handle;
            _pnlContent.Controls.Add(_pnlNavigationKey);
            _pnlContent.Controls.Add(_pnlMethodKey);
            _pnlContent.Controls.Add(_lbl1);
            _pnlContent.Controls.Add(_lbl2);
            _pnlContent.Controls.Add(TopHorizontalListBox);
            _pnlContent.Controls.Add(BottomHorizontalListBox);
            _pnlContent.Controls.Add(HmiMenu);
            _pnlContent.Controls.Add(TableDataGrid);
            _pnlContent.Controls.Add(Chart);
            _pnlContent.Resize += new EventHandler(OnContentResize);
            // The shared controls start hidden; each screen shows the ones it uses.
            TableDataGrid.Visible = false;
            HmiMenu.Visible = false;
            Chart.Visible = false;
            TopHorizontalListBox.Visible = false;
            BottomHorizontalListBox.Visible = false;

            _startPanel.Dock = DockStyle.Fill;
            _startPanel.BackColor = Color.White;

            // The content stays hidden behind the start panel until Connect succeeds.
            _pnlContent.Visible = false;
            LayoutContent();
        }

        private void SetupKeyButton(ImageButton button, Keys key)
        {
            button.BackColor = Colorltblue;
            button.ForeColor = Colordkblue;
            button.Border = true;
            button.BorderColor = Colordkblue;
            button.Text = "";
            button.TabStop = false;
            if (key != Keys.None)
            {
                // The delegate captures the key parameter, which is a separate value for each
                // call, so each button keeps its own key even when set up inside a loop.
                button.Click += new EventHandler(delegate(object sender, EventArgs e) { OnKey(key); });
            }
        }

        private void LayoutContent()
        {
            // The navigation panel is docked inside the content panel on the right, so its width
            // is taken off the space for the labels, lists and chart.
            int width = _pnlContent.ClientSize.Width - _pnlNavigationKey.Width;
            // Column widths are given for the analyzer's 320 pixel wide display.
            if (width > 0)
            {
                // With the 800 pixel client width, 800 - 110 = 690 gives a factor of 690 / 320 ≈
                // 2.16. The check keeps a panel not yet sized from producing a zero or negative
                // factor.
                TableDataGrid.ColumnWidthScaleFactor = width / 320f;
            }
            _lbl1.SetBounds(0, 0, width, _lbl1.Height);
            _lbl2.SetBounds(0, _lbl1.Bottom, width, _lbl2.Height);
            TopHorizontalListBox.SetBounds(0, _lbl2.Bottom, width, TopHorizontalListBox.Height);
            // The bottom list box is pinned to the bottom edge of the content panel.
            BottomHorizontalListBox.SetBounds(0, _pnlContent.ClientSize.Height - BottomHorizontalListBox.Height, width, BottomHorizontalListBox.Height);
            // The chart starts one pixel under the title label, at y 27 with its 26 pixel height,
            // and runs to the bottom of the panel.
            Chart.SetBounds(0, _lbl1.Bottom + 1, width, _pnlContent.ClientSize.Height - _lbl1.Bottom - 1);
        }

        private void OnContentResize(object sender, EventArgs e)
        {
            LayoutContent();
            if (_currentScreen != null)
            {
                // The screen re-places its own controls for the new size before it redraws.
                _currentScreen.onresize();
                _currentScreen.Update();
            }
        }

        private void LoadIcons()
        {
            _MonitorIcon = LoadIcon("Monitor", 64); _MonitorIcon_sm = LoadIcon("Monitor", 32);
            _MaintenanceIcon = LoadIcon("Maintenance", 64); _MaintenanceIcon_sm = LoadIcon("Maintenance", 32);
            _ConfigureIcon = LoadIcon("Configure", 64); _ConfigureIcon_sm = LoadIcon("Configure", 32);
            _TimesIcon = LoadIcon("Times", 64); _TimesIcon_sm = LoadIcon("Times", 32);
            _BlendsIcon = LoadIcon("Blends", 64); _BlendsIcon_sm = LoadIcon("Blends", 32);
            _FactorsIcon = LoadIcon("Factors", 64); _FactorsIcon_sm = LoadIcon("Factors", 32);
            _ZoomInIcon = LoadIcon("ZoomIn", 64); _ZoomInIcon_sm = LoadIcon("ZoomIn", 32);
            _ZoomOutIcon = LoadIcon("ZoomOut", 64); _ZoomOutIcon_sm = LoadIcon("ZoomOut", 32);
            _FullScreenIcon = LoadIcon("FullScreen", 64); _FullScreenIcon_sm = LoadIcon("FullScreen", 32);
        }

        /// <summary>
        /// Icons are embedded PNGs named Siemens.Analyzer.GC.HMI.Icons.&lt;name&gt;.png; the small form
        /// is the same image scaled down.
        /// </summary>
        private static Image LoadIcon(string name, int size)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using (System.IO.Stream stream = assembly.GetManifestResourceStream("Siemens.Analyzer.GC.HMI.Icons." + name + ".png"))
            {
                // A missing resource gives a null icon, so the icon fields may be null.
                if (stream == null)
                    return null;
                using (Image image = Image.FromStream(stream))
                {
                    // Height follows the image's aspect ratio with integer division: a 128 by 96
                    // source at size 32 gives 32 by 24. The copy is needed because an Image read
                    // from a stream needs that stream to stay open, and both are disposed here.
                    return new Bitmap(image, new Size(size, size * image.Height / image.Width));
                }
            }
        }
        #endregion

        #region Connection
        /// <summary>
        /// Opens the analyzer database at ip:port (a port of -1 keeps the one in use, or the
        /// default one) and, when connected, loads the context tables and shows the home screen.
        /// </summary>
        public bool Connect(string ip, int port)
        {
            // A port of zero or less keeps the earlier Port, which is -1 until a positive one is
            // given.
            if (port > 0)
            {
                Port = port;
            }
            IPAddress = ip;
            _startPanel.ConnectionStatus = "Connecting to " + ip + (Port > 0 ? ":" + Port : "");
            _startPanel.Visible = true;
            _pnlContent.Visible = false;
            // Refresh paints the status at once, since the connection attempt below runs on the UI
            // thread and blocks painting.
            _startPanel.Refresh();

            // The old screen, its tables and the old connection are dropped before the attempt, so
            // after a failure no connection is left and ChangeUIState does nothing.
            if (_currentScreen != null)
            {
                ReleaseScreen();
            }
            // The tables belong to the analyzer being left and must not be read for the new one.
            HMITables.RemoveTables();
            if (_dbConnection != null)
            {
                _dbConnection.Close();
                _dbConnection = null;
            }

            bool connected = false;
            try
            {
                // The analyzer's database is reached directly, not through a local broker.
                RtrdbConnection connection = new RtrdbConnection(ip, Port, false);
                connection.RequireLogin = false;
                connection.ConnectionDlgOnReconnect = false;
                connection.ReconnectionDlgOnReconnect = false;
                // The connection is stored only when Connect reports success.
                connected = connection.Connect();
                if (connected)
                {
                    _dbConnection = connection;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and treated like a refused connection.
                EventLogger.Log("Connect to " + ip + " failed: " + ex.ToString());
            }

            if (!connected)
            {
                _startPanel.ConnectionStatus = "Not connected to " + ip;
                return false;
            }

            // LoadContext runs only once _dbConnection is set.
            LoadContext();
            _startPanel.Visible = false;
            _pnlContent.Visible = true;
            // This call is the first that can pass ChangeUIState's connection check.
            ChangeUIState(GetHomeState());
            return true;
        }

        private void LoadContext()
        {
            DataRow control = HMITables.SystemControlRow;
            if (control != null)
            {
                _lblAnlz.Text = control["name"].ToString() + "  " + IPAddress;
                if (!control.IsNull("down_date"))
                {
                    // The difference is negative when down_date lies in the past.
                    _lastdiff = (DateTime)control["down_date"] - DateTime.UtcNow;
                }
            }
            // Reading system_info copies its columns into system_control.
            DataTable info = HMITables.system_info;
            if (HMITables.application.Rows.Count > 0)
            {
                CurrentApplicationindex = 0;
                // The first row of the default view becomes the current application; the setter
                // raises CurrentApplication_Changed only when the id differs.
                CurrentApplicationID = (int)HMITables.application.DefaultView[0]["application_id"];
            }
            // The stream and method indexes are reset to -1 before HMITables.NextStream and
            // NextMethod run, so nothing is carried over from an earlier analyzer.
            CurrentStreamindex = -1;
            HMITables.NextStream();
            CurrentMethodindex = -1;
            HMITables.NextMethod();
            // The display formats are read before the user is set; setting CurrentUserName also
            // sets ScreenAccessLevel.
            ReadDisplayFormats();
            CurrentUserName = HMITables.GetDefaultUser();
        }

        /// <summary>
        /// Version of the database as a number, e.g. "5.1" gives 5.1; 0 when unknown.
        /// </summary>
        public float DatabaseVersion
        {
            get
            {
                float version = 0;
                if (_dbConnection != null)
                {
                    // The invariant culture parses "5.1" as 5.1 even under a UI culture that
                    // writes the decimal point as a comma; a failed parse leaves 0.
                    float.TryParse(_dbConnection.DbVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out version);
                }
                return version;
            }
        }

        public void ExecuteSQL(string sql)
        {
            try
            {
                // Errors, including a missing connection, are logged with the statement and
                // swallowed, so a caller cannot tell whether the statement ran.
                _dbConnection.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                EventLogger.Log("SQL failed: " + sql + " : " + ex.Message);
            }
        }

        public static string GetHMIVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #endregion

        #region Context
        public int CurrentApplicationID
        {
            get { return _currentApplicationID; }
            set
            {
                // Events fire only on a real change; setting the same id again raises nothing. The
                // stream and method properties below follow the same rule.
                if (_currentApplicationID != value)
                {
                    _currentApplicationID = value;
                    if (CurrentApplication_Changed != null)
                        CurrentApplication_Changed(this, EventArgs.Empty);
                }
            }
        }

        public int CurrentStreamID
        {
            get { return _currentStreamID; }
            set
            {
                if (_currentStreamID != value)
                {
                    _currentStreamID = value;
                    if (CurrentStream_Changed != null)
                        CurrentStream_Changed(this, EventArgs.Empty);
                }
            }
        }

        public int CurrentMethodID
        {
            get { return _currentMethodID; }
            set
            {
                if (_currentMethodID != value)
                {
                    _currentMethodID = value;
                    if (CurrentMethod_Changed != null)
                        CurrentMethod_Changed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Position of the application in the application table's default view (sorted by
        /// application_id), -1 when it is not there.
        /// </summary>
        public int GetApplicationIndex(int applicationId)
        {
            return HMITables.application.DefaultView.Find(applicationId);
        }

        /// <summary>
        /// Drops the context values one screen handed to the next, once the receiving screen has
        /// used them.
        /// </summary>
        public void ClearContexts(bool screenContext, bool screenContextId, bool screenContextLimit,
            bool tableRowKey, bool lastChromKeys, bool showAll, bool valves)
        {
            if (screenContext) ScreenContext = string.Empty;
            if (screenContextId) ScreenContextId = 0;
            if (screenContextLimit) ScreenContextLimit = string.Empty;
            if (tableRowKey) CurrentTableRowKey.Clear();
            // A new array replaces the old one, so anything still holding the old array keeps its
            // values.
            if (lastChromKeys) _lastchromkeys = new object[] { 0, 0, 0 };
            if (showAll) _showall = false;
            // Only the field is cleared; unlike setting Valves to false, this does not stop or
            // hide the bottom list box.
            if (valves) _valves = false;
        }

        /// <summary>
        /// Valve display: when on, the bottom list box shows the application's digital outputs
        /// and the digit keys toggle them.
        /// </summary>
        public bool Valves
        {
            get { return _valves; }
            set
            {
                _valves = value;
                if (_valves)
                {
                    // Start runs on every true assignment, including when valves were already on.
                    BottomHorizontalListBox.Start();
                }
                else if (BottomHorizontalListBox.Visible)
                {
                    // Switching off stops the list box only when it is visible.
                    BottomHorizontalListBox.Stop();
                    BottomHorizontalListBox.Visible = false;
                }
            }
        }

        /// <summary>
        /// Puts the current application into run when it holds, otherwise into hold.
        /// </summary>
        public void RunOrHoldCurrentApplication()
        {
            DataRow row = HMITables.CurrentApplicationRow;
            if (row != null)
            {
                // A null mode counts as Hold and therefore becomes Run; any mode other than Hold
                // becomes Hold.
                ApplicationMode mode = row.IsNull("mode") ? ApplicationMode.Hold : (ApplicationMode)(int)row["mode"];
                // Writing the row raises the application table's column change events, such as the
                // one OnApplicationColumnChanged handles.
                row["mode"] = (int)(mode == ApplicationMode.Hold ? ApplicationMode.Run : ApplicationMode.Hold);
            }
        }
        #endregion

        #region User and access level
        /// <summary>
        /// Setting the user sets the access level from the users table and shows the name.
        /// </summary>
        public string CurrentUserName
        {
            get { return _currentUserName; }
            set
            {
                _currentUserName = value;
                // The level is looked up again on every assignment, even for the same name;
                // OnUsersColumnChange relies on that. The label reads like "name (Maintain)".
                ScreenAccessLevel = HMITables.GetUserLevel(value);
                _lbluser.Text = value + " (" + ScreenAccessLevel.ToString() + ")";
            }
        }

        /// <summary>
        /// Minutes the logged-in user stays logged in; setting it starts the countdown, after which
        /// the default user is back.
        /// </summary>
        public int CurrentUserExpiry
        {
            get { return _currentUserExpiry; }
            set
            {
                _currentUserExpiry = value;
                _lblusertimeout.Text = value.ToString();
                // Zero or a negative value leaves the timer off, so the user stays until a logout.
                _userTimer.Enabled = value > 0;
            }
        }

        private void OnUserTimerTick(object sender, EventArgs e)
        {
            // With an expiry of 3, the third tick (after three minutes) brings it to 0 and logs
            // out.
            _currentUserExpiry--;
            _lblusertimeout.Text = _currentUserExpiry.ToString();
            // <= also catches a count that was already zero or less.
            if (_currentUserExpiry <= 0)
            {
                ChangeUIState(UIState.Logout);
            }
        }

        private void OnUserLabelClick(object sender, EventArgs e)
        {
            // The login screen is offered only while connected, since ChangeUIState needs the
            // connection.
            if (_dbConnection != null)
            {
                // An empty context sends the login screen to no menu requested earlier.
                ScreenContext = string.Empty;
                ChangeUIState(UIState.Login);
            }
        }
        #endregion

        #region Navigation
        /// <summary>
        /// Shows the screen of the state. Maintenance and configuration need a user of that level;
        /// with a lower one the login screen comes first and goes on to the menu asked for.
        /// </summary>
        internal void ChangeUIState(UIState state)
        {
            // Without a connection no screen can read its tables, so the state is not changed at
            // all.
            if (_dbConnection == null)
            {
                return;
            }
            switch (state)
            {
                // The requested menu is kept in ScreenContext and the login screen is shown
                // instead; a user of high enough level goes straight to the menu.
                case UIState.MaintenanceMenu:
                    if (ScreenAccessLevel < HMIAccessLevel.Maintain)
                    {
                        ScreenContext = "MaintenanceMenu";
                        state = UIState.Login;
                    }
                    break;
                case UIState.ConfigureMenu:
                    if (ScreenAccessLevel < HMIAccessLevel.Configure)
                    {
                        ScreenContext = "ConfigureMenu";
                        state = UIState.Login;
                    }
                    break;
                // Only the Super level passes; every lower or other level is sent to login first.
                case UIState.Users:
                    if (ScreenAccessLevel != HMIAccessLevel.Super)
                    {
                        ScreenContext = "Users";
                        state = UIState.Login;
                    }
                    break;
                // A logout ends the countdown, restores the default user and its level, and shows
                // the monitor menu.
                case UIState.Logout:
                    _userTimer.Enabled = false;
                    _lblusertimeout.Text = "";
                    CurrentUserName = HMITables.GetDefaultUser();
                    state = UIState.MonitorMenu;
                    break;
            }

            // The old screen is disposed before the new one is built, so only one screen exists at
            // a time.
            ReleaseScreen();
            _uiState = state;
            // Only the three top menus are remembered as the place that back keys return to.
            if (state == UIState.MonitorMenu || state == UIState.MaintenanceMenu || state == UIState.ConfigureMenu)
            {
                _menuState = state;
            }
            // CreateScreen may overwrite _uiState with _menuState when the state has no screen
            // class.
            _currentScreen = CreateScreen(state);
            if (_currentScreen != null)
            {
                // onresize runs after the screen's constructor, so the new screen fits the current
                // panel size.
                _currentScreen.onresize();
            }
        }

        /// <summary>
        /// The UIState table: the screen class of each state. States without a screen class in
        /// this program show the menu they were reached from.
        /// </summary>
        private ScreenBase CreateScreen(UIState state)
        {
            switch (state)
            {
                // Several states share a screen class; SelectMenu shows the monitor menu and Login
                // shows the user table.
                case UIState.SelectMenu:
                case UIState.MonitorMenu: return new MonitorMenuScreen(this);
                case UIState.MaintenanceMenu: return new MaintenanceMenuScreen(this);
                case UIState.ConfigureMenu: return new ConfigureMenuScreen(this);
                case UIState.Login:
                case UIState.Users: return new UsersLoginTableScreen(this);
                case UIState.SelectAnalyzer: return new SelectAnalyzerTableScreen(this);
                case UIState.DataConnection: return new DataConnectionTableScreen(this);
                case UIState.RemoteService: return new RemoteServiceTableScreen(this);
                case UIState.Advance: return new OptichromPanelScreen(this);
                case UIState.Alarms: return new AlarmTableScreen(this);
                case UIState.Applications: return new ApplicationTableScreen(this);
                case UIState.StreamSequences: return new StreamSequenceTableScreen(this);
                case UIState.DetectorsRealtimeChroms: return new DetectorTableScreen(this);
                case UIState.RealtimeBuffer: return new RealtimeBufferTableScreen(this);
                case UIState.RealtimeChrom: return new RealtimeChromScreen(this);
                case UIState.StreamResults: return new StreamResultsTableScreen(this);
                case UIState.Results: return new ResultsTableScreen(this);
                case UIState.Archive: return new ArchiveTableScreen(this);
                case UIState.ResultStorage: return new ResultStorageTableScreen(this);
                case UIState.ChromatogramStorage: return new ArchiveChromScreen(this);
                case UIState.Chromatogram: return new LastChromScreen(this);
                case UIState.CalibrationMenu: return new MetCalValMenuScreen(this);
                case UIState.AppIOMenu: return new AppIOMenuScreen(this);
                case UIState.SystemSetup: return new SystemSetupTableScreen(this);
                case UIState.Hosts: return new HostTableScreen(this);
                case UIState.Printers: return new PrinterTableScreen(this);
                case UIState.Programs: return new ProgramTableScreen(this);
                case UIState.ProgramSchedule: return new ProgramScheduleTableScreen(this);
                case UIState.Parameters: return new ParameterTableScreen(this);
                case UIState.SysIOMenu: return new SysIOMenuScreen(this);
                case UIState.PeaksMenu:
                case UIState.PeaksTimes: return new PeaksTimesTableScreen(this);
                case UIState.PeaksBlends: return new PeaksBlendsTableScreen(this);
                case UIState.PeaksFactors: return new PeaksFactorsTableScreen(this);
                case UIState.CycleEvents: return new CycleEventTableScreen(this);
                // ScreenContext is set before the shared sequence screen is built, so its
                // constructor can see which sequences to show.
                case UIState.CalibrationSequences: ScreenContext = "Calibration"; return new CalValSequenceTableScreen(this);
                // This state leaves ScreenContext as the previous screen left it.
                case UIState.CalibrationValidation: return new CalValSequenceTableScreen(this);
                case UIState.ValidationSequences: ScreenContext = "Validation"; return new CalValSequenceTableScreen(this);
                case UIState.ValidationResults: return new ValidationResultsTableScreen(this);
                case UIState.TemperatureProgram: return new TemperatureProgramTableScreen(this);
                case UIState.PressureProgram: return new PressureProgramTableScreen(this);
                case UIState.IntegrationEvents: return new IntegrationEventTableScreen(this);
                case UIState.EventSummary: return new EventSummaryTableScreen(this);
                case UIState.Channels: return new ChannelTableScreen(this);
                case UIState.AppAIs: return new AppAITableScreen(this);
                case UIState.AppAOs: return new AppAOTableScreen(this);
                case UIState.AppDIs: return new AppDITableScreen(this);
                case UIState.AppDOs: return new AppDOTableScreen(this);
                case UIState.TemperatureCtls: return new TemperatureCtlTableScreen(this);
                case UIState.PressureCtls: return new PressureCtlTableScreen(this);
                case UIState.Limits: return new LimitTableScreen(this);
                case UIState.Statmon: return new StatmonTableScreen(this);
                case UIState.Statmon_rule: return new StatmonRuleTableScreen(this);
                case UIState.Extresults: return new ExtResultTableScreen(this);
                case UIState.SysAIs: return new SysAITableScreen(this);
                case UIState.SysAOs: return new SysAOTableScreen(this);
                case UIState.SerialSettings: return new SerialSettingsTableScreen(this);
                case UIState.SysDIs: return new SysDITableScreen(this);
                case UIState.SysDOs: return new SysDOTableScreen(this);
                case UIState.SNECtls: return new SNECtlTableScreen(this);
                case UIState.SNEHardware: return new SNEHardwareTableScreen(this);
                case UIState.CANModule: return new CANModuleTableScreen(this);
                case UIState.Opc: return new OPCTableScreen(this);
                case UIState.Modbus: return new ModbusTableScreen(this);
                case UIState.AlarmGenerator: return new AlarmGeneratorScreen(this);
                case UIState.Debug: return new DebugTableScreen(this);
                case UIState.Hidden: return new HiddenMenuScreen(this);
                default:
                    // _menuState only ever holds one of the three menu states, each with its own
                    // case above, so this recursion stops after one level.
                    _uiState = _menuState;
                    return CreateScreen(_menuState);
            }
        }

        private UIState GetHomeState()
        {
            UIState home = UIState.MonitorMenu;
            DataRow row = GetDMParameterRow(DMParamID.Home);
            int value;
            // The stored value is accepted only from 1 to the number of ConfigureMenu; "0", a
            // negative number or text not parsed as a number gives the monitor menu.
            if (row != null && int.TryParse(row["value"].ToString(), out value) && value > 0 && value <= (int)UIState.ConfigureMenu)
            {
                home = (UIState)value;
            }
            return home;
        }

        private void ReleaseScreen()
        {
            if (_currentScreen != null)
            {
                ScreenBase screen = _currentScreen;
                // The field is cleared before Dispose, so anything that runs during the dispose
                // sees no current screen.
                _currentScreen = null;
                screen.Dispose();
            }
        }

        private void UpdateScreen()
        {
            if (_currentScreen != null)
            {
                _currentScreen.Update();
            }
        }

        /// <summary>
        /// A key goes to the screen first; Home, Escape and Back that it leaves return to the menu
        /// it was reached from.
        /// </summary>
        public bool OnKey(Keys key)
        {
            if (_currentScreen == null)
            {
                return false;
            }
            // The label is rewritten with the current count; a key press does not restart the
            // countdown.
            if (_userTimer.Enabled)
            {
                _lblusertimeout.Text = _currentUserExpiry.ToString();
            }
            bool handled = _currentScreen.ProcessKey(key);
            // The back keys (Home, Escape, Back, Left and F12) act only when the screen did not
            // handle them.
            if (!handled && (key == Keys.Home || key == Keys.Escape || key == Keys.Back || key == Keys.Left || key == Keys.F12))
            {
                // From a screen reached from the maintenance menu, Escape returns to that menu;
                // from the maintenance menu itself it goes to the monitor menu.
                ChangeUIState(_uiState == _menuState ? UIState.MonitorMenu : _menuState);
                handled = true;
            }
            return handled;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_currentScreen != null)
            {
                Keys key = keyData & Keys.KeyCode;
                // Keys with Shift, Ctrl or Alt, and Tab, go on to normal form processing.
                if ((keyData & Keys.Modifiers) == Keys.None && key != Keys.Tab)
                {
                    if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                    {
                        // The number pad digits become the top-row digits, so NumPad3 reaches a
                        // screen as D3.
                        key = Keys.D0 + (key - Keys.NumPad0);
                    }
                    if (OnKey(key))
                    {
                        return true;
                    }
                }
            }
            // Keys not handled by the screen or the back-key rule continue through the form's
            // normal processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void OnHelpButtonClick(object sender, EventArgs e)
        {
            _helpmode = !_helpmode;
            // Yellow marks that the next key will show help instead of acting.
            _helpbtn.BackColor = _helpmode ? Color.Yellow : Colorltblue;
        }

        /// <summary>
        /// Shows the current screen's help for the key or column name, and leaves help mode.
        /// </summary>
        public void DisplayHelp(string name)
        {
            // Help mode ends here even when no screen is shown.
            _helpmode = false;
            _helpbtn.BackColor = Colorltblue;
            if (_currentScreen == null)
            {
                return;
            }
            // The help box is shown modally and disposed once it closes.
            using (HMIHelpBox helpBox = new HMIHelpBox(this))
            {
                helpBox._helpText.Text = _currentScreen.GetHelp(name);
                helpBox.DoModal();
            }
        }

        public void AcceptEdit()
        {
            TableDataGrid.AcceptEdit();
        }

        public void CancelEdit()
        {
            TableDataGrid.CancelEdit();
        }
        #endregion

        #region Table change handlers
        public void OnSystemControlColumnChange(object sender, DataColumnChangeEventArgs e)
        {
            // Keeps the header in the same "name  address" form that LoadContext writes.
            if (e.Column.ColumnName == "name")
            {
                _lblAnlz.Text = e.Row["name"].ToString() + "  " + IPAddress;
            }
        }

        public void OnApplicationColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // The cast needs application_id to hold an int; only a mode change of the current
            // application redraws the screen.
            if (_currentScreen != null && (int)e.Row["application_id"] == CurrentApplicationID && e.Column.ColumnName == "mode")
            {
                _currentScreen.Update();
            }
        }

        public void OnStreamColumnChange(object sender, DataColumnChangeEventArgs e)
        {
        }

        public void OnDMParamColumnChange(object sender, DataColumnChangeEventArgs e)
        {
            // Any change to the parameter table re-reads both display formats, whichever row
            // changed.
            ReadDisplayFormats();
        }

        public void OnUsersColumnChange(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row["name"].ToString() == CurrentUserName && e.Column.ColumnName == "level")
            {
                // The self-assignment reruns the setter, which looks the level up again and
                // rewrites the header.
                CurrentUserName = CurrentUserName;
            }
        }

        private DataRow GetDMParameterRow(DMParamID id)
        {
            DataTable table = HMITables.dm_parameter;
            if (table != null)
            {
                // A linear scan that returns the first row with a matching id.
                foreach (DataRow row in table.Rows)
                {
                    if (Convert.ToInt32(row["id"]) == (int)id)
                        return row;
                }
            }
            return null;
        }

        private void ReadDisplayFormats()
        {
            int value;
            DataRow row = GetDMParameterRow(DMParamID.DateFormat);
            // A missing row, a value that is not a number or an undefined enum value leaves the
            // current format as it was.
            if (row != null && int.TryParse(row["value"].ToString(), out value) && Enum.IsDefined(typeof(DateFormat), value))
                DateDisplayFormat = (DateFormat)value;
            row = GetDMParameterRow(DMParamID.CycleFormat);
            if (row != null && int.TryParse(row["value"].ToString(), out value) && Enum.IsDefined(typeof(CycleFormat), value))
                CycleDisplayFormat = (CycleFormat)value;
        }
        #endregion

        #region Display helpers
        /// <summary>
        /// Analyzer times are UTC; the local time is the analyzer's, from its minutes west of UTC.
        /// </summary>
        public DateTime ToLocalDateTime(DateTime dateTime)
        {
            int minutesWest = 0;
            DataRow row = HMITables.SystemControlRow;
            if (row != null && row.Table.Columns.Contains("tzminuteswest") && !row.IsNull("tzminuteswest"))
            {
                // A missing column, a null or an unparsable value leaves 0 minutes, so the time is
                // shown unchanged.
                int.TryParse(row["tzminuteswest"].ToString(), out minutesWest);
            }
            // Minutes west are subtracted: with 300, 12:00 UTC is shown as 07:00.
            return dateTime.AddMinutes(-minutesWest);
        }

        public string ToLocalDateString(DateTime dateTime)
        {
            // DayMonth gives dd/MM/yyyy and every other format gives MM/dd/yyyy. The invariant
            // culture keeps "/" as a slash, where a culture's own date separator would otherwise
            // replace it.
            string format = DateDisplayFormat == DateFormat.DayMonth ? "dd/MM/yyyy" : "MM/dd/yyyy";
            return ToLocalDateTime(dateTime).ToString(format, CultureInfo.InvariantCulture);
        }

        public string ToLocalTimeString(DateTime dateTime)
        {
            return ToLocalDateTime(dateTime).ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public string ToLocalDateTimeString(DateTime dateTime)
        {
            // Each half converts the time on its own, with the same offset, so date and time
            // agree.
            return ToLocalDateString(dateTime) + " " + ToLocalTimeString(dateTime);
        }

        public string GetDisplayTime(DateTime dateTime)
        {
            return ToLocalDateTimeString(dateTime);
        }

        public string GetAlarmText(int alarmCode)
        {
            // The resource key is the code appended to "AlarmText_", e.g. alarm 42 reads
            // "AlarmText_42".
            return AlarmHelpLocalizer.GetText("AlarmText_" + alarmCode);
        }

        /// <summary>
        /// Hardware ids are dotted numbers: module type, sub-module type, then the numbers of the
        /// module and channel, e.g. "1.4.2.3" reads "SVCM TC 2/3".
        /// </summary>
        public string DecodeHrdwrID(string hrdwrId)
        {
            // Dots, colons and dashes all separate the parts, so "1-4" and "1.4" read the same.
            string[] parts = hrdwrId.Split('.', ':', '-');
            int module, subModule;
            // Fewer than two parts, or a first or second part that is not a number, returns the id
            // unchanged, e.g. "abc".
            if (parts.Length < 2 || !int.TryParse(parts[0], out module) || !int.TryParse(parts[1], out subModule))
            {
                return hrdwrId;
            }
            string text = (Enum.IsDefined(typeof(HardwareModule), module) ? ((HardwareModule)module).ToString() : module.ToString()) + " " +
                          (Enum.IsDefined(typeof(HardwareSubModule), subModule) ? ((HardwareSubModule)subModule).ToString() : subModule.ToString());
            // Module and sub-module numbers without an enum name are shown as numbers; any further
            // parts are joined with "/".
            if (parts.Length > 2)
            {
                text += " " + string.Join("/", parts, 2, parts.Length - 2);
            }
            return text;
        }

        /// <summary>
        /// A schedule row runs on the days of its schedule_day mask at schedule_time, or else every
        /// freq_amt units of freq_unit (1 minutes, 2 hours, 3 days).
        /// </summary>
        public string GetProgramScheduleDescription(DataRow row)
        {
            int days = 0;
            if (row.Table.Columns.Contains("schedule_day") && !row.IsNull("schedule_day"))
            {
                int.TryParse(row["schedule_day"].ToString(), out days);
            }
            if (days > 0)
            {
                List<string> names = new List<string>();
                foreach (ProgramDay day in Enum.GetValues(typeof(ProgramDay)))
                {
                    // Each ProgramDay value whose bits are in the mask adds the first three
                    // letters of its name, in enum order.
                    if ((days & (int)day) != 0)
                        names.Add(day.ToString().Substring(0, 3));
                }
                string time = row.Table.Columns.Contains("schedule_time") ? row["schedule_time"].ToString() : "";
                return string.Join(",", names.ToArray()) + " " + time;
            }
            // Index 0 is empty, so a freq_unit of 0 or one outside 1 to 3 shows no unit.
            string[] units = { "", "min", "hours", "days" };
            int unit = 0;
            if (row.Table.Columns.Contains("freq_unit") && !row.IsNull("freq_unit"))
            {
                int.TryParse(row["freq_unit"].ToString(), out unit);
            }
            string amount = row.Table.Columns.Contains("freq_amt") ? row["freq_amt"].ToString() : "";
            // freq_amt 6 with freq_unit 2 reads "Every 6 hours"; an unknown unit leaves "Every 6 "
            // with a trailing space.
            return "Every " + amount + " " + (unit > 0 && unit < units.Length ? units[unit] : "");
        }
        #endregion
    }
}
