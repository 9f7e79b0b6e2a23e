using Microsoft.Practices.Composite.Modularity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic
{
    /// <summary>
    /// Bootstrapper of the main program: the shell with its main presenter, the base module, the
    /// main, home-view and login modules of GcPL.UserControls, the plug-ins of the Plugin folder,
    /// and InitUiModule and LoginModule last, once every module has added its menus, toolbars and
    /// views (LoginModule connects to the analyzer given by /analyzer:).
    /// </summary>
    internal class MainBootstrapper : Bootstrapper
    {
        private const string USER_CONTROLS = "Siemens.MelveTra.GC.PresentationLogic.UserControls.{0}, GcPL.UserControls";

        protected override IModuleCatalog GetModuleCatalog()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info();

            ModuleCatalog catalog = new ModuleCatalog();
            catalog.AddModule(typeof(BaseModule));
            catalog.AddModule(UserControlsModule("MainModule", "BaseModule"));
            catalog.AddModule(UserControlsModule("HomeViewModule", "BaseModule"));

            // Plugins come after the fixed modules, so they may depend on them.
            this.AddPlugins(catalog);

            catalog.AddModule(typeof(InitUiModule), "BaseModule", "MainModule");
            catalog.AddModule(UserControlsModule("LoginModule", "BaseModule", "MainModule", "HomeViewModule"));

            return catalog;
        }

        /// <summary>
        /// A module class of GcPL.UserControls, found by its name when the modules are loaded.
        /// </summary>
        private static ModuleInfo UserControlsModule(string name, params string[] dependsOn)
        {
            var info = new ModuleInfo(name, string.Format(USER_CONTROLS, name));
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
