/*
 * Shows the Exxon temperature points of the current D86 method in an editable grid, with one
 * ExxonTemperatureVm wrapping each D86ExxonTemp. UpdateData first tears down the previous binding
 * through DisposeDataSource. It then wraps every model item in a view model and binds the list to
 * the grid through _bindingSource. Row inserts and deletes change both the model array and the
 * binding source, so row order keeps matching the model order. Header text and cell values are
 * re-read when the display temperature unit changes or a chromatogram loads, because values are
 * converted each time they are read.
 */
namespace Siemens.MelveTra.GC.SimDisModule
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.GcModel;

    #endregion

    public class ExxonTemperatureGrid : SimDisGridBase
    {
        private BindingList<ExxonTemperatureVm> _exxonTemperatureVmList = new BindingList<ExxonTemperatureVm>();
        private DgvNumericTextBoxColumn _dgvcTemperature = new DgvNumericTextBoxColumn();

        #region Public methods

        public override bool AllowNew { get { return true; } }
        /// <summary>
        /// Removal is offered only while at least one row is bound.
        /// </summary>
        public override bool AllowRemove { get { return _bindingSource.Count > 0; } }

        #endregion

        #region Protected methods

        protected override void InitGrid()
        {
            base.InitGrid();
            this.AddEnabledColumn();
            this.AddIdColumn();

            // The header text is left unset here. UpdateTempColumnHeaderText fills it once the
            // display unit text from SimDisView is available.
            _dgvcTemperature.DataPropertyName = "BoilingPoint";
            _dgvcTemperature.Width = 200;
            Columns.Add(_dgvcTemperature);

            DataGridViewColumn dgvcExxonTempVolume = new DataGridViewTextBoxColumn();
            dgvcExxonTempVolume.Name = "% Off\n(LV%)";
            dgvcExxonTempVolume.DataPropertyName = "Volume";
            // Volume has only a getter on the view model, so this column shows computed results
            // and is marked with the result color.
            SetColumnBackColor(dgvcExxonTempVolume, SimDisView.ResultColor);
            Columns.Add(dgvcExxonTempVolume);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // In the designer, the header text and the AllowNew setting are skipped.
            if (!this.DesignMode)
            {
                UpdateTempColumnHeaderText();
                _bindingSource.AllowNew = true;
            }
        }

        protected override void OnChromatogramLoaded()
        {
            base.OnChromatogramLoaded();
            // ResetBindings(false) re-reads every bound value without rebuilding columns, so the
            // Volume column picks up results from the newly loaded chromatogram.
            _bindingSource.ResetBindings(false);
        }

        protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            base.OnTemperatureUnitChanged(newTempUnit);

            UpdateTempColumnHeaderText();
            // BoilingPoint is converted to the display unit on each read, so values must be
            // re-read after the unit changes.
            _bindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Update the controls based on current data.
        /// </summary>
        public override void UpdateData()
        {
            base.UpdateData();

            // The old view models are disposed first so they unhook from their models'
            // PropertyChanged before new wrappers are created.
            this.DisposeDataSource();

            if (SimDisView.ResultSetupMethod != null)
            {
                foreach (D86ExxonTemp vm in SimDisView.D86Method.D86ExxonTempArray)
                {
                    _exxonTemperatureVmList.Add(new ExxonTemperatureVm(vm));
                }
                _bindingSource.DataSource = _exxonTemperatureVmList;
                this.DataSource = _bindingSource;
            }
        }

        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();

            this.DataSource = null;
            // The bound list is the same list UpdateData fills, so clearing it here means the next
            // UpdateData starts from zero rows instead of appending to old ones.
            BindingList<ExxonTemperatureVm> _exxonTemperatureVmList = _bindingSource.DataSource as BindingList<ExxonTemperatureVm>;
            _bindingSource.DataSource = null;
            if (_exxonTemperatureVmList != null)
            {
                foreach (ExxonTemperatureVm vm in _exxonTemperatureVmList)
                {
                    vm.Dispose();
                }
                _exxonTemperatureVmList.Clear();
            }
        }

        protected override void InsertRow(int index)
        {
            base.InsertRow(index);

            // An index equal to Rows.Count is allowed so a point can be appended after the last
            // row.
            if (index >= 0 && index <= Rows.Count
                && SimDisView.D86Method != null
                && SimDisView.D86Method.D86ExxonTempArray != null)
            {
                D86ExxonTempArray d86ExxonArray = SimDisView.D86Method.D86ExxonTempArray;
                // The model array creates the item first and the wrapper goes to the same index,
                // so binding order mirrors model order.
                D86ExxonTemp d86ExxonData = d86ExxonArray.Insert(index);
                ExxonTemperatureVm vm = new ExxonTemperatureVm(d86ExxonData);
                _bindingSource.Insert(index, vm);
                SetAndEditCurrentCell(index, 1);
            }
        }

        protected override void DeleteRow(int index)
        {
            base.DeleteRow(index);
            ExxonTemperatureVm vm = this.Rows[index].DataBoundItem as ExxonTemperatureVm;
            DeleteViewModel(vm);
        }

        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();
            // The bound items are collected before any deletion, because removing rows while
            // enumerating SelectedRows would change that collection mid-loop.
            List<ExxonTemperatureVm> exxonTemperatureVmList = new List<ExxonTemperatureVm>();
            foreach (DataGridViewRow sdr in SelectedRows)
            {
                exxonTemperatureVmList.Add(sdr.DataBoundItem as ExxonTemperatureVm);
            }

            foreach (ExxonTemperatureVm vm in exxonTemperatureVmList)
            {
                DeleteViewModel(vm);
            }
        }

        #endregion

        #region Private methods

        private void UpdateTempColumnHeaderText()
        {
            _dgvcTemperature.HeaderText = string.Format("Temperature\n({0})", SimDisView.SimDisDisplayTemperatureUnitText);
        }

        /// <summary>
        /// Removes the model item without an undo entry, drops the row from the binding source, and
        /// disposes the wrapper to unhook its event. If the method or array is null, nothing is
        /// removed.
        /// </summary>
        private void DeleteViewModel(ExxonTemperatureVm vm)
        {
            if (SimDisView.D86Method != null && SimDisView.D86Method.D86ExxonTempArray != null)
            {
                D86ExxonTempArray d86ExxonArray = SimDisView.D86Method.D86ExxonTempArray;
                d86ExxonArray.RemoveWithoutUndo(vm.Model);
                _bindingSource.Remove(vm);
                vm.Dispose();
            }
        }
        #endregion
    }
}
