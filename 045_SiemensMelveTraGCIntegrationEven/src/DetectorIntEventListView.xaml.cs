/*
 * Shows the integration events of one IntEventTable as grid rows and can show a chromatogram pane
 * beneath the grid. The grid binds to IntEventVm wrappers held in an ObservableCollection, which
 * is kept in step with the model's IntEventList through its ListChanged events. Setting Model
 * swaps the event subscriptions, rebuilds the wrappers, sets the title, selects a row and lays out
 * the chromatogram pane again. Changes of the current row, edits to list items and clicks on the
 * chromatogram checkbox publish CurrentIntEventChanged with the current event. Changes to the time
 * unit in the application settings refresh the subtitle, and validation is passed through
 * IDataErrorInfo to the model.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Xceed.Wpf.DataGrid;

using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

using UiCommon;
using UiCommon.Views;
using Common;



namespace Siemens.MelveTra.GC.IntegrationEventModule
{
    /// <summary>
    /// Interaction logic for DetectorIntEventListView.xaml
    /// </summary>
    public partial class DetectorIntEventListView: UserControlBase, IDataErrorInfo
    {
        /// <summary>
        /// Header text; only RefreshViewTitle writes it, and only while a model is set.
        /// </summary>
        private string _viewTitle = string.Empty;
        private string _timeUnitSubtitle = string.Empty;

        private IRegionManager _regionManager;
        private IntEventTable _model;
        private IBaseApplicationSettingsService _appSettingsService;

        /// <summary>
        /// Wrappers the grid shows through IntEventCollectionViewSource; RefreshIntEventVmList
        /// rebuilds them and OnIntEventListChanged keeps them in step between rebuilds.
        /// </summary>
        private ObservableCollection<IntEventVm> _intEventVmList;

        public DetectorIntEventListView()
        {
            this.InitializeComponent();

            _intEventVmList = new ObservableCollection<IntEventVm>();
            // The view source gets its Source here, before SubscribeEvents hooks the
            // CurrentChanged event of its View.
            this.IntEventCollectionViewSource = new DataGridCollectionViewSource();
            this.IntEventCollectionViewSource.Source = _intEventVmList;

            // SubscribeEvents and RefreshTimeUnitSubtitle both use the settings service, so it is
            // fetched before either runs.
            _appSettingsService = ServiceManager.GetApplicationSettingsService();
            // Bindings in the XAML resolve against this control's own properties, such as
            // ViewTitle, TimeUnitSubtitle and IntEventCollectionViewSource.
            this.DataContext = this;

            this.SubscribeEvents();
            this.RefreshTimeUnitSubtitle();
        }

        /// <summary>
        /// Looks for the wrapper whose Model equals ie by ==; if no wrapper matches, the current
        /// row is left unchanged.
        /// </summary>
        public void Select(IntEvent ie)
        {
            var ies = this.IntEventCollectionViewSource.Source
                as ObservableCollection<IntEventVm>;
            if (ies != null)
            {
                var intEventVm = ies.FirstOrDefault(
                    p => p.Model == ie);
                if (intEventVm != null)
                {
                    this.IntEventCollectionViewSource.View.MoveCurrentTo(intEventVm);
                }
            }
        }



        /// <summary>
        /// Both Dispose and ShowChromatogram index Regions on this manager, so it has to be set
        /// before either of them runs.
        /// </summary>
        public IRegionManager RegionManager
        {
            get { return _regionManager; }
            set
            {
                if (_regionManager != value)
                {
                    _regionManager = value;
                    this.OnPropertyChanged("RegionManager");
                }
            }
        }

        public IntEventTable Model
        {
            get { return _model; }
            set
            {
                // The old model's handlers are removed before the field is replaced; otherwise its
                // changes would still reach this view and add or remove wrappers here.
                this.UnsubscribeModelEvents();
                _model = value;
                this.SubscribeModelEvents();

                if (_model != null)
                {
                    // The model's start and stop time rules are checked before wrappers are built
                    // from its list.
                    _model.CheckStartStopTimeRules();
                }

                this.RefreshIntEventVmList();
                this.RefreshViewTitle();

                // Move to the first row
                if (this.IntEventCollectionViewSource.View.CurrentItem == null)
                {
                    // A row is selected only when none is current; with an empty list nothing
                    // becomes current.
                    this.IntEventCollectionViewSource.View.MoveCurrentToFirst();
                }

                bool? isChecked = _cbChromatogram.IsChecked;
                // forceToRefresh is true so the grid rows and the chromatogram region are set up
                // for the new detector even when the checkbox state does not change.
                this.ShowChromatogram(isChecked == true, true);

                // An empty property name tells WPF bindings that every property changed, so all
                // bindings read their values again.
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// The grid binds to this source; its View supplies the current row that selection,
        /// deletion and event publishing all use.
        /// </summary>
        public DataGridCollectionViewSource IntEventCollectionViewSource { get; set; }

        public string ViewTitle
        {
            get { return _viewTitle; }
            set
            {
                if (_viewTitle != value)
                {
                    _viewTitle = value;
                    this.OnPropertyChanged("ViewTitle");
                }
            }
        }

        public string TimeUnitSubtitle
        {
            get { return _timeUnitSubtitle; }
            set
            {
                if (_timeUnitSubtitle != value)
                {
                    _timeUnitSubtitle = value;
                    this.OnPropertyChanged("TimeUnitSubtitle");
                }
            }
        }

        /// <summary>
        /// Unhooks both sets of handlers first so no events arrive during teardown, then disposes
        /// every view that ShowChromatogram put in the chromatogram region.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.UnsubscribeEvents();
            this.UnsubscribeModelEvents();

            IRegion region = this.RegionManager.Regions["IntEventListChromatogramRegion"];
            IAppNavService appNavService = ServiceManager.GetAppNavService();
            appNavService.DisposeAllRegionViews(region);

            base.Dispose(disposing);
        }

        #region Event Handling

        /// <summary>
        /// For TimeUnit the subtitle is rebuilt and StartTime and StopTime are raised again so
        /// their displayed values are converted anew. An empty name raises a refresh of every
        /// property. Any settings change ends with a view refresh so the grid formats its values
        /// again.
        /// </summary>
        private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "TimeUnit":
                    this.RefreshTimeUnitSubtitle();
                    this.OnPropertyChanged("StartTime");
                    this.OnPropertyChanged("StopTime");
                    break;
                case "":        // Refresh all
                    this.OnPropertyChanged("");                                      
                    break;
            }

            this.RefreshCollectionViewSource();
        }

        /// <summary>
        /// Raises the model's property name unchanged on this control, so bindings that use the
        /// same names update with the model.
        /// </summary>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Mirrors changes to the model list into _intEventVmList; sender is cast to IntEventList
        /// because it is indexed and searched below.
        /// </summary>
        private void OnIntEventListChanged(object sender, ListChangedEventArgs e)
        {
            IntEventList ieList = sender as IntEventList;
            IntEventVm ieVm = null;

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // The new wrapper is appended to the end of the collection, not placed at
                    // e.NewIndex, so wrapper order matches model order only for items added at the
                    // end, as Add_Click does.
                    ieVm = new IntEventVm(ieList[e.NewIndex]);
                    _intEventVmList.Add(ieVm);
                    break;
                case ListChangedType.ItemDeleted:
                    // Removal checks membership instead of using the event's index, so it drops
                    // every wrapper whose model is no longer in the list. i moves on only when a
                    // wrapper is kept, and count shrinks on each removal. Example: wrappers A, B,
                    // C with B removed from the model: A is kept (i=1), B is removed (count 3 to
                    // 2), C is kept (i=2), and the loop ends.
                    int count = _intEventVmList.Count;
                    for (int i = 0; i < count; )
                    {
                        if (ieList.Contains(_intEventVmList[i].Model))
                        {
                            i++;
                        } else
                        {
                            _intEventVmList.RemoveAt(i);
                            count--;
                        }
                    }
                    break;
                case ListChangedType.ItemChanged:
                    // When an int event is modified (e.g. new start time),
                    // we should update the chromatogram.
                    ieVm = this.IntEventCollectionViewSource.View.CurrentItem as IntEventVm;
                    if (ieVm != null && ieVm.Model != null)
                    {
                        ExtensionServices.PublishEvent<IntEvent>(
                            ieVm.Model, EventNames.CurrentIntEventChanged);
                    }
                    break;
            }
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // The new event goes after the last one, which means the end of the list; an empty
            // list uses Add.
            IntEvent ie = IntEvent.NewIntEvent();

            IntEventList ieList = this.Model.IntEventList;
            IntEvent lastIntEvent = ieList.LastOrDefault();
            if (lastIntEvent != null)
            {
                int index = ieList.IndexOf(lastIntEvent);
                ieList.Insert(index + 1, ie);
            }
            else
            {
                ieList.Add(ie);
            }

            // Select the new IE
            if (_intEventVmList.Any(p => p.Model == ie))
            {
                this.IntEventCollectionViewSource.View.MoveCurrentTo(
                    _intEventVmList.First(p => p.Model == ie));
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteSelectedIntEvent();
        }

        private void ChromatogramCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Change cursor
            Cursor oldCursor = Mouse.OverrideCursor;
            // The previous override cursor is kept and restored at the end, so a wait cursor
            // already set by an outer caller survives.
            Mouse.OverrideCursor = Cursors.Wait;

            CheckBox cb = sender as CheckBox;
            bool show = cb.IsChecked == true;
            this.ShowChromatogram(show, true);
            // When showing, pending UI work is processed so the pane is laid out before the
            // current event is published to it.
            if (show) UiHelper.DoEvents();

            IntEventVm intEventVm = this.IntEventCollectionViewSource.View.CurrentItem 
                as IntEventVm;
            // The current event is published whether the pane was shown or hidden.
            if (intEventVm != null && intEventVm.Model != null)
            {
                ExtensionServices.PublishEvent<IntEvent>(
                     intEventVm.Model, EventNames.CurrentIntEventChanged);
            }

            // Revert the cursor
            Mouse.OverrideCursor = oldCursor;
        }

        private void GridSplitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            GridSplitter g = (GridSplitter)sender;
            // The splitter is drawn with the SplitterColor resource while dragged and returns to
            // BorderColor when the drag ends.
            g.Background = (SolidColorBrush)Resources["SplitterColor"];
        }

        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            GridSplitter g = (GridSplitter)sender;
            g.Background = (SolidColorBrush)Resources["BorderColor"];
        }

        private void ChromSplitter_MouseDoubleClick(object sender, 
            MouseButtonEventArgs e)
        {
            // Double-clicking the splitter unchecks the box and collapses the pane, with the
            // layout forced to update.
            _cbChromatogram.IsChecked = false;
            bool show = false, forceToRefresh = true;
            this.ShowChromatogram(show, forceToRefresh);
        }

        private void OnCurrentIntEventChanged(object sender, EventArgs e)
        {
            bool? isChecked = _cbChromatogram.IsChecked;
            // Row changes are published only while the chromatogram pane is checked.
            if (isChecked == true)
            {
                var intEventVm = this.IntEventCollectionViewSource.View.CurrentItem as IntEventVm;

                if (intEventVm != null && intEventVm.Model != null)
                {
                    ExtensionServices.PublishEvent<IntEvent>(
                        intEventVm.Model, EventNames.CurrentIntEventChanged);
                }
            }
        }

        private void RowSelector_PreviewMouseLeftButtonDown(object sender, 
            MouseButtonEventArgs e)
        {
            // If the current row is null, let me quit edit mode so that I can add a new record.
            RowSelector s = (RowSelector) sender;
            // A pending edit is cancelled if the row has a validation error and committed
            // otherwise, so an invalid row never blocks the click.
            if (s.IsBeingEdited)
            {
                DataRow row = s.DataContext as DataRow;
                if (row != null)
                {
                    if (row.HasValidationError)
                    {
                        row.CancelEdit();
                    } else
                    {
                        row.EndEdit();
                    }
                }
            }
        }

        private void DataRow_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // The Delete key goes through the same path as the Delete button.
                case Key.Delete:
                    this.DeleteSelectedIntEvent();
                    break;
            }
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Receives every GenericEvent&lt;ObjectSaveInfo&gt;. It acts only on MethodSaveStarted
        /// when the source id and application id match the method that owns this model, and then
        /// commits a pending grid edit into the model.
        /// </summary>
        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            if (e.EventName == EventNames.MethodSaveStarted)
            {
                Method method = AnalyzerContext.GetParentMethod(this.Model);
                if (method != null &&
                    method.Id == e.EventInfo.SourceId &&
                    method.ApplicationId == e.EventInfo.ApplicationId&&
                    _dataGrid != null && _dataGrid.IsBeingEdited)
                {
                    _dataGrid.EndEdit();
                }
            }
        }

        private void RefreshCollectionViewSource()
        {
            // The View may not exist yet, so Refresh is skipped when it is null.
            var view = this.IntEventCollectionViewSource.View;
            if (view != null)
            {
                view.Refresh();
            }
        }

        private void RefreshIntEventVmList()
        {
            // Clearing first means a null model leaves the grid empty; after that, one wrapper is
            // made for each event in model order.
            _intEventVmList.Clear();

            if (_model != null)
            {
                IntEventVm ieVm;
                foreach (IntEvent ie in _model.IntEventList)
                {
                    ieVm = new IntEventVm(ie);
                    _intEventVmList.Add(ieVm);
                }
            }
        }

        private void RefreshTimeUnitSubtitle()
        {
            // Shows the settings time unit, converted to its display string, in parentheses.
            this.TimeUnitSubtitle = string.Format(
                "({0})",
                EnumValueStringConversion.EnumValueToString(
                    _appSettingsService.TimeUnit));
        }

        private void RefreshViewTitle()
        {
            if (_model != null)
            {
                // Walks up from the model to its GcApplication and finds the detector whose Id
                // matches DetectorId. The title then reads, for example, "Integration Events for
                // NAME(3)" for detector 3.
                var app = (GcApplication)((IChild)_model).GetAncestor(typeof(GcApplication));
                var detectorList = app.DetectorList;
                var detector = detectorList.FirstOrDefault(
                    p => p.Id == _model.DetectorId);

                this.ViewTitle = string.Format("Integration Events for {0}({1})",
                    detector.Name, _model.DetectorId);
            }
        }

        private void ShowChromatogram(bool show, bool forceToRefresh)
        {
            // The checkbox is first brought to the requested state, and shouldRefresh records
            // whether it had to change. A null (indeterminate) state counts as a change in both
            // directions.
            bool shouldRefresh = false;
            if (show)
            {
                bool? isChecked = _cbChromatogram.IsChecked;
                if (isChecked == false || isChecked == null)
                {
                    _cbChromatogram.IsChecked = true;
                    shouldRefresh = true;
                }
            }
            else
            {
                bool? isChecked = _cbChromatogram.IsChecked;
                if (isChecked == true || isChecked == null)
                {
                    _cbChromatogram.IsChecked = false;
                    shouldRefresh = true;
                }
            }

            if (shouldRefresh || forceToRefresh)
            {
                if (show)
                {
                    // Showing gives rows 1 and 3 equal star heights, so grid and chromatogram
                    // split the space evenly, with the auto-sized splitter row between them.
                    _grid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                    _grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Auto);
                    _grid.RowDefinitions[3].Height = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    // Hiding collapses the splitter and chromatogram rows to zero pixels; row 1
                    // keeps its star height and fills the space.
                    _grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
                    _grid.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Pixel);
                }

                // The chromatogram service is called only when the model has a parent application,
                // and gets the region, application id, detector id and show flag.
                var parentApp = AnalyzerContext.GetParentApplication(this.Model);
                if (parentApp != null)
                {
                    ServiceManager.GetChromatogramService().ShowSingleChromatogram(
                        this.RegionManager.Regions["IntEventListChromatogramRegion"],
                        parentApp.Id, this.Model.DetectorId, show);
                }
            }
        }
        #endregion

        #region Subscribe and Unsubscribe
        /// <summary>
        /// Makes three subscriptions that UnsubscribeEvents undoes. Removing a new delegate works
        /// because delegates built from the same method on the same instance compare equal.
        /// </summary>
        private void SubscribeEvents()
        {
            // Subscribe Events
            this.IntEventCollectionViewSource.View.CurrentChanged
                += new EventHandler(OnCurrentIntEventChanged);
            _appSettingsService.PropertyChanged
                += new PropertyChangedEventHandler(OnAppSettingsPropertyChanged);

            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Subscribe(
             this.OnMethodSaveStarted);
        }

        private void UnsubscribeEvents()
        {
            // Unsubscribe Events
            this.IntEventCollectionViewSource.View.CurrentChanged
                -= new EventHandler(OnCurrentIntEventChanged);
            _appSettingsService.PropertyChanged
                -= new PropertyChangedEventHandler(OnAppSettingsPropertyChanged);

            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Unsubscribe(
               this.OnMethodSaveStarted);

        }

        /// <summary>
        /// Hooks the current model's PropertyChanged and its list's ListChanged. This must always
        /// pair with UnsubscribeModelEvents on the same model, as the Model setter and Dispose do.
        /// </summary>
        private void SubscribeModelEvents()
        {
            if (_model != null)
            {
                _model.PropertyChanged
                    += new PropertyChangedEventHandler(OnModelPropertyChanged);
                _model.IntEventList.ListChanged 
                    += new ListChangedEventHandler(OnIntEventListChanged);
            }
        }

        private void UnsubscribeModelEvents()
        {
            if (_model != null)
            {
                _model.PropertyChanged
                    -= new PropertyChangedEventHandler(OnModelPropertyChanged);
                _model.IntEventList.ListChanged
                    -= new ListChangedEventHandler(OnIntEventListChanged);
            }
        }
        #endregion

        /// <summary>
        /// Deletes the current row's event through the model; the ItemDeleted handler then drops
        /// the wrapper, so the collection is never edited directly here.
        /// </summary>
        private void DeleteSelectedIntEvent()
        {
            IntEventVm intEventVm = this.IntEventCollectionViewSource.View.CurrentItem
                as IntEventVm;
            if (intEventVm != null)
            {
                // The position is saved before removal so the row that moves into it can be
                // selected next.
                int currentIndex = this.IntEventCollectionViewSource.View.CurrentPosition;

                _model.IntEventList.RemoveWithoutUndo(intEventVm.Model);
                // Pending UI work runs before the current item is read, so the view reflects the
                // removal.
                UiHelper.DoEvents();

                if (this.IntEventCollectionViewSource.View.CurrentItem == null)
                {
                    // Example: with three rows and the first deleted, two remain and position 0
                    // now holds the former second row. If the last of three is deleted, position 2
                    // no longer exists, so the first or last row is chosen depending on whether
                    // the cursor sits before the first row or after the last.
                    if (_intEventVmList.Count > currentIndex)
                    {
                        this.IntEventCollectionViewSource.View.
                            MoveCurrentToPosition(currentIndex);
                    }
                    else
                    {
                        if (_intEventVmList.Count > 0)
                        {
                            if (this.IntEventCollectionViewSource.View.IsCurrentBeforeFirst)
                            {
                                this.IntEventCollectionViewSource.View.MoveCurrentToFirst();
                            }
                            else if (this.IntEventCollectionViewSource.View.IsCurrentAfterLast)
                            {
                                this.IntEventCollectionViewSource.View.MoveCurrentToLast();
                            }
                        }
                    }
                }
            }
        }

        #region IDataErrorInfo member
        /// <summary>
        /// Returns the model's overall error, or null when no model is set.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                string strError = null;
                if (this.Model != null)
                {
                    strError = ((IDataErrorInfo)this.Model).Error;
                }
                return strError;
            }
        }

        /// <summary>
        /// Forwards per-property validation to the model, so the grid shows the model's messages;
        /// returns null without a model.
        /// </summary>
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string strError = null;
                if (this.Model != null)
                {
                    strError = ((IDataErrorInfo)this.Model)[propertyName];
                }
                return strError;
            }
        }
        #endregion
    }
}
