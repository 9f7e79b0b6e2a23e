using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Defines the current state of a analog input signal
    /// </summary>
    public interface IDtoGcAnalogInputState
    {
        /// <summary>
        /// ID of the application the analog input is associated with
        /// </summary>
        int ApplicationId { get; }

        /// <summary>
        /// Id of the analog input, is equal to index of an analog input
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Name of the analog input
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The current state
        /// </summary>
        IoStatus IoStatus { get; }

        /// <summary>
        /// Id Analog input enabled?
        /// </summary>
        bool? Enable { get; }

        /// <summary>
        /// The unit of the value, could be a known value or a text defined by the user (e.g. mV)
        /// </summary>
        string UnitText { get; }

        /// <summary>
        /// Actual value of the analog input
        /// </summary>
        double? Value { get; }

        /// <summary>
        /// Zero reading
        /// </summary>
        double? Zero { get; }

        /// <summary>
        /// Full scale reading
        /// </summary>
        double? FullScale { get; }

        /// <summary>
        /// Average alamr handling active?
        /// </summary>
        bool? RunManualAverage { get; }

        /// <summary>
        /// Running sum used with AverageNumberOfValues to compute a manual average. Both are null
        /// when no average is available.
        /// </summary>
        double? AverageSumOfCountedValues { get; }

        int? AverageNumberOfValues { get; }

        /// <summary>
        /// Average computed locally, for example a sum of 30.0 over 3 values gives 10.0.
        /// </summary>
        double? AverageValueLocalCalculated { get; }
        
        /// <summary>
        /// connected external digitial input signal
        /// </summary>
        int? BelongsTo { get; }

        /// <summary>
        /// Returns true, when UnitText can be changed via the analyzer user interface (e.g. mV can be changed to mg/l)
        /// </summary>
        bool SupportsUnitTextModification { get; }
        
    }
}
