/*
 * Criteria that select a stream method by application, stream and method id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcStreamMethodCriteria
    {
        public int ApplicationId;
        public int StreamId;
        public int MethodId;
    }
}
