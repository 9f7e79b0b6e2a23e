/*
 * Carries the status of one external result for an analyzer and a remote application and stream,
 * with status, timestamp and saved value. Unlike DtoGcExternalResult, Id and the remote ids are
 * nullable here.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcExternalResultState : IDtoGcExternalResultState
    {
        #region IDtoGcExternalResultState Members

        public int AnalyzerId { get; set; }

        public int? RemoteApplication { get; set; }
        public int? RemoteStream { get; set; }


        public int? Id { get; set; }
        public string Name { get; set; }
        public ResultStatusType Status { get; set; }
        public DateTime? Timestamp { get; set; }
        public double? SavedValue { get; set; }

        #endregion
    }
}
