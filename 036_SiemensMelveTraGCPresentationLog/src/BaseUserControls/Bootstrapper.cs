/*
 * Prism Unity bootstrapper that derived bootstrappers specialize. CreateShell creates and shows
 * the shell and its region manager only when UseShell is overridden to true, and runs a main
 * presenter only when UseMainPresenter is true. With neither flag set it returns null after the
 * system manager version check. GetModuleCatalog fills the catalog from assemblies in a Plugin
 * folder. Prism's log output is routed to CS3Trace.
 */
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// prism initialization setup...
    /// to be overridden by derived specialized bootstrappers (for analyzer/resultdisplay)
    /// </summary>
    public class Bootstrapper : UnityBootstrapper
    {
        /// <summary>
        /// Creates the <see cref="T:System.Windows.DependencyObject"/> that will serve as the application's shell.
        /// </summary>
        /// <returns>The instance of <see cref="T:System.Windows.DependencyObject"/> that represents the application's Shell.</returns>
        protected override DependencyObject CreateShell()
        {
            // Disposing the watch at the end of the using block ends the timing of shell creation.
            using (PerformanceWatchFactory.GetPerformanceWatch("Bootstrapper CreateShell", string.Empty))
            {
                Shell shell = null;
                if (UseShell)
                {
                    shell = new Shell(Container);
                    shell.Show();

                    var regionManager = Container.Resolve<IRegionManager>();
                    // Binding the shell's MainRegion to the resolved region manager under the name
                    // "MainRegion" lets modules place views into it by that name.
                    RegionManager.SetRegionManager(shell.MainRegion, regionManager);
                    RegionManager.SetRegionName(shell.MainRegion, "MainRegion");
                }

                if (UseMainPresenter)
                {
                    var presenter = new MainPresenter(Container);
                    presenter.Initialize();
                }

                // Runs whether or not a shell or presenter was created.
                PrismApplicationBase.CheckSystemManagerVersion();
                return shell;
            }
        }

        /// <summary>
        /// Method that implementations of Bootstrapper override to provide a classes that implement
        /// the <see cref="T:Microsoft.Practices.Composite.Modularity.IModuleCatalog"/> interface.
        /// </summary>
        /// <returns>The <see cref="T:Microsoft.Practices.Composite.Modularity.IModuleCatalog"/> instance containing all the <see cref="T:Microsoft.Practices.Composite.Modularity.ModuleInfo"/> classes. </returns>
        protected override IModuleCatalog GetModuleCatalog()
        {
            var catalog = new ModuleCatalog();
            AddPlugins(catalog);

            return catalog;
        }

        protected virtual void AddPlugins(ModuleCatalog catalog)
        {
            CS3Trace t = OBJECT.CS3Trace(this);
            // A relative path, so it is resolved against the process's current working directory.
            // If the folder is absent the catalog stays empty.
            var di = new DirectoryInfo("Plugin");
            if (!di.Exists)
            {
                return;
            }

            // EndsWith here is case-sensitive, so a file ending in "module.dll" is not picked up.
            IEnumerable<FileInfo> files = di.EnumerateFiles().Where(f => f.Name.EndsWith("Module.dll"));
            foreach (FileInfo fi in files)
            {
                if (fi.Exists)
                {
                    // Strips the last ".dll", found case-insensitively. Example:
                    // "GcPL.AnalyzerModule.dll" gives "GcPL.AnalyzerModule", which is also the
                    // assembly name used below.
                    string moduleNameWithExtension = fi.Name.Remove(fi.Name.ToLowerInvariant().LastIndexOf(".dll"));
                    // Drops the first five characters without checking that they are "GcPL.".
                    // "GcPL.AnalyzerModule" becomes "AnalyzerModule", and the type becomes
                    // "Siemens.MelveTra.GC.PresentationLogic.AnalyzerModule.AnalyzerModule,
                    // GcPL.AnalyzerModule".
                    string moduleName = moduleNameWithExtension.Remove(0, "GcPL.".Length);

                    var mi = new ModuleInfo(moduleName,
                        string.Format("Siemens.MelveTra.GC.PresentationLogic.{0}.{0}, {1}",
                        moduleName,
                        moduleNameWithExtension));
                    // A file URI of the full path tells the module loader where to load the
                    // assembly from.
                    mi.Ref = new Uri(fi.FullName).AbsoluteUri;

                    catalog.AddModule(mi);
                    t.Info(addedModule => mi.ModuleName, filename => mi.Ref);
                }
            };
        }

        /// <summary>
        /// Base default is false; a derived bootstrapper overrides it to get a shell.
        /// </summary>
        protected virtual bool UseShell { get { return false; } }

        protected virtual bool UseMainPresenter { get { return false; } }

        protected override ILoggerFacade LoggerFacade
        {
            get
            {
                return logger;
            }
        }
        /// <summary>
        /// A single logger instance serves every Prism log call for this bootstrapper.
        /// </summary>
        private LoggerFacadeImpl logger = new LoggerFacadeImpl();

        private class LoggerFacadeImpl : ILoggerFacade
        {
            public void Log(string msg, Category category, Priority priority)
            {
                var t = OBJECT.CS3Trace(this);
                // Category.Info is split further by priority: High goes to InfoHigh and any other
                // priority to Info. Categories not listed are dropped without logging.
                switch (category)
                {
                    case Category.Debug:
                        t.Debug(message => msg);
                        break;
                    case Category.Exception:
                        t.Error(message => msg);
                        break;
                    case Category.Warn:
                        t.Warn(message => msg);
                        break;
                    case Category.Info:
                        if (priority == Priority.High)
                        {
                            t.InfoHigh(message => msg);
                        }
                        else
                        {
                            t.Info(message => msg);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
