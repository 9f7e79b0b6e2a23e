namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Contains some helpers regarding hardware
    /// </summary>
    internal class HardwareUtilities
    {
        /// <summary>
        /// The class holds no state, and its constructor does nothing.
        /// </summary>
        public HardwareUtilities()
        {
            //empty
        }
    }
}
