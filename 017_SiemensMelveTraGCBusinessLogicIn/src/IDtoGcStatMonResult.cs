/*
 * Gives a record read-only that repeats the fields of IDtoGcStatMonConfig and adds current values,
 * byte arrays and summary numbers.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcStatMonResult
    {
        int Id { get; }
        string Name { get; }
        StatusOptionType StatusOption { get; }
        int? StreamApplication { get; }
        int? StreamReference { get; }
        string SourceKey { get; }
        SourceAttributeType SourceAttribute { get; }
        double? CurrentValue { get; }
        System.DateTime? CurrentTime { get; }
        int? CurrentStatus { get; }
        ScanOptionType ScanOption { get; }
        int? Action { get; }
        int? MaxValues { get; }
        /// <summary>
        /// The three byte arrays have no layout defined by this interface, and a get-only property
        /// does not stop writes into an array it returns.
        /// </summary>
        byte[] BinaryValues { get; }
        byte[] BinaryTimes { get; }
        byte[] BinaryStatus { get; }
        int? Counter { get; }
        int? NumValues { get; }
        double? MeanValue { get; }
        double? StandardDeviation { get; }
        double? RangeHi { get; }
        double? RangeLo { get; }
        string Report { get; }
        int? ParamOffset { get; }
    }
}
