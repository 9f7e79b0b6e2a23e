/*
 * Program scheduling mode: Cyclic 0, the default, or Scheduled 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ProgramScheduleMode
    {
        Cyclic = 0,
        Scheduled = 1,
    }
}
