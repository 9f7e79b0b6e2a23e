/*
 * Registers the group service with the Unity container when the module loads. The module is loaded
 * on demand, and only after MethodModule.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Lifetime;
using Common;

namespace Siemens.MelveTra.GC.GroupModule
{
    [Module(ModuleName = "GroupModule", OnDemand = true)]
    [ModuleDependency("MethodModule")]
    public class GroupModule : IModule
    {
        private readonly IUnityContainer _container;

        public GroupModule(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // ContainerControlledLifetimeManager makes every resolve of IGroupService return the
            // same GroupService, so its stored view is shared by all callers.
            _container.RegisterType<IGroupService, GroupService>(new ContainerControlledLifetimeManager());
        }
    }
}
