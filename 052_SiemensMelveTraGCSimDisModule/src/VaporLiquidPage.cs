/*
 * Builds a settings page for four V/L calculations, three in a computer method group and one in a
 * linear equation group, and shows each computed result beside its inputs. OnLoad creates the
 * controls once and then calls UpdateData, which binds the check boxes, ID boxes and name boxes to
 * SimDisView.VaporLiquidMethod. UpdateData clears old bindings first, so it can run again to
 * follow a new method object. The result labels bind to the page's own VL4, VL20, VL45 and VL20L
 * properties, which read the matching chromatogram's result on each call. The overrides for unit
 * change, chromatogram load and analysis completion raise a blanket property change so that those
 * labels refresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using System.Linq;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class VaporLiquidPage : SimDisPageBase
    {
        #region Window Controls
        /// <summary>
        /// Created once in UpdateData and repointed at the current VaporLiquidMethod on each call.
        /// Only the four ID boxes bind through it, which places them under the error provider.
        /// </summary>
        private BindingSource _bsVaporLiquidMethod;
        private CheckBox _chkVL4Calc = new CheckBox();
        private NumericTextBox _txtVL4ID = new NumericTextBox();
        private TextBox _txtVL4Name = new TextBox();
        private CheckBox _chkVL20Calc = new CheckBox();
        private NumericTextBox _txtVL20ID = new NumericTextBox();
        private TextBox _txtVL20Name = new TextBox();
        private CheckBox _chkVL45Calc = new CheckBox();
        private NumericTextBox _txtVL45ID = new NumericTextBox();
        private TextBox _txtVL45Name = new TextBox();
        private CheckBox _chkVL20LCalc = new CheckBox();
        private NumericTextBox _txtVL20LID = new NumericTextBox();
        private TextBox _txtVL20LName = new TextBox();
        /// <summary>
        /// Created on the first UpdateData call; it shows errors for the bindings made through
        /// _bsVaporLiquidMethod.
        /// </summary>
        private ErrorProvider _errorProvider;
        #endregion

        #region Methods
        /// <summary>
        /// Builds the whole layout on load and binds it at the end. Controls kept in fields are
        /// created with the page, while labels and panels are locals that are reached afterwards
        /// only through their bindings.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A top-down, non-wrapping, auto-sized flow keeps the two group boxes stacked and lets
            // them grow with their tables.
            var flowLayoutPanel = new FlowLayoutPanel();
            flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel.WrapContents = false;
            flowLayoutPanel.AutoSize = true;
            this.Controls.Add(flowLayoutPanel);

            // Computer Method
            var grpComputerMethod = new GroupBox();
            grpComputerMethod.Text = "Computer Method";
            grpComputerMethod.AutoSize = true;
            grpComputerMethod.Padding = new Padding(5);
            flowLayoutPanel.Controls.Add(grpComputerMethod);

            // Three rows, one for each computed value, and six columns: check box, ID label, ID
            // box, name label, name box and result label.
            var tableLayoutPanelV = new TableLayoutPanel();
            tableLayoutPanelV.RowCount = 3;
            tableLayoutPanelV.ColumnCount = 6;
            tableLayoutPanelV.Dock = DockStyle.Fill;
            tableLayoutPanelV.AutoSize = true;
            grpComputerMethod.Controls.Add(tableLayoutPanelV);
            
            // V/L 4
            _chkVL4Calc.Text = "V/L 4";
            _chkVL4Calc.AutoSize = true;
            tableLayoutPanelV.Controls.Add(_chkVL4Calc, 0, 0);
            var lblVL4ID = new Label();
            lblVL4ID.Text = "ID:";
            lblVL4ID.AutoSize = true;
            lblVL4ID.TextAlign = ContentAlignment.BottomRight;
            lblVL4ID.Margin = new Padding(0, 2, 0, 0);
            // The label's dimming follows the check box directly; the matching ID and name boxes
            // get their Enabled bindings in UpdateData instead.
            lblVL4ID.DataBindings.Add("Enabled", _chkVL4Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL4ID, 1, 0);
            _txtVL4ID.Width = 50;
            _txtVL4ID.AllowDecimal = false;
            tableLayoutPanelV.Controls.Add(_txtVL4ID, 2, 0);
            var lblVL4Name = new Label();
            lblVL4Name.Text = "Name:";
            lblVL4Name.AutoSize = true;
            lblVL4Name.TextAlign = ContentAlignment.BottomRight;
            lblVL4Name.Margin = new Padding(0, 2, 0, 0);
            lblVL4Name.DataBindings.Add("Enabled", _chkVL4Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL4Name, 3, 0);
            _txtVL4Name.Width = 100;
            tableLayoutPanelV.Controls.Add(_txtVL4Name, 4, 0);
            var lblVL4 = new Label();
            // Copies the name box size after its width has been set to 100, so the result label is
            // as wide and as tall as the name box.
            lblVL4.Size = _txtVL4Name.Size;
            lblVL4.Margin = new Padding(5, 2, 5, 0);
            lblVL4.Padding = new Padding(5, 0, 5, 0);
            lblVL4.TextAlign = ContentAlignment.MiddleCenter;
            lblVL4.BackColor = SimDisView.ResultColor;
            // The text comes from this page's VL4 property, which is recomputed every time the
            // binding reads it; the blanket property change raised by the overrides below makes it
            // read again.
            lblVL4.DataBindings.Add("Text", this, "VL4", false, DataSourceUpdateMode.OnPropertyChanged);
            // The result is hidden, not just dimmed, while its calculation is switched off.
            lblVL4.DataBindings.Add("Visible", _chkVL4Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL4, 5, 0);

            // V/L 20
            _chkVL20Calc.Text = "V/L 20";
            _chkVL20Calc.AutoSize = true;
            tableLayoutPanelV.Controls.Add(_chkVL20Calc, 0, 1);
            var lblVL20ID = new Label();
            lblVL20ID.Text = "ID:";
            lblVL20ID.AutoSize = true;
            lblVL20ID.TextAlign = ContentAlignment.BottomRight;
            lblVL20ID.Margin = new Padding(0, 2, 0, 0);
            lblVL20ID.DataBindings.Add("Enabled", _chkVL20Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL20ID, 1, 1);
            _txtVL20ID.Width = 50;
            _txtVL20ID.AllowDecimal = false;
            tableLayoutPanelV.Controls.Add(_txtVL20ID, 2, 1);
            var lblVL20Name = new Label();
            lblVL20Name.Text = "Name:";
            lblVL20Name.AutoSize = true;
            lblVL20Name.TextAlign = ContentAlignment.BottomRight;
            lblVL20Name.Margin = new Padding(0, 2, 0, 0);
            lblVL20Name.DataBindings.Add("Enabled", _chkVL20Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL20Name, 3, 1);
            _txtVL20Name.Width = 100;
            tableLayoutPanelV.Controls.Add(_txtVL20Name, 4, 1);
            var lblVL20 = new Label();
            lblVL20.Size = _txtVL20Name.Size;
            lblVL20.Margin = new Padding(5, 2, 5, 0);
            lblVL20.Padding = new Padding(5, 0, 5, 0);
            lblVL20.TextAlign = ContentAlignment.MiddleCenter;
            lblVL20.BackColor = SimDisView.ResultColor;
            lblVL20.DataBindings.Add("Text", this, "VL20", false, DataSourceUpdateMode.OnPropertyChanged);
            lblVL20.DataBindings.Add("Visible", _chkVL20Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL20, 5, 1);

            // V/L 45
            _chkVL45Calc.Text = "V/L 45";
            _chkVL45Calc.AutoSize = true;
            tableLayoutPanelV.Controls.Add(_chkVL45Calc, 0, 2);
            var lblVL45ID = new Label();
            lblVL45ID.Text = "ID:";
            lblVL45ID.AutoSize = true;
            lblVL45ID.TextAlign = ContentAlignment.BottomRight;
            lblVL45ID.Margin = new Padding(0, 2, 0, 0);
            lblVL45ID.DataBindings.Add("Enabled", _chkVL45Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL45ID, 1, 2);
            _txtVL45ID.Width = 50;
            _txtVL45ID.AllowDecimal = false;
            tableLayoutPanelV.Controls.Add(_txtVL45ID, 2, 2);
            var lblVL45Name = new Label();
            lblVL45Name.Text = "Name:";
            lblVL45Name.AutoSize = true;
            lblVL45Name.TextAlign = ContentAlignment.BottomRight;
            lblVL45Name.Margin = new Padding(0, 2, 0, 0);
            lblVL45Name.DataBindings.Add("Enabled", _chkVL45Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL45Name, 3, 2);
            _txtVL45Name.Width = 100;
            tableLayoutPanelV.Controls.Add(_txtVL45Name, 4, 2);
            var lblVL45 = new Label();
            lblVL45.Size = _txtVL45Name.Size;
            lblVL45.Margin = new Padding(5, 2, 5, 0);
            lblVL45.Padding = new Padding(5, 0, 5, 0);
            lblVL45.TextAlign = ContentAlignment.MiddleCenter;
            lblVL45.BackColor = SimDisView.ResultColor;
            lblVL45.DataBindings.Add("Text", this, "VL45", false, DataSourceUpdateMode.OnPropertyChanged);
            lblVL45.DataBindings.Add("Visible", _chkVL45Calc, "Checked");
            tableLayoutPanelV.Controls.Add(lblVL45, 5, 2);

            // Linear Equation
            var grpLinearEquation = new GroupBox();
            grpLinearEquation.Text = "Linear Equation Method";
            grpLinearEquation.AutoSize = true;
            grpLinearEquation.Padding = new Padding(5);
            flowLayoutPanel.Controls.Add(grpLinearEquation);

            // Same six-column layout as the computer method table, but with a single row.
            var tableLayoutPanelL = new TableLayoutPanel();
            tableLayoutPanelL.RowCount = 1;
            tableLayoutPanelL.ColumnCount = 6;
            tableLayoutPanelL.Dock = DockStyle.Fill;
            tableLayoutPanelL.AutoSize = true;
            grpLinearEquation.Controls.Add(tableLayoutPanelL);

            // V/L 20L
            _chkVL20LCalc.Text = "V/L 20";
            _chkVL20LCalc.AutoSize = true;
            tableLayoutPanelL.Controls.Add(_chkVL20LCalc, 0, 0);
            var lblVL20LID = new Label();
            lblVL20LID.Text = "ID:";
            lblVL20LID.AutoSize = true;
            lblVL20LID.TextAlign = ContentAlignment.BottomRight;
            lblVL20LID.Margin = new Padding(0, 2, 0, 0);
            lblVL20LID.DataBindings.Add("Enabled", _chkVL20LCalc, "Checked");
            tableLayoutPanelL.Controls.Add(lblVL20LID, 1, 0);
            _txtVL20LID.Width = 50;
            _txtVL20LID.AllowDecimal = false;
            tableLayoutPanelL.Controls.Add(_txtVL20LID, 2, 0);
            var lblVL20LName = new Label();
            lblVL20LName.Text = "Name:";
            lblVL20LName.AutoSize = true;
            lblVL20LName.TextAlign = ContentAlignment.BottomRight;
            lblVL20LName.Margin = new Padding(0, 2, 0, 0);
            lblVL20LName.DataBindings.Add("Enabled", _chkVL20LCalc, "Checked");
            tableLayoutPanelL.Controls.Add(lblVL20LName, 3, 0);
            _txtVL20LName.Width = 100;
            tableLayoutPanelL.Controls.Add(_txtVL20LName, 4, 0);
            var lblVL20L = new Label();
            lblVL20L.Size = _txtVL20LName.Size;
            lblVL20L.Margin = new Padding(5, 2, 5, 0);
            lblVL20L.Padding = new Padding(5, 0, 5, 0);
            lblVL20L.TextAlign = ContentAlignment.MiddleCenter;
            lblVL20L.BackColor = SimDisView.ResultColor;
            lblVL20L.DataBindings.Add("Text", this, "VL20L", false, DataSourceUpdateMode.OnPropertyChanged);
            lblVL20L.DataBindings.Add("Visible", _chkVL20LCalc, "Checked");
            tableLayoutPanelL.Controls.Add(lblVL20L, 5, 0);

            // Bindings are set only now, after every bound control has been created and placed.
            UpdateData();
        }

        /// <summary>
        /// Switching the temperature unit changes both the number and the unit text in the result
        /// labels.
        /// </summary>
        protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            base.OnTemperatureUnitChanged(newTempUnit);
            // An empty property name is the usual INotifyPropertyChanged signal that every
            // property may have changed, so all four result bindings re-read VL4, VL20, VL45 and
            // VL20L.
            OnPropertyChanged("");
        }

        /// <summary>
        /// A newly loaded chromatogram can carry different results, so the result labels are
        /// refreshed.
        /// </summary>
        protected override void OnChromatogramLoaded()
        {
            base.OnChromatogramLoaded();
            OnPropertyChanged("");
        }

        /// <summary>
        /// A completed analysis brings new result values, and the labels re-read them.
        /// </summary>
        protected override void OnAnalysisCompleted()
        {
            base.OnAnalysisCompleted();
            OnPropertyChanged("");
        }        

        /// <summary>
        /// Rebinds every input control to the current SimDisView.VaporLiquidMethod and may run more
        /// than once. Each control's bindings are cleared before new ones are added, because
        /// WinForms rejects a second binding to the same control property.
        /// </summary>
        protected override void UpdateData()
        {
            base.UpdateData();

            if (_bsVaporLiquidMethod == null)
            {
                _bsVaporLiquidMethod = new BindingSource();
            }
            // Repointing the existing source, rather than creating a new one, keeps the error
            // provider attached to the same BindingSource.
            _bsVaporLiquidMethod.DataSource = SimDisView.VaporLiquidMethod;
            
            if (_errorProvider == null)
            {
                _errorProvider = new ErrorProvider(this);
                // A negative padding of the icon width plus 3 pixels moves the error icon from its
                // usual place beside the box to just inside the box's right edge; for example, an
                // icon 16 pixels wide gets a padding of -19.
                _errorProvider.SetIconPadding(_txtVL4ID, -_errorProvider.Icon.Width - 3);
                _errorProvider.SetIconPadding(_txtVL20ID, -_errorProvider.Icon.Width - 3);
                _errorProvider.SetIconPadding(_txtVL45ID, -_errorProvider.Icon.Width - 3);
                _errorProvider.SetIconPadding(_txtVL20LID, -_errorProvider.Icon.Width - 3);
            }
            // Assigned after the icon paddings and on every call, so the provider follows the
            // current binding source.
            _errorProvider.DataSource = _bsVaporLiquidMethod;

            _chkVL4Calc.DataBindings.Clear();
            // Check boxes and name boxes bind straight to the method object, not through the
            // BindingSource, so they are not tied to the error provider that watches
            // _bsVaporLiquidMethod.
            _chkVL4Calc.DataBindings.Add("Checked", SimDisView.VaporLiquidMethod, "VL4Calc", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL4ID.DataBindings.Clear();
            // ID boxes bind through the BindingSource, which lets the error provider mark them.
            // OnPropertyChanged writes each edit back to the model as it is typed, not when focus
            // leaves the box.
            _txtVL4ID.DataBindings.Add("Text", _bsVaporLiquidMethod, "VL4ID", false, DataSourceUpdateMode.OnPropertyChanged);
            // Binds to the check box's Checked, which is itself bound to VL4Calc just above, so
            // the box is enabled and disabled with the model flag.
            _txtVL4ID.DataBindings.Add("Enabled", _chkVL4Calc, "Checked");
            _txtVL4Name.DataBindings.Clear();
            _txtVL4Name.DataBindings.Add("Text", SimDisView.VaporLiquidMethod, "VL4Name", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL4Name.DataBindings.Add("Enabled", _chkVL4Calc, "Checked");

            _chkVL20Calc.DataBindings.Clear();
            _chkVL20Calc.DataBindings.Add("Checked", SimDisView.VaporLiquidMethod, "VL20Calc", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL20ID.DataBindings.Clear();
            // formattingEnabled is true here and in the VL45 row but false for VL4 and VL20L; it
            // decides whether the binding's format and parse handling applies when converting
            // between the value and the text.
            _txtVL20ID.DataBindings.Add("Text", _bsVaporLiquidMethod, "VL20ID", true, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL20ID.DataBindings.Add("Enabled", _chkVL20Calc, "Checked");
            _txtVL20Name.DataBindings.Clear();
            _txtVL20Name.DataBindings.Add("Text", SimDisView.VaporLiquidMethod, "VL20Name", true, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL20Name.DataBindings.Add("Enabled", _chkVL20Calc, "Checked");

            _chkVL45Calc.DataBindings.Clear();
            _chkVL45Calc.DataBindings.Add("Checked", SimDisView.VaporLiquidMethod, "VL45Calc", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL45ID.DataBindings.Clear();
            _txtVL45ID.DataBindings.Add("Text", _bsVaporLiquidMethod, "VL45ID", true, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL45ID.DataBindings.Add("Enabled", _chkVL45Calc, "Checked");
            _txtVL45Name.DataBindings.Clear();
            _txtVL45Name.DataBindings.Add("Text", SimDisView.VaporLiquidMethod, "VL45Name", true, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL45Name.DataBindings.Add("Enabled", _chkVL45Calc, "Checked");

            _chkVL20LCalc.DataBindings.Clear();
            // The linear equation row mirrors the V/L 4 row, including formattingEnabled set to
            // false, but uses its own VL20L properties.
            _chkVL20LCalc.DataBindings.Add("Checked", SimDisView.VaporLiquidMethod, "VL20LCalc", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL20LID.DataBindings.Clear();
            _txtVL20LID.DataBindings.Add("Text", _bsVaporLiquidMethod, "VL20LID", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL20LID.DataBindings.Add("Enabled", _chkVL20LCalc, "Checked");
            _txtVL20LName.DataBindings.Clear();
            _txtVL20LName.DataBindings.Add("Text", SimDisView.VaporLiquidMethod, "VL20LName", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtVL20LName.DataBindings.Add("Enabled", _chkVL20LCalc, "Checked");
        }
        #endregion

        #region Bind Properties
        /// <summary>
        /// Result text for V/L 4 in the computer method group. It is empty when there is no setup
        /// method, no chromatogram has the method's detector, the chromatogram has no SimDis or
        /// Mogas result, or the value compares equal to Constants.RT_NONE.
        /// </summary>
        public string VL4
        {
            get
            {
                string s = string.Empty;

                if (SimDisView.SetupMethod != null)
                {
                    // Looked up again on every read; the getter keeps no cached result.
                    var parentApplication = AnalyzerContext.GetParentApplication(SimDisView.SimDisSetup);
                    // When several chromatograms share the detector ID, the first one in the list
                    // supplies the result.
                    var chromatogram = parentApplication.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == SimDisView.SetupMethod.DetID);
                    if (chromatogram != null 
                        && chromatogram.SimDisResult != null
                        && chromatogram.SimDisResult.MogasResult != null)
                    {
                        string units = SimDisView.SimDisDisplayTemperatureUnitText;
                        // A value that compares equal to Constants.RT_NONE leaves the text empty
                        // instead of showing that number.
                        if (MathEx.DoubleCompare(chromatogram.SimDisResult.MogasResult.VL4, Constants.RT_NONE) != 0)
                        {
                            // Passes the stored value through CelsiusToSimDisDisplayTemperature,
                            // then rounds it to three decimals with Math.Round's default
                            // round-half-to-even, so a converted 2.0625 shows as 2.062 followed by
                            // a space and the unit text.
                            s = string.Format("{0} {1}", Math.Round(SimDisView.CelsiusToSimDisDisplayTemperature(chromatogram.SimDisResult.MogasResult.VL4), 3), units);
                        }
                    }
                }

                return s;
            }
        }

        /// <summary>
        /// Same lookup and formatting as VL4, but reads MogasResult.VL20.
        /// </summary>
        public string VL20
        {
            get
            {
                string s = string.Empty;

                if (SimDisView.SetupMethod != null)
                {
                    var parentApplication = AnalyzerContext.GetParentApplication(SimDisView.SimDisSetup);
                    var chromatogram = parentApplication.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == SimDisView.SetupMethod.DetID);
                    if (chromatogram != null
                        && chromatogram.SimDisResult != null
                        && chromatogram.SimDisResult.MogasResult != null)
                    {
                        string units = SimDisView.SimDisDisplayTemperatureUnitText;
                        if (MathEx.DoubleCompare(chromatogram.SimDisResult.MogasResult.VL20, Constants.RT_NONE) != 0)
                        {
                            s = string.Format("{0} {1}", Math.Round(SimDisView.CelsiusToSimDisDisplayTemperature(chromatogram.SimDisResult.MogasResult.VL20), 3), units);
                        }
                    }
                }

                return s;
            }
        }

        /// <summary>
        /// Same lookup and formatting as VL4, but reads MogasResult.VL45.
        /// </summary>
        public string VL45
        {
            get
            {
                string s = string.Empty;

                if (SimDisView.SetupMethod != null)
                {
                    var parentApplication = AnalyzerContext.GetParentApplication(SimDisView.SimDisSetup);
                    var chromatogram = parentApplication.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == SimDisView.SetupMethod.DetID);
                    if (chromatogram != null 
                        && chromatogram.SimDisResult != null
                        && chromatogram.SimDisResult.MogasResult != null)
                    {
                        string units = SimDisView.SimDisDisplayTemperatureUnitText;
                        if (MathEx.DoubleCompare(chromatogram.SimDisResult.MogasResult.VL45, Constants.RT_NONE) != 0)
                        {
                            s = string.Format("{0} {1}", Math.Round(SimDisView.CelsiusToSimDisDisplayTemperature(chromatogram.SimDisResult.MogasResult.VL45), 3), units);
                        }
                    }
                }

                return s;
            }
        }

        /// <summary>
        /// Same as VL4 but reads MogasResult.VL20L; it feeds the result label in the linear
        /// equation group.
        /// </summary>
        public string VL20L
        {
            get
            {
                string s = string.Empty;

                if (SimDisView.SetupMethod != null)
                {
                    var parentApplication = AnalyzerContext.GetParentApplication(SimDisView.SimDisSetup);
                    var chromatogram = parentApplication.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == SimDisView.SetupMethod.DetID);
                    if (chromatogram != null
                        && chromatogram.SimDisResult != null
                        && chromatogram.SimDisResult.MogasResult != null)
                    {
                        string units = SimDisView.SimDisDisplayTemperatureUnitText;
                        if (MathEx.DoubleCompare(chromatogram.SimDisResult.MogasResult.VL20L, Constants.RT_NONE) != 0)
                        {
                            s = string.Format("{0} {1}", Math.Round(SimDisView.CelsiusToSimDisDisplayTemperature(chromatogram.SimDisResult.MogasResult.VL20L), 3), units);
                        }
                    }
                }

                return s;
            }
        }
        #endregion     
    }
}
