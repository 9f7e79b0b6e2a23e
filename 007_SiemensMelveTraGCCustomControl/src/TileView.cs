/*
 * Hosts a set of tile controls in a grid that fills the area below a toolbar. The user can pick
 * the grid's style, choose which tiles are shown, and maximize or restore a single tile. Init
 * builds both panels and every toolbar button once; the constructors call it first because setting
 * Style and Title reaches into the grid and title button it creates. Maximize saves each tile's
 * visibility, by collection index, in _lastVisibilityList. Restore writes that list back only
 * while exactly one tile is visible and the tile count is unchanged. Tile double-clicks and the
 * two context menus route into these same methods.
 */
namespace Siemens.MelveTra.GC.CustomControl
{
    using System.Runtime.CompilerServices;
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Collections.Generic;

    public class TileView : Control
    {
        /// <summary>
        /// Starts empty, so Init keeps the title button hidden until a non-empty title is set.
        /// Setting the empty string again is ignored by the Title setter's change check.
        /// </summary>
        private string _title = string.Empty;
        private bool _showGridStyleButtons = true;
        private bool _showSelectionButton = true;
        /// <summary>
        /// Defaults to false, so the Select Type button starts hidden while the Select button and
        /// grid style buttons start visible.
        /// </summary>
        private bool _showTypeSelectionButton;
        private FlowLayout _toolBar;
        private GridLayout _grid;
        /// <summary>
        /// Backing delegates for TileControlAdded and TileControlRemoved. The event accessors
        /// combine into them, and Add, Remove and RemoveAll invoke them directly after a null
        /// check.
        /// </summary>
        private EventHandler<TileControlEventArgs> TileControlAddedHandler;
        private EventHandler<TileControlEventArgs> TileControlRemovedHandler;
        private ImageButton _btnTitle;
        private ImageButton _btnSelection;
        private ContextMenu _cmSelection;
        private ImageButton _btnTypeSelection;
        private ContextMenu _cmTypeSelection;
        private DrawingButton _btnGridButton;
        private DrawingButton _btnHorizontalButton;
        private DrawingButton _btnVerticalButton;
        /// <summary>
        /// Visibility of each tile, by index in the grid's collection, saved by Maximize just
        /// before it hides the other tiles. Restore replays it only when its length still equals
        /// the tile count.
        /// </summary>
        private List<bool> _lastVisibilityList;
    
        /// <summary>
        /// Init must run first, because setting the grid style and Title dereferences the grid and
        /// title button that Init creates.
        /// </summary>
        public TileView(DrawingButtonStyle style, string title)
        {
            Init();
            _grid.Style = style;
            Title = title;
        }

        public TileView(DrawingButtonStyle style)
        {
            Init();
            _grid.Style = style;
        }

        public TileView(string title)
        {
            Init();
            Title = title;
        }

        public TileView()
        {
            Init();
        }

        /// <summary>
        /// Ignores a control already in the grid, so a repeated Add neither subscribes twice to
        /// DoubleClick nor raises TileControlAdded again. Passing false for updateLayout lets a
        /// caller add several tiles and then lay out once with Update.
        /// </summary>
        public virtual void Add(Control control, bool updateLayout)
        {
            if (!_grid.Controls.Contains(control))
            {
                control.DoubleClick += Control_DoubleClick;
                _grid.Controls.Add(control);
                if (updateLayout)
                {
                    _grid.UpdateLayout();
                }
                if (TileControlAddedHandler != null)
                {
                    TileControlAddedHandler(this, new TileControlEventArgs(control));
                }
            }
        }

        /// <summary>
        /// Mirror of Add: only a control currently in the grid is unsubscribed, removed and
        /// reported, and the event fires after the removal.
        /// </summary>
        public virtual void Remove(Control control, bool updateLayout)
        {
            if (_grid.Controls.Contains(control))
            {
                control.DoubleClick -= Control_DoubleClick;
                _grid.Controls.Remove(control);
                if (updateLayout)
                {
                    _grid.UpdateLayout();
                }
                if (TileControlRemovedHandler != null)
                {
                    TileControlRemovedHandler(this, new TileControlEventArgs(control));
                }
            }
        }

