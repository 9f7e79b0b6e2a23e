using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Configuration of result.
    /// </summary>
    public class DtoGcResultConfig : IDtoGcResultConfig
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
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the peak id.
        /// </summary>
        /// <value>
        /// The peak id.
        /// </value>
        public int? PeakId { get; set; }

        /// <summary>
        /// Gets or sets the type of the result.
        /// </summary>
        /// <value>
        /// The type of the result.
        /// </value>
        public ResultType ResultType { get; set; }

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
        /// Gets or sets the units.
        /// </summary>
        /// <value>
        /// The units.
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
        /// Gets or sets the last saved time.
        /// </summary>
        /// <value>
        /// The last saved time.
        /// </value>
        public DateTime? SavedTime { get; set; }

        /// <summary>
        /// Gets or sets the saved value.
        /// </summary>
        /// <value>
        /// The saved value.
        /// </value>
        public double? SavedValue { get; set; }

        /// <summary>
        /// Gets or sets the limit reference.
        /// </summary>
        /// <value>
        /// The limit reference.
        /// </value>
        public int? LimitReference { get; set; }

        /// <summary>
        /// Gets or sets the ao reference.
        /// </summary>
        /// <value>
        /// The ao reference.
        /// </value>
        public int? AoReference { get; set; }

        /// <summary>
        /// Gets or sets the log value.
        /// </summary>
        /// <value>
        /// The log value.
        /// </value>
        public int? LogValue { get; set; }

        /// <summary>
        /// Gets or sets the transmit value.
        /// </summary>
        /// <value>
        /// The transmit value.
        /// </value>
        public int? TransmitValue { get; set; }

        /// <summary>
        /// Gets or sets the host engineering unit high.
        /// </summary>
        /// <value>
        /// The host engineering unit high.
        /// </value>
        public double? HostEngineeringUnitHigh { get; set; }

        /// <summary>
        /// Gets or sets the decimal places.
        /// </summary>
        /// <value>
        /// The decimal places.
        /// </value>
        public int? DecimalPlaces { get; set; }

        /// <summary>
        /// Gets or sets the do reference.
        /// </summary>
        /// <value>
        /// The do reference.
        /// </value>
        public int? DoReference { get; set; }

        /// <summary>
        /// Gets or sets the compare value.
        /// </summary>
        /// <value>
        /// The compare value.
        /// </value>
        public double? CompareValue { get; set; }

        /// <summary>
        /// Gets or sets the compare margin.
        /// </summary>
        /// <value>
        /// The compare margin.
        /// </value>
        public double? CompareMargin { get; set; }

        /// <summary>
        /// Gets or sets the maximum compare drift.
        /// </summary>
        /// <value>
        /// The maximum compare drift.
        /// </value>
        public double? CompareMaxDrift { get; set; }

        /// <summary>
        /// Gets or sets the name of the compare reference component.
        /// </summary>
        /// <value>
        /// The name of the compare reference component.
        /// </value>
        public string CompareRefCompName { get; set; }

        /// <summary>
        /// Gets or sets the program value.
        /// </summary>
        /// <value>
        /// The program value.
        /// </value>
        public int? ProgramValue { get; set; }
    }
}
