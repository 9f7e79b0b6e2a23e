namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    /// <summary>
    /// Implements system info settings data fields.
    /// </summary>
    public class DtoGcSystemInfoSettings : IDtoGcSystemInfoSettings
    {
        /// <summary>
        /// Gets or sets the database table key ID for this record.
        /// </summary>
        /// <value>Record ID.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the daylight on time.
        /// </summary>
        /// <value>Date and time to setup daylight saving.</value>
        public string DaylightOn { get; set; }

        /// <summary>
        /// Gets or sets the daylight off time.
        /// </summary>
        /// <value>Date and time to setup daylight saving.</value>
        public string DaylightOff { get; set; }

        /// <summary>
        /// Gets or sets the time zone in minutes west of (after or behind) Greenwich Mean Time (GMT).
        /// </summary>
        /// <value>Time zone in minutes west.</value>
        public int? TimeZoneMinutesWest { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether system logging is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if system logging is enabled; otherwise <c>false</c>.
        /// </value>
        public bool SysLog { get; set; }

        /// <summary>
        /// Gets or sets binary encoded GC Options that control the database save trigger.
        /// </summary>
        public string DbSaveOptions { get; set; }
    }
}
