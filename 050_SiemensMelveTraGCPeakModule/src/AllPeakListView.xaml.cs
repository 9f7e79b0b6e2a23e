/*
 * Shows the named peaks of one method, across all of its detectors, in a single editable grid,
 * with an optional chromatogram pane below it. Setting Model swaps the model's change
 * subscription, rebuilds the flat list of PeakVm rows and redraws the chromatogram pane. The grid
 * reads through PeakCollectionViewSource, whose Source is that same _peakVmList, so adding or
 * removing rows in the list changes what the grid shows. Settings, train-filter, analysis and save
 * events keep the rows, the subtitle and pending edits in step with the model. OnPeakListChanged
 * patches single additions and deletions. Dispose detaches all subscriptions and disposes the
 * views in the chromatogram region.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Practices.Composite.Regions;
using Unity;

using Xceed.Wpf.DataGrid;

using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

using UiCommon.Views;
using Siemens.MelveTra.GC.CommonUtilities;

using Common;
using CusSvcBase = Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService;

namespace Siemens.MelveTra.GC.PeakModule
{
    /// <summary>
    /// The peak table control contains the table and basic controls for the peaktable. The actually peak
    /// table class is derived from AbstractPeakTable.
    /// </summary>
    public partial class AllPeakListView : UserControlBase, IDataErrorInfo
    {
        #region private/protected interface

        private IRegionManager _regionManager;
        private Method _model;
        private string _timeUnitSubtitle = string.Empty;

        private CusSvcBase _appSettingsService;
        /// <summary>
        /// Flat row list holding every detector's peaks. It is created once and only cleared and
        /// refilled, so the view source keeps pointing at the same instance.
        /// </summary>
        private ObservableCollection<PeakVm> _peakVmList;
        private ITrainFilterService _trainFilterService;

        #endregion

        /// <summary>
        /// default constructor
        /// </summary>
        public AllPeakListView()
        {
            InitializeComponent();

            // The list must exist before the view source is built, because the next call assigns
            // it as the Source.
            _peakVmList = new ObservableCollection<PeakVm>();
            InitializeDataGridCollectionViewSource();
            // Both services are resolved before SubscribeEvents and RefreshTimeUnitSubtitle, which
            // use them.
            _appSettingsService = ServiceManager.GetApplicationSettingsService();
            _trainFilterService = ServiceManager.Container.Resolve<ITrainFilterService>();

            // Set up operative data context of the entire peaktable UserControl object
            // that will serve its child objects (AggregatedPeakTable).
            DataContext = this;

            // Register the evens the peaktable is interested in.
            SubscribeEvents();

            RefreshTimeUnitSubtitle();
        }

        /// <summary>
        /// Select the specified np.
        /// </summary>
        /// <param name="np">The np.</param>
        public void Select(NamedPeak np)
        {
            var peakVms = PeakCollectionViewSource.Source as ObservableCollection<PeakVm>;
            if (peakVms != null)
            {
                // Rows are matched by reference to their NamedPeak. If no row wraps np, for
                // example because the train filter excluded its detector, the current row is left
                // unchanged.
                var p = peakVms.FirstOrDefault(npv => npv.Model == np);
                if (p != null)
                {
                    PeakCollectionViewSource.View.MoveCurrentTo(p);
                }
            }
        }

        /// <summary>
        /// Region manager
        /// </summary>
        public IRegionManager RegionManager
        {
            get { return _regionManager; }
            set
            {
                if (_regionManager != value)
                {
                    _regionManager = value;
                    OnPropertyChanged(@"RegionManager");
                }
            }
        }

        /// <summary>
        /// peak table view model
        /// </summary>
        public Method Model
        {
            get { return _model; }
            set
            {
                // The old model is unhooked first, so a replaced method no longer forwards its
                // property changes to this view.
                UnsubscribeModelEvents();

                _model = value;

                SubscribeModelEvents();

                // Rebuilds the rows for the new method, or empties them when value is null.
                RefreshView();

                // An empty property name tells bound listeners that every property may have
                // changed.
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// DataGrid ItemSource
        /// </summary>
        public DataGridCollectionViewSource PeakCollectionViewSource
        {
            get; 
            set;
        }

        /// <summary>
        /// The time unit subtitle
        /// </summary>
        public string TimeUnitSubtitle
        {
            get { return _timeUnitSubtitle; }
            set
            {
                if (_timeUnitSubtitle != value)
                {
                    _timeUnitSubtitle = value;
                    OnPropertyChanged(@"TimeUnitSubtitle");
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Cleanup event subscribes when control unloaded. 
            // 
            // Since this UserControl (AllPeakListView.xaml) also hosts a chromatogram
            // control (as a region), therefore it needs to call IAppNavService to
            // dispose its region views also (chromatogram control),
            // otherwise, that chromatogram view instance can be still alive in memory with its
            // event subscribes. Their event subscribes can impact performance (causing rendering
            // problems). 
            //
            UnsubscribeEvents();
            UnsubscribeModelEvents();
            // The region views are disposed through the navigation service so the hosted
            // chromatogram view drops its own subscriptions as well.
            var region = RegionManager.Regions[@"PeakListChromatogramRegion"];
            IAppNavService navService = ServiceManager.GetAppNavService();
            navService.DisposeAllRegionViews(region);

            base.Dispose(disposing);
        }

        private void OnAnalysisCompleted(EventParameters<AnalysisInfo> e)
        {
            GcApplication app = AnalyzerContext.GetParentApplication(Model);
            // Only the application id is compared. Any completed analysis in this method's
            // application reloads the method from the context, and the Model setter then rebuilds
            // every row.
            if ((e.EventName == EventNames.AnalysisCompleted) && (app != null) && (app.Id == e.EventInfo.ApplicationId))
            {
                Model = AnalyzerContext.GetMethod(e.EventInfo.ApplicationId, e.EventInfo.MethodId);
            }
        }

        private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When we change the display format parameter, we call the preset's 
            // OnPropertyChanged method so that the DataGrid can update itself.
            switch (e.PropertyName)
            {
                case "TimeUnit":
                    RefreshTimeUnitSubtitle();
                    break;

                default:
                    // Other display settings can change how every column is formatted, so all
                    // bindings are told to re-read.
                    OnPropertyChanged(string.Empty);
                    break;
            }
            // The refresh runs for every setting, including TimeUnit, so the grid re-evaluates its
            // cells.
            RefreshCollectionViewSource();
        }

        private void OnTrainFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A different train can include a different set of detectors, so the rows are rebuilt
            // from scratch.
            if (e.PropertyName == "SelectedTrainId")
                RefreshView();
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private void OnPeakListChanged(object sender, ListChangedEventArgs e)
        {
            var peakList = sender as NamedPeakList;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    {
                        // e.NewIndex gives the position of the added peak in the changed list. The
                        // new row is appended to the end of the flat list, not inserted at a
                        // matching position.
                        var pvm = new PeakVm(peakList[e.NewIndex]);
                        // The detector id comes from the NamedPeakArray that owns the changed
                        // list. Rows remember it so that deletions can be matched per detector.
                        pvm.DetectorId = ((NamedPeakArray) ((Siemens.MelveTra.GC.GcModel.ObjectBase.IChild)peakList).GetAncestor(typeof (NamedPeakArray))).DetectorId;
                        _peakVmList.Add(pvm);
                    }
                    break;

                case ListChangedType.ItemDeleted:
                    {
                        var count = _peakVmList.Count;
                        int i = 0;
                        // Example: rows A(det 1), B(det 2), C(det 1), and C has been deleted from
                        // detector 1's list. A is kept and i becomes 1. B belongs to another
                        // detector and i becomes 2. C is removed and count drops to 2, which ends
                        // the loop.
                        var detectorId = ((NamedPeakArray) ((Siemens.MelveTra.GC.GcModel.ObjectBase.IChild)peakList).GetAncestor(typeof (NamedPeakArray))).DetectorId;
                        // This removes every entry of the changed list's detector whose model is
                        // no longer in the changed list.
                        // Only a kept entry advances i. A removal shifts the next entry into slot
                        // i and shrinks count, so no entry is skipped and the index never passes
                        // the end.
                        while (i < count)
                        {
                            NamedPeak peak = _peakVmList[i].Model;
                            if (_peakVmList[i].DetectorId != detectorId || peakList.Contains(peak))
                            {
                                i++;
                                continue;
                            }

                            _peakVmList.RemoveAt(i);
                            count--;
                        }
                    }
                    break;
            }
        }

        #region Event Handling

        private void DataCell_EditEnded(object sender, RoutedEventArgs e)
        {
            var cell = sender as DataCell;
            // The cell's row holds the PeakVm it edits. Rows of any other type are ignored.
            var pvc = ((DataRow)cell.ParentRow).DataContext as PeakVm;
            if (pvc == null) 
                return;

            switch (cell.FieldName)
            {
                case "Name":
                    if (string.IsNullOrEmpty(cell.Content as string))
                    {
                        // An emptied name is replaced rather than left blank.
                        pvc.Model.CalibObject.Name = "Unnamed";
                    }
                    break;

                case @"ExpectedRT":
                    // A zero window is filled with a default of 10% of the expected retention
                    // time, for example ExpectedRT 2.5 gives a window of 0.25. A window that is
                    // already non-zero is kept.
                    if (MathEx.FloatCompare(pvc.ExpectedRTWindow, 0) == 0)
                    {
                        pvc.ExpectedRTWindow = pvc.ExpectedRT * 0.1f;
                    }
                    break;
            }
        }

        private void OnPrint(object sender, ExecutedRoutedEventArgs e)
        {
            _dataGrid.Print();
        }

        private void CanPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            // Printing is always enabled, even when the grid is empty.
            e.CanExecute = true;
        }

        private void ChromatogramCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            // An indeterminate (null) check state counts as unchecked.
            bool checkboxChecked = (cb.IsChecked.HasValue && cb.IsChecked.Value); 
            ShowChromatogram(checkboxChecked, true);
        }

        private void RowSelector_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var rowSelector = (RowSelector) sender;
            // Clicking the row selector of a row that is not being edited does nothing here.
            if (!rowSelector.IsBeingEdited)
                return;

            var row = rowSelector.DataContext as DataRow;
            if (row == null) return;
            // A row with validation errors is rolled back rather than committed, so an invalid
            // value never reaches the model through this click.
            if (row.HasValidationError)
            {
                row.CancelEdit();
                return;
            }
            row.EndEdit();
        }

        private void GridSplitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            var splitter = (GridSplitter)sender;
            // The splitter is highlighted while dragged and returns to the border colour when the
            // drag completes.
            splitter.Background = (SolidColorBrush) Resources[@"SplitterColor"];
        }

        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            var splitter = (GridSplitter)sender;
            splitter.Background = (SolidColorBrush)Resources[@"BorderColor"];
        }

        private void ChromSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _cbChromatogram.IsChecked = false;
            // A double click on the splitter collapses the chromatogram pane and unchecks its box.
            ShowChromatogram(show:false, forceToRefresh:true);
        }

        private void RenumberPeakIDs_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is seeded with the lowest peak id currently used in the method.
            var dlg = new RenumberPeakIDsDlg("Renumber All Peaks", Model.NamedPeakArrayList.LowestPeakIdUsed);
            
            if (dlg.ShowDialog() != true) return;
            
            int id = dlg.StartId;
            int inc = dlg.Increment;

            var view = PeakCollectionViewSource.View;

            // Renumber
            view.MoveCurrentToFirst();
            // Ids follow the view's current order, including its sorting and filtering. With
            // StartId 10 and Increment 5, the first three rows become 10, 15 and 20. The id also
            // advances past items that are not PeakVm.
            while (!view.IsCurrentAfterLast)
            {
                var pvc = view.CurrentItem as PeakVm;
                if (pvc != null)
                    pvc.Model.CalibObject.Id = id;

                id += inc;
                view.MoveCurrentToNext();
            }

            // The id rules are checked across all detectors after the whole renumbering, not after
            // each assignment.
            Model.NamedPeakArrayList.CheckPeakIdRules();
            RefreshCollectionViewSource();

            //re-sort by peak id
            view = PeakCollectionViewSource.View;
            // After the refresh, the rows are shown in ascending ID order.
            view.SortDescriptions.Add(new SortDescription(@"ID", ListSortDirection.Ascending));

            foreach (var npa in Model.NamedPeakArrayList)
            {
                // One PeakIdRenumbered event is published for each detector's peak array.
                ExtensionServices.PublishEvent(npa, EventNames.PeakIdRenumbered);
            }
        }

        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            if (e.EventName == EventNames.MethodSaveStarted
                && Model != null 
                && Model.Id == e.EventInfo.SourceId
                && Model.ApplicationId == e.EventInfo.ApplicationId
                )
            {
                // A cell still in edit mode is committed when this view's own method, matched by
                // both method id and application id, starts saving.
                if (_dataGrid != null && _dataGrid.IsBeingEdited)
                    _dataGrid.EndEdit();
            }
        }

        #endregion

        #region Private methods

        private void RefreshCollectionViewSource()
        {
            var view = PeakCollectionViewSource.View;
            // The view is null until the grid has bound to the source, so the refresh is skipped
            // before that.
            if (view != null)
            {
                view.Refresh();
            }
        }

        private void RefreshTimeUnitSubtitle()
        {
            // The time unit is shown in parentheses, for example "(min)" if the enum converts to
            // "min".
            TimeUnitSubtitle = string.Format(@"({0})", EnumValueStringConversion.EnumValueToString(_appSettingsService.TimeUnit));
        }

        private void InitializeDataGridCollectionViewSource()
        {
            PeakCollectionViewSource = new DataGridCollectionViewSource();
            PeakCollectionViewSource.Source = _peakVmList;

            // Each item property maps a grid field name to a nested path on PeakVm. For example,
            // field "Name" reads and writes Model.CalibObject.Name, which is the FieldName tested
            // in DataCell_EditEnded.
            var prop = new DataGridItemProperty(@"IsUsed", "Model.IsUsed", typeof(bool));
            PeakCollectionViewSource.ItemProperties.Add(prop);
            prop = new DataGridItemProperty(@"Name", "Model.CalibObject.Name", typeof(string));
            PeakCollectionViewSource.ItemProperties.Add(prop);
            prop = new DataGridItemProperty(@"RefPeak", "Model.CalibObject.RefPeak", typeof(int));
            PeakCollectionViewSource.ItemProperties.Add(prop);
            prop = new DataGridItemProperty(@"RTUpdate", "Model.RTUpdate", typeof(RTUpdateType));
            PeakCollectionViewSource.ItemProperties.Add(prop);
            prop = new DataGridItemProperty(@"StdId", "Model.CalibObject.StdId", typeof(int));
            PeakCollectionViewSource.ItemProperties.Add(prop);
            prop = new DataGridItemProperty(@"StdMult", "Model.CalibObject.StdMult", typeof(float));
            PeakCollectionViewSource.ItemProperties.Add(prop);
            prop = new DataGridItemProperty(@"ManualRf", "Model.CalibObject.ManualRf", typeof(double));
            PeakCollectionViewSource.ItemProperties.Add(prop);
        }

        private void RefreshPeakVmList()
        {
            // The list is cleared even when there is no model, so a null method leaves the grid
            // empty.
            _peakVmList.Clear();
            
            if (_model == null)
                return;

            // Populate peak table entries and put them into corresponding detector list.
            // Get the peak with the lowest peak ID.
            var app = AnalyzerContext.GetParentApplication(_model);
            // Peak arrays are added in ascending detector order, so rows are grouped by detector
            // before any sorting.
            foreach (var npa in _model.NamedPeakArrayList.OrderBy(p => p.DetectorId))
            {
                TrainElement e = null;
                // If the selected train id matches no train, no filtering is applied and every
                // detector is shown. If it does match, detectors outside that train are skipped
                // entirely.
                Train train = app.TrainList.FirstOrDefault(p => p.Id == _trainFilterService.SelectedTrainId);
                if (train != null)
                {
                    e = train.GetElement(TrainElementType.Detector, npa.DetectorId);
                    if (e == null)
                        continue;
                }

                AppDetector det = app.DetectorList.FirstOrDefault(p => p.Id == npa.DetectorId);
                foreach (var peak in npa.NamedPeakList)
                {
                    var pvm = new PeakVm(peak);
                    // Every row of this array gets the same detector id, which later lets
                    // OnPeakListChanged scope its deletions.
                    pvm.DetectorId = det.Id;
                    _peakVmList.Add(pvm);
                }
            }
        }

        private void RefreshView()
        {
            // Refresh peaktable view and bring current active picked peak row into
            // view in case a picked peak row is outside of user display
            // region. This also allows the application binding GUI at 
            // startup since loading of peaktable is one of the last steps
            // loading methods
            RefreshPeakVmList();
            // If the rebuilt list is not empty, the first row becomes current when nothing is
            // selected.
            if (PeakCollectionViewSource.View.CurrentItem == null)
            {
                PeakCollectionViewSource.View.MoveCurrentToFirst();
            }

            // The chromatogram pane keeps its checked state, but its contents are always refreshed
            // for the new rows.
            ShowChromatogram(_cbChromatogram.IsChecked == true, true);
        }

        internal void ShowChromatogram(bool show, bool forceToRefresh)
        {
            bool isToggled = false;
            // A null check state counts as a state that needs changing either way, so the box
            // always ends up exactly true or false.
            if (show && ((_cbChromatogram.IsChecked == false) || (_cbChromatogram.IsChecked == null)))
            {
                _cbChromatogram.IsChecked = true;
                isToggled = true;
            }
            else if (!show && ((_cbChromatogram.IsChecked == true) || (_cbChromatogram.IsChecked == null)))
            {
                _cbChromatogram.IsChecked = false;
                isToggled = true;
            }

            // The layout and chromatogram service are updated only on a real toggle, unless
            // forceToRefresh demands it.
            if (isToggled || forceToRefresh)
            {
                // make splitter visible
                if (show)
                {
                    // When shown, rows 1 and 3 split the space equally by star sizing, and the
                    // splitter row 2 sizes to its content.
                    _grid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                    _grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Auto);
                    _grid.RowDefinitions[3].Height = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    // When hidden, the splitter and chromatogram rows collapse to zero pixels. Row
                    // 1 keeps its star height and fills the space.
                    _grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
                    _grid.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Pixel);
                }

                GcApplication app = AnalyzerContext.GetParentApplication(_model);
                if (app != null)
                {
                    var detList = new List<int>();
                    foreach (var npa in _model.NamedPeakArrayList)
                    {
                        // Only detectors that have at least one peak are passed on, so detectors
                        // with no peaks get no chromatogram.
                        if (npa.NamedPeakList.Count > 0)
                        {
                            detList.Add(npa.DetectorId);
                        }
                    }
                    // display all chromatograms visually, and hide others if in need
                    IChromatogramService charSvc = ServiceManager.GetChromatogramService();
                    // The show flag is forwarded, so the same call both displays and hides the
                    // chromatograms.
                    charSvc.ShowAllChromatograms(RegionManager.Regions[ServiceManager.GetPeakService().ChromatogramRegionName], app.Id, detList, show);
                }
            }
        }

        private void SubscribeEvents()
        {
            _appSettingsService.PropertyChanged += OnAppSettingsPropertyChanged;
            _trainFilterService.PropertyChanged += OnTrainFilterPropertyChanged;

            // These subscriptions live for the control's lifetime and are removed only in Dispose.
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Subscribe(OnAnalysisCompleted);
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Subscribe(OnMethodSaveStarted);
        }

        private void UnsubscribeEvents()
        {
            _appSettingsService.PropertyChanged -= OnAppSettingsPropertyChanged;
            _trainFilterService.PropertyChanged -= OnTrainFilterPropertyChanged;

            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Unsubscribe(OnAnalysisCompleted);
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Unsubscribe(OnMethodSaveStarted);
        }

        private void SubscribeModelEvents()
        {
            // A null model is allowed; then nothing is subscribed.
            if (_model != null)
            {
                _model.PropertyChanged += OnModelPropertyChanged;
            }
        }

        private void UnsubscribeModelEvents()
        {
            if (_model != null)
            {
                _model.PropertyChanged -= OnModelPropertyChanged;
            }
        }

        #endregion

        #region IDataError Members

        string IDataErrorInfo.Error
        {
            get
            {
                string result = null;
                if (Model != null)
                {
                    // Validation is delegated to the model. With no model, no error is reported.
                    result = ((IDataErrorInfo)Model).Error;
                }
                return result;
            }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string result = null;
                if (Model != null)
                {
                    // Per-property errors also come from the model and are null when there is no
                    // model.
                    result = ((IDataErrorInfo)Model)[propertyName];
                }
                return result;
            }
        }

        #endregion

    }
}
