/*
 * Criteria that select a configuration of this kind by a single integer id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcStatMonConfigCriteria
    {
        public int Id;
    }
}
