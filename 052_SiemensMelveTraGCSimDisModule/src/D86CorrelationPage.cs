/*
 * A WinForms page built on SimDisPageBase that edits the D86 correlation settings of the current
 * SimDis method. A radio group is bound both ways to D86CorrelationType, and each change of type
 * runs UpdateControlVisibility, which shows the one grid for that type and enables only the
 * buttons that type supports. The Add, Insert, Delete, Enable all and Renumber handlers all act on
 * the grid of the current type. The result-name text box edits a display form that uses '#', and
 * it is converted to and from the stored name format that uses %s. The updatingDataGridView flag
 * is shared by the refresh code and the event handlers so that the page's own check-box updates do
 * not feed back into the grids.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Common;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class D86CorrelationPage : SimDisPageBase
    {
        #region Private Properties

        /// <summary>
        /// Starts from the type kept in application settings, so the page opens on the last used
        /// type; it is read once when the page is constructed.
        /// </summary>
        private D86CorrelationType _d86CorrelationType = Properties.Settings.Default.
            D86CorrelationType;
        /// <summary>
        /// One BindingSource per grid; each lazy grid getter binds its grid to the matching source,
        /// so data changes reach a grid only through its source.
        /// </summary>
        private BindingSource _bsArcoCorrelation = new BindingSource();
        private BindingSource _bsExxonTemperature = new BindingSource();
        private BindingSource _bsExxonCut = new BindingSource();
        private BindingSource _bsExxonCorrelation = new BindingSource();

        private ArcoCorrelationGrid _dgvArcoCorrelation;
        private ExxonTemperatureGrid _dgvExxonTemperature;
        private ExxonCutGrid _dgvExxonCut;
        private ExxonCorrelationGrid _dgvExxonCorrelation;

        private GroupBox _grpResultDisplayName = new GroupBox();
        private FlowLayoutPanel _pnlBlendConstant = new FlowLayoutPanel();
        private CheckBox _chkEnableAll = new CheckBox();
        private Button _btnRenumberAll = new Button();
        private Button _btnAdd = new Button();
        private Button _btnInsert = new Button();
        private Button _btnDelete = new Button();
        /// <summary>
        /// Reentrancy guard. While UpdateEnableAllCheckBox sets CheckState, this is true, so the
        /// CheckedChanged and CellValueChanged handlers return early instead of writing the state
        /// back into the rows.
        /// </summary>
        private bool updatingDataGridView;
        private DgvNumericTextBoxColumn _dgvcBoilingPoint = new DgvNumericTextBoxColumn();
        #endregion

        #region Event Handlers/Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // InitPage runs after the base load, so the controls are built only once the page is
            // actually loaded rather than in the constructor.
            InitPage();
        }

        protected override void OnChromatogramLoaded()
        {
            //resync boiling point grid before calling base class
            _bsArcoCorrelation.ResetBindings(false);
            // ResetBindings(false) tells the grid to re-read the item values but treats the column
            // schema as unchanged.
            base.OnChromatogramLoaded();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Runs on every show and hide, so the header always picks up the temperature unit that
            // is current at that moment; the "\n" puts the unit on a second header line.
            base.OnVisibleChanged(e);

            //update unit for boiling point column header
            string headerText = string.Format("Boiling Point\n({0})",
                SimDisView.SimDisDisplayTemperatureUnitText);
            _dgvcBoilingPoint.HeaderText = headerText;
        }

        protected override void UpdateData()
        {
            base.UpdateData();
            // The base refresh can change which rows are enabled, so the Enable all box is
            // recomputed afterwards to match.
            UpdateEnableAllCheckBox();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // Writes all application settings to storage when the page's window handle goes away.
            Properties.Settings.Default.Save();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets correlation table type. This is a bindable property.
        /// </summary>
        public D86CorrelationType D86CorrelationType
        {
            get { return _d86CorrelationType; }
            set
            {
                // Assigning the same value does nothing, which stops the two-way radio binding
                // from looping back into the setter.
                if (_d86CorrelationType != value)
                {
                    _d86CorrelationType = value;
                    // The page is reconfigured for the new type before listeners are notified, so
                    // bound controls that re-read properties such as AllowRemove see the grid of
                    // the new type.
                    UpdateControlVisibility();
                    OnPropertyChanged("D86CorrelationType");
                }
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Lazy getter. The first access creates the grid, docks it to fill the page, hooks it up
        /// and binds it to its source. UpdateControlVisibility reads all four grid getters, so the
        /// InitPage call creates every grid on load.
        /// </summary>
        private ArcoCorrelationGrid ArcoCorrelationGrid
        {
            get
            {
                if (_dgvArcoCorrelation == null)
                {
                    _dgvArcoCorrelation = new ArcoCorrelationGrid();
                    _dgvArcoCorrelation.Dock = DockStyle.Fill;
                    _dgvArcoCorrelation.CellValueChanged += DataGridView_CellValueChanged;
                    // Each row count change re-raises AllowRemove, so the Delete button's Enabled
                    // binding reads it again.
                    _dgvArcoCorrelation.RowsAdded += (s, a) =>
                    {
                        OnPropertyChanged("AllowRemove");
                    };
                    _dgvArcoCorrelation.RowsRemoved += (s, a) =>
                    {
                        OnPropertyChanged("AllowRemove");
                    };

                    _dgvArcoCorrelation.DataSource = _bsArcoCorrelation;

                    Controls.Add(_dgvArcoCorrelation);
                    // Index 0 puts the grid at the front of the z-order. WinForms docks controls
                    // from the back forward, so this Fill grid is docked last and takes only the
                    // space left by the top-docked panels.
                    Controls.SetChildIndex(_dgvArcoCorrelation, 0);
                }

                return _dgvArcoCorrelation;
            }
        }

        /// <summary>
        /// Same lazy build as ArcoCorrelationGrid, but for the temperature-point grid and
        /// _bsExxonTemperature.
        /// </summary>
        private ExxonTemperatureGrid ExxonTemperatureGrid
        {
            get
            {
                if (_dgvExxonTemperature == null)
                {
                    _dgvExxonTemperature = new ExxonTemperatureGrid();
                    _dgvExxonTemperature.Dock = DockStyle.Fill;
                    _dgvExxonTemperature.CellValueChanged += DataGridView_CellValueChanged;
                    _dgvExxonTemperature.RowsAdded += (s, a) =>
                    {
                        OnPropertyChanged("AllowRemove");
                    };
                    _dgvExxonTemperature.RowsRemoved += (s, a) =>
                    {
                        OnPropertyChanged("AllowRemove");
                    };

                    _dgvExxonTemperature.DataSource = _bsExxonTemperature;

                    Controls.Add(_dgvExxonTemperature);
                    Controls.SetChildIndex(_dgvExxonTemperature, 0);
                }

                return _dgvExxonTemperature;
            }
        }

        /// <summary>
        /// Same lazy build, for the cut-range grid and _bsExxonCut.
        /// </summary>
        private ExxonCutGrid ExxonCutGrid
        {
            get
            {
                if (_dgvExxonCut == null)
                {
                    _dgvExxonCut = new ExxonCutGrid();
                    _dgvExxonCut.Dock = DockStyle.Fill;
                    _dgvExxonCut.CellValueChanged += DataGridView_CellValueChanged;
                    _dgvExxonCut.RowsAdded += (s, a) =>
                    {
                        OnPropertyChanged("AllowRemove");
                    };
                    _dgvExxonCut.RowsRemoved += (s, a) =>
                    {
                        OnPropertyChanged("AllowRemove");
                    };

                    _dgvExxonCut.DataSource = _bsExxonCut;

                    Controls.Add(_dgvExxonCut);
                    Controls.SetChildIndex(_dgvExxonCut, 0);
                }

                return _dgvExxonCut;
            }
        }

        /// <summary>
        /// Same lazy build, for the coefficient grid and _bsExxonCorrelation, which is the one
        /// source with AllowNew set to false.
        /// </summary>
        private ExxonCorrelationGrid ExxonCorrelationGrid
        {
            get
            {
                if (_dgvExxonCorrelation == null)
                {
                    _dgvExxonCorrelation = new ExxonCorrelationGrid();
                    _dgvExxonCorrelation.Dock = DockStyle.Fill;
                    _dgvExxonCorrelation.CellValueChanged += DataGridView_CellValueChanged;
                    _dgvExxonCorrelation.RowsAdded += (s, a) =>
                    {
                        OnPropertyChanged("AllowRemove");
                    };
                    _dgvExxonCorrelation.RowsRemoved += (s, a) =>
                    {
                        OnPropertyChanged("AllowRemove");
                    };

                    _dgvExxonCorrelation.DataSource = _bsExxonCorrelation;

                    Controls.Add(_dgvExxonCorrelation);
                    Controls.SetChildIndex(_dgvExxonCorrelation, 0);
                }

                return _dgvExxonCorrelation;
            }
        }

        #endregion

        #region Properties Bind to UI

        /// <summary>
        /// Gets or sets result name template of current correlation type.
        /// This is a bindable property.
        /// </summary>
        public string ResultNameTemplate
        {
            get
            {
                // Only the Ford and temperature-point types store a name. Every other type, and a
                // null D86Method, leaves the empty string, which is still passed through
                // NameToDisplay.
                string nameTemplate = string.Empty;

                if (SimDisView.D86Method != null)
                {
                    switch (D86CorrelationType)
                    {
                        case D86CorrelationType.CorrelationFactors_Ford:
                            nameTemplate = SimDisView.D86Method.D86ArcoName;
                            break;

                        case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                            nameTemplate = SimDisView.D86Method.D86ExxonName;
                            break;

                    }
                }

                return NameToDisplay(D86CorrelationType, nameTemplate);
            }
            set
            {
                // Comparing against the getter's display form skips writes that change nothing.
                // With no D86Method loaded, the edit is dropped.
                if (ResultNameTemplate != value && SimDisView.D86Method != null)
                {
                    string name = DisplayToName(D86CorrelationType, value);

                    switch (D86CorrelationType)
                    {
                        case D86CorrelationType.CorrelationFactors_Ford:
                            SimDisView.D86Method.D86ArcoName = name;
                            break;

                        case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                            SimDisView.D86Method.D86ExxonName = name;
                            break;
                    }

                    // The stored name changed, so the example label is told to re-read
                    // ResultNameExample. ResultNameTemplate itself is not re-raised because the
                    // text box is the source of the edit.
                    OnPropertyChanged("ResultNameExample");
                }
            }
        }

        /// <summary>
        /// Gets example result name for current name template.
        /// This is a bindable property.
        /// </summary>
        public string ResultNameExample
        {
            get
            {
                string nameTemplate = ResultNameTemplate;
                string resultName = string.Empty;

                // A template without '#' has no placeholder, so the example is the template text
                // unchanged.
                if (nameTemplate.Contains("#"))
                {
                    string format = DisplayToNameCS(D86CorrelationType, nameTemplate);

                    switch (D86CorrelationType)
                    {
                        case D86CorrelationType.CorrelationFactors_Ford:
                            double boilingPoint = 99.5;
                            resultName = string.Format(format, boilingPoint.ToString("G6"));
                            break;

                        case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                            string unit = SimDisView.SimDisDisplayTemperatureUnitText;
                            // The temperature-point example uses 180 °C converted to the display
                            // unit, formatted G6, followed by the unit text. This matches the two
                            // placeholders {0}{1} that DisplayToNameCS inserts for this type.
                            double percentage = DisplayValueConversion.CelsiusToDisplayTemperature(180);
                            resultName = string.Format(format, percentage.ToString("G6"), unit);
                            break;

                    }
                }
                else
                {
                    resultName = nameTemplate;
                }

                return resultName;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the remove state of the grid for the current type.
        /// CorrelationCoefficients_Bird_Kimball has no case and returns false, so the bound Delete
        /// button is disabled for it. Reading a grid property here also creates that grid if it
        /// does not exist yet.
        /// </summary>
        public override bool AllowRemove
        {
            get
            {
                bool allow = false;

                switch (D86CorrelationType)
                {
                    case D86CorrelationType.CorrelationFactors_Ford:
                        allow = ArcoCorrelationGrid.AllowRemove;
                        break;

                    case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                        allow = ExxonTemperatureGrid.AllowRemove;
                        break;

                    case D86CorrelationType.CutRanges_Bird_Kimball:
                        allow = ExxonCutGrid.AllowRemove;
                        break;
                }

                return allow;
            }
        }

        #endregion

        #region Private Methods - Event Handlers

        private void RenumberId_Click(object sender, EventArgs e)
        {
            // Without a loaded D86Method there are no IDs to renumber, so the click does nothing.
            if (SimDisView.D86Method != null)
            {
                int lowestId = 1;
                // The button is enabled only for the Ford and temperature-point types (see
                // UpdateControlVisibility), so the else branches stand for the temperature-point
                // array.
                if (D86CorrelationType == D86CorrelationType.CorrelationFactors_Ford)
                {
                    lowestId = SimDisView.D86Method.D86ArcoCorrArray.LowestIdUsed;
                }
                else
                {
                    lowestId = SimDisView.D86Method.D86ExxonTempArray.LowestIdUsed;
                }
                string tableName = D86CorrelationType == D86CorrelationType.CorrelationFactors_Ford ?
                    "Renumber IDs of correlation factor results" : "Renumber IDs of temperature point results";

                // The dialog gets the title text, the value 1 and the lowest ID currently in use
                // in the chosen array. Renumbering happens only when the user confirms with OK.
                RenumberIdDlg dialog = new RenumberIdDlg(tableName, 1, lowestId);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (D86CorrelationType == D86CorrelationType.CorrelationFactors_Ford)
                    {
                        SimDisView.D86Method.D86ArcoCorrArray.RenumberId(dialog.StartId, true);
                    }
                    else
                    {
                        SimDisView.D86Method.D86ExxonTempArray.RenumberId(dialog.StartId, true);
                    }
                }
            }
        }

        private void _chkEnableAll_CheckedChanged(object sender, EventArgs e)
        {
            // Returns early when UpdateEnableAllCheckBox sets the state itself, which prevents the
            // grid rows from being rewritten from a computed value.
            if (updatingDataGridView || SimDisView.D86Method == null)
            {
                return;
            }
            bool check = _chkEnableAll.Checked;

            switch (D86CorrelationType)
            {
                case D86CorrelationType.CorrelationFactors_Ford:
                    SimDisView.D86Method.D86ArcoCorrArray.SuppressRuleChecking(true);
                    SetAllEnabled(ArcoCorrelationGrid, check);
                    SimDisView.D86Method.D86ArcoCorrArray.SuppressRuleChecking(false);
                    break;

                case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                    SimDisView.D86Method.D86ExxonTempArray.SuppressRuleChecking(true);
                    SetAllEnabled(ExxonTemperatureGrid, check);
                    SimDisView.D86Method.D86ExxonTempArray.SuppressRuleChecking(false);
                    break;

                case D86CorrelationType.CutRanges_Bird_Kimball:
                    SimDisView.D86Method.D86ExxonCutArray.SuppressRuleChecking(true);
                    SetAllEnabled(ExxonCutGrid, check);
                    SimDisView.D86Method.D86ExxonCutArray.SuppressRuleChecking(false);
                    break;
            }
            // Runs for every type, including CorrelationCoefficients_Bird_Kimball, whose switch
            // has no case.
            SimDisView.SimDisSetup.CheckIdRuleOfAllSimDisObjects(null, string.Empty);
        }

        private void DataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            // A check box cell stays dirty until the edit is committed, so EndEdit makes
            // CellValueChanged fire as soon as the box is clicked rather than when the cell loses
            // focus.
            if (dataGridView.CurrentCell.GetType() == typeof(DataGridViewCheckBoxCell))
            {
                dataGridView.EndEdit();
            }
        }

        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only changes in column 0 refresh the Enable all box, and changes made while the page
            // is updating itself are ignored.
            if (e.ColumnIndex == 0 && !updatingDataGridView)
            {
                UpdateEnableAllCheckBox();
            }
        }

        private void _btnAdd_Click(object sender, EventArgs e)
        {
            // Each row button forwards to the grid of the current type.
            // CorrelationCoefficients_Bird_Kimball has no case here, and Add and Insert are
            // disabled for that type.
            switch (D86CorrelationType)
            {
                case D86CorrelationType.CorrelationFactors_Ford:
                    ArcoCorrelationGrid.AddRow();
                    break;

                case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                    ExxonTemperatureGrid.AddRow();
                    break;

                case D86CorrelationType.CutRanges_Bird_Kimball:
                    ExxonCutGrid.AddRow();
                    break;
            }
        }

        private void _btnInsert_Click(object sender, EventArgs e)
        {
            switch (D86CorrelationType)
            {
                case D86CorrelationType.CorrelationFactors_Ford:
                    ArcoCorrelationGrid.InsertRow();
                    break;

                case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                    ExxonTemperatureGrid.InsertRow();
                    break;

                case D86CorrelationType.CutRanges_Bird_Kimball:
                    ExxonCutGrid.InsertRow();
                    break;
            }
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {

            // For CorrelationCoefficients_Bird_Kimball nothing is deleted. AllowRemove returns
            // false for that type, so the button is disabled anyway.
            switch (D86CorrelationType)
            {
                case D86CorrelationType.CorrelationFactors_Ford:
                    ArcoCorrelationGrid.DeleteRow();
                    break;

                case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                    ExxonTemperatureGrid.DeleteRow();
                    break;

                case D86CorrelationType.CutRanges_Bird_Kimball:
                    ExxonCutGrid.DeleteRow();
                    break;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds two top-docked panels. The left one holds the type radio group, the result-name
        /// group and the blend-constant row. The other holds Enable all, Renumber and the row
        /// buttons. It then sets AllowNew on the sources and applies the current type.
        /// </summary>
        private void InitPage()
        {
            #region Left Controls Group

            // Create containers        
            FlowLayoutPanel pnlLeft = new FlowLayoutPanel();
            pnlLeft.FlowDirection = FlowDirection.TopDown;
            pnlLeft.WrapContents = false;
            pnlLeft.AutoSize = true;
            pnlLeft.Dock = DockStyle.Top;

            FlowLayoutPanel pnlLikeAdvisor = new FlowLayoutPanel();
            pnlLikeAdvisor.FlowDirection = FlowDirection.LeftToRight;
            pnlLikeAdvisor.WrapContents = false;
            pnlLikeAdvisor.AutoSize = true;
            pnlLikeAdvisor.Margin = new Padding(0);

            // Add container pnlLikeAdvisor into pnlLeft  
            pnlLeft.Controls.Add(pnlLikeAdvisor);

            // Create radio button group, D86 correlation type
            EnumRadioGroup<D86CorrelationType> rdoD86CorrelationType = new
                EnumRadioGroup<D86CorrelationType>(StackDirection.TopDown);
            rdoD86CorrelationType.RadioButtonSpace = 1;
            rdoD86CorrelationType.Margin = new Padding(1, 0, 0, 0);
            // The binding is two-way with formatting on. Choosing a radio button sets
            // D86CorrelationType at once, and OnPropertyChanged("D86CorrelationType") moves the
            // selection back to match when the property changes.
            rdoD86CorrelationType.DataBindings.Add("SelectedValue", this, "D86CorrelationType",
                true, DataSourceUpdateMode.OnPropertyChanged);

            // Add rdoD86CorrelationType into pnlLikeAdvisor
            pnlLikeAdvisor.Controls.Add(rdoD86CorrelationType);

            // Create container    
            FlowLayoutPanel pnlResult = new FlowLayoutPanel();
            pnlResult.FlowDirection = FlowDirection.TopDown;
            pnlResult.WrapContents = false;
            pnlResult.AutoSize = true;
            pnlResult.Margin = new Padding(0);

            // Add container pnlResult into pnlLikeAdvisor
            pnlLikeAdvisor.Controls.Add(pnlResult);

            // Create border and grouping text
            _grpResultDisplayName.Text = "Result &display name";
            _grpResultDisplayName.AutoSize = true;
            _grpResultDisplayName.Margin = new Padding(2, 0, 0, 0);
            _grpResultDisplayName.Padding = new Padding(5);

            // Add border _grpResultDisplayName into pnlResult
            pnlResult.Controls.Add(_grpResultDisplayName);

            // create container
            FlowLayoutPanel pnlInner = new FlowLayoutPanel();
            pnlInner.FlowDirection = FlowDirection.LeftToRight;
            pnlInner.WrapContents = false;
            pnlInner.AutoSize = true;
            pnlInner.Dock = DockStyle.Fill;

            // Add container pnlInner into  _grpResultDisplayName
            _grpResultDisplayName.Controls.Add(pnlInner);

            // Create textBox that allow to edit the default Values
            TextBox txbResultName = new TextBox();
            txbResultName.Width = 100;
            // OnPropertyChanged pushes every keystroke into ResultNameTemplate. That setter raises
            // ResultNameExample, so the example label beside the box updates while the user types.
            txbResultName.DataBindings.Add("Text", this, "ResultNameTemplate", false,
                DataSourceUpdateMode.OnPropertyChanged);

            // Add textbox into pnlInner
            pnlInner.Controls.Add(txbResultName);

            // Create text of example result name
            Label txtExample = new Label();
            txtExample.AutoSize = true;
            txtExample.Margin = new Padding(0, 5, 0, 0);
            txtExample.DataBindings.Add("Text", this, "ResultNameExample");

            // Add text of example result name into pnlInner
            pnlInner.Controls.Add(txtExample);

            // Create container for Blend constant
            _pnlBlendConstant.FlowDirection = FlowDirection.LeftToRight;
            _pnlBlendConstant.WrapContents = false;
            _pnlBlendConstant.AutoSize = true;
            _pnlBlendConstant.Margin = new Padding(0, 1, 0, 0);

            // Add Blend constant into pnlResult
            pnlResult.Controls.Add(_pnlBlendConstant);

            // create text "Blend Constant"
            Label txtBlendContant = new Label();
            txtBlendContant.Text = "Blend Constant:";
            txtBlendContant.AutoSize = true;
            txtBlendContant.Margin = new Padding(0, 7, 0, 0);

            // Add text of container
            _pnlBlendConstant.Controls.Add(txtBlendContant);

            // create textBox to edit value  
            TextBox txbBlendContant = new TextBox();
            txbBlendContant.Text = "0";
            txbBlendContant.Width = 136;

            // Add textBox into pnlBlendContant 
            _pnlBlendConstant.Controls.Add(txbBlendContant);

            #endregion

            #region Right Controls Group

            // Create Container
            FlowLayoutPanel pnlCntrls = new FlowLayoutPanel();
            pnlCntrls.FlowDirection = FlowDirection.LeftToRight;
            pnlCntrls.WrapContents = false;
            pnlCntrls.AutoSize = true;
            pnlCntrls.Dock = DockStyle.Top;

            // Add container into base page
            Controls.Add(pnlCntrls);

            // Create check box to enable all check box
            _chkEnableAll.Text = "Enable all";
            _chkEnableAll.AutoSize = true;
            _chkEnableAll.Margin = new Padding(1, 4, 0, 0);
            _chkEnableAll.CheckedChanged += _chkEnableAll_CheckedChanged;

            // Add check box into container
            pnlCntrls.Controls.Add(_chkEnableAll);

            // Add button to Renumber IDs of this table
            _btnRenumberAll.Text = "Renumber IDs...";
            _btnRenumberAll.FlatStyle = FlatStyle.System;
            _btnRenumberAll.Width = 100;
            _btnRenumberAll.Click += RenumberId_Click;

            // Add button into container
            pnlCntrls.Controls.Add(_btnRenumberAll);

            // Add button to Add row
            _btnAdd.Text = "Add";
            _btnAdd.FlatStyle = FlatStyle.System;
            _btnAdd.Click += _btnAdd_Click;

            // Add button into container
            pnlCntrls.Controls.Add(_btnAdd);

            // Add button to Insert row
            _btnInsert.Text = "Insert";
            _btnInsert.FlatStyle = FlatStyle.System;
            _btnInsert.Click += _btnInsert_Click;

            // Add button into container
            pnlCntrls.Controls.Add(_btnInsert);

            // Add button to delete row
            _btnDelete.Text = "Delete";
            _btnDelete.FlatStyle = FlatStyle.System;
            _btnDelete.Click += _btnDelete_Click;
            // Enabled follows AllowRemove. The grids' RowsAdded and RowsRemoved events and the
            // type change raise the notification that refreshes it.
            _btnDelete.DataBindings.Add("Enabled", this, "AllowRemove");

            // Add button into container
            pnlCntrls.Controls.Add(_btnDelete);

            #endregion

            _bsArcoCorrelation.AllowNew = true;
            _bsExxonTemperature.AllowNew = true;
            _bsExxonCut.AllowNew = true;
            // New rows are allowed in every source except the coefficient one, which matches Add
            // and Insert being disabled for that type.
            _bsExxonCorrelation.AllowNew = false;

            Controls.Add(pnlCntrls);
            Controls.Add(pnlLeft);

            // The first call creates all four grids after the panels are added. Each grid goes to
            // child index 0, so it fills the area below the panels.
            UpdateControlVisibility();
        }

        /// <summary>
        /// Exactly one grid is visible for each of the four types. Blend constant is enabled only
        /// for coefficients, the name group only for the Ford and temperature-point types, and
        /// Renumber likewise. An enum value not listed here leaves every control as it was.
        /// </summary>
        private void UpdateControlVisibility()
        {
            switch (D86CorrelationType)
            {
                case D86CorrelationType.CorrelationFactors_Ford:
                    ArcoCorrelationGrid.Visible = true;
                    ExxonTemperatureGrid.Visible = false;
                    ExxonCutGrid.Visible = false;
                    ExxonCorrelationGrid.Visible = false;
                    _pnlBlendConstant.Enabled = false;
                    _grpResultDisplayName.Enabled = true;
                    _chkEnableAll.Enabled = true;
                    _btnRenumberAll.Enabled = true;
                    _btnAdd.Enabled = true;
                    _btnInsert.Enabled = true;
                    break;

                case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                    ArcoCorrelationGrid.Visible = false;
                    ExxonTemperatureGrid.Visible = true;
                    ExxonCutGrid.Visible = false;
                    ExxonCorrelationGrid.Visible = false;
                    _pnlBlendConstant.Enabled = false;
                    _grpResultDisplayName.Enabled = true;
                    _chkEnableAll.Enabled = true;
                    _btnRenumberAll.Enabled = true;
                    _btnAdd.Enabled = true;
                    _btnInsert.Enabled = true;
                    break;

                case D86CorrelationType.CutRanges_Bird_Kimball:
                    ArcoCorrelationGrid.Visible = false;
                    ExxonTemperatureGrid.Visible = false;
                    ExxonCutGrid.Visible = true;
                    ExxonCorrelationGrid.Visible = false;
                    _pnlBlendConstant.Enabled = false;
                    _grpResultDisplayName.Enabled = false;
                    _chkEnableAll.Enabled = true;
                    _btnRenumberAll.Enabled = false;
                    _btnAdd.Enabled = true;
                    _btnInsert.Enabled = true;
                    break;
                case D86CorrelationType.CorrelationCoefficients_Bird_Kimball:
                    ArcoCorrelationGrid.Visible = false;
                    ExxonTemperatureGrid.Visible = false;
                    ExxonCutGrid.Visible = false;
                    ExxonCorrelationGrid.Visible = true;
                    _pnlBlendConstant.Enabled = true;
                    _grpResultDisplayName.Enabled = false;
                    _chkEnableAll.Enabled = false;
                    _btnRenumberAll.Enabled = false;
                    _btnAdd.Enabled = false;
                    _btnInsert.Enabled = false;
                    break;
            }
            // Recomputed after the switch so the Enable all box reflects the grid that is now
            // shown, not the previous one.
            UpdateEnableAllCheckBox();
        }
        
        private void UpdateDataGridDataBinding()
        {
            UpdateBoilingPointResults();
        }

        /// <summary>
        /// Wraps every entry of the result setup temperature array in a BoilingPointVm and makes
        /// that list the Ford grid's data. When the method or array is null, the source is cleared
        /// so the grid shows no rows.
        /// </summary>
        private void UpdateBoilingPointResults()
        {
            if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupTempArray != null)
            {
                BindingList<BoilingPointVm> boilingPointResults = new BindingList<BoilingPointVm>();

                foreach (ResultSetupTemp result in SimDisView.ResultSetupMethod.ResultSetupTempArray)
                {
                    boilingPointResults.Add(new BoilingPointVm(result));
                }

                _bsArcoCorrelation.DataSource = boilingPointResults;
            }
            else
            {
                _bsArcoCorrelation.DataSource = null;
            }
        }

        private void UpdateEnableAllCheckBox()
        {
            // Skipped while already updating, so a CellValueChanged raised during this refresh
            // cannot re-enter it.
            if (!updatingDataGridView)
            {
                updatingDataGridView = true;
                // Stays Checked for types without a case, so for
                // CorrelationCoefficients_Bird_Kimball the disabled box shows as checked.
                CheckState state = CheckState.Checked;

                switch (D86CorrelationType)
                {
                    case D86CorrelationType.CorrelationFactors_Ford:
                        state = GetAllEnabled(ArcoCorrelationGrid);
                        break;

                    case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                        state = GetAllEnabled(ExxonTemperatureGrid);
                        break;

                    case D86CorrelationType.CutRanges_Bird_Kimball:
                        state = GetAllEnabled(ExxonCutGrid);
                        break;
                }

                _chkEnableAll.CheckState = state;

                updatingDataGridView = false;
            }
        }

        /// <summary>
        /// Converts the user's display text into the stored name format. Types other than Ford and
        /// temperature points return the empty string.
        /// </summary>
        private string DisplayToName(D86CorrelationType resultType, string display)
        {
            string name = string.Empty;

            // '%' is escape character in result name format, replace '%' by "%%"
            display = SimDisSetup.ReplacePercent(display, true);
            // Escaping comes first so that only the user's own '%' characters are doubled, not the
            // %s markers inserted below. For example, the temperature template "T#" becomes
            // "T%s%s", and the Ford template "B#" becomes "B%s".
            switch (resultType)
            {
                case D86CorrelationType.CorrelationFactors_Ford:
                    name = SimDisSetup.FmtReplace(display, "#", "%s", null, true);
                    break;

                case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                    name = SimDisSetup.FmtReplace(display, "#", "%s%s", null, true);
                    break;
            }

            return name;
        }

        /// <summary>
        /// Produces a .NET composite format for the example label. Braces are doubled first so a
        /// literal '{' or '}' in the template does not make string.Format throw; for example,
        /// "{A}#" becomes "{{A}}{0}" for Ford.
        /// </summary>
        private string DisplayToNameCS(D86CorrelationType resultType, string display)
        {
            string csFormat = string.Empty;

            display = display.Replace("{", "{{").Replace("}", "}}");
            switch (resultType)
            {
                case D86CorrelationType.CorrelationFactors_Ford:
                    csFormat = SimDisSetup.FmtReplace(display, "#", "{0}", null, true);
                    break;

                case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                    csFormat = SimDisSetup.FmtReplace(display, "#", "{0}{1}", null, true);
                    break;
            }

            return csFormat;
        }

        /// <summary>
        /// Maps a stored name back to display text: percent escapes are handled by
        /// ReplacePercent(..., false), then the type's placeholder ("%s" or "%s%s") is turned back
        /// into '#'. For types other than Ford and temperature points, only the percent step is
        /// applied.
        /// </summary>
        private string NameToDisplay(D86CorrelationType resultType, string name)
        {
            string display = string.Empty;

            display = SimDisSetup.ReplacePercent(name, false);
            switch (resultType)
            {
                case D86CorrelationType.CorrelationFactors_Ford:
                    display = SimDisSetup.FmtReplace(display, "%s", "#", null, false);
                    break;

                case D86CorrelationType.TemperaturePoints_Bird_Kimball:
                    display = SimDisSetup.FmtReplace(display, "%s%s", "#", null, false);
                    break;
            }

            return display;
        }

        #endregion

    }
}
