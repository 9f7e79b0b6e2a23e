using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Sequence setting DTO.
    /// </summary>
    public class DtoGcSequence : IDtoGcSequence
    {
        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        /// <value>
        /// The application id.
        /// </value>
        public int Application_id { get; set; }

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
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public SequenceType Type { get; set; }

        /// <summary>
        /// Gets or sets the stop at end.
        /// </summary>
        /// <value>
        /// The stop at end.
        /// </value>
        public bool? StopAtEnd { get; set; }

        /// <summary>
        /// Gets or sets the return app.
        /// </summary>
        /// <value>
        /// The return app.
        /// </value>
        public int? Return_app { get; set; }

        /// <summary>
        /// Gets or sets the return sequence.
        /// </summary>
        /// <value>
        /// The return sequence.
        /// </value>
        public int? Return_sequence { get; set; }

        /// <summary>
        /// Gets or sets the default flag.
        /// </summary>
        /// <value>
        /// The default flag.
        /// </value>
        public int? Default_flag { get; set; }
    }
}
