/*
 * Builds and binds the Windows Forms page for Reid vapor pressure setup. On load it lays out a
 * group holding the RVP checkbox, the ID and name boxes and a result label, then a toolbar row
 * with "Enable all" and Add/Insert/Delete buttons, with a ReidVaporGrid filling the remaining
 * space. UpdateData binds these controls to SimDisView.ReidVaporMethod through a single
 * BindingSource, so it can run again without stacking bindings. The Rvp property formats the
 * measured value from the chromatogram whose detector matches the setup method, and unit, load and
 * analysis events re-announce it so the bound label refreshes. The _updatingDataGridView flag
 * keeps grid cell edits and the "Enable all" state from feeding back into each other.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

using Common;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class ReidVaporPage : SimDisPageBase
    {
        public ReidVaporPage()
            : base()
        {
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Top-docked and non-wrapping, so the whole group box stays on one row at its natural
            // width.
            var flowLayoutPanel = new FlowLayoutPanel() { FlowDirection = FlowDirection.LeftToRight, WrapContents = false, AutoSize = true, Dock = DockStyle.Top };
            this.Controls.Add(flowLayoutPanel);

            var groupBox = new GroupBox() { Text = "Reid Vapor Pressure", AutoSize = true, Margin = new Padding(0, 3, 3, 3) };
            flowLayoutPanel.Controls.Add(groupBox);

            var flowLayoutPanel2 = new FlowLayoutPanel() { FlowDirection = FlowDirection.LeftToRight, WrapContents = false, AutoSize = true, Dock = DockStyle.Fill };
            groupBox.Controls.Add(flowLayoutPanel2);

            _chkCalcRVP.Text = "&RVP";
            _chkCalcRVP.AutoSize = true;
            flowLayoutPanel2.Controls.Add(_chkCalcRVP);

            var label = new Label() { Text = "&ID:", Margin = new Padding(10, 2, 0, 0), TextAlign = ContentAlignment.BottomRight, AutoSize = true };
            // The captions follow the RVP checkbox, so they grey out together with the ID and name
            // boxes bound in UpdateData.
            label.DataBindings.Add("Enabled", _chkCalcRVP, "Checked");
            flowLayoutPanel2.Controls.Add(label);

            _txtRvpId.Width = 50;
            flowLayoutPanel2.Controls.Add(_txtRvpId);

            var label2 = new Label() { Text = "&Name:", Margin = new Padding(10, 2, 0, 0), TextAlign = ContentAlignment.BottomRight, AutoSize = true };
            label2.DataBindings.Add("Enabled", _chkCalcRVP, "Checked");
            flowLayoutPanel2.Controls.Add(label2);

            flowLayoutPanel2.Controls.Add(_txtRvpName);
            label.Size = _txtRvpName.Size;

            _lblRvp.Margin = new Padding(10, 2, 5, 0);
            _lblRvp.Padding = new Padding(5, 0, 5, 0);
            _lblRvp.TextAlign = ContentAlignment.MiddleCenter;
            // Shaded with the result color to set the computed RVP apart from the editable fields.
            _lblRvp.BackColor = SimDisView.ResultColor;
            flowLayoutPanel2.Controls.Add(_lblRvp);

            var flowLayoutPanel3 = new FlowLayoutPanel() { FlowDirection = FlowDirection.LeftToRight, AutoSize = true, Dock = DockStyle.Top };
            this.Controls.Add(flowLayoutPanel3);
            // Docking runs from the end of the Controls collection toward index 0. Moving the
            // toolbar to index 0 makes it dock after the group panel, so it sits below it.
            this.Controls.SetChildIndex(flowLayoutPanel3, 0);

            _chkEnableAll.Text = "Enable all";
            _chkEnableAll.AutoSize = true;
            _chkEnableAll.Margin = new Padding(6, 4, 0, 0);
            _chkEnableAll.CheckedChanged += new EventHandler(_chkEnableAll_CheckedChanged);
            flowLayoutPanel3.Controls.Add(_chkEnableAll);

            var btnAdd = new Button() { Text = "Add", FlatStyle = FlatStyle.System };
            btnAdd.Click += new EventHandler(btnAdd_Click);
            flowLayoutPanel3.Controls.Add(btnAdd);

            var btnInsert = new Button() { Text = "Insert", FlatStyle = FlatStyle.System };
            btnInsert.Click += new EventHandler(btnInsert_Click);
            flowLayoutPanel3.Controls.Add(btnInsert);

            var btnDelete = new Button() { Text = "Delete", FlatStyle = FlatStyle.System };
            btnDelete.Click += new EventHandler(btnDelete_Click);
            // This is the first read of ReidVaporGrid, which creates the grid and adds it to
            // Controls. Delete is enabled only while the grid's AllowRemove is true.
            btnDelete.DataBindings.Add("Enabled", this.ReidVaporGrid, "AllowRemove");
            flowLayoutPanel3.Controls.Add(btnDelete);

            // The grid is moved to index 0 so it docks last and Fill takes only the space left
            // under the two top panels.
            this.Controls.SetChildIndex(this.ReidVaporGrid, 0);

            // Binding runs only after every control exists, because UpdateData attaches bindings
            // to them.
            UpdateData();
        }


        protected override void OnPressureUnitChanged(PressureUnits newPressUnit)
        {
            base.OnPressureUnitChanged(newPressUnit);

            // The Rvp text includes the unit, so a unit change must re-announce Rvp for the label
            // bound to it.
            OnPropertyChanged("Rvp");
        }


        protected override void OnChromatogramLoaded()
        {
            base.OnChromatogramLoaded();

            OnPropertyChanged("Rvp");
        }


        protected override void OnAnalysisCompleted()
        {
            base.OnAnalysisCompleted();

            OnPropertyChanged("Rvp");
        }


        protected override void UpdateData()
        {
            base.UpdateData();

            // The BindingSource is created once and only its DataSource is swapped. The
            // ErrorProvider and every binding therefore keep pointing at the same source across
            // reloads.
            if (_bsReidVaporMethod == null)
            {
                _bsReidVaporMethod = new BindingSource();
            }
            _bsReidVaporMethod.DataSource = SimDisView.ReidVaporMethod;

            if (_errorProvider == null)
            {
                _errorProvider = new ErrorProvider(this);
                // A negative padding of the icon width plus 3 pixels pulls the error icon back
                // over the ID box instead of placing it beside it.
                _errorProvider.SetIconPadding(_txtRvpId, -_errorProvider.Icon.Width - 3);
            }
            _errorProvider.DataSource = _bsReidVaporMethod;

            #region CheckBox CalcRVP
            // UpdateData can run more than once. Adding a second binding for the same property
            // would throw, so existing bindings are cleared first.
            _chkCalcRVP.DataBindings.Clear();
            // OnPropertyChanged writes the model as soon as the box is toggled rather than waiting
            // for the control to lose focus.
            _chkCalcRVP.DataBindings.Add("Checked", _bsReidVaporMethod, "CalcRVP", false, DataSourceUpdateMode.OnPropertyChanged);
            #endregion


            #region TextBox RvpID
            _txtRvpId.DataBindings.Clear();
            _txtRvpId.DataBindings.Add("Text", _bsReidVaporMethod, "RvpID", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtRvpId.DataBindings.Add("Enabled", _chkCalcRVP, "Checked");
            #endregion


            #region TextBox RvpName
            _txtRvpName.DataBindings.Clear();
            _txtRvpName.DataBindings.Add("Text", _bsReidVaporMethod, "RvpName", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtRvpName.DataBindings.Add("Enabled", _chkCalcRVP, "Checked");
            #endregion


            #region Label Rvp
            _lblRvp.DataBindings.Clear();
            // The text comes from this page's Rvp property, and the label is hidden while RVP
            // calculation is off.
            _lblRvp.DataBindings.Add("Text", this, "Rvp");
            _lblRvp.DataBindings.Add("Visible", _chkCalcRVP, "Checked");
            #endregion


            // Brings the "Enable all" box in line with the rows just bound.
            UpdateEnableAllCheckBox();
        }


        /// <summary>
        /// Lazily creates the grid on first access: it is docked Fill, its CellValueChanged is
        /// hooked, and it is added to Controls. Later reads return the same instance.
        /// </summary>
        private ReidVaporGrid ReidVaporGrid
        {
            get
            {
                if (_dgvRvp == null)
                {
                    _dgvRvp = new ReidVaporGrid();
                    _dgvRvp.Dock = DockStyle.Fill;
                    _dgvRvp.CellValueChanged += new DataGridViewCellEventHandler(DataGridView_CellValueChanged);
                    this.Controls.Add(_dgvRvp);
                }
                return _dgvRvp;
            }
        }


        /// <summary>
        /// Returns an empty string when there is no setup method, no chromatogram for its detector,
        /// or no MogasResult. It shows "0 unit" when RvpID is 0 or the stored value equals RT_NONE.
        /// Otherwise it converts the kPa value for display and rounds to 4 decimals, e.g. 12.345678
        /// becomes "12.3457 unit". The unit text falls back to psig when no settings service is
        /// available.
        /// </summary>
        public String Rvp
        {
            get
            {
                String rvp = String.Empty;

                if (SimDisView.SetupMethod != null)
                {
                    var app = AnalyzerContext.GetParentApplication(SimDisView.SimDisSetup);
                    var chro = app.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == SimDisView.SetupMethod.DetID);
                    if (chro != null && chro.SimDisResult != null && chro.SimDisResult.MogasResult != null)
                    {
                        var rvPressUnit = PressureUnits.ePsig;
                        var appSettings = ServiceManager.GetApplicationSettingsService();
                        if (appSettings != null)
                        {
                            rvPressUnit = appSettings.PressureUnit;
                        }
                        String rvpUnit = DisplayValueConversion.PressureUnitToText(rvPressUnit);
                        if (SimDisView.ReidVaporMethod.RvpID == 0 || MathEx.DoubleCompare(chro.SimDisResult.MogasResult.Rvp, Constants.RT_NONE) == 0)
                        {
                            rvp = String.Format("0 {0}", rvpUnit);
                        }
                        else
                        {
                            rvp = String.Format("{0} {1}", Math.Round(DisplayValueConversion.kPaToDisplayPressure(chro.SimDisResult.MogasResult.Rvp), 4), rvpUnit);
                        }
                    }
                }

                return rvp;
            }
        }


        private void _chkEnableAll_CheckedChanged(object sender, EventArgs e)
        {
            if (SimDisView.ReidVaporMethod != null && SimDisView.ReidVaporMethod.ReidVaporCutArray != null)
            {
                // Rule checking is suspended while every row is toggled, so the rules do not run
                // row by row during the bulk change. It is switched back on afterwards.
                SimDisView.ReidVaporMethod.ReidVaporCutArray.SuppressRuleChecking(true);
                SetAllEnabled(this.ReidVaporGrid, _chkEnableAll.Checked);
                SimDisView.ReidVaporMethod.ReidVaporCutArray.SuppressRuleChecking(false);
            }
        }


        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the first column's edits affect the "Enable all" state, and edits made while
            // the page itself is updating are ignored.
            if (e.ColumnIndex == 0 && !_updatingDataGridView)
            {
                UpdateEnableAllCheckBox();
            }
        }


        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.ReidVaporGrid.AddRow();
        }


        private void btnInsert_Click(object sender, EventArgs e)
        {
            this.ReidVaporGrid.InsertRow();
        }


        private void btnDelete_Click(object sender, EventArgs e)
        {
            this.ReidVaporGrid.DeleteRow();
        }


        /// <summary>
        /// The flag is held for the duration of the CheckState assignment, so cell-change events
        /// raised meanwhile do not call back in here.
        /// </summary>
        private void UpdateEnableAllCheckBox()
        {
            if (!_updatingDataGridView)
            {
                _updatingDataGridView = true;
                _chkEnableAll.CheckState = GetAllEnabled(this.ReidVaporGrid);
                _updatingDataGridView = false;
            }
        }


        private CheckBox _chkCalcRVP = new CheckBox();
        private TextBox _txtRvpId = new TextBox();
        private TextBox _txtRvpName = new TextBox();
        private Label _lblRvp = new Label();
        private CheckBox _chkEnableAll = new CheckBox();

        private ReidVaporGrid _dgvRvp;
        private BindingSource _bsReidVaporMethod;
        private ErrorProvider _errorProvider;
    }
}
