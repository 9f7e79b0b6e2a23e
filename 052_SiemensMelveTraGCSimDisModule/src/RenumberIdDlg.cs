/*
 * Modal dialog that asks for the ID from which renumbering starts, with a lower bound given by the
 * caller. The numeric box is bound two-way to StartId, and each new value below the bound shows an
 * error icon on the box and disables OK, while a valid value clears both. Controls are created as
 * fields, so the constructors can already set the validation state, but they are added and laid
 * out only in OnLoad.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CustomControl;
using Common;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class RenumberIdDlg : DialogBase
    {
        NumericUpDown _txtStartId = new NumericUpDown();
        Button _btnOK = new Button();
        ErrorProvider _errorProvider = new ErrorProvider();
        /// <summary>
        /// Backing value for StartId; a value below the lowest allowed ID is still stored, with OK
        /// disabled rather than the value refused.
        /// </summary>
        int _startId;

        /// <summary>
        /// Lowest possible start ID
        /// </summary>
        int _lowestStartId;

        public RenumberIdDlg(string title, int lowestStartId)
        {
            Text = title;
            _lowestStartId = lowestStartId;
            StartId = lowestStartId;
        }

        /// <summary>
        /// Presets a start ID; a value below lowestStartId goes through the same check in the
        /// StartId setter as typed input.
        /// </summary>
        public RenumberIdDlg(string title, int lowestStartId, int startId)
        {
            Text = title;
            _lowestStartId = lowestStartId;
            StartId = startId;
        }

       public int StartId
       {
            get
            {
                return _startId;
            }
            set
            {
                if (value != _startId)
                {
                    // The error text doubles as the validity flag: empty means valid, which clears
                    // the icon via SetError and enables OK.
                    string error = string.Empty;
                    if (value < _lowestStartId)
                    {
                        error = string.Format("Start ID must be equal or greater than {0}.", _lowestStartId);
                    }
                    _errorProvider.SetError(_txtStartId, error);
                    _btnOK.Enabled = String.IsNullOrEmpty(error);
                    _startId = value;
                    // The notification lets the Text binding set up in OnLoad refresh the box when
                    // StartId is changed from code.
                    OnPropertyChanged("StartId");
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Create "Range"
            Panel panelCutRange = new Panel();
            Controls.Add(panelCutRange);

            Label labelStart = new Label();
            labelStart.Text = "Renumber starting with ID:";
            labelStart.AutoSize = true;
            labelStart.Top = 2;
            panelCutRange.Controls.Add(labelStart);

            _txtStartId.Width = 70;
            // Minimum keeps its default, so values below _lowestStartId can still be entered and
            // are caught by the StartId setter instead.
            _txtStartId.Maximum = int.MaxValue;
            _txtStartId.Margin = new Padding(0);
            // OnPropertyChanged pushes each change of the box's Text into StartId at once rather
            // than on validation, so OK is enabled or disabled while the user types.
            _txtStartId.DataBindings.Add("Text", this, "StartId",true,DataSourceUpdateMode.OnPropertyChanged);

            panelCutRange.Controls.Add(_txtStartId);
            _errorProvider.SetIconPadding(_txtStartId, -_errorProvider.Icon.Width*2 - 3); // error icon is drawn to the left and right of the control
          
            panelCutRange.StackChildFromLeft();
            panelCutRange.AutoClientSize(0, 0, 0, 0);

            // Create buttons
            Panel panelButtons = new Panel();
            Controls.Add(panelButtons);

            _btnOK.Text = "&OK";
            _btnOK.FlatStyle = FlatStyle.System;
            _btnOK.DialogResult = DialogResult.OK;
            panelButtons.Controls.Add(_btnOK);

            Button btnCancel = new Button();
            btnCancel.Text = "&Cancel";
            btnCancel.FlatStyle = FlatStyle.System;
            btnCancel.DialogResult = DialogResult.Cancel;
            panelButtons.Controls.Add(btnCancel);

            btnCancel.MakeSameWidthMax(_btnOK);
            panelButtons.StackChildFromLeft(0, 5);
            panelButtons.AutoClientSize(0, 0, 0, 0);

            // Sizing the form comes before alignment and centering so those steps work against its
            // final client size.
            this.StackChildFromTop(10, 10);
            int lr = 20;
            int tb = 10;
            this.AutoClientSize(lr, 10, lr, tb);

            this.AlignChildLeft(lr);
            panelButtons.CenterInControlHorizontal(this);

            AcceptButton = _btnOK;
            CancelButton = btnCancel;
            // Focusing and selecting the whole text lets the user overwrite the proposed start ID
            // by typing straight away.
            _txtStartId.Focus();
            _txtStartId.Select(0, _txtStartId.Text.Length);
        }
    }
}
