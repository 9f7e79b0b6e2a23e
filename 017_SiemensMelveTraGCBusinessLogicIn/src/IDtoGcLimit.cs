/*
 * Declares a limit record's thresholds as get-only properties.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcLimit
    {
        int ApplicationId { get; }
        int Id { get; }
        string Name { get; }
        LimitType Type { get; }
        /// <summary>
        /// Each of the four levels has its own handler id, Use flag and threshold, all nullable and
        /// declared separately, so nothing in the type keeps them consistent.
        /// </summary>
        int? HighHighAlarmHandlerId { get; }
        bool? UseHighHighLimit { get; }
        int? HighAlarmHandlerId { get; }
        bool? UseHighLimit { get; }
        int? LowAlarmHandlerId { get; }
        bool? UseLowLimit { get; }
        int? LowLowAlarmHandlerId { get; }
        bool? UseLowLowLimit { get; }
        double? HighHighLimit { get; }
        double? HighLimit { get; }
        double? LowLimit { get; }
        double? LowLowLimit { get; }
    }
}
