/*
 * Property bag implementing IDtoGcSysDi with no logic. Value is a nullable bool, so unset reads
 * null rather than false.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using global::Siemens.MelveTra.GC.DataAccess.Maxum.DataMapper;
    using global::Siemens.MelveTra.GC.DbAccess;

    public class DtoGcSysDi : IDtoGcSysDi
    {
        public string HardwareId { get; set; }

        public IoType Type { get; set; }

        public IoStatus Status { get; set; }

        public bool? Value { get; set; }

        public bool? Scanenable { get; set; }

        public int? Scanrate { get; set; }

        public System.DateTime? Timestamp { get; set; }

        /// <summary>
        /// Fixed at true with no setter, so every instance reports that it supports writing a
        /// value.
        /// </summary>
        public bool SupportsWriteValue
        {
            get
            {
                return true;
            }
        }

        public bool? Exclusive { get; set; }
    }
}
