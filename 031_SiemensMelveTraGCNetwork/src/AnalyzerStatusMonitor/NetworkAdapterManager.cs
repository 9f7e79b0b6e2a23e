/*
 * Collects the IPv4 unicast addresses assigned to this machine's network interfaces.
 * CollectAddresses enumerates every interface and filters each one through IsValidNic. For each
 * adapter it accepts, it appends the IPv4 addresses that GetUnicastAddresses reads from the
 * adapter's IP properties. Loopback adapters are rejected as invalid but are readmitted according
 * to a shared static flag.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor
{
    class NetworkAdapterManager
    {
        /// <summary>
        /// Defaults to true, and being static it affects every later CollectAddresses call, so it
        /// must be set before collecting.
        /// </summary>
        static bool _includeLoopback = true;

        public static bool IncludeLoopback
        {
            set { _includeLoopback = value; }
        }
        
        public static List<System.Net.IPAddress> CollectAddresses()
        {
            List<System.Net.IPAddress> allValidAddresses = new List<System.Net.IPAddress>();
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
           
            bool isLoopback;
            List<IPAddress> unicastAddresses;

            foreach (NetworkInterface adapter in interfaces)
            {
                // isLoopback is true only when IsValidNic rejected the adapter as loopback, so
                // loopback addresses enter the list only while the flag is set.
                if (IsValidNic(adapter, out isLoopback) || (isLoopback && _includeLoopback))
                {
                    unicastAddresses = GetUnicastAddresses(adapter);
                    allValidAddresses.AddRange(unicastAddresses);
                }
            }
            return allValidAddresses;
        }

        static bool IsValidNic(NetworkInterface adapter,out bool isLoopback)
        {
            isLoopback = false;

            // Returning here leaves isLoopback false, so a loopback adapter lacking IPv4 support
            // stays excluded even when loopback is included.
            if (!adapter.Supports(NetworkInterfaceComponent.IPv4))
            { return false; }

            if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
            {
                isLoopback = true;
                return false;
            }

            return true;
        }

        static List<System.Net.IPAddress> GetUnicastAddresses(NetworkInterface adapter)
        {
            List<System.Net.IPAddress> addresses = new List<System.Net.IPAddress>();

            IPInterfaceProperties adapterProperties = adapter.GetIPProperties();

            // An adapter holding only IPv6 addresses contributes an empty list.
            foreach (UnicastIPAddressInformation uniCastInfo in adapterProperties.UnicastAddresses)
            {
                // don't add invalid IPs
                if (uniCastInfo.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    addresses.Add(uniCastInfo.Address);
                }
            }

            return addresses;
        }
    }
}
