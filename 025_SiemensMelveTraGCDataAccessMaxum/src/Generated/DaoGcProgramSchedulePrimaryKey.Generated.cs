namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    // Entity imports
    using System;
    using System.Data.Linq;
    
    // Application Imports
    
    // companyname.productname.subsystem.module imports
    using Siemens.MelveTra.GC.DataAccess.Maxum;
    
    
    /// <summary>
    /// Selection key, DaoGcProgramSchedule, this class only contains industrial key
    /// A selection key can contain one or more properties (dependents on the entity and the flexibility of the designer)for identfying instance(s) of an entity
    /// </summary>
    internal class DaoGcProgramSchedulePrimaryKey : SelectionKeyBase
    {
                
        /// <summary>
        /// Gets or sets Appcontext. / <b>Key property</b> / <b>Mandatory</b> / Datatype=INT(10) UNSIGNED
        /// </summary>
        public int Appcontext
        {
            // Properties are write-only: each value is handed to AddProperty under its column name
            // and cannot be read back from this key.
            set
            {
                // The string passed to AddProperty must match the stored column name exactly, so
                // renaming the property must not change the literal.
                this.AddProperty("Appcontext", value);
            }
        }
        
        /// <summary>
        /// Gets or sets Id. / <b>Key property</b> / <b>Mandatory</b> / Unique identification. / Datatype=INT(10) UNSIGNED
        /// </summary>
        public int Id
        {
            set
            {
                this.AddProperty("Id", value);
            }
        }
        
        /// <summary>
        /// Gets or sets Programref. / <b>Key property</b> / <b>Mandatory</b> / Datatype=INT(10) UNSIGNED
        /// </summary>
        public int Programref
        {
            set
            {
                this.AddProperty("Programref", value);
            }
        }
        
        /// <summary>
        /// Gets or sets Sched_num. / <b>Key property</b> / <b>Mandatory</b> / Datatype=INT(10) UNSIGNED
        /// </summary>
        public int Sched_num
        {
            set
            {
                this.AddProperty("Sched_num", value);
            }
        }

        /// <summary>
        /// Gets or sets Schedule_time. / <b>Key property</b> / <b>Mandatory</b> / Datatype=varchar(4) CHARACTER SET utf8 COLLATE utf8_general_ci
        /// </summary>
        public string Schedule_time
        {
            set
            {
                // Schedule_time is the only text key. The column is varchar(4), so a longer value
                // cannot match a stored row.
                AddProperty("Schedule_time", value);
            }
        }
        
        /// <summary>
        /// Gets or sets Schedule_day. / <b>Key property</b> / <b>Not mandatory</b> / Datatype=INT(10) UNSIGNED
        /// </summary>
        public Nullable<int> Schedule_day
        {
            set
            {
                // From here on the keys are nullable, and a null value is still passed to
                // AddProperty whenever the setter is called.
                this.AddProperty("Schedule_day", value);
            }
        }
        
        /// <summary>
        /// Gets or sets Freq_amt. / <b>Key property</b> / <b>Not mandatory</b> / Datatype=INT(10) UNSIGNED
        /// </summary>
        public Nullable<int> Freq_amt
        {
            set
            {
                this.AddProperty("Freq_amt", value);
            }
        }
        
        /// <summary>
        /// Gets or sets Freq_unit. / <b>Key property</b> / <b>Not mandatory</b> / unit = 0 - days, 1 - hours, 2 - minutes / Datatype=INT(10) UNSIGNED
        /// </summary>
        public Nullable<int> Freq_unit
        {
            set
            {
                // Per the column note, 0 means days, 1 hours and 2 minutes.
                this.AddProperty("Freq_unit", value);
            }
        }
        
        /// <summary>
        /// Gets or sets Nextruntime. / <b>Key property</b> / <b>Not mandatory</b> / next run time in seconds / Datatype=DATETIME
        /// </summary>
        public Nullable<DateTime> Nextruntime
        {
            set
            {
                this.AddProperty("Nextruntime", value);
            }
        }
        
        /// <summary>
        /// Gets or sets Timerref. / <b>Key property</b> / <b>Not mandatory</b> / timer entry to use to count schedule time / Datatype=INT(10) UNSIGNED
        /// </summary>
        public Nullable<int> Timerref
        {
            set
            {
                this.AddProperty("Timerref", value);
            }
        }
    }
}
