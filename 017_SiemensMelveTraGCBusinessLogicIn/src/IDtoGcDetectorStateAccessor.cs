namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcDetectorState records and reports their changes.
    /// </summary>
    public interface IDtoGcDetectorStateAccessor : IDtoAccessor<IDtoGcDetectorState, DtoGcDetectorStateCriteria>, IDtoActiveAccessor<IDtoGcDetectorState, DtoGcDetectorStateCriteria>
    {
    }
}
