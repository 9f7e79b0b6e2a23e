using Microsoft.Practices.Composite.Modularity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic
{
    /// <summary>
    /// Bootstrapper of the main program: the shell with its main presenter, the base module, the
    /// main and home-view modules of GcPL.UserControls, the application view's IntegrationModule,
    /// the plug-ins of the Plugin folder, and InitUiModule and LoginModule last, once every module
    /// has added its menus, toolbars and views (LoginModule connects to the analyzer given by
    /// /analyzer:). The modules of other assemblies are named by type, and found when they load.
    /// </summary>
    internal class MainBootstrapper : Bootstrapper
    {
        private const string USER_CONTROLS = "Siemens.MelveTra.GC.PresentationLogic.UserControls.{0}, GcPL.UserControls";
        private const string APPLICATION_VIEW = "Siemens.MelveTra.GC.PresentationLogic.ApplicationView.{0}, Siemens.MelveTra.GC.PresentationLogic.ApplicationView";

        protected override IModuleCatalog GetModuleCatalog()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info();

            ModuleCatalog catalog = new ModuleCatalog();
            catalog.AddModule(typeof(BaseModule));
            catalog.AddModule(NamedModule(USER_CONTROLS, "MainModule", "BaseModule"));
            catalog.AddModule(NamedModule(USER_CONTROLS, "HomeViewModule", "BaseModule"));
            catalog.AddModule(NamedModule(APPLICATION_VIEW, "IntegrationModule", "BaseModule"));

            // Plugins come after the fixed modules, so they may depend on them.
            this.AddPlugins(catalog);

            catalog.AddModule(typeof(InitUiModule), "BaseModule", "MainModule");
            catalog.AddModule(NamedModule(USER_CONTROLS, "LoginModule", "BaseModule", "MainModule", "HomeViewModule"));

            return catalog;
        }

        /// <summary>
        /// The module class of that name in the assembly the type pattern gives.
        /// </summary>
        private static ModuleInfo NamedModule(string typePattern, string name, params string[] dependsOn)
        {
            var info = new ModuleInfo(name, string.Format(typePattern, name));
            foreach (string dependency in dependsOn)
            {
                info.DependsOn.Add(dependency);
            }
            return info;
        }

        /// <summary>
        /// The main program has a shell window.
        /// </summary>
        protected override bool UseShell
        {
            get { return true; }
        }

        /// <summary>
        /// The main presenter puts the main view, the navigation and its history into the shell.
        /// </summary>
        protected override bool UseMainPresenter
        {
            get { return true; }
        }
    }
}
