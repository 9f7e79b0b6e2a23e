/*
 * Wires the network window into the composite application. NetworkModule builds a NetworkPresenter
 * and registers its views in the status bar and main regions. It then sets the shell window title,
 * adds the data-logger toolbar and finally reports that startup is complete. NetworkBootstrapper
 * supplies a module catalog that lists NetworkModule first, with BaseModule and InitUiModule
 * depending on it, followed by plugins. The bootstrapper runs with a shell but without a main
 * presenter.
 */
namespace Siemens.MelveTra.GC.PresentationLogic
{
    using Siemens.MelveTra.GC.CommonUtilities;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Modularity;
    using Microsoft.Practices.Composite.Regions;
    using Microsoft.Practices.Composite.UnityExtensions;
    using BaseUserControls;
    using Siemens.MelveTra.GC.PresentationLogic.Views;
    using Unity;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using UiBase;

    public class NetworkModule : IModule
    {
        #region Fields
        private readonly IRegionViewRegistry _regionViewRegistry;
        private readonly IEventAggregator _eventAggregator;
        private readonly NetworkPresenter _presenter;
        #endregion

        #region Constructed
        /// <summary>
        /// The container is stored in UnityProvider before anything else, so that Initialize and
        /// the presenter's settings command can resolve services through UnityProvider.Container.
        /// </summary>
        public NetworkModule(IRegionViewRegistry registry, IEventAggregator eventAggregator, IUnityContainer container)
        {
            UnityProvider.Container = container;
            _regionViewRegistry = registry;
            _eventAggregator = eventAggregator;
            _presenter = new NetworkPresenter(_eventAggregator, container);
        }
        #endregion

        #region Methods
        public void Initialize()
        {
            // The presenter builds its menus and subscribes to OpenAnalyzerEvent before its view
            // is registered. The main region then gets that single view instance through the
            // factory delegate.
            _presenter.Initialize();
            _regionViewRegistry.RegisterViewWithRegion("StatusBarRegion", typeof(NetworkStatusBarUserControl));
            _regionViewRegistry.RegisterViewWithRegion("MainRegion", () => _presenter.View);

            UpdateWindowTitle();

            // TryResolve yields null when no extended shell service is registered, and in that
            // case the toolbar is simply not added.
            IExtendedShellService shellService = UnityProvider.Container.TryResolve<IExtendedShellService>();
            if (shellService != null)
            {
                shellService.ToolBarService.AddToolBarToTray(new DataloggerToolbar());
            }

            // This call comes last, so the shell is told startup is complete only after the
            // regions, title and toolbar are in place.
            _presenter.StartupComplete();
        }

        private void UpdateWindowTitle()
        {
            // GetParentWindow returns the shell from WindowContextHelper, which can be null. The
            // title text is looked up from a message resource key.
            if (_presenter != null && _presenter.GetParentWindow() != null)
            {
                string title = MessageBuilder.BuildMessage("steCaption_NetworkWindow");
                _presenter.GetParentWindow().Title = title;
            }
        }
        #endregion
    }

    internal class NetworkBootstrapper : Bootstrapper
    {
        #region bootstrapping
        protected override IModuleCatalog GetModuleCatalog()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info();

            //Listing all modules in correct order
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.AddModule(typeof(NetworkModule));
            // The extra strings name the modules this entry depends on, so BaseModule loads after
            // NetworkModule, and InitUiModule loads after both.
            catalog.AddModule(typeof(BaseModule), "NetworkModule");
            catalog.AddModule(typeof(InitUiModule), "NetworkModule", "BaseModule");

            // Plugins are added only after the three fixed modules are listed.
            this.AddPlugins(catalog);

            return catalog;
        }

        #endregion

    #region Properties

    /// <summary>
    /// always use shell, since we are on the desktop
    /// </summary>
    protected override bool UseShell
    {
        get { return true; }
    }

    /// <summary>
    /// don't use main presenter and ignore CommandLine Settings
    /// </summary>
    protected override bool UseMainPresenter
    {
        get { return false; }
    }
    #endregion
    }
}
