namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSequenceEntry records.
    /// </summary>
    public interface IDtoGcSequenceEntryAccessor : IDtoAccessor<IDtoGcSequenceEntry, DtoGcSequenceEntryCriteria>
    {
    }
}
