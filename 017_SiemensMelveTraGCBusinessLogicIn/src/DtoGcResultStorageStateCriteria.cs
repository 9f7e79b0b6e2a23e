/*
 * Serializable criteria that select a stored result by application, cycle run time and result id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcResultStorageStateCriteria
    {
        public int ApplicationId;
        public DateTime CycleRuntime;
        public int ResultId;

    }
}
