/*
 * Holds one detector's configuration, keyed by application id and id, as settable properties. Most
 * adjustable settings come as a pair of a Supports flag and the value itself. Nothing links the
 * two, so a value can be set while its flag is false, and readers decide how to treat that.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcDetector : IDtoGcDetector
    {
        #region IDtoGcDetector Members

        public int ApplicationId { get; set; }

        public int Id { get; set; }

        public string HardwareId { get; set; }

        public string Name { get; set; }
        public DetectorType DetectorType { get; set; }

        public double? MinSamplePeriod { get; set; }
        public double? MaxSamplePeriod { get; set; }
        public double? BalanceLimit { get; set; }


        public bool SupportsManualIgnite { get; set; }

        public bool SupportsDisableBias { get; set; }
        public bool? DisableBias { get; set; }

        public bool SupportsBalanceWrite { get; set; }
        public double? BalanceWrite { get; set; }

        public bool SupportsSelectGain { get; set; }
        public bool? SelectGain { get; set; }

        public bool SupportsInvertSignal { get; set; }
        public bool? InvertSignal { get; set; }

        public bool SupportsBridgeVoltage { get; set; }
        public double? BridgeVoltage { get; set; }

        public bool SupportsBridgeEnable { get; set; }
        public bool? BridgeEnable { get; set; }

        public bool SupportsBridgeGain { get; set; }
        /// <summary>
        /// BridgeGain is a non-nullable enum, so it holds the enum's default when never set, unlike
        /// the nullable values paired with the other flags.
        /// </summary>
        public BridgeGainValues BridgeGain { get; set; }


        #endregion
    }
}
