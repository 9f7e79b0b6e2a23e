using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Stream state data transfer object
    /// </summary>
    public class DtoGcStreamState : IDtoGcStreamState
    {
        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        /// <value>
        /// The application id.
        /// </value>
        public int ApplicationId { get; set; }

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
        /// Gets or sets the calibrate.
        /// </summary>
        /// <value>
        /// The calibrate.
        /// </value>
        public bool? Calibrate { get; set; }

        /// <summary>
        /// Gets or sets the current error.
        /// </summary>
        /// <value>
        /// The current error.
        /// </value>
        public int? CurrentError { get; set; }

        /// <summary>
        /// Gets or sets the current warning.
        /// </summary>
        /// <value>
        /// The current warning.
        /// </value>
        public int? CurrentWarning { get; set; }

        /// <summary>
        /// Gets or sets the previous error.
        /// </summary>
        /// <value>
        /// The previous error.
        /// </value>
        public int? PreviousError { get; set; }

        /// <summary>
        /// Gets or sets the previous warning.
        /// </summary>
        /// <value>
        /// The previous warning.
        /// </value>
        public int? PreviousWarning { get; set; }

        /// <summary>
        /// Gets or sets the current cycletime.
        /// </summary>
        /// <value>
        /// The current cycletime.
        /// </value>
        public DateTime? CurrentCycletime { get; set; }

        /// <summary>
        /// Gets or sets the previous cycletime.
        /// </summary>
        /// <value>
        /// The previous cycletime.
        /// </value>
        public DateTime? PreviousCycletime { get; set; }

        /// <summary>
        /// Gets or sets the complete flag.
        /// </summary>
        /// <value>
        /// The complete flag.
        /// </value>
        public bool? CompleteFlag { get; set; }

        /// <summary>
        /// Gets or sets the complete time.
        /// </summary>
        /// <value>
        /// The complete time.
        /// </value>
        public DateTime? CompleteTime { get; set; }
    }
}
