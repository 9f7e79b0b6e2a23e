/*
 * Lists the detector events of the current cycle in a data grid, with one DetectorEventVm per
 * event, and keeps that list in step with the cycle's DetectorEventList through its ListChanged
 * events. When the Model cycle or the selected train changes, RefreshView rebuilds the list,
 * filtered by the train's detector elements, and shows the cycle graph again. A checkbox and a
 * splitter double-click toggle the graph, and while it is shown each move of the grid's current
 * item publishes CurrentCycleEventChanged. Subscriptions made in the constructor and in
 * OnModelChanged are removed in Dispose, and a method-save event commits any edit still open in
 * the grid.
 */
namespace Siemens.MelveTra.GC.CycleEventsModule.Views
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Xceed.Wpf.DataGrid;
    using Microsoft.Practices.Composite.Regions;
    using System.ComponentModel;
    using System.Windows.Controls;
    using Siemens.MelveTra.GC.GcModel;
    using Siemens.MelveTra.GC.CycleEventsModule.ViewModels;
    using System.Collections.ObjectModel;
    using Common;

    /// <summary>
    /// Interaction logic for DetectorEventListView.xaml
    /// </summary>
    public partial class DetectorEventListView : CycleEventListViewBase<DetectorEventVm>
    {
        /// <summary>
        /// Holds the bound voltage unit subtitle; it is empty only until the constructor calls
        /// RefreshVoltageUnitSubtitle.
        /// </summary>
        private string _voltageUnitSubtitle = string.Empty;

        #region Constructor

        public DetectorEventListView()
        {
            this.InitializeComponent();
            // The view is its own DataContext, so XAML bindings resolve against properties of this
            // class such as VoltageUnitSubtitle.
            this.DataContext = this;
            // This handler and the save-event subscription below are both detached again in
            // Dispose.
            CycleEventCollectionViewSource.View.CurrentChanged += OnCurrentCycleEventChanged;
            Common.ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Subscribe(OnMethodSaveStarted);

            RefreshVoltageUnitSubtitle();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Finds the view model that wraps this exact model instance and makes it current, which
        /// also raises OnCurrentCycleEventChanged. Nothing happens if the source is not an
        /// ObservableCollection of DetectorEventVm or no wrapper matches, for example when the
        /// train filter left that event out.
        /// </summary>
        public void Select(DetectorEvent de)
        {
            ObservableCollection<DetectorEventVm> peakList = CycleEventCollectionViewSource.Source as ObservableCollection<DetectorEventVm>;
            if(peakList != null)
            {
                DetectorEventVm peakVm = peakList.Where(p => p.Model == de).FirstOrDefault();
                if(peakVm != null)
                {
                    CycleEventCollectionViewSource.View.MoveCurrentTo(peakVm);
                }
            }
        }
        #endregion Public Methods

        #region Public Properties

        public string VoltageUnitSubtitle
        {
            get
            {
                return _voltageUnitSubtitle;
            }
            set
            {
                // Notifies bindings only on a real change, so assigning the same string raises no
                // PropertyChanged.
                if (_voltageUnitSubtitle != value)
                {
                    _voltageUnitSubtitle = value;
                    OnPropertyChanged("VoltageUnitSubtitle");
                }
            }
        }

        #endregion Public Properties

        #region Event Handling

        /// <summary>
        /// Moves the ListChanged subscription from the old cycle to the new one, so only one
        /// cycle's list updates _eventVmList. The view is then rebuilt even for a null cycle, which
        /// leaves the list empty.
        /// </summary>
        protected override void OnModelChanged(Cycle oldValue, Cycle newValue)
        {
            base.OnModelChanged(oldValue, newValue);

            if(oldValue != null)
            {
                oldValue.DetectorEventList.ListChanged -= OnEventListChanged;
            }
            
            if (newValue != null)
            {
                newValue.DetectorEventList.ListChanged += OnEventListChanged;
            }

            RefreshView(newValue);
        }

        /// <summary>
        /// Only a VoltageUnit change rebuilds the subtitle; the base handler still runs for every
        /// property.
        /// </summary>
        protected override void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "VoltageUnit")
            {
                RefreshVoltageUnitSubtitle();
            }

            base.OnAppSettingsPropertyChanged(sender, e);
        }

        /// <summary>
        /// A different selected train changes which events pass the filter, so the whole list and
        /// graph are rebuilt.
        /// </summary>
        protected override void OnTrainFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTrainId")
            {
                RefreshView(this.Model);
            }

            base.OnTrainFilterPropertyChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            CycleEventCollectionViewSource.View.CurrentChanged -= OnCurrentCycleEventChanged;

            if (Model != null)
            {
                Model.DetectorEventList.ListChanged -= OnEventListChanged;
            }

            // After the subscriptions are removed, every view in the CycleGraphRegion is disposed
            // through the navigation service.
            IRegion cycleGraphRegion = RegionManager.Regions["CycleGraphRegion"];

            // Dispose cycle graph region
            var appNavService = Common.ServiceManager.GetAppNavService();
            appNavService.DisposeAllRegionViews(cycleGraphRegion);

            Common.ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Unsubscribe(OnMethodSaveStarted);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Added items are wrapped from NewIndex and appended at the end of _eventVmList, without
        /// the train filter that RefreshEventVmList applies. Changed items only republish
        /// CycleEventChanged. Other change types, such as Reset, are ignored.
        /// </summary>
        private void OnEventListChanged(object sender, ListChangedEventArgs e)
        {
            var detectorEventList = sender as DetectorEventList;
            DetectorEvent de = null;

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    de = detectorEventList[e.NewIndex];
                    _eventVmList.Add(new DetectorEventVm(de));
                    break;
                case ListChangedType.ItemChanged:
                    de = detectorEventList[e.NewIndex];                    
                    Common.ExtensionServices.PublishEvent(de, EventNames.CycleEventChanged);
                    break;
                case ListChangedType.ItemDeleted:
                    bool isFound = false;
                    // A deleted item can no longer be read at its index, so each pass removes one
                    // view model whose model is gone from the list. The loop leaves through the
                    // break once no orphan remains, so several missing models are all removed.
                    while (!isFound)
                    {
                        var eventVm = _eventVmList.Where(p => !detectorEventList.Contains(p.Model)).FirstOrDefault();
                        if (eventVm != null)
                        {
                            _eventVmList.Remove(eventVm);
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Prints the detector event list.
        /// </summary>
        private void OnPrint(object sender, ExecutedRoutedEventArgs e)
        {
            _dataGrid.Print();
        }

        private void CanPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            // Printing is always allowed.
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows or hides the graph according to the checkbox. When the graph is shown, the current
        /// event is published at once, because OnCurrentCycleEventChanged only reacts to later
        /// moves.
        /// </summary>
        private void CycleGraph_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bool isChecked = (sender as CheckBox).IsChecked ?? false;
            bool showInLayout = true;
            string eventTitle = "Detector";
            string cntrolLable = "";
            bool showArtifacts = false;

            ShowCycleGraph(Model, isChecked, showInLayout, _grid, sender as CheckBox, eventTitle, cntrolLable, showArtifacts);

            if (isChecked)
            {
                var de = CycleEventCollectionViewSource.View.CurrentItem as DetectorEventVm;
                if (de != null && de.Model != null)
                {
                    ExtensionServices.PublishEvent(de.Model, EventNames.CurrentCycleEventChanged);
                }
            }
        }

        private void CycleGraphSplitter_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Unchecking the box first keeps it in step with the hidden graph.
            _cbCycleGraph.IsChecked = false;

            bool isChecked = false;
            bool showInLayout = true;
            bool showArtifacts = false;
            ShowCycleGraph(Model, isChecked, showInLayout, _grid, _cbCycleGraph, "", "", showArtifacts);
        }

        private void OnCurrentCycleEventChanged(object sender, EventArgs e)
        {
            // Publishes only while the graph checkbox is checked, so grid navigation costs nothing
            // while the graph is hidden.
            if (_cbCycleGraph.IsChecked ?? false)
            {
                DetectorEventVm detectorEventVm = CycleEventCollectionViewSource.View.CurrentItem as DetectorEventVm;
                if (detectorEventVm != null && detectorEventVm.Model != null)
                {
                    ExtensionServices.PublishEvent(detectorEventVm.Model, EventNames.CurrentCycleEventChanged);
                }
            }
        }

        /// <summary>
        /// Ends the edit.
        /// </summary>
        internal override void EndEdit()
        {
            if (_dataGrid.IsBeingEdited)
            {
                _dataGrid.EndEdit();
            }
        }

        /// <summary>
        /// Called after a save operation is executed on Method tree.
        /// </summary>
        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            // Acts only when the save is for the method that contains this view's cycle, matched
            // by both Id and ApplicationId, and only while a grid edit is open, so the value still
            // being typed is committed to the model.
            if (e.EventName == EventNames.MethodSaveStarted)
            {
                Method method = AnalyzerContext.GetParentMethod(this.Model);
                if (method != null && method.Id == e.EventInfo.SourceId && method.ApplicationId == e.EventInfo.ApplicationId && this._dataGrid != null && this._dataGrid.IsBeingEdited)
                {
                    this._dataGrid.EndEdit();
                }
            }
        }
        #endregion Event Handling

        #region Private Methods

        private void RefreshView(Cycle cycle)
        {
            RefreshEventVmList(cycle);
            bool isChecked = _cbCycleGraph.IsChecked ?? false;
            bool showArtifacts = true;
            // Rebuilding keeps the checkbox state and passes showArtifacts as true, while the
            // click and splitter handlers pass false.
            ShowCycleGraph(cycle, isChecked, true, _grid, _cbCycleGraph, "Detector", "", showArtifacts);
        }

        /// <summary>
        /// Always clears first; for a non-null cycle it looks up the train whose Id equals
        /// SelectedTrainId in the parent application. If that train exists, only events whose Id
        /// matches one of its Detector elements are kept, for example three events where the train
        /// has elements for two give two rows. If no train matches, every event is listed.
        /// </summary>
        private void RefreshEventVmList(Cycle cycle)
        {
            _eventVmList.Clear();
            if (cycle != null)
            {
                GcApplication app = AnalyzerContext.GetParentApplication(cycle);
                Train train = app.TrainList.Where(p => p.Id == _trainFilterService.SelectedTrainId).FirstOrDefault();
                foreach (var detectorEvent in cycle.DetectorEventList)
                {
                    //check if this detector event is for selected train
                    if (train != null)
                    {
                        var detectorElement = train.GetElement(TrainElementType.Detector, detectorEvent.Id);
                        if (detectorElement == null)
                            continue;
                    }

                    var eventVm = new DetectorEventVm(detectorEvent);
                    _eventVmList.Add(eventVm);
                }
            }
        }

        private void RefreshVoltageUnitSubtitle()
        {
            // Wraps the display string of the VoltageUnit setting in parentheses, so a unit string
            // X becomes "(X)".
            VoltageUnitSubtitle = string.Format("({0})", (EnumValueStringConversion.EnumValueToString(_appSettingsService.VoltageUnit)));
        }
        #endregion Private Methods
    }
}
