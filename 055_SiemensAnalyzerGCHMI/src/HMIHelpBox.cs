/*
 * A fixed-size, always-on-top dialog shows help text with a hidden suggested-actions box below it.
 * DoModal shows the dialog modally and starts a timer that closes it with Cancel if OK is not
 * pressed first. Focus then returns to the owning local HMI form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    public class HMIHelpBox : System.Windows.Forms.Form
    {
        private LocalHMIForm _localHMIForm;
        public System.Windows.Forms.TextBox _helpText;
        private System.Windows.Forms.Button _ok;

        private System.Windows.Forms.Timer _boxtimer = new System.Windows.Forms.Timer();
        public System.Windows.Forms.TextBox _actionText;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        private System.Drawing.Size _buttonSize = new System.Drawing.Size(40,20);

        public HMIHelpBox(LocalHMIForm localHMIForm)
        {
            _localHMIForm = localHMIForm;
            this.KeyPreview = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._helpText = new System.Windows.Forms.TextBox();
            this._ok = new System.Windows.Forms.Button();
            this._actionText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _helpText
            // 
            this._helpText.AcceptsReturn = true;
            this._helpText.BackColor = System.Drawing.Color.LightBlue;
            this._helpText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this._helpText.Location = new System.Drawing.Point(3, 22);
            this._helpText.Multiline = true;
            this._helpText.Name = "_helpText";
            this._helpText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._helpText.Size = new System.Drawing.Size(641, 196);
            this._helpText.TabIndex = 0;
            this._helpText.Text = "Help";
            this._helpText.TextChanged += new System.EventHandler(this._helpText_TextChanged);
            // 
            // _ok
            // 
            this._ok.BackColor = System.Drawing.Color.DarkGray;
            this._ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this._ok.ForeColor = System.Drawing.Color.LightCyan;
            this._ok.Location = new System.Drawing.Point(221, 516);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(178, 46);
            this._ok.TabIndex = 0;
            this._ok.TabStop = false;
            this._ok.Text = "OK";
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _actionText
            // 
            this._actionText.AcceptsReturn = true;
            this._actionText.AcceptsTab = true;
            this._actionText.BackColor = System.Drawing.Color.PowderBlue;
            this._actionText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this._actionText.Location = new System.Drawing.Point(3, 248);
            this._actionText.Multiline = true;
            this._actionText.Name = "_actionText";
            this._actionText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._actionText.Size = new System.Drawing.Size(641, 260);
            this._actionText.TabIndex = 2;
            this._actionText.Text = "Actions";
            this._actionText.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Help";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 228);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "Suggested Actions";
            this.label2.Visible = false;
            // 
            // HMIHelpBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(642, 572);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._actionText);
            this.Controls.Add(this._ok);
            this.Controls.Add(this._helpText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HMIHelpBox";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// launches a modal dlg
        /// </summary>
        public DialogResult DoModal()
        {
            // 180000 ms is three minutes. When it expires, the Tick handler disables the timer and
            // sets DialogResult, which ends ShowDialog.
            _boxtimer.Interval = 180000;
            _boxtimer.Enabled = true;
            _boxtimer.Tick += new System.EventHandler(_boxtimer_Tick);
            DialogResult result = ShowDialog();
            _localHMIForm.Focus();
            return result;
        }

        private void _boxtimer_Tick(object sender, System.EventArgs e)
        {
            _boxtimer.Enabled = false;
            DialogResult = DialogResult.Cancel;
        }

        private void _ok_Click(object sender, System.EventArgs e)
        {
            _boxtimer.Enabled = false;
            this.Visible = false;
            // Hiding the actions box and its label again means a later showing starts with only
            // the help text unless a caller makes them visible.
            _actionText.Visible = false;
            label2.Visible = false;
            this.DialogResult = DialogResult.OK;
        }

        private void _helpText_TextChanged(object sender, System.EventArgs e)
        {
        }

    }
}
