namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;

    /// <summary>
    /// Implements system control settings data fields.
    /// </summary>
    public class DtoGcSystemControlSettings : IDtoGcSystemControlSettings
    {
        /// <summary>
        /// Gets or sets the analyzer device ID.
        /// </summary>
        /// <value>Analyzer device ID.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the user-specified analyzer description.
        /// </summary>
        /// <value>User-specified analyzer description.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the logical ID that Modbus maps to this analyzer for integration.
        /// </summary>
        /// <value>Logical ID for Modbus integration.</value>
        public int? LogicalId { get; set; }

        /// <summary>
        /// Gets or sets the GC language/country code type that determines string table.
        /// </summary>
        /// <value>GC language/country code type.</value>
        public LanguageCountryCodeType LanguageCountryCode { get; set; }

        /// <summary>
        /// Gets or sets the analyzer device type.
        /// </summary>
        /// <value>
        /// Analyzer device type.
        /// </value>
        public AnalyzerDeviceType AnalyzerDeviceType { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>Serial number.</value>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the FaultDO which is used internally for setting the FAULT status when an error occurs.
        /// </summary>
        /// <value>The FaultDO identifier.</value>
        public string FaultDo { get; set; }

        /// <summary>
        /// Gets or sets the WarningDO which is used internally for setting the WARNING status when a warning occurs.
        /// </summary>
        /// <value>The WarningDO identifier.</value>
        public string WarningDo { get; set; }

        /// <summary>
        /// Gets or sets the startup delay.
        /// </summary>
        /// <value>
        /// Startup delay in seconds.
        /// </value>
        public int? StartupDelay { get; set; }

        /// <summary>
        /// Plain flag with no stored default, so a new instance starts with Modbus TCP off.
        /// </summary>
        public bool EnableModbusTcp { get; set; }

        /// <summary>
        /// Always null; this record never supplies analyzer capabilities, so callers must handle a
        /// null value.
        /// </summary>
        public IAnalyzerCapabilities AnalyzerCapabilities => null;
    }
}
