/*
 * Shows result rows in a grouped grid and lets the user archive the selected rows and toggle a
 * reference diagram for the current row. Rows come from one of two places: the window context's
 * current application, or, when ShowAllApplications is set, a merged copy of every application's
 * results on the current analyzer. initData rebinds the grid's collection view source whenever the
 * application changes, the control loads, or a watched list gains, loses or resets rows. On unload
 * the current row's stream and result ids are saved in two dependency properties. On the next load
 * the grid expands the matching group and moves back to that row. The diagram lives in a region
 * whose name is unique per instance and is shown, hidden and refreshed through the region manager
 * resolved from the container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Documents;
using Microsoft.Practices.Composite.Presentation.Regions;
using Unity;
using Microsoft.Practices.Composite.Regions;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for ResultStateUserControl.xaml
    /// </summary>
    public partial class ResultStateUserControl : UserControl
    {
        /// <summary>
        /// Defaults to -1 until SetSelectedStreamId saves a real value on unload. Until then
        /// SelectStreamGroup expands no subgroup unless its first row has stream id -1.
        /// </summary>
        public static readonly DependencyProperty selectedStreamIdProperty = DependencyProperty.Register("SelectedStreamId", typeof(int), typeof(ResultStateUserControl), new UIPropertyMetadata(-1));
        /// <summary>
        /// The default of 0 leaves SetCurrentInView idle, because it only looks for a row when this
        /// id is greater than zero.
        /// </summary>
        public static readonly DependencyProperty selectedResultIdProperty = DependencyProperty.Register("SelectedResultId", typeof(int), typeof(ResultStateUserControl), new UIPropertyMetadata(0));

        public int SelectedStreamId
        {
            get
            {
                return (int)GetValue(selectedStreamIdProperty);
            }
            set
            {
                SetValue(selectedStreamIdProperty, value);
            }
        }

        public int SelectedResultId
        {
            get
            {
                return (int)GetValue(selectedResultIdProperty);
            }
            set
            {
                SetValue(selectedResultIdProperty, value);
            }
        }

        /// <summary>
        /// This is a plain field, not a dependency property, and only initData reads it. A change
        /// therefore takes effect at the next application change, load or list change.
        /// </summary>
        private bool _showAllApplications = false;
        /// <summary>
        /// ShowAllApplications - property
        /// </summary>
        /// <value>The current default value is 'false'</value>
        public bool ShowAllApplications
        {
            get { return _showAllApplications; }
            set { _showAllApplications = value; }
        }

        /// <summary>
        /// Both commands are handled by the CommandBindings added in the constructor, so only
        /// command sources routed through this control reach those handlers.
        /// </summary>
        public static RoutedCommand AddToArchiveCommand = new RoutedCommand("AddToArchiveCommand", typeof(ResultStateUserControl));
        public static RoutedCommand ShowDiagramCommand = new RoutedCommand("ShowDiagramCommand", typeof(ResultStateUserControl));

        public ResultStateUserControl()
        {             
            InitializeComponent();
            // Binding here gives the view source a source right after construction; the Loaded
            // handler binds again.
            initData();

            Loaded += new RoutedEventHandler(ResultStateUserControl_Loaded);
            Unloaded += new RoutedEventHandler(ResultStateUserControl_Unloaded);
            ResultViewerGrid.Loaded += new RoutedEventHandler(ResultViewerGrid_Loaded);
            // With the control as its own data context, the XAML can bind to SelectedStreamId,
            // SelectedResultId and the other members directly.
            DataContext = this; 

            // Each application change in the shared window context rebuilds this grid's source
            // through initData.
            WindowContext.Instance.ApplicationChanged += new EventHandler(Instance_ApplicationChanged);

            CommandBindings.Add(new CommandBinding(AddToArchiveCommand,
                                                     (sender, e) =>
                                                     {
                                                         // Without a window context instance, the command
                                                         // does nothing.
                                                         if (WindowContext.Instance != null)
                                                         {
                                                             this.CS3Trace().InfoHigh(buttonPressed => "[CmdAddResultToArchive] in UI");

                                                             try
                                                             {
                                                                 // write the result to storage; the command archives a
                                                                 // whole stream, so it is sent once per selected stream
                                                                 foreach (GcResultState result in ResultViewerGrid.SelectedItems.OfType<GcResultState>()
                                                                     .GroupBy(r => new { r.ApplicationId, r.StreamId }).Select(g => g.First()).ToList())
                                                                 {
                                                                     // Example: three selected rows of application 1,
                                                                     // stream 2, plus one of application 1, stream 3,
                                                                     // form two groups, so AddResultToArchive runs twice,
                                                                     // each time on the first row of its group.
                                                                     result.AddResultToArchive();
                                                                 }

                                                             }
                                                             catch (Exception excp)
                                                             {
                                                                 // An exception stops the loop at the failing row and
                                                                 // shows its type and message in an error dialog.
                                                                 // Calls that already ran are not undone here.
                                                                 MessageDialog.Show(MessageDialog.MessageDialogType.Error,
                                                                 excp.GetType().ToString(), 
                                                                 excp.Message);
                                                             }
                                                         }
                                                     },
                                                     (sender, e) =>
                                                     {
                                                         // Enabled by the selection count; the handler
                                                         // archives every selected item.
                                                         e.CanExecute = ResultViewerGrid.SelectedItems.Count > 0;
                                                     }
                                                     ));


            CommandBindings.Add(new CommandBinding(ShowDiagramCommand,
                                                     (sender, e) =>
                                                     {
                                                         DiagramCommand();
                                                     },
                                                     (sender, e) =>
                                                     {
                                                         // Enabled while the diagram is showing, so it can be
                                                         // hidden, or when the grid's current item is a
                                                         // result whose diagram can be shown.
                                                         e.CanExecute = false;
                                                         if (IsDiagramVisible)
                                                         {
                                                             e.CanExecute = true;
                                                         }
                                                        GcResultState result = ResultViewerGrid.CurrentItem as GcResultState;
                                                        if (result != null)
                                                        {
                                          
                                                           e.CanExecute = true;
                                                        }
                                                     }
                                                     ));

            // Registers the DiagramRegion element under this instance's GUID-based name.
            // ShowDiagram, HideDiagram and UpdateDiagram then look it up by that name, and several
            // instances of the control do not share one region.
            Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionName(DiagramRegion, _regionName);
        }
        private void Instance_ApplicationChanged(object sender, EventArgs e)
        {
            initData();            
        }

        private void ResultStateUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Binds afresh, then queues the group and row restore at Loaded priority. That
            // priority is below data binding, so the grid has taken the new source before groups
            // are walked.
            initData();
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(DoAfterLoaded));
        }

        private void DoAfterLoaded()
        {
            // Groups are expanded first so that SetCurrentInView can move to and scroll to a row
            // that would otherwise sit inside a collapsed group.
            SelectStreamGroup();
            SetCurrentInView();

            // hide the diagram by default; otherwise it might not scroll into view correctly
            HideDiagram();
        }

        private void ResultStateUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Saves the current row's ids so that the next load can restore the same group and
            // row.
            SetSelectedStreamId();
        }

        private void initData()
        {
            // In all-applications mode every application's rows are copied into one new
            // collection. Each source list is watched, so additions, removals and resets trigger a
            // full rebuild.
            if (ShowAllApplications)
            {
                // read all results from all pipelines
                // remove old eventhandlers
                if (_boundCollections.Count > 0)
                {
                    foreach (GcResultStateList currentList in _boundCollections)
                    {                        
                        currentList.ListChanged -= new ListChangedEventHandler(ResultStateList_ListChanged);
                    }
                    _boundCollections.Clear();
                }

                // A fresh collection is made on each call, so a rebuild replaces the rows rather
                // than appending to the old ones.
                _allResultsCollection = new ObservableCollection<GcResultState>();
                GcApplication application;
                // Without a current analyzer the grid is bound to an empty collection.
                if (WindowContext.Instance.CurrentAnalyzer != null)
                {
                    foreach (GcApplicationInfo applicationInfo in WindowContext.Instance.CurrentAnalyzer.ApplicationInfoList)
                    {
                        application = applicationInfo.Application;
                        _allResultsCollection.AddRange(application.ResultStateList);
                        application.ResultStateList.ListChanged += new ListChangedEventHandler(ResultStateList_ListChanged);
                        _boundCollections.Add(application.ResultStateList);
                    }

                }                

                DataGridCollectionViewSource resultStateCvs = FindResource("ResultStateDgcvs") as DataGridCollectionViewSource;
                resultStateCvs.Source = _allResultsCollection;
            }
            else
            {
                // Single-application mode binds the view source straight to the application's own
                // list, so no ListChanged subscription is needed here. With no current application
                // the grid is emptied.
                DataGridCollectionViewSource resultStateCvs = FindResource("ResultStateDgcvs") as DataGridCollectionViewSource;
                if (WindowContext.Instance.CurrentApplication == null)
                    resultStateCvs.Source = null;
                else
                    resultStateCvs.Source = WindowContext.Instance.CurrentApplication.ResultStateList;
            }            
        }

        void ResultStateList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only add, delete and reset change which rows exist; other change types such as ItemChanged
            // are left to the items' own updates, without a rebuild.
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.Reset)
                initData();
        }
        private void DiagramCommand()
        {
            if (!IsDiagramVisible)
            {
                ShowDiagram();
            }
            else
            {
                HideDiagram();
            }
        }
        private bool IsDiagramVisible
        {
            get
            {
                // The diagram counts as visible only while its view is active in this instance's
                // region. A view that was added but then deactivated reads as hidden.
                IRegionManager regionManager = UnityProvider.Container.Resolve<IRegionManager>();
                IRegion muteScanRegion = regionManager.Regions[_regionName];
                ReferenceDiagram diagramView = muteScanRegion.GetView(_diagramName) as ReferenceDiagram;
                return muteScanRegion.ActiveViews.Contains(diagramView);
            }
        }


        #region ref diagram stuff
        private void ResultViewerGrid_CurrentChanged(object sender, DataGridCurrentChangedEventArgs e)
        {
            // Moves onto items that are not results, such as group rows, are ignored.
            GcResultState result = ResultViewerGrid.CurrentItem as GcResultState;
            if (result == null)
                return;

            // This only refreshes a diagram view that already exists; it never creates one.
            UpdateDiagram(result);
        }
        
        private void ShowDiagram()
        {
            IRegionManager regionManager = UnityProvider.Container.Resolve<IRegionManager>();
            IRegion muteScanRegion = regionManager.Regions[_regionName];
            ReferenceDiagram diagramView = muteScanRegion.GetView(_diagramName) as ReferenceDiagram;
            // The view is created and added on the first show, then reused under the fixed view
            // name.
            if (diagramView == null)
            {
                diagramView = new ReferenceDiagram();
                muteScanRegion.Add(diagramView, _diagramName);
            }

            GcResultState result = ResultViewerGrid.CurrentItem as GcResultState;
            // The view model is built from the current row's configuration, so the diagram matches
            // the row the command was enabled for.
            ReferenceDiagramVM vm = ResultReferenceDiagramHandler.BuildVmFromResult(result.GetConfiguration() );
            diagramView.Update(vm);
            
            // Activating the view makes IsDiagramVisible true, and the button caption switches to
            // the hide text.
            muteScanRegion.Activate(diagramView);
            DiagramButton.Content = MessageBuilder.BuildMessage("steCaption_ResultDiagramButton_Hide", "Hide Connections");

        }
        private void HideDiagram()
        {
            IRegionManager regionManager = UnityProvider.Container.Resolve<IRegionManager>();
            IRegion muteScanRegion = regionManager.Regions[_regionName];
            ReferenceDiagram diagramView = muteScanRegion.GetView(_diagramName) as ReferenceDiagram;

            // Before the first show there is no view to deactivate, and the button caption is left
            // unchanged.
            if (diagramView != null)
            {
                muteScanRegion.Deactivate(diagramView);
                DiagramButton.Content = MessageBuilder.BuildMessage("steCaption_ResultDiagramButton_Show", "Show Connections");
            }

        }

        private void UpdateDiagram(GcResultState result)
        {
            IRegionManager regionManager = UnityProvider.Container.Resolve<IRegionManager>();
            IRegion muteScanRegion = regionManager.Regions[_regionName];
            ReferenceDiagram diagramView = muteScanRegion.GetView(_diagramName) as ReferenceDiagram;
            // When nothing has ever been shown, the region is left untouched. Unlike ShowDiagram,
            // this also refreshes a view that is currently deactivated.
            if (diagramView == null)
                return;
            
            
            ReferenceDiagramVM vm = ResultReferenceDiagramHandler.BuildVmFromResult(result.GetConfiguration() );
            diagramView.Update(vm);
            
        }
         
        #endregion
        /// <summary>
        /// A new GUID per instance gives each control its own region name.
        /// </summary>
        private readonly string _regionName = "DiagramRegion_" + Guid.NewGuid().ToString();
        private readonly string _diagramName = "ReferenceDiagram";
        /// <summary>
        /// Holds the merged rows only in all-applications mode; single-application mode binds the
        /// application's list directly.
        /// </summary>
        private ObservableCollection<GcResultState> _allResultsCollection;
        /// <summary>
        /// The lists this control is subscribed to, kept so that initData can unsubscribe them
        /// before subscribing again.
        /// </summary>
        private List<GcResultStateList> _boundCollections = new List<GcResultStateList>();
        #region expander-handling

        private void ResultViewerGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // The Unloaded and CurrentChanged handlers added on each grid load are removed on grid
            // unload, so repeated loads do not stack them.
            ResultViewerGrid.Unloaded += new RoutedEventHandler(ResultViewerGrid_Unloaded);
            ResultViewerGrid.CurrentChanged +=new DataGridCurrentChangedEventHandler(ResultViewerGrid_CurrentChanged);

            ResultViewerGrid.SettingsCleared += ResultViewerGrid_SettingsCleared;
        }

        private void ResultViewerGrid_SettingsCleared(object sender, EventArgs e)
        {
            // Restores the default order: application id, then stream id, then result id, all
            // ascending. For example, rows (app 2, stream 1, id 5), (app 1, stream 3, id 2) and
            // (app 1, stream 3, id 1) sort as id 1, id 2, then the app 2 row. DeferRefresh makes
            // the clear and the three adds cause a single refresh when the using block ends.
            DataGridCollectionViewSource resultStateCvs = FindResource("ResultStateDgcvs") as DataGridCollectionViewSource;
            if (resultStateCvs != null)
            {
                using (resultStateCvs.DeferRefresh())
                {
                    resultStateCvs.SortDescriptions.Clear();
                    resultStateCvs.SortDescriptions.Add(new SortDescription("ApplicationId", ListSortDirection.Ascending));
                    resultStateCvs.SortDescriptions.Add(new SortDescription("StreamId", ListSortDirection.Ascending));
                    resultStateCvs.SortDescriptions.Add(new SortDescription("Id", ListSortDirection.Ascending));
                }
            }

            var dataGrid = sender as BaseDataGrid;
            dataGrid.HideColumn("ApplicationId");
            dataGrid.HideColumn("StreamId");

        }

        private void ResultViewerGrid_Unloaded(object sender, RoutedEventArgs e)
        {
            BaseDataGrid resultViewerDataGrid = sender as BaseDataGrid;
            // Removing through new delegate instances works because delegate equality compares
            // target and method.
            resultViewerDataGrid.Unloaded -= new RoutedEventHandler(ResultViewerGrid_Unloaded);
            resultViewerDataGrid.CurrentChanged -= new DataGridCurrentChangedEventHandler(ResultViewerGrid_CurrentChanged);
        }        

        public void SelectStreamGroup()
        {
            this.CS3Trace();

            // Walks two levels of groups. Every top-level group is expanded. Each subgroup is
            // expanded only when its first row matches SelectedStreamId and the current
            // application's id; other subgroups and empty ones are collapsed. Example: with
            // SelectedStreamId 4 and current application 2, a subgroup starting with (app 2,
            // stream 4) expands and one starting with (app 2, stream 5) collapses.
            Xceed.Wpf.DataGrid.DataGridContext dataGridContext = DataGridControl.GetDataGridContext(ResultViewerGrid);
            DataGridCollectionView resultsCollectionView = ResultViewerGrid.ItemsSource as DataGridCollectionView;
            if (resultsCollectionView != null)
            {
                var groups = resultsCollectionView.Groups;
                foreach (CollectionViewGroup streamGroup in groups)
                {
                    Console.WriteLine(streamGroup.Name);
                    dataGridContext.ExpandGroup(streamGroup);
                    foreach (object subGroup in streamGroup.Items)
                    {
                        CollectionViewGroup appGroup = subGroup as CollectionViewGroup;
                        if (appGroup.Items.Count > 0)
                        {
                            GcResultState firstResult = appGroup.Items[0] as GcResultState;
                            if (WindowContext.Instance.CurrentApplication != null &&
                                firstResult != null && firstResult.StreamId == this.SelectedStreamId && firstResult.ApplicationId == WindowContext.Instance.CurrentApplication.Id)
                            {
                                dataGridContext.ExpandGroup(appGroup);
                            }
                            else
                            {
                                dataGridContext.CollapseGroup(appGroup);
                            }
                        }
                        else
                        {
                            dataGridContext.CollapseGroup(appGroup);

                        }
                    }
                }
            }

        }

        private void SetCurrentInView()
        {
            this.CS3Trace();

            Xceed.Wpf.DataGrid.DataGridContext currentContext = Xceed.Wpf.DataGrid.DataGridControl.GetDataGridContext(ResultViewerGrid);
            DataGridCollectionView collectionView = ResultViewerGrid.ItemsSource as DataGridCollectionView;
            // Nothing is restored while SelectedResultId is 0 or below. The match uses stream id
            // and result id only and takes the first such row in the source collection, not in the
            // sorted view.
            if (collectionView != null && SelectedResultId > 0)
            {
                IEnumerable<GcResultState> sourceEnumerable = collectionView.SourceCollection as IEnumerable<GcResultState>;
                GcResultState resultToBeSelected = sourceEnumerable.FirstOrDefault(p => p.StreamId == this.SelectedStreamId && p.Id == this.SelectedResultId);

                if (resultToBeSelected != null)
                {
                    // The earlier selection is cleared before the current row is moved, so it is
                    // not kept alongside the restored row.
                    ResultViewerGrid.SelectedItems.Clear();
                    collectionView.MoveCurrentTo(resultToBeSelected);
                    ResultViewerGrid.BringItemIntoView(resultToBeSelected);                    
                }
            }
        }

        private void SetSelectedStreamId()
        {
            this.CS3Trace();
            Xceed.Wpf.DataGrid.DataGridContext currentContext = Xceed.Wpf.DataGrid.DataGridControl.GetDataGridContext(ResultViewerGrid);
            DataGridCollectionView collectionView = ResultViewerGrid.ItemsSource as DataGridCollectionView;
            // With no current item, or a current item that is not a result, both saved ids keep
            // their old values for the next load.
            if (collectionView != null && collectionView.CurrentItem != null)
            {
                GcResultState currentData = collectionView.CurrentItem as GcResultState;
                if (currentData != null)
                {
                    SelectedStreamId = currentData.StreamId;
                    SelectedResultId = currentData.Id;
                }
            }
        }
        #endregion
    }
}
