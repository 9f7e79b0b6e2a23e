namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSequenceEntryState records and reports their changes.
    /// </summary>
    public interface IDtoGcSequenceEntryStateAccessor : IDtoAccessor<IDtoGcSequenceEntryState, DtoGcSequenceEntryStateCriteria>, IDtoActiveAccessor<IDtoGcSequenceEntryState, DtoGcSequenceEntryStateCriteria>
    {
    }
}