        /// <summary>
        /// Each tile is unsubscribed and reported while it is still in the grid. The collection is
        /// cleared only after the loop, because removing during the foreach would change the
        /// collection being enumerated. No layout pass is made here.
        /// </summary>
        public virtual void RemoveAll()
        {
            foreach (Control control in _grid.Controls)
            {
                control.DoubleClick -= Control_DoubleClick;
                if (TileControlRemovedHandler != null)
                {
                    TileControlRemovedHandler(this, new TileControlEventArgs(control));
                }
            }
            _grid.Controls.Clear();
        }

        public virtual void Show(Control control)
        {
            // Acts only on a hidden tile that belongs to this view; for any other control it does
            // nothing.
            if (!control.Visible && _grid.Controls.Contains(control))
            {
                control.Visible = true;
                _grid.UpdateLayout();
            }
        }

        public virtual void Hide(Control control)
        {
            if (control.Visible && _grid.Controls.Contains(control))
            {
                control.Visible = false;
                // When hiding leaves a single tile, the hidden tile is shown again just long
                // enough for Maximize to record it as visible; Maximize then hides it along with
                // all others but the survivor. Example: with B and C visible, Hide(C) records both
                // B and C as visible and leaves only B shown, so a double-click on B brings C
                // back. Hiding the last visible tile gives a count of zero and takes the plain
                // layout path.
                var count = VisibleCount;
                if (count == 1)
                {
                    var firstControl = FirstVisibleControl;
                    control.Visible = true;
                    Maximize(firstControl);
                }
                else
                {
                    _grid.UpdateLayout();
                }
            }
        }

        public virtual void Maximize(Control control)
        {
            if (_grid.Controls.Contains(control))
            {
                // Skips the case where the target is already the only visible tile, or the only
                // tile. Repeated maximizes therefore do not overwrite the saved snapshot with a
                // state in which only the target is visible.
                if (!((_grid.Controls.Count == 1 || VisibleCount == 1) && control.Visible))
                {
                    // The snapshot is taken in collection order before any tile is hidden, and it
                    // covers every tile, including the target. A hidden target is made visible as
                    // well.
                    _lastVisibilityList = new List<bool>(_grid.Controls.Count);
                    foreach (Control item in _grid.Controls)
                    {
                        _lastVisibilityList.Add(item.Visible);
                        if (control != item)
                        {
                            item.Visible = false;
                        }
                    }
                    control.Visible = true;
                    _grid.UpdateLayout();
                }
            }
        }

        public virtual void Restore(Control control)
        {
            // Restores only from the maximized state: the view must hold more than one tile, the
            // given tile must be visible and be the only visible one, and the snapshot's length
            // must match the current tile count. Values are applied by index, so they map to tiles
            // by their position in the collection.
            if (_grid.Controls.Contains(control) && _grid.Controls.Count > 1 && control.Visible && VisibleCount == 1 && _lastVisibilityList != null && _lastVisibilityList.Count == _grid.Controls.Count)
            {
                for (var i = 0; i < _lastVisibilityList.Count; i++)
                {
                    _grid.Controls[i].Visible = _lastVisibilityList[i];
                }
                _grid.UpdateLayout();
            }
        }

        /// <summary>
        /// A double-click toggles between maximized and tiled. With two or more tiles showing, it
        /// maximizes the clicked one; with one showing, it restores the saved layout if a snapshot
        /// of matching length exists. A view that holds a single tile ignores double-clicks.
        /// </summary>
        protected virtual void OnTileControlDoubleClick(Control control)
        {
            if (_grid.Controls.Count > 1)
            {
                var count = VisibleCount;
                if (count > 1)
                {
                    Maximize(control);
                }
                else if (_lastVisibilityList != null && _lastVisibilityList.Count == _grid.Controls.Count)
                {
                    Restore(control);
                }
            }
        }

