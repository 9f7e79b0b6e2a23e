using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Practices.Composite.Modularity;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Init ShellUi - Toolbar service which cannot be done as BaseModule
    /// but must be done after all modules have been initialized (populated...)
    /// </summary>
    [Module(ModuleName = "InitUiModule")]
    [ModuleDependency("BaseModule")]
    [ModuleDependency("MainModule")]
    public class InitUiModule : IModule
    {
        private readonly IExtendedShellService _shellService;

        public InitUiModule(IExtendedShellService shellService)
        {
            _shellService = shellService;
        }

        /// <summary>
        /// Runs after BaseModule and MainModule because of the declared dependencies, so the
        /// toolbar is built once their menus and commands exist.
        /// </summary>
        public void Initialize()
        {
            _shellService.ToolBarService.InitToolBar();
        }
    }
}
