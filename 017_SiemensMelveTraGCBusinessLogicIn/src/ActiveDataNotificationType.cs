using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the active data notification type values.
    /// </summary>
    public enum ActiveDataNotificationType : int
    {
        /// <summary>
        /// Zero is Unknown, so an unset value reads as Unknown.
        /// </summary>
        Unknown = 0,
        Update = 1,
        Insert = 2,
        Delete = 3
    }

}
