namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Type of navigation
    /// </summary>
    public enum NavigationViewType
    {
        /// <summary>
        /// Navigation is done in a tree view
        /// </summary>
        TreeView,

        /// <summary>
        /// Navigation is done within the view
        /// </summary>
        UserHandledView
    }
}
