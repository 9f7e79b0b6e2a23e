using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// Looks up a physical property (boiling point, molecular weight or relative density) of a
    /// compound in the property table: the compounds are listed, the one named like the peak is
    /// selected, and OK hands its value on (a boiling point in the SimDis display temperature
    /// unit). OK stays disabled while the selected compound has no value for the property.
    /// </summary>
    public class BoilingPointLookupDlg : DialogBase
    {
        private readonly PropertyType _propertyType;
        private readonly string _name;
        private readonly ListBox _lstCompounds = new ListBox();
        private readonly Label _lblValue = new Label();
        private readonly Button _btnOK = new Button();

        public BoilingPointLookupDlg(PropertyType propertyType, string name)
        {
            _propertyType = propertyType;
            _name = name;
            Text = string.Format("Look up {0}", EnumValueStringConversion.EnumValueToString(propertyType));
        }

        /// <summary>The value of the selected compound.</summary>
        public double PropertyValue { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _lstCompounds.Width = 300;
            _lstCompounds.Height = 240;
            _lstCompounds.Sorted = true;
            // The name list is null when the data file is absent; the list then stays empty.
            var names = PhysicalProperty.NameList ?? new System.Collections.Generic.List<string>();
            _lstCompounds.Items.AddRange(names.Cast<object>().ToArray());
            _lstCompounds.SelectedIndexChanged += (sender, args) => UpdateValue();
            _lstCompounds.DoubleClick += (sender, args) => { if (_btnOK.Enabled) _btnOK.PerformClick(); };
            Controls.Add(_lstCompounds);

            _lblValue.AutoSize = true;
            Controls.Add(_lblValue);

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

            // The compound named like the peak (names compared as the table normalizes them).
            string normalized = PhysicalProperty.NormalizeName(_name ?? string.Empty);
            int index = names.FindIndex(n => PhysicalProperty.NormalizeName(n) == normalized);
            if (index >= 0)
                _lstCompounds.SelectedItem = names[index];
            UpdateValue();

            this.StackChildFromTop(10, 10);
            this.AutoClientSize(10, 10, 10, 10);
            this.AlignChildLeft(10);
            panelButtons.CenterInControlHorizontal(this);

            AcceptButton = _btnOK;
            CancelButton = btnCancel;
        }

        private void UpdateValue()
        {
            double value = 0;
            string compound = _lstCompounds.SelectedItem as string;
            bool found = compound != null && PhysicalProperty.GetValue(_propertyType, compound, out value);
            if (found && _propertyType == PropertyType.BoilingPoint)
                value = SimDisView.CelsiusToSimDisDisplayTemperature(value);
            PropertyValue = found ? value : 0;
            _lblValue.Text = found ? string.Format("{0}: {1}", EnumValueStringConversion.EnumValueToString(_propertyType), value) : "No value for the selected compound.";
            _btnOK.Enabled = found;
        }
    }
}
