using System;
using System.Net;

using ICSharpCode.SharpZipLib.Zip.Compression;


namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Hilfsmethoden für den Umgang mit IPAdressen
    /// </summary>
    public class IpAddressHelper
    {
        /// <summary>
        /// Prüft ob Host ein gültiger Hostname ist.
        /// Es wird aktuell ausschließlich eine reine IP unterstützt,
        /// wegen Timeoutproblemen beim Auflösen von Hostnamen.
        /// </summary>
        /// <param name="host">Ip oder Hostname</param>
        /// <returns>Unterstützte IP</returns>
        public static bool IsValidHost(string host)
        {
            // Only literal IPv4 or IPv6 text passes; host names such as "localhost" return false
            // here, because no name lookup is done.
            IPAddress address;
            return IPAddress.TryParse(host, out address);
        }

        /// <summary>
        /// Prüft, ob address eine gültige Adresse ist.
        /// Hierbei wird der Keyhelper für PGA ausgeklammert.
        /// </summary>
        /// <param name="address">IP-Adresse als String</param>
        /// <returns>true - gültig
        ///          false - nicht gültig</returns>
        public static bool IsValidIpAddress(string address)
        {
            // Null or empty input is rejected before parsing.
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }

            // "localhost" is accepted in any letter case without parsing, although it is not a
            // numeric address.
            if (address.Equals("localhost", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            IPAddress temp;
            return IPAddress.TryParse(address, out temp);
        }

        /// <summary>
        /// Prüft, ob address eine gültige Adresse ist.
        /// Hierbei wird der Keyhelper für PGA unterstützt.
        /// </summary>
        /// <param name="address">IP-Adresse als String</param>
        /// <returns>true - gültig
        ///          false - nicht gültig</returns>
        public static bool IsValidEnhancedIpAddress(string address)
        {
            // Same rules as IsValidIpAddress, except that the final parse goes through
            // AdhAwareAddress and so accepts its extended form.
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }

            if (address.Equals("localhost", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            AdhAwareAddress temp;
            return AdhAwareAddress.TryParse(address, out temp);
        }

        /// <summary>
        /// Ist die übergebenen Adresse eine Loopback-Adresse
        /// </summary>
        /// <param name="address">IP-Adresse als String</param>
        /// <returns>true - localhost/loopback
        ///          false - nicht localhost/loopback/mit ungültiger Adresse</returns>
        public static bool IsLocalhostAddress(string address)
        {
            // Invalid or unparseable text returns false and never throws.
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }

            if (address.Equals("localhost", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            IPAddress temp;
            bool valid = IPAddress.TryParse(address, out temp);
            // IPAddress.IsLoopback accepts the whole 127.x.x.x range and ::1, not only 127.0.0.1.
            return valid && IPAddress.IsLoopback(temp);
        }

        /// <summary>
        /// wandelt eine IP-Adresse in einen UInt32 um
        /// </summary>
        /// <param name="address">IP-Adresse</param>
        /// <returns>UInt32 -> IP-Adresse</returns>
        public static uint ConvertToUInt32(IPAddress address)
        {
            byte[] byteAddress = address.GetAddressBytes();
            if (byteAddress.Length == 4)
            {
                uint first = Convert.ToUInt32(byteAddress[0]) << 24;
                uint second = Convert.ToUInt32(byteAddress[1]) << 16;
                uint third = Convert.ToUInt32(byteAddress[2]) << 8;
                uint fourth = Convert.ToUInt32(byteAddress[3]);

                uint result = first + second + third + fourth;

                return result;
            }

            return uint.MaxValue;
        }

        /// <summary>
        /// wandelt eine ADH kompatible IP-Adresse in einen UInt64 um
        /// </summary>
        /// <param name="address">ADH kompatible IP-Adresse</param>
        /// <returns>UInt64 -> IP-Adresse</returns>
        public static ulong ConvertToUInt64(AdhAwareAddress address)
        {
            byte[] byteAddress = address.IPPart.GetAddressBytes();
            if (byteAddress.Length == 4)
            {
                ulong first = Convert.ToUInt64(byteAddress[0]) << 32;
                ulong second = Convert.ToUInt64(byteAddress[1]) << 24;
                ulong third = Convert.ToUInt64(byteAddress[2]) << 16;
                ulong fourth = Convert.ToUInt64(byteAddress[3]) << 8;

                ulong result = first + second + third + fourth;
                if (address.HasAdhPart)
                {
                    // The loop is shifted into the upper nibble of the low byte, and the unit is
                    // added below it.
                    ulong loop = Convert.ToUInt64(address.Loop) << 4;
                    ulong unit = Convert.ToUInt64(address.Unit);

                    result += loop + unit;
                }

                return result;
            }

            // Non-IPv4 input returns ulong.MaxValue as the marker for a failed conversion.
            return ulong.MaxValue;
        }
    }
}
