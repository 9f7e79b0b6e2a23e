/*
 * Query criteria holding a query-all flag and an application id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcDetectorCriteria
    {
        public bool QueryAll;
        public int ApplicationID;
    }
}
