using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Stream method configuration DTO.
    /// </summary>
    public class DtoGcStreamMethod : IDtoGcStreamMethod
    {
        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        /// <value>
        /// The application id.
        /// </value>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the stream id.
        /// </summary>
        /// <value>
        /// The stream id.
        /// </value>
        public int StreamId { get; set; }

        /// <summary>
        /// Gets or sets the method id.
        /// </summary>
        /// <value>
        /// The method id.
        /// </value>
        public int MethodId { get; set; }

        /// <summary>
        /// Gets or sets the automatic move result.
        /// </summary>
        /// <value>
        /// The automatic move result.
        /// </value>
        public bool? AutoMoveResult { get; set; }

        /// <summary>
        /// Gets or sets the automatic log result.
        /// </summary>
        /// <value>
        /// The automatic log result.
        /// </value>
        public bool? AutoLogResult { get; set; }

        /// <summary>
        /// Gets or sets the run maximum basic program.
        /// </summary>
        /// <value>
        /// The run maximum basic program.
        /// </value>
        public int? RunMaxBasicProgram { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [automatic transmit result].
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatic transmit result]; otherwise, <c>false</c>.
        /// </value>
        public bool? AutoTransmitResult { get; set; }

        /// <summary>
        /// Gets or sets the host reference.
        /// </summary>
        /// <value>
        /// The host reference.
        /// </value>
        public int? HostReference { get; set; }
    }
}
