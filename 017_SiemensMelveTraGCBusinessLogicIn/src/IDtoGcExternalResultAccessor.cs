namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcExternalResult records.
    /// </summary>
    public interface IDtoGcExternalResultAccessor : IDtoAccessor<IDtoGcExternalResult, DtoGcExternalResultCriteria>
    {
    }
}
