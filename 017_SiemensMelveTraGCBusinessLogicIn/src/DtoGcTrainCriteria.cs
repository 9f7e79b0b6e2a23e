/*
 * Criteria that select a train by application id and train id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcTrainCriteria
    {
        public int ApplicationId;
        public int TrainId;
    }
}
