using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Modularity;
using Siemens.MelveTra.GC.PresentationLogic;
using Xunit;

namespace Tests.NetworkWindow
{
    /// <summary>
    /// The part of the network window's start that runs without WPF: NetworkApplication's
    /// bootstrapper lists the modules, and the module manager initializes them in their order.
    /// </summary>
    public class NetworkStartTests
    {
        [Fact]
        public void NetworkModuleThenBaseModuleThenInitUiModuleAreInitialized()
        {
            var bootstrapper = System.Activator.CreateInstance(
                typeof(NetworkModule).Assembly.GetType("Siemens.MelveTra.GC.PresentationLogic.NetworkBootstrapper"), true);
            var catalog = (IModuleCatalog)bootstrapper.GetType()
                .GetMethod("GetModuleCatalog", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bootstrapper, null);

            // Without a Plugin folder in the working folder, the three fixed modules alone. The
            // shell's InitUiModule names the main program's MainModule too, which is not asked for here.
            var initialized = new List<string>();
            new ModuleManager(catalog, t => { initialized.Add(t.Name); return new NoModule(); }, new NoLogger()).Run();

            Assert.Equal(new[] { "NetworkModule", "BaseModule", "InitUiModule" }, initialized);
        }

        private class NoModule : IModule
        {
            public void Initialize()
            {
            }
        }

        private class NoLogger : ILoggerFacade
        {
            public void Log(string message, Category category, Priority priority)
            {
            }
        }
    }
}
