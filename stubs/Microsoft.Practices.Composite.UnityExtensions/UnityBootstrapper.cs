// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite.UnityExtensions),
// written from its callers in this code base, on the Unity 5 container: the bootstrapper that
// builds the container and the shared services (event aggregator, region manager, region view
// registry, module catalog and manager), creates the shell and initializes the modules.
using System.Diagnostics;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;

namespace Microsoft.Practices.Composite.UnityExtensions
{
    public abstract class UnityBootstrapper
    {
        private readonly ILoggerFacade _traceLogger = new TraceLogger();

        public IUnityContainer Container { get; protected set; }

        /// <summary>The logger given to the container; by default it writes to the trace listeners.</summary>
        protected virtual ILoggerFacade LoggerFacade
        {
            get { return _traceLogger; }
        }

        public void Run()
        {
            ILoggerFacade logger = LoggerFacade;
            logger.Log("Creating the Unity container.", Category.Debug, Priority.Low);
            Container = CreateContainer();
            ConfigureContainer();

            logger.Log("Creating the shell.", Category.Debug, Priority.Low);
            DependencyObject shell = CreateShell();
            if (shell != null)
                RegionManager.SetRegionManager(shell, Container.Resolve<IRegionManager>());

            logger.Log("Initializing the modules.", Category.Debug, Priority.Low);
            InitializeModules();
        }

        protected virtual IUnityContainer CreateContainer()
        {
            return new UnityContainer();
        }

        /// <summary>Registers the logger, the module catalog and the shared services as single instances.</summary>
        protected virtual void ConfigureContainer()
        {
            IUnityContainer container = Container;
            IModuleCatalog catalog = GetModuleCatalog() ?? new ModuleCatalog();
            var registry = new RegionViewRegistry(t => container.Resolve(t));

            container.RegisterInstance<ILoggerFacade>(LoggerFacade);
            container.RegisterInstance<IModuleCatalog>(catalog);
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<IRegionViewRegistry>(registry);
            container.RegisterInstance<IRegionManager>(new RegionManager(registry));
            container.RegisterInstance<IModuleManager>(new ModuleManager(catalog, t => container.Resolve(t), LoggerFacade));
        }

        protected virtual IModuleCatalog GetModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeModules()
        {
            Container.Resolve<IModuleManager>().Run();
        }

        private sealed class TraceLogger : ILoggerFacade
        {
            public void Log(string message, Category category, Priority priority)
            {
                Trace.WriteLine(string.Format("{0}: {1} ({2})", category, message, priority));
            }
        }
    }

    public static class UnityContainerHelper
    {
        /// <summary>The resolved instance, or the default when the container cannot build one.</summary>
        public static T TryResolve<T>(this IUnityContainer container)
        {
            try
            {
                return container.Resolve<T>();
            }
            catch (ResolutionFailedException)
            {
                return default(T);
            }
        }
    }
}
