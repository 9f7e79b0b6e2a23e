using System.Linq;
using System.Reflection;
using Microsoft.Practices.Composite.Modularity;
using Siemens.MelveTra.GC.PresentationLogic;
using Xunit;

namespace Tests.NetworkWindow
{
    /// <summary>
    /// The part of the network window's start that runs without WPF: NetworkApplication's
    /// bootstrapper lists its modules, each after those it names.
    /// </summary>
    public class NetworkStartTests
    {
        [Fact]
        public void NetworkModuleThenBaseModuleThenInitUiModuleAreListed()
        {
            var bootstrapper = System.Activator.CreateInstance(
                typeof(NetworkModule).Assembly.GetType("Siemens.MelveTra.GC.PresentationLogic.NetworkBootstrapper"), true);
            var catalog = (IModuleCatalog)bootstrapper.GetType()
                .GetMethod("GetModuleCatalog", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bootstrapper, null);

            // Without a Plugin folder in the working folder, the three fixed modules alone.
            Assert.Equal(new[] { "NetworkModule", "BaseModule", "InitUiModule" }, catalog.Modules.Select(m => m.ModuleName));
            Assert.Equal(new[] { "NetworkModule", "BaseModule" }, catalog.Modules.Last().DependsOn);
        }
    }
}
