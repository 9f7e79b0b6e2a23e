using System;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the analyzer device type values.
    /// </summary>
    public enum AnalyzerDeviceType : int
    {
        /// <summary>
        /// Separate from NetworkAnalyzerType. NULL (0) marks no value and Unknown (1) an
        /// unrecognized one.
        /// </summary>
        NULL = 0,
        Unknown = 1,
        Maxum = 2,
        NAU = 3,
        MicroSAM = 4
    }
}
