namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSysAi records.
    /// </summary>
    public interface IDtoGcSysAiAccessor : IDtoAccessor<IDtoGcSysAi, DtoGcSysAiCriteria>
    {
    }
}
