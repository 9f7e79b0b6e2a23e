namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interface that extends the shell service
    /// </summary>
    public interface IExtendedShellService
    {
        /// <summary>
        /// Gets the menu service.
        /// </summary>
        /// <value>
        /// The menu service.
        /// </value>
        IMenuService MenuService { get; }

        /// <summary>
        /// Gets the tool bar service.
        /// </summary>
        /// <value>
        /// The tool bar service.
        /// </value>
        IToolBarService ToolBarService { get; }

        /// <summary>
        /// Gets the status bar servie.
        /// </summary>
        /// <value>
        /// The status bar servie.
        /// </value>
        IStatusBarService StatusBarServie { get; }
    }
}
