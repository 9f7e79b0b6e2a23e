/*
 * Holds one posted alarm as plain settable properties, identified by application id, stream
 * context and alarm code. Timing, acknowledgement, count and parameter text fields sit alongside
 * those keys. GetId is the only behaviour; it passes the current instance to the DtoGcAlarmInfoId
 * constructor.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcAlarmInfo : IDtoGcAlarmInfo
    {
        #region IDtoGcAlarmInfo Members

        public int ApplicationId { get; set; }
        public int StreamContext { get; set; }
        public int AlarmCode { get; set; }
        /// <summary>
        /// PostTime is a non-nullable DateTime, so it reads DateTime.MinValue when never set, while
        /// LatestPostTime and CheckTime stay null.
        /// </summary>
        public System.DateTime PostTime { get; set; }
        public DateTime? LatestPostTime { get; set; }
        public GcAlarmType AlarmType { get; set; }
        public string UserId { get; set; }
        public double? CycleTime { get; set; }
        public bool Acknowledged { get; set; }
        public int? Status { get; set; }
        public int? AlarmCount { get; set; }
        public DateTime? CheckTime { get; set; }
        public string Param3 { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
        public string Param6 { get; set; }
        public string Param7 { get; set; }
        public string Param8 { get; set; }
        public string Param9 { get; set; }

        /// <summary>
        /// Builds a new DtoGcAlarmInfoId from this instance on every call, so two calls never
        /// return the same reference.
        /// </summary>
        public DtoGcAlarmInfoId GetId()
        {
            DtoGcAlarmInfoId result = new DtoGcAlarmInfoId(this);
            return result;
        }
        #endregion
    }
}
