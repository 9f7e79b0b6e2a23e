namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcTrain records.
    /// </summary>
    public interface IDtoGcTrainAccessor : IDtoAccessor<IDtoGcTrain, DtoGcTrainCriteria>
    {
    }
}
