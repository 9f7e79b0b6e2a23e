/*
 * Gives read-only access to three plain int ids: analyzer, application and stream.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcOpc
    {
        int AnalyzerId { get; }
        int ApplicationId { get; }
        int StreamId { get; }
    }
}
