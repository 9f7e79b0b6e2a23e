using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// The edit dialog of the front panel: a title and up to three labelled values, each shown in
    /// its format ("F0".."F4" numbers with that many decimals, "STR" text, "PSWD" hidden text, null
    /// the value's own text) and read back as a number (GetAttributeN) or as text
    /// (GetAttributeNasString). OK or Enter accepts, Cancel or Escape drops.
    /// </summary>
    public class HMIEditBox : Form
    {
        protected LocalHMIForm _localHMIForm;
        private Label _title = new Label();
        protected Label[] _labels = new Label[3];
        protected TextBox[] _texts = new TextBox[3];
        private string[] _formats = new string[3];
        private string[] _initial = new string[3];
        private Button _btnOK = new Button();
        private Button _btnCancel = new Button();

        public HMIEditBox(LocalHMIForm localHMIForm)
        {
            _localHMIForm = localHMIForm;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 190);
            BackColor = localHMIForm.Colorltblue;
            Font = new Font(FontFamily.GenericSansSerif, 10f);

            _title.SetBounds(10, 8, 400, 24);
            _title.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(_title);
            for (int i = 0; i < 3; i++)
            {
                _labels[i] = new Label();
                _labels[i].SetBounds(10, 40 + i * 32, 190, 24);
                _texts[i] = new TextBox();
                _texts[i].SetBounds(210, 38 + i * 32, 200, 24);
                _texts[i].TabIndex = i;
                Controls.Add(_labels[i]);
                Controls.Add(_texts[i]);
            }
            _btnOK.Text = localHMIForm.HMIText.GetScreenText(ScreenID.Common, (int)CommonText.OK_button_text);
            _btnOK.DialogResult = DialogResult.OK;
            _btnOK.SetBounds(210, 145, 95, 32);
            _btnOK.TabIndex = 3;
            _btnCancel.Text = localHMIForm.HMIText.GetScreenText(ScreenID.Common, (int)CommonText.Cancel_button_text);
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.SetBounds(315, 145, 95, 32);
            _btnCancel.TabIndex = 4;
            Controls.Add(_btnOK);
            Controls.Add(_btnCancel);
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;
        }

        public void SetupTitle(string title)
        {
            _title.Text = title ?? string.Empty;
        }

        public void SetupAttributes(string label1, object value1, string format1)
        {
            SetupAttributes(label1, value1, format1, null, null, null, null, null, null);
        }

        public void SetupAttributes(string label1, object value1, string format1, string label2, object value2, string format2)
        {
            SetupAttributes(label1, value1, format1, label2, value2, format2, null, null, null);
        }

        public void SetupAttributes(string label1, object value1, string format1, string label2, object value2, string format2,
            string label3, object value3, string format3)
        {
            SetupAttribute(0, label1, value1, format1);
            SetupAttribute(1, label2, value2, format2);
            SetupAttribute(2, label3, value3, format3);
        }

        protected void SetupAttribute(int index, string label, object value, string format)
        {
            bool used = label != null;
            _labels[index].Visible = used;
            _texts[index].Visible = used;
            _texts[index].ReadOnly = false;
            _formats[index] = format;
            _labels[index].Text = label ?? string.Empty;
            _texts[index].UseSystemPasswordChar = format == "PSWD";
            _texts[index].Text = used ? FormatValue(value, format) : string.Empty;
            _initial[index] = _texts[index].Text;
        }

        private static string FormatValue(object value, string format)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;
            if (IsNumberFormat(format))
            {
                double number;
                if (double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ||
                    double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                {
                    return number.ToString(format, CultureInfo.InvariantCulture);
                }
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static bool IsNumberFormat(string format)
        {
            return format != null && format.Length == 2 && format[0] == 'F' && char.IsDigit(format[1]);
        }

        public DialogResult DoModal()
        {
            // The first value takes the keys when the box shows (Focus does nothing while it is hidden).
            ActiveControl = _texts[0];
            _texts[0].SelectAll();
            DialogResult result = ShowDialog(_localHMIForm);
            // The keys go back to the front panel (focus it: activating it needs a window manager under X11).
            _localHMIForm.Focus();
            return result;
        }

        /// <summary>
        /// The entered number (a comma counts as the decimal point); text that is no number gives
        /// back the value the box was set up with, so nothing changes.
        /// </summary>
        protected double GetAttribute(int index)
        {
            double number;
            if (double.TryParse(GetAttributeAsString(index).Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ||
                double.TryParse(_initial[index], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return 0;
        }

        protected string GetAttributeAsString(int index)
        {
            return _texts[index].Text;
        }

        public double GetAttribute1() { return GetAttribute(0); }
        public double GetAttribute2() { return GetAttribute(1); }
        public double GetAttribute3() { return GetAttribute(2); }
        public string GetAttribute1asString() { return GetAttributeAsString(0); }
        public string GetAttribute2asString() { return GetAttributeAsString(1); }
        public string GetAttribute3asString() { return GetAttributeAsString(2); }
    }

    /// <summary>
    /// Flow adjustment of a pressure controller: from the measured flow at the present pressure
    /// and the flow wanted, the pressure that gives it, taking flow as proportional to pressure.
    /// The third value shows that pressure and is what GetAttribute3 returns.
    /// </summary>
    public class HMIFlowBox : HMIEditBox
    {
        private float _pressure;

        public HMIFlowBox(LocalHMIForm localHMIForm)
            : base(localHMIForm)
        {
            _texts[0].TextChanged += new EventHandler(OnFlowChanged);
            _texts[1].TextChanged += new EventHandler(OnFlowChanged);
        }

        public void SetupAttributes(string label1, object value1, string format1, string label2, object value2, string format2,
            PressureUnits units, float pressure, string label3)
        {
            _pressure = pressure;
            SetupAttributes(label1, value1, format1, label2, value2, format2, label3 + " (" + units.ToString() + ")", pressure, "F2");
            _texts[2].ReadOnly = true;
            OnFlowChanged(this, EventArgs.Empty);
        }

        private void OnFlowChanged(object sender, EventArgs e)
        {
            double measured, desired;
            if (double.TryParse(_texts[0].Text.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out measured) &&
                double.TryParse(_texts[1].Text.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out desired) &&
                measured > 0)
            {
                _texts[2].Text = (_pressure * desired / measured).ToString("F2", CultureInfo.InvariantCulture);
            }
            else
            {
                _texts[2].Text = _pressure.ToString("F2", CultureInfo.InvariantCulture);
            }
        }
    }
}
