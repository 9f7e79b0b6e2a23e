/*
 * Shows the boiling-point entries of the current result setup method in an editable grid, with one
 * BoilingPointVm per entry in ResultSetupTempArray. UpdateData rebuilds the view models, sorted by
 * PercentOff, and binds them through the inherited binding source. InsertRow and DeleteViewModel
 * change the model array and the binding source together, so grid rows and array entries stay
 * matched. DisposeDataSource disposes and clears the same list that UpdateData then refills.
 * GetCurrentResults reads the bound rows back as paired numbers.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class BoilingPointGrid : SimDisGridBase
    {
        #region Fields

        /// <summary>
        /// The same list is reused: DisposeDataSource clears it and UpdateData fills it again
        /// before binding it.
        /// </summary>
        BindingList<BoilingPointVm> _viewModelList = new BindingList<BoilingPointVm>();
        /// <summary>
        /// Kept as a field so that UpdateTempColumnHeaderText can rewrite its header.
        /// </summary>
        DgvNumericTextBoxColumn _dgvcBoilingPoint = new DgvNumericTextBoxColumn();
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
        /// Fills the caller's two lists in step, so entry i of each comes from the same row, in
        /// bound order. Rows with an empty boiling point are left out of both lists. Both lists are
        /// cleared first and stay empty when nothing is bound.
        /// </summary>
        public void GetCurrentResults(List<double> percentVolList, List<double> boilingPointList)
        {
            percentVolList.Clear();
            boilingPointList.Clear();
            var bList = this._bindingSource.DataSource as BindingList<BoilingPointVm>;
            if (bList != null)
            {
                double val;
                foreach (var vm in bList)
                {
                    if (!string.IsNullOrEmpty(vm.BoilingPoint))
                    {
                        val = double.Parse(vm.BoilingPoint);
                        percentVolList.Add(vm.PercentOff);
                        boilingPointList.Add(val);
                    }
                }
            }
        }

        #region Methods

        protected override void InitGrid()
        {
            base.InitGrid();
            AddEnabledColumn();
            // The enabled check box is column 0 and percent off is column 1; InsertRow relies on
            // that position when it starts editing.
            var percentOffColumn = new DgvNumericTextBoxColumn();
            percentOffColumn.Name = "% Off\n(LV%)";
            percentOffColumn.DataPropertyName = "PercentOff";
            this.Columns.Add(percentOffColumn);
            AddIdColumn();
            _dgvcBoilingPoint.DataPropertyName = "BoilingPoint";
            _dgvcBoilingPoint.Width = 200;
            SetColumnBackColor(_dgvcBoilingPoint, SimDisView.ResultColor);
            this.Columns.Add(_dgvcBoilingPoint);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The header needs the display unit, so it is set here and again whenever the unit
            // changes.
            UpdateTempColumnHeaderText();
            this._bindingSource.AllowNew = true;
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
            DisposeDataSource();
            if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupTempArray != null)
            {
                // Rows load in ascending PercentOff order, so entries at 50, 10 and 90 show as 10,
                // 50, 90.
                foreach (var rsTemp in from p in SimDisView.ResultSetupMethod.ResultSetupTempArray orderby p.PercentOff select p)
                {
                    _viewModelList.Add(new BoilingPointVm(rsTemp));
                }
                this._bindingSource.DataSource = _viewModelList;
                this.DataSource = this._bindingSource;
            }
        }

        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();
            // The grid is detached before the view models are disposed, so it no longer reads from
            // them.
            this.DataSource = null;
            var bList = this._bindingSource.DataSource as BindingList<BoilingPointVm>;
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
                if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupTempArray != null)
                {
                    var list = SimDisView.ResultSetupMethod.ResultSetupTempArray;
                    // The model entry and its view model go in at the same index, which keeps rows
                    // aligned with array entries.
                    var rsTemp = list.Insert(index);
                    var vm = new BoilingPointVm(rsTemp);
                    this._bindingSource.Insert(index, vm);
                    SetAndEditCurrentCell(index, 1); // Column[0] is checkbox, Column[1] is Percent Off.
                }
            }
        }

        protected override void DeleteRow(int index)
        {
            base.DeleteRow(index);
            var vm = this.Rows[index].DataBoundItem as BoilingPointVm;
            DeleteViewModel(vm);
        }

        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();
            var vmList = new List<BoilingPointVm>();
            // The view models are gathered first because removing rows changes SelectedRows while
            // it is being walked.
            foreach (DataGridViewRow row in SelectedRows)
            {
                vmList.Add(row.DataBoundItem as BoilingPointVm);
            }
            foreach (var vm in vmList)
            {
                DeleteViewModel(vm);
            }
        }

        private void UpdateTempColumnHeaderText()
        {
            _dgvcBoilingPoint.HeaderText = string.Format("Boiling Point\n({0})", SimDisView.SimDisDisplayTemperatureUnitText);
        }

        private void DeleteViewModel(BoilingPointVm vm)
        {
            if (SimDisView.ResultSetupMethod != null && SimDisView.ResultSetupMethod.ResultSetupTempArray != null)
            {
                var list = SimDisView.ResultSetupMethod.ResultSetupTempArray;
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
