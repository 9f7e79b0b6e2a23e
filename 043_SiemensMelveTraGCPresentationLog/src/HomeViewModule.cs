/*
 * Module that, when initialised, creates one HomeView and registers it as the home view with the
 * primary navigation service the container supplies through the constructor.
 */
using Microsoft.Practices.Composite.Modularity;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    [Module(ModuleName = "HomeViewModule")]
    internal class HomeViewModule : IModule
    {
        private readonly IPrimaryNavigationService _primaryNavigationService;

        public HomeViewModule(IPrimaryNavigationService primaryNavigationService)
        {
            this._primaryNavigationService = primaryNavigationService;
        }

        public void Initialize()
        {
            var homeView = new HomeView();

            _primaryNavigationService.RegisterHomeView(homeView);
        }
    }
}
