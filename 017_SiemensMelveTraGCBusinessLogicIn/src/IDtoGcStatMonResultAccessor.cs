namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcStatMonResult records.
    /// </summary>
    public interface IDtoGcStatMonResultAccessor : IDtoAccessor<IDtoGcStatMonResult, DtoGcStatMonResultCriteria>
    {
    }
}
