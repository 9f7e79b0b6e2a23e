/*
 * Serializable criteria that select an item by hardware id string and integer address.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcSnePicCriteria
    {
        public string HardwareId;
        public int Address;
    }
}
