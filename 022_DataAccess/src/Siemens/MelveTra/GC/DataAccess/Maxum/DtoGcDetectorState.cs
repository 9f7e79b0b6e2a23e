/*
 * Carries a snapshot of one detector's readings and status, keyed by application id and id, as
 * settable properties. It covers signal and balance values, sample periods, chromatogram and
 * chart-recorder flags, and flame and bridge readings. Some readings have a Supports flag and
 * others do not.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcDetectorState : IDtoGcDetectorState
    {
        #region IDtoGcDetectorState Members

        public int ApplicationId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool SupportsSignalValue { get; set; }
        /// <summary>
        /// SignalValue is a non-nullable double, so it reads 0 when unset; only SupportsSignalValue
        /// tells an absent reading from a real zero, and BalanceSignal works the same way with
        /// SupportsBalanceSignal.
        /// </summary>
        public double SignalValue { get; set; }
        public ControllerStatus Status { get; set; }
        public double? MinSamplePeriod { get; set; }
        public double? MaxSamplePeriod { get; set; }
        public bool RtChromOnLocal { get; set; }
        public bool RtChromOnRemote { get; set; }
        public bool LocalChartRecorder { get; set; }
        public bool RemoteChartRecorder { get; set; }
        public string YUnits { get; set; }
        public double? YMult { get; set; }
        public double? BalanceLimit { get; set; }
        public bool SupportsFlame { get; set; }
        public bool Flame { get; set; }
        public bool DisableBias { get; set; }
        public double BalanceSignal { get; set; }
        public bool SupportsBalanceSignal { get; set; }
        public double? BalanceRead { get; set; }
        public bool SelectGain { get; set; }
        public bool InvertSignal { get; set; }
        public bool SupportsBridgeVoltage { get; set; }
        public double? BridgeVoltage { get; set; }
        public double? BridgeCurrent { get; set; }
        public bool SupportsBridgeCurrent { get; set; }
        /// <summary>
        /// Bridge voltage, current and power each have a Supports flag, but BridgeEnable and
        /// BridgeGain have none and rely on being nullable.
        /// </summary>
        public bool? BridgeEnable { get; set; }
        public bool SupportsBridgePower { get; set; }
        public double? BridgePower { get; set; }
        public double? BridgeGain { get; set; }

        #endregion
    }
}
