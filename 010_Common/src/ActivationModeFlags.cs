using System;

namespace Common
{
    /// <summary>
    /// Modes combine bitwise; eAllModes is the OR of all five single flags (1+2+4+8+16 = 31).
    /// </summary>
    [Flags]
    public enum ActivationModeFlags
    {
        eNone = 0,
        eProcess = 1,  
        eCalibration = 2,
        eVerification = 4,
        eBaseline = 8,
        eReprocessing =16,
        eAllModes = 31
    }
}
