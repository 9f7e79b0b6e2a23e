/*
 * Calibration curve fit kinds with fixed codes 0 to 4; the Description strings give display names
 * such as "Point-to-Point" and "Average RF".
 */
using System.ComponentModel;

namespace Common
{
    public enum CurveFitType
    {
        [Description("Point-to-Point")]
        PointToPoint = 0,

        [Description("Linear")]
        Linear = 1,

        [Description("Quadratic")]
        Quadratic = 2,

        [Description("Cubic")]
        Cubic = 3,

        [Description("Average RF")]
        AvgRf = 4
    }
}
