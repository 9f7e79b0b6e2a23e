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
        DigitalOutputEvent = 1,

        /// <summary>
        /// Program change
        /// </summary>
        [Description("Program")]
        Program = 3,

        /// <summary>
        /// Detector
        /// </summary>
        [Description("Detector")]
        DataAcquisition = 4,

        /// <summary>
        /// Temperature
        /// </summary>
        [Description("Temperature")]
        Temperature = 5,

        /// <summary>
        /// Pressure
        /// </summary>
        [Description("Pressure")]
        Pressure = 6
    }
}
