/*
 * Criteria that select limits by the id of the owning application.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcLimitCriteria
    {
        public int ApplicationId;
    }
}
