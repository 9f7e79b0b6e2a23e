/*
 * A WPF user control that lists the groups of one detector's GroupArray in an Xceed data grid,
 * shows an editor for the current group, and can show a chromatogram pane and a calibration pane
 * beside the grid. Assigning Model rebuilds a list of GroupVm wrappers from the model's GroupList
 * and rewires the model handlers. It then refreshes the title and both panes; after that,
 * list-change events from the model keep the wrappers in step. Moving the current row publishes
 * CurrentGroupChanged on the group and swaps the editor by group type. Application-wide events are
 * subscribed in the constructor and released in Dispose, together with the model handlers and
 * region views.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Common;
using UiCommon.Views;
using Xceed.Wpf.DataGrid;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.GroupModule
{
    /// <summary>
    /// Interaction logic for DetectorGroupListView.xaml
    /// </summary>
    public partial class DetectorGroupListView : UserControlBase, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Set from outside; Dispose, ShowChromatogram and ShowCalibration index its Regions, so it
        /// must be assigned before Model is set to a group array that has a parent application, and
        /// before disposal.
        /// </summary>
        private IRegionManager _regionManager;
        /// <summary>
        /// Backing field for Model; SubscribeModelEvents and UnsubscribeModelEvents read it, so it
        /// is only changed between those two calls in the Model setter.
        /// </summary>
        private GroupArray _model;

        private CommonUtilities.IBaseApplicationSettingsService _appSettingsService;
        /// <summary>
        /// Source of the grid's view; rebuilt wholesale by RefreshGroupVmList and patched item by
        /// item by OnGroupListChanged.
        /// </summary>
        private ObservableCollection<GroupVm> _groupVmList;
        private string _viewTitle = string.Empty;

        /// <summary>
        /// Both editors are created on first use and then reused; only their Group property is
        /// swapped when the current row changes.
        /// </summary>
        private TimeRangeGroupDetail _timeRangeGroupDetail;
        private NamedPeakGroupDetail _namedPeakGroupDetail;

        #endregion

        #region Constructors

        public DetectorGroupListView()
        {
            InitializeComponent();

            // The wrapper list and view source are created before SubscribeEvents, which attaches
            // to GroupCollectionViewSource.View.CurrentChanged.
            _groupVmList = new ObservableCollection<GroupVm>();

            GroupCollectionViewSource = new DataGridCollectionViewSource();
            GroupCollectionViewSource.Source = _groupVmList;
            // Each item property maps a flat column name to a nested path on the wrapper, e.g. the
            // "Name" column reads Model.CalibObject.Name of each GroupVm.
            GroupCollectionViewSource.ItemProperties.Add(new DataGridItemProperty("IsUsed", "Model.IsUsed", typeof(bool)));
            GroupCollectionViewSource.ItemProperties.Add(new DataGridItemProperty("Name", "Model.CalibObject.Name", typeof(string)));
            GroupCollectionViewSource.ItemProperties.Add(new DataGridItemProperty("RefPeak", "Model.CalibObject.RefPeak", typeof(int)));
            GroupCollectionViewSource.ItemProperties.Add(new DataGridItemProperty("KnownUnits", "Model.CalibObject.Calibration.CalibData.KnownUnits", typeof(string)));
            GroupCollectionViewSource.ItemProperties.Add(new DataGridItemProperty("ManualRf", "Model.CalibObject.ManualRf", typeof(double)));

            _appSettingsService = Common.ServiceManager.GetApplicationSettingsService();

            // Bindings in the XAML resolve against this control's own properties such as Model,
            // ViewTitle and GroupCollectionViewSource.
            DataContext = this;
            SubscribeEvents();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Looks up the wrapper by reference equality with the given group and makes it current,
        /// which raises CurrentChanged and loads the editor; a group not in the list leaves the
        /// selection as it was.
        /// </summary>
        public void SelectGroup(Group group)
        {
            var list = GroupCollectionViewSource.Source as ObservableCollection<GroupVm>;
            if (list != null)
            {
                var groupVm = list.FirstOrDefault(p => p.Model == group);
                if (groupVm != null)
                {
                    GroupCollectionViewSource.View.MoveCurrentTo(groupVm);
                }
            }
        }

        #endregion

        #region Properties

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

        /// <summary>
        /// Changing the model detaches handlers from the old instance before the field changes,
        /// attaches to the new one, and then rebuilds everything that depends on it.
        /// </summary>
        public GroupArray Model
        {
            get { return _model; }
            set
            {
                if (_model != value)
                {
                    // The editor is cleared first so it does not keep showing a group of the
                    // previous model.
                    GroupDetail.Content = null;

                    UnsubscribeModelEvents();
                    _model = value;
                    SubscribeModelEvents();

                    RefreshGroupVmList();
                    RefreshViewTitle();

                    // Lets the grid process the rebuilt items before CurrentItem is checked; if
                    // still nothing is current, the first row is selected, which loads its editor.
                    UiCommon.UiHelper.DoEvents();

                    if (GroupCollectionViewSource.View.CurrentItem == null)
                    {
                        GroupCollectionViewSource.View.MoveCurrentToFirst();
                    }

                    // The panes keep their checkbox state but are forced to reload, so they show
                    // the new detector's chromatogram and calibration.
                    bool? isShown = _cbChromatogram.IsChecked;
                    ShowChromatogram((isShown== true), true);

                    isShown = _cbCalibration.IsChecked;
                    ShowCalibration((isShown == true), true);

                    // An empty property name tells WPF bindings that every property of this
                    // control may have changed.
                    OnPropertyChanged("");
                }
            }
        }

        /// <summary>
        /// SelectGroup and Add_Click cast Source back to ObservableCollection&lt;GroupVm&gt;, so a
        /// different source type makes them do nothing.
        /// </summary>
        public DataGridCollectionViewSource GroupCollectionViewSource { get; set; }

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

        #endregion

        #region Overrides

        /// <summary>
        /// Releases every subscription made in the constructor and by the Model setter, then
        /// disposes all views placed in the chromatogram and calibration regions before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnsubscribeEvents();
            UnsubscribeModelEvents();

            var region = RegionManager.Regions["GroupListChromatogramRegion"];
            
            var appNavService = Common.ServiceManager.GetAppNavService();
            appNavService.DisposeAllRegionViews(region);

            region = RegionManager.Regions["CalibrationRegion"];
            appNavService.DisposeAllRegionViews(region);

            base.Dispose(disposing);
        }

        #endregion

        #region Events

        /// <summary>
        /// Reacts only when the completed analysis belongs to the application that owns Model; it
        /// then takes the group array with the same detector id from the event's method. If none is
        /// found, Model becomes null; if the same instance is found, the setter does nothing.
        /// </summary>
        private void OnAnalysisCompleted(Common.EventParameters<Common.AnalysisInfo> e)
        {
            GcApplication app = AnalyzerContext.GetParentApplication(Model);
            if (e.EventName == Common.EventNames.AnalysisCompleted
                && app != null
                && app.Id == e.EventInfo.ApplicationId)
            {
                Method method = AnalyzerContext.GetMethod(e.EventInfo.ApplicationId, e.EventInfo.MethodId);
                var selectedList = method.GroupArrayList;
                Model = selectedList.FirstOrDefault(p => p.DetectorId == Model.DetectorId);
            }
        }

        /// <summary>
        /// Handles previous and next requests only for this view's detector, and wraps around at
        /// both ends: with three groups and the first current, "previous" steps before the first
        /// and then moves to the third.
        /// </summary>
        private void OnChangeCurrentGroup(Common.EventParameters<GroupArray> e)
        {
            if (Model != null && Model.DetectorId == e.EventInfo.DetectorId)
            {
                if (e.EventName == Common.EventNames.MoveToPrevGroup)
                {
                    GroupCollectionViewSource.View.MoveCurrentToPrevious();
                    if (GroupCollectionViewSource.View.IsCurrentBeforeFirst)
                    {
                        GroupCollectionViewSource.View.MoveCurrentToLast();
                    }
                }
                else if (e.EventName == Common.EventNames.MoveToNextGroup)
                {
                    GroupCollectionViewSource.View.MoveCurrentToNext();
                    if (GroupCollectionViewSource.View.IsCurrentAfterLast)
                    {
                        GroupCollectionViewSource.View.MoveCurrentToFirst();
                    }
                }
            }
        }

        private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Re-raises each model property change under the same name on this control, so bindings to
        /// this control are notified.
        /// </summary>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Keeps the wrapper list matching the model's GroupList; the sender is cast to GroupList
        /// to read items.
        /// </summary>
        private void OnGroupListChanged(object sender, ListChangedEventArgs e)
        {
            GroupList groupList = sender as GroupList;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // A new wrapper is appended at the end of the list, built for the model item
                    // at NewIndex.
                    GroupVm groupVm = new GroupVm(groupList[e.NewIndex]);
                    _groupVmList.Add(groupVm);
                    break;

                case ListChangedType.ItemDeleted:
                    // The deleted object can no longer be reached by index, so every wrapper whose
                    // model is missing from the list is removed; i advances only when a wrapper
                    // stays, and count shrinks on removal. Example: wrappers A, B, C with B
                    // deleted: A is kept (i=1), B is removed (count=2, i stays 1), C is kept (i=2)
                    // and the loop ends.
                    int count = _groupVmList.Count;
                    for (int i = 0; i < count; )
                    {
                        if (groupList.Contains(_groupVmList[i].Model))
                        {
                            ++i;
                        }
                        else
                        {
                            _groupVmList.RemoveAt(i);
                            --count;
                        }
                    }
                    break;

                case ListChangedType.ItemChanged:
                    // Only a change to a property of type GroupType reloads the editor, so a group
                    // whose type changed gets the matching editor.
                    if (e.PropertyDescriptor != null && e.PropertyDescriptor.PropertyType == typeof(Common.GroupType))
                    {
                        OnCurrentGroupChanged(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// After a cell edit ends, an empty or null Name is replaced on the model with "Unnamed";
        /// edits to other columns are ignored.
        /// </summary>
        private void DataCell_EditEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            DataCell cell = sender as DataCell;
            GroupVm groupVm = (cell.ParentRow as Row).DataContext as GroupVm;
            if (groupVm != null)
            {
                switch (cell.FieldName)
                {
                    case "Name":
                        if (string.IsNullOrEmpty(cell.Content as string))
                        {
                            groupVm.Model.CalibObject.Name = "Unnamed";
                        }
                        break;
                }
            }
        }

        #endregion

        #region Control Events

        private void OnPrint(object sender, ExecutedRoutedEventArgs e)
        {
            _dataGrid.Print();
        }

        /// <summary>
        /// Printing is always allowed.
        /// </summary>
        private void CanPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // The new group is added through the GroupArrayList ancestor for this detector; its
            // wrapper reaches the list through OnGroupListChanged, and it is made current only if
            // such a wrapper is found.
            GroupArrayList groupArrayList = ((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(GroupArrayList)) as GroupArrayList;
            var group = groupArrayList.AddUncalibratedRangeGroup(Model.DetectorId);
            if (GroupCollectionViewSource.Source is ObservableCollection<GroupVm> gs && gs.Any(p => p.Model == group))
            {
                GroupCollectionViewSource.View.MoveCurrentTo(gs.First(p => p.Model == group));
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            DeleteSelectedGroup();
        }

        /// <summary>
        /// The click has already toggled the checkbox, so ShowCalibration sees no state change and
        /// needs forceToRefresh to apply the layout and call the service.
        /// </summary>
        private void Calibration_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            bool isChecked = (cb.IsChecked == true);

            ShowCalibration(isChecked, true);
        }

        private void Chromatogram_Click(object sender, RoutedEventArgs e)
        {
            // The previous cursor is saved so the wait cursor can be replaced with it afterwards.
            var csrOrg = Mouse.OverrideCursor;
            {
                Mouse.OverrideCursor = Cursors.Wait;
                CheckBox cb = sender as CheckBox;
                bool isChecked = (cb.IsChecked == true);
                ShowChromatogram(isChecked, true);
                if (isChecked)
                {
                    // When the pane is being shown, pending UI work is processed before
                    // CurrentGroupChanged is published again for the current group.
                    UiCommon.UiHelper.DoEvents();
                }

                GroupVm groupVm = GroupCollectionViewSource.View.CurrentItem as GroupVm;
                if (groupVm != null && groupVm.Model != null)
                {
                    groupVm.Model.PublishEvent(Common.EventNames.CurrentGroupChanged);
                }
            }
            Mouse.OverrideCursor = csrOrg;
        }
        /// <summary>
        /// While a splitter is dragged it takes the "SplitterColor" brush from this control's
        /// resources; DragCompleted sets it back to "BorderColor".
        /// </summary>
        private void GridSplitter_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            GridSplitter gridSplitter = (GridSplitter)sender;
            gridSplitter.Background = (SolidColorBrush)Resources["SplitterColor"];
        }

        private void GridSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            GridSplitter gridSplitter = (GridSplitter)sender;
            gridSplitter.Background = (SolidColorBrush)Resources["BorderColor"];
        }

        /// <summary>
        /// Runs on every change of the current row and also from OnGroupListChanged with null
        /// arguments.
        /// </summary>
        private void OnCurrentGroupChanged(object sender, EventArgs e)
        {
            GroupVm groupVm = GroupCollectionViewSource.View.CurrentItem as GroupVm;
            if (groupVm != null && groupVm.Model != null)
            {
                groupVm.Model.PublishEvent(Common.EventNames.CurrentGroupChanged);

                // CalibratedRange and UncalibratedRange groups use the time-range editor; every
                // other group type uses the named-peak editor.
                if (groupVm.Model.Type == Common.GroupType.CalibratedRange || groupVm.Model.Type == Common.GroupType.UncalibratedRange)
                {
                    if (_timeRangeGroupDetail == null)
                    {
                        _timeRangeGroupDetail = new TimeRangeGroupDetail(groupVm.Model);
                    }
                    else
                    {
                        _timeRangeGroupDetail.Group = groupVm.Model;
                    }
                    GroupDetail.Content = _timeRangeGroupDetail;
                }
                else
                {
                    if (_namedPeakGroupDetail == null)
                    {
                        _namedPeakGroupDetail = new NamedPeakGroupDetail(groupVm.Model);
                    }
                    else
                    {
                        _namedPeakGroupDetail.Group = groupVm.Model;
                    }
                    GroupDetail.Content = _namedPeakGroupDetail;
                }
            }
            else
            {
                // With no current group, both editors are detached from their group, but
                // GroupDetail.Content keeps whichever editor it last held.
                if (_timeRangeGroupDetail != null)
                {
                    _timeRangeGroupDetail.Group = null;
                }
                if (_namedPeakGroupDetail != null)
                {
                    _namedPeakGroupDetail.Group = null;
                }
            }
        }

        /// <summary>
        /// When a named peak is deleted from this detector's named peak list, every element of each
        /// NamedPeak group is removed if its PeakNum no longer matches the CalibObject.Id of any
        /// remaining named peak.
        /// </summary>
        private void NamedPeakList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_model == null)
                return;

            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                NamedPeakList namedPeakList = sender as NamedPeakList;
                foreach (Group group in _model.GroupList)
                {
                    if (group.Type == Common.GroupType.NamedPeak)
                    {
                        int count = group.GroupElementArray.Count;
                        // Same remove-while-scanning loop as in OnGroupListChanged: e.g. elements
                        // with peak numbers 4, 7, 9 where 7 was deleted end as 4, 9 after three
                        // checks.
                        for (int i = 0; i < count;)
                        {
                            int peakId = group.GroupElementArray[i].PeakNum;
                            if (namedPeakList.Any(p => p.CalibObject.Id == peakId))
                            {
                                ++i;
                            }
                            else
                            {
                                group.GroupElementArray.RemoveAt(i);
                                --count;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A click on the row selector of a row in edit ends that edit: a row with a validation
        /// error is rolled back, any other row is committed.
        /// </summary>
        private void RowSelector_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RowSelector rs = (RowSelector)sender;
            if (rs.IsBeingEdited)
            {
                DataRow dataRow = rs.DataContext as DataRow;
                if (dataRow != null)
                {
                    if (dataRow.HasValidationError)
                    {
                        dataRow.CancelEdit();
                    }
                    else
                    {
                        dataRow.EndEdit();
                    }
                }

            }

        }

        /// <summary>
        /// The Delete key removes the current group, just as the delete button does.
        /// </summary>
        private void DataRow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                DeleteSelectedGroup();
            }
        }

        /// <summary>
        /// Before the method that owns Model is saved, a pending grid edit is committed so the
        /// value being typed is part of the saved data; saves of other methods or applications are
        /// ignored.
        /// </summary>
        private void OnMethodSaveStarted(Common.EventParameters<Common.ObjectSaveInfo> e)
        {
            if (e.EventName == Common.EventNames.MethodSaveStarted)
            {
                Method method = AnalyzerContext.GetParentMethod(Model);
                if (method != null
                    && method.Id == e.EventInfo.SourceId
                    && method.ApplicationId == e.EventInfo.ApplicationId
                    && _dataGrid != null && _dataGrid.IsBeingEdited)
                {
                    _dataGrid.EndEdit();
                }
            }
        }

        private void RefreshCollectionViewSource()
        {
            // The view may not exist yet, so Refresh runs only when it does.
            var cvs = GroupCollectionViewSource.View;
            if (cvs != null)
            {
                cvs.Refresh();
            }
        }

        /// <summary>
        /// Rebuilds one wrapper per group in model order; with no model the list stays empty.
        /// </summary>
        private void RefreshGroupVmList()
        {
            _groupVmList.Clear();
            if (_model != null)
            {
                foreach (var group in _model.GroupList)
                {
                    GroupVm groupVm = new GroupVm(group);
                    _groupVmList.Add(groupVm);
                }
            }
        }

        /// <summary>
        /// Looks up the detector's name by id in the parent application's detector list: a detector
        /// named Alpha with id 2 gives "Groups for Alpha(2)". With no model the title keeps its
        /// previous value.
        /// </summary>
        private void RefreshViewTitle()
        {
            if (_model != null)
            {
                GcApplication app = ((GcModel.ObjectBase.IChild)_model).GetAncestor(typeof(GcApplication)) as GcApplication;
                AppDetectorList detectorList = app.DetectorList;
                AppDetector appDetector = detectorList.FirstOrDefault(p => p.Id == _model.DetectorId);
                ViewTitle = $"Groups for {appDetector.Name}({_model.DetectorId})";
            }
        }

        /// <summary>
        /// Syncs the checkbox to the requested state; isDone records whether it actually changed.
        /// Setting IsChecked in code does not raise Click, so Chromatogram_Click is not re-entered.
        /// </summary>
        private void ShowChromatogram(bool show, bool forceToRefresh)
        {
            bool isDone = false;
            if (show)
            {
                if (_cbChromatogram.IsChecked != true)
                {
                    _cbChromatogram.IsChecked = true;
                    isDone = true;
                }
            }
            else
            {
                if (_cbChromatogram.IsChecked != false)
                {
                    _cbChromatogram.IsChecked = false;
                    isDone = true;
                }
            }

            if (isDone || forceToRefresh)
            {
                if (show)
                {
                    // When shown, grid rows 1 and 3 share the star space equally and row 2 sizes
                    // to its content; when hidden, rows 2 and 3 collapse to zero pixels and row 1
                    // keeps its height.
                    _grid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                    _grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Auto);
                    _grid.RowDefinitions[3].Height = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    _grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
                    _grid.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Pixel);
                }

                GcApplication app = AnalyzerContext.GetParentApplication(Model);
                if (app != null)
                {
                    var chromatogramService = Common.ServiceManager.GetChromatogramService();
                    // The chromatogram service shows or hides the single chromatogram for this
                    // application and detector in the region.
                    chromatogramService.ShowSingleChromatogram(RegionManager.Regions["GroupListChromatogramRegion"], app.Id, Model.DetectorId, show);
                }
            }
        }

        /// <summary>
        /// Works like ShowChromatogram, but on grid columns and the calibration region of the
        /// method that owns Model.
        /// </summary>
        private void ShowCalibration(bool show, bool forceToRefresh)
        {
            bool isDone = false;
            if (show)
            {
                if (_cbCalibration.IsChecked != true)
                {
                    _cbCalibration.IsChecked = true;
                    isDone = true;
                }
            }
            else
            {
                if (_cbCalibration.IsChecked != false)
                {
                    _cbCalibration.IsChecked = false;
                    isDone = true;
                }
            }

            if (isDone || forceToRefresh)
            {
                if (show)
                {
                    // When shown, columns 0 and 2 split the star space 1:3, so on 800 pixels left
                    // after the auto column they get 200 and 600; when hidden, columns 1 and 2
                    // collapse to zero and column 0 keeps its width.
                    _grid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                    _grid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Auto);
                    _grid.ColumnDefinitions[2].Width = new GridLength(3, GridUnitType.Star);
                }
                else
                {
                    _grid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
                    _grid.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Pixel);
                }

                Method method = AnalyzerContext.GetParentMethod(Model);
                if (method != null)
                {
                    int peakId = -1;

                    var calibrationService = Common.ServiceManager.GetCalibrationService();
                    calibrationService.ShowCalibrationView(RegionManager, "CalibrationRegion",
                        method.ApplicationId, method.Id, Model.DetectorId, peakId, show);
                }
            }

        }

        #endregion

        #region Subscribe and Unsubscribe events

        /// <summary>
        /// Each subscription here is undone in UnsubscribeEvents, which Dispose calls. The shared
        /// generic events carry several event names, so each handler checks EventName itself.
        /// </summary>
        private void SubscribeEvents()
        {
            GroupCollectionViewSource.View.CurrentChanged += OnCurrentGroupChanged;

            _appSettingsService.PropertyChanged += OnAppSettingsPropertyChanged;

            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Common.AnalysisInfo>>().Subscribe(OnAnalysisCompleted);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<GroupArray>>().Subscribe(OnChangeCurrentGroup);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Common.ObjectSaveInfo>>().Subscribe(OnMethodSaveStarted);
        }

        private void UnsubscribeEvents()
        {
            GroupCollectionViewSource.View.CurrentChanged -= OnCurrentGroupChanged;

            _appSettingsService.PropertyChanged -= OnAppSettingsPropertyChanged;

            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Common.AnalysisInfo>>().Unsubscribe(OnAnalysisCompleted);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<GroupArray>>().Unsubscribe(OnChangeCurrentGroup);
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Common.ObjectSaveInfo>>().Unsubscribe(OnMethodSaveStarted);
        }

        /// <summary>
        /// Attaches to the model, its GroupList, and the named peak list that the parent method
        /// holds for the same detector id. UnsubscribeModelEvents repeats the same lookup, so it
        /// must run before _model changes.
        /// </summary>
        private void SubscribeModelEvents()
        {
            if (_model != null)
            {
                _model.PropertyChanged += OnModelPropertyChanged;
                _model.GroupList.ListChanged += OnGroupListChanged;

                var method = AnalyzerContext.GetParentMethod(_model);
                var namedPeakArray = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == _model.DetectorId);
                namedPeakArray.NamedPeakList.ListChanged += NamedPeakList_ListChanged;
            }
        }

        private void UnsubscribeModelEvents()
        {
            if (_model != null)
            {
                _model.PropertyChanged -= OnModelPropertyChanged;
                _model.GroupList.ListChanged -= OnGroupListChanged;

                var method = AnalyzerContext.GetParentMethod(_model);
                var namedPeakArray = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == _model.DetectorId);
                namedPeakArray.NamedPeakList.ListChanged -= NamedPeakList_ListChanged;
            }
        }
        #endregion

        /// <summary>
        /// Deletes the current group without undo and then keeps a row selected. DoEvents lets the
        /// list change remove the wrapper before the new current item is checked.
        /// </summary>
        private void DeleteSelectedGroup()
        {
            GroupVm groupVm = GroupCollectionViewSource.View.CurrentItem as GroupVm;
            if (groupVm != null)
            {
                var pos = GroupCollectionViewSource.View.CurrentPosition;
                Model.GroupList.RemoveWithoutUndo(groupVm.Model);
                UiCommon.UiHelper.DoEvents();

                if (GroupCollectionViewSource.View.CurrentItem == null)
                {
                    // The row after the deleted one slides into the saved position. Example: with
                    // three groups, deleting position 0 leaves two, so position 0 now shows the
                    // former second group. Deleting position 2 leaves two, which fails this test,
                    // so if the view sits after the last row it moves to the last, position 1.
                    if (_groupVmList.Count > pos)
                    {
                        GroupCollectionViewSource.View.MoveCurrentToPosition(pos);
                        return;
                    }
                    if (_groupVmList.Count > 0)
                    {
                        if (GroupCollectionViewSource.View.IsCurrentBeforeFirst)
                        {
                            GroupCollectionViewSource.View.MoveCurrentToFirst();
                            return;
                        }
                        if (GroupCollectionViewSource.View.IsCurrentAfterLast)
                        {
                            GroupCollectionViewSource.View.MoveCurrentToLast();
                            return;
                        }
                    }
                }
            }
        }

        #region IDataErrorInfo
        /// <summary>
        /// Validation is passed through to the model's IDataErrorInfo; with no model there is no
        /// error.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                string ret = null;
                if (Model != null)
                {
                    ret = (Model as IDataErrorInfo).Error;
                }
                return ret;
            }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string ret = null;
                if (Model != null)
                {
                    ret = (Model as IDataErrorInfo)[propertyName];
                }
                return ret;
            }
        }
        #endregion
    }
}
