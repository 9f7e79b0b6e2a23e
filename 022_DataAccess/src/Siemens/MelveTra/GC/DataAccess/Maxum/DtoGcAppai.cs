/*
 * Holds one IDtoGcAppai configuration record keyed by application id and id. It carries hardware
 * id, unit text, zero and full-scale, limit references and averaging settings, with no logic.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcAppai : IDtoGcAppai
    {
        #region IDtoGcAppai Members

        public int ApplicationId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool? Enable { get; set; }
        public string HardwareId { get; set; }
        public string UnitText { get; set; }
        public double? Zero { get; set; }
        public double? FullScale { get; set; }
        public int? LimitApp { get; set; }
        public int? LimitRef { get; set; }
        public AverageOptionType AverageOption { get; set; }
        public AverageRateType AverageRate { get; set; }
        /// <summary>
        /// The averaging source is given by three separate nullable ids for application, stream and
        /// result, and each can be left without a value on its own.
        /// </summary>
        public int? AverageApplicationId { get; set; }
        public int? AverageStreamId { get; set; }
        public int? AverageResultId { get; set; }

        #endregion
    }
}
