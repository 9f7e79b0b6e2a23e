namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSystemControlState records and reports their changes.
    /// </summary>
    public interface IDtoGcSystemControlStateAccessor : IDtoAccessor<IDtoGcSystemControlState, DtoGcSystemControlStateCriteria>, IDtoActiveAccessor<IDtoGcSystemControlState, DtoGcSystemControlStateCriteria>
    {
    }
}
