namespace Siemens.MelveTra.GC.SimDisModule {
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;

	using Siemens.MelveTra.GC.CommonUtilities;
	using Siemens.MelveTra.GC.GcModel;

	/// <summary>
	/// Inherits from <see cref="DataGridView"/>, and configures for use with <see cref="CalibrationPeakArray"/>.
	/// </summary>
	public class RegCalibrationGrid : SimDisGridBase {
		private DataGridViewColumn _colPeakId;
		private readonly DataGridViewTextBoxColumn _colCalibrationPeakName = new DataGridViewTextBoxColumn();
		private readonly DgvNumericTextBoxColumn _dgvcBoilingPoint = new DgvNumericTextBoxColumn();
		private readonly DataGridViewColumn _colRetentionTime = new DataGridViewTextBoxColumn();
		private readonly DataGridViewColumn _colResponseFactor = new DataGridViewTextBoxColumn();

		/// <summary>
		/// Initializes a new instance of the <see cref="RegCalibrationGrid"/> class.
		/// </summary>
		public RegCalibrationGrid() {
			// The constructor builds the columns and binds the data immediately.
			this.UpdateGrid();
		}

		#region Public Methods

		/// <summary>
		/// Shows all columns or hides some of them
		/// </summary>
		/// <param name="show">True to show all else show false (the default)</param>
		public void ShowAllColumns(bool show) {
			this._colPeakId.Visible = show;
			this._colRetentionTime.Visible = show;
			this._colResponseFactor.Visible = show;
		}
		#endregion Public Methods

		#region Base Overrides

		/// <summary>
		/// Handles the <see cref="SimDisGridBase.TemperatureUnitChanged"/> event.
		/// </summary>
		/// <param name="newTempUnit">The new temperature unit.</param>
		protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit) {
			base.OnTemperatureUnitChanged(newTempUnit);
			this.UpdateGrid();
		}

		/// <summary>
		/// Handles <see cref="SimDisGridBase.TimeUnitChanged"/> events.
		/// </summary>
		/// <param name="newTimeUnit">The new time unit.</param>
		protected override void OnTimeUnitChanged(TimeUnits newTimeUnit) {
			base.OnTimeUnitChanged(newTimeUnit);
			this.UpdateGrid();
		}

		/// <summary>
		/// Updates the data for the grid after base.
		/// </summary>
		public override void UpdateData() {
			base.UpdateData();
			// Previous view models are released before new ones are built, so each rebuild leaves
			// only one set bound.
			DisposeDataSource();
			if (SimDisView.CalibrationMethod != null && SimDisView.CalibrationMethod.CalibrationPeakArray != null) {
				bool isDirty = SimDisView.CalibrationMethod.CalibrationPeakArray.IsDirty;
				// The array is synchronized against the named peak list with its clean-state reset
				// suppressed; the dirty flag captured just before is used to restore the previous
				// state.
				SimDisView.CalibrationMethod.CalibrationPeakArray.SynchronizeWithNamedPeakArray( /*suppressIsCleanSet = */ true);

				// Only a list that was clean before synchronizing is marked clean again, so
				// additions made by synchronizing do not register as user edits, while genuine
				// pending edits stay dirty.
				if (!isDirty) {
					SimDisView.CalibrationMethod.CalibrationPeakArray.MarkAllClean();
				}

				BindingList<RegCalibrationVm> viewmodels = new BindingList<RegCalibrationVm>();
				// Rows are shown in ascending retention time, independent of the order held in the
				// array.
				foreach (CalibrationPeak peak in SimDisView.CalibrationMethod.CalibrationPeakArray.OrderBy(p => p.RetentionTime)) {
					viewmodels.Add(new RegCalibrationVm(peak));
				}

				this._bindingSource.DataSource = viewmodels;
				DataSource = this._bindingSource;
			}
		}

		protected override void DisposeDataSource() {
			base.DisposeDataSource();
			// The grid is unbound first so it stops reading the view models that are disposed
			// below.
			DataSource = null;

			BindingList<RegCalibrationVm> bindingList = this._bindingSource.DataSource as BindingList<RegCalibrationVm>;
			// The binding source is cleared before disposal so its list is not shown while items
			// are being disposed.
			this._bindingSource.DataSource = null;
			if (bindingList != null) {
				foreach (var regCalVm in bindingList) {
					regCalVm.Dispose();
				}

				bindingList.Clear();
			}
		}

