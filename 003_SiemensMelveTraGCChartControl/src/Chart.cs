/*
 * Draws a WinForms chart by mapping a data rectangle (_dataAxisRect: Left/Right on X, Bottom/Top
 * on Y) onto a pixel plot area bounded by _screenAxisLeft/Right/Top/Bottom, then painting axes,
 * ticks, grid, title, data series and annotations through that mapping. Resizing, padding, font
 * and label changes rebuild the plot edges and tick labels in UpdateAxisPositions. Every zoom, pan
 * or cursor-driven scroll writes a new _dataAxisRect and appends it to _dataAxisRectangles, whose
 * entry 0 is the full range set by SetFullDataAxisRectX/Y, so ZoomBack/ZoomForward can walk the
 * history. Cursor lines, the zoom rubber band and dragged annotations are drawn straight onto the
 * window with an inverting raster operation, so drawing the same shape twice erases it, and
 * OnPaint removes them before a full redraw. Mouse handlers hit-test the annotation lists, drag
 * movable annotations, or drag a zoom box that becomes ZoomBoxDataRect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.ChartControl
{
    /// <summary>
    /// Chart包含兩個座標系：資料座標(data coordinate)和螢幕座標(screen coordinate)
    /// 資料座標系：以資料的XleftRight數值和YbottomTop數值組成的直條矩形區域，由FRect表示
    /// 螢幕座標系：以螢幕顯示設備的座標組成的直條矩形區域，由ScreenAxisTopBottomLeftRight表示
    /// </summary>
    public class Chart : Control, INotifyPropertyChanged
    {
        #region Private Fields
        /// <summary>
        /// Where the cursor coordinate text goes; UpdateScreenAxisTop reserves a text row above the
        /// plot for it only at AboveTopCenter and AboveTopRight.
        /// </summary>
        private TextLocation _dataCoordinatesLocation = TextLocation.AboveTopRight;
        /// <summary>
        /// When true, button-less mouse moves drive the cursors, UpdateAxisPositions does not
        /// recentre them, and MoveXCursor/MoveYCursor do not scroll the range when the cursor would
        /// leave the plot.
        /// </summary>
        private bool _dataCursorFollowMouse = false;

        /// <summary>
        /// Lists are created on first access through their properties; drawing and hit testing walk
        /// them in a fixed order, so list position decides which of two overlapping annotations
        /// takes a click.
        /// </summary>
        private List<TextAnnotation> _textAnnotationList;
        private List<PointAnnotation> _pointAnnotationList;
        private List<LineAnnotation> _lineAnnotationList;
        private List<RectAnnotation> _rectAnnotationList;
        private List<AnnotationBase> _customAnnotationList;

        /// <summary>
        /// Prototypes created on first access; CreateTextAnnotation() copies the text one, while
        /// the other parameterless Create methods pass null and build fresh objects.
        /// </summary>
        private TextAnnotation _defaultTextAnnotation;
        private PointAnnotation _defaultPointAnnotation;
        private LineAnnotation _defaultLineAnnotation;
        private RectAnnotation _defaultRectAnnotation;

        /// <summary>
        /// The annotation whose resize handles are drawn; a left press on a selectable annotation
        /// makes it current.
        /// </summary>
        private AnnotationBase _currentAnnotation;

        /// <summary>
        /// Placement for each control added through AddCustomControl; UpdateCustomControlLocation
        /// moves only controls found in this map.
        /// </summary>
        private Dictionary<Control, CustomControlLocation> _customControlLocation = new Dictionary<Control, CustomControlLocation>();

        private TextLocation _titleLocation = TextLocation.AboveTopCenter;
        private Color _titleBarColor = Color.White;

        /// <summary>
        /// Screen Y grows downwards, so _screenAxisTop is smaller than _screenAxisBottom while data
        /// Top is larger than Bottom; every data/screen conversion scales by the differences of
        /// these edges.
        /// </summary>
        private int _screenAxisLeft = 0;//繪圖區主體左側在螢幕上的座標
        private int _screenAxisRight = 0;//繪圖區主體右側在螢幕上的座標
        private int _screenAxisTop = 0;//繪圖區主體上側在螢幕上的座標
        private int _screenAxisBottom = 0;//繪圖區主體下側在螢幕上的座標
        /// <summary>
        /// While true, UpdateAxisPositions recomputes the matching edge; assigning the ScreenAxis*
        /// property clears the flag so the manual value stays.
        /// </summary>
        private bool _autoScreenAxisLeft = true;
        private bool _autoScreenAxisRight = true;
        private bool _autoScreenAxisTop = true;
        private bool _autoScreenAxisBottom = true;

        /// <summary>
        /// Gate ZoomIn/Out, PanX/PanY and the mouse zoom box per axis; with one axis off, the
        /// rubber band spans the plot's full height or width on that axis.
        /// </summary>
        private bool _xAxisZoomable = true;//座標軸X可縮放
        private bool _yAxisZoomable = true;//座標軸Y可縮放

        /// <summary>
        /// Every data/screen conversion reads this rectangle; after changing it,
        /// UpdateAxisPositions must run or the tick labels and edges stay at the old range.
        /// </summary>
        private FRect _dataAxisRect;//data coordinate for div axis (Left-Right for X axis, Bottom-Top for Y axis)
        /// <summary>
        /// Last accepted rubber-band range in data units; its setter rejects boxes that are not
        /// larger than 1e-5 of the full range in both directions.
        /// </summary>
        private FRect _zoomBoxDataRect;//data coordinate for ZoomBox
        /// <summary>
        /// Outline created on first use by ZoomBox; when a drag of it ends, OnMouseUp applies its
        /// new rectangle as the zoom range.
        /// </summary>
        private RectAnnotation _zoomBox;//縮放放大區域物件
        /// <summary>
        /// Pixel positions of the vertical (X) and horizontal (Y) cursor lines, kept even while the
        /// lines are hidden so ToggleCursor can restore them.
        /// </summary>
        private int _screenCursorX = 0;
        private int _screenCursorY = 0;

        /// <summary>
        /// Series drawn in list order; OnDataSeriesChanged recomputes the auto limits from the
        /// visible ones.
        /// </summary>
        private BindingList<DataSeries> _dataCollection = new BindingList<DataSeries>();

        private bool _stackDataSeries = false;//若為真，ChartControl會將每個DataSeries（不管他是否Visible）直條堆疊顯示在不同的Chart上，其各Chart的DataRect和ScreenRect相同
        private int _statckMinChartHeight = 50;//當一個DataSeries是Stacked時，表示此Chart的最小高度（以畫素為單位）

        /// <summary>
        /// With the buffer on, OnPaint renders into _offScreenBuffer and copies it to the window in
        /// one call; caching only keeps the bitmap allocated while the client size is unchanged, it
        /// is still cleared and redrawn each paint.
        /// </summary>
        private bool _useOffScreenBuffer = true;
        private bool _cacheOffScreenBuffer = false;
        private int _dataDrawingPixelDecimation = 1;

        // Default pen list
        private List<Pen> _defaultPenList;

        private bool _showDataSeriesLegend = false;
        private Color _LegendTextColor = Color.Olive;//圖例(DataSeries的Name)的顏色
        private bool _showDataAnnotationLegend = false;
        private string _dataAnnotationLegend = string.Empty;

        /// <summary>
        /// Which cursor lines exist; ToggleCursor cycles None, Y, X, Both and back to None.
        /// </summary>
        private DataCursorType _dataCursorType = DataCursorType.None;
        private bool _showCursorCoordinates = true;

        private bool _xGridLineVisible = true;
        private bool _yGridLineVisible = true;

        private bool _xAxisTickVisible = true;
        private bool _yAxisTickVisible = true;
        private bool _minorAxisTickVisible = true;

        private string _xLabel = "XLabel";
        private string _yLabel = "YLabel";
        private bool _boxVisible = true;
        private bool _xAxisVisible = true;
        private bool _yAxisVisible = true;
        private bool _autoScaleXAxis = true;
        private bool _autoScaleYAxis = true;

        private Pen _blackPen = new Pen(Color.Black, 1.0f);
        private Pen _grayPen = new Pen(Color.LightGray, 1.0f);

        /// <summary>
        /// The list and _dataAxisRectangleIndex move together: pushing a range drops every entry
        /// after the index, and SetFullDataAxisRectX/Y reset the list to one entry.
        /// </summary>
        private List<FRect> _dataAxisRectangles = new List<FRect>();//紀錄縮好縮小的圖紙範圍List，用以ZoomBack和ZoomForward操作
        private int _dataAxisRectangleIndex = -1; //目前的圖紙數據範圍在DataAxisRectangles List中的Index

        private Point _originalPoint = new Point(0, 0);
        private Point _lastPoint = new Point(0, 0);
        private int _majorTickLengthPix = 5;//主刻度線的畫素長
        private int _minorTickLengthPix = 3;//次刻度線的畫素長
        private int _titleToAxisSpacePix = 1;//標題從圖紙上邊緣起算的畫素距離
        private int _tickToLabelSpacePix = 1;//刻度線到刻度標籤的畫素距離
        /// <summary>
        /// Fractions of the Y data span added above the maximum and below the minimum when Y is
        /// auto-scaled or fitted during Zoom/PanX; with span 10 the defaults add 2.5 above and 0.5
        /// below.
        /// </summary>
        private float _dataAxisTopPercentMargin = 0.25f;
        private float _dataAxisBottomPercentMargin = 0.05f;
        /// <summary>
        /// X margins, 0 unless set, read only by SetFullDataAxisRectXWithMargins.
        /// </summary>
        private float _dataAxisLeftPercentMargin;
        private float _dataAxisRightPercentMargin;
        private bool _hitTestEnabled = true;//用以關閉所有標註物件的HitTest判斷，如此滑鼠無法對這些標註物件做任何互動操作

        /// <summary>
        /// Rebuilt together by CalculateTickLabels, so index i of a value list matches index i of
        /// its label list.
        /// </summary>
        private List<float> _xTickValues = new List<float>();
        private List<float> _yTickValues = new List<float>();
        private List<string> _xTickLabels = new List<string>();
        private List<string> _yTickLabels = new List<string>();

        /// <summary>
        /// DataCollection中所有DataSeries資料中的X座標數據最大值與最小值
        /// </summary>
        private float _xDataMax;
        private float _xDataMin;

        /// <summary>
        /// DataCollection中所有DataSeries資料中的Y座標數據最大值與最小值
        /// </summary>
        private float _yDataMax;
        private float _yDataMin;

        /// <summary>
        /// 使用者自定的座標軸上的顯示數據範圍
        /// </summary>
        private float[] _xAxisLimits;

        /// <summary>
        /// 使用者自定的座標軸上的顯示數據範圍
        /// </summary>
        private float[] _yAxisLimits;

        /// <summary>
        /// DataCollection中所有DataSeries資料中的左右座標數據最大值與最小值
        /// </summary>
        private FRect _maxDataRectangle;

        // This delegate type is use to process the annotation event.
        private EventHandler<AnnotationEventArgs> _annotationEvent;

        // This delegate type is called when the contextmenu was popup.
        private EventHandler<EventArgs> _contextMenuPopupEvent;

        /// <summary>
        /// Menu items kept for the control's lifetime; ContextMenu_Popup re-adds them to each popup
        /// and UpdateZoomMenuEnableStatus enables them from the history index.
        /// </summary>
        MenuItem _miZoomBack = new MenuItem();
        MenuItem _miZoomForward = new MenuItem();
        MenuItem _miZoomToFull = new MenuItem();
        MenuItem _miCopyToClipboard = new MenuItem();
        /// <summary>
        /// Blocks ContextMenu_Popup from rebuilding the menu while the menu it shows is still open.
        /// </summary>
        bool _contextMenuVisible = false;

        /// <summary>
        /// Window Graphics created with the handle; cursor lines, erasable shapes, coordinate text
        /// and text measurement use it outside OnPaint.
        /// </summary>
        private Graphics _graphics;
        private Bitmap _offScreenBuffer = null;

        /// <summary>
        /// Outputs of CalculateDataTick per axis: decimals, the matching "0.00" style format, the
        /// first tick at or after the axis start, and the step between ticks.
        /// </summary>
        private int _xTickDecimals = 0;
        private int _yTickDecimals = 0;
        private string _xTickLabelFormat;
        private string _yTickLabelFormat;
        private float _xFirstTick;
        private float _xTickIncrement;
        private float _yFirstTick;
        private float _yTickIncrement;

        /// <summary>
        /// Client area minus Padding; UpdateScreenAxis* measure the plot edges inward from it.
        /// </summary>
        private Rectangle _screenChartRectangle = new Rectangle();
        private int _axisLabelToTickLabelSpacePix = 1;
        private int _maxYTickLabelWidthPix;
        private int _maxXTickLabelWidthPix;
        /// <summary>
        /// GDI font descriptions rebuilt by CreateFont: horizontal for title, coordinates and Y
        /// tick labels, angled for X tick labels, vertical (90°) for the Y label.
        /// </summary>
        private Win32.LOGFONT _horizontalLogFont;
        private Win32.LOGFONT _xTickLogFont;
        private float _xAxisTickLabelAngleDeg;
        private Win32.LOGFONT _verticalLogFont;
        /// <summary>
        /// Height of "A" in the horizontal font; one text row in every layout calculation.
        /// </summary>
        private int _fontHeightPix = 16;

        /// <summary>
        /// Client point of the last press; drag offsets and the rubber band are measured from it.
        /// </summary>
        private Point _mouseDownPosition = new Point();
        /// <summary>
        /// Area covered by the last coordinate text; ClearDataCursorCoordinates paints over it
        /// before new text is drawn.
        /// </summary>
        private Rectangle _oldXYCoordinatesRect = new Rectangle();

        /// <summary>
        /// True while an inverted cursor line is on screen, so the next inverted draw at the same
        /// pixels removes it.
        /// </summary>
        private bool _xDataCursorMoved = false;//當X軸DataCursor移動了
        private bool _yDataCursorMoved = false;//當Y軸DataCursor移動了
        /// <summary>
        /// True while a rubber band is on screen; _zoomRect keeps its pixels so it can be inverted
        /// again to erase it.
        /// </summary>
        private bool _zooming = false;
        private Rectangle _zoomRect = new Rectangle();

        /// <summary>
        /// Part of the annotation hit by the press; passed to Offset so a drag moves or resizes
        /// accordingly.
        /// </summary>
        private LocationOnAnnotation _hitTestLocation = LocationOnAnnotation.NotOnAnnotation;
        private AnnotationBase _lastCurrentAnnotation;
        private AnnotationBase _mouseDownAnnotation;
        private AnnotationBase _newAnnotation;

        /// <summary>
        /// Set on the first drag move so OnMouseUp raises Changed only when the annotation really
        /// moved.
        /// </summary>
        private bool _mouseMoved;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Init does the one-time setup; the graphics context and fonts come with the handle in
        /// OnHandleCreated.
        /// </summary>
        public Chart()
        {
            Init();
        }

        public Chart(string title)
        {
            // Control.Text is the storage behind Title.
            Text = title;
            Init();
        }
        #endregion Constructors

        #region Public Methods
        public DataSeries CreateDataSeries()
        {
            return CreateDataSeries(null);
        }

        public DataSeries CreateDataSeries(DataSeries prototype)
        {
            // Without a prototype a fresh series is built; with one, a shallow copy is attached to
            // this chart.
            DataSeries ds = null;
            if (prototype == null)
            {
                ds = new DataSeries(this);
            }
            else
            {
                ds = prototype.ShallowCopy();
                // Parent is cleared and then set, so the setter sees a change from null to this
                // chart even when the prototype already belonged to it.
                ds.Parent = null;
                ds.Parent = this;
            }

            return ds;
        }

        public TextAnnotation CreateTextAnnotation()
        {
            // Unlike the other parameterless factories, this copies DefaultTextAnnotation, so
            // settings made on that object carry over to every text annotation created here.
            return CreateTextAnnotation(DefaultTextAnnotation);
        }

        public TextAnnotation CreateTextAnnotation(TextAnnotation prototype)
        {
            TextAnnotation an = null;
            if (prototype == null)
            {
                an = new TextAnnotation(this);
            }
            else
            {
                an = prototype.ShallowCopy();
                // ChangeAnnotationParent clears and resets Parent for the same reason as in
                // CreateDataSeries.
                ChangeAnnotationParent(an);
            }

            return an;
        }

        public PointAnnotation CreatePointAnnotation()
        {
            return CreatePointAnnotation(null);
        }

        public PointAnnotation CreatePointAnnotation(PointAnnotation prototype)
        {
            PointAnnotation an = null;
            if (prototype == null)
            {
                an = new PointAnnotation(this);
            }
            else
            {
                an = prototype.ShallowCopy();
                ChangeAnnotationParent(an);
            }

            return an;
        }

        public LineAnnotation CreateLineAnnotation()
        {
            return CreateLineAnnotation(null);
        }

        public LineAnnotation CreateLineAnnotation(LineAnnotation prototype)
        {
            LineAnnotation an = null;
            if (prototype == null)
            {
                an = new LineAnnotation(this);
            }
            else
            {
                an = prototype.ShallowCopy();
                ChangeAnnotationParent(an);
            }

            return an;
        }

        public RectAnnotation CreateRectAnnotation()
        {
            return CreateRectAnnotation(null);
        }

        public RectAnnotation CreateRectAnnotation(RectAnnotation prototype)
        {
            return CreateRectAnnotation(prototype, true);
        }

        public RectAnnotation CreateRectAnnotation(RectAnnotation prototype, bool addToList)
        {
            RectAnnotation an = null;
            if (prototype == null)
            {
                an = new RectAnnotation(this, addToList);
            }
            else
            {
                an = prototype.ShallowCopy();
                // The list flag is written onto the copy before its parent changes, so it is
                // already in place when the copy is attached to this chart.
                an._addToList = addToList;
                ChangeAnnotationParent(an);
            }

            return an;
        }

        public RectAnnotationWithCenterLines CreateRectAnnotationWithCenterLines(RectAnnotationWithCenterLines prototype, bool addToList)
        {
            RectAnnotationWithCenterLines an = null;
            if (prototype == null)
            {
                an = new RectAnnotationWithCenterLines(this, addToList);
            }
            else
            {
                an = prototype.ShallowCopy();
                an._addToList = addToList;
                ChangeAnnotationParent(an);
            }

            return an;
        }

        /// <summary>
        /// 將加註在圖表上的Text/Point/Line/Rectangle等所有物件從圖表的List中移除
        /// </summary>
        public void ClearAllAnnotations()
        {
            // Only the four built-in lists are emptied; CustomAnnotationList keeps its entries.
            RectAnnotationList.Clear();
            LineAnnotationList.Clear();
            PointAnnotationList.Clear();
            TextAnnotationList.Clear();
        }

        /// <summary>
        /// 將加註在an的所有GroupedAnnotationList成員圖表的List中移除
        /// </summary>
        /// <param name="an"></param>
        public void RemoveGroupedAnnotations(AnnotationBase an)
        {
            // Matches exact runtime types, so subclasses such as RectAnnotationWithCenterLines are
            // not removed from any list; the passed annotation itself stays, only its group
            // members go.
            foreach (AnnotationBase group_an in an.GroupedAnnotationList)
            {
                if (group_an.GetType() == typeof(PointAnnotation))
                    PointAnnotationList.Remove(group_an as PointAnnotation);
                else if (group_an.GetType() == typeof(LineAnnotation))
                    LineAnnotationList.Remove(group_an as LineAnnotation);
                else if (group_an.GetType() == typeof(RectAnnotation))
                    RectAnnotationList.Remove(group_an as RectAnnotation);
                else if (group_an.GetType() == typeof(TextAnnotation))
                    TextAnnotationList.Remove(group_an as TextAnnotation);
            }
        }

        public void MoveYCursor(int pixels)
        {
            // Moves the horizontal cursor by a pixel delta. Inside the plot it erases the old line
            // and draws the new one; when the move would pass an edge and the cursor does not
            // follow the mouse, the Y range scrolls by half its height instead.
            if ((this.DataCursorType == DataCursorType.Both) || (this.DataCursorType == DataCursorType.Y))
            {
                // A move inside the plot needs the new position strictly between the top and
                // bottom edges.
                if ((this.DataCollection.Count > 0) && (this.DataCollection[0].XData != null) &&
                    (this.DataCollection[0].YData != null) &&
                    (pixels > 0) && (_screenCursorY + pixels < _screenAxisBottom) ||
                    (pixels < 0) && (_screenCursorY + pixels > _screenAxisTop))
                {
                    // Inverting the old line again removes it; skipped when no line is on screen.
                    if (_yDataCursorMoved)
                    {
                        DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                    }
                    // Both the old and the new line use the same inverting call, so the screen
                    // always holds exactly one line.
                    _screenCursorY = _screenCursorY + pixels;
                    DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                    _yDataCursorMoved = true;
                    UpdateDataCursorCoordinates();
                }
                else if (!this.DataCursorFollowMouse)
                {
                    float new_ymax, new_ymin, cursor_dy;
                    if (pixels > 0)
                    {
                        // Scrolling down is only possible while the shown bottom is above the
                        // bottom of history entry 0; e.g. range 20..30 with full bottom 0 becomes
                        // 15..25.
                        if (_dataAxisRect.Bottom > _dataAxisRectangles[0].Bottom)
                        {
                            new_ymin = _dataAxisRect.Bottom - _dataAxisRect.Height / 2;
                            cursor_dy = ScreenToDataY(_screenCursorY + pixels);
                            // The window keeps its height; when half a height would pass the full
                            // bottom, it is clamped to start there.
                            if (new_ymin > _dataAxisRectangles[0].Bottom)
                            {
                                _dataAxisRect.Top = new_ymin + _dataAxisRect.Height;
                                _dataAxisRect.Bottom = new_ymin;
                            }
                            else
                            {
                                _dataAxisRect.Top = _dataAxisRectangles[0].Bottom + _dataAxisRect.Height;
                                _dataAxisRect.Bottom = _dataAxisRectangles[0].Bottom;
                            }
                            if (cursor_dy >= _dataAxisRect.Top)
                            {
                                _screenCursorY = ToScreenY(cursor_dy, CoordinateType.Data);
                            }
                            else
                            {
                                _screenCursorY = ToScreenY(_dataAxisRectangles[0].Bottom, CoordinateType.Data) - 1;
                            }

                            // After any range change: recompute edges and ticks, push the range
                            // onto the history, refresh the coordinate text, then repaint.
                            UpdateAxisPositions(_graphics);
                            UpdateAxisDataRectangleList();
                            UpdateDataCursorCoordinates();
                            Invalidate();
                        }
                    }
                    else if (pixels < 0)
                    {
                        // Scrolling up uses the half-height step from the current bottom, compared
                        // against the full range's bottom.
                        if (_dataAxisRect.Bottom < _dataAxisRectangles[0].Bottom)
                        {
                            new_ymax = _dataAxisRect.Bottom + _dataAxisRect.Height / 2;
                            cursor_dy = ScreenToDataY(_screenCursorY + pixels);
                            if (new_ymax < _dataAxisRectangles[0].Bottom)
                            {
                                _dataAxisRect.Top = new_ymax - _dataAxisRect.Height;
                            }
                            else
                            {
                                _dataAxisRect.Bottom = _dataAxisRectangles[0].Bottom - _dataAxisRect.Height;
                            }
                            if (cursor_dy <= _dataAxisRect.Bottom)
                            {
                                _screenCursorY = ToScreenY(cursor_dy, CoordinateType.Data);
                            }
                            else
                            {
                                _screenCursorY = ToScreenY(_dataAxisRectangles[0].Bottom, CoordinateType.Data) + 1;
                            }

                            UpdateAxisPositions(_graphics);
                            UpdateAxisDataRectangleList();
                            UpdateDataCursorCoordinates();
                            Invalidate();
                        }
                    }
                }
            }
        }

        public void MoveXCursor(int pixels)
        {
            // Same scheme as MoveYCursor on the X axis, but scrolling is clamped to
            // _maxDataRectangle, the raw data extent, not to history entry 0.
            if ((this.DataCursorType == DataCursorType.Both) || (this.DataCursorType == DataCursorType.X))
            {
                // A move inside the plot needs the new position strictly between the left and
                // right edges.
                if ((this.DataCollection.Count > 0) && (this.DataCollection[0].XData != null) && 
                    (this.DataCollection[0].YData != null) &&
                    (pixels > 0) && (_screenCursorX + pixels < _screenAxisRight) ||
                    (pixels < 0) && (_screenCursorX + pixels > _screenAxisLeft))
                {
                    if (_xDataCursorMoved)
                    {
                        DrawErasableLine(_screenCursorX, _screenAxisTop + 1, _screenCursorX, _screenAxisBottom);
                    }
                    _screenCursorX = _screenCursorX + pixels;
                    DrawErasableLine(_screenCursorX, _screenAxisTop + 1, _screenCursorX, _screenAxisBottom);
                    _xDataCursorMoved = true;
                    UpdateDataCursorCoordinates();
                }
                else if (!this.DataCursorFollowMouse)
                {
                    if ((pixels > 0) && (_dataAxisRect.Right < _maxDataRectangle.Right))
                    {
                        // Scroll right by half a width: range 0..10 with data up to 100 becomes
                        // 5..15.
                        float new_xmin = _dataAxisRect.Left + _dataAxisRect.Width / 2;
                        float cursor_dx = ScreenToDataX(_screenCursorX + pixels);
                        if (new_xmin + _dataAxisRect.Width < _maxDataRectangle.Right)
                        {
                            _dataAxisRect.Right = new_xmin + _dataAxisRect.Width;
                            _dataAxisRect.Left = new_xmin;
                        }
                        else
                        {
                            // Clamped: the window keeps its width and ends at the data maximum.
                            _dataAxisRect.Left = _maxDataRectangle.Right - _dataAxisRect.Width;
                            _dataAxisRect.Right = _maxDataRectangle.Right;
                        }
                        if (cursor_dx <= _dataAxisRect.Right)
                        {
                            // The cursor follows its data value when it is still in range,
                            // otherwise it is parked one pixel inside the right edge.
                            _screenCursorX = ToScreenX(cursor_dx, CoordinateType.Data);
                        }
                        else
                        {
                            _screenCursorX = ToScreenX(_dataAxisRect.Right, CoordinateType.Data) - 1;
                        }

                        UpdateAxisPositions(_graphics);
                        UpdateAxisDataRectangleList();
                        UpdateDataCursorCoordinates();
                        Invalidate();
                    }
                    else if ((pixels < 0) && (_dataAxisRect.Left > _maxDataRectangle.Left))
                    {
                        // Scroll left by half a width: range 50..60 becomes 45..55, or starts at
                        // the data minimum when that would be passed.
                        float new_xmax = _dataAxisRect.Left - _dataAxisRect.Width / 2;
                        float cursor_dx = ScreenToDataX(_screenCursorX + pixels);
                        if (new_xmax > _maxDataRectangle.Left)
                        {
                            _dataAxisRect.Right = new_xmax + _dataAxisRect.Width;
                            _dataAxisRect.Left = new_xmax;
                        }
                        else
                        {
                            _dataAxisRect.Right = _maxDataRectangle.Left + _dataAxisRect.Width;
                            _dataAxisRect.Left = _maxDataRectangle.Left;
                        }
                        if (cursor_dx >= _dataAxisRect.Left)
                        {
                            _screenCursorX = ToScreenX(cursor_dx, CoordinateType.Data);
                        }
                        else
                        {
                            _screenCursorX = ToScreenX(_dataAxisRect.Left, CoordinateType.Data) + 1;
                        }

                        UpdateAxisPositions(_graphics);
                        UpdateAxisDataRectangleList();
                        UpdateDataCursorCoordinates();
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// 叫DataCursor移動到指定的畫素座標點（若該點在「可選取作用區域」外則會忽略該指令）
        /// </summary>
        /// <param name="pixels"></param>
        public bool MoveScreenCursorX(int pixels)
        {
            // Returns false and leaves the cursor alone when the X cursor is off or the pixel is
            // not strictly inside the plot; the ScreenCursorX setter raises PropertyChanged only
            // on true.
            bool isSucceded = false;
            if ((this.DataCursorType == DataCursorType.Both) || (this.DataCursorType == DataCursorType.X))
            {
                if ((pixels < _screenAxisRight) && (pixels > _screenAxisLeft))
                {
                    if (_xDataCursorMoved)
                    {
                        DrawErasableLine(_screenCursorX, _screenAxisTop + 1, _screenCursorX, _screenAxisBottom);
                    }
                    _screenCursorX = pixels;
                    DrawErasableLine(_screenCursorX, _screenAxisTop + 1, _screenCursorX, _screenAxisBottom);
                    _xDataCursorMoved = true;
                    UpdateDataCursorCoordinates();
                    isSucceded = true;
                }
            }

            return isSucceded;
        }

        /// <summary>
        /// 叫DataCursor移動到指定的畫素座標點（若該點在「可選取作用區域」外則會忽略該指令）
        /// </summary>
        /// <param name="pixels"></param>
        public bool MoveScreenCursorY(int pixels)
        {
            // Vertical counterpart: the pixel must lie strictly between top and bottom, and the Y
            // cursor must be on.
            bool isSucceded = false;
            if ((this.DataCursorType == DataCursorType.Both) || (this.DataCursorType == DataCursorType.Y))
            {
                if ((pixels < _screenAxisBottom) && (pixels > _screenAxisTop))
                {
                    if (_yDataCursorMoved)
                    {
                        DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                    }
                    _screenCursorY = pixels;
                    DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                    _yDataCursorMoved = true;
                    UpdateDataCursorCoordinates();
                    isSucceded = true;
                }
            }

            return isSucceded;
        }

        public void CenterXYCursors()
        {
            // Integer midpoints of the plot; each move is ignored when that cursor type is off.
            MoveScreenCursorX((_screenAxisLeft + _screenAxisRight) / 2);
            MoveScreenCursorY((_screenAxisTop + _screenAxisBottom) / 2);
        }

        public void ToggleCursor()
        {
            // Each step draws or erases inverted lines so the screen matches the new type; a line
            // whose stored pixel lies outside the plot is first recentred.
            switch (_dataCursorType)
            {
                case DataCursorType.None:
                    // None to Y: only the horizontal line appears.
                    _dataCursorType = DataCursorType.Y;
                    if ((_screenCursorY <= _screenAxisTop) || (_screenCursorY >= _screenAxisBottom))
                    {
                        _screenCursorY = (_screenAxisTop + _screenAxisBottom) / 2;
                    }
                    DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                    _yDataCursorMoved = true;
                    UpdateDataCursorCoordinates();
                    break;
                case DataCursorType.X:
                    // X to Both: the horizontal line is added, the vertical one is already on
                    // screen.
                    _dataCursorType = DataCursorType.Both;
                    if ((_screenCursorY <= _screenAxisTop) || (_screenCursorY >= _screenAxisBottom))
                    {
                        _screenCursorY = (_screenAxisTop + _screenAxisBottom) / 2;
                    }
                    DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                    _yDataCursorMoved = true;
                    UpdateDataCursorCoordinates();
                    break;
                case DataCursorType.Y:
                    // Y to X: the horizontal line is erased before the vertical one is drawn.
                    _dataCursorType = DataCursorType.X;
                    if (_yDataCursorMoved)
                    {
                        DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                    }
                    if ((_screenCursorX <= _screenAxisLeft) || (_screenCursorX >= _screenAxisRight))
                    {
                        _screenCursorX = (_screenAxisLeft + _screenAxisRight) / 2;
                    }
                    DrawErasableLine(_screenCursorX, _screenAxisTop + 1, _screenCursorX, _screenAxisBottom);
                    _xDataCursorMoved = true;
                    UpdateDataCursorCoordinates();
                    break;
                case DataCursorType.Both:
                    // Both to None: both lines are erased and the flags cleared so
                    // RemoveDataCursor will not invert them back.
                    _dataCursorType = DataCursorType.None;
                    if (_xDataCursorMoved)
                    {
                        DrawErasableLine(_screenCursorX, _screenAxisTop + 1, _screenCursorX, _screenAxisBottom);
                    }
                    if (_yDataCursorMoved)
                    {
                        DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                    }
                    _xDataCursorMoved = false;
                    _yDataCursorMoved = false;
                    UpdateDataCursorCoordinates();
                    break;
            } //end of "switch (_dataCursorType)"
        }

        public void ZoomAroundCursor()
        {
            // Halves the visible span on the cursor's axes, centred on the cursor's data value;
            // e.g. Y range 0..100 with the cursor at 40 becomes 15..65.
            switch (_dataCursorType)
            {
                case DataCursorType.Y:
                    float dy = _dataAxisRect.Height / 2;
                    // Zoom limit: stops once the new span would no longer exceed one millionth of
                    // the Y data range.
                    if (dy * 1.0e+6f > _yDataMax - _yDataMin)
                    {
                        float pos_dy = ScreenToDataY(_screenCursorY);
                        _dataAxisRect.Bottom = pos_dy - dy / 2;
                        _dataAxisRect.Top = _dataAxisRect.Bottom + dy;
                        // The range is centred on the cursor value, so this maps the cursor to the
                        // middle of the plot.
                        _screenCursorY = ToScreenY(pos_dy, CoordinateType.Data);
                        UpdateAxisPositions(_graphics);
                        UpdateAxisDataRectangleList();
                        UpdateDataCursorCoordinates();
                        Invalidate();
                    }
                    break;
                case DataCursorType.X:
                    float dx = _dataAxisRect.Width / 2;     
                    if (dx * 1.0e+6f > _xDataMax - _xDataMin)
                    {
                        float pos_dx = ScreenToDataX(_screenCursorX);
                        _dataAxisRect.Left =pos_dx - dx / 2;
                        _dataAxisRect.Right = _dataAxisRect.Left + dx;
                        _screenCursorX = ToScreenX(pos_dx, CoordinateType.Data);
                        UpdateAxisPositions(_graphics);
                        UpdateAxisDataRectangleList();
                        UpdateDataCursorCoordinates();
                        Invalidate();
                    }
                    break;
                case DataCursorType.Both:
                    float hy = _dataAxisRect.Height / 2;
                    float hx = _dataAxisRect.Width / 2;

                    // With both cursors on, both axes must pass the limit or neither zooms.
                    if (hy * 1.0e+6f > _yDataMax - _yDataMin && hx * 1.0e+6f > _xDataMax - _xDataMin)
                    {
                        float pos_hy = ScreenToDataY(_screenCursorY);
                        float pos_hx = ScreenToDataX(_screenCursorX);

                        _dataAxisRect.Bottom = pos_hy - hy / 2;
                        _dataAxisRect.Top = _dataAxisRect.Bottom + hy;

                        _dataAxisRect.Left = pos_hx - hx / 2;
                        _dataAxisRect.Right = _dataAxisRect.Left + hx;


                        _screenCursorY = ToScreenY(pos_hy, CoordinateType.Data);
                        _screenCursorX = ToScreenX(pos_hx, CoordinateType.Data);

                        UpdateAxisPositions(_graphics);
                        UpdateAxisDataRectangleList();
                        UpdateDataCursorCoordinates();
                        Invalidate();
                    }
                    break;
            }
        }

        public void ZoomBack()
        {
            // Moves back through the history without adding an entry; later entries stay so
            // ZoomForward can return to them.
            if (_dataAxisRectangleIndex > 0)
            {
                _dataAxisRectangleIndex--;
                _dataAxisRect = _dataAxisRectangles[_dataAxisRectangleIndex];
                OnDataAxisRectChanged();
                UpdateZoomMenuEnableStatus();
            }
            // Repaints even when there is nothing to go back to.
            Invalidate();
        }

        public void ZoomForward()
        {
            // Only moves while an entry after the current one exists.
            if (_dataAxisRectangleIndex < _dataAxisRectangles.Count - 1)
            {
                _dataAxisRectangleIndex++;
                _dataAxisRect = _dataAxisRectangles[_dataAxisRectangleIndex];
                OnDataAxisRectChanged();
                UpdateZoomMenuEnableStatus();
            }
            Invalidate();
        }

        /// <summary>
        /// True while the chart shows a zoomed range: a zoom history entry after the full range
        /// (entry 0) is current.
        /// </summary>
        public bool IsZoomed
        {
            get { return _dataAxisRectangleIndex > 0; }
        }

        /// <summary>
        /// Angle in degrees (counterclockwise) at which the X axis tick labels are written; 0 is
        /// horizontal.
        /// </summary>
        public float XAxisTickLabelAngleDeg
        {
            get { return _xAxisTickLabelAngleDeg; }
            set
            {
                _xAxisTickLabelAngleDeg = value;
                // Fonts can only be rebuilt once a graphics context exists; before that,
                // CreateFont picks up the angle when the handle is created.
                if (_graphics != null)
                {
                    CreateFont();
                }
                Invalidate();
            }
        }

        public void ZoomToFull()
        {
            // Drops every entry after the first and returns to it; with a single entry only the
            // repaint happens.
            if (_dataAxisRectangles.Count > 1)
            {
                _dataAxisRectangles.RemoveRange(1, _dataAxisRectangles.Count - 1);
                _dataAxisRectangleIndex = 0;
                _dataAxisRect = _dataAxisRectangles[0];
                OnDataAxisRectChanged();
                UpdateZoomMenuEnableStatus();
            }
            Invalidate();
        }

        public void Zoom(float minX, float maxX, bool autoScaleYAxis)
        {
            // Needs a first series with X and Y data, because the optional Y fit reads that
            // series.
            if (DataCollection.Count < 1 || DataCollection[0].XData == null || DataCollection[0].YData == null)
                return;

            int index1, index2;
            float min, max;
            float pos_x;
            float range_x = maxX - minX;

            // Applied only while the new X span exceeds one millionth of the X data range.
            if (range_x * 1.0e+6f > _xDataMax - _xDataMin)
            {
                _dataAxisRect.Left = minX;
                _dataAxisRect.Right = _dataAxisRect.Left + range_x;
                // The cursor's pixel is converted with the new range and back, which keeps it on
                // the same pixel.
                pos_x = ScreenToDataX(_screenCursorX);
                _screenCursorX = ToScreenX(pos_x, CoordinateType.Data);
                if (autoScaleYAxis)
                {
                    // MathEx.Index locates minX and then maxX in the first series' X values, the
                    // second search starting at the first index; Y minimum and maximum are taken
                    // between them. E.g. Y 2..10 with default margins gives bottom 2-8*0.05=1.6
                    // and top 1.6+8*1.3=12.0.
                    index1 = MathEx.Index(DataCollection[0].XData, minX, 0, DataCollection[0].XData.Count - 1);
                    index2 = MathEx.Index(DataCollection[0].XData, maxX, index1, DataCollection[0].XData.Count - 1);
                    min = MathEx.Min(DataCollection[0].YData[index1], DataCollection[0].YData, index1, index2);
                    max = MathEx.Max(DataCollection[0].YData[index2], DataCollection[0].YData, index1, index2);
                    float range_y = max - min;
                    _dataAxisRect.Bottom = min - range_y * _dataAxisBottomPercentMargin;
                    _dataAxisRect.Top = _dataAxisRect.Bottom + range_y * (1 + _dataAxisTopPercentMargin + _dataAxisBottomPercentMargin);
                    float pos_y = ScreenToDataY(_screenCursorY);
                    _screenCursorY = ToScreenY(pos_y, CoordinateType.Data);
                }
                UpdateAxisPositions(_graphics);
                UpdateAxisDataRectangleList();
                UpdateDataCursorCoordinates();
                // Only DataAxisRect is announced here; the history push already refreshed the menu
                // state.
                OnPropertyChanged("DataAxisRect");
                Invalidate();
            }
        }

        /// <summary>
        /// 縮小/放大顯示當時的X/Y數軸範圍
        /// </summary>
        public void ZoomIn()
        {
            // Halves each zoomable span around its centre: Left moves in by a quarter of the old
            // width, so 0..100 becomes 25..75.
            if(XAxisZoomable || YAxisZoomable)
            {
                if (XAxisZoomable)
                {
                    float dx = _dataAxisRect.Width / 2;
                    _dataAxisRect.Left = _dataAxisRect.Left + dx / 2;
                    _dataAxisRect.Right = _dataAxisRect.Left + dx;
                }
                if (YAxisZoomable)
                {
                    float dy = _dataAxisRect.Height / 2;
                    _dataAxisRect.Bottom = _dataAxisRect.Bottom + dy / 2;
                    _dataAxisRect.Top = _dataAxisRect.Bottom + dy;
                }
            
                // The history push comes first; OnDataAxisRectChanged then recomputes the layout,
                // updates the menu and notifies listeners.
                UpdateAxisDataRectangleList();
                OnDataAxisRectChanged();
                Invalidate();
            }
        }

        /// <summary>
        /// 縮小/放大顯示當時的X數軸範圍
        /// </summary>
        public void ZoomInX()
        {
            if (XAxisZoomable)
            {
                // X-only version of ZoomIn; 0..100 becomes 25..75.
                float dx = _dataAxisRect.Width / 2;
                _dataAxisRect.Left = _dataAxisRect.Left + dx / 2;
                _dataAxisRect.Right = _dataAxisRect.Left + dx;
                UpdateAxisDataRectangleList();
                OnDataAxisRectChanged();
                Invalidate();
            }
        }

        /// <summary>
        /// 縮小/放大顯示當時的Y數軸範圍
        /// </summary>
        public void ZoomInY()
        {
            if (YAxisZoomable)
            {
                // Y-only version of ZoomIn; Bottom moves up by a quarter of the old height.
                float dy = _dataAxisRect.Height / 2;
                _dataAxisRect.Bottom = _dataAxisRect.Bottom + dy / 2;
                _dataAxisRect.Top = _dataAxisRect.Bottom + dy;
                UpdateAxisDataRectangleList();
                OnDataAxisRectChanged();
                Invalidate();
            }
        }

        public void ZoomOut()
        {
            // Doubles each zoomable span around its centre: 25..75 becomes 0..100 (Left 25 minus a
            // quarter of the new width 100).
            if (XAxisZoomable || YAxisZoomable)
            {
                if (XAxisZoomable)
                {
                    float dx = _dataAxisRect.Width * 2;
                    _dataAxisRect.Left -= dx / 4;
                    _dataAxisRect.Right = _dataAxisRect.Left + dx;
                }
                if (YAxisZoomable)
                {
                    float dy = _dataAxisRect.Height * 2;
                    _dataAxisRect.Bottom -= dy / 4;
                    _dataAxisRect.Top = _dataAxisRect.Bottom + dy;
                }


                UpdateAxisDataRectangleList();
                OnDataAxisRectChanged();
                Invalidate();
            }
        }

        public void ZoomOutX()
        {
            if (XAxisZoomable)
            {
                // X-only version of ZoomOut.
                float dx = _dataAxisRect.Width * 2;
                _dataAxisRect.Left -= dx / 4;
                _dataAxisRect.Right = _dataAxisRect.Left + dx;

                UpdateAxisDataRectangleList();
                OnDataAxisRectChanged();
                Invalidate();
            }
        }

        public void ZoomOutY()
        {
            if (YAxisZoomable)
            {
                // Y-only version of ZoomOut.
                float dy = _dataAxisRect.Height * 2;
                _dataAxisRect.Bottom -= dy / 4;
                _dataAxisRect.Top = _dataAxisRect.Bottom + dy;

                UpdateAxisDataRectangleList();
                OnDataAxisRectChanged();
                Invalidate();
            }
        }

        public void PanX(float percentVisibleDataWidth)
        {
            // Shifts X by a fraction of the visible width, e.g. 0.5 on 10..30 gives 20..40; a zero
            // fraction does nothing, which is what Shift alone with an arrow key passes.
            if (XAxisZoomable && MathEx.FloatCompare(percentVisibleDataWidth, 0) != 0)
            {
                float offsetX = percentVisibleDataWidth * _dataAxisRect.Width;
                _dataAxisRect.Left += offsetX;
                _dataAxisRect.Right += offsetX;
                UpdateAxisDataRectangleList();
                OnDataAxisRectChanged();
                Invalidate();
            }
        }

        //以CenterX為中心點以固定X軸的長度移動
        public void PanX(float CenterX, bool autoScaleYAxis)
        {
            // Ignored without first-series data or when CenterX lies outside the data extent
            // (compared with FloatCompare).
            if (DataCollection.Count < 1 || DataCollection[0].XData == null || DataCollection[0].YData == null || MathEx.FloatCompare(CenterX, _xDataMin) < 0 || MathEx.FloatCompare(CenterX, _xDataMax) > 0)
                return;

            // Only recentres when CenterX lies outside the visible window or on its edge; the
            // width is kept.
            if (CenterX <= _dataAxisRect.Left || CenterX >= _dataAxisRect.Right)
            {
                float halfWidth = _dataAxisRect.Width * 0.5f;
                float newXMin = CenterX - halfWidth;
                float newXMax = CenterX + halfWidth;

                _dataAxisRect.Left = newXMin;
                _dataAxisRect.Right = newXMax;

                if (autoScaleYAxis)
                {
                    // Same first-series Y fit as in Zoom, over the new X window.
                    int index1 = MathEx.Index(DataCollection[0].XData, newXMin, 0, DataCollection[0].XData.Count - 1);
                    int index2 = MathEx.Index(DataCollection[0].XData, newXMax, index1, DataCollection[0].XData.Count - 1);
                    float min = MathEx.Min(DataCollection[0].YData[index1], DataCollection[0].YData, index1, index2);
                    float max = MathEx.Max(DataCollection[0].YData[index2], DataCollection[0].YData, index1, index2);
                    float range_y = max - min;
                    _dataAxisRect.Bottom = min - range_y * _dataAxisBottomPercentMargin;
                    _dataAxisRect.Top = _dataAxisRect.Bottom + range_y * (1 + _dataAxisTopPercentMargin + _dataAxisBottomPercentMargin);
                }
                UpdateAxisPositions(_graphics);
                UpdateAxisDataRectangleList();
                OnPropertyChanged("DataAxisRect");
                Invalidate();
            }
        }

        public void PanY(float percentVisibleDataHeight)
        {
            // Positive fractions move the range towards larger Y values, so the data appear lower
            // on screen.
            if (YAxisZoomable && MathEx.FloatCompare(percentVisibleDataHeight, 0) != 0)
            {
                float offsetY = percentVisibleDataHeight * _dataAxisRect.Height;
                _dataAxisRect.Bottom += offsetY;
                _dataAxisRect.Top += offsetY;
                UpdateAxisDataRectangleList();
                OnDataAxisRectChanged();
                Invalidate();
            }
        }


        public void AddCustomControl(Control control, CustomControlLocation location)
        {
            // A control that is already a child is ignored, so its placement is not replaced.
            if (!Controls.Contains(control))
            {
                this.Controls.Add(control);
                this._customControlLocation.Add(control, location);
                UpdateCustomControlLocation();
            }
        }

        public void RemoveCustomControl(Control control)
        {
            // Removes the child and its placement, then lays out the remaining custom controls.
            if (this.Controls.Contains(control))
            {
                this.Controls.Remove(control);
                this._customControlLocation.Remove(control);
                UpdateCustomControlLocation();
            }
        }

        /// <summary>
        /// 更新XAxisLimits和YAxisLimits，並重新顯示圖表
        /// </summary>
        public void UpdateAutoAxisLimits()
        {
            //計算DataCollection中所有DataSeries資料中的左右座標數據最大值與最小值
            GetXDataMinMax(out _xDataMin, out _xDataMax);
            GetYDataMinMax(out _yDataMin, out _yDataMax);
            // _maxDataRectangle keeps the raw data extent; MoveXCursor clamps scrolling to it and
            // GetAdjustedYMinMax reads its Bottom.
            _maxDataRectangle.Left = _xDataMin;
            _maxDataRectangle.Right = _xDataMax;
            _maxDataRectangle.Bottom = _yDataMin;
            _maxDataRectangle.Top = _yDataMax;

            //設定XAxisLimits和YAxisLimits
            if (_autoScaleXAxis)
            {
                // The X range with margins becomes history entry 0, so any zoom is discarded; the
                // stored limits remain the raw extent without margins.
                SetFullDataAxisRectXWithMargins();
                _xAxisLimits = new float[] { _xDataMin, _xDataMax };
            }
            if (_autoScaleYAxis)
            {
                // Y limits include the percent margins; setting them also restarts the history.
                float[] ylims = GetAdjustedYMinMax(_yDataMin, _yDataMax);
                SetFullDataAxisRectY(ylims[0], ylims[1]);
                _yAxisLimits = ylims;
            }


            //重新顯示圖表
            Invalidate();
        }

        #region START / END DRAW  USED BY METHODS
        /// <summary>
        /// Nesting count: only the first SuspendDrawing and the matching last ResumeDrawing send
        /// WM_SETREDRAW, so calls must be paired; the final resume repaints at once.
        /// </summary>
        int _suspendRedrawCount = 0;

        public void SuspendDrawing()
        {
            if (_suspendRedrawCount == 0)
            {
                Win32.SendMessage(this.Handle, Win32.WM_SETREDRAW, false, 0);
            }
            _suspendRedrawCount++;
        }

        public void ResumeDrawing()
        {
            _suspendRedrawCount--;
            if (_suspendRedrawCount == 0)
            {
                Win32.SendMessage(this.Handle, Win32.WM_SETREDRAW, true, 0);
                this.Refresh();
            }
        }
        #endregion START / END DRAW  USED BY METHODS

        public bool ClientPointInAxis(int x, int y)
        {
            // Inclusive bounds, whereas the cursor moves require a point strictly inside the plot.
            return x >= ScreenAxisLeft &&
                x <= ScreenAxisRight &&
                y >= ScreenAxisTop && 
                y <= ScreenAxisBottom;
        }

        /// <summary>
        /// 根據預定的Location設定_customControlLocation中Control在圖表Form上的顯示座標
        /// </summary>
        public void UpdateCustomControlLocation()
        {
            // Controls are laid out in Controls order. AxisTopRight controls line up leftwards
            // from the plot's top-right corner. ChartTopRight controls are squares in the band
            // above the plot, lining up leftwards from the right padding. ChartBottomLeft controls
            // line up rightwards along the bottom, ChartTopLeft controls along the top, and
            // ChartCenter controls sit in the middle of the chart.
            int axisTopRight = this.ScreenAxisRight - 1;
            // Running edges for each placement group; each placed control advances its group's
            // edge.
            int chartTopRight = this.ClientSize.Width - this.Padding.Right + 1;
            int chartBottomLeft = this.Padding.Left;
            int chartTopLeft = this.Padding.Left;

            foreach (Control c in this.Controls)
            {
                // Hidden children and children without a registered placement are left where they
                // are.
                if (c.Visible && this._customControlLocation.Keys.Contains(c))
                {
                    switch (_customControlLocation[c])
                    {
                        case CustomControlLocation.AxisTopRight:
                            c.Left = axisTopRight - c.Width + 1;
                            c.Top = ScreenAxisTop + 1;
                            // The next control in this group ends one pixel left of this control's
                            // left edge.
                            axisTopRight = axisTopRight - c.Width;
                            break;
                        case CustomControlLocation.ChartTopRight:
                            // A square sized to the even pixel count between the top padding and
                            // the plot top; e.g. plot top 25 and padding 4 give 2*((25-4-1)/2) =
                            // 20.
                            c.Height = 2 * ((ScreenAxisTop - Padding.Top - 1) / 2);
                            c.Width = c.Height;
                            c.Left = chartTopRight - (c.Width + 1);
                            c.Top = Padding.Top;
                            chartTopRight = chartTopRight - c.Width - 1;
                            break;
                        case CustomControlLocation.ChartBottomLeft:
                            c.Left = chartBottomLeft;
                            c.Top = ClientSize.Height - c.Height - 1;
                            // Bottom-left controls line up rightwards with one pixel between them.
                            chartBottomLeft = chartBottomLeft + c.Width + 1;
                            break;
                        case CustomControlLocation.ChartTopLeft:
                            c.Left = chartTopLeft;
                            c.Top = Padding.Top;
                            chartTopLeft = chartTopLeft + c.Width + 1;
                            break;
                        case CustomControlLocation.ChartCenter:
                            // Centred controls are not advanced, so several of them overlap.
                            c.Left = (ClientSize.Width - c.Width) / 2;
                            c.Top = (ClientSize.Height - c.Height) / 2;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion Public Methods

        #region Public Properties
        /// <summary>
        /// 繪圖區最上方標題
        /// </summary>
        public string Title
        {
            get { return Text; }
            set
            {
                // Changing the title recomputes the top edge even when it is not automatic, since
                // a title above the plot reserves a text row.
                if (Text != value)
                {
                    Text = value;
                    UpdateScreenAxisTop();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 繪圖標題字串相對於圖表主體區域的位置
        /// </summary>
        public TextLocation TitleLocation 
        {
            get { return _titleLocation; }
            set 
            {
                if (_titleLocation != value)
                {
                    _titleLocation = value;
                    UpdateScreenAxisTop();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 顯示「數據座標游標」坐標值（X,Y）的字串在在圖表主體區域上的位置
        /// </summary>
        public TextLocation DataCoordinatesLocation 
        {
            get { return _dataCoordinatesLocation; }
            set 
            {
                if (_dataCoordinatesLocation != value)
                {
                    _dataCoordinatesLocation = value;
                    UpdateScreenAxisTop();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 繪圖區背景顏色塊
        /// </summary>
        public Color TitleBarColor
        {
            get { return _titleBarColor; }
            set
            {
                if (_titleBarColor != value)
                {
                    // No repaint is requested; the colour also fills the title band and the
                    // coordinate text background.
                    _titleBarColor = value;
                }
            }
        }

        /// <summary>
        /// X軸數線名稱
        /// </summary>
        public string XLabel
        {
            get { return _xLabel; }
            set 
            {
                _xLabel = value;
                // An empty label frees the text row under the tick labels; the bottom is only
                // recomputed when it is automatic, and no repaint is requested.
                if (AutoScreenAxisBottom)
                    UpdateScreenAxisBottom();
            }
        }

        /// <summary>
        /// Y軸數線名稱
        /// </summary>
        public string YLabel
        {
            get { return _yLabel; }
            // Only stored; the left edge reflects it at the next UpdateAxisPositions.
            set { _yLabel = value; }
        }
        
        /// <summary>
        /// 畫布上加上的Y軸數據的集合
        /// </summary>
        public BindingList<DataSeries> DataCollection
        {
            get
            {
                return _dataCollection;
            }
        }

        /// <summary>
        /// 是否顯示圖形X軸線
        /// </summary>
        public bool XAxisVisible
        {
            get { return _xAxisVisible; }
            set { _xAxisVisible = value; }
        }

        /// <summary>
        /// 是否顯示圖形Y軸線
        /// </summary>
        public bool YAxisVisible
        {
            get { return _yAxisVisible; }
            set { _yAxisVisible = value; }
        }

        /// <summary>
        /// 是否顯示圖形四周圍線
        /// </summary>
        public bool BoxVisible
        {
            get { return _boxVisible; }
            set { _boxVisible = value; }
        }

        /// <summary>
        /// Chart上的「數據座標游標」類型（包括垂直線、水平線、十字線）
        /// </summary>
        public DataCursorType DataCursorType 
        {
            get { return _dataCursorType; }
            // Plain assignment: unlike ToggleCursor, nothing is drawn or erased and the top edge
            // is not recomputed.
            set { _dataCursorType = value; }
        }

        public bool DataCursorFollowMouse 
        {
            get { return _dataCursorFollowMouse; }
            set { _dataCursorFollowMouse = value; }
        }

        /// <summary>
        /// 是否在圖表上方顯示數據游標的坐標值
        /// </summary>
        public bool ShowCursorCoordinates 
        {
            get { return _showCursorCoordinates; }
            set 
            {
                // The coordinate row above the plot is reserved only while this is on, so the top
                // edge is recomputed.
                if (_showCursorCoordinates != value)
                {
                    _showCursorCoordinates = value;
                    UpdateScreenAxisTop();
                    Invalidate();
                }
            }
        }


        /// <summary>
        /// 由數據collection決定X軸curve顯示最大左右座標值範圍; 若否則由XAxisLimits屬性決定X軸數據顯示最大左右座標值
        /// </summary>
        public bool AutoScaleXAxis
        {
            get
            {
                return _autoScaleXAxis;
            }
            set
            {
                if (_autoScaleXAxis != value)
                {
                    _autoScaleXAxis = value;

                    // Switching on re-applies the auto range with margins; switching off applies
                    // the stored XAxisLimits. Either way the zoom history restarts.
                    if (_autoScaleXAxis)
                    {
                        SetFullDataAxisRectXWithMargins();
                    }
                    else
                    {
                        SetFullDataAxisRectX(_xAxisLimits[0], _xAxisLimits[1]);
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 由數據collection決定Y軸curve顯示最大上下座標值範圍; 若否則由YAxisLimits屬性決定Y軸數據顯示最大上下座標值
        /// </summary>
        public bool AutoScaleYAxis
        {
            get
            {
                return _autoScaleYAxis;
            }
            set
            {
                if (_autoScaleYAxis != value)
                {
                    _autoScaleYAxis = value;

                    if (_autoScaleYAxis)
                    {
                        // Switching on fits Y to the data with margins and stores those limits;
                        // switching off applies the stored YAxisLimits.
                        float[] ylims = GetAdjustedYMinMax(_yDataMin, _yDataMax);
                        SetFullDataAxisRectY(ylims[0], ylims[1]);
                        _yAxisLimits = ylims;
                    }
                    else
                    {
                        SetFullDataAxisRectY(_yAxisLimits[0], _yAxisLimits[1]);
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 設定繪圖區軸線所顯示的數據最左與最右範圍
        /// </summary>
        public float[] XAxisLimits
        {
            get
            {
                return _xAxisLimits;
            }
            set
            {
                // Expects {min, max}; setting it turns auto-scale off and restarts zoom history.
                // When max equals min the array is stored but the shown range stays.
                _xAxisLimits = value;
                _autoScaleXAxis = false;
                 SetFullDataAxisRectX(_xAxisLimits[0], _xAxisLimits[1]);
                Invalidate();
            }
        }

        /// <summary>
        /// 設定繪圖區軸線所顯示的數據最上與最下範圍
        /// </summary>
        public float[] YAxisLimits
        {
            get 
            {
                return _yAxisLimits;
            }
            set
            {
                // Same as XAxisLimits for Y: {bottom, top}, auto-scale off, history restarted.
                _yAxisLimits = value;
                _autoScaleYAxis = false;

                SetFullDataAxisRectY(_yAxisLimits[0], _yAxisLimits[1]);
                Invalidate();
            }
        }

        /// <summary>
        /// 取得繪圖區軸線所顯示的數據最左與最右範圍
        /// </summary>
        public float[] XAxisDisplayLimits
        {
            get
            {
                // A new array on each read holding the current, possibly zoomed, range.
                float left = _dataAxisRect.Left;
                float right = left + _dataAxisRect.Width;
                return new float[] { left, right };
            }
        }

        /// <summary>
        /// 取得繪圖區軸線所顯示的數據最上與最下範圍
        /// </summary>
        public float[] YAxisDisplayLimits
        {
            get
            {
                float bottom = _dataAxisRect.Bottom;
                float top = bottom + _dataAxisRect.Height;
                return new float[] { bottom, top };
            }
        }

        /// <summary>
        /// 加在圖形上的文字符號Annotation列表，所有由Chart所建立的TextAnnotation會自動加到此List中
        /// </summary>
        public List<TextAnnotation> TextAnnotationList 
        {
            get 
            {
                // Created on first access, so the property never returns null; the other
                // annotation lists follow the same rule.
                if (_textAnnotationList == null)
                    _textAnnotationList = new List<TextAnnotation>();
                return _textAnnotationList; 
            }
        }

        /// <summary>
        /// 加在圖形上的Point Annotation列表，所有由Chart所建立的PointAnnotation會自動加到此List中
        /// </summary>
        public List<PointAnnotation> PointAnnotationList
        {
            get 
            {
                if (_pointAnnotationList == null)
                    _pointAnnotationList = new List<PointAnnotation>();
                return _pointAnnotationList; 
            }
        }

        /// <summary>
        /// 加在圖形上的Line Annotation列表，所有由Chart所建立的LineAnnotation會自動加到此List中
        /// </summary>
        public List<LineAnnotation> LineAnnotationList
        {
            get 
            {
                if (_lineAnnotationList == null)
                    _lineAnnotationList = new List<LineAnnotation>();
                return _lineAnnotationList; 
            }
        }

        /// <summary>
        /// 加在圖形上的Rectangle Annotation列表，所有由Chart所建立的RectAnnotation會自動加到此List中
        /// </summary>
        public List<RectAnnotation> RectAnnotationList 
        {
            get 
            {
                if (_rectAnnotationList == null)
                    _rectAnnotationList = new List<RectAnnotation>();
                return _rectAnnotationList;
            }
        }

        /// <summary>
        /// 加在圖形上的由ChartControl使用者所建立的AnnotationBase物件（如：RectAnnotationWithCenterLines）列表，
        /// 所有由使用者所建立的AnnotationBase物件會自動加到此List中
        /// </summary>
        public List<AnnotationBase> CustomAnnotationList
        {
            get
            {
                if (_customAnnotationList == null)
                    _customAnnotationList = new List<AnnotationBase>();
                return _customAnnotationList;
            }
        }

        /// <summary>
        /// 當ChartControl使用者建立TextAnnotation時的各種預設屬性值
        /// </summary>
        public TextAnnotation DefaultTextAnnotation
        {
            get
            {
                // Created with this chart as parent; changes to it shape later text annotations
                // made by CreateTextAnnotation().
                if (_defaultTextAnnotation == null)
                    _defaultTextAnnotation = new TextAnnotation(this);
                return _defaultTextAnnotation;
            }
        }

        /// <summary>
        /// 當ChartControl使用者建立PointAnnotation時的各種預設屬性值
        /// </summary>
        public PointAnnotation DefaultPointAnnotation
        {
            get 
            { 
                if(_defaultPointAnnotation == null)
                    _defaultPointAnnotation = new PointAnnotation(this); 
                return _defaultPointAnnotation; 
            }
        }

        /// <summary>
        /// 用來設定LineAnnotation新物件的預設值（例如在使用者畫出LineAnnotation時）
        /// </summary>
        public LineAnnotation DefaultLineAnnotation
        {
            get 
            {
                if (_defaultLineAnnotation == null)
                    _defaultLineAnnotation = new LineAnnotation(this);
                return _defaultLineAnnotation;
            }
        }

        /// <summary>
        /// 用來設定RectAnnotation新物件的預設值（例如在使用者畫出RectAnnotatio時）
        /// </summary>
        public RectAnnotation DefaultRectAnnotation
        {
            get { 
                if (_defaultRectAnnotation == null)
                    _defaultRectAnnotation = new RectAnnotation(this);
                return _defaultRectAnnotation;
            }
        }
        
        /// <summary>
        /// ChartControl中現在被使用者點選到的AnnotationBase物件
        /// </summary>
        public AnnotationBase CurrentAnnotation 
        {
            get { return _currentAnnotation; }
            // Set by a left press on a selectable annotation; DrawAnnotation draws handles only
            // for this one.
            set { _currentAnnotation = value; }
        }

        /// <summary>
        /// 是否在圖表上顯示Y軸垂直數據座標格線
        /// </summary>
        public bool XGridLineVisible 
        {
            get { return _xGridLineVisible; }
            set 
            {
                // Drawn by DrawBottomXAxis as grey vertical lines at the X ticks.
                if (_xGridLineVisible != value)
                {
                    _xGridLineVisible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否在圖表上顯示X軸水平數據座標格線
        /// </summary>
        public bool YGridLineVisible 
        {
            get { return _yGridLineVisible; }
            set 
            {
                // Drawn by DrawLeftYAxis as grey horizontal lines at the Y ticks.
                if (_yGridLineVisible != value)
                {
                    _yGridLineVisible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否在垂直座標軸上顯示Y軸數據刻度線（major ticks）
        /// </summary>
        public bool XAxisTickVisible 
        {
            get { return _xAxisTickVisible; }
            set 
            {
                // Also hides the X tick labels and decides whether UpdateScreenAxisBottom reserves
                // their row.
                if (_xAxisTickVisible != value)
                {
                    _xAxisTickVisible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否在水平座標軸上顯示X軸數據刻度線（major ticks）
        /// </summary>
        public bool YAxisTickVisible 
        {
            get { return _yAxisTickVisible; }
            set 
            {
                // Also hides the Y tick labels and decides whether UpdateScreenAxisLeft reserves
                // their width.
                if (_yAxisTickVisible != value)
                {
                    _yAxisTickVisible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否在座標軸上顯示Y軸微刻度線（minor ticks）
        /// </summary>
        public bool MinorAxisTickVisible 
        {
            get { return _minorAxisTickVisible; }
            set 
            {
                // Minor ticks are only drawn on an axis whose major ticks are visible.
                if (_minorAxisTickVisible != value)
                {
                    _minorAxisTickVisible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 繪圖區在Control上最左端座標（不精確，因為可能會調整例如XLabel以求畫面外觀平衡）（單位：畫素）
        /// </summary>
        public int ScreenAxisLeft 
        {
            get 
            {
                return _screenAxisLeft; 
            }
            set 
            {
                // Any assignment, even of the current value, turns automatic placement of this
                // edge off.
                _autoScreenAxisLeft = false;
                if (_screenAxisLeft != value)
                {
                    _screenAxisLeft = value;
                    OnPropertyChanged("ScreenAxisLeft");
                    UpdateCustomControlLocation();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 繪圖區在Control上最右端座標（不精確，因為可能會調整例如YLabel以求畫面外觀平衡）（單位：畫素）
        /// </summary>
        public int ScreenAxisRight 
        {
            get 
            {
                return _screenAxisRight; 
            }
            set 
            {
                // Custom controls at AxisTopRight are placed from this edge, so they are laid out
                // again.
                _autoScreenAxisRight = false;
                if (_screenAxisRight != value)
                {
                    _screenAxisRight = value;
                    OnPropertyChanged("ScreenAxisRight");
                    UpdateCustomControlLocation();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 繪圖區在Control上最上端座標（不精確，因為可能會調整例如標題以求畫面外觀平衡）（單位：畫素）
        /// </summary>
        public int ScreenAxisTop 
        {
            get 
            { 
                return _screenAxisTop; 
            }
            set 
            {
                // Any assignment turns automatic placement of the top edge off.
                _autoScreenAxisTop = false;
                if (_screenAxisTop != value)
                {
                    _screenAxisTop = value;
                    OnPropertyChanged("ScreenAxisTop");
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 繪圖區在Control上最下端座標（不精確，因為可能會調整例如XLabel以求畫面外觀平衡）（單位：畫素）
        /// </summary>
        public int ScreenAxisBottom 
        {
            get 
            { 
                return _screenAxisBottom; 
            }
            set 
            {
                // Any assignment turns automatic placement of the bottom edge off.
                _autoScreenAxisBottom = false;
                if (_screenAxisBottom != value)
                {
                    _screenAxisBottom = value;
                    OnPropertyChanged("ScreenAxisBottom");
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否由ChartControl自行決定繪圖區Control上最左端的畫素座標
        /// </summary>
        public bool AutoScreenAxisLeft 
        { 
            get { return _autoScreenAxisLeft; }
            set{ _autoScreenAxisLeft = value;}
        }

        /// <summary>
        /// 是否由ChartControl自行決定繪圖區Control上最右端的畫素座標
        /// </summary>
        public bool AutoScreenAxisRight 
        {
            get { return _autoScreenAxisRight; }
            set{ _autoScreenAxisRight = value;}
        }

        /// <summary>
        /// 是否由ChartControl自行決定繪圖區Control上最上端的畫素座標
        /// </summary>
        public bool AutoScreenAxisTop 
        {
            get { return _autoScreenAxisTop; }
            set{ _autoScreenAxisTop = value;}
        }

        /// <summary>
        /// 是否由ChartControl自行決定繪圖區Control上最下端的畫素座標
        /// </summary>
        public bool AutoScreenAxisBottom 
        {
            get { return _autoScreenAxisBottom; }
            set{ _autoScreenAxisBottom = value;}
        }


        /// <summary>
        /// 圖表上X數線是否可縮放
        /// </summary>
        public bool XAxisZoomable
        {
            get { return _xAxisZoomable; }
            set { _xAxisZoomable = value; }
        }

        /// <summary>
        /// 圖表上Y數線是否可縮放
        /// </summary>
        public bool YAxisZoomable
        {
            get { return _yAxisZoomable; }
            set { _yAxisZoomable = value; }
        }

        /// <summary>
        /// 圖表顯示的數據左右座標邊緣和上下座標邊緣
        /// </summary>
        public FRect DataAxisRect 
        {
            get { return _dataAxisRect; }
            set 
            {
                // Assigning pushes the range onto the zoom history as a new step; the rubber band
                // zoom arrives here through ZoomBoxDataRect.
                if (_dataAxisRect != value)
                {
                    _dataAxisRect = value;
                    UpdateZoomMenuEnableStatus();
                    UpdateAxisPositions(_graphics);
                    UpdateAxisDataRectangleList();
                    OnPropertyChanged("DataAxisLeftRight");
                    OnPropertyChanged("DataAxisRect");
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 圖表顯示的數據左右座標邊緣
        /// </summary>
        public FRect DataAxisLeftRight 
        {
            get { return _dataAxisRect; }
            set 
            {
                // Only Left and Right are taken from the value, each compared with FloatCompare;
                // Bottom and Top are ignored and no PropertyChanged is raised.
                bool refeshed = false;
                if (MathEx.FloatCompare(_dataAxisRect.Left, value.Left) != 0)
                {
                    _dataAxisRect.Left = value.Left;
                    refeshed = true;
                }
                if(MathEx.FloatCompare(_dataAxisRect.Right, value.Right) != 0)
                {
                    _dataAxisRect.Right = value.Right;
                    refeshed = true;
                }
                if (refeshed)
                {
                    UpdateAxisPositions(_graphics);
                    UpdateAxisDataRectangleList();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 取得或設定縮放放大區域的矩形資料座標
        /// </summary>
        public FRect ZoomBoxDataRect
        {
            get
            {
                return _zoomBoxDataRect;
            }
            set
            {
                // Accepted only when it differs, history exists, and it is wider and taller than
                // 1e-5 of entry 0; with a full width of 100 the box must exceed 0.001.
                if (_zoomBoxDataRect != value && _dataAxisRectangles.Count > 0)
                {
                    if (value.Width > _dataAxisRectangles[0].Width * 0.00001f)
                    {
                        if (value.Height > _dataAxisRectangles[0].Height * 0.00001f)
                        {
                            _zoomBoxDataRect = value;
                            this.ZoomBox.Rect = _zoomBoxDataRect;
                            // With neither axis zoomable the box is only drawn and the range
                            // stays.
                            if (XAxisZoomable || YAxisZoomable)
                            {
                                this.DataAxisRect = _zoomBoxDataRect;
                            }
                            else
                            {
                                this.Invalidate();
                            }
                            
                            OnPropertyChanged("ZoomBoxDataRect");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 縮放放大矩形區域
        /// </summary>
        public RectAnnotation ZoomBox
        { 
            get
            {
                // Starts hidden, red, unfilled, without resize handles and movable on both axes,
                // so a drag of it re-zooms.
                if (_zoomBox == null)
                {
                    _zoomBox = new RectAnnotation(this, ZoomBoxDataRect);
                    _zoomBox.LineColor = Color.Red;
                    _zoomBox.Fill = false;
                    _zoomBox.HitTestEnabled = true;
                    _zoomBox.XMovable = true;
                    _zoomBox.YMovable = true;
                    _zoomBox.ShowResizeHandles = false;
                    _zoomBox.Visible = false;
                }
                return _zoomBox;
            }
        }

        /// <summary>
        /// 數據座標游標靠近螢幕左邊界的水平位置座標（單位：畫素）
        /// </summary>
        public int ScreenCursorX 
        {
            get 
            { 
                return _screenCursorX; 
            }
            set 
            {
                // Moving is delegated to MoveScreenCursorX, and PropertyChanged fires only when it
                // succeeded.
                if (_screenCursorX != value)
                {
                    if (MoveScreenCursorX(value))
                    {
                        OnPropertyChanged("ScreenCursorX");
                    }
                }
            }
        }

        /// <summary>
        /// 數據座標游標靠近螢幕上邊界的垂直位置座標（單位：畫素）
        /// </summary>
        public int ScreenCursorY 
        {
            get 
            { 
                return _screenCursorY; 
            }
            set 
            {
                // Same rule as ScreenCursorX for the horizontal line.
                if (_screenCursorY != value)
                {
                    if (MoveScreenCursorY(value))
                    {
                        OnPropertyChanged("ScreenCursorY");
                    }
                }
            }
        }

        /// <summary>
        /// 當ChartControl內部的DataSeries List內有DataSeries個數超過一個時，是否要將每個DataSeries各自分開並排顯示成一個個的Chart
        /// </summary>
        public bool StackDataSeries 
        {
            get { return _stackDataSeries; }
            set { _stackDataSeries = value; }
        }
        /// <summary>
        /// 當ChartControl內部的DataSeries List內有DataSeries個數超過一個時，此值表示直條堆疊顯示每個DataSeries對應的Chart的最小高畫素容許值
        /// </summary>
        public int StatckMinChartHeight 
        {
            get { return _statckMinChartHeight; }
            set { _statckMinChartHeight = value; }
        }

        /// <summary>
        /// 是否要先將圖表畫到off-screen的buffer，再顯示到控制項的畫面上（缺點：螢幕更新的速度會慢一些，優點：若有在OfflineChart中做碎片化的處理時，可以隱藏碎片化的痕跡）
        /// </summary>
        public bool UseOffScreenBuffer 
        {
            get { return _useOffScreenBuffer; }
            set { _useOffScreenBuffer = value; }
        }

        /// <summary>
        /// 當圖表有使用offscreen buffer時，是否要保護bitmap的資料不被覆蓋（可加快畫面更新的速度，但若是由OfflineChart發出的圖表就絕不允許使用此項功能）
        /// </summary>
        public bool CacheOffScreenBuffer
        {
            get { return _cacheOffScreenBuffer; }
            set { _cacheOffScreenBuffer = value; }
        }

        /// <summary>
        /// 用來降低數據繪圖時的解析度（由於螢幕解析度有上限，因此過高的數據解析度並不會帶來額外的好處，且減低數據繪圖解析度可加快螢幕更新的速度）
        /// </summary>
        public int DataDrawingPixelDecimation 
        {
            get { return _dataDrawingPixelDecimation; }
            set { _dataDrawingPixelDecimation = value; }
        }

        public float LastMouseDownDataX
        {
            // Converted on each read with the range shown at that moment.
            get { return ScreenToDataX(_mouseDownPosition.X); }
        }

        public float LastMouseDownDataY
        {
            get { return ScreenToDataY(_mouseDownPosition.Y); }
        }
        
        /// <summary>
        /// At the first time the Y-axis is automatically scaled, 
        /// the upper boundary of the chart is set at a certain percentage (here is 25%) 
        /// above the maximum data value. 
        /// This property can be used to specify this percentage.
        /// </summary>
        public float DataAxisTopPercentMargin
        {
            get { return _dataAxisTopPercentMargin; }
            set { _dataAxisTopPercentMargin = value; }
        }

        /// <summary>
        /// At the first time the Y-axis is automatically scaled, the lower boundary of the chart is 
        /// set at a certain percentage (here is 5%) below the minimum data value. 
        /// This property can be used to specify this percentage.
        /// </summary>
        public float DataAxisBottomPercentMargin
        {
            get { return _dataAxisBottomPercentMargin; }
            set { _dataAxisBottomPercentMargin = value; }
        }

        /// <summary>
        /// When the X-axis is automatically scaled, the left boundary is set this fraction of the
        /// data range below the minimum X value (0 by default).
        /// </summary>
        public float DataAxisLeftPercentMargin
        {
            get { return _dataAxisLeftPercentMargin; }
            set { _dataAxisLeftPercentMargin = value; }
        }

        /// <summary>
        /// When the X-axis is automatically scaled, the right boundary is set this fraction of the
        /// data range above the maximum X value (0 by default).
        /// </summary>
        public float DataAxisRightPercentMargin
        {
            get { return _dataAxisRightPercentMargin; }
            set { _dataAxisRightPercentMargin = value; }
        }

        /// <summary>
        /// 當加到圖表上的各種附加「我物件」（Annotation）開始繪圖時，所用到的pen的list
        /// </summary>
        public List<Pen> DefaultPenList
        {
            get
            {
                // Annotations whose Pen is one of these pens are drawn in per-pen passes and
                // skipped by the plain passes.
                if (_defaultPenList == null)
                {
                    _defaultPenList = new List<Pen>();
                }
                return _defaultPenList;
            }
        }

        /// <summary>
        /// 設為False可關閉Chart上所有Text/Line/Point/Rectangle等物件的HitTest的判斷功能，如此滑鼠與物件間的互動會喪失（棄用此功能可以加速繪圖）
        /// </summary>
        public bool HitTestEnabled
        {
            get
            {
                return _hitTestEnabled;
            }
            set
            {
                // Checked in OnMouseDown and OnMouseMove: with it off no annotation is selected or
                // dragged and the pointer shape is not updated, but a drag can still draw a zoom
                // box.
                _hitTestEnabled = value;
            }
        }

        /// <summary>
        /// 是否要在Chart的左上角顯示數據列的名稱
        /// </summary>
        public bool ShowDataSeriesLegend
        {
            get 
            {
                return _showDataSeriesLegend; 
            }
            set 
            {
                _showDataSeriesLegend = value;
            }
        }

        /// <summary>
        /// 是否要在Chart的左上角顯示DataAnnotationLegend所列示的文字一覽表
        /// </summary>
        public bool ShowDataAnnotationLegend 
        {
            get 
            { 
                return _showDataAnnotationLegend; 
            }
            set 
            {
                _showDataAnnotationLegend = value;
            }
        }

        public string DataAnnotationLegend 
        {
            get
            { 
                return _dataAnnotationLegend;
            }
            set
            {
                _dataAnnotationLegend = value;
            }
        }

        /// <summary>
        /// 圖例(DataSeries的Name)的顏色
        /// </summary>
        public Color LegendTextColor
        {
            get
            {
                return _LegendTextColor;
            }
            set
            {
                _LegendTextColor = value;
            }
        }
        #endregion Public Properties

        #region Event Overriding
        // Fires when the control's handle has been created
        protected override void OnHandleCreated(EventArgs e)
        {
            // One window Graphics is kept for the control's lifetime and disposed in
            // OnHandleDestroyed.
            base.OnHandleCreated(e);

            // Create a graphics context for this control
            _graphics = CreateGraphics();

            // Fonts need the graphics context, so they are rebuilt here after it exists.
            CreateFont();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {   
            _graphics.Dispose();
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A collapsed or minimized control has no area to draw, and a zero-sized Bitmap cannot
            // be built.
            if ((ClientSize.Width <= 0) || (ClientSize.Height <= 0))
                return;

            // Inverted cursor lines are erased while they still match the screen, before the
            // redraw paints over them.
            RemoveDataCursor();
            Graphics g = e.Graphics;
            if (UseOffScreenBuffer)
            {
                if (_offScreenBuffer != null)
                {
                    // The buffer is reused only when caching is on and the size still matches;
                    // otherwise it is rebuilt.
                    if (!CacheOffScreenBuffer || (_offScreenBuffer.Width != ClientSize.Width || _offScreenBuffer.Height != ClientSize.Height))
                    {
                        _offScreenBuffer.Dispose();
                        _offScreenBuffer = null;
                    }
                }
                if (_offScreenBuffer == null)
                {
                    _offScreenBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
                }
                // The buffer is cleared to BackColor because OnPaintBackground skips the erase in
                // this mode.
                g = Graphics.FromImage(_offScreenBuffer);
                g.Clear(BackColor);
            }

            // A full repaint wipes any inverted lines, so the flags are cleared before drawing.
            _xDataCursorMoved = false;
            _yDataCursorMoved = false;
            Draw(g);

            if (UseOffScreenBuffer)
            {
                // The finished image reaches the window in a single call, then the buffer Graphics
                // is released.
                e.Graphics.DrawImage(_offScreenBuffer, 0, 0);
                g.Dispose();
            }

            if (TabStop && ShowFocusCues && ContainsFocus)
            {
                DrawFocusRectangle(e.Graphics);
            }

            
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // we shall not need to draw background
            if (!UseOffScreenBuffer)
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeChart();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            Point p = PointToClient(MousePosition);
            // A double click below the top edge of the plot resets zoom; in the band above it the
            // base handler runs.
            if (p.Y > _screenAxisTop)
            {
                ZoomToFull();
            }
            else
            {
                base.OnDoubleClick(e);
            }
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Backspace: back, Shift forward; Ctrl with plus or minus: zoom in or out; Ctrl+F:
            // full range; arrows with modifiers pan; Ctrl or Shift with X or Y zooms that axis
            // when its cursor is on. The base handler runs afterwards in every case.
            switch (e.KeyCode)
            {
                case Keys.Back:
                    {
                        if (e.Shift)
                        {
                            ZoomForward();
                        }
                        else
                        {
                            ZoomBack();
                        }
                        break;
                    }
                case Keys.Add:
                case Keys.Oemplus:
                    {
                        if (e.Control)
                        {
                            ZoomIn();
                        }
                        break;
                    }
                case Keys.Subtract:
                case Keys.OemMinus:
                    {
                        if (e.Control)
                        {
                            ZoomOut();
                        }
                        break;
                    }
                case Keys.F:
                    {
                        if (e.Control)
                        {
                            ZoomToFull();
                        }
                        break;
                    }
                case Keys.Left:
                    {
                        // Pan step: Ctrl+Shift one full span, Ctrl half, Alt 1%; Shift alone
                        // leaves 0, which PanX ignores.
                        if (e.Control || e.Shift || e.Alt)
                        {
                            float percent = 0;
                            if (e.Control && e.Shift)
                            {
                                percent = -1;
                            }
                            else if (e.Control)
                            {
                                percent = -0.5f;
                            }
                            else if (e.Alt)
                            {
                                percent = -0.01f;
                            }
                            PanX(percent);
                        }
                        break;
                    }
                case Keys.Right:
                    {
                        if (e.Control || e.Shift || e.Alt)
                        {
                            float percent = 0;
                            if (e.Control && e.Shift)
                            {
                                percent = 1;
                            }
                            else if (e.Control)
                            {
                                percent = 0.5f;
                            }
                            else if (e.Alt)
                            {
                                percent = 0.01f;
                            }
                            PanX(percent);
                        }
                        break;
                    }
                case Keys.Up:
                    {
                        // Up pans towards larger Y values, Down towards smaller ones.
                        if (e.Control || e.Shift || e.Alt)
                        {
                            float percent = 0;
                            if (e.Control && e.Shift)
                            {
                                percent = 1;
                            }
                            else if (e.Control)
                            {
                                percent = 0.5f;
                            }
                            else if (e.Alt)
                            {
                                percent = 0.01f;
                            }
                            PanY(percent);
                        }
                        break;
                    }
                case Keys.Down:
                    {
                        if (e.Control || e.Shift || e.Alt)
                        {
                            float percent = 0;
                            if (e.Control && e.Shift)
                            {
                                percent = -1;
                            }
                            else if (e.Control)
                            {
                                percent = -0.5f;
                            }
                            else if (e.Alt)
                            {
                                percent = -0.01f;
                            }
                            PanY(percent);
                        }
                        break;
                    }
                case Keys.Y:
                    {
                        // Ctrl zooms in and Shift out; with both held, Shift wins because it is
                        // checked first.
                        if (e.Control || e.Shift)
                        {
                            if (this.DataCursorType == DataCursorType.Y || this.DataCursorType == DataCursorType.Both)
                            {
                                if (e.Shift)
                                {
                                    ZoomOutY();
                                }
                                else
                                {
                                    ZoomInY();
                                }
                            }
                        }
                        break;
                    }
                case Keys.X:
                    {
                        if (e.Control || e.Shift)
                        {
                            if (this.DataCursorType == DataCursorType.X || this.DataCursorType == DataCursorType.Both)
                            {
                                if (e.Shift)
                                {
                                    ZoomOutX();
                                }
                                else
                                {
                                    ZoomInX();
                                }
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
            base.OnKeyDown(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Rebuilds the GDI fonts and the row height; edges pick them up at the next
            // UpdateAxisPositions.
            CreateFont();
        }

        /// <summary>
        /// Renders the control to indicate that the focus state should change or the user 
        /// interface state has changed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnChangeUICues(UICuesEventArgs e)
        {
            base.OnChangeUICues(e);

            // If we're asked to paint during the UICuesState message then
            // don't only draw the border, but also the focus rect

            if ((TabStop && e.ChangeFocus) || e.ChangeKeyboard)
            {
                // Draws the focus rectangle directly, outside a paint cycle.
                Graphics g = CreateGraphics();
                DrawFocusRectangle(g);
                g.Dispose();
            }
        }

        /// <summary>
        /// Occurs when the control has received input focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (TabStop && ShowFocusCues && ContainsFocus)
            {
                Graphics g = CreateGraphics();
                DrawFocusRectangle(g);
                g.Dispose();
            }
        }

        /// <summary>
        /// Occurs when the control has lost its input focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // The repaint removes the focus rectangle.
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Takes focus so the keyboard shortcuts in OnKeyDown reach this control.
            if (TabStop)
            {
                Focus();
            }
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            ResizeChart();
        }
        #endregion Event Overriding

        #region Event

        //For Annotation Event
        public event EventHandler<AnnotationEventArgs> AnnotationEvent
        {
            add
            {
                // Handler changes are serialised under a lock on the chart.
                lock (this)
                {
                    _annotationEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    _annotationEvent -= value;
                }
            }
        }

        //For ContextMenuPopupEvent. You can add menu item in your code  
        public event EventHandler<EventArgs> ContextMenuPopupEvent
        {
            add
            {
                lock (this)
                {
                    _contextMenuPopupEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    _contextMenuPopupEvent -= value;
                }
            }
        }

        #region Mouse Event
        void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Recorded for every button; drag offsets, the rubber band and LastMouseDownDataX/Y
            // use it.
            _mouseDownPosition.X = e.X;
            _mouseDownPosition.Y = e.Y;

            if (HitTestEnabled)
            {
                // Hit order is custom, rectangles, lines, points, text; the first hit wins.
                _hitTestLocation = HitTest(e.X, e.Y, out _mouseDownAnnotation);

                if (e.Button == MouseButtons.Left)
                {
                    if (_hitTestLocation != LocationOnAnnotation.NotOnAnnotation)
                    {
                        if (_mouseDownAnnotation.Selectable)
                        {
                            ChangeCurrentAnnotation(_mouseDownAnnotation);
                        }
                    }
                    // Only movable annotations start a drag: MouseDown is raised, their old
                    // coordinates saved, and their group drawn inverted as the first drag outline.
                    if (_mouseDownAnnotation != null)
                    {
                        if (_mouseDownAnnotation.XMovable || _mouseDownAnnotation.YMovable)
                        {
                            if (_annotationEvent != null)
                            {
                                _annotationEvent(this, new AnnotationEventArgs(_mouseDownAnnotation, AnnotationEventType.MouseDown));
                            }
                            _mouseDownAnnotation.SaveOldCoordinate();
                            // Each later mouse move inverts this outline again to erase it before
                            // drawing the next one.
                            _mouseDownAnnotation.DrawGroup(_graphics, (int)RasterOperation.NOT);
                        }
                    }
                }
            }
        }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Without buttons: cursors follow the mouse when asked, and the pointer shape follows
            // annotations under it.
            if (e.Button == MouseButtons.None)
            {
                if (DataCursorFollowMouse && (e.X > this.ScreenAxisLeft) && (e.X < this.ScreenAxisRight) && (e.Y > this.ScreenAxisTop) && (e.Y < this.ScreenAxisBottom))
                {
                    if ((this.DataCursorType == DataCursorType.Both) || (this.DataCursorType == DataCursorType.X))
                    {
                        ScreenCursorX = e.X;
                    }

                    if ((this.DataCursorType == DataCursorType.Both) || (this.DataCursorType == DataCursorType.Y))
                    {
                        ScreenCursorY = e.Y;
                    }
                }

                // Changes cursor to notify a user.
                if (HitTestEnabled)
                {
                    SetCursor(e.X, e.Y); 
                }
            }
            else if (e.Button == MouseButtons.Left && Capture == true)
            {
                //Drag the annotations
                AnnotationBase an = _newAnnotation;
                if (an == null)
                {
                    an = _mouseDownAnnotation;
                }

                if (an != null)
                {
                    if (an.XMovable || an.YMovable)
                    {
                        _mouseMoved = true;
                        // Erase the outline at its previous position.
                        an.DrawGroup(_graphics, (int)RasterOperation.NOT);
                        float offsetH = 0;
                        if (an.XMovable)
                        {
                            // Offsets are measured from the press point, so each call passes the
                            // total displacement; Y is negated because screen Y grows downward.
                            // E.g. 20 px up on a 200 px plot showing 0..10 gives +1.0.
                            offsetH = ScreenToDataSizeX(e.X - _mouseDownPosition.X, an.XCoordinateType);
                        }
                        float offsetV = 0;
                        if (an.YMovable)
                        {
                            offsetV = ScreenToDataSizeY(e.Y - _mouseDownPosition.Y, an.YCoordinateType);
                        }

                        an.Offset(offsetH, offsetV, _hitTestLocation);

                        an.DrawGroup(_graphics, (int)RasterOperation.NOT);
                        
                        // A drag of an annotation never starts a zoom box.
                        return;
                    }
                }
 
                if (XAxisZoomable|| YAxisZoomable)
                {
                    //Zoom area
                    if (_dataAxisRectangles.Count > 0)
                    {
                        if (_zooming)
                        {
                            // Inverting the previous band erases it.
                            DrawErasableRectangle(_zoomRect);
                        }
                        Point pt1 = _mouseDownPosition;
                        // With Y not zoomable the band spans the plot's full height; with X not
                        // zoomable, its full width.
                        if (!YAxisZoomable)
                        {
                            pt1.Y = _screenAxisTop;
                        }
                        else if (!XAxisZoomable)
                        {
                            pt1.X = _screenAxisLeft;
                        }
                        Point pt2 = new Point(e.X, e.Y);
                        if (!YAxisZoomable)
                        {
                            pt2.Y = _screenAxisBottom;
                        }
                        else if (!XAxisZoomable)
                        {
                            pt2.X = _screenAxisRight;
                        }
                        _zoomRect = CreateRectangle(pt1, pt2);
                        DrawErasableRectangle(_zoomRect);
                        _zooming = true;
                    }
                }
            }
        }

        void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && _zooming)
            {
                DrawErasableRectangle(_zoomRect);
                _zooming = false;
                // The band must exceed 5 pixels on each zoomable axis; smaller drags are dropped.
                if ((Math.Abs(e.X - _mouseDownPosition.X) > 5 || !XAxisZoomable) && (Math.Abs(e.Y - _mouseDownPosition.Y) > 5 || !YAxisZoomable))
                {
                    // Starts from history entry 0 so a non-zoomable axis keeps its full range.
                    FRect rect = _dataAxisRectangles[0];
                    if (XAxisZoomable)
                    {
                        rect.Left = ScreenToDataX(_zoomRect.Left);
                        rect.Right = ScreenToDataX(_zoomRect.Right);
                    }
                    if (YAxisZoomable)
                    {
                        // The screen top maps to data Top because Y is flipped.
                        rect.Top = ScreenToDataY(_zoomRect.Top);
                        rect.Bottom = ScreenToDataY(_zoomRect.Bottom);
                    }
                    // The ZoomBoxDataRect setter checks the size and applies it through
                    // DataAxisRect, which pushes a history step.
                    ZoomBoxDataRect = rect;
                }
            }
            else if (_newAnnotation != null)
            {
                //New annotation finished moving, fire the event.
                if (_annotationEvent != null)
                {
                    _annotationEvent(this, new AnnotationEventArgs(_newAnnotation, AnnotationEventType.Added));
                }
            }
            else if (_mouseDownAnnotation != null)
            {
                if (e.Button == MouseButtons.Left && (_mouseDownAnnotation.XMovable || _mouseDownAnnotation.YMovable))
                {
                    // This inverted draw erases the drag outline; the repaint below draws the
                    // annotation at its final place when it moved.
                    _mouseDownAnnotation.Draw(_graphics, (int)RasterOperation.NOT);
                    
                    //Fire mouse up event
                    if (_annotationEvent != null)
                    {
                        _annotationEvent(this, new AnnotationEventArgs(_mouseDownAnnotation, AnnotationEventType.MouseUp));
                    }
                    
                    if (_mouseMoved)
                    {
                        //Fire the changed event
                        if (_annotationEvent != null)
                        {
                            _annotationEvent(this, new AnnotationEventArgs(_mouseDownAnnotation, AnnotationEventType.Changed));
                        }
                        // Dragging the zoom box re-zooms to the area it now covers.
                        if (_mouseDownAnnotation == _zoomBox)
                        {
                            ZoomBoxDataRect = _zoomBox.Rect;
                         }
                        Invalidate();
                    }
                }
                else
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Non-movable annotations report LeftClick only when the release lands on
                        // the annotation that was pressed.
                        AnnotationBase an = null;
                        HitTest(e.X, e.Y, out an);
                        if (_mouseDownAnnotation == an)
                        {
                            if (_annotationEvent != null)
                            {
                                AnnotationEventArgs args = new AnnotationEventArgs(an, AnnotationEventType.LeftClick);
                                _annotationEvent(this, args);
                            }
                        }
                    }
                }
            }
            // Drag state is reset after every release, whichever branch ran.
            _mouseMoved = false;
            _mouseDownAnnotation = null;
            _newAnnotation = null;
            _hitTestLocation = LocationOnAnnotation.NotOnAnnotation;
        }
        #endregion Mouse Event

        #region Menu Onclick Event
        void CopyToClipboard_Click(object sender, EventArgs e)
        {
            // Records a vector copy: an enhanced metafile is created against the window DC with
            // the control's size in pixels, the chart is drawn into it through Draw, and the
            // metafile goes to the clipboard.
            Graphics g = CreateGraphics();
            IntPtr hdc = g.GetHdc();

            MemoryStream mem = new MemoryStream();
            Metafile metafile = new Metafile(mem, hdc, new Rectangle(0, 0, this.Width, this.Height),
                                    MetafileFrameUnit.Pixel);
            // The HDC is released before drawing, since GDI+ cannot draw on a Graphics whose HDC
            // is held.
            g.ReleaseHdc(hdc);
            g.Dispose();

            Graphics gm = Graphics.FromImage(metafile);

            Draw(gm);
           
            gm.Dispose();
            ClipboardMetafileHelper.PutEnhMetafileOnClipboard(Handle, metafile);
        }

        void ContextMenu_Popup(object sender, EventArgs e)
        {
            // The menu is rebuilt each time; this flag stops a nested Popup while Show below is
            // running.
            if (_contextMenuVisible)
            {
                return;
            }

            ContextMenu cm = sender as ContextMenu;
            cm.MenuItems.Clear();

            Point p = PointToClient(MousePosition);
            AnnotationBase an = null;
            HitTest(p.X, p.Y, out an);
            bool handled = false;
            // An annotation under the pointer gets first say through AnnotationEvent; a handler
            // that sets Handled suppresses the default items.
            if (an != null)
            {
                if (_annotationEvent != null)
                {
                    AnnotationEventArgs arg = new AnnotationEventArgs(an, AnnotationEventType.ContextMenuPopup);
                    _annotationEvent(this, arg);
                    handled = arg.Handled;
                }
            }

            if (!handled)
            {
                MenuItem mi = null;
                // Non-zero only when an AnnotationEvent handler added items; a separator then
                // divides them from the defaults.
                if (cm.MenuItems.Count > 0)
                {
                    mi = new MenuItem();
                    mi.Text = "-";
                    cm.MenuItems.Add(mi);
                }
                mi = new MenuItem();
                mi.Text = "&Copy";
                mi.Enabled = true;
                mi.Click += new EventHandler(CopyToClipboard_Click);
                cm.MenuItems.Add(mi);

                mi = new MenuItem();
                mi.Text = "-";
                cm.MenuItems.Add(mi);

                cm.MenuItems.Add(_miZoomBack);
                cm.MenuItems.Add(_miZoomForward);
                cm.MenuItems.Add(_miZoomToFull);

                // Handlers get the menu as sender, so they can append their own items.
                if (_contextMenuPopupEvent != null)
                {
                    _contextMenuPopupEvent(sender, e);
                }
            }

            // Show runs the menu; the items are cleared after it closes so the next popup starts
            // empty.
            if (cm.MenuItems.Count > 0)
            {
                _contextMenuVisible = true;
                cm.Show(this, p);
                cm.MenuItems.Clear();
                _contextMenuVisible = false;
            }
        }
        #endregion Menu OnclickEvent

        #endregion Event

        #region Private Methods

        #region Initialization
        private void Init()
        {
            // _xAxisLimits is null only before the first run, so the body runs once: mouse
            // handlers, font, context menu, default ranges and padding.
            if (_xAxisLimits == null)
            {
                MouseDown += new MouseEventHandler(OnMouseDown);
                MouseMove += new MouseEventHandler(OnMouseMove);
                MouseUp += new MouseEventHandler(OnMouseUp);

                //Init font. 
                Font = new Font("Arial", 9, FontStyle.Regular);

                ContextMenu = new ContextMenu();
                ContextMenu.Popup += new EventHandler(ContextMenu_Popup);

                _miZoomBack.Text = "Zoom &Back";
                _miZoomForward.Text = "Zoom &Forward";
                _miZoomToFull.Text = "Zoom To F&ull";

                _miZoomBack.Enabled = false;
                _miZoomForward.Enabled = false;
                _miZoomToFull.Enabled = false;

                // Menu items call the same zoom methods as the keyboard; they start disabled until
                // the history has more than one entry.
                _miZoomBack.Click += (s, a) =>
                {
                    ZoomBack();
                };
                _miZoomForward.Click += (s, a) =>
                {
                    ZoomForward();
                };
                _miZoomToFull.Click += (s, a) =>
                {
                    ZoomToFull();
                };
                
               
                // A default extent of 0..1 on both axes gives every conversion a non-zero span
                // before any data arrive.
                _xDataMin = _yDataMin = 0;
                _xDataMax = _yDataMax = 1;

                _maxDataRectangle.Left = _xDataMin;
                _maxDataRectangle.Right = _xDataMax;
                _maxDataRectangle.Bottom = _yDataMin;
                _maxDataRectangle.Top = _yDataMax;

                // Each call resets the history to the current rectangle, so entry 0 ends up
                // holding both default ranges.
                SetFullDataAxisRectX(_xDataMin, _xDataMax);
                _xAxisLimits = new float[] { _xDataMin, _xDataMax };
                SetFullDataAxisRectY(_yDataMin, _yDataMax);
                _yAxisLimits = new float[] { _yDataMin, _yDataMax };



                Margin = new Padding(0);  // margin is always be zero and fixed at zero
                Padding = new Padding(4);  // this is the border of the drawing area from the edgge of the control

            }
        }
        #endregion Initialization

        private void UpdateAxisDataRectangleList()
        {
            // Pushes the current range as a new history step, dropping forward entries first; e.g.
            // [A,B,C] at index 1 becomes [A,B,D] at index 2.
            int extraRectNums = _dataAxisRectangles.Count - _dataAxisRectangleIndex - 1;
            if (extraRectNums > 0)
            {
                _dataAxisRectangles.RemoveRange(_dataAxisRectangleIndex + 1, extraRectNums);
            }
            _dataAxisRectangles.Add(_dataAxisRect);
            _dataAxisRectangleIndex++;
            UpdateZoomMenuEnableStatus();
        }

        private void Draw(Graphics g)
        {
            // Axes, labels, box and title are drawn unclipped; only the top and right box edges
            // are drawn here because the axis lines form the left and bottom.
            DrawLeftYLabel(g);
            if (YAxisVisible)
                DrawLeftYAxis(g);
            DrawBottomXLabel(g);
            if (XAxisVisible)
                DrawBottomXAxis(g);
            if (BoxVisible)
            {
                g.DrawLine(_blackPen, _screenAxisLeft, _screenAxisTop, _screenAxisRight, _screenAxisTop);
                g.DrawLine(_blackPen, _screenAxisRight, _screenAxisTop, _screenAxisRight, _screenAxisBottom);
            }
            DrawTitle(g);
        
            Rectangle r = new Rectangle(_screenAxisLeft, _screenAxisTop, _screenAxisRight - _screenAxisLeft, _screenAxisBottom - _screenAxisTop);
            Region region = g.Clip;
            // From here drawing is clipped to the plot rectangle: series, legends and annotations.
            g.Clip = new Region(r);
            DrawDataSeries(g);
            int legendTop = _screenAxisTop;
            if (ShowDataSeriesLegend)
            {
                legendTop = DrawDataSeriesLegend(g);
            }
            if (ShowDataAnnotationLegend)
            {
                DrawDataAnnotationLegend(g, legendTop);
            }
            DrawAllAnnotations(g);
            // The coordinate text goes through the window Graphics, on top of the finished image.
            UpdateDataCursorCoordinates();
        }

        private void UpdateAxisPositions(Graphics g)
        {
            // Order matters: top and bottom fix the Y pixel span the Y ticks need, the widest Y
            // label then fixes the left edge, and the X ticks come last because they need left and
            // right.
            if (AutoScreenAxisTop)
                UpdateScreenAxisTop();
            if(AutoScreenAxisBottom)
                UpdateScreenAxisBottom();

            CalculateYTickLabels();
            if(AutoScreenAxisLeft)
                UpdateScreenAxisLeft();
            if(AutoScreenAxisRight)
                UpdateScreenAxisRight();

            // Cursors are recentred on every layout change unless they follow the mouse.
            if (DataCursorType != DataCursorType.None && !DataCursorFollowMouse)
            {
                CenterXYCursors();
            }
            CalculateXTickLabels();

            // The coordinate text row sits above the plot, just inside its top, or at its middle
            // depending on DataCoordinatesLocation.
            _oldXYCoordinatesRect.Height = _fontHeightPix;

            switch (DataCoordinatesLocation)
            {
                case TextLocation.AboveTopLeft:
                case TextLocation.AboveTopCenter:
                case TextLocation.AboveTopRight:
                    _oldXYCoordinatesRect.Y = _screenAxisTop - _titleToAxisSpacePix - _fontHeightPix;
                    break;
                case TextLocation.BelowTopLeft:
                case TextLocation.BelowTopCenter:
                case TextLocation.BelowTopRight:
                    _oldXYCoordinatesRect.Y = _screenAxisTop + 2;
                    break;
                case TextLocation.CenterLeft:
                case TextLocation.CenterRight:
                    _oldXYCoordinatesRect.Y = (_screenAxisTop + _screenAxisBottom) / 2 - _fontHeightPix / 2;
                    break;
            }
        }

        private void UpdateScreenAxisLeft()
        {
            // Left = chart left, plus a label column when YLabel is set, plus the widest Y label,
            // gap and major tick; e.g. 4 + (16+1) + (30+1+5) = 57.
            _screenAxisLeft = _screenChartRectangle.Left;
            if (!string.IsNullOrEmpty(YLabel))
            {
                _screenAxisLeft = _screenAxisLeft + _fontHeightPix + _axisLabelToTickLabelSpacePix;
            }
            if (_yAxisTickVisible)
            {
                _screenAxisLeft = _screenAxisLeft + _maxYTickLabelWidthPix + _tickToLabelSpacePix + _majorTickLengthPix;
            }
            OnPropertyChanged("ScreenAxisLeft");
        }

        private void UpdateScreenAxisTop()
        {
            // A text row plus spacing is reserved when the title or the shown coordinates sit
            // above the plot at centre or right; AboveTopLeft reserves nothing.
            _screenAxisTop = _screenChartRectangle.Top;
            if ((!string.IsNullOrEmpty(Title) && (TitleLocation == TextLocation.AboveTopCenter || TitleLocation == TextLocation.AboveTopRight))
                || (DataCursorType != DataCursorType.None && ShowCursorCoordinates && (DataCoordinatesLocation == TextLocation.AboveTopCenter || DataCoordinatesLocation == TextLocation.AboveTopRight)))
            {
                _screenAxisTop = _screenAxisTop + _fontHeightPix + _titleToAxisSpacePix;
            }
            OnPropertyChanged("ScreenAxisTop");
        }

        private void UpdateScreenAxisRight()
        {
            // No right margin: the plot reaches the chart rectangle's right edge.
            _screenAxisRight = _screenChartRectangle.Right;
            OnPropertyChanged("ScreenAxisRight");
        }

        private void UpdateScreenAxisBottom()
        {
            // Bottom = chart bottom minus the X label row and the tick label row with gap and
            // tick; e.g. 296 - 17 - (16+1+5) = 257.
            _screenAxisBottom = _screenChartRectangle.Bottom;
            if (!string.IsNullOrEmpty(XLabel))
            {
                _screenAxisBottom = _screenAxisBottom - _fontHeightPix - _axisLabelToTickLabelSpacePix;
            }
            if (_xAxisTickVisible)
            {
                _screenAxisBottom = _screenAxisBottom - _fontHeightPix - _tickToLabelSpacePix - _majorTickLengthPix;
            }
            OnPropertyChanged("ScreenAxisBottom");
        }

        private void CalculateXTickLabels()
        {
            // Tick spacing needs the final left and right edges; the widest label is measured
            // afterwards.
            CalculateXDataTick();
            CalculateTickLabels(_xFirstTick, _xTickIncrement, _dataAxisRect.Right, _xTickLabelFormat, _xTickValues, _xTickLabels);
            _maxXTickLabelWidthPix = GetMaxTickLabelWidth(_xTickLabels);
        }

        private void CalculateYTickLabels()
        {
            // The widest Y label measured here sets the left edge in UpdateScreenAxisLeft.
            CalculateYDataTick();
            CalculateTickLabels(_yFirstTick, _yTickIncrement, _dataAxisRect.Top, _yTickLabelFormat, _yTickValues, _yTickLabels);
            _maxYTickLabelWidthPix = GetMaxTickLabelWidth(_yTickLabels);
        }

        private void CalculateTickLabels(float firstTickValue, float tickIncrement, float maxTickValue, string format, List<float> tickValues, List<string> tickLabels)
        {
            // Ticks run from the first value up to but not including the maximum, e.g. first 0,
            // step 2, max 9 gives 0,2,4,6,8; with a zero step the lists keep their old contents.
            if (MathEx.FloatCompare(Math.Abs(tickIncrement), 0) > 0)
            {
                tickValues.Clear();
                tickLabels.Clear();
                for (float value = firstTickValue; value < maxTickValue; value = value + tickIncrement)
                {
                    tickValues.Add(value);
                    tickLabels.Add(value.ToString(format));
                }
            }
        }

        private int GetMaxTickLabelWidth(List<string> tickLabels)
        {
            int maxWidth = 0;
            // A GDI font made from _horizontalLogFont is selected into the window DC, each label
            // measured, then the old font restored, the new one deleted and the DC released, in
            // that order.
            IntPtr hdc = _graphics.GetHdc();
            IntPtr newFontPtr = Win32.CreateFontIndirect(_horizontalLogFont);
            IntPtr oldFontPtr = Win32.SelectObject(hdc, newFontPtr);
            int width;
            foreach (string s in tickLabels)
            {
                width = Win32.GetTextSize(hdc, newFontPtr, s).Width;
                if (width > maxWidth)
                {
                    maxWidth = width;
                }
            }
            Win32.SelectObject(hdc, oldFontPtr);
            Win32.DeleteObject(newFontPtr);
            _graphics.ReleaseHdc(hdc);
            return maxWidth;
        }

        private string GetTickLabelFormat(float tickDecimals)
        {
            // One zero per decimal after "0.", e.g. 2 gives "0.00".
            string format = "0.";
            for (int i = 0; i < tickDecimals; i++)
            {
                format = format + "0";
            }
            return format;
        }

        private void DrawLeftYLabel(Graphics g)
        {
            // Placed in the column UpdateScreenAxisLeft reserves, half a row in from the chart's
            // left, at the plot's vertical middle.
            Point location = new Point(_screenChartRectangle.Left + _fontHeightPix / 2, (_screenAxisTop + _screenAxisBottom) / 2);
            Color color = Color.Black;
           Win32.DrawText(g, YLabel, location, _verticalLogFont, color);
        }

        private void DrawLeftYAxis(Graphics g)
        {
            // For each tick: a major tick left of the axis, up to four minor ticks below it at
            // fifths of the step, a grey grid line, and the label; then minor ticks above the last
            // major tick.
            g.DrawLine(_blackPen, _screenAxisLeft, _screenAxisTop, _screenAxisLeft, _screenAxisBottom);
            int x = _screenAxisLeft;
            int xTick = x - _majorTickLengthPix;
            int y = 0;
            int preY = _screenAxisBottom;
            Point point = new Point();
            Color color = Color.Black;
            float minorTickIncrement = _yTickIncrement / 5;
            int px1;
            Size size;
            for (int i = 0; i < _yTickValues.Count; i++)
            {
                y = ToScreenY(_yTickValues[i], CoordinateType.Data);
                if (YAxisTickVisible && y >= _screenAxisTop && y <= _screenAxisBottom)
                {
                    g.DrawLine(_blackPen, x, y, xTick, y);
                }
                if (YAxisTickVisible && MinorAxisTickVisible)
                {
                    for (int j = 1; j <= 4; j++)
                    {
                        px1 = ToScreenY(_yTickValues[i] - minorTickIncrement * j, CoordinateType.Data);
                        // Minor ticks stop at the previous major tick's pixel; preY starts at the
                        // plot bottom so those below the first tick stop at the edge.
                        if (px1 >= preY)
                        {
                            break;
                        }
                        if (px1 >= _screenAxisTop && px1 <= _screenAxisBottom)
                        {
                            g.DrawLine(_blackPen, x, px1, x - _minorTickLengthPix, px1);
                        }
                    }
                }
                // Grid lines skip ticks that fall on the plot border.
                if (YGridLineVisible && y > _screenAxisTop && y < _screenAxisBottom)
                {
                    g.DrawLine(_grayPen, x + 1, y, _screenAxisRight - 1, y);
                }
                if (YAxisTickVisible && y > 0)
                {
                    if (y < ClientSize.Height)
                    {
                        size = Win32.GetTextSize(g, _horizontalLogFont, _yTickLabels[i]);
                        // The label centre lies half its width left of the gap, so the text ends
                        // next to the tick.
                        point.X = xTick - _tickToLabelSpacePix - size.Width / 2;
                        point.Y = y;

                        Win32.DrawText(g, _yTickLabels[i], point, _horizontalLogFont, color);
                    }
                }
                preY = y;
            }
            // Minor ticks above the last major tick stop as soon as one leaves the top of the
            // plot.
            if (YAxisTickVisible && MinorAxisTickVisible && _yTickValues.Count > 0)
            {
                for (int j = 1; j <= 4; j++)
                {
                    int px = ToScreenY(_yTickValues[_yTickValues.Count - 1] + minorTickIncrement * j, CoordinateType.Data);
                    if (px < _screenAxisTop)
                    {
                        return;
                    }
                    if (px <= _screenAxisBottom)
                    {
                        g.DrawLine(_blackPen, x, px, x - _minorTickLengthPix, px);
                    }
                }
            }
        }

        private void DrawBottomXLabel(Graphics g)
        {
            // The centre skips tick, gap and tick label row and then half a row: the band
            // UpdateScreenAxisBottom reserved for the label.
            Point location = new Point((_screenAxisLeft + _screenAxisRight) / 2,
                _screenAxisBottom + _majorTickLengthPix + _tickToLabelSpacePix + _fontHeightPix + _axisLabelToTickLabelSpacePix +  _fontHeightPix / 2);
            Color color = Color.Black;
           Win32.DrawText(g, XLabel, location, _horizontalLogFont, color);
        }

        private void DrawBottomXAxis(Graphics g)
        {
            // Mirror of DrawLeftYAxis along the bottom edge, with ticks pointing down and grid
            // lines running up.
            g.DrawLine(_blackPen, _screenAxisLeft, _screenAxisBottom, _screenAxisRight, _screenAxisBottom);
            int y = _screenAxisBottom;
            int yTick = y + _majorTickLengthPix;
            int x = 0;
            int preX = _screenAxisLeft;
            Point point = new Point();
            Color color = Color.Black;
            float minorTickIncrement = _xTickIncrement / 5;
            int px1;
            for (int i = 0; i < _xTickValues.Count; i++)
            {
                x = ToScreenX(_xTickValues[i], CoordinateType.Data);
                if (XAxisTickVisible && x >= _screenAxisLeft && x <= _screenAxisRight )
                {
                    g.DrawLine(_blackPen, x, y, x, yTick);
                }
                if (XAxisTickVisible && MinorAxisTickVisible)
                {
                    for (int j = 1; j <= 4; j++)
                    {
                        px1 = ToScreenX(_xTickValues[i] - minorTickIncrement * j, CoordinateType.Data);
                        // Minor ticks stop at the previous major tick; preX starts at the plot's
                        // left edge.
                        if (px1 <= preX)
                        {
                            break;
                        }
                        if (px1 >= _screenAxisLeft && px1 <= _screenAxisRight)
                        {
                            g.DrawLine(_blackPen, px1, y, px1, y + _minorTickLengthPix);
                        }
                    }
                }
                if (XGridLineVisible && x > _screenAxisLeft && x < _screenAxisRight)
                {
                    g.DrawLine(_grayPen, x, y - 1 , x, _screenAxisTop);
                }
                if (XAxisTickVisible && x > 0)
                {
                    if (x < ClientSize.Width )
                    {
                        Size size = Win32.GetTextSize(g, _xTickLogFont, _xTickLabels[i]);
                        // Labels are centred under their tick, half a row below the gap, in the
                        // angled X tick font.
                        point.X = x;
                        point.Y = yTick + _tickToLabelSpacePix + _fontHeightPix / 2;

                        Win32.DrawText(g, _xTickLabels[i], point, _xTickLogFont, color);
                    }
                }
                preX = x;
            }
            // Minor ticks past the last major tick stop once one passes the right edge.
            if (XAxisTickVisible && MinorAxisTickVisible && _xTickValues.Count > 0)
            {
                for (int j = 1; j <= 4; j++)
                {
                    int px = ToScreenX(_xTickValues[_xTickValues.Count - 1] + minorTickIncrement * j, CoordinateType.Data);
                    if (px > _screenAxisRight)
                    {
                        return;
                    }
                    if (px >= _screenAxisLeft)
                    {
                        g.DrawLine(_blackPen, px, y, px, y + _minorTickLengthPix);
                    }
                }
            }
        }

        private void DrawTitle(Graphics g)
        {
            Size size = Win32.GetTextSize(g, _horizontalLogFont, Title);
            // For a title above the plot at centre or right, the whole band above the plot is
            // filled with TitleBarColor first.
            if (! string.IsNullOrEmpty(Title))
            {
                if ((TitleLocation == TextLocation.AboveTopCenter || TitleLocation == TextLocation.AboveTopRight))
                {
                    System.Drawing.Brush brush = new SolidBrush(TitleBarColor);
                    g.FillRectangle(brush, 1, 0, ClientSize.Width - 2, _screenAxisTop);
                }
            }
            int x = 0;
            int y = 0;
            // Positions are text centres, offset by half the measured size from the plot edges.
            switch (TitleLocation)
            {
                case TextLocation.AboveTopLeft:
                    x = _screenAxisLeft + size.Width / 2;
                    y = _screenAxisTop - _titleToAxisSpacePix - size.Height / 2;
                    break;
                case TextLocation.AboveTopCenter:
                    x = (_screenAxisLeft + _screenAxisRight) / 2;
                    y = _screenAxisTop - _titleToAxisSpacePix - size.Height / 2;
                    break;
                case TextLocation.AboveTopRight:
                    x = _screenAxisRight - size.Width / 2;
                    y = _screenAxisTop - _titleToAxisSpacePix - size.Height / 2;
                    break;
                case TextLocation.BelowTopLeft:
                    x = _screenAxisLeft + size.Width / 2 + 3;
                    y = _screenAxisTop + size.Height / 2;
                    break;
                case TextLocation.BelowTopCenter:
                    x = (_screenAxisLeft + _screenAxisRight) / 2;
                    y = _screenAxisTop + size.Height / 2;
                    break;
                case TextLocation.BelowTopRight:
                    x = _screenAxisRight - size.Width / 2 - 2;
                    y = _screenAxisTop + size.Height / 2;
                    break;
                case TextLocation.CenterLeft:
                    x = _screenAxisLeft + size.Width / 2 + 3;
                    y = (_screenAxisTop + _screenAxisBottom) / 2;
                    break;
                case TextLocation.CenterRight:
                    x = _screenAxisRight - size.Width / 2 - 2;
                    y = (_screenAxisTop + _screenAxisBottom) / 2;
                    break;
            }
            Point point = new Point(x, y);
            Color color = Color.Black;
           Win32.DrawText(g, Title, point, _horizontalLogFont, color);
        }

        private void CalculateXDataTick()
        {
            // Aims at about six ticks, never closer than 40 px; a 600 px plot gives a spacing of
            // 100 px and 6 ticks.
            int minTickSpacingPix = (_screenAxisRight - _screenAxisLeft) / 6;
            if (minTickSpacingPix < 40)
            {
                minTickSpacingPix = 40;
            }
            int screenMin = _screenAxisLeft;
            int screenMax = _screenAxisRight;
            float dataMin = _dataAxisRect.Left;
            float dataMax = _dataAxisRect.Right;
            CalculateDataTick(minTickSpacingPix, screenMin, screenMax, dataMin, dataMax, out _xFirstTick, out _xTickIncrement, out _xTickDecimals);
            _xTickLabelFormat = GetTickLabelFormat(_xTickDecimals);
        }

        private void CalculateYDataTick()
        {
            // Same rule for Y with a 30 px minimum spacing.
            int minTickSpacingPix = (_screenAxisBottom - _screenAxisTop) / 6;
            if (minTickSpacingPix < 30)
            {
                minTickSpacingPix = 30;
            }
            int screenMin = _screenAxisTop; ;
            int screenMax = _screenAxisBottom;
            float dataMin = _dataAxisRect.Bottom;
            float dataMax = _dataAxisRect.Top;
            CalculateDataTick(minTickSpacingPix, screenMin, screenMax, dataMin, dataMax, out _yFirstTick, out _yTickIncrement, out _yTickDecimals);
            _yTickLabelFormat = GetTickLabelFormat(_yTickDecimals);
        }

        private void CalculateDataTick(int minTickSpacingPix, int screenMin, int screenMax, float dataMin, float dataMax,
                                                    out float firstTick, out float tickIncrement, out int tickDecimals)
        {
            // This function will break if dataMin > dataMax.
            int numberOfTicks = (screenMax - screenMin) / minTickSpacingPix;
            // Picks a 1-2-5-10 step: the raw step is rounded up to 1, 2, 5 or 10 times its power
            // of ten. E.g. span 37 over 6 ticks: raw 6.17, power 1, step 10 because 1, 2 and 5 are
            // too small.
            float approximateTickIncrement = (dataMax - dataMin) / numberOfTicks;
            int exponent = (int)Math.Floor(Math.Log10(approximateTickIncrement));
            float components = (float)Math.Pow(10, exponent);
            tickDecimals = 0;
            if (exponent < 0)
            {
                // Negative powers set the decimals; the ×10 case drops one, e.g. span 0.4 over 6
                // ticks: raw 0.067, power 0.01, step 0.1 with 1 decimal.
                tickDecimals = -exponent;
            }
            tickIncrement = 0;
            if(components >= approximateTickIncrement)
            {
                tickIncrement = components;
            }
            else if (components * 2 >= approximateTickIncrement)
            {
                tickIncrement = components * 2;
            }
            else if (components * 5 >= approximateTickIncrement)
            {
                tickIncrement = components * 5;
            }
            else if (components * 10 >= approximateTickIncrement)
            {
                tickIncrement = components * 10;
                if (tickDecimals > 0)
                {
                    tickDecimals = tickDecimals - 1;
                }
            }
            // First tick is the smallest step multiple at or above dataMin: 3.2 with step 2 goes 2
            // then 4; -3.2 truncates to -2, steps down to -4, then back to -2.
            firstTick = 0;
            if (tickIncrement > 0)
            {
                firstTick = (int)(dataMin / tickIncrement) * tickIncrement;
                if (dataMin > 0)
                {
                    while (firstTick < dataMin)
                    {
                        firstTick = firstTick + tickIncrement;
                    }
                }
                else if (dataMin < 0)
                {
                    while (firstTick > dataMin)
                    {
                        firstTick = firstTick - tickIncrement;
                    }
                    if (firstTick != dataMin)
                    {
                        firstTick = firstTick + tickIncrement;
                    }
                }
            }
        }

        internal void DataToScreen(float dataX, float dataY, out int screenX, out int screenY)
        {
            // Converts a data point to pixels on both axes through the visible range.
            screenX = ToScreenX(dataX, CoordinateType.Data);
            screenY = ToScreenY(dataY, CoordinateType.Data);
        }

        internal int DataToScreenX(float data)
        {
            return ToScreenX(data, CoordinateType.Data);
        }

        internal int DataToScreenY(float data)
        {
            return ToScreenY(data, CoordinateType.Data);
        }

        internal Rectangle DataToScreen(RectangleF dataRect)
        {
            // The RectangleF is read with Y as the data bottom, so its Bottom property (Y +
            // Height) is the data top and maps to the upper screen edge.
            Rectangle screenRect = new Rectangle();
            screenRect.X = ToScreenX(dataRect.X, CoordinateType.Data);
            screenRect.Y = ToScreenY(dataRect.Bottom, CoordinateType.Data);
            screenRect.Width = DataToScreenSizeX(dataRect.Width);
            screenRect.Height = DataToScreenSizeY(dataRect.Height);
            return screenRect;
        }

        internal Rectangle DataToScreen(float top, float left, float bottom, float right)
        {
            // Top and left give the screen corner; sizes are scaled without offset.
            Rectangle screenRect = new Rectangle();
            screenRect.X = ToScreenX(left, CoordinateType.Data);
            screenRect.Y = ToScreenY(top, CoordinateType.Data);
            screenRect.Width = DataToScreenSizeX(right - left);
            screenRect.Height = DataToScreenSizeY(top - bottom);
            return screenRect;
        }

        internal int DataToScreenSizeX(float dataSizeX)
        {
            // Scale only, no offset: a 600 px plot over a width of 30 gives 20 px per data unit.
            return (int)Math.Round((_screenAxisRight - _screenAxisLeft) * dataSizeX / _dataAxisRect.Width);
        }

        internal int DataToScreenSizeY(float dataSizeY)
        {
            return (int)Math.Round((_screenAxisBottom - _screenAxisTop) * dataSizeY / _dataAxisRect.Height);
        }

        internal int ToScreenX(float x, CoordinateType type)
        {
            // Data maps through the visible range, Screen is a pixel offset from the plot's left,
            // View is a 0..1 fraction of its width. E.g. data 15 on range 10..30 with plot 50..650
            // gives 50 + 600*5/20 = 200.
            int screenX = 0;
            switch (type)
            {
                case CoordinateType.Data:
                    screenX = (int)Math.Round((_screenAxisRight - _screenAxisLeft) * (x - _dataAxisRect.Left) / _dataAxisRect.Width) + _screenAxisLeft;
                    break;
                case CoordinateType.Screen:
                    screenX = _screenAxisLeft + (int)Math.Round(x);
                    break;
                case CoordinateType.View:
                    screenX = (int)Math.Round((_screenAxisRight - _screenAxisLeft) * x) + _screenAxisLeft;
                    break;
            }
            return screenX;
        }

        internal int ToScreenY(float y, CoordinateType type)
        {
            // Data is flipped so Bottom maps to the bottom edge: y 7.5 on 0..10 with plot 20..220
            // gives 220 - 150 = 70. Screen and View count down from the top.
            int screenY = 0;
            switch (type)
            {
                case CoordinateType.Data:
                    screenY = _screenAxisBottom - (int)Math.Round((_screenAxisBottom - _screenAxisTop) * (y - _dataAxisRect.Bottom) / _dataAxisRect.Height);
                    break;
                case CoordinateType.Screen:
                    screenY = _screenAxisTop + (int)Math.Round(y);
                    break;
                case CoordinateType.View:
                    screenY = (int)Math.Round((_screenAxisBottom - _screenAxisTop) * y) + _screenAxisTop;
                    break;
            }
            return screenY;
        }

        internal FRect ScreenToData(Rectangle rect)
        {
            // Each corner is converted separately, so Top comes from the rectangle's upper pixel
            // row.
            FRect dataRect = new FRect();
            dataRect.Left = ScreenToDataX(rect.Left);
            dataRect.Top = ScreenToDataY(rect.Top);
            dataRect.Right = ScreenToDataX(rect.Right);
            dataRect.Bottom = ScreenToDataY(rect.Bottom);
            return dataRect;
        }

        /// <summary>
        /// 將圖表上的某個畫素X座標轉換成數據座標值
        /// </summary>
        /// <param name="screenX">圖表上的某個畫素X座標值</param>
        /// <returns>數據X座標值</returns>
        public float ScreenToDataX(int screenX)
        {
            return ScreenToDataX(screenX, CoordinateType.Data);
        }
        internal float ScreenToDataX(int screenX, CoordinateType coordinateType)
        {
            // Inverse of ToScreenX: pixel 200 on plot 50..650 showing 10..30 gives 20*150/600 + 10
            // = 15.
            float dataX = 0;
            switch (coordinateType)
            {
                case CoordinateType.Data:
                    dataX = (_dataAxisRect.Width * (screenX - _screenAxisLeft) / (_screenAxisRight - _screenAxisLeft)) + _dataAxisRect.Left;
                    break;
                case CoordinateType.Screen:
                    dataX = screenX - _screenAxisLeft;
                    break;
                case CoordinateType.View:
                    dataX = ((float)screenX - _screenAxisLeft) / (_screenAxisRight - _screenAxisLeft);
                    break;
            }
            return dataX;
        }

        /// <summary>
        /// 將圖表上的某個畫素Y座標轉換成數據座標值
        /// </summary>
        /// <param name="screenY">圖表上的某個畫素Y座標值</param>
        /// <returns>數據Y座標值</returns>
        public float ScreenToDataY(int screenY)
        {
            return ScreenToDataY(screenY, CoordinateType.Data);
        }
        internal float ScreenToDataY(int screenY, CoordinateType coordinateType)
        {
            // Inverse of ToScreenY via the fraction down from the top: pixel 70 on 20..220 is 0.25
            // down, giving 0 + 10*0.75 = 7.5.
            float dataY = 0;
            switch (coordinateType)
            {
                case CoordinateType.Data:
                    dataY = _dataAxisRect.Bottom + (_dataAxisRect.Height * (1 - (float)(screenY - _screenAxisTop) / (_screenAxisBottom - _screenAxisTop)));
                    break;
                case CoordinateType.Screen:
                    dataY = screenY - _screenAxisTop;
                    break;
                case CoordinateType.View:
                    dataY = ((float)screenY - _screenAxisTop) / (_screenAxisBottom - _screenAxisTop);
                    break;
            }
            return dataY;
        }

        internal float ScreenToDataSizeX(int sizeX)
        {
            return ScreenToDataSizeX(sizeX, CoordinateType.Data);
        }

        internal float ScreenToDataSizeX(int sizeX, CoordinateType coordinateType)
        {
            // Returns 0 when the plot has no width.
            float dataSizeX = 0;
            int pixels = _screenAxisRight - _screenAxisLeft;
            if (pixels > 0)
            {
                switch (coordinateType)
                {
                    case CoordinateType.Data:
                        dataSizeX = (float)sizeX * _dataAxisRect.Width / pixels;
                        break;
                    case CoordinateType.Screen:
                        dataSizeX = sizeX;
                        break;
                    case CoordinateType.View:
                        dataSizeX = (float)sizeX / pixels;
                        break;
                }
            }
            return dataSizeX;
        }

        internal float ScreenToDataSizeY(int sizeY)
        {
            return ScreenToDataSizeY(sizeY, CoordinateType.Data);
        }

        internal float ScreenToDataSizeY(int sizeY, CoordinateType coordinateType)
        {
            // Data sizes are negated because moving down the screen lowers the data value; 0 when
            // the plot has no height.
            float dataSizeY = 0;
            int pixels = _screenAxisBottom - _screenAxisTop;
            if (pixels > 0)
            {
                switch (coordinateType)
                {
                    case CoordinateType.Data:
                        dataSizeY = -(float)sizeY * _dataAxisRect.Height / pixels;
                        break;
                    case CoordinateType.Screen:
                        dataSizeY = sizeY;
                        break;
                    case CoordinateType.View:
                        dataSizeY = (float)sizeY / pixels;
                        break;
                }
            }
            return dataSizeY;
        }

        private void DrawErasableRectangle(Rectangle rc)
        {
            // The NOT mix ignores pen and brush colours and inverts what lies under the shape, so
            // a second identical call restores the pixels.
            Graphics g = this.CreateGraphics();
            IntPtr hdc = g.GetHdc();
            int nOldROP2_Mode = Win32.SetROP2(hdc, (int)RasterOperation.NOT);
            IntPtr oldBrushPtr = Win32.SelectObject(hdc, Win32.GetStockObject(Win32.StockObjectType.BLACK_BRUSH));
            Win32.Rectangle(hdc, rc.Left, rc.Top, rc.Right, rc.Bottom);
            Win32.SelectObject(hdc, oldBrushPtr);
            Win32.SetROP2(hdc, nOldROP2_Mode);
            g.ReleaseHdc(hdc);
            g.Dispose();
        }

        private void DrawErasableLine(int x1, int y1, int x2, int y2)
        {
            // Same inversion on the window Graphics for a one-pixel line; erasing needs the exact
            // same coordinates, which is why every cursor move redraws the old position first.
            IntPtr hdc = _graphics.GetHdc();

            int nOldROP2_Mode = Win32.SetROP2(hdc, (int)RasterOperation.NOT);
            IntPtr oldBrushPtr = Win32.SelectObject(hdc, Win32.GetStockObject(Win32.StockObjectType.BLACK_PEN));
            Win32.MoveToEx(hdc, x1, y1, IntPtr.Zero);
            Win32.LineTo(hdc, x2, y2);
            
            Win32.SelectObject(hdc, oldBrushPtr);
            Win32.SetROP2(hdc, nOldROP2_Mode);
           
            
            _graphics.ReleaseHdc(hdc);
        }

        private void UpdateDataCursorCoordinates()
        {
            // Builds "(x, y)" with three decimals from the cursor pixels, clears the previous text
            // area, draws the new text on the window and records its area; text wider than the
            // plot is not drawn and the old text stays.
            if (ShowCursorCoordinates)
            {
                if (_dataCursorType == DataCursorType.X || 
                    _dataCursorType == DataCursorType.Y || 
                    _dataCursorType == DataCursorType.Both)
                {
                    StringBuilder sb = new StringBuilder("(");
                    if (_dataCursorType == DataCursorType.X || _dataCursorType == DataCursorType.Both)
                    {
                        sb.Append(ScreenToDataX(_screenCursorX).ToString("0.000"));
                    }
                    if (_dataCursorType == DataCursorType.Both)
                    {
                        sb.Append(", ");
                    }
                    if (_dataCursorType == DataCursorType.Y || _dataCursorType == DataCursorType.Both)
                    {
                        sb.Append(ScreenToDataY(_screenCursorY).ToString("0.000"));
                    }
                    sb.Append(")");
                    string s = sb.ToString();
                    Size size = Win32.GetTextSize(_graphics, _horizontalLogFont, s);
                    if (size.Width < (ScreenAxisRight - ScreenAxisLeft))
                    {
                        // The old text must be painted over before new text of a different width
                        // is drawn.
                        ClearDataCursorCoordinates();

                        #region calculate oldXYCoordinatesRect
                        if (size.Width > _oldXYCoordinatesRect.Width)
                        {
                            _oldXYCoordinatesRect.Width = size.Width;
                            _oldXYCoordinatesRect.X = _screenAxisLeft;
                        }
                        #endregion calculate oldXYCoordinatesRect

                        #region Draw data cursor coordinates
                        Point p = new Point();
                        // Same anchor scheme as DrawTitle: positions are text centres.
                        switch (DataCoordinatesLocation)
                        {
                            case TextLocation.AboveTopLeft:
                                p = new Point(_screenAxisLeft + size.Width / 2, _screenAxisTop - _titleToAxisSpacePix - size.Height / 2);
                                break;
                            case TextLocation.AboveTopCenter:
                                p = new Point((_screenAxisLeft + _screenAxisRight) / 2, _screenAxisTop - _titleToAxisSpacePix - size.Height / 2);
                                break;
                            case TextLocation.AboveTopRight:
                                p = new Point(_screenAxisRight - size.Width / 2, _screenAxisTop - _titleToAxisSpacePix - size.Height / 2);
                                break;
                            case TextLocation.BelowTopLeft:
                                p = new Point(_screenAxisLeft + size.Width / 2 + 3, _screenAxisTop + size.Height / 2 + 2);
                                break;
                            case TextLocation.BelowTopCenter:
                                p = new Point((_screenAxisLeft + _screenAxisRight) / 2, _screenAxisTop + size.Height / 2 + 2);
                                break;
                            case TextLocation.BelowTopRight:
                                p = new Point(_screenAxisRight - size.Width / 2 - 2, _screenAxisTop + size.Height / 2 + 2);
                                break;
                            case TextLocation.CenterLeft:
                                p = new Point(_screenAxisLeft + size.Width / 2 + 3, (_screenAxisTop + _screenAxisBottom) / 2);
                                break;
                            case TextLocation.CenterRight:
                                p = new Point(_screenAxisRight - size.Width / 2 - 2, (_screenAxisTop + _screenAxisBottom) / 2);
                                break;
                        }

                        Color color = Color.Black;
                        Win32.DrawText(_graphics, s, p, _horizontalLogFont, color);
                        #endregion Draw data cursor coordinates

                        #region calculate oldXYCoordinatesRect
                        // Records where this text went so the next update can clear it.
                        _oldXYCoordinatesRect.Width = size.Width;
                        switch (DataCoordinatesLocation)
                        {
                            case TextLocation.AboveTopLeft:
                                _oldXYCoordinatesRect.X = _screenAxisLeft;
                                break;
                            case TextLocation.BelowTopLeft:
                            case TextLocation.CenterLeft:
                                _oldXYCoordinatesRect.X = _screenAxisLeft + 3;
                                break;
                            case TextLocation.AboveTopCenter:
                            case TextLocation.BelowTopCenter:
                                _oldXYCoordinatesRect.X = (_screenAxisLeft + _screenAxisRight) / 2 - size.Width / 2;
                                break;
                            case TextLocation.AboveTopRight:
                                _oldXYCoordinatesRect.X = _screenAxisRight - size.Width;
                                break;
                            case TextLocation.BelowTopRight:
                            case TextLocation.CenterRight:
                                _oldXYCoordinatesRect.X = _screenAxisRight - size.Width / 2 - 2;
                                break;
                        }
                        #endregion calculate oldXYCoordinatesRect
                    }
                }
            }
        }

        private void ClearDataCursorCoordinates()
        {
            // Win32 colours are 0x00BBGGRR, so the channels go to FromArgb reversed to form that
            // value.
            int clr = System.Drawing.Color.FromArgb(0, TitleBarColor.B, TitleBarColor.G, TitleBarColor.R).ToArgb();
            IntPtr hdc = _graphics.GetHdc();
            IntPtr backBrush = Win32.CreateSolidBrush(clr);
            IntPtr oldBrushPtr = Win32.SelectObject(hdc, backBrush);
            // A null pen leaves only the brush fill, grown by one or two pixels around the
            // recorded area.
            IntPtr oldPenPtr = Win32.SelectObject(hdc, Win32.GetStockObject(Win32.StockObjectType.NULL_PEN));
            Win32.Rectangle(hdc, _oldXYCoordinatesRect.Left - 1, _oldXYCoordinatesRect.Top - 1, _oldXYCoordinatesRect.Right + 2, _oldXYCoordinatesRect.Bottom + 1);
            Win32.SelectObject(hdc, oldPenPtr);
            Win32.SelectObject(hdc, oldBrushPtr);
            Win32.DeleteObject(backBrush);
            _graphics.ReleaseHdc(hdc);
        }

        private void SetFullDataAxisRectX(float min, float max)
        {
            // Sets the X range and restarts the history with the current rectangle as its only
            // entry, so any zoom on either axis is lost; equal bounds are ignored.
            if (MathEx.FloatCompare(max, min) != 0)
            {
                _dataAxisRect.Left = min;
                _dataAxisRect.Right = max;

                _dataAxisRectangles.Clear();
                _dataAxisRectangles.Add(_dataAxisRect);
                _dataAxisRectangleIndex = 0;

                UpdateAxisPositions(_graphics);
                OnPropertyChanged("DataAxisRect");
            }
        }

        private void SetFullDataAxisRectY(float min, float max)
        {
            // Y counterpart with the same history reset.
            if (MathEx.FloatCompare(max, min) != 0)
            {
                _dataAxisRect.Bottom = min;
                _dataAxisRect.Top = max;

                _dataAxisRectangles.Clear();
                _dataAxisRectangles.Add(_dataAxisRect);
                _dataAxisRectangleIndex = 0;

                UpdateAxisPositions(_graphics);
                OnPropertyChanged("DataAxisRect");
            }
        }

        /// <summary>
        /// Sets the full X range of an auto-scaled axis: the data range widened by the left and
        /// right margins.
        /// </summary>
        private void SetFullDataAxisRectXWithMargins()
        {
            // E.g. data 10..30 with margins 0.1 and 0.05: span 20 gives 8..31.
            float span = _xDataMax - _xDataMin;
            SetFullDataAxisRectX(_xDataMin - span * _dataAxisLeftPercentMargin, _xDataMax + span * _dataAxisRightPercentMargin);
        }

        private float[] GetAdjustedYMinMax(float min, float max)
        {
            // Grows the span by both margins and puts the bottom share below the data bottom, read
            // from _maxDataRectangle.Bottom; e.g. 0..10 with defaults gives yadjust 13 and
            // -0.65..12.35.
            float[] ylims = new float[2] { min, max };
            float yadjust = (max - min) * (1 + _dataAxisTopPercentMargin + _dataAxisBottomPercentMargin);
            ylims[0] = _maxDataRectangle.Bottom - yadjust * _dataAxisBottomPercentMargin;
            ylims[1] = ylims[0] + yadjust;
            return ylims;
        }

        private void CreateFont()
        {
            // CreateFont can run from OnFontChanged before OnHandleCreated, so it makes the
            // graphics context when missing.
            if (_graphics == null)
            {
                _graphics = CreateGraphics();
            }
            float angle = 0;
            // The same face and size come in two orientations: 0° for tick labels, title and
            // coordinates, and 90° for the Y label; the X tick labels take XAxisTickLabelAngleDeg.
            // The height of "A" is the row height used by all layout.
            _horizontalLogFont = Win32.CreateLogFont(_graphics, Font.Name, Font.Size, Win32.FontWeight.FW_NORMAL, angle);
            angle = 90;
            _verticalLogFont = Win32.CreateLogFont(_graphics, Font.Name, Font.Size, Win32.FontWeight.FW_NORMAL, angle);
            _xTickLogFont = Win32.CreateLogFont(_graphics, Font.Name, Font.Size, Win32.FontWeight.FW_NORMAL, _xAxisTickLabelAngleDeg);
            _fontHeightPix = Win32.GetTextSize(_graphics, _horizontalLogFont, "A").Height;
        }

        private void RemoveDataCursor()
        {
            // Inverts each line still on screen, restoring the pixels under it, and clears its
            // flag.
            if (_xDataCursorMoved)
            {
                DrawErasableLine(_screenCursorX, _screenAxisTop + 1, _screenCursorX, _screenAxisBottom);
                _xDataCursorMoved = false;
            }
            if (_yDataCursorMoved)
            {
                DrawErasableLine(_screenAxisLeft + 1, _screenCursorY, _screenAxisRight, _screenCursorY);
                _yDataCursorMoved = false;
            }
        }

        private bool ChangeCurrentAnnotation(AnnotationBase newCurrentAnnotation)
        {
            bool changed = false;
            // Selecting the current annotation again changes nothing and returns false.
            if (newCurrentAnnotation != CurrentAnnotation)
            {
                _lastCurrentAnnotation = CurrentAnnotation;
                CurrentAnnotation = newCurrentAnnotation;
                changed = true;
            }
            return changed;
        }

        private Rectangle CreateRectangle(Point p1, Point p2)
        {
            int x, y, width, height;
            // Normalises two corners into a rectangle with non-negative size, whichever way the
            // mouse was dragged.
            x = (p1.X < p2.X) ? p1.X : p2.X;
            y = (p1.Y < p2.Y) ? p1.Y : p2.Y;
            width = Math.Abs(p1.X - p2.X);
            height = Math.Abs(p1.Y - p2.Y);
            return new Rectangle(x, y, width, height);
        }

        //找到第一個可見的DataSeries物件，此物件的X座標數據和y座標數據一定要等長，
        //且其長度至少為二（即 DataSeries.XData.Count == DataSeries.YData.Count >= 2）
        private DataSeries GetFirstValidDataSeries()
        {
            DataSeries validDs = null;
            foreach (DataSeries ds in _dataCollection)
            {
                if (ds.Visible && ds.XData != null && ds.YData != null && ds.XData.Count == ds.YData.Count && ds.XData.Count >= 2)
                {
                    validDs = ds;
                    break;
                }
            }
            return validDs;
        }

        /// <summary>
        /// 這個member函數用來找DataCollection中所有DataSeries的X軸數據中的最小值和最大值
        /// </summary>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        private void GetXDataMinMax(out float min, out float max)
        {
            // Defaults to 0..1 when no visible series has equal-length X and Y of at least two
            // points.
            min = 0;
            max = 1;
            DataSeries ds = GetFirstValidDataSeries();
            if (ds != null && ds.XData != null && ds.XData.Count > 0)
            {
                min = ds.XData[0];
                max = min;
                foreach (DataSeries d in _dataCollection)
                {
                    // Widening includes every visible series with X data, even ones that failed
                    // the check in GetFirstValidDataSeries.
                    if (d.Visible && d.XData != null)
                    {
                        if (min > d.XDataMin)
                        {
                            min = d.XDataMin;
                        }
                        if (max < d.XDataMax)
                        {
                            max = d.XDataMax;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 這個member函數用來找DataCollection中所有DataSeries的Y軸數據中的最小值和最大值
        /// </summary>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        private void GetYDataMinMax(out float min, out float max)
        {
            // Defaults to 0..1 under the same rule as GetXDataMinMax.
            min = 0;
            max = 1;
            DataSeries ds = GetFirstValidDataSeries();
            if (ds != null && ds.YData != null && ds.YData.Count > 0)
            {
                min = ds.YData[0];
                max = min;
                foreach (DataSeries d in _dataCollection)
                {
                    if (d.Visible && d.YData != null)
                    {
                        if (min > d.YDataMin)
                        {
                            min = d.YDataMin;
                        }
                        if (max < d.YDataMax)
                        {
                            max = d.YDataMax;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 這個member函數用來通知ChartControl內部的DataSeries已經有所改變
        /// </summary>
        /// <param name="ds"></param>
        internal void OnDataSeriesChanged(DataSeries ds)
        {
            // Any series change recomputes the auto limits, which restarts the zoom history on
            // auto-scaled axes.
            UpdateAutoAxisLimits();
        }

        private void ResizeChart()
        {
            // The buffer is dropped so OnPaint allocates one of the new size.
            if (_offScreenBuffer != null)
            {
                _offScreenBuffer.Dispose();
                _offScreenBuffer = null;
            }
            _screenChartRectangle.X = ClientRectangle.X + Padding.Left;
            _screenChartRectangle.Y = ClientRectangle.Y + Padding.Top;
            // Minus one so Right and Bottom are the last drawable pixels: 400x300 with padding 4
            // gives 4,4 and 391x291, right edge 395.
            _screenChartRectangle.Width = ClientRectangle.Width - Padding.Horizontal - 1;
            _screenChartRectangle.Height = ClientRectangle.Height - Padding.Vertical - 1;
            UpdateAxisPositions(_graphics);
            if (_customControlLocation.Count > 0)
                UpdateCustomControlLocation();
            Invalidate();
        }

        private void UpdateZoomMenuEnableStatus()
        {
            // Back and full need an entry before the current one; forward needs one after it.
            _miZoomForward.Enabled = _dataAxisRectangleIndex < _dataAxisRectangles.Count - 1 ? true : false;
            _miZoomBack.Enabled = _dataAxisRectangleIndex > 0 ? true : false;
            _miZoomToFull.Enabled = _dataAxisRectangleIndex > 0 ? true : false;
        }

        private void OnDataAxisRectChanged()
        {
            // Calculate screen location
            UpdateZoomMenuEnableStatus();
            // Recomputes edges and ticks for the new range, then announces both range properties.
            UpdateAxisPositions(_graphics);
            OnPropertyChanged("DataAxisLeftRight");
            OnPropertyChanged("DataAxisRect");
        }

        private void ChangeAnnotationParent(AnnotationBase an)
        {
            // Cleared and then set so the Parent setter sees a change even when the copy already
            // pointed to this chart.
            an.Parent = null;
            an.Parent = this;
        }

        private void DrawDataSeries(Graphics g)
        {
            foreach (DataSeries ds in _dataCollection)
            {
                // Hidden series are skipped; drawing is clipped to the plot by the caller.
                if (ds.Visible)
                {
                    ds.Draw(g);
                }
            }
        }

        /// <returns>legend rectangle bottom</returns>
        private int DrawDataSeriesLegend(Graphics g)
        {
            // Lays legends out left to right at the plot's top-left; one that does not fit moves
            // to a new row and is drawn again. Returns the bottom of the last row for the
            // annotation legend.
            Font font = new Font("Arial", 8, FontStyle.Regular);
            int fontHeight = (int)Math.Round(g.MeasureString("A", font).Height);
            int left = _screenAxisLeft + 4;
            int top = _screenAxisTop;
            int lineHeight = 0;
            Size size;
            foreach (DataSeries ds in _dataCollection)
            {
                if (ds.Visible)
                {
                    size = DrawDataSeriesLegend(g, font, fontHeight, left, top, ds);
                    // Zero width means nothing was drawn; a legend too wide even at the row start
                    // is skipped.
                    if (size.Width == 0)
                    {
                        left = _screenAxisLeft + 4;
                        top = top + lineHeight;
                        size = DrawDataSeriesLegend(g, font, fontHeight, left, top, ds);
                        lineHeight = size.Height;
                    }
                    left = left + size.Width;
                    if (size.Height > lineHeight)
                    {
                        lineHeight = size.Height;
                    }
                }
            }
            return top + lineHeight;
        }

        private Size DrawDataSeriesLegend(Graphics g, Font font, int fontHeight, int left, int top, DataSeries ds)
        {
            SizeF size = g.MeasureString(ds.Name, font);
            int lineWidth = 10;
            int leftSpace = 2;

            Size returnSize = new Size();
            // Draws only when sample line, gap and name end before the plot's right edge;
            // otherwise returns an empty size.
            if (left + lineWidth + leftSpace + (int)size.Width < _screenAxisRight)
            {
                int ptA_x = left;
                int ptB_x = left + lineWidth;
                int y = top + fontHeight / 2;
                g.DrawLine(new Pen(ds.LineStyle.Color, 3f), ptA_x, y, ptB_x, y);
                g.DrawString(ds.Name, font, new SolidBrush(LegendTextColor), ptB_x + leftSpace, top);
                returnSize.Width = (int)Math.Ceiling(size.Width) + lineWidth + leftSpace;
                returnSize.Height = (int)Math.Ceiling(size.Height);
            }

            return returnSize;
        }

        private void DrawDataAnnotationLegend(Graphics g, int top)
        {
            Font font = new Font("Arial", 8, FontStyle.Regular);
            // Starts under the series legends, or at the plot top when they are off.
            g.DrawString(DataAnnotationLegend, font, new SolidBrush(LegendTextColor), _screenAxisLeft + 4, top);
        }

        private void DrawAllAnnotations(Graphics g)
        {
            // Painting order sets stacking: rectangles at the bottom, then lines, points, text and
            // custom annotations on top.
            DrawRectAnnotations(g);
            DrawLineAnnotationsByPen(g);
            DrawLineAnnotations(g);
            DrawPointAnnotationsByPen(g);
            DrawPointAnnotations(g);
            DrawTextAnnotation(g);
            //----- Customized annotation
            DrawCustomizedAnnotation(g);
        }

        private void DrawRectAnnotations(Graphics g)
        {
            foreach (RectAnnotation rect in RectAnnotationList)
            {
                if (rect.Visible)
                {
                    DrawAnnotation(rect, g);
                }
            }
        }

        private void DrawLineAnnotationsByPen(Graphics g)
        {
            // For each default pen, visible lines using that pen (matched by reference) are drawn
            // with it; the plain pass skips them.
            foreach (Pen pen in DefaultPenList)
            {
                foreach (LineAnnotation line in LineAnnotationList.Where(p => p.Visible && p.Pen == pen))
                {
                    line.UpdateFirstGroupedTextLocation();
                    line.Draw(g, (int)RasterOperation.COPYPEN, pen);
                    if (line.Parent != null && line == line.Parent.CurrentAnnotation && line.ShowResizeHandles)
                    {
                        line.DrawHandles(g);
                    }
                }
            }
        }

        private void DrawLineAnnotations(Graphics g)
        {
            foreach (LineAnnotation line in LineAnnotationList)
            {
                // Lines drawn in the per-pen pass are skipped here so none is drawn twice.
                if (line.Visible && !DefaultPenList.Contains(line.Pen))
                {
                    DrawAnnotation(line, g);
                }
            }
        }

        private void DrawPointAnnotationsByPen(Graphics g)
        {
            foreach (Pen pen in DefaultPenList)
            {
                foreach (PointAnnotation point in PointAnnotationList.Where(p => p.Visible && p.Pen == pen))
                {
                    // Vertical-line points get their length before drawing, in both passes.
                    UpdateVerticalLinePointSize(point);
                    point.UpdateFirstGroupedTextLocation();
                    point.Draw(g, pen, null);
                    if (point.Parent != null && point == point.Parent.CurrentAnnotation && point.ShowResizeHandles)
                    {
                        point.DrawHandles(g);
                    }
                }
            }
        }

        private void DrawPointAnnotations(Graphics g)
        {
            foreach (PointAnnotation point in PointAnnotationList)
            {
                if (point.Visible && !DefaultPenList.Contains(point.Pen))
                {
                    UpdateVerticalLinePointSize(point);
                    DrawAnnotation(point, g);
                }
            }
        }

        private void DrawTextAnnotation(Graphics g)
        {
            // Text with default properties shares one GDI font, colour, transparent background,
            // bottom alignment and plot clip set up once on the DC; other text is drawn one by one
            // afterwards.
            if (TextAnnotationList.Any(p => p.UseDefaultAnnotationProperties))
            {
                float fontAngle = DefaultTextAnnotation.Orientation == TextOrientation.Horizontal ? 0 : 90;
                Win32.LOGFONT font = Win32.CreateLogFont(g, DefaultTextAnnotation.FontName, DefaultTextAnnotation.FontSize, DefaultTextAnnotation.FontWeight, fontAngle);
                IntPtr fontPtr = Win32.CreateFontIndirect(font);

                IntPtr hdc = g.GetHdc();
                IntPtr oldFont = Win32.SelectObject(hdc, fontPtr);

                // The colour is packed into Win32's blue-green-red order.
                int textColor = Color.FromArgb(0, DefaultTextAnnotation.TextColor.B, DefaultTextAnnotation.TextColor.G, DefaultTextAnnotation.TextColor.R).ToArgb();
                int oldTextColor = Win32.SetTextColor(hdc, textColor);
                int oldBackgroundMode = Win32.SetBkMode(hdc, (int)BackgroundMode.TRANSPARENT);
                int oldTextAlignOption = Win32.SetTextAlign(hdc, (int)TextAlignOptions.TA_BOTTOM);
                int oldDrawMode = Win32.SetROP2(hdc, (int)RasterOperation.COPYPEN);
                IntPtr oldRegion = IntPtr.Zero;
                // Clips text output to the plot; the region is deleted after drawing.
                oldRegion = Win32.CreateRectRgn(ScreenAxisLeft, ScreenAxisTop, ScreenAxisRight, ScreenAxisBottom);
                Win32.SelectClipRgn(hdc, oldRegion);

                double pi = 3.141592654;
                // The start point is the box centre minus the half-size vector rotated by the font
                // angle: at 0° text starts at centre.X - w/2 with its bottom at centre.Y + h/2; at
                // 90° at centre.X + h/2, centre.Y + w/2.
                double rotationAngle = pi * 2 / 360 * fontAngle;
                double radius = 0.0;
                radius = Math.Sin(rotationAngle);
                double cosineAngle = Math.Cos(rotationAngle);
                double w2, h2;

                int lineNumbers = 0;
                Win32.RECT rc = new Win32.RECT();

                foreach (TextAnnotation an in TextAnnotationList)
                {
                    if (an.Visible && an.UseDefaultAnnotationProperties)
                    {
                        an.UpdateFirstGroupedTextLocation();
                        Size size = Win32.GetTextSize(hdc, an.Text);
                        Rectangle boundRect = an.GetBoundRect(false, size);
                        Point rotationCenter = FRect.Center(boundRect);
                         w2 = (double)size.Width * 0.5;
                         h2 = (double)size.Height * 0.5;
                        Point newStartUpperLeft = new Point(
                           (int)(cosineAngle * w2 - radius * h2),
                           (int)(radius * w2 + cosineAngle * h2));
                        Win32.ExtTextOut(hdc, rotationCenter.X - newStartUpperLeft.X,  rotationCenter.Y + newStartUpperLeft.Y, lineNumbers, ref rc, an.Text, an.Text.Length, IntPtr.Zero);
                    }
                }
                // DC state is restored in reverse order, the clip region and font deleted, and
                // only then the DC released.
                Win32.SelectClipRgn(hdc, IntPtr.Zero);
                Win32.DeleteObject(oldRegion);
                Win32.SetROP2(hdc, oldDrawMode);
                Win32.SetTextAlign(hdc, oldTextAlignOption);
                Win32.SetBkMode(hdc, oldBackgroundMode);
                Win32.SetTextColor(hdc, oldTextColor);
                Win32.SelectObject(hdc, oldFont);
                Win32.DeleteObject(fontPtr);
                g.ReleaseHdc(hdc);
            }

            // Text without default properties draws itself through DrawAnnotation.
            foreach (TextAnnotation an in TextAnnotationList)
            {
                if (an.Visible && !an.UseDefaultAnnotationProperties)
                {
                    DrawAnnotation(an, g);
                }
            }
        }

        private void DrawCustomizedAnnotation(Graphics g)
        {
            foreach (AnnotationBase an in CustomAnnotationList)
            {
                if (an.Visible)
                {
                    DrawAnnotation(an, g);
                }
            }
        }

        private void DrawAnnotation(AnnotationBase an, Graphics g)
        {
            // Grouped text is repositioned before each draw; handles are drawn only for the
            // current annotation.
            an.UpdateFirstGroupedTextLocation();
            an.Draw(g, (int)RasterOperation.COPYPEN);
            if (an.Parent != null && an == an.Parent.CurrentAnnotation && an.ShowResizeHandles)
            {
                an.DrawHandles(g);
            }
        }

        private void UpdateVerticalLinePointSize(PointAnnotation paTarget)
        {
            // For vertical-line points that avoid text overlap: starts at size 10, then checks
            // earlier such points; when this point's text overlaps an earlier text stretched down
            // to the plot bottom, the line is lengthened to reach that text's top.
            if (paTarget != null &&
                paTarget.Shape == PointShape.VerticalLine && paTarget.SizeMode == SizeMode.AutoWithoutTextOverlap)
            {
                paTarget.Size = 10;
                paTarget.UpdateFirstGroupedTextLocation();
                Rectangle rect = paTarget.GetFirstGroupedTextRect();
                int targetIndex = this.PointAnnotationList.IndexOf(paTarget);
                for (int j = 0; j < targetIndex; j++)
                {
                    PointAnnotation pa = this.PointAnnotationList[j];
                    if (pa != null && pa.Visible && pa.Shape == PointShape.VerticalLine && pa.SizeMode == SizeMode.AutoWithoutTextOverlap)
                    {
                        Rectangle rectChecked = pa.GetFirstGroupedTextRect();
                        rectChecked.Height = pa.Parent.ScreenAxisBottom - rectChecked.Top;

                        if (rectChecked.Width > 0 && rectChecked.IntersectsWith(rect))
                        {
                            paTarget.Size = paTarget.Parent.ScreenAxisBottom - rectChecked.Top;
                            // The text is repositioned only when more earlier points remain to be
                            // compared.
                            if ( j < targetIndex -1)
                            {
                                paTarget.UpdateFirstGroupedTextLocation();
                                rect = paTarget.GetFirstGroupedTextRect();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 由Chart控制項來判定「滑鼠點選位置」落在哪一個「標註物件」（AnnotationBase物件）的上面
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="annotation">被滑鼠點選到的「標註物件」（AnnotationBase物件）</param>
        /// <returns></returns>
        private LocationOnAnnotation HitTest(int x, int y, out AnnotationBase annotation)
        {
            // First hit wins in this order: custom, rectangles, lines, points, text; hidden
            // annotations never hit.
            LocationOnAnnotation location = LocationOnAnnotation.NotOnAnnotation;
            annotation = null;
            foreach (AnnotationBase an in CustomAnnotationList)
            {
                location = HitTest(an, x, y);
                if (location != LocationOnAnnotation.NotOnAnnotation)
                {
                    annotation = an;
                    break;
                }
            }

            if (location == LocationOnAnnotation.NotOnAnnotation)
            {
                foreach (RectAnnotation rect in RectAnnotationList)
                {
                    location = HitTest(rect, x, y);
                    if (location != LocationOnAnnotation.NotOnAnnotation)
                    {
                        annotation = rect;
                        break;
                    }
                }
            }

            if (location == LocationOnAnnotation.NotOnAnnotation)
            {
                foreach (LineAnnotation line in LineAnnotationList)
                {
                    location = HitTest(line, x, y);
                    if (location != LocationOnAnnotation.NotOnAnnotation)
                    {
                        annotation = line;
                        break;
                    }
                }
            }

            if (location == LocationOnAnnotation.NotOnAnnotation)
            {
                foreach (PointAnnotation point in PointAnnotationList)
                {
                    location = HitTest(point, x, y);
                    if (location != LocationOnAnnotation.NotOnAnnotation)
                    {
                        annotation = point;
                        break;
                    }
                }
            }

            if (location == LocationOnAnnotation.NotOnAnnotation)
            {
                foreach (TextAnnotation t in TextAnnotationList)
                {
                    location = HitTest(t, x, y);
                    if (location != LocationOnAnnotation.NotOnAnnotation)
                    {
                        annotation = t;
                        break;
                    }
                }
            }
            return location;
        }

        private LocationOnAnnotation HitTest(AnnotationBase an, int x, int y)
        {
            LocationOnAnnotation location = LocationOnAnnotation.NotOnAnnotation;
            // Hidden annotations are never tested.
            if (an.Visible)
            {
                location = an.HitTest(x, y);
            }
            return location;
        }

        private bool SetCursor(int x, int y)
        {
            // The first annotation that sets the pointer shape ends the search; unlike HitTest,
            // custom annotations come last here.
            foreach (RectAnnotation rect in RectAnnotationList)
            {
                if (rect.SetCursor(x, y)) return true;
            }
            foreach (LineAnnotation line in LineAnnotationList)
            {
                if (line.SetCursor(x, y)) return true;
            }
            foreach (PointAnnotation point in PointAnnotationList)
            {
                if (point.SetCursor(x, y)) return true;
            }
            foreach (TextAnnotation t in TextAnnotationList)
            {
                if (t.SetCursor(x, y)) return true;
            }
            foreach (AnnotationBase c in CustomAnnotationList)
            {
                if (c.SetCursor(x, y)) return true;
            }
            return false;
        }

        protected void DrawFocusRectangle(Graphics g)
        {
            // Dashed outline two pixels inside the client edge; width and height shrink by one
            // because DrawRectangle draws one pixel past them.
            Rectangle r = ClientRectangle;
            r.Inflate(-2, -2);
            r.Width -= 1;
            r.Height -= 1;
            Pen p = new Pen(Color.Blue, 1.0f);
            p.DashStyle = DashStyle.DashDot;
            g.DrawRectangle(p, r);
        }

        internal bool ClipLine(ref int x1, ref int y1, ref int x2, ref int y2)
        {
            // Clips a pixel segment to the plot rectangle; the return value tells whether any part
            // remains.
            return CohenSutherland.ClipLine(_screenAxisLeft, _screenAxisRight, _screenAxisTop, _screenAxisBottom,
                ref x1, ref y1, ref x2, ref y2);
        }
        #endregion Private Methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged reports edge and range changes, so bound controls follow zooms and
            // layout.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
