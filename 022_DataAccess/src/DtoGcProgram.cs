using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Program DTO.
    /// </summary>
    public class DtoGcProgram : IDtoGcProgram
    {
        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>
        /// The application ID.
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
        /// Gets or sets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public int Instance { get; set; }

        /// <summary>
        /// Gets or sets the stream id.
        /// </summary>
        /// <value>
        /// The stream id.
        /// </value>
        public string StreamId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the i argument list.
        /// </summary>
        /// <value>
        /// The i argument list.
        /// </value>
        public string IArgumentList { get; set; }

        /// <summary>
        /// Gets or sets the r argument list.
        /// </summary>
        /// <value>
        /// The r argument list.
        /// </value>
        public string RArgumentList { get; set; }

        /// <summary>
        /// Gets or sets the maximum execution time.
        /// </summary>
        /// <value>
        /// The maximum execution time.
        /// </value>
        public int? MaxExecutionTime { get; set; }

        /// <summary>
        /// Gets or sets the enable.
        /// </summary>
        /// <value>
        /// The enable.
        /// </value>
        public bool? Enable { get; set; }

        /// <summary>
        /// Gets or sets the program function.
        /// </summary>
        /// <value>
        /// The program function.
        /// </value>
        public string ProgramFunction { get; set; }

        /// <summary>
        /// Gets or sets the type of the db function.
        /// </summary>
        /// <value>
        /// The type of the db function.
        /// </value>
        public ProgramDbFunctionType DbFunction { get; set; }

        /// <summary>
        /// Gets or sets the type of the execution.
        /// </summary>
        /// <value>
        /// The type of the execution.
        /// </value>
        public ProgramExecutionType ExecutionType { get; set; }

        /// <summary>
        /// Gets or sets the program code.
        /// </summary>
        /// <value>
        /// The program code.
        /// </value>
        public byte[] ProgramCode { get; set; }

        /// <summary>
        /// Gets or sets the source code.
        /// </summary>
        /// <value>
        /// The source code.
        /// </value>
        public byte[] SourceCode { get; set; }

        /// <summary>
        /// Gets or sets the type of the overrun option.
        /// </summary>
        /// <value>
        /// The type of the overrun option.
        /// </value>
        public ProgramOverrunOptionType OverrunOption { get; set; }

        /// <summary>
        /// Gets or sets the debug option.
        /// </summary>
        /// <value>
        /// The debug option.
        /// </value>
        public int? DebugOption { get; set; }

        /// <summary>
        /// Gets or sets the program delay.
        /// </summary>
        /// <value>
        /// The program delay.
        /// </value>
        public int? ProgramDelay { get; set; }

        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        /// <value>
        /// The formula.
        /// </value>
        public string Formula { get; set; }
    }
}
