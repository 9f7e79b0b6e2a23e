/*
 * Wraps one Chart that fills the control with optional, lazily created extras: a zoom and pan tool
 * bar docked at the top, an overview chart under a splitter at the bottom, and a custom tool bar
 * on a chosen edge. The overview chart plots the same series as the main chart, and its zoom box
 * and the main chart's range follow each other through the two PropertyChanged handlers, which
 * share the _processingZoom flag so an update does not echo back. Each time the main chart's
 * context menu pops up it gets toggle items for the zoom tool bar and the overview.
 */
using System;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.ChartControl;

namespace Siemens.MelveTra.GC.CompositeChartControl
{
   public class ChartZoomView : System.Windows.Forms.Control
   {
      /// <summary>
      /// The main chart, created with the view and docked to fill it; ChartTileView reaches it
      /// through ZoomChart.
      /// </summary>
      private Siemens.MelveTra.GC.ChartControl.Chart _zoomChart = new Siemens.MelveTra.GC.ChartControl.Chart();
      /// <summary>
      /// Null until the overview is first needed; InitZoomOverview creates it together with
      /// _splitter, so both are null or both are set.
      /// </summary>
      private Chart _overviewChart;

      private FlowLayout _zoomToolBar;
      /// <summary>
      /// The visible flags are kept apart from the controls so they can be set and read before
      /// those controls exist.
      /// </summary>
      private bool _zoomToolBarVisible;
      private bool _zoomOverviewVisible;

      private FlowLayout _customToolBar;
      private DockStyle _customToolBarDock = DockStyle.Bottom;
      private bool _customToolBarVisible;

      private ToolTip _toolTip;

      private Splitter _splitter;

      private Siemens.MelveTra.GC.CustomControl. DrawingButton _btnHideOverview;

      /// <summary>
      /// The fill chart is added first; WinForms docks in reverse z-order, so it is laid out last
      /// and takes whatever space the bars docked later at the top and bottom leave.
      /// </summary>
      public ChartZoomView()
      {
         TabStop = false;
         this.Margin = new Padding(0);

         _zoomChart.DataCursorType = DataCursorType.Both;
         _zoomChart.DataCursorFollowMouse = true;

         _zoomChart.PropertyChanged += ZoomChart_PropertyChanged;
         _zoomChart.ContextMenuPopupEvent += OnContextMenuPopup;

         _zoomChart.Dock = DockStyle.Fill;
         this.Controls.Add(_zoomChart);
      }

      /// <summary>
      /// Tool bars made visible before a window handle existed get their layout recomputed once the
      /// handle is created; a true flag means the setter has already created the bar.
      /// </summary>
      protected override void OnHandleCreated(EventArgs e)
      {
         base.OnHandleCreated(e);
         if (CustomToolBarVisible) this.CustomToolBar.UpdateLayout();
         if (ZoomToolBarVisible) _zoomToolBar.UpdateLayout();
      }

      /// <summary>
      /// Background painting is left out, so nothing is drawn beneath the child controls.
      /// </summary>
      protected override void OnPaintBackground(PaintEventArgs e)
      {

      }
      
      public Chart ZoomChart
      {
         get { return _zoomChart; }
      }

      public FlowLayout ZoomToolBar
      {
         // Creates the tool bar on first access but leaves it hidden; only ZoomToolBarVisible
         // shows it.
         get
         {
            if (_zoomToolBar == null) InitZoomToolBar();
            return _zoomToolBar;
         }
      }

      public bool ZoomToolBarVisible
      {
         get { return _zoomToolBarVisible; }
         // Setting the same value does nothing. On a change only the overview's left plot edge is
         // realigned to the main chart, and only while the overview is shown.
         set
         {
            if (_zoomToolBarVisible != value)
            {
               _zoomToolBarVisible = value;
               if (_zoomToolBar == null) InitZoomToolBar();
               _zoomToolBar.Visible = _zoomToolBarVisible;
               if (_overviewChart != null && _overviewChart.Visible)
               {
                  _overviewChart.ScreenAxisLeft = _zoomChart.ScreenAxisLeft;
               }
            }
         }
      }

