// 047's grid column, cell and numeric text box (namespace SyvaDex) are the widgets the pages use.
global using SyvaDex;
// 021's MathEx, not 047's, is the one the module compares numbers with.
global using MathEx = Siemens.MelveTra.GC.CommonUtilities.MathEx;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// A grid of a SimDis page: rows are view models in _bindingSource, columns are built by
    /// InitGrid (or the grid's own code) and rows loaded by UpdateData once the grid is created and
    /// again whenever the shared setup changes. The page's Add, Insert and Delete buttons call
    /// AddRow, InsertRow and DeleteRow, which hand the row index to the grid's overrides; AllowNew
    /// and AllowRemove, followed by the buttons, are raised again when the rows change. Edits in a
    /// numeric cell (its text and its button) reach OnNumericTextBoxCellTextChanged and
    /// OnNumericTextBoxButtonClick.
    /// </summary>
    public class SimDisGridBase : DataGridViewWithRowNumber, INotifyPropertyChanged, ISimDisEventTarget
    {
        protected BindingSource _bindingSource = new BindingSource();
        private readonly SimDisEventRelay _events;
        private NumericTextBox _editingTextBox;
        private bool _initialized;

        public SimDisGridBase()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            _bindingSource.ListChanged += (sender, e) => OnBindingSourceListChanged(sender, e);
            _events = new SimDisEventRelay(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual bool AllowNew
        {
            get { return false; }
        }

        public virtual bool AllowRemove
        {
            get { return false; }
        }

        /// <summary>Loads the rows from the current setup.</summary>
        public virtual void UpdateData()
        {
        }

        /// <summary>Appends a row.</summary>
        public void AddRow()
        {
            InsertRow(Rows.Count);
        }

        /// <summary>Inserts a row before the current one (appends when there is none).</summary>
        public void InsertRow()
        {
            InsertRow(CurrentRow == null ? Rows.Count : CurrentRow.Index);
        }

        /// <summary>Deletes the selected rows, or the current row when one row at most is selected.</summary>
        public void DeleteRow()
        {
            if (SelectedRows.Count > 1)
                DeleteSelectedRows();
            else if (CurrentRow != null)
                DeleteRow(CurrentRow.Index);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Adds the grid's columns.</summary>
        protected virtual void InitGrid()
        {
        }

        /// <summary>Releases the rows' view models before the rows are loaded again.</summary>
        protected virtual void DisposeDataSource()
        {
        }

        protected virtual void InsertRow(int index)
        {
        }

        protected virtual void DeleteRow(int index)
        {
        }

        protected virtual void DeleteSelectedRows()
        {
        }

        protected virtual void OnSimDisChanged()
        {
        }

        protected virtual void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
        }

        protected virtual void OnTimeUnitChanged(TimeUnits newTimeUnit)
        {
        }

        protected virtual void OnPressureUnitChanged(PressureUnits newPressUnit)
        {
        }

        protected virtual void OnChromatogramLoaded()
        {
        }

        protected virtual void OnAnalysisCompleted()
        {
        }

        protected virtual void OnNamedPeakListChanged(object sender, ListChangedEventArgs e)
        {
        }

        /// <summary>Rows added, removed or reloaded change what AllowNew and AllowRemove report.</summary>
        protected virtual void OnBindingSourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged)
            {
                OnPropertyChanged("AllowNew");
                OnPropertyChanged("AllowRemove");
            }
        }

        /// <summary>The text of a numeric cell being edited changed (sender is its text box).</summary>
        protected virtual void OnNumericTextBoxCellTextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>The button of a numeric cell being edited was clicked (sender is its text box).</summary>
        protected virtual void OnNumericTextBoxButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>An enabled column, bound to the rows' Enabled flag.</summary>
        protected DataGridViewColumn AddEnabledColumn()
        {
            DataGridViewColumn column = new DataGridViewCheckBoxColumn();
            column.Name = "Enabled";
            column.DataPropertyName = "Enabled";
            column.Width = 60;
            Columns.Add(column);
            return column;
        }

        /// <summary>An ID column, bound to the rows' ID, in the ID colour.</summary>
        protected DataGridViewColumn AddIdColumn()
        {
            DataGridViewColumn column = new DgvNumericTextBoxColumn();
            column.Name = "ID";
            column.DataPropertyName = "ID";
            column.Width = 60;
            SetColumnBackColor(column, SimDisView.IdColor);
            Columns.Add(column);
            return column;
        }

        protected void SetColumnBackColor(DataGridViewColumn column, Color color)
        {
            column.DefaultCellStyle.BackColor = color;
        }

        /// <summary>Makes the cell current and starts editing it (047's grid extension).</summary>
        protected void SetAndEditCurrentCell(int rowIndex, int columnIndex)
        {
            DataGridViewExtensions.SetAndEditCurrentCell(this, rowIndex, columnIndex);
        }

        /// <summary>The columns and rows are made once the grid exists.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!_initialized && !DesignMode)
            {
                _initialized = true;
                InitGrid();
                UpdateData();
            }
        }

        /// <summary>A numeric cell's editor is followed while it is shown.</summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            DetachEditingTextBox();
            _editingTextBox = e.Control as NumericTextBox;
            if (_editingTextBox != null)
            {
                _editingTextBox.TextChanged += EditingTextBox_TextChanged;
                _editingTextBox.ButtonClick += EditingTextBox_ButtonClick;
            }
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            DetachEditingTextBox();
            base.OnCellEndEdit(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DetachEditingTextBox();
                _events.Dispose();
                DisposeDataSource();
            }
            base.Dispose(disposing);
        }

        private void DetachEditingTextBox()
        {
            if (_editingTextBox != null)
            {
                _editingTextBox.TextChanged -= EditingTextBox_TextChanged;
                _editingTextBox.ButtonClick -= EditingTextBox_ButtonClick;
                _editingTextBox = null;
            }
        }

        private void EditingTextBox_TextChanged(object sender, EventArgs e)
        {
            OnNumericTextBoxCellTextChanged(sender, e);
        }

        private void EditingTextBox_ButtonClick(object sender, EventArgs e)
        {
            OnNumericTextBoxButtonClick(sender, e);
        }

        void ISimDisEventTarget.SetupChanged()
        {
            OnSimDisChanged();
            UpdateData();
        }

        void ISimDisEventTarget.TemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            OnTemperatureUnitChanged(newTempUnit);
        }

        void ISimDisEventTarget.TimeUnitChanged(TimeUnits newTimeUnit)
        {
            OnTimeUnitChanged(newTimeUnit);
        }

        void ISimDisEventTarget.PressureUnitChanged(PressureUnits newPressUnit)
        {
            OnPressureUnitChanged(newPressUnit);
        }

        void ISimDisEventTarget.ChromatogramLoaded()
        {
            OnChromatogramLoaded();
        }

        void ISimDisEventTarget.AnalysisCompleted()
        {
            OnAnalysisCompleted();
        }

        void ISimDisEventTarget.NamedPeakListChanged(object sender, ListChangedEventArgs e)
        {
            OnNamedPeakListChanged(sender, e);
        }
    }
}
