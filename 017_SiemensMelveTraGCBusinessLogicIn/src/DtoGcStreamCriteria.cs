/*
 * Criteria that select a stream by application id and stream id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcStreamCriteria
    {
        public int ApplicationId;
        public int Id;
    }
}
