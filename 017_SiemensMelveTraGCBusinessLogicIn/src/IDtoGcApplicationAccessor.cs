namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcApplication records.
    /// </summary>
    public interface IDtoGcApplicationAccessor : IDtoAccessor<IDtoGcApplication, DtoGcApplicationCriteria>
    {
    }
}
