namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcApplicationState records and reports their changes.
    /// </summary>
    public interface IDtoGcApplicationStateAccessor : IDtoAccessor<IDtoGcApplicationState, DtoGcApplicationStateCriteria>, IDtoActiveAccessor<IDtoGcApplicationState, DtoGcApplicationStateCriteria>
    {
    }
}
