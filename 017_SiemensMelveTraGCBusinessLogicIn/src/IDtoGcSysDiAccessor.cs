namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSysDi records.
    /// </summary>
    public interface IDtoGcSysDiAccessor : IDtoAccessor<IDtoGcSysDi, DtoGcSysDiCriteria>
    {
    }
}
