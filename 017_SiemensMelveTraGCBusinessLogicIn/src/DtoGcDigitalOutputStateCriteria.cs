using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Defines a criteria to query the digital output state
    /// </summary>
    [Serializable]
    public class DtoGcDigitalOutputStateCriteria
    {
    }
}
