/*
 * Query criteria holding a query-all flag, an application id and a detector id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcAppaoCriteria
    {
        public bool QueryAll;
        public int ApplicationId;
        public int DetectorId;
    }
}
