/*
 * Serializable criteria that select a stream method state by application, stream and method id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcStreamMethodStateCriteria
    {
        public int ApplicationId;
        public int StreamId;
        public int MethodId;
    }
}
