using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// Members are listed out of numeric order. 0x13 is unused. The stored value is a short, so new
    /// codes must not collide with existing ones.
    /// </summary>
    public enum IntegrationType : short
    {
        [Description("Width")]
        SetPeakWidth = 0x03,			//duration of 1/2 height (seconds)"
        [Description("Threshold")]
        SetThreshold = 0x01,			//pk detection threshold (uV/sec)"
        [Description("Shoulder Sensitivity")]
        SetShoulderSensitivity = 0x02,			//shoulder detect thresh. (uV/sec2)"
        /// <summary>
        /// Value 0, which is also default(IntegrationType).
        /// </summary>
        [Description("Integration Off")]
        TurnIntegrationOff = 0x00,			//integration off start: 0.000 0.000"
        [Description("Valley to Valley")]
        SetValleyToValley = 0x04,		//flag valley to valley baseline : 0.000 0.000"
        [Description("Horizontal Baseline")]
        SetHorizontalBaseline = 0x05,			//forward holizontal baseline: T0"
        /// <summary>
        /// Kept apart from SetHorizontalBaseline (0x05); the direction is set by the code, not by its
        /// position in the list.
        /// </summary>
        [Description("Backward Horizontal Baseline")]
        SetBackwardHorizontalBaseline = 0x0D,			// backward holizontal baseline: T0"
        [Description("Tangent Skim")]
        SetTangentSkim = 0x06,			//tangeant skim vert. rate (uV/sec2)"
        [Description("Front Tangent Skim")]
        SetFrontTangentSkim = 0x0B,		//Front Tangeant skim vert. rate (uV/sec2)
        [Description("Minimum Area")]
        SetMinimumArea = 0x07,			//minimum peak area (uV*sec)
        [Description("Negative Peak")]
        TurnOnNegativePeak = 0x08,			//negative pk flag 0=neg 1=pos
        [Description("Disable Peak End Detection")]
        DisablePeakEndDetection = 0x0E,		//disable peak stop correction
        [Description("Manual Baseline")]
        SetManualBaseline = 0x09,			//manual baseline correction start
        [Description("Manual Peak")]
        SetManualPeak = 0x0A,			//manual peak insert
        [Description("Split Peak")]
        SplitCompoundPeak = 0x0C,			//split the current peak
        [Description("Force Peak Start")]
        ForcePeakStart = 0x0F,		//force peak starts at the specified time
        [Description("Force Peak Stop")]
        ForcePeakStop = 0x10,		//force peak stop at the specified time
        [Description("Move Baseline Start")]
        eTypeMoveBLStart = 0x11,		//move baseline start
        [Description("Move Baseline Stop")]
        eTypeMoveBLStop = 0x12,			//move baseline stop
        [Description("Reset Baseline")]
        ResetBaseline = 0x14,			//reset baseline start
        [Description("Reset Baseline at Next Valley")]
        ResetBaselineAtNextValley = 0x15,		//move to next valley then reset baseline
    }
}
