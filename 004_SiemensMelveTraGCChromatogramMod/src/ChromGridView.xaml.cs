using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.Composite.Regions;
using UiCommon.Views;
using Siemens.MelveTra.GC.CompositeChartControl;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.ComponentModel;
using Siemens.MelveTra.GC.ChartControl;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    public partial class ChromGridView : UserControlBase
    {
        /// <summary>
        /// One zoom view per detector, keyed by detector id. The sorted keys give the order in
        /// which charts are re-added when filtering by train.
        /// </summary>
        SortedDictionary<int, ChartZoomView> _chromZoomViews;
        IBaseApplicationSettingsService _appSettingsService;
        ITrainFilterService _trainFilterService;
        bool _keepZoomOnUpdateChromatograms = true;

        public ChromGridView(IRegion region, int appId)
        {
            InitializeComponent();

            this.Region = region;
            this.ApplicationId = appId;

            // hook into UI events and UI property change events
            ServiceManager.EventService.GetEvent<GenericEvent<int>>().Subscribe(OnChromatogramLoaded);
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Subscribe(OnAnalysisCompleted);
            ServiceManager.EventService.GetEvent<GenericEvent<Properties.Settings>>().Subscribe(OnChromAnnotationOptionChanged);

            _appSettingsService = ServiceManager.GetApplicationSettingsService();
            _appSettingsService.PropertyChanged += OnAppSettingsPropertyChanged;

            _trainFilterService = ServiceManager.Container.Resolve<ITrainFilterService>();
            _trainFilterService.PropertyChanged += OnTrainFilterPropertyChanged;

            TileView.ToolBar.BackColor = Color.LightBlue;

            UpdateChromatograms();
        }

        public IRegion Region { get; private set; }
        public int ApplicationId { get; private set; }

        public bool KeepZoomOnUpdateChromatograms
        {
            get
            {
                return _keepZoomOnUpdateChromatograms;
            }
            set
            {
                _keepZoomOnUpdateChromatograms = value;
            }
        }

        #region API

        public void UpdateChromatograms()
        {
            GcApplication gcApp = AnalyzerContext.GetApplication(ApplicationId);
            if (gcApp != null)
            {
                List<int> existedDetIdList = null;
                List<int> existedVisibleDetIdList = null;
                List<bool> zoomFlags = null;
                List<FRect> zoomBoxDataRects = null;
                List<bool> zoomToolBarVisible = null;
                List<bool> zoomOverviewVisible = null;

                if (_chromZoomViews == null)
                {
                    _chromZoomViews = new SortedDictionary<int, ChartZoomView>();
                }
                else
                {
                    if (KeepZoomOnUpdateChromatograms)
                    {
                        // Capture the zoom state before Clear, because Clear empties the tile view
                        // that GetChromZoomStatus reads from.
                        GetChromZoomStatus(out existedDetIdList, out existedVisibleDetIdList, out zoomFlags, out zoomBoxDataRects, out zoomToolBarVisible, out zoomOverviewVisible);
                    }
                }
                // Clear detaches the chart event handlers before the views are dropped, so rebuilt
                // charts never stack duplicate subscriptions.
                this.Clear();

                // Nothing loaded yet, so try fetching the latest chromatograms from the analyzer.
                // HasChromatograms is checked again below because this load may still leave the
                // list empty.
                if (!gcApp.ChromatogramArray.HasChromatograms)
                {
                    gcApp.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1);
                }

                var chroms = gcApp.ChromatogramArray.ChromatogramList.OrderBy(p => p.DetectorId);

                // Reset the shared color sequence so every rebuild colors the charts the same way,
                // starting from green in detector order.
                ChromatogramService.NextChromColor = Color.Green;
                // The hide and resize buttons apply only to charts added while these flags are
                // set. They are switched off again after the loop.
                TileView.AddHideButtonToChart = true;
                TileView.AddResizeButtonToChart = true;
                foreach (Chromatogram chrom in chroms)
                {
                    ChartZoomView chartZoomView = new ChartZoomView();
                    chartZoomView.ZoomToolBar.BackColor = Color.LightBlue;
                    Chart chromChart = chartZoomView.ZoomChart;
                    ChromatogramService.UpdateChromatogram(chromChart, this.ApplicationId, chrom.DetectorId);
                    chartZoomView.Text = chromChart.Title;
                    // GetChromZoomStatus reads the "DetectorId" entry back from this tag to match
                    // a tile to its detector on the next rebuild.
                    chromChart.Tag = new Dictionary<string, object>{ {"RegionName", Region.Name}, {"ApplicationId",ApplicationId }, { "DetectorId",chrom.DetectorId} };
                    chromChart.ShowDataSeriesLegend = true;
                    chromChart.ShowDataAnnotationLegend = true;
                    chromChart.LegendTextColor = Color.Olive;
                    ChromatogramService.UpdateChromatogramAnnotationLegend(chromChart);
                    chromChart.AnnotationEvent += ChromatogramService.OnChromAnnotationEvent;
                    chromChart.ContextMenuPopupEvent += OnChartContextMenuPopupEvent;

                    this.TileView.Add(chartZoomView, false);

                    // Dictionary Add throws on a repeated key, so each detector id must appear at
                    // most once in the chromatogram list.
                    _chromZoomViews.Add(chrom.DetectorId, chartZoomView);
                }
                TileView.AddHideButtonToChart = false;
                TileView.AddResizeButtonToChart = false;

                // Filtering removes every tile and re-adds only the charts that belong to the
                // selected train. It must run after all views are built.
                FilterChromsByTrain();
                
                if (gcApp.ChromatogramArray.HasChromatograms)
                {
                    TileView.Title = gcApp.ChromatogramArray.SourceName;
                    if (KeepZoomOnUpdateChromatograms && zoomFlags != null)
                    {
                        // find if chromatograms changed from existedDetIdList
                        bool chromStatusChanged = true;
                        if (existedDetIdList.Count == gcApp.ChromatogramArray.ChromatogramList.Count)
                        {
                            for (int i = 0; i < existedDetIdList.Count; i++)
                            {
                                if (existedDetIdList[i] != gcApp.ChromatogramArray.ChromatogramList[i].DetectorId)
                                {
                                    chromStatusChanged = false;
                                    break;
                                }
                            }
                        }
                        if (chromStatusChanged)
                        {
                            if (existedVisibleDetIdList.Count > 0)
                            {
                                if (zoomFlags.Any(p => p))
                                {
                                    // The detector ids, zoom rectangles, tool bar flags and
                                    // overview flags are parallel lists, index-aligned per visible
                                    // chart.
                                    TileView.ShowTaggedCharts(existedVisibleDetIdList, zoomBoxDataRects, zoomToolBarVisible, zoomOverviewVisible);
                                }
                                else if (gcApp.ChromatogramArray.ChromatogramList.Count > existedVisibleDetIdList.Count)
                                {
                                    // No chart was zoomed, so only the previous visibility is
                                    // restored. This happens only when some charts had been
                                    // hidden.
                                    TileView.ShowTaggedCharts(existedVisibleDetIdList);
                                }
                            }
                        }
                    }
                }
                else
                {
                    TileView.Title = "No chromatogram is available";
                }

                TileView.Update();
            }
    }
        public void UpdateChromatogramAnnotations()
        {
            GcApplication gcApp = AnalyzerContext.GetApplication(ApplicationId);
            if (gcApp != null && _chromZoomViews != null)
            {
                foreach (var detId in _chromZoomViews.Keys)
                {
                    // Chrom is null when this detector has no chromatogram in the current list. It
                    // is passed on as is.
                    Chromatogram Chrom = gcApp.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId);
                    ChromatogramService.UpdateChromatogramAnnotations(_chromZoomViews[detId].ZoomChart, Chrom);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            ServiceManager.EventService.GetEvent<GenericEvent<int>>().Unsubscribe(OnChromatogramLoaded);
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Unsubscribe(OnAnalysisCompleted);
            ServiceManager.EventService.GetEvent<GenericEvent<Properties.Settings>>().Unsubscribe(OnChromAnnotationOptionChanged);
            _appSettingsService.PropertyChanged -= OnAppSettingsPropertyChanged;
            _trainFilterService.PropertyChanged -= OnTrainFilterPropertyChanged;

            // Detach the chart handlers and empty the tile view before the base class disposes the
            // control.
            Clear();

            base.Dispose(disposing);
        }

        #endregion

        #region event handler

        /// <summary>
        /// The event is shared by all views, so only the matching application reloads.
        /// </summary>
        private void OnChromatogramLoaded(EventParameters<int> e)
        {
            if (e.EventName == EventNames.ChromatogramLoaded)
            {
                if (e.EventInfo == this.ApplicationId)
                {
                    UpdateChromatograms();
                }
            }
        }

        private void OnAnalysisCompleted(EventParameters<AnalysisInfo> e)
        {
            if (e.EventName == EventNames.AnalysisCompleted)
            {
                if (e.EventInfo.ApplicationId == this.ApplicationId)
                {
                    UpdateChromatogramAnnotations();
                }
            }
        }

        private void OnChromAnnotationOptionChanged(EventParameters<Properties.Settings> e)
        {
            if (e.EventName == EventNames.ChromAnnotationOptionChanged)
            {
                // This event carries no application id, so every view refreshes its annotations.
                UpdateChromatogramAnnotations();
            }
        }
        
        private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "TimeUnit":
                    // Turn zoom keeping off for this one rebuild so the zoom boxes captured under
                    // the old time unit are not reapplied. The caller's setting is then restored
                    // afterwards.
                    bool original = KeepZoomOnUpdateChromatograms;
                    this.KeepZoomOnUpdateChromatograms = false;
                    this.UpdateChromatograms();
                    this.KeepZoomOnUpdateChromatograms = original;
                    break;
            }
        }

        private void OnTrainFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTrainId")
            {
                FilterChromsByTrain();
            }
        }

        private void OnChartContextMenuPopupEvent(object sender, EventArgs e)
        {
            ChromatogramService.OnChromChartContextMenuPopupEvent(sender, e);

            // add hyperlink for gcms method
            ContextMenu chartMenu = sender as ContextMenu;
            Chart chart = chartMenu.SourceControl as Chart;
            ChromatogramService.InsertMethodNavigationContextMenu(chart, chartMenu);
        }
        #endregion

        private void Clear()
        {
            if (_chromZoomViews != null)
            {
                foreach (ChartZoomView chartView in _chromZoomViews.Values)
                {
                    chartView.ZoomChart.AnnotationEvent -= ChromatogramService.OnChromAnnotationEvent;
                    chartView.ZoomChart.ContextMenuPopupEvent -= this.OnChartContextMenuPopupEvent;
                }
                _chromZoomViews.Clear();
            }
            TileView.RemoveAll();
        }

        private void FilterChromsByTrain()
        {
            GcApplication gcApp = AnalyzerContext.GetApplication(ApplicationId);
            if (gcApp != null)
            {
                TileView.RemoveAll();
                // When the selected train id matches no train, train is null and every detector's
                // chart is shown.
                Train train = gcApp.TrainList.FirstOrDefault(p => p.Id == _trainFilterService.SelectedTrainId);

                foreach (int detId in _chromZoomViews.Keys)
                {
                    if (train == null || train.GetElement(TrainElementType.Detector, detId) != null)
                    {
                        TileView.Add(_chromZoomViews[detId], false);
                    }
                }
                // Relayout once after all adds, rather than after each one.
                TileView.Grid.UpdateLayout();
            }
        }

        /// <summary>
        /// Builds parallel lists with one entry per visible chart whose tag carries a detector id.
        /// Hidden tiles add nothing to any list. Because of this, index i means the same chart in
        /// every list.
        /// </summary>
        private void GetChromZoomStatus(out List<int> detIdList, out List<int> visibleDetIdList, out List<bool> zoomFlagList, out List<FRect> zoomBoxDataRectList, out List<bool> zoomToolBarVisibleList, out List<bool> zoomOverviewVisibleList)
        {
            detIdList = new List<int>();
            visibleDetIdList = new List<int>();
            zoomFlagList = new List<bool>();
            zoomBoxDataRectList = new List<FRect>();
            zoomToolBarVisibleList = new List<bool>();
            zoomOverviewVisibleList = new List<bool>();
            foreach (ChartZoomView chartZoomView in TileView.TileControls)
            {
                if (chartZoomView.Visible)
                {
                    Dictionary<string, object> tag = chartZoomView.ZoomChart.Tag as Dictionary<string, object>;
                    if (tag != null && tag.ContainsKey("DetectorId"))
                    {
                        int detId = (int)tag["DetectorId"];
                        detIdList.Add(detId);

                        if (chartZoomView.Visible)
                        {
                            visibleDetIdList.Add(detId);

                            Chart chart = chartZoomView.ZoomChart;
                            // Unzoomed charts still get an all-zero rectangle and a false flag, so
                            // the lists stay aligned.
                            FRect zoomBoxDataRect = new FRect(0, 0, 0, 0);
                            bool zoomFlag = false;
                            if (chart.IsZoomed)
                            {
                                // Record the current visible data range of the chart. It is
                                // reapplied as the zoom box after the rebuild.
                                zoomBoxDataRect.Left = chart.DataAxisRect.Left;
                                zoomBoxDataRect.Right = chart.DataAxisRect.Right;
                                zoomBoxDataRect.Top = chart.DataAxisRect.Top;
                                zoomBoxDataRect.Bottom = chart.DataAxisRect.Bottom;
                                zoomFlag = true;
                            }
                            zoomFlagList.Add(zoomFlag);
                            zoomBoxDataRectList.Add(zoomBoxDataRect);
                            zoomToolBarVisibleList.Add(chartZoomView.ZoomToolBarVisible);
                            zoomOverviewVisibleList.Add(chartZoomView.ZoomOverviewVisible);
                        }
                    }
                }
            }
        }
    }

}
