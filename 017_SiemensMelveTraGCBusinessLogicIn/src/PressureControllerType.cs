/*
 * Pressure controller kinds with implicit values; Null is 0 and Unknown is 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum PressureControllerType
    {
        Null,
        Unknown,
        Maxum,
        MicroSAM
    }
}
