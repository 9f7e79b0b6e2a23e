using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Result DTO.
    /// </summary>
    public class DtoGcResult : IDtoGcResult
    {
        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>
        /// The application ID.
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
        /// Gets or sets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the peak id.
        /// </summary>
        /// <value>
        /// The peak id.
        /// </value>
        public int? PeakId { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public int? Type { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public int? Status { get; set; }

        /// <summary>
        /// Gets or sets the method id.
        /// </summary>
        /// <value>
        /// The method id.
        /// </value>
        public int? MethodId { get; set; }

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        /// <value>
        /// The channel.
        /// </value>
        public int? Channel { get; set; }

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
        /// Gets or sets the cycle runtime.
        /// </summary>
        /// <value>
        /// The cycle runtime.
        /// </value>
        public DateTime? CycleRuntime { get; set; }

        /// <summary>
        /// Gets or sets the buffered value.
        /// </summary>
        /// <value>
        /// The buffered value.
        /// </value>
        public double? BufferedValue { get; set; }

        /// <summary>
        /// Gets or sets the time of the saved.
        /// </summary>
        /// <value>
        /// The time of the saved.
        /// </value>
        public DateTime? SavedTime { get; set; }

        /// <summary>
        /// Gets or sets the saved_value.
        /// </summary>
        /// <value>
        /// The saved_value.
        /// </value>
        public double? Saved_value { get; set; }

        /// <summary>
        /// Gets or sets the limit application.
        /// </summary>
        /// <value>
        /// The limit application.
        /// </value>
        public int? LimitApp { get; set; }

        /// <summary>
        /// Gets or sets the limit reference.
        /// </summary>
        /// <value>
        /// The limit reference.
        /// </value>
        public int? LimitRef { get; set; }

        /// <summary>
        /// Gets or sets the ao application.
        /// </summary>
        /// <value>
        /// The ao application.
        /// </value>
        public int? AoApp { get; set; }

        /// <summary>
        /// Gets or sets the ao reference.
        /// </summary>
        /// <value>
        /// The ao reference.
        /// </value>
        public int? AoRef { get; set; }

        /// <summary>
        /// Gets or sets the logval.
        /// </summary>
        /// <value>
        /// The logval.
        /// </value>
        public int? Logval { get; set; }

        /// <summary>
        /// Gets or sets the trtval.
        /// </summary>
        /// <value>
        /// The trtval.
        /// </value>
        public int? Trtval { get; set; }

        /// <summary>
        /// Gets or sets the host euhi.
        /// </summary>
        /// <value>
        /// The host euhi.
        /// </value>
        public double? Host_euhi { get; set; }

        /// <summary>
        /// Gets or sets the decimal places.
        /// </summary>
        /// <value>
        /// The decimal places.
        /// </value>
        public int? Decimal_places { get; set; }

        /// <summary>
        /// Gets or sets the do application.
        /// </summary>
        /// <value>
        /// The do application.
        /// </value>
        public int? DoApp { get; set; }

        /// <summary>
        /// Gets or sets the do reference.
        /// </summary>
        /// <value>
        /// The do reference.
        /// </value>
        public int? DoRef { get; set; }

        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        /// <value>
        /// The formula.
        /// </value>
        public string Formula { get; set; }
    }
}
