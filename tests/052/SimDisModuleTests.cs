using Common;
using Unity;
using Xunit;

namespace Tests.SimDisModule
{
    /// <summary>
    /// SimDis is loaded only with its licence (010 ServiceManager, 052 SimDisModule); the licence
    /// stand-in always refuses.
    /// </summary>
    public class SimDisModuleTests
    {
        [Fact]
        public void WithoutLicenceTheServiceIsNeitherRegisteredNorHandedOut()
        {
            var container = new UnityContainer();
            new Siemens.MelveTra.GC.SimDisModule.SimDisModule(container).Initialize();

            Assert.False(container.IsRegistered<ISimDisService>());
            Assert.False(ServiceManager.IsSimDisLicensed);
            Assert.Null(ServiceManager.GetSimDisService());
        }
    }
}
