/*
 * Hardware query criteria; an unset Filter defaults to Detector, the zero value.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcSysHardwareCriteria
    {
        public HardwareTypFilter Filter;
    }
}
