namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcResultStorageState records and reports their changes.
    /// </summary>
    public interface IDtoGcResultStorageStateAccessor : IDtoAccessor<IDtoGcResultStorageState, DtoGcResultStorageStateCriteria>, IDtoActiveAccessor<IDtoGcResultStorageState, DtoGcResultStorageStateCriteria>
    {
    }
}
