/*
 * Property bag implementing IDtoGcTemperatureControllerState with no logic. Readings are nullable
 * and stay null when unset, while Id and ApplicationId default to 0.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class DtoGcTemperatureControllerState : IDtoGcTemperatureControllerState
    {
        public int ApplicationId { get; set; }

        public double? MaximumDeviationAI { get; set; }

        public bool? Enable { get; set; }

        public bool? WaitEnabled { get; set; }

        public double? GainReadAI { get; set; }

        public bool? HeaterOn { get; set; }

        public int Id { get; set; }

        public double? Value { get; set; }

        /// <summary>
        /// Setread is held alongside Value as its own reading; neither is computed from the other.
        /// </summary>
        public double? Setread { get; set; }

        public string Name { get; set; }

        public bool? OverTemperatureShutoffDI { get; set; }

        public double? PowerMeter { get; set; }

        public bool? Rampable { get; set; }

        public double? TemperatureRampReadAI { get; set; }

        /// <summary>
        /// Status uses the ControllerStatus enum, so an unset instance reads that enum's zero
        /// value.
        /// </summary>
        public ControllerStatus Status { get; set; }

        public double? MaximumTemperatureAI { get; set; }

        public TemperatureControllerType TemperatureCtrlType { get; set; }

        public bool? TemperatureLimitDI { get; set; }

        public UnitsTypeTemperature UnitsType { get; set; }
    }
}
