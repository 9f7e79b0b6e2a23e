/*
 * Gives a stream's reported state read-only; apart from the three int ids, every property is
 * nullable or a string and may be null.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcOpcState
    {
        int AnalyzerId { get; }
        int ApplicationId { get; }
        int StreamId { get; }
        DateTime? LastReceived { get; }
        int? RunStatus { get; }
        bool? Enabled { get; }
        string Streamname { get; }
        bool? Force { get; }
        int? NextStream { get; }
        DateTime? SetTime { get; }
        /// <summary>
        /// Each alarm status is separate from its message string, so a status may be set while its
        /// message is null.
        /// </summary>
        int? AlarmStatus { get; }
        string AlarmMessage { get; }
        int? SysAlarmStatus { get; }
        string SysAlarmMessage { get; }
        int? BinVersion { get; }
        int? NumResults { get; }
        int? XmitCount { get; }
        int? RunEvent { get; }
        int? SetAlarm { get; }
    }
}
