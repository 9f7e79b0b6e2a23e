namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAppdi records.
    /// </summary>
    public interface IDtoGcAppdiAccessor : IDtoAccessor<IDtoGcAppdi, DtoGcAppdiCriteria>
    {
    }
}
