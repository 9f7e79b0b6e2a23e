using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// Values are defined relative to eUncalibratedRange, giving 0, 1 and 2; these match
    /// GroupTypeEnum.
    /// </summary>
    public enum GroupType
    {
        [Description("Uncalibrated Group")]
        eUncalibratedRange = 0,

        [Description("Calibrated Group")]
        eCalibratedRange = eUncalibratedRange + 1,

        [Description("Peak Group")]
        eNamedPeaks = eUncalibratedRange + 2
    }
}
