namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcStream records.
    /// </summary>
    public interface IDtoGcStreamAccessor : IDtoAccessor<IDtoGcStream, DtoGcStreamCriteria>
    {
    }
}
