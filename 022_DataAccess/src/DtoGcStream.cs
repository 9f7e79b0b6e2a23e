using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Stream configuration data transfer object
    /// </summary>
    public class DtoGcStream : IDtoGcStream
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
        /// Gets or sets the sample valve1 id.
        /// </summary>
        /// <value>
        /// The sample valve1 id.
        /// </value>
        public int? SampleValve1Id { get; set; }

        /// <summary>
        /// Gets or sets the sample valve2 id.
        /// </summary>
        /// <value>
        /// The sample valve2 id.
        /// </value>
        public int? SampleValve2Id { get; set; }

        /// <summary>
        /// Gets or sets the sample valve3 id.
        /// </summary>
        /// <value>
        /// The sample valve3 id.
        /// </value>
        public int? SampleValve3Id { get; set; }

        /// <summary>
        /// Gets or sets the sample valve4 id.
        /// </summary>
        /// <value>
        /// The sample valve4 id.
        /// </value>
        public int? SampleValve4Id { get; set; }

        /// <summary>
        /// Gets or sets the sample valve5 id.
        /// </summary>
        /// <value>
        /// The sample valve5 id.
        /// </value>
        public int? SampleValve5Id { get; set; }

        /// <summary>
        /// Gets or sets the sample valve6 id.
        /// </summary>
        /// <value>
        /// The sample valve6 id.
        /// </value>
        public int? SampleValve6Id { get; set; }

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
        /// Gets or sets the purge time.
        /// </summary>
        /// <value>
        /// The purge time.
        /// </value>
        public double? PurgeTime { get; set; }

        /// <summary>
        /// Gets or sets the current error.
        /// </summary>
        /// <value>
        /// The current error.
        /// </value>
        public int? CurrentError { get; set; }

        /// <summary>
        /// Gets or sets the previous error.
        /// </summary>
        /// <value>
        /// The previous error.
        /// </value>
        public int? PreviousError { get; set; }

        /// <summary>
        /// Gets or sets the current warning.
        /// </summary>
        /// <value>
        /// The current warning.
        /// </value>
        public int? CurrentWarning { get; set; }

        /// <summary>
        /// Gets or sets the previous warning.
        /// </summary>
        /// <value>
        /// The previous warning.
        /// </value>
        public int? PreviousWarning { get; set; }

        /// <summary>
        /// Gets or sets the type of the current error.
        /// </summary>
        /// <value>
        /// The type of the current error.
        /// </value>
        public string CurrentErrorType { get; set; }

        /// <summary>
        /// Gets or sets the type of the previous error.
        /// </summary>
        /// <value>
        /// The type of the previous error.
        /// </value>
        public string PreviousErrorType { get; set; }

        /// <summary>
        /// Gets or sets the clear results.
        /// </summary>
        /// <value>
        /// The clear results.
        /// </value>
        public bool? ClearResults { get; set; }

        /// <summary>
        /// Gets or sets the current cycle time.
        /// </summary>
        /// <value>
        /// The current cycle time.
        /// </value>
        public DateTime? CurrentCycleTime { get; set; }

        /// <summary>
        /// Gets or sets the previous cycle time.
        /// </summary>
        /// <value>
        /// The previous cycle time.
        /// </value>
        public DateTime? PreviousCycleTime { get; set; }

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

        /// <summary>
        /// Gets or sets the status of the stream.
        /// </summary>
        /// <value>
        /// The status of the stream.
        /// </value>
        public StreamStatus StreamStatus { get; set; }

        /// <summary>
        /// Gets or sets the stream status message.
        /// </summary>
        /// <value>
        /// The stream status message.
        /// </value>
        public string StreamStatusMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [eoc readme].
        /// </summary>
        /// <value>
        /// <c>true</c> if [eoc readme]; otherwise, <c>false</c>.
        /// </value>
        public bool? EocReadme { get; set; }

        /// <summary>
        /// Gets or sets the readme seconds.
        /// </summary>
        /// <value>
        /// The readme seconds.
        /// </value>
        public int? ReadmeSeconds { get; set; }

        /// <summary>
        /// Gets or sets the run event.
        /// </summary>
        /// <value>
        /// The run event.
        /// </value>
        public int? RunEvent { get; set; }

        /// <summary>
        /// Gets or sets the set alarm.
        /// </summary>
        /// <value>
        /// The set alarm.
        /// </value>
        public int? SetAlarm { get; set; }
    }
}
