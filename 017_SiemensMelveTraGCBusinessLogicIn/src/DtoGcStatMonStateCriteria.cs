using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Criteria to query the statmon state
    /// </summary>
    [Serializable]
    public class DtoGcStatMonStateCriteria
    {
        /// <summary>
        /// Analyzer contoller id, only value="1" is allowed
        /// </summary>
        public int Id;
    }
}
