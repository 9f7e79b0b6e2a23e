/*
 * Criteria that select a rule by controller id and rule number.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcStatmonRuleCriteria
    {
        public int Id;
        public int RuleNumber;
    }
}
