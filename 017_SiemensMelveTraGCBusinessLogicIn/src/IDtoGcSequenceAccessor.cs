namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSequence records.
    /// </summary>
    public interface IDtoGcSequenceAccessor : IDtoAccessor<IDtoGcSequence, DtoGcSequenceCriteria>
    {
    }
}
