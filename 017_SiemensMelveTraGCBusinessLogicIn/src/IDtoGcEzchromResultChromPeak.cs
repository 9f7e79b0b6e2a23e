/*
 * Gives read-only access to one peak's values; the five int ids always hold a value, while
 * PeakName, every measurement and the cycle time may be null.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcEzchromResultChromPeak
    {
        int ApplicationId { get; }
        int StreamId { get; }
        int MethodId { get; }
        int ChannelId { get; }
        int PeakIndex { get; }
        string PeakName { get; }
        double? Concentration { get; }
        double? AreaPercent { get; }
        double? HeightPercent { get; }
        double? FrontTime { get; }
        double? BackTime { get; }
        double? RetentionTime { get; }
        double? RawArea { get; }
        double? CorrectedArea { get; }
        double? PeakHeight { get; }
        System.DateTime? CycleRuntime { get; }
    }
}
