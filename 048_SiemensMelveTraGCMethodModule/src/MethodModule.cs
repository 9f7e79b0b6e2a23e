/*
 * When this on-demand module loads, it registers MethodService in the Unity container as one
 * shared instance for IMethodService. It then resolves it once, so the instance is created before
 * any view asks for it.
 */
using System;
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Siemens.MelveTra.GC.GcModel;
using Common;

namespace Siemens.MelveTra.GC.MethodModule
{
    [Module(ModuleName = "MethodModule", OnDemand = true)]
    public class MethodModule : IModule
    {
        private readonly IUnityContainer _container;

        public MethodModule(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterType<IMethodService, MethodService>(new ContainerControlledLifetimeManager());
            _container.Resolve<IMethodService>();
        }
    }
}
