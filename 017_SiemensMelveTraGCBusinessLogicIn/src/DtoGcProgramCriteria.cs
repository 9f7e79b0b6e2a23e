/*
 * Criteria that select a program by application, id and instance number.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcProgramCriteria
    {
        public int ApplicationId;
        public int Id;
        public int Instance;
    }
}
