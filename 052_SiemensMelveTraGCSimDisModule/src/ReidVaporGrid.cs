/*
 * Shows the Reid vapour pressure cuts in a grid. Each cut of the method is wrapped in a view model
 * held in a binding list behind the grid's binding source. UpdateData rebuilds that list from the
 * model after disposing the old view models. Insert and delete change the cut array and the
 * binding source at the same index, so row i always shows cut i. After a chromatogram load, a
 * completed analysis or a unit change, the bindings are reset so the result and temperature cells
 * are read again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// Grid of the Reid vapour pressure cuts, one row per entry of ReidVaporCutArray: enabled,
    /// From and To temperature, whether the average temperature is calculated, the average
    /// temperature, and the cut volume and RVP factor, which are results.
    /// </summary>
    public class ReidVaporGrid : SimDisGridBase
    {
        /// <summary>
        /// The same list is refilled on every UpdateData. DisposeDataSource empties it once it is
        /// the binding source's data.
        /// </summary>
        private BindingList<ReidVaporVm> _reidVaporVmList = new BindingList<ReidVaporVm>();
        /// <summary>
        /// From and Avg. Temp. take numeric input. To is only shown, so it stays a plain text
        /// column.
        /// </summary>
        private DataGridViewColumn _dgvcFromColumn = new DgvNumericTextBoxColumn();
        private DataGridViewColumn _dgvcToColumn = new DataGridViewTextBoxColumn();
        private DataGridViewColumn _dgvcAvgTempColumn = new DgvNumericTextBoxColumn();

        public override bool AllowNew
        {
            get { return true; }
        }

        public override bool AllowRemove
        {
            // Delete is allowed only while there is at least one row.
            get { return _bindingSource.Count > 0; }
        }

        /// <summary>Column 1 is From Temp: InsertRow starts editing there.</summary>
        protected override void InitGrid()
        {
            base.InitGrid();
            AddEnabledColumn();
            _dgvcFromColumn.DataPropertyName = "FromTemp";
            Columns.Add(_dgvcFromColumn);
            _dgvcToColumn.DataPropertyName = "ToTemp";
            _dgvcToColumn.ReadOnly = true;
            // Read-only inputs and computed results get different background colours.
            SetColumnBackColor(_dgvcToColumn, SimDisView.ReadOnlyColor);
            Columns.Add(_dgvcToColumn);

            DataGridViewColumn calcAvgColumn = new DataGridViewCheckBoxColumn();
            calcAvgColumn.Name = "Calculate\nAvg. Temp.";
            calcAvgColumn.DataPropertyName = "IsCalcAvgTemp";
            Columns.Add(calcAvgColumn);

            _dgvcAvgTempColumn.DataPropertyName = "AvgTemp";
            Columns.Add(_dgvcAvgTempColumn);

            DataGridViewColumn cutVolumeColumn = new DataGridViewTextBoxColumn();
            cutVolumeColumn.Name = "Cut Volume\n(LV%)";
            cutVolumeColumn.DataPropertyName = "CutVolume";
            cutVolumeColumn.ReadOnly = true;
            SetColumnBackColor(cutVolumeColumn, SimDisView.ResultColor);
            Columns.Add(cutVolumeColumn);

            DataGridViewColumn rvpFactorColumn = new DataGridViewTextBoxColumn();
            rvpFactorColumn.Name = "RVP Factor";
            rvpFactorColumn.DataPropertyName = "RvpFactor";
            rvpFactorColumn.ReadOnly = true;
            SetColumnBackColor(rvpFactorColumn, SimDisView.ResultColor);
            Columns.Add(rvpFactorColumn);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Runs once the handle exists, so the headers show the display unit that is current
            // when the grid is shown.
            UpdateTempColumnHeaderText();
            // Lets the binding source create new rows.
            _bindingSource.AllowNew = true;
        }

        protected override void OnChromatogramLoaded()
        {
            base.OnChromatogramLoaded();
            // The cut volume and RVP factor are results of the loaded chromatogram.
            _bindingSource.ResetBindings(false);
        }

        protected override void OnAnalysisCompleted()
        {
            base.OnAnalysisCompleted();
            // Reset with false, which means values changed but columns did not, so only the cells
            // are redrawn with the new results.
            _bindingSource.ResetBindings(false);
        }

        protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            base.OnTemperatureUnitChanged(newTempUnit);
            // The headers take the new unit text, and the cells are read again so the bound
            // temperatures are formatted again.
            UpdateTempColumnHeaderText();
            _bindingSource.ResetBindings(false);
        }

        public override void UpdateData()
        {
            base.UpdateData();
            // If there is no method or cut array, the grid keeps the rows it already shows.
            if (SimDisView.ReidVaporMethod != null && SimDisView.ReidVaporMethod.ReidVaporCutArray != null)
            {
                // Disposes and clears the current view models first, so refilling the reused list
                // does not add the new rows after the old ones.
                DisposeDataSource();
                foreach (ReidVaporCut cut in SimDisView.ReidVaporMethod.ReidVaporCutArray)
                {
                    _reidVaporVmList.Add(new ReidVaporVm(cut));
                }
                // The list is filled before the grid is bound, so the grid sees every row in one
                // pass.
                _bindingSource.DataSource = _reidVaporVmList;
                DataSource = _bindingSource;
            }
        }

        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();
            // The grid is unbound before the list is cleared, so it does not react to each row
            // being removed.
            DataSource = null;
            BindingList<ReidVaporVm> vmList = _bindingSource.DataSource as BindingList<ReidVaporVm>;
            _bindingSource.DataSource = null;
            if (vmList != null)
            {
                foreach (ReidVaporVm vm in vmList)
                {
                    vm.Dispose();
                }
                vmList.Clear();
            }
        }

        /// <summary>
        /// The cut is inserted into the model at the same index, so rows and cuts keep one order;
        /// index may equal Rows.Count, which appends.
        /// </summary>
        protected override void InsertRow(int index)
        {
            base.InsertRow(index);
            if (index >= 0 && index <= Rows.Count && SimDisView.ReidVaporMethod != null && SimDisView.ReidVaporMethod.ReidVaporCutArray != null)
            {
                // The model creates the new cut at this index. Its view model goes at the same
                // index in the binding source, so the orders stay equal. For example, with three
                // rows and an index of 3, the cut is appended and becomes row 3.
                ReidVaporCut cut = SimDisView.ReidVaporMethod.ReidVaporCutArray.Insert(index);
                ReidVaporVm vm = new ReidVaporVm(cut);
                _bindingSource.Insert(index, vm);
                // Starts editing the From temperature of the new row.
                SetAndEditCurrentCell(index, 1);
            }
        }

        protected override void DeleteRow(int index)
        {
            base.DeleteRow(index);
            // If the row has no bound view model, the cast gives null and nothing is removed from
            // the model.
            DeleteViewModel(Rows[index].DataBoundItem as ReidVaporVm);
        }

        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();
            // The view models are collected first, because removing rows from the binding source
            // changes SelectedRows while it is being enumerated.
            List<ReidVaporVm> vmList = new List<ReidVaporVm>();
            foreach (DataGridViewRow row in SelectedRows)
            {
                vmList.Add(row.DataBoundItem as ReidVaporVm);
            }
            foreach (ReidVaporVm vm in vmList)
            {
                DeleteViewModel(vm);
            }
        }

        private void UpdateTempColumnHeaderText()
        {
            // All three temperature headers use the same display unit text.
            string tempUnit = SimDisView.SimDisDisplayTemperatureUnitText;
            _dgvcFromColumn.HeaderText = string.Format("From Temp.\n({0})", tempUnit);
            _dgvcToColumn.HeaderText = string.Format("To Temp.\n({0})", tempUnit);
            _dgvcAvgTempColumn.HeaderText = string.Format("Avg. Temp.\n({0})", tempUnit);
        }

        private void DeleteViewModel(ReidVaporVm vm)
        {
            if (vm != null && SimDisView.ReidVaporMethod != null && SimDisView.ReidVaporMethod.ReidVaporCutArray != null)
            {
                // Removes the cut from the model first, then the row, and disposes the view model
                // last, once nothing is bound to it.
                SimDisView.ReidVaporMethod.ReidVaporCutArray.RemoveWithoutUndo(vm.Model);
                _bindingSource.Remove(vm);
                vm.Dispose();
            }
        }
    }
}
