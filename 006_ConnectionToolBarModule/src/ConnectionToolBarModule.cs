/*
 * When the container constructs this module, it gives the injected toolbar the injected view model
 * as its DataContext. On Initialize it adds that toolbar to the shell's toolbar tray.
 */
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace ConnectionToolBarModule
{
    [Module(ModuleName = "ConnectionToolBarModule")]
    public class ConnectionToolBarModule : IModule
    {
        private readonly IUnityContainer _container;
        private readonly ConnectionToolBar2 _connectionToolBar2;

        public ConnectionToolBarModule(IUnityContainer container, ConnectionToolBar2 connectionToolBar2, ConnectionToolBarVM vm)
        {
            _container = container;
            _connectionToolBar2 = connectionToolBar2;

            // add DataContext: 
            _connectionToolBar2.DataContext = vm;
        }

        public void Initialize()
        {
            // Unlike the toolbar's TryResolve, Resolve here throws if no shell service is
            // registered.
            IExtendedShellService shell = _container.Resolve<IExtendedShellService>();
            shell.ToolBarService.AddToolBarToTray(_connectionToolBar2);
        }

    }
}
