namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAppao records.
    /// </summary>
    public interface IDtoGcAppaoAccessor : IDtoAccessor<IDtoGcAppao, DtoGcAppaoCriteria>
    {
    }
}
