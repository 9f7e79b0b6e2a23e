/*
 * Gives read-only access to a detector's live readings and flags, several of which come with a
 * Supports flag.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcDetectorState
    {
        int ApplicationId { get; }
        int Id { get; }
        string Name { get; }
        /// <summary>
        /// SignalValue is a plain double, so it always holds a number and cannot mark absence
        /// itself; SupportsSignalValue is the only separate indicator here.
        /// </summary>
        bool SupportsSignalValue { get; }
        double SignalValue { get; }
        ControllerStatus Status { get; }
        double? MinSamplePeriod { get; }
        double? MaxSamplePeriod { get; }
        bool RtChromOnLocal { get; }
        bool RtChromOnRemote { get; }
        bool LocalChartRecorder { get; }
        bool RemoteChartRecorder { get; }
        string YUnits { get; }
        double? YMult { get; }
        double? BalanceLimit { get; }
        bool SupportsFlame { get; }
        bool Flame { get; }
        /// <summary>
        /// DisableBias, SelectGain and InvertSignal are plain bools here, but nullable in
        /// IDtoGcDetector, so moving values from settings to state needs a default for null.
        /// </summary>
        bool DisableBias { get; }
        double BalanceSignal { get; }
        bool SupportsBalanceSignal { get; }
        double? BalanceRead { get; }
        bool SelectGain { get; }
        bool InvertSignal { get; }
        bool SupportsBridgeVoltage { get; }
        double? BridgeVoltage { get; }
        double? BridgeCurrent { get; }
        bool SupportsBridgeCurrent { get; }
        bool? BridgeEnable { get; }
        bool SupportsBridgePower { get; }
        double? BridgePower { get; }
        double? BridgeGain { get; }
    }
}
