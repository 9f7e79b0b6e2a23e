/*
 * Property bag implementing IDtoGcSysHardware. HardwareId and ModuleId are strings; Type, Status,
 * Channel and PicId are nullable ints left null until set.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using global::Siemens.MelveTra.GC.DataAccess.Maxum.DataMapper;

    public class DtoGcSysHardware : IDtoGcSysHardware
    {
        public string HardwareId { get; set; }

        public int? Type { get; set; }

        public int? Status { get; set; }

        public string ModuleId { get; set; }

        public int? Channel { get; set; }

        public int? PicId { get; set; }
    }
}
