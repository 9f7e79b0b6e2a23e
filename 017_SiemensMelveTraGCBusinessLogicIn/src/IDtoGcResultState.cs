/*
 * Gives a result's current state read-only, with CompareValue and CompareMargin beside
 * CompareDevPercent and the CompareState enum.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcResultState
    {
        int ApplicationId { get; }
        int StreamId { get; }
        int Id { get; }
        /// <summary>
        /// Status is a nullable int rather than an enum, so its type does not restrict its values.
        /// </summary>
        int? Status { get; }
        int? MethodId { get; }
        int? Channel { get; }
        string Name { get; }
        string ValueUnits { get; }
        System.DateTime? CycleRuntime { get; }
        double? BufferedValue { get; }
        System.DateTime? SavedTime { get; }
        double? SavedValue { get; }
        double? CompareValue { get; }
        double? CompareMargin { get; }
        double? CompareDevPercent { get; }
        CompareState CompareState { get; }
        string Formula { get; }
    }
}
