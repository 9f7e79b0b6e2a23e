/*
 * Program status with negative codes for pending states: Running -2 and ReadyToRun -1, then
 * Success 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ProgramStatus
    {
        Running = -2,
        ReadyToRun = -1,
        Success = 0,
        Fail = 1,
        Cancel = 2
    }
}
