/*
 * Declares a record's settings as get-only properties, with most numeric and flag values nullable.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcAppao
    {
        int ApplicationId { get; }
        int Id { get; }
        string Name { get; }
        bool? Enable { get; }
        string HardwareId { get; }
        string UnitText { get; }
        double? SetPoint { get; }
        double? Zero { get; }
        double? FullScale { get; }
        int? LimitApp { get; }
        int? LimitRef { get; }
        /// <summary>
        /// UseStartupValue and StartupValue are separate nullables, and nothing in this interface
        /// ties one to the other.
        /// </summary>
        bool? UseStartupValue { get; }
        double? StartupValue { get; }
    }
}
