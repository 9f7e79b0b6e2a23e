/*
 * Shows the cut-volume entries of the current result setup method in an editable grid, with one
 * CutVolumeVm per entry in ResultSetupCutArray, in array order. UpdateData rebuilds the view
 * models and binds them through the inherited binding source. InsertRow and DeleteViewModel change
 * the model array and the binding source at the same position or entry. OnCellFormatting locks the
 * From Temp cell of any row whose FromTemp is RT_NONE and shows fixed text in it.
 * UpdateTempColumnHeaderText keeps the From and To headers in the current display temperature
 * unit.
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
    public class CutVolumeGrid : SimDisGridBase
    {
        #region Fields

        BindingList<CutVolumeVm> _cutVolumeResultVmList = new BindingList<CutVolumeVm>();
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
            get { return _bindingSource.Count > 0; }
        }
        #endregion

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
            var cutVolumeColumn = new DgvNumericTextBoxColumn();
            cutVolumeColumn.Name = "Cut Volume\n(LV%)";
            cutVolumeColumn.DataPropertyName = "CutVolume";
            this.SetColumnBackColor(cutVolumeColumn, SimDisView.ResultColor);
            this.Columns.Add(cutVolumeColumn);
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
                CutVolumeVm vm = this.Rows[e.RowIndex].DataBoundItem as CutVolumeVm;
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
            this._bindingSource.ResetBindings(false);
        }

        public override void UpdateData()
        {
            base.UpdateData();
            // The old binding is torn down and rebuilt only when a cut array exists. Otherwise the
            // rows that are already bound stay as they are.
            if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupCutArray != null)
            {
                DisposeDataSource();
                foreach (var rsCut in SimDisView.ResultSetupMethod.ResultSetupCutArray)
                {
                    _cutVolumeResultVmList.Add(new CutVolumeVm(rsCut));
                }
                this._bindingSource.DataSource = _cutVolumeResultVmList;
                this.DataSource = this._bindingSource;
            }
        }

        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();
            // The grid is detached before the view models are disposed, so it no longer reads from
            // them. The cleared list is the field that UpdateData then refills.
            this.DataSource = null;
            var bList = this._bindingSource.DataSource as BindingList<CutVolumeVm>;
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
                if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupCutArray != null)
                {
                    var list = SimDisView.ResultSetupMethod.ResultSetupCutArray;
                    // The model entry and its view model go in at the same index, which keeps rows
                    // aligned with array entries.
                    var rsCut = list.Insert(index);
                    var vm = new CutVolumeVm(rsCut);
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
            var vm = this.Rows[index].DataBoundItem as CutVolumeVm;
            DeleteViewModel(vm);
        }

        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();
            var vmList = new List<CutVolumeVm>();
            // The view models are gathered first because removing rows changes SelectedRows while
            // it is being walked.
            foreach (DataGridViewRow row in SelectedRows)
            {
                vmList.Add(row.DataBoundItem as CutVolumeVm);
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

        private void DeleteViewModel(CutVolumeVm vm)
        {
            if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupCutArray != null)
            {
                var list = SimDisView.ResultSetupMethod.ResultSetupCutArray;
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
