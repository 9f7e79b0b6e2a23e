namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows.Input;

    /// <summary>
    /// Service interface which abstracts the module navigation from the view
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Navigates to the given navigation step.
        /// </summary>
        /// <param name="argument">The argument.</param>
        void NavigateTo(NavigationArgument argument);

        /// <summary>
        /// Finds the node in current view.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <remarks>This does currently return only exact matches. (So if the user forgets a "/" in the path,
        /// the node will not be found!</remarks>
        ITreeNodeVm FindNodeInCurrentView(string path);

        /// <summary>
        /// Records a step in the history used by the back and forward commands.
        /// </summary>
        void StoreNavigationStep(INavigationView view, ITreeNodeVm step);

        /// <summary>
        /// Returns command which allow going back to the last navigation positions
        /// </summary>
        /// <returns>Navigation command</returns>
        ICommand GetNavigateBackCommand();

        /// <summary>
        /// Returns command which allows to go forward if aee has been gone backwards in navigation
        /// </summary>
        /// <returns>Navigation command</returns>
        ICommand GetNavigateForwardCommand();

        /// <summary>
        /// For debug purposes only
        /// </summary>
        ICommand GetNavDebugCommand();
    }
}
