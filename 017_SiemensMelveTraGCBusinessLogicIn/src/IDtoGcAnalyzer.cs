using System;
using System.Net;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Defines an analyzer that can be queried in CSB
    /// </summary>
    public interface IDtoGcAnalyzer
    {
        /// <summary>
        /// Returns the name of the analyzer
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Is the IP address a loopback address? (127.0.0.0/8 in CIDR notation)
        /// </summary>
        bool IsLoopback { get; } 

        /// <summary>
        /// Returns the IPAddress of the analyzer
        /// </summary>
        System.Net.IPAddress IpAddress { get; }

        /// <summary>
        /// Returns the analyzer type
        /// </summary>
        NetworkAnalyzerType Type { get; }

        /// <summary>
        /// Returns the unique device id
        /// </summary>
        string UniqueDeviceId { get; }

        /// <summary>
        /// Is the IDtoGcAnalyzer a OPC analyzer?
        /// </summary>
        bool OpcEnabled { get; }
    }
}
