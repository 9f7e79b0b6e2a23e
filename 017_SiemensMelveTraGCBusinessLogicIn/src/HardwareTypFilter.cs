/*
 * Hardware categories used as the filter in hardware criteria; Detector is zero, and therefore the
 * default.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum HardwareTypFilter : int
    {
        Detector = 0,
        PressureController = 1, 
        TemperatureController = 2,
        RelayController = 3
    }
}
