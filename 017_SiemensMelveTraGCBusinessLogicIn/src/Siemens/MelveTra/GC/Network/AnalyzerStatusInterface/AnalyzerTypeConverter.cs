/*
 * Maps between the one-byte analyzer type code and NetworkAnalyzerType in both directions. Three
 * exact codes are tested first, and any other byte is classified by its high nibble alone. Types
 * listed in both switches round-trip, while Unknown converts back as NULL.
 */
using System;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface
{
    public static class AnalyzerTypeConverter
    {
        public static NetworkAnalyzerType Convert(byte rawValue)
        {
            // The exact codes must be tested before masking, because masking turns 0x91, 0x92 and
            // 0x93 into 0x90, which falls through to Unknown.
            if (rawValue == 0x91)
            {
                return NetworkAnalyzerType.PGC302;
            }

            if (rawValue == 0x92)
            {
                return NetworkAnalyzerType.PGC202;
            }

            if (rawValue == 0x93)
            {
                return NetworkAnalyzerType.PGC102;
            }

            // Keeps only the high nibble. For example, 0x1A becomes 0x10 and maps to Maxum, and
            // 0x05 becomes 0x00 and maps to NULL; 0x30, 0x50 and 0x90 or above give Unknown.
            rawValue &= 0xF0;
            //ensures that bits 0-3 are always 0

            switch (rawValue)
            {
                case 0x00:
                    return NetworkAnalyzerType.NULL;
                case 0x10:
                    return NetworkAnalyzerType.Maxum;
                case 0x20:
                    return NetworkAnalyzerType.AdhAttachedAnalyzer;
                case 0x40:
                    return NetworkAnalyzerType.NAU;
                case 0x60:
                    return NetworkAnalyzerType.MicroSAM;
                case 0x70:
                    return NetworkAnalyzerType.CGA;
                case 0x80:
                    return NetworkAnalyzerType.Quantra;
                default:
                    return NetworkAnalyzerType.Unknown;
            }
        }

        /// <summary>
        /// System.Convert.ToByte throws OverflowException below 0 or above 255, so only 0 to 255
        /// reach the byte mapping.
        /// </summary>
        public static NetworkAnalyzerType Convert(int intValue)
        {
            return AnalyzerTypeConverter.Convert(System.Convert.ToByte(intValue));
        }

        /// <summary>
        /// Any type not listed here, including NULL and Unknown, yields 0x00, which converts back
        /// to NULL.
        /// </summary>
        public static byte Convert(NetworkAnalyzerType type)
        {
            switch (type)
            {
                case NetworkAnalyzerType.Maxum:
                    return 0x10;
                case NetworkAnalyzerType.AdhAttachedAnalyzer:
                    return 0x20;
                case NetworkAnalyzerType.NAU:
                    return 0x40;
                case NetworkAnalyzerType.MicroSAM:
                    return 0x60;
                case NetworkAnalyzerType.CGA:
                    return 0x70;
                case NetworkAnalyzerType.Quantra:
                    return 0x80;
                case NetworkAnalyzerType.PGC302:
                    return 0x91;
                case NetworkAnalyzerType.PGC202:
                    return 0x92;
                case NetworkAnalyzerType.PGC102:
                    return 0x93;
                default:
                    return 0x00;
            }
        }
    }
}
