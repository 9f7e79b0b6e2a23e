/*
 * Criteria that select an item of this kind by a single integer id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcSneControllerCriteria
    {
        public int Id;
    }
}
