/*
 * Shows, in a data grid, the temperature or pressure cycle events of one controller within a cycle
 * model, each wrapped in a view model kept in an observable list. Setting ControllerId or changing
 * Model rebuilds that list, the title, the unit subtitles, the help keyword and the cycle graph.
 * ListChanged notifications from the cycle keep the view models in step, ignoring events whose Id
 * differs from ControllerId. Item edits are deferred: the handler records the latest changed
 * event, and a 500 ms dispatcher timer later recalculates start and stop times and publishes a
 * change. Dispose stops the timer and drops the list, save and graph-region hooks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.CycleEventsModule.ViewModels;
using Siemens.MelveTra.GC.GcModel;
using Microsoft.Practices.Composite.Regions;
using System.Collections.Generic;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.Collections.ObjectModel;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.CycleEventsModule.Views
{
    /// <summary>
    /// Interaction logic for TempPressEventListView.xaml
    /// </summary>
    public partial class TempPressEventListView : CycleEventListViewBase<TempPressEventVm>
    {
        public TempPressEventListView()
        {
            InitializeComponent();
            DataContext = this;
            // Selection changes in the grid are forwarded to the cycle graph through
            // OnCurrentCycleEventChanged, but only while the graph check box is checked.
            CycleEventCollectionViewSource.View.CurrentChanged += OnCurrentCycleEventChanged;
            // Listens for method save notifications so that an unfinished grid edit is committed
            // before this view's method is saved.
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>()
                .Subscribe(OnMethodSaveStarted);
            // A 500 ms interval means several item edits within half a second lead to only one
            // recalculation, done for the last event edited.
            _eventThrottleTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _eventThrottleTimer.Tick += OnEventThrottleTimerTick;
            _eventThrottleTimer.Start();
        }

        /// <summary>
        /// Matches by reference against the wrapped models; nothing happens if the source is not an
        /// ObservableCollection of these view models or if no view model wraps tpe.
        /// </summary>
        public void Select(TempPressEvent tpe)
        {
            var source = CycleEventCollectionViewSource.Source as ObservableCollection<TempPressEventVm>;
            if (source != null)
            {
                var evt = source.FirstOrDefault(p => p.Model == tpe);
                if (evt != null)
                {
                    CycleEventCollectionViewSource.View.MoveCurrentTo(evt);
                }
            }
        }

        /// <summary>
        /// Minus one means no controller is chosen, and the refresh helpers then produce an empty
        /// list and leave the title unchanged.
        /// </summary>
        public int ControllerId
        {
            get
            {
                return _controllerId;
            }

            set
            {
                if (_controllerId != value)
                {
                    _controllerId = value;
                    // The view-model list is rebuilt before the collection view source is
                    // refreshed, so the refreshed view sees this controller's events.
                    RefreshEventVmList(Model);
                    RefreshViewTitle(Model);
                    RefreshTempPressUnitSubtitle(Model);
                    RefreshCollectionViewSource();
                    string unitDescription = string.Empty;
                    string controllerName = string.Empty;
                    var app = AnalyzerContext.GetParentApplication(Model);
                    if (app != null)
                    {
                        // The temperature list is checked first, so an Id found in both lists is
                        // treated as a temperature controller; if it is in neither, the graph gets
                        // empty unit and name strings.
                        if (app.TemperatureControllerList.Any(p => p.Id == ControllerId))
                        {
                            unitDescription = "Temperature";
                            controllerName = app.TemperatureControllerList.FirstOrDefault(p => p.Id == ControllerId).Name;
                        }
                        else if (app.PressureControllerList.Any(p => p.Id == ControllerId))
                        {
                            unitDescription = "Pressure";
                            controllerName = app.PressureControllerList.FirstOrDefault(p => p.Id == ControllerId).Name;
                        }
                    }
                    ShowCycleGraph(Model, _cbCycleGraph.IsChecked ?? false, true, _grid, _cbCycleGraph, unitDescription, controllerName, true);
                    // An empty property name tells WPF bindings that every property of this object
                    // may have changed.
                    OnPropertyChanged(string.Empty);
                }
            }
        }

        public string ViewTitle
        {
            get
            {
                return _viewTitle;
            }

            set
            {
                if (_viewTitle != value)
                {
                    _viewTitle = value;
                    OnPropertyChanged("ViewTitle");
                }
            }
        }

        public string TempPressUnitSubtitle
        {
            get
            {
                return _tempPressUnitSubtitle;
            }

            set
            {
                if (_tempPressUnitSubtitle != value)
                {
                    _tempPressUnitSubtitle = value;
                    OnPropertyChanged("TempPressUnitSubtitle");
                }
            }
        }

        public string RampUnitSubtitle
        {
            get
            {
                return _rampUnitSubtitle;
            }

            set
            {
                if (_rampUnitSubtitle != value)
                {
                    _rampUnitSubtitle = value;
                    OnPropertyChanged("RampUnitSubtitle");
                }
            }
        }

        /// <summary>
        /// Passed to the start/stop time recalculation; clicking a read-only StopTime cell sets it
        /// false, and clicking a read-only duration or ramp cell sets it back to true.
        /// </summary>
        public bool StopTimeReadOnly
        {
            get
            {
                return _stopTimeReadOnly;
            }

            set
            {
                if (_stopTimeReadOnly != value)
                {
                    _stopTimeReadOnly = value;
                    OnPropertyChanged("StopTimeReadOnly");
                }
            }
        }

        /// <summary>
        /// Chosen by EvaluateHelpProviderKeyword from the first listed event's type each time the
        /// view-model list is rebuilt.
        /// </summary>
        public string HelpProviderKeyword
        {
            get
            {
                return _helpProviderKeyword;
            }

            set
            {
                if (_helpProviderKeyword != value)
                {
                    _helpProviderKeyword = value;
                    OnPropertyChanged("HelpProviderKeyword");
                }
            }
        }

        /// <summary>
        /// The ListChanged handler moves from the old cycle to the new one, so edits to a cycle
        /// that is no longer shown do not reach this view.
        /// </summary>
        protected override void OnModelChanged(Cycle oldValue, Cycle newValue)
        {
            base.OnModelChanged(oldValue, newValue);

            if (oldValue != null)
            {
                oldValue.TempPressEventList.ListChanged -= OnEventListChanged;
            }

            if (newValue != null)
            {
                newValue.TempPressEventList.ListChanged += OnEventListChanged;
            }

            RefreshViewTitle(newValue);
            RefreshEventVmList(newValue);
            RefreshTempPressUnitSubtitle(newValue);
            string unitDescription = string.Empty;
            string controllerName = string.Empty;
            var app = AnalyzerContext.GetParentApplication(newValue);
            if (app != null)
            {
                if (app.TemperatureControllerList.Any(p => p.Id == ControllerId))
                {
                    unitDescription = "Temperature";
                    controllerName = app.TemperatureControllerList.FirstOrDefault(p => p.Id == ControllerId).Name;
                }
                else if (app.PressureControllerList.Any(p => p.Id == ControllerId))
                {
                    unitDescription = "Pressure";
                    controllerName = app.PressureControllerList.FirstOrDefault(p => p.Id == ControllerId).Name;
                }
            }
            ShowCycleGraph(newValue, _cbCycleGraph.IsChecked ?? false, true, _grid, _cbCycleGraph, unitDescription, controllerName, true);
        }

        /// <summary>
        /// Only the two unit settings affect the subtitles; every setting change is still passed on
        /// to the base class.
        /// </summary>
        protected override void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "TemperatureUnit":
                case "PressureUnit":
                    RefreshTempPressUnitSubtitle(Model);
                    break;
                default:
                    break;
            }
            base.OnAppSettingsPropertyChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is stopped first so that no deferred recalculation runs while the view is
            // being torn down.
            _eventThrottleTimer.Stop();
            _eventThrottleTimer.Tick -= OnEventThrottleTimerTick;
            //Stop listening to changes of the event list
            if (Model != null)
            {
                Model.TempPressEventList.ListChanged -= OnEventListChanged;
            }
            //Remove the opened views in cycle graph region
            var cycleGraphReg = RegionManager.Regions["CycleGraphRegion"];
            // Every view opened in the cycle graph region is disposed along with this list.
            var appNavSrv = ServiceManager.GetAppNavService();
            appNavSrv.DisposeAllRegionViews(cycleGraphReg);
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>()
                .Unsubscribe(OnMethodSaveStarted);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Mirrors changes of the cycle's shared event list into the view models of the current
        /// controller.
        /// </summary>
        private void OnEventListChanged(object sender, ListChangedEventArgs e)
        {
            var eventList = sender as TempPressEventList;
            // Deleted items are no longer in the list, so NewIndex cannot be used to read their
            // Id; deletions skip this filter and are handled by comparing lists instead.
            if(e.ListChangedType != ListChangedType.ItemDeleted && e.NewIndex >= 0)
            {
                if(eventList[e.NewIndex].Id != _controllerId)
                {
                    //Event of another controller
                    return;
                }
            }
            TempPressEvent item = null;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // New view models are appended at the end, whatever position the event was
                    // inserted at in the model list.
                    item = eventList[e.NewIndex];
                    _eventVmList.Add(new TempPressEventVm(item));
                    break;
                case ListChangedType.ItemChanged:
                    // Handling is deferred to the timer, which keeps only the most recent changed
                    // event and overwrites any earlier one.
                    _listItemChanged = true;
                    _mostRecentChangedCycleEvent = eventList[e.NewIndex];
                    break;
                case ListChangedType.ItemDeleted:
                    bool exitLoop = false;
                    //Remove every view model whose event is no longer in the list
                    while (!exitLoop)
                    {
                        // Each pass removes one view model whose model is no longer in the list,
                        // and the loop repeats until none is left. For example, if two events are
                        // removed before this runs, two passes remove them and a third ends the
                        // loop.
                        var removedItem = _eventVmList.FirstOrDefault(p => !eventList.Contains(p.Model));
                        if (removedItem != null)
                        {
                            _eventVmList.Remove(removedItem);
                        }
                        else
                        {
                            exitLoop = true;
                        }
                    }
                    break;
                // Moves, resets and other change types are ignored here.
                default:
                    break;
            }
        }
        private void OnEventThrottleTimerTick(object sender, EventArgs e)
        {
            if(_listItemChanged)
            {
                var eventList = Model.TempPressEventList;
                // The handler is detached while the recalculation runs, so item changes it causes
                // do not set the flag again and start another round on the next tick.
                eventList.ListChanged -= OnEventListChanged;
                // Recalculates the start and stop times from the changed event's Id and type,
                // honouring StopTimeReadOnly.
                eventList.RecalculatStartStopTime(_mostRecentChangedCycleEvent.Id, _mostRecentChangedCycleEvent.EventType, StopTimeReadOnly);
                _mostRecentChangedCycleEvent.PublishEvent(EventNames.CycleEventChanged);
                eventList.ListChanged += OnEventListChanged;
                _listItemChanged = false;
                _mostRecentChangedCycleEvent = null;
            }
        }

        #region UI event handlers
        /// <summary>
        /// Blocks deactivating an event when it is this controller's first active event and the
        /// next active event is a ramp.
        /// </summary>
        private void DataCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var cell = e.Source as DataCell;
            if(cell != null)
            {
                if(cell.FieldName == "Model.Use")
                {
                    var tpe = ((cell.ParentRow.DataContext as TempPressEventVm).Model);
                    // Holds this controller's active events in list order. Since the clicked event
                    // must be first in this list, the check only applies when its Use is currently
                    // set.
                    var activeEvents = Model.TempPressEventList.Where(p => p.Id == tpe.Id && p.Use).ToList();
                    //If this is the trigger/first event and the next event it is active is a ramp, it can not be changed to not active
                    if(activeEvents.Count > 1 && activeEvents[0] == tpe && activeEvents[1].Function == FunctionType.Ramp)
                    {
                        MessageBox.Show("This event must be active because the next event is a ramp and it can not be the first active event");
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only clicks on read-only cells change StopTimeReadOnly; clicks on editable cells do
        /// nothing.
        /// </summary>
        private void DataCell_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var cell = e.Source as DataCell;
            if (cell != null && cell.ReadOnly)
            {
                if(cell.FieldName == "StopTime")
                {
                    StopTimeReadOnly = false;
                    return;
                }
                var eventFunction = ((cell.ParentRow.DataContext as TempPressEventVm).Model).Function;
                // && binds tighter than ||, so this reads as (Hold or Wait with the
                // HoldWaitDuration cell) or (Ramp with the Ramp cell).
                if((eventFunction == FunctionType.Hold || eventFunction == FunctionType.Wait) && cell.FieldName == "HoldWaitDuration" ||
                    eventFunction == FunctionType.Ramp && cell.FieldName == "Ramp")
                {
                    StopTimeReadOnly = true;
                    return;
                }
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

        /// <summary>
        /// A new event is cloned from this controller's last event, or built from scratch when the
        /// controller has none yet.
        /// </summary>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            TempPressEvent item = null;
            TempPressEvent eventToCloneFrom = null;
            var app = (GcApplication)Model.GetAncestor(typeof(GcApplication));
            if (Model.TempPressEventList.Any(p => p.Id == ControllerId))
            {
                eventToCloneFrom = Model.TempPressEventList.LastOrDefault(p => p.Id == ControllerId);
            }
            if (eventToCloneFrom != null)
            {
                item = eventToCloneFrom.NewClone();
            }
            else
            {
                // Any controller not in the temperature list gets a pressure event, including an
                // Id found in neither list.
                var methodType = MethodDataType.Temperature;
                if (app.TemperatureControllerList.Any(p => p.Id == ControllerId))
                {
                    methodType = MethodDataType.Temperature;
                }
                else
                {
                    methodType = MethodDataType.Pressure;
                }
                item = TempPressEvent.NewTempPressEvent(app.Id, ControllerId, methodType);
            }

            if (Model.TempPressEventList.Any(p => p.Id == ControllerId))
            {
                // The new event goes directly after this controller's last event in the shared
                // list, rather than at the end of the list.
                Model.TempPressEventList.Insert(Model.TempPressEventList.IndexOf(Model.TempPressEventList.Last(p => p.Id == ControllerId)) + 1, item);
            }
            else
            {
                Model.TempPressEventList.Add(item);
            }
            //Set start time of the new event based on the last event stop time
            if (eventToCloneFrom != null)
            {
                // These values are set after insertion, so the new event starts where the event it
                // was cloned from stops.
                item.StartTime = eventToCloneFrom.StopTime;
                //A wait event is cloned as a hold event
                item.Function = eventToCloneFrom.Function == FunctionType.Wait ? FunctionType.Hold : eventToCloneFrom.Function;
            }
            // Announces the new event to other listeners after its start time and function are
            // set.
            item.PublishEvent(EventNames.CycleEventAdded);

            //Move the current cycle to the new added cycle
            var evtVm = CycleEventCollectionViewSource.Source as ObservableCollection<TempPressEventVm>;
            // The ItemAdded handler has already added a view model for the new event, so selecting
            // it here puts the grid on the new row when the view source holds that view model.
            if (evtVm != null && evtVm.Any(p => p.Model == item))
            {
                CycleEventCollectionViewSource.View.MoveCurrentTo(evtVm.First(p => p.Model == item));
            }
        }

        /// <summary>
        /// Deletes the selected event unless doing so would leave a ramp as this controller's first
        /// active event.
        /// </summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            var eventVm = CycleEventCollectionViewSource.View.CurrentItem as TempPressEventVm;
            if (eventVm != null)
            {
                var activeEvents = Model.TempPressEventList.Where(p => p.Id == eventVm.Model.Id && p.Use).ToList();
                //If this is the trigger/first event and the next event it is active is a ramp, it can not be changed to not active
                if (activeEvents.Count > 1 && activeEvents[0] == eventVm.Model && activeEvents[1].Function == FunctionType.Ramp)
                {
                    MessageBox.Show("This event can not be deleted because the next event is a ramp and it can not be the first active event");
                    return;
                }
                // The matching view model is removed by the ItemDeleted branch of
                // OnEventListChanged, not here.
                Model.TempPressEventList.RemoveWithoutUndo(eventVm.Model);
                eventVm.Model.PublishEvent(EventNames.CycleEventDeleted);
            }
        }

        /// <summary>
        /// Shows or hides the cycle graph to match the check box, resolving the controller name and
        /// unit as the ControllerId setter does.
        /// </summary>
        private void CycleGraph_Click(object sender, RoutedEventArgs e)
        {
            var cbox = sender as CheckBox;
            string unitDescription = string.Empty;
            string controllerName = string.Empty;
            var app = AnalyzerContext.GetParentApplication(Model);
            if (app != null)
            {
                if (app.TemperatureControllerList.Any(p => p.Id == ControllerId))
                {
                    unitDescription = "Temperature";
                    controllerName = app.TemperatureControllerList.FirstOrDefault(p => p.Id == ControllerId).Name;
                }
                else if (app.PressureControllerList.Any(p => p.Id == ControllerId))
                {
                    unitDescription = "Pressure";
                    controllerName = app.PressureControllerList.FirstOrDefault(p => p.Id == ControllerId).Name;
                }
            }
            ShowCycleGraph(Model, cbox.IsChecked ?? false, true, _grid, cbox, unitDescription, controllerName, false);
            // After the graph is shown, the current event is published so the graph receives the
            // existing selection without waiting for a selection change.
            if (cbox.IsChecked == true)
            {
                var current = CycleEventCollectionViewSource.View.CurrentItem as TempPressEventVm;
                if (current != null && current.Model != null)
                {
                    current.Model.PublishEvent(EventNames.CurrentCycleEventChanged);
                }
            }
        }

        /// <summary>
        /// Double-clicking the splitter hides the graph and clears the check box so that the two
        /// stay consistent.
        /// </summary>
        private void CycleGraphSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _cbCycleGraph.IsChecked = false;
            ShowCycleGraph(Model, false, true, _grid, _cbCycleGraph, string.Empty, string.Empty, false);
        }

        private void OnCurrentCycleEventChanged(object sender, System.EventArgs e)
        {
            if(_cbCycleGraph.IsChecked == true)
            {
                var current = CycleEventCollectionViewSource.View.CurrentItem as TempPressEventVm;
                if (current != null && current.Model != null)
                {
                    current.Model.PublishEvent(EventNames.CurrentCycleEventChanged);
                }
            }
        }

        /// <summary>
        /// Reacts only when the save is for the method that owns this cycle, matched by both method
        /// Id and application Id.
        /// </summary>
        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            if (e.EventName == EventNames.MethodSaveStarted)
            {
                var method = AnalyzerContext.GetParentMethod(Model);
                if (method != null && method.Id == e.EventInfo.SourceId && method.ApplicationId == e.EventInfo.ApplicationId
                    && _dataGrid != null)
                {
                    // Committing the open edit puts the value being typed into the model before it
                    // is saved.
                    if (_dataGrid.IsBeingEdited)
                    {
                        _dataGrid.EndEdit();
                    }
                }
            }
        }

        #endregion UI event handlers

        #region private method
        /// <summary>
        /// Returns an empty list when the cycle is null or no controller is chosen, and the help
        /// keyword is then recomputed from that list.
        /// </summary>
        private void RefreshEventVmList(Cycle cycle)
        {
            _eventVmList.Clear();
            if (cycle != null && ControllerId != -1)
            {
                foreach (var evt in cycle.TempPressEventList)
                {
                    if (evt.Id == ControllerId)
                    {
                        var eventVm = new TempPressEventVm(evt);
                        _eventVmList.Add(eventVm);
                    }
                }
            }
            HelpProviderKeyword = EvaluateHelpProviderKeyword(_eventVmList);
        }

        /// <summary>
        /// Decides from the first event only and returns an empty keyword for an empty list or a
        /// type that is neither pressure nor temperature.
        /// </summary>
        private string EvaluateHelpProviderKeyword(ObservableCollection<TempPressEventVm> eventVmList)
        {
            if(eventVmList == null || eventVmList.Count == 0)
            {
                return string.Empty;
            }
            if(eventVmList.First().Model.EventType == MethodDataType.Pressure)
            {
                return PRESSURE_KEYWORD;
            }
            else if (eventVmList.First().Model.EventType == MethodDataType.Temperature)
            {
                return TEMPERATURE_KEYWORD;
            }
            return string.Empty;
        }

        /// <summary>
        /// When the controller is in neither list or the model is null, the previous title is kept
        /// rather than cleared.
        /// </summary>
        private void RefreshViewTitle(Cycle model)
        {
            if (model != null && ControllerId != -1)
            {
                var app = AnalyzerContext.GetParentApplication(model);
                if (app != null)
                {
                    if (app.TemperatureControllerList.Any(p => p.Id == ControllerId))
                    {
                        ViewTitle = "Temperature Cycle Events (" + app.TemperatureControllerList.First(p => p.Id == ControllerId).Name + ")";
                    }
                    else if (app.PressureControllerList.Any(p => p.Id == ControllerId))
                    {
                        ViewTitle = "Pressure Cycle Events (" + app.PressureControllerList.First(p => p.Id == ControllerId).Name + ")";
                    }
                }
            }
        }

        /// <summary>
        /// With a unit text of U and a minutes text of M, this gives "(U)" and "(U/M)". An
        /// unresolved controller gives "()" and "(/M)".
        /// </summary>
        private void RefreshTempPressUnitSubtitle(Cycle cycle)
        {
            var tempPressUnit = GetTempPressUnitString(cycle);
            TempPressUnitSubtitle = string.Format("({0})", tempPressUnit);
            RampUnitSubtitle = string.Format("({0}/{1})", tempPressUnit, EnumValueStringConversion.EnumValueToString(TimeUnits.Minutes));
        }

        /// <summary>
        /// Reads the current unit from the application settings, so the result follows unit changes
        /// passed on by OnAppSettingsPropertyChanged.
        /// </summary>
        private string GetTempPressUnitString(Cycle cycle)
        {
            var result = string.Empty;
            if (cycle != null && ControllerId != -1)
            {
                var app = AnalyzerContext.GetParentApplication(cycle);
                if (app != null)
                {
                    if (app.TemperatureControllerList.Any(p => p.Id == ControllerId))
                    {
                        result = EnumValueStringConversion.EnumValueToString(_appSettingsService.TemperatureUnit);
                    }
                    else if (app.PressureControllerList.Any(p => p.Id == ControllerId))
                    {
                        result = EnumValueStringConversion.EnumValueToString(_appSettingsService.PressureUnit);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Commits a pending grid edit only if one is open; otherwise nothing happens.
        /// </summary>
        internal override void EndEdit()
        {
            if (_dataGrid.IsBeingEdited)
            {
                _dataGrid.EndEdit();
            }
        }
        #endregion private method

        #region privite variables
        /// <summary>
        /// Help keywords returned by EvaluateHelpProviderKeyword for temperature and pressure event
        /// lists.
        /// </summary>
        private const string TEMPERATURE_KEYWORD = "GCP_GCPSw_AppVw_NavMin_Mthd_CycEvt_Temp";
        private const string PRESSURE_KEYWORD = "GCP_GCPSw_AppVw_NavMin_Mthd_CycEvt_Pres";

        /// <summary>
        /// Starts at minus one, meaning no controller until the setter assigns one.
        /// </summary>
        private int _controllerId = -1;
        private string _viewTitle = string.Empty;
        private string _tempPressUnitSubtitle = string.Empty;
        private string _rampUnitSubtitle = string.Empty;
        /// <summary>
        /// Starts as read-only, which is what the recalculation receives until a StopTime cell is
        /// clicked.
        /// </summary>
        private bool _stopTimeReadOnly = true;
        private string _helpProviderKeyword = string.Empty;

        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher thread that created it, which is the
        /// thread that handles the grid events.
        /// </summary>
        DispatcherTimer _eventThrottleTimer = new DispatcherTimer();
        /// <summary>
        /// Set by an ItemChanged notification and cleared by the timer tick after it recalculates.
        /// </summary>
        bool _listItemChanged;
        /// <summary>
        /// Holds only the last event edited since the previous tick and is reset to null after each
        /// recalculation.
        /// </summary>
        TempPressEvent _mostRecentChangedCycleEvent;
        #endregion privite variables
    }
}
