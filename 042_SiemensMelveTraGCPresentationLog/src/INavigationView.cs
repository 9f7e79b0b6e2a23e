namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// A View, in which a navigation step can be added.
    /// </summary>
    public interface INavigationView
    {
        /// <summary>
        /// Gets a value indicating whether the navigation bar should be shown (NavigationViewType must be set to TreeView;
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show navigation bar]; otherwise, <c>false</c>.
        /// </value>
        bool ShowNavigationBar { get; }

        /// <summary>
        /// Gets or sets the current logical path.
        /// </summary>
        /// <value>
        /// The current logical path.
        /// </value>
        string CurrentLogicalPath { get; set; }

        /// <summary>
        /// Gets the current node id.
        /// </summary>
        /// <value>
        /// The current node id.
        /// </value>
        string CurrentNodeId { get; }
        
        /// <summary>
        /// Adds the position. usually invoked when a node navigation is selected.
        /// </summary>
        /// <param name="step">The step.</param>
        void StoreCurrentPath(ITreeNodeVm step);

        /// <summary>
        /// Resets the current path.
        /// </summary>
        void ResetCurrentPath();

        /// <summary>
        /// Finds the node.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        ITreeNodeVm FindNode(string nodeId);

        /// <summary>
        /// Selects the node.
        /// </summary>
        /// <param name="node">The node.</param>
        void SelectNode(ITreeNodeVm node);

        /// <summary>
        /// Initializes the view.
        /// </summary>
        void Init();

        /// <summary>
        /// Gets the id of the view.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the caption of the view.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Gets the type of the view.
        /// </summary>
        /// <value>
        /// The type of the view.
        /// </value>
        NavigationViewType ViewType { get; }


        /// <summary>
        /// Maps the view, including a basic variant, onto one of the standard view types used by
        /// NavigationArgument.
        /// </summary>
        KnownViewTypes GetViewCategory();

        /// <summary>
        /// Raises a change notification for CurrentLogicalPath even if the value has not changed.
        /// </summary>
        void ForceCurrentLogicalPathChanged();
        /// <summary>
        /// Gives the node to select when a view is shown with no node id.
        /// </summary>
        string GetFirstNodeId();
    }
}
