using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Result state DTO
    /// </summary>
    public class DtoGcResultState : IDtoGcResultState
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
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public int? Status { get; set; }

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
        /// Gets or sets the last saved time.
        /// </summary>
        /// <value>
        /// The last saved time.
        /// </value>
        public DateTime? SavedTime { get; set; }

        /// <summary>
        /// Gets or sets the value of the saved.
        /// </summary>
        /// <value>
        /// The value of the saved.
        /// </value>
        public double? SavedValue { get; set; }

        /// <summary>
        /// Gets or sets the compare deviation percentage.
        /// </summary>
        /// <value>
        /// The compare deviation percentage.
        /// </value>
        public double? CompareDevPercent { get; set; }

        /// <summary>
        /// Gets or sets the state of the compare.
        /// </summary>
        /// <value>
        /// The state of the compare.
        /// </value>
        public CompareState CompareState { get; set; }

        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        /// <value>
        /// The formula.
        /// </value>
        public string Formula { get; set; }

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
    }
}
