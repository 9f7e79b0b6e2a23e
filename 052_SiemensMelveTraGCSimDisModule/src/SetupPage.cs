/*
 * Builds and runs the simulated distillation setup page. OnLoad lays out the controls for detector
 * choice, acquisition and integration times, thresholds, temperature unit and total area, plus the
 * component grid. UpdateData then rebinds every control, either to the current
 * SimDisView.SetupMethod or to this page's own wrapper properties. Those wrappers convert between
 * seconds stored in the model and the user's display time unit, find the detector event matching
 * SetupMethod.DetID, and raise change notifications so bound fields refresh. The page forwards
 * IDataErrorInfo validation to the detector event or setup method, which two ErrorProviders read
 * through BindingSources, and guard flags keep handlers from reacting to changes the page makes
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;
using System.Drawing;
using Common;
using System.Windows.Forms.Layout;
using System.Linq;
using System.Globalization;
namespace Siemens.MelveTra.GC.SimDisModule
{
	public class SetupPage : SimDisPageBase, System.ComponentModel.IDataErrorInfo
	{
		/// <summary>
		/// Created on first read of the SetupGrid property, which also adds it to Controls; the
		/// button handlers use this field directly and rely on OnLoad having touched SetupGrid
		/// first.
		/// </summary>
		private SetupGrid _dgvSetupPeakList;
		/// <summary>
		/// Set while the detector change handler runs, so that reverting SelectedValue after a
		/// cancelled prompt does not re-enter the handler and prompt again.
		/// </summary>
		private bool _changingDetector;
		/// <summary>
		/// Wraps the page itself so _epSetupPage can query this page's IDataErrorInfo for the time
		/// fields bound through it.
		/// </summary>
		private System.Windows.Forms.BindingSource _bsSetupPage;
		private System.Windows.Forms.ErrorProvider _epSetupPage;
		/// <summary>
		/// Wraps SetupMethod so _epSetupMethod can show its validation errors; only controls bound
		/// through this source get its icons, which here is the total area ID box.
		/// </summary>
		private System.Windows.Forms.BindingSource _bsSetupMethod;
		private System.Windows.Forms.ErrorProvider _epSetupMethod;

		/// <summary>
		/// Chosen unit while the default unit is off; seeded from the method's TemperatureUnit in
		/// OnSimDisChanged and read by UpdateSimDisTempUnit.
		/// </summary>
		private bool _useCelsius = true;
		private System.Windows.Forms.ComboBox _cboDetectorList = new System.Windows.Forms.ComboBox();
		/// <summary>
		/// True while UpdateDetectorList repopulates the combo, so the SelectedValueChanged events
		/// raised by the rebuild do not prompt for a detector change.
		/// </summary>
		private bool _updatingDetectorList;
		private System.Windows.Forms.CheckBox _chkSimDisEnabled = new System.Windows.Forms.CheckBox();
		private NumericTextBox _txtDetectorStart = new NumericTextBox();
		private NumericTextBox _txtDetectorStop = new NumericTextBox();
		private NumericTextBox _txtIntegrationStart = new NumericTextBox();
		private NumericTextBox _txtIntegrationStop = new NumericTextBox();
		private NumericTextBox _txtThresholdStart = new NumericTextBox();
		private NumericTextBox _txtThresholdStop = new NumericTextBox();
		private System.Windows.Forms.CheckBox _chkAttachStart = new System.Windows.Forms.CheckBox();
		private System.Windows.Forms.CheckBox _chkAttachStop = new System.Windows.Forms.CheckBox();
		private System.Windows.Forms.CheckBox _chkUseDefaultTempUnit = new System.Windows.Forms.CheckBox();
		private System.Windows.Forms.RadioButton _optUseCelsius = new System.Windows.Forms.RadioButton();
		private System.Windows.Forms.RadioButton _optUseFehrenheit = new System.Windows.Forms.RadioButton();
		private System.Windows.Forms.CheckBox _chkTotalAreaEnabled = new System.Windows.Forms.CheckBox();
		private System.Windows.Forms.TextBox _txtTotalAreaName = new System.Windows.Forms.TextBox();
		private NumericTextBox _txtTotalAreaId = new NumericTextBox();
		private System.Windows.Forms.Label _lblTotalArea = new System.Windows.Forms.Label();
		private System.Windows.Forms.CheckBox _chkBaselineChrom = new System.Windows.Forms.CheckBox();
		private System.Windows.Forms.CheckBox _chkRfCorrection = new System.Windows.Forms.CheckBox();
		private System.Windows.Forms.CheckBox _chkEnableAll = new System.Windows.Forms.CheckBox();

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			// Docked Top and added first, so it ends up deepest in the z-order; WinForms docks
			// from the back of the z-order, which keeps this row at the very top of the page.
			System.Windows.Forms.FlowLayoutPanel flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
			flowLayoutPanel.WrapContents = false;
			flowLayoutPanel.AutoSize = true;
			flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Controls.Add(flowLayoutPanel);

			//Add simulated distillation enabled checkbox
			_chkSimDisEnabled.Text = "&Enable simulated distillation";
			_chkSimDisEnabled.AutoSize = true;
			_chkSimDisEnabled.Margin = new System.Windows.Forms.Padding(3, 5, 0, 0);
			flowLayoutPanel.Controls.Add(_chkSimDisEnabled);

			//Add label for Detector dropdownlist
			Label lblTempUnit = new Label();
			lblTempUnit.Text = "&Active detector:";
			lblTempUnit.AutoSize = true;
			lblTempUnit.Margin = new Padding(19, 6, 0, 0);
			flowLayoutPanel.Controls.Add(lblTempUnit);

			//Add Detector dropdownlist
			_cboDetectorList.Width = 150;
			_cboDetectorList.Margin = new Padding(0, 3, 0, 0);
			_cboDetectorList.SelectedValueChanged += new System.EventHandler(_cboDetectorList_SelectedValueChanged);
			flowLayoutPanel.Controls.Add(_cboDetectorList);

			TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
			tableLayoutPanel.RowCount = 2;
			tableLayoutPanel.ColumnCount = 3;
			tableLayoutPanel.AutoSize = true;
			tableLayoutPanel.Dock = DockStyle.Top;
			this.Controls.Add(tableLayoutPanel);
			// Index 0 puts this panel in front of the first row, so it docks below it rather than
			// above it.
			this.Controls.SetChildIndex(tableLayoutPanel, 0);

			GroupBox grpDataAcquisition = new GroupBox();
			grpDataAcquisition.Text = "&Data acquisition";
			grpDataAcquisition.AutoSize = true;
			grpDataAcquisition.Padding = new Padding(10);
			tableLayoutPanel.Controls.Add(grpDataAcquisition, 0, 0);

			TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.ColumnCount = 3;
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.Dock = DockStyle.Fill;
			grpDataAcquisition.Controls.Add(tableLayoutPanel1);

			Label lblStart = new Label();
			lblStart.Text = "Start:";
			lblStart.AutoSize = true;
			lblStart.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel1.Controls.Add(lblStart, 0, 0);

			Label lblStop = new Label();
			lblStop.Text = "Stop:";
			lblStop.AutoSize = true;
			lblStop.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel1.Controls.Add(lblStop, 0, 1);

			_txtDetectorStart.Width = 50;
			tableLayoutPanel1.Controls.Add(_txtDetectorStart, 1, 0);

			_txtDetectorStop.Width = 50;
			tableLayoutPanel1.Controls.Add(_txtDetectorStop, 1, 1);

			Label lblStartTimeUnit = new Label();
			lblStartTimeUnit.AutoSize = true;
			lblStartTimeUnit.Margin = new Padding(0, 5, 0, 0);
			// Bound to TimeUnitText on the page itself; the text refreshes when OnTimeUnitChanged
			// raises a change notification for every property.
			lblStartTimeUnit.DataBindings.Add("Text", this, "TimeUnitText");
			tableLayoutPanel1.Controls.Add(lblStartTimeUnit, 2, 0);

			Label lblStopTimeUnit = new Label();
			lblStopTimeUnit.AutoSize = true;
			lblStopTimeUnit.Margin = new Padding(0, 5, 0, 0);
			lblStopTimeUnit.DataBindings.Add("Text", this, "TimeUnitText");
			tableLayoutPanel1.Controls.Add(lblStopTimeUnit, 2, 1);

			GroupBox grpIntegration = new GroupBox();
			grpIntegration.Text = "Inte&gration";
			grpIntegration.AutoSize = true;
			grpIntegration.Padding = new Padding(10);
			tableLayoutPanel.Controls.Add(grpIntegration, 1, 0);
			// The integration group spans both remaining columns of the first row, because its
			// table needs six columns of inputs, units and attach-baseline boxes.
			tableLayoutPanel.SetColumnSpan(grpIntegration, 2);

			Label lblThreshold = new Label();
			lblThreshold.Text = "&Threshold";
			lblThreshold.AutoSize = true;
			// Placed by absolute position over the group's docked table, so these headings line up
			// with the threshold and attach columns only at the current widths and margins.
			lblThreshold.Location = new Point(139, 0);
			grpIntegration.Controls.Add(lblThreshold);

			Label lblAttachBaseline = new Label();
			lblAttachBaseline.Text = "Attach baseline";
			lblAttachBaseline.AutoSize = true;
			lblAttachBaseline.Location = new Point(229, 0);
			grpIntegration.Controls.Add(lblAttachBaseline);

			TableLayoutPanel tableLayoutPanel2 = new TableLayoutPanel();
			tableLayoutPanel2.RowCount = 2;
			tableLayoutPanel2.ColumnCount = 6;
			tableLayoutPanel2.AutoSize = true;
			tableLayoutPanel2.Dock = DockStyle.Fill;
			grpIntegration.Controls.Add(tableLayoutPanel2);

			Label lblStart1 = new Label();
			lblStart1.Text = "Start:";
			lblStart1.AutoSize = true;
			lblStart1.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel2.Controls.Add(lblStart1, 0, 0);

			Label lblStop1 = new Label();
			lblStop1.Text = "Stop:";
			lblStop1.AutoSize = true;
			lblStop1.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel2.Controls.Add(lblStop1, 0, 1);

			_txtIntegrationStart.Width = 50;
			tableLayoutPanel2.Controls.Add(_txtIntegrationStart, 1, 0);

			_txtIntegrationStop.Width = 50;
			tableLayoutPanel2.Controls.Add(_txtIntegrationStop, 1, 1);

			Label lblIntegrationTimeUnit1 = new Label();
			lblIntegrationTimeUnit1.AutoSize = true;
			lblIntegrationTimeUnit1.Margin = new Padding(0, 5, 15, 0);
			lblIntegrationTimeUnit1.DataBindings.Add("Text", this, "TimeUnitText");
			tableLayoutPanel2.Controls.Add(lblIntegrationTimeUnit1, 2, 0);

			Label lblIntegrationTimeUnit2 = new Label();
			lblIntegrationTimeUnit2.AutoSize = true;
			lblIntegrationTimeUnit2.Margin = new Padding(0, 5, 15, 0);
			lblIntegrationTimeUnit2.DataBindings.Add("Text", this, "TimeUnitText");
			tableLayoutPanel2.Controls.Add(lblIntegrationTimeUnit2, 2, 1);

			_txtThresholdStart.Width = 50;
			tableLayoutPanel2.Controls.Add(_txtThresholdStart, 3, 0);

			_txtThresholdStop.Width = 50;
			tableLayoutPanel2.Controls.Add(_txtThresholdStop, 3, 1);

			Label lblThresholdUnit1 = new Label();
			lblThresholdUnit1.Text = "µV";
			lblThresholdUnit1.AutoSize = true;
			lblThresholdUnit1.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel2.Controls.Add(lblThresholdUnit1, 4, 0);

			Label lblThresholdUnit2 = new Label();
			lblThresholdUnit2.Text = "µV";
			lblThresholdUnit2.AutoSize = true;
			lblThresholdUnit2.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel2.Controls.Add(lblThresholdUnit2, 4, 1);

			_chkAttachStart.Text = "at &start";
			_chkAttachStart.AutoSize = true;
			_chkAttachStart.Margin = new Padding(15, 5, 0, 0);
			tableLayoutPanel2.Controls.Add(_chkAttachStart, 5, 0);

			_chkAttachStop.Text = "at sto&p";
			_chkAttachStop.AutoSize = true;
			_chkAttachStop.Margin = new Padding(15, 5, 0, 0);
			tableLayoutPanel2.Controls.Add(_chkAttachStop, 5, 1);

			GroupBox grpTemperatureUnit = new GroupBox();
			grpTemperatureUnit.Text = "Temperature Unit";
			grpTemperatureUnit.AutoSize = true;
			grpTemperatureUnit.Padding = new Padding(10);
			tableLayoutPanel.Controls.Add(grpTemperatureUnit, 0, 1);

			FlowLayoutPanel flpTemperatureUnit = new FlowLayoutPanel();
			flpTemperatureUnit.FlowDirection = FlowDirection.TopDown;
			flpTemperatureUnit.WrapContents = false;
			flpTemperatureUnit.AutoSize = true;
			flpTemperatureUnit.Dock = DockStyle.Fill;
			grpTemperatureUnit.Controls.Add(flpTemperatureUnit);

			_chkUseDefaultTempUnit.Text = "&Use default unit";
			_chkUseDefaultTempUnit.AutoSize = true;
			flpTemperatureUnit.Controls.Add(_chkUseDefaultTempUnit);

			_optUseCelsius.Text = "&Celsius (°C)";
			_optUseCelsius.AutoSize = true;
			_optUseCelsius.Margin = new Padding(3, 3, 3, 3);
			flpTemperatureUnit.Controls.Add(_optUseCelsius);

			_optUseFehrenheit.Text = "&Fahrenheit (°F)";
			_optUseFehrenheit.AutoSize = true;
			flpTemperatureUnit.Controls.Add(_optUseFehrenheit);

			GroupBox grpTotalArea = new GroupBox();
			grpTotalArea.AutoSize = true;
			grpTotalArea.Padding = new Padding(10);
			tableLayoutPanel.Controls.Add(grpTotalArea, 1, 1);

			_chkTotalAreaEnabled.Text = "T&otal Area";
			_chkTotalAreaEnabled.AutoSize = true;
			_chkTotalAreaEnabled.Location = new Point(9, -1);
			grpTotalArea.Controls.Add(_chkTotalAreaEnabled);

			TableLayoutPanel tableLayoutPanel3 = new TableLayoutPanel();
			tableLayoutPanel3.RowCount = 3;
			tableLayoutPanel3.ColumnCount = 2;
			tableLayoutPanel3.AutoSize = true;
			tableLayoutPanel3.Dock = DockStyle.Fill;
			grpTotalArea.Controls.Add(tableLayoutPanel3);

			Label lblName = new Label();
			lblName.Text = "&Name:";
			lblName.AutoSize = true;
			lblName.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel3.Controls.Add(lblName, 0, 0);

			Label lblID = new Label();
			lblID.Text = "&ID:";
			lblID.AutoSize = true;
			lblID.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel3.Controls.Add(lblID, 0, 1);

			Label lblResult = new Label();
			lblResult.Text = "Result:";
			lblResult.AutoSize = true;
			lblResult.Margin = new Padding(0, 5, 0, 0);
			tableLayoutPanel3.Controls.Add(lblResult, 0, 2);

			_txtTotalAreaName.Width = 80;
			tableLayoutPanel3.Controls.Add(_txtTotalAreaName, 1, 0);

			// Integer-only, non-negative input for the ID; validation errors for this box come
			// from the setup method through _epSetupMethod.
			_txtTotalAreaId.AllowDecimal = false;
			_txtTotalAreaId.AllowNegative = false;
			_txtTotalAreaId.Width = _txtTotalAreaName.Width;
			tableLayoutPanel3.Controls.Add(_txtTotalAreaId, 1, 1);

			// Matching the name box's size keeps the result cell as wide as the inputs above it,
			// even when the total area text is empty.
			_lblTotalArea.MinimumSize = _txtTotalAreaName.Size;
			_lblTotalArea.AutoSize = true;
			_lblTotalArea.BackColor = SimDisView.ResultColor;
			_lblTotalArea.Margin = new Padding(3, 3, 0, 0);
			_lblTotalArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tableLayoutPanel3.Controls.Add(_lblTotalArea, 1, 2);

			// Keeps the temperature group as tall as the total area group beside it, so both cells
			// of the second row line up.
			grpTemperatureUnit.DataBindings.Add("Height", grpTotalArea, "Height");

			FlowLayoutPanel flpSetupA = new FlowLayoutPanel();
			flpSetupA.FlowDirection = FlowDirection.TopDown;
			flpSetupA.WrapContents = false;
			flpSetupA.AutoSize = true;
			flpSetupA.Dock = DockStyle.Fill;
			//Add itmes(CheckBox, Radio button, Button) to panel
			tableLayoutPanel.Controls.Add(flpSetupA, 2, 1);

			_chkBaselineChrom.Text = "Use &baseline chromatogram";
			_chkBaselineChrom.AutoSize = true;
			_chkBaselineChrom.Margin = new Padding(3, 6, 0, 0);
			// Created, laid out and hidden; UpdateData never binds it, so it carries no setup
			// value.
			_chkBaselineChrom.Visible = false;
			//Add Use Baseline chromatogram
			flpSetupA.Controls.Add(_chkBaselineChrom);

			_chkRfCorrection.Text = "Use &reponse factor correction";
			_chkRfCorrection.AutoSize = true;
			flpSetupA.Controls.Add(_chkRfCorrection);

			Button btnRenumberAllSimDisId = new Button();
			btnRenumberAllSimDisId.FlatStyle = System.Windows.Forms.FlatStyle.System;
			btnRenumberAllSimDisId.Text = "Renu&mber all IDs...";
			btnRenumberAllSimDisId.AutoSize = true;
			flpSetupA.Controls.Add(btnRenumberAllSimDisId);
			btnRenumberAllSimDisId.Click += new System.EventHandler(RenumberAllId_Click);

			FlowLayoutPanel flowLayoutPanel1 = new FlowLayoutPanel();
			flowLayoutPanel1.FlowDirection = FlowDirection.LeftToRight;
			flowLayoutPanel1.WrapContents = false;
			flowLayoutPanel1.AutoSize = true;
			flowLayoutPanel1.Dock = DockStyle.Top;
			this.Controls.Add(flowLayoutPanel1);
			// Moved to index 0 so it docks under the detector settings table; the grid then goes
			// in front of it and takes the remaining space.
			this.Controls.SetChildIndex(flowLayoutPanel1, 0);

			//Add Report individual components label
			Label lblIndividualComp = new Label();
			lblIndividualComp.Text = "Report individual components:";
			lblIndividualComp.AutoSize = true;
			lblIndividualComp.Margin = new Padding(0, 4, 0, 0);
			flowLayoutPanel1.Controls.Add(lblIndividualComp);

			//Add Enable all checkbox
			_chkEnableAll.Text = "Enable all";
			_chkEnableAll.AutoSize = true;
			flowLayoutPanel1.Controls.Add(_chkEnableAll);
			_chkEnableAll.CheckedChanged += new System.EventHandler(_chkEnableAll_CheckedChanged);

			//Add Add button
			Button btnAdd = new Button();
			btnAdd.Text = "Add";
			btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			btnAdd.Click += new System.EventHandler(btnAdd_Click);
			// Reading SetupGrid here creates the grid on first use, so the Add, Insert and Delete
			// buttons follow the grid's AllowNew and AllowRemove flags.
			btnAdd.DataBindings.Add("Enabled", this.SetupGrid, "AllowNew");
			flowLayoutPanel1.Controls.Add(btnAdd);

			//Add insert button
			Button btnInsert = new Button();
			btnInsert.Text = "Insert";
			btnInsert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			btnInsert.Click += new System.EventHandler(btnInsert_Click);
			btnInsert.DataBindings.Add("Enabled", this.SetupGrid, "AllowNew");
			flowLayoutPanel1.Controls.Add(btnInsert);

			//Add Delete button
			Button btnDelete = new Button();
			btnDelete.Text = "Delete";
			btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			btnDelete.Click += new System.EventHandler(btnDelete_Click);
			btnDelete.DataBindings.Add("Enabled", this.SetupGrid, "AllowRemove");
			flowLayoutPanel1.Controls.Add(btnDelete);

			// The grid is docked Fill and must be frontmost, since Fill takes only the space left
			// after all Top-docked panels behind it are placed.
			this.Controls.SetChildIndex(this.SetupGrid, 0);
		}

		protected override void OnSimDisChanged()
		{
			base.OnSimDisChanged();

			// Without a setup method the last _useCelsius value is kept, and UpdateSimDisTempUnit
			// below does nothing.
			if (SimDisView.SetupMethod != null)
			{
				_useCelsius = (SimDisView.SetupMethod.TemperatureUnit == TemperatureUnits.Celsius);
			}

			UpdateSimDisTempUnit();
		}

		protected override void OnChromatogramLoaded()
		{
			base.OnChromatogramLoaded();

			// Total area comes from the chromatogram's SimDis result, so a newly loaded
			// chromatogram has to refresh the result label.
			OnPropertyChanged("TotalArea");
		}

		protected override void OnAnalysisCompleted()
		{
			base.OnAnalysisCompleted();

			OnPropertyChanged("TotalArea");
		}

		protected override void OnTimeUnitChanged(TimeUnits newTimeUnit)
		{
			base.OnTimeUnitChanged(newTimeUnit);

			// The empty name refreshes every property bound to this page, including the time unit
			// labels and all four time fields shown in the new unit.
			OnPropertyChanged("");
		}

		protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
		{
			// The setup method's unit is updated before the base handler runs, so that it follows
			// a new application default when the default unit is in use.
			UpdateSimDisTempUnit();
			base.OnTemperatureUnitChanged(newTempUnit);
		}

		protected override void UpdateData()
		{
			base.UpdateData();

			// Each binding is cleared before being added again, because UpdateData may run many
			// times and a control cannot hold two bindings for the same property.
			_chkSimDisEnabled.DataBindings.Clear();
			_chkSimDisEnabled.DataBindings.Add("Checked", SimDisView.SetupMethod, "SimDisEnabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			// Runs before the bindings below so the combo already shows the current detector when
			// the rest of the page is rebound.
			UpdateDetectorList();

			if (_bsSetupPage == null)
			{
				_bsSetupPage = new BindingSource();
			}
			// The page binds to itself through a BindingSource, so the time text boxes and the
			// ErrorProvider share one binding manager and error icons follow the IDataErrorInfo
			// indexer.
			_bsSetupPage.DataSource = this;

			if (_epSetupPage == null)
			{
				_epSetupPage = new ErrorProvider(this);
			}
			_epSetupPage.DataSource = _bsSetupPage;
			// Negative padding of the icon width plus 3 draws the error icon inside the right edge
			// of each text box instead of beside it.
			_epSetupPage.SetIconPadding(_txtDetectorStart, -_epSetupPage.Icon.Width - 3);
			_epSetupPage.SetIconPadding(_txtDetectorStop, -_epSetupPage.Icon.Width - 3);
			_epSetupPage.SetIconPadding(_txtIntegrationStart, -_epSetupPage.Icon.Width - 3);
			_epSetupPage.SetIconPadding(_txtIntegrationStop, -_epSetupPage.Icon.Width - 3);

			_txtDetectorStart.DataBindings.Clear();
			_txtDetectorStart.DataBindings.Add("Text", _bsSetupPage, "StartTime", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_txtDetectorStop.DataBindings.Clear();
			_txtDetectorStop.DataBindings.Add("Text", _bsSetupPage, "StopTime", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_txtIntegrationStart.DataBindings.Clear();
			_txtIntegrationStart.DataBindings.Add("Text", _bsSetupPage, "IntegrationStart", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_txtIntegrationStop.DataBindings.Clear();
			_txtIntegrationStop.DataBindings.Add("Text", _bsSetupPage, "IntegrationStop", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			if (_bsSetupMethod == null)
			{
				_bsSetupMethod = new BindingSource();
			}
			_bsSetupMethod.DataSource = SimDisView.SetupMethod;

			if (_epSetupMethod == null)
			{
				_epSetupMethod = new ErrorProvider(this);
			}
			_epSetupMethod.DataSource = _bsSetupMethod;
			_epSetupMethod.SetIconPadding(_txtTotalAreaId, -_epSetupMethod.Icon.Width - 3);

			_txtThresholdStart.DataBindings.Clear();
			// These bind straight to SetupMethod with formatting on, so they get no icons from
			// _epSetupMethod, which only covers controls bound through _bsSetupMethod.
			_txtThresholdStart.DataBindings.Add("Text", SimDisView.SetupMethod, "ThresholdStart", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_txtThresholdStop.DataBindings.Clear();
			_txtThresholdStop.DataBindings.Add("Text", SimDisView.SetupMethod, "ThresholdStop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_chkAttachStart.DataBindings.Clear();
			_chkAttachStart.DataBindings.Add("Checked", SimDisView.SetupMethod, "AttachBaselineStart", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_chkAttachStop.DataBindings.Clear();
			_chkAttachStop.DataBindings.Add("Checked", SimDisView.SetupMethod, "AttachBaselineStop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_chkUseDefaultTempUnit.DataBindings.Clear();
			_chkUseDefaultTempUnit.DataBindings.Add("Checked", this, "UseDefaultTempUnit", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_optUseCelsius.DataBindings.Clear();
			// Both temperature options depend on UseDefaultTempUnit for Enabled, and Fahrenheit
			// takes its Checked state from UseCelsius, so the two options are driven by one value.
			_optUseCelsius.DataBindings.Add(new BooleanBinding("Enabled", this, "UseDefaultTempUnit", true));
			_optUseCelsius.DataBindings.Add("Checked", this, "UseCelsius", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_optUseFehrenheit.DataBindings.Clear();
			_optUseFehrenheit.DataBindings.Add(new BooleanBinding("Enabled", this, "UseDefaultTempUnit", true));
			_optUseFehrenheit.DataBindings.Add(new BooleanBinding("Checked", this, "UseCelsius", true));

			_chkTotalAreaEnabled.DataBindings.Clear();
			_chkTotalAreaEnabled.DataBindings.Add("Checked", SimDisView.SetupMethod, "TotalAreaEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_txtTotalAreaName.DataBindings.Clear();
			_txtTotalAreaName.DataBindings.Add("Text", SimDisView.SetupMethod, "TotalAreaName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			_txtTotalAreaId.DataBindings.Clear();
			// Unlike the other SetupMethod fields, the ID goes through _bsSetupMethod so that
			// _epSetupMethod can mark invalid IDs.
			_txtTotalAreaId.DataBindings.Add(new Binding("Text", _bsSetupMethod, "TotalAreaID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));

			_lblTotalArea.DataBindings.Clear();
			_lblTotalArea.DataBindings.Add("Text", this, "TotalArea");

			_chkRfCorrection.DataBindings.Clear();
			// Bound to CheckState so the box can show a mixed state, not just checked or
			// unchecked.
			_chkRfCorrection.DataBindings.Add("CheckState", this, "EnableAllResponseFactorCorrection", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			// Grid contents may have changed with the new setup, so the Enable all box is
			// recomputed from the grid.
			UpdateEnableAllCheckBox();
		}

		/// <summary>
		/// Start time of the detector event for the selected detector, in display units; shows 0
		/// when there is no setup method or no event matches DetID.
		/// </summary>
		public double StartTime
		{
			get
			{
				double startTime = 0;

				if (SimDisView.SetupMethod != null)
				{
					Method method = SimDisView.SimDisMethod;

					// FirstOrDefault returns null when no detector event matches DetID, and the
					// time then stays 0.
					DetectorEvent detectorEvent = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == SimDisView.SetupMethod.DetID);
					if (detectorEvent != null)
						startTime = DisplayValueConversion.SecondsToDisplayTime(detectorEvent.StartTime);
				}

				return startTime;
			}
			set
			{
				if (SimDisView.SetupMethod != null)
				{
					Method method = SimDisView.SimDisMethod;
					DetectorEvent detectorEvent = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == SimDisView.SetupMethod.DetID);
					if (detectorEvent != null)
						detectorEvent.StartTime = DisplayValueConversion.DisplayTimeToSeconds(value);
					// Raised even when no event matched and nothing was written, so the text box
					// re-reads the getter and falls back to 0; it also refreshes error icons for
					// all fields.
					OnPropertyChanged("");
				}
			}
		}

		/// <summary>
		/// Mirrors StartTime for the detector event's stop time, with the same fallback to 0 and
		/// the same full refresh on set.
		/// </summary>
		public double StopTime
		{
			get
			{
				double stopTime = 0;

				if (SimDisView.SetupMethod != null)
				{
					Method method = SimDisView.SimDisMethod;

					DetectorEvent detectorEvent = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == SimDisView.SetupMethod.DetID);
					if (detectorEvent != null)
						stopTime = DisplayValueConversion.SecondsToDisplayTime(detectorEvent.StopTime);
				}

				return stopTime;
			}
			set
			{
				if (SimDisView.SetupMethod != null)
				{
					Method method = SimDisView.SimDisMethod;
					DetectorEvent detectorEvent = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == SimDisView.SetupMethod.DetID);
					if (detectorEvent != null)
						detectorEvent.StopTime = DisplayValueConversion.DisplayTimeToSeconds(value);
					OnPropertyChanged("");
				}
			}
		}

		/// <summary>
		/// The model holds integration start in seconds; the getter converts to the display time
		/// unit and the setter converts back before storing.
		/// </summary>
		public double IntegrationStart
		{
			get
			{
				double integrationStart = 0;

				if (SimDisView.SetupMethod != null)
				{
					integrationStart = DisplayValueConversion.SecondsToDisplayTime(SimDisView.SetupMethod.IntegrationStart);
				}

				return integrationStart;
			}
			set
			{
				if (SimDisView.SetupMethod != null)
				{
					SimDisView.SetupMethod.IntegrationStart = DisplayValueConversion.DisplayTimeToSeconds(value);
					// A change here can affect validation of IntegrationStop, so every field
					// re-reads rather than only this one.
					OnPropertyChanged("");
				}
			}
		}

		public double IntegrationStop
		{
			get
			{
				double integrationStop = 0;

				if (SimDisView.SetupMethod != null)
				{
					integrationStop = DisplayValueConversion.SecondsToDisplayTime(SimDisView.SetupMethod.IntegrationStop);
				}

				return integrationStop;
			}
			set
			{
				if (SimDisView.SetupMethod != null)
				{
					SimDisView.SetupMethod.IntegrationStop = DisplayValueConversion.DisplayTimeToSeconds(value);
					OnPropertyChanged("");
				}
			}
		}

		public string TimeUnitText
		{
			get
			{
				// Falls back to an empty label when no application settings service is available.
				string timeUnitText = String.Empty;

				IBaseApplicationSettingsService applSettings = ServiceManager.GetApplicationSettingsService();
				if (applSettings != null)
				{
					timeUnitText = DisplayValueConversion.TimeUnitToText(applSettings.TimeUnit);
				}

				return timeUnitText;
			}
		}

		public bool UseDefaultTempUnit
		{
			get
			{
				// Treated as true when there is no setup method, which leaves both temperature
				// options disabled.
				bool useDefaultTempUnit = true;

				if (SimDisView.SetupMethod != null)
				{
					useDefaultTempUnit = SimDisView.SetupMethod.UseDefaultTemperature;
				}

				return useDefaultTempUnit;
			}
			set
			{
				// Writing only on a real change keeps the binding from re-entering this setter and
				// from publishing unit events again.
				if ((SimDisView.SetupMethod != null) && (SimDisView.SetupMethod.UseDefaultTemperature != value))
				{
					SimDisView.SetupMethod.UseDefaultTemperature = value;
					// Turning the default on or off can change the effective unit, so the setup
					// method's unit is worked out again before listeners are told.
					UpdateSimDisTempUnit();

					OnPropertyChanged("UseDefaultTempUnit");
				}
			}
		}

		public bool UseCelsius
		{
			get
			{
				// Page-local state, not read from the model; it only affects the setup method
				// while UseDefaultTempUnit is false.
				return _useCelsius;
			}
			set
			{
				if (_useCelsius != value)
				{
					_useCelsius = value;
					UpdateSimDisTempUnit();

					OnPropertyChanged("UseCelsius");
				}
			}
		}

		/// <summary>
		/// Looks up the chromatogram of the selected detector and formats its SimDis total area;
		/// for example 1234567.6 rounds to 1234568 and shows as "1,234,568". A total that rounds to
		/// 0 shows as an empty string, because the "#,#" format prints no digits for zero.
		/// </summary>
		public string TotalArea
		{
			get
			{
				string totalArea = String.Empty;

				if (SimDisView.SetupMethod != null)
				{
					GcApplication application = AnalyzerContext.GetParentApplication(SimDisView.SimDisSetup);
					Chromatogram chromatogram = application.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == SimDisView.SetupMethod.DetID);
					if ((chromatogram != null) && (chromatogram.SimDisResult != null))
					{
						// Math.Round with no mode rounds halves to even, so 2.5 becomes 2 and 3.5
						// becomes 4 before formatting.
						totalArea = Math.Round(chromatogram.SimDisResult.TotalArea, 0).ToString("#,#", CultureInfo.InvariantCulture);
					}
				}

				return totalArea;
			}
		}

		private SetupGrid SetupGrid
		{
			get
			{
				if (_dgvSetupPeakList == null)
				{
					_dgvSetupPeakList = new SetupGrid();
					_dgvSetupPeakList.Dock = DockStyle.Fill;
					_dgvSetupPeakList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(DataGridView_CellValueChanged);
					this.Controls.Add(_dgvSetupPeakList);
					// Index 0 brings the Fill-docked grid to the front so it fills the space left
					// by the Top-docked panels.
					this.Controls.SetChildIndex(_dgvSetupPeakList, 0);
				}

				return _dgvSetupPeakList;
			}
		}

		private void RenumberAllId_Click(object sender, System.EventArgs e)
		{
			NamedPeakArray peakArray = SimDisView.SimDisNamedPeakArray;
			if ((peakArray != null) && (SimDisView.SimDisSetup != null))
			{
				// Suggests the first ID above those already in use; with a highest peak ID of 40
				// the dialog opens at 41.
				int startId = peakArray.HighestPeakIdUsed + 1;

				string caption = "Renumber IDs of all SimDis results";
				RenumberIdDlg dlg = new RenumberIdDlg(caption, startId);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					SimDisView.SimDisSetup.RenumberAllSimDisResultIds(dlg.StartId);

					// Published only after a confirmed renumber, so views listening for
					// SimDisSetupChanged pick up the new IDs.
					ExtensionServices.PublishEvent(SimDisView.SimDisSetup, SimDisEventNames.SimDisSetupChanged);
				}
			}
		}

		private void _cboDetectorList_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// SelectedValue is null while the data source is being swapped, and the two flags
			// block changes made by this page itself, so only a user choice leads to the prompt.
			if ((_cboDetectorList.SelectedValue != null) && (!_changingDetector) && (!_updatingDetectorList))
			{
				_changingDetector = true;

				try
				{
					// The cast holds because UpdateDetectorList fills the combo with
					// KeyValuePair<int, string> items and uses Key as the value member.
					int detectorId = (int)_cboDetectorList.SelectedValue;
					if ((SimDisView.SetupMethod != null) && (SimDisView.SetupMethod.DetID != detectorId))
					{
						DialogResult MsgBoxResult = MessageBox.Show("Changing the detector will re-initialize all simulated distillation method values.", "SimDis Setup", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
						if (MsgBoxResult == DialogResult.OK)
						{
							//Changing the detector will cause the setup page properties to be reinitialized
							Method analysisMethod = SimDisView.SimDisMethod;
							// Confirming replaces the whole SimDis setup with a new one for the
							// chosen detector instead of only changing DetID, which is why the
							// warning says all values are reset.
							analysisMethod.SimDisSetup = SimDisSetup.NewSimDisSetup(detectorId);

							SimDisView.SimDisSetup = analysisMethod.SimDisSetup;
						}
						else
						{
							//Revert back to what was originally there
							_cboDetectorList.SelectedValue = SimDisView.SimDisSetup.SetupMethod.DetID;
						}
					}
				}
				finally
				{
					// Cleared in finally so a failure during the prompt or setup swap does not
					// leave every later detector change ignored.
					_changingDetector = false;
				}
			}
		}

		private void _chkEnableAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Uses _dgvSetupPeakList directly, which exists because OnLoad created the grid
			// through SetupGrid before this box could be clicked.
			SetAllEnabled(_dgvSetupPeakList, _chkEnableAll.Checked);
		}

		private void DataGridView_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// Only column 0 feeds the Enable all state, and edits made while the page itself is
			// updating the grid are ignored so they do not loop back here.
			if ((e.ColumnIndex == 0) && (!_updatingDataGridView))
			{
				UpdateEnableAllCheckBox();
			}
		}

		/// <summary>
		/// The grid does the row work itself; this button is enabled only while the grid's AllowNew
		/// is true, through the binding set in OnLoad.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			_dgvSetupPeakList.AddRow();
		}

		private void btnInsert_Click(object sender, System.EventArgs e)
		{
			_dgvSetupPeakList.InsertRow();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			_dgvSetupPeakList.DeleteRow();
		}

		private void UpdateDetectorList()
		{
			// Skipped while a rebuild is already running, so a reentrant call cannot clear the
			// list mid-way.
			if ((SimDisView.SetupMethod != null) && (!_updatingDetectorList))
			{
				_updatingDetectorList = true;

				try
				{
					GcApplication application = AnalyzerContext.GetParentApplication(SimDisView.SimDisSetup);
					if (application != null)
					{
						// The old data source and bindings are cleared before the new list is
						// assigned, so the combo does not keep items or bindings from the previous
						// application.
						_cboDetectorList.DataSource = null;
						_cboDetectorList.DataBindings.Clear();

						// Detectors are listed in ascending Id order as Id/Name pairs, so Key
						// gives the value and Value gives the shown text.
						_cboDetectorList.DataSource = application.DetectorList.OrderBy(p => p.Id).Select(p1 => new KeyValuePair<int, string>(p1.Id, p1.Name)).ToList();
						_cboDetectorList.ValueMember = "Key";
						_cboDetectorList.DisplayMember = "Value";

						// Selecting the current DetID while the flag is set only shows the stored
						// detector and does not trigger the change prompt.
						_cboDetectorList.SelectedValue = SimDisView.SetupMethod.DetID;
					}
				}
				finally
				{
					_updatingDetectorList = false;
				}
			}
		}

		private void UpdateEnableAllCheckBox()
		{
			if (!_updatingDataGridView)
			{
				// The flag is held while CheckState is assigned, so grid cell changes triggered by
				// that assignment do not call back into this method.
				_updatingDataGridView = true;
				_chkEnableAll.CheckState = GetAllEnabled(_dgvSetupPeakList);
				_updatingDataGridView = false;
			}
		}

		private void UpdateSimDisTempUnit()
		{
			// Decides the effective unit from the default setting: the application's unit when the
			// default is on, with Celsius if no settings service exists, and the page's UseCelsius
			// choice when it is off.
			if (SimDisView.SetupMethod != null)
			{
				TemperatureUnits newSimDisTempUnit = TemperatureUnits.Celsius;

				if (SimDisView.SetupMethod.UseDefaultTemperature)
				{
					IBaseApplicationSettingsService applSettings = ServiceManager.GetApplicationSettingsService();
					if (applSettings != null)
					{
						newSimDisTempUnit = applSettings.TemperatureUnit;
					}
				}
				else
				{
					if (UseCelsius)
					{
						newSimDisTempUnit = TemperatureUnits.Celsius;
					}
					else
					{
						newSimDisTempUnit = TemperatureUnits.Fahrenheit;
					}
				}

				// Only a real change is written and published. For example, with the default off,
				// UseCelsius false and the method in Celsius, the unit becomes Fahrenheit, the
				// label is updated and SetupMethodTemperatureUnitChanged is sent once; calling
				// again changes nothing.
				if (SimDisView.SetupMethod.TemperatureUnit != newSimDisTempUnit)
				{
					SimDisView.SetupMethod.TemperatureUnit = newSimDisTempUnit;
					SimDisView.SetupMethod.TemperatureLabel = DisplayValueConversion.TemperatureUnitToText(newSimDisTempUnit);

					ExtensionServices.PublishEvent(SimDisView.SetupMethod, SimDisEventNames.SetupMethodTemperatureUnitChanged);
				}
			}
		}

		 string System.ComponentModel.IDataErrorInfo.Error
		 {
			 get
			 {
				// No object-level error is reported for the page; only the per-property indexer
				// below returns messages.
				string returnValue = null;

				return returnValue;
			 }
		 }

		 string System.ComponentModel.IDataErrorInfo.this[string propertyName]
		 {
			 get
			 {
				string returnValue = null;

				// Without a setup method, and for any property name other than the four cases
				// below, no error is reported.
				if (SimDisView.SetupMethod != null)
				{
					switch (propertyName)
					{
						case "StartTime":
						case "StopTime":
						{
							 Method method = SimDisView.SimDisMethod;
							 DetectorEvent detectorEvent = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == SimDisView.SetupMethod.DetID);
							 if (detectorEvent != null)
								 returnValue = ((System.ComponentModel.IDataErrorInfo)detectorEvent)[propertyName];

							 break;
						}
						case "IntegrationStart":
						case "IntegrationStop":
						{
							 // Integration limits are validated by the setup method under the same
							 // names that the page exposes.
							 returnValue = ((System.ComponentModel.IDataErrorInfo)SimDisView.SetupMethod)[propertyName];
							 break;
						}
					}
				}

				return returnValue;
			 }
		 }

	}
}
