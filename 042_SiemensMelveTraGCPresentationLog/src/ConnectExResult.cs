namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Result of a connect operation
    /// </summary>
    public enum ConnectExResult
    {
        /// <summary>
        /// Not used
        /// </summary>
        Incomplete = 0,

        /// <summary>
        /// Connection was successful
        /// </summary>
        Success,

        /// <summary>
        /// Invalid user / password combination
        /// </summary>
        InvalidUserPassword,

        /// <summary>
        /// The connect operation timed out
        /// </summary>
        Timeout
    }
}
