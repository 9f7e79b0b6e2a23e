using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyvaDex
{
    /// <summary>
    /// Numeric cell editor for DataGridView. The grid drives it through
    /// IDataGridViewEditingControl, and cell ErrorText is shown next to the text via a local
    /// ErrorProvider.
    /// </summary>
    public class DgvNumericTextBoxEditingControl : NumericTextBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// Flag masks over the nine content alignments, used to test one row or column of the
        /// alignment grid with a single AND.
        /// </summary>
        static readonly DataGridViewContentAlignment anyTop =
            DataGridViewContentAlignment.TopLeft |
            DataGridViewContentAlignment.TopCenter |
            DataGridViewContentAlignment.TopRight;

        static readonly DataGridViewContentAlignment anyRight =
            DataGridViewContentAlignment.TopRight |
            DataGridViewContentAlignment.MiddleRight |
            DataGridViewContentAlignment.BottomRight;

        static readonly DataGridViewContentAlignment anyCenter =
            DataGridViewContentAlignment.TopCenter |
            DataGridViewContentAlignment.MiddleCenter |
            DataGridViewContentAlignment.BottomCenter;

        // editing fields
        private int _rowIndex;
        /// <summary>
        /// Set by the first text change of an edit; the grid resets it through
        /// EditingControlValueChanged.
        /// </summary>
        private bool _valueChanged;
        private bool _repositionOnValueChange;

        // editing control data gridview
        private DataGridView _dataGridView = null;

        // internal error provider for the textbox "error X" to display without setting dgv error
        private ErrorProvider _errorProvider = new ErrorProvider();

        // contructors
        public DgvNumericTextBoxEditingControl()
        {
            // prevent tab index on this control, we'll let the dgv handle that
            TabStop = false;
        }

        // editing control properties
        public virtual DataGridView EditingControlDataGridView
        {
            get
            {
                return _dataGridView;
            }
            set
            {
                _dataGridView = value;
            }
        }
        public virtual object EditingControlFormattedValue
        {
            get
            {
                return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            }
            set
            {
                // custom implementation of setting formatted value
                // opposite of below
                Text = (string)value;
            }
        }
        public virtual int EditingControlRowIndex
        {
            get
            {
                return _rowIndex;
            }
            set
            {
                _rowIndex = value;
            }
        }
        public virtual bool EditingControlValueChanged
        {
            get
            {
                return _valueChanged;
            }
            set
            {
                _valueChanged = value;
            }
        }
        public virtual Cursor EditingPanelCursor
        {
            get
            {
                return Cursors.Default;
            }
        }
        public virtual bool RepositionEditingControlOnValueChange
        {
            get
            {
                return _repositionOnValueChange;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Control does not know how to replicate missing base.base
            // event for mouse wheel on a data grid view control.
            // Using reflection to solve problem.

            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // The grid's non-public wheel handler is invoked instead of base, so the wheel scrolls
            // the grid rather than the edited cell.
            System.Reflection.MethodInfo method = typeof(DataGridView).GetMethod("OnMouseWheelInternal", flags);
            method.Invoke(_dataGridView, new object[] { e });
        }

        // editing control events
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Only user edits while focused mark the cell dirty. Text set while the grid loads the
            // cell (not focused) does not.
            if (this.Focused)
            {
                // Notify the DataGridView that the contents of the cell
                // have changed.
                NotifyDataGridViewOfValueChange();

                // custom implementation of displaying errors
                // note: DGV StandardTextBoxControl sets DGV.CurrentCell.IsInEditMode = false
                // which causes ENTER key to be eaten when a DGV error is shown
                if (String.IsNullOrEmpty(_dataGridView.CurrentCell.ErrorText))
                {
                    // error text removed, clear the local error
                    _errorProvider.Clear();
                }
                else
                {
                    // read the DGV error text and apply to internal error provider
                    _errorProvider.SetError(this, _dataGridView.CurrentCell.ErrorText);
                    // Negative padding equal to the icon width draws the error icon inside the
                    // control's right edge, within the cell, instead of beside it.
                    _errorProvider.SetIconPadding(this, -_errorProvider.Icon.Width);
                }
            }
        }

        // editing control methods
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            Keys key = (Keys)(int)m.WParam;

            // Let the DataGridView handle the key if the text box doesn't
            // need it.
            if (key == Keys.LineFeed)
            {
                // ctrl + enter: newline
                if (m.Msg == 0x102 && /* WM_CHAR */
                    ModifierKeys == Keys.Control &&
                    Multiline && AcceptsReturn)
                {
                    // don't call base.ProcessKeyEventArgs
                    return true;
                }
            }
            else if (key == Keys.Return)
            {
                // enter (without shift): move ok
                if (m.Msg == 0x102 && /* WM_CHAR */
                    (ModifierKeys != Keys.Shift || !Multiline || !AcceptsReturn))
                {
                    // Returning true consumes the Enter WM_CHAR here, so the base TextBox never
                    // handles it.
                    return true;
                }
            }
            else if (key == Keys.A)
            {
                // ctrl + a: text selection
                if (m.Msg == 0x100 /* WM_KEYDOWN */ &&
                    ModifierKeys == Keys.Control)
                {
                    SelectAll();
                    return true;
                }
            }

            return base.ProcessKeyEventArgs(ref m);
        }
        /// <summary>
        /// The formatted value is always the raw text; context is not used.
        /// </summary>
        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }
        /// <summary>
        /// Returning true keeps the key in this control. Keys not kept in a case below go to the
        /// control only when the grid does not want them.
        /// </summary>
        public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Let the DataGridView handle the keys it's interested in (return true)
            switch (keyData & Keys.KeyCode)
            {
                case Keys.PageUp: //FALLTHROUGH
                case Keys.PageDown:

                    // Let the DataGridView handle the Page Down and Page Up keys when the 
                    // DataGridViewTextBoxEditingControl contains an unchanged value. 
                    // However, ignore them when the value of the control has been 
                    // changed.
                    if (_valueChanged)
                    {
                        return true;
                    }
                    break;

                case Keys.End: //FALLTHROUGH
                case Keys.Home:
                    if (SelectionLength != Text.Length)
                    {
                        // Let the DataGridView handle the key only when the 
                        // DataGridViewTextBoxEditingControl contains one or more characters and 
                        // all of them are selected. 
                        return true;
                    }
                    break;

                case Keys.Left:
                    // Let the DataGridView handle the Left key when the 
                    // DataGridViewTextBoxEditingControl contains no characters or when its 
                    // cursor is at the beginning of the first character and it 
                    // does not contain any selected characters. 
                    if ((RightToLeft == RightToLeft.No &&
                            (SelectionLength > 0 || SelectionStart > 0)) ||
                        (RightToLeft == RightToLeft.Yes &&
                            (SelectionLength > 0 || SelectionStart < Text.Length)))
                    {
                        return true;
                    }
                    break;

                case Keys.Up:
                    // Let the DataGridView handle the Up key when the 
                    // DataGridViewTextBoxEditingControl contains no line breaks
                    // or when its cursor is at the beginning of the first line and
                    // it does not contain any selected characters. 
                    if (Text.IndexOf("\r\n") >= 0 && SelectionStart + SelectionLength >= Text.IndexOf("\r\n")) return true;

                    break;

                case Keys.Right:
                    // Let the DataGridView handle the Right key when the 
                    // DataGridViewTextBoxEditingControl contains no characters or when its 
                    // cursor is at the end of the last character  and it 
                    // does not contain any selected characters. 
                    if ((RightToLeft == RightToLeft.No &&
                            (SelectionLength > 0 || SelectionStart < Text.Length)) ||
                        (RightToLeft == RightToLeft.Yes &&
                            (SelectionLength > 0 || SelectionStart > 0)))
                    {
                        return true;
                    }
                    break;

                case Keys.Down:
                    // Let the DataGridView handle the Down key when the 
                    // DataGridViewTextBoxEditingControl contains no line breaks
                    // or when its cursor is at the end of the last line and
                    // it does not contain any selected characters. 
                    int index = SelectionStart + SelectionLength;
                    if (Text.IndexOf("\r\n", index) != -1) return true;

                    break;

                case Keys.Delete:
                    // Let the DataGridView handle the Delete key when the 
                    // DataGridViewTextBoxEditingControl contains no characters or when its 
                    // cursor is at the end of the last character. 
                    // When the control contains one or more characters and the cursor is not
                    // at the end of the last one, Delete should delete the 
                    // character after the cursor and stay in edit mode. 
                    if (SelectionLength > 0 || SelectionStart < Text.Length)
                    {
                        return true;
                    }
                    break;

                case Keys.Enter:
                    if ((keyData & (Keys.Shift | Keys.Control | Keys.Alt)) == Keys.Shift &&
                        this.Multiline && this.AcceptsReturn)
                    {
                        // shift + enter: no special processing in winform TextBox
                        return true;
                    }
                    break;
            }

            return !dataGridViewWantsInputKey;
        }
        public virtual void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                SelectAll();
            }
            else
            {
                // set cursor at end of string
                SelectionStart = Text.Length;
            }
        }
        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;

            // Color.FromArgb(255, c) keeps the RGB and forces full opacity. The editing panel gets
            // the same colour so the area around the box matches. This dereferences the grid, so
            // EditingControlDataGridView must already be set.
            if (dataGridViewCellStyle.BackColor.A < 255)
            {
                // partially transparent colors look bad on DataGridView controls,
                // use the opaque version of the cell back color instead.
                Color gridColor;
                gridColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
                BackColor = gridColor;
                _dataGridView.EditingPanel.BackColor = gridColor;
            }
            else
            {
                BackColor = dataGridViewCellStyle.BackColor;
            }

            ForeColor = dataGridViewCellStyle.ForeColor;

            if (dataGridViewCellStyle.WrapMode == DataGridViewTriState.True)
            {
                WordWrap = true;
            }

            TextAlign = TranslateAlignment(dataGridViewCellStyle.Alignment);

            // Wrapped text not anchored to the top shifts vertically as it grows, so the grid must
            // reposition the control on each change.
            _repositionOnValueChange = (dataGridViewCellStyle.WrapMode == DataGridViewTriState.True) && ((dataGridViewCellStyle.Alignment & anyTop) == 0);
        }

        // text changed event
        void NotifyDataGridViewOfValueChange()
        {
            // Only the first change per edit calls NotifyCurrentCellDirty; later keystrokes are
            // skipped until the flag is reset.
            if (!_valueChanged)
            {
                _valueChanged = true;
                _dataGridView.NotifyCurrentCellDirty(true);
            }
        }

        // translate methods
        static HorizontalAlignment TranslateAlignment(DataGridViewContentAlignment align)
        {
            // Right wins over center; anything else, including NotSet, maps to Left. E.g.
            // MiddleRight gives Right, BottomCenter gives Center.
            if ((align & anyRight) != 0)
            {
                return HorizontalAlignment.Right;
            }
            else if ((align & anyCenter) != 0)
            {
                return HorizontalAlignment.Center;
            }
            else
            {
                return HorizontalAlignment.Left;
            }
        }
    }
}
