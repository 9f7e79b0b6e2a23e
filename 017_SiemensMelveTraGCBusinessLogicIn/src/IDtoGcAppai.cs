/*
 * Gives read-only access to one record's settings, since every property has a getter and no
 * setter.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcAppai
    {
        int ApplicationId { get; }
        int Id { get; }
        string Name { get; }
        bool? Enable { get; }
        string HardwareId { get; }
        string UnitText { get; }
        /// <summary>
        /// Zero and FullScale are nullable doubles, so either may be missing; check HasValue before
        /// reading Value.
        /// </summary>
        double? Zero { get; }
        double? FullScale { get; }
        int? LimitApp { get; }
        int? LimitRef { get; }
        AverageOptionType AverageOption { get; }
        AverageRateType AverageRate { get; }
        int? AverageApplicationId { get; }
        int? AverageStreamId { get; }
        int? AverageResultId { get; }
    }
}
