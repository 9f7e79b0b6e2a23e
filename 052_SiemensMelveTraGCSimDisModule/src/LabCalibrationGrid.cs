/*
 * Shows the lab calibration entries of the current calibration method in an editable grid with
 * enabled flag, percent off and boiling point columns. UpdateData binds view models sorted by
 * PercentOff, and insert and delete change the model array and the binding source together. A
 * boiling point equal to Constants.RT_NONE stands for no value: formatting shows it blank, the
 * editor opens empty, and parsing turns empty text back into RT_NONE. The constructor and
 * temperature-unit changes rebuild all columns through UpdateGrid, which then reloads the data.
 */
using Siemens.MelveTra.GC.GcModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class LabCalibrationGrid : SimDisGridBase
    {
        #region Fields
        /// <summary>
        /// Reused by every reload: DisposeDataSource empties it and UpdateData refills it.
        /// </summary>
        private BindingList<LabCalibrationVm> _labCalibrationVmList = new BindingList<LabCalibrationVm>();
        /// <summary>
        /// Kept as a field so the formatting, parsing and editing handlers can recognise the
        /// boiling point column by its Index.
        /// </summary>
        private DgvNumericTextBoxColumn _colLabCalBoilingPoint = new DgvNumericTextBoxColumn();
        #endregion Fields


        #region Constructors
        public LabCalibrationGrid()
        {
            UpdateGrid();
            _bindingSource.AllowNew = true;
        }
        #endregion Constructors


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
                return _bindingSource.Count > 0;
            }
        }
        #endregion Properties


        #region Event Handlers
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);

            // Looked up before the column check, so header cells (index -1) are skipped first.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];

            // Skipped while the cell is being edited, so the blank display does not replace the
            // text in the editor.
            if (e.ColumnIndex == _colLabCalBoilingPoint.Index && !cell.IsInEditMode)
            {
                LabCalibrationVm labCalibrationVm = Rows[e.RowIndex].DataBoundItem as LabCalibrationVm;

                // Tests the stored model value, not the converted value shown in the grid.
                if (labCalibrationVm != null && MathEx.DoubleCompare(labCalibrationVm.Model.BoilingPoint, Constants.RT_NONE) == 0)
                {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
            }
        }
        protected override void OnCellParsing(DataGridViewCellParsingEventArgs e)
        {
            base.OnCellParsing(e);

            // Clearing the cell stores RT_NONE instead of failing to parse an empty string.
            if (e.ColumnIndex == _colLabCalBoilingPoint.Index && string.IsNullOrEmpty(e.Value.ToString()))
            {
                e.Value = Constants.RT_NONE;
                e.ParsingApplied = true;
            }
        }
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);

            if (CurrentCell.ColumnIndex == _colLabCalBoilingPoint.Index)
            {
                LabCalibrationVm labCalibrationVm = CurrentRow.DataBoundItem as LabCalibrationVm;

                if (labCalibrationVm != null && MathEx.DoubleCompare(labCalibrationVm.Model.BoilingPoint, Constants.RT_NONE) == 0)
                {
                    TextBox tb = e.Control as TextBox;
                    if (tb != null)
                    {
                        // Opens an empty editor instead of showing the marker value as a number.
                        tb.Text = string.Empty;
                    }
                }
            }
        }
        protected override void OnTemperatureUnitChanged(GC.CommonUtilities.TemperatureUnits newTempUnit)
        {
            base.OnTemperatureUnitChanged(newTempUnit);
            // The columns are rebuilt because the boiling point column name shows the temperature
            // unit; UpdateGrid also reloads the rows, so values are converted to the new unit.
            UpdateGrid();
        }
        #endregion Event Handlers


        #region Methods
        public override void UpdateData()
        {
            base.UpdateData();
            DisposeDataSource();

            if (SimDisView.CalibrationMethod != null)
            {
                // Rows appear in ascending PercentOff order: entries at 90, 10 and 50 are listed
                // as 10, 50, 90, whatever their order in LabCalibArray.
                foreach (LabCalib labCalibration in SimDisView.CalibrationMethod.LabCalibArray.OrderBy(p => p.PercentOff))
                {
                    _labCalibrationVmList.Add(new LabCalibrationVm(labCalibration));
                }

                _bindingSource.DataSource = _labCalibrationVmList;
                DataSource = _bindingSource;
            }
        }
        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();
            DataSource = null;
            BindingList<LabCalibrationVm> vmList = _bindingSource.DataSource as BindingList<LabCalibrationVm>;
            _bindingSource.DataSource = null;

            if (vmList != null)
            {
                foreach (LabCalibrationVm vm in vmList)
                {
                    vm.Dispose();
                }
                vmList.Clear();
            }
        }
        protected override void InsertRow(int index)
        {
            base.InsertRow(index);

            // An index equal to Rows.Count appends the new entry after the last row.
            if (index >= 0 && index <= Rows.Count && SimDisView.CalibrationMethod != null)
            {
                LabCalibArray labCalibArray = SimDisView.CalibrationMethod.LabCalibArray;
                LabCalib labCalibration = labCalibArray.Insert(index);
                LabCalibrationVm vm = new LabCalibrationVm(labCalibration);
                _bindingSource.Insert(index, vm);

                // Notifies listeners that command availability may have changed; AllowRemove
                // becomes true once a row exists.
                OnPropertyChanged("AllowNew");
                OnPropertyChanged("AllowRemove");

                SetAndEditCurrentCell(index, 1);
            }
        }
        protected override void DeleteRow(int index)
        {
            base.DeleteRow(index);
            LabCalibrationVm vm = Rows[index].DataBoundItem as LabCalibrationVm;
            DeleteViewModel(vm);
        }
        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();

            List<LabCalibrationVm> vmToRemoveList = new List<LabCalibrationVm>();

            // View models are gathered before any deletion, so SelectedRows is not changed while
            // it is enumerated.
            foreach (DataGridViewRow row in SelectedRows)
            {
                vmToRemoveList.Add(row.DataBoundItem as LabCalibrationVm);
            }

            foreach (LabCalibrationVm vm in vmToRemoveList)
            {
                DeleteViewModel(vm);
            }
        }

        private void UpdateGrid()
        {
            // Unbinds the grid and rebuilds the columns from scratch; UpdateData at the end
            // attaches the data again.
            DataSource = null;
            Columns.Clear();
            AddEnabledColumn();

            DgvNumericTextBoxColumn percentOffColumn = new DgvNumericTextBoxColumn();
            percentOffColumn.Name = "% Off\n(LV%)";
            percentOffColumn.DataPropertyName = "PercentOff";
            Columns.Add(percentOffColumn);

            _colLabCalBoilingPoint.DataPropertyName = "BoilingPoint";
            // The name includes the current display unit, which is why the columns are rebuilt on
            // unit changes.
            _colLabCalBoilingPoint.Name = string.Format("Boiling Point\n({0})", SimDisView.SimDisDisplayTemperatureUnitText);
            _colLabCalBoilingPoint.Width = 200;
            Columns.Add(_colLabCalBoilingPoint);

            UpdateData();
        }
        private void DeleteViewModel(LabCalibrationVm vm)
        {
            if (SimDisView.CalibrationMethod != null)
            {
                LabCalibArray labCalibArray = SimDisView.CalibrationMethod.LabCalibArray;
                labCalibArray.RemoveWithoutUndo(vm.Model);

                // Nothing is removed when the view has no calibration method.
                _bindingSource.Remove(vm);
                vm.Dispose();
            }
        }
        #endregion Methods
    }
}