        /// <summary>
        /// Toggles one tile from the Select menu. When the toggle hides a tile and leaves one
        /// visible, the same show-then-Maximize step as in Hide records the state before the
        /// toggle, so a double-click can bring it back.
        /// </summary>
        protected virtual void OnSelection(Control control)
        {
            control.Visible = !control.Visible;
            var count = VisibleCount;
            if (count == 1)
            {
                var visibleControl = FirstVisibleControl;
                control.Visible = true;
                Maximize(visibleControl);
            }
            else
            {
                _grid.UpdateLayout();
            }
        }

        /// <summary>
        /// Sets every tile whose Text equals text, so tiles sharing a caption change together. No
        /// snapshot is taken, and the grid is always laid out again.
        /// </summary>
        public virtual void OnSelection(string text, bool visible)
        {
            foreach (Control control in _grid.Controls)
            {
                if (control.Text == text)
                {
                    control.Visible = visible;
                }
            }
            _grid.UpdateLayout();
        }

        /// <summary>
        /// Tiles are grouped by their Tag read as a string. A tile whose Tag is not a string yields
        /// null, so it matches a null typeName.
        /// </summary>
        public virtual void OnTypeSelection(string typeName, bool visible)
        {
            foreach (Control control in _grid.Controls)
            {
                var typeNameString = control.Tag as string;
                if (typeNameString == typeName)
                {
                    control.Visible = visible;
                }
            }
            _grid.UpdateLayout();
        }

        public virtual void ShowAll()
        {
            foreach (Control control in _grid.Controls)
            {
                control.Visible = true;
            }
            _grid.UpdateLayout();
        }

        /// <summary>
        /// Only clears Visible on each tile; no layout pass is made here.
        /// </summary>
        public virtual void HideAll()
        {
            foreach (Control control in _grid.Controls)
            {
                control.Visible = false;
            }
        }

        /// <summary>
        /// Has the same signature as Control.Update, so it hides that method for calls made through
        /// a TileView reference; a call through a Control reference still reaches the base method.
        /// It repaints the title and lays out the toolbar and the grid.
        /// </summary>
        public void Update()
        {
            _btnTitle.Invalidate();
            ToolBar.UpdateLayout();
            Grid.UpdateLayout();
        }

        /// <summary>
        /// Returns the grid's own collection. Adding or removing through it bypasses Add and
        /// Remove, so no DoubleClick hook is made and no TileControlAdded or TileControlRemoved
        /// event is raised.
        /// </summary>
        public ControlCollection TileControls
        {
            get
            {
                return _grid.Controls;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // Acts only on a new value. A null or empty title hides the title button; any
                // other text shows and repaints it. Either way, the toolbar is laid out again.
                if (_title != value)
                {
                    _title = value;
                    _btnTitle.Text = _title;
                    if (string.IsNullOrEmpty(_title))
                    {
                        _btnTitle.Visible = false;
                    }
                    else
                    {
                        _btnTitle.Visible = true;
                        _btnTitle.Invalidate();
                    }
                    _toolBar.UpdateLayout();
                }
            }
        }

        public bool ShowGridStyleButtons
        {
            get 
            { 
                return _showGridStyleButtons; 
            }
            set
            {
                // The grid, horizontal and vertical style buttons are shown or hidden together.
                if (_showGridStyleButtons != value)
                {
                    _showGridStyleButtons = value;
                    if (_btnGridButton != null)
                    {
                        _btnGridButton.Visible = _showGridStyleButtons;
                        _btnHorizontalButton.Visible = _showGridStyleButtons;
                        _btnVerticalButton.Visible = _showGridStyleButtons;
                    }
                    _toolBar.UpdateLayout();
                }
            }
        }

        public bool ShowSelectionButton
        {
            get 
            { 
                return _showSelectionButton; 
            }
            set
            {
                if (_showSelectionButton != value)
                {
                    _showSelectionButton = value;
                    if (_btnSelection != null)
                    {
                        _btnSelection.Visible = _showSelectionButton;
                    }
                    _toolBar.UpdateLayout();
                }
            }
        }

