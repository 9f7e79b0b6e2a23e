using System;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    /// <summary>
    /// Enumeration of possible chart types.
    /// </summary>
    public enum ChartType
    {
        /// <summary>The chart Repeatability Viewer type</summary>
        RepeatabilityViewer,
    }
}
