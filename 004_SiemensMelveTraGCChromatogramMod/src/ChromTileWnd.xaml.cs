/*
 * Shows one application's chromatograms as a tiled set of zoomable charts, one per detector, kept
 * in a dictionary keyed by detector id. The constructor subscribes to settings, train-filter and
 * event-bus notifications, and OnClosing removes those subscriptions. Depending on the event, the
 * window does one of three things: a full rebuild through UpdateChromatograms, an annotation-only
 * refresh, or a re-filter of tiles by the selected train. A full rebuild first records the zoom
 * state of the visible charts and then recreates every chart. It then applies the train filter and
 * restores the zoom when the detector list still matches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms;
using Unity;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.CompositeChartControl;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.ChromatogramModule.Properties;
using Common;
using Siemens.MelveTra.GC.RealtimeChromControl;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// ChromTileWnd.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ChromTileWnd : Siemens.MelveTra.GC.PresentationLogic.UiBase.ChildWindow
    {
        /// <summary>
        /// Zoom views keyed by detector id. The sorted dictionary keeps them in ascending detector
        /// order, so FilterChromsByTrain re-adds tiles in that order. It stays null until the first
        /// UpdateChromatograms, and the annotation and filter paths check for that.
        /// </summary>
        SortedDictionary<int, ChartZoomView> _chromZoomViews;

        Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService _appSettingsService;
        Siemens.MelveTra.GC.PresentationLogic.UiBase.ITrainFilterService _trainFilterService;
        /// <summary>
        /// When true, a rebuild records zoom state before discarding charts and tries to restore it
        /// afterwards. OnAppSettingsPropertyChanged turns it off for the duration of a time-unit
        /// rebuild.
        /// </summary>
        bool _keepZoomOnUpdateChromatograms = true;
        /// <summary>
        /// Chart that had focus when the window was deactivated. OnDeactivated sets it, and
        /// OnActivated reads it and then clears it.
        /// </summary>
        Siemens.MelveTra.GC.ChartControl.Chart _focusedZoomChart = null;
        /// <summary>
        /// Drop-down menu for the toolbar "Chromatogram" button. Its items are cleared and
        /// recreated on every popup.
        /// </summary>
        ContextMenu _chromMenu = new ContextMenu();

        /// <summary>
        /// With updateChroms false the tile view starts empty. Charts then appear only after a
        /// ChromatogramLoaded event for this application or an explicit UpdateChromatograms call.
        /// </summary>
        public ChromTileWnd(System.Windows.Window parent, int appId, bool updateChroms)
            : base(parent)
        {
            InitializeComponent();

            ApplicationId = appId;

            // These handlers, and the event-bus subscriptions below, are held by shared services,
            // so OnClosing must detach all of them.
            _appSettingsService = Common.ServiceManager.GetApplicationSettingsService();
            _appSettingsService.PropertyChanged += OnAppSettingsPropertyChanged;

            _trainFilterService = Common.ServiceManager.Container.Resolve<Siemens.MelveTra.GC.PresentationLogic.UiBase.ITrainFilterService>();
            _trainFilterService.PropertyChanged += OnTrainFilterPropertyChanged;

            GcApplication app = AnalyzerContext.GetApplication(appId);
            // The title names the chromatogram source when chromatograms exist; otherwise it says
            // none is available. UpdateChromatograms rebuilds it in the same two formats.
            if (app.ChromatogramArray.HasChromatograms)
            {
                this.Title = string.Format("Chromatograms - {0} - {1}({2}) - {3}",
                                                    AnalyzerContext.Analyzer.Name, app.Name, app.Id,
                                                    app.ChromatogramArray.SourceName);
            }
            else
            {
                this.Title = string.Format("Chromatograms - {0} - {1}({2}) - No chromatogram is available",
                                                    AnalyzerContext.Analyzer.Name, app.Name, app.Id);
            }

            // Puts the "Chromatogram" load/save drop-down button at the front of the tile view's
            // toolbar.
            InsertToolBarMenu();

            ChromatogramService.ApplyChartToolBarStyle(this.ChromTileView.ToolBar, Color.FromArgb(0x99, 0x99, 0x99));

            if (updateChroms)
            {
                UpdateChromatograms();
            }

            // These generic events are shared by every subscriber. Each handler below therefore
            // filters by event name and, where it can, by application id before acting.
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<int>>().Subscribe(OnChromatogramLoaded);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Common.AnalysisInfo>>().Subscribe(OnAnalysisCompleted);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Siemens.MelveTra.GC.ChromatogramModule.Properties.Settings>>().Subscribe(OnChromAnnotationOptionChanged);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Siemens.MelveTra.GC.GcModel.ChromAnnotation>>().Subscribe(OnChromAnnotationChanged);
        }

        public int ApplicationId
        {
            get;
            private set;
        }

        public bool KeepZoomOnUpdateChromatograms
        {
            get { return _keepZoomOnUpdateChromatograms; }
            set { _keepZoomOnUpdateChromatograms = value; }
        }

        /// <summary>
        /// Rebuilds every chart from the application's chromatogram list. It records the zoom
        /// state, clears the old charts, creates one ChartZoomView per chromatogram, applies the
        /// train filter and then restores the zoom. It does nothing when the application id no
        /// longer resolves.
        /// </summary>
        public void UpdateChromatograms()
        {
            var app = Siemens.MelveTra.GC.GcModel.AnalyzerContext.GetApplication(this.ApplicationId);
            if(app != null)
            {
                List<int> detIdListBak = null;
                List<int> visibleDetIdListBak = null;
                List<bool> zoomFlagListBak = null;
                List<FRect> zoomBoxDataRectListBak = null;
                List<bool> zoomToolBarVisibleListBak = null;
                List<bool> zoomOverviewVisibleListBak = null;
                // The first call only creates the dictionary. Later calls record the zoom state of
                // the current tiles before Clear destroys them, unless
                // KeepZoomOnUpdateChromatograms is false; in that case the backup lists stay null
                // and no restore happens.
                if (this._chromZoomViews == null)
                {
                    this._chromZoomViews = new SortedDictionary<int, ChartZoomView>();
                }
                else if (this.KeepZoomOnUpdateChromatograms)
                {
                    GetChromZoomStatus(out detIdListBak, out visibleDetIdListBak, out zoomFlagListBak, out zoomBoxDataRectListBak,
                                       out zoomToolBarVisibleListBak, out zoomOverviewVisibleListBak);
                }

                // Clear detaches chart handlers and empties both the dictionary and the tile view.
                // Without it, the Add calls below would throw on duplicate detector ids.
                Clear();

                // If nothing is loaded yet, the latest chromatograms are requested from the
                // analyzer before the list is read.
                if (!app.ChromatogramArray.HasChromatograms)
                {
                    app.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1);
                }

                // Ordering by detector id makes tiles and dictionary entries follow the same
                // ascending order.
                IEnumerable<Chromatogram> chroms = from p in app.ChromatogramArray.ChromatogramList orderby p.DetectorId select p;

                // Resets the starting series colour, so each rebuild begins its colour assignment
                // from green.
                ChromatogramService.NextChromColor = Color.Green;
                // Hide and resize buttons are switched on only while these charts are added and
                // are switched off again after the loop.
                this.ChromTileView.AddHideButtonToChart = true;
                this.ChromTileView.AddResizeButtonToChart = true;
                foreach (var chrom in chroms)
                {
                    ChartZoomView chartZoomView = new ChartZoomView();
                    ChartControl.Chart chart = chartZoomView.ZoomChart;

                    ChromatogramService.UpdateChromatogram(chart, this.ApplicationId, chrom.DetectorId);
                    chartZoomView.Text = chart.Title;
                    // The tag carries ApplicationId and DetectorId. GetChromZoomStatus reads
                    // DetectorId back from it to match a tile to its detector on the next rebuild.
                    Dictionary<string, object> tag = new Dictionary<string, object>();
                    tag.Add("ApplicationId", this.ApplicationId);
                    tag.Add("DetectorId", chrom.DetectorId);
                    chart.Tag = tag;
                    chart.ShowDataSeriesLegend = true;
                    chart.ShowDataAnnotationLegend = true;
                    chart.LegendTextColor = Color.Olive;
                    ChromatogramService.UpdateChromatogramAnnotationLegend(chart);
                    chart.AnnotationEvent += new EventHandler<ChartControl.AnnotationEventArgs>(ChromatogramService.OnChromAnnotationEvent);
                    chart.ContextMenuPopupEvent += OnChartContextMenuPopupEvent;

                    // Every chart is added here, but FilterChromsByTrain then removes all tiles
                    // and re-adds only those belonging to the selected train.
                    this.ChromTileView.Add(chartZoomView, false);

                    this._chromZoomViews.Add(chrom.DetectorId, chartZoomView);

                    ChromatogramService.ApplyChartToolBarStyle(chartZoomView.ZoomToolBar, Color.FromArgb(0x99, 0x99, 0x99));
                }
                this.ChromTileView.AddHideButtonToChart = false;
                this.ChromTileView.AddResizeButtonToChart = false;

                FilterChromsByTrain();
                if (app.ChromatogramArray.HasChromatograms)
                {
                    this.Title = string.Format("Chromatograms - {0} - {1}({2}) - {3}",
                                                        AnalyzerContext.Analyzer.Name, app.Name, app.Id,
                                                        app.ChromatogramArray.SourceName);

                    // Restoring only happens when a zoom snapshot was taken, that is, on a rebuild
                    // with KeepZoomOnUpdateChromatograms true.
                    if (this.KeepZoomOnUpdateChromatograms && zoomFlagListBak != null)
                    {
                        bool detIdSame = true;
                        // Compares the recorded detector ids position by position with the new
                        // list. For example, a snapshot [1, 2] against a new list [1, 3] sets
                        // detIdSame to false at index 1, so no zoom is restored.
                        if (detIdListBak.Count == app.ChromatogramArray.ChromatogramList.Count)
                        {
                            for (int i = 0; i < detIdListBak.Count; i++)
                            {
                                if (detIdListBak[i] != app.ChromatogramArray.ChromatogramList[i].DetectorId)
                                {
                                    detIdSame = false;
                                    break;
                                }
                            }
                        }

                        // If any chart was zoomed, the previously visible charts are reselected
                        // with their zoom rectangles and their toolbar and overview visibility. If
                        // none was zoomed but only some charts were visible, for example 2 of 4,
                        // only the visible set is reselected.
                        if (detIdSame && visibleDetIdListBak.Count > 0)
                        {
                            if (zoomFlagListBak.Any((p) => { return p; }))
                            {
                                this.ChromTileView.SelectTaggedCharts(visibleDetIdListBak, zoomBoxDataRectListBak,
                                                                    zoomToolBarVisibleListBak, zoomOverviewVisibleListBak);
                            }
                            else if (app.ChromatogramArray.ChromatogramList.Count > visibleDetIdListBak.Count)
                            {
                                this.ChromTileView.SelectTaggedCharts(visibleDetIdListBak);
                            }
                        }
                    }
                }
                else
                {
                    this.Title = string.Format("Chromatograms - {0} - {1}({2}) - No chromatogram is available",
                                                        AnalyzerContext.Analyzer.Name, app.Name, app.Id);
                }
                // Refreshes the tile layout after the charts were added, filtered and reselected.
                this.ChromTileView.Update();
            }
        }

        /// <summary>
        /// Redraws annotations and legends on the existing charts without recreating them, so zoom
        /// and layout stay as they are. FirstOrDefault yields null when the list no longer holds a
        /// chromatogram for a detector, and that null is passed on to the service.
        /// </summary>
        public void UpdateChromatogramAnnotations()
        {
            var app = Siemens.MelveTra.GC.GcModel.AnalyzerContext.GetApplication(this.ApplicationId);
            if (app != null && this._chromZoomViews != null)
            {
                foreach (int detId in this._chromZoomViews.Keys)
                {
                    Chromatogram chrom = app.ChromatogramArray.ChromatogramList.FirstOrDefault((p) => (p.DetectorId == detId));
                    ChromatogramService.UpdateChromatogramAnnotations(this._chromZoomViews[detId].ZoomChart, chrom);
                    ChromatogramService.UpdateChromatogramAnnotationLegend(this._chromZoomViews[detId].ZoomChart);
                }
            }
        }

        /// <summary>
        /// Returns null when no chart exists for the detector id.
        /// </summary>
        public ChartZoomView GetChromZoomView(int detId)
        {
            ChartZoomView chromZoomView = null;

            if (this._chromZoomViews.Keys.Contains(detId))
            {
                chromZoomView = this._chromZoomViews[detId];
            }

            return chromZoomView;
        }

        /// <summary>
        /// Detaches every subscription made in the constructor before the base close, so no further
        /// events rebuild this window's charts. Clear then releases the chart handlers.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<int>>().Unsubscribe(OnChromatogramLoaded);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Common.AnalysisInfo>>().Unsubscribe(OnAnalysisCompleted);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Siemens.MelveTra.GC.ChromatogramModule.Properties.Settings>>().Unsubscribe(OnChromAnnotationOptionChanged);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Siemens.MelveTra.GC.GcModel.ChromAnnotation>>().Unsubscribe(OnChromAnnotationChanged);

            _appSettingsService.PropertyChanged -= OnAppSettingsPropertyChanged;
            _trainFilterService.PropertyChanged -= OnTrainFilterPropertyChanged;
            Clear();

            base.OnClosing(e);
        }

        /// <summary>
        /// Records which chart had focus so that OnActivated can give it back. If more than one
        /// chart reports focus, the last one in the tile order wins.
        /// </summary>
        protected override void OnDeactivated(EventArgs e)
        {
            this._focusedZoomChart = null;
            foreach (Control ctrl in this.ChromTileView.Grid.Controls)
            {
                ChartZoomView chartZoomView = ctrl as ChartZoomView;
                if (chartZoomView.ZoomChart.Focused)
                {
                    this._focusedZoomChart = chartZoomView.ZoomChart;
                }
            }

            //在子视图ChartTileView滚动滚轮，子视图不会失去焦点
            this.Focus();

            base.OnDeactivated(e);
        }

        /// <summary>
        /// Focus goes to the host first and then to the recorded chart. The field is cleared so the
        /// restore happens only once per deactivation.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (this._focusedZoomChart != null)
            {
                foreach (Control ctrl in this.ChromTileView.Grid.Controls)
                {
                    ChartZoomView chartZoomView = ctrl as ChartZoomView;
                    if (chartZoomView.ZoomChart == this._focusedZoomChart)
                    {
                        //在子视图ChartTileView滚动滚轮，子视图失去焦点后，此代码恢复子视图之前的聚焦状态
                        this.ChartTileViewHost.Focus();
                        this._focusedZoomChart.Focus();
                        this._focusedZoomChart = null;
                    }
                }
            }

            base.OnActivated(e);
        }

        /// <summary>
        /// Handles ChromatogramLoaded for this application only. The "Load Latest From Analyzer"
        /// menu item publishes that event, which leads here to a full rebuild.
        /// </summary>
        void OnChromatogramLoaded(Common.EventParameters<int> e)
        {
            if (e.EventName == Common.EventNames.ChromatogramLoaded && e.EventInfo == this.ApplicationId)
            {
                UpdateChromatograms();
            }
        }

        void OnAnalysisCompleted(Common.EventParameters<Common.AnalysisInfo> e)
        {
            if (e.EventName == Common.EventNames.AnalysisCompleted && e.EventInfo.ApplicationId == this.ApplicationId)
            {
                // 常规色谱分析完成后，不需要重新读入色谱图。因为色谱图已经随分析结果方法一起读入。
                UpdateChromatogramAnnotations();
            }
        }

        void OnChromAnnotationOptionChanged(Common.EventParameters<Siemens.MelveTra.GC.ChromatogramModule.Properties.Settings> e)
        {
            if (e.EventName == Common.EventNames.ChromAnnotationOptionChanged)
            {
                UpdateChromatogramAnnotations();
            }
        }

        /// <summary>
        /// Finds the annotation's owning chromatogram and application by walking up its ancestors.
        /// It then redraws annotations on the one chart for that detector, and only if that chart
        /// belongs to this window's application. The legend is not refreshed here, unlike in
        /// UpdateChromatogramAnnotations.
        /// </summary>
        void OnChromAnnotationChanged(Common.EventParameters<Siemens.MelveTra.GC.GcModel.ChromAnnotation> e)
        {
            ChromAnnotation annotation = e.EventInfo;
            Chromatogram chrom = ((Siemens.MelveTra.GC.GcModel.ObjectBase.IChild)annotation).GetAncestor(typeof(Chromatogram)) as Chromatogram;
            GcApplication app = ((Siemens.MelveTra.GC.GcModel.ObjectBase.IChild)annotation).GetAncestor(typeof(GcApplication)) as GcApplication;
            if (annotation != null && chrom != null && app != null && app.Id == this.ApplicationId
                && this._chromZoomViews != null && this._chromZoomViews.ContainsKey(chrom.DetectorId))
            {
                ChromatogramService.UpdateChromatogramAnnotations(this._chromZoomViews[chrom.DetectorId].ZoomChart, chrom);
            }
        }

        /// <summary>
        /// A TimeUnit change rebuilds with zoom keeping turned off, because the recorded zoom
        /// rectangles are data-axis values taken in the old unit. The caller's setting is put back
        /// afterwards.
        /// </summary>
        void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "TimeUnit":
                    bool keepZoomOnUpdateChromatogramsBak = KeepZoomOnUpdateChromatograms;
                    KeepZoomOnUpdateChromatograms = false;
                    UpdateChromatograms();
                    KeepZoomOnUpdateChromatograms = keepZoomOnUpdateChromatogramsBak;
                    break;
            }
        }

        /// <summary>
        /// A train change only re-filters the existing charts. The charts are not recreated, so
        /// their zoom state survives.
        /// </summary>
        void OnTrainFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTrainId")
            {
                FilterChromsByTrain();
            }
        }

        /// <summary>
        /// The service fills the menu first, then the method-navigation items are added for the
        /// chart that opened the menu. The sender is expected to be the ContextMenu, and its
        /// SourceControl the chart.
        /// </summary>
        void OnChartContextMenuPopupEvent(object sender, EventArgs e)
        {
            ChromatogramService.OnChromChartContextMenuPopupEvent(sender, e);

            ContextMenu menu = sender as ContextMenu;
            ChartControl.Chart chart = menu.SourceControl as ChartControl.Chart;
            ChromatogramService.InsertMethodNavigationContextMenu(chart, menu);
        }

        #region
        /// <summary>
        /// SetChildIndex 0 places the button first in the toolbar. Clicking it shows _chromMenu
        /// just below the button.
        /// </summary>
        void InsertToolBarMenu()
        {
            ImageButton btn = new ImageButton("Chromatogram");
            btn.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
            btn.Click += delegate(object s, EventArgs e)
            {
                _chromMenu.Show(btn, new System.Drawing.Point(0, btn.Bottom));
            };
            this.ChromTileView.ToolBar.Add(btn);
            this.ChromTileView.ToolBar.Controls.SetChildIndex(btn, 0);

            this._chromMenu.Popup += delegate(object s1, EventArgs e1)
            {
                // Items are cleared and rebuilt on every popup, so they do not pile up across
                // openings. Each click handler uses this window's ApplicationId.
                _chromMenu.MenuItems.Clear();
                MenuItemEx menu = new MenuItemEx("Load From &File...");
                menu.Click += delegate(object s2, EventArgs e2)
                {
                    ChromatogramService chromService = (ChromatogramService)Common.ServiceManager.GetChromatogramService();
                    chromService.LoadChromatogramFromFile(this.ApplicationId, false);
                };
                this._chromMenu.MenuItems.Add(menu);

                menu = new MenuItemEx("Load From &Analyzer...");
                menu.Click += delegate(object s2, EventArgs e2)
                {
                    ChromatogramService chromService = (ChromatogramService)Common.ServiceManager.GetChromatogramService();
                    chromService.LoadChromatogramFromAnalyzer(this.ApplicationId, false);
                };
                this._chromMenu.MenuItems.Add(menu);

                // Loads directly into the model. ChromatogramLoaded is published only when the
                // load reports success, and that event drives the rebuild in every window showing
                // this application.
                menu = new MenuItemEx("Load &Latest From Analyzer");
                menu.Click += delegate(object s2, EventArgs e2)
                {
                    GcApplication app = AnalyzerContext.GetApplication(this.ApplicationId);
                    if (app != null)
                    {
                        if (app.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1))
                        {
                            Common.ExtensionServices.PublishEvent(app.Id, Common.EventNames.ChromatogramLoaded);
                        }
                    }
                };
                this._chromMenu.MenuItems.Add(menu);

                // The "-" caption separates the load items from the save items.
                menu = new MenuItemEx("-");
                this._chromMenu.MenuItems.Add(menu);

                menu = new MenuItemEx("&Save");
                menu.Click += delegate(object s2, EventArgs e2)
                {
                    ChromatogramService chromService = (ChromatogramService)Common.ServiceManager.GetChromatogramService();
                    chromService.SaveChromatogram(this.ApplicationId);
                };
                this._chromMenu.MenuItems.Add(menu);

                menu = new MenuItemEx("Save To &MBD (Binary) File...");
                menu.Click += delegate(object s2, EventArgs e2)
                {
                    ChromatogramService chromService = (ChromatogramService)Common.ServiceManager.GetChromatogramService();
                    chromService.SaveChromatogramToBinaryFile(this.ApplicationId);
                };
                this._chromMenu.MenuItems.Add(menu);

                menu = new MenuItemEx("Save To &XML (Text) File...");
                menu.Click += delegate(object s2, EventArgs e2)
                {
                    ChromatogramService chromService = (ChromatogramService)Common.ServiceManager.GetChromatogramService();
                    chromService.SaveChromatogramToXmlFile(this.ApplicationId);
                };
                this._chromMenu.MenuItems.Add(menu);

                menu = new MenuItemEx("Save To A&nalyzer...");
                menu.Click += delegate(object s2, EventArgs e2)
                {
                    ChromatogramService chromService = (ChromatogramService)Common.ServiceManager.GetChromatogramService();
                    chromService.SaveChromatogramToAnalyzer(this.ApplicationId);
                };
                this._chromMenu.MenuItems.Add(menu);
            };
        }

        /// <summary>
        /// Removing a handler with a new delegate works because delegates compare equal by target
        /// and method. Handlers are detached before the views are dropped, so discarded charts no
        /// longer call into this window.
        /// </summary>
        void Clear()
        {
            if (this._chromZoomViews != null)
            {
                foreach (ChartZoomView chartZoomView in this._chromZoomViews.Values)
                {
                    chartZoomView.ZoomChart.AnnotationEvent -= new EventHandler<ChartControl.AnnotationEventArgs>(ChromatogramService.OnChromAnnotationEvent);
                    chartZoomView.ZoomChart.ContextMenuPopupEvent -= OnChartContextMenuPopupEvent;
                }
                this._chromZoomViews.Clear();
            }
            this.ChromTileView.RemoveAll();
        }

        /// <summary>
        /// Shows only the charts whose detector belongs to the selected train. If no train in the
        /// application matches SelectedTrainId, every chart is shown. For example, with charts for
        /// detectors 1, 2 and 3 and a train holding detectors 1 and 3, only tiles 1 and 3 are
        /// re-added.
        /// </summary>
        void FilterChromsByTrain()
        {
            GcApplication application = AnalyzerContext.GetApplication(this.ApplicationId);
            if (application != null && this._chromZoomViews != null)
            {
                this.ChromTileView.RemoveAll();
                var trainElement = from p in application.TrainList
                                   where p.Id == this._trainFilterService.SelectedTrainId
                                   select p;
                Train train = trainElement.FirstOrDefault();
                foreach (int detId in this._chromZoomViews.Keys)
                {
                    if (train == null || train.GetElement(TrainElementType.Detector, detId) != null)
                    {
                        this.ChromTileView.Add(this._chromZoomViews[detId], false);
                    }
                }
                // Forces the grid to lay out again after tiles were removed and re-added.
                this.ChromTileView.Grid.UpdateLayout();
            }
        }

        /// <summary>
        /// Builds parallel lists over visible tiles, in tile order, that carry a DetectorId tag. A
        /// given index in every list refers to the same chart, which UpdateChromatograms relies on
        /// when restoring zoom.
        /// </summary>
        private void GetChromZoomStatus(out List<int> detIdList,
                                        out List<int> visibleDetIdList,
                                        out List<bool> zoomFlagList,
                                        out List<FRect> zoomBoxDataRectList,
                                        out List<bool> zoomToolBarVisibleList,
                                        out List<bool> zoomOverviewVisibleList)
        {
            detIdList = new List<int>();
            visibleDetIdList = new List<int>();
            zoomFlagList = new List<bool>();
            zoomBoxDataRectList = new List<FRect>();
            zoomToolBarVisibleList = new List<bool>();
            zoomOverviewVisibleList = new List<bool>();
            foreach (ChartZoomView zoomView in this.ChromTileView.TileControls)
            {
                if (zoomView.Visible)
                {
                    Dictionary<string, object> tag = zoomView.ZoomChart.Tag as Dictionary<string, object>;
                    if (tag != null && tag.ContainsKey("DetectorId"))
                    {
                        int detId = (int)tag["DetectorId"];

                        detIdList.Add(detId);

                        if (zoomView.Visible)
                        {
                            visibleDetIdList.Add(detId);

                            ChartControl.Chart chart = zoomView.ZoomChart;

                            // Unzoomed charts get an empty rectangle and a false flag, so the
                            // lists stay index-aligned.
                            FRect zoomBoxDataRect = new FRect(0, 0, 0, 0);
                            bool zoomFlag = false;
                            // When a chart is zoomed, its current data-axis rectangle is the
                            // visible data range, and that range is what gets restored after the
                            // rebuild.
                            if (chart.IsZoomed)
                            {
                                zoomBoxDataRect.Left = chart.DataAxisRect.Left;
                                zoomBoxDataRect.Right = chart.DataAxisRect.Right;
                                zoomBoxDataRect.Top = chart.DataAxisRect.Top;
                                zoomBoxDataRect.Bottom = chart.DataAxisRect.Bottom;
                                zoomFlag = true;
                            }

                            zoomFlagList.Add(zoomFlag);
                            zoomBoxDataRectList.Add(zoomBoxDataRect);
                            zoomToolBarVisibleList.Add(zoomView.ZoomToolBarVisible);
                            zoomOverviewVisibleList.Add(zoomView.ZoomOverviewVisible);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