        public bool ShowTypeSelectionButton
        {
            get
            {
                return _showTypeSelectionButton;
            }
            set
            {
                if (_showTypeSelectionButton != value)
                {
                    _showTypeSelectionButton = value;
                    if (_btnTypeSelection != null)
                    {
                        _btnTypeSelection.Visible = _showTypeSelectionButton;
                    }
                    _toolBar.UpdateLayout();
                }
            }
        }

        public FlowLayout ToolBar
        { 
            get 
            { 
                return _toolBar; 
            } 
        }
        
        public GridLayout Grid 
        { 
            get 
            { 
                return _grid; 
            } 
        }

        /// <summary>
        /// Number of tiles whose Visible reads true. Hide, OnSelection, Maximize, Restore and the
        /// double-click handler branch on whether this number is one.
        /// </summary>
        protected int VisibleCount
        {
            get
            {
                int count = 0;
                foreach (Control control in _grid.Controls)
                {
                    count += (control.Visible) ? 1 : 0;
                }
                return count;
            }
        }

        /// <summary>
        /// First visible tile in collection order, or null when none is visible.
        /// </summary>
        public Control FirstVisibleControl
        {
            get
            {
                Control control = null;
                foreach (Control item in _grid.Controls)
                {
                    if (item.Visible)
                    {
                        control = item;
                        break;
                    }
                }
                return control;
            }
        }

        /// <summary>
        /// Init returns at once when a constructor has already run it; the toolbar is laid out
        /// again now that the handle exists.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Init();
            _toolBar.UpdateLayout();
        }

