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
        Above,

        /// <summary>
        /// Separator at relative back
        /// </summary>
        Below,

        /// <summary>
        /// Separator enclosed
        /// </summary>
        AboveAndBelow
    }
}
