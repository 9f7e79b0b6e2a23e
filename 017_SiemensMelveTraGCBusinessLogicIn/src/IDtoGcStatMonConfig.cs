/*
 * Declares a configuration record read-only; StatusOption, SourceAttribute and ScanOption are
 * enums, while Action, MaxValues and ParamOffset are nullable ints.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcStatMonConfig
    {
        int Id { get; }
        StatusOptionType StatusOption { get; }
        string SourceKey { get; }
        SourceAttributeType SourceAttribute { get; }
        string Name { get; }
        ScanOptionType ScanOption { get; }
        int? Action { get; }
        int? MaxValues { get; }
        string Report { get; }
        int? ParamOffset { get; }
    }
}