        /// <summary>
        /// Left empty, so the view paints no background of its own; the docked toolbar and grid
        /// cover its area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Every tile is invalidated so that it repaints after the view changes size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_grid != null)
            {
                foreach (Control child in _grid.Controls)
                {
                    child.Invalidate();
                }
            }
        }

        public event EventHandler<TileControlEventArgs> TileControlAdded
        {
            // MethodImplOptions.Synchronized locks on the instance, so concurrent subscribe and
            // unsubscribe calls cannot lose a handler while the delegate is being combined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                TileControlAddedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                TileControlAddedHandler -= value;
            }
        }

        public event EventHandler<TileControlEventArgs> TileControlRemoved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                TileControlRemovedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                TileControlRemovedHandler -= value;
            }
        }

        private void Grid_Click(object sender, EventArgs e)
        {
            _grid.Style = DrawingButtonStyle.GridTile;
        }

        /// <summary>
        /// The Return key on a focused style button acts like a click, unless an earlier handler
        /// has already marked the key handled.
        /// </summary>
        private void GridButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && e.KeyCode == Keys.Return)
            {
                _grid.Style = DrawingButtonStyle.GridTile;
            }
        }

        private void Horizontal_Click(object sender, EventArgs e)
        {
            _grid.Style = DrawingButtonStyle.HorizontalTile;
        }

        private void Horizontal_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && e.KeyCode == Keys.Return)
            {
                _grid.Style = DrawingButtonStyle.HorizontalTile;
            }
        }

        private void Vertical_Click(object sender, EventArgs e)
        {
            _grid.Style = DrawingButtonStyle.VerticalTile;
        }

        private void Vertical_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && e.KeyCode == Keys.Return)
            {
                _grid.Style = DrawingButtonStyle.VerticalTile;
            }
        }

        /// <summary>
        /// Rebuilds the menu from scratch each time it opens, so it always lists the current tiles.
        /// Each item carries its tile in Tag and is checked when that tile is visible. Clear drops
        /// the old items along with their Click subscriptions.
        /// </summary>
        private void _cmSelection_Popup(object sender, EventArgs e)
        {
            _cmSelection.MenuItems.Clear();
            foreach (Control control in _grid.Controls)
            {
                MenuItemEx menuItemEx = new MenuItemEx(control.Text);
                menuItemEx.Tag = control;
                menuItemEx.Checked = control.Visible;
                menuItemEx.Click += SelectionMenuItem_Click;
                _cmSelection.MenuItems.Add(menuItemEx);
            }
        }

        private void SelectionMenuItem_Click(object sender, EventArgs e)
        {
            var menuItemEx = sender as MenuItemEx;
            OnSelection(menuItemEx.Tag as Control);
        }

        /// <summary>
        /// Builds one item per distinct Tag string, in order of first appearance, and takes the
        /// checked state from the first tile of that type. Example: tiles tagged A, B, A with
        /// visibility true, false, false give A checked and B unchecked.
        /// </summary>
        private void _cmTypeSelection_Popup(object sender, EventArgs e)
        {
            _cmTypeSelection.MenuItems.Clear();
            var chosenSelectionsStrings = new List<string>();
            var chosenSelectionsBools = new List<bool>();

            foreach (Control control in _grid.Controls)
            {
                string typeName = control.Tag as string;
                if (!chosenSelectionsStrings.Contains(typeName))
                {
                    chosenSelectionsStrings.Add(typeName);
                    chosenSelectionsBools.Add(control.Visible);
                }
            }

            for (int i = 0; i < chosenSelectionsStrings.Count; i++)
            {
                var typeName = chosenSelectionsStrings[i];
                var menuItemEx = new MenuItemEx(typeName);
                menuItemEx.Checked = chosenSelectionsBools[i];
                menuItemEx.Click += TypeSelectionMenuItem_Click;
                _cmTypeSelection.MenuItems.Add(menuItemEx);
            }
        }

        /// <summary>
        /// Applies the opposite of the item's check mark to every tile of that type, so a checked
        /// type is hidden and an unchecked one is shown. The next Popup rebuilds the check marks.
        /// </summary>
        private void TypeSelectionMenuItem_Click(object sender, EventArgs e)
        {
            var menuItemEx = sender as MenuItemEx;
            OnTypeSelection(menuItemEx.Text, !menuItemEx.Checked);
        }

        private void _btnSelection_Click(object sender, EventArgs e)
        {
            // Opens the menu at the button's left edge, using the button's Bottom as the vertical
            // offset in the button's own coordinates.
            _cmSelection.Show(_btnSelection, new Point(0, _btnSelection.Bottom));
        }

        private void _btnSelection_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && e.KeyCode == Keys.Return)
            {
                _cmSelection.Show(_btnSelection, new Point(0, _btnSelection.Bottom));
            }
        }

        private void _btnTypeSelection_Click(object sender, EventArgs e)
        {
            _cmTypeSelection.Show(_btnTypeSelection, new Point(0, _btnTypeSelection.Bottom));
        }

        private void _btnTypeSelection_KeyDown(object sender, KeyEventArgs e)
        {
            if(!e.Handled && e.KeyCode == Keys.Return)
            {
                _cmTypeSelection.Show(_btnTypeSelection, new Point(0, _btnTypeSelection.Bottom));
            }
        }

        private void ShowAllButton_Click(object sender, EventArgs e)
        {
            ShowAll();
        }

        private void ShowAllButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && e.KeyCode == Keys.Return)
            {
                ShowAll();
            }
        }

        /// <summary>
        /// Same effect as HideAll followed by a grid layout pass.
        /// </summary>
        private void HideAllButton_Click(object sender, EventArgs e)
        {
            foreach (Control control in _grid.Controls)
            {
                control.Visible = false;
            }
            _grid.UpdateLayout();
        }

        private void HideAllButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && e.KeyCode == Keys.Return)
            {
                foreach (Control control in _grid.Controls)
                {
                    control.Visible = false;
                }
                _grid.UpdateLayout();
            }
        }

        private void Control_DoubleClick(object sender, EventArgs e)
        {
            OnTileControlDoubleClick(sender as Control);
        }

        /// <summary>
        /// Guarded by _toolBar being null, so only the first call builds anything; the constructors
        /// and OnHandleCreated both call it.
        /// </summary>
        private void Init()
        {
            if (_toolBar == null)
            {
                _toolBar = new FlowLayout();
                _grid = new GridLayout();
                _toolBar.Dock = DockStyle.Top;
                _grid.Dock = DockStyle.Fill;
                // The fill grid is added before the top toolbar. WinForms docks controls in
                // reverse z-order, so the later-added toolbar claims the top strip first and the
                // grid fills what remains.
                Controls.Add(_grid);
                Controls.Add(_toolBar);

                // Toolbar items appear in the order they are added here: the title, the three grid
                // style buttons, Select, Select Type, Show All and Hide All.
                _btnTitle = new ImageButton(Title);
                var font = new Font("Arial", 10.0f, FontStyle.Bold);
                _btnTitle.Font = font;
                _btnTitle.AutoButtonSizeMode = AutoImageButtonSizeMode.Horizontal;
                _btnTitle.IsUsedAsLabel = true;
                _toolBar.Controls.Add(_btnTitle);
                if (string.IsNullOrEmpty(Title))
                {
                    _btnTitle.Visible = false;
                }

                _btnGridButton = new DrawingButton(DrawingButtonStyle.GridTile);
                _btnHorizontalButton = new DrawingButton(DrawingButtonStyle.HorizontalTile);
                _btnVerticalButton = new DrawingButton(DrawingButtonStyle.VerticalTile);
                // Initial visibility follows the current flag; the ShowGridStyleButtons setter
                // keeps these three buttons in step afterwards.
                _btnGridButton.Visible = ShowGridStyleButtons;
                _btnGridButton.Click += Grid_Click;
                _btnGridButton.KeyDown += GridButton_KeyDown;
                _toolBar.Controls.Add(_btnGridButton);
                _btnHorizontalButton.Visible = ShowGridStyleButtons;
                _btnHorizontalButton.Click += Horizontal_Click;
                _btnHorizontalButton.KeyDown += Horizontal_KeyDown;
                _toolBar.Controls.Add(_btnHorizontalButton);
                _btnVerticalButton.Visible = ShowGridStyleButtons;
                _btnVerticalButton.Click += Vertical_Click;
                _btnVerticalButton.KeyDown += Vertical_KeyDown;
                _toolBar.Controls.Add(_btnVerticalButton);

                // The menus are not attached to the buttons. The buttons' Click and Return
                // handlers open them, and each menu's Popup handler fills in its items.
                _btnSelection = new ImageButton("Select");
                _btnSelection.Visible = _showSelectionButton;
                _btnSelection.AutoButtonSizeMode = AutoImageButtonSizeMode.Horizontal;
                _cmSelection = new ContextMenu();
                _btnSelection.Click += _btnSelection_Click;
                _btnSelection.KeyDown += _btnSelection_KeyDown;
                _cmSelection.Popup += _cmSelection_Popup;
                _toolBar.Controls.Add(_btnSelection);

                _btnTypeSelection = new ImageButton("Select Type");
                _btnTypeSelection.Visible = _showTypeSelectionButton;
                _btnTypeSelection.AutoButtonSizeMode = AutoImageButtonSizeMode.Horizontal;
                _cmTypeSelection = new ContextMenu();
                _btnTypeSelection.Click += _btnTypeSelection_Click;
                _btnTypeSelection.KeyDown += _btnTypeSelection_KeyDown;
                _cmTypeSelection.Popup += _cmTypeSelection_Popup;
                _toolBar.Controls.Add(_btnTypeSelection);

                // Show All and Hide All are held only in locals, because their handlers act on the
                // grid and nothing else refers to these buttons.
                var ShowAllButton = new ImageButton("Show All");
                ShowAllButton.AutoButtonSizeMode = AutoImageButtonSizeMode.Horizontal;
                ShowAllButton.Click += ShowAllButton_Click;
                ShowAllButton.KeyDown += ShowAllButton_KeyDown;
                _toolBar.Controls.Add(ShowAllButton);

                var HideAllButton = new ImageButton("Hide All");
                HideAllButton.AutoButtonSizeMode = AutoImageButtonSizeMode.Horizontal;
                HideAllButton.Click += HideAllButton_Click;
                HideAllButton.KeyDown += HideAllButton_KeyDown;
                _toolBar.Controls.Add(HideAllButton);
 
                _toolBar.UpdateLayout();
                _grid.BackColor = Color.White;
            }
        }
    }
}