		/// <summary>
		/// Handles the <see cref="DgvNumericTextBoxColumn.ButtonClicked"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected override void OnNumericTextBoxButtonClick(object sender, EventArgs e) {
			base.OnNumericTextBoxButtonClick(sender, e);
			// The view model's name is passed to the lookup dialog to identify the peak whose
			// boiling point is being looked up.
			var vm = this.CurrentRow.DataBoundItem as RegCalibrationVm;
			var bpLookupDlg = new BoilingPointLookupDlg(PropertyType.BoilingPoint, vm.Name);

			if (bpLookupDlg.ShowDialog() == DialogResult.OK) {
				var ntb = sender as NumericTextBox;
				// The chosen value is written into the editing text box rather than the view
				// model, so it goes through the normal cell commit path.
				ntb.Text = bpLookupDlg.PropertyValue.ToString();
			}
		}

		/// <summary>
		/// Handles the <see cref="SimDisGridBase.NamedPeakListChanged"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.
		/// </param>
		protected override void OnNamedPeakListChanged(object sender, ListChangedEventArgs e) {
			base.OnNamedPeakListChanged(sender, e);

			// Only additions, deletions and changes to IsUsed trigger a rebuild; other property
			// edits on named peaks leave the grid as it is.
			if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted ||
				(e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "IsUsed")) {
				UpdateData();
			}
		}
		#endregion Base Overrides

		#region Private Methods

		/// <summary>
		/// Sets up the grid for pre-defined use with <see cref="CalibrationPeak"/>s.
		/// </summary>
		private void UpdateGrid() {
			// Unbinding before clearing columns keeps the grid from binding data to a half-built
			// column set.
			this.DataSource = null;
			Columns.Clear();

			this.AddEnabledColumn();

			this._colCalibrationPeakName.Name = "Peak";
			this._colCalibrationPeakName.DataPropertyName = "Name";
			SetColumnBackColor(this._colCalibrationPeakName, SimDisView.ReadOnlyColor);
			Columns.Add(this._colCalibrationPeakName);

			// The id column field is reassigned on every rebuild, since Columns.Clear removes the
			// previous instance.
			this._colPeakId = this.AddIdColumn();

			// Seconds are the default when no application settings service is available.
			string timeUnit = "sec";
			var applSettingsService = Common.ServiceManager.GetApplicationSettingsService();
			if (applSettingsService != null) {
				timeUnit = Common.DisplayValueConversion.TimeUnitToText(applSettingsService.TimeUnit);
			}

			// Column names include the current unit, so a unit change requires rebuilding the
			// grid.
			this._colRetentionTime.Name = string.Format("Retention Time\n({0})", timeUnit);
			this._colRetentionTime.DataPropertyName = "RetentionTime";
			SetColumnBackColor(this._colRetentionTime, SimDisView.ReadOnlyColor);
			Columns.Add(this._colRetentionTime);

			this._dgvcBoilingPoint.DataPropertyName = "BoilingPoint";
			this._dgvcBoilingPoint.Name = string.Format("Boiling Point\n({0})", SimDisView.SimDisDisplayTemperatureUnitText);
			this._dgvcBoilingPoint.Width = 200;
			this._dgvcBoilingPoint.ButtonVisible = true;
			Columns.Add(this._dgvcBoilingPoint);

			DataGridViewColumn dgvcomp = new DataGridViewTextBoxColumn();
			dgvcomp.Name = "Liquid Vol%\n(LV%)";
			dgvcomp.DataPropertyName = "LiquidVolume";
			SetColumnBackColor(dgvcomp, SimDisView.ReadOnlyColor);
			Columns.Add(dgvcomp);

			DataGridViewColumn dgvarea = new DataGridViewTextBoxColumn();
			dgvarea.Name = "Area\n(µV-sec)";
			dgvarea.DataPropertyName = "Area";
			SetColumnBackColor(dgvarea, SimDisView.ReadOnlyColor);
			Columns.Add(dgvarea);

			this._colResponseFactor.Name = "Response Factor\n(µV-sec/LV%)";
			this._colResponseFactor.DataPropertyName = "ResponseFactor";
			SetColumnBackColor(this._colResponseFactor, SimDisView.ReadOnlyColor);
			Columns.Add(this._colResponseFactor);

			UpdateData();

			// Column visibility is applied after the columns are re-added, so the saved setting
			// survives every rebuild.
			ShowAllColumns(Siemens.MelveTra.GC.SimDisModule.Properties.Settings.Default.ShowAllCalibrationColumns);
		}
		#endregion Private Methods
	}
}
