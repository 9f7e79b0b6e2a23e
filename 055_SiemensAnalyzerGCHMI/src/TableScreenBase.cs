/*
 * Provides shared behaviour for screens that show a DataTable in the form's TableDataGrid, with a
 * table view and a details view of the current row. The constructor unbinds any previous table and
 * subscribes to the grid's selection and editing events, and Release removes those subscriptions.
 * ProcessKey maps function keys to row movement, switching between table and details view,
 * in-place editing and a typed row-number jump. UpdateFunctionKeys relabels the keys after each
 * state change. A subclass such as RemoteServiceTableScreen binds its own table and column styles
 * after this constructor has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Siemens.Analyzer.GC.HMI
{
    abstract internal class TableScreenBase : ScreenBase
    {
        /// <summary>
        /// Starts false so that setting AllowInPlaceEditing to true in the constructor attaches the
        /// EditingRequested handler exactly once.
        /// </summary>
        private  bool _allowInPlaceEditing = false;
        /// <summary>
        /// Digits typed in table view collect here as text until Decimal or Delete turns them into
        /// a row index.
        /// </summary>
        public string _numkeyin = string.Empty;
        /// <summary>
        /// While true, OnSelectionChanged skips refreshing the function keys; subclasses set it
        /// around their own setup.
        /// </summary>
        protected bool _ignoreSelectionChange = false;

        public TableScreenBase(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // The grid belongs to the form, so the previous screen's table and current row are
            // dropped before this screen binds its own.
            HMIForm.TableDataGrid.DataTable = null;
            HMIForm.TableDataGrid.CurrentDataRow = null;
            HMIForm.TableDataGrid.SelectionChanged += new EventHandler<HMIDataGrid.SelectionChangedEventArgs>(OnSelectionChanged);
            HMIForm.TableDataGrid.TableViewTextLines = 1;

            AllowInPlaceEditing = true;
            ShowTable(true);
            ClearTable();
            
        }

        public bool AllowInPlaceEditing
        {
            get { return _allowInPlaceEditing; }
            set
            {
                // Subscribing or unsubscribing only when the value changes keeps the grid from
                // holding duplicate handlers or removing one that was never added.
                if (_allowInPlaceEditing != value)
                {
                    if (_allowInPlaceEditing)
                    {
                        HMIForm.TableDataGrid.EditingRequested -= new EventHandler<HMIDataGrid.EditingRequestedEventArgs>(OnEditingRequested);
                    }
                    else
                    {
                        HMIForm.TableDataGrid.EditingRequested += new EventHandler<HMIDataGrid.EditingRequestedEventArgs>(OnEditingRequested);
                    }
                    _allowInPlaceEditing = value;
                }
            }
        }

        public override void Update()
        {
            UpdateFunctionKeys();

            int tableTop = ScreenTop();
            int tableBottom = ScreenBottom();

            HMIForm.TableDataGrid.Top = tableTop;
            HMIForm.TableDataGrid.Height = tableBottom - tableTop;
            
            // Update sets the grid's vertical extent, then CenterTable recalculates width,
            // location and height, leaving the height one pixel taller than the value set here.
            CenterTable();

        }

        protected override void Release()
        {
            // Both handlers are removed because the grid stays on the form; otherwise it would
            // keep calling into a released screen.
            HMIForm.TableDataGrid.SelectionChanged -= new EventHandler<HMIDataGrid.SelectionChangedEventArgs>(OnSelectionChanged);
            if (AllowInPlaceEditing)
            {
                HMIForm.TableDataGrid.EditingRequested -= new EventHandler<HMIDataGrid.EditingRequestedEventArgs>(OnEditingRequested);
            }
            base.Release();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            // Without a bound table, nothing beyond the base keys is changed.
            if (HMIForm.TableDataGrid.DataTable != null)
            {
                DataView defaultView = HMIForm.TableDataGrid.DataTable.DefaultView;

                List<ColumnStyle> colStyles = _frmHMI.TableDataGrid.GetCurrentViewColumnStyles();
                int rowIndex = HMIForm.TableDataGrid.CurrentRowIndex;

                // show sort key
                if (HMIForm.TableDataGrid.Editing == false && HMIForm.HMITables.application != null && HMIForm.HMITables.application.Rows.Count > 1)
                {
                    // The F1 sort key appears only outside editing and only when more than one
                    // application row exists; its label is text 38 while _showall is set and text
                    // 37 otherwise.
                    if (HMIForm._showall)
                    {
                        SetFunctionKeyText(Keys.F1, ScreenID.Common, 38);
                    }
                    else
                    {
                        SetFunctionKeyText(Keys.F1, ScreenID.Common, 37);
                    }

                    ShowFunctionKey1(true);
                }
                else
                {
                    ShowFunctionKey1(false);
                }

                if (HMIForm.TableDataGrid.Editing)
                {
                    // The column being edited decides the key set: list columns get up/down keys
                    // for choosing a value, and other types get accept and cancel only.
                    if (colStyles[HMIForm.TableDataGrid.EditingColumnIndex].EditType == HMIEditType.List)
                    {
                        ShowEditListFunctionKeys();
                    }
                    else
                    {
                        ShowEditFunctionKeys();
                    }
                }
                else
                {
                    // is the current cell editable
                    if ((rowIndex >= 0) && (colStyles != null) && (rowIndex < colStyles.Count) && (colStyles[rowIndex].EditType != HMIEditType.NotEditable))
                    {
                        // The current row index is used as an index into the column styles and
                        // must be inside their range; if that style is editable, F8 is labelled
                        // Edit and shown.
                        SetFunctionKeyText(Keys.F8, ScreenID.Common, (int)Common.Edit);
                        ShowFunctionKey8(true);
                    }
                }

            }
        }

        private void OnEditingRequested(object sender, HMIDataGrid.EditingRequestedEventArgs e)
        {
            // Requests from the grid go through Edit, so any open edit is cancelled first and the
            // keys are refreshed.
            Edit(e.DataRowIndex, e.DataColIndex);
        }

        protected virtual void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            if (_ignoreSelectionChange == false)
            {
                UpdateFunctionKeys();
            }
        }

        protected virtual void DataView_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only deletions in the details view matter. If the shown row is gone (null, Deleted
            // or Detached), the grid falls back to the table view and redraws, since no row is
            // left to show.
            if ((e.ListChangedType == ListChangedType.ItemDeleted) && (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails))
            {
                if ((HMIForm.TableDataGrid.CurrentDataRow == null) ||
                    (HMIForm.TableDataGrid.CurrentDataRow.RowState == DataRowState.Deleted) ||
                    (HMIForm.TableDataGrid.CurrentDataRow.RowState == DataRowState.Detached))
                {
                    HMIForm.TableDataGrid.CurrentDataRow = null;
                    HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.Table;
                    Update();
                }
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = false;

            switch (key)
            {
                case Keys.F1:
                    // While editing, F1 and F2 depend on the column type: in a list column they
                    // step through the choices like Up and Down, and in other columns they move
                    // the text cursor left and right. Outside editing they move the row selection.
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        int editingColumnIndex = HMIForm.TableDataGrid.EditingColumnIndex;
                        HMIEditType editTextType = HMIForm.TableDataGrid.GetCurrentViewColumnStyles()[editingColumnIndex].EditType;

                        if (editTextType == HMIEditType.List)
                        {
                            // just like up arrow
                            handled = HMIForm.TableDataGrid.ProcessKey(Keys.Up);
                        }
                        else
                        {
                            handled = HMIForm.TableDataGrid.ProcessKey(Keys.Left);
                        }
                    }
                    else
                    {
                        handled = HMIForm.TableDataGrid.ProcessKey(Keys.Up);
                    }
                    break;
                case Keys.F2:
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        int editingColumnIndex = HMIForm.TableDataGrid.EditingColumnIndex;
                        HMIEditType editTextType = HMIForm.TableDataGrid.GetCurrentViewColumnStyles()[editingColumnIndex].EditType;

                        if (editTextType == HMIEditType.List)
                        {
                            // just like down arrow
                            handled = HMIForm.TableDataGrid.ProcessKey(Keys.Down);
                        }
                        else
                        {
                            handled = HMIForm.TableDataGrid.ProcessKey(Keys.Right);
                        }
                    }
                    else
                    {
                        handled = HMIForm.TableDataGrid.ProcessKey(Keys.Down);
                    }
                    break;
                case Keys.F3:
                    // F3 acts as backspace only during an edit and is otherwise left unhandled.
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        handled = HMIForm.TableDataGrid.ProcessKey(Keys.Back);
                    }
                    break;
                case Keys.F4:
                case Keys.Return:
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        // Accepting ends the edit, so the keys are refreshed to the non-editing
                        // set.
                        HMIForm.AcceptEdit();
                        UpdateFunctionKeys();
                        handled = true;
                    }
                    break;
                case Keys.F5:
                case Keys.Escape:
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        // Cancelling also clears the F4 tag before the keys are refreshed.
                        HMIForm.CancelEdit();
                        ClearFunctionKeyTag(Keys.F4);
                        UpdateFunctionKeys();
                        handled = true;
                    }
                    break;
                case Keys.F7:
                case Keys.Right:
                    if (HMIForm.TableDataGrid.Editing == false)
                    {
                        if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                        {
                            // Opening the details view needs the F7 button visible and at least
                            // one row, and this applies to the Right arrow too; the horizontal
                            // list boxes are stopped before the redraw.
                            if ((HMIForm._btnF7.Visible) && (HMIForm.TableDataGrid.DataTable != null) && (HMIForm.TableDataGrid.DataTable.DefaultView.Count > 0))
                            {
                                HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
                                if (HMIForm.TopHorizontalListBox.Visible || HMIForm.BottomHorizontalListBox.Visible)
                                {
                                    HMIForm.TopHorizontalListBox.Stop();
                                    HMIForm.BottomHorizontalListBox.Stop();
                                }
                                Update();
                                handled = true;
                            }
                        }
                    }
                    break;
                case Keys.F8:
                    if (HMIForm.TableDataGrid.Editing == false)
                    {
                        if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                        {
                            int detailRowIndex = HMIForm.TableDataGrid.CurrentDetailRowIndex;
                            List<ColumnStyle> colStyles = _frmHMI.TableDataGrid.GetCurrentViewColumnStyles();

                            // is the current cell editable
                            if ((colStyles != null) && (colStyles.Count > 0) && (detailRowIndex >= 0) && (detailRowIndex < colStyles.Count) && (colStyles[detailRowIndex].EditType != HMIEditType.NotEditable))
                            {
                                // The detail row index serves both as the column style index and
                                // as the column passed to Edit, together with the current table
                                // row.
                                handled = Edit(HMIForm.TableDataGrid.CurrentTableRowIndex, HMIForm.TableDataGrid.CurrentDetailRowIndex);
                            }
                        }
                    }
                    break;
                case Keys.Up:
                case Keys.Down:
                case Keys.Insert:
                case Keys.Delete:
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                case Keys.Subtract:
                case Keys.Decimal:

                    // The grid gets these keys first. Only keys it leaves unhandled feed the
                    // row-number entry below, and only in table view, outside an edit, with at
                    // least one row.
                    handled = HMIForm.TableDataGrid.ProcessKey(key);

                    if (handled == false)
                    {
                        if (HMIForm.TableDataGrid.Editing == false)
                        {
                            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                            {
                                if (HMIForm.TableDataGrid.DataTable != null && HMIForm.TableDataGrid.DataTable.DefaultView.Count > 0)
                                {
                                    if ((key == Keys.Decimal) || (key == Keys.Delete))
                                    {
                                        // Decimal or Delete commits the typed number as a
                                        // zero-based view row. An empty or unparsable buffer makes
                                        // int.Parse throw; the exception is swallowed and the row
                                        // stays -1, so nothing moves. Out-of-range numbers are
                                        // ignored too, and the buffer is cleared in every case.
                                        int enteredRow = -1;
                                        try
                                        {
                                            enteredRow = int.Parse(_numkeyin);
                                        }
                                        catch (System.Exception)
                                        {
                                        }

                                        // For example, typing 1, 2 then Decimal selects view row
                                        // 12 when the view has at least 13 rows.
                                        if ((enteredRow >= 0) && (enteredRow < HMIForm.TableDataGrid.DataTable.DefaultView.Count))
                                        {
                                            HMIForm.TableDataGrid.CurrentTableRowIndex = enteredRow;
                                        }

                                        _numkeyin = string.Empty;
                                        handled = true;
                                    }
                                    else if ((key >= Keys.D0) && (key <= Keys.D9))
                                    {
                                        // Keys.D0 to Keys.D9 are consecutive, so subtracting
                                        // Keys.D0 gives the digit; Keys.D7 appends "7".
                                        _numkeyin += ((int)(key - Keys.D0)).ToString();
                                        handled = true;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case Keys.Home:
                    // Home cancels an open edit and clears the screen context either way, but it
                    // reports the key handled only when an edit was cancelled.
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        HMIForm.CancelEdit();
                        ClearFunctionKeyTag(Keys.F4);
                        UpdateFunctionKeys();
                        handled = true;
                    }
                    HMIForm.ScreenContext = "";
                    break;
                case Keys.Back:
                case Keys.Left:
                    // While editing, Back goes to the grid and Left is left unhandled.
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        if (key == Keys.Back)
                        {
                            handled = HMIForm.TableDataGrid.ProcessKey(key);
                        }
                    }
                    else
                    {
                        if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                        {
                            // The row object is captured before switching back to table view. It
                            // is then found again by its position in the default view, so the same
                            // record stays selected even when the view's sort order places it
                            // elsewhere.
                            DataRow currentRow = HMIForm.TableDataGrid.CurrentDataRow;
                            HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.Table;
                            Update();
                            if (currentRow != null)
                            {
                                DataView view = HMIForm.TableDataGrid.DataTable.DefaultView;
                                int selectRow = -1;
                                for (int index = 0; index < view.Count; index++)
                                {
                                    // DataRow does not override Equals, so this matches the same
                                    // row object, not rows with equal contents.
                                    if (currentRow.Equals(view[index].Row))
                                    {
                                        selectRow = index;
                                        break;
                                    }
                                }
                                
                                if (selectRow != -1)
                                {
                                    HMIForm.TableDataGrid.CurrentTableRowIndex = selectRow;
                                }
                            }
                            handled = true;
                        }
                    }
                    break;
            }
            return handled;
        }

        public override string GetHelp(string _name)
        {
            string ret = string.Empty;

            // Names of five or more characters starting with "_btnF" get "det" appended in the
            // details view, so "_btnF8" looks up "_btnF8det" and function keys can have separate
            // help there.
            if (_name.Length > 4)
            {
                if (_name.Substring(0, 5) == "_btnF" && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                {
                    _name = _name + "det";
                }
            }
            ret = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);
            return ret;
        }


        protected virtual bool Edit(int dataRowIndex, int dataColumnIndex)
        {
            // Any edit in progress is cancelled first so only one cell is edited at a time; the
            // grid's result is returned after the keys are refreshed.
            HMIForm.CancelEdit();
            bool retVal = HMIForm.TableDataGrid.Edit(dataRowIndex, dataColumnIndex);
            UpdateFunctionKeys();
            return retVal;
        }

        protected string BooleanCellTextDelegate(int rowIndex, int colIndex)
        {
            string text = "";
            DataTable dataTable = HMIForm.TableDataGrid.DataTable;
            List<ColumnStyle> columnStyles = HMIForm.TableDataGrid.GetCurrentViewColumnStyles();
            if (dataTable != null && columnStyles != null)
            {
                DataView dataView = dataTable.DefaultView;
                // Returns an empty string when there is no table or no styles, or when the row or
                // column is out of range. A null cell shows the No text, true shows Common text
                // 102, and false shows No.
                if (rowIndex >= 0 && rowIndex < dataView.Count && colIndex >= 0 && colIndex < columnStyles.Count)
                {
                    DataRow dataRow = dataView[rowIndex].Row;
                    if (dataRow.IsNull(columnStyles[colIndex].MappingName))
                    {
                        text = HMIForm.HMIText.GetScreenText(ScreenID.Common, (int)Common.No);
                    }
                    else
                    {
                        bool value = ((bool)dataRow[columnStyles[colIndex].MappingName]);
                        if (value)
                        {
                            text = HMIForm.HMIText.GetScreenText(ScreenID.Common, 102);
                        }
                        else
                        {
                            text = HMIForm.HMIText.GetScreenText(ScreenID.Common, (int)Common.No);
                        }
                    }
                }
            }

            return text;
        }

        protected virtual void ShowEditFunctionKeys()
        {
            // F4 and F5 are labelled for accept and cancel, matching what ProcessKey does with
            // them during an edit.
            SetFunctionKeyText(Keys.F4, ScreenID.Common, 34);
            SetFunctionKeyText(Keys.F5, ScreenID.Common, 35);

            ShowFunctionKeys(false, false, false, true, true, false, false, false);
            EnableFunctionKey4(true);
            EnableFunctionKey5(true);

        }

        protected virtual void ShowEditFunctionKeysWithNext()
        {
            ShowEditFunctionKeys();
            // Adds F6 with Common text 25 on top of the accept and cancel keys, and enables F1.
            SetFunctionKeyText(Keys.F6, ScreenID.Common, 25);
            ShowFunctionKeys(false, false, false, true, true, true, false, false);

            EnableFunctionKey1(true);
        }

        protected virtual void ShowEditListFunctionKeys()
        {
            // List edits show up/down keys besides accept and cancel, because F1 and F2 step
            // through the choices while a list column is edited.
            ShowUpDownFunctionKeys();
            SetFunctionKeyText(Keys.F4, ScreenID.Common, 34);
            SetFunctionKeyText(Keys.F5, ScreenID.Common, 35);
            ShowFunctionKeys(true, true, false, true, true, false, false, false);
        }
        protected void ClearTable()
        {
            // With the table unbound, UpdateFunctionKeys changes nothing beyond the base keys.
            HMIForm.TableDataGrid.DataTable = null;
        }
        protected void ShowTable(bool show)
        {
            if (show)
            {
                // Showing the table hides and disables the menu; hiding the table leaves the menu
                // as it is.
                HMIForm.HmiMenu.Visible = false;
                HMIForm.HmiMenu.Enabled = false;
                HMIForm.TableDataGrid.Visible = true;
                HMIForm.TableDataGrid.Enabled = true;
            }
            else
            {
                HMIForm.TableDataGrid.Visible = false;
                HMIForm.TableDataGrid.Enabled = false;
            }
        }
        protected void CenterTable()
        {
            // The grid fills the content panel from the screen's left offset up to the navigation
            // key panel, and its height includes the ScreenBottom line itself.
            HMIForm.TableDataGrid.Width = HMIForm._pnlContent.Width - HMIForm._pnlNavigationKey.Width - ScreenLeft();
            int tableTop = ScreenTop();
            HMIForm.TableDataGrid.Height = ScreenBottom() - tableTop + 1;
            HMIForm.TableDataGrid.Location = new Point(ScreenLeft(), tableTop);
        }
        protected DataTable CreateDefaultDataTable()
        {
            // Builds a 20-row sample table: id counts up from 1, col_1 holds "Row n" and col_2
            // holds n times 10, so the third row is 3, "Row 3", 30.
            DataTable dataTable = new DataTable("DataTable");
            dataTable.Columns.Add("id", typeof(int));
            dataTable.Columns.Add("col_1", typeof(string));
            dataTable.Columns.Add("col_2", typeof(int));
            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["id"] };
            dataTable.Columns["id"].AutoIncrement = true;
            dataTable.Columns["id"].AutoIncrementSeed = 1;
            dataTable.Columns["id"].ReadOnly = true;

            for (int index = 1; index <= 20; index++)
            {
                DataRow newRow = dataTable.NewRow();
                newRow["col_1"] = "Row " + index.ToString();
                newRow["col_2"] = index * 10;
                dataTable.Rows.Add(newRow);
            }

            // AllowNew is turned off so the default view cannot add rows through binding.
            dataTable.DefaultView.AllowNew = false;

            return dataTable;
        }

        protected bool IsScrollBarVisible(Control aControl)
        {
            // Only direct children are checked, and the type must be exactly VScrollBar, so a
            // derived scroll bar is not found; the first match decides, and no match gives false.
            foreach (Control control in aControl.Controls)
            {
                if (control.GetType().Equals(typeof(VScrollBar)))
                {
                    return control.Visible;
                }
            }
            return false;
        }
    }
}
