/*
 * Read-only runtime state of a stream, narrower than the full stream record. It holds the
 * calibrate flag, current and previous error and warning codes, cycle times and completion flag
 * and time.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcStreamState
    {
        Int32 ApplicationId { get; }
        Int32 Id { get; }
        String Name { get; }
        Boolean? Calibrate { get; }
        Int32? CurrentError { get; }
        Int32? CurrentWarning { get; }
        Int32? PreviousError { get; }
        Int32? PreviousWarning { get; }
        DateTime? CurrentCycletime { get; }
        DateTime? PreviousCycletime { get; }
        Boolean? CompleteFlag { get; }
        DateTime? CompleteTime { get; }
    }
}
