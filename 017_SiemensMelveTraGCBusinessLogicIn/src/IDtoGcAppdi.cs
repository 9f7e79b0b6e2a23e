/*
 * Declares a record's settings, including the two text strings Text0 and Text1, as properties that
 * callers can read but not set.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcAppdi
    {
        int ApplicationId { get; }
        int Id { get; }
        string Name { get; }
        bool? Enable { get; }
        string HardwareId { get; }
        string Text0 { get; }
        string Text1 { get; }
        int? LimitApp { get; }
        int? LimitRef { get; }
        int? Hrdwrapp { get; }
        int? Hrdwrref { get; }
    }
}
