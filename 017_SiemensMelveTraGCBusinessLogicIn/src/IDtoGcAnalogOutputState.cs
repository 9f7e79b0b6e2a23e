using System;
using System.Linq;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Defines the analog output state for value forwarding
    /// </summary>
    public interface IDtoGcAnalogOutputState
    {
        /// <summary>
        /// ID of the application the analog output is associated with
        /// </summary>
        int ApplicationId { get; }

        /// <summary>
        /// Id of the analog output object
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Name of the analog output
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The current state of the analog output
        /// </summary>
        IoStatus IoStatus { get; }

        /// <summary>
        /// The current enabled state of the analog output
        /// </summary>
        bool? Enable { get; }

        /// <summary>
        /// The unit of the output, can be a known value or any user defined text (e.g. mg/l). Some outputs can be converted via the analyzer user interface
        /// </summary>
        string UnitText { get; }

        /// <summary>
        /// The aktually readback value of the output value, units are indicated by UnitText
        /// </summary>
        double? Readback { get; }

        /// <summary>
        /// The zero value
        /// </summary>
        double? Zero { get; }

        /// <summary>
        /// The full scale value
        /// </summary>
        double? FullScale { get; }

        /// <summary>
        /// Id of the signal from which is derived to calculate the value of the analog output
        /// </summary>
        int? BelongsTo { get; }

        /// <summary>
        /// Does the output value support to change the unit!
        /// </summary>
        bool SupportsUnitTextModification { get; }

        /// <summary>
        /// Can the default output value be used?
        /// </summary>
        bool? UseStartupValue { get; }

        /// <summary>
        /// The default output value when no result is available
        /// </summary>
        double? StartupValue { get; }
    }
}
