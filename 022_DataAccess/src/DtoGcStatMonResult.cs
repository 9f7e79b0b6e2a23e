using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Statistical monitoring result DTO.
    /// </summary>
    public class DtoGcStatMonResult : IDtoGcStatMonResult
    {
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
        /// Gets or sets the type of the status option.
        /// </summary>
        /// <value>
        /// The type of the status option.
        /// </value>
        public StatusOptionType StatusOption { get; set; }

        /// <summary>
        /// Gets or sets the stream application.
        /// </summary>
        /// <value>
        /// The stream application.
        /// </value>
        public int? StreamApplication { get; set; }

        /// <summary>
        /// Gets or sets the stream reference.
        /// </summary>
        /// <value>
        /// The stream reference.
        /// </value>
        public int? StreamReference { get; set; }

        /// <summary>
        /// Gets or sets the source key.
        /// </summary>
        /// <value>
        /// The source key.
        /// </value>
        public string SourceKey { get; set; }

        /// <summary>
        /// Gets or sets the type of the source attribute.
        /// </summary>
        /// <value>
        /// The type of the source attribute.
        /// </value>
        public SourceAttributeType SourceAttribute { get; set; }

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        /// <value>
        /// The current value.
        /// </value>
        public double? CurrentValue { get; set; }

        /// <summary>
        /// Gets or sets the current time.
        /// </summary>
        /// <value>
        /// The current time.
        /// </value>
        public DateTime? CurrentTime { get; set; }

        /// <summary>
        /// Gets or sets the current status.
        /// </summary>
        /// <value>
        /// The current status.
        /// </value>
        public int? CurrentStatus { get; set; }

        /// <summary>
        /// Gets or sets the type of the scan option.
        /// </summary>
        /// <value>
        /// The type of the scan option.
        /// </value>
        public ScanOptionType ScanOption { get; set; }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public int? Action { get; set; }

        /// <summary>
        /// Gets or sets the maximum values.
        /// </summary>
        /// <value>
        /// The maximum values.
        /// </value>
        public int? MaxValues { get; set; }

        /// <summary>
        /// Gets or sets the binary values.
        /// </summary>
        /// <value>
        /// The binary values.
        /// </value>
        public byte[] BinaryValues { get; set; }

        /// <summary>
        /// Gets or sets the binary times.
        /// </summary>
        /// <value>
        /// The binary times.
        /// </value>
        public byte[] BinaryTimes { get; set; }

        /// <summary>
        /// Gets or sets the binary status.
        /// </summary>
        /// <value>
        /// The binary status.
        /// </value>
        public byte[] BinaryStatus { get; set; }

        /// <summary>
        /// Gets or sets the counter.
        /// </summary>
        /// <value>
        /// The counter.
        /// </value>
        public int? Counter { get; set; }

        /// <summary>
        /// Gets or sets the number values.
        /// </summary>
        /// <value>
        /// The number values.
        /// </value>
        public int? NumValues { get; set; }

        /// <summary>
        /// Gets or sets the mean value.
        /// </summary>
        /// <value>
        /// The mean value.
        /// </value>
        public double? MeanValue { get; set; }

        /// <summary>
        /// Gets or sets the standard deviation.
        /// </summary>
        /// <value>
        /// The standard deviation.
        /// </value>
        public double? StandardDeviation { get; set; }

        /// <summary>
        /// Gets or sets the range hi.
        /// </summary>
        /// <value>
        /// The range hi.
        /// </value>
        public double? RangeHi { get; set; }

        /// <summary>
        /// Gets or sets the range lo.
        /// </summary>
        /// <value>
        /// The range lo.
        /// </value>
        public double? RangeLo { get; set; }

        /// <summary>
        /// Gets or sets the report.
        /// </summary>
        /// <value>
        /// The report.
        /// </value>
        public string Report { get; set; }

        /// <summary>
        /// Gets or sets the parameter offset.
        /// </summary>
        /// <value>
        /// The parameter offset.
        /// </value>
        public int? ParamOffset { get; set; }
    }
}
