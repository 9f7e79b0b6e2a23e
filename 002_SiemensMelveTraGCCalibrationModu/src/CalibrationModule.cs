/*
 * Prism module loaded on demand after MethodModule; when initialized it registers
 * CalibrationService as the ICalibrationService implementation in the Unity container passed to
 * its constructor.
 */
using Unity;
using Unity.Lifetime;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.CalibrationModule
{
    using Microsoft.Practices.Composite.Modularity;

    [Module(ModuleName = "CalibrationModule", OnDemand = true)]
    [ModuleDependency("MethodModule")]
    public class CalibrationModule : IModule
    {
        private readonly IUnityContainer _container;

        public CalibrationModule(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // register service
            _container.RegisterType<ICalibrationService, CalibrationService>(new ContainerControlledLifetimeManager());
        }
    }
}
