namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAppai records.
    /// </summary>
    public interface IDtoGcAppaiAccessor : IDtoAccessor<IDtoGcAppai, DtoGcAppaiCriteria>
    {
    }
}
