/*
 * Criteria that select a host setting by its integer id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcHostSettingCriteria
    {
        public int Id;
    }
}
