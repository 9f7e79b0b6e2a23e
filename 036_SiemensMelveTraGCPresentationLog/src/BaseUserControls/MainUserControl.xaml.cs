/*
 * Hosts the main shell. It wires three routed commands (home, analyzer, application) to handlers,
 * sizes and toggles the navigation bar column, and installs an F11 full-screen toggle on the
 * application's main window. The command handlers do not switch views themselves; they send a
 * NavigationArgument through the navigation service resolved from the container. SelectHomeView,
 * SelectAnalyzerView and SelectApplicationView resolve their target view from
 * IPrimaryNavigationService and hand it to ChangeView. ChangeView lets the shared WindowContext
 * accept the view before it resizes the navigation bar and calls Init on the view.
 */
using System;
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Interaction logic for MainUserControl.xaml
    /// </summary>
    public partial class MainUserControl
    {
        #region Compiler controlled values

        public MainUserControl(IRegionManager regionManager,
            IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            InitializeComponent();

            // Home and application can always execute; analyzer availability depends on the
            // current analyzer in the WindowContext.
            var selectHomeBinding = new CommandBinding(SelectHomeViewCmd, ExecutedSelectHomeViewCommand, AllwaysCanExecuteCommand);
            CommandBindings.Add(selectHomeBinding);

            var selectAnalyzerBinding = new CommandBinding(SelectAnalyzerViewCmd, ExecutedSelectAnalyzerViewCommand, SelectAnalyzerViewCanExecuteCommand);
            CommandBindings.Add(selectAnalyzerBinding);

            var selectApplicationBinding = new CommandBinding(SelectApplicationViewCmd, ExecutedSelectApplicationCommand, AllwaysCanExecuteCommand);
            CommandBindings.Add(selectApplicationBinding);

            Loaded += MainUserControl_Loaded;

            // AnalyzerChanged triggers a can-execute requery, so the analyzer command is enabled
            // or disabled as soon as the current analyzer changes.
            if (WindowContext.Instance != null)
            {
                WindowContext.Instance.AnalyzerChanged += Instance_AnalyzerChanged;
            }

            // The F11 binding is attached to Application.Current.MainWindow rather than to this
            // control, so a main window must exist when the control is constructed.
            InstallFullScreenHandling();
        }

        void Instance_AnalyzerChanged(object sender, EventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        void MainUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var context = DataContext as WindowContext;
            // Requerying on load makes the analyzer command reflect the current analyzer once the
            // control is in the visual tree.
            CommandManager.InvalidateRequerySuggested();
        }
        #endregion

        #region Event handler and stuff

        /// <summary>
        /// Toggle by comparing with the saved width. Example: with the default 300-pixel backup and
        /// a 300-pixel bar, the first double-click stores 300 and shrinks to 3 pixels; the next one
        /// sees 3 differ from 300 and restores 300.
        /// </summary>
        private void Splitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (NavigationBar.Width != _backupLength)
            {
                ShowNavigation();
            }
            else
            {
                HideNavigation();
            }
        }

        internal void HideNavigation()
        {
            // The current width is saved before shrinking so ShowNavigation can restore it.
            _backupLength = NavigationBar.Width;
            NavigationBar.Width = new GridLength(3, GridUnitType.Pixel);
        }

        internal void ShowNavigation()
        {
            NavigationBar.Width = _backupLength;
        }

        private void AllwaysCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SelectAnalyzerViewCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // The analyzer command is enabled only while the WindowContext in DataContext has a
            // current analyzer.
            var context = DataContext as WindowContext;
            if (context.CurrentAnalyzer != null )
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;                
            }
        }

        internal void SelectView(INavigationView navView)
        {
            // The argument only serves as a guard: nothing happens for a null view, a missing
            // region manager or a missing NavigationRegion; otherwise the NavigationView container
            // is activated.
            if (navView != null && _regionManager != null)
            {
                if (_regionManager.Regions.ContainsRegionWithName("NavigationRegion"))
                {                   
                    var navigationRegion = _regionManager.Regions["NavigationRegion"];
                    var navigationViewContainer = navigationRegion.GetView("NavigationView");
                    navigationRegion.Activate(navigationViewContainer);
                }
            }
        }

        internal void UnselectView()
        {
            // Every view in ContentRegion is deactivated, then every view in NavigationRegion; a
            // region that is not registered is skipped.
            if (_regionManager != null)
            {
                if (_regionManager.Regions.ContainsRegionWithName("ContentRegion"))
                {
                    var contentRegion = _regionManager.Regions["ContentRegion"];
                    foreach (var view in contentRegion.Views)
                    {
                        contentRegion.Deactivate(view);
                    }
                }
            }
            if (_regionManager != null)
            {
                if (_regionManager.Regions.ContainsRegionWithName("NavigationRegion"))
                {
                    var navigationRegion = _regionManager.Regions["NavigationRegion"];
                    foreach (var view in navigationRegion.Views)
                    {
                        navigationRegion.Deactivate(view);
                    }
                }
            }
        }

        public void ChangeView(INavigationView newView)
        {
            if (newView != null)
            {
                // TryChangeCurrentView decides whether the switch happens; when it returns false,
                // layout and view stay untouched. The bar is resized before Init runs on the new
                // view.
                if (WindowContext.Instance.TryChangeCurrentView(newView))
                {
                    AdaptWindow(newView);
                    newView.Init();
                }
            }
        }

        private void AdaptWindow(INavigationView newView)
        {
            // Auto lets the bar size to its content; zero pixels hides it completely, unlike the
            // 3-pixel strip left by HideNavigation.
            if (newView.ShowNavigationBar)
            {
                NavigationBar.Width = new GridLength(1, GridUnitType.Auto);
            }
            else
            {
                NavigationBar.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        private void ExecutedSelectHomeViewCommand(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;

            // Home is requested as a NavigationArgument through the navigation service, not by
            // calling SelectHomeView directly.
            GetNavigationService()
                .NavigateTo(new NavigationArgument(KnownViewTypes.Home));
        }

        internal void SelectHomeView()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(msg => "Executed");

            // The home view instance is taken from IPrimaryNavigationService, resolved from the
            // container on each call.
            var homeView = UnityProvider.Container.Resolve<IPrimaryNavigationService>().HomeView;

            ChangeView(homeView);
        }

        private void ExecutedSelectAnalyzerViewCommand(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;

            GetNavigationService()
                .NavigateTo(new NavigationArgument(KnownViewTypes.Analyzer));
        }

        private static INavigationService GetNavigationService()
        {
            // TryResolve yields null for an unregistered service, so this method returns null when
            // IMainPresenterService is missing or has no NavigationService.
            var mainPresenterService =
                    Microsoft.Practices.Composite.UnityExtensions.UnityContainerHelper.
                    TryResolve<IMainPresenterService>(UnityProvider.Container);
            INavigationService navigationService = null;
            if (mainPresenterService != null && mainPresenterService.NavigationService != null)
            {
                navigationService = mainPresenterService.NavigationService;
            }

            return navigationService;
        }

        internal void SelectAnalyzerView()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(msg => "Executed");

            var windowContext = DataContext as WindowContext;
            INavigationView newView = null;

            var navigationService =
                    UnityProvider.Container.Resolve<IPrimaryNavigationService>();

            newView = navigationService.AnalyzerView;
            // The previous view is captured before ChangeView so that it can be compared after the
            // switch.
            var oldView = windowContext.CurrentNavigationView;

            ChangeView(newView);

            // The navigation container is notified only when switching away from a different
            // analyzer-category view; reselecting the same view or arriving from another category
            // skips it.
            if (oldView != null &&
                oldView != newView &&
                oldView.GetViewCategory() == KnownViewTypes.Analyzer)
            {
                ActivateNavigation();
            }
        }

        private void ActivateNavigation()
        {
            // The NavigationView container is notified only if it implements
            // INotificationOnActivate.
            var navigationRegion =
                _regionManager.Regions["NavigationRegion"];
            var navigationViewContainer =
                navigationRegion.GetView("NavigationView");
            if (navigationViewContainer is INotificationOnActivate)
            {
                ((INotificationOnActivate)navigationViewContainer).OnActivate();
            }
        }

        private void ExecutedSelectApplicationCommand(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;

            // The command parameter is read as a GcApplicationInfo, and its Id becomes the
            // navigation argument.
            var application = e.Parameter as GcApplicationInfo;

            var argument = new NavigationArgument(KnownViewTypes.Application, application.Id);

                GetNavigationService().NavigateTo(argument);
        }

        internal void SelectApplicationView(int applicationId)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(msg => "Executed");

            // Neuer Context is Application Scope
            ContextMediator.Instance.ApplicationId = applicationId;

            // The application id is published before the switch, so Init on the new view, called
            // inside ChangeView, runs with it already set.
            var windowContext = DataContext as WindowContext;
            INavigationView newView   = null;

            newView = UnityProvider.Container.Resolve<IPrimaryNavigationService>().ApplicationView;
            var oldView = windowContext.CurrentNavigationView;

            ChangeView(newView);

            // Same rule as for the analyzer: only a change from another application-category view
            // notifies the navigation container.
            if (oldView != null &&
                oldView != newView &&
                oldView.GetViewCategory() == KnownViewTypes.Application)
            {
                ActivateNavigation();
            }
        }

        /// <summary>
        /// Static commands shared by all instances; the constructor's bindings connect them to this
        /// control's handlers.
        /// </summary>
        public static RoutedCommand SelectHomeViewCmd = new RoutedCommand();
        public static RoutedCommand SelectAnalyzerViewCmd = new RoutedCommand();
        public static RoutedCommand SelectApplicationViewCmd = new RoutedCommand();
        public static RoutedUICommand FullScreenCommand = new RoutedUICommand();

        private static void InstallFullScreenHandling()
        {
            var key = new KeyGesture(Key.F11);
            var keyBinding = new KeyBinding(FullScreenCommand, key);
            var window = Application.Current.MainWindow;
            window.InputBindings.Add(keyBinding);
            window.CommandBindings.Add(
                new CommandBinding(FullScreenCommand, (sender, e) =>
                                                          {
                                                              var mainWindow = Application.Current.MainWindow;
                                                              // WindowStyle None marks full-screen mode. From
                                                              // there the toggle restores the border and normal
                                                              // state and clears Topmost; otherwise it removes the
                                                              // border, sets Topmost and maximizes.
                                                              if (mainWindow.WindowStyle == WindowStyle.None)
                                                              {
                                                                  mainWindow.Topmost = false;
                                                                  mainWindow.WindowStyle = WindowStyle.SingleBorderWindow;
                                                                  mainWindow.WindowState = WindowState.Normal;
                                                              }
                                                              else
                                                              {
                                                                  mainWindow.WindowStyle = WindowStyle.None;
                                                                  mainWindow.Topmost = true;
                                                                  mainWindow.WindowState = WindowState.Maximized;
                                                              }
                                                              ;
                                                          }));
        }
        #endregion

        #region Private

        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Width restored by ShowNavigation; starts at 300 pixels and is overwritten by each
        /// HideNavigation.
        /// </summary>
        private GridLength _backupLength = new GridLength(300);
        #endregion
    }
}
