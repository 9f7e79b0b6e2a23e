/*
 * Draws a custom WinForms grid over a DataTable's default view in one of two layouts. Table view
 * shows one line per data row and one column per table column style. Detail view shows the current
 * data row with one line per detail column style, in a label column and a value column. Styles are
 * split out of ColumnStyles by which header text is non-empty, and row heights are measured per
 * view and cached until a data, style or font change clears them; the first and last visible row
 * indexes are worked out from those heights and the control height. Key presses from ProcessKey
 * and mouse clicks move the current row or lead to StartEdit, which either opens an inline
 * selection list or hands the cell to the form's modal edit box and writes the result into the
 * current DataRow. Table changes arrive through the default view's ListChanged and the table's
 * ColumnChanged handlers, which are attached when DataTable is set and detached on Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.Analyzer.GC.HMI;


namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// The control owns its scroll bar, edit box and selection list as child controls, and paints
    /// the grid lines, cell fills and all text itself from OnPaint; the only exception is the
    /// partial repaint in _dataTable_ColumnChanged.
    /// </summary>
    public  class HMIDataGrid : Control
    {
        #region SelectionChanged Event
        /// <summary>
        /// Carries the index that just became current. CurrentTableRowIndex and the ListChanged
        /// handler send a table row index, and CurrentDetailRowIndex sends a detail row index,
        /// which is an index into the detail column styles.
        /// </summary>
        public class SelectionChangedEventArgs : EventArgs
        {
            private int _selectionIndex;
            public SelectionChangedEventArgs(int selectionIndex)
            {
                _selectionIndex = selectionIndex;
            }

            public int SelectionIndex
            {
                get { return _selectionIndex; }
                set { _selectionIndex = value; }
            }
        }

        /// <summary>
        /// Backing delegate for SelectionChanged. The setters and the ListChanged handler invoke it
        /// directly after a null check, and the _resizing flag suppresses those calls during a
        /// resize.
        /// </summary>
        private EventHandler<SelectionChangedEventArgs> SelectionChangedEvent;
        
        /// <summary>
        /// Add and remove are marked Synchronized, so they lock on the grid instance while the
        /// delegate field changes; the places that raise the event read the field without that
        /// lock.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { SelectionChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { SelectionChangedEvent -= value; }
        }
        #endregion
        #region EditingRequested Event
        /// <summary>
        /// DataRowIndex is the CurrentTableRowIndex at the moment of the double click. DataColIndex
        /// is a column style index in table view, and the clicked detail row index in detail view,
        /// which is also that row's style index.
        /// </summary>
        public class EditingRequestedEventArgs : EventArgs
        {
            private int _dataRowIndex;
            private int _dataColIndex;
            public EditingRequestedEventArgs(int dataRowIndex, int dataColIndex)
            {
                _dataRowIndex = dataRowIndex;
                _dataColIndex = dataColIndex;
            }

            public int DataRowIndex
            {
                get { return _dataRowIndex; }
                set { _dataRowIndex = value; }
            }
            public int DataColIndex
            {
                get { return _dataColIndex; }
                set { _dataColIndex = value; }
            }
        }

        /// <summary>
        /// Backing delegate for EditingRequested, invoked only from OnMouseDoubleClick once an
        /// editable cell has been hit.
        /// </summary>
        private EventHandler<EditingRequestedEventArgs> EditingRequestedEvent;
        public event EventHandler<EditingRequestedEventArgs> EditingRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EditingRequestedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EditingRequestedEvent -= value; }
        }
        #endregion

        // Win32 message and text format values
        private const int WM_CHAR = 0x0102;
        /// <summary>
        /// DrawText format flags used by CalcTextHeight. DT_WORDBREAK together with DT_CALCRECT
        /// makes DrawText wrap the text to the rectangle width and report the needed height in the
        /// rectangle's bottom without drawing. DT_CENTER or DT_RIGHT is added only for centered or
        /// right alignments.
        /// </summary>
        private const uint DT_CENTER = 0x0001;
        private const uint DT_RIGHT = 0x0002;
        private const uint DT_WORDBREAK = 0x0010;
        private const uint DT_CALCRECT = 0x0400;

        // Fields
        private bool _editing;
        /// <summary>
        /// Index into the current view's column styles of the cell being edited, or -1 when none;
        /// in detail view it equals the detail row index of that cell.
        /// </summary>
        private int _editingColumnIndex = -1;
        /// <summary>
        /// Table whose DefaultView supplies the rows. Its ListChanged and ColumnChanged handlers
        /// are attached only while it is held here.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// Row shown in detail view and the target of every value written by an edit. In table view
        /// it follows the current table row through SetCurrentTableRowIndex.
        /// </summary>
        private DataRow _currentDataRow;
       
        /// <summary>
        /// Full style list as assigned. The two filtered lists below are what drawing, hit testing
        /// and editing actually read.
        /// </summary>
        private List<ColumnStyle> _columnStyles;
       
        /// <summary>
        /// Styles with a non-empty TableHeaderText, in their original order; these are the table
        /// view's columns.
        /// </summary>
        private List<ColumnStyle> _tableViewColumnStyles;
        /// <summary>
        /// Styles with a non-empty DetailHeaderText, in their original order; each one becomes a
        /// line of the detail view.
        /// </summary>
        private List<ColumnStyle> _detailViewColumnStyles;
        /// <summary>
        /// Starts as Table because that enum member is 0.
        /// </summary>
        private DataViewMode _viewMode;
        /// <summary>
        /// Header heights in pixels for each view, each including one pixel for the separating
        /// line; the detail height is 0 when both detail header texts are empty.
        /// </summary>
        private int _tableViewHeaderHeight;
        private int _detailViewHeaderHeight;
        /// <summary>
        /// Ceiling of the measured height of the letter "A" in the control font, used as the line
        /// height when TableViewTextLines fixes the row height.
        /// </summary>
        private int _singleRowHeight;
        /// <summary>
        /// Index of the current row in DataTable.DefaultView, or -1 when no row is current.
        /// </summary>
        private int _currentTableRowIndex = -1;
        /// <summary>
        /// Cached pixel height of every default-view row. A null cache means it must be rebuilt,
        /// and GetRowHeights rebuilds it on demand.
        /// </summary>
        private List<int> _tableViewRowHeights;
        /// <summary>
        /// Inclusive range of default-view rows that fit in the control. Both ends are -1 when
        /// nothing is shown.
        /// </summary>
        private int _firstVisibleTableRowIndex = -1;
        private int _lastVisibleTableRowIndex = -1;
        /// <summary>
        /// Index into _detailViewColumnStyles of the highlighted detail line, or -1.
        /// </summary>
        private int _currentDetailRowIndex = -1;
        /// <summary>
        /// Cached pixel height of each detail line, in the same order as _detailViewColumnStyles.
        /// </summary>
        private List<int> _detailViewRowHeights;
        /// <summary>
        /// Inclusive range of detail lines that fit in the control.
        /// </summary>
        private int _firstVisibleDetailRowIndex = -1;
        private int _lastVisibleDetailRowIndex = -1;
        /// <summary>
        /// A value of 0 or less means each table row is measured from its wrapped cell text. A
        /// positive value gives every table row that many lines of _singleRowHeight.
        /// </summary>
        private int _tableViewTextLines;
        /// <summary>
        /// Multiplier from a style's Width to pixels, applied with truncation when the width is
        /// used; a width of 25 gives 75 px at 3.0.
        /// </summary>
        private float _columnWidthScaleFactor = 3.0f;
        /// <summary>
        /// Grid origin cached by DrawGrid and reused by DrawTableText and by the partial repaint in
        /// _dataTable_ColumnChanged.
        /// </summary>
        private int _gridLeft;
        private int _gridTop;
        /// <summary>
        /// Alignment of the grid block inside the control, read by GetGridLeft and GetGridTop on
        /// every layout.
        /// </summary>
        private HAlignment _hGridAlignment = HAlignment.Center;
        private VAlignment _vGridAlignment = VAlignment.Center;
        /// <summary>
        /// Owning form, which supplies colors, help mode, the modal edit box and a label used by
        /// GetGridTop.
        /// </summary>
        private LocalHMIForm _frmHMI;
       
        /// <summary>
        /// Vertical bar whose Value is the first visible row; DrawGrid places it at the right edge
        /// of the last column.
        /// </summary>
        private VScrollBar _scrollBar = new VScrollBar();
        /// <summary>
        /// Fill brush for highlighted and editable cells. Text drawn on such cells uses _backBrush
        /// so it contrasts with the fill.
        /// </summary>
        private Brush _foreBrush;
        private Brush _backBrush;
        private Brush _blackBrush;
        private Brush _grayBrush;
        /// <summary>
        /// One-pixel light gray pen for the outer rectangle and all grid lines.
        /// </summary>
        private Pen _gridPen = new Pen(Color.LightGray, 1.0f);
        /// <summary>
        /// Pixels kept between a cell's left line and its text. It is subtracted from the measuring
        /// width so measured and drawn wrapping match.
        /// </summary>
        private int _leftTextMargin = 1;
        /// <summary>
        /// Re-entry guard for the FirstVisibleTableRowIndex setter.
        /// </summary>
        private bool _updatingFirstVisibleTableRowIndex;
        /// <summary>
        /// Set during OnResize; while set, index setters do not raise SelectionChanged and OnResize
        /// does not re-enter.
        /// </summary>
        private bool _resizing;
        /// <summary>
        /// Set while SetScrollBarValues writes the bar, so _scrollBar_ValueChanged ignores those
        /// programmatic changes.
        /// </summary>
        private bool _settingScrollBar;
        /// <summary>
        /// Header texts and base widths of the detail view's label and value columns.
        /// </summary>
        private string _column1HeaderText = "Field";
        private int _column1Width = 75;
        private string _column2HeaderText = "Value";
        private int _column2Width = 150;
        /// <summary>
        /// Inline editors, hidden until an edit shows one of them. ProcessEditingKey sends
        /// characters to whichever one is visible.
        /// </summary>
        private HMIEdit _hmiEdit = new HMIEdit();
        private HMIListBox _selectionList = new HMIListBox();
        /// <summary>
        /// Pixel widths of the detail columns. SetCurrentRowDetailColumns and
        /// ColumnWidthScaleFactor recompute them from the base widths, and until one of those runs
        /// they hold the values set here.
        /// </summary>
        private int _column1WidthScaled = 75;
        private int _column2WidthScaled = 150;



        Color Colorltblue = Color.FromArgb(248, 248, 255);
        Color Colorblue = Color.FromArgb(72, 61, 139);
        Color Colorgray = Color.FromArgb(140, 140, 140);
        
        /// <summary>
        /// Font given to the selection list each time StartEdit opens a list edit.
        /// </summary>
        System.Drawing.Font fk15font = new Font("Siemens Sans", 15.0f, FontStyle.Regular);
        System.Drawing.Font fk18font = new Font("Siemens Sans", 18.0f, FontStyle.Regular);

        // Construction
        public HMIDataGrid(LocalHMIForm frmHMI)
        {

            // Setup the scroll bar
            _scrollBar.Minimum = 0;
            // Maximum and Value start at 0, giving the bar a single position until
            // SetScrollBarValues sets Maximum to the line count minus one.
            _scrollBar.Maximum = 0;
            _scrollBar.Value = 0;
            _scrollBar.SmallChange = 1;
            // Whenever ScrollIsRequired is true, this width is added to the grid width and the
            // horizontal lines stop short of it.
            _scrollBar.Width = 35;
            // User scrolling arrives here and moves the first visible row.
            _scrollBar.ValueChanged += new EventHandler(_scrollBar_ValueChanged);
            this.Controls.Add(_scrollBar);

            _frmHMI = frmHMI;
            // The form must be passed before these brushes are built because their colors come
            // from it.
            _foreBrush = new SolidBrush(_frmHMI.Colordkblue);
            _backBrush = new SolidBrush(_frmHMI.Colorltblue);
            _blackBrush = new SolidBrush(Color.Black);
            _grayBrush = new SolidBrush(_frmHMI.Colorltgray);

            // Setup the edit control
            _hmiEdit.Visible = false;
            _hmiEdit.Multiline = true;
            _hmiEdit.BorderStyle = BorderStyle.None;
            this.Controls.Add(_hmiEdit);

            // Setup the list control
            _selectionList.Visible = false;
            // Added as a child so it is positioned in grid coordinates over the cell being edited.
            this.Controls.Add(_selectionList);

        }

        #region Editing
        // Editing
        public int Edit()
        {

            // Returns the data table column index of a boolean detail field that was toggled, and
            // -1 otherwise. The branches that only choose a column set EditingColumnIndex and
            // leave StartEdit to the caller.
            int retVal = -1;

            if (ViewMode == DataViewMode.Table ||
                    IsEditableGridCell(CurrentDetailRowIndex, 1) == false)
            {

                EditingColumnIndex = GetNextEditableColumn(0, false);
                if (EditingColumnIndex >= 0)
                {
                    if (ViewMode == DataViewMode.CurrentRowDetails)
                    {
                        CurrentDetailRowIndex = EditingColumnIndex;
                        Invalidate();
                    }
                }

            }
            else
            {

                // If this is a boolean field, then just flip the current value
                // and do not initiate editing
                List<ColumnStyle> csl = GetCurrentViewColumnStyles();
                // The boolean test here uses the DataTable column's DataType, not the style's
                // EditType.
                if (ViewMode == DataViewMode.CurrentRowDetails &&
                        CurrentDataRow.Table.Columns[csl[CurrentDetailRowIndex].MappingName].DataType == 
                        System.Type.GetType("System.Boolean"))
                {
                    bool boolVal = false;
                    // A null cell counts as false, so toggling a null boolean stores true.
                    if (CurrentDataRow.IsNull(csl[CurrentDetailRowIndex].MappingName) == false)
                    {
                        boolVal = (bool)CurrentDataRow[csl[CurrentDetailRowIndex].MappingName]; ;
                    }
                    CurrentDataRow[csl[CurrentDetailRowIndex].MappingName] = !boolVal;
                    // The column index is looked up by MappingName so the caller gets the table's
                    // own column position.
                    retVal = CurrentDataRow.Table.Columns.IndexOf(csl[CurrentDetailRowIndex].MappingName);
                    // Nothing is left in edit after an in-place toggle.
                    EditingColumnIndex = -1;
                    Invalidate();

                }
                else
                {
                    // For an editable non-boolean detail line the editing column is that line's
                    // index.
                    EditingColumnIndex = CurrentDetailRowIndex;
                }
            }

            return retVal;

        }

        /// <summary>
        /// Handles an edit request made with a data row index and a column style index, such as one
        /// raised by EditingRequested. Returns true when the request fits the current view and
        /// names an editable column. Boolean cells are toggled in place; every other type goes on
        /// to StartEdit.
        /// </summary>
        public bool Edit(int dataRowIndex, int dataColumnIndex)
        {

            bool retVal = false;
            // Cleared first so that a rejected request leaves no editing column and StartEdit is
            // not reached.
            EditingColumnIndex = -1;
            

            // dataColumnIndex indexes the current view's styles, so it has to be within that list.
            if (IsEditableDataColumn(dataColumnIndex) == true)
            {

                if (ViewMode == DataViewMode.Table)
                {
                    // The user has requested a switch to tabular view, we might need
                    // to change the cuttent row
                    if (CurrentTableRowIndex != dataRowIndex)
                    {
                        // The setter also moves CurrentDataRow to this row, so the toggle or edit
                        // below writes into the requested row.
                        CurrentTableRowIndex = dataRowIndex;
                    }
                    List<ColumnStyle> csl = GetCurrentViewColumnStyles();
                    // Unlike Edit(), the boolean test here uses the style's EditType.
                    if (csl[dataColumnIndex].EditType == HMIEditType.Boolean)
                    {
                        bool boolVal = false;
                        if (CurrentDataRow.IsNull(csl[dataColumnIndex].MappingName) == false)
                        {
                            boolVal = (bool)CurrentDataRow[csl[dataColumnIndex].MappingName];
                        }
                        CurrentDataRow[csl[dataColumnIndex].MappingName] = !boolVal;
                        Invalidate();
                    }
                    else
                    {
                        EditingColumnIndex = dataColumnIndex;
                    }
                    retVal = true;
                }
                else
                {
                    // findout column and data editing table layout
                    if (dataRowIndex == CurrentTableRowIndex)
                    {
                        List<ColumnStyle> csl = GetCurrentViewColumnStyles();
                        if (csl[CurrentDetailRowIndex].EditType == HMIEditType.Boolean)
                        {
                            bool boolVal = false;
                            if (CurrentDataRow.IsNull(csl[CurrentDetailRowIndex].MappingName) == false)
                            {
                                boolVal = (bool)CurrentDataRow[csl[CurrentDetailRowIndex].MappingName];
                            }
                            CurrentDataRow[csl[CurrentDetailRowIndex].MappingName] = !boolVal;

                            Invalidate();                       
                        }
                        else
                        {
                            EditingColumnIndex = dataColumnIndex;
                        }
                        retVal = true;
                    }
                }

                // Only non-boolean edits reach StartEdit; toggles are already written to the row.
                if (EditingColumnIndex >= 0)
                {
                    StartEdit();
                }

            }

            return retVal;

        }

        public int EditNextField()
        {
            
            // Moves to the next editable field with wrap-around and commits the current field
            // first. If AcceptEdit returns false the move is dropped. Returns PrepareEdit's data
            // table column index, or -1.
            int retVal = -1;     

            // Scanning from EditingColumnIndex + 1 means that -1 (no edit) starts at 0. Example:
            // editable columns 2 and 5 while editing 5 gives a scan from 6 that finds nothing,
            // then a wrap from 0 that returns 2. The inequality test stops the move when the only
            // editable column is the one being edited.
            int nextCol = GetNextEditableColumn(EditingColumnIndex + 1, true);
            if (nextCol >= 0 && nextCol != EditingColumnIndex)
            {
                bool proceed = true;
                if (EditingColumnIndex > -1)
                {
                    proceed = AcceptEdit();
                }
                if (proceed)
                {
                    retVal = PrepareEdit(nextCol);
                }
            }
       
            return retVal;

        }

        public int EditPrevField()
        {
            
            // Backward counterpart of EditNextField. Here a result equal to the current column is
            // not filtered out, so with a single editable column that field is committed and
            // started again.
            int retVal = -1;
       
            // With no edit in progress the start index is -2; the backward scan does not run, and
            // the wrap scans every column from the last one down.
            int nextCol = GetPrevEditableColumn(EditingColumnIndex - 1, true);
            if (nextCol >= 0)
            {
                bool proceed = true;
                if (EditingColumnIndex > -1)
                {
                    proceed = AcceptEdit();
                }
                if (proceed)
                {
                    retVal = PrepareEdit(nextCol);
                }
            }
            
            return retVal;

        }

        public int PrepareEdit(int columnIndex)
        {
            // Marks editing, sets the column and, in detail view, makes that line current and
            // scrolls it into view, then runs StartEdit and returns its data table column index.
            int retVal = -1;
            
            Editing = true;
            EditingColumnIndex = columnIndex;
            if (ViewMode == DataViewMode.CurrentRowDetails)
            {
                // In detail view the editing column and the current detail line are the same
                // index.
                CurrentDetailRowIndex = EditingColumnIndex;                
                // We may need to change the visible rows, repaint and start the 
                // editing after we are certain that the current detail row is visible
                if (EditingColumnIndex > _lastVisibleDetailRowIndex)
                {
                    // Assigning the last visible index recomputes the first one backwards, so the
                    // line ends at the bottom of the view; assigning the first index instead puts
                    // the line at the top.
                    LastVisibleDetailRowIndex = EditingColumnIndex;
                }
                else if (EditingColumnIndex < _firstVisibleDetailRowIndex)
                {
                    FirstVisibleDetailRowIndex = EditingColumnIndex;
                }
                // Invalidate is requested before StartEdit, because StartEdit may block in the
                // modal edit box.
                Invalidate();
            }

            retVal = StartEdit();

            return retVal;
        }

        public bool AcceptEdit()
        {

            // Copies the inline editor's value into CurrentDataRow through GetNewCellValue. Both
            // editors are then hidden through CancelEdit whatever the outcome.
            bool retVal = false;

            // Get the new value and validate that it differes from the previous value
            if (GetNewCellValue() == true)
            {
                retVal = true;
            }

            CancelEdit();

            return retVal;
        }

        public void CancelEdit()
        {

            // The Editing setter also turns the scroll bar back on.
            Editing = false;

            // KeepFocus is cleared before each editor is hidden. No cell value is reverted here;
            // values reach the row only through GetNewCellValue or StartEdit.
            _hmiEdit.KeepFocus = false;
            _hmiEdit.Visible = false;

            _selectionList.KeepFocus = false;
            _selectionList.Visible = false;

        }

        private void MoveEditCursorRight()
        {

            // Collapses any selection so the caret moves as a single insertion point.
            _hmiEdit.SelectionLength = 0;
            
            // At the end of the text the caret wraps to the start: with text "12" and the caret at
            // 2 it goes to 0.
            if (_hmiEdit.SelectionStart < _hmiEdit.Text.Length)
            {
                _hmiEdit.SelectionStart += 1;
            }
            else
            {
                _hmiEdit.SelectionStart = 0;
            }

            // Keeps the caret visible in the narrow cell-sized box.
            _hmiEdit.ScrollToCaret();

        }

        private void MoveEditCursorLeft()
        {

            _hmiEdit.SelectionLength = 0;

            // At the start of the text the caret wraps to the end.
            if (_hmiEdit.SelectionStart > 0)
            {
                _hmiEdit.SelectionStart -= 1;
            }
            else
            {
                _hmiEdit.SelectionStart = _hmiEdit.Text.Length;
            }

            _hmiEdit.ScrollToCaret();

        }

        private void SelectPrevListItem()
        {
            // Cycles upward and wraps from the first item to the last. With nothing selected (-1)
            // the test fails, so the last item is chosen.
            if (_selectionList.Items.Count > 0)
            {
                if (_selectionList.SelectedIndex > 0)
                {
                    _selectionList.SelectedIndex -= 1;
                }
                else
                {
                    _selectionList.SelectedIndex = _selectionList.Items.Count - 1;
                }
            }
        }

        private void SelectNextListItem()
        {
            // Cycles downward and wraps from the last item to the first. With nothing selected
            // (-1) the first item is chosen.
            if (_selectionList.Items.Count > 0)
            {
                if (_selectionList.SelectedIndex < _selectionList.Items.Count - 1)
                {
                    _selectionList.SelectedIndex += 1;
                }
                else
                {
                    _selectionList.SelectedIndex = 0;
                }
            }
        }

        public bool Editing
        {
            get { return _editing; }
            set
            {
                // While editing, the scroll bar is disabled so the visible rows cannot move under
                // an open editor.
                _editing = value;
                if (_editing == true)
                {
                    _scrollBar.Enabled = false;
                }
                else
                {
                    _scrollBar.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The setter stores the value without checks; code that indexes styles with it relies on
        /// the caller passing a valid index or -1.
        /// </summary>
        public int EditingColumnIndex
        {
            get { return _editingColumnIndex; }
            set
            {
                _editingColumnIndex = value;
            }
        }

        public void SetEditType(HMIEditType type)
        {
            // Sets the edit type that GetNewCellValue switches on when the edit box is visible.
            _hmiEdit.EditType = type;
        }

        
        public bool ProcessKey(Keys key)
        {

            // Returns true only when the key was used. The listed system keys and every key not
            // listed return false, leaving them to the caller.
            bool retVal = false;

            switch (key)
            {

                // Some windows keys
                case Keys.Escape:
                case Keys.Help:
                case Keys.Execute:
                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.ControlKey:
                case Keys.Shift:
                case Keys.Menu:
                    break;

                // Some edit keys
                case Keys.Back:
                case Keys.Return:
                case Keys.Space:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:                    
                case Keys.Right:                    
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
                case Keys.A:
                case Keys.B:
                case Keys.C:
                case Keys.D:
                case Keys.E:
                case Keys.F:
                case Keys.G:
                case Keys.H:
                case Keys.I:
                case Keys.J:
                case Keys.K:
                case Keys.L:
                case Keys.M:
                case Keys.N:
                case Keys.O:
                case Keys.P:
                case Keys.Q:
                case Keys.R:
                case Keys.S:
                case Keys.T:
                case Keys.U:
                case Keys.V:
                case Keys.W:
                case Keys.X:
                case Keys.Y:
                case Keys.Z:                
                case Keys.Multiply:
                case Keys.Add:
                case Keys.Subtract:
                case Keys.Decimal:
                case Keys.Divide:
                case Keys.F2:

                    // Character and editing keys do nothing unless an edit is open; otherwise they
                    // return false so the caller can handle them.
                    if (this.Editing == true)
                    {
                        retVal = ProcessEditingKey(key);
                    }
                    break;

                case Keys.Up:
                    // Up and Down move the current row or detail line when no edit is open, and go
                    // to the open editor (list navigation) otherwise.
                    if (this.Editing == true)
                    {
                        retVal = ProcessEditingKey(key);
                    }
                    else
                    {
                        MoveToPrev();
                        retVal = true;                        
                    }
                    break;
                case Keys.Down:
                    if (this.Editing == true)
                    {
                        retVal = ProcessEditingKey(key);
                    }
                    else
                    {
                        MoveToNext();
                        retVal = true;
                    }
                    break;
            }
            return retVal;
        }

        private bool ProcessEditingKey(Keys key)
        {

            // Returns true when the key was delivered to a visible inline editor.
            bool retVal  = false;

            switch (key)
            {
                // windows keys that are not handled by CachedEdit
                case Keys.Escape:
                case Keys.Help:
                case Keys.Execute:
                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.ControlKey:
                case Keys.Shift:
                case Keys.Menu:
                    break;

                // Deliver character editing keys to the visible edit control or list
                case Keys.Back:
                case Keys.Return:
                case Keys.Space:
                case Keys.End:
                case Keys.Home:                    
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
                case Keys.A:
                case Keys.B:
                case Keys.C:
                case Keys.D:
                case Keys.E:
                case Keys.F:
                case Keys.G:
                case Keys.H:
                case Keys.I:
                case Keys.J:
                case Keys.K:
                case Keys.L:
                case Keys.M:
                case Keys.N:
                case Keys.O:
                case Keys.P:
                case Keys.Q:
                case Keys.R:
                case Keys.S:
                case Keys.T:
                case Keys.U:
                case Keys.V:
                case Keys.W:
                case Keys.X:
                case Keys.Y:
                case Keys.Z:                
                case Keys.Multiply:
                case Keys.Add:
                case Keys.Subtract:
                case Keys.Decimal:
                case Keys.Divide:
                case Keys.F2:

                    // The edit box is tried before the list. The Keys value itself is sent as the
                    // WM_CHAR character code, so letters and digits arrive as their uppercase
                    // ASCII characters: Keys.A is 65 'A' and Keys.D1 is 49 '1'.
                    IntPtr controlHandle = IntPtr.Zero;
                    if (_hmiEdit.Visible == true)
                    {
                        controlHandle = _hmiEdit.Handle;
                    }
                    else if (_selectionList.Visible == true)
                    {
                        controlHandle = _selectionList.Handle;
                    }

                    // With neither editor visible the key is not consumed.
                    if (controlHandle != IntPtr.Zero)
                    {
                        int intkey = (int)key;                        
                        Win32.SendMessage(controlHandle, WM_CHAR, intkey, 0);
                        retVal = true;
                    }

                    break;

                // Left and Right move the caret only in the edit box, and Up and Down change the
                // selection only in the list. For any other editor state these keys are not
                // consumed.
                case Keys.Left:
                    if (this._hmiEdit.Visible == true)
                    {
                        MoveEditCursorLeft();
                        retVal = true;
                    }
                    break;
                case Keys.Right:
                    if (this._hmiEdit.Visible == true)
                    {
                        MoveEditCursorRight();
                        retVal = true;
                    }
                    break;
                case Keys.Up:
                    if (this._selectionList.Visible == true)
                    {
                        SelectPrevListItem();
                        retVal = true;
                    }
                    break;
                case Keys.Down:
                    if (this._selectionList.Visible == true)
                    {
                        SelectNextListItem();
                        retVal = true;
                    }
                    break;
            }

            return retVal;

        }
        #endregion

        #region Override Functions
        
        protected override void OnHandleCreated(EventArgs e)
        {

            // Measuring happens here because CreateGraphics needs the window handle. The height is
            // rounded up, so a measured 17.3 px becomes 18.
            base.OnHandleCreated(e);

            // Calculate the height of a row based on the real font being used
            // Get a Graphics obj
            Graphics g = CreateGraphics();
            // Use the given font
            _singleRowHeight = (int)Math.Ceiling(g.MeasureString("A", Font).Height);
            g.Dispose();

        }

        protected override void OnResize(EventArgs e)
        {

            // The flag blocks re-entry and also keeps index setters from raising SelectionChanged
            // during the rebuild below.
            if (_resizing == false)
            {

                _resizing = true;
                base.OnResize(e);

                // Move the editbox if it is visible
                if (_hmiEdit.Visible == true)
                {
                    // Each open editor follows its cell to the cell's new position.
                    MoveEditBox();
                }
                if (_selectionList.Visible == true)
                {
                    MoveSelectionList();
                }                

                bool selectCurrentDataRow = true;
                // Clears all height caches and resets the indexes, then in table view selects the
                // previously current data row again.
                UpdateDataGrid(selectCurrentDataRow);

                _resizing = false;

                // Runs after _resizing is cleared: assigning the index to itself goes through the
                // setter again, which raises one SelectionChanged with the final index and, in
                // table view, pulls the row back into view.
                CurrentRowIndex = CurrentRowIndex;

                Invalidate();

            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);

            // Nothing is painted until ColumnStyles is set and the current view has data. A
            // deleted current row is skipped because reading fields of a deleted DataRow throws.
            if (this._columnStyles != null)
            {

                if ((ViewMode == DataViewMode.Table && this.DataTable!=null) ||
                    (ViewMode == DataViewMode.CurrentRowDetails && 
                    this.CurrentDataRow!=null && 
                    CurrentDataRow.RowState != DataRowState.Deleted))
                {
                    Redraw(e.Graphics);
                }
            }

        }

        protected override void OnMouseDown(MouseEventArgs e)
        {

             // Makes the clicked row or detail line current. Clicks are ignored while an edit is
             // open.
             base.OnMouseDown(e);

            // user is editing, a mouse click should not be processed
            if (this.Editing == true)
            {
                return;
            }

            // Deturmine if the mouse click was done within a visible cell
            int firstVisibleRow = FirstVisibleRowIndex;
            int lastVisibleRow = LastVisibleRowIndex;
            if (firstVisibleRow >= 0 && lastVisibleRow >= 0 && lastVisibleRow >= firstVisibleRow)
            {

                // gridLeft holds the top of the first data row. The hit rectangle spans the total
                // column width, takes each visible row's height in turn and moves down by that
                // height after each miss.
                int gridLeft = GetGridTop() + GetHeaderHeight();  
                int xPos = GetGridLeft();

                Rectangle r = new Rectangle(xPos, gridLeft, GetTotalColumnWidth(), 0);

                List<int> rowHeights = GetRowHeights();

                int currentRowIndex = CurrentRowIndex;

                for (int row = firstVisibleRow; row <= lastVisibleRow; row++)
                {

                    r.Height = rowHeights[row];
                    if (r.Contains(e.X, e.Y))
                    {

                        // Switch current row or column data, depending on view
                        if (ViewMode == DataViewMode.Table)
                        {
                            xPos = GetGridLeft();
                            // In table view a click selects the row; the setter also updates
                            // CurrentDataRow and raises SelectionChanged.
                            CurrentTableRowIndex = row;

                            // In help mode, show the help for the column that was clicked
                            if (_frmHMI._helpmode == true)
                            {
                                // In help mode the clicked column is found by adding scaled widths
                                // left to right. Each column rectangle runs from the grid top to
                                // the client bottom, so only X decides the column.
                                for (int col = 0; col <= GetCurrentViewColumnStyles().Count - 1; col++)
                                {
                                    ColumnStyle colStyle = GetCurrentViewColumnStyles()[col];
                                    Rectangle colRect = new Rectangle(xPos, GetGridTop(), (int)(colStyle.Width * _columnWidthScaleFactor), ClientSize.Height);
                                    if (colRect.Contains(e.X, e.Y))
                                    {
                                        _frmHMI.DisplayHelp(colStyle.MappingName);
                                    }
                                    xPos += (int)(colStyle.Width * _columnWidthScaleFactor);
                                }
                            }

                            // Redraw the grid, setting the current row to reverse video,
                            // to see the current record within the table
                            Invalidate();
                        }
                        else
                        {
                            // In detail view the clicked line becomes the current detail line, and
                            // help mode shows help for that line's style.
                            CurrentDetailRowIndex = row;
                            Invalidate();

                            if (_frmHMI._helpmode == true)
                            {
                                ColumnStyle cs = GetCurrentViewColumnStyles()[CurrentDetailRowIndex];
                                _frmHMI.DisplayHelp(cs.MappingName);
                            }

                        }

                        // Only the first row whose rectangle contains the point is handled.
                        break;

                    }
                    
                    r.Y += rowHeights[row];

                }

            }


        }

        protected override void OnFontChanged(EventArgs e)
        {

            // A font change changes every measured height, so the single-line height is measured
            // again, both editors get the new font and all caches are rebuilt.
            base.OnFontChanged(e);

            // The user has changed the font. Recalculate the row heights and 
            // repaint the control

            // Calculate the height of a row based on the real font being used
            // Get a Graphics obj
            Graphics g = CreateGraphics();
            // Use the given font
            _singleRowHeight = (int)Math.Ceiling(g.MeasureString("A", Font).Height);
            g.Dispose();

            // Resize the edit controls
            _hmiEdit.Font = Font;
            _selectionList.Font = Font;

            bool selectCurrentDataRow = true;
            UpdateDataGrid(selectCurrentDataRow);
        
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
       
            // Finds the editable cell under a double click and raises EditingRequested. Unlike
            // OnMouseDown it does not check Editing, and it never starts the edit itself.
            base.OnMouseDoubleClick(e);

            // Deturmine if the mouse click was done within a visible cell
            int firstVisibleRow = FirstVisibleRowIndex;
            int lastVisibleRow = LastVisibleRowIndex;
            if (firstVisibleRow >= 0 && lastVisibleRow >= 0 && lastVisibleRow >= firstVisibleRow)
            {

                int gridLeft = GetGridTop() + GetHeaderHeight();
                int xPos = GetGridLeft();

                // The rectangle starts at the top of the first data row. X and Width are set for
                // each candidate cell below, and Y moves down by each row height.
                Rectangle r = new Rectangle(0, gridLeft, 0, 0);

                List<int> rowHeights = GetRowHeights();

                // Stays -1 until an editable cell is hit, which ends the row scan.
                int clickColumnIndex = -1;

                // Row of interest is determined. 
                // Find the column user clicked into
                for (int row = firstVisibleRow; row <= lastVisibleRow; row++)
                {

                    // Apply the height of the current row
                    r.Height = rowHeights[row];

                    if (ViewMode == DataViewMode.Table)
                    {

                        // Find the grid column involved  .. extract metric from the column style object
                        for (int col = GetNextEditableColumn(0, false);
                                col >= 0;
                                    col = GetNextEditableColumn(col + 1, false))
                        {

                            // The X offset is the sum of the scaled widths of columns 0 to col -
                            // 1; for column 0, GetColumnWidth(0, -1) returns 0. Example with
                            // widths 20 and 30 at 3.0 and col 1: X = left + 60 and Width = 90.
                            r.X = xPos + GetColumnWidth(0, col  - 1);
                            r.Width = GetColumnWidth(col, col); 

                            if (r.Contains(e.X, e.Y) == true && IsEditableGridCell(row, col) == true)
                            {
                                CurrentTableRowIndex = row;
                                clickColumnIndex = col;
                                break;
                            }

                        }

                    }
                    else
                    {
                        // Find the vertical range of the cell
                        r.X = xPos + _column1WidthScaled;
                        r.Width = _column2WidthScaled;

                        if (r.Contains(e.X, e.Y) == true && 
                                IsEditableGridCell(row, 1) == true)
                        {
                            CurrentDetailRowIndex = row;
                            clickColumnIndex = row;
                        }
                    }

                    if (clickColumnIndex != -1)
                    {
                        if (EditingRequestedEvent != null)
                        {
                            // The row argument is CurrentTableRowIndex: in table view the row just
                            // selected, and in detail view the row being detailed.
                            EditingRequestedEvent(this, new EditingRequestedEventArgs(CurrentTableRowIndex, clickColumnIndex));
                        }
                        break;
                    }

                    r.Y += rowHeights[row];

                }      

            }

        }

        protected override void Dispose(bool disposing)
        {
            // The handlers are detached so the table no longer calls into this control once it is
            // disposed. Removing with a new delegate instance works because delegates compare
            // equal by target and method.
            if (_dataTable != null)
            {
                _dataTable.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);
                _dataTable.ColumnChanged -= new DataColumnChangeEventHandler(_dataTable_ColumnChanged);
                _dataTable = null;
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Event Monitors
        private void DataView_ListChanged(object sender, ListChangedEventArgs e)
        {
            // With fixed-height table rows an item change cannot alter any row height, and
            // _dataTable_ColumnChanged repaints the changed cells directly. Such changes therefore
            // stop here, and no SelectionChanged is raised for them.
            if (ViewMode == DataViewMode.Table && TableViewTextLines > 0 && e.ListChangedType == ListChangedType.ItemChanged)
            {
                return;
            }

            // Adds, deletes and resets change the number or order of rows, and with text-measured
            // rows any change can alter a height; all of these drop the table height cache, which
            // GetRowHeights rebuilds on next use.
            if (e.ListChangedType == ListChangedType.ItemAdded ||
                e.ListChangedType == ListChangedType.ItemDeleted ||
                e.ListChangedType == ListChangedType.Reset ||
                TableViewTextLines < 1)
            {
                _tableViewRowHeights = null;
            }

            // Detail heights are dropped when the change concerns the current table row or reports
            // no single index (-1).
            if (e.NewIndex == CurrentTableRowIndex || e.NewIndex == -1)
            {
                _detailViewRowHeights = null;
            }

            switch (e.ListChangedType)
            {

                case ListChangedType.ItemAdded:
                    {
                        // Assigning the index to itself makes the setter recompute the last
                        // visible row from freshly built heights.
                        FirstVisibleTableRowIndex = FirstVisibleTableRowIndex;
                        if (ViewMode == DataViewMode.Table)
                        {
                            if (ScrollIsRequired())
                            {
                                // With a new row the view may now overflow, so the bar's range is
                                // set up again.
                                SetScrollBarValues();
                            }
                        }
                        Invalidate();	// Entire grid will need to be repainted
                        break;
                    }

                case ListChangedType.ItemChanged:
                    {
                        // Force a redraw of the currently selected row
                        FirstVisibleTableRowIndex = FirstVisibleTableRowIndex;
                        
                        // Update the current detail view if the change 
                        // reported is within the current data row
                        if (ViewMode == DataViewMode.CurrentRowDetails && e.NewIndex == CurrentTableRowIndex)
                        {
                            // We use FirstVisibleDetailRowIndex since it forces a repaint. 
                            // While it was designed for table view ...
                            FirstVisibleDetailRowIndex = FirstVisibleDetailRowIndex;
                        }
                        break;
                    }

                case ListChangedType.ItemDeleted:
                    {
                        if (ViewMode == DataViewMode.Table)
                        {
                            bool selectCurrentDataRow = true;
                            // After a delete in table view the caches and indexes are rebuilt and
                            // the previous current row is selected again if it still exists.
                            UpdateDataGrid(selectCurrentDataRow);
                        }
                        Invalidate();
                        break;
                    }

                case ListChangedType.Reset:
                    {
                        if (ViewMode == DataViewMode.CurrentRowDetails)
                        {
                            // A reset always returns the grid to table view before the indexes go
                            // back to the top.
                            ViewMode = DataViewMode.Table;
                        }
                        // Reint will position the row indexes properly, as though 
                        // the datagrid just receivedthe data
                        InitRowIndexes();
                        SetScrollBarValues();
                        Invalidate();
                        break;
                    }

                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;
            }


            // Raise the selection changed event if we are in table view mode
            if (ViewMode == DataViewMode.Table && this.SelectionChangedEvent != null && !_resizing)
            {
                SelectionChangedEvent(this, new SelectionChangedEventArgs(_currentTableRowIndex));
            }

        }

        private void _dataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {

            // Repaints only the cells a single value change affects, drawing directly through
            // CreateGraphics instead of invalidating the whole control.
            DataRow row = e.Row;
            DataColumn col = e.Column;

            // Fetched first so any missing heights are rebuilt before the positions below are
            // summed.
            List<int> rowHeights = GetRowHeights();

            // Only fixed-height table rows are handled on the table side, because a value change
            // cannot move their boundaries.
            if (ViewMode == DataViewMode.Table && TableViewTextLines > 0)
            {
                // Determine if the row the changed row is visible
                DataView dv = _dataTable.DefaultView;
                // Linear search for the changed row's position in the default view; -1 means the
                // view filters it out.
                int dataViewRowIndex = -1;
                for (int i = 0; i < dv.Count; i++)
                {
                    if (row.Equals(dv[i].Row) == true)
                    {
                        dataViewRowIndex = i;
                        break;
                    }
                }

                // Rows outside the visible range are not drawn at all.
                if (dataViewRowIndex != -1 && dataViewRowIndex >= FirstVisibleRowIndex && dataViewRowIndex <= LastVisibleRowIndex)
                {

                    Graphics g = this.CreateGraphics();
                    // Determine the range of the row being updated
                    int gridTop = _gridTop + GetHeaderHeight();
                    int i2;
                    for (i2 = FirstVisibleRowIndex; i2 < dataViewRowIndex; i2++)
                    {
                        gridTop += rowHeights[i2];
                    }

                    int gridLeft = _gridLeft;
                    // Walks every table column so that X offsets accumulate. The column that
                    // changed is repainted, and so is any column whose DependentTableAttributes
                    // lists it.
                    for (int j = 0; j < _tableViewColumnStyles.Count; j++)
                    {
                        ColumnStyle cs = _tableViewColumnStyles[j];
                        int colWidth = (int)(cs.Width * _columnWidthScaleFactor);
                        if (cs.MappingName == col.ColumnName ||
                            (cs.DependentTableAttributes != null && cs.DependentTableAttributes.Contains(col.ColumnName) == true))
                        {

                            // The fill is inset by one pixel on the left and top so the grid lines
                            // stay intact.
                            Rectangle r = new Rectangle(gridLeft + 1, gridTop + 1, colWidth - 1, rowHeights[dataViewRowIndex] - 1);

                            // Same fill rule as DrawTableText: highlighted columns of the current
                            // row and all editable columns get the fore fill with back-colored
                            // text.
                            if ((dataViewRowIndex == CurrentTableRowIndex && cs.HighlightSelection == true) ||
                                cs.EditType != HMIEditType.NotEditable)
                            {
                                g.FillRectangle(_foreBrush, r);
                            }
                            else
                            {
                                g.FillRectangle(_backBrush, r);
                            }

                            String s = GetTableViewCellText(dv, dataViewRowIndex, _tableViewColumnStyles, j);

                            r.X = gridLeft + LeftTextMargin;
                            r.Width = colWidth - LeftTextMargin;
                            r.Y = gridTop;
                            r.Height = rowHeights[dataViewRowIndex];

                            if ((dataViewRowIndex == CurrentTableRowIndex && cs.HighlightSelection == true) ||
                                cs.EditType != HMIEditType.NotEditable)
                            {
                                g.DrawString(s, Font, _backBrush, r);
                            }
                            else
                            {
                                g.DrawString(s, Font, _blackBrush, r);
                            }

                        }

                        gridLeft += colWidth;

                    }
                    g.Dispose();
                    // Returns early so table changes never reach the detail branch.
                    return;
                }
            }
            else if (ViewMode == DataViewMode.CurrentRowDetails && row.Equals(this.CurrentDataRow) == true)
            {

                // Determine the range of the row being updated
                int gridLeft = _gridLeft + _column1WidthScaled;
                int gridTop = _gridTop + GetHeaderHeight();

                Graphics g = this.CreateGraphics();
                // Visits the visible detail lines top to bottom, adding each line's height, and
                // repaints the value cell of any line mapped to the changed column;
                // DependentTableAttributes is not consulted here.
                for (int i = _firstVisibleDetailRowIndex ; i < _lastVisibleDetailRowIndex + 1; i++ )
                {
                    ColumnStyle cs = _detailViewColumnStyles[i];
                    if (cs.MappingName == col.ColumnName)
                    {
                        Rectangle r = new Rectangle(gridLeft + 1, gridTop + 1, _column2WidthScaled - 1, rowHeights[i] - 1);
                        if (cs.EditType != HMIEditType.NotEditable)
                        {
                            g.FillRectangle(_foreBrush, r);
                        }
                        else
                        {
                            g.FillRectangle(_backBrush, r);
                        }
                        r.X = gridLeft + LeftTextMargin;
                        r.Width = _column2WidthScaled - LeftTextMargin;
                        r.Y = gridTop;
                        r.Height = rowHeights[i];
                        String s = GetDetailViewCellText(_detailViewColumnStyles, i);
                        if (cs.EditType != HMIEditType.NotEditable)
                        {
                            g.DrawString(s, Font, _backBrush, r);
                        }
                        else
                        {
                            g.DrawString(s, Font, _blackBrush, r);
                        }
                    }
                    gridTop += rowHeights[i];

                }
                g.Dispose();

            }
        }

        private void _scrollBar_ValueChanged(object sender, EventArgs e)
        {

            // No redraw when we set this.
            if ( _settingScrollBar == false && this.DataTable!=null &&
                    FirstVisibleRowIndex != _scrollBar.Value && 
                    _scrollBar.Value < GetDataRows())
            {

                if (ViewMode == DataViewMode.Table)
                {
                    // These setters recompute the last visible row from the row heights.
                    FirstVisibleTableRowIndex = _scrollBar.Value;                     
                }
                else
                {
                    FirstVisibleDetailRowIndex = _scrollBar.Value;                         
                }
                
                Invalidate();

            }

        }
        #endregion
        #region Public Attribs 
        public DataTable DataTable
        {
            get { return _dataTable; }
            set
            {
                // Handlers are detached from the old table before switching and attached to the
                // new one after the rebuild.
                if (_dataTable != null)
                {
                    _dataTable.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);
                    _dataTable.ColumnChanged -= new DataColumnChangeEventHandler(_dataTable_ColumnChanged);
                }
                _dataTable = value;
                // False: the previous current row is not selected again after a table switch.
                bool selectCurrentDataRow = false;
                UpdateDataGrid(selectCurrentDataRow);                
                if (_dataTable != null)
                {
                    _dataTable.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);
                    _dataTable.ColumnChanged += new DataColumnChangeEventHandler(_dataTable_ColumnChanged);
                }
            }
        }

        public DataRow CurrentDataRow
        {
            get { return _currentDataRow; }
            set
            {
                // Clears the detail height cache and every detail index, so the next detail layout
                // measures again; the indexes stay -1 until something sets them.
                _currentDataRow = value;
                _detailViewRowHeights = null;
                _currentDetailRowIndex = -1;
                _firstVisibleDetailRowIndex = -1;
                _lastVisibleDetailRowIndex = -1;
            }
        }

        /// <summary>
        /// Like the CurrentDataRow setter, except that it can keep the current detail line.
        /// SetCurrentTableRowIndex passes false so the detail cursor stays put while the table row
        /// changes.
        /// </summary>
        public void SetCurrentDataRow(DataRow dataRow, bool resetCurrentDetailRowIndex)
        {
            _currentDataRow = dataRow;
            _detailViewRowHeights = null;            
            _firstVisibleDetailRowIndex = -1;
            _lastVisibleDetailRowIndex = -1;
            if (resetCurrentDetailRowIndex == true)
            {                
                this.CurrentDetailRowIndex = -1;
            }
        }

        public List<ColumnStyle> ColumnStyles
        {
            get { return _columnStyles; }
            set
            {

                _columnStyles = value;
                _tableViewColumnStyles = null;
                _detailViewColumnStyles = null;
                if (_columnStyles != null)
                {
                    // A style joins the table view when its TableHeaderText is non-empty and the
                    // detail view when its DetailHeaderText is non-empty, so a style can appear in
                    // both views, one or neither. Both header texts must be non-null because
                    // Length is read.
                    _tableViewColumnStyles = _columnStyles.FindAll(delegate(ColumnStyle cs) { return (cs.TableHeaderText.Length > 0); });
                    _detailViewColumnStyles = _columnStyles.FindAll(delegate(ColumnStyle cs) { return (cs.DetailHeaderText.Length > 0); });                
                }
                // Only the table height cache is dropped here; the detail cache is rebuilt when it
                // is null or cleared by a row change.
                _tableViewRowHeights = null;
                InitRowIndexes();
                this.Invalidate();
            }

        }

        public List<ColumnStyle> GetCurrentViewColumnStyles()
        {
            return GetColumnStyles(this.ViewMode);
        }

        // This routine determines the next editable column to go with.
        // Wrap around to first editable col if im at the end of the list.
        public int GetNextEditableColumn(int startIndex, bool wrapAround)
        {
            // Returns the index, within the current view's styles, of the first editable style at
            // or after startIndex, or -1. With wrapAround it then scans 0 to startIndex - 1.
            // Example: columns 1 and 4 editable out of 6 and a start of 5 give nothing forward,
            // then the wrap finds 1.
            int retVal = -1;

            List<ColumnStyle> currentColumns = GetColumnStyles(this.ViewMode);
            if (currentColumns != null)
            {
                for (int scanidx = startIndex; scanidx < currentColumns.Count; scanidx++)
                {
                    if (currentColumns[scanidx].EditType != HMIEditType.NotEditable)
                    {
                        retVal = scanidx;
                        break;
                    }
                }

                // if there is an editable item, above this point .. wrap around and set it..
                if (retVal < 0)
                {
                    // A start of 0 already covered the whole list, so wrapping is skipped.
                    if (wrapAround == true && startIndex > 0)
                    {
                        for (int scanidx = 0; scanidx < startIndex; scanidx++)
                        {
                            if (currentColumns[scanidx].EditType != HMIEditType.NotEditable)
                            {
                                retVal = scanidx;
                                break;
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        public int GetPrevEditableColumn(int startIndex, bool wrapAround)
        {
            // Backward counterpart: the first editable style at or before startIndex, then with
            // wrapAround from the last style down to startIndex + 1. Example: columns 1 and 4
            // editable out of 6 and a start of 0 give nothing backward, and the wrap finds 4. A
            // negative start skips the backward scan.
            int retVal = -1;

            List<ColumnStyle> currentColumns = GetColumnStyles(this.ViewMode);
            for (int scanidx = startIndex; scanidx >= 0; scanidx--)
            {
                if (currentColumns[scanidx].EditType != HMIEditType.NotEditable)
                {
                    retVal = scanidx;
                    break;
                }
            }

            // if there is an editable item, above this point .. wrap around and set it..
            if (retVal < 0)
            {
                if (wrapAround == true && startIndex < currentColumns.Count - 1)
                {
                    for (int scanidx = currentColumns.Count - 1; scanidx > startIndex; scanidx--)
                    {
                        if (currentColumns[scanidx].EditType != HMIEditType.NotEditable)
                        {
                            retVal = scanidx;
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        public void SetCurrentRowDetailColumns(string column1HeaderText, int column1Width, string column2HeaderText, int column2Width)
        {
            // Sets the detail view's header labels and base widths. The scaled widths use the
            // current factor: 75 at 3.0 gives 225 px.
            _column1HeaderText = column1HeaderText;
            _column1Width = column1Width;
            _column1WidthScaled = (int)(column1Width * _columnWidthScaleFactor);
            _column2HeaderText = column2HeaderText;
            _column2Width = column2Width;
            _column2WidthScaled = (int)(column2Width * _columnWidthScaleFactor);
            // Heights and indexes are reset here only while the detail view is showing.
            if ( ViewMode == DataViewMode.CurrentRowDetails)
            {
                _detailViewRowHeights = null;
                InitRowIndexes();
                this.Invalidate();
            }
        }
             
        public DataViewMode ViewMode
        {
            get { return _viewMode; }
            set
            {
                if (_viewMode != value)
                {
                    _viewMode = value;
                    if ((ViewMode == DataViewMode.Table && _tableViewRowHeights == null) ||
                            (ViewMode == DataViewMode.CurrentRowDetails && _detailViewRowHeights == null))
                    {
                        // The header is measured before the rows, because row index updates use
                        // the header height.
                        UpdateHeaderAndRowHeights();
                    }
                    if (ViewMode == DataViewMode.CurrentRowDetails)
                    {
                        // Going to detail view always starts at the first detail line, and this
                        // raises SelectionChanged with 0.
                        CurrentDetailRowIndex = 0;
                    }
                    SetScrollBarValues();
                    this.Invalidate();
                }
            }
        }

        public static int IndexToDataView(DataRow dr, DataView dv)
        {
            // Position of a row in a view by linear search; -1 for null arguments, a row from
            // another table, or a row the view filters out.
            int retVal = -1;
            if (dr != null && dv != null && dr.Table.Equals(dv.Table))
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    if (dr.Equals(dv[i].Row))
                    {
                        retVal = i;
                        break;
                    }
                }
            }
            return retVal;
        }

        public int CurrentTableRowIndex
        {
            get { return _currentTableRowIndex; }
            set
            {
                SetCurrentTableRowIndex(value);
            }
        }

        private void SetCurrentTableRowIndex(int index)
        {
            // The index is stored unchecked. Only an index within the default view changes
            // CurrentDataRow (keeping the detail cursor) and pulls the row into the visible range.
            _currentTableRowIndex = index;

            if (_currentTableRowIndex >= 0 && this.DataTable != null &&
                this.DataTable.DefaultView.Count > _currentTableRowIndex)
            {
                SetCurrentDataRow(DataTable.DefaultView[_currentTableRowIndex].Row, false);
                AdjustVisibleTableRowIndexes(this.CurrentTableRowIndex);
            }

            // SelectionChanged is raised for any non-negative index outside a resize, including
            // one past the end of the view.
            if (_currentTableRowIndex >= 0 && SelectionChangedEvent != null && !_resizing)
            {
                SelectionChangedEvent(this, new SelectionChangedEventArgs(_currentTableRowIndex));
            }

        }

        public int CurrentDetailRowIndex
        {
            get { return _currentDetailRowIndex; }
            set
            {
                // Raises SelectionChanged for every value, -1 included, unless a resize is in
                // progress.
                _currentDetailRowIndex = value;

                if (SelectionChangedEvent != null && !_resizing)
                {
                    SelectionChangedEvent(this, new SelectionChangedEventArgs(_currentDetailRowIndex));
                }
            }
        }

        public int CurrentRowIndex
        {
            // Routes to the table row index or the detail line index according to the current
            // view.
            get
            {
                int retVal;
                if (ViewMode == DataViewMode.Table)
                {
                    retVal = CurrentTableRowIndex;
                }
                else
                {
                    retVal = CurrentDetailRowIndex;
                }
                return retVal;
            }
            set
            {

                if (ViewMode == DataViewMode.Table)
                {                    
                    CurrentTableRowIndex = value;
                }
                else
                {
                    CurrentDetailRowIndex = value;
                }
            }
        }

        private int GetDataRows()
        {

            // Number of scrollable lines in the current view: default-view rows in table view and
            // detail styles in detail view, or 0 when the source is missing.
            int retVal = 0;
            if (ViewMode == DataViewMode.Table)
            {
                if (this.DataTable != null)
                {
                    retVal = DataTable.DefaultView.Count;
                }
            }
            else
            {
                if (this.ViewMode == DataViewMode.CurrentRowDetails)
                {
                    List<ColumnStyle> csl = GetColumnStyles(DataViewMode.CurrentRowDetails);
                    if (csl != null)
                    {
                        retVal = csl.Count;
                    }
                }
            }
            return retVal;
        }

        public void MoveToNext()
        {

            // Moves to the next row or line, wrapping from the last to the first, then scrolls so
            // it stays visible. In table view DataTable has to be set.
            if (this.ViewMode == DataViewMode.Table)
            {

                // Update the currentdatarowindex
                if (this.CurrentTableRowIndex < this.DataTable.DefaultView.Count - 1)
                {
                    this.CurrentTableRowIndex += 1;
                }
                else
                {
                    this.CurrentTableRowIndex = 0;
                }

                // A row below the view becomes the last visible row, and the first row is
                // recomputed backwards. A row above the view, as after wrapping to 0, becomes the
                // first visible row.
                if (CurrentTableRowIndex > LastVisibleTableRowIndex)
                {
                    LastVisibleTableRowIndex = CurrentTableRowIndex;
                }
                else if (this.CurrentTableRowIndex < this.FirstVisibleTableRowIndex)
                {
                    FirstVisibleTableRowIndex = CurrentTableRowIndex;
                }

            }
            else
            {

                // The same wrap and scroll rules applied to detail lines.
                if (this.CurrentDetailRowIndex < GetColumnStyles(this.ViewMode).Count - 1)
                {
                    this.CurrentDetailRowIndex += 1;
                }
                else
                {
                    this.CurrentDetailRowIndex = 0;
                }
                if (CurrentDetailRowIndex > LastVisibleDetailRowIndex)
                {
                    LastVisibleDetailRowIndex = CurrentDetailRowIndex;
                }
                else if (this.CurrentDetailRowIndex < FirstVisibleDetailRowIndex)
                {
                    FirstVisibleDetailRowIndex = CurrentDetailRowIndex;
                }

            }

            this.Invalidate();

        }

        public void MoveToPrev()
        {

            // Moves to the previous row or line, wrapping from the first to the last, with the
            // same scrolling as MoveToNext.
            if (this.ViewMode == DataViewMode.Table)
            {
                // Update the currentdatarowindex
                if (this.CurrentTableRowIndex > 0)
                {
                    this.CurrentTableRowIndex -= 1;
                }
                else
                {
                    this.CurrentTableRowIndex = this.DataTable.DefaultView.Count - 1;
                }
                if (CurrentTableRowIndex > LastVisibleTableRowIndex)
                {
                    LastVisibleTableRowIndex = CurrentTableRowIndex;
                }
                else if (this.CurrentTableRowIndex < this.FirstVisibleTableRowIndex)
                {
                    FirstVisibleTableRowIndex = CurrentTableRowIndex;
                }
            }
            else
            {

                if (this.CurrentDetailRowIndex > 0)
                {
                    this.CurrentDetailRowIndex -= 1;
                }
                else
                {
                    this.CurrentDetailRowIndex = GetColumnStyles(this.ViewMode).Count - 1;
                }
                if (CurrentDetailRowIndex > LastVisibleDetailRowIndex)
                {
                    LastVisibleDetailRowIndex = CurrentDetailRowIndex;
                }
                else if (this.CurrentDetailRowIndex < this.FirstVisibleDetailRowIndex)
                {
                    FirstVisibleDetailRowIndex = CurrentDetailRowIndex;
                }

            }

            this.Invalidate();

        }

        public int FirstVisibleTableRowIndex
        {
            get { return _firstVisibleTableRowIndex; }
            set
            {
                // The guard stops re-entry while the last index is recomputed. Elsewhere this
                // property is often assigned to itself just to force that recompute, which reads
                // the indexes of whichever view is showing.
                if (_updatingFirstVisibleTableRowIndex == false)
                {
                    _updatingFirstVisibleTableRowIndex = true;
                    _firstVisibleTableRowIndex = value;
                    UpdateLastVisibleIndex();
                    _updatingFirstVisibleTableRowIndex = false;
                }
            }
        }

        public int LastVisibleTableRowIndex
        {
            get { return _lastVisibleTableRowIndex; }
            set
            {
                // Setting the last row recomputes the first one backwards from it.
                _lastVisibleTableRowIndex = value;
                UpdateFirstVisibleIndex();
            }
        }
        public int FirstVisibleDetailRowIndex
        {
            get { return _firstVisibleDetailRowIndex; }
            set
            {
                // Detail counterparts of the table index setters, with the same recompute and no
                // re-entry guard.
                _firstVisibleDetailRowIndex = value;
                UpdateLastVisibleIndex();
            }
        }

        public int LastVisibleDetailRowIndex
        {
            get { return _lastVisibleDetailRowIndex; }
            set
            {
                _lastVisibleDetailRowIndex = value;
                UpdateFirstVisibleIndex();
            }
        }

        private void UpdateFirstVisibleIndex()
        {

            // Given the last visible row, walks upward adding row heights to the header height
            // until the total exceeds the control height, and drops the row that overflowed.
            // Example: height 100, header 20, rows of 30 and last row 9 give 50, then 80 with row
            // 8, then 110 with row 7, so the first row is 8.
            List<int> rowHeights = GetRowHeights();
            if (rowHeights == null)
                return;

            int lastRowIdx = LastVisibleRowIndex;

            // With no last row (-1) the first row becomes -1 as well; if every row above fits, the
            // first row is 0.
            int newFirstVisibleRowIdx = lastRowIdx;
            if (lastRowIdx >= 0)
            {

                int whtot = GetHeaderHeight() + rowHeights[lastRowIdx];

                for (int i = lastRowIdx - 1; i >= 0; i--)
                {
                    newFirstVisibleRowIdx = i;
                    whtot += rowHeights[i];
                    if (whtot > this.Height)
                    {
                        newFirstVisibleRowIdx++;
                        break;
                    }
                }
            }

            FirstVisibleRowIndex = newFirstVisibleRowIdx;

            // LargeChange equals the number of visible rows, so a page click on the bar moves one
            // screenful.
            _scrollBar.LargeChange = LastVisibleRowIndex - FirstVisibleRowIndex + 1;
        }

        private void UpdateLastVisibleIndex()
        {

            // Mirror of UpdateFirstVisibleIndex: walks downward from the first visible row.
            // Example: height 100, header 20, rows of 30 and first row 0 give 50, 80 with row 1,
            // then 110 with row 2, so the last row is 1; when every row fits, the last row is the
            // final index.
            List<int> rowHeights = GetRowHeights();
            if (rowHeights == null || rowHeights.Count < 1)
                return;

            int firstRowIdx = FirstVisibleRowIndex;

            int newLastVisibleRowIdx = firstRowIdx;
            if (firstRowIdx >= 0)
            {

                int whtot = GetHeaderHeight() + rowHeights[firstRowIdx];

                for (int i = firstRowIdx + 1; i < rowHeights.Count; i++)
                {
                    newLastVisibleRowIdx = i;
                    whtot += rowHeights[i];
                    if (whtot > this.Height)
                    {
                        newLastVisibleRowIdx--;
                        break;
                    }
                }
            }

            LastVisibleRowIndex = newLastVisibleRowIdx;

            _scrollBar.LargeChange = LastVisibleRowIndex - FirstVisibleRowIndex + 1;

        }

        public int FirstVisibleRowIndex
        {
            // Plain field access for the current view. Unlike the named setters, assigning here
            // does not recompute the other end of the range.
            get
            {
                int retVal;
                if (ViewMode == DataViewMode.Table)
                {
                    retVal = _firstVisibleTableRowIndex;
                }
                else
                {
                    retVal = _firstVisibleDetailRowIndex;
                }
                return retVal;
            }
            set
            {
                if (ViewMode == DataViewMode.Table)
                {
                    _firstVisibleTableRowIndex = value;
                }
                else
                {
                    _firstVisibleDetailRowIndex = value;
                }

            }
        }

        public int LastVisibleRowIndex
        {
            // Plain field access for the current view, with no recompute of the first index.
            get
            {
                int retVal;
                if (ViewMode == DataViewMode.Table)
                {
                    retVal = _lastVisibleTableRowIndex;
                }
                else
                {
                    retVal = _lastVisibleDetailRowIndex;
                }
                return retVal;
            }
            set
            {
                if (ViewMode == DataViewMode.Table)
                {
                    _lastVisibleTableRowIndex = value;
                }
                else
                {
                    _lastVisibleDetailRowIndex = value;
                }
            }
        }

        private void UpdateHeaderHeight()
        {
            // The header height for the current view is the tallest wrapped header text plus one
            // pixel for the separating line.
            if (_columnStyles == null) return;

            Graphics g = CreateGraphics();
            Rectangle r = new Rectangle(0, 0, 0, 0);
            if (ViewMode == DataViewMode.Table)
            {
                List<ColumnStyle> cs = GetColumnStyles(ViewMode);
                _tableViewHeaderHeight = 0;
                foreach (ColumnStyle c in cs)
                {
                    // Each header is measured at its column width minus the text margin, the same
                    // width used for drawing.
                    r.Width = (int)(c.Width * _columnWidthScaleFactor) - LeftTextMargin;
                    int h = CalcTextHeight(c.TableHeaderText, g, r, ContentAlignment.TopLeft);
                    if (_tableViewHeaderHeight < h)
                    {
                        _tableViewHeaderHeight = h;
                    }
                }
                _tableViewHeaderHeight += 1;
            }
            else
            {
                _detailViewHeaderHeight = 0;
                // When both detail header texts are empty the header height stays 0 and no header
                // is drawn. If only one is empty, CalcTextHeight gives it 20, so the header is at
                // least 21.
                if (_column1HeaderText.Length > 0 || _column2HeaderText.Length > 0)
                {
                    r.Width = _column1WidthScaled - LeftTextMargin;
                    int h2 = CalcTextHeight(_column1HeaderText, g, r, ContentAlignment.TopLeft);
                    if (_detailViewHeaderHeight < h2)
                    {
                        _detailViewHeaderHeight = h2;
                    }
                    r.Width = _column2WidthScaled - LeftTextMargin;
                    h2 = CalcTextHeight(_column2HeaderText, g, r, ContentAlignment.TopLeft);
                    if (_detailViewHeaderHeight < h2)
                    {
                        _detailViewHeaderHeight = h2;
                    }
                    _detailViewHeaderHeight += 1;
                }
            }
            g.Dispose();

        }

        private int GetHeaderHeight()
        {
            if (ViewMode == DataViewMode.Table)
            {
                return _tableViewHeaderHeight;
            }
            else
            {
                return _detailViewHeaderHeight;
            }
        }

        private void UpdateRowHeights()
        {        
            // Fills the current view's height cache and then brings the visible indexes up to date
            // with the new heights.
            List<ColumnStyle> columns = GetColumnStyles(ViewMode);            
            if (columns == null) 
                return;

            Graphics g = CreateGraphics();
            Rectangle r = new Rectangle(0, 0, 0, 0);

            // Establish the height of a single row
            _singleRowHeight = (int)Math.Ceiling(g.MeasureString("A", Font).Height); 

            if (ViewMode == DataViewMode.Table)
            {
               
                // With no rows the table cache stays null, so GetRowHeights returns null and
                // drawing skips the rows.
                if (DataTable != null && DataTable.DefaultView.Count > 0)
                {

                    DataView dv = DataTable.DefaultView;

                    _tableViewRowHeights = new List<int>(dv.Count) ;
                    int rows = DataTable.DefaultView.Count;

                    // In measured mode a row's height is its tallest wrapped cell text among the
                    // table columns, plus 1.
                    if (TableViewTextLines < 1)
                    {
                        for (int i = 0; i < dv.Count; i++)
                        {
                            DataRowView dr = dv[i];
                            int tallestRow = 0;
                            for (int j = 0; j < columns.Count; j++)
                            {
                                ColumnStyle cs = columns[j];
                                r.Width = (int)(cs.Width * _columnWidthScaleFactor) - LeftTextMargin;
                                String s = GetTableViewCellText(DataTable.DefaultView, i, columns, j);
                                // An empty cell is measured as "A" so that no row is shorter than
                                // one line.
                                if (String.IsNullOrEmpty(s) == true)
                                {
                                    // used to set the height of the row when it is empty.
                                    s = "A";
                                }
                                int h = CalcTextHeight(s, g, r, ContentAlignment.TopLeft);
                                if (tallestRow < h)
                                {
                                    tallestRow = h;
                                }
                            }
                            tallestRow += 1;
                            _tableViewRowHeights.Add(tallestRow);
                        }
                    }
                    else
                    {
                        // In fixed mode every row gets the same height: 2 lines of 18 px give 37.
                        int rowHeight = (TableViewTextLines * _singleRowHeight) + 1;
                        for (int i = 0; i < dv.Count; i++)
                        {
                            _tableViewRowHeights.Add(rowHeight);
                        }
                    }
                    UpdateRowIndexes();
                }
            }
            else
            {

                // Each detail line is as tall as the taller of its label (at the label width) and
                // its value (at the value width), plus 1.
                if (CurrentDataRow != null)
                {   
                    _detailViewRowHeights = new List<int>(columns.Count);
                    for (int j = 0; j < columns.Count; j++)
                    {
                        ColumnStyle cs = columns[j];
                        int tallestRow = 0;

                        // calc the height part 1
                        r.Width = _column1WidthScaled - LeftTextMargin;
                        int h = CalcTextHeight(cs.DetailHeaderText, g, r, ContentAlignment.TopLeft);
                        if (tallestRow < h)
                        {
                            tallestRow = h;
                        }

                        // calc height part 2
                        r.Width = _column2WidthScaled - LeftTextMargin;
                        String s = GetDetailViewCellText(columns, j);
                        if (String.IsNullOrEmpty(s) == true)
                        {
                            s = "A";
                        }
                        h = CalcTextHeight(s, g, r, ContentAlignment.TopLeft);
                        if (tallestRow < h)
                        {
                            tallestRow = h;
                        }

                        tallestRow += 1;
                        _detailViewRowHeights.Add(tallestRow);
                    }
                    UpdateRowIndexes();
                }
            }

            g.Dispose();
        }

        private List<int> GetRowHeights()
        {
            // Builds the header and row heights on demand when the current view has no cache. It
            // can still return null when the view has no data.
            List<int> retVal = null;
            if (ViewMode == DataViewMode.Table)
            {
                if (_tableViewRowHeights == null)
                {
                    UpdateHeaderAndRowHeights();
                }
                retVal = _tableViewRowHeights;
            }
            else
            {
                if (_detailViewRowHeights == null)
                {
                    UpdateHeaderAndRowHeights();
                }
                retVal = _detailViewRowHeights;
            }
            
            return retVal;
        }

        private int GetRowHeight(List<int> rowHeights, int fisrtRowIdx, int lastRowIdx)
        {
            // Sum of the heights from the first to the last index inclusive. It returns 0 when the
            // range is invalid or runs past the list, for example -1 indexes when nothing is
            // visible.
            int retVal = 0;
            if (fisrtRowIdx >= 0 && lastRowIdx >= fisrtRowIdx && rowHeights != null && rowHeights.Count >= lastRowIdx + 1)
            {
                for (int i = fisrtRowIdx; i <= lastRowIdx; i++)
                {
                    retVal += rowHeights[i];
                }
            }
            return retVal;
        }

        private void UpdateHeaderAndRowHeights()
        {
            // The header goes first because the row index updates inside UpdateRowHeights use the
            // header height.
            UpdateHeaderHeight();
            UpdateRowHeights();
        }

        public int TableViewTextLines
        {
            // The setter does not clear the height cache, so a new value takes effect at the next
            // rebuild.
            get { return _tableViewTextLines; }
            set { _tableViewTextLines = value; }
        }
        /// <summary>
        /// Returns the sum of all of the column widths present in the current view
        /// </summary>
        private int GetTotalColumnWidth()
        {
            // A start of -1 with an end of 0 selects the all-columns branch of GetColumnWidth in
            // both views.
            return GetColumnWidth(-1, 0);
        }

        /// <summary>
        /// Column widths are stored in the view mode independant column styles list. 
        /// </summary>
        private int GetColumnWidth(int startCol, int endCol)
        {

            // In table view the result is the scaled sum from startCol to endCol, where a negative
            // startCol means all columns and an out-of-range end gives 0. Detail view has only two
            // columns: startCol 0 adds the label width, endCol > 0 adds the value width and a
            // negative startCol adds both. Example: (1, 1) gives the value width only.
            int retVal = 0;

            if (ViewMode == DataViewMode.Table)
            {
                List<ColumnStyle> csl = GetColumnStyles(ViewMode);
                if (endCol >= 0)
                {
                    if (startCol < 0)
                    {
                        startCol = 0;
                        endCol = csl.Count - 1;
                    }
                    if (startCol >= 0 && endCol <= csl.Count - 1)
                    {
                        for (int i = startCol; i <= endCol; i++)
                        {
                            retVal += ((int)(csl[i].Width * _columnWidthScaleFactor));
                        }
                    }
                }
            }
            else
            {
                if (endCol >= 0)
                {
                    if (startCol < 0)
                    {
                        retVal += _column1WidthScaled;
                        retVal += _column2WidthScaled;
                    }
                    else
                    {
                        if (startCol == 0)
                        {
                            retVal += _column1WidthScaled;
                        }
                        if (endCol > 0)
                        {
                            retVal += _column2WidthScaled;                        
                        }
                    }
                }
            }

            return retVal;

        }

        public float ColumnWidthScaleFactor
        {
            get { return _columnWidthScaleFactor; }
            set 
            {
                // Only the detail widths are cached in scaled form; table widths are scaled each
                // time they are used. Truncation applies, so 45 at 2.5 gives 112. Height caches
                // are not cleared here.
                _columnWidthScaleFactor = value;
                _column1WidthScaled = (int)(_column1Width * _columnWidthScaleFactor);
                _column2WidthScaled = (int)(_column2Width * _columnWidthScaleFactor);
            }
        }

        private int GetGridLeft()
        {

             // Center example: a control 800 wide and a grid 500 wide give 400 - 250 = 150. Right
             // alignment subtracts one more pixel so the right border line falls inside the
             // control.
             int retVal = 0;
          
            switch (HGridAlignment)
            {
                case HAlignment.Left:
                {
                    retVal = 0;
                    break;
                }

                case HAlignment.Center:
                {
                    int gw = GetGridWidth();
                    retVal = (Width / 2) - (gw / 2);
                    break;
                }

                case HAlignment.Right:
                {
                    retVal = Width - GetGridWidth() - 1;
                    break;
                }
            }
            return retVal;
       }

        private int GetGridTop()
        {

            // Starts from the form's label height. That value is kept only for an alignment other
            // than Top, Center and Bottom.
            int retVal = _frmHMI._lbl1.Height;

            switch (VGridAlignment)
            {

                case VAlignment.Top:
                {
                    retVal = 0;
                    break;
                }
                case VAlignment.Center:
                {
                    // Center example: a control 400 high and a grid 250 high give 200 - 125 = 75.
                    retVal = (Height / 2) - (GetGridHeight() / 2);
                    break;
                }
                case VAlignment.Bottom:
                {
                    retVal = Height - GetGridHeight() - 1;
                    break;
                }
                default:
                {
                    break;
                }
            }
            return retVal;

        }

        public int GetGridWidth()
        {
            // When the rows overflow, the scroll bar's width is added so the bar sits inside the
            // outer rectangle.
            return GetTotalColumnWidth() + (ScrollIsRequired() ? _scrollBar.Width : 0) ;
        }

        public int GetGridHeight()
        {
            if (ViewMode == DataViewMode.Table)
            {
                // Header plus the visible rows only, so the grid shrinks when fewer rows fit.
                return _tableViewHeaderHeight + GetRowHeight(_tableViewRowHeights, FirstVisibleTableRowIndex, LastVisibleTableRowIndex);
            }
            else
            {
                return _detailViewHeaderHeight + GetRowHeight(_detailViewRowHeights, FirstVisibleDetailRowIndex, LastVisibleDetailRowIndex);
            }
        }

        public int GetRequiredGridWidth()
        {
            return GetTotalColumnWidth();
        }

        public int GetRequiredGridHeight()
        {
            // Header plus all rows. The height cache of the current view must exist, because its
            // Count is read.
            if (ViewMode == DataViewMode.Table)
            {
                return _tableViewHeaderHeight + GetRowHeight(_tableViewRowHeights, 0, _tableViewRowHeights.Count - 1);
            }
            else
            {
                return _detailViewHeaderHeight + GetRowHeight(_detailViewRowHeights, 0, _detailViewRowHeights.Count - 1);
            }
        }

        public HAlignment HGridAlignment
        {
            // Read on every layout; setting it does not repaint.
            get { return _hGridAlignment; }
            set { _hGridAlignment = value; }
        }

        public VAlignment VGridAlignment
        {
            get { return _vGridAlignment; }
            set { _vGridAlignment = value; }
        }

        private void Redraw(Graphics g)
        {
            // Grid lines are drawn first, and cell fills and text are drawn over them.
            DrawGrid(g);
            DrawTableText(g);
        }

        private void DrawGrid(Graphics g)
        {

            // If datacolumns dont exist, just exit
            if (this._columnStyles == null)
            {
                return;
            }
            
            // Fetched first so the caches exist before GetGridHeight sums them.
            List<int> rowHeights = GetRowHeights();

            bool scrollIsRequired = ScrollIsRequired();
            // Stored for DrawTableText and for the partial repaint in _dataTable_ColumnChanged.
            _gridLeft = GetGridLeft();
            _gridTop = GetGridTop();
            int gridWidth = GetGridWidth();
            int gridHeight = GetGridHeight();
            Rectangle displayRectangle = new Rectangle(_gridLeft, _gridTop, gridWidth, gridHeight);
            g.DrawRectangle(_gridPen, displayRectangle);
            int xPos = _gridLeft;
            // The horizontal lines stop at the last column and leave the scroll bar area clear.
            int rigthMargin = xPos + gridWidth - (scrollIsRequired ? _scrollBar.Width : 0);

            // Draw the horizontal lines
            int headerHeight = GetHeaderHeight();
            int curPos = _gridTop + headerHeight;
            // The header separator is drawn only when the view has a header.
            if (headerHeight > 0)
            {
                g.DrawLine(_gridPen, xPos, curPos, rigthMargin, curPos);
            }

            int found = FirstVisibleRowIndex;
            int last = LastVisibleRowIndex;

            if (rowHeights != null)
            {
                if (rowHeights.Count >= last + 1)
                {
                    // Lines are drawn between the visible rows, not under the last one; the outer
                    // rectangle supplies the bottom edge.
                    for (int i = found; i < last; i++)
                    {
                        curPos += rowHeights[i];
                        g.DrawLine(_gridPen, xPos, curPos, rigthMargin, curPos);
                    }
                }
            }

            curPos = _gridTop;
            int height = curPos + gridHeight;

            // One vertical line at the right edge of each column, running the full grid height.
            if (ViewMode == DataViewMode.Table)
            {
                List<ColumnStyle> csl = GetColumnStyles(ViewMode);
                foreach (ColumnStyle cs in csl)
                {
                    xPos += (int)(cs.Width * _columnWidthScaleFactor);
                    g.DrawLine(_gridPen, xPos, curPos, xPos, height);
                }
            }
            else
            {
                xPos += _column1WidthScaled;
                g.DrawLine(_gridPen, xPos, curPos, xPos, height);
                xPos += _column2WidthScaled;
                g.DrawLine(_gridPen, xPos, curPos, xPos, height);
            }

            if (scrollIsRequired)
            {
                // The bar sits to the right of the last column. Its value is set to the first
                // visible row, which _scrollBar_ValueChanged ignores because the two already
                // match.
                _scrollBar.Value = found;
                _scrollBar.Height = gridHeight;
                _scrollBar.Location = new Point(xPos, _gridTop);
                _scrollBar.Visible = true;
            }
            else
            {
                _scrollBar.Visible = false;
            }

        }

        /// <summary>
        /// Paints cell fills, header text and cell text for the visible rows, using the origin that
        /// DrawGrid stored.
        /// </summary>
        private void DrawTableText(Graphics g)
        {

            List<ColumnStyle> cs = GetColumnStyles(ViewMode);
            if (cs == null)  return;

            int cols = cs.Count;
            
            List<int> dx = GetRowHeights();
            int found = FirstVisibleRowIndex;
            int last = LastVisibleRowIndex;
            

            bool nothingToDisplay = false;
            // When there are no rows to show, only the header text is drawn.
            if (dx == null || last >= dx.Count ||
                ((ViewMode == DataViewMode.Table) && (DataTable == null || DataTable.DefaultView.Count < 1)) ||
                (ViewMode == DataViewMode.CurrentRowDetails && CurrentDataRow == null))
            {
                nothingToDisplay = true;
            }

            int headerHeight = GetHeaderHeight();
            if (nothingToDisplay == false)
            {
                // The fill rectangle starts just below the header and moves down by each row's
                // height.
                Rectangle r = new Rectangle(_gridLeft, _gridTop + headerHeight, 0, headerHeight);
                for (int i = found; i <= last; i++)
                {
                    r.Height = dx[i];
                    r.X = _gridLeft;
                    if (ViewMode == DataViewMode.Table)
                    {

                        DataColumnCollection dc = DataTable.Columns;
                        for (int j = 0; j < cs.Count; j++)
                        {
                            ColumnStyle ddd = cs[j];
                            int clen = (int)(ddd.Width * _columnWidthScaleFactor);
                            r.Width = clen;
                            Rectangle rf = new Rectangle(r.X, _gridTop, r.Width, headerHeight);
                            // The gray header cell of each column is filled again on every row
                            // pass; the result is the same each time.
                            g.FillRectangle(_grayBrush, rf);
                            // && binds before ||, so a cell is filled when it is a highlighted
                            // column of the current row, or when its column is editable in any
                            // row.
                            if (i == CurrentTableRowIndex && ddd.HighlightSelection == true ||
                                    ddd.EditType != HMIEditType.NotEditable)
                            {
                                g.FillRectangle(_foreBrush, r);
                            }
                            r.X += clen;
                        }

                    }
                    else if (ViewMode == DataViewMode.CurrentRowDetails && dx.Count == cols && cols >= (last + 1))
                    {
                        
                        // fill gray for left title
                        Rectangle rf = new Rectangle(r.X , _gridTop, _column1WidthScaled + _column2WidthScaled, headerHeight); 
                        g.FillRectangle(_grayBrush, rf);
                        // The current detail line fills its label cell; editable lines fill their
                        // value cell.
                        if (i == CurrentDetailRowIndex)
                        {
                            r.Width = _column1WidthScaled;
                            g.FillRectangle(_foreBrush, r);
                        }
                        r.X += _column1WidthScaled;
                        if ( cs[i].EditType != HMIEditType.NotEditable)
                        {
                            r.Width = _column2WidthScaled;
                            g.FillRectangle(_foreBrush, r);
                        }

                    }
                    r.Y += dx[i];
                }
            }


            // Header text pass, drawn with the black brush on the gray band.
            Rectangle r2 = new Rectangle();
            r2.X = _gridLeft + LeftTextMargin;
            r2.Y = _gridTop;
            r2.Height = headerHeight;
            if (ViewMode == DataViewMode.Table)
            {

                foreach (ColumnStyle dd in cs)
                {
                    int clen = (int)(dd.Width * _columnWidthScaleFactor);
                    r2.Width = clen - LeftTextMargin;
                    g.DrawString(dd.TableHeaderText, Font, _blackBrush, r2);
                    r2.X += clen;
                }
            }
            else
            {
                // This is the header for the data grid
                // This thing draws the column titles for the detailview grid.
                if  (headerHeight > 0)
                {

                    r2.Width = _column1WidthScaled - LeftTextMargin;
                    g.DrawString(_column1HeaderText, Font, _blackBrush, r2);
                    r2.X += _column1WidthScaled;
                    r2.Width = _column2WidthScaled - LeftTextMargin;
                    g.DrawString(_column2HeaderText, Font, _blackBrush, r2);

                }
            }

            if (nothingToDisplay == true)
            {
                return;
            }

            // Draw Text
            r2.Y += headerHeight;
            // Text pass. The brush matches the fill: back-colored text on fore-filled cells and
            // black text elsewhere, so text stays readable on the highlight.
            for (int i = found; i <= last; i++)
            {

                r2.Height = dx[i];
                r2.X = _gridLeft + LeftTextMargin;
                if (ViewMode == DataViewMode.Table)
                {
                    for (int j = 0; j < cs.Count; j++)
                    {
                        String s = GetTableViewCellText(DataTable.DefaultView, i, cs, j);
                        ColumnStyle ddd = cs[j];
                        int clen = (int)(ddd.Width * _columnWidthScaleFactor);
                        r2.Width = clen - LeftTextMargin;
                        if ((i == CurrentTableRowIndex && ddd.HighlightSelection == true) ||
                            ddd.EditType != HMIEditType.NotEditable)
                        {
                            g.DrawString(s, Font, _backBrush, r2);
                        }
                        else
                        {
                            g.DrawString(s, Font, _blackBrush, r2);
                        }
                        r2.X += clen;
                    }
                }
                else if (ViewMode == DataViewMode.CurrentRowDetails && dx.Count == cols && cols >= (last + 1))
                {
                    r2.Width = _column1WidthScaled - LeftTextMargin;
                    // The label of the current detail line is drawn back-colored to match its fore
                    // fill.
                    if (i == CurrentDetailRowIndex)
                    {
                        g.DrawString(cs[i].DetailHeaderText, Font, _backBrush, r2);
                    }
                    else
                    {
                        g.DrawString(cs[i].DetailHeaderText, Font, _blackBrush, r2);
                    }
                    r2.X += _column1WidthScaled;
                    r2.Width = _column2WidthScaled - LeftTextMargin;
                    String s = GetDetailViewCellText(cs, i);
                    if (cs[i].EditType != HMIEditType.NotEditable)
                    {
                        g.DrawString(s, Font, _backBrush, r2);
                    }
                    else
                    {
                        g.DrawString(s, Font, _blackBrush, r2);
                    }
                }

                r2.Y += dx[i];

            }

        }

        public int LeftTextMargin
        {
            get { return _leftTextMargin; }
            set { _leftTextMargin = value; }
        }
        /// <summary>
        /// Rebuilds heights, indexes and the scroll bar range. A true flag then selects the
        /// previous current row again in table view.
        /// </summary>
        public void UpdateDataGrid(bool selectCurrentDataRow)
        {

            // Get the current datarow, if it exitst, since we go and 
            // blow away the heights and row indexes and end up reinitializing
            // the current datarow to the first record
            DataRow dr = this.CurrentDataRow;

            // Update and redraw the grid...
            _tableViewRowHeights = null;
            _detailViewRowHeights = null;
            InitRowIndexes();
            SetScrollBarValues();

            // If in table view mode and the datatable is not null
            // and a row index is present, update the row indexes
            if (ViewMode == DataViewMode.Table && dr != null)
            {
                // Only a row still attached and not deleted is looked up, by its position in its
                // own table's default view; if the view filters it out, the reset index 0 is kept.
                if (selectCurrentDataRow == true && dr.RowState != DataRowState.Deleted &&
                    dr.RowState != DataRowState.Detached)
                {
                    int currentDataRowIdx = HMIDataGrid.IndexToDataView(dr, dr.Table.DefaultView);
                    if (currentDataRowIdx != -1)
                    {
                        this.CurrentTableRowIndex = currentDataRowIdx;
                    }
                }
            }

        }

        private int CalcTextHeight(String s, Graphics g, Rectangle r, ContentAlignment a)
        {

            // Returns 20 for null or empty text. Otherwise it returns the height DrawText reports
            // for the text wrapped at r.Width in this control's font, and keeps 20 if DrawText
            // returns 0.
            int retVal = 20;

            if (s != null && s.Length > 0)
            {

                // Measure the text with DrawText using the control's font
                IntPtr hdc = g.GetHdc();
                // ToHfont creates a GDI font handle, which is selected into the Graphics' device
                // context for measuring and deleted at the end.
                IntPtr hf = this.Font.ToHfont();
                IntPtr oh = Win32.SelectObject(hdc, hf);

                Win32.RECT rectCal;
                rectCal.top = 0;
                rectCal.left = 0;
                // Only the width constrains the measurement; with DT_CALCRECT, DrawText writes the
                // needed height into bottom.
                rectCal.right = r.Width;
                rectCal.bottom = 0;

                uint drawFmt = DT_WORDBREAK | DT_CALCRECT;
                switch (a)
                {
                    case ContentAlignment.TopCenter:
                        drawFmt |= DT_CENTER;
                        break;
                    case ContentAlignment.TopLeft:
                        break;
                    case ContentAlignment.TopRight:
                        drawFmt |= DT_RIGHT;
                        break;
                }

                if (Win32.DrawText(hdc, s, -1, ref rectCal, drawFmt) != 0)
                {
                    retVal = rectCal.bottom;
                }

                // The previous font is selected back before the created one is deleted, and the
                // device context is released before the Graphics is used again.
                Win32.SelectObject(hdc, oh);
                Win32.DeleteObject(hf);
                g.ReleaseHdc(hdc);

            }
            return retVal;
        }

           

        private bool IsEditableGridCell(int row, int col)
        {
            // In table view col is a column style index and row is ignored. In detail view only
            // col 1, the value column, is editable, and only for a line whose style is editable.
            bool retVal = false;
            List<ColumnStyle> csl = GetColumnStyles(this.ViewMode);
            if (csl != null)
            {
                if (this.ViewMode == DataViewMode.Table )
                {
                    if (csl[col].EditType != HMIEditType.NotEditable)
                    {
                        retVal = true;
                    }
                }
                else
                {
                    if (col == 1 && csl[row].EditType != HMIEditType.NotEditable)
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        private bool IsEditableDataColumn(int col)
        {
            // col indexes the current view's styles; in detail view that is a detail line index.
            bool retVal = false;
            List<ColumnStyle> csl = GetColumnStyles(this.ViewMode);
            if (csl != null )
            {
                if (csl[col].EditType != HMIEditType.NotEditable)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        private int StartEdit()
        {

            // Works on EditingColumnIndex of CurrentDataRow and returns the table column index
            // found by MappingName (-1 if absent). List types open the inline list and leave
            // Editing on; every other type runs the form's modal edit box to the end and writes
            // any accepted value at once.
            ColumnStyle cs = GetCurrentViewColumnStyles()[EditingColumnIndex];
            int columnIndex = CurrentDataRow.Table.Columns.IndexOf(cs.MappingName);
            if (cs.EditType == HMIEditType.List)
            {

                // The style's ListDelegate supplies the choices from the table row index and the
                // data column index. SelectedValue then preselects the cell's current value
                // through ValueMember.
                List<NamedValue> namedValues = cs.ListDelegate(CurrentTableRowIndex, columnIndex);
                _selectionList.DataSource = namedValues;
                _selectionList.DisplayMember = "Name";
                _selectionList.ValueMember = "Value";
                _selectionList.SelectedValue = CurrentDataRow[columnIndex];
                _selectionList.Visible = true;
                _selectionList.Font = fk15font;
                // The list is positioned after its DataSource is set, because its height depends
                // on the item count.
                MoveSelectionList();
                _selectionList.KeepFocus = true;
                _selectionList.Focus();
                Editing = true;

            }
            else
            {

                // The third SetupAttributes argument is "PSWD" for passwords, "STR" for strings
                // and null for numbers and addresses. Floats are shown through
                // MathEx.RoundToInvariantFloatString.
                _frmHMI._editBox.SetupTitle(null);
                if (cs.EditType == HMIEditType.Password)
                {                    
                    _frmHMI._editBox.SetupAttributes(cs.DetailHeaderText, CurrentDataRow[columnIndex].ToString(), "PSWD", null, null, null, null, null, null);
                }
                else if (cs.EditType == HMIEditType.String)
                {
                    _frmHMI._editBox.SetupAttributes(cs.DetailHeaderText, CurrentDataRow[columnIndex].ToString(), "STR", null, null, null, null, null, null);
                }
                else if (cs.EditType == HMIEditType.Float ||
                         cs.EditType == HMIEditType.PositiveFloat)
                {
                    _frmHMI._editBox.SetupAttributes(cs.DetailHeaderText, MathEx.RoundToInvariantFloatString(CurrentDataRow[columnIndex]), null, null, null, null, null, null, null);
                }
                else if (cs.EditType == HMIEditType.Integer || 
                         cs.EditType == HMIEditType.PositiveInteger ||
                         cs.EditType == HMIEditType.PositiveInt8 || 
                         cs.EditType == HMIEditType.PositiveInt16 ||
                         cs.EditType == HMIEditType.PositiveIntLoop || 
                         cs.EditType == HMIEditType.PositiveIntUnit)
                {


                    _frmHMI._editBox.SetupAttributes(cs.DetailHeaderText, CurrentDataRow[columnIndex].ToString(), null, null, null, null,null, null,null);
                }
                else if (cs.EditType == HMIEditType.IPAddress)
                {
                    _frmHMI._editBox.SetupAttributes(cs.DetailHeaderText, CurrentDataRow[columnIndex].ToString(), null, null, null, null, null, null, null);
                }
                // Only an OK result writes to the row; any other result leaves the cell as it was.
                if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                {

                    if (cs.EditType == HMIEditType.String || cs.EditType == HMIEditType.Password)
                    {
                        CurrentDataRow[columnIndex] = _frmHMI._editBox.GetAttribute1asString();
                    }
                    else if (cs.EditType == HMIEditType.Integer ||
                             cs.EditType == HMIEditType.PositiveInteger)
                    {
                        CurrentDataRow[columnIndex] = _frmHMI._editBox.GetAttribute1();
                    }
                    else if (cs.EditType == HMIEditType.PositiveInt16)
                    {
                        // Range-checked integer types parse the text first. A value above the
                        // type's cap (65535 here, then 255, 8 and 31) stores 0, so 70000 entered
                        // in a PositiveInt16 cell stores 0. Text that does not parse leaves the
                        // cell unchanged because the exception is swallowed.
                        try
                        {
                            int intVal = System.Int32.Parse(_frmHMI._editBox.GetAttribute1asString());
                            if (intVal <= 65535)
                            {
                                CurrentDataRow[columnIndex] = _frmHMI._editBox.GetAttribute1();                                
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = 0;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (cs.EditType == HMIEditType.PositiveInt8)
                    {
                        try
                        {
                            int intVal = System.Int32.Parse(_frmHMI._editBox.GetAttribute1asString());
                            if (intVal <= 255)
                            {
                                CurrentDataRow[columnIndex] = _frmHMI._editBox.GetAttribute1();
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = 0;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (cs.EditType == HMIEditType.PositiveIntLoop)
                    {
                        try
                        {
                            int intVal = System.Int32.Parse(_frmHMI._editBox.GetAttribute1asString());
                            if (intVal <= 8)
                            {
                                CurrentDataRow[columnIndex] = _frmHMI._editBox.GetAttribute1();            
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = 0;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (cs.EditType == HMIEditType.PositiveIntUnit)
                    {
                        try
                        {
                            int intVal = System.Int32.Parse(_frmHMI._editBox.GetAttribute1asString());
                            if (intVal <= 31)
                            {
                                CurrentDataRow[columnIndex] = _frmHMI._editBox.GetAttribute1();
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = 0;
                            }
                        }
                        catch
                        {
                        }
                    }

                    else if (cs.EditType == HMIEditType.Float ||
                             cs.EditType == HMIEditType.PositiveFloat)
                    {
                        // Clean up response ....
                        try
                        {
                            // A comma is turned into a point so that the invariant culture reads
                            // "3,5" as 3.5.
                            string stval = this._frmHMI._editBox.GetAttribute1asString().Replace(",", ".");
                            

                            // String columns get the text back through
                            // MathEx.RoundToInvariantFloatString; other columns get a Double
                            // parsed with invariant rules.
                            if (CurrentDataRow.Table.Columns[columnIndex].DataType == typeof(System.String))
                            {
                                CurrentDataRow[columnIndex] = MathEx.RoundToInvariantFloatString(stval);
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = System.Double.Parse(stval, System.Globalization.NumberFormatInfo.InvariantInfo);                                      
                            }                            
                        }
                        catch
                        {
                        }
                    }
                    else if (cs.EditType == HMIEditType.IPAddress)
                    {
                        // Clean up response ....
                        try
                        {
                            CurrentDataRow[columnIndex] =
                                this._frmHMI._editBox.GetAttribute1asString().Replace(",", ".");
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return columnIndex;

        }

        private void MoveEditBox()
        {
            Rectangle r = GetEditingCellRectangle();
            // The edit box covers the editing cell inside its grid lines.
            _hmiEdit.Location = r.Location;
            _hmiEdit.Size = r.Size;
        }

        private void MoveSelectionList()
        {
            Rectangle r = GetEditingCellRectangle();
            _selectionList.Left = r.X;
            // One pixel wider than the cell rectangle, so the list reaches the cell's right grid
            // line.
            _selectionList.Width = r.Width + 1;

            // calc the height needed:  :-)
            int selListDesiredHi = r.Height * (_selectionList.Items.Count + 1);
            
            // scaling this to make sure it is visible..
            if (r.Y > (ClientRectangle.Bottom - r.Bottom))
            {
                // The list wants one cell height per item plus one. With more room above the cell
                // it grows upward, ending at the cell's bottom; otherwise it grows downward from
                // the cell's top. Example: a 20 px cell at Y 300 in a client 400 high with 4 items
                // gives 300 > 80 room below, a wanted height of 100 and a top of 220.
                int avHi = r.Y + r.Height;
                int gotHi = (selListDesiredHi > avHi ? avHi : selListDesiredHi);
                _selectionList.Height = gotHi;
                _selectionList.Top = r.Bottom - _selectionList.Height;
            }
            else
            {
                // Growing downward, the height is capped at the distance from the cell top to the
                // client bottom.
                int avHi = (ClientRectangle.Bottom - r.Y);
                int gotHi = (selListDesiredHi > avHi ? avHi : selListDesiredHi);
                _selectionList.Height = gotHi;
                _selectionList.Top = r.Y;
                
            }
        }

        private bool GetNewCellValue()
        {
            bool retVal = true;
            // Writes the open inline editor's value into CurrentDataRow under the editing style's
            // mapped column, with the same range caps as StartEdit. Parse failures are swallowed
            // and leave the cell unchanged.
            int columnIndex = CurrentDataRow.Table.Columns.IndexOf(GetColumnStyles(ViewMode)[EditingColumnIndex].MappingName);
            if (_hmiEdit.Visible == true)
            {
                switch (_hmiEdit.EditType)
                {
                    case HMIEditType.Integer:
                    case HMIEditType.PositiveInteger:
                        try
                        {
                            CurrentDataRow[columnIndex] = int.Parse(_hmiEdit.Text);
                        }
                        catch
                        {
                        }
                        break;

                    case HMIEditType.PositiveInt16:
                        try 
			            {	        
                            int intVal = System.Int32.Parse(_hmiEdit.Text);
                            if (intVal <= 65535)
                            {
                                CurrentDataRow[columnIndex] = int.Parse(_hmiEdit.Text);
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = 0;                                
                            }
			            }
                        catch
                        {
                        }
                        break;
                    case HMIEditType.PositiveInt8:
                        try
                        {
                            int intVal = System.Int32.Parse(_hmiEdit.Text);
                            if (intVal <= 255)
                            {
                                CurrentDataRow[columnIndex] = int.Parse(_hmiEdit.Text);
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = 0;
                            }
                        }
                        catch
                        {
                        }
                        break;
                    case HMIEditType.PositiveIntLoop:
                        try
                        {
                            int intVal = System.Int32.Parse(_hmiEdit.Text);
                            // max loop - 8
                            if (intVal <= 8)
                            {
                                CurrentDataRow[columnIndex] = int.Parse(_hmiEdit.Text);
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = 0;
                            }
                        }
                        catch
                        {
                        }
                        break;
                    case HMIEditType.PositiveIntUnit:
                        try
                        {
                            int intVal = System.Int32.Parse(_hmiEdit.Text);
                            if (intVal <= 31)
                            {
                                CurrentDataRow[columnIndex] = int.Parse(_hmiEdit.Text);
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = 0;
                            }
                        }
                        catch
                        {
                        }
                        break;
                    case HMIEditType.Float:
                    case HMIEditType.PositiveFloat:
                        
                        // Clean up response ....
                        try
                        {

                            // The comma-to-point replacement is written back into the edit text
                            // before parsing.
                            _hmiEdit.Text = _hmiEdit.Text.Replace(",", ".");
                        
                            if (CurrentDataRow.Table.Columns[columnIndex].DataType == typeof(System.String))
                            {
                                CurrentDataRow[columnIndex] = MathEx.RoundToInvariantFloatString(_hmiEdit.Text);
                            }
                            else
                            {
                                CurrentDataRow[columnIndex] = System.Double.Parse(_hmiEdit.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                        }
                        catch
                        {
                        }
                        break;

                        case HMIEditType.IPAddress:
                        
                        // Clean up response ....
                        string notyetworking = _hmiEdit.Text.Replace(",", ".");
                        retVal = true;
                        break;

                    case HMIEditType.String:
                        CurrentDataRow[columnIndex] = _hmiEdit.Text;
                        break;
                }
            }
            else if (_selectionList.Visible == true)
            {
                // The list stores the item's Value member, as bound in StartEdit.
                CurrentDataRow[columnIndex] = _selectionList.SelectedValue;
            }

            return retVal;

        }

        private bool ValidateNewCellValue(string valueText)
        {
            return false;
        }

        private Rectangle GetEditingCellRectangle()
        {

            // Gives the editing cell's rectangle inside the grid lines: one pixel in from its left
            // and top edges and one pixel smaller in width and height.
            int gridTop = GetGridTop();
            int gridLeft = GetGridLeft();

            Rectangle r = new Rectangle(gridLeft + 1, gridTop + GetHeaderHeight() + 1, 0, 0);
            if (ViewMode == DataViewMode.Table)
            {
                List<ColumnStyle> csl = GetColumnStyles(ViewMode);
                // In table view X is the sum of the scaled widths of the styles before the editing
                // column, and the row is CurrentRowIndex.
                for (int ix = 0; ix < this.EditingColumnIndex; ix++)
                {
                    r.X += ((int)(csl[ix].Width * _columnWidthScaleFactor));
                }
                r.Width = (int)(csl[this.EditingColumnIndex].Width * _columnWidthScaleFactor) - 1;
            }
            else
            {
                // In detail view the cell is always the value column, and the line is the editing
                // column index.
                r.X += _column1WidthScaled;
                r.Width = _column2WidthScaled - 1;
            }

            List<int> rowHeights = GetRowHeights();
            int curRow = (ViewMode == DataViewMode.Table) ? CurrentRowIndex : this.EditingColumnIndex;
            // Y adds the heights of the visible rows above the cell, so the cell's row has to be
            // within the visible range.
            for (int ix = FirstVisibleRowIndex; ix < curRow; ix++)
            {
                r.Y += rowHeights[ix];
            }
            r.Height = rowHeights[curRow] - 1;

            return r;
        }

        private bool ScrollIsRequired()
        {
            // True when there are more lines than the visible range holds. Example: 5 table rows
            // with rows 0 to 2 visible give 5 > 3, so a bar is needed.
            bool retVal = false;
            if (ViewMode == DataViewMode.Table)
            {
                if (this.DataTable != null && DataTable.DefaultView.Count > LastVisibleTableRowIndex - FirstVisibleTableRowIndex + 1)
                {
                    retVal = true;
                }
            }
            else
            {
                List<ColumnStyle> csl = GetColumnStyles(ViewMode);
                if (csl != null && csl.Count > this.LastVisibleDetailRowIndex - FirstVisibleDetailRowIndex + 1)
                {
                    retVal = true; ;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Scroll bar is setup to handle all visible rows, columns and table or detailview (SetScrollBarValues)
        /// This function sets the scroll bar values to indicate that it is applicable to what the user is seeing.
        /// </summary>
        public void SetScrollBarValues()
        {

            // if scrolling is required
            if (ScrollIsRequired())
            {

                // sets current visble position of scrollbar box
                _settingScrollBar = true;
                // Value is reset to 0 before Maximum changes so it always stays within the bar's
                // range, and the flag keeps ValueChanged from scrolling the grid meanwhile.
                _scrollBar.Value = 0;

                _scrollBar.Maximum = 0;

                // sets the maximum to the last data row
                int dataRows = GetDataRows();
                if (dataRows  > 0)
                {
                    // Maximum is the last line index, so 40 rows give 0 to 39. Since the bar's
                    // reachable value is Maximum - LargeChange + 1, with 10 rows visible the top
                    // row can be scrolled to 30.
                    _scrollBar.Maximum = dataRows - 1;
                }

                // Determine the current row that the user is visible in the control
                int curRowIndex = CurrentRowIndex;

                // if i autorow index is valid
                if (curRowIndex >= 0)
                {
                    // if currentrow > maximum
                    if (curRowIndex > _scrollBar.Maximum)
                    {
                        // The current row is clamped into the bar's range and becomes the bar's
                        // position.
                        curRowIndex = _scrollBar.Maximum;
                    }
                        // if currentrow < minimum
                    else if (curRowIndex < _scrollBar.Minimum)
                    {
                        curRowIndex = _scrollBar.Minimum;
                    }

                    // set position
                    _scrollBar.Value = curRowIndex;

                    // adjust stuff if table mode
                    if (ViewMode == DataViewMode.Table)
                    {
                        // adapt visible rows
                        AdjustVisibleTableRowIndexes(curRowIndex);                        
                    }
                }

                _settingScrollBar = false;
            }
        }

        private void AdjustVisibleTableRowIndexes(int CurrentTableRowIndex)
        {
            // Acts only when the row is outside the view. The last visible row becomes the final
            // row, which recomputes the first backwards to fill the view; if the first is still
            // past the row, the row becomes the first. Example: 50 rows, 10 fit and row 5 with 20
            // to 29 visible give 40 to 49, then 5 to 14.
            if (CurrentTableRowIndex < FirstVisibleTableRowIndex || CurrentTableRowIndex > LastVisibleTableRowIndex)
            {
                LastVisibleTableRowIndex = DataTable.DefaultView.Count - 1;
                if (FirstVisibleTableRowIndex > CurrentTableRowIndex)
                {
                    FirstVisibleTableRowIndex = CurrentTableRowIndex;
                }
            }
        }


        // A common request
        private List<ColumnStyle> GetColumnStyles(DataViewMode viewMode)
        {

            // Null until ColumnStyles is set.
            List<ColumnStyle> retVal = null;

            if (viewMode == DataViewMode.Table)
            {
                retVal = _tableViewColumnStyles;
            }
            else
            {
                retVal = _detailViewColumnStyles;
            }
            return retVal;

        }
    
        private void UpdateRowIndexes()
        {
            UpdateRowIndexes(this.ViewMode);
        }

        private void UpdateRowIndexes(DataViewMode viewMode)
        {

            // Index of the last line in the current view, or -1 when it is empty.
            int rowCount = GetDataRows() - 1;

            if (viewMode == DataViewMode.Table)
            {
                if (DataTable != null && DataTable.DefaultView.Count > 0)
                {
                    // A missing first row defaults to 0. Otherwise the index is assigned to itself
                    // so the last row is recomputed from the new heights.
                    if (this.FirstVisibleTableRowIndex < 0)
                    {
                        FirstVisibleTableRowIndex = 0;
                    }
                    else
                    {
                        FirstVisibleTableRowIndex = FirstVisibleTableRowIndex;
                    }

                    // A view that was already showing the final row recomputes its first row
                    // backwards, so it stays aligned to the bottom.
                    if (this.LastVisibleTableRowIndex == rowCount)
                    {
                        LastVisibleTableRowIndex = LastVisibleTableRowIndex;
                    }

                    // The current row is pulled into range: -1 goes to the first visible row, and
                    // a row past the end goes to the last visible row.
                    if (CurrentTableRowIndex < 0)
                    {
                        this.CurrentTableRowIndex = FirstVisibleTableRowIndex;
                    }

                    if (CurrentTableRowIndex > rowCount)
                    {
                        CurrentTableRowIndex = LastVisibleTableRowIndex;
                    }
                }
                else
                {
                    // With no data both indexes drop to -1.
                    CurrentTableRowIndex = -1;
                    FirstVisibleTableRowIndex = -1;
                }
            }
            else
            {
                if (CurrentDataRow != null)
                {
                    if (this.FirstVisibleDetailRowIndex < 0)
                    {
                        FirstVisibleDetailRowIndex = 0;
                    }
                    else
                    {
                        FirstVisibleDetailRowIndex = FirstVisibleDetailRowIndex;
                    }
                    if (this.LastVisibleDetailRowIndex == rowCount)
                    {
                        LastVisibleDetailRowIndex = LastVisibleDetailRowIndex;
                    }
                    if (CurrentDetailRowIndex < 0)
                    {
                        this.CurrentDetailRowIndex = FirstVisibleDetailRowIndex;
                    }
                    if (CurrentDetailRowIndex > rowCount)
                    {
                        CurrentDetailRowIndex = LastVisibleDetailRowIndex;
                    }
                }
                else
                {
                    CurrentDetailRowIndex = -1;
                    FirstVisibleDetailRowIndex = -1;
                }
            }

        }

        private void InitRowIndexes()
        {
            InitRowIndexes(this.ViewMode);
        }

        private void InitRowIndexes(DataViewMode viewMode)
        {

            // Resets to the top. The fields are cleared directly so no event fires; then, if data
            // exists, the current row is set to 0, which raises SelectionChanged and updates
            // CurrentDataRow in table view, and the first row is set to 0, which recomputes the
            // last.
            if (viewMode == DataViewMode.Table)
            {
                _currentTableRowIndex = -1;
                _firstVisibleTableRowIndex = -1;
                // Reinit the rowindex
                if (DataTable != null && DataTable.DefaultView.Count > 0)
                {
                    this.CurrentTableRowIndex = 0;
                    FirstVisibleTableRowIndex = 0;
                }
            }
            else
            {
                _currentDetailRowIndex = -1;
                _firstVisibleDetailRowIndex = -1;
                // Reinit the rowindex
                if (CurrentDataRow != null)
                {
                    CurrentDetailRowIndex = 0;
                    FirstVisibleDetailRowIndex = 0;
                }
            }
        }

        private String GetTableViewCellText(DataView dataView, int dataViewIndex, List<ColumnStyle> columnStyles, int columnStyleIndex)
        {

            // A TextDelegate, when present, is called with the view row index and the style index;
            // if it throws, the error is logged and the cell stays empty. Otherwise the mapped
            // column of that view row goes through GetCellText.
            String retVal = String.Empty;

            ColumnStyle cs = columnStyles[columnStyleIndex];
            if (cs.TextDelegate == null)
            {
                // Default strategy. Use the value of the underlying datatable's value for this cell
                if (DataTable.Columns.Contains(cs.MappingName) == true &&
                        dataView[dataViewIndex][cs.MappingName] != null)
                {
                    retVal = GetCellText(dataView[dataViewIndex][cs.MappingName], cs);
                }
            }
            else
            {
                try
                {
                    retVal = cs.TextDelegate(dataViewIndex, columnStyleIndex);
                }
                catch (Exception e)
                {
                    EventLogger.Log(String.Format("Fail to get a cell text for a table view. No text will be displayed for this cell.\r\n{0}", e.ToString()));
                }
            }

            return retVal;

        }

        private String GetDetailViewCellText(List<ColumnStyle> columnStyles, int columnStyleIndex)
        {

            // Same strategy for the detail view, reading CurrentDataRow. The delegate gets
            // CurrentTableRowIndex as its row.
            String retVal = String.Empty;

            ColumnStyle cs = columnStyles[columnStyleIndex];
            if (cs.TextDelegate == null)
            {
                // Default strategy. Use the value of the underlying datatable's value for this cell
                if (CurrentDataRow.Table.Columns.Contains(cs.MappingName) == true &&
                        CurrentDataRow[cs.MappingName] != null)
                {
                    retVal = GetCellText(CurrentDataRow[cs.MappingName], cs);
                }
            }
            else
            {
                try
                {
                    retVal = cs.TextDelegate(CurrentTableRowIndex, columnStyleIndex);
                }
                catch (Exception e)
                {
                    EventLogger.Log(String.Format("Fail to get a cell text for a detail view. No text will be displayed for this cell.\r\n{0}", e.ToString()));
                }
            }

            return retVal;

        }

        private String GetCellText(object value, ColumnStyle cs)
        {

            // A FormatString is applied with invariant formatting to Double (after
            // MathEx.RoundToFloat), Int32 and DateTime values. Other Doubles go through
            // MathEx.RoundToInvariantFloatString, and every other value uses ToString. Example:
            // Int32 1234 with "D6" gives "001234".
            String retVal = String.Empty;

            // value must not be null, since its runtime type is read.
            Type t = value.GetType();
            if (cs.FormatString != null &&
                (t == System.Type.GetType("System.Double") ||
                        t == System.Type.GetType("System.Int32") ||
                        t == System.Type.GetType("System.DateTime")))
            {
                if (t == System.Type.GetType("System.Double"))
                {
                    retVal = MathEx.RoundToFloat(value).ToString(cs.FormatString, System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                else if (t == System.Type.GetType("System.Int32"))
                {
                    retVal = ((int)value).ToString(cs.FormatString, System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                else if (t == System.Type.GetType("System.DateTime"))
                {
                    retVal = ((DateTime)value).ToString(cs.FormatString, System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            else if (t == System.Type.GetType("System.Double"))
            {
                retVal = MathEx.RoundToInvariantFloatString(value);
            }
            else
            {
                retVal = value.ToString();
            }


            return retVal;
        }

        /// <summary>
        /// Table is 0, the default of _viewMode, so a new grid starts in table view.
        /// </summary>
        public enum DataViewMode
        {
            Table = 0,
            CurrentRowDetails
        }


        #endregion
    }
}
