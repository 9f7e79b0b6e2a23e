/*
 * Gives read-only access to one result group's values, with five plain int ids that always hold a
 * value.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcEzchromResultGroup
    {
        int ApplicationId { get; }
        int StreamId { get; }
        int MethodId { get; }
        int ChannelId { get; }
        int GroupId { get; }
        System.DateTime? CycleRuntime { get; }
        string GroupName { get; }
        /// <summary>
        /// GroupType, ConcentrationFlags, FitError and ConcentrationError are enums and never null,
        /// whereas Quantize and the numeric results are nullable.
        /// </summary>
        GroupType GroupType { get; }
        string ConcentrationUnits { get; }
        int? Quantize { get; }
        ConcentrationFlagType ConcentrationFlags { get; }
        double? Concentration { get; }
        double? NormalConcentration { get; }
        double? GroupQValue { get; }
        FitErrorType FitError { get; }
        ConcentrationErrorType ConcentrationError { get; }
        double? AreaPercent { get; }
        double? HeightPercent { get; }
        double? CorrectedArea { get; }
        double? GroupArea { get; }
        double? CurrentRF { get; }
    }
}
