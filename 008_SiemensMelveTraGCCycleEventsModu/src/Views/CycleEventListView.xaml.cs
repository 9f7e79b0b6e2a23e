/*
 * Shows one cycle's detector, temperature/pressure, digital-output and program events as a single
 * grid of CycleEventVm rows, and keeps an optional cycle graph panel in step with the grid. When
 * the Model cycle is replaced, the view moves its ListChanged subscriptions from the old cycle's
 * four event lists to the new cycle's lists. It then rebuilds the rows, filtered by the train
 * selected in the train filter service. After that, the four list handlers update the rows in
 * place: an add appends a row, a delete purges rows of that kind whose model has left the list,
 * and an item change is republished as a CycleEventChanged event. Edits to Use or stop time on
 * temperature/pressure rows recalculate start and stop times, and a save of the owning method
 * commits any pending grid edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Presentation.Commands;
using Siemens.MelveTra.GC.GcModel;
using System.ComponentModel;
using Common;
using Siemens.MelveTra.GC.CycleEventsModule.ViewModels;
using System.Collections.ObjectModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Xceed.Wpf.Controls;

namespace Siemens.MelveTra.GC.CycleEventsModule.Views
{
    /// <summary>
    /// Interaction logic for CycleEventListView.xaml
    /// </summary>
    public partial class CycleEventListView :
        CycleEventListViewBase<CycleEventVm>
    {
        /// <summary>
        /// Wires three listeners that Dispose later relies on: selection changes on the collection
        /// view, layout settings restored on the grid, and the global save event, which Dispose
        /// unsubscribes.
        /// </summary>
        public CycleEventListView():base()
        {
            this.InitializeComponent();

            // The view is its own DataContext, so XAML bindings resolve against this class's
            // properties, such as the event collection source, rather than against a separate view
            // model.
            this.DataContext = this;

            ((CollectionViewSource)CycleEventCollectionViewSource).View.CurrentChanged +=
                new EventHandler(OnCurrentCycleEventChanged);
            // Restored settings can change the graph row's height, so the checkbox and graph
            // visibility are re-synchronised in _grid_SettingsApplied.
            this._grid.SettingsApplied += new EventHandler(this._grid_SettingsApplied);
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Subscribe(OnMethodSaveStarted);
        }

        /// <summary>
        /// Makes the graph checkbox agree with the height that restored settings gave to the grid's
        /// third row (index 2). A zero height means the graph is collapsed, so a checked box is
        /// cleared and the graph hidden. Any other height means it is open, so an unchecked box is
        /// set and the graph shown. When box and row already agree, nothing is called, which avoids
        /// a redundant ShowCycleGraph.
        /// </summary>
        private void _grid_SettingsApplied(object sender, EventArgs e)
        {
            if (this._grid.RowDefinitions[2].Height.Value == 0)
            {
                if (this._cbCycleGraph.IsChecked == true)
                {
                    this._cbCycleGraph.IsChecked = false;
                    ShowCycleGraph(this.Model, false, true, this._grid, this._cbCycleGraph, "", "", false);
                }
            }
            else if (this._cbCycleGraph.IsChecked == false)
            {
                this._cbCycleGraph.IsChecked = true;
                ShowCycleGraph(this.Model, true, true, this._grid, this._cbCycleGraph, "", "", false);
            }
        }

        /// <summary>
        /// Moves the grid's current row to the view model wrapping ce. Nothing happens if the
        /// source is not an ObservableCollection&lt;CycleEventVm&gt; or no row holds ce, for
        /// example when the train filter left ce out. Moving the current item raises
        /// CurrentChanged, so OnCurrentCycleEventChanged may publish the new selection.
        /// </summary>
        public void Select(ICycleEvent ce)
        {
            ObservableCollection<CycleEventVm> list = ((DataGridCollectionViewSourceBase)CycleEventCollectionViewSource).Source as
            ObservableCollection<CycleEventVm>;
            if (list != null)
            {
                CycleEventVm selected = list.FirstOrDefault(p => p.Model == ce);
                if (selected != null)
                {
                    ((CollectionViewSource)CycleEventCollectionViewSource).View.MoveCurrentTo(selected);
                }
            }
            
        }

        /// <summary>
        /// Base handling runs first. The old cycle's lists are then detached, so they stop adding
        /// rows to or removing rows from a list that now belongs to another cycle. Only after that
        /// is the row list rebuilt for the new cycle.
        /// </summary>
        protected override void OnModelChanged(Cycle oldValue, Cycle newValue)
        {
            base.OnModelChanged(oldValue, newValue);

            if (oldValue != null)
            {
                oldValue.DetectorEventList.ListChanged -= OnDetectorEventListChanged;
                oldValue.TempPressEventList.ListChanged -= OnTempPressEventListChanged;
                oldValue.DoEventList.ListChanged -= OnDoEventListChanged;
                oldValue.ProgramEventList.ListChanged -= OnProgramEventListChanged;
            }
            if (newValue != null)
            {
                newValue.DetectorEventList.ListChanged += OnDetectorEventListChanged;
                newValue.TempPressEventList.ListChanged += OnTempPressEventListChanged;
                newValue.DoEventList.ListChanged += OnDoEventListChanged;
                newValue.ProgramEventList.ListChanged += OnProgramEventListChanged;
            }

            RefreshView(newValue);
        }

        /// <summary>
        /// Only a change of SelectedTrainId alters which events pass the filter, so only that
        /// property triggers a full rebuild. Every property change is still passed on to the base.
        /// </summary>
        protected override void OnTrainFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "SelectedTrainId")
            {
                RefreshView(Model);
            }
            base.OnTrainFilterPropertyChanged(sender, e);
        }

        /// <summary>
        /// Undoes everything the constructor and OnModelChanged attached, so the disposed view no
        /// longer reacts to cycle or save events. It also disposes all views loaded into the cycle
        /// graph region. The base Dispose runs last, after these cleanups.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (Model != null)
            {
                Model.DetectorEventList.ListChanged -= OnDetectorEventListChanged;
                Model.TempPressEventList.ListChanged -= OnTempPressEventListChanged;
                Model.DoEventList.ListChanged -= OnDoEventListChanged;
                Model.ProgramEventList.ListChanged -= OnProgramEventListChanged;
            }

            // Remove Cycle Graphs if they are loaded in this view
            IRegion region = this.RegionManager.Regions["CycleGraphRegion"];
            IAppNavService appNavService = ServiceManager.GetAppNavService();

            appNavService.DisposeAllRegionViews(region);

            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Unsubscribe(OnMethodSaveStarted);
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reacts to edits of the cycle's detector event list. An ItemAdded reads the new item at
        /// NewIndex and appends a row for it. ListChangedType values other than add, delete and
        /// change, such as Reset, are ignored.
        /// </summary>
        private void OnDetectorEventListChanged(object sender, ListChangedEventArgs e)
        {
            var eventList = sender as DetectorEventList;

            DetectorEvent de = null;
            switch(e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    de = eventList[e.NewIndex];
                    _eventVmList.Add(new CycleEventVm(de));
                    break;
                // After a delete the removed item is no longer in the list, so NewIndex cannot
                // identify it. Instead the loop searches for DataAcquisition rows whose model the
                // list no longer contains. It removes one per pass and searches again, so it never
                // changes _eventVmList while enumerating it. Example: rows A, B, C and B deleted:
                // pass one removes B, pass two finds nothing and the loop ends.
                case ListChangedType.ItemDeleted:
                    bool found = false;
                    while (!found)
                    {
                        var ce = _eventVmList.FirstOrDefault(p => p.Model.EventType== MethodDataType.DataAcquisition && !eventList.Contains(p.Model));
                        if (ce != null)
                        {
                            _eventVmList.Remove(ce);
                        }
                        else
                        {
                            found = true;
                        }
                    }
                    break;
                // Edits to an existing event do not change the row set; they are broadcast as
                // CycleEventChanged for other listeners, such as the cycle graph.
                case ListChangedType.ItemChanged:
                    de = eventList[e.NewIndex];
                    ExtensionServices.PublishEvent<DetectorEvent>(de, EventNames.CycleEventChanged);
                    break;
            }
        }

        /// <summary>
        /// Same add/delete/change handling as the detector handler, for the list that holds both
        /// temperature and pressure events.
        /// </summary>
        private void OnTempPressEventListChanged(object sender, ListChangedEventArgs e)
        {
            var eventList = sender as TempPressEventList;

            TempPressEvent tpe = null;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    tpe = eventList[e.NewIndex];
                    _eventVmList.Add(new CycleEventVm(tpe));
                    break;
                case ListChangedType.ItemDeleted:
                    bool found = false;
                    while (!found)
                    {
                        // Both Temperature and Pressure rows come from this one list, so a delete
                        // must consider either type when it purges orphaned rows.
                        var ce = _eventVmList.FirstOrDefault(p => (p.Model.EventType == MethodDataType.Temperature || p.Model.EventType == MethodDataType.Pressure) && !eventList.Contains(p.Model));
                        if (ce != null)
                        {
                            _eventVmList.Remove(ce);
                        }
                        else
                        {
                            found = true;
                        }
                    }
                    break;
                case ListChangedType.ItemChanged:
                    tpe = eventList[e.NewIndex];
                    ExtensionServices.PublishEvent<TempPressEvent>(tpe, EventNames.CycleEventChanged);
                    break;
            }
        }

        /// <summary>
        /// Same add/delete/change handling as the detector handler, applied to DigitalOutputEvent
        /// rows.
        /// </summary>
        private void OnDoEventListChanged(object sender, ListChangedEventArgs e)
        {
            var eventList = sender as DoEventList;

            DoEvent doe = null;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    doe = eventList[e.NewIndex];
                    _eventVmList.Add(new CycleEventVm(doe));
                    break;
                case ListChangedType.ItemDeleted:
                    bool found = false;
                    while (!found)
                    {
                        var ce = _eventVmList.FirstOrDefault(p => p.Model.EventType == MethodDataType.DigitalOutputEvent && !eventList.Contains(p.Model));
                        if (ce != null)
                        {
                            _eventVmList.Remove(ce);
                        }
                        else
                        {
                            found = true;
                        }
                    }
                    break;
                case ListChangedType.ItemChanged:
                    doe = eventList[e.NewIndex];
                    ExtensionServices.PublishEvent<DoEvent>(doe, EventNames.CycleEventChanged);
                    break;
            }
        }

        /// <summary>
        /// Same add/delete/change handling as the detector handler, applied to Program rows.
        /// </summary>
        private void OnProgramEventListChanged(object sender, ListChangedEventArgs e)
        {
            var eventList = sender as ProgramEventList;

            ProgramEvent progve = null;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    progve = eventList[e.NewIndex];
                    _eventVmList.Add(new CycleEventVm(progve));
                    break;
                case ListChangedType.ItemDeleted:
                    bool found = false;
                    while (!found)
                    {
                        var ce = _eventVmList.FirstOrDefault(p => p.Model.EventType == MethodDataType.Program && !eventList.Contains(p.Model));
                        if (ce != null)
                        {
                            _eventVmList.Remove(ce);
                        }
                        else
                        {
                            found = true;
                        }
                    }
                    break;
                case ListChangedType.ItemChanged:
                    progve = eventList[e.NewIndex];
                    ExtensionServices.PublishEvent<ProgramEvent>(progve, EventNames.CycleEventChanged);
                    break;
            }
        }

        /// <summary>
        /// Runs as a preview handler so it can cancel a click on a temperature/pressure event's Use
        /// cell before the checkbox toggles. It collects the active events with the same Id from
        /// the owning list, in list order. If the clicked event is the first of them and the second
        /// is a ramp, the click is refused. Example: controller 3 has [hold (Use), ramp (Use)];
        /// clicking the hold's Use shows the message and marks the event handled.
        /// </summary>
        private void DataCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DataCell cell = e.Source as DataCell;

            if(cell != null && cell.FieldName == "Model.Use")
            {
                CycleEventVm cevm = cell.ParentRow.DataContext as CycleEventVm;

                if(cevm != null && (cevm.Model.EventType == MethodDataType.Temperature || cevm.Model.EventType == MethodDataType.Pressure))
                {
                    TempPressEvent tpe = cevm.Model as TempPressEvent;
                    TempPressEventList eventList = tpe.GetAncestor(typeof(TempPressEventList)) as TempPressEventList;
                    // Only events with Use true are gathered, so the clicked event can be
                    // treasured in this list only while it is active, and the click would
                    // therefore deactivate it.
                    var treList = eventList.Where(p => p.Id == tpe.Id && p.Use == true).ToList();
                    if(treList.Count > 1 &&
                        treList[0] == tpe &&
                        treList[1].Function == FunctionType.Ramp)
                    {
                        MessageBox.Show("This event must be active because the next event for this controller is a ramp and it can not be the first active event");
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fires after a cell binding has pushed an edited value back to its source. The exact-type
        /// test accepts DataCell and not its subclasses. Only temperature/pressure rows whose Use
        /// or StopTime field changed are handled.
        /// </summary>
        private void _dataGrid_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            if(e.TargetObject.GetType() == typeof(DataCell))
            {
                DataCell cell = e.TargetObject as DataCell;
                string fieldName = cell.FieldName;
                CycleEventVm cecm = cell.ParentRow.DataContext as CycleEventVm;
                if (cecm != null)
                {
                    if (cecm.Model.EventType == MethodDataType.Temperature || cecm.Model.EventType == MethodDataType.Pressure)
                    {
                        // Changing Use or a stop time shifts the start and stop times of the other
                        // events for the same controller Id and event type, so they are
                        // recalculated.
                        if (fieldName == "Model.Use" || fieldName == "StopTime")
                        {
                            // False is passed as the publish flag to RecalculatStartStopTime.
                            bool doPublish = false;
                            TempPressEventList eventList = ((GcModel.ObjectBase.IChild)cecm.Model).GetAncestor(typeof(TempPressEventList)) as TempPressEventList;

                            eventList.RecalculatStartStopTime(cecm.Model.Id, cecm.Model.EventType, doPublish);
                        }
                    }
                }
            }
        }

        private void OnPrint(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            //Print the grid
            _dataGrid.Print();
        }

        /// <summary>
        /// Printing is always enabled, even when the grid is empty.
        /// </summary>
        private void CanPrint(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows or hides the graph to match the checkbox the user just clicked, with force set to
        /// true.
        /// </summary>
        private void CycleGraph_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            bool showChart = (cb.IsChecked == true);
            bool force = true;

            ShowCycleGraph(Model, showChart, force, this._grid, cb, "", "", false);
        }

        /// <summary>
        /// Double-clicking the splitter collapses the graph; the checkbox is cleared first so it
        /// matches the hidden panel.
        /// </summary>
        private void CycleGraphSplitter_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // when double click, close the view in the bottom
            this._cbCycleGraph.IsChecked = false;
            bool showChart = false;
            bool force = true;
            ShowCycleGraph(Model, showChart, force, this._grid, this._cbCycleGraph, "", "", false);
        }

        /// <summary>
        /// The selection is published only while the graph is shown, so that the graph can follow
        /// the current row. Rows without a model are not published.
        /// </summary>
        private void OnCurrentCycleEventChanged(object sender, EventArgs e)
        {
            if (this._cbCycleGraph.IsChecked == true)
            {
                CycleEventVm cev = ((CollectionViewSource)CycleEventCollectionViewSource).View.CurrentItem as CycleEventVm;
                if (cev != null && cev.Model != null)
                {
                    ExtensionServices.PublishEvent<ICycleEvent>(cev.Model, EventNames.CurrentCycleEventChanged);
                }
            }
        }

        /// <summary>
        /// Only a save of this view's own method matters: the cycle's parent method must match both
        /// the Id and the ApplicationId of the save info. Committing the open edit first puts a
        /// value typed or pasted but not yet committed into the model before the save reads it.
        /// </summary>
        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            if (e.EventName == EventNames.MethodSaveStarted)
            {
                // if this view is in the current method
                Method parentMethod = AnalyzerContext.GetParentMethod(Model);
                if (parentMethod != null && parentMethod.Id == e.EventInfo.SourceId && parentMethod.ApplicationId == e.EventInfo.ApplicationId)
                {
                    // let us end edit in the datagrid because it might have value pasted if press and crtl V before applying the method change
                    if (_dataGrid != null && _dataGrid.IsBeingEdited)
                    {
                        _dataGrid.EndEdit();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the rows and then redraws the graph with its current checkbox state. This call
        /// passes true as the last argument, while the click and settings paths pass false.
        /// </summary>
        private void RefreshView(Cycle cycle)
        {
            RefreshEventVmList(cycle);
            ShowCycleGraph(cycle, _cbCycleGraph.IsChecked == true, true, _grid, _cbCycleGraph, "", "", true);
        }

        /// <summary>
        /// The list is cleared first, so a null cycle leaves an empty grid. If no train in the
        /// parent application matches SelectedTrainId, train is null and every event is included
        /// unfiltered. Rows are added in order: detector, temperature/pressure, digital-output,
        /// then program events.
        /// </summary>
        private void RefreshEventVmList(Cycle cycle)
        {
            _eventVmList.Clear();

            if (cycle != null)
            {
                GcApplication app = AnalyzerContext.GetParentApplication(cycle);
                // GetParentApplication must return an application for a non-null cycle, because
                // app is dereferenced here without a check.
                Train train = app.TrainList.FirstOrDefault(p => p.Id == _trainFilterService.SelectedTrainId);
                // create VM for all detector events
                foreach (ICycleEvent disp in cycle.DetectorEventList)
                {
                    if (train != null)
                    {
                        var trainElement = train.GetElement(TrainElementType.Detector, disp.Id);
                        // If this is a detector event and it is not in the selected train, don't include it 
                        if (trainElement == null)
                        {
                            continue;
                        }
                    }
                    CycleEventVm cevm = new CycleEventVm(disp as DetectorEvent);
                    _eventVmList.Add(cevm);
                }
                // create VM for all TempPress events
                foreach (ICycleEvent tpe in cycle.TempPressEventList)
                {
                    if (train != null)
                    {
                        // A temperature/pressure event is kept if its Id is a temperature
                        // controller in the train. Failing that, it is kept if the Id is a
                        // pressure controller in the train. It is dropped only when neither lookup
                        // finds it.
                        var trainElement = train.GetElement(TrainElementType.TemperatureController, tpe.Id);

                        TrainElement promotedTrainElement = null;
                        if(trainElement == null)
                        {
                            // check the if the train element has been promoted instead
                            promotedTrainElement = train.GetElement(TrainElementType.PressureController, tpe.Id);
                        }

                        // If this temp event is not in the selected train, don't include it 
                        if (trainElement == null && promotedTrainElement == null)
                        {
                            continue;
                        }
                    }
                    CycleEventVm cevm = new CycleEventVm(tpe as TempPressEvent);
                    _eventVmList.Add(cevm);
                }
                // create VM for all DO events
                foreach (ICycleEvent DO in cycle.DoEventList)
                {
                    if (train != null)
                    {
                        var trainElement = train.GetElement(TrainElementType.DigitalOutput, DO.Id);
                        // If this is a DO event and it is not in the selected train, don't include it 
                        if (trainElement == null)
                        {
                            continue;
                        }
                    }
                    CycleEventVm cevm = new CycleEventVm(DO as DoEvent);
                    _eventVmList.Add(cevm);
                }
                // create VM for all Program events
                foreach (ICycleEvent progVe in cycle.ProgramEventList)
                {
                    if (train != null)
                    {
                        var trainElement = train.GetElement(TrainElementType.Program, progVe.Id);
                        // If this is a program event and it is not in the selected train, don't include it
						if (trainElement == null)
                        {
                            continue;
                        }
                    }
                    CycleEventVm cevm = new CycleEventVm(progVe as ProgramEvent);
                    _eventVmList.Add(cevm);
                }
            }
        }

        private class Option
        {
            public Option(string name, bool isSelected)
            {
                Name = name;
                IsSelected = isSelected;
            }

            public string Name { get; set; }
            public bool IsSelected { get; set; }
        }

        /// <summary>
        /// Commits a pending cell edit if one is open; when nothing is being edited, this does
        /// nothing. This is the same commit that OnMethodSaveStarted performs.
        /// </summary>
        internal override void EndEdit()
        {
            if (_dataGrid.IsBeingEdited)
            {
                _dataGrid.EndEdit();
            }
        }
    }
}
