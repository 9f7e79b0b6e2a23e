namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcResultState records and reports their changes.
    /// </summary>
    public interface IDtoGcResultStateAccessor : IDtoAccessor<IDtoGcResultState, DtoGcResultStateCriteria>, IDtoActiveAccessor<IDtoGcResultState, DtoGcResultStateCriteria>
    {
    }
}
