/*
 * Gives a pressure controller's live readings read-only; Status, RunHold, PressureCtrlType and
 * UnitsType are enums that always hold a value, while the readings themselves are nullable.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcPressureControllerState
    {
        int ApplicationId { get; }
        int Id { get; }
        string Name { get; }
        bool? Pwmenread { get; }
        double? Value { get; }
        double? Setread { get; }
        ControllerStatus Status { get; }
        bool? OutOfControl { get; }
        RunHoldType RunHold { get; }
        bool? WaitEnabled { get; }
        PressureControllerType PressureCtrlType { get; }
        UnitsTypePressure UnitsType { get; }
        double? PowerMeter { get; }
        double? MaximumDeviationAIValue { get; }
        double? MaximumPressureAIValue { get; }
    }
}
