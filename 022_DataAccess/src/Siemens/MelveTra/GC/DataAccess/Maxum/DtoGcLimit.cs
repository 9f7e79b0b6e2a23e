/*
 * Holds one limit definition keyed by application id and id, with a type and four levels:
 * high-high, high, low and low-low. Each level has its own nullable threshold, use flag and
 * alarm-handler id.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcLimit : IDtoGcLimit
    {
        #region IDtoGcLimit Members

        public int ApplicationId { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public LimitType Type { get; set; }

        /// <summary>
        /// A level's use flag, threshold and handler are separate fields; nothing here requires the
        /// threshold or handler to be set when the flag is true.
        /// </summary>
        public int? HighHighAlarmHandlerId { get; set; }

        public bool? UseHighHighLimit { get; set; }

        public int? HighAlarmHandlerId { get; set; }

        public bool? UseHighLimit { get; set; }

        public int? LowAlarmHandlerId { get; set; }

        public bool? UseLowLimit { get; set; }

        public int? LowLowAlarmHandlerId { get; set; }

        public bool? UseLowLowLimit { get; set; }

        public double? HighHighLimit { get; set; }

        public double? HighLimit { get; set; }

        public double? LowLimit { get; set; }

        public double? LowLowLimit { get; set; }

        #endregion
    }
}
