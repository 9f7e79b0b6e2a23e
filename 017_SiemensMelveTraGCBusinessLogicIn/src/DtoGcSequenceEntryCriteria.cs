/*
 * Criteria that select sequence entries by application id and sequence id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcSequenceEntryCriteria
    {
        public int ApplicationId;
        public int SequenceId;
    }
}
