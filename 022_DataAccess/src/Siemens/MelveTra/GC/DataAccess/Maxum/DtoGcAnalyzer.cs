/*
 * Describes one analyzer on the network by name, type, unique device id and IP address, with
 * loopback and OPC flags.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Net;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Marked for binary serialization, so every field type held here must itself be serializable.
    /// </summary>
    [Serializable]
    public class DtoGcAnalyzer : IDtoGcAnalyzer
    {
        #region IDtoGcAnalyzer Members
        public string Name { get; set; }

        public bool IsLoopback { get; set; }

        public NetworkAnalyzerType Type { get; set; }

        public string UniqueDeviceId { get; set; }

        public IPAddress IpAddress { get; set; }

        public bool OpcEnabled { get; set; }
        #endregion
    }
}
