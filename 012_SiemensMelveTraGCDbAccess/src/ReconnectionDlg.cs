/*
 * Builds a fixed-size modal dialog entirely in code: a message naming the lost address, an
 * automatic-reconnect checkbox and Yes/No buttons. Shown with ShowDialog, it returns Yes or No
 * from the button pressed. The caller then reads AutoReconnect to learn the checkbox state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.DbAccess
{
    /// <summary>
    /// Asks whether to reconnect after the connection to an analyzer was lost. Yes means
    /// reconnect; AutoReconnect tells whether later losses may reconnect without asking.
    /// </summary>
    public class ReconnectionDlg : Form
    {
        private Label _lblMessage;
        private CheckBox _chkAutoReconnect;
        private Button _btnYes;
        private Button _btnNo;

        public ReconnectionDlg(string ipAddress)
        {
            _lblMessage = new Label();
            _lblMessage.Location = new Point(18, 18);
            _lblMessage.Size = new Size(283, 30);
            _lblMessage.Text = "The connection to " + ipAddress + " was lost. Do you want to reconnect?";

            _chkAutoReconnect = new CheckBox();
            _chkAutoReconnect.Location = new Point(18, 56);
            _chkAutoReconnect.Size = new Size(283, 20);
            _chkAutoReconnect.Text = "Reconnect automatically from now on";

            _btnYes = new Button();
            _btnYes.Location = new Point(78, 88);
            _btnYes.Size = new Size(75, 23);
            _btnYes.Text = "Yes";
            // Because the button has a DialogResult, a click closes a modal dialog and returns Yes
            // without any Click handler; No below works the same way.
            _btnYes.DialogResult = DialogResult.Yes;

            _btnNo = new Button();
            _btnNo.Location = new Point(168, 88);
            _btnNo.Size = new Size(75, 23);
            _btnNo.Text = "No";
            _btnNo.DialogResult = DialogResult.No;

            Controls.Add(_lblMessage);
            Controls.Add(_chkAutoReconnect);
            Controls.Add(_btnYes);
            Controls.Add(_btnNo);
            // Enter presses Yes and Escape presses No, so closing the dialog from the keyboard
            // gives the same results as clicking the buttons.
            AcceptButton = _btnYes;
            CancelButton = _btnNo;
            ClientSize = new Size(317, 127);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Analyzer Connection";
        }

        /// <summary>
        /// Whether the user chose to reconnect automatically after later losses.
        /// </summary>
        public bool AutoReconnect
        {
            // The property reads the checkbox directly, so it reports the box whether the user
            // answered Yes or No; read it after ShowDialog returns.
            get { return _chkAutoReconnect.Checked; }
        }
    }
}
