using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the calibration status.
    /// </summary>
    public enum CalibrationStatus : int
    {
        CalibrationSuccessful = 0,
        CalibrationFailed = 1,
        Unknown = 2
    }
}
