using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// The MethodDataType enum.
    /// </summary>
    public enum MethodDataType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [Description("Unknown")]
        eUnknown = -1,

        /// <summary>
        /// Valve & DO
        /// </summary>
        [Description("Valve & DO")]
        eValve = 1,

        /// <summary>
        /// Program change
        /// </summary>
        [Description("Program")]
        eEvent = 3,

        /// <summary>
        /// Detector
        /// </summary>
        [Description("Detector")]
        eDetector = 4,

        /// <summary>
        /// Temperature
        /// </summary>
        [Description("Temperature")]
        eTemperature = 5,

        /// <summary>
        /// Pressure
        /// </summary>
        [Description("Pressure")]
        ePressure = 6
    }
}
