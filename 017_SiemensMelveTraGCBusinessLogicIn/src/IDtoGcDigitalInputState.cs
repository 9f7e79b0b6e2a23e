/*
 * Gives read-only access to a digital input's state; Value is a nullable bool, so a reading can be
 * true, false or absent.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcDigitalInputState
    {
        int ApplicationId { get; }
        int Id { get; }
        string Name { get; }
        IoStatus IoStatus { get; }
        bool? Enable { get; }
        bool? Value { get; }
        string Text0 { get; }
        string Text1 { get; }
        int? LimitId { get; }
        int? LimitAppId { get; }
        int? BelongsTo { get; }
        bool SupportsUnitTextModification { get; }
    }
}
