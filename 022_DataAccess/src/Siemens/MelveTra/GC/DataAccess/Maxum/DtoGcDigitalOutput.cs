/*
 * Holds one digital output's configuration, keyed by application id and id. It includes an
 * injection setpoint, hardware id, two texts, limit references and an optional startup state.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcDigitalOutput : IDtoGcDigitalOutput
    {
        #region IDtoGcDigitalOutput Members

        public int ApplicationId { get; set; }
        public bool? Enable { get; set; }
        public int Id { get; set; }
        public bool? InjectionSetpoint { get; set; }
        public string Name { get; set; }
        public string HardwareId { get; set; }
        public string Text0 { get; set; }
        public string Text1 { get; set; }
        public int? LimitApp { get; set; }
        public int? LimitRef { get; set; }
        public bool? UseStartupValue { get; set; }
        /// <summary>
        /// StartupValue sits beside its own nullable UseStartupValue flag, and neither is checked
        /// against the other here.
        /// </summary>
        public bool? StartupValue { get; set; }

        #endregion
    }
}
