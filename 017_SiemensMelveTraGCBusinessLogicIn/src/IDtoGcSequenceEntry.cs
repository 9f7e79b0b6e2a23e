/*
 * Gives one sequence entry read-only; the three int ids always hold values, while MethodId,
 * Curr_cal, StreamId and EnableOnCreate are nullable.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSequenceEntry
    {
        int ApplicationId { get; }
        int SequenceId { get; }
        int Index { get; }
        int? MethodId { get; }
        int? Curr_cal { get; }
        SequenceEntryRunType RunType { get; }
        int? StreamId { get; }
        bool? EnableOnCreate { get; }
    }
}
