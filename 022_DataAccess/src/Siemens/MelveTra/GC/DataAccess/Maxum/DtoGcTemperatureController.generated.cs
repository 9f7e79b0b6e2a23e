/*
 * Property bag implementing IDtoGcTemperatureController with no logic. It mixes plain bool
 * Supports* flags, nullable setting values, and a few enum and id fields.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class DtoGcTemperatureController : IDtoGcTemperatureController
    {
        public int ApplicationId { get; set; }

        /// <summary>
        /// Supports* flags are non-nullable, so an unset flag reads false rather than null.
        /// </summary>
        public bool SupportsMaximumDeviationAI { get; set; }

        public bool SupportsMaximumDeviationAO { get; set; }

        /// <summary>
        /// Nullable doubles read null when unset, which is distinct from an explicit 0.
        /// </summary>
        public double? MaximumTemperatureEzchrom { get; set; }

        public double? MinimumTemperatureEzchrom { get; set; }

        public double? MaximumDeviationAO { get; set; }

        public bool? Enable { get; set; }

        public bool SupportsGainWriteAO { get; set; }

        public double? GainReadAI { get; set; }

        public double? GainWriteAO { get; set; }

        public string HardwareId { get; set; }

        /// <summary>
        /// Id and ApplicationId are plain ints and default to 0.
        /// </summary>
        public int Id { get; set; }

        public bool SupportsTemperatureLimitDI { get; set; }

        public bool SupportsMaximumTemperatureAO { get; set; }

        public int? WaitMaximum { get; set; }

        public double? MaximumTemperatureAO { get; set; }

        public bool SupportsValue { get; set; }

        public string Name { get; set; }

        public bool SupportsOverTemperatureShutoffDI { get; set; }

        public bool SupportsHeaterOn { get; set; }

        public bool SupportsPowerMeter { get; set; }

        public bool? Rampable { get; set; }

        public bool SupportsTemperatureRamp { get; set; }

        public double? TemperatureRampWriteAO { get; set; }

        public bool SupportsSetpoint { get; set; }

        public double? Setpoint { get; set; }

        public bool SupportsMaximumTemperatureAI { get; set; }

        /// <summary>
        /// This enum and the nullable int Type below are separate properties; neither is derived
        /// from the other.
        /// </summary>
        public TemperatureControllerType TemperatureCtrlType { get; set; }

        public int? Type { get; set; }

        public UnitsTypeTemperature UnitsType { get; set; }

        public double? WaitDelta { get; set; }

        public bool? WaitEnabled { get; set; }
    }
}
