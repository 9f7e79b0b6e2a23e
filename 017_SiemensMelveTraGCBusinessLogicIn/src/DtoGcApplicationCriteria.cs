using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcApplicationCriteria
    {
        /// <summary>
        /// When QueryAll is true the query covers everything, whatever ApplicationId holds.
        /// </summary>
        public bool QueryAll;
        /// <summary>
        /// Can either be Application Id, Sequence Entry Id, or Train Element Id depending on the context.
        /// </summary>
        public int ApplicationId;
    }
}
