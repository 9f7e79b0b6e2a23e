namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Mode, in which enum values are being sorted.
    /// </summary>
    public enum EnumValueProviderSortModes
    {
        /// <summary>
        /// Default behaviour, i.e. enum values in their definition order
        /// </summary>
        Default = 0,

        /// <summary>
        /// Enum values in their definition order
        /// </summary>
        DefinitionOrder,

        /// <summary>
        /// Enum values sorted by their name
        /// </summary>
        Alphabetical
    }
}
