/*
 * Shows the D86 Arco correlation entries of the current SimDis view in an editable grid, with one
 * row per entry. UpdateData wraps each model entry in an ArcoCorrelationVm and binds the list
 * through the shared binding source. InsertRow and the delete methods change the model array and
 * the binding source together, so rows and entries stay in the same order. The factor columns are
 * unbound: OnCellFormatting reads the factors from the model and OnNumericTextBoxCellTextChanged
 * writes them back. Temperature-unit changes and chromatogram loads refresh the header text and
 * the bound values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using System;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class ArcoCorrelationGrid : SimDisGridBase
    {
        #region Fields
        /// <summary>
        /// Reused across reloads: DisposeDataSource disposes and clears the view models, and
        /// UpdateData then fills the same list again.
        /// </summary>
        private BindingList<ArcoCorrelationVm> _arcoCorrelationVmList = new BindingList<ArcoCorrelationVm>();
        /// <summary>
        /// Kept as a field so its header text can be rewritten with the current temperature unit
        /// after the column has been added.
        /// </summary>
        private DgvNumericTextBoxColumn _dgvcBoilingPoint = new DgvNumericTextBoxColumn();
        #endregion Fields


        #region Properties
        public override bool AllowNew
        {
            get
            {
                return true;
            }
        }
        public override bool AllowRemove
        {
            get
            {
                // Removing is offered only while at least one row is bound.
                return _bindingSource.Count > 0;
            }
        }
        #endregion Properties


        #region Event Handlers
        public override void UpdateData()
        {
            base.UpdateData();
            // Detaches and disposes the previous view models first, so the list holds only the
            // entries added below.
            DisposeDataSource();

            if (SimDisView.ResultSetupMethod != null && SimDisView.D86Method.D86ArcoCorrArray != null)
            {
                foreach (D86ArcoCorr d86ArcoCorr in SimDisView.D86Method.D86ArcoCorrArray)
                {
                    _arcoCorrelationVmList.Add(new ArcoCorrelationVm(d86ArcoCorr));
                }

                // The binding source is attached to the grid only when the correlation array
                // exists; otherwise the grid stays unbound after DisposeDataSource.
                _bindingSource.DataSource = _arcoCorrelationVmList;
                DataSource = _bindingSource;
            }
        }
        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();
            // The grid is unbound first, so it stops reading rows whose view models are about to
            // be disposed.
            DataSource = null;
            // Read before the source is cleared, because afterwards the list can no longer be
            // reached through it.
            BindingList<ArcoCorrelationVm> vmList = _bindingSource.DataSource as BindingList<ArcoCorrelationVm>;
            _bindingSource.DataSource = null;

            if (vmList != null)
            {
                foreach (ArcoCorrelationVm vm in vmList)
                {
                    // Disposing unsubscribes each view model from its model's PropertyChanged
                    // event.
                    vm.Dispose();
                }
                vmList.Clear();
            }
        }
        protected override void InsertRow(int index)
        {
            base.InsertRow(index);
            // An index equal to Rows.Count is accepted, which appends the new entry after the last
            // row.
            if (index >= 0 && index <= Rows.Count && SimDisView.D86Method != null && SimDisView.D86Method.D86ArcoCorrArray != null)
            {
                D86ArcoCorrArray d86ArcoCorrArray = SimDisView.D86Method.D86ArcoCorrArray;
                D86ArcoCorr d86ArcoCorr = d86ArcoCorrArray.Insert(index);

                ArcoCorrelationVm vm = new ArcoCorrelationVm(d86ArcoCorr);
                // Inserted at the same index as in the model array, which keeps grid rows and
                // array entries aligned.
                _bindingSource.Insert(index, vm);

                // Starts editing column 1 of the new row, so the new entry can be filled in
                // straight away.
                SetAndEditCurrentCell(index, 1);
            }
        }
        protected override void DeleteRow(int index)
        {
            base.DeleteRow(index);
            // The view model is taken from the row's bound item; DeleteViewModel removes its entry
            // from both the model array and the grid.
            ArcoCorrelationVm vm = Rows[index].DataBoundItem as ArcoCorrelationVm;
            DeleteViewModel(vm);
        }
        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();

            // The view models are collected first because deleting rows inside the loop would
            // change SelectedRows while it is being enumerated.
            List<ArcoCorrelationVm> vmToRemoveList = new List<ArcoCorrelationVm>();

            foreach (DataGridViewRow row in SelectedRows)
            {
                vmToRemoveList.Add(row.DataBoundItem as ArcoCorrelationVm);
            }

            foreach (ArcoCorrelationVm vm in vmToRemoveList)
            {
                DeleteViewModel(vm);
            }
        }
        protected override void InitGrid()
        {
            base.InitGrid();
            AddEnabledColumn();

            DgvNumericTextBoxColumn percentOffColumn = new DgvNumericTextBoxColumn();
            percentOffColumn.Name = "% Off\n(LV%)";
            percentOffColumn.DataPropertyName = "PercentOff";
            Columns.Add(percentOffColumn);

            AddIdColumn();

            _dgvcBoilingPoint.DataPropertyName = "BoilingPoint";
            _dgvcBoilingPoint.Width = 200;
            // Shaded with the result color; its values come from the view model's read-only
            // BoilingPoint property.
            SetColumnBackColor(_dgvcBoilingPoint, SimDisView.ResultColor);
            Columns.Add(_dgvcBoilingPoint);

            // Adds one factor column per BaseArcoTemp entry after the boiling point column. None
            // of them has a DataPropertyName, so the formatting and text-changed handlers supply
            // and store their values. Entry 0 is named as the constant factor; entry i with a
            // value of, say, 10 is named "10%\nFactor".
            for (int i = 0; i < D86Method.BaseArcoTemp.Length; i++)
            {
                DataGridViewColumn boilingPoint = new DgvNumericTextBoxColumn();

                if (i > 0)
                {
                    boilingPoint.Name = string.Format("{0}%\nFactor", D86Method.BaseArcoTemp[i]);
                }
                else
                {
                    boilingPoint.Name = "Const.\nFactor";
                }

                Columns.Add(boilingPoint);
            }
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!DesignMode)
            {
                // The header includes the display temperature unit, so it is set once the handle
                // exists and set again whenever the unit changes.
                UpdateTempColumnHeaderText();
                _bindingSource.AllowNew = true;
            }
        }
        protected override void OnChromatogramLoaded()
        {
            base.OnChromatogramLoaded();
            // Re-reads all bound values, because BoilingPoint is looked up in the loaded
            // chromatogram's results.
            _bindingSource.ResetBindings(false);
        }
        protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            base.OnTemperatureUnitChanged(newTempUnit);
            UpdateTempColumnHeaderText();
            // Refreshes the displayed boiling points, which are converted to the new unit when
            // they are read.
            _bindingSource.ResetBindings(false);
        }
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);

            // Columns after index 3 are treated as factor columns: column 4 maps to factor 0,
            // column 5 to factor 1, and so on.
            if (e.ColumnIndex > 3 && e.RowIndex >= 0)
            {
                ArcoCorrelationVm vm = Rows[e.RowIndex].DataBoundItem as ArcoCorrelationVm;

                if (vm != null)
                {
                    e.FormattingApplied = true;
                    int index = e.ColumnIndex - 4;

                    // A factor of zero is shown as a blank cell.
                    if (MathEx.DoubleCompare(vm.Model.D86ArcoFactorArray[index].Factor, 0) != 0)
                    {
                        e.Value = vm.Model.D86ArcoFactorArray[index].Factor.ToString();
                    }
                    else
                    {
                        e.Value =  string.Empty;
                    }
                }
            }
        }
        protected override void OnNumericTextBoxCellTextChanged(object sender, EventArgs e)
        {
            base.OnNumericTextBoxCellTextChanged(sender, e);

            // The factor is written on every text change of the editor, not only when the cell is
            // committed.
            if (CurrentCell != null && CurrentCell.ColumnIndex > 3)
            {
                ArcoCorrelationVm vm = Rows[CurrentCell.RowIndex].DataBoundItem as ArcoCorrelationVm;
                TextBox tb = sender as TextBox;

                if (vm != null)
                {
                    int index = CurrentCell.ColumnIndex - 4;
                    // The current value is read so that an unchanged factor is not written back.
                    double factor = vm.Model.D86ArcoFactorArray[index].Factor;

                    try
                    {
                        // Empty text stores 0, which OnCellFormatting shows as blank again. Text
                        // that double.Parse rejects throws, the catch drops the exception, and the
                        // factor keeps its value.
                        double factorResult = string.IsNullOrEmpty(tb.Text) ? 0 : double.Parse(tb.Text);
                        if (MathEx.DoubleCompare(factor, factorResult) != 0)
                        {
                            vm.Model.D86ArcoFactorArray[index].Factor = factorResult;
                        }
                    }
                    catch
                    { }
                }
            }
        }
        #endregion Event Handlers


        #region Methods
        private void UpdateTempColumnHeaderText()
        {
            _dgvcBoilingPoint.HeaderText = string.Format("Boiling Point\n({0})", SimDisView.SimDisDisplayTemperatureUnitText);
        }
        private void DeleteViewModel(ArcoCorrelationVm vm)
        {
            if (SimDisView.D86Method != null && SimDisView.D86Method.D86ArcoCorrArray != null)
            {
                D86ArcoCorrArray d86ArcoCorrArray = SimDisView.D86Method.D86ArcoCorrArray;
                // Removes the entry from the model array, then from the binding source, then
                // disposes the view model; nothing happens when the view has no D86 method or
                // correlation array.
                d86ArcoCorrArray.RemoveWithoutUndo(vm.Model);

                _bindingSource.Remove(vm);
                vm.Dispose();
            }
        }
        #endregion Methods
    }
}
