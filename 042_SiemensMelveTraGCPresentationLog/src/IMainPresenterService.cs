namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Service interface extending the <see cref="INavigationAware"/> service with functions just available for main module
    /// </summary>
    public interface IMainPresenterService
    {
        /// <summary>
        /// Gets the parent user control.
        /// </summary>
        UserControl GetUserControl();

        /// <summary>
        /// Gets the parent window.
        /// </summary>
        Window GetParentWindow();

        /// <summary>
        /// Called when all modules are inialized to start with navigation initialization
        /// </summary>
        void StartupComplete();

        /// <summary>
        /// Gets the navigation service.
        /// </summary>
        /// <value>
        /// The navigation service.
        /// </value>
        INavigationService NavigationService { get; }

        /// <summary>
        /// Gets the content page related to the specified view type.
        /// </summary>
        /// <param name="viewType">Type of the view.</param>
        /// <param name="nodeId">The node id.</param>
        /// <returns>
        /// Content page.
        /// </returns>
        FrameworkElement GetContentPage(KnownViewTypes viewType, string nodeId);
    }
}
