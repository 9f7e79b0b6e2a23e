/*
 * Criteria that select a detector configuration by its hardware id string.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcSystemDetectorConfigurationCriteria
    {
        public string HardwareId;
    }
}
