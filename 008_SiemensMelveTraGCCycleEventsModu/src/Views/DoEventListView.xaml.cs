/*
 * Shows the digital-output events of a cycle, filtered by the selected train, and keeps a
 * view-model list in step with the cycle's DoEventList. Model changes and train-filter changes
 * both go through RefreshView, which rebuilds the event view models and the list of usable
 * outputs, then reapplies the cycle-graph state. List notifications from the model add or remove
 * view models one at a time, and add, change, delete and selection changes are published as
 * events. The save-event subscription made in the constructor and the list handler attached in
 * OnModelChanged are both released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using Siemens.MelveTra.GC.GcModel;
using UiCommon;
using Microsoft.Practices.Composite.Regions;
using Siemens.MelveTra.GC.CycleEventsModule.ViewModels;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.CycleEventsModule.Views
{
    public partial class DoEventListView
    {
        #region ctor
        public DoEventListView()
        {
            InitializeComponent();
            // Bindings resolve against the view itself, so the XAML can reach AppDoList and the
            // collection view source through this instance.
            DataContext = this;

            // Selection changes are forwarded to the cycle graph only while it is shown; see
            // OnCurrentCycleEventChanged.
            CycleEventCollectionViewSource.View.CurrentChanged += OnCurrentCycleEventChanged;
            // Paired with the Unsubscribe in Dispose; without it the event service would keep
            // calling into a disposed view.
            ServiceManager.EventService
                .GetEvent<GenericEvent<ObjectSaveInfo>>().Subscribe(OnMethodSaveStarted);
        }
        #endregion

        #region methods

        /// <summary>
        /// Matches the view model by reference to its DoEvent. Nothing happens if the source is not
        /// an ObservableCollection or if the event was hidden by the train filter.
        /// </summary>
        public void Select(DoEvent de)
        {
            var eventList = CycleEventCollectionViewSource.Source as ObservableCollection<DoEventVm>;
            if (eventList == null) return;

            var vm = eventList.FirstOrDefault(p => p.Model == de);
            if (vm != null)
            {
                CycleEventCollectionViewSource.View.MoveCurrentTo(vm);
            }
        }

        #endregion

        /// <summary>
        /// Outputs of the parent application that pass the train filter. RefreshAppDoList clears
        /// and refills this list in place and then raises PropertyChanged, because a plain List
        /// gives no change notice.
        /// </summary>
        public List<AppDo> AppDoList
        {
            get { return _appDoList; }
        }
        private List<AppDo> _appDoList = new List<AppDo>();


        #region overrides
        /// <summary>
        /// The handler moves from the old cycle's list to the new one, so only the shown cycle
        /// reaches OnEventListChanged. A null new cycle leaves both lists empty after the refresh.
        /// </summary>
        protected override void OnModelChanged(Cycle oldValue, Cycle newValue)
        {
            base.OnModelChanged(oldValue, newValue);
            if (oldValue != null)
            {
                oldValue.DoEventList.ListChanged -= OnEventListChanged;
            }
            if (newValue != null)
            {
                newValue.DoEventList.ListChanged += OnEventListChanged;
            }
            RefreshView(newValue);
        }

        protected override void OnTrainFilterPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Other filter properties do not rebuild the lists; they go only to the base handler.
            if (e.PropertyName == "SelectedTrainId")
            {
                RefreshView(Model);
            }
            base.OnTrainFilterPropertyChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (Model != null)
            {
                Model.DoEventList.ListChanged -= OnEventListChanged;
            }

            // Views placed in the cycle-graph region by ShowCycleGraph are disposed here together
            // with this view.
            IRegion region = RegionManager.Regions["CycleGraphRegion"];
            IAppNavService nav = ServiceManager.GetAppNavService();
            nav.DisposeAllRegionViews(region);
            
            ServiceManager.EventService
                .GetEvent<GenericEvent<ObjectSaveInfo>>().Unsubscribe(OnMethodSaveStarted);

            base.Dispose(disposing);
        }

        #endregion


        #region event handlers

        /// <summary>
        /// Keeps the view-model list in step with the model list without a full rebuild. An added
        /// event is wrapped without the train check that RefreshEventVmList applies.
        /// </summary>
        private void OnEventListChanged(Object sender, ListChangedEventArgs e)
        {
            var eventList = sender as DoEventList;
            DoEvent newEvent = null;

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    newEvent = eventList[e.NewIndex];
                    _eventVmList.Add(new DoEventVm(newEvent));
                    break;

                case ListChangedType.ItemChanged:
                    newEvent = eventList[e.NewIndex];
                    // A changed item gets no new view model; the change is only published for
                    // other listeners.
                    ExtensionServices.PublishEvent(newEvent, EventNames.CycleEventChanged);
                    break;

                case ListChangedType.ItemDeleted:
                    // NewIndex no longer points at the removed item, so each pass removes one view
                    // model whose event is gone from the list. The loop ends when none is left,
                    // which also clears several stale entries at once.
                    while (true)
                    {
                        var vm = _eventVmList.FirstOrDefault(p => !eventList.Contains(p.Model));
                        if (vm != null)
                        {
                            _eventVmList.Remove(vm);
                        }
                        else break;
                    }
                    break;

                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorChanged:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.Reset:
                case ListChangedType.ItemMoved:
                default:
                    break;
            }
        }


        private void OnSelectActivationMode(object sender, RoutedEventArgs e)
        {
            // The button sits inside a grid row; the grid's current item is taken as that row's
            // view model.
            var dataGrid = UiHelper.FindVisualParent<DataGridControl>(sender as Button);
            var vm = dataGrid.CurrentItem as DoEventVm;

            var dlg = new ActivationModeDlg();
            dlg.Owner = Application.Current.MainWindow;
            dlg.ActivationMode = vm.Model.ActivationMode;

            var b = dlg.ShowDialog();
            // ShowDialog returns bool?, and only an explicit true writes the chosen mode back to
            // the event.
            if (b == true && b.HasValue == true)
            {
                vm.Model.ActivationMode = dlg.ActivationMode;
            }
        }

        private void OnPrint(object sender, ExecutedRoutedEventArgs e)
        {
            _dataGrid.Print();
        }

        private void CanPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // When no output passes the filter there is nothing to bind a new event to, so no
            // event is added.
            if (AppDoList.Count < 1)
            {
                return;
            }
            // copy last entry (or, if no entry available: create a suitable instance)
            DoEvent newDoEvent = null;
            // Copying the last event whose output passes the filter keeps its settings for the new
            // row; with no such event, a fresh event is bound to the first output that passes the filter.
            var existingDo = Model.DoEventList.LastOrDefault(p => AppDoList.Any(d => d.Id == p.Id));
            if (existingDo != null)
            {
                newDoEvent = existingDo.NewClone();
            }
            else
            {
                newDoEvent = DoEvent.NewDoEvent();
                newDoEvent.Id = AppDoList[0].Id;
            }
            // Adding raises ItemAdded, and OnEventListChanged then wraps the event. That is why
            // the collection can hold the new view model a few lines later.
            Model.DoEventList.Add(newDoEvent);
            ExtensionServices.PublishEvent(newDoEvent, EventNames.CycleEventAdded);
            var collection = CycleEventCollectionViewSource.Source as ObservableCollection<DoEventVm>;
            if (collection != null)
            {
                // Selects the new row only when its view model exists in the source collection.
                if (collection.Any(p => p.Model == newDoEvent))
                {
                    CycleEventCollectionViewSource.View.MoveCurrentTo(collection.First(p => p.Model == newDoEvent));
                }
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            var vm = CycleEventCollectionViewSource.View.CurrentItem as DoEventVm;
            if (vm != null)
            {
                // Removing raises ItemDeleted, which prunes the matching view model. The event is
                // published after it has left the list.
                Model.DoEventList.RemoveWithoutUndo(vm.Model);
                ExtensionServices.PublishEvent(vm.Model, EventNames.CycleEventDeleted);
            }
        }

        private void CycleGraph_Click(Object sender, RoutedEventArgs e)
        {
            var cbx = sender as CheckBox;

            // An unchecked or indeterminate box both hide the graph.
            bool showCycleGraph = (cbx.IsChecked.GetValueOrDefault()) && (cbx.IsChecked.HasValue);
            bool moveToLastApplicableMe = true;

            string myItemPrefilter = "Valve/DO";
            string filterWaveLength = "";
            bool filterNonReferenceDetector = false;

            ShowCycleGraph(Model, showCycleGraph, moveToLastApplicableMe,
                _grid, cbx, myItemPrefilter, filterWaveLength, filterNonReferenceDetector);
            // when opening CycleGraphView: manually notify the current item (if not null)
            if (showCycleGraph)
            {
                // Opening the graph changes no selection, so the current event is pushed to it
                // explicitly here.
                var doEventVm = CycleEventCollectionViewSource.View.CurrentItem as DoEventVm;
                if (doEventVm != null && doEventVm.Model != null)
                {
                    ExtensionServices.PublishEvent(doEventVm.Model, EventNames.CurrentCycleEventChanged);
                }
            }
        }

        private void CycleGraphSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the splitter closes the graph and clears the checkbox, so the two
            // stay consistent.
            _cbCycleGraph.IsChecked = false;
            bool showCycleGraph = false;
            bool moveToLastApplicableMe = true;
            bool adjustToParent = false;

            ShowCycleGraph(Model, showCycleGraph, moveToLastApplicableMe,
            _grid, _cbCycleGraph, "", "", adjustToParent);
        }

        private void OnCurrentCycleEventChanged(Object sender, EventArgs e)
        {
            // if the cycle graph is shown: forward the new current item to the business model

            if (_cbCycleGraph.IsChecked == true)
            {
                var doEventVm = CycleEventCollectionViewSource.View.CurrentItem as DoEventVm;
                if (doEventVm != null && doEventVm.Model != null)
                {
                    ExtensionServices.PublishEvent(doEventVm.Model, EventNames.CurrentCycleEventChanged);
                }
            }
        }

        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            if (e.EventName == EventNames.MethodSaveStarted)
            {
                var method = AnalyzerContext.GetParentMethod(Model);
                // Reacts only when the method being saved is the one that owns this cycle, matched
                // by both Id and ApplicationId. Open grid edits are then committed, so the saved
                // model includes them.
                if (method != null && method.Id == e.EventInfo.SourceId && method.ApplicationId == e.EventInfo.ApplicationId)
                {
                    if (_dataGrid != null && _dataGrid.IsBeingEdited)
                    {
                        _dataGrid.EndEdit();
                    }
                }
            }
        }
        #endregion



        #region helpers
        private void RefreshView(Cycle cycle)
        {
            // Both lists are rebuilt before the graph is redrawn in the checkbox's current state.
            RefreshEventVmList(cycle);
            RefreshAppDoList(cycle);

            var nameDecisionElement = "Valve/DO";
            var nameDetectorUnit = "";
            var wasGraphVisible = true;

            ShowCycleGraph(cycle, _cbCycleGraph.IsChecked == true, true,
                _grid, _cbCycleGraph, nameDecisionElement, nameDetectorUnit, wasGraphVisible);
        }

        private void RefreshEventVmList(Cycle cycle)
        {
            _eventVmList.Clear();

            if (cycle != null)
            {
                var application = AnalyzerContext.GetParentApplication(cycle);
                // If no train matches SelectedTrainId, train is null and every event in the cycle
                // is shown unfiltered.
                var train = application.TrainList.FirstOrDefault(p => p.Id == _trainFilterService.SelectedTrainId);

                foreach (var e in cycle.DoEventList)
                {
                    if (train != null)
                    {
                        // With a train selected, an event is kept only when that train has a
                        // digital-output element with the event's Id.
                        var element = train.GetElement(TrainElementType.DigitalOutput, e.Id);
                        if (element == null) continue;
                    }
                    var vm = new DoEventVm(e);
                    _eventVmList.Add(vm);
                }
            }
        }

        private void RefreshAppDoList(Cycle cycle)
        {
            AppDoList.Clear();

            if (cycle != null)
            {
                // The application is found by ancestor lookup here, not through AnalyzerContext. A
                // cycle without a GcApplication ancestor would throw on the next line.
                var application = cycle.GetAncestor(typeof(GcApplication)) as GcApplication;
                var train = application.TrainList.FirstOrDefault(p => p.Id == _trainFilterService.SelectedTrainId);

                foreach (var doItem in application.DoList)
                {
                    if (train != null)
                    {
                        var element = train.GetElement(TrainElementType.DigitalOutput, doItem.Id);
                        if (element == null) continue;
                    }
                    AppDoList.Add(doItem);
                }
            }
            OnPropertyChanged("AppDoList");
        }

        /// <summary>
        /// Commits an open grid edit when asked from outside; it does nothing if no edit is in
        /// progress.
        /// </summary>
        internal override void EndEdit()
        {
            if (_dataGrid.IsBeingEdited)
            {
                _dataGrid.EndEdit();
            }
        }

        #endregion


    }
}
