/*
 * Read-only runtime state of a temperature controller. It holds the measured value and setpoint
 * read-back, heater and limit inputs, power, ramp and gain readings, and status. It carries AI and
 * DI readings, whereas the setup record carries AO write values and Supports flags.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcTemperatureControllerState
    {
        Int32 ApplicationId { get; }
        Double? MaximumDeviationAI { get; }
        Boolean? Enable { get; }
        Boolean? WaitEnabled { get; }
        Double? GainReadAI { get; }
        Boolean? HeaterOn { get; }
        Int32 Id { get; }
        Double? Value { get; }
        Double? Setread { get; }
        String Name { get; }
        Boolean? OverTemperatureShutoffDI { get; }
        Double? PowerMeter { get; }
        Boolean? Rampable { get; }
        Double? TemperatureRampReadAI { get; }
        ControllerStatus Status { get; }
        Double? MaximumTemperatureAI { get; }
        TemperatureControllerType TemperatureCtrlType { get; }
        Boolean? TemperatureLimitDI { get; }
        UnitsTypeTemperature UnitsType { get; }
    }
}
