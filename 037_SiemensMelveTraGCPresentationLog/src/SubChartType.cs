using System;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    /// <summary>
    /// Sub Chart type
    /// </summary>
    public enum SubChartType
    {
        /// <summary>Unknown chart type</summary>
        Unknown = -1,
        /// <summary>Detector data</summary>
        Chromatograms,
        /// <summary>Temperature data</summary>
        Temperatures,
        /// <summary>Pressure data</summary>
        Pressures,
        /// <summary>Detector data</summary>
        Detectors,
        /// <summary>Valve data</summary>
        Valves,
        /// <summary>Annotation Program</summary>
        Programs,
    }
}
