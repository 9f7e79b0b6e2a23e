using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// Description strings are the text shown to users. The numeric values are explicit and fixed.
    /// </summary>
    public enum CurveFitType
    {
        [Description("Point-to-Point")]
        ePtToPt = 0,

        [Description("Linear")]
        eLinear = 1,

        [Description("Quadratic")]
        eQuadratic = 2,

        [Description("Cubic")]
        eCubic = 3,

        [Description("Average RF")]
        eAvgRF = 4
    }
}
