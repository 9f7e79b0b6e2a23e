namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;

    /// <summary>
    /// Argument class for the navigation service
    /// </summary>
    public class NavigationArgument
    {
        /// <summary>
        /// Gets the type of the navigation view.
        /// </summary>
        /// <value>
        /// The type of the navigation view.
        /// </value>
        public KnownViewTypes? NavigationView { get; private set; }

        /// <summary>
        /// Gets the view argument.
        /// </summary>
        /// <value>
        /// The view argument.
        /// </value>
        public object ViewArgument { get; private set; }

        /// <summary>
        /// Gets the node id.
        /// </summary>
        /// <value>
        /// The node id.
        /// </value>
        public string NodeId { get; private set; }

        /// <summary>
        /// Gets the path argument.
        /// </summary>
        /// <value>
        /// The path argument.
        /// </value>
        public object PathArgument { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationArgument"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public NavigationArgument(KnownViewTypes view)
        {
            // NavigationView is always set by every constructor, even though the property is
            // nullable.
            this.NavigationView = view;
            this.ViewArgument = null;
            this.NodeId = null;
            this.PathArgument = null;
        }
        

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationArgument"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="viewArgument">The view argument.</param>
        public NavigationArgument(KnownViewTypes view, int? viewArgument)
        {
            this.NavigationView = view;
            // ViewArgument is stored boxed, so a null int? becomes a null object and a value
            // becomes a boxed int.
            this.ViewArgument = viewArgument;
            this.NodeId = null;
            this.PathArgument = null;
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationArgument"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="nodeId">The node id.</param>
        /// <param name="navArgument">The nav argument.</param>
        public NavigationArgument(KnownViewTypes view, string nodeId, object navArgument)
        {
            // NodeId and PathArgument are set only by the constructors that take a node id; the
            // others leave them null.
            this.NavigationView = view;
            this.ViewArgument = null;
            this.NodeId = nodeId;
            this.PathArgument = navArgument;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationArgument"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="viewArgument">The view argument.</param>
        /// <param name="nodeId">The node id.</param>
        /// <param name="navArgument">The nav argument.</param>
        public NavigationArgument(KnownViewTypes view, int? viewArgument, string nodeId, object navArgument)
        {
            this.NavigationView = view;
            this.ViewArgument = viewArgument;
            this.NodeId = nodeId;
            this.PathArgument = navArgument;
        }
    }
}
