/*
 * Read-only setup of one temperature controller. It holds identity, type and units, setpoint,
 * ramp, gain, temperature limits, deviation, and wait delta, maximum and enable. Non-nullable
 * Supports flags sit beside the nullable values they are named for, such as SupportsSetpoint
 * beside Setpoint and SupportsGainWriteAO beside GainWriteAO. Readers can therefore tell whether a
 * null value is simply unset or not offered at all.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcTemperatureController
    {
        Int32 ApplicationId { get; }
        bool SupportsMaximumDeviationAI { get; }
        bool SupportsMaximumDeviationAO { get; }
        /// <summary>
        /// The Ezchrom minimum and maximum temperatures are separate from MaximumTemperatureAO
        /// further down.
        /// </summary>
        Double? MaximumTemperatureEzchrom { get; }
        Double? MinimumTemperatureEzchrom { get; }
        Double? MaximumDeviationAO { get; }
        Boolean? Enable { get; }
        bool SupportsGainWriteAO { get; }
        Double? GainReadAI { get; }
        Double? GainWriteAO { get; }
        String HardwareId { get; }
        Int32 Id { get; }
        bool SupportsTemperatureLimitDI { get; }
        bool SupportsMaximumTemperatureAO { get; }
        Int32? WaitMaximum { get; }
        Double? MaximumTemperatureAO { get; }
        bool SupportsValue { get; }
        String Name { get; }
        bool SupportsOverTemperatureShutoffDI { get; }
        bool SupportsHeaterOn { get; }
        bool SupportsPowerMeter { get; }
        Boolean? Rampable { get; }
        bool SupportsTemperatureRamp { get; }
        Double? TemperatureRampWriteAO { get; }
        bool SupportsSetpoint { get; }
        Double? Setpoint { get; }
        bool SupportsMaximumTemperatureAI { get; }
        TemperatureControllerType TemperatureCtrlType { get; }
        /// <summary>
        /// Type is a raw nullable integer, while TemperatureCtrlType carries the same kind of
        /// information as an enum.
        /// </summary>
        Int32? Type { get; }
        UnitsTypeTemperature UnitsType { get; }
        Double? WaitDelta { get; }
        Boolean? WaitEnabled { get; }
    }
}
