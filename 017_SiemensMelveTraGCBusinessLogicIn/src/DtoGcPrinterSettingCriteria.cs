/*
 * Criteria that select a printer setting by its integer id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcPrinterSettingCriteria
    {
        public int Id;
    }
}
