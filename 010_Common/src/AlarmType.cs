using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// The AlarmType enum.
    /// </summary>
    public enum AlarmType
    {
        /// <summary>
        /// none
        /// </summary>
        [Description("Normal")]    
        None = 0,

        /// <summary>
        /// notes
        /// </summary>
        [Description("Info")]    
        Notes,

        /// <summary>
        /// Warning
        /// </summary>
        [Description("Warning")]    
        Warning,

        /// <summary>
        /// error
        /// </summary>
        [Description("Fault")]    
        Error
   }  
}
