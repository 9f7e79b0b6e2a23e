/*
 * Time units for program schedules: Second 2 through Day 5.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ProgramScheduleTimeUnitType
    {
        NULL = 0,
        Unknown = 1,
        Second = 2,
        Minute = 3,
        Hour = 4,
        Day = 5,
    }
}
