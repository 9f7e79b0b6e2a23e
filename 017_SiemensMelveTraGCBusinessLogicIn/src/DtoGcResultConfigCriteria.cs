using System;
using System.Linq;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Criteria to query the result config from the analyzer
    /// </summary>
    public class DtoGcResultConfigCriteria
    {
        public int ApplicationId;
        public int StreamId;
        public int Id;
       
    }
}
