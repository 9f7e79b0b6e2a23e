/*
 * Carries a snapshot of one application's run state as settable properties. It holds the run
 * modes, cycle length and position, and current and next sequence positions. It also has warning,
 * error and status codes with a message, enable and in-service flags, and calibration and
 * validation status.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcApplicationState : IDtoGcApplicationState
    {
        #region IDtoGcApplicationState Members

        public int Id { get; set; }
        public GcRunMode Mode { get; set; }
        public GcRunMode SneMode { get; set; }
        public double? CycleLength { get; set; }
        /// <summary>
        /// CyclePos and CycleLength are independent nullable values; nothing here keeps the
        /// position within the length.
        /// </summary>
        public double? CyclePos { get; set; }
        public int? CurrentSequenceId { get; set; }
        public int? CurrentSequenceEntryId { get; set; }
        public int? NextSequenceId { get; set; }
        public int? NextSequenceEntryId { get; set; }
        public int CurrentWarning { get; set; }
        public int CurrentError { get; set; }
        public int CurrentStatus { get; set; }
        public string CurrentStatusMsg { get; set; }
        public bool Enabled { get; set; }
        public bool InService { get; set; }
        public CalibrationStatus CalibrationState { get; set; }
        public ValidationStatus ValidationState { get; set; }

        #endregion
    }
}
