/*
 * Query criteria holding a query-all flag, an application id and a detector id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcSysDiCriteria
    {
        public bool QueryAll;
        public int ApplicationId;
        public int DetectorId;
    }
}
