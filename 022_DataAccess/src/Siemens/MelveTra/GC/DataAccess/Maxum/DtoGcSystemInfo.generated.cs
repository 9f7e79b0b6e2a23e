namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    /// <summary>
    /// Implement read-only system information.
    /// </summary>
    public class DtoGcSystemInfo : IDtoGcSystemInfo
    {
        /// <summary>
        /// Gets or sets the database table key ID for this record.
        /// </summary>
        /// <value>Record ID.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the operating system version.
        /// </summary>
        /// <value>Operating system version.</value>
        public string OperatingSystemVersion { get; set; }

        /// <summary>
        /// Gets or sets the SYSCARD AppID's data version (Boot).
        /// </summary>
        /// <value>SYSCARD AppID's version (Boot).</value>
        public string BiosVersion { get; set; }

        /// <summary>
        /// Gets or sets the operating system creation date.
        /// </summary>
        /// <value>Operating System creation date.</value>
        public string OperatingSystemDate { get; set; }

        /// <summary>
        /// Gets or sets the flash software status.
        /// </summary>
        /// <value>Flash software status.</value>
        public FlashStatusType FlashStatus { get; set; }

        /// <summary>
        /// Gets or sets the analyzer's computer's network carrier mode.
        /// </summary>
        /// <value>Network carrier mode.</value>
        public CarrierModeType CarrierMode { get; set; }
    }
}
