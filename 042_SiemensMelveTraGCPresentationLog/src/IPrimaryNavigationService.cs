namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Service that allows to register main navigation views and then retrieving the view
    /// </summary>
    public interface IPrimaryNavigationService
    {
        /// <summary>
        /// Registers the home view.
        /// </summary>
        /// <param name="view">The views</param>
        void RegisterHomeView(INavigationView view);

        /// <summary>
        /// Registers the analyzer view.
        /// </summary>
        /// <param name="view">The views</param>
        void RegisterAnalyzerView(INavigationView view);

        /// <summary>
        /// Registers the application view.
        /// </summary>
        /// <param name="view">The views</param>
        void RegisterApplicationView(INavigationView view);
        
        /// <summary>
        /// Basic variants are registered apart from the advanced views so each can be returned for
        /// the current view mode.
        /// </summary>
        void RegisterBasicAnalyzerView(INavigationView view);
        void RegisterBasicApplicationView(INavigationView view);
        /// <summary>
        /// The name stays as it is; a view registered here has no getter on this interface.
        /// </summary>
        void RegisterAddionalView(INavigationView view);
        

        /// <summary>
        /// Gets the home view.
        /// </summary>
        /// <value>
        /// The Home view.
        /// </value>
        INavigationView HomeView { get; }

        /// <summary>
        /// Gets the analyzer view.
        /// </summary>
        /// <value>
        /// The Analyzer view.
        /// </value>
        INavigationView AnalyzerView { get; }

        /// <summary>
        /// Gets the analyzer basic view.
        /// </summary>
        /// <value>
        /// The Analyzer view.
        /// </value>
        INavigationView BasicAnalyzerView { get; }

        /// <summary>
        /// Gets the applications view.
        /// </summary>
        /// <value>
        /// The Application view.
        /// </value>
        INavigationView ApplicationView { get; }

         /// <summary>
        /// Gets the applications basic view.
        /// </summary>
        /// <value>
        /// The Application view.
        /// </value>
        INavigationView BasicApplicationView { get; }
    }
}
