/*
 * Program overrun options with codes 2 to 4: run anyway, fault and do not run, or warn and run.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ProgramOverrunOptionType
    {
        NULL = 0,
        Unknown = 1,
        RunAnyway = 2,
        FaultAlarmAndDoNotRun = 3,
        WarningAlarmAndRunAnyway = 4,
    }
}
