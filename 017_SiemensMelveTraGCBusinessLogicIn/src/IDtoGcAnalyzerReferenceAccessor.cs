namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAnalyzerReference records.
    /// </summary>
    public interface IDtoGcAnalyzerReferenceAccessor : IDtoAccessor<IDtoGcAnalyzerReference, object>
    {
    }
}
