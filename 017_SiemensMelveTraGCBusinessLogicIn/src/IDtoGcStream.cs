/*
 * Read-only snapshot of one stream's setup and run state. It holds the owning application, up to
 * six sample valve ids, and calibrate and purge settings. It also carries current and previous
 * error and warning codes, cycle and completion times, and an overall status with message. Most
 * members are nullable, so an unset value reads as null rather than zero.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcStream
    {
        Int32 ApplicationId { get; }
        int Id { get; }
        /// <summary>
        /// Each of the six valve slots is optional; null leaves that slot unset.
        /// </summary>
        Int32? SampleValve1Id { get; }
        Int32? SampleValve2Id { get; }
        Int32? SampleValve3Id { get; }
        Int32? SampleValve4Id { get; }
        Int32? SampleValve5Id { get; }
        Int32? SampleValve6Id { get; }
        String Name { get; }
        Boolean? Calibrate { get; }
        Double? PurgeTime { get; }
        Int32? CurrentError { get; }
        Int32? PreviousError { get; }
        Int32? CurrentWarning { get; }
        Int32? PreviousWarning { get; }
        String CurrentErrorType { get; }
        String PreviousErrorType { get; }
        Boolean? ClearResults { get; }
        DateTime? CurrentCycleTime { get; }
        DateTime? PreviousCycleTime { get; }
        Boolean? CompleteFlag { get; }
        DateTime? CompleteTime { get; }
        StreamStatus StreamStatus { get; }
        String StreamStatusMessage { get; }
        Boolean? EocReadme { get; }
        Int32? ReadmeSeconds { get; }
        Int32? RunEvent { get; }
        Int32? SetAlarm { get; }
    }
}
