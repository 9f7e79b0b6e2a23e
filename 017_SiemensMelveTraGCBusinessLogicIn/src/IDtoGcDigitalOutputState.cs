/*
 * Gives read-only access to a digital output's state, carrying the same nullable UseStartupValue
 * and StartupValue as the configuration next to its live Value.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcDigitalOutputState
    {
        int ApplicationId { get; }
        int Id { get; }
        string Name { get; }
        bool? Injection { get; }
        IoStatus IoStatus { get; }
        bool? Enable { get; }
        bool? Value { get; }
        string Text0 { get; }
        string Text1 { get; }
        int? BelongsTo { get; }
        bool SupportsUnitTextModification { get; }
        bool? UseStartupValue { get; }
        bool? StartupValue { get; }
    }
}
