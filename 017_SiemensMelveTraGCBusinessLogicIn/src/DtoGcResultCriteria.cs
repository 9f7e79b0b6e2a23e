/*
 * Criteria that select results by the id of the owning application.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcResultCriteria
    {
        public int ApplicationId;
    }
}
