/*
 * Elements a command can act on; the implicit values start with Value at zero.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum IoElement
    {
        Value,
        DetectorForceBalance,
        DetectorIgnite,
        DetectorBridgeToggle,
        RunManualAveraging
    }
}
