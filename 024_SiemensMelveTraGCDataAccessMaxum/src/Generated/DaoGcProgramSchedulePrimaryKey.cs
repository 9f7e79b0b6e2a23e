using System;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Primary key data access object class for table 'gc_program_schedule'.
    /// </summary>
    internal class DaoGcProgramSchedulePrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// accessor for column 'appcontext'
        /// </summary>
        public int Appcontext
        {
            // Setters only: a key value can be supplied but never read back through this class,
            // and each assignment goes straight to the base class as a selection value.
            set
            {
                // The name passed is the property name in its own casing, not the lowercase column
                // name from the summary.
                AddProperty("Appcontext", value);
            }
        }

        /// <summary>
        /// accessor for column 'id'
        /// </summary>
        public int Id
        {
            set
            {
                AddProperty("Id", value);
            }
        }

        /// <summary>
        /// accessor for column 'programref'
        /// </summary>
        public int Programref
        {
            set
            {
                AddProperty("Programref", value);
            }
        }

        /// <summary>
        /// accessor for column 'sched_num'
        /// </summary>
        public int Sched_num
        {
            set
            {
                AddProperty("Sched_num", value);
            }
        }

        /// <summary>
        /// accessor for column 'schedule_time'
        /// </summary>
        public String Schedule_time
        {
            set
            {
                AddProperty("Schedule_time", value);
            }
        }

        /// <summary>
        /// accessor for column 'schedule_day'
        /// </summary>
        public Nullable<int> Schedule_day
        {
            // The setter does not skip null; a null is passed to AddProperty like any other value.
            set
            {
                AddProperty("Schedule_day", value);
            }
        }

        /// <summary>
        /// accessor for column 'freq_amt'
        /// </summary>
        public Nullable<int> Freq_amt
        {
            set
            {
                AddProperty("Freq_amt", value);
            }
        }

        /// <summary>
        /// accessor for column 'freq_unit'
        /// </summary>
        public Nullable<int> Freq_unit
        {
            set
            {
                AddProperty("Freq_unit", value);
            }
        }

        /// <summary>
        /// accessor for column 'nextruntime'
        /// </summary>
        public Nullable<DateTime> Nextruntime
        {
            set
            {
                AddProperty("Nextruntime", value);
            }
        }

        /// <summary>
        /// accessor for column 'timerref'
        /// </summary>
        public Nullable<int> Timerref
        {
            set
            {
                AddProperty("Timerref", value);
            }
        }
    }
}
