using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Common;

namespace Siemens.MelveTra.GC.SmoothingModule
{
    /// <summary>
    /// Loaded on demand only, after MethodModule, because the smoothing views read the method's
    /// smoothing arrays through the analyzer context.
    /// </summary>
    [Module(ModuleName = "SmoothingModule", OnDemand = true)]
    [ModuleDependency("MethodModule")]
    public class SmoothingModule : IModule
    {
        private readonly IUnityContainer _container;

        public SmoothingModule(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterType<ISmoothingService, SmoothingService>(new ContainerControlledLifetimeManager());
        }
    }
}
