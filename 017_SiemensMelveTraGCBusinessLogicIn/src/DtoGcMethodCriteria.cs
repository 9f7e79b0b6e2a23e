/*
 * Serializable query criteria holding a query-all flag, an application id and a method id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcMethodCriteria
    {
        public bool QueryAll;
        public int ApplicationId;
        public int MethodId;
    }
}
