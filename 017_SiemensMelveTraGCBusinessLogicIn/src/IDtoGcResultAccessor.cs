namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcResult records.
    /// </summary>
    public interface IDtoGcResultAccessor : IDtoAccessor<IDtoGcResult, DtoGcResultCriteria>
    {
    }
}
