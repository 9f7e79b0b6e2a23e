/*
 * Gives the schedule modes Daily to Cyclic as 0 to 3, with Null at 4, so a default ScheduleMode is
 * Daily, not Null.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public enum ScheduleMode
    {
        Daily = 0,
        Weekly = 1,
        Monthly = 2,
        Cyclic = 3,
        Null = 4
    }
}
