namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    /// <summary>
    /// Implements read-only analyzer device information.
    /// </summary>
    public class DtoGcSystemControlState : IDtoGcSystemControlState
    {
        /// <summary>
        /// Gets or sets the software version.
        /// </summary>
        /// <value>Software version.</value>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the software revision.
        /// </summary>
        /// <value>Software revision (&lt;build&gt;.&lt;stream&gt;)</value>
        public string SoftwareRevision { get; set; }

        /// <summary>
        /// Null when the boot time was not read.
        /// </summary>
        public DateTime? BootDate { get; set; }

        /// <summary>
        /// Null when no down time is known.
        /// </summary>
        public DateTime? DownDate { get; set; }

        /// <summary>
        /// Gets or sets the current error code.
        /// </summary>
        /// <value>Current error code.</value>
        public int? CurrentError { get; set; }

        /// <summary>
        /// Gets or sets the current warning code.
        /// </summary>
        /// <value>Current warning code.</value>
        public int? CurrentWarning { get; set; }

        /// <summary>
        /// Gets or sets the incoming message.
        /// </summary>
        /// <value>Incoming message.</value>
        public string InMessage { get; set; }

        /// <summary>
        /// Gets or sets the analyzer device type.
        /// </summary>
        /// <value>
        /// Analyzer device type.
        /// </value>
        public AnalyzerDeviceType AnalyzerDeviceType { get; set; }

        /// <summary>
        /// Gets or sets the database load file name.
        /// </summary>
        public string DatabaseLoadFile { get; set; }

        /// <summary>
        /// Gets or sets the database save time.
        /// </summary>
        public DateTime? DatabaseLastSave { get; set; }
    }
}
