using System;
using System.Linq;

namespace Common
{
    /// <summary>
    /// Bits can combine; no member is defined for 0.
    /// </summary>
    [Flags]
    public enum ConcFlagsType
    {
        eRawConc = 0x000001,	// Conc from actual Area
        eESTD    = 0x000002,	// Conc from ESTD calibration type
        eISTD    = 0x000004,	// Conc from ISTD calibration type
        eNORM    = 0x000008,	// Conc from NORM calibration type
    }
}
