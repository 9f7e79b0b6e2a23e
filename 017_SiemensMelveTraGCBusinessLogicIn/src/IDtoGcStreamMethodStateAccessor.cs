namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcStreamMethodState records and reports their changes.
    /// </summary>
    public interface IDtoGcStreamMethodStateAccessor : IDtoAccessor<IDtoGcStreamMethodState, DtoGcStreamMethodStateCriteria>, IDtoActiveAccessor<IDtoGcStreamMethodState, DtoGcStreamMethodStateCriteria>
    {
    }
}
