/*
 * Shows a login dialog whose text boxes and check boxes are data-bound to its own Username,
 * Password, RememberUsername and RememberPassword properties, so callers set those properties
 * before showing it and read them back after it closes. The controls are built in OnLoad rather
 * than in the constructor. They are stacked top to bottom with a running offset, and the form's
 * height is then trimmed to end just below the buttons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace Siemens.MelveTra.GC.DbAccess
{
    public class LoginDlg : Form
    {
        private TextBox _txtUsername;
        private TextBox _txtPassword;

        /// <summary>
        /// Makes the password focus in OnActivated happen only on the first activation, so
        /// switching back to the dialog later does not reselect text the user is typing.
        /// </summary>
        private bool activatedOnce;

        public LoginDlg()
        {
            Text = "Analyzer Login - 255.255.255.255";
            Width = 255;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            int top = 10;
            int left = 10;

            // Leaves a 10-pixel margin on each side of the client area.
            int width = ClientSize.Width - left * 2;

            Label label = new Label();
            label.Text = "Username";
            label.Width = width;
            label.Top = top;
            label.TextAlign = ContentAlignment.TopLeft;
            // The label sits 3 pixels left of the box and overlaps it vertically by 7 pixels, so
            // its text lines up close above the box's text.
            label.Left = left - 3;
            top += label.Height - 7;

            _txtUsername = new TextBox();
            _txtUsername.Width = width;
            _txtUsername.Top = top;
            _txtUsername.Left = left;
            // With the default update mode, Username is written when the box validates, such as on
            // losing focus, not on each keystroke.
            _txtUsername.DataBindings.Add("Text", this, "Username");
            Controls.Add(_txtUsername);
            Controls.Add(label);

            top += _txtUsername.Height + 10;
            label = new Label();
            label.Text = "Password";
            label.Width = width;
            label.Top = top;
            label.Left = left - 3;
            top += label.Height - 7;

            _txtPassword = new TextBox();
            _txtPassword.PasswordChar = '*';
            _txtPassword.Width = width;
            _txtPassword.Top = top;
            _txtPassword.Left = left;
            _txtPassword.DataBindings.Add("Text", this, "Password");
            Controls.Add(_txtPassword);
            Controls.Add(label);

            top += _txtPassword.Height + 6;
            CheckBox chkRememberUsername = new CheckBox();
            chkRememberUsername.Text = "Remember username";
            chkRememberUsername.Width = width;
            chkRememberUsername.Top = top;
            chkRememberUsername.Left = left;
            // OnPropertyChanged writes RememberUsername as soon as the box is clicked, not when it
            // later validates.
            chkRememberUsername.DataBindings.Add("Checked", this, "RememberUsername", false, DataSourceUpdateMode.OnPropertyChanged);
            Controls.Add(chkRememberUsername);
            top += chkRememberUsername.Height;

            CheckBox chkRememberPassword = new CheckBox();
            chkRememberPassword.Text = "Remember password";
            chkRememberPassword.Width = width;
            chkRememberPassword.Top = top;
            chkRememberPassword.Left = left;
            chkRememberPassword.DataBindings.Add("Checked", this, "RememberPassword", false, DataSourceUpdateMode.OnPropertyChanged);
            // The Enabled state of this box is taken from RememberUsername, and disabling it does
            // not clear RememberPassword.
            chkRememberPassword.DataBindings.Add("Enabled", this, "RememberUsername", false, DataSourceUpdateMode.OnPropertyChanged);
            Controls.Add(chkRememberPassword);
            top += chkRememberPassword.Height + 6;

            Button cmdOk = new Button();
            cmdOk.Text = "&OK";
            cmdOk.Width = 60;
            cmdOk.Height = 25;
            cmdOk.Top = top;
            // Centres the pair of buttons: two 60-pixel buttons plus the 10-pixel gap between them
            // take 130 pixels, and half of what remains goes to the left.
            cmdOk.Left = (ClientSize.Width - cmdOk.Width * 2 - 10) / 2;
            cmdOk.DialogResult = DialogResult.OK;
            Controls.Add(cmdOk);

            Button cmdCancel = new Button();
            cmdCancel.Text = "&Cancel";
            cmdCancel.Width = cmdOk.Width;
            cmdCancel.Height = cmdOk.Height;
            cmdCancel.Top = cmdOk.Top;
            cmdCancel.Left = cmdOk.Right + 10;
            cmdCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(cmdCancel);

            // Only the height changes, ending 10 pixels below the buttons.
            ClientSize = new Size(ClientSize.Width, cmdOk.Bottom + 10);
            // Enter presses OK and Esc presses Cancel, and each button's DialogResult closes the
            // dialog with that result.
            this.AcceptButton = cmdOk;
            this.CancelButton = cmdCancel;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // If the caller supplied a username, the user only needs to type the password.
            if (!string.IsNullOrEmpty(Username) 
                && !activatedOnce)
            {
                _txtPassword.Focus();
                _txtPassword.SelectAll();
                activatedOnce = true;
            }
        }

        public string Username
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public bool RememberUsername
        {
            get;
            set;
        }

        public bool RememberPassword
        {
            get;
            set;
        }
    }
}
