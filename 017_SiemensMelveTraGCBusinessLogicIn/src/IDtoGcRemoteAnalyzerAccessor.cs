namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcRemoteAnalyzer records.
    /// </summary>
    public interface IDtoGcRemoteAnalyzerAccessor : IDtoAccessor<IDtoGcRemoteAnalyzer, DtoGcRemoteAnalyzerCriteria>
    {
    }
}
