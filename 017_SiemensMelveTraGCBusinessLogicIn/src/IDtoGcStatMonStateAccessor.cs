namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcStatMonState records and reports their changes.
    /// </summary>
    public interface IDtoGcStatMonStateAccessor : IDtoAccessor<IDtoGcStatMonState, DtoGcStatMonStateCriteria>, IDtoActiveAccessor<IDtoGcStatMonState, DtoGcStatMonStateCriteria>
    {
    }
}
