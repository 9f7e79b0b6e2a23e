/*
 * Gives a read-only snapshot of a run state through get-only properties.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcApplicationState
    {
        int Id { get; }
        GcRunMode Mode { get; }
        GcRunMode SneMode { get; }
        double? CycleLength { get; }
        double? CyclePos { get; }
        int? CurrentSequenceId { get; }
        int? CurrentSequenceEntryId { get; }
        int? NextSequenceId { get; }
        int? NextSequenceEntryId { get; }
        /// <summary>
        /// CurrentWarning, CurrentError and CurrentStatus are plain ints that always hold a value,
        /// unlike the nullable cycle and sequence fields above.
        /// </summary>
        int CurrentWarning { get; }
        int CurrentError { get; }
        int CurrentStatus { get; }
        string CurrentStatusMsg { get; }
        bool Enabled { get; }
        bool InService { get; }
        CalibrationStatus CalibrationState { get; }
        ValidationStatus ValidationState { get; }
    }
}
