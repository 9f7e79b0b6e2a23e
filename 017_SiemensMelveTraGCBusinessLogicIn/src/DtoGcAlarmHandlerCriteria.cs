using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Criteria to query
    /// </summary>
    public class DtoGcAlarmHandlerCriteria
    {
        /// <summary>
        /// ID of application
        /// </summary>
        public int ApplicationId;
    }
}
