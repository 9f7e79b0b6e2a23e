/*
 * Declares a pressure controller's configuration as get-only properties, including plain bool
 * Supports flags beside the values they name.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcPressureController
    {
        int ApplicationId { get; }
        double? MaximumPressureEzchrom { get; }
        double? MinimumPressureEzchrom { get; }
        double? MaximumDeviationAO { get; }

        /// <summary>
        /// PressureCtrlType and UnitsType are enums that always hold a value; Type is a separate
        /// nullable int and not the same property as PressureCtrlType.
        /// </summary>
        PressureControllerType PressureCtrlType { get; }
        bool? Pwmenwrite { get; }
        int? EzId { get; }
        string EzName { get; }
        string HardwareId { get; }
        int Id { get; }
        int? WaitMaximum { get; }
        double? MaximumPressureAO { get; }
        string Name { get; }
        bool? Rampable { get; }
        double? Setpoint { get; }
        int? SneMaster { get; }
        int? Type { get; }
        UnitsTypePressure UnitsType { get; }
        double? WaitDelta { get; }
        bool? WaitEnabled { get; }
        /// <summary>
        /// Several of these flags name values that appear only in IDtoGcPressureControllerState,
        /// such as Value, OutOfControl, RunHold, PowerMeter and MaximumDeviationAIValue.
        /// </summary>
        bool SupportsMaximumDeviationAIValue { get; }
        bool SupportsMaximumDeviationAO { get; }
        bool SupportsMaximumPressureAO { get; }
        bool SupportsValue { get; }
        bool SupportsOutOfControl { get; }
        bool SupportsPowerMeter { get; }
        bool SupportsRunHold { get; }
        bool SupportsSetpoint { get; }
        bool SupportsMaximumPressureAIValue { get; }
    }
}
