/*
 * Lets the user edit one of three result lists, chosen by result type (boiling point, cut volume,
 * summed volume), on the result setup method held by SimDisView. The page also edits a
 * display-name template with a live example, and can show an optional chart of the current
 * results. A radio group is bound to SimDisResultType. Its setter swaps which lazily created grid
 * is visible and updates the chart and buttons, and the toolbar buttons always act on that visible
 * grid. The inherited _updatingDataGridView flag keeps the Enable all check box and the grid edits
 * from feeding back into each other. OnLoad must build the controls before UpdateData runs, and
 * the saved settings are written when the window handle is destroyed.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.SimDisModule.Properties;
using GcModel = Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class ResultSetupPage : SimDisPageBase
    {
        /// <summary>
        /// The page starts on the result type last stored in the application settings, so reopening
        /// it shows the same list.
        /// </summary>
        private Common.SimDisResultType _resultType = Settings.Default.SimDisResultType;
        /// <summary>
        /// Panel1 holds the two toolbar rows and the grids, and Panel2 holds the chart. Panel2
        /// stays collapsed whenever no chart should show.
        /// </summary>
        private SplitContainer _splitContainer = new SplitContainer();
        private Button _btnPointSpacing = new Button();
        private CheckBox _chkEnableAll = new CheckBox();
        private CheckBox _chkShowResultGraph = new CheckBox();

        /// <summary>
        /// Both of these stay null until the ResultChart or DataSeries property is first read,
        /// which happens only when a graph is drawn.
        /// </summary>
        private ChartControl.Chart _resultChart;
        private ChartControl.DataSeries _dataSeries;

        /// <summary>
        /// Each grid is created by its property on first use. After that, UpdateDataGridVisibility
        /// keeps at most one of the created grids visible.
        /// </summary>
        private BoilingPointGrid _boilingPointGrid;
        private CutVolumeGrid _cutVolumeGrid;
        private SummedVolumeGrid _summedVolumeGrid;

        /// <summary>
        /// Its header text is rebuilt in OnVisibleChanged from the current display temperature
        /// unit.
        /// </summary>
        private DgvNumericTextBoxColumn _dgvcBoilingPoint = new DgvNumericTextBoxColumn();

        /// <summary>
        /// Builds the whole control tree here rather than in a constructor, then ends with
        /// UpdateData so every binding, grid and the chart reflect the current method once the
        /// controls exist.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _splitContainer.Orientation = Orientation.Horizontal;
            _splitContainer.Dock = DockStyle.Fill;

            FlowLayoutPanel panel1 = new FlowLayoutPanel();
            panel1.FlowDirection = FlowDirection.LeftToRight;
            panel1.WrapContents = false;
            panel1.AutoSize = true;
            panel1.Dock = DockStyle.Top;
            Controls.Add(panel1);

            FlowLayoutPanel panel2 = new FlowLayoutPanel();
            panel2.FlowDirection = FlowDirection.TopDown;
            panel2.WrapContents = false;
            panel2.AutoSize = true;
            panel1.Controls.Add(panel2);

            EnumRadioGroup<Common.SimDisResultType> resultTypeGroup = new EnumRadioGroup<Common.SimDisResultType>(StackDirection.TopDown);
            resultTypeGroup.Margin = new Padding(0, 6, 0, 0);
            // The binding uses OnPropertyChanged update mode, so clicking a radio button runs the
            // SimDisResultType setter at once. The setter's equality check stops the
            // PropertyChanged it raises from looping back.
            resultTypeGroup.DataBindings.Add(new Binding("SelectedValue", this, "SimDisResultType", true, DataSourceUpdateMode.OnPropertyChanged));
            panel2.Controls.Add(resultTypeGroup);

            FlowLayoutPanel panel3 = new FlowLayoutPanel();
            panel3.FlowDirection = FlowDirection.TopDown;
            panel3.WrapContents = false;
            panel3.AutoSize = true;
            panel1.Controls.Add(panel3);

            FlowLayoutPanel panel4 = new FlowLayoutPanel();
            panel4.FlowDirection = FlowDirection.LeftToRight;
            panel4.WrapContents = false;
            panel4.AutoSize = true;
            panel4.Margin = new Padding(3, 0, 3, 3);
            panel3.Controls.Add(panel4);

            _btnPointSpacing.Text = "Point spacing...";
            _btnPointSpacing.FlatStyle = FlatStyle.System;
            _btnPointSpacing.AutoSize = true;
            // Point spacing applies only to boiling point results. The SimDisResultType setter
            // repeats this test so the button follows later type changes.
            _btnPointSpacing.Enabled = (this.SimDisResultType == Common.SimDisResultType.BoilingPoint);
            _btnPointSpacing.Click += new EventHandler(_btnPointSpacing_Click);
            panel4.Controls.Add(_btnPointSpacing);

            Button btnRenumberId = new Button();
            btnRenumberId.Text = "Renumber IDs...";
            btnRenumberId.FlatStyle = FlatStyle.System;
            btnRenumberId.AutoSize = true;
            btnRenumberId.Click += new EventHandler(btnRenumberId_Click);
            panel4.Controls.Add(btnRenumberId);

            GroupBox grpResultName = new GroupBox();
            grpResultName.Text = "Result &display name";
            grpResultName.AutoSize = true;
            grpResultName.Margin = new Padding(7, 0, 0, 0);
            grpResultName.Padding = new Padding(5);
            panel3.Controls.Add(grpResultName);

            FlowLayoutPanel panel5 = new FlowLayoutPanel();
            panel5.FlowDirection = FlowDirection.LeftToRight;
            panel5.WrapContents = false;
            panel5.AutoSize = true;
            panel5.Dock = DockStyle.Fill;
            grpResultName.Controls.Add(panel5);

            TextBox txtTemplate = new TextBox();
            txtTemplate.Width = 100;
            // With OnPropertyChanged mode every keystroke goes through the ResultNameTemplate
            // setter. The setter writes the converted name into the method and raises
            // ResultNameExample, which refreshes lblExample below.
            txtTemplate.DataBindings.Add("Text", this, "ResultNameTemplate", false, DataSourceUpdateMode.OnPropertyChanged);
            panel5.Controls.Add(txtTemplate);

            Label lblExample = new Label();
            lblExample.AutoSize = true;
            lblExample.Margin = new Padding(0, 5, 0, 0);
            lblExample.DataBindings.Add("Text", this, "ResultNameExample");
            panel5.Controls.Add(lblExample);

            FlowLayoutPanel panel6 = new FlowLayoutPanel();
            panel6.FlowDirection = FlowDirection.LeftToRight;
            panel6.AutoSize = true;
            panel6.Dock = DockStyle.Top;

            _chkEnableAll.Text = "Enable all";
            _chkEnableAll.AutoSize = true;
            _chkEnableAll.CheckedChanged += new EventHandler(_chkEnableAll_CheckedChanged);
            panel6.Controls.Add(_chkEnableAll);

            _chkShowResultGraph.Text = "Show result graph ";
            _chkShowResultGraph.AutoSize = true;
            // The chart has no cut-volume form (UpdateResultGraph draws only boiling point and
            // summed volume), so the check box is disabled for that type.
            _chkShowResultGraph.Enabled = (this.SimDisResultType != Common.SimDisResultType.CutVolume);
            // The checked state is bound straight to a user setting, which OnHandleDestroyed
            // saves, so the chart choice persists between sessions.
            _chkShowResultGraph.DataBindings.Add("Checked", Settings.Default, "ShowResultChart", false, DataSourceUpdateMode.OnPropertyChanged);
            _chkShowResultGraph.CheckedChanged += delegate(object s1, EventArgs e1)
            {
                this.UpdateChartVisibility();
            };
            panel6.Controls.Add(_chkShowResultGraph);

            Button btnAdd = new Button();
            btnAdd.Text = "Add";
            btnAdd.FlatStyle = FlatStyle.System;
            btnAdd.Click += new EventHandler(btnAdd_Click);
            panel6.Controls.Add(btnAdd);

            Button btnInsert = new Button();
            btnInsert.Text = "Insert";
            btnInsert.FlatStyle = FlatStyle.System;
            btnInsert.Click += new EventHandler(btnInsert_Click);
            panel6.Controls.Add(btnInsert);

            Button btnDelete = new Button();
            btnDelete.Text = "Delete";
            btnDelete.FlatStyle = FlatStyle.System;
            btnDelete.Click += new EventHandler(btnDelete_Click);
            // Delete follows AllowRemove. Each grid raises a change for AllowRemove whenever rows
            // are added or removed, so the button stays in step with the row count.
            btnDelete.DataBindings.Add("Enabled", this, "AllowRemove");
            panel6.Controls.Add(btnDelete);

            // Both rows dock to the top. WinForms docks the control at the highest child index
            // first, so panel1 (added second) ends up on top and panel6 sits under it.
            _splitContainer.Panel1.Controls.Add(panel6);
            _splitContainer.Panel1.Controls.Add(panel1);

            // The chart starts hidden, and UpdateData below reopens Panel2 through
            // UpdateChartVisibility when the type and check box allow it.
            _splitContainer.Panel2Collapsed = true;

            Controls.Add(_splitContainer);

            this.UpdateData();
        }

        /// <summary>
        /// Writes the settings when the page's window goes away, so the Show result graph choice
        /// bound to Settings.Default is kept.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            Settings.Default.Save();
        }

        /// <summary>
        /// Refreshes the page from the current method. An empty property name is the usual signal
        /// that every property may have changed, so the template, example and Delete bindings
        /// re-read together before the grid and chart are refreshed.
        /// </summary>
        protected override void UpdateData()
        {
            base.UpdateData();

            OnPropertyChanged("");
            UpdateDataGridVisibility();

            this.UpdateChartVisibility();
        }

        /// <summary>
        /// Rebuilds the boiling point header each time visibility changes, so a change of display
        /// temperature unit made elsewhere shows on return. Example: with a Celsius unit text the
        /// header reads "Boiling Point" over "(" unit ")" on two lines.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            string display = "Boiling Point\n(" + SimDisView.SimDisDisplayTemperatureUnitText + ")";
            _dgvcBoilingPoint.HeaderText = display;
        }

        public Common.SimDisResultType SimDisResultType
        {
            get { return _resultType; }
            set
            {
                // The check skips all the work when the binding writes back the same value, and
                // prevents re-raising PropertyChanged in a loop.
                if (_resultType != value)
                {
                    _resultType = value;

                    // The grid is switched first; this also creates the new type's grid on first
                    // use, so the graph drawn next reads from an existing grid.
                    UpdateDataGridVisibility();

                    // Example: switching from CutVolume to SummedVolume with the box checked
                    // redraws the chart from the summed volume grid before Panel2 is uncollapsed
                    // below. Switching to CutVolume skips the redraw and collapses Panel2.
                    if (this.SimDisResultType != Common.SimDisResultType.CutVolume && _chkShowResultGraph.Checked)
                        this.UpdateResultGraph();

                    _chkShowResultGraph.Enabled = (this.SimDisResultType != Common.SimDisResultType.CutVolume);
                    this._splitContainer.Panel2Collapsed = (this.SimDisResultType == Common.SimDisResultType.CutVolume || !_chkShowResultGraph.Checked);
                    _btnPointSpacing.Enabled = (this.SimDisResultType == Common.SimDisResultType.BoilingPoint);

                    OnPropertyChanged("SimDisResultType");
                }
            }
        }

        /// <summary>
        /// Creates the chart on first read and places it in a bordered panel inside Panel2. The
        /// 0.05 margins leave 5 percent space on every side of the data area.
        /// </summary>
        private ChartControl.Chart ResultChart
        {
            get
            {
                if (_resultChart == null)
                {
                    _resultChart = new ChartControl.Chart();
                    _resultChart.BackColor = System.Drawing.Color.White;
                    _resultChart.Dock = DockStyle.Fill;
                    _resultChart.DataAxisTopPercentMargin = 0.05f;
                    _resultChart.DataAxisBottomPercentMargin = 0.05f;
                    _resultChart.DataAxisLeftPercentMargin = 0.05f;
                    _resultChart.DataAxisRightPercentMargin = 0.05f;

                    Panel chartPanel = new Panel();
                    chartPanel.BorderStyle = BorderStyle.Fixed3D;
                    chartPanel.Dock = DockStyle.Fill;
                    chartPanel.Controls.Add(_resultChart);

                    this._splitContainer.Panel2.Controls.Add(chartPanel);
                }

                return _resultChart;
            }
        }

        /// <summary>
        /// One series is created on first read and reused: each redraw only replaces its X and Y
        /// data. Reading it also forces the chart to exist.
        /// </summary>
        private ChartControl.DataSeries DataSeries
        {
            get
            {
                if (_dataSeries == null)
                {
                    _dataSeries = this.ResultChart.CreateDataSeries();
                    _dataSeries.SymbolStyle.Visible = true;
                    _dataSeries.SymbolStyle.Shape = PointShape.Diamond;
                }

                return _dataSeries;
            }
        }

        /// <summary>
        /// Creates the grid on first read and hooks its value and row events. It is inserted at
        /// child index 0 so it is docked last and its Fill takes only the space left below the two
        /// toolbar rows.
        /// </summary>
        private BoilingPointGrid BoilingPointGrid
        {
            get
            {
                if (_boilingPointGrid == null)
                {
                    _boilingPointGrid = new BoilingPointGrid();
                    _boilingPointGrid.Dock = DockStyle.Fill;
                    _boilingPointGrid.CellValueChanged += new DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
                    _boilingPointGrid.RowsAdded += delegate(object s, DataGridViewRowsAddedEventArgs a)
                    {
                        OnPropertyChanged("AllowRemove");
                    };
                    _boilingPointGrid.RowsRemoved += delegate(object s, DataGridViewRowsRemovedEventArgs a)
                    {
                        OnPropertyChanged("AllowRemove");
                    };

                    this._splitContainer.Panel1.Controls.Add(_boilingPointGrid);
                    // ensure the grid is shown above the panel for adding other stuff
                    this._splitContainer.Panel1.Controls.SetChildIndex(_boilingPointGrid, 0);
                }

                return _boilingPointGrid;
            }
        }

        /// <summary>
        /// Created and wired exactly like BoilingPointGrid: first read adds it to Panel1 at index 0
        /// so it fills the space under the toolbars.
        /// </summary>
        private CutVolumeGrid CutVolumeGrid
        {
            get
            {
                if (_cutVolumeGrid == null)
                {
                    _cutVolumeGrid = new CutVolumeGrid();
                    _cutVolumeGrid.Dock = DockStyle.Fill;
                    _cutVolumeGrid.CellValueChanged += new DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
                    _cutVolumeGrid.RowsAdded += delegate(object s, DataGridViewRowsAddedEventArgs a)
                    {
                        OnPropertyChanged("AllowRemove");
                    };
                    _cutVolumeGrid.RowsRemoved += delegate(object s, DataGridViewRowsRemovedEventArgs a)
                    {
                        OnPropertyChanged("AllowRemove");
                    };

                    this._splitContainer.Panel1.Controls.Add(_cutVolumeGrid);
                    // ensure the grid is shown above the panel for adding other stuff
                    this._splitContainer.Panel1.Controls.SetChildIndex(_cutVolumeGrid, 0);
                }

                return _cutVolumeGrid;
            }
        }

        /// <summary>
        /// Created and wired exactly like BoilingPointGrid: row events refresh AllowRemove and
        /// value changes can refresh the Enable all box.
        /// </summary>
        private SummedVolumeGrid SummedVolumeGrid
        {
            get
            {
                if (_summedVolumeGrid == null)
                {
                    _summedVolumeGrid = new SummedVolumeGrid();
                    _summedVolumeGrid.Dock = DockStyle.Fill;
                    _summedVolumeGrid.CellValueChanged += new DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
                    _summedVolumeGrid.RowsAdded += delegate(object s, DataGridViewRowsAddedEventArgs a)
                    {
                        OnPropertyChanged("AllowRemove");
                    };
                    _summedVolumeGrid.RowsRemoved += delegate(object s, DataGridViewRowsRemovedEventArgs a)
                    {
                        OnPropertyChanged("AllowRemove");
                    };

                    this._splitContainer.Panel1.Controls.Add(_summedVolumeGrid);
                    // ensure the grid is shown above the panel for adding other stuff
                    this._splitContainer.Panel1.Controls.SetChildIndex(_summedVolumeGrid, 0);
                }

                return _summedVolumeGrid;
            }
        }

        /// <summary>
        /// Exposes the stored name of the current type in display form, where the value placeholder
        /// is shown as '#'. With no result setup method the getter converts an empty name and the
        /// setter does nothing.
        /// </summary>
        public string ResultNameTemplate
        {
            get
            {
                string name = string.Empty;
                if (SimDisView.ResultSetupMethod != null)
                {
                    switch (SimDisResultType)
                    {
                        case Common.SimDisResultType.BoilingPoint:
                            name = SimDisView.ResultSetupMethod.ResultTempName;
                            break;
                        case Common.SimDisResultType.CutVolume:
                            name = SimDisView.ResultSetupMethod.ResultCutName;
                            break;
                        case Common.SimDisResultType.SummedVolume:
                            name = SimDisView.ResultSetupMethod.ResultVolName;
                            break;
                    }
                }

                return this.NameToDisplay(this.SimDisResultType, name);
            }
            set
            {
                // Compares against the current display form so unchanged text causes no write to
                // the method and no example refresh.
                if ((this.ResultNameTemplate != value) && (SimDisView.ResultSetupMethod != null))
                {
                    string name = DisplayToName(this.SimDisResultType, value);

                    switch (SimDisResultType)
                    {
                        case Common.SimDisResultType.BoilingPoint:
                            SimDisView.ResultSetupMethod.ResultTempName = name;
                            break;
                        case Common.SimDisResultType.CutVolume:
                            SimDisView.ResultSetupMethod.ResultCutName = name;
                            break;
                        case Common.SimDisResultType.SummedVolume:
                            SimDisView.ResultSetupMethod.ResultVolName = name;
                            break;
                    }

                    OnPropertyChanged("ResultNameExample");
                }
            }
        }

        /// <summary>
        /// Shows what a result name would look like by filling the template with a sample value. A
        /// template without '#' is returned unchanged.
        /// </summary>
        public string ResultNameExample
        {
            get
            {
                string resultName = this.ResultNameTemplate;
                string displayName = resultName;

                if (resultName.Contains("#"))
                {
                    // Braces are doubled first so literal braces in the template survive
                    // string.Format. Only then is '#' turned into {0} or {0}{1}. Example: "A{x}#"
                    // becomes "A{{x}}#", then "A{{x}}{0}", and formats to "A{x}99.5".
                    string resultNameCS = DisplayToNameCS(this.SimDisResultType, resultName.Replace("{", "{{").Replace("}", "}}"));

                    switch (this.SimDisResultType)
                    {
                        case Common.SimDisResultType.BoilingPoint:
                            // 99.5 is just a sample value for example
                            displayName = string.Format(resultNameCS, 99.5.ToString("G6"));
                            break;
                        case Common.SimDisResultType.CutVolume:
                        case Common.SimDisResultType.SummedVolume:
                            string unitText = SimDisView.SimDisDisplayTemperatureUnitText;
                            // 180.0 is just a sample value for example
                            displayName = string.Format(resultNameCS, Common.DisplayValueConversion.CelsiusToDisplayTemperature(180.0).ToString("G6"), unitText);
                            break;
                    }
                }

                return displayName;
            }
        }

        /// <summary>
        /// Asks the grid of the current type, which creates that grid if needed. The result is
        /// false only if the type matches no case.
        /// </summary>
        public override bool AllowRemove
        {
            get
            {
                bool rValue = false;

                switch (this.SimDisResultType)
                {
                    case Common.SimDisResultType.BoilingPoint:
                        rValue = this.BoilingPointGrid.AllowRemove;
                        break;
                    case Common.SimDisResultType.CutVolume:
                        rValue = this.CutVolumeGrid.AllowRemove;
                        break;
                    case Common.SimDisResultType.SummedVolume:
                        rValue = this.SummedVolumeGrid.AllowRemove;
                        break;
                }

                return rValue;
            }
        }

        /// <summary>
        /// Seeds the dialog with the base ID of the current type, or 1 if no case matches, then
        /// renumbers that type's list from the start ID the user confirms. Nothing happens unless
        /// both the method and its boiling point list exist.
        /// </summary>
        private void btnRenumberId_Click(object sender, EventArgs e)
        {
            if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupTempArray != null)
            {
                int startId = 1;
                switch (this.SimDisResultType)
                {
                    case Common.SimDisResultType.BoilingPoint:
                        startId = SimDisView.ResultSetupMethod.BaseTempID;
                        break;
                    case Common.SimDisResultType.CutVolume:
                        startId = SimDisView.ResultSetupMethod.BaseCutID;
                        break;
                    case Common.SimDisResultType.SummedVolume:
                        startId = SimDisView.ResultSetupMethod.BaseVolID;
                        break;
                }

                string title = this.SimDisResultType == Common.SimDisResultType.BoilingPoint ? "Renumber IDs of boiling point results" : "Renumber IDs of summed volume results";
                RenumberIdDlg dlg = new RenumberIdDlg(title, 1, startId);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    switch (this.SimDisResultType)
                    {
                        case Common.SimDisResultType.BoilingPoint:
                            SimDisView.ResultSetupMethod.ResultSetupTempArray.RenumberId(dlg.StartId, true);
                            break;
                        case Common.SimDisResultType.CutVolume:
                            if (SimDisView.ResultSetupMethod.ResultSetupCutArray != null)
                                SimDisView.ResultSetupMethod.ResultSetupCutArray.RenumberId(dlg.StartId, true);
                            break;
                        case Common.SimDisResultType.SummedVolume:
                            if (SimDisView.ResultSetupMethod.ResultSetupVolArray != null)
                                SimDisView.ResultSetupMethod.ResultSetupVolArray.RenumberId(dlg.StartId, true);
                            break;
                    }
                }
            }
        }

        private void _btnPointSpacing_Click(object sender, EventArgs e)
        {
            // Respaces the boiling point list. The grid is then refreshed because its data changed
            // underneath it, and the chart is redrawn if it is showing.
            PointSpacingDlg dlg = new PointSpacingDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupTempArray != null)
                {
                    SimDisView.ResultSetupMethod.ResultSetupTempArray.RespaceDataPoints(dlg.UseInitialBoilingPoint, dlg.UseFinalBoilingPoint, dlg.PointSpacing);
                    BoilingPointGrid.UpdateData();

                    if (this.SimDisResultType != Common.SimDisResultType.CutVolume && _chkShowResultGraph.Checked)
                        this.UpdateResultGraph();
                }
            }
        }

        private void _chkEnableAll_CheckedChanged(object sender, EventArgs e)
        {
            // The flag check ignores changes made by UpdateEnableAllCheckBox itself. Without it,
            // recomputing the box state would push that state back onto every row.
            if (SimDisView.ResultSetupMethod != null && !_updatingDataGridView)
            {
                bool enabled = _chkEnableAll.Checked;

                switch (SimDisResultType)
                {
                    case Common.SimDisResultType.BoilingPoint:
                        if (SimDisView.ResultSetupMethod.ResultSetupTempArray != null)
                        {
                            // Rule checking is suppressed while all rows are toggled and turned
                            // back on afterwards. The single ID rule check below then runs once
                            // over all objects instead of once per row.
                            SimDisView.ResultSetupMethod.ResultSetupTempArray.SuppressRuleChecking(true);
                            SetAllEnabled(BoilingPointGrid, enabled);
                            SimDisView.ResultSetupMethod.ResultSetupTempArray.SuppressRuleChecking(false);
                        }
                        break;
                    case Common.SimDisResultType.CutVolume:
                        if (SimDisView.ResultSetupMethod.ResultSetupCutArray != null)
                        {
                            SimDisView.ResultSetupMethod.ResultSetupCutArray.SuppressRuleChecking(true);
                            SetAllEnabled(CutVolumeGrid, enabled);
                            SimDisView.ResultSetupMethod.ResultSetupCutArray.SuppressRuleChecking(false);
                        }
                        break;
                    case Common.SimDisResultType.SummedVolume:
                        if (SimDisView.ResultSetupMethod.ResultSetupVolArray != null)
                        {
                            SimDisView.ResultSetupMethod.ResultSetupVolArray.SuppressRuleChecking(true);
                            SetAllEnabled(SummedVolumeGrid, enabled);
                            SimDisView.ResultSetupMethod.ResultSetupVolArray.SuppressRuleChecking(false);
                        }
                        break;
                }

                // update ID rule checking
                SimDisView.SimDisSetup.CheckIdRuleOfAllSimDisObjects(null, string.Empty);
            }
        }

        /// <summary>
        /// Commits a check-box edit at once, so the cell value changes when the box is clicked and
        /// CellValueChanged fires without the user having to leave the cell.
        /// </summary>
        private void DataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv.CurrentCell.GetType() == typeof(DataGridViewCheckBoxCell))
                dgv.EndEdit();
        }

        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits in column 0 affect the Enable all state. Changes made while the flag is
            // set come from bulk updates and are skipped.
            if ((e.ColumnIndex == 0) && !_updatingDataGridView)
            {
                this.UpdateEnableAllCheckBox();
            }
        }

        /// <summary>
        /// Add, Insert and Delete all act on the grid of the current type. The resulting row events
        /// then refresh the Delete button through AllowRemove.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            switch (SimDisResultType)
            {
                case Common.SimDisResultType.BoilingPoint:
                    this.BoilingPointGrid.AddRow();
                    break;
                case Common.SimDisResultType.CutVolume:
                    this.CutVolumeGrid.AddRow();
                    break;
                case Common.SimDisResultType.SummedVolume:
                    this.SummedVolumeGrid.AddRow();
                    break;
            }
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            switch (SimDisResultType)
            {
                case Common.SimDisResultType.BoilingPoint:
                    this.BoilingPointGrid.InsertRow();
                    break;
                case Common.SimDisResultType.CutVolume:
                    this.CutVolumeGrid.InsertRow();
                    break;
                case Common.SimDisResultType.SummedVolume:
                    this.SummedVolumeGrid.InsertRow();
                    break;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            switch (SimDisResultType)
            {
                case Common.SimDisResultType.BoilingPoint:
                    this.BoilingPointGrid.DeleteRow();
                    break;
                case Common.SimDisResultType.CutVolume:
                    this.CutVolumeGrid.DeleteRow();
                    break;
                case Common.SimDisResultType.SummedVolume:
                    this.SummedVolumeGrid.DeleteRow();
                    break;
            }
        }

        /// <summary>
        /// The current type's grid is reached through its property, so it is created if needed. The
        /// others are hidden through their fields only if they already exist, which avoids creating
        /// grids that are never shown.
        /// </summary>
        private void UpdateDataGridVisibility()
        {
            switch (SimDisResultType)
            {
                case Common.SimDisResultType.BoilingPoint:
                    this.BoilingPointGrid.Visible = true;
                    if (_cutVolumeGrid != null)
                        _cutVolumeGrid.Visible = false;
                    if (_summedVolumeGrid != null)
                        _summedVolumeGrid.Visible = false;
                    break;
                case Common.SimDisResultType.CutVolume:
                    if (_boilingPointGrid != null)
                        _boilingPointGrid.Visible = false;
                    this.CutVolumeGrid.Visible = true;
                    if (_summedVolumeGrid != null)
                        _summedVolumeGrid.Visible = false;
                    break;
                case Common.SimDisResultType.SummedVolume:
                    if (_boilingPointGrid != null)
                        _boilingPointGrid.Visible = false;
                    if (_cutVolumeGrid != null)
                        _cutVolumeGrid.Visible = false;
                    this.SummedVolumeGrid.Visible = true;
                    break;
            }

            // Called after the switch so the Enable all box reflects the rows of the grid that
            // just became visible.
            this.UpdateEnableAllCheckBox();
        }

        /// <summary>
        /// Collapses the chart for cut volume or when the box is unchecked. Otherwise it redraws,
        /// so an uncollapsed Panel2 never shows stale data.
        /// </summary>
        private void UpdateChartVisibility()
        {
            this._splitContainer.Panel2Collapsed = (this.SimDisResultType == Common.SimDisResultType.CutVolume || !_chkShowResultGraph.Checked);

            if (this.SimDisResultType != Common.SimDisResultType.CutVolume && _chkShowResultGraph.Checked)
                this.UpdateResultGraph();
        }

        /// <summary>
        /// Sets the shared flag around the CheckState assignment because that assignment raises
        /// CheckedChanged. The flag makes _chkEnableAll_CheckedChanged and
        /// DataGridView_CellValueChanged ignore it. If no type matches, the box is shown as
        /// checked.
        /// </summary>
        private void UpdateEnableAllCheckBox()
        {
            if (!_updatingDataGridView)
            {
                _updatingDataGridView = true;

                CheckState enableAllState = CheckState.Checked;
                switch (SimDisResultType)
                {
                    case Common.SimDisResultType.BoilingPoint:
                        enableAllState = GetAllEnabled(BoilingPointGrid);
                        break;
                    case Common.SimDisResultType.CutVolume:
                        enableAllState = GetAllEnabled(CutVolumeGrid);
                        break;
                    case Common.SimDisResultType.SummedVolume:
                        enableAllState = GetAllEnabled(SummedVolumeGrid);
                        break;
                }

                _chkEnableAll.CheckState = enableAllState;

                _updatingDataGridView = false;
            }
        }

        private void UpdateResultGraph()
        {
            // Does nothing without a setup method, because the axis unit text comes from that
            // method's temperature unit.
            if (SimDisView.SetupMethod != null)
            {
                string percOffText = "Percent Off [LV%]";
                string boilingPointText = "Boiling Point (" + Common.DisplayValueConversion.TemperatureUnitToText(SimDisView.SetupMethod.TemperatureUnit) + ")";

                List<double> xData = new List<double>();
                List<double> yData = new List<double>();

                switch (this.SimDisResultType)
                {
                    case Common.SimDisResultType.BoilingPoint:
                        this.ResultChart.Title = "Boiling Point";
                        this.ResultChart.XLabel = percOffText;
                        this.ResultChart.YLabel = boilingPointText;
                        // For boiling point results, percent off runs along X and temperature up
                        // Y. The summed volume case below swaps the axes. The grid fills both
                        // lists, which are then narrowed from double to float for the series.
                        this.BoilingPointGrid.GetCurrentResults(xData, yData);
                        this.DataSeries.XData = xData.ConvertAll(v => (float)v);
                        this.DataSeries.YData = yData.ConvertAll(v => (float)v);
                        break;
                    case Common.SimDisResultType.SummedVolume:
                        this.ResultChart.Title = "Summed Volume";
                        this.ResultChart.XLabel = boilingPointText;
                        this.ResultChart.YLabel = percOffText;
                        this.SummedVolumeGrid.GetCurrentResults(xData, yData);
                        this.DataSeries.XData = xData.ConvertAll(v => (float)v);
                        this.DataSeries.YData = yData.ConvertAll(v => (float)v);
                        break;
                }
            }
        }

        /// <summary>
        /// Turns the display form into the stored form: percent signs are handled by ReplacePercent
        /// first, then '#' becomes "%s", or "%s%s" for volume types, which carry a value and a
        /// unit. NameToDisplay performs the reverse steps.
        /// </summary>
        private string DisplayToName(Common.SimDisResultType resultType, string display)
        {
            string name = string.Empty;
            display = GcModel.SimDisSetup.ReplacePercent(display, true);

            switch (resultType)
            {
                case Common.SimDisResultType.BoilingPoint:
                    name = GcModel.SimDisSetup.FmtReplace(display, "#", "%s", null, true);
                    break;
                case Common.SimDisResultType.CutVolume:
                case Common.SimDisResultType.SummedVolume:
                    name = GcModel.SimDisSetup.FmtReplace(display, "#", "%s%s", null, true);
                    break;
            }

            return name;
        }

        /// <summary>
        /// Builds a string.Format pattern from a display template: '#' becomes {0} for boiling
        /// point or {0}{1} for volume types, matching the arguments ResultNameExample passes.
        /// Unlike DisplayToName, it leaves percent signs untouched.
        /// </summary>
        private string DisplayToNameCS(Common.SimDisResultType resultType, string display)
        {
            string name = string.Empty;

            switch (resultType)
            {
                case Common.SimDisResultType.BoilingPoint:
                    name = GcModel.SimDisSetup.FmtReplace(display, "#", "{0}", null, true);
                    break;
                case Common.SimDisResultType.CutVolume:
                case Common.SimDisResultType.SummedVolume:
                    name = GcModel.SimDisSetup.FmtReplace(display, "#", "{0}{1}", null, true);
                    break;
            }

            return name;
        }

        /// <summary>
        /// Reverses DisplayToName: ReplacePercent is applied with false, then "%s" or "%s%s" is
        /// turned back into '#'. Example: a stored boiling point name "T%s" displays as "T#".
        /// </summary>
        private string NameToDisplay(Common.SimDisResultType resultType, string name)
        {
            string display = string.Empty;

            display = GcModel.SimDisSetup.ReplacePercent(name, false);

            switch (resultType)
            {
                case Common.SimDisResultType.BoilingPoint:
                    display = GcModel.SimDisSetup.FmtReplace(display, "%s", "#", null, false);
                    break;
                case Common.SimDisResultType.CutVolume:
                case Common.SimDisResultType.SummedVolume:
                    display = GcModel.SimDisSetup.FmtReplace(display, "%s%s", "#", null, false);
                    break;
            }

            return display;
        }
    }
}
