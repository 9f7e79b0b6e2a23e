using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Criteria to query the statmon result for an analyzer
    /// </summary>
    public class DtoGcStatMonResultCriteria
    {
        /// <summary>
        /// Analyzer contoller id, only value="1" is allowed
        /// </summary>
        public int Id;
    }
}
