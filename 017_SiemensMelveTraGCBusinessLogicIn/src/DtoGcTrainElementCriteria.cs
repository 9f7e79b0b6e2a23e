/*
 * Criteria that select train elements by application id and train id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcTrainElementCriteria
    {
        public int ApplicationId;
        public int TrainId;
    }
}
