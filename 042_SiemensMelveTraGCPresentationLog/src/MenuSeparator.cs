namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Enum of several separator location
    /// </summary>
    public enum MenuSeparator
    {
        /// <summary>
        /// No separator
        /// </summary>
        NoSeparator,

        /// <summary>
        /// Separator at relative front
        /// </summary>
        InFront,

        /// <summary>
        /// Separator at relative back
        /// </summary>
        Behind,

        /// <summary>
        /// Separator enclosed
        /// </summary>
        Enclosed
    }
}
