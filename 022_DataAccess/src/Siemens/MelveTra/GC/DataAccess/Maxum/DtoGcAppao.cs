/*
 * Holds one IDtoGcAppao configuration record keyed by application id and id. It carries hardware
 * id, set point, scaling, limit references and an optional startup value, with no logic.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcAppao : IDtoGcAppao
    {
        #region IDtoGcAppao Members

        public int ApplicationId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool? Enable { get; set; }
        public string HardwareId { get; set; }
        public string UnitText { get; set; }
        public double? SetPoint { get; set; }
        public double? Zero { get; set; }
        public double? FullScale { get; set; }
        public int? LimitApp { get; set; }
        public int? LimitRef { get; set; }
        /// <summary>
        /// The startup flag and startup value are separate nullable fields, and nothing here keeps
        /// them in step.
        /// </summary>
        public bool? UseStartupValue { get; set; }
        public double? StartupValue { get; set; }

        #endregion
    }
}
