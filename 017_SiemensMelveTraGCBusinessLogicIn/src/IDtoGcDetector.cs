/*
 * Declares a detector record's settings as get-only properties, with plain bool Supports flags,
 * most of them followed by the value they name.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcDetector
    {
        int ApplicationId { get; }
        int Id { get; }
        string HardwareId { get; }
        string Name { get; }
        DetectorType DetectorType { get; }
        double? MinSamplePeriod { get; }
        double? MaxSamplePeriod { get; }
        double? BalanceLimit { get; }

        /// <summary>
        /// The Supports flags are non-nullable bools, while most paired values are nullable or
        /// enums; nothing in the interface links a flag to its value, so callers check both.
        /// </summary>
        bool SupportsManualIgnite { get; }
        bool SupportsDisableBias { get; }
        bool? DisableBias { get; }
        bool SupportsBalanceWrite { get; }
        double? BalanceWrite { get; }
        bool SupportsSelectGain { get; }
        bool? SelectGain { get; }
        bool SupportsInvertSignal { get; }
        bool? InvertSignal { get; }
        bool SupportsBridgeVoltage { get; }
        double? BridgeVoltage { get; }
        bool SupportsBridgeEnable { get; }
        bool SupportsBridgeGain { get; }
        BridgeGainValues BridgeGain { get; }
    }
}
