using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// Values are defined relative to UncalibratedRange, giving 0, 1 and 2; these match
    /// GroupTypeEnum.
    /// </summary>
    public enum GroupType
    {
        [Description("Uncalibrated Group")]
        UncalibratedRange = 0,

        [Description("Calibrated Group")]
        CalibratedRange = UncalibratedRange + 1,

        [Description("Peak Group")]
        NamedPeak = UncalibratedRange + 2
    }
}
