/*
 * Holds one external result definition that refers to an analyzer id and a remote application and
 * stream, with its own id, name, type and limit references. It also carries several optional
 * application, stream and reference id groups.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcExternalResult : IDtoGcExternalResult
    {
        #region IDtoGcExternalResult Members
        public int? ApplicationId { get; set; }
        public int? StreamId { get; set; }

        public int? ResultId { get; set; }
        public int AnalyzerId { get; set; }


        public int RemoteApplication { get; set; }

        public int RemoteStream { get; set; }


        public int Id { get; set; }

        public string Name { get; set; }

        public ResultType Type { get; set; }

        public int? LimitApplication { get; set; }

        public int? LimitReference { get; set; }

        public int? AdhReference { get; set; }

        public int? ScanRate { get; set; }

        /// <summary>
        /// LinkedApplication, LinkedStream and LinkedReference are separate nullable ints, as are
        /// the Result trio below. Each member can be unset independently of the other two.
        /// </summary>
        public int? LinkedApplication { get; set; }

        public int? LinkedStream { get; set; }

        public int? LinkedReference { get; set; }

        public int? ResultApplication { get; set; }

        public int? ResultStream { get; set; }

        public int? ResultReference { get; set; }

        #endregion
    }
}
