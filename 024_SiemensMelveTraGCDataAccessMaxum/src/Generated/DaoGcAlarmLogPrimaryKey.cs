/*
 * Builds a selection key for alarm log rows. Each property is write-only and hands its value,
 * under a fixed column name, to the inherited AddProperty, so a caller assigns just the columns
 * the key should hold. Nothing can be read back through these properties, because only the base
 * class keeps what they pass on.
 */
using System;


 

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	#region "primary key"

	internal class DaoGcAlarmLogPrimaryKey : SelectionKeyBase
    {
         
         
        /// <summary>
        /// The name string is passed exactly as written, case and underscores included, so renaming
        /// a property does not change the name the base class receives.
        /// </summary>
        public Int32 Appcontext {
            set { AddProperty("Appcontext", value); }
        }
        
         
        public Int32 Streamcontext {
            set { AddProperty("Streamcontext", value); }
        }
        
         
        public Int32 Alarm_code {
            set { AddProperty("Alarm_code", value); }
        }
        
         
        public DateTime Post_time {
            set { AddProperty("Post_time", value); }
        }
        
         
        /// <summary>
        /// For a nullable property, assigning null still calls AddProperty with a null value; the
        /// column is not skipped.
        /// </summary>
        public DateTime? Latest_post_time {
            set { AddProperty("Latest_post_time", value); }
        }
        
         
        /// <summary>
        /// A null string is passed on the same way as any other value.
        /// </summary>
        public String Alarm_type {
            set { AddProperty("Alarm_type", value); }
        }
        
         
        public String User_id {
            set { AddProperty("User_id", value); }
        }
        
         
        public double? Cycle_time {
            set { AddProperty("Cycle_time", value); }
        }
        
         
        public Int32? Maint_type {
            set { AddProperty("Maint_type", value); }
        }
        
         
        public Int32? Status {
            set { AddProperty("Status", value); }
        }
        
         
        public Int32? Alarmcount {
            set { AddProperty("Alarmcount", value); }
        }
        
         
        public Int32? Appref {
            set { AddProperty("Appref", value); }
        }
        
         
        public Int32? Streamapp {
            set { AddProperty("Streamapp", value); }
        }
        
         
        public Int32? Streamref {
            set { AddProperty("Streamref", value); }
        }
        
         
        public DateTime? Check_time {
            set { AddProperty("Check_time", value); }
        }
        
         
        /// <summary>
        /// The parameter columns here start at Param3; the class has no Param1 or Param2 property.
        /// </summary>
        public String Param3 {
            set { AddProperty("Param3", value); }
        }
        
         
        public String Param4 {
            set { AddProperty("Param4", value); }
        }
        
         
        public String Param5 {
            set { AddProperty("Param5", value); }
        }
        
         
        public String Param6 {
            set { AddProperty("Param6", value); }
        }
        
         
        public String Param7 {
            set { AddProperty("Param7", value); }
        }
        
         
        public String Param8 {
            set { AddProperty("Param8", value); }
        }
        
         
        public String Param9 {
            set { AddProperty("Param9", value); }
        }
    }

    #endregion

}
