/*
 * Edits a list of named values as a one-row table in the grid's detail view and records whether
 * the user confirmed or cancelled. The constructor builds one column per property, typed by the
 * value's runtime type, fills the single row and sets up the grid. On confirm, ProcessKey copies
 * the row back into the list. The caller reads DialogResult and, after OK, the updated Properties.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbFileLoader;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    class PropertyGrid : TableScreenBase
    {
        /// <summary>
        /// Stays DialogResult.None until F4/Enter or F5/Escape is pressed outside editing.
        /// </summary>
        private DialogResult _dialogResult;
        /// <summary>
        /// This is the caller's own list, not a copy; confirming overwrites its elements in place,
        /// so the caller's reference sees the new values.
        /// </summary>
        private List<NamedValue> _properties;
        private DataTable _dataTable;
        private String _title = string.Empty;

        public PropertyGrid(List<NamedValue> properties, string title, LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _ignoreSelectionChange = true;
            _title = title;
            _properties = properties;

            _screenID = ScreenID.PropertyGridScreen;

            // create a datatable with the settings from the column collection
            _dataTable = new DataTable();
            foreach (NamedValue item in properties)
            {
                // The column type comes from each value's runtime type, so every value must be
                // non-null, and names must be unique for Add to succeed.
                _dataTable.Columns.Add(new DataColumn(item.Name, item.Value.GetType()));
            }

            DataRow row = _dataTable.NewRow();
            foreach (NamedValue item in properties)
            {
                row[item.Name] = item.Value;
            }
            _dataTable.Rows.Add(row);
            SetupTableDataGrid();

            Update();
            // Selection events are held off during setup, and one is raised afterwards for the
            // single row.
            _ignoreSelectionChange = false;
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
        }
        /// <summary>
        /// Dialog Result: Data available when DialogResult is set to OK
        /// </summary>
        public DialogResult DialogResult
        {
            get { return _dialogResult;}
        }
        public List<NamedValue> Properties
        {
            get { return _properties;}
        }
        public override void Update()
        {
            ShowAllTexts(false);
            HMIForm._lbl1.Text = _title;
            ShowTopText1(true);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            if (HMIForm.TableDataGrid.Editing == false)
            {
                // Outside editing, F4 and F5 get texts 1020 and 1021 for confirm and cancel, and
                // F1 is hidden.
                HMIForm._btnF4.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, 1020);
                ShowFunctionKey4(true);
                HMIForm._btnF5.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, 1021);
                ShowFunctionKey5(true);
                ShowFunctionKey1(false);
            }
        }
        // all keyboard interaction
        public override bool ProcessKey(Keys key)
        {
            bool handled = false;
            switch (key)
            {
                case Keys.Enter:
                case Keys.F4:
                    // accept changed values on confirmation
                    if (HMIForm.TableDataGrid.Editing == false)
                    {
                        for (int i=0; i<_properties.Count; i++)
                        {
                            // Each property is rebuilt under the same name from the row's current
                            // value, keeping the list order.
                            _properties[i] = new NamedValue(_properties[i].Name, _dataTable.Rows[0][_properties[i].Name]);
                        }
                        _dialogResult = DialogResult.OK;
                        // Confirm and cancel return false, while every other key returns true
                        // whether or not it was handled.
                        return false;
                    }
                    break;
                case Keys.F5:
                case Keys.Escape:
                    // discard changed values on cancel
                    if (HMIForm.TableDataGrid.Editing == false)
                    {
                        _dialogResult = DialogResult.Cancel;
                        return false;
                    }
                    break;
                case Keys.Left:
                case Keys.Home:
                case Keys.Back:
                    // no additional input data is allowed to be possible
                    handled = true;
                    break;
            }
            if (handled == false)
                handled = base.ProcessKey(key);
            // let the caller class decide about the handling of the key-event
            return true;
        }

        private void SetupTableDataGrid()
        {
            // create the sytle of the table and all columns 
            List<ColumnStyle> columnStyle = new List<ColumnStyle>();
                // hardcoded column styles derive from data type for each property
            foreach (NamedValue value in _properties)
            {
                HMIEditType edittype = HMIEditType.String;
                // The edit type follows the value's type name: bool, Single and Int32 get their
                // own editors, and anything else is edited as a string.
                switch (value.Value.GetType().Name)
                {
                    case "Boolean":
                        edittype = HMIEditType.Boolean;
                        break;
                    case "Single":
                        edittype = HMIEditType.Float;
                        break;
                    case "Int32":
                        edittype = HMIEditType.Integer;
                        break;
                }                
                // The property name serves as both the detail label and the bound column; the
                // table label is blank and the width is 0.
                columnStyle.Add(new ColumnStyle("", value.Name, value.Name, 0, edittype, true));
            }
                // normal table data-grid setup
            HMIForm.TableDataGrid.ColumnStyles = columnStyle;
            int scalingFactor = HMIForm._lcdScalingFactor;
            {
                HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Property", 100*scalingFactor, "Value", 200*scalingFactor);
                HMIForm.TableDataGrid.DataTable = _dataTable;
                // Detail view shows the single row as one property per line.
                HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
                HMIForm.TableDataGrid.Visible = true;
                HMIForm.TableDataGrid.Enabled = true;
            }
        }

        protected override void Release()
        {
            // Hides and disables the shared grid before the base release.
            HMIForm.TableDataGrid.Visible = false;
            HMIForm.TableDataGrid.Enabled = false;
            base.Release();
        }
    }
}
