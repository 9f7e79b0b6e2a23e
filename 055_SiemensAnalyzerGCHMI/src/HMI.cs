/*
 * Draws a centred, scrollable list of text items with an optional title as a Windows Forms
 * control. The highlight moves with the Up and Down keys or the mouse, and MenuSelected is raised
 * when a selection is made through SelectedIndex. ColumnStyle and NamedValue carry column display
 * settings and name/value pairs. HMISettings holds typed settings read once from an XML file
 * beside the executable. In HMIMenu, adding text or resizing re-measures the rows, resets the view
 * to the first row and re-syncs the scroll bar, while the first and last visible indexes recompute
 * each other through their setters. HMISettings setters change only memory until Update rewrites
 * the file.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Specialized;
using System.Xml;
using System.IO;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Human Machine Interface (HMI) menu interface.
    /// </summary>
    public class HMIMenu : Control
    {
        #region MenuSelectedEventArgs class

        /// <summary>
        /// Provides data for the MenuSelected event.
        /// </summary>
        public class MenuSelectedEventArgs : EventArgs
        {
            /// <summary>
            /// Gets or sets the new selected menu index.
            /// Returns -1 for an empty menu.
            /// </summary>
            public int MenuIndex
            {
                get { return this._menuIdx; }
                set { this._menuIdx = value; }
            }

            private int _menuIdx = -1;

            /// <summary>
            /// Creates an event args instance with the provided values.
            /// </summary>
            /// <param name="menuIdx">the selected menu index</param>
            public MenuSelectedEventArgs(int menuIdx)
            {
                // The index is stored exactly as passed; the menu passes its current selection,
                // which is -1 after an empty list has been initialised.
                this._menuIdx = menuIdx;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Backing delegate for MenuSelected; the explicit add and remove accessors route
        /// subscriptions here, so the SelectedIndex setter can test it for null and invoke it
        /// directly.
        /// </summary>
        private event EventHandler<MenuSelectedEventArgs> _menuSelected;

        /// <summary>
        /// Event that is fired when the HMI menu selection changes.
        /// </summary>
        public event EventHandler<MenuSelectedEventArgs> MenuSelected
        {
            add { this._menuSelected += value; }
            remove { this._menuSelected -= value; }
        }
        #endregion

        #region Private member variables
        /// <summary>
        /// Index into _menuTexts of the highlighted row. ProcessKey, the mouse handlers and
        /// InitRowIndexes write the field directly, and only the SelectedIndex setter also raises
        /// MenuSelected.
        /// </summary>
        private int _selectedIndex = 0;
        /// <summary>
        /// First and last drawn rows, inclusive; -1 until InitRowIndexes runs on a non-empty list.
        /// Each is normally changed through its property, so the other end is recomputed to fill
        /// the control's height.
        /// </summary>
        private int _firstVisibleMenuIndex = -1;
        private int _lastVisibleMenuIndex = -1;
        /// <summary>
        /// Pixel height of one row: the measured text height of the widest item plus 10, set by
        /// UpdateMenuSize. When present, the title takes one extra row of the same height.
        /// </summary>
        private int _singleMenuHeight = 0;
        /// <summary>
        /// Width of the widest item's text, rounded up; the scroll bar width is added to it when
        /// scrolling is needed.
        /// </summary>
        private int _menuWidth = 0;
        /// <summary>
        /// An empty title means no title row is drawn or reserved in any layout calculation; Title
        /// must not be null, because the layout code reads Title.Length.
        /// </summary>
        private string _title = "";
        /// <summary>
        /// Brushes are created once in the constructor and reused on every paint; blue and gray are
        /// taken from the owning form's Colordkblue and Colorltgray.
        /// </summary>
        private Brush _blackBrush;
        private Brush _blueBrush;
        private Brush _whiteBrush;
        private Brush _grayBrush;
        /// <summary>
        /// Items in display order; positions in this list are the indexes used by SelectedIndex,
        /// the visible index properties and MenuSelectedEventArgs.
        /// </summary>
        private List<string> _menuTexts = new List<string>();
        /// <summary>
        /// Child scroll bar whose Value mirrors FirstVisibleMenuIndex; DrawMenu shows it only when
        /// ScrollIsRequired is true.
        /// </summary>
        private VScrollBar _scrollBar = new VScrollBar();
        /// <summary>
        /// Owning form, used for colours, help mode and the Valves flag that is cleared on each
        /// selection.
        /// </summary>
        LocalHMIForm _frm;
        #endregion
                                
        /// <summary>
        /// Initializes a new instance of the HMIMenu class.
        /// </summary>
        public HMIMenu(LocalHMIForm _frmHMI)
        {
            // Set up the scroll bar
            this._scrollBar.Visible = false;
            // The range starts empty; SetScrollBarValues widens Maximum once the item count is
            // known.
            this._scrollBar.Minimum = 0;
            this._scrollBar.Maximum = 0;
            this._scrollBar.Value = 0;
            // One arrow click scrolls by one row.
            this._scrollBar.SmallChange = 1;
            // Dragging or clicking the scroll bar moves the first visible row through
            // OnScrollBarValueChanged.
            this._scrollBar.ValueChanged += new EventHandler(this.OnScrollBarValueChanged);
            this.Controls.Add(this._scrollBar);
            // The form must be assigned before the blue and gray brushes are built, since they
            // read its colours.
            _frm = _frmHMI;
            this._blackBrush = new SolidBrush(Color.Black);
            this._blueBrush = new SolidBrush(_frm.Colordkblue);
            this._whiteBrush = new SolidBrush(Color.White);
            this._grayBrush = new SolidBrush(_frm.Colorltgray);
        }

        #region Event handlers
        /// <summary>
        /// DrawMenu writes Value back from FirstVisibleMenuIndex on every paint, which raises this
        /// event again. The equality test below stops that echo from causing another Invalidate and
        /// an endless repaint.
        /// </summary>
        private void OnScrollBarValueChanged(object sender, EventArgs e)
        {
            if (this.FirstVisibleMenuIndex != this._scrollBar.Value)
            {
                // Setting the first row recomputes the last row to fill the available height.
                this.FirstVisibleMenuIndex = this._scrollBar.Value;
                this.Invalidate();
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Clears the menu text.
        /// </summary>
        public void Clear()
        {
            // Only the list and selection are reset here. The visible indexes, scroll bar range
            // and cached sizes keep their old values until AddMenuText or a resize runs
            // UpdateMenu, and no repaint is requested.
            this._menuTexts.Clear();
            this._selectedIndex = 0;
        }

        /// <summary>
        /// Adds the provided menu text to the existing menu.
        /// </summary>
        /// <param name="menuText">Text to be added</param>
        public void AddMenuText(string menuText)
        {
            this._menuTexts.Add(menuText);

            // Each addition re-measures every item and resets the selection and view to row 0.
            // Adding n items therefore measures the list n times, and any earlier selection is
            // lost.
            this.UpdateMenu();
        }

        /// <summary>
        /// Process a key event on the menu
        /// </summary>
        /// <param name="key">Key that was pressed</param>
        /// <returns>Returns true if the key result in a menu change, otherwise false</returns>
        public bool ProcessKey(Keys key)
        {

            bool processed = false;

            // Check key press
            switch (key)
            {
                // Up moves the selection one row earlier and wraps from row 0 to the last row;
                // with an empty list the wrap yields -1.
                case Keys.Up:
                    if (this._selectedIndex > 0)
                    {
                        this._selectedIndex--;
                    }
                    else
                    {
                        this._selectedIndex = this._menuTexts.Count - 1;
                    }

                    // When the list doesn't fit, the view shifts just enough to show the new
                    // selection. Moving above the window makes it the first visible row, and
                    // moving below makes it the last, with the other end recomputed. Example: 10
                    // items with rows 0 to 4 visible; Up from 0 wraps to 9, LastVisibleMenuIndex
                    // becomes 9 and the first becomes 5.
                    if (this.ScrollIsRequired())
                    {
                        if (this._selectedIndex < this.FirstVisibleMenuIndex)
                        {
                            this.FirstVisibleMenuIndex = this._selectedIndex;
                        }
                        else if (this._selectedIndex > this.LastVisibleMenuIndex)
                        {
                            this.LastVisibleMenuIndex = this._selectedIndex;
                        }
                    }

                    // Only a repaint is requested; key navigation never raises MenuSelected, and
                    // the scroll bar catches up with the new first row during the paint.
                    this.Invalidate();

                    processed = true;
                    break;
                // Down mirrors Up, wrapping from the last row back to 0.
                case Keys.Down:
                    if (this._selectedIndex < (this._menuTexts.Count - 1))
                    {
                        this._selectedIndex++;
                    }
                    else
                    {
                        this._selectedIndex = 0;
                    }
                    if (this.ScrollIsRequired())
                    {
                        if (this._selectedIndex < this.FirstVisibleMenuIndex)
                        {
                            this.FirstVisibleMenuIndex = this._selectedIndex;
                        }
                        else if (this._selectedIndex > this.LastVisibleMenuIndex)
                        {
                            this.LastVisibleMenuIndex = this._selectedIndex;
                        }
                    }

                    this.Invalidate();

                    processed = true;
                    break;
            }
            // Any other key leaves the state untouched and returns false, so the caller can handle
            // it.
            return processed;
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Gets or sets the menu title.
        /// </summary>
        public string Title
        {
            get { return this._title; }
            // The visible row range is not recomputed here. A title set after the items were added
            // is only allowed for when UpdateMenu next runs, for example on a resize.
            set { this._title = value; }
        }

        /// <summary>
        /// Gets or sets the selected menu index.
        /// </summary>
        public int SelectedIndex
        {
            get { return this._selectedIndex; }
            set
            {
                // Every assignment raises MenuSelected, even when the index is unchanged; the
                // value is not range-checked and no repaint is requested.
                this._selectedIndex = value;
                // Each selection clears the owning form's Valves flag before any handler runs.
                _frm.Valves = false;

                // The delegate is null when nothing has subscribed.
                if (this._menuSelected != null)
                {
                    this._menuSelected(this, new MenuSelectedEventArgs(this._selectedIndex));
                }
            }
        }

        /// <summary>
        /// Gets the selected menu text.
        /// </summary>
        public string SelectedText
        {
            get
            {
                string selectedText = "";

                // Returns an empty string rather than throwing when the list is empty or the index
                // is out of range, such as -1 after initialising an empty menu.
                if (this._menuTexts.Count > 0 &&
                    this.SelectedIndex >= 0 &&
                    this.SelectedIndex < this._menuTexts.Count)
                {
                    selectedText = this._menuTexts[this._selectedIndex];
                }

                return selectedText;
            }
        }
        #endregion

        #region Event methods
        /// <summary>
        /// Performs regular control resizing operations.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // A resize changes how many rows fit, so the whole layout is rebuilt; this also resets
            // the selection and view to row 0.
            this.UpdateMenu();
        }

        /// <summary>
        /// Performs regular control painting operations.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {

            this.DrawMenu(e.Graphics);
        }

        /// <summary>
        /// Processes the mouse down event.
        /// </summary>
        /// <param name="e">N/A</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Clicks on an empty menu are ignored, including in help mode.
            if (this._menuTexts.Count < 1)
            {
                return;
            }
            // Set the index to this one
            int newIdx = this.MenuHitTest(e.X, e.Y);
            // A click on a different row is shown at once by drawing straight onto the control,
            // without waiting for an Invalidate.
            if ((newIdx != -1) &&
                (newIdx != this.SelectedIndex))
            {

                this._selectedIndex = newIdx;
                this.DrawMenu();
            }

            // Any hit, including one on the already selected row, goes through the SelectedIndex
            // setter so that MenuSelected is raised. Clicks outside the rows or on the title give
            // -1 and change nothing.
            if (newIdx != -1)
            {
                this.SelectedIndex = newIdx;
            }
            // In help mode, the row index under the cursor is passed to the form as text; this is
            // "-1" when the click missed every row.
            if (this._frm._helpmode)
            {
                this._frm.DisplayHelp(MenuHitTest(e.X,e.Y).ToString());
            }
        }

        /// <summary>
        /// Processes the double-click event.
        /// </summary>
        /// <param name="e">N/A</param>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            if (this._menuTexts.Count < 1)
            {
                return;
            }
            // Determine the location of the button press
            Point mouseLoc = this.PointToClient(new Point(Control.MousePosition.X,
                                                            Control.MousePosition.Y));
            // Set the index to this one
            int newIdx = this.MenuHitTest(mouseLoc.X, mouseLoc.Y);
            // EventArgs carries no position, so the current cursor position was converted to
            // client coordinates above and hit-tested. A hit raises the selection and repaints.
            if (newIdx != -1)
            {
                this.SelectedIndex = newIdx;
                this.Invalidate();
            }
        }
        #endregion

        #region Visible index properties

        /// <summary>
        /// Setting this recomputes LastVisibleMenuIndex to the furthest row that still fits below
        /// it; no repaint is requested here.
        /// </summary>
        public int FirstVisibleMenuIndex
        {
            get { return this._firstVisibleMenuIndex; }
            set
            {
                this._firstVisibleMenuIndex = value;
                this.UpdateLastVisibleMenuIndex();
            }
        }

        /// <summary>
        /// Setting this recomputes FirstVisibleMenuIndex to the earliest row that still fits above
        /// it, so the given row ends up at the bottom of the view.
        /// </summary>
        public int LastVisibleMenuIndex
        {
            get { return this._lastVisibleMenuIndex; }
            set
            {
                this._lastVisibleMenuIndex = value;
                this.UpdateFirstVisibleMenuIndex();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Walks upward from the last visible row, adding one row height per step until the total
        /// passes the available height (control height minus the title row), then steps back one
        /// row. Example: height 200, a title and 30-pixel rows leave 170. Starting from last row 9,
        /// the total reaches 180 at row 4, so the first visible row is 5 and five rows show.
        /// </summary>
        private void UpdateFirstVisibleMenuIndex()
        {
            if (this._lastVisibleMenuIndex >= 0)
            {
                this._firstVisibleMenuIndex = this._lastVisibleMenuIndex;
                int currentHeight = this._singleMenuHeight;
                int maxHeight = this.Height - (this.Title.Length > 0 ? this._singleMenuHeight : 0);

                // If row 0 is reached before the height runs out, the first visible row stays 0.
                for (int i = this._lastVisibleMenuIndex - 1; i >= 0; i--)
                {
                    this._firstVisibleMenuIndex = i;
                    currentHeight += this._singleMenuHeight;

                    if (currentHeight > maxHeight)
                    {
                        this._firstVisibleMenuIndex += 1;
                        break;
                    }
                }
            }

            // LargeChange is kept equal to the visible row count, so a page click scrolls by one
            // screen.
            this._scrollBar.LargeChange = this._lastVisibleMenuIndex - this._firstVisibleMenuIndex + 1;
        }

        /// <summary>
        /// Mirror of UpdateFirstVisibleMenuIndex, walking downward. With the same 170 pixels and
        /// 30-pixel rows, starting from first row 0, the total passes 170 at row 5, so the last
        /// visible row is 4. If the list ends first, the last row is the final item.
        /// </summary>
        private void UpdateLastVisibleMenuIndex()
        {
            // A negative first index, as for an empty menu, leaves the last index unchanged.
            if (this._firstVisibleMenuIndex >= 0)
            {
                this._lastVisibleMenuIndex = this._firstVisibleMenuIndex;
                int currentHeight = this._singleMenuHeight;
                int maxHeight = this.Height - (this.Title.Length > 0 ? this._singleMenuHeight : 0);

                for (int i = this._firstVisibleMenuIndex + 1; i < this._menuTexts.Count; i++)
                {
                    this._lastVisibleMenuIndex = i;
                    currentHeight += this._singleMenuHeight;

                    if (currentHeight > maxHeight)
                    {
                        this._lastVisibleMenuIndex -= 1;
                        break;
                    }
                }
            }

            this._scrollBar.LargeChange = this._lastVisibleMenuIndex - this._firstVisibleMenuIndex + 1;
        }

        /// <summary>
        /// Draws the menu on the screen.
        /// </summary>
        public void DrawMenu()
        {
            // Create a graphics instance to draw with
            Graphics grfx = this.CreateGraphics();

            // Draw the menu on the window
            this.DrawMenu(grfx);

            // Dispose of the graphics object
            grfx.Dispose();
        }

        /// <summary>
        /// Lays out the visible rows as a block centred in the control. The width is the widest
        /// text plus the scroll bar when needed, and the height is one row per visible item plus
        /// the title row. Example: a 400 by 300 control, 150-pixel text, a 35-pixel bar, 30-pixel
        /// rows, five visible rows and a title give a 185 by 180 block at x 108, y 60. MenuHitTest
        /// repeats this layout, so the two must change together.
        /// </summary>
        private void DrawMenu(Graphics g)
        {
            // Nothing is drawn for an empty menu, and the scroll bar keeps its previous
            // visibility.
            if (this._menuTexts.Count < 1)
            {
                return;
            }
            // Calculate the width of the rectangle
            int menuWidth = this._menuWidth + (this.ScrollIsRequired() ? this._scrollBar.Width : 0);

            // Calculate the height of the rectangle
            int menuHeight = (this._singleMenuHeight * (this.LastVisibleMenuIndex - this.FirstVisibleMenuIndex + 1)) +
                                (this.Title.Length > 0 ? this._singleMenuHeight : 0);

            // Determine the y coordinate of the rectangle
            int y = (this.Height / 2) - (menuHeight / 2);

            // Determine the x coordinate of the rectangle
            int x = (this.Width / 2) - (menuWidth / 2);

            // Make the highlighted selection area
            int selectionWidth = menuWidth - (this.ScrollIsRequired() ? this._scrollBar.Width : 0);
            // Row boxes are 10 pixels shorter than a row, leaving a gap between items. They span
            // the text width only, so the scroll bar sits to their right.
            Rectangle selectionRect = new Rectangle(x, y, selectionWidth, this._singleMenuHeight - 10);
            // Rectangle to draw each text item in
            Rectangle textRect = new Rectangle(x, y, selectionWidth, this._singleMenuHeight - 10);
            // String format to make sure our strings are cut off properly
            StringFormat textFormat = new StringFormat(StringFormatFlags.NoWrap);

            // Prep the menu display
            textFormat.Alignment = StringAlignment.Near;

            // Highlight the selection
            if( (this.SelectedIndex >= this.FirstVisibleMenuIndex) &&
                (this.SelectedIndex <= this.LastVisibleMenuIndex) )
            {
                // The highlight is painted first, offset by the selection's position within the
                // window plus the title row, so the selected text can later be drawn in white on
                // top of it. A selection scrolled out of view gets no highlight.
                Rectangle hlrect = selectionRect;
                hlrect.Y += (this._singleMenuHeight * (this.SelectedIndex - this.FirstVisibleMenuIndex));
                if(this.Title.Length > 0)
                {
                    hlrect.Y += this._singleMenuHeight;
                }
                g.FillRectangle(this._blueBrush, hlrect);
            }

            // See if we are going to print the title
            if (this.Title.Length > 0)
            {
                // Set the alignment to center the title
                textFormat.Alignment = StringAlignment.Center;

                // Draw the title
                g.DrawString(this.Title, this.Font, this._blackBrush, textRect, textFormat);

                // Reset the alignment to the left
                textFormat.Alignment = StringAlignment.Near;

                // Indentify the next menu item start location
                textRect.Y += this._singleMenuHeight;
                selectionRect.Y += this._singleMenuHeight - 2;
            }
            for (int i = this.FirstVisibleMenuIndex; i <= this.LastVisibleMenuIndex; i++)
            {

                // Unselected rows get a gray box and black text. The selected row skips the gray
                // fill, so the blue highlight stays and its text is drawn in white. Every row is
                // then outlined in black.
                if (i != this.SelectedIndex)
                {
                    g.FillRectangle(this._grayBrush, selectionRect);

                    g.DrawString(this._menuTexts[i], this.Font, this._blackBrush, textRect);

                }
                else
                {
                    g.DrawString(this._menuTexts[i], this.Font, this._whiteBrush, textRect);
                }

                Pen p = new Pen(Color.Black, 1);

                // Draw a line around selection area
                g.DrawRectangle(p, selectionRect);

                
                // Indentify the next menu item start location
                textRect.Y += this._singleMenuHeight;
                selectionRect.Y += this._singleMenuHeight;
            }
            if (ScrollIsRequired())
            {
                // Syncing the bar here raises its ValueChanged, which OnScrollBarValueChanged
                // ignores because the value already equals the first visible row. Value must lie
                // between Minimum and Maximum, which SetScrollBarValues set to cover every item.
                this._scrollBar.Value = this.FirstVisibleMenuIndex;
                // The bar spans the item rows only, not the title row, and is placed against the
                // right edge of the block, level with the first item.
                this._scrollBar.Height = this._singleMenuHeight * (this.LastVisibleMenuIndex - this.FirstVisibleMenuIndex + 1);
                this._scrollBar.Left = this.Width / 2 + menuWidth / 2 - this._scrollBar.Width;
                this._scrollBar.Top = y + ((this.Title.Length > 0) ? this._singleMenuHeight : 0);
                this._scrollBar.Width = 35;
                this._scrollBar.Visible = true;
            }
            else
                this._scrollBar.Visible = false;
           
        }

        /// <summary>
        /// Wraps the measuring overload with a temporary Graphics from the control and disposes it
        /// afterwards.
        /// </summary>
        private void UpdateMenuSize()
        {
            // Create a graphics object to make measurements with
            Graphics grfx = this.CreateGraphics();

            // Reset the width/height
            this.UpdateMenuSize(grfx);

            // Dispose of the graphics instance
            grfx.Dispose();
        }

        /// <summary>
        /// Finds the widest item in the control's font; only a strictly wider item replaces the
        /// current one, so the first of equally wide items wins. The row height is that item's
        /// measured height plus 10, and the width is its measured width rounded up. With no items,
        /// both measurements are zero, giving a width of 0 and a 10-pixel row.
        /// </summary>
        private void UpdateMenuSize(Graphics g)
        {
            // Iterate through the available lines to find the longest 
            // line and use that size plus 10px for built in buffers 
            // for the other lines
            SizeF largestString = new SizeF(0, 0);
            for (int i = 0; i < this._menuTexts.Count; i++)
            {
                SizeF currentString = g.MeasureString(this._menuTexts[i], this.Font);

                // See if the current string is longer
                if (currentString.Width > largestString.Width)
                {
                    largestString = currentString;
                }
            }
            // Make sure there is extra room in the menu area
            this._menuWidth = (int)Math.Ceiling(largestString.Width);
            this._singleMenuHeight = (int)Math.Ceiling(largestString.Height) + 10;
        }

        /// <summary>
        /// Order matters: sizes must be measured before the visible range is computed from the row
        /// height, and the range must be known before ScrollIsRequired decides whether the scroll
        /// bar needs a range.
        /// </summary>
        private void UpdateMenu()
        {
            this.UpdateMenuSize();

            this.InitRowIndexes();

            SetScrollBarValues();

            this.Invalidate();
        }

        /// <summary>
        /// Starts the view at row 0 (the setter fills in the last row) and selects row 0, or sets
        /// both to -1 when the list is empty. MenuSelected is not raised.
        /// </summary>
        private void InitRowIndexes()
        {
            if (this._menuTexts.Count > 0)
            {
                this.FirstVisibleMenuIndex = 0;
                this._selectedIndex = 0;
            }
            else
            {
                this.FirstVisibleMenuIndex = -1;
                this._selectedIndex = -1;
            }
        }

        /// <summary>
        /// Rebuilds the same centred layout as DrawMenu and walks the visible rows from the top,
        /// returning the index of the row whose full-height rectangle contains the point, or -1.
        /// The rectangles cover the text width only, so clicks on the scroll bar, the title row or
        /// outside the block miss. The 10-pixel gap under each drawn box counts as part of its row.
        /// </summary>
        private int MenuHitTest(int x, int y)
        {
            int hitIdx = -1;
            // Calculate the width of the rectangle
            int menuWidth = this._menuWidth + (this.ScrollIsRequired() ? this._scrollBar.Width : 0);

            // Calculate the height of the rectangle
            int menuHeight = (this._singleMenuHeight * (this.LastVisibleMenuIndex - this.FirstVisibleMenuIndex + 1)) +
                                (this.Title.Length > 0 ? this._singleMenuHeight : 0);

            // Determine the y coordinate of the rectangle
            int mi_y = (this.Height / 2) - (menuHeight / 2);

            // Determine the x coordinate of the rectangle
            int mi_x = (this.Width / 2) - (menuWidth / 2);

            // Rectangle to draw each text item in
            // Create our text string rectangle
            Rectangle textRect = new Rectangle(mi_x, mi_y, this._menuWidth, this._singleMenuHeight);

            // The menu might have a title so adjust the rectangle
            if (this.Title.Length > 0)
            {
                // Increment the rectangle
                textRect.Y += this._singleMenuHeight;
            }

            // Iterate through the visible items
            for (int i = this.FirstVisibleMenuIndex; i <= this.LastVisibleMenuIndex; i++)
            {
                // Check if the point resides inside the current item
                if (textRect.Contains(x, y))
                {
                    // Set the menu selection
                    hitIdx = i;
                    break;
                }
                else
                {
                    // Increment the rectangle
                    textRect.Y += this._singleMenuHeight;
                }
            }


            return hitIdx;
        }

        /// <summary>
        /// Scrolling is needed when there are more items than visible rows; for example, 10 items
        /// with rows 0 to 4 visible gives 10 &gt; 5, so true.
        /// </summary>
        private bool ScrollIsRequired()
        {
            bool required = false;

            if (this._menuTexts.Count > (this.LastVisibleMenuIndex - this.FirstVisibleMenuIndex + 1))
            {
                required = true;
            }

            return required;
        }

        /// <summary>
        /// Runs only when scrolling is needed; otherwise the range is left as it was and DrawMenu
        /// hides the bar.
        /// </summary>
        private void SetScrollBarValues()
        {
            if (this.ScrollIsRequired())
            {
                // Value is zeroed before Maximum is lowered, so it stays inside the allowed range
                // while the new Maximum is written.
                this._scrollBar.Value = 0;
                this._scrollBar.Maximum = 0;
                if (this._menuTexts.Count > 0)
                {
                    // Maximum is the last item index. A scroll bar lets the user reach only
                    // Maximum minus LargeChange plus 1, so with 10 items and 5 visible rows the
                    // highest value is 5, which shows rows 5 to 9.
                    this._scrollBar.Maximum = this._menuTexts.Count - 1;
                }
                if (this.SelectedIndex >= 0)
                {
                    // UpdateMenu has just reset the selection to 0, so this puts the bar at the
                    // top.
                    this._scrollBar.Value = this.SelectedIndex;
                }
                this._scrollBar.LargeChange = this.LastVisibleMenuIndex - this.FirstVisibleMenuIndex + 1;
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the settings for one column: header texts for a table and a detail view, the mapping
    /// name, width, edit type, whether the selection is highlighted, and optional callbacks, format
    /// string and dependent attribute list. The class only stores these values; the constructor
    /// overloads differ in which fields they set.
    /// </summary>
    public class ColumnStyle
    {
        #region "type defs"

        /// <summary>
        /// Callbacks supplied by the caller produce a cell's text, or its list of name/value pairs,
        /// from row and column indexes. This class only stores them.
        /// </summary>
        public delegate string CellTextDelegate(int rowIndex, int colIndex);
        public delegate List<NamedValue> CellListDelegate(int rowIndex, int colIndex);

        #endregion

        #region "public fields"

        /// <summary>
        /// Constructors that take a width but no detail header set DetailHeaderText to an empty
        /// string. Those that take a detail header but no table header set TableHeaderText to empty
        /// and Width to 0.
        /// </summary>
        public string TableHeaderText;
        public string DetailHeaderText;
        public string MappingName;
        public int Width;
        public HMIEditType EditType;
        public bool HighlightSelection = true;
        public CellTextDelegate TextDelegate = null;
        public CellListDelegate ListDelegate = null;
        /// <summary>
        /// Only the overloads with a formatString parameter set this; all others leave it null.
        /// </summary>
        public string FormatString = null;
        /// <summary>
        /// Stays null unless an overload with a dependentTableAttributes parameter is used. The
        /// list reference is stored as passed, so later changes to that list are seen here.
        /// </summary>
        public List<string> DependentTableAttributes = null;

        #endregion

        #region "ctors"

        /// <summary>
        /// Table overload: table header, width and text callback; no detail header, list callback
        /// or format string.
        /// </summary>
        public ColumnStyle(
            string tableHeaderText,
            string mappingName,
            int width,
            HMIEditType editType,
            CellTextDelegate textDelegate)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = "";
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = textDelegate;
            this.ListDelegate = null;
            this.FormatString = null;
        }


        public ColumnStyle(
            string tableHeaderText,
            string mappingName,
            int width,
            HMIEditType editType,
            CellTextDelegate textDelegate,
            List<string> dependentTableAttributes)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = "";
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = textDelegate;
            this.ListDelegate = null;
            this.FormatString = null;
            this.DependentTableAttributes = dependentTableAttributes;
        }

        /// <summary>
        /// Table overloads are told apart from the detail ones by the int width parameter; here the
        /// format string follows the width.
        /// </summary>
        public ColumnStyle(
            string tableHeaderText,
            string mappingName,
            int width,
            string formatString,
            HMIEditType editType)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = "";
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = null;
            this.ListDelegate = null;
            this.FormatString = formatString;
        }

        public ColumnStyle(
            string tableHeaderText,
            string mappingName,
            int width,
            HMIEditType editType)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = "";
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = null;
            this.ListDelegate = null;
            this.FormatString = null;
        }


        /// <summary>
        /// Detail overloads start here; they take no width and store Width as 0.
        /// </summary>
        public ColumnStyle(
            string detailHeaderText,
            string mappingName,
            HMIEditType editType,
            CellTextDelegate textDelegate)
        {
            this.TableHeaderText = "";
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = 0;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = textDelegate;
            this.ListDelegate = null;
            this.FormatString = null;
        }

        public ColumnStyle(
            string detailHeaderText,
            string mappingName,
            HMIEditType editType,
            CellTextDelegate textDelegate,
            List<string> dependentTableAttributes)
        {
            this.TableHeaderText = "";
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = 0;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = textDelegate;
            this.ListDelegate = null;
            this.FormatString = null;
            this.DependentTableAttributes = dependentTableAttributes;
        }

        /// <summary>
        /// Stores both the text callback and the list callback for a detail field.
        /// </summary>
        public ColumnStyle(
            string detailHeaderText,
            string mappingName,
            HMIEditType editType,
            CellTextDelegate textDelegate,
            CellListDelegate listDelegate)
        {
            this.TableHeaderText = "";
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = 0;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = textDelegate;
            this.ListDelegate = listDelegate;
            this.FormatString = null;
        }

        public ColumnStyle(
            string detailHeaderText,
            string mappingName,
            HMIEditType editType,
            CellTextDelegate textDelegate,
            CellListDelegate listDelegate,
            List<string> dependentTableAttributes)
        {
            this.TableHeaderText = "";
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = 0;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = textDelegate;
            this.ListDelegate = listDelegate;
            this.FormatString = null;
            this.DependentTableAttributes = dependentTableAttributes;
        }

        public ColumnStyle(
            string detailHeaderText,
            string mappingName,
            string formatString,
            HMIEditType editType)
        {
            this.TableHeaderText = "";
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = 0;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = null;
            this.ListDelegate = null;
            this.FormatString = formatString;
        }

        public ColumnStyle(
            string detailHeaderText,
            string mappingName,
            HMIEditType editType)
        {
            this.TableHeaderText = "";
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = 0;
            this.EditType = editType;
            this.HighlightSelection = true;
            this.TextDelegate = null;
            this.ListDelegate = null;
            this.FormatString = null;
        }

        /// <summary>
        /// These overloads set both header texts, the width and HighlightSelection from their
        /// arguments. Every earlier overload forces HighlightSelection to true.
        /// </summary>
        public ColumnStyle(
            string tableHeaderText,
            string detailHeaderText,
            string mappingName,
            int width,
            HMIEditType editType,
            bool highlightSelection,
            CellTextDelegate textDelegate)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = highlightSelection;
            this.TextDelegate = textDelegate;
            this.ListDelegate = null;
            this.FormatString = null;

        }

        public ColumnStyle(
            string tableHeaderText,
            string detailHeaderText,
            string mappingName,
            int width,
            HMIEditType editType,
            bool highlightSelection,
            CellTextDelegate textDelegate,
            List<string> dependentTableAttributes)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = highlightSelection;
            this.TextDelegate = textDelegate;
            this.ListDelegate = null;
            this.FormatString = null;
            this.DependentTableAttributes = dependentTableAttributes;

        }

        public ColumnStyle(
            string tableHeaderText,
            string detailHeaderText,
            string mappingName,
            int width,
            HMIEditType editType,
            bool highlightSelection,
            CellTextDelegate textDelegate,
            CellListDelegate listDelegate)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = highlightSelection;
            this.TextDelegate = textDelegate;
            this.ListDelegate = listDelegate;
            this.FormatString = null;

        }


        public ColumnStyle(
            string tableHeaderText,
            string detailHeaderText,
            string mappingName,
            int width,
            HMIEditType editType,
            bool highlightSelection,
            CellTextDelegate textDelegate,
            CellListDelegate listDelegate,
            List<string> dependentTableAttributes)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = highlightSelection;
            this.TextDelegate = textDelegate;
            this.ListDelegate = listDelegate;
            this.FormatString = null;
            this.DependentTableAttributes = dependentTableAttributes;
        }

        public ColumnStyle(
            string tableHeaderText,
            string detailHeaderText,
            string mappingName,
            int width,
            HMIEditType editType,
            bool highlightSelection)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = highlightSelection;
            this.TextDelegate = null;
            this.ListDelegate = null;
            this.FormatString = null;
        }

        public ColumnStyle(
            string tableHeaderText,
            string detailHeaderText,
            string mappingName,
            int width,
            string formatString,
            HMIEditType editType,
            bool highlightSelection)
        {
            this.TableHeaderText = tableHeaderText;
            this.DetailHeaderText = detailHeaderText;
            this.MappingName = mappingName;
            this.Width = width;
            this.EditType = editType;
            this.HighlightSelection = highlightSelection;
            this.TextDelegate = null;
            this.ListDelegate = null;
            this.FormatString = formatString;
        }
        #endregion
    }

    /// <summary>
    /// Pairs a name with a value of any type. As a struct it is copied on assignment, so changing
    /// Name or Value on a copy, such as one read from a List&lt;NamedValue&gt;, leaves the stored
    /// item unchanged.
    /// </summary>
    public struct NamedValue
    {
        private string _name;
        private object _value;

        public NamedValue(string name, object value)
        {
            this._name = name;
            this._value = value;
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public object Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
    }

    /// <summary>
    /// All members are static, and the static constructor loads the file once, before the class is
    /// first used.
    /// </summary>
    public class HMISettings
    {
        #region Static constructor

        /// <summary>
        /// Reads every applicationSettings element anywhere in the file and adds each child's key
        /// and value attributes, skipping comment nodes. A missing file leaves the collection
        /// empty, so every property returns its default. A child lacking either attribute, or a
        /// malformed file, throws here; as this is a type initializer, every later use of the class
        /// then fails with TypeInitializationException.
        /// </summary>
        static HMISettings()
        {
            _settings = new NameValueCollection();
            // The file is looked up next to the executable, not in the working directory.
            _settingsPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, SETTINGS_DATAFILE_NAME);
        
            if (File.Exists(_settingsPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, DTDs and other external references named in the file are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(_settingsPath);
                XmlNodeList nodeList = xmlDoc.GetElementsByTagName(APP_SETTINGS_KEY);
                XmlNode node;
                foreach (XmlNode childnode in nodeList)
                {
                    node = childnode;

                    foreach (XmlNode childnode1 in node.ChildNodes)
                    {
                        if (childnode1.Name != "#comment")
                        {
                            // NameValueCollection.Add keeps duplicates: a key listed twice reads
                            // back as both values joined by a comma, such as "30,60". That text
                            // then fails to parse, and the property returns its default.
                            _settings.Add(childnode1.Attributes[INI_KEY].Value,
                                                childnode1.Attributes[INI_VALUE].Value);
                        }
                    }
                }
            }
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Overwrites the settings file with every key currently held, one add element per key
        /// under configuration/applicationSettings, in collection order. Property setters change
        /// only memory, so this must be called for changes to survive a restart. Comments and other
        /// elements in the previous file are not kept.
        /// </summary>
        public static void Update()
        {
            // Creates or truncates the file and writes UTF-8; the old content is replaced, not
            // merged.
            XmlTextWriter writer = new XmlTextWriter(_settingsPath, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("configuration");
            writer.WriteStartElement("applicationSettings");
            // Get(i) joins multiple values for one key with commas, so duplicates loaded from the
            // file are written back as a single combined value.
            for (int i = 0; i < _settings.Count; i++)
            {
                writer.WriteStartElement("add");
                writer.WriteStartAttribute("key", string.Empty);
                // Key and value text are written into the attributes with XML escaping applied.
                writer.WriteString(_settings.GetKey(i));
                writer.WriteEndAttribute();
                writer.WriteStartAttribute("value", string.Empty);
                writer.WriteString(_settings.Get(i));
                writer.WriteEndAttribute();
                writer.WriteEndElement();
            }
            // Closes applicationSettings, then configuration; Close flushes the text to the file.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();
        }


        #endregion

        #region Constants

        private const string SETTINGS_DATAFILE_NAME = "HMISettings.xml";

        private const string INI_KEY = "key";
        private const string INI_VALUE = "value";

        /// <summary>
        /// Update writes literal element and attribute names equal to these constants, so a file
        /// written by Update loads back with the same keys.
        /// </summary>
        private const string APP_SETTINGS_KEY = "applicationSettings";

        #endregion

        #region Static members

        /// <summary>
        /// Every setting is held as text, and the properties parse it again on each read.
        /// </summary>
        private static NameValueCollection _settings;
        private static string _settingsPath;

        #endregion

        #region Static properties

        /// <summary>
        /// Each property follows the same pattern: the getter returns a fixed default when the key
        /// is absent or its text doesn't parse, and the setter stores ToString of the value in
        /// memory. Example: no entry gives 60, "45" gives 45, "abc" gives 60. Values are not
        /// range-checked, so 0 or negative numbers come back as stored.
        /// </summary>
        public static int ReconnectionCheckFrequencyS
        {
            get
            {
                int value = 60;

                string tempValue = _settings.Get("ReconnectionCheckFrequencyS");
                if (tempValue != null)
                {
                    try
                    {
                        // int.Parse uses the current culture. Any exception, including overflow
                        // for text beyond the int range, is swallowed and the default kept.
                        value = int.Parse(tempValue);
                    }
                    catch { }
                }

                return value;
            }
            set
            {
                _settings.Set("ReconnectionCheckFrequencyS", value.ToString());
            }
        }

        public static int MaxLogFileSizeKB
        {
            get
            {
                // Default 1024 when the key is absent or unparsable.
                int value = 1024;

                string tempValue = _settings.Get("MaxLogFileSizeKB");
                if (tempValue != null)
                {
                    try
                    {
                        value = int.Parse(tempValue);
                    }
                    catch { }
                }

                return value;
            }
            set
            {
                _settings.Set("MaxLogFileSizeKB", value.ToString());
            }
        }

        public static int EventLoggerLevel
        {
            get
            {
                // Default 0 when the key is absent or unparsable.
                int value = 0;

                string tempValue = _settings.Get("EventLoggerLevel");
                if (tempValue != null)
                {
                    try
                    {
                        value = int.Parse(tempValue);
                    }
                    catch { }
                }

                return value;
            }
            set
            {
                _settings.Set("EventLoggerLevel", value.ToString());
            }
        }

        public static bool RealtimeChromAutoYAxisScale
        {
            get
            {
                bool value = true;

                string tempValue = _settings.Get("RealtimeChromAutoYAxisScale");
                if (tempValue != null)
                {
                    try
                    {
                        // bool.Parse accepts True or False in any letter case, with surrounding
                        // whitespace; other text, such as 1 or yes, keeps the default of true.
                        value = bool.Parse(tempValue);
                    }
                    catch { }
                }

                return value;
            }
            set
            {
                // Stored as True or False, which bool.Parse reads back.
                _settings.Set("RealtimeChromAutoYAxisScale", value.ToString());
            }
        }

        public static float RealtimeChromYAxisMinV
        {
            get
            {
                float value = 0;

                string tempValue = _settings.Get("RealtimeChromYAxisMinV");
                if (tempValue != null)
                {
                    try
                    {
                        // float.Parse and float.ToString both follow the current culture. A value
                        // written under one regional setting, like 0,5, may not parse under
                        // another, and then the default of 0 is returned.
                        value = float.Parse(tempValue);
                    }
                    catch { }
                }

                return value;
            }
            set
            {
                _settings.Set("RealtimeChromYAxisMinV", value.ToString());
            }
        }

        public static float RealtimeChromYAxisMaxV
        {
            get
            {
                // The default upper bound is 1; nothing here keeps it above
                // RealtimeChromYAxisMinV.
                float value = 1;

                string tempValue = _settings.Get("RealtimeChromYAxisMaxV");
                if (tempValue != null)
                {
                    try
                    {
                        value = float.Parse(tempValue);
                    }
                    catch { }
                }

                return value;
            }
            set
            {
                _settings.Set("RealtimeChromYAxisMaxV", value.ToString());
            }
        }

        public static int RealtimeChromDisplayTimeS
        {
            get
            {
                // Default 60 when the key is absent or unparsable.
                int value = 60;

                string tempValue = _settings.Get("RealtimeChromDisplayTimeS");
                if (tempValue != null)
                {
                    try
                    {
                        value = int.Parse(tempValue);
                    }
                    catch { }
                }

                return value;
            }
            set
            {
                _settings.Set("RealtimeChromDisplayTimeS", value.ToString());
            }
        }

        public static bool LogRealtimeChromOnWorkstation
        {
            get
            {
                // Default false, unlike RealtimeChromAutoYAxisScale, which defaults to true.
                bool value = false;

                string tempValue = _settings.Get("LogRealtimeChromOnWorkstation");
                if (tempValue != null)
                {
                    try
                    {
                        value = bool.Parse(tempValue);
                    }
                    catch { }
                }

                return value;
            }
            set
            {
                _settings.Set("LogRealtimeChromOnWorkstation", value.ToString());
            }
        }

        #endregion
    }

   
}
