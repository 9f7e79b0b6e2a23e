namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcTrainElement records.
    /// </summary>
    public interface IDtoGcTrainElementAccessor : IDtoAccessor<IDtoGcTrainElement, DtoGcTrainElementCriteria>
    {
    }
}
