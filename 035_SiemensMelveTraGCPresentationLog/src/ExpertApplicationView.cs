/*
 * Navigation view model for the expert "Application View" tree. The constructor builds the fixed
 * top-level steps and the application-hardware group, then adds a method-list node for the current
 * application and the train node when the analyzer supports trains. Later changes to the window
 * context's analyzer or application rebuild these two nodes. Train-filter events walk the
 * method-list subtree and collapse nodes that do not belong to the selected train. Instances come
 * only from BuildViewModel, because the constructor is private.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.UserControls;
using Unity;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public class ExpertApplicationView : NavigationView
    {
        /// <summary>
        /// Taken from the parent window's DataContext; the method-list node is built from its
        /// CurrentApplication.
        /// </summary>
        private readonly WindowContext _context;
        private readonly IMainPresenterService _presenter;

        public static INavigationView BuildViewModel(IMainPresenterService mainPresenter)
        {
            return new ExpertApplicationView(mainPresenter);
        }

        private ExpertApplicationView(IMainPresenterService mainPresenter)
            : base("Application View", 800, KnownViewTypes.Application, NavigationViewType.TreeView, null, null, null)
        {
            _presenter = mainPresenter;
            _context = mainPresenter.GetParentWindow().DataContext as WindowContext;

            // The handlers are attached before the tree is built, and InitNavigationTree calls
            // both rebuild methods once itself for the initial state.
            _context.ApplicationChanged += Context_ApplicationChanged;
            _context.AnalyzerChanged += Context_AnalyzerChanged;

            IEventAggregator am = UnityProvider.Container.Resolve<IEventAggregator>();
            TrainFilterChangedEvent evTrainFilter = am.GetEvent<TrainFilterChangedEvent>();
            // no unsubscribe required, 
            evTrainFilter.Subscribe(OnTrainFilterChanged);

            Caption = MessageBuilder.BuildMessage("steCaption_ViewName_ApplicationView", "Application View");
            InitNavigationTree();
        }

        private void OnTrainFilterChanged(TrainFilterChangedArgument argument)
        {
            ApplyTrainFilter(argument.SelectedTrainId);
        }

        private void Context_AnalyzerChanged(object sender, EventArgs e)
        {
            AddRemoveTrainNode();
        }

        private void Context_ApplicationChanged(object sender, EventArgs e)
        {
            _presenter.GetParentWindow();
            AddRemoveMethodsNode();
        }

        private void InitNavigationTree()
        {
            AddNavigationNode(null, "Overview", "steCaption_AppNavOverview", typeof(ApplicationOverviewPage));
            AddNavigationNode(null, "ApplicationAlarms", "steCaption_AnalyzerNavigation_AlarmLog", typeof(AlarmLogPage));
            AddNavigationNode(null, "Main_Results", "steCaption_AnalyzerNavigation_Results",
              typeof(ApplicationResultsPage));

            // The hardware group is built by hand so its children can be attached before the group
            // is added to Steps.
            ITreeNodeVm appHW = new NavigationStep("AppHW", "steCaption_Hardware_ApplicationHardware", typeof(FrameworkElement));

            // Trains is added first, unconditionally; AddRemoveTrainNode at the end removes it
            // again if the analyzer lacks train support.
            AddAppHWChild(appHW, "Trains", "steCaption_AppNavTrains", typeof(ApplicationTrainPage));
            AddAppHWChild(appHW, "Detector", "steCaption_AppNav_Detectors", typeof(AppHWDetectorPage));
            AddAppHWChild(appHW, "TempController", "steCaption_AppNav_TemperatureControllers", typeof(AppHWTempControllerPage));
            AddAppHWChild(appHW, "PressController", "steCaption_AppNav_PressureControllers", typeof(AppHWPressControllerPage));
            AddAppHWChild(appHW, "AI", "steCaption_AppNav_AnalogInputs", typeof(AppHWAnalogInputPage));
            AddAppHWChild(appHW, "AO", "steCaption_AppNav_AnalogOutputs", typeof(AppHWAnalogOutputPage));
            AddAppHWChild(appHW, "DI", "steCaption_AppNav_DigitalInputs", typeof(AppHWDigitalInputPage));
            AddAppHWChild(appHW, "DO", "steCaption_AppNav_DigitalOutputs", typeof(AppHWDigitalOutputPage));

            Steps.Add(appHW);

            AddNavigationNode(null, "Streams and Sequences", "steCaption_AppNavSequences",
              typeof(ApplicationSequencePage));


            AddNavigationNode(null, "Main_Limits", "steCaption_AppNavLimitsAndAlarmHandler", typeof(LimitsAndAlarmHandlerPage));
            // The method list is inserted after the fixed steps and then moved to position 3 by
            // AddRemoveMethodsNode.
            AddRemoveMethodsNode();
            AddRemoveTrainNode();
        }


        /// <summary>
        /// NavigationStep receives the parent node, and the new node is also appended to the
        /// parent's Children; the caller gets the node back for reordering.
        /// </summary>
        private static ITreeNodeVm AddAppHWChild(ITreeNodeVm appHWNode, string logicalPath, string caption, Type controlType)
        {
            ITreeNodeVm vm = new NavigationStep(appHWNode, logicalPath, caption, controlType);
            appHWNode.Children.Add(vm);
            return vm;
        }

        /// <summary>
        /// Replaces the top-level method-list node with one for the current application, or leaves
        /// none. The match uses the exact MethodListNodeVm type, so derived types are not found.
        /// </summary>
        private void AddRemoveMethodsNode()
        {

            // remove the last method list if present
            ITreeNodeVm vmToRemove = Steps.FirstOrDefault(n => n.GetType().Equals(typeof(MethodListNodeVm)));
            if (vmToRemove != null)
            {
                Steps.Remove(vmToRemove);

                // The removed node is disposed after it leaves Steps, if it implements
                // IDisposable.
                IDisposable dispObject = vmToRemove as IDisposable;
                if (dispObject != null)
                {
                    dispObject.Dispose();
                }
            }

            var dataObjApp = _context.CurrentApplication;
            if (dataObjApp != null)
            {
                // A node is created only if AnalyzerContext knows an application with the same Id
                // as the window context's current one.
                var eqApp = AnalyzerContext.GetApplication(dataObjApp.Id);
                if (eqApp != null)
                {
                    ITreeNodeVm vm = new MethodListNodeVm(eqApp, null);
                    Steps.Add(vm);
                }
            }

            // The new node is moved to top-level index 3, e.g. directly after Overview,
            // ApplicationAlarms and Main_Results when those are the first three steps.
            vmToRemove = Steps.FirstOrDefault(n => n.GetType().Equals(typeof(MethodListNodeVm)));
            if (vmToRemove != null)
            {
                int index = Steps.IndexOf(vmToRemove);
                Steps.Move(index, 3);
            }

        }

        /// <summary>
        /// Keeps the "Trains" child of the hardware group in step with the current analyzer's
        /// SupportsTrain capability; with no analyzer, trains count as unsupported.
        /// </summary>
        private void AddRemoveTrainNode()
        {
            bool supportsTrains = false;
            var dataObjAnalyzer = WindowContext.Instance.CurrentAnalyzer;
            if (dataObjAnalyzer != null && dataObjAnalyzer.Capabilities.Capabilities.SupportsTrain)
            {
                supportsTrains = true;
            }

            // Nothing happens if no top-level node has the id "AppHW".
            ITreeNodeVm appHW = Steps.FirstOrDefault(n => n.NodeId.Equals("AppHW"));
            if (appHW != null)
            {
                ITreeNodeVm trainNode = appHW.Children.FirstOrDefault(n => n.NodeId.Equals("Trains"));
                if (trainNode != null)
                {
                    if (!supportsTrains)
                    {
                        appHW.Children.Remove(trainNode);
                    }
                }
                else
                {
                    // AddAppHWChild appends at the end, so the node is taken out and reinserted at
                    // index 0 to stay the first hardware child, as InitNavigationTree places it.
                    if (supportsTrains)
                    {
                        ITreeNodeVm vm = AddAppHWChild(appHW, "Trains", "steCaption_AppNavTrains", typeof(ApplicationTrainPage));
                        appHW.Children.Remove(vm);
                        appHW.Children.Insert(0, vm);
                    }
                }
            }
        }

        /// <summary>
        /// Logs the selected id, then filters only the method-list subtree; other top-level nodes
        /// keep their visibility.
        /// </summary>
        private void ApplyTrainFilter(int? selectedId)
        {
            CS3Trace cs3 = this.CS3Trace();
            cs3.InfoHigh(msg => selectedId);

            // apply filter to MethodListNodeVm only
            ITreeNodeVm node = Steps.FirstOrDefault(n => n.GetType().Equals(typeof(MethodListNodeVm)));
            if (node != null)
            {
                TraverseNode(node, selectedId);
            }
        }

        /// <summary>
        /// Applies the train currently chosen in TrainFilterVM to a given node, or shows all
        /// train-dependent nodes when no train is chosen.
        /// </summary>
        public static void UpdateVisibilityOfNode(ITreeNodeVm node)
        {
            var train = TrainFilterVM.Instance.CurrentTrain;
            if (train != null)
            {
                TraverseNode(node, train.Id);
            }
            else
            {
                TraverseNode(node, null);
            }
        }

        /// <summary>
        /// Depth-first walk: children are processed before their parent, and every child is visited
        /// even if the parent ends up collapsed. Nodes that are not ITrainDependentTreeNode keep
        /// their visibility.
        /// </summary>
        private static void TraverseNode(ITreeNodeVm node, int? selectedId)
        {
            foreach (ITreeNodeVm childVM in node.Children)
            {
                TraverseNode(childVM, selectedId);
            }

            if (node is ITrainDependentTreeNode)
            {
                ITrainDependentTreeNode trainDependentNode = node as ITrainDependentTreeNode;
                bool visible = false;

                // Example: selected id 2 shows a node only if IsTrainElement(2) is true; a null id
                // shows every train-dependent node.
                if (selectedId.HasValue)
                {
                    if (trainDependentNode.IsTrainElement(selectedId.Value))
                    {
                        visible = true;
                    }
                }
                else
                {
                    visible = true;
                }

                if (!visible)
                {
                    // When a selected node is hidden, selection moves to its parent so the
                    // selection does not stay on an invisible node.
                    if (node.IsSelected)
                    {
                        node.Parent.IsSelected = true;
                    }

                    trainDependentNode.Visibility = Visibility.Collapsed;
                    return;
                }
                trainDependentNode.Visibility = Visibility.Visible;
            }
        }
    }
}
