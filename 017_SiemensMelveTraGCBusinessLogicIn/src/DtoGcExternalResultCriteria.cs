/*
 * Criteria that locate an external result by analyzer, remote application, remote stream and id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcExternalResultCriteria
    {
        public int AnalyzerId;
        public int RemoteApplication;
        public int RemoteStream;
        public int Id;
    }
}
