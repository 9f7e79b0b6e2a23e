using System;
using System.Windows.Forms;
using Common;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// Calibration page: the calibration method's regular calibration (retention times of the
    /// named peaks against their boiling points) or its laboratory calibration (boiling points
    /// against percent off), chosen by the method's ShowType; the laboratory points can be added,
    /// inserted and deleted, and the regular grid shows all its columns or only the main ones.
    /// </summary>
    public class CalibrationPage : SimDisPageBase
    {
        private RegCalibrationGrid _dgvRegCalibration;
        private LabCalibrationGrid _dgvLabCalibration;
        private FlowLayoutPanel _pnlLabButtons;
        private CheckBox _chkShowAllColumns;

        /// <summary>
        /// True while the laboratory calibration is shown; kept in the calibration method.
        /// </summary>
        public bool UseLabCalibration
        {
            get
            {
                return SimDisView.CalibrationMethod != null && SimDisView.CalibrationMethod.ShowType == SimdisCalibType.eCalLab;
            }
            set
            {
                if (SimDisView.CalibrationMethod != null && UseLabCalibration != value)
                {
                    SimDisView.CalibrationMethod.ShowType = value ? SimdisCalibType.eCalLab : SimdisCalibType.eCalReg;
                    UpdateGridVisibility();
                    OnPropertyChanged("UseLabCalibration");
                }
            }
        }

        public bool ShowAllCalibrationColumns
        {
            get { return Properties.Settings.Default.ShowAllCalibrationColumns; }
            set
            {
                if (Properties.Settings.Default.ShowAllCalibrationColumns != value)
                {
                    Properties.Settings.Default.ShowAllCalibrationColumns = value;
                    RegCalibrationGrid.ShowAllColumns(value);
                    OnPropertyChanged("ShowAllCalibrationColumns");
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            FlowLayoutPanel pnlType = new FlowLayoutPanel() { FlowDirection = FlowDirection.LeftToRight, WrapContents = false, AutoSize = true, Dock = DockStyle.Top };
            Controls.Add(pnlType);

            RadioButton optRegular = new RadioButton() { Text = "&Regular calibration", AutoSize = true };
            optRegular.DataBindings.Add(new BooleanBinding("Checked", this, "UseLabCalibration", true));
            pnlType.Controls.Add(optRegular);

            RadioButton optLab = new RadioButton() { Text = "&Laboratory calibration", AutoSize = true };
            optLab.DataBindings.Add("Checked", this, "UseLabCalibration", false, DataSourceUpdateMode.OnPropertyChanged);
            pnlType.Controls.Add(optLab);

            _chkShowAllColumns = new CheckBox() { Text = "Show all columns", AutoSize = true, Margin = new Padding(20, 3, 3, 3) };
            _chkShowAllColumns.DataBindings.Add("Checked", this, "ShowAllCalibrationColumns", false, DataSourceUpdateMode.OnPropertyChanged);
            pnlType.Controls.Add(_chkShowAllColumns);

            _pnlLabButtons = new FlowLayoutPanel() { FlowDirection = FlowDirection.LeftToRight, AutoSize = true, Dock = DockStyle.Top };
            Controls.Add(_pnlLabButtons);
            // Docked controls lay out from the highest child index, so the buttons go below the
            // type row.
            Controls.SetChildIndex(_pnlLabButtons, 0);

            Button btnAdd = new Button() { Text = "Add", FlatStyle = FlatStyle.System };
            btnAdd.Click += (sender, args) => LabCalibrationGrid.AddRow();
            _pnlLabButtons.Controls.Add(btnAdd);

            Button btnInsert = new Button() { Text = "Insert", FlatStyle = FlatStyle.System };
            btnInsert.Click += (sender, args) => LabCalibrationGrid.InsertRow();
            _pnlLabButtons.Controls.Add(btnInsert);

            Button btnDelete = new Button() { Text = "Delete", FlatStyle = FlatStyle.System };
            btnDelete.Click += (sender, args) => LabCalibrationGrid.DeleteRow();
            btnDelete.DataBindings.Add("Enabled", LabCalibrationGrid, "AllowRemove");
            _pnlLabButtons.Controls.Add(btnDelete);

            // The grids fill what the two top rows leave.
            Controls.SetChildIndex(RegCalibrationGrid, 0);
            Controls.SetChildIndex(LabCalibrationGrid, 0);

            UpdateGridVisibility();
        }

        protected override void UpdateData()
        {
            base.UpdateData();
            OnPropertyChanged("UseLabCalibration");
            UpdateGridVisibility();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Keeps the column choice made on this page.
            Properties.Settings.Default.Save();
            base.OnHandleDestroyed(e);
        }

        private RegCalibrationGrid RegCalibrationGrid
        {
            get
            {
                if (_dgvRegCalibration == null)
                {
                    _dgvRegCalibration = new RegCalibrationGrid();
                    _dgvRegCalibration.Dock = DockStyle.Fill;
                    Controls.Add(_dgvRegCalibration);
                }
                return _dgvRegCalibration;
            }
        }

        private LabCalibrationGrid LabCalibrationGrid
        {
            get
            {
                if (_dgvLabCalibration == null)
                {
                    _dgvLabCalibration = new LabCalibrationGrid();
                    _dgvLabCalibration.Dock = DockStyle.Fill;
                    Controls.Add(_dgvLabCalibration);
                }
                return _dgvLabCalibration;
            }
        }

        /// <summary>Shows the grid of the chosen calibration, and the controls that act on it.</summary>
        private void UpdateGridVisibility()
        {
            if (_pnlLabButtons == null)
                return;
            bool lab = UseLabCalibration;
            LabCalibrationGrid.Visible = lab;
            _pnlLabButtons.Visible = lab;
            RegCalibrationGrid.Visible = !lab;
            _chkShowAllColumns.Visible = !lab;
        }
    }
}
