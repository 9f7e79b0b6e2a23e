using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Sequence entry state DTO.
    /// </summary>
    public class DtoGcSequenceEntryState : IDtoGcSequenceEntryState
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
        /// Gets or sets the enable.
        /// </summary>
        /// <value>
        /// The enable.
        /// </value>
        public bool? Enable { get; set; }

        /// <summary>
        /// Gets or sets the interrupt.
        /// </summary>
        /// <value>
        /// The interrupt.
        /// </value>
        public int? Interrupt { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public int? State { get; set; }

        /// <summary>
        /// Gets or sets the stream state.
        /// </summary>
        /// <value>
        /// The stream state.
        /// </value>
        public int? Stream_state { get; set; }

        /// <summary>
        /// Gets or sets the screenstatus.
        /// </summary>
        /// <value>
        /// The screenstatus.
        /// </value>
        public string Screenstatus { get; set; }
    }
}
