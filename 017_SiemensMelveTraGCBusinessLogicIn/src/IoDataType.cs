/*
 * Signal range kinds for analog channels. The numbers 0 to 11 are explicit, so stored codes keep
 * their meaning. Null is 0 and Unknown is 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum IoDataType
    {
        Null = 0,
        Unknown = 1,
        MiliAmpere0To20 = 2,
        MiliAmpere4To20 = 3,
        Volt0To10 = 4,
        Volt2To10 = 5,
        NamurMiliAmpere4To20 = 6,
        /// <summary>
        /// The four NAMUR 4 to 20 mA members differ only in which failsafe bounds they name.
        /// </summary>
        NamurMiliAmpere4To20WithLowerFailsafe = 7,
        NamurMiliAmpere4To20WithUpperFailsafe = 8,
        NamurMiliAmpere4To20WithLowerUpperFailsafe = 9,
        MiliAmpere4To20NoClamping = 10,
        MiliAmpere0ToFullscaleNoClamping = 11
    }
}
