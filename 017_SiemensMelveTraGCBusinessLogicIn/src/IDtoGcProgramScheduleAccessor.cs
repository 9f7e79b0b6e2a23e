namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcProgramSchedule records.
    /// </summary>
    public interface IDtoGcProgramScheduleAccessor : IDtoAccessor<IDtoGcProgramSchedule, DtoGcProgramScheduleCriteria>
    {
    }
}
