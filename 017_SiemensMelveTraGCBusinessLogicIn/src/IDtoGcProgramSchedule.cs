/*
 * Declares a program schedule entry read-only; ScheduleTime is a string, while ScheduleDay and
 * NumberOfUnits are nullable ints.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcProgramSchedule
    {
        int ApplicationId { get; }
        int ProgramId { get; }
        int ProgramReference { get; }
        int Id { get; }
        string ScheduleTime { get; }
        int? ScheduleDay { get; }
        int? NumberOfUnits { get; }
        ProgramScheduleTimeUnitType TimeUnit { get; }
        ProgramScheduleMode ScheduleMode { get; }
    }
}
