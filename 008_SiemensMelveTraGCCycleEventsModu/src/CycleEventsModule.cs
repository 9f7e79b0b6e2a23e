using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Common;

namespace Siemens.MelveTra.GC.CycleEventsModule
{
    /// <summary>
    /// Loaded on demand only, after MethodModule, because the cycle event views read the method's
    /// cycle through the analyzer context.
    /// </summary>
    [Module(ModuleName = "CycleEventsModule", OnDemand = true)]
    [ModuleDependency("MethodModule")]
    public class CycleEventsModule : IModule
    {
        private readonly IUnityContainer _container;

        public CycleEventsModule(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // One CycleEventsService per container, so every caller shares the list views it
            // remembers for selecting events.
            _container.RegisterType<ICycleEventsService, CycleEventsService>(new ContainerControlledLifetimeManager());
        }
    }
}
