namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Sequence of adding new menu items
    /// </summary>
    public enum MenuSequence
    {
        /// <summary>
        /// In front of last item
        /// </summary>
        Start,

        /// <summary>
        /// Behind last item
        /// </summary>
        End
    }
}
