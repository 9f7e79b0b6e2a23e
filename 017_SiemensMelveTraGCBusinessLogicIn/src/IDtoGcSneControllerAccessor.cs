namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSneController records.
    /// </summary>
    public interface IDtoGcSneControllerAccessor : IDtoAccessor<IDtoGcSneController, DtoGcSneControllerCriteria>
    {
    }
}
