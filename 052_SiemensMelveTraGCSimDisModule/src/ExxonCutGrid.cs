using System.ComponentModel;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// Grid for Exxon Cut
    /// </summary>
    public class ExxonCutGrid : SimDisGridBase
    {
        private DataGridViewColumn _dgvcFromColumn = new DgvNumericTextBoxColumn();

        private DataGridViewColumn _dgvcToColumn = new DataGridViewTextBoxColumn();

        /// <summary>
        /// Gets a value indicating whether new rows can be added.
        /// </summary>
        /// <returns>true if you can add new rows; otherwise, false.</returns>
        public override bool AllowNew
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether any rows can be deleted.
        /// </summary>
        /// <returns>true if rows can be deleted; otherwise, false.</returns>
        public override bool AllowRemove
        {
            get
            {
                // Removal is allowed only while at least one bound cut exists.
                return _bindingSource.Count > 0;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.Forms.Control.HandleCreated" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            // Columns are added only at run time, so the designer does not save them into the
            // form.
            if (!DesignMode)
            {
                AddEnabledColumn();

                _dgvcFromColumn.DataPropertyName = "FromTemp";
                Columns.Add(_dgvcFromColumn);

                _dgvcToColumn.DataPropertyName = "ToTemp";
                SetColumnBackColor(_dgvcToColumn, SimDisView.ReadOnlyColor);
                Columns.Add(_dgvcToColumn);

                DataGridViewColumn dgvcCutVolume = new DataGridViewTextBoxColumn();
                dgvcCutVolume.Name = "Cut Volume\n(LV%)";
                dgvcCutVolume.DataPropertyName = "CutVolume";
                SetColumnBackColor(dgvcCutVolume, SimDisView.ResultColor);
                Columns.Add(dgvcCutVolume);

                UpdateTempColumnHeaderText();

                _bindingSource.AllowNew = true;
            }
        }

        /// <summary>
        /// Called when [chromatogram loaded].
        /// </summary>
        protected override void OnChromatogramLoaded()
        {
            base.OnChromatogramLoaded();

            // A new chromatogram changes the computed cut volumes, so every row is read again
            // without a schema reset.
            _bindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Called when [temperature unit changed].
        /// </summary>
        /// <param name="newTempUnit">The new temp unit.</param>
        protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            base.OnTemperatureUnitChanged(newTempUnit);

            // update the column header first
            UpdateTempColumnHeaderText();

            _bindingSource.ResetBindings(false);
        }

        /// <summary>
        ///     Updates the data.
        /// </summary>
        public override void UpdateData()
        {
            base.UpdateData();

            // The old view models are disposed before new ones are built, so every rebuild starts
            // from an empty list.
            DisposeDataSource();

            // If ResultSetupMethod is null, the grid stays with no data source.
            if (SimDisView.ResultSetupMethod != null)
            {
                BindingList<ExxonCutVm> dataSource = new BindingList<ExxonCutVm>();
                foreach (D86ExxonCut cut in SimDisView.D86Method.D86ExxonCutArray)
                {
                    dataSource.Add(new ExxonCutVm(cut));
                }

                _bindingSource.DataSource = dataSource;
                DataSource = _bindingSource;
            }
        }

        /// <summary>
        ///     Disposes the data source.
        /// </summary>
        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();

            // The grid is unbound before the list is cleared, so it does not react to each removal
            // while the view models are being disposed.
            DataSource = null;

            BindingList<ExxonCutVm> dataSource = _bindingSource.DataSource as BindingList<ExxonCutVm>;
            _bindingSource.DataSource = null;
            if (dataSource != null)
            {
                // Each view model is disposed here because the grid owns the ones it created. A
                // list of any other type is only detached.
                foreach (ExxonCutVm vm in dataSource)
                {
                    vm.Dispose();
                }

                dataSource.Clear();
            }
        }

        /// <summary>
        /// Inserts the row.
        /// </summary>
        /// <param name="index">The index.</param>
        protected override void InsertRow(int index)
        {
            base.InsertRow(index);

            if (index >= 0 && index <= Rows.Count && SimDisView.D86Method != null && SimDisView.D86Method.D86ExxonCutArray != null)
            {
                D86ExxonCutArray cuts = SimDisView.D86Method.D86ExxonCutArray;
                // The model array is changed first, and the new view model wraps the cut it
                // returns. This keeps row positions in the grid and cut positions in the array the
                // same.
                D86ExxonCut cut = cuts.Insert(index);
                ExxonCutVm vm = new ExxonCutVm(cut);
                _bindingSource.Insert(index, vm);

                // When the only row is the new one, no cell is put into edit mode.
                if (Rows.Count > 1)
                {
                    int columnIndex = index;
                    if (index == 0)
                    {
                        // The column index is built from the row index. At row 0 it is moved up by
                        // one so that editing starts past the From column, because that cell shows
                        // a read-only "Begin of Cycle".
                        columnIndex += 1; // Disable editing of the TCut at index 0
                    }

                    SetAndEditCurrentCell(columnIndex, 1);
                }
            }
        }

        /// <summary>
        /// Deletes the row.
        /// </summary>
        /// <param name="index">The index.</param>
        protected override void DeleteRow(int index)
        {
            base.DeleteRow(index);

            // The view model is read before anything is removed, since the row goes away once the
            // binding source drops it.
            ExxonCutVm vm = Rows[index].DataBoundItem as ExxonCutVm;
            DeleteViewModel(vm);
        }

        /// <summary>
        ///     Deletes the selected rows.
        /// </summary>
        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();

            // The bound items are copied out first, because each delete removes rows from the
            // binding source and changes SelectedRows while it is being read.
            System.Collections.Generic.List<ExxonCutVm> cutVms = new System.Collections.Generic.List<ExxonCutVm>();
            foreach (DataGridViewRow row in SelectedRows)
            {
                cutVms.Add(row.DataBoundItem as ExxonCutVm);
            }

            foreach (ExxonCutVm vm in cutVms)
            { 
                DeleteViewModel(vm);
            }
        }

        /// <summary>
        /// Called when [cell formatting]. Shows the start temperature of a cut that begins at the
        /// start of the cycle as read-only text.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellFormattingEventArgs"/> instance containing the event data.</param>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);

            // Header cells (index -1) are skipped.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Only the From column (index 1, after the enabled column) is swapped for text. A cell
            // being edited is skipped so that the editor keeps the numeric value.
            if (e.ColumnIndex == 1 && !cell.IsInEditMode)
            {
                ExxonCutVm vm = Rows[e.RowIndex].DataBoundItem as ExxonCutVm;
                if (vm != null)
                {
                    // A FromTemp equal to RT_NONE marks a cut that starts at the beginning of the
                    // cycle. That cell is locked and gets the read-only color. Every other From
                    // cell is unlocked again here, because cell styles stay with the row after
                    // edits change the value.
                    if (MathEx.DoubleCompare(vm.Model.FromTemp, Constants.RT_NONE) == 0)
                    {
                        e.Value = "Begin of Cycle";
                        e.FormattingApplied = true;

                        cell.ReadOnly = true;
                        cell.Style.BackColor = SimDisView.ReadOnlyColor;
                    }
                    else
                    {
                        cell.ReadOnly = false;
                        cell.Style.BackColor = System.Drawing.SystemColors.Window;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the temperature column header text.
        /// </summary>
        private void UpdateTempColumnHeaderText()
        {
            _dgvcFromColumn.HeaderText = string.Format("From Temp.\n({0})", SimDisView.SimDisDisplayTemperatureUnitText);
            _dgvcToColumn.HeaderText = string.Format("To Temp.\n({0})", SimDisView.SimDisDisplayTemperatureUnitText);
        }

        /// <summary>
        /// Deletes the view model.
        /// </summary>
        /// <param name="vm">The vm.</param>
        private void DeleteViewModel(ExxonCutVm vm)
        {
            if (SimDisView.D86Method != null && SimDisView.D86Method.D86ExxonCutArray != null)
            {
                D86ExxonCutArray cuts = SimDisView.D86Method.D86ExxonCutArray;
                // The cut is taken out of the model array before its view model leaves the binding
                // source and is disposed, so the grid never shows a row whose cut is gone.
                cuts.RemoveWithoutUndo(vm.Model);
                _bindingSource.Remove(vm);
                vm.Dispose();
            }
        }
    }
}
