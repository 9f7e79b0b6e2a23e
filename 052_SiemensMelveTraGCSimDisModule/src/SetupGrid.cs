/*
 * A grid for editing the setup peaks of the current setup method, where each row picks a peak by
 * ID from a combo box of named peaks that are in use. UpdateData binds the grid through
 * _bindingSource to SimDisView.SetupMethod.SetupPeakArray and fills the combo column's choices.
 * The insert and delete overrides write straight into that array without undo. List-changed
 * handlers keep peak names and the AllowNew/AllowRemove notifications in step, and they drop setup
 * peaks whose named peak was deleted or marked unused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class SetupGrid : SimDisGridBase
    {
        #region Members
        /// <summary>
        /// Combo column bound to SetupPeak.ID that shows named peak names. UpdatePeakNameList sets
        /// its shared list, and OnEditingControlShowing gives the open editor a narrower list.
        /// </summary>
        private readonly DataGridViewComboBoxColumn _setupPeakNameColumn = new DataGridViewComboBoxColumn();
        #endregion

        public SetupGrid()
        {
            // Only builds the columns; no data is bound until UpdateData runs.
            UpdateGrid();
        }

        #region Properties

        public override bool AllowNew
        {
            get
            {
                // Stays false when the binding source holds no SetupPeakArray, such as before
                // UpdateData or after DisposeDataSource.
                var newAllowed = false;
                var array = _bindingSource.DataSource as SetupPeakArray;
                if (array != null)
                {
                    var namedPeakArray = SimDisView.SimDisNamedPeakArray;
                    // Compares against all named peaks, used or not: with 3 named peaks, 2 setup
                    // peaks allow a new row and 3 do not.
                    if (namedPeakArray != null && array.Count < namedPeakArray.NamedPeakList.Count)
                    {
                        newAllowed = true;
                    }
                }
                return newAllowed;
            }
        }

        public override bool AllowRemove
        {
            get
            {
                return _bindingSource.Count > 0;
            }
        }
        #endregion

        #region Internal Methods

        public override void UpdateData()
        {
            base.UpdateData();

            if (SimDisView.SetupMethod != null)
            {
                // Drops the previous binding before attaching the current method's array.
                DisposeDataSource();
                _bindingSource.DataSource = SimDisView.SetupMethod.SetupPeakArray;
                DataSource = _bindingSource;
                
                UpdatePeakNameList();
                // Raised with an empty property name after the whole data source has been
                // replaced.
                OnPropertyChanged("");
            }
        }
        #endregion

        #region Protected Methods
        
        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();
            // Unbinds the grid before clearing the binding source it was displaying.
            DataSource = null;
            _bindingSource.DataSource = null;
        }

        protected override void InsertRow(int index)
        {
            base.InsertRow(index);

            // An index equal to Rows.Count is accepted, which inserts at the end.
            if (index >= 0 && index <= Rows.Count)
            {
                if (SimDisView.SetupMethod != null)
                {
                    var peakArray = SimDisView.SetupMethod.SetupPeakArray;
                    peakArray.Insert(index);

                    OnPropertyChanged("AllowNew");
                    OnPropertyChanged("AllowRemove");

                    // Column 1 is the Peak combo column, added right after the enabled column in
                    // UpdateGrid, so editing opens on the peak choice.
                    SetAndEditCurrentCell(index, 1);
                }
            }
        }

        protected override void DeleteRow(int index)
        {
            base.DeleteRow(index);

            if (SimDisView.SetupMethod != null)
            {
                var peakArray = SimDisView.SetupMethod.SetupPeakArray;
                // Maps the row to its bound SetupPeak and removes that object from the method's
                // array.
                var peak = Rows[index].DataBoundItem as SetupPeak;
                peakArray.RemoveWithoutUndo(peak);
            }
        }

        protected override void DeleteSelectedRows()
        {
            base.DeleteSelectedRows();

            if (SimDisView.SetupMethod != null)
            {
                // Bound items are gathered first so that removing them from the array does not
                // alter SelectedRows while it is being enumerated.
                var setups = new List<SetupPeak>();
                foreach (DataGridViewRow selectedRow in SelectedRows)
                {
                    setups.Add(selectedRow.DataBoundItem as SetupPeak);
                }

                var peakArray = SimDisView.SetupMethod.SetupPeakArray;
                foreach (var setup in setups)
                {
                    peakArray.RemoveWithoutUndo(setup);
                }
            }
        }
     
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // Only the combo cell's invalid-value error is hidden, matched by its message text. It
            // appears when a cell's ID is missing from the current combo items. Every other data
            // error goes to the base handler.
            if (e.Exception.Message != "DataGridViewComboBoxCell value is not valid.")
            {
                base.OnDataError(displayErrorDialogIfNoHandler, e);
            }
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);

            if (SimDisView.SetupMethod != null
                && this.CurrentCell.ColumnIndex == _setupPeakNameColumn.Index
                && SimDisView.SimDisNamedPeakArray != null)
            {
                var spa = SimDisView.SetupMethod.SetupPeakArray;
                var spCurrent = _bindingSource.Current as SetupPeak;

                var comboBox = e.Control as DataGridViewComboBoxEditingControl;
                // Offers used named peaks that no other setup peak has taken, plus the current
                // row's own peak so its value stays valid. With used IDs 1, 2 and 3 and setup
                // peaks holding 1 and 3, editing the row with 3 offers 2 and 3.
                comboBox.DataSource =
                    (from p in SimDisView.SimDisNamedPeakArray.NamedPeakList
                     where p.IsUsed && (!spa.Any(p1 => p1.ID == p.CalibObject.Id) || p.CalibObject.Id == spCurrent.ID)
                     orderby p.CalibObject.Id
                     select new KeyValuePair<int, string>(p.CalibObject.Id, p.CalibObject.Name)).ToList();
                comboBox.ValueMember = "Key";
                comboBox.DisplayMember = "Value";

                comboBox.SelectedValue = spCurrent.ID;
                // The editing control can be reused across edits, so removing the handler before
                // adding it keeps exactly one subscription.
                comboBox.SelectionChangeCommitted -= comboBox_SelectionChangeCommitted;
                comboBox.SelectionChangeCommitted += comboBox_SelectionChangeCommitted;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Delete removes all selected rows, or the current row when nothing is selected.
            if (e.KeyCode == Keys.Delete)
            {
                if (SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow selectedRow in SelectedRows)
                    {
                        Rows.Remove(selectedRow);
                    }
                } else if (CurrentRow != null)
                {
                    Rows.Remove(CurrentRow);
                }
            }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);

            if (CurrentCell != null
                && !CurrentCell.ReadOnly)
            {
                // Passing true selects the cell's whole content when editing starts.
                BeginEdit(true);
            }
        }
        #endregion

        #region Event Handling

        protected override void OnNamedPeakListChanged(object sender, ListChangedEventArgs e)
        {
            base.OnNamedPeakListChanged(sender, e);

            if (SimDisView.SetupMethod != null
                && SimDisView.SetupMethod.SetupPeakArray != null
                && SimDisView.SimDisNamedPeakArray != null
                && SimDisView.SimDisNamedPeakArray.NamedPeakList != null)
            {
                // Deleting a named peak or changing its IsUsed flag can leave setup peaks pointing
                // at a peak that is gone or unused.
                if (e.ListChangedType == ListChangedType.ItemDeleted
                    || (e.ListChangedType == ListChangedType.ItemChanged 
                        && e.PropertyDescriptor != null
                        && e.PropertyDescriptor.Name == "IsUsed"))
                {
                    var npa = SimDisView.SimDisNamedPeakArray.NamedPeakList;
                    var spa = SimDisView.SetupMethod.SetupPeakArray;                    var iCount = spa.Count;
                    // i advances only when a peak is kept. After a removal the next item shifts
                    // into i and iCount shrinks. For IDs [4,7,9] with 7 unused: i=0 keeps 4, i=1
                    // removes 7, then i=1 checks 9 against iCount 2.
                    for (var i = 0; i < iCount; )
                    {
                        if (npa.Any(p => p.CalibObject.Id == spa[i].ID && p.IsUsed))
                        {
                            i++;
                            continue;
                        }
                        spa.RemoveWithoutUndoAt(i);
                        iCount--;
                    }
                }

                // Rebuilds the column's choices whenever the set of used named peaks can have
                // changed.
                if (e.ListChangedType == ListChangedType.ItemAdded
                    || e.ListChangedType == ListChangedType.ItemDeleted
                    || (e.ListChangedType == ListChangedType.ItemChanged
                        && e.PropertyDescriptor != null
                        && e.PropertyDescriptor.Name == "IsUsed"))
                {
                    UpdatePeakNameList();
                }
            }
        }
        
        protected override void OnBindingSourceListChanged(object sender, ListChangedEventArgs e)
        {
            base.OnBindingSourceListChanged(sender, e);

            if (e.ListChangedType == ListChangedType.ItemChanged
                && e.PropertyDescriptor != null
                && e.PropertyDescriptor.Name == "ID")
            {
                // Copies the chosen named peak's name onto the setup peak whenever its ID changes.
                var peak = _bindingSource[e.NewIndex] as SetupPeak;
                peak.Name = SimDisView.SimDisNamedPeakArray.NamedPeakList.FirstOrDefault(p => p.CalibObject.Id == peak.ID).CalibObject.Name;
            }
            else if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Makes the new row appear in the grid and updates the allow flags, since the row
                // count changed.
                _bindingSource.ResetBindings(false);    // reset bindings to display new row
                OnPropertyChanged("AllowNew");
                OnPropertyChanged("AllowRemove");

                // Moves focus to the third column, the ID column created in UpdateGrid, on the
                // current row.
                CurrentCell = CurrentRow.Cells[2];
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                OnPropertyChanged("AllowNew");
                OnPropertyChanged("AllowRemove");
            }
        }

        private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Commits the edit as soon as a combo choice is made, so the new ID reaches the bound
            // SetupPeak and the ID branch of OnBindingSourceListChanged sets its name.
            EndEdit();
        }
        #endregion
        #region Private Methods

        private void UpdateGrid()
        {
            // remove columns
            Columns.Clear();

            // Column order is enabled, Peak, then ID. InsertRow and OnBindingSourceListChanged
            // address cells by these positions.
            AddEnabledColumn();

            _setupPeakNameColumn.Name = "Peak";
            _setupPeakNameColumn.DataPropertyName = "ID";
            _setupPeakNameColumn.Width = 200;
            _setupPeakNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // No drop-down button is drawn for cells that are not being edited.
            _setupPeakNameColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            Columns.Add(_setupPeakNameColumn);

            var idColumn = AddIdColumn();
            idColumn.ReadOnly = true;
        }

        private void UpdatePeakNameList()
        {
            // Cleared first, so the column is left with no list when there is no named peak array,
            // rather than a stale one.
            _setupPeakNameColumn.DataSource = null;
            if (SimDisView.SimDisNamedPeakArray != null)
            {
                _setupPeakNameColumn.DataSource =
                    (from p in SimDisView.SimDisNamedPeakArray.NamedPeakList
                     where p.IsUsed
                     orderby p.CalibObject.Id
                     select new KeyValuePair<int, string>(p.CalibObject.Id, p.CalibObject.Name)).ToList();
                _setupPeakNameColumn.ValueMember = "Key";
                _setupPeakNameColumn.DisplayMember = "Value";
            }
        }
        #endregion
    }
}