      public bool ZoomOverviewVisible
      {
         get { return _zoomOverviewVisible; }
         // Setting the same value does nothing; a change goes through UpdateZoomOverview, which
         // builds the overview on first use even when hiding it.
         set
         {
            if (_zoomOverviewVisible != value)
            {
               _zoomOverviewVisible = value;
               UpdateZoomOverview();
            }
         }
      }

      public FlowLayout CustomToolBar
      {
         get
         {
            if (_customToolBar == null) InitCustomToolBar();
            return _customToolBar;
         }
      }

      public bool CustomToolBarVisible
      {
         get { return _customToolBarVisible; }
         set
         {
            if (_customToolBarVisible != value)
            {
               _customToolBarVisible = value;
               if (_customToolBar == null) InitCustomToolBar();
               _customToolBar.Visible = _customToolBarVisible;
               if (_customToolBarVisible) this.CustomToolBar.UpdateLayout();
            }
         }
      }

      public DockStyle CustomToolBarDock
      {
         get { return _customToolBarDock; }
         // Before the bar exists only the stored value changes and InitCustomToolBar uses it
         // later; afterwards removing and re-adding the bar puts it at the end of Controls so the
         // new Dock takes effect on the next layout.
         set
         {
            if (_customToolBarDock != value)
            {
               _customToolBarDock = value;
               if (_customToolBar != null)
               {
                  Controls.Remove(_customToolBar);
                  _customToolBar.Dock = _customToolBarDock;
                  Controls.Add(_customToolBar);
                  Invalidate();
               }
            }
         }
      }
      
      public ToolTip ToolTip
      {
         get
         {
            if (_toolTip == null) _toolTip = new ToolTip();
            return _toolTip;
         }
      }

      /// <summary>
      /// Every call recopies the series and X limits from the main chart, so calling it after the
      /// main chart's data change refreshes the overview. Plot edges are aligned only when showing,
      /// and the splitter and overview are shown or hidden together.
      /// </summary>
      public void UpdateZoomOverview()
      {
         if (_overviewChart == null) InitZoomOverview();
         InitZoomOverviewXYData();
         if (_zoomOverviewVisible)
         {            
            _overviewChart.ScreenAxisLeft = _zoomChart.ScreenAxisLeft;
            _overviewChart.ScreenAxisRight = _zoomChart.ScreenAxisRight;
         }
         _splitter.Visible = _zoomOverviewVisible;
         _overviewChart.Visible = _zoomOverviewVisible;
      }

      /// <summary>
      /// Keeps the overview's plot area horizontally aligned with the main chart and mirrors the
      /// main chart's range into the overview's zoom box. Setting ZoomBoxDataRect raises the
      /// overview's PropertyChanged, which would write DataAxisRect back; the flag makes that
      /// nested handler skip.
      /// </summary>
      private void ZoomChart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
         switch (e.PropertyName)
         {
            case "ScreenAxisLeft":
               if (_overviewChart != null) _overviewChart.ScreenAxisLeft = _zoomChart.ScreenAxisLeft;
               break;
            case "ScreenAxisRight":
               if (_overviewChart != null) _overviewChart.ScreenAxisRight = _zoomChart.ScreenAxisRight;
               break;
            case "DataAxisRect":
               if (!_processingZoom)
               {
                  _processingZoom = true;
                  if (_overviewChart != null)
                  {
                     _overviewChart.ZoomBoxDataRect = _zoomChart.DataAxisRect;
                  }
                  _processingZoom = false;
               }
               break;       
         }
      }

      /// <summary>
      /// Shared by both PropertyChanged handlers; true only while one of them is writing into the
      /// other chart.
      /// </summary>
      private bool _processingZoom = false;

