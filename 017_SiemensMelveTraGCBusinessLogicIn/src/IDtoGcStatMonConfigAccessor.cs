namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcStatMonConfig records.
    /// </summary>
    public interface IDtoGcStatMonConfigAccessor : IDtoAccessor<IDtoGcStatMonConfig, DtoGcStatMonConfigCriteria>
    {
    }
}
