/*
 * A modal progress dialog that drives one connect attempt on the RtrdbConnection it is given.
 * OnLoad fills in the labels, starts a one-second timer that counts elapsed seconds, subscribes to
 * ConnectionStateChanged and then calls ConnectAsync. Each reported status is stored in
 * DbConnectionState. Open ends the dialog with OK. A timeout or a rejected login shows a message
 * and ends it with Cancel. Cancel, Escape or any other close path goes through OnClosing, which
 * cancels a connect that has not reached Open, unsubscribes from the connection and stops the
 * timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DbAccess
{
  public class ConnectionDlg : System.Windows.Forms.Form
  {
    private Container components = null;
    private Label _lblMessage;
    private ProgressBar _pbProgress;
    private Label _lblTime;
    private Button _btnCancel;
    private RtrdbConnection _dbConnection = null;

    /// <summary>
    /// Last status the connection reported. It starts as Closed and is read in OnClosing to decide
    /// whether the pending connect must be cancelled.
    /// </summary>
    private DbConnectionState _dbConnectionState = DbConnectionState.Closed;
    private System.Windows.Forms.Timer _connectionTimer = new System.Windows.Forms.Timer();
    /// <summary>
    /// Elapsed seconds shown in _lblTime. The timer raises it by one on each tick.
    /// </summary>
    private int _timeS = 0;

    protected override void Dispose(bool disposing)
    {
     if (disposing && components != null) {
          components.Dispose();
     }
     base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() 
    {
        this._lblMessage = new Label();
        this._pbProgress = new ProgressBar();
        this._lblTime = new Label();
        this._btnCancel = new Button();
        this.SuspendLayout();
        //
        // _lblMessage
        //
        this._lblMessage.Location = new Point(18, 21);
        this._lblMessage.Name = "_lblMessage";
        this._lblMessage.Size = new Size(283, 13);
        this._lblMessage.TabIndex = 0;
        this._lblMessage.Text = "Connecting to xxx.xxx.xxx.xxx. Please wait...";
        this._lblMessage.TextAlign = ContentAlignment.MiddleCenter;
        //
        // _pbProgress
        //
        this._pbProgress.Location = new Point(18, 50);
        this._pbProgress.Name = "_pbProgress";
        this._pbProgress.Size = new Size(283, 23);
        this._pbProgress.Style = ProgressBarStyle.Marquee;
        this._pbProgress.TabIndex = 1;
        //
        // _lblTime
        //
        this._lblTime.Location = new Point(18, 88);
        this._lblTime.Name = "_lblTime";
        this._lblTime.Size = new Size(283, 13);
        this._lblTime.TabIndex = 2;
        this._lblTime.Text = "xxx seconds";
        this._lblTime.TextAlign = ContentAlignment.MiddleCenter;
        //
        // _btnCancel
        //
        this._btnCancel.Location = new Point(123, 118);
        this._btnCancel.Name = "_btnCancel";
        this._btnCancel.Size = new Size(75, 23);
        this._btnCancel.TabIndex = 3;
        this._btnCancel.Text = "Cancel";
        this._btnCancel.UseVisualStyleBackColor = true;
        this._btnCancel.Click += new EventHandler(_btnCancel_Click);
        //
        // ConnectionDlg
        //
        this.AcceptButton = this._btnCancel;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(317, 157);
        this.Controls.Add(this._btnCancel);
        this.Controls.Add(this._lblTime);
        this.Controls.Add(this._pbProgress);
        this.Controls.Add(this._lblMessage);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ConnectionDlg";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Analyzer Connection";
        this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// The connection must not be null, because OnLoad and OnClosing dereference it without
    /// checking.
    /// </summary>
    public ConnectionDlg(RtrdbConnection dbConnection)
    {
        InitializeComponent();

        _dbConnection = dbConnection;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // initialize labels
      _lblMessage.Text = "Connecting to " + _dbConnection.IpAddress + ". Please wait...";
      _lblTime.Text = _timeS.ToString() + " seconds";

      // initialize timer
      _connectionTimer.Interval = 1000;
      _connectionTimer.Tick += new EventHandler(_connectionTimer_Tick);
      _connectionTimer.Start();

      // initialize connection
      _dbConnection.ConnectionStateChanged += OnConnectionStateChanged;
      // The handler is attached before ConnectAsync is called, so a status raised by the connect
      // itself is not missed.
      _dbConnection.ConnectAsync();

      // Centres the dialog over the form stored in this thread's "MainWindow" data slot. For
      // example, a main window at X=100 with Width=800 and a dialog Width of 300 gives X = 100 +
      // (800-300)/2 = 350. If no form is stored there, CenterScreen stays in effect.
      Form mainWindow = Thread.GetData(Thread.GetNamedDataSlot("MainWindow")) as Form;
      if (mainWindow != null)
      {
        Location = new Point(mainWindow.Location.X + (mainWindow.Width - this.Width) / 2,
          mainWindow.Location.Y + (mainWindow.Height - this.Height) / 2);
      }
    }

    private void OnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
    {
      // Once the dialog has been cancelled (by button, Escape or an earlier failure), later
      // reports are ignored, so the stored state and the result do not change.
      if (DialogResult == DialogResult.Cancel)
        return;

      DbConnectionState = e.Status;
      switch (e.Status)
      {
        case DbConnectionState.Open:
          {
            // Setting DialogResult closes a form shown with ShowDialog. Statuses not listed here,
            // such as Connecting or Lost, are only recorded and keep the dialog open.
            DialogResult = DialogResult.OK;
            break;
          }

        case DbConnectionState.TimeOut:
        case DbConnectionState.InvalidUserOrPassword:
          {
            // The progress bar and the elapsed counter are frozen before the blocking message box
            // appears. The message prefix depends on which of the two failure states arrived.
            _pbProgress.Style = ProgressBarStyle.Blocks;
            _pbProgress.Enabled = false;
            _connectionTimer.Stop();
            MessageBox.Show(this, string.Format("{0} {1}", e.Status == DbConnectionState.TimeOut ? "Fail to connect to" : "Invalid user name or password for", _dbConnection.IpAddress), "Analyzer Connection");
            DialogResult = DialogResult.Cancel;
            break;
          }
      }
    }

    private void _connectionTimer_Tick(object sender, EventArgs e)
    {
      _timeS++;
      _lblTime.Text = _timeS.ToString() + " seconds";
    }

    public DbConnectionState DbConnectionState
    {
      get { return _dbConnectionState; }
      set { _dbConnectionState = value; }
    }

    private void _btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// KeyPreview is set to true, so Escape reaches the form even while a child control has focus.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      // For ESC.
      if (e.KeyCode == Keys.Escape)
      {
        DialogResult = DialogResult.Cancel;
      }

      base.OnKeyDown(e);
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      // Any close without a successful Open asks the connection to stop its pending connect.
      // Detaching the handler and stopping the timer keeps later events from reaching the closed
      // dialog.
      if (DbConnectionState != DbConnectionState.Open)
        _dbConnection.CancelConnectAsync();

      _dbConnection.ConnectionStateChanged -= OnConnectionStateChanged;
      _connectionTimer.Stop();
      base.OnClosing (e);
    }
  }
}
#pragma warning restore 1591
