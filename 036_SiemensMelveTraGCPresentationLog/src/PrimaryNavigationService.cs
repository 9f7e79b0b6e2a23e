using System;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic
{
    /// <summary>
    /// Each Register method both stores the view in its named slot and appends it to the shared
    /// window navigation list.
    /// </summary>
    public class PrimaryNavigationService : IPrimaryNavigationService
    {
        /// <summary>
        /// Gets the home view.
        /// </summary>
        public INavigationView HomeView { get; internal set; }

        /// <summary>
        /// Gets the analyzer view.
        /// </summary>
        public INavigationView AnalyzerView { get; internal set; }

        /// <summary>
        /// Gets the application view.
        /// </summary>
        public INavigationView ApplicationView { get; internal set; }

        /// <summary>
        /// Gets the basic analyzer view.
        /// </summary>
        public INavigationView BasicAnalyzerView { get; internal set; }

        /// <summary>
        /// Gets the basic application view.
        /// </summary>
        public INavigationView BasicApplicationView { get; internal set; }

        /// <summary>
        /// Registers the home view.
        /// </summary>
        /// <param name="view">The view.</param>
        public void RegisterHomeView(INavigationView view)
        {
            HomeView = view;
            // Nothing here checks for duplicates, so registering the same view twice adds it to
            // the list twice.
            WindowContext.Instance.NavigationViews.Add(view);
        }

        /// <summary>
        /// Registers the basic analyzer view.
        /// </summary>
        /// <param name="view">The view.</param>
        public void RegisterBasicAnalyzerView(INavigationView view)
        {
            BasicAnalyzerView = view;
            WindowContext.Instance.NavigationViews.Add(view);
        }

        /// <summary>
        /// Registers the basic application view.
        /// </summary>
        /// <param name="view">The view.</param>
        public void RegisterBasicApplicationView(INavigationView view)
        {
            BasicApplicationView = view;
            WindowContext.Instance.NavigationViews.Add(view);
        }

        /// <summary>
        /// Registers the analyzer view.
        /// </summary>
        /// <param name="view">The view.</param>
        public void RegisterAnalyzerView(INavigationView view)
        {
            // Registering again replaces the named slot, but the earlier view stays in the
            // navigation list.
            AnalyzerView = view;
            WindowContext.Instance.NavigationViews.Add(view);
        }

        /// <summary>
        /// Registers the application view.
        /// </summary>
        /// <param name="view">The view.</param>
        public void RegisterApplicationView(INavigationView view)
        {
            ApplicationView = view;
            WindowContext.Instance.NavigationViews.Add(view);
        }

        /// <summary>
        /// Registers an additional view.
        /// </summary>
        /// <param name="view">The view.</param>
        public void RegisterAddionalView(INavigationView view)
        {
            // An additional view goes into the navigation list only, with no named property.
            WindowContext.Instance.NavigationViews.Add(view);
        }
    }
}
