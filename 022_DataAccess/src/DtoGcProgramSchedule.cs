using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Program schedule DTO.
    /// </summary>
    public class DtoGcProgramSchedule : IDtoGcProgramSchedule
    {
        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>
        /// The application ID.
        /// </value>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the program id.
        /// </summary>
        /// <value>
        /// The program id.
        /// </value>
        public int ProgramId { get; set; }

        /// <summary>
        /// Gets or sets the program reference.
        /// </summary>
        /// <value>
        /// The program reference.
        /// </value>
        public int ProgramReference { get; set; }

        /// <summary>
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the schedule time.
        /// </summary>
        /// <value>
        /// The schedule time.
        /// </value>
        public string ScheduleTime { get; set; }

        /// <summary>
        /// Gets or sets the schedule day.
        /// </summary>
        /// <value>
        /// The schedule day.
        /// </value>
        public int? ScheduleDay { get; set; }

        /// <summary>
        /// Gets or sets the number of units.
        /// </summary>
        /// <value>
        /// The number of units.
        /// </value>
        public int? NumberOfUnits { get; set; }

        /// <summary>
        /// Gets or sets the type of the time unit.
        /// </summary>
        /// <value>
        /// The type of the time unit.
        /// </value>
        public ProgramScheduleTimeUnitType TimeUnit { get; set; }

        /// <summary>
        /// Gets or sets the schedule mode.
        /// </summary>
        /// <value>
        /// The schedule mode.
        /// </value>
        public ProgramScheduleMode ScheduleMode { get; set; }
    }
}