      /// <summary>
      /// The reverse direction: a change to the overview's zoom box sets the main chart's range,
      /// and the main chart's resulting DataAxisRect event finds the flag set and does not write
      /// back.
      /// </summary>
      private void OverviewChart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
         switch (e.PropertyName)
         {
            case "ZoomBoxDataRect":
               if (!_processingZoom)
               {
                  _processingZoom = true;
                  _zoomChart.DataAxisRect = _overviewChart.ZoomBoxDataRect;
                  _processingZoom = false;
               }
               break;
         }
      }

      /// <summary>
      /// Appends, after a separator when the menu already has items, two items whose check marks
      /// show the current tool bar and overview state at popup time; clicking either toggles its
      /// property. The &amp; in each text marks the access key.
      /// </summary>
      private void OnContextMenuPopup(object sender, EventArgs e)
      {
         ContextMenu menu = sender as ContextMenu;
         MenuItem mi = null;

         if (menu.MenuItems.Count > 0)
         {
            mi = new MenuItem(); ;
            mi.Text = "-";
            menu.MenuItems.Add(mi);
         }

         mi = new MenuItem();
         mi.Text = "Zoom &Toolbar";

         mi.Checked = _zoomToolBarVisible;
         mi.Click += new System.EventHandler(
                                                (s, a) =>
                                                {
                                                   ZoomToolBarVisible = !ZoomToolBarVisible;
                                                });
         menu.MenuItems.Add(mi);

         mi = new MenuItem();
         mi.Text = "Zoom &Overview";
         mi.Checked = _zoomOverviewVisible;
         mi.Click += OnShowZoomOverview;
         menu.MenuItems.Add(mi);         
      }

      private void OnShowZoomOverview(object sender, EventArgs e)
      {
         ZoomOverviewVisible = !ZoomOverviewVisible;
      }

      private void Back_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomBack();
      }

      private void Forward_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomForward();
      }

      private void Full_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomToFull();
      }

      private void ZoomIn_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomIn();
      }

      private void ZoomOut_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomOut();
      }

      private void ZoomInX_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomInX();
      }

      private void ZoomOutX_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomOutX();
      }

      private void ZoomInY_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomInY();
      }
      
      private void ZoomOutY_Click(object sender, EventArgs e)
      {
         _zoomChart.ZoomOutY();
      }

      /// <summary>
      /// Pan handlers pass signed amounts: negative for left and down, positive for right and up.
      /// </summary>
      private void PanLeft_Click(object sender, EventArgs e)
      {
         _zoomChart.PanX(-0.50f);
      }

      private void PanRight_Click(object sender, EventArgs e)
      {
         _zoomChart.PanX(0.50f);
      }

      private void PanUp_Click(object sender, EventArgs e)
      {
         _zoomChart.PanY(0.50f);
      }

      private void PanDown_Click(object sender, EventArgs e)
      {
         _zoomChart.PanY(-0.50f);
      }

      /// <summary>
      /// The splitter is added before the overview chart, so with both docked at the bottom the
      /// overview lands on the very bottom edge and the splitter just above it. When the splitter
      /// is dragged, MinSize keeps the overview at least 100 pixels and MinExtra leaves at least
      /// 100 for the rest.
      /// </summary>
      private void InitZoomOverview()
      {
         _splitter = new Splitter();
         _splitter.Width = 5;
         _splitter.BackColor = System.Drawing.Color.Gray;
         _splitter.MinExtra = 100;
         _splitter.MinSize = 100;

         _overviewChart = new Chart();
         _overviewChart.TabStop = false;
         _overviewChart.Height = 100;
         // Axis zooming is off on the overview; its visible zoom box is what drives the main
         // chart's range.
         _overviewChart.XAxisZoomable = false;
         _overviewChart.YAxisZoomable = false;
         _overviewChart.ZoomBox.Visible = true;
         _overviewChart.DataCursorType = DataCursorType.Both;
         _overviewChart.Title = string.Empty;
         _overviewChart.XLabel = string.Empty;
         _overviewChart.YLabel = string.Empty;

         _overviewChart.BackColor = this._zoomChart.BackColor;
      
         _btnHideOverview = new Siemens.MelveTra.GC.CustomControl.DrawingButton(Siemens.MelveTra.GC.CustomControl.DrawingButtonStyle.Cross);
         _btnHideOverview.TabStop = false;
         _btnHideOverview.Width = 16;
         _btnHideOverview.Height = 16;

         _overviewChart.AddCustomControl(_btnHideOverview, CustomControlLocation.ChartTopLeft);
         
         _overviewChart.XAxisLimits = _zoomChart.XAxisLimits;

         _overviewChart.Dock = DockStyle.Bottom;
         _splitter.Dock = DockStyle.Bottom;

         this.Controls.Add(_splitter);
         this.Controls.Add(_overviewChart);

         // The zoom box is set before the handler is attached, so this first assignment does not
         // push a range back into the main chart.
         _overviewChart.ZoomBoxDataRect = _zoomChart.DataAxisRect;
         _overviewChart.PropertyChanged += OverviewChart_PropertyChanged;
         // The cross button toggles the overview; since it can only be clicked while the overview
         // is shown, the toggle hides it.
         _btnHideOverview.Click += OnShowZoomOverview;
      }

      /// <summary>
      /// Rebuilds the overview's series from scratch: old series are cleared, and one series is
      /// created from each main-chart series and given its X and Y data, so both charts plot the
      /// same data. The X axis limits are taken over as well.
      /// </summary>
      private void InitZoomOverviewXYData()
      {         
         _overviewChart.DataCollection.Clear();
         foreach(DataSeries series in _zoomChart.DataCollection)
         {
            DataSeries xySeries = _overviewChart.CreateDataSeries(series);
            xySeries.XData = series.XData;
            xySeries.YData = series.YData;
         }

         _overviewChart.XAxisLimits = _zoomChart.XAxisLimits;
      }
      
      /// <summary>
      /// Builds the zoom and pan buttons, each wired to a handler that calls the matching method on
      /// the main chart. The bar is docked at the top and starts hidden; ZoomToolBarVisible shows
      /// it.
      /// </summary>
      private void InitZoomToolBar()
      {
         if(_zoomToolBar == null)
         {
            _zoomToolBar = new FlowLayout();
            _zoomToolBar.TabStop = false;
           
            ImageButton imgButton = new ImageButton("Back");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += Back_Click;
            _zoomToolBar.Controls.Add(imgButton);
         
            imgButton = new ImageButton("Forward");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += Forward_Click;
            _zoomToolBar.Controls.Add(imgButton);
            
            imgButton = new ImageButton("Full");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += Full_Click;
            _zoomToolBar.Controls.Add(imgButton);
         
            imgButton = new ImageButton("Zoom In");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += ZoomIn_Click;
            _zoomToolBar.Controls.Add(imgButton);
         
            imgButton = new ImageButton("Zoom Out");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += ZoomOut_Click;
            _zoomToolBar.Controls.Add(imgButton);

            imgButton = new ImageButton("Zoom In X");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += ZoomInX_Click;
            _zoomToolBar.Controls.Add(imgButton);

            imgButton = new ImageButton("Zoom Out X");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += ZoomOutX_Click;
            _zoomToolBar.Controls.Add(imgButton);

            imgButton = new ImageButton("Zoom In Y");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += ZoomInY_Click;
            _zoomToolBar.Controls.Add(imgButton);

            imgButton = new ImageButton("Zoom Out Y");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += ZoomOutY_Click;
            _zoomToolBar.Controls.Add(imgButton);
            
            imgButton = new ImageButton("Pan Left");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += PanLeft_Click;
            _zoomToolBar.Controls.Add(imgButton);
         
            imgButton = new ImageButton("Pan Right");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += PanRight_Click;
            _zoomToolBar.Controls.Add(imgButton);
         
            imgButton = new ImageButton("Pan Up");
            imgButton.TabStop = false;
            imgButton.Click += PanUp_Click;
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            _zoomToolBar.Controls.Add(imgButton);
         
            imgButton = new ImageButton("Pan Down");
            imgButton.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            imgButton.TabStop = false;
            imgButton.Click += PanDown_Click;
            _zoomToolBar.Controls.Add(imgButton);
         
            _zoomToolBar.Dock = DockStyle.Top;
            _zoomToolBar.Visible = false;

            this.Controls.Add(_zoomToolBar);
         }
      }

      /// <summary>
      /// Created empty and hidden at the current CustomToolBarDock; callers fill it through
      /// CustomToolBar and show it with CustomToolBarVisible.
      /// </summary>
      private void InitCustomToolBar()
      {
         if (_customToolBar == null)
         {
            _customToolBar = new FlowLayout();
           
            _customToolBar.Dock = _customToolBarDock;
            _customToolBar.Visible = false;

            this.Controls.Add(_customToolBar);
         }
      }
   }
}
