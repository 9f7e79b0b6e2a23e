/*
 * The column's cell template makes its cells DgvNumericTextBoxCell. When the grid starts editing
 * one of these cells, it creates the editor from the cell's EditType. InitializeEditingControl
 * then gives that editor the cell's text and the owning column's ButtonVisible setting.
 */
using System;
using System.Windows.Forms;

namespace SyvaDex
{
    /// <summary>
    /// DataGridView column whose cells are edited with DgvNumericTextBoxEditingControl; with
    /// ButtonVisible the editor shows its button.
    /// </summary>
    public class DgvNumericTextBoxColumn : DataGridViewColumn
    {
        private bool _buttonVisible = false;

        public DgvNumericTextBoxColumn() : base(new DgvNumericTextBoxCell())
        {
        }

        public bool ButtonVisible
        {
            get { return _buttonVisible; }
            set { _buttonVisible = value; }
        }

        public override object Clone()
        {
            // base.Clone builds the copy with the base column properties only, so ButtonVisible
            // has to be copied here or the clone would hide the button.
            DgvNumericTextBoxColumn column = (DgvNumericTextBoxColumn)base.Clone();
            column.ButtonVisible = ButtonVisible;
            return column;
        }
    }

    /// <summary>
    /// Text cell edited with DgvNumericTextBoxEditingControl.
    /// </summary>
    public class DgvNumericTextBoxCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get { return typeof(DgvNumericTextBoxEditingControl); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DgvNumericTextBoxEditingControl control = DataGridView.EditingControl as DgvNumericTextBoxEditingControl;
            if (control != null)
            {
                // A formatted value that isn't a string, such as null, opens the editor empty.
                control.Text = initialFormattedValue as string ?? string.Empty;
                DgvNumericTextBoxColumn column = OwningColumn as DgvNumericTextBoxColumn;
                // A cell outside a DgvNumericTextBoxColumn gets a hidden button.
                control.ButtonVisible = column != null && column.ButtonVisible;
            }
        }
    }
}
