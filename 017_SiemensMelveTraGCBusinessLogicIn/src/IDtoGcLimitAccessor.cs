namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcLimit records.
    /// </summary>
    public interface IDtoGcLimitAccessor : IDtoAccessor<IDtoGcLimit, DtoGcLimitCriteria>
    {
    }
}
