/*
 * Declares a result's configuration read-only, covering most fields of the result record plus
 * comparison settings.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcResultConfig
    {
        int ApplicationId { get; }
        int StreamId { get; }
        int Id { get; }
        int? PeakId { get; }
        /// <summary>
        /// ResultType is an enum here and never null, whereas IDtoGcResult exposes Type as a
        /// nullable int.
        /// </summary>
        ResultType ResultType { get; }
        int? MethodId { get; }
        int? Channel { get; }
        int? ProgramId { get; }
        string Name { get; }
        string ValueUnits { get; }
        System.DateTime? CycleRuntime { get; }
        double? BufferedValue { get; }
        System.DateTime? SavedTime { get; }
        double? SavedValue { get; }
        /// <summary>
        /// Links keep only the reference side (LimitReference, AoReference, DoReference), without
        /// the separate application ids that IDtoGcResult carries.
        /// </summary>
        int? LimitReference { get; }
        int? AoReference { get; }
        int? LogValue { get; }
        int? TransmitValue { get; }
        double? HostEngineeringUnitHigh { get; }
        int? DecimalPlaces { get; }
        int? DoReference { get; }
        double? CompareValue { get; }
        double? CompareMargin { get; }
        double? CompareMaxDrift { get; }
        string CompareRefCompName { get; }
        int? ProgramValue { get; }
    }
}
