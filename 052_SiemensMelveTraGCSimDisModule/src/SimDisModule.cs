/*
 * Registers the SimDis service as a container-wide singleton only when
 * Common.ServiceManager.IsSimDisLicensed is true.
 */
using System;
using Microsoft.Practices.Composite.Modularity;
using Siemens.MelveTra.GC.GcModel;
using Unity;
using Unity.Lifetime;

namespace Siemens.MelveTra.GC.SimDisModule
{
    [Module(ModuleName = "SimDisModule", OnDemand = true)]
    [ModuleDependency("MethodModule")]
    public class SimDisModule : IModule
    {
        readonly IUnityContainer _container;
        public SimDisModule(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            if (Common.ServiceManager.IsSimDisLicensed)
            {
                _container.RegisterType<Common.ISimDisService, SimDisService>(new ContainerControlledLifetimeManager());
                // Resolving at once builds the service during initialization, and the
                // container-controlled lifetime hands this same instance to every later resolve.
                _container.Resolve<Common.ISimDisService>();
            }
        }
    }
}
