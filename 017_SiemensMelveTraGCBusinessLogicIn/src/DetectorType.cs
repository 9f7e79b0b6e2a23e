using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the detector type values.
    /// </summary>
    public enum DetectorType : int
    {
        /// <summary>
        /// Note: for internal use.
        /// </summary>
        Null = 0,
        /// <summary>
        /// Note: for external use only.
        /// </summary>
        Unknown = 1,
        /// <summary>
        /// Real detector types start at 2, after the reserved Null and Unknown.
        /// </summary>
        TCD0 = 2,
        FID1 = 3,
        FID5 = 4,
        TCD6 = 5,
        FIL9 = 6,
        FPD = 7,
        UnivOrFil = 8,
        TCDMicroSam = 9,
        ConfiguredTCD = 10,
        ConfiguredFID = 11
    }
}
