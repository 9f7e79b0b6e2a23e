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
        HomeView,

        /// <summary>
        /// Analyzer
        /// </summary>
        AnalyzerView,

        /// <summary>
        /// Applications
        /// </summary>
        ApplicationView
    }
}
