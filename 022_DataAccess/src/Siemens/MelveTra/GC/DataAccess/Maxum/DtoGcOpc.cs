/*
 * Pairs an analyzer id with an application id and a stream id, all non-nullable ints that default
 * to 0.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcOpc : IDtoGcOpc
    {
        #region IDtoGcOpc Members

        public int AnalyzerId { get; set; }

        public int ApplicationId { get; set; }

        public int StreamId { get; set; }

        #endregion
    }
}
