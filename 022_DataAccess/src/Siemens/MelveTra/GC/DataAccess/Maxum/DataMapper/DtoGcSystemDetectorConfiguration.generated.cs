/*
 * Property bag with no logic that implements both the detector configuration and the hardware
 * interfaces, so one object serves where either is expected.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataMapper
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class DtoGcSystemDetectorConfiguration : IDtoGcSystemDetectorConfiguration, IDtoGcSysHardware
    {
        public string BalanceAO { get; set; }

        public string DetectorChannel { get; set; }

        public string FlameIgniteDO { get; set; }

        public string FlameSenseDI { get; set; }

        public string GainDO { get; set; }

        public string SignalAI { get; set; }

        /// <summary>
        /// These six fields match DtoGcSysHardware; the nullable ints stay null until set.
        /// </summary>
        public string HardwareId { get; set; }

        public int? Type { get; set; }

        public int? Status { get; set; }

        public string ModuleId { get; set; }

        public int? Channel { get; set; }

        public int? PicId { get; set; }
    }
}
