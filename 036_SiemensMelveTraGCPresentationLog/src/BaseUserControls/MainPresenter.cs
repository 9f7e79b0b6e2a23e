using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Windows.Input;
using System.Windows;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    public class MainPresenter : IMainPresenterService, INavigationService
    {
        /// <summary>
        /// Identifies one history entry by navigation view, node and, for application views only,
        /// the application. Two entries count as equal when all three match, so the argument passed
        /// along with a node plays no part in the comparison.
        /// </summary>
        private class CombinedViewNodeId 
        {
            public int ViewId { get; internal set; }
            public string NodeId { get; internal set; }
            public int? AppId { get; internal set; }

            public CombinedViewNodeId(int viewId, string nodeId, int? appId)
            {
                ViewId = viewId;
                NodeId = nodeId;
                AppId = appId;
            }

            public override string ToString()
            {
                // Builds the line shown by the debug dialog and the trace, e.g. view 3, node
                // "A/B", app 5 gives "3 A/B 5". A null AppId leaves the last field empty, and a
                // null NodeId leaves an extra space.
                return ViewId.ToString() + " " + NodeId + " " + AppId;
            }

            public override bool Equals(object obj)
            {
                // Matches the same instance first, then falls back to comparing the three fields
                // one by one.
                if (base.Equals(obj))
                    return true;

                if (obj is CombinedViewNodeId)
                {
                    CombinedViewNodeId comp = obj as CombinedViewNodeId;
                    if (comp.NodeId == NodeId)
                        if (comp.ViewId.Equals(ViewId))
                            if(comp.AppId.Equals(AppId))
                                return true;
                }
                return false;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly MainUserControl _mainUserControl;
        private NavigationUserControl _navigationUserControl;

        /// <summary>
        /// The top of the back stack is always the current location, so the page the user would
        /// return to sits one entry below it. The forward stack holds the entries moved off the
        /// back stack by GoBack.
        /// </summary>
        private Stack<CombinedViewNodeId> _navigationBackSteps = new Stack<CombinedViewNodeId>();
        private Stack<CombinedViewNodeId> _navigationForwardSteps = new Stack<CombinedViewNodeId>();

        // For navigation within the analyzer page, invoking NavigateTo must be ignored
        // otherwise history is lost.
        bool _ignoreInternalNavigation;

        public DelegateCommand NavigateBackCommand;
        public DelegateCommand NavigateForwardCommand;
        public DelegateCommand NavDebugCommand;

        public MainPresenter(IUnityContainer container)
        {
            // Get hold of the various modules we'll be commanding later in the initialization phase
            _regionManager = container.Resolve<IRegionManager>();
            _eventAggregator = container.Resolve<IEventAggregator>();
            _mainUserControl = container.Resolve<MainUserControl>();

            // publish the interface so we can be found later
            container.RegisterInstance<IMainPresenterService>(this);

            // CanExecute is re-read only when StoreNavigationStep, GoBack or GoForward raise
            // CanExecuteChanged, so buttons bound to these commands follow those calls.
            NavigateBackCommand = new DelegateCommand(x => GoBack(), x => CanGoBack);
            NavigateForwardCommand = new DelegateCommand(x => GoForward(), x => CanGoForward);
            NavDebugCommand = new DelegateCommand(x =>
                                                      {
                                                          StringBuilder builder = new StringBuilder();
                                                          var forwards = _navigationForwardSteps.ToArray();
                                                          // ToArray lists a stack from the top down. Walking
                                                          // the forward entries in reverse prints the next
                                                          // forward step last, right before the ">>" marker.
                                                          // The current location follows on the marker's own
                                                          // line, and older back steps come below it.
                                                          for (int i = forwards.Length - 1; i >= 0; i--)
                                                          {
                                                              builder.AppendLine(forwards[i].ToString());
                                                          }
                                                          builder.Append(">>");
                                                          var backwards = _navigationBackSteps.ToArray();
                                                          for (int i = 0; i < backwards.Length; i++)
                                                          {
                                                              builder.AppendLine(backwards[i].ToString());
                                                          }
                                                          MessageDialog.Show(builder.ToString());
                                                      });
        }

        public void Initialize()
        {
            // The results area is managed as a region manager with the unity framework. This means that new
            // control panels can be managed through their own managers. We should make this analyzer view
            // available via the module manager and have it register itself with the region manager
            // we're going to add ourself into the main viewer area
            _regionManager.AddToRegion("MainRegion", _mainUserControl);
            // The control is added and then activated so that it becomes the visible view in the
            // main region.
            _regionManager.Regions["MainRegion"].Activate(_mainUserControl);

            _navigationUserControl = new NavigationUserControl();

            // The navigation area is managed as a region manager with the unity framework. This means that new
            // control panels can be managed through their own managers. We should make this analyzer view
            // available via the module manager and have it register itself with the region manager
            // we're going to add ourself into the main viewer area
            IRegion navigationRegion = _regionManager.Regions["NavigationRegion"];
            // The navigation control is created here instead of being resolved from the container,
            // so there is one instance per Initialize call.
            navigationRegion.Add(_navigationUserControl, "NavigationView");
            navigationRegion.Activate(_navigationUserControl);

            // subscribe to events we might receive
            NavigationStepAvailableEvent navEvent = _eventAggregator.GetEvent<NavigationStepAvailableEvent>();
            navEvent.Subscribe(NavigationStepAvailableEventHandler); 

            // Can also subscribe to events occurring inside of the context...
            WindowContext wc = _mainUserControl.DataContext as WindowContext;
            // Without a WindowContext as DataContext, view changes are never forwarded to
            // SelectView. The region setup above still takes effect.
            if (wc == null)
                return;

            wc.NavigationViewChanged += new EventHandler(context_NavigationViewChanged);
        }

        void context_NavigationViewChanged(object sender, EventArgs e)
        {
            WindowContext context = sender as WindowContext;

            // When we navigate to an entirely different view, we don't want to list
            // all of the pages under the previous navigation view at the same time, do we?
            _mainUserControl.UnselectView();

            // Now we can set it as current.
            _mainUserControl.SelectView(context.CurrentNavigationView);
        }

        public void NavigationStepAvailableEventHandler(NavigationStepAvailableArgument arg)
        {
            WindowContext context = GetWindowContext();
            // Steps published before a WindowContext exists are dropped. They are not queued.
            if (context == null)
                return;

            NavigationView navView = RetrieveView(arg.NavigationViewId) as NavigationView;

            // Steps for an unknown view id, or for a view that is not a NavigationView, are
            // ignored.
            if (navView != null)
            {
                navView.Steps.Add(arg.Step);
            }
        }

        private INavigationView RetrieveView(int id)
        {
            INavigationView result = null;

            WindowContext context = GetWindowContext();
            if (context != null && context.NavigationViews != null)
            {
                foreach (INavigationView view in context.NavigationViews)
                {
                    // Does not stop at the first hit, so if ids repeat, the last matching view
                    // wins. Returns null when none matches.
                    if (view.Id == id)
                        result = view;
                }
            }

            return result;
        }

        public void NavigateTo(NavigationArgument arg)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);


            // A null argument changes neither the view nor the history.
            if (arg == null)
                return;


            if (arg.NavigationView != null)
            {
                switch (arg.NavigationView)
                {
                    case KnownViewTypes.Home:
                        _mainUserControl.SelectHomeView();
                        break;
                    case KnownViewTypes.Analyzer:
                        _mainUserControl.SelectAnalyzerView();
                        break;
                    case KnownViewTypes.Application: 
                        int id = 0;
                        try
                        {
                            // A ViewArgument that cannot be converted is traced, and the
                            // application view is then selected with id 0.
                            id = Convert.ToInt32(arg.ViewArgument);
                        }
                        catch (Exception e)
                        {
                            trace.Error(x => e.Message);
                        }
                        _mainUserControl.SelectApplicationView(id);
                        break;
                }
            }
            INavigationView cnv = WindowContext.Instance.CurrentNavigationView;
            // Without a current navigation view nothing is selected and nothing is stored.
            if (cnv == null)
                return;

            // If NodeID is null, try the current navigation node. 
            // If the current navigation node is also null, try the first node of the current navigation view.
            string nodeId = arg.NodeId;

            // Node resolution order is: the explicit NodeId, then the view's current node, then
            // the view's first node.
            if (nodeId == null)
            {
                if (cnv.CurrentNodeId != null)
                {
                    nodeId = cnv.CurrentNodeId;
                }
                else
                {
                    nodeId = cnv.GetFirstNodeId();
                }
            }

            if (nodeId != null)
            {
                string id = nodeId;
                if (id != null)
                {
                    ITreeNodeVm node = cnv.FindNode(id);
                    // The step is stored before selecting, because selecting the node can raise
                    // NavigateTo again. That repeated call then matches the top of the stack and
                    // is not pushed twice.
                    StoreNavigationStep(cnv, node);

                    NavigateToImpl(node, arg.PathArgument);
                } 
            }
            else
            {
                // When the view has no node at all, an entry holding only the view (and
                // application) is still recorded, so back navigation can return to the view
                // itself.
                StoreNavigationStep(cnv, null);
            }
        }

        public void NavigateToImpl(ITreeNodeVm node, object arg)
        {
            // Best would be to call
            // WindowContext.Instance.CurrentNavigationView.SelectNode(node);
            // unfortunately, the arguments were too closely tied to tree navigation and required
            // too much setup. Thus we have to duplicate some code to set the NavigationArg

            if (WindowContext.Instance.CurrentNavigationView != null &&
                node != null)
            {
                // pass the arguments, stored in the step
                NavigationStep step = node as NavigationStep;

                if (step != null)
                {
                    NavigationStepArgument s = step.NodeArgument as NavigationStepArgument;

                    if (s != null)
                    {
                        // The argument is written into the step's own argument object and stays
                        // there, so a later reselection of this step, for example through back or
                        // forward, reuses it.
                        s.Argument = arg;
                    }

                    // We have to re-select the same node, otherwise events will occur not
                    // triggered by the inner navigation logic, however they are important
                    // THIS ALSO means: NodeArguments get overwritten by storednode->arg
                    WindowContext.Instance.CurrentNavigationView.SelectNode(node);
                }
                else
                {
                    // separate branch if it is not a navigation step:
                    node.NodeArgument = arg;

                    // See above.
                    WindowContext.Instance.CurrentNavigationView.SelectNode(node);

                    // Remove the argument afterwards, leave only navigation steps with arguments.
                    node.NodeArgument = null;
                }

            }
        }

        public System.Windows.Input.ICommand GetNavigateBackCommand()
        {
            return NavigateBackCommand;
        }

        public System.Windows.Input.ICommand GetNavigateForwardCommand()
        {
            return NavigateForwardCommand;
        }

        public System.Windows.Input.ICommand GetNavDebugCommand()
        {
            return NavDebugCommand;
        }

        public void StoreNavigationStep(INavigationView view, ITreeNodeVm node)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);

            // Store Node
            // Node has to be stored with the argument object itself as 
            // well as the current node and the current application
            int? mayBeAppId = null;
            // AppId is recorded only for application views. Home and analyzer entries therefore
            // compare equal whichever application is current.
            if (WindowContext.Instance.CurrentApplication != null &&
                view.GetViewCategory() == KnownViewTypes.Application)
            {
                mayBeAppId = WindowContext.Instance.CurrentApplication.Id;
            }
            string mayBeNodeId = null;
            if (node != null)
                mayBeNodeId = node.NodeId;
            CombinedViewNodeId combinedId = new CombinedViewNodeId(view.Id, mayBeNodeId, mayBeAppId);

            // If a new node is stored, forward history is cleared
            if (_navigationForwardSteps.Count > 0 && !_ignoreInternalNavigation)
            {
                trace.Info(msg => combinedId.ToString(), cleared => "Forward Steps cleared.");
                _navigationForwardSteps.Clear();
            }

            bool sameAsBefore = false;
            // And only if something really has changed.
            if (_navigationBackSteps.Count > 0)
            {
                // Same may not necessarily mean *identical*. The Arg might be different.
                // But most, if not all, cases should still be correct.
                // To get arguments into the navigation step react on the navigated() event of controls.
                CombinedViewNodeId comparewith = _navigationBackSteps.Peek();
                // Consecutive identical locations are collapsed into one entry, so reselecting the
                // current node leaves the history unchanged.
                if (comparewith.Equals(combinedId))
                {
                    sameAsBefore = true;
                }
            }

            // While GoBack or GoForward replay a location, SelectNode calls back into NavigateTo.
            // This flag blocks those calls from pushing entries, because the replay has already
            // arranged both stacks.
            if (_ignoreInternalNavigation)
                sameAsBefore = true;

            if (!sameAsBefore)
            {
                trace.Info(msg => combinedId.ToString(), bck => _navigationBackSteps.Count, fwd => _navigationForwardSteps.Count);
                _navigationBackSteps.Push(combinedId);
            }
            NavigateBackCommand.RaiseCanExecuteChanged();
            NavigateForwardCommand.RaiseCanExecuteChanged();
        }

        bool CanGoBack
        {
            get
            {
                // Needs two entries, because the top one is the current location and cannot be
                // returned to.
                if (_navigationBackSteps.Count > 1)
                    return true;

                return false;
            }
        }

        bool CanGoForward
        {
            get
            {
                if (_navigationForwardSteps.Count > 0)
                    return true;

                return false;
            }
        }

        void GoBack()
        {
            CS3Trace trace = OBJECT.CS3Trace(this);

            // In case of - if there is still a previous step. 
            // Move one step forward and decrement back again.
            // There must be at least 2 elements in the back-list. The last element
            // is the current node, the one beforehand is a new one we want to navigate
            // now. 
            if (_navigationBackSteps.Count < 1)
                return;

            // Moves the current location onto the forward stack. The entry left on top becomes the
            // target.
            CombinedViewNodeId combinedId = _navigationBackSteps.Pop();
            _navigationForwardSteps.Push(combinedId);

            // Do not remove to check if SelectNodeFromNavBar would push again.
            combinedId = _navigationBackSteps.Pop();
            _navigationBackSteps.Push(combinedId);

            trace.Info(msg => combinedId.ToString(), bck => _navigationBackSteps.Count, fwd => _navigationForwardSteps.Count);

            // Do not store anything until we return from this routine.
            _ignoreInternalNavigation = true;

            // We have to return to the correct application
            if (combinedId.AppId != null)
            {
                // The application is restored before the view, so that the view and node lookup
                // run against the recorded application.
                WindowContext.Instance.SetCurrentApplication(combinedId.AppId);
            }

            // Return to correct view
            if (combinedId.ViewId != WindowContext.Instance.CurrentNavigationView.Id)
            {
                // If RetrieveView finds no view with this id, ChangeView receives null.
                INavigationView view = RetrieveView(combinedId.ViewId);
                _mainUserControl.ChangeView(view);
            }
            // Change the node.
            ITreeNodeVm node = FindNodeInCurrentView(combinedId.NodeId);
            NavigateToImpl(node, null);

            // Must be reset on every path that set it. Otherwise all later navigation would go
            // unrecorded and would leave the forward history intact.
            _ignoreInternalNavigation = false; // NavigateTo should store again in future
            NavigateBackCommand.RaiseCanExecuteChanged();
            NavigateForwardCommand.RaiseCanExecuteChanged();
        }

        void GoForward()
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            // The opposite one, move one step forward from the forward-stack
            CombinedViewNodeId combinedId = _navigationForwardSteps.Pop();
            // The forward entry becomes the new top of the back stack, which means it is the
            // current location.
            _navigationBackSteps.Push(combinedId);

            trace.Info(msg => combinedId.ToString(), bck => _navigationBackSteps.Count, fwd => _navigationForwardSteps.Count);

            _ignoreInternalNavigation = true;

            // We have to return to the correct application
            if (combinedId.AppId != null)
            {
                WindowContext.Instance.SetCurrentApplication(combinedId.AppId);
            }

            // Return to correct view
            if (combinedId.ViewId != WindowContext.Instance.CurrentNavigationView.Id)
            {
                INavigationView view = RetrieveView(combinedId.ViewId);
                _mainUserControl.ChangeView(view);
            }
            // Change the node.
            ITreeNodeVm node = FindNodeInCurrentView(combinedId.NodeId);
            NavigateToImpl(node, null);

            _ignoreInternalNavigation = false;
            NavigateBackCommand.RaiseCanExecuteChanged();
            NavigateForwardCommand.RaiseCanExecuteChanged();
        }

        public ITreeNodeVm FindNodeInCurrentView(string path)
        {
            return WindowContext.Instance.CurrentNavigationView.FindNode(path);
        }

        public UserControl GetUserControl()
        {
            return _mainUserControl;
        }

        public WindowContext GetWindowContext()
        {
            return _mainUserControl.DataContext as WindowContext;
        }

        public System.Windows.Window GetParentWindow()
        {
            return WindowContextHelper.GetShell();
        }

        public void StartupComplete()
        {
            // Tell the main window to close its splash screen and show itself.

            WindowContextHelper.GetShell().StartupComplete();
        }

        /// <summary>
        /// Expose ourselves to the outside for browsing.
        /// </summary>
        public INavigationService NavigationService
        {
            // Returns this same instance, which implements INavigationService, so browsing goes
            // through the history kept here.
            get { return this; }
        }

        public FrameworkElement GetContentPage(KnownViewTypes viewType, string nodeId)
        {
            WindowContext context = GetWindowContext();
            if (context == null)
                return null;

            // Looks the view up through the primary navigation service by category, not through
            // WindowContext, so the page can be returned for a view that is not current.
            IPrimaryNavigationService pns = UnityProvider.Container.Resolve<IPrimaryNavigationService>();

            NavigationView navView = null;

            switch (viewType)
            {
                case KnownViewTypes.Home:
                    navView = pns.HomeView as NavigationView;
                    break;
                case KnownViewTypes.Analyzer:
                    navView = pns.AnalyzerView as NavigationView;
                    break;
                case KnownViewTypes.Application:
                    navView = pns.ApplicationView as NavigationView;
                    break;
            }
            if(navView != null)
            {
                NavigationStep step = navView.FindNode(nodeId) as NavigationStep;
                if (step != null)
                {
                    // Content pages are created lazily on first request. Later calls return the
                    // same instance.
                    if (step.ContentElementInstance == null)
                        step.CreateInstance();
                    return step.ContentElementInstance;
                }
            }
            return null;
        }

    }
}
