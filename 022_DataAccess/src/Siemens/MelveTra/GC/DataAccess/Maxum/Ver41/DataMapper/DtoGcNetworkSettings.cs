/*
 * Holds network settings for LAN 1: IP address, mask and MAC address, router and time-server
 * addresses, and DHCP flags for the address and for the time server.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
    public class DtoGcNetworkSettings : IDtoGcNetworkSettings
    {
        #region IDtoGcNetworkSettings Members

        public System.Net.IPAddress Lan1IpAddress { get; set; }

        public System.Net.IPAddress Lan1IpMask { get; set; }

        /// <summary>
        /// The MAC address is kept as a plain string, while the other addresses are IPAddress
        /// objects.
        /// </summary>
        public string Lan1MacAddress { get; set; }

        public System.Net.IPAddress RouterIpAddress { get; set; }

        public bool UseDHCP { get; set; }

        public System.Net.IPAddress TimeServerIpAddress { get; set; }

        public bool UseDHCPforTimeServer { get; set; }

        #endregion
    }
}
