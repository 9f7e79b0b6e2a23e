using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Commands;
using Unity;
using Unity.Lifetime;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.Dialogs;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Windows.Input;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.Common.SwKeyDotNet;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Paint interface of main programm
    /// </summary>
    public class BaseModule : IModule
    {
        /// <summary>
        /// Held from construction so the About dialog can use the shell as its owner window.
        /// </summary>
        private readonly IExtendedShellService _shell;
        private readonly IMainPresenterService _mainPresenter;
        private readonly WindowContext _windowContext;

        public BaseModule(IUnityContainer container, IExtendedShellService shell, IMainPresenterService presenter)
        {
            // Must run first: the init call and the registration below both go through this static
            // container.
            UnityProvider.Container = container;

            //initialize window independent parts of ApplicationContext... if any...
            ApplicationContext.Instance.InitBaseModule();

            // Container-controlled lifetime makes the navigation service a single shared instance,
            // so every module registers views into the same one.
            UnityProvider.Container.RegisterType<IPrimaryNavigationService, PrimaryNavigationService>
                (new ContainerControlledLifetimeManager());

            _shell = shell;
            _mainPresenter = presenter;
            _windowContext = WindowContext.Instance;
            BaseDataGrid.SetDataGridLicence();
            // A second static holder gets the same container, so both static access points resolve
            // from one set of registrations.
            global::Common.ServiceManager.Container = container;
        }


        /// <summary>
        /// Runs after construction; menu paths use "caption:order/caption:order", e.g.
        /// "System:100/Exit:100" puts Exit under System at position 100.
        /// </summary>
        public void Initialize()
        {
            IExtendedShellService shell = UnityProvider.Container.Resolve<IExtendedShellService>();

            string systemMenu = "steCaption_Menu_System";
            shell.MenuService.AddMenu(string.Format("{0}:100/{1}:100",
                systemMenu,
                "steCaption_Menu_Exit"),
                ApplicationCommands.Close);

            // Prism DelegateCommand has overloaded CanExecute()-Method
            // (Currently only 2 overload methods. The one w/o generics will be ignored)
            // Never use this overload CanExecute(Action action)!!
            // Because the situation of enabling and disabling of this button will not be updated and
            // the used button is enabled all the time.

            string helpMenu = "steCaption_Menu_Help";
            // Help (10), About (20) and License (25) share the Help menu at 400, and their order
            // numbers set their order within it.
            shell.MenuService.AddMenu(string.Format("{0}:400/{1}:10", helpMenu, "steCaption_Menu_Help"),
                ApplicationCommands.Help);
            shell.MenuService.AddMenu(string.Format("{0}:400/{1}:20", helpMenu, "steCaption_Menu_About"),
                new DelegateCommand<object>(AboutExecuted));
            shell.MenuService.AddMenu(string.Format("{0}:400/{1}:25", helpMenu, "steCaption_Menu_License"),
                new DelegateCommand<object>(UpdateLicenseExecuted));


            // The title is set here rather than in the constructor so the presenter's window is
            // used only once the module is initialized.
            string title = MessageBuilder.BuildMessage("steCaption_MainWindow");
            _mainPresenter.GetParentWindow().Title = title;
        }

        private void AboutExecuted(object o)
        {
            var dlg = new AboutDialog();
            // If the shell is not a Window, the cast yields null and the dialog gets no owner.
            dlg.ShowDialog(_shell as System.Windows.Window);
        }

        private void UpdateLicenseExecuted(object o)
        {
            SwKeyTest.ShowElevatedLicenseDialog();
        }
    }
}
