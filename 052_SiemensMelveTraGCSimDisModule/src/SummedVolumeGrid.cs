/*
 * Shows the summed-volume entries of the current result setup method in an editable grid, with one
 * SummedVolumeVm per entry in ResultSetupVolArray, in array order. UpdateData first disposes the
 * old binding and then binds fresh view models through the inherited binding source. InsertRow and
 * DeleteViewModel keep the model array and the binding source changed at the same position or
 * entry. OnCellFormatting locks the From Temp cell of any row whose FromTemp is RT_NONE.
 * GetCurrentResults turns the bound rows into paired temperature and volume lists, and it drops
 * any row that does not parse.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class SummedVolumeGrid : SimDisGridBase
    {
        #region Fields

        /// <summary>
        /// The same list is reused: DisposeDataSource and UpdateData clear it before it is refilled
        /// and bound again.
        /// </summary>
        BindingList<SummedVolumeVm> _summedVolumeVmList = new BindingList<SummedVolumeVm>();

        /// <summary>
        /// The From and To columns are fields so that their headers can be rewritten when the
        /// temperature unit changes.
        /// </summary>
        DataGridViewColumn _dgvcFromColumn = new DgvNumericTextBoxColumn();
        DataGridViewColumn _dgvcToColumn = new DataGridViewTextBoxColumn();
        #endregion

        #region Constructors
        #endregion

        #region Properties

        public override bool AllowNew
        {
            get { return true; }
        }

        public override bool AllowRemove
        {
            // Removing is offered only while at least one row is bound.
            get { return _bindingSource.Count > 0; }
        }

        #endregion

        /// <summary>
        /// Fills the caller's lists in step, so entry i of each comes from the same row, in bound
        /// order. A row is added only when both ToTemp and SummedVolume are non-empty and parse as
        /// numbers. For example, rows ("100","5"), ("","7") and ("x","9") give [100] and [5]. Both
        /// lists are cleared first and stay empty when nothing is bound.
        /// </summary>
        public void GetCurrentResults(List<double> temperatureList, List<double> summedVolList)
        {
            temperatureList.Clear();
            summedVolList.Clear();
            var bList = this._bindingSource.DataSource as BindingList<SummedVolumeVm>;
            if (bList != null)
            {
                double temp, vol;
                foreach (var vm in bList)
                {
                    if (!string.IsNullOrEmpty(vm.ToTemp) && !string.IsNullOrEmpty(vm.SummedVolume))
                    {
                        // Each parse is guarded on its own. A failure skips only that row, and
                        // nothing is added to either list for it.
                        try
                        {
                            temp = double.Parse(vm.ToTemp);
                        }
                        catch
                        {
                            continue;
                        }
                        try
                        {
                            vol = double.Parse(vm.SummedVolume);
                        }
                        catch
                        {
                            continue;
                        }
                        temperatureList.Add(temp);
                        summedVolList.Add(vol);
                    }
                }
            }
        }

        #region Methods

        protected override void InitGrid()
        {
            base.InitGrid();
            // The enabled check box is column 0 and From Temp is column 1. OnCellFormatting and
            // InsertRow both depend on that position.
            AddEnabledColumn();
            _dgvcFromColumn.DataPropertyName = "FromTemp";
            this.Columns.Add(_dgvcFromColumn);
            _dgvcToColumn.DataPropertyName = "ToTemp";
            this.SetColumnBackColor(_dgvcToColumn, SimDisView.ReadOnlyColor);
            this.Columns.Add(_dgvcToColumn);
            AddIdColumn();
            var summedVolColumn = new DgvNumericTextBoxColumn();
            summedVolColumn.Name = "% Off\n(LV%)";
            summedVolColumn.DataPropertyName = "SummedVolume";
            this.SetColumnBackColor(summedVolColumn, SimDisView.ResultColor);
            this.Columns.Add(summedVolColumn);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateTempColumnHeaderText();
            this._bindingSource.AllowNew = true;
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            // Header cells (index -1) are skipped.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // This check skips header cells (index -1), because Rows has no entry for them.
            var cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // Only the From Temp cell is reformatted. It is left alone while in edit mode, so the
            // user's typed text is not replaced.
            if (e.ColumnIndex == 1 && !cell.IsInEditMode)
            {
                SummedVolumeVm vm = this.Rows[e.RowIndex].DataBoundItem as SummedVolumeVm;
                if (vm != null)
                {
                    // A FromTemp equal to RT_NONE marks the cycle start, so the cell shows fixed
                    // text and is locked.
                    if (MathEx.DoubleCompare(vm.Model.FromTemp, Constants.RT_NONE) == 0)
                    {
                        e.Value = "Begin of Cycle";
                        e.FormattingApplied = true;
                        cell.ReadOnly = true;
                        cell.Style.BackColor = SimDisView.ReadOnlyColor;
                    }
                    else
                    {
                        // ReadOnly and the back color stay set on the cell itself. A row whose
                        // FromTemp is no longer RT_NONE must be unlocked and recolored explicitly
                        // here.
                        cell.ReadOnly = false;
                        cell.Style.BackColor = System.Drawing.SystemColors.Window;
                    }
                }
            }
        }

        protected override void OnChromatogramLoaded()
        {
            base.OnChromatogramLoaded();
            // ResetBindings(false) makes the grid re-read every row's values without rebuilding
            // its columns.
            this._bindingSource.ResetBindings(false);
        }

        protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            base.OnTemperatureUnitChanged(newTempUnit);
            UpdateTempColumnHeaderText();
            // The headers are updated before the reset, so the redraw shows the new unit text
            // together with the re-read values.
            this._bindingSource.ResetBindings(false);
        }

        public override void UpdateData()
        {
            base.UpdateData();
            // The old binding is always torn down, even when there is no volume array. In that
            // case the grid is left with no rows.
            DisposeDataSource();
            if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupVolArray != null)
            {
                // Clearing here also empties the list when it was not bound, because
                // DisposeDataSource reaches only the list it finds on the binding source.
                this._summedVolumeVmList.Clear();
                foreach (var rsVol in SimDisView.ResultSetupMethod.ResultSetupVolArray)
                {
                    _summedVolumeVmList.Add(new SummedVolumeVm(rsVol));
                }
                this._bindingSource.DataSource = _summedVolumeVmList;
                this.DataSource = this._bindingSource;
            }
        }

        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();
            // The grid is detached before the view models are disposed, so it no longer reads from
            // them.
            this.DataSource = null;
            var bList = this._bindingSource.DataSource as BindingList<SummedVolumeVm>;
            this._bindingSource.DataSource = null;
            if (bList != null)
            {
                foreach (var vm in bList)
                {
                    vm.Dispose();
                }
                bList.Clear();
            }
        }

        protected override void InsertRow(int index)
        {
            base.InsertRow(index);
            // An index equal to Rows.Count appends the row after the last one.
            if (index >= 0 && index <= this.Rows.Count)
            {
                if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupVolArray != null)
                {
                    var list = SimDisView.ResultSetupMethod.ResultSetupVolArray;
                    // The model entry and its view model go in at the same index, which keeps rows
                    // aligned with array entries.
                    var rsVol = list.Insert(index);
                    var vm = new SummedVolumeVm(rsVol);
                    this._bindingSource.Insert(index, vm);
                    // Editing starts only when more than one row exists after the insert. An
                    // insert at 3 edits row 3's From Temp. An insert at 0 edits row 1 instead,
                    // which is the row that was first before.
                    if (this.Rows.Count > 1)
                    {
                        int columnIndex = index;
                        if (index == 0)
                        {
                            columnIndex = index + 1;
                        }
                        SetAndEditCurrentCell(columnIndex, 1); // Column[0] is checkbox, Column[1] is From Temp.
                    }
                }
            }
        }

        protected override void DeleteRow(int index)
        {
            base.DeleteRow(index);
            var vm = this.Rows[index].DataBoundItem as SummedVolumeVm;
            DeleteViewModel(vm);
        }

        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();
            // The view models are gathered first because removing rows changes SelectedRows while
            // it is being walked.
            var vmList = new List<SummedVolumeVm>();
            foreach (DataGridViewRow row in SelectedRows)
            {
                var rowVm = row.DataBoundItem as SummedVolumeVm;
                // Rows whose bound item is not a SummedVolumeVm are skipped, so DeleteViewModel
                // receives only real view models.
                if (rowVm != null)
                {
                    vmList.Add(rowVm);
                }
            }
            foreach (var vm in vmList)
            {
                DeleteViewModel(vm);
            }
        }

        private void UpdateTempColumnHeaderText()
        {
            string tempUnit = SimDisView.SimDisDisplayTemperatureUnitText;
            _dgvcFromColumn.HeaderText = string.Format("From Temp.\n({0})", tempUnit);
            _dgvcToColumn.HeaderText = string.Format("To Temp.\n({0})", tempUnit);
        }

        private void DeleteViewModel(SummedVolumeVm vm)
        {
            if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupVolArray != null)
            {
                var list = SimDisView.ResultSetupMethod.ResultSetupVolArray;
                // The model entry is removed first, then the row, and the view model is disposed
                // last, after it has left the binding source.
                list.RemoveWithoutUndo(vm.Model);
                this._bindingSource.Remove(vm);
                vm.Dispose();
            }
        }
        #endregion
    }
}
