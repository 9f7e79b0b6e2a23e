/*
 * Declares network settings read-only, with addresses as System.Net IPAddress objects and the MAC
 * address as a plain string.
 */
using System.Net;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcNetworkSettings
    {
        IPAddress Lan1IpAddress { get; }
        IPAddress Lan1IpMask { get; }
        string Lan1MacAddress { get; }
        IPAddress RouterIpAddress { get; }
        bool UseDHCP { get; }
        IPAddress TimeServerIpAddress { get; }
        bool UseDHCPforTimeServer { get; }

    }
}
