/*
 * A peak-table view for one detector's named peaks, with a chromatogram pane and a calibration
 * pane that can be shown or hidden. Setting Model rebuilds a list of PeakVm rows from the peak
 * array's NamedPeakList and binds it to the grid through a DataGridCollectionViewSource. The
 * view's current item is the selected peak, and each change of it publishes CurrentPeakChanged and
 * can zoom or pan the chromatogram. Application events (analysis completed, chromatogram click,
 * previous or next peak, method save) are filtered by application, method and detector id before
 * they touch the grid. Dispose unsubscribes everything and disposes the views in both side
 * regions.
 */
namespace Siemens.MelveTra.GC.PeakModule
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;

    using Common;
    using CommonUtilities;
    using GcModel;
    using GcModel.ObjectBase;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Regions;
    using PresentationLogic.UiBase;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Xceed.Wpf.DataGrid;

    //----------------------------------------------------------------------
    public partial class DetectorPeakListView : UiCommon.Views.UserControlBase, IDataErrorInfo
    {
        //------------------------------------------------------------------
        private IRegionManager _regionManager;
        /// <summary>
        /// The detector's peak array being shown. Replace it only through the Model setter, which
        /// moves the event subscriptions from the old array to the new one and rebuilds the rows.
        /// </summary>
        private NamedPeakArray _model;
        private IBaseApplicationSettingsService _appSettingsService;
        /// <summary>
        /// Row list that backs PeakCollectionViewSource; it holds one PeakVm per NamedPeak and is
        /// kept in step by RefreshPeakVmList and OnPeakListChanged.
        /// </summary>
        private ObservableCollection<PeakVm> _peakVmList;
        private string _viewTitle = string.Empty;
        private string _timeUnitSubtitle = string.Empty;

        //------------------------------------------------------------------
        public DetectorPeakListView()
        {
            // The named controls used below (_grid, _cbChromatogram, _cbCalibration, _dataGrid)
            // exist only after InitializeComponent.
            InitializeComponent();

            // The source is the same collection instance that later rebuilds clear and refill, so
            // the view never has to be rebound.
            _peakVmList = new ObservableCollection<PeakVm>();
            PeakCollectionViewSource = new DataGridCollectionViewSource();
            PeakCollectionViewSource.Source = _peakVmList;

            // Each item property gives a short name, which the grid binds to, and a path through
            // PeakVm.Model into the NamedPeak or its CalibObject, together with the value type.
            DataGridItemProperty itemProperty = new DataGridItemProperty("IsUsed", "Model.IsUsed", typeof(System.Boolean));
            PeakCollectionViewSource.ItemProperties.Add(itemProperty);

            itemProperty = new DataGridItemProperty("Name", "Model.CalibObject.Name", typeof(System.String));
            PeakCollectionViewSource.ItemProperties.Add(itemProperty);

            itemProperty = new DataGridItemProperty("RefPeak", "Model.CalibObject.RefPeak", typeof(System.Int32));
            PeakCollectionViewSource.ItemProperties.Add(itemProperty);

            itemProperty = new DataGridItemProperty("RTUpdate", "Model.RTUpdate", typeof(RTUpdateType));
            PeakCollectionViewSource.ItemProperties.Add(itemProperty);

            itemProperty = new DataGridItemProperty("StdId", "Model.CalibObject.StdId", typeof(System.Int32));
            PeakCollectionViewSource.ItemProperties.Add(itemProperty);

            itemProperty = new DataGridItemProperty("StdMult", "Model.CalibObject.StdMult", typeof(System.Single));
            PeakCollectionViewSource.ItemProperties.Add(itemProperty);

            itemProperty = new DataGridItemProperty("ManualRf", "Model.CalibObject.ManualRf", typeof(System.Double));
            PeakCollectionViewSource.ItemProperties.Add(itemProperty);

            // Stored so its PropertyChanged event can be unhooked in Dispose;
            // RefreshTimeUnitSubtitle reads it, so it must be set before that call.
            _appSettingsService = ServiceManager.GetApplicationSettingsService();

            // XAML bindings resolve against this view itself, so ViewTitle, TimeUnitSubtitle and
            // PeakCollectionViewSource are reached directly.
            DataContext = this;

            // SubscribeEvents reads PeakCollectionViewSource.View, so it has to run after the
            // source is created and filled with item properties.
            SubscribeEvents();

            RefreshTimeUnitSubtitle();
        }

        //------------------------------------------------------------------
        public void Select(NamedPeak np)
        {
            // Looks up the PeakVm whose Model equals np. If no row matches, the current item is
            // left as it is; otherwise moving to it raises CurrentChanged, which runs
            // OnCurrentPeakChanged.
            ObservableCollection<PeakVm> collection = PeakCollectionViewSource.Source as ObservableCollection<PeakVm>;
            if (collection != null)
            {
                PeakVm peakVm = collection.FirstOrDefault(p => p.Model == np);
                if (peakVm != null)
                {
                    PeakCollectionViewSource.View.MoveCurrentTo(peakVm);
                }
            }
        }

        #region Properties
        //------------------------------------------------------------------
        public IRegionManager RegionManager
        {
            get { return _regionManager; }
            set
            {
                if (_regionManager != value)
                {
                    _regionManager = value;
                    OnPropertyChanged("RegionManager");
                }
            }
        }

        //------------------------------------------------------------------
        public NamedPeakArray Model
        {
            get { return _model; }
            set
            {
                // Handlers are moved off the old array before the field changes; otherwise the old
                // array would keep updating this view.
                UnsubscribeModelEvents();
                _model = value;
                SubscribeModelEvents();

                // Setting Model to null clears the grid and leaves the title unchanged, because
                // RefreshViewTitle does nothing without a model.
                RefreshPeakVmList();
                RefreshViewTitle();

                // Lets the grid's view take in the rebuilt rows before CurrentItem is tested, so
                // the first row gets selected when nothing is current.
                UiCommon.UiHelper.DoEvents();
                if (PeakCollectionViewSource.View.CurrentItem == null)
                {
                    PeakCollectionViewSource.View.MoveCurrentToFirst();
                }

                // Both panes are reapplied with forceToRefresh true so the chromatogram and
                // calibration services switch to the new detector even when the checkbox state has
                // not changed.
                bool? show = _cbChromatogram.IsChecked;
                ShowChromatogram(show.HasValue && show.Value, true);

                show = _cbCalibration.IsChecked;
                ShowCalibration(show.HasValue && show.Value, true);

                // An empty property name tells WPF bindings that every property may have changed,
                // so all bindings on this view are refreshed.
                OnPropertyChanged("");
            }
        }
        //------------------------------------------------------------------
        public DataGridCollectionViewSource PeakCollectionViewSource { get; set; }

        //------------------------------------------------------------------
        public string ViewTitle
        {
            get { return _viewTitle; }
            set
            {
                if (_viewTitle != value)
                {
                    _viewTitle = value;
                    OnPropertyChanged("ViewTitle");
                }
            }
        }

        //------------------------------------------------------------------
        public string TimeUnitSubtitle
        {
            get { return _timeUnitSubtitle; }
            set
            {
                if (_timeUnitSubtitle != value)
                {
                    _timeUnitSubtitle = value;
                    OnPropertyChanged("TimeUnitSubtitle");
                }
            }
        }
        #endregion Properties

        #region Event Handlers
        //------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Unhooks the service, settings and model handlers so none of them calls back into the
            // disposed view.
            UnsubscribeEvents();
            UnsubscribeModelEvents();

            // The child views in both named regions are disposed through the navigation service
            // before the base dispose runs.
            IRegion region = RegionManager.Regions["PeakListChromatogramRegion"];

            IAppNavService appNavService = ServiceManager.GetAppNavService();
            appNavService.DisposeAllRegionViews(region);

            region = RegionManager.Regions["CalibrationRegion"];
            appNavService.DisposeAllRegionViews(region);

            base.Dispose(disposing);
        }

        //------------------------------------------------------------------
        private void OnAnalysisCompleted(EventParameters<AnalysisInfo> e)
        {
            // Only a completed calibration run (CalibrationLevel above 0) of this view's own
            // method and application reloads the model.
            Method method = AnalyzerContext.GetParentMethod(Model);
            if (method != null)
            {
                if (e.EventName == EventNames.AnalysisCompleted && e.EventInfo.CalibrationLevel > 0)
                {
                    if (method.ApplicationId == e.EventInfo.ApplicationId && method.Id == e.EventInfo.MethodId)
                    {
                        // Reassigning Model fetches the method's peak array for the same detector
                        // and rebuilds rows, title and panes; if no array matches, Model becomes
                        // null and the grid empties.
                        Model = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == Model.DetectorId);
                    }
                }
            }
        }

        //------------------------------------------------------------------
        private void OnChromatogramClick(EventParameters<ChromatogramClickInfo> e)
        {
            GcApplication app = AnalyzerContext.GetParentApplication(Model);
            if (e.EventName == EventNames.ChromatogramClick
                && app != null
                && app.Id == e.EventInfo.ApplicationId
                && Model != null && Model.DetectorId == e.EventInfo.DetectorId)
            {
                // Looks first for a named peak within a window of 1.0 around the clicked X, then
                // retries with 2.0. For example, a click 1.5 away from a peak's position misses on
                // the first lookup and can match on the second.
                float retWindow = 1.0f;
                NamedPeak np = Model.GetNamedPeak((float)e.EventInfo.X, retWindow);
                if (np == null)
                {
                    retWindow = 2.0f;
                    np = Model.GetNamedPeak((float)e.EventInfo.X, retWindow);
                }

                if (np != null)
                {
                    Select(np);
                }
            }
        }

        //------------------------------------------------------------------
        private void OnChangeCurrentPeak(EventParameters<NamedPeakArray> e)
        {
            if (Model != null && Model.DetectorId == e.EventInfo.DetectorId)
            {
                // Previous and next wrap around: stepping back from the first row lands on the
                // last row, and stepping forward from the last row lands on the first.
                if (e.EventName == EventNames.MoveToPrevPeak)
                {
                    PeakCollectionViewSource.View.MoveCurrentToPrevious();
                    if (PeakCollectionViewSource.View.IsCurrentBeforeFirst)
                    {
                        PeakCollectionViewSource.View.MoveCurrentToLast();
                    }
                }
                else if (e.EventName == EventNames.MoveToNextPeak)
                {
                    PeakCollectionViewSource.View.MoveCurrentToNext();
                    if (PeakCollectionViewSource.View.IsCurrentAfterLast)
                    {
                        PeakCollectionViewSource.View.MoveCurrentToFirst();
                    }
                }
            }
        }

        //------------------------------------------------------------------
        private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A TimeUnit change rebuilds the subtitle, and an empty name (all properties) is
            // passed on as a change of every property of this view.
            switch (e.PropertyName)
            {
                case "TimeUnit":
                    RefreshTimeUnitSubtitle();
                    break;
                case "":
                    OnPropertyChanged("");
                    break;
            }
            // Runs for every settings change, so the rows are evaluated again against the new
            // settings.
            RefreshCollectionViewSource();
        }

        //------------------------------------------------------------------
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The array's property names are raised as this view's own, so bindings and
            // IDataErrorInfo lookups made through the view refresh.
            OnPropertyChanged(e.PropertyName);
        }

        //------------------------------------------------------------------
        private void OnPeakListChanged(object sender, ListChangedEventArgs e)
        {
            NamedPeakList peakList = sender as NamedPeakList;

            PeakVm peakVm = null;

            switch (e.ListChangedType)
            {
                // The new peak's row is appended at the end of the row list, whatever its index in
                // the model list.
                case ListChangedType.ItemAdded:
                    peakVm = new PeakVm(peakList[e.NewIndex]);
                    _peakVmList.Add(peakVm);
                    break;
                case ListChangedType.ItemDeleted:
                    // Removes every row whose NamedPeak is no longer in the model list, and ct
                    // shrinks with each removal. For example, rows A,B,C with B deleted: A is kept
                    // (i=1), B is removed (ct=2), and C is then at index 1 and kept.
                    int ct = _peakVmList.Count;
                    int i = 0;
                    while (i < ct)
                    {
                        NamedPeak np = _peakVmList[i].Model;
                        if (peakList.Contains(np))
                        {
                            i++;
                        }
                        else
                        {
                            _peakVmList.RemoveAt(i);
                            ct--;
                        }
                    }
                    break;
                // Publishes CurrentPeakChanged for the current row, whichever item actually
                // changed, so listeners pick up the new values of the selected peak.
                case ListChangedType.ItemChanged:
                    peakVm = PeakCollectionViewSource.View.CurrentItem as PeakVm;
                    if (peakVm != null && peakVm.Model != null)
                    {
                        ExtensionServices.PublishEvent(peakVm.Model, EventNames.CurrentPeakChanged);
                    }
                    break;
            }
        }

        //------------------------------------------------------------------
        private void DataCell_EditEnded(object sender, RoutedEventArgs e)
        {
            // Runs after a cell edit ends; the row's DataContext gives the PeakVm that was edited.
            DataCell dataCell = sender as DataCell;
            PeakVm peakVm = (dataCell.ParentRow as Row).DataContext as PeakVm;
            if (peakVm != null)
            {
                switch (dataCell.FieldName)
                {
                    // The field names matched here are the short item property names set in
                    // the constructor, which the columns carry.
                    case "Name":
                        // BUG 3887 Compound name must be defined to perform calibration
                        string name = dataCell.Content as string;
                        // An empty or null compound name is replaced in the model by the fixed
                        // default name, so every peak keeps a name.
                        if (string.IsNullOrEmpty(name))
                        {
                            const string defaultName = "Unnamed";
                            name = defaultName;
                            peakVm.Model.CalibObject.Name = name;
                        }
                        break;
                    case "ExpectedRT":
                        // Set the default RT window
                        if (MathEx.FloatCompare(peakVm.ExpectedRTWindow, 0) == 0)
                        {
                            // Only a zero window is filled in, with 10% of the absolute expected
                            // RT. For example, ExpectedRT 12.0 gives a window of 1.2, and -3.0
                            // gives 0.3.
                            peakVm.ExpectedRTWindow = Math.Abs(peakVm.ExpectedRT) * 0.1f;
                        }
                        break;
                }
            }
        }

        //------------------------------------------------------------------
        private void OnPrint(object sender, ExecutedRoutedEventArgs e)
        {
            _dataGrid.Print();
        }

        //------------------------------------------------------------------
        private void CanPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            // The print command is always enabled, even when the grid has no rows.
            e.CanExecute = true;
        }

        //------------------------------------------------------------------
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // The new peak is added through the method's array list for this detector. Select
            // finds its row only if OnPeakListChanged has already appended it; otherwise the
            // selection stays where it was.
            Method method = AnalyzerContext.GetParentMethod(Model);
            NamedPeak np = method.NamedPeakArrayList.AddPeak(Model.DetectorId, 0);
            Select(np);
        }

        //------------------------------------------------------------------
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            DeleteSelectedPeak();
        }

        //------------------------------------------------------------------
        private void Calibration_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            bool show = checkBox.IsChecked ?? false;
            ShowCalibration(show, true);
        }

        //------------------------------------------------------------------
        private void Chromatogram_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor is shown while the chromatogram pane is shown or hidden, and the
            // previous cursor is put back afterwards.
            Cursor prevCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            CheckBox checkBox = sender as CheckBox;
            bool show = checkBox.IsChecked ?? false;
            ShowChromatogram(show, true);

            Mouse.OverrideCursor = prevCursor;
        }

        //------------------------------------------------------------------
        private void PanToPeak_Click(object sender, RoutedEventArgs e)
        {
            PeakVm peakVm = PeakCollectionViewSource.View.CurrentItem as PeakVm;
            if (peakVm != null && peakVm.Model != null)
            {
                PanToPeak(peakVm.Model);
            }
        }

        //------------------------------------------------------------------
        private void ZoomToPeak_Click(object sender, RoutedEventArgs e)
        {
            PeakVm peakVm = PeakCollectionViewSource.View.CurrentItem as PeakVm;
            if (peakVm != null && peakVm.Model != null)
            {
                ZoomToPeak(peakVm.Model);
            }
        }

        //------------------------------------------------------------------
        private void GridSplitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            GridSplitter splitter = (GridSplitter)sender;
            // The splitter is given the SplitterColor brush while it is dragged, and DragCompleted
            // puts BorderColor back.
            splitter.Background = (SolidColorBrush)Resources["SplitterColor"];
        }

        //------------------------------------------------------------------
        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            GridSplitter splitter = (GridSplitter)sender;
            splitter.Background = (SolidColorBrush)Resources["BorderColor"];
        }

        //------------------------------------------------------------------
        private void ChromSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on the splitter closes the pane: the checkbox is cleared first, so
            // the forced ShowChromatogram call finds the state already in line and only updates
            // layout and service.
            _cbChromatogram.IsChecked = false;

            const bool show = false;
            const bool forceToRefresh = true;
            ShowChromatogram(show, forceToRefresh);
        }

        //------------------------------------------------------------------
        private void CalibrationSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _cbCalibration.IsChecked = false;

            const bool show = false;
            const bool forceToRefresh = true;
            ShowCalibration(show, forceToRefresh);
        }

        //------------------------------------------------------------------
        private void OnCurrentPeakChanged(object sender, EventArgs e)
        {
            // The chosen follow mode decides what a selection change does to the chromatogram:
            // zoom is checked first and returns, so when both buttons are checked zoom wins over
            // pan.
            PeakVm peakVm = PeakCollectionViewSource.View.CurrentItem as PeakVm;
            if (peakVm != null && peakVm.Model != null)
            {
                ExtensionServices.PublishEvent(peakVm.Model, EventNames.CurrentPeakChanged);

                System.Nullable<bool> zoom = _rbZoomToPeak.IsChecked;
                if (zoom != null && zoom.Value == true)
                {
                    ZoomToPeak(peakVm.Model);
                    return;
                }

                System.Nullable<bool> pan = _rbPanToPeak.IsChecked;
                if (pan != null && pan.Value == true)
                {
                    PanToPeak(peakVm.Model);
                    return;
                }
            }

            else if (Model != null)
            {
                // With a model but no current row, listeners are told there is no current peak,
                // keyed by a pair of application id and detector id.
                int applicationId = AnalyzerContext.GetParentMethod(Model).ApplicationId;
                int detectorId = Model.DetectorId;
                KeyValuePair<int, int> e1 = new KeyValuePair<int, int>(applicationId, detectorId);
                ExtensionServices.PublishEvent(e1, EventNames.CurrentPeakNotAvailable);
            }
        }

        //------------------------------------------------------------------
        private void RenumberPeakIDs_Click(object sender, RoutedEventArgs e)
        {
            if (Model == null)
            {
                return;
            }

            // The dialog starts from the lowest peak id in use; nothing changes unless it returns
            // true.
            RenumberPeakIDsDlg dlg = new RenumberPeakIDsDlg("Renumber Detector Peaks", Model.LowestPeakIdUsed);
            bool? rc = dlg.ShowDialog();
            if (rc.HasValue) if (rc.Value)
            {
                // Update the IDs
                int nextId = dlg.StartId;
                int inc = dlg.Increment;

                int detId = Model.DetectorId;
                Method method = AnalyzerContext.GetParentMethod(Model);
                GroupArray groups = method.GroupArrayList.FirstOrDefault(p => p.DetectorId == detId);
                HashSet<GroupElement> renumberedElements = new HashSet<GroupElement>();

                System.ComponentModel.ICollectionView view = PeakCollectionViewSource.View;
                // Ids are given in the view's current row order, starting at StartId and stepping
                // by Increment. For example, start 10 and increment 5 over three rows gives ids
                // 10, 15 and 20.
                view.MoveCurrentToFirst();
                while (!view.IsCurrentAfterLast)
                {
                    NamedPeak np = (view.CurrentItem as PeakVm).Model;
                    int oldId = np.CalibObject.Id;
                    np.CalibObject.Id = nextId;

                    // Update group list
                    if (groups != null)
                    {
                        foreach (Group group in groups.GroupList)
                        {
                            if (group.Type == GroupType.NamedPeak)
                            {
                                // renumberedElements stops an element that was already renumbered
                                // from matching again. For example, with old ids 2 then 1, start 1
                                // and step 1, the first peak's element goes from 2 to 1; when the
                                // second peak looks for id 1, it skips that element and finds the
                                // element that was 1 to begin with. In each group only the first
                                // matching element is changed.
                                GroupElement ge = group.GroupElementArray.FirstOrDefault(p => p.PeakNum == oldId && !renumberedElements.Contains(p));
                                if (ge != null)
                                {
                                    ge.PeakNum = nextId;
                                    renumberedElements.Add(ge);
                                }
                            }
                        }
                    }

                    // The loop ends when the view moves past the last row, so the current position
                    // is left after the last item.
                    nextId += inc;
                    view.MoveCurrentToNext();
                }

                // The peak-id rules are checked again on the array list that holds this detector's
                // array, after all ids have changed.
                NamedPeakArrayList parent = ((IChild)Model).GetAncestor(typeof(NamedPeakArrayList)) as NamedPeakArrayList;
                parent.CheckPeakIdRules();

                // The view is refreshed so sorting and displayed ids reflect the new CalibObject
                // ids.
                RefreshCollectionViewSource();

                // publish event
                NamedPeakArray namedPeakArray = method.NamedPeakArrayList.FirstOrDefault(a => a.DetectorId == detId);
                // The PeakIdRenumbered event carries the method's array for this detector, looked
                // up again by detector id.
                if (namedPeakArray != null)
                {
                    ExtensionServices.PublishEvent(namedPeakArray, EventNames.PeakIdRenumbered);
                }
            }
        }

        //------------------------------------------------------------------
        private void RowSelector_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RowSelector rowSelector = (RowSelector)sender;
            // Clicking a row selector while the row is in edit ends that edit: a row with a
            // validation error is rolled back, any other row is committed.
            if (rowSelector.IsBeingEdited)
            {
                DataRow row = rowSelector.DataContext as DataRow;
                if (row != null)
                {
                    if (row.HasValidationError)
                    {
                        row.CancelEdit();
                    }
                    else
                    {
                        row.EndEdit();
                    }
                }
            }
        }

        //------------------------------------------------------------------
        private void DataRow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DeleteSelectedPeak();
            }
        }

        //------------------------------------------------------------------
        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            if (e.EventName == EventNames.MethodSaveStarted)
            {
                Method method = AnalyzerContext.GetParentMethod(Model);
                // Only a save of the method that owns this peak array, matched by id and
                // application id, commits an open grid edit.
                if (method != null && method.Id == e.EventInfo.SourceId && method.ApplicationId == e.EventInfo.ApplicationId)
                {
                    // BUG 4563, if changes were not committed, then odd results occur.  For example, PA >check-out" check
                    // out would not occur since the ExpectedRT was not committed.  This solves the problem by committing any
                    // misc changes ...
                    if (_dataGrid != null && _dataGrid.IsBeingEdited)
                    {
                        _dataGrid.EndEdit();
                    }
                }
            }
        }
        #endregion Event Handlers

        #region Misc
        //------------------------------------------------------------------
        private void RefreshCollectionViewSource()
        {
            // View may be null, and then nothing is refreshed.
            System.ComponentModel.ICollectionView view = PeakCollectionViewSource.View;
            if (view != null)
            {
                view.Refresh();
            }
        }

        //------------------------------------------------------------------
        private void RefreshTimeUnitSubtitle()
        {
            // The application's time unit is turned into its display text and wrapped in
            // parentheses, so a unit text T becomes "(T)".
            TimeUnitSubtitle = string.Format("({0})", EnumValueStringConversion.EnumValueToString(_appSettingsService.TimeUnit)); 
        }

        //------------------------------------------------------------------
        private void RefreshPeakVmList()
        {
            // Rows are rebuilt in the model list's order. With no model, the list stays empty.
            _peakVmList.Clear();
            if (_model != null)
            {
                foreach (NamedPeak peak in _model.NamedPeakList)
                {
                    PeakVm peakVm = new PeakVm(peak);
                    _peakVmList.Add(peakVm);
                }
            }
        }

        //------------------------------------------------------------------
        private void RefreshViewTitle()
        {
            if (_model != null)
            {
                // The detector's display name comes from the GcApplication above the model,
                // matched by detector id.
                GcApplication app = (GcApplication)((IChild)_model).GetAncestor(typeof(GcApplication));
                AppDetector parent = app.DetectorList.FirstOrDefault(p => p.Id == _model.DetectorId);

                // For example, a detector named Front with id 2 gives the title "Peaks for
                // Front(2)".
                ViewTitle = string.Format("Peaks for {0}({1})", parent.Name, _model.DetectorId);
            }
        }

        //------------------------------------------------------------------
        /// <summary>
        /// Shows the peak indicated by np (peak row object) in the maximum quarter of the chromatogram.
        /// </summary>
        /// <param name="np">Identifies the peak.</param>
        private void ZoomToPeak(NamedPeak np)
        {
            const float multiplier = 1.5f;
            // The range is the expected RT plus or minus 1.5 windows. For example, ExpectedRT 10.0
            // and window 0.5 give a range of 9.25 to 10.75.
            float start = np.ExpectedRT - (np.ExpectedRTWindow * multiplier);
            float stop = np.ExpectedRT + (np.ExpectedRTWindow * multiplier);

            // Opens the chromatogram pane if it is closed, without a forced refresh, before the
            // zoom is sent to its region.
            ShowChromatogram(true);

            GcApplication app = AnalyzerContext.GetParentApplication(Model);
            const bool keepAutoRetCorrValue = true;
            // The zoom range is sent to the chromatogram region named by the peak service, for
            // this application and detector.
            IChromatogramService s = ServiceManager.GetChromatogramService();
            IPeakService peakService = ServiceManager.GetPeakService();
            s.ZoomChromatogram(RegionManager.Regions[peakService.ChromatogramRegionName],
                                app.Id, Model.DetectorId, start, stop, keepAutoRetCorrValue);
        }

        //------------------------------------------------------------------
        /// <summary>
        /// Shows the peak indicated by np (peak row object) in the chromatogram.
        /// The zoom factor is preserved.
        /// </summary>
        /// <param name="np">Identifies the peak.</param>
        private void PanToPeak(NamedPeak np)
        {
            // Opens the pane if needed, then centres the chromatogram on the peak's expected RT
            // and keeps the zoom width.
            ShowChromatogram(true);

            GcApplication app = AnalyzerContext.GetParentApplication(Model);
            const bool autoRetCorrEnabled = false;
            IChromatogramService s = ServiceManager.GetChromatogramService();
            IPeakService peakService = ServiceManager.GetPeakService();
            s.PanChromatogram(RegionManager.Regions[peakService.ChromatogramRegionName],
                                        app.Id, Model.DetectorId, np.ExpectedRT, autoRetCorrEnabled);
        }

        //------------------------------------------------------------------
        /// <summary>
        /// Shows or hides the chromatogram if it has not already been shown (or hidden).
        /// NOTE: this function is intended to be called externally and will not
        /// repaint the chromatogram so it does not get the equal column widths.
        /// </summary>
        /// <param name="show">Show the chromatogram?</param>
        internal void ShowChromatogram(bool show)
        {
            // With forceToRefresh false, layout and service are updated only when the checkbox
            // state actually changes.
            const bool forceToRefresh = false;
            ShowChromatogram(show, forceToRefresh);
        }

        //------------------------------------------------------------------
        /// <summary>
        /// Shows or hides the chromatogram if it has not already been shown (or hidden).
        /// </summary>
        /// <param name="show">Show the chromatogram?</param>
        /// <param name="forceToRefresh">Force to refresh whether the chromatogram is currently shown or not</param>
        internal void ShowChromatogram(bool show, bool forceToRefresh)
        {
            // If the value is changed, show/hide the chromatogram
            bool change = false;

            // The checkbox is moved to match show, and change records whether it had to move; a
            // null (indeterminate) state always counts as a change.
            if (show)
            {
                bool? displayChrom = _cbChromatogram.IsChecked;
                if (displayChrom == null || displayChrom.Value == false)
                {
                    _cbChromatogram.IsChecked = true;
                    change = true;
                }
            }

            if (!show)
            {
                bool? displayChrom = _cbChromatogram.IsChecked;
                if (displayChrom == null || displayChrom.Value == true)
                {
                    _cbChromatogram.IsChecked = false;
                    change = true;
                }
            }

            // Layout and the chromatogram service are touched only on a real change or when
            // forced, as done after a new model or a splitter double-click.
            if (change || forceToRefresh)
            {
                if (show)
                {
                    // When shown, rows 1 and 3 split the remaining height equally, and row 2 takes
                    // its content size.
                    _grid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                    _grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Auto);
                    _grid.RowDefinitions[3].Height = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    // When hidden, rows 2 and 3 are set to zero pixels; row 1 keeps its star
                    // height and fills the space.
                    _grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
                    _grid.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Pixel);
                }

                // Without a parent application, as when Model is null, only the local layout
                // changes.
                GcApplication app = AnalyzerContext.GetParentApplication(Model);
                if (app != null)
                {
                    IChromatogramService chrom = ServiceManager.GetChromatogramService();
                    IPeakService peakService = ServiceManager.GetPeakService();
                    chrom.ShowSingleChromatogram(RegionManager.Regions[peakService.ChromatogramRegionName], app.Id, Model.DetectorId, show);
                }
            }

            // Each show publishes the current peak again, even when nothing changed, so the
            // chromatogram hears about the selected peak.
            if (show)
            {
                UiCommon.UiHelper.DoEvents();  // Needed for UiTest
                PeakVm peakVm = PeakCollectionViewSource.View.CurrentItem as PeakVm;
                if (peakVm != null && peakVm.Model != null)
                {
                    ExtensionServices.PublishEvent(peakVm.Model, EventNames.CurrentPeakChanged);
                }
            }
        }

        //------------------------------------------------------------------
        /// <summary>
        /// Shows or hides the calibration Table.
        /// </summary>
        /// <param name="show">Show the control?</param>
        /// <param name="forceToRefresh">Force to refresh whether the control is currently shown or not</param>
        private void ShowCalibration(bool show, bool forceToRefresh)
        {
            // If the value is changed, show/hide the calibration table
            bool change = false;

            // Same checkbox sync as in ShowChromatogram, here for the calibration pane.
            if (show)
            {
                bool? displayControl = _cbCalibration.IsChecked;
                if (displayControl == null || displayControl.Value == false)
                {
                    _cbCalibration.IsChecked = true;
                    change = true;
                }
            }

            if (!show)
            {
                bool? displayControl = _cbCalibration.IsChecked;
                if (displayControl == null || displayControl.Value == true)
                {
                    _cbCalibration.IsChecked = false;
                    change = true;
                }
            }

            // Layout and the calibration service are touched only on a real change or when forced.
            if (change || forceToRefresh)
            {
                if (show)
                {
                    // Column 0 gets one quarter and column 2 three quarters of the width left
                    // after the auto-sized column 1. For example, 800 px left gives 200 and 600.
                    _grid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                    _grid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Auto);
                    _grid.ColumnDefinitions[2].Width = new GridLength(3, GridUnitType.Star);
                }
                else
                {
                    _grid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
                    _grid.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Pixel);
                }

                // The calibration view is shown or hidden for this method and detector in the
                // region whose name the peak service provides.
                Method method = AnalyzerContext.GetParentMethod(Model);
                if (method != null)
                {
                    const int sampleLevel = -1;  // Show all calibration levels
                    ICalibrationService calibrationService = ServiceManager.GetCalibrationService();
                    IPeakService peakService = ServiceManager.GetPeakService();
                    calibrationService.ShowCalibrationView(RegionManager, peakService.CalibrationRegionName, 
                        method.ApplicationId, method.Id, Model.DetectorId, sampleLevel, show);
                }
            }
        }
        #endregion Misc

        #region Helpers
        //------------------------------------------------------------------
        private void SubscribeEvents()
        {
            // CurrentChanged drives the whole selection chain. The application events are filtered
            // again inside each handler, because they arrive for every application and detector.
            PeakCollectionViewSource.View.CurrentChanged += OnCurrentPeakChanged;
            _appSettingsService.PropertyChanged += OnAppSettingsPropertyChanged;
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Subscribe(OnAnalysisCompleted);
            ServiceManager.EventService.GetEvent<GenericEvent<ChromatogramClickInfo>>().Subscribe(OnChromatogramClick);
            ServiceManager.EventService.GetEvent<GenericEvent<NamedPeakArray>>().Subscribe(OnChangeCurrentPeak);
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Subscribe(OnMethodSaveStarted);
        }

        //------------------------------------------------------------------
        private void UnsubscribeEvents()
        {
            // Must undo exactly the subscriptions made in SubscribeEvents, so the event service no
            // longer refers to this view.
            PeakCollectionViewSource.View.CurrentChanged -= OnCurrentPeakChanged;
            _appSettingsService.PropertyChanged -= OnAppSettingsPropertyChanged;
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Unsubscribe(OnAnalysisCompleted);
            ServiceManager.EventService.GetEvent<GenericEvent<ChromatogramClickInfo>>().Unsubscribe(OnChromatogramClick);
            ServiceManager.EventService.GetEvent<GenericEvent<NamedPeakArray>>().Unsubscribe(OnChangeCurrentPeak);
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Unsubscribe(OnMethodSaveStarted);
     }

        //------------------------------------------------------------------
        private void SubscribeModelEvents()
        {
            // Model handlers are hooked on the array and on its NamedPeakList; the matching unhook
            // runs in the Model setter and in Dispose.
            if (_model != null)
            {
                _model.PropertyChanged += OnModelPropertyChanged;
                _model.NamedPeakList.ListChanged += OnPeakListChanged;
            }
        }

        //------------------------------------------------------------------
        private void UnsubscribeModelEvents()
        {
            if (_model != null)
            {
                _model.PropertyChanged -= OnModelPropertyChanged;
                _model.NamedPeakList.ListChanged -= OnPeakListChanged;
            }
        }

        //------------------------------------------------------------------
        private void DeleteSelectedPeak()
        {
            // Deleting with nothing current does nothing.
            PeakVm peakVmToDelete = PeakCollectionViewSource.View.CurrentItem as PeakVm;
            if (peakVmToDelete != null)
            {
                // The old position is kept so the selection can stay at the same index after the
                // row is gone.
                int currPos = PeakCollectionViewSource.View.CurrentPosition;

                // Model is the NamedPeakArray for the parent detector
                Model.NamedPeakList.RemoveWithoutUndo(peakVmToDelete.Model);

                // Fix up current position
                UiCommon.UiHelper.DoEvents();
                // If the view lost its current item, it goes back to the same index when rows
                // remain there. For example, deleting row 4 of 5 leaves 4 rows, so index 4 no
                // longer exists and, if the view is after the last row, the last row (index 3) is
                // chosen.
                if (PeakCollectionViewSource.View.CurrentItem == null)
                {
                    if (_peakVmList.Count > currPos)
                    {
                        PeakCollectionViewSource.View.MoveCurrentToPosition(currPos);
                    }
                    else if (PeakCollectionViewSource.View.IsCurrentAfterLast)
                    {
                        PeakCollectionViewSource.View.MoveCurrentToLast();
                    }
                    else if (PeakCollectionViewSource.View.IsCurrentBeforeFirst)
                    {
                        PeakCollectionViewSource.View.MoveCurrentToFirst();
                    }
                }

                // Checked again, because the first attempt may leave no current item; a move is
                // tried only when rows remain.
                if (PeakCollectionViewSource.View.CurrentItem == null)
                {
                    if (_peakVmList.Count > currPos)
                    {
                        PeakCollectionViewSource.View.MoveCurrentToPosition(currPos);
                    }
                    else if (_peakVmList.Count > 0)
                    {
                        if (PeakCollectionViewSource.View.IsCurrentBeforeFirst)
                        {
                            PeakCollectionViewSource.View.MoveCurrentToFirst();
                        }
                        else if (PeakCollectionViewSource.View.IsCurrentAfterLast)
                        {
                            PeakCollectionViewSource.View.MoveCurrentToLast();
                        }
                    }
                }
            }
        }
        #endregion Helpers

        #region IDataErrorInfo
        //------------------------------------------------------------------
        string IDataErrorInfo.Error
        {
            get
            {
                // Errors come from the model array; with no model there is no error and null is
                // returned.
                string msg = null;
                if (Model != null)
                {
                    msg = ((IDataErrorInfo)Model).Error;
                }
                return msg;
            }
        }

        //------------------------------------------------------------------
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                // The per-property error text also comes from the model; with no model it is null.
                string msg = null;
                if (Model != null)
                {
                    msg = ((IDataErrorInfo)Model)[propertyName];
                }
                return msg;
            }
        }
        #endregion IDataErrorInfo
    }
}
