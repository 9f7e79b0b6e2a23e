using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// SNE controller DTO.
    /// </summary>
    public class DtoGcSneController : IDtoGcSneController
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
        public SneType Type { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the sne version.
        /// </summary>
        /// <value>
        /// The sne version.
        /// </value>
        public string SneVersion { get; set; }

        /// <summary>
        /// Gets or sets the os version.
        /// </summary>
        /// <value>
        /// The os version.
        /// </value>
        public string OsVersion { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public SneStatusType Status { get; set; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public int? SneConfig { get; set; }

        /// <summary>
        /// Gets or sets the simulation.
        /// </summary>
        /// <value>
        /// The simulation.
        /// </value>
        public int? Simulation { get; set; }

        /// <summary>
        /// Gets or sets the type of the load option.
        /// </summary>
        /// <value>
        /// The type of the load option.
        /// </value>
        public SneLoadOptionType LoadOption { get; set; }

        /// <summary>
        /// Gets or sets the type of the load status.
        /// </summary>
        /// <value>
        /// The type of the load status.
        /// </value>
        public SneLoadStatusType LoadStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [sim method].
        /// </summary>
        /// <value>
        /// <c>true</c> if [sim method]; otherwise, <c>false</c>.
        /// </value>
        public bool? SimMethod { get; set; }
    }
}
