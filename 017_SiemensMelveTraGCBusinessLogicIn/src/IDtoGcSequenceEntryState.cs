/*
 * Gives a sequence entry's runtime state read-only; State and Stream_state are nullable ints, and
 * Screenstatus is a string.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSequenceEntryState
    {
        int ApplicationId { get; }
        int SequenceId { get; }
        int Index { get; }
        bool? Enable { get; }
        int? Interrupt { get; }
        int? State { get; }
        int? Stream_state { get; }
        string Screenstatus { get; }
    }
}
