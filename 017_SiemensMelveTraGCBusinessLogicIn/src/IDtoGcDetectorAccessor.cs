namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcDetector records.
    /// </summary>
    public interface IDtoGcDetectorAccessor : IDtoAccessor<IDtoGcDetector, DtoGcDetectorCriteria>
    {
    }
}
