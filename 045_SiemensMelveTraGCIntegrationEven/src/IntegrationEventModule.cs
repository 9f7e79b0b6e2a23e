/*
 * Module loaded on demand after "MethodModule"; Initialize registers IntegrationEventService as
 * the IIntegrationEventService with one instance per container.
 */
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Common;


namespace Siemens.MelveTra.GC.IntegrationEventModule
{
  [Module(ModuleName = ModuleName, OnDemand = true)]
  [ModuleDependency("MethodModule")]
  public class IntegrationEventModule : IModule
  {
    public const string ModuleName = "IntegrationEventModule";

    public IntegrationEventModule(IUnityContainer container)
    {
      _container = container;
    }

    public void Initialize()
    {
      // With ContainerControlledLifetimeManager every resolve gets the same service, so its cached
      // list view is shared by all callers.
      _container.RegisterType<IIntegrationEventService, IntegrationEventService>(new ContainerControlledLifetimeManager());
    }

    #region private variables
    private readonly IUnityContainer _container;
    #endregion
  }
}
