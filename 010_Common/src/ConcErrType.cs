/*
 * Bit flags for concentration error conditions that can be OR-ed together; eNoConcError (0) means
 * no bit is set.
 */
using System;

namespace Common
{
    /// <summary>
    /// With Flags, ToString on a combined value lists the set member names separated by commas.
    /// </summary>
    [Flags]
    public enum ConcErrType
    {
        eNoConcError		 = 0x000000,
        eISTDNotDetected = 0x000001,
        eISTDNotNamed	 = 0x000002,
        eSTDNotNamed     = 0x000004,
        eSTDHasNoISTD    = 0x000008,
        eSTDHasISTD      = 0x000010,
        eFitError        = 0x000020,
        eBelowDetLimit	 = 0x000030,
        eCalibrating     = 0x000040,
        eBelowLowConc    = 0x000080,
        eAboveHighConc   = 0x000100,
        eNegativeConc    = 0x000200,
        eSTDSelfRef      = 0x000400,
        eSTDZeroMult     = 0x000800,
        eISTDQuantMismatch = 0x001000
    }
}
