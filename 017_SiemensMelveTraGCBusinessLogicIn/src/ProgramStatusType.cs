/*
 * The same states as ProgramStatus, numbered 2 to 6 after NULL 0 and Unknown 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ProgramStatusType
    {
        NULL = 0,
        Unknown = 1,
        ReadyToRun = 2,
        Running = 3,
        Success = 4,
        Fail = 5,
        Cancel = 6
    }
}
