namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcExternalResultState records and reports their changes.
    /// </summary>
    public interface IDtoGcExternalResultStateAccessor : IDtoAccessor<IDtoGcExternalResultState, DtoGcExternalResultStateCriteria>, IDtoActiveAccessor<IDtoGcExternalResultState, DtoGcExternalResultStateCriteria>
    {
    }
}
