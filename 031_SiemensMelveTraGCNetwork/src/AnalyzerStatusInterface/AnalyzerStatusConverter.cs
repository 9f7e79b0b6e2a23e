/*
 * Translates analyzer status between the raw byte codes used on the GC message bus and
 * NetworkAnalyzerStatus, in both directions.
 */
using System;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface
{
    public static class AnalyzerStatusConverter
    {
        public static NetworkAnalyzerStatus Convert(Byte rawValue)
        {
            // An unlisted byte such as 7 also gives Unknown, so a round trip through both
            // overloads turns 7 into 99.
            switch (rawValue)
            {
                case 0: return NetworkAnalyzerStatus.OK;
                case 1: return NetworkAnalyzerStatus.Alarm;
                case 2: return NetworkAnalyzerStatus.Warning;
                case 50: return NetworkAnalyzerStatus.NotAvailable;
                case 99: return NetworkAnalyzerStatus.Unknown;
                default: return NetworkAnalyzerStatus.Unknown;
            }
        }
        public static NetworkAnalyzerStatus Convert(int intValue)
        {
            // System.Convert.ToByte throws OverflowException for values outside 0 to 255, such as
            // -1 or 300, instead of mapping them to Unknown.
            return Convert(System.Convert.ToByte(intValue));
        }

        /// <summary>
        /// Convert a NetworkAnalyzerStatus into a raw value appropriate to the GC message bus.
        /// </summary>
        /// <param name="status">NetworkAnalyzerStatus to convert.</param>
        /// <returns>Equivalent raw value.</returns>
        public static byte Convert(NetworkAnalyzerStatus status)
        {
            // Reverses the byte overload for the five listed values, so converting 50 to a status
            // and back gives 50 again; any other enum value is sent as 99.
            switch (status)
            {
                case NetworkAnalyzerStatus.OK:
                    return 0;
                case NetworkAnalyzerStatus.Alarm:
                    return 1;
                case NetworkAnalyzerStatus.Warning:
                    return 2;
                case NetworkAnalyzerStatus.Unknown:
                    return 99;
                case NetworkAnalyzerStatus.NotAvailable:
                    return 50;
                default:
                    return 99; // needs to be UNK
            }
        }
    }
}
