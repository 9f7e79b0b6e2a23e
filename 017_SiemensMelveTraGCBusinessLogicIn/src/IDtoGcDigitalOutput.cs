/*
 * Declares a digital output's configuration as get-only properties; every flag, including
 * StartupValue, is a nullable bool that may be null.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcDigitalOutput
    {
        int ApplicationId { get; }
        bool? Enable { get; }
        int Id { get; }
        bool? InjectionSetpoint { get; }
        string Name { get; }
        string HardwareId { get; }
        string Text0 { get; }
        string Text1 { get; }
        int? LimitApp { get; }
        int? LimitRef { get; }
        bool? UseStartupValue { get; }
        bool? StartupValue { get; }
    }
}
