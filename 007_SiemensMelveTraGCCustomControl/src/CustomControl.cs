/*
 * Lays out child controls in a grid and draws an image button by hand, with a Graphics extension
 * that fills a rounded rectangle. GridLayout counts its visible children and picks a row and
 * column count from its style and fixed counts. It then places each visible child in a cell when
 * its handle is created, when it is resized and when its style changes. ImageButton keeps hover,
 * pressed and focus state, and on each paint builds an off-screen bitmap holding the background, a
 * color-keyed image and text, then copies it to the screen. Its background fill goes through
 * GraphicsExtension.DrawRoundedRectangle, and AutoResize resizes it when its text, image or size
 * mode changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Siemens.MelveTra.GC.ChartControl;



namespace Siemens.MelveTra.GC.CustomControl
{
    /// <summary>
    /// Scrollable panel that gives each visible child one equal cell. Hidden children take no cell
    /// and keep their bounds. GetGridRowsCols picks the grid shape and UpdateLayout places the
    /// children.
    /// </summary>
    public class GridLayout : Panel
    {
        DrawingButtonStyle _style;
        /// <summary>
        /// At most one of _fixedRows and _fixedCols is positive at a time, because each setter sets
        /// the other to zero when given a positive value.
        /// </summary>
        int _fixedRows;
        int _fixedCols;
        /// <summary>
        /// Smallest cell size. When the client area divided by the cell count comes out smaller,
        /// cells take this size and AutoScroll lets the user reach the overflow.
        /// </summary>
        int _minRowHeight = 100;
        int _minColumnWidth = 100;

        public GridLayout()
            :base()
        {
            _style = DrawingButtonStyle.GridTile;

            this.AutoScroll = true;
        }
        public GridLayout(DrawingButtonStyle style)
            :base()
        {
            _style = style;
            this.AutoScroll = true;
        }

        /// <summary>
        /// Works out one cell size from the client area minus padding, then walks the cells row by
        /// row. For each cell it asks GetVisibleIndex for the next visible child after the last one
        /// placed, so children fill the cells in Controls order. Nothing moves when GetGridRowsCols
        /// returns zero rows, which happens when no child is visible or the style is none of the
        /// three it handles.
        /// </summary>
        public void UpdateLayout()
        {
            int modeledRow;
            int modeledCol;
            GetGridRowsCols(out modeledRow, out modeledCol);

            if (modeledRow > 0)
            {
                int modeledClientWidth;
                int modeledColWidth;
                int modeledClientHeight;
                int modeledRowHeight;

                modeledClientWidth = this.ClientSize.Width - this.Padding.Horizontal;
                // Integer division. For example, a 400-pixel width with 3 columns gives 133 per
                // column, and the last column takes up the leftover pixel.
                modeledColWidth = modeledClientWidth / modeledCol;
                if (modeledColWidth < MinColumnWidth)
                {
                    modeledColWidth = MinColumnWidth;
                }
                SuspendLayout();
                // Child Left and Top are measured from the scrolled view, so the scroll is moved
                // back to the origin first. The computed offsets then land at the grid's real
                // positions.
                this.AutoScrollPosition = new Point(0, 0);
                bool saveAutoScroll = this.AutoScroll;
                // AutoScroll is saved and turned off while children are moved, and restored
                // afterwards. ResumeLayout(true) then runs the pending layout for the new child
                // bounds.
                this.AutoScroll = false;
                modeledClientHeight = this.ClientSize.Height - this.Padding.Vertical;
                modeledRowHeight = modeledClientHeight / modeledRow;
                if(modeledRowHeight<MinRowHeight)
                {
                    modeledRowHeight=MinRowHeight;

                }
                // Starts at -1 so the first search begins at index 0.
                int visibleIndex = -1;
                for (int row = 0; row < modeledRow; row++)
                {
                    for (int col = 0; col < modeledCol; col++)
                    {
                        // For example, with Controls [A visible, B hidden, C visible] the two
                        // calls return 0 and then 2, so B is skipped.
                        visibleIndex = GetVisibleIndex(visibleIndex + 1);
                        if (visibleIndex < 0)
                        {
                            // There are fewer visible children than cells. This break leaves the
                            // current row, and the check after the loop stops the remaining rows.
                            break;
                        }
                        Control cCurrent = this.Controls[visibleIndex];
                        // Cell origin plus panel padding plus the child's own margin. For column 2
                        // with 133-pixel cells, no padding and a margin of 1, Left is 267.
                        cCurrent.Left = col * modeledColWidth + this.Padding.Left + cCurrent.Margin.Left;
                        cCurrent.Top = row * modeledRowHeight + this.Padding.Top + cCurrent.Margin.Top;
                        // Every column but the last gets the plain cell width. The last column
                        // stretches to the client edge: 400 - 266 = 134, minus margins. When the
                        // minimum width makes the grid wider than the client area (5 columns of
                        // 100 in 400 pixels), the last column also keeps 100 and the panel
                        // scrolls.
                        if ((col < (modeledCol - 1)) || ((col + 1) * modeledColWidth > modeledClientWidth))
                        {
                            cCurrent.Width = modeledColWidth - cCurrent.Margin.Horizontal;
                        }
                        else
                        {
                            cCurrent.Width = modeledClientWidth - (col * modeledColWidth) - cCurrent.Margin.Horizontal;
                        }
                        // Rows follow the same rule as columns: the last row takes the remaining
                        // height unless the minimum height pushes the grid past the client area.
                        if ((row < (modeledRow - 1)) || ((row + 1) * modeledRowHeight > modeledClientHeight))
                        {
                            cCurrent.Height = modeledRowHeight - cCurrent.Margin.Vertical;
                        }
                        else
                        {
                            cCurrent.Height = modeledClientHeight - (row * modeledRowHeight) - cCurrent.Margin.Vertical;
                        }
                    }
                    if (visibleIndex < 0)
                    {
                        break;
                    }
                }
                this.AutoScroll = saveAutoScroll;
                ResumeLayout(true);
            }

        }

        public DrawingButtonStyle Style
        {
            get { return _style; }
            // Relayouts only when the style actually changes.
            set
            {
                if (_style != value)
                {
                    _style = value;
                    UpdateLayout();
                }
            }

        }

        /// <summary>
        /// Changing MinRowHeight or MinColumnWidth does not relayout. The new value applies on the
        /// next UpdateLayout.
        /// </summary>
        public int MinRowHeight
        {
            get { return _minRowHeight; }
            set { _minRowHeight = value; }
        }
        public int MinColumnWidth
        {
            get { return _minColumnWidth; }
            set { _minColumnWidth = value; }
        }

        public int FixedRows
        {
            get
            {
                return _fixedRows;
            }
            // A positive value clears FixedCols. Zero or a negative value leaves FixedCols as it
            // is. The panel is not relaid out here.
            set
            {
                _fixedRows = value;
                if (_fixedRows > 0)
                {
                    _fixedCols = 0;
                }
            }
        }

        public int FixedCols
        {
            get
            {
                return _fixedCols;
            }

            // Mirror of FixedRows: a positive value clears FixedRows, and the change shows on the
            // next UpdateLayout.
            set
            {

                _fixedCols = value;
                if (_fixedCols > 0)
                {
                    _fixedRows = 0;
                }
            }
        }

        /// <summary>
        /// Lays out once the handle exists, so ClientSize holds real dimensions.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateLayout();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();

        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // refresh all promoted button to avoid there garbage when 
            // scroll page use 
            foreach (Control c in this.Controls)
            {
                if (c.Visible)
                {
                    c.Invalidate();
                }

            }

        }

        /// <summary>
        /// Counts visible children and turns the count into a grid shape. Both outputs stay 0 when
        /// no child is visible.
        /// </summary>
        void GetGridRowsCols(out int rows, out int columns)
        {
            rows = 0;
            columns = 0;

            int visibleCount = 0;
            foreach (Control c in this.Controls)
            {
                visibleCount += c.Visible ? 1 : 0;
            }
            if (visibleCount <= 0)
            {
                return;
            }
            switch (Style)
            {
                case DrawingButtonStyle.GridTile:
                    if (FixedRows > 0)
                    {
                        rows = FixedRows;
                        // The columns needed to hold every visible child. For example, 7 visible
                        // children with FixedRows 3 give ceil(7/3) = 3 columns.
                        columns = (int)Math.Ceiling((double)visibleCount / (double)(FixedRows));
                    }
                    else if (FixedCols > 0)
                    {
                        columns = FixedCols;
                        rows = (int)Math.Ceiling((double)visibleCount / (double)FixedCols);
                    }
                    else
                    {
                        // Uses the ceiling square root for rows, and drops one column when the
                        // square would leave at least a full column of cells empty. For 5
                        // children: rows 3, 9 - 5 = 4 >= 3, so 2 columns (6 cells). For 7: 9 - 7 =
                        // 2, so 3 columns. For 2: 2 rows and 1 column.
                        int squareRoot = (int)Math.Ceiling(Math.Sqrt(visibleCount));
                        rows = squareRoot;
                        int squareValue = squareRoot * squareRoot;

                        if ((squareValue - visibleCount) >= squareRoot)
                        {
                            columns = squareRoot - 1;
                        }
                        else
                        {
                            columns = squareRoot;
                        }
                    }
                    break;
                // HorizontalTile stacks the children in one column with a row each. VerticalTile
                // puts them side by side in a single row.
                case DrawingButtonStyle.HorizontalTile:
                    rows = visibleCount;
                    columns = 1;
                    break;
                case DrawingButtonStyle.VerticalTile:
                    rows = 1;
                    columns = visibleCount;
                    break;
            }

        }

        /// <summary>
        /// Returns the index of the first visible child at or after startIndex. Returns -1 when
        /// there is none, including when startIndex is past the end.
        /// </summary>
        int GetVisibleIndex(int startIndex)
        {
            int visibleIndex = -1;
            for (int i = startIndex; i < this.Controls.Count; i++)
            {
                if (this.Controls[i].Visible)
                {
                    visibleIndex = i;
                    break;
                }

            }
            return visibleIndex;

        }

    }

    /// <summary>
    /// MenuItem whose constructor only sets the caption text.
    /// </summary>
    public class MenuItemEx : MenuItem
    {
        public MenuItemEx(string text)
        {
            this.Text = text;
        }
    }

    /// <summary>
    /// Control drawn by hand whose look depends on _pressed, _mouseEntered and focus, all read by
    /// DrawButton. When it is used as a label, mouse events leave that state alone and no border or
    /// fill is drawn.
    /// </summary>
    public class ImageButton : Control
    {
        #region private members
        private ButtonContentLocation _textLocation = ButtonContentLocation.Center;
        private int _textMargin = 1;
        private bool _border = true;
        private Color _borderColor = Color.DarkBlue;
        private int _borderCornerRadius = 6;
        private Color _normalBackColor = SystemColors.Control;
        private Color _mouseEnterBackColor = SystemColors.ControlLightLight;
        private Color _pressedBackColor = SystemColors.ControlDark;
        private Image _normalImage;
        private Image _pressedImage;
        private int _imageMargin = 1;
        private ButtonContentLocation _imageLocation = ButtonContentLocation.Center;
        private AutoImageButtonSizeMode _autoButtonSizeMode;
        /// <summary>
        /// Holds the last frame DrawButton rendered. It is disposed and built again at the current
        /// client size on every draw.
        /// </summary>
        private Bitmap _backBuffer;
        private bool _showFocusRectangle = true;
        /// <summary>
        /// _pressed follows mouse down and up, and _mouseEntered follows mouse enter and leave.
        /// Neither changes while the control is used as a label.
        /// </summary>
        private bool _pressed;
        private bool _mouseEntered;
        private bool _isUsedAsLabel;
        #endregion
        #region constructors

        /// <summary>
        /// Defaults to 18x18 with a 1-pixel margin, which GridLayout subtracts from each cell.
        /// </summary>
        public ImageButton()
        {
            this.Size = new System.Drawing.Size(18, 18);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.TabStop = true;
        }

        public ImageButton(string text)
        {
            this.Size = new System.Drawing.Size(18, 18);
            this.Text = text;
            this.Margin = new System.Windows.Forms.Padding(1);
            this.TabStop = true;
        }

        public ImageButton(string text, bool useAsLabel)
        {
            this.Size = new System.Drawing.Size(18, 18);
            this.Text = text;
            _isUsedAsLabel = useAsLabel;
            this.Margin = new System.Windows.Forms.Padding(1);
            this.TabStop = true;

        }
        #endregion

        #region public methods/properties

        /// <summary>
        /// This and the other appearance setters below only store the value without invalidating,
        /// so a change shows at the next repaint.
        /// </summary>
        public ButtonContentLocation TextLocation
        {
            get { return _textLocation; }
            set
            {
                _textLocation = value;
            }
        }

        public int TextMargin
        {
            get
            {
                return _textMargin;
            }
            set
            {
                _textMargin = value;
            }
        }

        public int ImageMargin
        {
            get { return _imageMargin; }
            set
            {
                _imageMargin = value;
            }
        }

        public ButtonContentLocation ImageLocation
        {
            get { return _imageLocation; }
            set
            {
                _imageLocation = value;
            }
        }

        public bool Border
        {
            get { return _border; }
            set
            {
                _border = value;
            }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
            }
        }

        public int BorderCornerRadius
        {
            get { return _borderCornerRadius; }
            set
            {
                _borderCornerRadius = value;
            }
        }

        public Color NormalBackColor
        {
            get { return _normalBackColor; }
            set
            {
                _normalBackColor = value;
            }
        }

        public Color MouseEnterBackColor
        {
            get { return _mouseEnterBackColor; }
            set
            {
                _mouseEnterBackColor = value;
            }
        }
        public Color PressedBackColor
        {
            get { return _pressedBackColor; }
            set
            {
                _pressedBackColor = value;
            }
        }

        public Image NormalImage
        {
            get
            {
                return _normalImage;
            }
            set
            {
                _normalImage = value;
                // Resizes right away only when an auto-size mode is active. AutoResize makes the
                // same check itself.
                if (AutoButtonSizeMode != AutoImageButtonSizeMode.None)
                {
                    AutoResize();
                }

            }
        }

        public Image PressedImage
        {
            get { return _pressedImage; }
            set
            {
                _pressedImage = value;
            }
        }

        public AutoImageButtonSizeMode AutoButtonSizeMode
        {
            get { return _autoButtonSizeMode; }
            set
            {
                // Resizes only on a real change. Switching to None leaves the current size, since
                // AutoResize does nothing in that mode.
                if (_autoButtonSizeMode != value)
                {
                    _autoButtonSizeMode = value;
                    AutoResize();
                }
            }
        }


        // true인 경우 color, mouse event, key, focus event가 걸리지 않도록 tebstop false를 설정해줌
        public bool IsUsedAsLabel
        {
            get { return _isUsedAsLabel; }
            set
            {
                _isUsedAsLabel = value;
                if (_isUsedAsLabel == true)
                {
                    this.TabStop = false;
                }
                else
                {
                    // to make normal image button tab accessable
                    this.TabStop = true;
                }

            }
        }

        /// <summary>
        /// The dotted rectangle also needs ShowFocusCues and ContainsFocus to be true before it is
        /// drawn.
        /// </summary>
        public bool ShowFocusRectangle
        {
            get
            {
                return _showFocusRectangle;
            }
            set
            {
                _showFocusRectangle = value;

            }
        }
        #endregion

        #region event handler

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // All painting goes through DrawButton onto the Graphics of the paint event.
            DrawButton(e.Graphics);

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // reduce flick
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();

        }

        protected override void OnTextChanged(EventArgs e)
        {

            // New text can change the measured size, so the button resizes (in an auto mode) and
            // then repaints.
            base.OnTextChanged(e);
            AutoResize();
            Invalidate();

        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (_isUsedAsLabel == false)
            {
                // The repaint shows PressedBackColor and either PressedImage or the normal image
                // shifted by one pixel.
                _pressed = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_isUsedAsLabel == false)
            {
                _pressed = false;
                Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Taking focus here raises OnGotFocus, which draws the focus rectangle when the cues
            // allow it.
            this.Focus();
        }

        protected override void OnChangeUICues(UICuesEventArgs e)
        {
            base.OnChangeUICues(e);
            // Redraws at once on a temporary Graphics instead of invalidating. DrawButton adds or
            // leaves out the focus rectangle based on the current cues.
            if (e.ChangeFocus || e.ChangeKeyboard)
            {
                Graphics g = this.CreateGraphics();
                DrawButton(g);
                g.Dispose();
            }

        }
        protected override bool ProcessMnemonic(char charCode)
        {
            // IsMnemonic matches charCode against the ampersand-marked character in Text. On a
            // match the button takes focus, redraws and returns true so the key is consumed. Click
            // is not raised here.
            if (this.Enabled && this.Visible && IsMnemonic(charCode, this.Text))
            {
                this.Focus();
                Graphics g = this.CreateGraphics();
                this.DrawButton(g);
                g.Dispose();
                return true;
            }
            return base.ProcessMnemonic(charCode);

        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Draws only the dotted rectangle over the pixels already on screen, without a full
            // render.
            if (ShowFocusRectangle && this.ShowFocusCues && this.ContainsFocus)
            {
                Graphics g = this.CreateGraphics();
                DrawFocusRectangle(g);
                g.Dispose();
            }

        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // DrawButton copies the whole back buffer over the client area, which covers any focus
            // rectangle drawn earlier.
            Graphics g = this.CreateGraphics();
            this.DrawButton(g);
            g.Dispose();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (this._isUsedAsLabel == false)
            {
                _mouseEntered = true;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (this._isUsedAsLabel == false)
            {
                _mouseEntered = false;
                Invalidate();
            }
        }

        #endregion
        #region protected methods/properties

        /// <summary>
        /// Renders the face in four steps into _backBuffer: clear, then the rounded background,
        /// then the image, then the text. It then copies the buffer onto g and adds the focus
        /// rectangle on top. The text is measured once with g and reused when placing both the
        /// image and the text.
        /// </summary>
        protected virtual void DrawButton(Graphics g)
        {
            if (_backBuffer != null)
            {
                _backBuffer.Dispose();
                _backBuffer = null;
            }

            if (_backBuffer == null)
            {
                // Sized to the current client area, so any resize since the last draw is taken
                // into account.
                _backBuffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            }

            // step 1: draw back buffer
            Graphics backBufferGraphics = Graphics.FromImage(_backBuffer);

            // Cleared to BackColor so the corners outside the rounded rectangle show the control's
            // own back color.
            backBufferGraphics.Clear(this.BackColor);
            if (IsUsedAsLabel == false)
            {
                Color bColor = (this._mouseEntered ? this._mouseEnterBackColor : this._normalBackColor);

                // Pressed wins over hover, and hover wins over normal.
                if (this._pressed)
                {
                    bColor = this._pressedBackColor;
                }

                int bBorderWidth = (this._border) ? 1 : 0;

                // Both the fill and the border are drawn only when Border is on. With Border off,
                // the face stays at BackColor.
                if (bBorderWidth > 0)
                {
                    Size bCorner = new Size(this.BorderCornerRadius, this.BorderCornerRadius);

                    backBufferGraphics.DrawRoundedRectangle(bBorderWidth, BorderColor, bColor,
                        this.ClientRectangle, bCorner);

                }
            }
            // A pressed button falls back to NormalImage when no PressedImage is set.
            Image bImage = (this._pressed) ? (PressedImage ?? NormalImage) : NormalImage;
            SizeF bSize = g.MeasureString(Text, Font);
            int imageX = 0;
            int imageY = 0;
            {

                // step 2: draw image    
                // calculate position
                if (bImage != null)
                {

                    switch (ImageLocation)
                    {
                        case ButtonContentLocation.Top:
                            imageX = (this.ClientSize.Width - bImage.Width) / 2;
                            // For example, a 60-pixel width, a 32-pixel image and ImageMargin 1
                            // give imageX 14 and imageY 2.
                            imageY = ImageMargin + 1;
                            break;

                        case ButtonContentLocation.Bottom:
                            imageX = (this.ClientSize.Width - bImage.Width) / 2;
                            imageY = this.ClientSize.Height - bImage.Height - ImageMargin;
                            break;

                        case ButtonContentLocation.Left:
                            imageX = ImageMargin + 1;
                            imageY = (this.ClientSize.Height - bImage.Height) / 2;
                            break;

                        case ButtonContentLocation.Right:
                            imageX = (this.ClientSize.Width - bImage.Width) - ImageMargin;
                            imageY = (this.ClientSize.Height - bImage.Height) / 2;
                            break;

                        case ButtonContentLocation.Center:
                            imageX = (this.ClientSize.Width - bImage.Width) / 2;
                            imageY = (this.ClientSize.Height - bImage.Height) / 2;
                            break;

                        case ButtonContentLocation.ImageTopTextBottom:
                            imageX = (this.ClientSize.Width - bImage.Width) / 2;
                            if (String.IsNullOrEmpty(Text))
                            {
                                imageY = (this.ClientSize.Height - bImage.Height) / 2;
                            }
                            else
                            {
                                // Centers the image and text block as one. With height 60, a
                                // 32-pixel image, text 15 high and both margins 1: (60 - 32 - 15 -
                                // 1 - 1) / 2 = 5, and the text later starts at 5 + 32 + 1 + 1 =
                                // 39.
                                imageY = (this.ClientSize.Height - bImage.Height - (int)Math.Round(bSize.Height) - ImageMargin - TextMargin) / 2;
                            }

                            break;

                        case ButtonContentLocation.ImageLeftTextRight:
                            if (String.IsNullOrEmpty(Text))
                            {
                                imageX = (this.ClientSize.Width - bImage.Width) / 2;
                            }
                            else
                            {
                                // The horizontal version of the block centering. With width 100, a
                                // 16-pixel image, text 50 wide and margins 1, imageX is 16 and the
                                // text starts at 34, leaving 16 pixels on the right.
                                imageX = (this.ClientSize.Width - bImage.Width - (int)Math.Round(bSize.Width) - ImageMargin - TextMargin) / 2;
                            }

                            imageY = (this.ClientSize.Height - bImage.Height) / 2;
                            break;
                    }


                    // add outer rectangle
                    Rectangle bRect = new Rectangle(imageX, imageY, bImage.Width, bImage.Height);

                    // add inner rectangle for press down bImage effect, and 
                    if (this._pressed && PressedImage == null)
                    {
                        // Without a separate pressed image, a one-pixel shift down and right
                        // stands in for the pressed look.
                        bRect = new Rectangle(imageX + 1, imageY + 1, bImage.Width, bImage.Height);
                    }


                    // The color of the top-left pixel becomes the transparency key, so every pixel
                    // of exactly that color is left undrawn.
                    Color bColor = GetBackgroundImageColor(bImage);
                    ImageAttributes bAttr = new ImageAttributes();
                    bAttr.SetColorKey(bColor, bColor);
                    backBufferGraphics.DrawImage(bImage,
                         bRect, 0, 0, bImage.Width, bImage.Height, GraphicsUnit.Pixel, bAttr);
                }

            }
            {

                // calculate position
                float txtX = 0;
                // Text positions stay in floats from MeasureString and use only TextMargin, unlike
                // the image, which adds 1 to ImageMargin on the top and left.
                float txtY = 0;

                if (!String.IsNullOrEmpty(Text))
                {

                    switch (TextLocation)
                    {
                        case ButtonContentLocation.Top:
                            txtX = (this.ClientSize.Width - bSize.Width) / 2;
                            txtY = TextMargin;
                            break;

                        case ButtonContentLocation.Bottom:
                            txtX = (this.ClientSize.Width - bSize.Width) / 2;
                            txtY = this.ClientSize.Height - bSize.Height - TextMargin;
                            break;

                        case ButtonContentLocation.Left:
                            txtX = TextMargin;
                            txtY = (this.ClientSize.Height - bSize.Height) / 2;
                            break;

                        case ButtonContentLocation.Right:
                            txtX = (this.ClientSize.Width - bSize.Width) - TextMargin;
                            txtY = (this.ClientSize.Height - bSize.Height) / 2;
                            break;

                        case ButtonContentLocation.Center:
                            txtX = (this.ClientSize.Width - bSize.Width) / 2;
                            txtY = (this.ClientSize.Height - bSize.Height) / 2;
                            break;

                        case ButtonContentLocation.ImageTopTextBottom:
                            txtX = (this.ClientSize.Width - bSize.Width) / 2;
                            if (bImage == null)
                            {
                                txtY = (this.ClientSize.Height - bSize.Height) / 2;
                            }
                            else
                            {
                                // Puts the text below the image, separated by the same two margins
                                // that the image calculation subtracted.
                                txtY = imageY + bImage.Height + ImageMargin + TextMargin;
                            }
                            break;

                        case ButtonContentLocation.ImageLeftTextRight:
                            if (bImage == null)
                            {
                                txtX = (this.ClientSize.Width - bSize.Width) / 2;

                            }
                            else
                            {
                                txtX = imageX + bImage.Width + ImageMargin + TextMargin;
                            }

                            txtY = (this.ClientSize.Height - bSize.Height) / 2;
                            break;

                    }
                    // Disabled buttons draw their text in gray whatever ForeColor is set to.
                    Color bTextColor = this.Enabled ? ForeColor : Color.Gray;
                    backBufferGraphics.DrawString(Text, Font, new SolidBrush(bTextColor), txtX, txtY);

                }
            }

            backBufferGraphics.Dispose();

            // step 4: draw back buffer to screen buffer
            g.DrawImage(_backBuffer, 0, 0);

            // The focus rectangle is drawn on the target after the copy, so it never enters
            // _backBuffer.
            if (ShowFocusRectangle && ShowFocusCues && ContainsFocus)
            {
                DrawFocusRectangle(g);
            }
        }

        /// <summary>
        /// Insets the dotted rectangle by 2 pixels on every side. The extra -1 allows for
        /// DrawRectangle covering Width + 1 pixels. On an 18x18 button the rectangle spans 2 to 15,
        /// leaving 2 pixels free on each side.
        /// </summary>
        protected void DrawFocusRectangle(Graphics g)
        {

            Rectangle focusRect = this.ClientRectangle;
            focusRect.Inflate(-2, -2);
            focusRect.Width -= 1;
            focusRect.Height -= 1;
            Pen dashPen = new Pen(Color.Black, 1);
            dashPen.DashStyle = DashStyle.Dot;
            g.DrawRectangle(dashPen, focusRect);
        }

        #endregion
        #region private methods




        /// <summary>
        /// Reads pixel (0,0) from a Bitmap copy of the image. The using block disposes only that
        /// copy.
        /// </summary>
        private Color GetBackgroundImageColor(Image image)
        {
            using (Bitmap imageBitmap = new Bitmap(image))
            {
                return imageBitmap.GetPixel(0, 0);
            }
        }
        /// <summary>
        /// Fits the button to its content in the chosen direction. Text is measured with a Graphics
        /// made just for that, and the size is truncated to whole pixels.
        /// </summary>
        private void AutoResize()
        {
            if (AutoButtonSizeMode != AutoImageButtonSizeMode.None)
            {
                int textWidth = 0;
                int textHeight = 0;
                if (!String.IsNullOrEmpty(Text))
                {
                    Graphics g = this.CreateGraphics();
                    SizeF textSize = g.MeasureString(Text, Font);
                    textWidth = (int)(textSize.Width);
                    textHeight = (int)(textSize.Height);
                    g.Dispose();
                }


                if (AutoButtonSizeMode == AutoImageButtonSizeMode.Horizontal || AutoButtonSizeMode == AutoImageButtonSizeMode.GrowAndShrink)
                {
                    int maxWidth = 0;
                    if (textWidth > maxWidth)
                    {
                        maxWidth = textWidth;
                    }

                    if (NormalImage != null)
                    {
                        if (NormalImage.Width > maxWidth)
                        {
                            maxWidth = NormalImage.Width;
                        }
                    }
                    // Width is the larger of text and image plus 2, starting from zero, so it can
                    // shrink too. For example, text 40.7 wide and an image 32 wide give a width of
                    // 42.
                    this.Width = maxWidth + 2;
                }

                if (AutoButtonSizeMode == AutoImageButtonSizeMode.Vertical || AutoButtonSizeMode == AutoImageButtonSizeMode.GrowAndShrink)
                {
                    // Starts from the current Height, so this branch only keeps or increases it.
                    // For example, Height 18, text 15 and an image 32 give 32.
                    int maxHeight = this.Height;
                    if (textHeight > maxHeight)
                    {
                        maxHeight = textHeight;
                    }
                    if (NormalImage != null)
                    {
                        if (NormalImage.Height > maxHeight)
                        {
                            maxHeight = NormalImage.Height;
                        }
                    }
                    this.Height = maxHeight;
                }

            }

        }

        #endregion
    }

    //
    // function : DrawRoundedRectangle
    // arguments : borderWidth - width of border
    //             borderColor - color of border
    //             fillColor   - color of fill
    //             rect        - bounding rectangle
    //             ellipseSize - ellipse size of rounded rectangle
    //
    public static class GraphicsExtension
    {
        /// <summary>
        /// Draws through the device context of g: selects a pen and a solid brush, calls RoundRect
        /// over rect, then restores and frees everything in finally, even when drawing throws.
        /// </summary>
        public static void DrawRoundedRectangle(this Graphics g, int borderWidth, Color borderColor, Color fillColor,
                                                Rectangle rect, Size ellipseSize)
        {
            Point pt = new Point();

            // While the HDC is held, g must not be used for other drawing. ReleaseHdc in finally
            // gives it back.
            IntPtr hdc = g.GetHdc();
            // A zero border width picks the null pen type, so only the fill is drawn.
            int nPenType = (borderWidth == 0) ? Win32.PS_NULL : Win32.PS_SOLID;

            IntPtr hPen = Win32.CreatePen(nPenType, borderWidth, Win32.GetColorRef(borderColor));
            IntPtr hBrush = Win32.CreateSolidBrush(Win32.GetColorRef(fillColor));
            IntPtr hPrevPen = IntPtr.Zero;
            IntPtr hPrevBrush = IntPtr.Zero;

            try
            {
                // Moves the brush origin to the rectangle's top-left. The previous origin is
                // written into pt and put back in finally.
                Win32.SetBrushOrgEx(hdc, rect.Left, rect.Top, ref pt);
                hPrevPen = Win32.SelectObject(hdc, hPen);
                hPrevBrush = Win32.SelectObject(hdc, hBrush);
                Win32.RoundRect(hdc, rect.Left, rect.Top, rect.Right, rect.Bottom, ellipseSize.Width, ellipseSize.Height);
            }
            finally
            {
                Win32.SetBrushOrgEx(hdc, pt.X, pt.Y, ref pt);
                // The previous pen and brush are selected back in before the created ones are
                // deleted, because a GDI object should not be deleted while it is selected into a
                // device context.
                Win32.SelectObject(hdc, hPrevPen);
                Win32.SelectObject(hdc, hPrevBrush);
                Win32.DeleteObject(hPen);
                Win32.DeleteObject(hBrush);
                g.ReleaseHdc(hdc);
            }
        }

    }









}
