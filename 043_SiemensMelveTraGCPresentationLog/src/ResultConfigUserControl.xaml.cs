/*
 * Edits an application's result configurations in a grouped data grid, with add, delete, reorder,
 * formula-editor and diagram commands bound in the constructor. CurrentAnalyzer and
 * CurrentApplication are bound one-way to WindowContext.Instance. When either of them changes, or
 * when the control loads, initData rebuilds the stream, limit, analog-output and digital-output
 * lookup lists that the grid binds to. On load the control expands the group of the stored stream,
 * moves the current row back to the stored result and hides the diagram. On unload it stores the
 * current row's stream and result ids so that the next load can restore them. A reference diagram
 * sits in a region whose name is unique to each instance; one command toggles it, and it is
 * refreshed whenever the grid's current row changes.
 */
#region



using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Linq;
using System.Threading;
using System.Windows;

using System.Windows.Controls;

using System.Windows.Data;
using System.Windows.Input;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;

using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;




#endregion

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaktionslogik für ResultConfigUserControl.xaml
    /// </summary>
    public partial class ResultConfigUserControl : UserControl
    {
        #region Commands

        /// <summary>
        /// Routed commands owned by this control. Their execute and can-execute handlers are
        /// attached through CommandBindings in the constructor, so commands raised from elements
        /// inside this control's tree are handled there.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("AddCommand", typeof(ResultConfigUserControl));
        public static RoutedCommand DeleteCommand = new RoutedCommand("DeleteCommand", typeof(ResultConfigUserControl));
        public static RoutedCommand EditOrderCommand = new RoutedCommand("EditOrderCommand", typeof(ResultConfigUserControl));
        public static RoutedCommand FormulaEditorCommand = new RoutedCommand("FormulaEditorCommand", typeof(ResultConfigUserControl));
        public static RoutedCommand ShowDiagramCommand = new RoutedCommand("ShowDiagramCommand", typeof(ResultConfigUserControl));

        #endregion

        #region Dependency properties

        /// <summary>
        /// Set through the one-way binding to WindowContext.Instance. Each change reaches
        /// OnPropertyChanged, which calls initData.
        /// </summary>
        public GcAnalyzer CurrentAnalyzer
        {
            get { return (GcAnalyzer)GetValue(currentAnalyzerProperty); }
            set { SetValue(currentAnalyzerProperty, value); }
        }
        /// <summary>
        /// The registered name "CurrentAnalyzer" must match the path used by the constructor's
        /// binding and the CLR wrapper above.
        /// </summary>
        private static readonly DependencyProperty currentAnalyzerProperty =
            DependencyProperty.Register("CurrentAnalyzer", typeof(GcAnalyzer), typeof(ResultConfigUserControl));

        /// <summary>
        /// Bound the same way as CurrentAnalyzer. Add, delete and the lookup lists all work against
        /// this application's ResultConfigList and StreamList.
        /// </summary>
        public GcApplication CurrentApplication      
        {
            get { return (GcApplication)GetValue(currentApplicationProperty); }
            set { SetValue(currentApplicationProperty, value); }
        }
        private static readonly DependencyProperty currentApplicationProperty =
            DependencyProperty.Register("CurrentApplication", typeof(GcApplication), typeof(ResultConfigUserControl));

        /// <summary>
        /// Defaults to 0. It is written by SetSelectedStreamId on unload and read on load by
        /// SelectStreamGroup and SetCurrentInView.
        /// </summary>
        public static readonly DependencyProperty selectedStreamIdProperty =
           DependencyProperty.Register("SelectedStreamId", typeof(int), typeof(ResultConfigUserControl), new UIPropertyMetadata(0));
        public int SelectedStreamId
        {
            get { return (int)GetValue(selectedStreamIdProperty); }
            set { SetValue(selectedStreamIdProperty, value); }
        }

        /// <summary>
        /// Defaults to 0. SetCurrentInView only acts when this is greater than 0, so until a row
        /// has been current at unload, no row is restored.
        /// </summary>
        public static readonly DependencyProperty selectedResultIdProperty =
           DependencyProperty.Register("SelectedResultId", typeof(int), typeof(ResultConfigUserControl), new UIPropertyMetadata(0));
        public int SelectedResultId
        {
            get { return (int)GetValue(selectedResultIdProperty); }
            set { SetValue(selectedResultIdProperty, value); }
        }

        #endregion


        #region Member variables

        /// <summary>
        /// A fresh GUID for each instance lets several instances register their own diagram region
        /// with the shared region manager without a name clash.
        /// </summary>
        readonly string _regionName = "DiagramRegion_" + Guid.NewGuid();
        /// <summary>
        /// The view name under which the ReferenceDiagram is added to the region and later looked
        /// up by GetView.
        /// </summary>
        readonly string _diagramName = "ReferenceDiagram";

        #endregion

        public ResultConfigUserControl()
        {
            #region Initialisation

            InitializeComponent();
            
            // Runs before the WindowContext bindings further down are set, so CurrentApplication
            // still has its default value here. When the bindings deliver a value,
            // OnPropertyChanged runs initData again.
            initData();
            Loaded += ResultConfigUserControl_Loaded;
            Unloaded += ResultConfigUserControl_Unloaded;
            // The grid's own Loaded handler attaches the CurrentChanged and Unloaded handlers, so
            // that they are paired with its load and unload.
            ResultConfigGrid.Loaded += ResultConfigGrid_Loaded;
            ResultConfigGrid.Paste += ResultConfigGrid_Paste; 

            // XAML bindings resolve against the control itself, for example the ApplicationStreams
            // lookup list.
            DataContext = this;

            CommandBindings.Add(new CommandBinding(AddCommand,
                                                   (sender, e) =>
                                                       {
                                                           // A new row inherits the stream of the grid's
                                                           // current row. With no current row, AddItem is
                                                           // called without a stream.
                                                           GcResultConfig baseResult = ResultConfigGrid.CurrentItem as GcResultConfig;

                                                           GcResultConfig newItem = null;
                                                           if (baseResult != null)
                                                           {
                                                               newItem = CurrentApplication.ResultConfigList.AddItem(baseResult.StreamId);
                                                           }
                                                           else
                                                           {
                                                               newItem = CurrentApplication.ResultConfigList.AddItem();
                                                           }
                                                           // Setting both SelectedItem and CurrentItem focuses
                                                           // the new row; the resulting CurrentChanged also
                                                           // refreshes the diagram for it.
                                                           ResultConfigGrid.SelectedItem = newItem;
                                                           ResultConfigGrid.CurrentItem = newItem;
                                                       }, (sender, e) =>
                                                              {
                                                                  // Adding is enabled only when an application is
                                                                  // present and has at least one stream.
                                                                  e.CanExecute = CurrentApplication != null &&
                                                                                 CurrentApplication.StreamList.Count > 0;
                                                              }));
            CommandBindings.Add(new CommandBinding(DeleteCommand,
                                                   (sender, e) =>
                                                       {
                                                           // The selection is copied to an array first, because
                                                           // removing items can change SelectedItems while it
                                                           // is being enumerated.
                                                           var toDelete =
                                                               ResultConfigGrid.SelectedItems.Cast
                                                                   <GcResultConfig>().ToArray();
                                                           foreach(var item in toDelete)
                                                           {
                                                               CurrentApplication.ResultConfigList.Remove(item);
                                                           }
                                                       }, (sender, e) =>
                                                              {
                                                                  e.CanExecute = ResultConfigGrid.SelectedItems.Count > 0;
                                                              }));
            CommandBindings.Add(new CommandBinding(EditOrderCommand,
                                                   (sender, e)  =>
                                                       {
                                                           // Opens the order dialog modally, with the shell
                                                           // window as its owner.
                                                           var orderDialog = new ResultOrderDialog();
                                                           orderDialog.ShowDialog(WindowContextHelper.GetShell());
                                                       }, (sender,e) =>
                                                              {
                                                                  e.CanExecute = CurrentApplication != null;
                                                              }));
            CommandBindings.Add(new CommandBinding(FormulaEditorCommand,
                                                   (sender,e) =>
                                                       {
                                                           ShowFormulaEditor();
                                                       }, (sender,e) =>
                                                              {
                                                                  bool canExecute = false;
                                                                  // Enabled only when an analyzer whose capabilities
                                                                  // support formulas and an application are both
                                                                  // present. The role check happens later, in
                                                                  // ShowFormulaEditor, so an unauthorized user still
                                                                  // sees the command enabled and gets a warning.
                                                                  if (CurrentAnalyzer != null && CurrentAnalyzer.Capabilities.Capabilities.SupportsFormula && CurrentApplication != null)
                                                                  {
                                                                      canExecute = true;
                                                                  }
                                                                      e.CanExecute = canExecute;
                                                              }));
            CommandBindings.Add(new CommandBinding(ShowDiagramCommand, (sender,e) => DiagramCommand(), (sender,e) =>
                                                                                {
                                                                                    // The toggle is enabled when the diagram is visible,
                                                                                    // so it can be hidden, or when the grid has a
                                                                                    // current GcResultConfig, which ShowDiagram needs to
                                                                                    // build its view model.
                                                                                    e.CanExecute = false;
                                                                                    if (IsDiagramVisible)
                                                                                    {
                                                                                        e.CanExecute = true;
                                                                                    }

                                                                                    var result = ResultConfigGrid.CurrentItem as GcResultConfig;
                                                                                    if (result != null)
                                                                                    {
                                                                                        e.CanExecute = true;
                                                                                    }
                                                                                }));

            // OneWay means values flow only from WindowContext.Instance into this control; setting
            // the properties here never changes the shared context.
            Binding bindAnalyzer = new Binding("CurrentAnalyzer")
                                       {
                                           Source = WindowContext.Instance,
                                           Mode = BindingMode.OneWay
                                       };
            BindingOperations.SetBinding(this, ResultConfigUserControl.currentAnalyzerProperty, bindAnalyzer);
          
            Binding bindApplication = new Binding("CurrentApplication")
            {
                Source = WindowContext.Instance,
                Mode = BindingMode.OneWay
            };
            BindingOperations.SetBinding(this, ResultConfigUserControl.currentApplicationProperty, bindApplication);

            // Attaching the unique name to the DiagramRegion element lets the region manager
            // create the region that ShowDiagram, HideDiagram and UpdateDiagram look up by that
            // name.
            RegionManager.SetRegionName(DiagramRegion, _regionName);

            #endregion
        }

        #region Base every AnaPro Control to Analyzer/Application

        /// <summary>
        /// A change to either the analyzer or the application reruns initData. For example,
        /// switching application rebuilds all four lookup lists for the new application. Changes to
        /// other properties only go to the base implementation.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == currentAnalyzerProperty)
            {
                initData();
            }

            if (e.Property == currentApplicationProperty)
            {
                initData();
            }
        }

        /// <summary>
        /// Initialize view the first time it is loaded.
        /// </summary>
        private void ResultConfigUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The order matters: the lookup lists are built first, then groups are expanded so
            // that the stored row can be reached, then the current row is restored, and finally
            // the diagram starts hidden on every load.
            initData();
            SelectStreamGroup();
            SetCurrentInView();
            HideDiagram();
        }

        private void ResultConfigUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Saves the current row's stream and result ids before the view goes away, so the next
            // Loaded can restore them.
            SetSelectedStreamId();
        }

        private void initData()
        {
            InitValidValuesForApplication();
        }

        #endregion

        #region Initialize datagrids

        private void InitValidValuesForApplication()
        {
            // The grid's collection view comes from the resource ResultConfigDgcvs. Its current
            // item is cleared before the lookup lists are replaced; this step is skipped when the
            // resource or its view does not exist yet.
            DataGridCollectionViewSource dataSource = this.FindResource("ResultConfigDgcvs") as DataGridCollectionViewSource;
            if (dataSource != null)
            {
                if (dataSource.View != null)
                    dataSource.View.MoveCurrentTo(null);
            }

            // Each list is assigned to its dependency property, so bindings on the grid pick up
            // the new list instances.
            ApplicationStreams = StreamInfoPair.BuildList(CurrentApplication);
            ApplicationLimits = LimitInfoPair.BuildListWithAdditional(CurrentApplication);
            ApplicationAnalogOutputs = AnalogOutputInfoPair.BuildListWithAdditional(CurrentApplication);
            ApplicationDigitalOutputs = DigitalOutputInfoPair.BuildListWithAdditional(CurrentApplication);
        }

        #endregion

        #region Validity properties

        /// <summary>
        /// The four lookup-list properties below stay null until initData first assigns them.
        /// </summary>
        public static readonly DependencyProperty ApplicationStreamsProperty =
            DependencyProperty.Register("ApplicationStreams", typeof(List<StreamInfoPair>),
            typeof(ResultConfigUserControl), new UIPropertyMetadata(null));
        public List<StreamInfoPair> ApplicationStreams
        {
            get { return (List<StreamInfoPair>)GetValue(ApplicationStreamsProperty); }
            set { SetValue(ApplicationStreamsProperty, value); }
        }

        public static readonly DependencyProperty ApplicationLimitsProperty =
            DependencyProperty.Register("ApplicationLimits", typeof(List<LimitInfoPair>),
            typeof(ResultConfigUserControl), new UIPropertyMetadata(null));
        public List<LimitInfoPair> ApplicationLimits
        {
            get { return (List<LimitInfoPair>)GetValue(ApplicationLimitsProperty); }
            set { SetValue(ApplicationLimitsProperty, value); }
        }

        public static readonly DependencyProperty ApplicationAnalogOutputsProperty =
            DependencyProperty.Register("ApplicationAnalogOutputs", typeof(List<AnalogOutputInfoPair>),
            typeof(ResultConfigUserControl), new UIPropertyMetadata(null));
        public List<AnalogOutputInfoPair> ApplicationAnalogOutputs
        {
            get { return (List<AnalogOutputInfoPair>)GetValue(ApplicationAnalogOutputsProperty); }
            set { SetValue(ApplicationAnalogOutputsProperty, value); }
        }

        public static readonly DependencyProperty ApplicationDigitalOutputsProperty =
            DependencyProperty.Register("ApplicationDigitalOutputs", typeof(List<DigitalOutputInfoPair>),
            typeof(ResultConfigUserControl), new UIPropertyMetadata(null));
        public List<DigitalOutputInfoPair> ApplicationDigitalOutputs
        {
            get { return (List<DigitalOutputInfoPair>)GetValue(ApplicationDigitalOutputsProperty); }
            set { SetValue(ApplicationDigitalOutputsProperty, value); }
        }

        #endregion

        #region Diagram

        /// <summary>
        /// Toggles the diagram based on whether its view is currently active in the region.
        /// </summary>
        private void DiagramCommand()
        {
            if (IsDiagramVisible == false)
            {
                ShowDiagram();
            }
            else
            {
                HideDiagram();
            }
        }

        /// <summary>
        /// Resolves the region manager from the Unity container on every read. It returns false
        /// when the region is not registered, and true only when the diagram view is among the
        /// region's active views.
        /// </summary>
        private bool IsDiagramVisible
        {
            get
            {
                IRegionManager manager = UnityProvider.Container.Resolve<IRegionManager>();
                if (manager.Regions.ContainsRegionWithName(_regionName) == true)
                {
                    IRegion region = manager.Regions[_regionName];
                    return region.ActiveViews.Contains(region.GetView(_diagramName) as ReferenceDiagram);
                }
                return false;
            }
        }

        /// <summary>
        /// Refreshes the diagram only when the new current item is a GcResultConfig. Otherwise the
        /// diagram keeps its previous content.
        /// </summary>
        private void ResultConfigGrid_CurrentChanged(object sender, DataGridCurrentChangedEventArgs e)
        {
            var result = ResultConfigGrid.CurrentItem as GcResultConfig;
            if(result == null)
                return;

            UpdateDiagram(result);
        }

        /// <summary>
        /// The diagram view is created and added under _diagramName on the first show and reused
        /// after that. It is filled from the current row and then activated, and the button caption
        /// switches to the localized hide text.
        /// </summary>
        private void ShowDiagram()
        {
            IRegionManager manager = UnityProvider.Container.Resolve<IRegionManager>();
            IRegion region = manager.Regions[_regionName];
            ReferenceDiagram diagram = region.GetView(_diagramName) as ReferenceDiagram;
            if (diagram == null)
            {
                diagram = new ReferenceDiagram();
                region.Add(diagram, _diagramName);
            }

            var result = ResultConfigGrid.CurrentItem as GcResultConfig;
            var vm = ResultReferenceDiagramHandler.BuildVmFromResult(result);
            diagram.Update(vm);

            region.Activate(diagram);

            DiagramButton.Content = MessageBuilder.BuildMessage("steCaption_ResultDiagramButton_Hide", "Hide Connections");
        }

        /// <summary>
        /// Deactivating keeps the view in the region, so the next ShowDiagram reuses it. The
        /// caption changes only when the view exists; before the first show, the button keeps its
        /// XAML content.
        /// </summary>
        private void HideDiagram()
        {
            IRegionManager manager = UnityProvider.Container.Resolve<IRegionManager>();
            IRegion region = manager.Regions[_regionName];
            if (region == null)
                return;

            ReferenceDiagram diagram = region.GetView(_diagramName) as ReferenceDiagram;
            if (diagram != null)
            {
                region.Deactivate(diagram);
                DiagramButton.Content = MessageBuilder.BuildMessage("steCaption_ResultDiagramButton_Show", "Show Connections");
            }
        }

        /// <summary>
        /// Updates the diagram even while it is deactivated, because GetView still finds the view,
        /// so a later show starts from the current row. It does nothing before the diagram has been
        /// created.
        /// </summary>
        private void UpdateDiagram(GcResultConfig result)
        {
            IRegionManager manager = UnityProvider.Container.Resolve<IRegionManager>();
            IRegion region = manager.Regions[_regionName];
            if (region == null)
                return;

            ReferenceDiagram diagram = region.GetView(_diagramName) as ReferenceDiagram;
            if(diagram == null)
                return;

            var vm = ResultReferenceDiagramHandler.BuildVmFromResult(result);
            diagram.Update(vm);
        }

        #endregion 

        /// <summary>
        /// The handlers are attached on each grid load and removed on the matching unload, so
        /// reloading the grid never leaves them attached twice.
        /// </summary>
        private void ResultConfigGrid_Loaded(object sender, RoutedEventArgs e)
        {
            ResultConfigGrid.Unloaded += ResultConfigGrid_Unloaded;
            ResultConfigGrid.CurrentChanged += ResultConfigGrid_CurrentChanged;
        }

        private void ResultConfigGrid_Unloaded(object sender, RoutedEventArgs e)
        {
            BaseDataGrid victim = sender as BaseDataGrid;
            victim.Unloaded -= ResultConfigGrid_Unloaded;
            victim.CurrentChanged -= ResultConfigGrid_CurrentChanged;
        }

        /// <summary>
        /// Handles two levels of grouping. Every top-level group is expanded. A second-level group
        /// is expanded only when its first item belongs to SelectedStreamId and to the current
        /// application; others and empty ones are collapsed. For example, with SelectedStreamId 2,
        /// only the group whose first result has StreamId 2 opens.
        /// </summary>
        public void SelectStreamGroup()
        {
            OBJECT.CS3Trace(this);

			DataGridContext _dataGridContext = DataGridControl.GetDataGridContext(ResultConfigGrid);
			DataGridCollectionView viewRoot = this.ResultConfigGrid.ItemsSource as DataGridCollectionView;
            if (viewRoot != null)
            {
                ReadOnlyObservableCollection<object> rootGroups = viewRoot.Groups;
                foreach (CollectionViewGroup group in rootGroups)
                {
                    _dataGridContext.ExpandGroup(group);
                    //Expand level 1 if they contain the selected item
                    foreach (object itemLevel2 in group.Items)
                    {
                        CollectionViewGroup level2Group = itemLevel2 as CollectionViewGroup;
                        if (level2Group.Items.Count > 0)
                        {
                           GcResultConfig config = level2Group.Items[0] as GcResultConfig;
                           if (config  != null && config.StreamId == SelectedStreamId && config.ApplicationId == WindowContext.Instance.CurrentApplication.Id) 
                               _dataGridContext.ExpandGroup(level2Group);
                            else
                               _dataGridContext.CollapseGroup(level2Group);
                        }
                        else
                            _dataGridContext.CollapseGroup(level2Group);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up in the source list the row whose stream and id match the stored values, clears
        /// the selection, makes that row current and scrolls it into view. For example, after an
        /// unload that stored stream 3 and result 7, the reload shows that row.
        /// </summary>
        private void SetCurrentInView()
        {
            OBJECT.CS3Trace(this);

            DataGridContext _dataGridContext = DataGridControl.GetDataGridContext(ResultConfigGrid);
            DataGridCollectionView viewRoot = this.ResultConfigGrid.ItemsSource as DataGridCollectionView;
            if( viewRoot != null && SelectedResultId > 0)
            {
                GcResultConfigList list = viewRoot.SourceCollection as GcResultConfigList;
                // Both ids are matched because the lookup combines the stored stream with the
                // stored result id.
                GcResultConfig userClickedresult = list.FirstOrDefault(p => p.StreamId == SelectedStreamId && 
                                                                    p.Id ==  SelectedResultId);
                if (userClickedresult != null)
                {
                    this.ResultConfigGrid.SelectedItems.Clear();
                    viewRoot.MoveCurrentTo(userClickedresult);
                    ResultConfigGrid.BringItemIntoView(userClickedresult);
                }
            }
        }

        /// <summary>
        /// Called on unload. It copies the ids of the view's current result into the dependency
        /// properties; with no current GcResultConfig, the previous values are kept.
        /// </summary>
        private void SetSelectedStreamId()
        {
            OBJECT.CS3Trace(this);

            DataGridContext _dataGridContext = DataGridControl.GetDataGridContext(ResultConfigGrid);
            DataGridCollectionView viewRoot = this.ResultConfigGrid.ItemsSource as DataGridCollectionView;
            if (viewRoot != null && viewRoot.CurrentItem != null)
            {
                GcResultConfig result = viewRoot.CurrentItem as GcResultConfig;
                if (result != null)
                {
                    SelectedStreamId = result.StreamId;
                    SelectedResultId = result.Id;
                }
            }
        }

        #region FormulaConstants
        /// <summary>
        /// Users in the three roles listed below launch the external formula program for the
        /// current analyzer. All other roles get a warning dialog instead.
        /// </summary>
        private void ShowFormulaEditor()
        {
            bool isAuthorized = false;
            // Only the super, configure and maintain roles may open the formula editor. Every other role
            // gets a warning instead.
            switch(WindowContext.Instance.AuthorizedRole)
            {
                case AuthorizationRoles.SuperRole:
                case AuthorizationRoles.ConfigureRole:
                case AuthorizationRoles.MaintainRole:
                    isAuthorized = true;
                    break;
     
            }

            if(isAuthorized)
            {
                // Double quotes are removed and trailing backslashes trimmed so the user name
                // stays one quoted argument; a trailing backslash would otherwise escape the
                // closing quote under Windows command-line parsing. For example, a"b\ becomes ab.
                // A null name becomes empty.
                string userName = (WindowContext.Instance.CurrentAnalyzer.Username ?? string.Empty).Replace("\"", string.Empty).TrimEnd('\\');
                // The argument string is the analyzer's IP address, the UI culture name and the
                // quoted user name, separated by spaces.
                string analyzerAddress = string.Format("{0} {1} \"{2}\"", WindowContext.Instance.CurrentAnalyzer.IpAddress.ToString(), Thread.CurrentThread.CurrentUICulture,
                    userName);
                ExternalExecutables.LaunchProgram(LaunchProgramType.Formula, analyzerAddress);
            }
            else
            {
                // Both arguments are message keys for the warning's main and detail text.
                MessageDialog.Show( MessageDialog.MessageDialogType.Warning, "steMessage_Formula_InsufficientMain", "steMessage_Formula_InsufficientDetail");
            }
        }
        #endregion
        /// <summary>
        /// Applies each pasted data entry to the view's current item through
        /// GcResultConfig.CreateFromObject. When there is no grid or no current item it returns
        /// early and leaves Handled unset.
        /// </summary>
        private void ResultConfigGrid_Paste(object sender, BaseDataGrid.PasteEventArgs e)
        {
            var victim = sender as BaseDataGrid;
            if (victim == null)
                return;
            var viewRoot = victim.ItemsSource as DataGridCollectionView;
            if (viewRoot == null || viewRoot.CurrentItem == null)
                return;
            object currentItem = viewRoot.CurrentItem;
            for (int i = 0; i < e.Data.Count; i ++ )
            {
                GcResultConfig.CreateFromObject(currentItem, e.Data[i]);
            }
            // Marks the paste as handled only after every entry has been applied.
            e.Handled = true;
        }
    }
}
