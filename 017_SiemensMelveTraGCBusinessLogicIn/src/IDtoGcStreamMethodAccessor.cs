namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcStreamMethod records.
    /// </summary>
    public interface IDtoGcStreamMethodAccessor : IDtoAccessor<IDtoGcStreamMethod, DtoGcStreamMethodCriteria>
    {
    }
}
