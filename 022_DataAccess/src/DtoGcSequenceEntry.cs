using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Sequence entry DTO.
    /// </summary>
    public class DtoGcSequenceEntry : IDtoGcSequenceEntry
    {
        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        /// <value>
        /// The application id.
        /// </value>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the sequence id.
        /// </summary>
        /// <value>
        /// The sequence id.
        /// </value>
        public int SequenceId { get; set; }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the method id.
        /// </summary>
        /// <value>
        /// The method id.
        /// </value>
        public int? MethodId { get; set; }

        /// <summary>
        /// Gets or sets the current calibration.
        /// </summary>
        /// <value>
        /// The current calibration.
        /// </value>
        public int? Curr_cal { get; set; }

        /// <summary>
        /// Gets or sets the type of the run.
        /// </summary>
        /// <value>
        /// The type of the run.
        /// </value>
        public SequenceEntryRunType RunType { get; set; }

        /// <summary>
        /// Gets or sets the stream id.
        /// </summary>
        /// <value>
        /// The stream id.
        /// </value>
        public int? StreamId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable on create].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable on create]; otherwise, <c>false</c>.
        /// </value>
        public bool? EnableOnCreate { get; set; }
    }
}
