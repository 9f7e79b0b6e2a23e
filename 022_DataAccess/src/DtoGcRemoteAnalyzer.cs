using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Remote analyzer data transfer object
    /// </summary>
    public class DtoGcRemoteAnalyzer : IDtoGcRemoteAnalyzer
    {
        /// <summary>
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public RemoteAnalyzerType Type { get; set; }

        /// <summary>
        /// Gets or sets the ip adddress.
        /// </summary>
        /// <value>
        /// The ip adddress.
        /// </value>
        public string IpAdddress { get; set; }

        /// <summary>
        /// Gets or sets the loop.
        /// </summary>
        /// <value>
        /// The loop.
        /// </value>
        public int? Loop { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public int? Unit { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public RemoteAnalyzerStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the last broadcast.
        /// </summary>
        /// <value>
        /// The last broadcast.
        /// </value>
        public DateTime? LastBroadcast { get; set; }
    }
}
