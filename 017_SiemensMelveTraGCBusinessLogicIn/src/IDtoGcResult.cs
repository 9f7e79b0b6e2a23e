/*
 * Gives one result record read-only; ApplicationId, StreamId and Index are plain ints, and every
 * other property is a nullable type or a string.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcResult
    {
        int ApplicationId { get; }
        int StreamId { get; }
        int Index { get; }
        int? PeakId { get; }
        int? Type { get; }
        int? Status { get; }
        int? MethodId { get; }
        int? Channel { get; }
        int? ProgramId { get; }
        string Name { get; }
        string ValueUnits { get; }
        System.DateTime? CycleRuntime { get; }
        double? BufferedValue { get; }
        System.DateTime? SavedTime { get; }
        double? Saved_value { get; }
        /// <summary>
        /// LimitApp/LimitRef, AoApp/AoRef and DoApp/DoRef come as pairs of nullable ints, and
        /// either side of a pair may be null on its own.
        /// </summary>
        int? LimitApp { get; }
        int? LimitRef { get; }
        int? AoApp { get; }
        int? AoRef { get; }
        int? Logval { get; }
        int? Trtval { get; }
        double? Host_euhi { get; }
        int? Decimal_places { get; }
        int? DoApp { get; }
        int? DoRef { get; }
        string Formula { get; }
    }
}
