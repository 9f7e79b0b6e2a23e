/*
 * Serializable criteria that address one group by application, stream, method, channel and group
 * id, all as integers.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    [Serializable]
    public class DtoGcEzchromResultGroupCriteria
    {
        public int ApplicationId;
        public int StreamId;
        public int MethodId;
        public int ChannelId;
        public int GroupId;
    }
}
