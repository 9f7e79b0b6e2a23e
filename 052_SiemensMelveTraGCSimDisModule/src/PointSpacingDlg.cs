/*
 * Shows a dialog for the spacing of the points and the initial and final boiling points. The
 * constructor sets the defaults, and OnLoad binds the controls to those properties. Because the
 * bindings use OnPropertyChanged, the properties follow the controls as the user edits. The caller
 * reads the properties after ShowDialog returns OK. The properties do not raise PropertyChanged,
 * so setting them after OnLoad does not update the controls.
 */
using System;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// Asks how the boiling point results are respaced: the percent-off spacing between points and
    /// whether the initial (0.5 %) and final (99.5 %) boiling points are included.
    /// </summary>
    public class PointSpacingDlg : DialogBase
    {
        private readonly NumericTextBox _txtPointSpacing = new NumericTextBox();

        public PointSpacingDlg()
        {
            Text = "Point Spacing";
            // These values are the defaults the caller gets unless it sets the properties before
            // showing the dialog: both end points included and a spacing of 1 % off.
            UseInitialBoilingPoint = true;
            UseFinalBoilingPoint = true;
            PointSpacing = 1;
        }

        public bool UseInitialBoilingPoint { get; set; }

        public bool UseFinalBoilingPoint { get; set; }

        /// <summary>Spacing between the points, in percent off.</summary>
        public double PointSpacing { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Panel panelSpacing = new Panel();
            Controls.Add(panelSpacing);

            Label labelSpacing = new Label();
            labelSpacing.Text = "Point spacing (% off):";
            labelSpacing.AutoSize = true;
            // StackChildFromLeft sets only Left, so this offset of 2 pixels keeps the label lower
            // than the text box, which stays at Top 0.
            labelSpacing.Top = 2;
            panelSpacing.Controls.Add(labelSpacing);

            _txtPointSpacing.Width = 70;
            _txtPointSpacing.AllowNegative = false;
            // Formatting is enabled, so the text is converted to and from double. Text that cannot
            // be converted leaves PointSpacing at its last valid value.
            _txtPointSpacing.DataBindings.Add("Text", this, "PointSpacing", true, DataSourceUpdateMode.OnPropertyChanged);
            panelSpacing.Controls.Add(_txtPointSpacing);

            // Places the controls left to right in the order they were added: the label, then the
            // text box 5 pixels after it.
            panelSpacing.StackChildFromLeft(0, 5);
            panelSpacing.AutoClientSize(0, 0, 0, 0);

            CheckBox chkInitial = new CheckBox();
            chkInitial.Text = "Include &initial boiling point (0.5 %)";
            chkInitial.AutoSize = true;
            chkInitial.DataBindings.Add("Checked", this, "UseInitialBoilingPoint", false, DataSourceUpdateMode.OnPropertyChanged);
            Controls.Add(chkInitial);

            CheckBox chkFinal = new CheckBox();
            chkFinal.Text = "Include &final boiling point (99.5 %)";
            chkFinal.AutoSize = true;
            chkFinal.DataBindings.Add("Checked", this, "UseFinalBoilingPoint", false, DataSourceUpdateMode.OnPropertyChanged);
            Controls.Add(chkFinal);

            Panel panelButtons = new Panel();
            Controls.Add(panelButtons);

            Button btnOK = new Button();
            btnOK.Text = "&OK";
            btnOK.FlatStyle = FlatStyle.System;
            btnOK.DialogResult = DialogResult.OK;
            panelButtons.Controls.Add(btnOK);

            Button btnCancel = new Button();
            btnCancel.Text = "&Cancel";
            btnCancel.FlatStyle = FlatStyle.System;
            btnCancel.DialogResult = DialogResult.Cancel;
            panelButtons.Controls.Add(btnCancel);

            // The buttons are given equal widths before stacking, so StackChildFromLeft spaces
            // them by their final widths.
            btnCancel.MakeSameWidthMax(btnOK);
            panelButtons.StackChildFromLeft(0, 5);
            panelButtons.AutoClientSize(0, 0, 0, 0);

            // Stacks the controls in the order they were added: the spacing row, the two check
            // boxes, then the buttons. They start 10 pixels down and are 10 pixels apart.
            this.StackChildFromTop(10, 10);
            // All children are still at Left 0 here, so the client width is the widest child plus
            // 20 on each side. For example, a widest child of 200 pixels gives a client width of
            // 240.
            this.AutoClientSize(20, 10, 20, 10);
            // Runs after sizing and before centring. Centring last is what moves the button row
            // back from 20. In the example, a button row 160 pixels wide ends at Left (240 - 160)
            // / 2 = 40.
            this.AlignChildLeft(20);
            panelButtons.CenterInControlHorizontal(this);

            // Enter clicks OK and Esc clicks Cancel. Each button's DialogResult closes the dialog
            // with that result.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
