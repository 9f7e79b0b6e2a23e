namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Standard view types
    /// </summary>
    public enum KnownViewTypes
    {
        /// <summary>
        /// Home view
        /// </summary>
        Home,

        /// <summary>
        /// Analyzer
        /// </summary>
        Analyzer,

        /// <summary>
        /// Applications
        /// </summary>
        Application,

        /// <summary>
        /// None of the views (navigation stays in the current view)
        /// </summary>
        NONE
    }
}
