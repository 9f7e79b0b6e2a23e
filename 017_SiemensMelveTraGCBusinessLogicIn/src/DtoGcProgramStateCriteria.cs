/*
 * Serializable criteria that select a program state by application, id and instance number.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcProgramStateCriteria
    {
        public int ApplicationId;
        public int Id;
        public int Instance;
    }
}
