using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Result storage state DTO.
    /// </summary>
    public class DtoGcResultStorageState : IDtoGcResultStorageState
    {
        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>
        /// The application ID.
        /// </value>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the result cycle runtime.
        /// </summary>
        /// <value>
        /// The result cycle runtime.
        /// </value>
        public DateTime CycleRuntime { get; set; }

        /// <summary>
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        /// <value>
        /// The channel.
        /// </value>
        public int? Channel { get; set; }

        /// <summary>
        /// Gets or sets the type of the result.
        /// </summary>
        /// <value>
        /// The type of the result.
        /// </value>
        public ResultStorageType ResultType { get; set; }

        /// <summary>
        /// Gets or sets the stream id.
        /// </summary>
        /// <value>
        /// The stream id.
        /// </value>
        public int? StreamId { get; set; }

        /// <summary>
        /// Gets or sets the method id.
        /// </summary>
        /// <value>
        /// The method id.
        /// </value>
        public int? MethodId { get; set; }

        /// <summary>
        /// Gets or sets the program id.
        /// </summary>
        /// <value>
        /// The program id.
        /// </value>
        public int? ProgramId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value units.
        /// </summary>
        /// <value>
        /// The value units.
        /// </value>
        public string ValueUnits { get; set; }

        /// <summary>
        /// Gets or sets the saved value.
        /// </summary>
        /// <value>
        /// The saved value.
        /// </value>
        public double? SavedValue { get; set; }

        /// <summary>
        /// Gets or sets the buffered value.
        /// </summary>
        /// <value>
        /// The buffered value.
        /// </value>
        public double? BufferedValue { get; set; }
    }
}
