/*
 * Borderless modal message box that sizes itself to its text and button layout and centres itself
 * over the main form's HMI panel. Callers set Text, Font, Buttons and optionally ButtonEnableDelay
 * and ButtonSize, then call DoModal. DoModal lays out the form, can hold OK and Cancel disabled
 * for a delay with a timer, shows the dialog and returns focus to the main form. Button clicks and
 * keypresses close it by setting DialogResult, and OnPaint draws the frame and text and picks
 * which buttons are visible for the current Buttons mode.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Siemens.MelveTra.GC.CustomControl;

namespace Siemens.Analyzer.GC.HMI
{
	public class HMIMessageBox : Form
	{
        public enum HMIMessageBoxButtons
        {
            OK = 0,
            OKCancel = 1,
            Choice = 2,
            None = 3
        }

        private LocalHMIForm _localHMIForm = null;
        private HMIMessageBoxButtons _buttons = HMIMessageBoxButtons.OK;
        private float _textTop;
        private float _textLeft;
        private Size _buttonSize = new Size(40, 20);
        /// <summary>
        /// Milliseconds that OK and Cancel stay disabled after DoModal; zero or less means they are
        /// enabled at once.
        /// </summary>
        private int _buttonEnableDelay = 0;

        public ImageButton _btnOK = new ImageButton();
        public ImageButton _btnCancel = new ImageButton();
        public ImageButton _btnChoice1 = new ImageButton();
        public ImageButton _btnChoice2 = new ImageButton();
        private Timer _buttonEnableTimer = new Timer();
		
        public HMIMessageBox(LocalHMIForm localHMIForm)
        {
            _localHMIForm = localHMIForm;
            // KeyPreview lets OnKeyDown see keys even when a child button has focus.
            this.KeyPreview = true;
            FormBorderStyle = FormBorderStyle.None;
            
            _btnOK.Text = localHMIForm.HMIText.GetScreenText(ScreenID.Common, (int)CommonText.OK_button_text);
            _btnCancel.Text = localHMIForm.HMIText.GetScreenText(ScreenID.Common, (int)CommonText.Cancel_button_text);
            _btnChoice1.Visible = false;
            _btnChoice2.Visible = false;
            _btnOK.Visible = false;
            _btnCancel.Visible = false;
            _btnOK.Width = _buttonSize.Width;
            _btnOK.Height = _buttonSize.Height;
            _btnCancel.Width = _buttonSize.Width;
            _btnCancel.Height = _buttonSize.Height;
            _btnCancel.Click += new EventHandler(this._btnCancel_Click);
            _btnOK.Click += new EventHandler(this._btnOK_Click);
            this.Controls.Add(_btnOK);
            this.Controls.Add(_btnCancel);

            // Choice buttons are sized once from the default 40×20, giving 120×60, and the
            // ButtonSize setter leaves them unchanged. They reuse the OK and Cancel handlers, so
            // the first choice returns OK and the second returns Cancel.
            _btnChoice1.Width = _buttonSize.Width * 3;
            _btnChoice1.Height = _buttonSize.Height * 3;
            _btnChoice2.Width = _buttonSize.Width * 3;
            _btnChoice2.Height = _buttonSize.Height * 3;
            _btnChoice2.Click += new EventHandler(this._btnCancel_Click);
            _btnChoice1.Click += new EventHandler(this._btnOK_Click);
            this.Controls.Add(_btnChoice1);
            this.Controls.Add(_btnChoice2);
            ShowInTaskbar = false;

        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Clearing the delay means a reused box starts with its buttons enabled on the next
            // DoModal unless a new delay is set. Setting DialogResult on a modal form closes it.
            ButtonEnableDelay = 0;
            DialogResult = DialogResult.OK;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            ButtonEnableDelay = 0;
            DialogResult = DialogResult.Cancel;
        }

        private void _buttonEnableTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer stops itself on its first tick, then re-enables both buttons and
            // clears the delay.
            _buttonEnableTimer.Enabled = false;
            ButtonEnableDelay = 0;
            _btnOK.Enabled = true;
            _btnCancel.Enabled = true;
        }

        public DialogResult DoModal()
        {
            // Layout must run before ShowDialog because OnPaint draws the text at the offsets
            // computed there.
            InitFormsSize();

            if (Buttons != HMIMessageBoxButtons.None)
            {
                this._btnOK.Font = this.Font;
                this._btnCancel.Font = this.Font;
                // The delay only applies when buttons are shown; with None nothing is disabled and
                // the timer isn't started.
                if (ButtonEnableDelay > 0)
                {
                    _btnOK.Enabled = false;
                    _btnCancel.Enabled = false;
                    _buttonEnableTimer.Interval = ButtonEnableDelay;
                    _buttonEnableTimer.Tick += new EventHandler(_buttonEnableTimer_Tick);
                    _buttonEnableTimer.Enabled = true;
                }
            }

            // ShowDialog blocks until DialogResult is set, whether by a button click, by OnKeyDown
            // or by other code.
            DialogResult result = base.ShowDialog();
            _localHMIForm.Focus();
            return result;
        }

        public int ButtonEnableDelay
        {
            get { return _buttonEnableDelay; }
            set { _buttonEnableDelay = value; }
        }

        public HMIMessageBoxButtons Buttons
        {
            get { return _buttons; }
            set 
            { 
                _buttons = value;
            }
        }

        /// <summary>
        /// The setter resizes OK and Cancel at once; their positions are recomputed only in
        /// InitFormsSize during the next DoModal.
        /// </summary>
        public Size ButtonSize
        {
            get { return _buttonSize; }
            set 
            { 
                _buttonSize = value;
                _btnOK.Width = _buttonSize.Width;
                _btnOK.Height = _buttonSize.Height;
                _btnCancel.Width = _buttonSize.Width;
                _btnCancel.Height = _buttonSize.Height;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys are ignored while OK is disabled by the enable delay, and in Choice and None
            // modes. 9, NumPad9 or Enter accept.
            if ((Buttons == HMIMessageBoxButtons.OK || Buttons == HMIMessageBoxButtons.OKCancel) && _btnOK.Enabled)
            {
                if (Buttons == HMIMessageBoxButtons.OK || Buttons == HMIMessageBoxButtons.OKCancel)
                {
                    if (e.KeyCode == Keys.NumPad9 || e.KeyCode == Keys.D9 || e.KeyCode == Keys.Return)
                    {
                        DialogResult = DialogResult.OK;
                        return;
                    }
                }
                // Only OKCancel maps F7, Backspace or Escape to Cancel; in OK mode those keys do
                // nothing.
                if (Buttons == HMIMessageBoxButtons.OKCancel)
                {
                    if (e.KeyCode == Keys.F7 || e.KeyCode == Keys.Back || e.KeyCode == Keys.Escape)
                    {
                        DialogResult = DialogResult.Cancel;
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int _lineWidth = 3;
            Pen pen = new Pen(Color.Black, _lineWidth);
            // With a 3-pixel pen, the rectangle is inset by 3 / 2 = 1 pixel and shrunk by 3, so
            // the centred stroke stays inside the client area.
            Rectangle rec = new Rectangle(_lineWidth / 2, _lineWidth / 2, ClientRectangle.Width - _lineWidth, ClientRectangle.Height - _lineWidth);
            e.Graphics.DrawRectangle(pen, rec);
            Brush brush = new SolidBrush(Color.Black);
            e.Graphics.DrawString(Text, Font, brush, _textLeft, _textTop);

            // Visibility is chosen at paint time from Buttons. None hides OK and Cancel and leaves
            // the choice buttons as they are, which is hidden since construction unless an earlier
            // Choice paint showed them.
            switch (Buttons)
            {
                case HMIMessageBoxButtons.OK:
                    _btnOK.Visible = true;
                    _btnCancel.Visible = false;
                    _btnChoice1.Visible = false;
                    _btnChoice2.Visible = false;
                    break;
                case HMIMessageBoxButtons.OKCancel:
                    _btnOK.Visible = true;
                    _btnCancel.Visible = true;
                    _btnChoice1.Visible = false;
                    _btnChoice2.Visible = false;
                    break;
                case HMIMessageBoxButtons.Choice:
                    _btnOK.Visible = false;
                    _btnCancel.Visible = false;
                    _btnChoice1.Visible = true;
                    _btnChoice2.Visible = true;
                    break;
                case HMIMessageBoxButtons.None:
                    _btnOK.Visible = false;
                    _btnCancel.Visible = false;
                    break;
                default:
                    break;
            }

        }

        private void InitFormsSize()
        {
            Graphics g = CreateGraphics();
            SizeF charSizeF = g.MeasureString("A", Font);
            SizeF textSizeF = g.MeasureString(Text, Font);

            // The text starts one "A" width from the left and one "A" height from the top.
            _textTop = charSizeF.Height;
            _textLeft = charSizeF.Width;

            int buttonWidth = 0;
            int buttonHeight = 0;

            switch (Buttons)
            {
                case HMIMessageBoxButtons.OK:
                    buttonWidth = ButtonSize.Width;
                    buttonHeight = ButtonSize.Height;
                    break;
                case HMIMessageBoxButtons.OKCancel:
                    // 2.2 button widths cover two buttons plus a gap of 0.2 widths. This matches
                    // the left offsets of -1.1 and +0.1 widths from the centre set below.
                    buttonWidth = (int)(ButtonSize.Width * 2.2);
                    buttonHeight = ButtonSize.Height;
                    break;
                case HMIMessageBoxButtons.Choice:
                    buttonWidth = (int)(_btnChoice1.Width * 2.2);
                    buttonHeight = _btnChoice1.Height;
                    break;
                default:
                    break;
            }

            // Example: "A" measures 10×16, the text 150×16, OK mode with 40×20 buttons. Then w =
            // max(150, 40) = 150, h = 16 + 20 + 10 = 46, ClientSize = 170×66, OK top = 16 + 20 =
            // 36 and OK left = 85 - 20 = 65. None mode drops both the button height and the gap.
            int w = textSizeF.Width > buttonWidth ? (int)textSizeF.Width : buttonWidth;
            int h = (int)(textSizeF.Height + buttonHeight + (Buttons == HMIMessageBoxButtons.None ? 0 : charSizeF.Width));

            ClientSize = new Size((int)(charSizeF.Width * 2 + w), (int)(charSizeF.Width * 2 + h));
            // Centres the box over _pnlLocalHMI in screen terms: the main form's location, plus
            // the panel's offset, plus half the size difference.
            Location = new Point(_localHMIForm.Location.X + _localHMIForm._pnlLocalHMI.Location.X + (_localHMIForm._pnlLocalHMI.Width - this.ClientSize.Width) / 2,
                _localHMIForm.Location.Y + _localHMIForm._pnlLocalHMI.Location.Y + (_localHMIForm._pnlLocalHMI.Height - this.ClientSize.Height) / 2);
            // Buttons
            switch (Buttons)
            {
                case HMIMessageBoxButtons.OK:
                    _btnOK.Top = (int)(textSizeF.Height + charSizeF.Width * 2);
                    _btnOK.Left = this.ClientSize.Width / 2 - ButtonSize.Width / 2;
                    break;
                case HMIMessageBoxButtons.OKCancel:
                    _btnOK.Top = (int)(textSizeF.Height + charSizeF.Width*2);
                    _btnCancel.Top = _btnOK.Top;
                    _btnOK.Left = (int)(this.ClientSize.Width / 2 - ButtonSize.Width * 1.1);
                    _btnCancel.Left = (int)(this.ClientSize.Width / 2 + ButtonSize.Width * 0.1);
                    break;
                case HMIMessageBoxButtons.Choice:
                    _btnChoice1.Top = (int)(textSizeF.Height + charSizeF.Width*2);
                    _btnChoice2.Top = _btnChoice1.Top;
                    _btnChoice1.Left = (int)(this.ClientSize.Width / 2 - _btnChoice1.Width * 1.1);
                    _btnChoice2.Left = (int)(this.ClientSize.Width / 2 + _btnChoice1.Width * 0.1);
                    break;
                default:
                    break;
            }
            g.Dispose();
        }
		
	}
}
