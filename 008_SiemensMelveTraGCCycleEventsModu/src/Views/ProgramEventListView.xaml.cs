/*
 * Shows the program events of a cycle as ProgramEventVm rows in a data grid, filtered by the
 * selected train, and drives a cycle graph beside them. Setting the model cycle moves the
 * ListChanged handler from the old cycle's ProgramEventList to the new one's, then rebuilds
 * _eventVmList and the graph. Add and Delete change the model list, and OnEventListChanged keeps
 * _eventVmList in step with it and publishes cycle-event notifications. The save-event
 * subscription made in the constructor is dropped in Dispose, and a grid edit in progress is ended
 * when the owning method starts saving.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;
using Siemens.MelveTra.GC.CycleEventsModule.ViewModels;
using UiCommon;
using Xceed.Wpf.DataGrid;

#endregion

namespace Siemens.MelveTra.GC.CycleEventsModule.Views
{
    public partial class ProgramEventListView : CycleEventListViewBase<ProgramEventVm>
    {
        public ProgramEventListView()
        {
            InitializeComponent();

            DataContext = this;
            
            // Moving the current row reaches OnCurrentCycleEventChanged, which republishes the
            // selection only while the graph checkbox is checked.
            CycleEventCollectionViewSource.View.CurrentChanged += OnCurrentCycleEventChanged;
            // Paired with the Unsubscribe in Dispose, so the handler stops once the view is
            // disposed.
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Subscribe(OnMethodSaveStarted);
        }

        /// <summary>
        /// Finds the row wrapping pe by reference. If the source is not an
        /// ObservableCollection&lt;ProgramEventVm&gt;, or no row wraps pe (for example because the
        /// train filter left it out), the selection stays as it is.
        /// </summary>
        public void Select(ProgramEvent pe)
        {
            var coll = CycleEventCollectionViewSource.Source as ObservableCollection<ProgramEventVm>;
            if (coll != null)
            {
                var typedItem = coll.FirstOrDefault(p => p.Model == pe);
                if (typedItem != null)
                {
                    CycleEventCollectionViewSource.View.MoveCurrentTo(typedItem);
                }
            }
        }

            
        /// <summary>
        /// Builds a new list on every get: two fixed entries first, then each program name of the
        /// owning GcApplication in list order. With programs P1 and P2 the result is "Stream Step",
        /// "Balance Detector", "P1", "P2". When Model is null the list is empty.
        /// </summary>
        public List<string> MethodProgramNameList
        {
            get
            {
                var nameList = new List<string>();
                if (Model != null)
                {
                    // Precondition: Model must sit under a GcApplication, because app is
                    // dereferenced without a null check.
                    var app = Model.GetAncestor(typeof(GcApplication)) as GcApplication;
                    var progList = app.ProgramList;
				
					nameList.Add("Stream Step");
					nameList.Add("Balance Detector");
				
                    foreach (var prg in progList)
                    {
                        nameList.Add(prg.Name);
                    }
                }
                return nameList;
            }
        }
        
        /// <summary>
        /// "(All)" comes first, the detectors follow in list order, and "(None)" comes last.
        /// Detectors D1 and D2 give "(All)", "D1", "D2", "(None)". When Model is null the list is
        /// empty.
        /// </summary>
        public List<string> TargetDetectorList
        {
            get
            {
                var nameList = new List<string>();
                if (Model != null)
                {
                    var app = Model.GetAncestor(typeof (GcApplication)) as GcApplication;
                    var detList = app.DetectorList;

                    nameList.Add("(All)");

                    foreach (var det in detList)
                    {
                        nameList.Add(det.Name);
                    }

                    nameList.Add("(None)");
                }
                return nameList;
            }
        }

        protected override void OnModelChanged(Cycle oldValue, Cycle newValue)
        {
            base.OnModelChanged(oldValue, newValue);
            
            // Unhooking the old cycle before hooking the new one means only edits to the current
            // cycle's list reach OnEventListChanged. A null newValue leaves the rows empty.
            if (oldValue != null)
            {
                oldValue.ProgramEventList.ListChanged -= OnEventListChanged;
            }
            if (newValue != null)
            {
                newValue.ProgramEventList.ListChanged += OnEventListChanged;
            }

            RefreshView(newValue);
        }

        protected override void OnTrainFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a train change rebuilds the rows, because the selected train decides which
            // events are listed. The refresh runs before the base handler.
            if (e.PropertyName == "SelectedTrainId")
            {
                RefreshView(Model);
            }

            base.OnTrainFilterPropertyChanged(sender, e);
        }


        protected override void Dispose( bool disposing )
        {
            // Undoes the subscription made in OnModelChanged for the cycle that is still current.
            if( Model != null )
            {
                Model.ProgramEventList.ListChanged -= OnEventListChanged;
            }

            // dispose cycle graph views
            IRegion graphRegion = RegionManager.Regions["CycleGraphRegion"];
            var navService = ServiceManager.GetAppNavService();
            navService.DisposeAllRegionViews(graphRegion);
            
            ServiceManager.EventService.GetEvent<GenericEvent<ObjectSaveInfo>>().Unsubscribe(OnMethodSaveStarted);
            base.Dispose( disposing );
        }

        /// <summary>
        /// Updates _eventVmList one change at a time instead of rebuilding it, so the grid keeps
        /// its rows and current item.
        /// </summary>
        private void OnEventListChanged(object sender, ListChangedEventArgs e)
        {
            var eventList = sender as ProgramEventList;
            ProgramEvent eventModel = null;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // NewIndex is a position in the model list. The new row is appended to the end
                    // of _eventVmList whatever that index is.
                    eventModel = eventList[e.NewIndex];
                    _eventVmList.Add(new ProgramEventVm(eventModel));
                    break;
                case ListChangedType.ItemChanged:
                    eventModel = eventList[e.NewIndex];

                    // An ItemChanged touches no row. It only broadcasts CycleEventChanged for the
                    // model item at NewIndex.
                    eventModel.PublishEvent(EventNames.CycleEventChanged);
                    break;
                    
                case ListChangedType.ItemDeleted:
                    // remove deleted items from _eventVmList at the same
                    // time when they are removed from source list.
                    // otherwise, datagrid may still try to reference item 
                    // in the original list.
                    
                    bool foundDel = false;
                    // The deleted model is already gone from the list, so each pass removes one
                    // row whose model the list no longer contains. The loop ends when a pass finds
                    // none: two stale rows take three passes.
                    while (!foundDel)
                    {
                        var itemToDel = _eventVmList.FirstOrDefault(p => !eventList.Contains(p.Model));
                        if (itemToDel != null)
                        {
                            _eventVmList.Remove(itemToDel);
                        }
                        else
                        {
                            foundDel = true;
                        }
                    }
                    break;

                // These change types leave the rows untouched, so a Reset does not rebuild them.
                case ListChangedType.Reset:
                case ListChangedType.ItemMoved:
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;

                default:
                    break;
            }
        }

        private void OnSelectActivationMode(object sender, RoutedEventArgs e)
        {
            // The clicked button is inside a grid row, so the grid's CurrentItem is taken as the
            // event being edited.
            var grid = UiCommon.UiHelper.FindVisualParent<DataGridControl>(sender as Button);
            var eventModel = (grid.CurrentItem as ProgramEventVm).Model;

            var diag = new ActivationModeDlg {Owner = Application.Current.MainWindow};
            diag.ActivationMode = eventModel.ActivationMode;
            var result = diag.ShowDialog();
            // The mode is written back only when the dialog returns true. Cancelling or closing it
            // leaves the event unchanged.
            if (result.HasValue && result.Value)
            {
                eventModel.ActivationMode = diag.ActivationMode;
            }
        }

        private void OnPrint(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            _dataGrid.Print();
        }

        private void CanPrint(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Printing is always enabled.
            e.CanExecute = true;
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            ProgramEvent newEvent = null;
            // A new event copies the last event when there is one, so its settings start from the
            // previous row.
            var last = Model.ProgramEventList.LastOrDefault();
            if (last != null) // new event clones the last item
            {
                newEvent = last.NewClone();
            }
            else // or simply adds a new event
            {
                newEvent = ProgramEvent.NewProgramEvent();
            }

            Model.ProgramEventList.Add(newEvent);

            newEvent.PublishEvent(EventNames.CycleEventAdded);

            // focus on new added item
            var vmList = CycleEventCollectionViewSource.Source as ObservableCollection<ProgramEventVm>;
            // The Any check covers the case where no row wraps the new event, and then the current
            // item is left as it is.
            if(vmList != null && vmList.Any(p => p.Model == newEvent))
            {
                CycleEventCollectionViewSource.View.MoveCurrentTo(
                    vmList.First(p => p.Model == newEvent));
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            var removeItem =
                CycleEventCollectionViewSource.View.CurrentItem as ProgramEventVm;
             
            // Only the current row can be deleted, and nothing happens when no row is current. The
            // row itself is pruned by OnEventListChanged when the list reports ItemDeleted.
            if(removeItem != null)
            {
                // no undo supported for list deletion.
                Model.ProgramEventList.RemoveWithoutUndo(removeItem.Model);

                removeItem.Model.PublishEvent(EventNames.CycleEventDeleted);
            }
        }


        private void CycleGraph_Click(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;

            // The checkbox state decides whether the graph is shown or hidden. Unlike RefreshView,
            // this passes acqAll false.
            var show = cb.IsChecked ?? false;
            var select = true;
            var titlePrefix = "Program";
            var titleExt = "";
            var acqAll = false;

            ShowCycleGraph(Model, show, select, _grid, cb, titlePrefix, titleExt, acqAll);

            if (show)
            {
                // After the graph opens, publishing the current event lets it show the selected
                // row at once.
                var eventVm = CycleEventCollectionViewSource.View.CurrentItem as ProgramEventVm;
                if(eventVm != null && eventVm.Model != null)
                {
                    eventVm.Model.PublishEvent(EventNames.CurrentCycleEventChanged);
                }
            }
        }

        private void CycleGraphSplitter_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Double-clicking the splitter unchecks the box and hides the graph, keeping the
            // checkbox and the graph in agreement.
            _cbCycleGraph.IsChecked = false;

            var show = false;
            var select = true;
            var acqAll = false;

            ShowCycleGraph(Model, show, select, _grid, _cbCycleGraph, "", "", acqAll);
        }

        private void OnCurrentCycleEventChanged(object sender, EventArgs e)
        {
            if (_cbCycleGraph.IsChecked ?? false)
            {
                var eventVm = CycleEventCollectionViewSource.View.CurrentItem as ProgramEventVm;
                if (eventVm != null && eventVm.Model != null)
                {
                    eventVm.Model.PublishEvent(EventNames.CurrentCycleEventChanged);
                }
            }
        }

        private void OnMethodSaveStarted(EventParameters<ObjectSaveInfo> e)
        {
            if (e.EventName == EventNames.MethodSaveStarted)
            {
                // The edit is ended only when the save event belongs to the method holding this
                // cycle, with both the method Id and the ApplicationId matching. This commits a
                // pending cell value before the save goes ahead.
                var parentMethod = AnalyzerContext.GetParentMethod(Model);
                if ((parentMethod != null &&
                     parentMethod.Id == e.EventInfo.SourceId &&
                     parentMethod.ApplicationId == e.EventInfo.ApplicationId) &&
                    (_dataGrid != null && _dataGrid.IsBeingEdited))
                {
                    _dataGrid.EndEdit();
                }
            }
        }

        private void RefreshView(Cycle cycle)
        {
            RefreshEventVmList(cycle);

            var titlePrefix = "Program"; 
            var titleExt = "";
            var acqAll = true;
            // The graph is shown or hidden according to the checkbox, with acqAll true.
            ShowCycleGraph(cycle, _cbCycleGraph.IsChecked ?? false, true,
                           _grid, _cbCycleGraph, 
                           titlePrefix, titleExt, acqAll);
        }

        private void RefreshEventVmList(Cycle cycle)
        {
            // Clears the rows first, so a null cycle leaves the grid empty.
            _eventVmList.Clear();

            if (cycle != null)
            {
                var app = AnalyzerContext.GetParentApplication(cycle);
                // If no train matches SelectedTrainId, train is null and every event is listed.
                var train =
                    (from p in app.TrainList where p.Id == _trainFilterService.SelectedTrainId select p).FirstOrDefault();

                // update the _eventVmList
                foreach (var item in cycle.ProgramEventList)
                {
                    if(train != null)
                    {
                        // only list events that belong to the selected train
                        var tarElem = train.GetElement(TrainElementType.Program, item.Id);
                        if(tarElem == null)
                        {
                            continue;
                        }
                    }

                    var eventVm = new ProgramEventVm(item);
                    _eventVmList.Add(eventVm);
                }
            }
        }

        internal override void EndEdit()
        {
            // Ends an edit only when one is in progress; otherwise the call does nothing.
            if (_dataGrid.IsBeingEdited)
            {
                _dataGrid.EndEdit();
            }
        }
    }
}
