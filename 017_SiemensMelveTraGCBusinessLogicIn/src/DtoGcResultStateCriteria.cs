/*
 * Serializable criteria that select a result state by application, stream and result id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcResultStateCriteria
    {
        public int ApplicationId;
        public int StreamId;
        public int ResultId;

    }
}
