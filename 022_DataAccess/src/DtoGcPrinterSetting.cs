using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Printer setting data transfer object
    /// </summary>
    public class DtoGcPrinterSetting : IDtoGcPrinterSetting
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
        /// Gets or sets the loop.
        /// </summary>
        /// <value>
        /// The loop.
        /// </value>
        public int Loop { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public int Unit { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public PrinterType Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [receive alarms].
        /// </summary>
        /// <value>
        /// <c>true</c> if [receive alarms]; otherwise, <c>false</c>.
        /// </value>
        public bool ReceiveAlarms { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [receive results].
        /// </summary>
        /// <value>
        /// <c>true</c> if [receive results]; otherwise, <c>false</c>.
        /// </value>
        public bool ReceiveResults { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [receive calibration].
        /// </summary>
        /// <value>
        /// <c>true</c> if [receive calibration]; otherwise, <c>false</c>.
        /// </value>
        public bool ReceiveCalibration { get; set; }

        /// <summary>
        /// Gets or sets the last used.
        /// </summary>
        /// <value>
        /// The last used.
        /// </value>
        public DateTime? LastUsed { get; set; }
    }
}
