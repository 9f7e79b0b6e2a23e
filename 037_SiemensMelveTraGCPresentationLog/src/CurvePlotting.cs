using System;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    /// <summary>
    /// Enumeration of different curve plotting modes available in CompositeChart
    /// </summary>
    public enum CurvePlotting
    {
        /// <summary>Just Points</summary>
        Point,
        /// <summary>Just Lines</summary>
        Line,
        /// <summary>Points plus lines connecting them</summary>
        PointsPlusLine,
        /// <summary>Points plus a single best fit line</summary>
        PointsPlusBestFitLine,
        /// <summary>Points plus splines</summary>
        PointsPlusSpline,
        /// <summary>Points plus 3 order curve</summary>
        PointsPlusBestFitCurve
    }
}
